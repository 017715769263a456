/*
 * Shrinks the caster's card container between shoots of a multi-shoot charge. A MoveScale tweens
 * from the current scale to a configured scale, and the step ends when the tween completes.
 */
using UnityEngine;
using common;
using static Data;
namespace battle
{
    /// <summary>
    /// 缩放类蓄力后续流程
    /// 连续多段攻击中后续缩小
    /// </summary>
    public class SpellProcessScaleChargeContinue: SpellProcess
    {
        private MoveScale mMoveScale;
        public SpellProcessScaleChargeContinue(Unit caster) : base(caster)
        {
        }

        protected override void OnStart()
        {
            // Starting from the current localScale lets this follow an expand without a jump.
            Transform target = mCaster.Card.Container.transform;
            mMoveScale = new MoveScale(target);
            mMoveScale.LocalFrom = target.localScale;
            Vector2 localTo;
            // Config values are in ten-thousandths; for example, 8500 gives a scale of 0.85 on
            // both axes.
            localTo.x = localTo.y = (float)(BattleDataMgr.Config.ScaleChargeContinueShrinkScale / 10000d);
            mMoveScale.LocalTo = localTo;
            // A zero or negative speed is logged and replaced by 0.05 so the tween still moves.
            if (BattleDataMgr.Config.ScaleChargeContinueShrinkSpeed <= 0)
            {
                mMoveScale.Speed = 0.05f;
                Debugger.LogError("缩放类连续蓄力缩小速度为0");
            }
            else
            {
                mMoveScale.Speed = (float)(BattleDataMgr.Config.ScaleChargeContinueShrinkSpeed / 10000d);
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
