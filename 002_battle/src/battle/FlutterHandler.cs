/*
 * Base queue for a unit's floating effects. Subclasses append elements to mWaitList, and
 * FrameProcess starts at most one per call once the interval has passed, then advances every
 * playing element and drops finished ones. Elements therefore appear staggered in call order but
 * can overlap on screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public abstract class FlutterHandler
    {
        protected Unit mOwner;
        protected int mFlutterInterval;
        private float mNextTime;

        protected List<FlutterElement> mWaitList = new List<FlutterElement>();
        private List<FlutterElement> mPlayList = new List<FlutterElement>();

        public FlutterHandler(Unit owner)
        {
            mOwner = owner;
        }

        private void RetrieveNext()
        {
            if (Time.time >= mNextTime && mWaitList.Count > 0)
            {
                // The interval counts frames at 30 per second, so a value of 6 waits 0.2 s before
                // the next start.
                mNextTime = Time.time + mFlutterInterval * (1f / 30f);
                FlutterElement element = mWaitList[0];
                mWaitList.RemoveAt(0);
                element.Start();
                mPlayList.Add(element);
            }
        }

        public void FrameProcess()
        {
            RetrieveNext();

            if (mPlayList.Count > 0)
            {
                for (var index = 0; index < mPlayList.Count; index++)
                {
                    mPlayList[index].FrameProcess();

                    if (mPlayList[index].IsCompleted)
                    {
                        mPlayList.RemoveAt(index);
                        // Step back so the element shifted into this slot is not skipped.
                        index--;
                    }
                }
            }

            OnFrame();
        }

        protected virtual void OnFrame()
        {
        }
    }
}
