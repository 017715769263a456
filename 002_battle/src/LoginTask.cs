/*
 * Base class for one login step. Start and Update pass through to the subclass hooks. A subclass
 * reports that it has finished by calling CallComleteRoutine, which runs the completion callback
 * given to the constructor at most once.
 */
using UnityEngine;

public abstract class LoginTask 
{
    protected TitleController   mController;
    Callback<object>            mCompleteCallback;

    protected abstract void OnStart();
    protected abstract void OnUpdate();

    public LoginTask(TitleController controller, Callback<object> onCompleted)
    {
        Debugger.Log("当前LoginTask："+ this.GetType());
        mController = controller;
        mCompleteCallback = onCompleted;
    }

    protected void CallComleteRoutine(object obj = null)
    {
        var callback = mCompleteCallback;
        // The field is cleared before the call, so a second completion, even one made from inside
        // the callback, does nothing.
        mCompleteCallback = null;
        if (null != callback)
        {
            callback(obj);
        }
    }

    public void Start()
    {
        OnStart();
    }

    public void Update()
    {
        OnUpdate();
    }
}
