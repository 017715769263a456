/*
 * Runs the whole fall phase. Every non-empty column in the nested fall list gets its own
 * GemColumnFallProcessor, all columns fall in parallel, and the manager ends once all of them are
 * complete.
 */
using UnityEngine;
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 宝石下落管理者——下落阶段
    /// </summary>
    public class GemFallManager : GemProcess
    {
        /***************************************************************************/
        // 待处理的下落列表：此字段识别了宝石下落的直接顺序先后关系
        //  第一个List是个数组，数组的每个对应一列宝石的下落功能，每一列宝石可以并行下落；
        //  每一列内部，依旧是个List，代表着这一列的宝石下落列表，先添加的宝石下落先于后添加的宝石。
        private List<List<List<GemFallInfo>>> mGemFallColumnList;

        private List<GemProcess> mPlayList = new List<GemProcess>(); // 正在执行过程播放列表

        public GemFallManager(Battle battle, List<List<List<GemFallInfo>>> gemFallColumnList) : base(battle)
        {
            mGemFallColumnList = gemFallColumnList;
        }

        protected override void OnStart()
		{
			for (int i = 0; i < mGemFallColumnList.Count; i++)
			{
				if (mGemFallColumnList[i].Count == 0)
				{
					continue;
				}
					
				GemColumnFallProcessor processor = new GemColumnFallProcessor(mBattle, mGemFallColumnList[i]);
				processor.Start();

				mPlayList.Add(processor);
			}
		}

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            // Completed processors are removed in place, and decrementing i keeps the loop on the
            // element that shifted into that slot, so every processor still gets its frame call
            // this pass.
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();

                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    i--;
                }
            }

            // If no column was non-empty, nothing was started and the manager ends on its first
            // frame.
            if (mPlayList.Count == 0)
            {
                // 所有任务都完成？那就直接结束了
                End();
            }
        }
    }
}
