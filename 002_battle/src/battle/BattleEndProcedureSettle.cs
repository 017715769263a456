/*
 * Starts the reward display. A panel click stops it early if it is still running, and a click once
 * it has stopped moves on to the NPC dialog step.
 */
using commdef;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureSettle : BattleEndProcedure
    {
        public BattleEndProcedureSettle(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);

            mManager.BattleReward.Begin();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }

        private void OnPanelClick()
        {
            // The click handler is the only way out of this step, because OnUpdate does nothing.
            if (mManager.BattleReward.IsStop())
            {
                mManager.SwitchProcedure(new BattleEndProcedureNpcDialog(mManager));
            }
            else
            {
                mManager.BattleReward.Stop();
            }
        }

    }
}
