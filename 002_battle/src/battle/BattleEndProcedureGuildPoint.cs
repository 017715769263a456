/*
 * Starts the guild duel point display. A panel click stops it if it is still running, and a click
 * after it has stopped moves to the chest step.
 */
using commdef;
using garravex;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureGuildPoint : BattleEndProcedure
    {
        public BattleEndProcedureGuildPoint(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);
            // Begin is called after the listener is attached, so a click at any point during the
            // display reaches OnPanelClick.
            mManager.BattleGuildDuel.Begin();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }

        private void OnPanelClick()
        {
            if (mManager.BattleGuildDuel.IsStop())
            {
                mManager.SwitchProcedure(new BattleEndProcedureChestShow(mManager));
            }
            else
            {
                mManager.BattleGuildDuel.Stop();
            }
        }
    }
}
