/*
 * Starts the arena score display and lets panel clicks drive it.
 */
using commdef;
using static Data;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    public class BattleEndProcedureArenaScore : BattleEndProcedure
    {
        public BattleEndProcedureArenaScore(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);

            mManager.BattleArenaScore.Begin();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }

        /// <summary>
        /// Clicks work in two stages. A click while the score is still running calls Stop, and a
        /// click after it has stopped switches to the chest step.
        /// </summary>
        private void OnPanelClick()
        {
            if (mManager.BattleArenaScore.IsStop())
            {
                mManager.SwitchProcedure(new BattleEndProcedureChestShow(mManager));
            }
            else
            {
                mManager.BattleArenaScore.Stop();
            }
        }
    }
}
