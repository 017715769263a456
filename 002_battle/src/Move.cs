/*
 * Base class for frame-driven movements. Start resets the frame counter and completion flag and
 * then calls OnStart; FrameProcess calls OnFrame each tick until completed; End marks completion
 * and calls OnEnd. Calling FrameProcess before Start logs an error and starts the move itself.
 */
using UnityEngine;

public abstract class Move
{
    protected Transform mTransform;
	protected int      mCurrentFrame;
    protected bool     mIsCompleted;
    private   bool     mIsActive;

	public Move(Transform transform)
    {
        mTransform = transform;
    }

	public bool IsCompleted
    {
        get { return mIsCompleted; }
    }

	public void Start()
    {
        mIsActive = true;
        mIsCompleted = false;
        mCurrentFrame = 0;
        OnStart();
    }

	public void End()
    {
        mIsActive = false;
        mIsCompleted = true;
        OnEnd();
    }

	public void FrameProcess()
    {
        if (!mIsActive)
        {
            Debugger.LogError("未激活：" + GetType());
            Start();
        }
        if (mIsCompleted)
        {
            return;
        }
        OnFrame();
    }

    protected abstract void OnStart();
    protected abstract void OnEnd();
    protected abstract void OnFrame();
}
