/*
 * Plays one hit of a spell in two steps taken in turn. First comes a wait that ends by spawning
 * the hit effect on each target, then the hit processor for the shoot entry. mPlayList holds the
 * steps not yet started and mCurrentPlay holds the running one. The hit ends when the queue is
 * empty and the last step completes.
 */
using System.Collections.Generic;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 技能效果命中流程
    /// </summary>
    public class SpellProcessEffectHit: SpellProcess
    {
        private SpellCast mSpellCast;

        private SpellShoot mSpellShoot;

        private GameObject mHitEffect;

        private int mWaitFrame;

        private List<int> mTargetIdList;

        private SpellProcess mCurrentPlay;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        public SpellProcessEffectHit(Unit caster, SpellCast spellCast, SpellShoot spellShoot, GameObject hitEffect, int waitFrame, List<int> targetIdList) : base(caster)
        {
            mSpellCast = spellCast;
            mSpellShoot = spellShoot;
            mHitEffect = hitEffect;
            mWaitFrame = waitFrame;
            mTargetIdList = targetIdList;
        }

        protected override void OnStart()
        {
            mPlayList.Add(new SpellProcessEffectHitEffect(mCaster, mHitEffect, mWaitFrame, mTargetIdList));
            mPlayList.Add(new SpellHitProcessor(mCaster, mSpellShoot, mSpellCast));
            // The first step is taken off the queue and started at once, so OnFrame always has a
            // current step.
            mCurrentPlay = mPlayList[0];
            mPlayList.RemoveAt(0);
            mCurrentPlay.Start();
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            mCurrentPlay.FrameProcess();
            if (mCurrentPlay.IsCompleted)
            {
                // The next step starts in the same frame the previous one completes, so no frame
                // passes between them.
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
                else
                {
                    End();
                }
            }
        }
    }
}
