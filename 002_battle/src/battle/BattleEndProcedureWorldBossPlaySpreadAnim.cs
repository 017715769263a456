/*
 * Swaps the end panel from the reward view to the world boss view and starts it. It then waits for
 * the length of the view's first animation before switching to the damage procedure; the panel
 * button does nothing during this wait.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// 世界BOSS战战斗结束过程——播放伤害展开动画
    /// </summary>
    public class BattleEndProcedureWorldBossPlaySpreadAnim : BattleEndProcedure
    {
        private float mEndTime;

        public BattleEndProcedureWorldBossPlaySpreadAnim(PanelBattleEnd manager) : base(manager)
		{

        }

        protected override void OnStart()
        {
            mManager.PanelBtn.onClick.RemoveAllListeners();

            mManager.BattleReward.gameObject.SetActive(false);
            mManager.BattleWorldBoss.gameObject.SetActive(true);

            mManager.BattleWorldBoss.Begin();

            Animator anim = mManager.BattleWorldBoss.GetComponent<Animator>();
            // Without an Animator, mEndTime stays 0, so the first update already switches to the
            // damage procedure.
            if (null != anim)
            {
                mEndTime = Time.time + common.Logic.GetFirstAnimationLength(anim);
            }
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mManager.SwitchProcedure(new BattleEndProcedureWorldBossDamage(mManager));
            }
        }

        protected override void OnEnd()
        {

        }
    }
}
