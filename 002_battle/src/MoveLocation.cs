/*
 * Moves a transform in a straight line from LocalFrom to LocalTo in local space. Progress advances
 * each frame by GetSpeed, and End snaps the transform to LocalTo.
 */
using UnityEngine;

public class MoveLocation : Move
{
    private Vector2 mLocalFrom;
    private Vector2 mLocalTo;
    private int     mSpeed;
    private float   mSpeedMultiplier = 1;
    private float   mSpeedIncrement;
    private float   mDiff;
    private float   mDeltaX;
    private float   mDeltaY;
    private float   mCurrentVal;
    private Vector2 mPositionCache;

	public MoveLocation(Transform transform) : base(transform)
    {
    }

	public Vector2 LocalFrom
    {
        set { mLocalFrom = value; }
    }

	public Vector2 LocalTo
    {
        set { mLocalTo = value; }
    }

	public int Speed
    {
        set { mSpeed = value; }
    }

	public float SpeedMultiplier
    {
        set { mSpeedMultiplier = value; }
    }

	public float SpeedIncrement
    {
        set { mSpeedIncrement = value; }
    }

    protected override void OnStart()
    {
        // Identical endpoints end the move at once, which also keeps mDiff from being zero in the
        // divisions in OnFrame.
        if (mLocalFrom.Equals(mLocalTo))
        {
            End();
            Debugger.LogError("两点坐标相同");
            return;
        }
        if (mSpeed <= 0)
        {
            mSpeed = 10;
            Debugger.LogError("移动速度为零");
        }
        if (mSpeedMultiplier <= 0)
        {
            mSpeedMultiplier = 1;
        }
        mDiff = Vector2.Distance(mLocalFrom, mLocalTo);
        mDeltaX = mLocalTo.x - mLocalFrom.x;
        mDeltaY = mLocalTo.y - mLocalFrom.y;
        mCurrentVal = 0;
    }

    protected override void OnEnd()
    {
        mTransform.localPosition = mLocalTo;
    }

    private float GetSpeed(int frame)
    {
        // For example, speed 10, multiplier 1 and increment 0 give 10 units per frame, so a
        // distance of 100 finishes on the tenth frame.
        return mSpeed * mSpeedMultiplier + mSpeed * mSpeedIncrement * (frame - 1);
    }

    protected override void OnFrame()
    {
        // The first frame places the transform exactly at LocalFrom, because progress is still 0.
        mPositionCache.x = mLocalFrom.x + mDeltaX * mCurrentVal / mDiff;
        mPositionCache.y = mLocalFrom.y + mDeltaY * mCurrentVal / mDiff;
        mTransform.localPosition = mPositionCache;
        mCurrentFrame += 1;
        mCurrentVal += GetSpeed(mCurrentFrame);
        if (mCurrentVal >= mDiff)
        {
            End();
        }
    }
}
