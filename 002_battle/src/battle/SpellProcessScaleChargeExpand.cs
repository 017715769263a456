/*
 * Enlarges the caster's card container to a configured scale and, once the tween completes, calls
 * the supplied callback. The individual-effect steps pass a callback that plays effects and starts
 * damage, so that work begins only when the card is at full size.
 */
using UnityEngine;
using common;
using static Data;
namespace battle
{
    /// <summary>
    /// 缩放类蓄力放大流程
    /// </summary>
    public class SpellProcessScaleChargeExpand : SpellProcess
    {
        /// <summary>
        /// Optional; a null callback is skipped.
        /// </summary>
        private Callback onCompletedCall;
        private MoveScale mScaleCharge;
        public SpellProcessScaleChargeExpand(Unit caster, Callback completedCall) : base(caster)
        {
            onCompletedCall = completedCall;
        }

        protected override void OnStart()
        {
            Transform target = mCaster.Card.Container.transform;
            mScaleCharge = new MoveScale(target);
            mScaleCharge.LocalFrom = target.localScale;
            Vector2 localTo;
            // Ten-thousandths of scale; for example, 12000 gives 1.2 on both axes.
            localTo.x = localTo.y = (float)(BattleDataMgr.Config.ScaleChargeExpandScale / 10000d);
            mScaleCharge.LocalTo = localTo;
            // Zero or less is logged and replaced by 0.05 so the expand still finishes and the
            // callback still fires.
            if (BattleDataMgr.Config.ScaleChargeExpandSpeed <= 0)
            {
                mScaleCharge.Speed = 0.05f;
                Debugger.LogError("缩放类蓄力放大速度为0");
            }
            else
            {
                mScaleCharge.Speed = (float)(BattleDataMgr.Config.ScaleChargeExpandSpeed / 10000d);
            }
            mScaleCharge.SpeedMultiplier = Logic.GetBattleSpeedMultiplier();
            mScaleCharge.Start();
        }

        protected override void OnEnd()
        {
            // Runs after the base class has set IsCompleted, so the callback already sees this
            // step as finished.
            if (onCompletedCall != null)
            {
                onCompletedCall();
            }
        }

        protected override void OnFrame()
        {
            mScaleCharge.FrameProcess();
            if (mScaleCharge.IsCompleted)
            {
                End();
            }
        }
    }
}
