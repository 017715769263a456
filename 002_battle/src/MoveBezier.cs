/*
 * Moves a transform along a Bezier curve built from the start point, a control point and the end
 * point, turning the transform to face its direction of travel. The control point lies
 * StartDistPercent of the way along the straight line and is rotated about the start by
 * StartAngle, with the angle mirrored when moving left. Progress accumulates per frame from
 * GetSpeed and is divided by the straight-line distance to give the curve parameter.
 */
using UnityEngine;

public class MoveBezier : Move
{
    private Bezier  mBezier;
    private Vector2 mLocalFrom;
    private Vector2 mLocalTo;
    private int     mSpeed;
    private float   mSpeedMultiplier = 1;
    private float   mSpeedIncrement;
    private float   mStartDistPercent;
    private float   mStartAngle;
    private float   mDiff;
    private float   mCurrentVal;
    private float   mAngleCache;
    private Vector2 mPositionCache;

	public MoveBezier(Transform transform) : base(transform)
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

	public float StartDistPercent
    {
        set { mStartDistPercent = value; }
    }

	public float StartAngle
    {
        set { mStartAngle = value; }
    }

    protected override void OnStart()
    {
        // Missing settings fall back to defaults: speed 20, multiplier 1 and start percentage 0.2.
        // Only the speed and percentage fallbacks log an error.
        if (mSpeed <= 0)
        {
            mSpeed = 20;
            Debugger.LogError("移动速度为零");
        }
        if (mSpeedMultiplier <= 0)
        {
            mSpeedMultiplier = 1;
        }
        if (mStartDistPercent <= 0)
        {
            mStartDistPercent = 0.2f;
            Debugger.LogError("起始距离百分比为零");
        }
        // The straight-line distance, not the curve's length, sets how much progress finishes the
        // move.
        mDiff = Vector2.Distance(mLocalFrom, mLocalTo);
        float deltaX = mLocalTo.x - mLocalFrom.x;
        float deltaY = mLocalTo.y - mLocalFrom.y;
        // For example, moving from (0,0) to (100,0) at 0.2 places the point at (20,0). Rotating it
        // 30 degrees then gives roughly (17.3,10).
        mPositionCache.x = mLocalFrom.x + deltaX * mStartDistPercent;
        mPositionCache.y = mLocalFrom.y + deltaY * mStartDistPercent;
        // Negating the angle for leftward moves makes the curve bulge as a mirror image of the
        // rightward case.
        if (mLocalTo.x < mLocalFrom.x)
        {
            mPositionCache = RotatePoint(mPositionCache, mLocalFrom, -mStartAngle);
        }
        else
        {
            mPositionCache = RotatePoint(mPositionCache, mLocalFrom, mStartAngle);
        }
        mBezier = new Bezier(mLocalFrom, mPositionCache, mLocalTo);
        mCurrentVal = 0;
    }

    protected override void OnEnd()
    {
        mTransform.localPosition = mLocalTo;
    }

    private Vector2 RotatePoint(Vector2 point, Vector2 origin, float angle)
    {
        // This is a standard 2D rotation about origin, with the angle first wrapped into
        // (-360,360) and then converted to radians.
        angle = angle % 360;
        angle = angle * Mathf.Deg2Rad;
        float x = (point.x - origin.x) * Mathf.Cos(angle) - (point.y - origin.y) * Mathf.Sin(angle) + origin.x;
        float y = (point.x - origin.x) * Mathf.Sin(angle) + (point.y - origin.y) * Mathf.Cos(angle) + origin.y;
        point.x = x;
        point.y = y;
        return point;
    }

	private float GetSpeed(int frame)
    {
        // Speed grows linearly per frame. For example, speed 20, multiplier 1 and increment 0.1
        // give 20 on frame 1 and 24 on frame 3.
        return mSpeed * mSpeedMultiplier + mSpeed * mSpeedIncrement * (frame - 1);
    }

    protected override void OnFrame()
    {
        mTransform.localPosition = mBezier.GetPoint(mCurrentVal / mDiff);
        if (mCurrentVal < mDiff)
        {
            // The code looks one step ahead on the curve. Because Vector2.Angle is unsigned, the
            // rotation sign is chosen from the direction of travel.
            mPositionCache = mBezier.GetPoint((mCurrentVal + GetSpeed(mCurrentFrame + 1)) / mDiff);
            mAngleCache = Vector2.Angle(mTransform.up, mPositionCache - (Vector2)mTransform.localPosition);
            mTransform.Rotate(0, 0, mLocalTo.x < mLocalFrom.x ? mAngleCache : -mAngleCache);
        }
        mCurrentFrame += 1;
        mCurrentVal += GetSpeed(mCurrentFrame);
        // Once progress reaches the distance, End snaps the transform exactly onto LocalTo.
        if (mCurrentVal >= mDiff)
        {
            End();
        }
    }
}
