/*
 * Base for UI panels opened from a panel config row. Create stores the canvas, the config row and
 * the open arguments, and it must run before Start so that subclasses can read them. Close drops
 * every event handler and then hands off to OnClose, which each panel kind uses to destroy itself
 * or animate out.
 */
using UnityEngine;

public abstract class PanelBase : MonoBehaviourEx
{
    protected Canvas mCanvas;
    protected garravex.Panel mDbcPanel;
    protected object[] mArgs;

    public Canvas Canvas { get { return mCanvas; } }
    public garravex.Panel DbcPanel { get { return mDbcPanel; } }
    /// <summary>
    /// Reports 0 while mArgs is null, for example before Create has run.
    /// </summary>
    public int ArgsLength { get { return (mArgs == null) ? 0 : mArgs.Length; } }

    /// <summary>
    /// Passes the stored arguments to the callback by position through DynamicInvoke, so their
    /// count and types must match. For example, Callback&lt;int, string&gt; needs Create(canvas,
    /// row, 3, "a"); otherwise the call throws.
    /// </summary>
    protected void InvokeArgs<T0>(Callback<T0> handler)
    {
        handler.DynamicInvoke(mArgs);
    }

    protected void InvokeArgs<T0, T1>(Callback<T0, T1> handler)
    {
        handler.DynamicInvoke(mArgs);
    }

    protected void InvokeArgs<T0, T1, T2>(Callback<T0, T1, T2> handler)
    {
        handler.DynamicInvoke(mArgs);
    }

    protected void InvokeArgs<T0, T1, T2, T3>(Callback<T0, T1, T2, T3> handler)
    {
        handler.DynamicInvoke(mArgs);
    }

    protected void InvokeArgs<T0, T1, T2, T3, T4>(Callback<T0, T1, T2, T3, T4> handler)
    {
        handler.DynamicInvoke(mArgs);
    }

    protected abstract void OnStart();

    protected abstract void OnClose();

    public void Create(Canvas canvas, garravex.Panel dbcPanel, params object[] args)
    {
        mCanvas = canvas;
        mDbcPanel = dbcPanel;
        mArgs = args;
    }

    public void Close()
    {
        UnregisterAllEvent();
        OnClose();
    }
}
