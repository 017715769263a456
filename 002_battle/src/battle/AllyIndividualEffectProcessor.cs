/*
 * Plays an ally-targeted spell's presentation: an optional matrix process, one hit-effect process
 * per shoot, and then a cast effect on each distinct ally that was hit. Every child is started in
 * OnStart and collected in mPlayList. OnFrame advances the children in parallel, drops the
 * finished ones and ends this process once none remain.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class AllyIndividualEffectProcessor : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        /// <summary>
        /// Child processes still running; the list shrinks as they complete.
        /// </summary>
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public AllyIndividualEffectProcessor(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            // 播发下符
            if (mCastInfo.MatrixList != null)
            {
                SpellProcessSpellMatrix spellProcess = new SpellProcessSpellMatrix(mCaster, mCastInfo.MatrixList, mCastInfo.ManualTarget);
                spellProcess.Start();
                mPlayList.Add(spellProcess);
            }

            // 播发出手数据
            int[] hitStartFrame;
            // Per-shoot start delays are keyed by the number of shoots. With no entry for that
            // count, hitStartFrame stays null and every hit starts at frame 0. For example, with 3
            // shoots and an entry {0, 4, -1}, shoot 1 waits 4 frames, while shoot 2 (negative) and
            // any index past the array fall back to 0.
            Data.BattleDataMgr.Config.Times2AllyHitStartFrame.TryGetValue(mCastInfo.ShootList.Count, out hitStartFrame);

            // Distinct ally unit ids across all shoots, so an ally hit by several shoots gets only
            // one cast effect.
            var allyTargets = new List<int>();
            for (int i = 0; i < mCastInfo.ShootList.Count; i++)
            {
                SpellShoot shoot = mCastInfo.ShootList[i];

                // 己方目标处理
                List<int> sameCampTarget = common.Logic.GetSameCampTarget(mCaster.Battle, mCaster.UnitData.UnitId, shoot.EffectTargetList);
                for (int j = 0; j < sameCampTarget.Count; j++)
                {
                    // For example, if unit 3 is targeted by both shoot 0 and shoot 1, it is added
                    // once.
                    if (!allyTargets.Contains(sameCampTarget[j]))
                        allyTargets.Add(sameCampTarget[j]);
                }

                // 命中特效
                SpellProcessEffectHit spellProcessHit = new SpellProcessEffectHit(
                    mCaster,
                    mSpellCast,
                    shoot,
                    mSpellConfig.EffectHit,
                    hitStartFrame != null && i < hitStartFrame.Length && hitStartFrame[i] >= 0 ? hitStartFrame[i] : 0,
                    sameCampTarget);
                spellProcessHit.Start();
                mPlayList.Add(spellProcessHit);
            }

            // 己方施法特效
            for (int i = 0; i < allyTargets.Count; i++)
            {
                // Cast effects are placed only after all hit processes have been started. Each
                // effect is parented to the shared cast-effect layer at the ally card's hit-layer
                // position, and the cast sound is played once per ally in this loop.
                var unit = mCaster.Battle.GetUnit(allyTargets[i]);
                unit.EffectManager.AddNormalEffect(mSpellConfig.EffectCast, mCaster.Battle.BattleUI.SpellCastEffectLayer, unit.Card.HitEffectLayer.position);
                SeManager.Play(mSpellConfig.SeCast);
            }
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the element that shifts into slot i from being
            // skipped this frame.
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            // This also covers an empty list on the first frame, for example with no matrix data
            // and no shoots, which ends the process at once.
            if (mPlayList.Count == 0)
                End();
        }

    }
}
