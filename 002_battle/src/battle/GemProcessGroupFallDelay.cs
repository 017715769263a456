/*
 * Runs an optional wait followed by one group's fall, in order. A GemProcessIdle is queued when
 * the delay is positive, then a GemGroupFallProcessor, and the process ends when the fall has
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 宝石组下落延迟
    /// </summary>
    public class GemProcessGroupFallDelay : GemProcess
    {
        private List<GemFallInfo> mGemFallGroup;
        private int mDelayFrame;
        private GemProcess mCurrentPlay; // 当前过程播放
        private List<GemProcess> mPlayList = new List<GemProcess>(); // 待播放过程列表

        public GemProcessGroupFallDelay(Battle battle, List<GemFallInfo> gemFallGroup, int delayFrame) : base(battle)
        {
            mGemFallGroup = gemFallGroup;
            mDelayFrame = delayFrame;
        }

        protected override void OnStart()
        {
            if (mDelayFrame > 0)
            {
				// Frames become seconds by multiplying by 0.033333335, so a delay of 6 frames
				// waits about 0.2 seconds.
				mPlayList.Add(new GemProcessIdle(mBattle, mDelayFrame * 0.033333335f));
            }

            mPlayList.Add(new GemGroupFallProcessor(mBattle, mGemFallGroup));

            // The queue always holds the fall process, so taking its first entry is valid even
            // with no delay.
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
                // The next step starts in the same frame the previous one completes, but gets its
                // first FrameProcess only on the following frame.
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
                else
                {
                    // 全部过程都播放完了，那就这组掉落过程结束了
                    End();
                }
            }
        }
    }
}
