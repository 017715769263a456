/*
 * Shows the world boss chest and waits for a click on the panel button, which moves to the chest
 * open procedure.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// 世界BOSS战战斗结束过程——显示宝箱之后，点击开箱
    /// </summary>
    public class BattleEndProcedureWorldBossChestShow : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureWorldBossChestShow(PanelBattleEnd manager) : base(manager)
		{

        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();
            mManager.PanelBtn.onClick.AddListener(OnPanelClick);

            mEndTime = Time.time + 2f;
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnEnd()
        {

        }

        private void OnPanelClick()
        {
            // mEndTime is two seconds after start, so clicks before then are ignored and the
            // player must click again afterwards.
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureWorldBossChestOpen(mManager));
            }
        }
    }
}
