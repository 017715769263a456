/*
 * Clears the whole board and refills it. OnBegin empties every GemArray cell and starts a removal
 * animation for each gem it finds. OnUpdate advances those animations and drops the finished ones.
 * Once none remain, it switches to BattleProcedureFillGem with mResetList, whose entries supply
 * the new gems.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;

namespace battle
{
    public class BattleProcedureResetGem : BattleProcedure
    {
        public BattleProcedureResetGem(Battle battle, List<commdef.MANA> resetList)
            : base(battle)
        {
            mResetList = resetList;
        }

        protected override void OnBegin()
        {
            DestoryAllGem();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            // After RemoveAt(i), stepping i back stops the next animation from being skipped this
            // frame.
            for (int i = 0; i < mPlayList.Count; ++i)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            // If the board was already empty, the switch happens on the first update.
            if (mPlayList.Count == 0)
            {
                mBattle.SwitchProcedure(new BattleProcedureFillGem(mBattle, mResetList));
            }
        }

        void DestoryAllGem()
        {
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            for (int y = 0; y < gemMatrixSize; ++y)
            {
                for (int x = 0; x < gemMatrixSize; ++x)
                {
                    GemSlot gem = array[x, y];
                    // Cells are nulled immediately, so FillGem sees every cell as a hole and takes
                    // size * size entries from mResetList.
                    array[x, y] = null;
                    if (null != gem)
                    {
                        GemProcessRemoveStart gpr = new GemProcessRemoveStart(mBattle, gem);
                        gpr.Start();
                        mPlayList.Add(gpr);
                    }
                }
            }
        }

        List<commdef.MANA> mResetList;
        List<GemProcess> mPlayList = new List<GemProcess>();
    }
}
