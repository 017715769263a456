/*
 * Shows the chapter clear reward when a chapter battle has earned one, then moves to the result
 * animation. Every other case goes straight to the result animation. While the reward is on
 * screen, panel clicks are ignored until its first animation has finished.
 */
using commdef;
using common;
using static Data;
using garravex;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureChapterClearReward : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureChapterClearReward(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            // Both conditions must hold: the battle is a chapter battle and the settlement flags
            // the chapter pass reward.
            if (BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_CHAPTER && BattleDataMgr.Settlement.ChapterPassReward)
            {
                int chapterId = DbcManager.GetChapterId(BattleDataMgr.Data.BattleId);
                garravex.Chapter chapter = DbcManager.GetChapter(chapterId);
                // A gift id of 0 is treated as an error. It is logged and the reward display is
                // skipped.
                if (chapter.clear_reward_gift_id == 0)
                {
                    Debugger.LogError("有通关奖励，但奖励礼包Id为0");
                    mManager.SwitchProcedure(new BattleEndProcedurePlayResultAnim(mManager));
                    return;
                }
                mManager.BattleClearReward.gameObject.SetActive(true);
                mManager.BattleClearReward.Set(chapter);
                Animator animCtrl = mManager.BattleClearReward.GetComponent<Animator>();
                // mEndTime is the earliest moment a click is accepted. Clicks during the animation
                // are dropped rather than queued.
                mEndTime = Time.time + common.Logic.GetFirstAnimationLength(animCtrl);
                // The listener is added only once the reward is on screen, so the skip paths leave
                // the panel button with no listeners.
                mManager.PanelBtn.onClick.AddListener(OnPanelClick);
            }
            else
            {
                mManager.SwitchProcedure(new BattleEndProcedurePlayResultAnim(mManager));
                return;
            }
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }

        private void OnPanelClick()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedurePlayResultAnim(mManager));
            }
        }
    }
}
