/*
 * Plays a gem's removal animation at battle speed, waits for the clip's length, and only then
 * hands the gem to AddDestroyedGem.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 宝石过程——开始移除
    /// </summary>
    public class GemProcessRemoveStart : GemProcess
    {
        private GemSlot mGem;
        private float mEndTime;

        public GemProcessRemoveStart(Battle battle, GemSlot gem) : base(battle)
        {
            mGem = gem;
        }

        protected override void OnStart()
        {
            mGem.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            mGem.AnimatorCtrl.Play("gem_remove", 0, 0);

            // The clip length is divided by the animator speed, so a 0.5 s clip at speed 2 ends
            // after 0.25 s.
            mEndTime = Time.time + common.Logic.GetAnimationLength(mGem.AnimatorCtrl, "gem_remove") / mGem.AnimatorCtrl.speed;
        }

        protected override void OnEnd()
        {
            mBattle.BattleUI.AddDestroyedGem(mGem);
        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                End();
            }
        }
    }
}
