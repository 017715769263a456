/*
 * Shows the guild duel block in place of the reward block and, once its first animation has run,
 * moves to the guild point step. If the guild duel result is missing, an error is logged and a
 * panel click listener leading to the chest step is attached instead.
 */
using commdef;
using static Data;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureGuildPlaySpreadAnim : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureGuildPlaySpreadAnim(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            if (BattleDataMgr.Settlement.GuildDuelResult == null)
            {
                mManager.PanelBtn.onClick.AddListener(OnPanelClick);
                Debugger.LogError("公会战结果为空");
                return;
            }

            mManager.BattleReward.gameObject.SetActive(false);
            mManager.BattleGuildDuel.gameObject.SetActive(true);
            Animator animCtrl = mManager.BattleGuildDuel.GetComponent<Animator>();
            if (null != animCtrl)
            {
                // If the block has no Animator, mEndTime stays 0 and the first update moves on.
                mEndTime = Time.time + common.Logic.GetFirstAnimationLength(animCtrl);
            }
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureGuildPoint(mManager));
            }
        }

        protected override void OnEnd()
        {
        }

        /// <summary>
        /// This listener is attached only when the guild duel result is missing, and it goes to the
        /// chest step without the guild point display.
        /// </summary>
        private void OnPanelClick()
        {
            mManager.SwitchProcedure(new BattleEndProcedureChestShow(mManager));
        }
    }

}
