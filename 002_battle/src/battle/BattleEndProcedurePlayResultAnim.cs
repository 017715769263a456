/*
 * Shows the win, lose or draw banner and switches the music to match. It moves to the reward step
 * once the banner's first animation has finished. World boss wins use their own victory banner,
 * and chapter, dungeon and secret wins also show the clear time with the best time. The clear
 * reward block from the previous step is hidden and the background is turned on.
 */
using commdef;
using common;
using static Data;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedurePlayResultAnim : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedurePlayResultAnim(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.Background.SetActive(true);
            mManager.BattleClearReward.gameObject.SetActive(false);

            // animCtrl stays null if the result is none of the three handled values, and it is
            // passed on to GetFirstAnimationLength as it is.
            Animator animCtrl = null;
            switch (BattleDataMgr.Settlement.Result)
            {
                case BATTLE_RESULT.BR_WIN:
                    if (BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_WORLD_BOSS)
                    {
                        mManager.WorldBossBattleVictory.gameObject.SetActive(true);
                        animCtrl = mManager.WorldBossBattleVictory.GetComponent<Animator>();
                    }
                    else
                    {
                        mManager.BattleVictory.gameObject.SetActive(true);
                        animCtrl = mManager.BattleVictory.GetComponent<Animator>();

                        // These are the same three battle types whose best time is tracked during
                        // settlement.
                        if (BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_CHAPTER || 
                            BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_DUNGEON ||
                            BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_SECRET)
                        {
                            mManager.BattleTime.gameObject.SetActive(true);
                            mManager.BattleTime.Show(mManager.BattleBestTime);
                        }
                    }
                    // Win music is switched for both the world boss banner and the normal victory
                    // banner.
                    BgmManager.Switch(BattleDataMgr.Config.BgmBattleWin);
                    break;
                case BATTLE_RESULT.BR_LOSE:
                    mManager.BattleDefeated.gameObject.SetActive(true);
                    animCtrl = mManager.BattleDefeated.GetComponent<Animator>();
                    BgmManager.Switch(BattleDataMgr.Config.BgmBattleLose);
                    break;
                case BATTLE_RESULT.BR_DRAW:
                    mManager.BattleDraw.gameObject.SetActive(true);
                    animCtrl = mManager.BattleDraw.GetComponent<Animator>();
                    BgmManager.Switch(BattleDataMgr.Config.BgmBattleDraw);
                    break;
            }
            // The level-up check runs for every result, not only for wins, and comes before the
            // end time is set.
            common.Logic.CheckUserLevelUp();
            mEndTime = Time.time + common.Logic.GetFirstAnimationLength(animCtrl);
        }

        protected override void OnUpdate()
        {
            // Nothing can be clicked here because all listeners were removed, so the flow advances
            // only when the banner animation ends.
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureRewardPlaySpreadAnim(mManager));
            }
        }

        protected override void OnEnd()
        {
        }
    }
}
