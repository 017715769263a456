/*
 * Holds the battle until no unit is dying, reviving or being looted after death, then switches to
 * the revive step with the stored cost. The check runs on every update and passes on the first
 * frame where no unit in UnitList is in those states. An empty UnitList passes at once.
 */
using UnityEngine;

namespace battle
{
    public class BattleProcedureWaitRevive : BattleProcedure
    {
        private int mReviveCost;

        public BattleProcedureWaitRevive(Battle battle, int reviveCost)
            : base(battle)
        {
            mReviveCost = reviveCost;
        }

        protected override void OnBegin()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (CanRevive())
            {
                mBattle.SwitchProcedure(new BattleProcedureRevive(mBattle, mReviveCost));
            }
        }

        private bool CanRevive()
        {
            for (int i = 0; i < mBattle.UnitList.Count; i++)
            {
                Unit u = mBattle.UnitList[i];
                // Any single unit still in one of these states makes the whole wait continue.
                if (u.IsDyingOrReviving || u.IsKilledLooting)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
