/*
 * Runs one centre strike as two steps in order: the flight to the opposing centre, then a
 * SpellHitProcessor for the same shoot and cast. Each step starts only after the previous one
 * completes, and the process ends after the hit step.
 */
namespace battle
{
    using System.Collections.Generic;

    public class SpellProcessStrikeCenterStart : SpellProcess
    {
        private SpellShoot mSpellShoot;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        private SpellProcess mCurrentPlay;
        private SpellCast mSpellCast;
        private SpellConfig mSpellConfig;
        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // mCurrentPlay is set in OnStart, so OnFrame depends on OnStart having run first.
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
            // The flight is queued before the hit so the hit is processed only once the card has
            // arrived.
            this.mPlayList.Add(new SpellProcessStrikeCenterFlight(base.mCaster, this.mSpellShoot, this.mSpellConfig));
            this.mPlayList.Add(new SpellHitProcessor(base.mCaster, this.mSpellShoot, this.mSpellCast));
            this.mCurrentPlay = this.mPlayList[0];
            this.mPlayList.RemoveAt(0);
            this.mCurrentPlay.Start();
        }

        public SpellProcessStrikeCenterStart(Unit caster, SpellCast spellCast, SpellShoot spellShoot, SpellConfig spellConfig) : base(caster)
        {
            this.mSpellCast = spellCast;
            this.mSpellShoot = spellShoot;
            this.mSpellConfig = spellConfig;
        }
    }
}
