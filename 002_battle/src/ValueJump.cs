/*
 * Counts a Text number from a start value to an end value over a fixed number of frames, fast at
 * first and slowing to a stop. Set prepares the run but does not start it; Update advances only
 * once IsActive is set to true. Stop shows the end value and ends the run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ValueJump : MonoBehaviour {
    private Text mValue;
    private int mEnd;
    private int mTotalFrame;
    private float mAverageVelocity;
    private int mCurrentFrame;
    private float mCurrentValue;
    private bool mIsAnim;
    private bool mIsActive;
    private bool mIsStop;

    public bool IsAnim
    {
        get {return mIsAnim;}
    }
    public bool IsActive
    {
        get { return mIsActive; }
        set { mIsActive = value; }
    }
    public bool IsStop
    {
        get {return mIsStop;}
    }
    void Update()
    {
        if (!mIsActive || mIsStop)
        {
            return;
        }
        //当前速度 = 2 * 平均速度 * (总帧数 -1 - 当前帧数) / （总帧数 - 1)
        mCurrentValue += 2f * mAverageVelocity * (mTotalFrame - 1 - mCurrentFrame) / (mTotalFrame - 1);
        mValue.text = ((int)mCurrentValue).ToString("N0");
        mCurrentFrame++;
        if (mCurrentFrame >= mTotalFrame) //到了最后一帧停止
        {
            Stop();
        }
    }

    public void Set(int start, int end, int durationFrame)
    {
        mIsAnim = false;
        mIsActive = false;
        mIsStop = false;
        mValue = GetComponent<Text>();
        mEnd = end;
        // Equal values or a non-positive duration end at once, showing the end value without any
        // animation.
        if(end == start || durationFrame <= 0)
        {
            Stop();
            return;
        }
        mValue.text = start.ToString("N0");
        mTotalFrame = durationFrame;
        mAverageVelocity = (float)(mEnd - start) / (float)mTotalFrame;
        mCurrentFrame = 0;
        mCurrentValue = start;
        mIsAnim = true;
    }

    public void Stop()
    {
        // Repeated calls do nothing once the run is stopped.
        if (mIsStop)
        {
            return;
        }
        mIsStop = true;
        mValue.text = mEnd.ToString("N0");
    }
}
