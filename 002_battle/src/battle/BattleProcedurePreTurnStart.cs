/*
 * Waits for the current turn's unit to finish dying or reviving, then switches to
 * BattleProcedureTurnStart. The unit is looked up once in OnBegin and polled on each update.
 */
using UnityEngine;
using pb;

namespace battle
{
    public class BattleProcedurePreTurnStart : BattleProcedure
    {
        public BattleProcedurePreTurnStart(Battle battle) : base(battle) { }

        protected override void OnBegin()
        {
            mUnit = mBattle.GetUnit(Data.BattleDataMgr.CurrentTurnUnitId);
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (!mUnit.IsDyingOrReviving)
            {
                mBattle.SwitchProcedure(new BattleProcedureTurnStart(mBattle));
            }
        }

        Unit mUnit;
    }
}
