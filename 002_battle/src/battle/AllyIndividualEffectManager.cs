/*
 * Plays an ally's spell as a charge-up. A fixed queue of shrink, an optional pause, expand and end
 * steps runs one step at a time. When the expand step reports completion, it creates and starts an
 * AllyIndividualEffectProcessor, which then runs alongside the rest of the queue. The manager ends
 * itself only once that processor, the current step and the queue are all finished, and on end it
 * restores the caster's sibling order.
 */
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 对应客户端spell表中的effect_manager，只是唯一区分
    /// </summary>
    public class AllyIndividualEffectManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        private AllyIndividualEffectProcessor mAllyIndividualEffectProcessor;

        private SpellProcess mCurrentPlay; // 当前播放过程
        private List<SpellProcess> mPlayList = new List<SpellProcess>(); // 过程播放列表

        public AllyIndividualEffectManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            // The caster card's parent may carry a CardRuntimeConfig. Without one, the sibling
            // order is left unchanged here, but OnEnd still calls RestoreCasterSibling.
            CardRuntimeConfig runtimeConfig = mCaster.Card.transform.parent.GetComponent<CardRuntimeConfig>();
            if (null != runtimeConfig)
            {
                SetCasterAsLastSibling(runtimeConfig.CardChargeSiblingType);
            }

            // 这是一个蓄力过程，这个放在时序最上层。
            // 开始缩小
            mPlayList.Add(new SpellProcessScaleChargeStart(mCaster));

            // 停顿帧
            if (Data.BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink > 0)
            {
                mPlayList.Add(new SpellProcessIdle(mCaster, common.Logic.GetBattleMultiplierTime(Data.BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink)));
            }

            // 开始撑大，注意这个过程完成后，会进入逐帧表现阶段
            mPlayList.Add(new SpellProcessScaleChargeExpand(mCaster, OnScaleChargeExpandCompleted));

            // 结束这个过程
            mPlayList.Add(new SpellProcessScaleChargeEnd(mCaster));

            // The first step is taken off the queue and started here, so OnFrame can call
            // mCurrentPlay without a null check.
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
            mCurrentPlay.FrameProcess();

            if (mCurrentPlay.IsCompleted)
            {
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
            }


            // The processor exists only after OnScaleChargeExpandCompleted has run, so until then
            // this manager cannot end even if every queued step is done.
            if (mAllyIndividualEffectProcessor != null)
            {
                mAllyIndividualEffectProcessor.FrameProcess();

                // 所有子过程都播放完了
                if (mAllyIndividualEffectProcessor.IsCompleted &&
                    mCurrentPlay.IsCompleted && mPlayList.Count == 0)
                {
                    End();
                }
            }
        }

        /// <summary>
        /// 蓄力展开完毕，进入真正表演
        /// </summary>
        void OnScaleChargeExpandCompleted()
        {
            mAllyIndividualEffectProcessor = new AllyIndividualEffectProcessor(mCaster, mSpellCast, mCastInfo, mSpellConfig);
            mAllyIndividualEffectProcessor.Start();
        }
    }
}
