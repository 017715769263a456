/*
 * Plays a unit's death and revive motions strictly one after another. Dead and Revive only queue a
 * motion. FrameProcess starts the next queued motion when none is playing, advances it, and moves
 * on once it completes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class DieNReviveHandler
    {
        private Unit mOwner;
        private Motion mCurrentPlay;
        private List<Motion> mPlayList = new List<Motion>();

        public DieNReviveHandler(Unit owner)
        {
            mOwner = owner;
        }

        /// <summary>
        /// True while a motion plays or any motion waits in the queue, so callers can tell when the
        /// whole sequence is done.
        /// </summary>
        public bool IsDyingOrReviving
        {
            get { return mCurrentPlay != null || mPlayList.Count > 0; }
        }

        private Motion RetrieveNext()
        {
            if (mPlayList.Count > 0)
            {
                Motion element = mPlayList[0];
                mPlayList.RemoveAt(0);
                element.Start();
                return element;
            }

            return null;
        }

        public void FrameProcess()
        {
            if (mCurrentPlay == null)
            {
                mCurrentPlay = RetrieveNext();
            }

            if (mCurrentPlay == null)
            {
                return;
            }

            mCurrentPlay.FrameProcess();

            if (mCurrentPlay.IsCompleted)
            {
                // The next motion is started here, but it is first advanced on the following
                // frame.
                mCurrentPlay = RetrieveNext();
            }
        }

        public void Dead(KilledLoot killedLoot)
        {
            Debugger.LogFormat("========Add死亡，Unit Id：{0}，TickCount：" + System.Environment.TickCount, mOwner.UnitData.UnitId);
            MotionDie motion = new MotionDie(mOwner);
            motion.KilledLoot = killedLoot;
            mPlayList.Add(motion);
        }

        public void Revive()
        {
            Debugger.LogFormat("========Add复活，Unit Id：{0}，TickCount：" + System.Environment.TickCount, mOwner.UnitData.UnitId);
            mPlayList.Add(new MotionRevive(mOwner));
        }
    }
}
