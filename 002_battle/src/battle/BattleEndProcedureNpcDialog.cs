/*
 * Arena NPC battles may show an NPC dialog, chosen by win or loss, before the arena steps. All
 * other battle types go straight to the arena spread step. While the dialog panel is open the
 * battle-end container is hidden, and OnEnd shows it again when this step is left, whichever path
 * was taken.
 */
using commdef;
using common;
using static Data;
using garravex;
using pb;
using UnityEngine;

namespace battle
{
    public class BattleEndProcedureNpcDialog : BattleEndProcedure
    {
        public BattleEndProcedureNpcDialog(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            // The close listener is registered even when no dialog is opened. OnPanelClose only
            // reacts to the npc_dialog panel id.
            this.RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);
            mManager.PanelBtn.onClick.RemoveAllListeners();

            switch (BattleDataMgr.Data.BattleType)
            {
                case BATTLE_TYPE.PVE_ARENA_NPC:
                    {
                        int dialogId = 0;
                        ArenaNpc ar = DbcManager.GetArenaNpc(BattleDataMgr.Data.BattleId);
                        if (ar.dialog != null)
                        {
                            // Any result other than BR_WIN, including BR_DRAW, picks the lose
                            // dialog.
                            dialogId = BattleDataMgr.Settlement.Result == BATTLE_RESULT.BR_WIN ? ar.dialog.battle_win_dialog_id : ar.dialog.battle_lose_dialog_id;
                        }

                        // A dialog id of 0 means no dialog. It results either from a missing
                        // dialog entry or an unset id, and the step then continues without
                        // waiting.
                        if (dialogId != 0)
                        {
                            mManager.Container.SetActive(false);
                            GameUI.Open(PanelId.npc_dialog, dialogId);
                        }
                        else
                        {
                            mManager.SwitchProcedure(new BattleEndProcedureArenaPlaySpreadAnim(mManager));
                        }
                        break;
                    }
                default:
                    mManager.SwitchProcedure(new BattleEndProcedureArenaPlaySpreadAnim(mManager));
                    break;
            }
        }

        protected override void OnEnd()
        {
            mManager.Container.SetActive(true);
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// When a dialog was opened, its close event is the only way forward from this step.
        /// </summary>
        private void OnPanelClose(garravex.PanelId panelId)
        {
            if (panelId == PanelId.npc_dialog)
            {
                mManager.SwitchProcedure(new BattleEndProcedureArenaPlaySpreadAnim(mManager));
            }
        }
    }
}
