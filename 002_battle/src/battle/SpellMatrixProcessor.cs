/*
 * Plays a matrix-type spell cast by starting the matrix step and every shoot entry at once, then
 * ticking them side by side each frame. Every child is started in OnStart and held in mPlayList. A
 * child is dropped the frame it completes, and the processor ends once the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 矩阵释放流程处理器
    /// </summary>
    public class SpellMatrixProcessor: SpellProcess
    {
        private SpellCast mSpellCast;

        private SpellCastInfo mCastInfo;

        /// <summary>
        /// Children that run in parallel; each is already started when added.
        /// </summary>
        private List<SpellProcess> mPlayList = new List<SpellProcess>();
        public SpellMatrixProcessor(Unit caster, SpellCast spellCast, SpellCastInfo castInfo) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
        }

        protected override void OnStart()
        {
            // The matrix step is always created and started first, before any shoot hit is set up.
            var process = new SpellProcessSpellMatrix(mCaster, mCastInfo.MatrixList, mCastInfo.ManualTarget);
            process.Start();
            mPlayList.Add(process);
            
            // A null ShootList leaves only the matrix step in the list.
            if (mCastInfo.ShootList != null)
            {
                for (int i = 0; i < mCastInfo.ShootList.Count; i++)
                {
                    var spellConfig = mCastInfo.ShootList[i];
                    var shootProcess = new SpellHitProcessor(mCaster, spellConfig, mSpellCast);
                    shootProcess.Start();
                    mPlayList.Add(shootProcess);
                }
                Debugger.LogFormat("出手不为空，攻击类型:matrix，卡牌template id:{0}，技能id:{1}",
                    mCaster.UnitData.TemplateId, mCastInfo.SpellId);
            }

        }

        protected override void OnEnd()
        {
           
        }

        protected override void OnFrame()
        {
            for (int i = 0; i < mPlayList.Count; i++)
            {
                var play = mPlayList[i];
                play.FrameProcess();
                if (play.IsCompleted)
                {
                    // Stepping i back after RemoveAt keeps the child that shifted into this slot
                    // from being skipped. For example, removing index 0 of three leaves the next
                    // child at index 0, and it is ticked in the same frame.
                    mPlayList.RemoveAt(i);
                    i--;
                }
            }
            if (mPlayList.Count == 0)
            {
                End();
            }
        }
    }
}
