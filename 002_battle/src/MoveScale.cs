/*
 * Interpolates localScale x and y from LocalFrom to LocalTo with z held at 1, using the same
 * progress scheme as MoveLocation. Speed is a float measured in scale units.
 */
using UnityEngine;

public class MoveScale : Move
{
    private Vector2 mLocalFrom;
    private Vector2 mLocalTo;
    private float   mSpeed;
    /// <summary>
    /// This field has no initializer, so unless it is set it is 0, and OnStart replaces it with 1.
    /// </summary>
    private float   mSpeedMultiplier;
    private float   mSpeedIncrement;
    private float   mDiff;
    private float   mDeltaX;
    private float   mDeltaY;
    private float   mCurrentVal;
    private Vector3 mPositionCache;

	public MoveScale(Transform transform) : base(transform)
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

	public float Speed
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
		// Equal scales end immediately, which avoids dividing by a zero mDiff.
		if (mLocalFrom.Equals(mLocalTo))
        {
            End();
            Debugger.LogError("两点缩放相同");
            return;
        }
        if (mSpeed <= 0)
        {
            mSpeed = 0.5f;
            Debugger.LogError("缩放速度为零");
        }
        if (mSpeedMultiplier <= 0)
        {
            mSpeedMultiplier = 1;
        }
        // For example, scaling from (0,0) to (1,1) gives a distance of about 1.414. At speed 0.5
        // the progress values are 0.5, 1.0 and 1.5, so End runs on the third frame.
        mDiff = Vector2.Distance(mLocalFrom, mLocalTo);
        mDeltaX = mLocalTo.x - mLocalFrom.x;
        mDeltaY = mLocalTo.y - mLocalFrom.y;
        mCurrentVal = 0;
    }

    protected override void OnEnd()
    {
        mPositionCache.x = mLocalTo.x;
        mPositionCache.y = mLocalTo.y;
        mPositionCache.z = 1;
        // The cache keeps z at 1 here, as in OnFrame.
        mTransform.localScale = mPositionCache;
    }

	private float GetSpeed(int frame)
    {
        return mSpeed * mSpeedMultiplier + mSpeed * mSpeedIncrement * (frame - 1);
    }

    protected override void OnFrame()
    {
        mPositionCache.x = mLocalFrom.x + mDeltaX * mCurrentVal / mDiff;
        mPositionCache.y = mLocalFrom.y + mDeltaY * mCurrentVal / mDiff;
        mPositionCache.z = 1;
        mTransform.localScale = mPositionCache;
        mCurrentFrame += 1;
        mCurrentVal += GetSpeed(mCurrentFrame);
        if (mCurrentVal >= mDiff)
        {
            End();
        }
    }
}
