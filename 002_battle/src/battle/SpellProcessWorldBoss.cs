/*
 * Drives a world boss attack by picking a random spell id for the shared cast and then running a
 * JointAttackManager that is built once in the constructor. Each start after the first queues an
 * idle wait before the attack, and mCounter counts the starts. Steps run one at a time, and the
 * process ends when the queue is empty.
 */
namespace battle
{
    using garravex;
    using System;
    using System.Collections.Generic;

    public class SpellProcessWorldBoss : SpellProcess
    {
        private SpellCast mSpellCast;
        private List<int> mSpellIdList;
        private JointAttackManager mJointAttackManager;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        private SpellProcess mCurrentPlay;
        private SpellProcessIdle mSpellProcessIdle;
        private int mCounter;
        protected override void OnEnd()
        {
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
            // Random.Range with int bounds excludes the maximum, so a list of 3 ids gives indexes
            // 0 to 2, and the list must not be empty. The id is written into the same MainCast
            // that the JointAttackManager holds.
            this.mSpellCast.MainCast.SpellId = this.mSpellIdList[UnityEngine.Random.Range(0, this.mSpellIdList.Count)];
            if (this.mCounter > 0)
            {
                this.mPlayList.Add(this.mSpellProcessIdle);
            }
            this.mPlayList.Add(this.mJointAttackManager);
            this.mCurrentPlay = this.mPlayList[0];
            this.mPlayList.RemoveAt(0);
            this.mCurrentPlay.Start();
            this.mCounter++;
        }

        public SpellProcessWorldBoss(Unit caster, SpellCast spellCast, List<int> spellIdList) : base(caster)
        {
            this.mSpellCast = spellCast;
            this.mSpellIdList = spellIdList;
            // The idle length comes from the configured frame count, converted through
            // GetBattleMultiplierTime.
            this.mSpellProcessIdle = new SpellProcessIdle(base.mCaster, common.Logic.GetBattleMultiplierTime(Data.BattleDataMgr.Config.IdleFrameBeforeAttackWorldBoss));
            this.mJointAttackManager = new JointAttackManager(base.mCaster, this.mSpellCast, this.mSpellCast.MainCast);
            this.mCounter = 0;
        }
    }
}
