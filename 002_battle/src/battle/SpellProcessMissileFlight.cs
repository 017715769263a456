/*
 * Flies a missile effect from the caster's card to a random hit point on one target, then spawns
 * the hit effect there. OnStart aims the missile and builds the moving effect, and OnFrame ticks
 * it until it completes. OnEnd places the hit effect if the target still exists.
 */
using common;
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 导弹飞行流程
    /// </summary>
    public class SpellProcessMissileFlight: SpellProcess
    {
        private SpellConfig mSpellConfig;

        private int mTargetId;

        private BattleEffect mMissileEffect;

        /// <summary>
        /// 导弹落点
        /// </summary>
        private Vector3 mHitPoint;

        public SpellProcessMissileFlight(Unit caster, SpellConfig spellConfig, int targetId) : base(caster)
        {
            mSpellConfig = spellConfig;
            mTargetId = targetId;
        }

        protected override void OnStart()
        {
            Unit target = mCaster.Battle.GetUnit(mTargetId);
            // Without a target nothing is built: mMissileEffect stays null, the first OnFrame ends
            // the step, and its OnEnd finds no target either.
            if (target == null)
            {
                return;
            }
            mHitPoint = target.Card.RandomHitPoint().position;

            Vector2 from = mCaster.Card.transform.position;
            Vector2 to = mHitPoint;

            // Vector2.Angle returns an unsigned angle of 0 to 180 degrees from straight up, so
            // aims to the left and right give the same value; for an enemy caster it is negated.
            float rotateZ = Vector2.Angle(Vector2.up, to - from);
            if (!mCaster.IsAlly)
            {
                rotateZ = -rotateZ;
            }

            // Flight length in frames; zero or less is logged and replaced by 30.
            int frame = BattleDataMgr.Config.MissileFlightFrame;
            if (frame <= 0)
            {
                Debugger.LogError("导弹持续飞行帧数为0");
                frame = 30;
            }
            
            //换算坐标
            Vector2 localFrom;
            Logic.WorldToLocalPoint(mCaster.Battle.BattleUI.SpellCastEffectLayer,
                from, GameUI.Camera, out localFrom);
            Vector2 localTo;
            Logic.WorldToLocalPoint(mCaster.Battle.BattleUI.SpellCastEffectLayer,
                to, GameUI.Camera, out localTo);

            float distance = Vector2.Distance(localFrom, localTo);
            // Step size is the distance divided by the frame count, rounded up; for example, 500
            // units over 30 frames gives 16.67, so 17 per frame.
            int countPerFrame = Mathf.CeilToInt(distance / frame);    //每帧位移
            mMissileEffect = Logic.BuildBattleMoveLocationEffect(mSpellConfig.EffectCast,
                mCaster.Battle.BattleUI.SpellCastEffectLayer, from, Vector3.forward * rotateZ,
                to, countPerFrame, BattleDataMgr.Config.MissileFlightSpeedIncrement);

            SeManager.Play(mSpellConfig.SeCast);
        }

        protected override void OnEnd()
        {
            mMissileEffect = null;
            // The target is looked up again, and no hit effect is added if the lookup returns
            // null.
            Unit target = mCaster.Battle.GetUnit(mTargetId);
            //导弹命中
            if (target != null)
            {
                target.EffectManager.AddNormalEffect(mSpellConfig.EffectHit, target.Card.HitEffectLayer, mHitPoint);
            }
        }

        protected override void OnFrame()
        {
            if (mMissileEffect == null)
            {
                End();
                return;
            }
            mMissileEffect.FrameProcess();
            if (mMissileEffect.IsCompleted)
            {
                End();
            }
        }
    }
}
