/*
 * Plays an enemy-center spell: an optional matrix process, one cast effect at the opposing side's
 * center point, and one hit-effect process per shoot against rival-camp targets. All children
 * start in OnStart and run in parallel from mPlayList. OnFrame drops finished children and ends
 * when none remain.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class EnemyCenterEffectProcessor : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public EnemyCenterEffectProcessor(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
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

            // 敌方中央施法特效
            Vector2 worldPos = mCaster.IsAlly ? mCaster.Battle.BattleUI.AllEnemyCenterEffectPoint.position : mCaster.Battle.BattleUI.AllAllyCenterEffectPoint.position;
            // Added to the battle-level EffectManager rather than to a unit's, since it is tied to
            // no single target.
            mCaster.Battle.EffectManager.AddNormalEffect(mSpellConfig.EffectCast, mCaster.Battle.BattleUI.SpellCastEffectLayer, worldPos);
            SeManager.Play(mSpellConfig.SeCast);

            // 播发出手数据
            int[] hitStartFrame;
            // Keyed by shoot count. A missing entry leaves hitStartFrame null and each hit starts
            // at frame 0; the same happens for any index past the array or a negative value.
            Data.BattleDataMgr.Config.Times2EnemyCenterHitStartFrame.TryGetValue(mCastInfo.ShootList.Count, out hitStartFrame);

            for (int i = 0; i < mCastInfo.ShootList.Count; i++)
            {
                SpellShoot shoot = mCastInfo.ShootList[i];

                // 敌方目标
                List<int> rivalCampTarget = common.Logic.GetRivalCampTarget(mCaster.Battle, mCaster.UnitData.UnitId, shoot.EffectTargetList);

                // 命中特效
                SpellProcessEffectHit spellProcessHit = new SpellProcessEffectHit(
                    mCaster,
                    mSpellCast,
                    shoot,
                    mSpellConfig.EffectHit,
                    hitStartFrame != null && i < hitStartFrame.Length && hitStartFrame[i] >= 0 ? hitStartFrame[i] : 0,
                    rivalCampTarget);
                spellProcessHit.Start();
                mPlayList.Add(spellProcessHit);
            }
        }

        protected override void OnEnd()
        {
    
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the next element from being skipped in this
            // frame.
            for(int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            // An empty list, for example with no matrix data and no shoots, ends the process on
            // its first frame.
            if (mPlayList.Count == 0)
                End();
        }
    }
}
