/*
 * Waits a fixed number of seconds, measured with Time.time from the moment Start is called, and
 * ends on the first frame at or past that time. A zero or negative duration ends on the first
 * frame.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 宝石过程——空闲
    /// </summary>
    public class GemProcessIdle : GemProcess
    {
        private float mDuration;
        private float mEndTime;

        public GemProcessIdle(Battle battle, float duration) : base(battle)
        {
            mDuration = duration;
        }

        protected override void OnStart()
        {
            mEndTime = Time.time + mDuration;
        }

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                End();
            }
        }
    }
}
