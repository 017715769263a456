/*
 * Turns on the settlement animator, then either hands off to the guild or world boss result flow,
 * or shows the reward block. In the reward-block case it waits for the settle animator's first
 * animation before starting the reward display.
 */
using commdef;
using common;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureRewardPlaySpreadAnim : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureRewardPlaySpreadAnim(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            // The settle animator is turned on before the branch, so it is active for guild and
            // world boss battles too.
            mManager.SettleAnimator.gameObject.SetActive(true);

            // mEndTime is only set in the default branch. The guild and world boss branches switch
            // procedure straight from OnStart.
            switch (BattleDataMgr.Data.BattleType)
            {
                case BATTLE_TYPE.PVE_GUILD_BATTLE:
                    mManager.SwitchProcedure(new BattleEndProcedureGuildPlaySpreadAnim(mManager));
                    break;
                case BATTLE_TYPE.PVE_WORLD_BOSS:
                    mManager.SwitchProcedure(new BattleEndProcedureWorldBossPlaySpreadAnim(mManager));
                    break;
                default:
                    mManager.BattleReward.gameObject.SetActive(true);
                    mEndTime = Time.time + common.Logic.GetFirstAnimationLength(mManager.SettleAnimator);
                    break;
            }
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureSettle(mManager));
            }
        }

        protected override void OnEnd()
        {
        }

    }
}
