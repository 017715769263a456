/*
 * Starts one MissileLaunchProcessor per shoot, each with its own start delay, and runs them in
 * parallel until all have finished. The delays come from Times2MissileShootStartFrame, keyed by
 * the number of shoots in the cast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 弹道法师个体特效处理管理器
    /// </summary>
    public class MissileIndividualManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public MissileIndividualManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            int[] hitStartFrame;
            // A missing entry leaves hitStartFrame null, giving every launch a delay of 0.
            Data.BattleDataMgr.Config.Times2MissileShootStartFrame.TryGetValue(mCastInfo.ShootList.Count, out hitStartFrame);

            for (int i = 0; i < mCastInfo.ShootList.Count; i++)
            {
                SpellShoot shoot = mCastInfo.ShootList[i];

                // Only positive entries are used. For example, with 2 shoots and an entry {0, 6},
                // the first launches at once and the second after 6 frames; indices past the
                // array, zero and negatives all give 0, which MissileLaunchProcessor treats as no
                // delay.
                MissileLaunchProcessor launchManager = new MissileLaunchProcessor(mCaster, mSpellCast, shoot, mSpellConfig, hitStartFrame != null && i < hitStartFrame.Length && hitStartFrame[i] > 0 ? hitStartFrame[i] : 0);
                launchManager.Start();
                mPlayList.Add(launchManager);
            }
        }

        protected override void OnEnd()
        {
    
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the next launch from being skipped this frame.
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
