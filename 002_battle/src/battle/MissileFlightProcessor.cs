/*
 * Launches one missile flight per rival-camp target of a single shoot and plays the caster's
 * missile cast animation. All flights start together in OnStart. OnFrame advances them, drops the
 * finished ones and ends when none remain, so an empty target list ends on the first frame.
 */
using System.Collections.Generic;

namespace battle
{
    public class MissileFlightProcessor : SpellProcess
    {
        private SpellShoot mSpellShoot;
        private SpellConfig mSpellConfig;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public MissileFlightProcessor(Unit caster, SpellShoot spellShoot, SpellConfig spellConfig) : base(caster)
        {
            mSpellShoot = spellShoot;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            var effectTargetList = common.Logic.GetRivalCampTarget(mCaster.Battle, mCaster.UnitData.UnitId, mSpellShoot.EffectTargetList);
            for (int i = 0; i < effectTargetList.Count; i++)
            {
                var spellProcessMissileFlight = new SpellProcessMissileFlight(mCaster, mSpellConfig, effectTargetList[i]);
                spellProcessMissileFlight.Start();
                mPlayList.Add(spellProcessMissileFlight);
            }

            // 弹道法师出手表现
            mCaster.Card.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            // Playing on layer 0 at normalized time 0 restarts the clip from its beginning, even
            // if it is already playing.
            mCaster.Card.AnimatorCtrl.Play(mCaster.IsAlly ? "card_ally_cast_missile" : "card_enemy_cast_missile", 0, 0);
        }

        protected override void OnEnd()
        {
    
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the next flight from being skipped this frame.
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            if (mPlayList.Count == 0)
                End();
        }
    }
}
