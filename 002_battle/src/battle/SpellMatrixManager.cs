/*
 * Runs a matrix spell's charge sequence together with its matrix processing. OnStart queues
 * shrink, optional idle, expand and end steps and starts the first; OnFrame starts each next step
 * as the current one completes. The expand step's completion callback creates and starts a
 * SpellMatrixProcessor, which then runs alongside the remaining steps. The manager ends only once
 * that processor and the whole sequence are done, and OnEnd restores the caster's sibling order.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;

namespace battle
{
    /// <summary>
    /// 符文处理管理器
    /// 管理卡牌蓄力阶段
    /// </summary>
    public class SpellMatrixManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;

        /// <summary>
        /// Null until the expand step's callback fires, so no matrix processing is advanced before
        /// then.
        /// </summary>
        private SpellMatrixProcessor mSpellMatrixProcessor;

        private SpellProcess mCurrentPlay;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public SpellMatrixManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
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
            // The idle frame count is converted to time through GetBattleMultiplierTime. Zero or
            // less skips the idle step.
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

            // 符文处理
            if (mSpellMatrixProcessor != null)
            {
                mSpellMatrixProcessor.FrameProcess();
                if (mSpellMatrixProcessor.IsCompleted)
                {
                    // Both conditions are needed, so matrix processing that outlasts the charge
                    // end step delays End, and a charge end step that outlasts the processing does
                    // too.
                    if (mCurrentPlay.IsCompleted && mPlayList.Count == 0)
                        End();
                }
            }
        }

        private void OnScaleChargeExpandCompleted()
        {
            mSpellMatrixProcessor = new SpellMatrixProcessor(mCaster, mSpellCast, mCastInfo);
            mSpellMatrixProcessor.Start();
        }
    }
}
