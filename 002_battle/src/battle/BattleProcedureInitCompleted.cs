/*
 * Waits while IsProcedurePause is set; on any update where it is clear, it asks the battle to run
 * its next action.
 */
using UnityEngine;
using pb;

namespace battle
{
    public class BattleProcedureInitCompleted : BattleProcedure
    {
        public BattleProcedureInitCompleted(Battle battle) : base(battle) { }
        protected override void OnBegin() { }
        protected override void OnStop() { }

        protected override void OnUpdate()
        {
            if (Data.BattleDataMgr.IsProcedurePause)
            {
                return;
            }

            mBattle.ExecuteNextBattleAction();
        }
    }
}
