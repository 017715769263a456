/*
 * Plays the chest opening effect and its sound, then moves to the loot step once the effect's
 * duration has passed. Clicks do nothing meanwhile because all panel button listeners are removed
 * and none are added.
 */
using commdef;
using common;
using static Data;
using UnityEngine;

namespace battle
{
    public class BattleEndProcedureChestOpen : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureChestOpen(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.BattleLootChest.OpenChest();
            // The wait is based on the opening effect's duration rather than on an Animator clip.
            mEndTime = Time.time + Logic.GetEffectDuration(mManager.BattleLootChest.ChestOpenEffect);
            //播音效
            SeManager.Play(BattleDataMgr.Config.SeResultChestOpen);
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureChestLoot(mManager));
            }
        }

        protected override void OnEnd()
        {
        }
    }
}
