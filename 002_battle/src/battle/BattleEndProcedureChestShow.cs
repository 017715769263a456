/*
 * Shows the loot chest with its show animation and opens it on the first panel click after that
 * animation ends. Battles with no loot chest skip to the replay step.
 */
using commdef;
using common;
using static Data;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureChestShow : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureChestShow(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();

            if (BattleDataMgr.Settlement.LootChest == null)    //无箱子，直接进入再战界面
            {
                mManager.SwitchProcedure(new BattleEndProcedureBattleAgain(mManager));
            }
            else
            {
                mManager.PanelBtn.onClick.AddListener(OnPanelClick);
                mManager.BattleLootChest.gameObject.SetActive(true);
                mManager.BattleLootChest.ShowChest();
                // If the chest has no Animator, mEndTime stays 0 and the first click opens the
                // chest at once.
                Animator animCtrl = mManager.BattleLootChest.GetComponent<Animator>();
                if (null != animCtrl)
                {
                    // The length is read for the same clip that Play restarts from time 0 on layer
                    // 0, so mEndTime matches this playback.
                    mEndTime = Time.time + common.Logic.GetAnimationLength(animCtrl, "battle_chest_show");
                    animCtrl.Play("battle_chest_show", 0, 0f);
                }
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
                mManager.SwitchProcedure(new BattleEndProcedureChestOpen(mManager));
            }
        }
    }
}
