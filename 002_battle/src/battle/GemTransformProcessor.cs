/*
 * Replaces the gem at one board position by running two steps in order: the removal animation of
 * the gem currently there, then the transform step that puts a gem of the new mana type into the
 * same cell.
 */
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 宝石变身处理过程
    /// </summary>
    public class GemTransformProcessor : GemProcess
    {
        private commdef.MANA mDstMana;
        private int mGemPosition;
        private GemProcess mCurrentPlay; // 当前播放过程
        private List<GemProcess> mPlayList = new List<GemProcess>(); // 过程播放列表

        public GemTransformProcessor(Battle battle, commdef.MANA dstMana, int gemPosition) : base(battle)
        {
            mDstMana = dstMana;
            mGemPosition = gemPosition;
        }

        protected override void OnStart()
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            // The old gem is read before any step starts. The removal step does not clear its
            // cell, so the cell keeps that gem until the transform step writes the new one.
            GemSlot gem = gemArray[mGemPosition % matrixSize, mGemPosition / matrixSize];

            mPlayList.Add(new GemProcessRemoveStart(mBattle, gem));
            mPlayList.Add(new GemProcessTransformStart(mBattle, mDstMana, mGemPosition));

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
                else
                {
                    // Ends after the transform step, the last queued step, has completed.
                    End();
                }
            }
        }
    }
}
