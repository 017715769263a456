/*
 * Plays the mana flights for one match as a chain. The first flight leaves the match point, and
 * each later one leaves the mana bottle of the unit that absorbed the previous flight. An optional
 * pause can sit between flights, and every step runs one after another.
 */
using UnityEngine;
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 导弹组播放过程
    /// </summary>
    public class ManaGroupFlightProcessor : GemProcess
    {
        private commdef.MANA mManaType; // 导弹类型
        private Vector2 mStartPoint; // 出发点
        private List<MatchGemAbsorb> mAbsorbList; // 吸收列表
        private GemProcess mCurrentPlay; // 当前播放过程
        private List<GemProcess> mPlayList = new List<GemProcess>(); // 待播放过程列表

        public ManaGroupFlightProcessor(Battle battle, commdef.MANA manaType, Vector2 startPoint, List<MatchGemAbsorb> absorbList) : base(battle)
        {
            mManaType = manaType;
            mStartPoint = startPoint;
            mAbsorbList = absorbList;
        }

        protected override void OnStart()
        {
            int idleFrame = Data.BattleDataMgr.Config.IdleFrameBeforeManaContinueFlight;

            Vector2 from = mStartPoint; // 出发点
            for (int i = 0; i < mAbsorbList.Count; i++)
            {
                if (i > 0)
                {
                    Unit last = mBattle.GetUnit(mAbsorbList[i - 1].UnitId);
                    // If the previous unit cannot be found, the flight falls back to leaving from
                    // the match point.
                    from = null == last ? mStartPoint : (Vector2)last.Card.GetManaBottlePosition();

                    // Pauses are added only between flights, never before the first. Example with
                    // three absorbs and a positive idle: flight, idle, flight, idle, flight.
                    if (idleFrame > 0)
                    {
                        // 连续导弹起飞之前的停顿
						mPlayList.Add(new GemProcessIdle(mBattle, idleFrame * 0.033333335f));
                    }
                }

                // Each flight step carries its own absorb entry, so the mana value it applies
                // belongs to that unit.
                mPlayList.Add(new ManaProcessFlightStart(mBattle, mAbsorbList[i], mManaType, from));
            }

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
                    // 全部过程都播放完了，那就这组导弹播放就结束了
                    End();
                }
            }
        }
    }
}
