/*
 * Resumes a battle after a revive by running queued battle actions whenever BattleActionList is
 * not empty, both at start and on each update. On stop it clears IsBattleEnd and resets
 * BattleStartTime to the current UTC time from PlayerDataMgr.
 */
using UnityEngine;
using pb;

namespace battle
{
    public class BattleProcedureReviveSuccess : BattleProcedure
    {
        public BattleProcedureReviveSuccess(Battle battle) : base(battle) { }

        protected override void OnBegin()
        {
            if (Data.BattleDataMgr.BattleActionList.Count > 0)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        protected override void OnStop()
        {
            Data.BattleDataMgr.IsBattleEnd = false;
            Data.BattleDataMgr.BattleStartTime = Data.PlayerDataMgr.GetUtcNow();
        }

        protected override void OnUpdate()
        {
            if (Data.BattleDataMgr.BattleActionList.Count > 0)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }
    }
}
