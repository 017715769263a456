/*
 * Delays a single missile launch by a frame count and then plays it. The steps run one after
 * another: an idle step, added only when mStartFrame is positive, followed by the launch step.
 * OnFrame advances the current step, starts the next once it completes, and ends after the last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class MissileLaunchProcessor : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellShoot mSpellShoot;
        private SpellConfig mSpellConfig;
        /// <summary>
        /// Delay in frames; it is converted to time through GetBattleMultiplierTime before use.
        /// </summary>
        private int mStartFrame;

        private SpellProcess mCurrentPlay;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public MissileLaunchProcessor(Unit caster,SpellCast spellCast, SpellShoot spellShoot, SpellConfig spellConfig, int startFrame) : base(caster)
        {
            mSpellCast = spellCast;
            mSpellShoot = spellShoot;
            mSpellConfig = spellConfig;
            mStartFrame = startFrame;
        }

        protected override void OnStart()
        {
            // Zero or less adds no idle step, so the launch is the first and only step.
            if(mStartFrame > 0)
            {
                float multiplierTime = common.Logic.GetBattleMultiplierTime(mStartFrame);
                mPlayList.Add(new SpellProcessIdle(mCaster, multiplierTime));
            }
            mPlayList.Add(new SpellProcessMissileLaunch(mCaster, mSpellCast, mSpellShoot, mSpellConfig));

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
            // The next step is started here but first advanced on the following frame.
            if (mCurrentPlay.IsCompleted)
            {
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();

                }
                else
                    End();
            }
        }
    }
}
