/*
 * Last step of the world boss end screen: it opens the chest loot panel and waits for a click on
 * the shared panel button, which moves the end screen on to BattleEndProcedureBattleAgain.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// 世界BOSS战战斗结束过程——显示宝箱战利品
    /// </summary>
    public class BattleEndProcedureWorldBossChestLoot : BattleEndProcedure
    {
        public BattleEndProcedureWorldBossChestLoot(PanelBattleEnd manager) : base(manager)
		{

        }

        protected override void OnStart()
        {
            // Removing all listeners first drops the previous procedure's click handler, so only
            // OnPanelClick fires.
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);

            GameUI.Open(garravex.PanelId.battle_loot_world_boss_chest);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnEnd()
        {

        }

        private void OnPanelClick()
        {
            mManager.SwitchProcedure(new BattleEndProcedureBattleAgain(mManager));
        }
    }
}
