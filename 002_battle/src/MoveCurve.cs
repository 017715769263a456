/*
 * Plays a precomputed path of offsets: OnStart records the world position, and each frame places
 * the transform at that position plus Curve[frame]. The move ends after the last entry, so Curve
 * must be set and non-empty before the first frame.
 */
using UnityEngine;

public class MoveCurve : Move
{
    public Vector2[] Curve;

	private Vector2 mLocation;
	private Vector2 mPositionCache;

	public MoveCurve(Transform transform): base(transform)
    {
    }

    protected override void OnStart()
    {
		mLocation = mTransform.position;
    }

    protected override void OnEnd()
    {

    }

    protected override void OnFrame()
    {
        mPositionCache.x = mLocation.x + Curve[mCurrentFrame].x;
        mPositionCache.y = mLocation.y + Curve[mCurrentFrame].y;
		mTransform.position = mPositionCache;
        mCurrentFrame += 1;
        if (mCurrentFrame >= Curve.Length)
        {
            End();
            return;
        }
    }
}
