/*
 * Collapses every column of the gem board after removals and refills it from the top. Each column
 * is scanned upward from y = 0. Every gem above a hole drops by the number of holes below it and
 * is moved in GemArray at once. Then one new gem per hole is taken from the front of mFillList and
 * placed above the board. The fall targets are grouped per column into segments and handed to a
 * GemFallManager. When that manager completes, OnUpdate calls ExecuteNextBattleAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureFillGem : BattleProcedure
    {
        public BattleProcedureFillGem(Battle battle, List<commdef.MANA> fillList)
            : base(battle)
        {
            mFillList = fillList;
        }

        protected override void OnBegin()
        {
            Debug.Log("宝石填充数量：" + mFillList.Count);
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
            // gridInterval is the distance between neighbouring cell centres. startX and startY
            // put cell 0 so the grid is centred on the origin: for example, size 6 with interval
            // 100 gives -250.
            float gridInterval = mBattle.BattleUI.GemGridSize + mBattle.BattleUI.GemGridInterval;
            float startX = -gridInterval * (gemMatrixSize - 1) / 2;
            float startY = -gridInterval * (gemMatrixSize - 1) / 2;
            int emptySlotNum = 0;
            int bottom;
            Vector2 localPosition;
            List<GemFallInfo> gemFallInfoList = new List<GemFallInfo>();
            List<List<List<GemFallInfo>>> outList = new List<List<List<GemFallInfo>>>();
            for (int x = 0; x < gemMatrixSize; ++x)
            {
                List<List<GemFallInfo>> outTmp = new List<List<GemFallInfo>>();

                emptySlotNum = 0;
                gemFallInfoList.Clear();
                // y = 0 is the bottom row, since new gems fill the highest rows.
                for (int y = 0; y < gemMatrixSize; ++y)
                {
                    if (null == array[x, y])
                    {
                        emptySlotNum++;
                        Debug.LogFormat("宝石消除位置，x:{0}，y:{1}", x, y);

                        // Each hole closes the current segment, so the gems collected since the
                        // previous hole become one group, which may be empty.
                        outTmp.Add(new List<GemFallInfo>(gemFallInfoList));
                        gemFallInfoList.Clear();

                        continue;
                    }

                    // Gems below the column's first hole stay where they are.
                    if (emptySlotNum <= 0)
                    {
                        continue;
                    }

                    // For example, with holes at y 1 and 3, the gem at y 4 has emptySlotNum 2,
                    // moves to row 2 and falls 2 * gridInterval.
                    bottom = y - emptySlotNum;
                    GemSlot moveGem = array[x, y];
                    //1.修改位置
                    array[x, y] = null;
                    moveGem.name = x + "_" + bottom;
                    moveGem.Position = x + bottom * gemMatrixSize;
                    array[x, bottom] = moveGem;
                    //2.记录移动动画
                    localPosition.x = moveGem.transform.localPosition.x;
                    // The fall target is measured from the gem's current transform, one
                    // gridInterval per hole under it.
                    localPosition.y = moveGem.transform.localPosition.y - gridInterval * emptySlotNum;
                    gemFallInfoList.Add(new GemFallInfo() { Gem = moveGem, LocalTo = localPosition });
                }

                if (gemFallInfoList.Count > 0)
                {
                    outTmp.Add(new List<GemFallInfo>(gemFallInfoList));
                    gemFallInfoList.Clear();
                }

                if (emptySlotNum > 0)
                {
                    Debug.LogFormat("第{0}列宝石消除数量: {1}", x, emptySlotNum);
                    //填充宝石
                    for (int i = 0; i < emptySlotNum; ++i)
                    {
                        // New gems fill the top emptySlotNum rows, lowest first. For example, size
                        // 6 with 2 holes fills rows 4 and 5.
                        bottom = gemMatrixSize - emptySlotNum + i;

                        // mFillList needs at least one entry per hole across all columns, consumed
                        // column by column from the front.
                        commdef.MANA gemType = mFillList[0];
                        mFillList.RemoveAt(0);
                        localPosition.x = startX + x * gridInterval;
                        // Row gemMatrixSize + i lies above the board, so each new gem also drops
                        // emptySlotNum rows to reach its cell.
                        localPosition.y = startY + (gemMatrixSize + i) * gridInterval;

                        GemSlot gem = mBattle.BattleUI.RetrieveGem(gemType, localPosition);
                        gem.name = x + "_" + bottom;
                        gem.Position = x + bottom * gemMatrixSize;

                        array[x, bottom] = gem;
                        //记录移动动画
                        localPosition.x = gem.transform.localPosition.x;
                        localPosition.y = gem.transform.localPosition.y - gridInterval * emptySlotNum;
                        gemFallInfoList.Add(new GemFallInfo() { Gem = gem, LocalTo = localPosition });
                    }
                }

                // The new gems form the last segment of the column.
                if (gemFallInfoList.Count > 0)
                {
                    outTmp.Add(new List<GemFallInfo>(gemFallInfoList));
                    gemFallInfoList.Clear();
                }

                // Columns without holes add no entry, so positions in outList are not column
                // numbers.
                if (outTmp.Count > 0)
                {
                    outList.Add(outTmp);
                }
            }

            mGemFallManager = new GemFallManager(mBattle, outList);
            mGemFallManager.Start();

            // Entries left over after all columns are filled are reported as an error; they are
            // not used.
            if (mFillList.Count > 0)
            {
                Debug.LogError("未填充完，剩余：" + mFillList.Count);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            mGemFallManager.FrameProcess();
            if (mGemFallManager.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        List<commdef.MANA> mFillList;
        GemProcess mGemFallManager;
    }
}
