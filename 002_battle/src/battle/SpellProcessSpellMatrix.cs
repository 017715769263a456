/*
 * Plays a spell's matrix effects one after another, after optionally marking a manually chosen
 * target. OnStart puts a marker effect and sound on the target point, turns each SpellMatrix into
 * a MatrixEffectProcessor in list order, and starts the first one. OnFrame drives the current
 * processor each frame and starts the next one from the queue only when the previous one
 * completes. The process ends when the queue is empty, or on its first frame when no processor was
 * ever queued.
 */
namespace battle
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SpellProcessSpellMatrix : SpellProcess
    {
        private List<SpellMatrix> mMatrixList;
        /// <summary>
        /// Processors still waiting to run; the running one is removed from the front before it
        /// starts, so this list never holds mCurrentPlay.
        /// </summary>
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        /// <summary>
        /// Stays null when the matrix list is null or empty, and OnFrame treats that as finished.
        /// </summary>
        private SpellProcess mCurrentPlay;
        private SpellTarget mSpellTarget;
        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            if (this.mCurrentPlay == null)
            {
                this.End();
            }
            else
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
        }

        /// <summary>
        /// Resolves where the manual-target marker goes: in world boss battles, a random hit point
        /// on the boss card; otherwise, the slot of the targeted gem. It returns null for any other
        /// target type, and then OnStart shows no marker.
        /// </summary>
        private Transform GetManualTargetPoint(SpellTarget spellTarget)
        {
            if (Data.BattleDataMgr.Data.BattleType == commdef.BATTLE_TYPE.PVE_WORLD_BOSS)
            {
                Unit worldBossUnit = base.mCaster.Battle.GetWorldBossUnit();
                return worldBossUnit.Card.RandomHitPoint();
            }
            if ((this.mSpellTarget == null) || (this.mSpellTarget.Type != pb.battle.TARGET_TYPE.TARGET_GEM))
            {
                return null;
            }
            GemSlot[,] gemArray = base.mCaster.Battle.BattleUI.GemArray;
            int gemMatrixSize = base.mCaster.Battle.BattleUI.GemMatrixSize;
            // Splits the flat gem index: with GemPosition 7 and size 3, y = 1 and x = 2, so the
            // slot read is gemArray[1, 2].
            int y = this.mSpellTarget.GemPosition % gemMatrixSize;
            int x = this.mSpellTarget.GemPosition / gemMatrixSize;
            GemSlot gemSlot = gemArray[y, x];
            return gemSlot.transform;
        }

        protected override void OnStart()
        {
            Transform manualTargetPoint = this.GetManualTargetPoint(this.mSpellTarget);
            if (null != manualTargetPoint)
            {
                base.mCaster.Battle.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectMatrixManualTarget, base.mCaster.Battle.BattleUI.MatrixManualTargetEffectLayer, manualTargetPoint.position);
                SeManager.Play(Data.BattleDataMgr.Config.SeMatrixManualTarget);
            }
            if (this.mMatrixList != null)
            {
                for (int counter = 0; counter < this.mMatrixList.Count; counter++)
                {
                    this.mPlayList.Add(new MatrixEffectProcessor(base.mCaster, this.mMatrixList[counter].Matrix, this.mMatrixList[counter].Flutter));
                }
            }
            if (this.mPlayList.Count > 0)
            {
                this.mCurrentPlay = this.mPlayList[0];
                this.mPlayList.RemoveAt(0);
                this.mCurrentPlay.Start();
            }
        }
        public SpellProcessSpellMatrix(Unit caster, List<SpellMatrix> matrixList, SpellTarget spellTarget) : base(caster)
        {
            this.mMatrixList = matrixList;
            this.mSpellTarget = spellTarget;
        }
    }
}
