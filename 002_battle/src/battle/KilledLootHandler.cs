/*
 * Queues a unit's kill rewards and releases them one at a time at a fixed frame interval. Add
 * places each energy, gold and diamond entry at a random offset around the card's parent position,
 * sorts the entries from top to bottom, and appends one KilledLootElementKilledLoot per entry to
 * the wait list. FrameProcess first moves at most one element from the wait list to the play list,
 * then advances every playing element and drops the ones that complete, so several sequences can
 * overlap. IsKilledLooting stays true until both lists are empty.
 */
using System.Collections.Generic;
using commdef;
using UnityEngine;
using static Data;

namespace battle
{
    /** 击杀掉落飘字处理 */
    public class KilledLootHandler
    {
        /** 死亡者 */
        private Unit mDeader;

        /** 掉落等待列表 */
        private List<KilledLootElement> mWaitList = new List<KilledLootElement>();
        /** 掉落播放列表 */
        private List<KilledLootElement> mPlayList = new List<KilledLootElement>();

        /** 飘字间隔帧数 */
        private int mFlutterInterval;
        /** 下一飘字时间 */
        private float mNextTime;

        public KilledLootHandler(Unit deader)
        {
            mDeader = deader;
            // The gap between starts is read from config once per handler, as a frame count that
            // is turned into seconds with Const.FrameTime.
            mFlutterInterval = BattleDataMgr.Config.KilledLootFlutterFrameInterval;
        }

        public bool IsKilledLooting { get { return mWaitList.Count > 0 || mPlayList.Count > 0; } }

        /** 取下一个飘字效果元素 */
        private void RetrieveNext()
        {
            // mNextTime starts at 0, so the first waiting element starts on the first frame, and
            // each later one waits for the interval. With an interval of 5, the next start comes 5
            // × Const.FrameTime seconds after the previous one.
            if (Time.time >= mNextTime && mWaitList.Count > 0)
            {
                mNextTime = Time.time + mFlutterInterval * Const.FrameTime;
                KilledLootElement element = mWaitList[0];
                mWaitList.RemoveAt(0);
                element.Start();
                mPlayList.Add(element);
            }
        }

        /** 取掉落展示范围 */
        private float GetRangeX(KilledLoot loot)
        {
            // Counts all entries in the three lists, treating a null list as empty. Three entries
            // or fewer spread over a third of the card layer width on each side; more spread over
            // half. For example, a 300-wide layer gives ±100 for three entries and ±150 for four.
            int count = 0;
            if (null != loot.EnergyList) { count += loot.EnergyList.Count; }
            if (null != loot.GoldList) { count += loot.GoldList.Count; }
            if (null != loot.DiamondList) { count += loot.DiamondList.Count; }
            if (count <= 3) { return mDeader.Card.FlutterEffectLayer.rect.width / 3; }
            return mDeader.Card.FlutterEffectLayer.rect.width / 2;
        }

        /** 一帧处理 */
        public void FrameProcess()
        {
            RetrieveNext();
            if (mPlayList.Count > 0)
            {
                // After a RemoveAt, stepping i back keeps the element that moved into slot i from
                // being skipped this frame.
                for (int i = 0; i < mPlayList.Count; ++i)
                {
                    mPlayList[i].FrameProcess();
                    if (mPlayList[i].IsCompleted)
                    {
                        mPlayList.RemoveAt(i);
                        --i;
                    }
                }
            }
        }

        /** 处理掉落 */
        public void Add(KilledLoot loot)
        {
            Vector2 parentLocalPosition;
            // Converts the card parent's world position into the loot layer's local space through
            // GameUI.Camera. If the conversion fails, the parent's own localPosition is used
            // instead.
            if (!common.Logic.WorldToLocalPoint(mDeader.Battle.BattleUI.KilledLootEffectLayer, mDeader.Card.transform.parent.position, GameUI.Camera, out parentLocalPosition))
            {
                parentLocalPosition = mDeader.Card.transform.parent.localPosition;
            }
            float rangeX = GetRangeX(loot);
            float rangeY = 10;      // 冗余飘字衣服的空间
            List<LootInfo> list = new List<LootInfo>();
            Vector2 offset;
            if (null != loot.EnergyList)
            {
                for (int i = 0; i < loot.EnergyList.Count; ++i)
                {
                    offset.x = UnityEngine.Random.Range(-rangeX, rangeX);
                    // The y offset only goes downward, from -rangeY to 0, while the x offset
                    // spreads both ways around the card.
                    offset.y = UnityEngine.Random.Range(-rangeY, 0);
                    list.Add(new LootInfo { LocalPosition = (parentLocalPosition + offset), ResourceType = GAME_RESOURCE_TYPE.GR_ENERGY, Count = loot.EnergyList[i] });
                }
            }
            if (null != loot.GoldList)
            {
                for (int i = 0; i < loot.GoldList.Count; ++i)
                {
                    offset.x = UnityEngine.Random.Range(-rangeX, rangeX);
                    offset.y = UnityEngine.Random.Range(-rangeY, 0);
                    list.Add(new LootInfo { LocalPosition = (parentLocalPosition + offset), ResourceType = GAME_RESOURCE_TYPE.GR_GOLD, Count = loot.GoldList[i] });
                }
            }
            if (null != loot.DiamondList)
            {
                for (int i = 0; i < loot.DiamondList.Count; ++i)
                {
                    offset.x = UnityEngine.Random.Range(-rangeX, rangeX);
                    offset.y = UnityEngine.Random.Range(-rangeY, 0);
                    list.Add(new LootInfo { LocalPosition = (parentLocalPosition + offset), ResourceType = GAME_RESOURCE_TYPE.GR_DIAMOND, Count = loot.DiamondList[i] });
                }
            }
            // Sorting by descending y makes higher entries enter the wait list first, so they
            // start first. List.Sort is not stable, so entries with equal y may come out in either
            // order.
            if (list.Count > 1)
            {
                list.Sort(new PointYSortCompare());
            }
            for (int i = 0; i < list.Count; ++i)
            {
                mWaitList.Add(new KilledLootElementKilledLoot(mDeader, list[i].LocalPosition, list[i].ResourceType, list[i].Count));
            }
        }

        /** 飘字坐标排序比较 */
        private class PointYSortCompare : IComparer<LootInfo>
        {
            /// <summary>
            /// Returns a negative value when a is higher, which gives a top-to-bottom order.
            /// </summary>
            public int Compare(LootInfo a, LootInfo b)
            {
                if (a.LocalPosition.y > b.LocalPosition.y) { return -1; }
                else if(a.LocalPosition.y < b.LocalPosition.y) { return 1; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Holds one entry's position, type and amount between placement and sorting. Each LootInfo
        /// becomes one KilledLootElementKilledLoot in the wait list.
        /// </summary>
        private class LootInfo
        {
            /** 本地坐标 */
            public Vector2 LocalPosition;
            /** 掉落资源类型 */
            public GAME_RESOURCE_TYPE ResourceType;
            /** 数量 */
            public int Count;
        }
    }
}
