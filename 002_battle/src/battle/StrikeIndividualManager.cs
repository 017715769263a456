/*
 * Plays a multi-hit charge attack against a single rival unit. It follows the same sequence as the
 * centre version: a charge, an optional idle, one strike per shoot with a pull-back and optional
 * idle between strikes, and a return home. Here, though, each strike flies to one target and uses
 * the spell's hit effect. Before the queue is built, Check logs configuration errors when logging
 * is enabled. When the card's parent has a CardRuntimeConfig, the caster is raised in sibling
 * order, and OnEnd restores it.
 */
namespace battle
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class StrikeIndividualManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;
         private List<SpellProcess> mPlayList = new List<SpellProcess>();
         private SpellProcess mCurrentPlay;

        /// <summary>
        /// Runs only when logging is enabled. It checks that every shoot has exactly one rival-camp
        /// target and that all shoots hit the same unit, logging an error for each mismatch. It
        /// never changes the queue or the shoots.
        /// </summary>
        private void Check()
        {
            if (Debugger.logEnabled)
            {
                int shootIndex = 0;
                // Holds the first shoot's target id. If the first shoot does not have exactly one
                // target, this stays 0 and later targets are compared against 0.
                int firstTarget = 0;
                while (shootIndex < this.mCastInfo.ShootList.Count)
                {
                    List<int> rivalCampTarget = common.Logic.GetRivalCampTarget(base.mCaster.Battle, base.mCaster.UnitData.UnitId, this.mCastInfo.ShootList[shootIndex].EffectTargetList);
                    if (rivalCampTarget.Count != 1)
                    {
                        Debugger.LogErrorFormat("技能为撞击单个目标类型，本次目标数量为:{0}，技能Id:{1}", new object[] { rivalCampTarget.Count, this.mCastInfo.SpellId });
                    }
                    else if (rivalCampTarget.Count != 0)
                    {
                        if (shootIndex == 0)
                        {
                            firstTarget = rivalCampTarget[0];
                        }
                        else if (firstTarget != rivalCampTarget[0])
                        {
                            Debugger.LogError("技能为撞击单个目标类型，每次攻击的目标不是同一个，技能Id：" + this.mCastInfo.SpellId);
                        }
                    }
                    shootIndex++;
                }
            }
        }

        protected override void OnEnd()
        {
            base.RestoreCasterSibling();
        }

        protected override void OnFrame()
        {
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
            this.Check();
            CardRuntimeConfig component = base.mCaster.Card.transform.parent.GetComponent<CardRuntimeConfig>();
            if (null != component)
            {
                base.SetCasterAsLastSibling(component.CardStrikeSiblingType);
            }

            this.mPlayList.Add(new SpellProcessStrikeCharge(base.mCaster));
            if (Data.BattleDataMgr.Config.CardStrikeChargeIdleFrame > 0)
            {
                this.mPlayList.Add(new SpellProcessIdle(base.mCaster, common.Logic.GetBattleMultiplierTime(Data.BattleDataMgr.Config.CardStrikeChargeIdleFrame)));
            }
            for (int counter = 0; counter < this.mCastInfo.ShootList.Count; counter++)
            {
                SpellShoot shoot = this.mCastInfo.ShootList[counter];
                if (counter == 0)
                {
                    // The hit effect from the spell config is passed down to each flight, which
                    // plays it at the strike point.
                    this.mPlayList.Add(new SpellProcessStrikeIndividualStart(base.mCaster, this.mSpellCast, shoot, this.mSpellConfig.EffectHit));
                }
                else
                {
                    this.mPlayList.Add(new SpellProcessStrikeContinue(base.mCaster));
                    if (Data.BattleDataMgr.Config.CardContinueStrikeBackIdleFrame > 0)
                    {
                        // Frames are converted at 30 per second, so 6 frames wait 0.2 seconds; the
                        // charge idle instead goes through GetBattleMultiplierTime.
                        this.mPlayList.Add(new SpellProcessIdle(base.mCaster, Data.BattleDataMgr.Config.CardContinueStrikeBackIdleFrame * (1f / 30f)));
                    }
                    this.mPlayList.Add(new SpellProcessStrikeIndividualStart(base.mCaster, this.mSpellCast, shoot, this.mSpellConfig.EffectHit));
                }
            }
            this.mPlayList.Add(new SpellProcessStrikeEnd(base.mCaster));
            // Processes run one at a time: OnFrame takes the next one from the front when the
            // current one completes, and ends this manager after the return home.
            this.mCurrentPlay = this.mPlayList[0];
            this.mPlayList.RemoveAt(0);
            this.mCurrentPlay.Start();
            SeManager.Play(this.mSpellConfig.SeCast);
        }

        public StrikeIndividualManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            this.mSpellCast = spellCast;
            this.mCastInfo = castInfo;
            this.mSpellConfig = spellConfig;
        }
    }
}
