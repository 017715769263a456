/*
 * Plays the chest opening on the world boss end screen and, once the open effect's duration has
 * passed, moves on to the loot procedure. Clicks are ignored meanwhile because all listeners are
 * removed and none is added.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// 世界BOSS战战斗结束过程——开启宝箱中
    /// </summary>
    public class BattleEndProcedureWorldBossChestOpen : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureWorldBossChestOpen(PanelBattleEnd manager) : base(manager)
		{

        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();

            mManager.BattleWorldBoss.OpenChest();

            // The end time is fixed when the procedure starts, so the switch happens on the first
            // update at or after the effect's duration.
            mEndTime = Time.time + common.Logic.GetEffectDuration(mManager.BattleWorldBoss.ChestOpenEffect);

            SeManager.Play(Data.BattleDataMgr.Config.SeResultChestOpen);
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureWorldBossChestLoot(mManager));
            }
        }

        protected override void OnEnd()
        {
            mManager.BattleWorldBoss.KeepChest();
        }
    }
}
