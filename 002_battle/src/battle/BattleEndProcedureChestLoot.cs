/*
 * Hides the in-panel chest, opens the separate loot chest panel, and waits for that panel to close
 * before moving on to the replay step.
 */
using commdef;
using common;
using static Data;
using UnityEngine;

namespace battle
{
    public class BattleEndProcedureChestLoot : BattleEndProcedure
    {
        public BattleEndProcedureChestLoot(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            // Registered before the panel is opened. PanelClose events for any other panel id are
            // ignored in OnPanelClose.
            this.RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);

            // Removing the listeners stops a leftover click handler from the chest show step from
            // firing while the loot panel is open.
            mManager.PanelBtn.onClick.RemoveAllListeners();

            mManager.BattleLootChest.gameObject.SetActive(false);
            GameUI.Open(garravex.PanelId.battle_loot_chest);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }

        private void OnPanelClose(garravex.PanelId panelId)
        {
            if (panelId == garravex.PanelId.battle_loot_chest)
            {
                mManager.SwitchProcedure(new BattleEndProcedureBattleAgain(mManager));
            }
        }
    }
}
