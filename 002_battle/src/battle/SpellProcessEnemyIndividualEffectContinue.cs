/*
 * Plays a later shoot of an individual-effect spell, picked by mShootIndex in the cast's
 * ShootList. The caster's card is scaled up, and when that finishes a callback spawns cast and hit
 * effects on the rival targets and starts the hit processor for that shoot. After the expand, the
 * card either returns to normal scale if this is the last shoot, or shrinks again and may idle
 * before the next one. Scale steps run one after another from a queue while the hit processor runs
 * alongside them, and the step ends only when both are done.
 */
using System;
using System.Collections.Generic;
using common;
using static Data;
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 个体类效果后续流程
    /// </summary>
    public class SpellProcessEnemyIndividualEffectContinue: SpellProcess
    {
        private SpellCast mSpellCast;

        private SpellCastInfo mCastInfo;

        private SpellConfig mSpellConfig;

        /// <summary>
        /// Index into mCastInfo.ShootList of the shoot this step plays; it also decides whether the
        /// card returns to normal scale afterwards.
        /// </summary>
        private int mShootIndex;

        /// <summary>
        /// Null until the expand callback runs, so OnFrame cannot end this step before then.
        /// </summary>
        private SpellHitProcessor mSpellHitProcessor;

        private SpellProcess mCurrentPlay;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        public SpellProcessEnemyIndividualEffectContinue(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig, int shootIndex) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
            mShootIndex = shootIndex;
        }

        protected override void OnStart()
        {
            //缩放蓄力放大
            mPlayList.Add(new SpellProcessScaleChargeExpand(mCaster, OnScaleChargeExpandCompleted));
            // With three shoots, index 2 is the last and ends the charge, while indexes 0 and 1
            // shrink for another round.
            if (mShootIndex == mCastInfo.ShootList.Count - 1)
            {
                //技能释放结束，缩放蓄力缩小
                mPlayList.Add(new SpellProcessScaleChargeEnd(mCaster));
            }
            else
            {
                //技能释放未全部结束，缩放蓄力缩小
                mPlayList.Add(new SpellProcessScaleChargeContinue(mCaster));
                // The idle step is queued only for a positive configured frame count.
                if (BattleDataMgr.Config.ScaleChargeContinueIdleFrameAfterShrink > 0)
                {
                    mPlayList.Add(new SpellProcessIdle(mCaster, Logic.GetBattleMultiplierTime(BattleDataMgr.Config.ScaleChargeContinueIdleFrameAfterShrink)));
                }
            }
            
            mCurrentPlay = mPlayList[0];
            mPlayList.RemoveAt(0);
            mCurrentPlay.Start();
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // The queue advances one step at a time but does not end this step when it runs dry;
            // the check below does.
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
                // All three conditions are needed because the hit processor starts partway through
                // the queue and may finish before or after the remaining scale steps.
                if (mSpellHitProcessor.IsCompleted && mCurrentPlay.IsCompleted
                    && mPlayList.Count == 0)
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
            SpellShoot shootItem = mCastInfo.ShootList[mShootIndex];
            
            //施法特效
            List<int> castTargetList = new List<int>();
            List<int> rivalTotal = Logic.GetRivalCampTarget(mCaster.Battle, mCaster.UnitData.UnitId,
                shootItem.EffectTargetList);
            for (int k = 0; k < rivalTotal.Count; k++)
            {
                // castTargetList keeps each unit id once, so the cast effect and its sound play
                // once per distinct target. The hit loop below uses rivalTotal as returned and
                // repeats for a repeated id; for example, ids [4, 4, 7] give two cast effects and
                // three hit effects.
                if (!castTargetList.Contains(rivalTotal[k]))
                {
                    castTargetList.Add(rivalTotal[k]);
                }
            }
            for (int k = 0; k < castTargetList.Count; k++)
            {
                Unit target = mCaster.Battle.GetUnit(castTargetList[k]);
                // The cast effect goes on the battle UI's shared cast layer, placed at the
                // target's hit effect layer position.
                target.EffectManager.AddNormalEffect(mSpellConfig.EffectCast, mCaster.Battle.BattleUI.SpellCastEffectLayer, target.Card.HitEffectLayer.position);
                SeManager.Play(mSpellConfig.SeCast);
            }
            //命中特效
            for (int k = 0; k < rivalTotal.Count; k++)
            {
                Unit target = mCaster.Battle.GetUnit(rivalTotal[k]);
                Transform hitPoint = target.Card.RandomHitPoint();
                target.EffectManager.AddNormalEffect(mSpellConfig.EffectHit, target.Card.HitEffectLayer, hitPoint.position);
            }
        }

        /// <summary>
        /// 放大充电完成
        /// </summary>
        private void OnScaleChargeExpandCompleted()
        {
            // Runs from the expand step's OnEnd, so effects and damage start the moment the card
            // reaches full size.
            PlayEffect();

            SpellShoot shootItem = mCastInfo.ShootList[mShootIndex];

            //伤害结算
            mSpellHitProcessor = new SpellHitProcessor(mCaster, shootItem, mSpellCast);
            mSpellHitProcessor.Start();
        }
    }
}
