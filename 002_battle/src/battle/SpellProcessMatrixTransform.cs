/*
 * Plays a gem colour change. For each listed slot it spawns a transform effect and a sound, and
 * starts a GemTransformProcessor that turns that slot into DstMana. All processors run side by
 * side, a finished one is dropped from mPlayList, and the step ends when none are left.
 */
using System.Collections.Generic;
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 矩阵变换-转珠流程
    /// </summary>
    public class SpellProcessMatrixTransform : SpellProcess

    {
        private TransformGem mTransformGem;

        /// <summary>
        /// One processor per listed position, each started in OnStart.
        /// </summary>
        private List<GemTransformProcessor> mPlayList = new List<GemTransformProcessor>();
        public SpellProcessMatrixTransform(Unit caster,TransformGem transformGem) : base(caster)
        {
            mTransformGem = transformGem;
        }

        protected override void OnStart()
        {
            // Null data leaves mPlayList empty, so the first OnFrame ends the step.
            if (mTransformGem == null)
            {
                Debugger.LogError("转珠数据为null");
                return;
            }
            GemSlot[,] gemArray = mCaster.Battle.BattleUI.GemArray;
            int size = mCaster.Battle.BattleUI.GemMatrixSize;
            for (int i = 0; i < mTransformGem.PositionList.Count; i++)
            {
                // Positions use column-major indexing, with the row as index modulo size and the
                // column as index divided by size. For example, with size 6, index 8 gives row 2,
                // column 1.
                int row = mTransformGem.PositionList[i] % size;
                int col = mTransformGem.PositionList[i] / size;
                GemSlot slot = gemArray[row, col];
                //转珠特效
                mCaster.Battle.EffectManager.AddNormalEffect(BattleDataMgr.Config.EffectGemTransform,
                    mCaster.Battle.BattleUI.GemEffectLayer, slot.transform.position);
                SeManager.Play(BattleDataMgr.Config.SeGemTransform);
                //转珠实现
                GemTransformProcessor process = new GemTransformProcessor(mCaster.Battle,
                    mTransformGem.DstMana, mTransformGem.PositionList[i]);
                process.Start();
                mPlayList.Add(process);
            }
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            for (int i = 0; i < mPlayList.Count; i++)
            {
                var process = mPlayList[i];
                process.FrameProcess();
                if (process.IsCompleted)
                {
                    // Stepping i back after removal keeps the next processor from being skipped,
                    // and it is ticked in the same frame.
                    mPlayList.RemoveAt(i);
                    i--;
                }
            }
            // An empty PositionList also ends here on the first frame.
            if (mPlayList.Count == 0)
            {
                End();
            }
        }
    }
}
