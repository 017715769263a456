/*
 * Runs one single-target strike as two steps in order: the flight onto the target with the given
 * hit effect, then a SpellHitProcessor for the same shoot and cast. The next step starts only
 * after the previous one completes, and the process ends after the hit step.
 */
namespace battle
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SpellProcessStrikeIndividualStart : SpellProcess
    {
        private SpellShoot mSpellShoot;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        private SpellProcess mCurrentPlay;
        private SpellCast mSpellCast;
        private GameObject mHitEffect;
        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Relies on OnStart having set mCurrentPlay before the first frame.
            this.mCurrentPlay.FrameProcess();
            if (this.mCurrentPlay.IsCompleted)
            {
                if (this.mPlayList.Count > 0)
                {
                    this.mCurrentPlay = this.mPlayList[0];
                    this.mPlayList.RemoveAt(0);
                    this.mCurrentPlay.Start();
                }
                else
                {
                    this.End();
                }
            }
        }

        protected override void OnStart()
        {
            // The hit is queued after the flight so it is processed only once the card reaches the
            // target.
            this.mPlayList.Add(new SpellProcessStrikeIndividualFlight(base.mCaster, this.mSpellShoot, this.mHitEffect));
            this.mPlayList.Add(new SpellHitProcessor(base.mCaster, this.mSpellShoot, this.mSpellCast));
            this.mCurrentPlay = this.mPlayList[0];
            this.mPlayList.RemoveAt(0);
            this.mCurrentPlay.Start();
        }

        public SpellProcessStrikeIndividualStart(Unit caster, SpellCast spellCast, SpellShoot spellShoot, GameObject hitEffect) : base(caster)
        {
            this.mSpellCast = spellCast;
            this.mSpellShoot = spellShoot;
            this.mHitEffect = hitEffect;
        }
    }
}
