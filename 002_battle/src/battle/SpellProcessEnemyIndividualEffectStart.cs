/*
 * Plays the first shoot of an individual-effect spell as a queued charge animation on the caster's
 * card. The card shrinks, may idle, and expands. It then either shrinks again and may idle when
 * more shoots follow, or returns to normal scale when there is only one. When the expand finishes,
 * a callback spawns cast and hit effects on the rival targets of the first shoot, queues a matrix
 * step if the cast has one, and starts the hit processor. The queue and the hit processor are
 * ticked together each frame, and the step ends only when both are finished.
 */
using System.Collections.Generic;
using common;
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 个体类效果开始流程
    /// </summary>
    public class SpellProcessEnemyIndividualEffectStart: SpellProcess
    {
        private SpellCast mSpellCast;

        private SpellCastInfo mCastInfo;

        private SpellConfig mSpellConfig;

        /// <summary>
        /// Set in the expand callback; until then the step cannot end.
        /// </summary>
        private SpellHitProcessor mSpellHitProcessor;

        private SpellProcess mCurrentPlay;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        public SpellProcessEnemyIndividualEffectStart(Unit caster,SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            //充电开始缩小
            mPlayList.Add(new SpellProcessScaleChargeStart(mCaster));
            // Idle steps are queued only for a positive configured frame count.
            if (BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink > 0)
            {
                mPlayList.Add(new SpellProcessIdle(mCaster,
                    Logic.GetBattleMultiplierTime(BattleDataMgr.Config.ScaleChargeIdleFrameAfterStartShrink)));
            }
            //充电放大
            mPlayList.Add(new SpellProcessScaleChargeExpand(mCaster, OnScaleChargeExpandCompleted));
            //充电后续循环
            if (mCastInfo.ShootList.Count > 1)
            {
                mPlayList.Add(new SpellProcessScaleChargeContinue(mCaster));
                if (BattleDataMgr.Config.ScaleChargeContinueIdleFrameAfterShrink > 0)
                {
                    mPlayList.Add(new SpellProcessIdle(mCaster,
                        Logic.GetBattleMultiplierTime(BattleDataMgr.Config.ScaleChargeContinueIdleFrameAfterShrink)));
                }
            }
            else
            {
                //只有一次成功的攻击
                mPlayList.Add(new SpellProcessScaleChargeEnd(mCaster));
            }
            
            // Starting the first step here means mCurrentPlay is never null in OnFrame.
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
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
            }

            if (mSpellHitProcessor != null)
            {
                mSpellHitProcessor.FrameProcess();
                // The queue may have grown in the expand callback, so it must be empty, and both
                // the current step and the hit processor must be complete.
                if (mSpellHitProcessor.IsCompleted && mCurrentPlay.IsCompleted && mPlayList.Count == 0)
                {
                    End();
                }
            }
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        private void PlayEffect()
        {
            // Always uses the first shoot entry of the cast.
            SpellShoot shootItem = mCastInfo.ShootList[0];

            //施法特效
            List<int> castTargetList = new List<int>();
            List<int> rivalTotal = Logic.GetRivalCampTarget(mCaster.Battle, mCaster.UnitData.UnitId,
                shootItem.EffectTargetList);
            // Duplicates are dropped only for the cast effect and its sound; the hit effect loop
            // below still repeats for a repeated id.
            for (int i = 0; i < rivalTotal.Count; i++)
            {
                if (!castTargetList.Contains(rivalTotal[i]))
                {
                    castTargetList.Add(rivalTotal[i]);
                }
            }
            for (int i = 0; i < castTargetList.Count; i++)
            {
                Unit target = mCaster.Battle.GetUnit(castTargetList[i]);
                target.EffectManager.AddNormalEffect(mSpellConfig.EffectCast, mCaster.Battle.BattleUI.SpellCastEffectLayer, target.Card.HitEffectLayer.position);
                SeManager.Play(mSpellConfig.SeCast);
            }
            //命中特效
            for (int i = 0; i < rivalTotal.Count; i++)
            {
                Unit target = mCaster.Battle.GetUnit(rivalTotal[i]);
                Transform hitPoint = target.Card.RandomHitPoint();
                target.EffectManager.AddNormalEffect(mSpellConfig.EffectHit, target.Card.HitEffectLayer, hitPoint.position);
            }
        }

        /// <summary>
        /// 放大充电完成
        /// </summary>
        private void OnScaleChargeExpandCompleted()
        {
            //播放特效
            PlayEffect();

            //矩阵变换
            if (mCastInfo.MatrixList != null)
            {
                // The matrix step is started at once and appended behind the scale steps still
                // queued, so the queue cannot drain, and this step cannot end, until the queue has
                // reached it and it has completed.
                SpellProcessSpellMatrix process = new SpellProcessSpellMatrix(mCaster, mCastInfo.MatrixList, mCastInfo.ManualTarget);
                process.Start();
                mPlayList.Add(process);
            }
            // Damage uses the same first shoot entry as the effects above.
            SpellShoot shootItem = mCastInfo.ShootList[0];
            //伤害结算
            mSpellHitProcessor = new SpellHitProcessor(mCaster, shootItem, mSpellCast);
            mSpellHitProcessor.Start();
        }
    }
}
