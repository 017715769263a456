/*
 * Runs an enemy-center spell as a charge animation sequence plus a center effect that starts
 * partway through it. OnStart queues shrink, optional idle, expand and end steps and starts the
 * first; OnFrame starts each next step once the current one completes. When the expand step
 * reports completion, OnScaleChargeExpandCompleted creates the EnemyCenterEffectProcessor, which
 * then runs alongside the remaining steps. The manager ends only when both that processor and the
 * whole sequence are done, and OnEnd restores the caster's sibling order.
 */
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 敌方中央特效处理管理器
    /// 管理整个敌方中央特效流程的处理器
    /// </summary>
    public class EnemyCenterEffectManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        /// <summary>
        /// Stays null until the expand step's callback fires, so the center effect is not advanced
        /// before then.
        /// </summary>
        private EnemyCenterEffectProcessor mEnemyCenterEffectProcessor;
        private SpellProcess mCurrentPlay;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public EnemyCenterEffectManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            // 层级置顶
            var cardConfig = mCaster.Card.transform.parent.GetComponent<CardRuntimeConfig>();
            // The sibling order is changed only when the card's parent carries a
            // CardRuntimeConfig.
            if (null != cardConfig)
                SetCasterAsLastSibling(cardConfig.CardChargeSiblingType);

            mPlayList.Add(new SpellProcessScaleChargeStart(mCaster));
            
            // The configured idle frame count is converted to time through
            // GetBattleMultiplierTime. Zero or less skips the idle step entirely.
            if (Data.BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink > 0)
                mPlayList.Add(new SpellProcessIdle(mCaster, common.Logic.GetBattleMultiplierTime(Data.BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink)));
            mPlayList.Add(new SpellProcessScaleChargeExpand(mCaster, OnScaleChargeExpandCompleted));
            mPlayList.Add(new SpellProcessScaleChargeEnd(mCaster));

            mCurrentPlay = mPlayList[0];
            mPlayList.RemoveAt(0);
            mCurrentPlay.Start();
        }

        protected override void OnEnd()
        {
            RestoreCasterSibling();
        }

        protected override void OnFrame()
        {
            // 缩小放大
            mCurrentPlay.FrameProcess();
            if (mCurrentPlay.IsCompleted && mPlayList.Count > 0)
            {
                mCurrentPlay = mPlayList[0];
                mPlayList.RemoveAt(0);
                mCurrentPlay.Start();
            }

            // 播发中央特效
            if (mEnemyCenterEffectProcessor != null)
            {
                mEnemyCenterEffectProcessor.FrameProcess();
                if (mEnemyCenterEffectProcessor.IsCompleted)
                {
                    // Ending requires both conditions, so a center effect that finishes before the
                    // charge end step waits for that step.
                    if (mCurrentPlay.IsCompleted && mPlayList.Count == 0)
                        End();
                }
            }
        }

        private void OnScaleChargeExpandCompleted()
        {
            mEnemyCenterEffectProcessor = new EnemyCenterEffectProcessor(mCaster, mSpellCast, mCastInfo, mSpellConfig);
            mEnemyCenterEffectProcessor.Start();
        }
    }
}
