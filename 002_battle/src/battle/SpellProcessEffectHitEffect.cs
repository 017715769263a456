/*
 * Waits a number of frames' worth of time, then spawns the hit effect on every listed target at a
 * random hit point of its card.
 */
using System.Collections.Generic;
using UnityEngine;
namespace battle
{
    public class SpellProcessEffectHitEffect : SpellProcess
    {
        private GameObject mHitEffect;

        private int mWaitFrame;

        private List<int> mTargetIdList;

        float mEndTime;
        public SpellProcessEffectHitEffect(Unit caster, GameObject hitEffect, int waitFrame, List<int> targetIdList) : base(caster)
        {
            mHitEffect = hitEffect;
            mWaitFrame = waitFrame;
            mTargetIdList = targetIdList;
        }
        protected override void OnStart()
        {
            // The wait is mWaitFrame times a fixed time per frame in seconds, measured against
            // Time.time. For example, a mWaitFrame of 6 ends about 0.2 s after start, and 0 or
            // less ends on the first frame.
            mEndTime = Time.time + 0.033333335f * mWaitFrame;
        }

        protected override void OnEnd()
        {
            // Effects are spawned in OnEnd, so they appear only once the wait is over.
            for (int i = 0; i < mTargetIdList.Count; i++)
            {
                Unit target = mCaster.Battle.GetUnit(mTargetIdList[i]);
                Transform hitPoint = target.Card.RandomHitPoint();
                target.EffectManager.AddNormalEffect(mHitEffect, target.Card.HitEffectLayer, hitPoint.position);
            }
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
