/*
 * Turns a list of matched gem groups into removal animations. For each match it reads the board to
 * find the mana type and a central gem position. It then either crushes the gems (skull matches
 * when crushing is on, or matches that feed mana flights) or plays a plain removal, adding a mana
 * surge effect when flagged. All started processes, including any ManaGroupFlightProcessor, run in
 * parallel, and the manager ends when every one is complete. Slot indices map to the board as x =
 * index % GemMatrixSize and y = index / GemMatrixSize.
 */
using UnityEngine;
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 宝石匹配管理
    /// </summary>
    public class GemMatchManager : GemProcess
    {
        private List<MatchGem> mMatchList;  // 匹配信息列表
        /// <summary>
        /// When this is false, skull matches take the flight or plain removal branches like any
        /// other mana type.
        /// </summary>
        private bool mIsMatchCrush;
        private List<GemProcess> mPlayList = new List<GemProcess>(); // 正在执行过程播放列表

        public GemMatchManager(Battle mBattle, List<MatchGem> matchList, bool isMatchCrush) : base(mBattle)
        {
            mMatchList = matchList;
            mIsMatchCrush = isMatchCrush;
        }

        protected override void OnStart()
        {
            Vector2 matchPoint; // 匹配点
            commdef.MANA manaType; // 蓝瓶属性类型
            for (int i = 0; i < mMatchList.Count; i++)
            {
                // Point and mana must be read before BuildMatchCrush or BuildMatchRemove runs,
                // because those methods clear the board cells these lookups read.
                matchPoint = GetMatchPoint(mMatchList[i]);
                manaType = GetMatchMana(mMatchList[i]);

                if (mIsMatchCrush && manaType == commdef.MANA.SKULL)
                {
                    // 匹配性消除
                    BuildMatchCrush(mMatchList[i].SlotList);
                    SeManager.Play(Data.BattleDataMgr.Config.SeSkullMatch);
                }
                else if (null != mMatchList[i].AbsorbList)
                {
                    // 导弹击溃宝石
                    BuildMatchCrush(mMatchList[i].SlotList);

                    ManaGroupFlightProcessor processor = new ManaGroupFlightProcessor(mBattle, manaType, matchPoint, mMatchList[i].AbsorbList);
                    processor.Start();

                    mPlayList.Add(processor);
                }
                else
                {
                    // 纯粹的清除
                    BuildMatchRemove(mMatchList[i].SlotList);
                    SeManager.Play(Data.BattleDataMgr.Config.SeGemMatch);
                }

                // The surge effect is independent of the branch above and is placed at the same
                // match point.
                if (mMatchList[i].ManaSurge)
                {
                    mBattle.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectManaSurge, mBattle.BattleUI.GemExplodeEffectLayer, matchPoint);

                    SeManager.Play(Data.BattleDataMgr.Config.SeManaSurge);
                }
            }
        }

        /// <summary>
        /// 获取匹配蓝瓶类型
        /// </summary>
        private commdef.MANA GetMatchMana(MatchGem matchGem)
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            for (int i = 0; i < matchGem.SlotList.Count; i++)
            {
                // Example: with a matrix size of 8, slot 19 gives x = 3 and y = 2.
                int x = matchGem.SlotList[i] % matrixSize;
                int y = matchGem.SlotList[i] / matrixSize;
                // Returns the first gem still on the board; MANA_NONE comes back only when every
                // slot in the match is already empty.
                if (null != gemArray[x, y])
                {
                    // 随便抽到一个类型就可以了
                    return gemArray[x, y].ManaType;
                }
            }

            return commdef.MANA.MANA_NONE;
        }

        /// <summary>
        /// 返回距离中点最近的宝石坐标
        /// </summary>
        private Vector2 GetMatchPoint(MatchGem matchGem)
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;

            // 先计算中点
            Vector2 middle = Vector2.zero;
            List<GemSlot> validList = new List<GemSlot>();
            for (int i = 0; i < matchGem.SlotList.Count; i++)
            {
                int x = matchGem.SlotList[i] % matrixSize;
                int y = matchGem.SlotList[i] / matrixSize;
                GemSlot item = gemArray[x, y];
                if (null != item)
                {
                    validList.Add(item);
                    middle = middle + (Vector2)item.transform.position;
                }
            }
            // If no gem in the match remains on the board, the zero vector is returned.
            if (validList.Count == 0)
            {
                return middle;
            }
            middle = middle / matchGem.SlotList.Count;

            // 遍历距离中点最短的一个
            var minDistance = Vector2.Distance(middle, validList[0].transform.position);
            // The result is the world position of an actual gem in the match, never the computed
            // middle itself.
            var pos = (Vector2)validList[0].transform.position;
            for (int i = 1; i < validList.Count; i++)
            {
                var dis = Vector2.Distance(middle, validList[i].transform.position);
                // Only a strictly smaller distance replaces the choice, so on a tie the gem
                // earlier in the slot list wins.
                if (minDistance.CompareTo(dis) > 0)
                {
                    minDistance = dis;
                    pos = (Vector2)validList[i].transform.position;
                }
            }

            return pos;
        }

        /// <summary>
        /// 构建匹配删除——击碎宝石
        /// </summary>
        private void BuildMatchCrush(List<int> list)
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            for (int i = 0; i < list.Count; i++)
            {
                int x = list[i] % matrixSize;
                int y = list[i] / matrixSize;
                GemSlot gem = gemArray[x, y];
                // The cell is cleared before the null check. A slot listed twice, within one match
                // or across matches, is therefore processed once, and the repeat only logs an
                // error.
                gemArray[x, y] = null;

                if (null == gem)
                {
                    Debugger.LogErrorFormat("此位置的宝石已经删除，x:{0}, y:{1}", x, y);
                    continue;
                }

                // The crush process plays a mana-specific effect and registers the gem as
                // destroyed; no gem animation is played here.
                GemProcessMatchCrushStart process = new GemProcessMatchCrushStart(mBattle, gem);
                process.Start();

                mPlayList.Add(process);
            }
        }

        /// <summary>
        /// 构建匹配删除——消失宝石
        /// </summary>
        private void BuildMatchRemove(List<int> list)
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            for (int i = 0; i < list.Count; i++)
            {
                int x = list[i] % matrixSize;
                int y = list[i] / matrixSize;
                GemSlot gem = gemArray[x, y];
                gemArray[x, y] = null;

                if (null == gem)
                {
                    Debugger.LogErrorFormat("此位置的宝石已经删除，x:{0}, y:{1}", x, y);
                    continue;
                }

                GemProcessRemoveStart process = new GemProcessRemoveStart(mBattle, gem);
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
                mPlayList[i].FrameProcess();

                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    i--;
                }
            }

            // If OnStart started nothing, for example with an empty match list, the manager ends
            // on its first frame.
            if (mPlayList.Count == 0)
            {
                // 所有任务都完成？那就直接结束了
                End();
            }
        }
    }
}
