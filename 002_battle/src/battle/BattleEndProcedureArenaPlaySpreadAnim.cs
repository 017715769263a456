/*
 * Shows the arena score block in place of the reward block and waits for its first animation to
 * finish before switching to the arena score step. If there is no arena result, control goes
 * straight to the chest step.
 */
using commdef;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureArenaPlaySpreadAnim : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureArenaPlaySpreadAnim(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();

            // With no arena result there is nothing to show, so the arena screens are bypassed.
            if (BattleDataMgr.Settlement.ArenaResult == null)
            {
                mManager.SwitchProcedure(new BattleEndProcedureChestShow(mManager));
                return;
            }

            mManager.BattleReward.gameObject.SetActive(false);
            mManager.BattleArenaScore.gameObject.SetActive(true);
            Animator animCtrl = mManager.BattleArenaScore.GetComponent<Animator>();
            if (null != animCtrl)
            {
                // If the block has no Animator, mEndTime stays 0, so the first update already
                // passes the time check and moves on.
                mEndTime = Time.time + common.Logic.GetFirstAnimationLength(animCtrl); 
            }
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureArenaScore(mManager));
            }
        }

        protected override void OnEnd()
        {
        }
    }
}
