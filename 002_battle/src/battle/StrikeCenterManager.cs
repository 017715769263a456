/*
 * Plays a full multi-hit charge attack on the centre of the opposing side. When the card's parent
 * has a CardRuntimeConfig, OnStart raises the caster's card in sibling order, and
 * RestoreCasterSibling in OnEnd undoes this. OnStart queues a charge, an optional idle, and one
 * centre strike per shoot, with a pull-back and optional idle before every strike after the first.
 * It ends the queue with a return home. OnFrame runs the queue one process at a time.
 */
namespace battle
{
    using System.Collections.Generic;
    using UnityEngine;

    public class StrikeCenterManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        private SpellProcess mCurrentPlay;

        protected override void OnStart()
        {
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
            // With two shoots and both idle frame counts above zero, the queue is charge, idle,
            // strike, pull-back, idle, strike, end: seven processes. With no shoots, only the
            // charge, the optional idle and the end remain.
            for (int counter = 0; counter < this.mCastInfo.ShootList.Count; counter++)
            {
                SpellShoot shoot = this.mCastInfo.ShootList[counter];
                if (counter == 0)
                {
                    this.mPlayList.Add(new SpellProcessStrikeCenterStart(base.mCaster, this.mSpellCast, shoot, this.mSpellConfig));
                }
                else
                {
                    this.mPlayList.Add(new SpellProcessStrikeContinue(base.mCaster));
                    if (Data.BattleDataMgr.Config.CardContinueStrikeBackIdleFrame > 0)
                    {
                        // This idle converts frames to seconds at 30 per second, so 15 frames wait
                        // 0.5 seconds. Unlike the charge idle, it does not go through
                        // GetBattleMultiplierTime.
                        this.mPlayList.Add(new SpellProcessIdle(base.mCaster, Data.BattleDataMgr.Config.CardContinueStrikeBackIdleFrame * (1f / 30f)));
                    }
                    this.mPlayList.Add(new SpellProcessStrikeCenterStart(base.mCaster, this.mSpellCast, shoot, this.mSpellConfig));
                }
            }
            this.mPlayList.Add(new SpellProcessStrikeEnd(base.mCaster));
            this.mCurrentPlay = this.mPlayList[0];
            this.mPlayList.RemoveAt(0);
            this.mCurrentPlay.Start();
            // The cast sound plays once, right after the first step starts.
            SeManager.Play(this.mSpellConfig.SeCast);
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

        public StrikeCenterManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            this.mSpellCast = spellCast;
            this.mCastInfo = castInfo;
            this.mSpellConfig = spellConfig;
        }
    }
}
