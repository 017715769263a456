/*
 * Runs the falls of one column's groups in parallel, giving each group a start delay that grows
 * with its index, and ends once every group's process is complete.
 */
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 宝石栏下落处理
    /// </summary>
    public class GemColumnFallProcessor : GemProcess
    {
        private List<List<GemFallInfo>> mGemFallColumn;
        private List<GemProcess> mPlayList = new List<GemProcess>();

        public GemColumnFallProcessor(Battle battle, List<List<GemFallInfo>> gemFallColumn) : base(battle)
        {
            mGemFallColumn = gemFallColumn;
        }

        protected override void OnStart()
        {
            for (int i = 0; i < mGemFallColumn.Count; i++)
            {
                // Empty groups start nothing but still use up their index, so later groups' delays
                // follow list position, not the count of started groups.
                if (mGemFallColumn[i].Count == 0)
                {
                    continue;
                }

                // Example: with GemFallFrameInterval 3, group 0 gets no delay, group 1 gets 3
                // frames and group 2 gets 6 frames.
                GemProcessGroupFallDelay play = new GemProcessGroupFallDelay(mBattle, mGemFallColumn[i], i * Data.BattleDataMgr.Config.GemFallFrameInterval);
                play.Start();

                mPlayList.Add(play);
            }
        }

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();

                if (mPlayList[i].IsCompleted)
                {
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
