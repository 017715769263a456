/*
 * Drops every gem of one group at the same time, one GemProcessFallStart per gem. When the last
 * gem has landed, it ends with a single bounce sound for the whole group.
 */
using UnityEngine;
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 一组下落处理
    /// </summary>
    public class GemGroupFallProcessor : GemProcess
    {
        private List<GemFallInfo> mGemFallGroup;
        private List<GemProcess> mPlayList = new List<GemProcess>();

        public GemGroupFallProcessor(Battle battle, List<GemFallInfo> gemFallGroup) : base(battle)
        {
            mGemFallGroup = gemFallGroup;
        }

        protected override void OnStart()
        {
            for (int i = 0; i < mGemFallGroup.Count; i++)
            {
                // Each fall process is started as it is created, so all gems of the group begin
                // together.
                GemProcessFallStart fallStart = new GemProcessFallStart(mBattle, mGemFallGroup[i]);
                fallStart.Start();

                mPlayList.Add(fallStart);
            }
        }

        protected override void OnEnd()
        {
            // This sound plays once per group rather than once per gem, because End is called from
            // OnFrame only when the whole play list has emptied.
            SeManager.Play(Data.BattleDataMgr.Config.SeGemFallBounce);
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
                // 所有任务都完成？那就直接结束了
                End();
            }
        }
    }
}
