/*
 * Waits before settlement: each update checks every unit and switches to the wait-settle procedure
 * only when none is dying or reviving and none has IsKilledLooting set.
 */
using UnityEngine;

namespace battle
{
    public class BattleProcedureWaitBattleEnd : BattleProcedure
    {
       
        public BattleProcedureWaitBattleEnd(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (CanSettle())
            {
                mBattle.SwitchProcedure(new BattleProcedureWaitSettle(mBattle));
            }
        }

        #region Private Method
        /// <summary>
        /// An empty unit list counts as ready to settle.
        /// </summary>
        private bool CanSettle()
        {
            for (int i = 0; i < mBattle.UnitList.Count; ++i)
            {
                Unit unit = mBattle.UnitList[i];
                if (unit.IsDyingOrReviving || unit.IsKilledLooting)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
