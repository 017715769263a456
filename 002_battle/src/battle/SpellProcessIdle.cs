/*
 * Waits a fixed number of seconds, measured with Time.time, and counts the frames spent for the
 * log.
 */
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 空闲流程
    /// </summary>
    public class SpellProcessIdle : SpellProcess
    {
        int mCurrentFrame;
        /// <summary>
        /// （秒）
        /// </summary>
        float mDuration;
        float mEndTime;
        public SpellProcessIdle(Unit caster, float duration) : base(caster)
        {
            mDuration = duration;
        }

        protected override void OnStart()
        {
            // A zero or negative duration is logged as an error but still gives an end time no
            // later than now, so the step ends on its first frame.
            if (mDuration <= 0)
            {
                Debugger.LogError("Idle时间不能为0");
            }
            mEndTime = Time.time + mDuration;
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Counts OnFrame calls only, so the logged number leaves out the start frame.
            mCurrentFrame++;
            if (Time.time >= mEndTime)
            {
                Debugger.Log("SpellElementIdle帧数：" + mCurrentFrame);
                End();
            }
        }
    }
}
