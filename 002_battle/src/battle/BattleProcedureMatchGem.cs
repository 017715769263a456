/*
 * Plays the removal of matched gem groups, then asks the battle for its next action. When logging
 * is on, OnBegin first checks each MatchGem against the board. It logs every slot's index and mana
 * type and reports groups whose types differ. It also reports indices that appear more than once
 * across the whole list. It then starts a GemMatchManager with the list, and OnUpdate advances it
 * each frame until it completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureMatchGem : BattleProcedure
    {
        public BattleProcedureMatchGem(Battle battle, List<MatchGem> matchList)
            : base(battle)
        {
            mMatchList = matchList;
        }

        protected override void OnBegin()
        {
            // This check only reads the board and writes logs, so turning logging off changes
            // nothing but the output.
            if (Debug.logEnabled)
            {
                GemSlot[,] array = mBattle.BattleUI.GemArray;
                int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
                List<int> alreadyMatch = new List<int>();
                string msg = null;
                bool isMatchError = false;
                commdef.MANA gemType = commdef.MANA.MANA_NONE;

                for (int i = 0; i < mMatchList.Count; ++i)
                {
                    msg = null;
                    isMatchError = false;
                    gemType = commdef.MANA.MANA_NONE;
                    // Each slot index is split into a column (% size) and a row (/ size), as on
                    // the other boards.
                    for (int j = 0; j < mMatchList[i].SlotList.Count; ++j)
                    {
                        int x = mMatchList[i].SlotList[j] % gemMatrixSize;
                        int y = mMatchList[i].SlotList[j] / gemMatrixSize;
                        if (j == 0)
                        {
                            // The first slot sets the group's expected type. Every listed index
                            // must hold a gem, because array[x, y] is dereferenced without a
                            // check.
                            gemType = array[x, y].ManaType;
                        }
                        else if (gemType != array[x, y].ManaType) //类型不匹配风险
                        {
                            isMatchError = true;
                        }

                        // msg starts as null, and C# string concatenation treats null as empty, so
                        // the first append works.
                        msg += "[" + mMatchList[i].SlotList[j] + ". " + array[x, y].ManaType + "]";

                        // alreadyMatch spans all groups, so a slot shared by two groups is
                        // reported at its second appearance.
                        if (alreadyMatch.Contains(mMatchList[i].SlotList[j]))
                        {
                            Debug.LogErrorFormat("匹配消除：第{0}组宝石第{1}位置重复消除", i, mMatchList[i].SlotList[j]);
                        }
                        else
                        {
                            alreadyMatch.Add(mMatchList[i].SlotList[j]);
                        }
                    }

                    Debug.LogFormat("匹配消除：第{0}组: {1}", i, msg);
                    if (isMatchError)
                    {
                        Debug.LogErrorFormat("匹配消除：第{0}组宝石类型不一致", i);
                    }
                }
            }

            mGemMatchManager = new GemMatchManager(mBattle, mMatchList, true);
            mGemMatchManager.Start();
        }

        protected override void OnStop()
        {

        }

        protected override void OnUpdate()
        {
            mGemMatchManager.FrameProcess();
            if (mGemMatchManager.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        List<MatchGem> mMatchList;
        GemMatchManager mGemMatchManager;
    }
}
