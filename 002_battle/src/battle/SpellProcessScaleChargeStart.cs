/*
 * Shrinks the caster's card container at the start of a charge. A MoveScale tweens from the
 * current scale to a configured scale at a configured speed, and the step ends when the tween
 * completes.
 */
using common;
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 缩放类蓄力开始流程
    /// </summary>
    public class SpellProcessScaleChargeStart: SpellProcess
    {
        private MoveScale mMoveScale;
        public SpellProcessScaleChargeStart(Unit caster) : base(caster)
        {
        }

        protected override void OnStart()
        {
            UnityEngine.Transform target = mCaster.Card.Container.transform;
            mMoveScale = new MoveScale(target);
            mMoveScale.LocalFrom = target.localScale;
            Vector2 localTo;
            // Ten-thousandths of scale; for example, 9000 gives 0.9 on both axes.
            localTo.x = localTo.y = (float)(BattleDataMgr.Config.ScaleChargeStartShrinkScale / 10000d);
            mMoveScale.LocalTo = localTo;
            // Zero or less is logged and replaced by 0.05 so the tween still moves.
            if (BattleDataMgr.Config.ScaleChargeStartShrinkSpeed <= 0)
            {
                mMoveScale.Speed = 0.05f;
                Debugger.LogError("缩放类开始蓄力缩小速度为0");
            }
            else
            {
                mMoveScale.Speed = (float)(BattleDataMgr.Config.ScaleChargeStartShrinkSpeed / 10000d);
            }
            // The battle speed multiplier is read once here, at start.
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
