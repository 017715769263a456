/*
 * Base for newbie-guide step completers. A subclass watches for its condition and calls Completed,
 * which raises NewbieCompleted once and stops the per-frame OnFrame calls.
 */
using UnityEngine;

public abstract class NewbieCompleter : Procedure
{
    private bool mIsCompleted;

    protected abstract void OnBegin();

    protected abstract void OnFrame();

    protected override void OnStart()
    {
        mIsCompleted = false;

        OnBegin();
    }

    protected override void OnUpdate()
    {
        if (mIsCompleted)
        {
            return;
        }
        OnFrame();
    }

    /// <summary>
    /// Calls after the first are ignored until OnStart clears the flag, so one start dispatches the
    /// event at most once.
    /// </summary>
    protected void Completed()
    {
        if (mIsCompleted)
        {
            return;
        }
        mIsCompleted = true;

        GlobalEvent.Dispatch(GameEvent.NewbieCompleted);
    }
}
