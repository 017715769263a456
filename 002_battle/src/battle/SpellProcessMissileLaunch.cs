/*
 * Plays one shoot as a missile. A MissileFlightProcessor runs first, and the hit processor for the
 * same shoot starts only after it completes, so damage is settled after the flight. Steps are
 * queued in mPlayList and run one at a time through mCurrentPlay, and the launch ends when the
 * last step completes.
 */
using System.Collections.Generic;
using static Data;
namespace battle
{
    /// <summary>
    /// 导弹发射流程
    /// </summary>
    public class SpellProcessMissileLaunch: SpellProcess
    {
        private SpellCast mSpellCast;

        private SpellShoot mSpellShoot;

        private SpellConfig mSpellConfig;

        private SpellProcess mCurrentPlay;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        public SpellProcessMissileLaunch(Unit caster, SpellCast spellCast, SpellShoot spellShoot, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mSpellShoot = spellShoot;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            mPlayList.Add(new MissileFlightProcessor(mCaster, mSpellShoot, mSpellConfig));
            mPlayList.Add(new SpellHitProcessor(mCaster, mSpellShoot, mSpellCast));
            // The first step starts at once so OnFrame always has a current step.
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
                // The next step starts in the same frame the previous one finishes.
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
