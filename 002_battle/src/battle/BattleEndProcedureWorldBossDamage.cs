/*
 * Shows the world boss damage result and drives it with panel clicks. A click while the display is
 * still running calls Stop on it, and a click once IsStop reports true moves to the chest open
 * procedure. Nothing happens per frame; only clicks change state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// 世界BOSS战战斗结束过程——显示伤害中
    /// </summary>
    public class BattleEndProcedureWorldBossDamage : BattleEndProcedure
    {
        public BattleEndProcedureWorldBossDamage(PanelBattleEnd manager) : base(manager)
		{

        }

        protected override void OnStart()
        {

            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);

            mManager.BattleWorldBoss.Begin();

            mManager.BattleWorldBoss.ShowChest();
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnEnd()
        {

        }

        private void OnPanelClick()
        {
            if (mManager.BattleWorldBoss.IsStop())
            {
                mManager.SwitchProcedure(new BattleEndProcedureWorldBossChestOpen(mManager));
            }
            else
            {
                mManager.BattleWorldBoss.Stop();
            }
        }
    }
}
