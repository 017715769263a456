/*
 * Returns the caster's card container to normal scale after a charge. A MoveScale tweens from the
 * current scale to one, and the step ends when the tween completes.
 */
using common;
using static Data;
using UnityEngine;
namespace battle
{
    public class SpellProcessScaleChargeEnd: SpellProcess
    {
        private MoveScale mMoveScale;
        public SpellProcessScaleChargeEnd(Unit caster) : base(caster)
        {
        }

        protected override void OnStart()
        {
            UnityEngine.Transform target = mCaster.Card.Container.transform;
            mMoveScale = new MoveScale(target);
            mMoveScale.LocalFrom = target.localScale;
            // The target is a fixed scale of one, unlike the other charge steps, whose target
            // comes from config.
            mMoveScale.LocalTo = UnityEngine.Vector2.one;
            // Zero or less is logged and replaced by 0.05.
            if (BattleDataMgr.Config.ScaleChargeEndShrinkSpeed <= 0)
            {
                mMoveScale.Speed = 0.05f;
                Debugger.LogError("缩放类蓄力結束缩小速度为0");
            }
            else
            {
                // Speed config is in ten-thousandths; for example, 500 gives 0.05, the same as the
                // fallback.
                mMoveScale.Speed = (float)(BattleDataMgr.Config.ScaleChargeEndShrinkSpeed / 10000d);
            }
            mMoveScale.SpeedMultiplier = Logic.GetBattleSpeedMultiplier();
            mMoveScale.Start();
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            mMoveScale.FrameProcess();
            if (mMoveScale.IsCompleted)
            {
                End();
            }
        }
    }
}
