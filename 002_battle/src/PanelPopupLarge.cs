/*
 * Large popup panel. Start runs OnPreStart, then OnStart, then dispatches PanelOpen with the
 * config id. OnClose is reached through Close; it queues destruction of the object and dispatches
 * PanelClose in the same call, so listeners hear about the close in that frame.
 */
using UnityEngine;

public abstract class PanelPopupLarge : PanelBase, IAnimation
{
    private void Start()
    {
        // OnPreStart runs first, so anything OnStart depends on can be set up there.
        OnPreStart();
        OnStart();
        GlobalEvent.Dispatch(GameEvent.PanelOpen, mDbcPanel.id);
    }

    protected override void OnClose()
    {
        Destroy(gameObject);
        GlobalEvent.Dispatch(GameEvent.PanelClose, mDbcPanel.id);
    }

    protected abstract void OnPreStart();

    public void OnEnterAnimation()
    { }

    public void OnQuitAnimation()
    { }

    private Animator GetAnimator()
    {
        Animator animator = GetComponent<Animator>();
        if (null == animator)
        {
            Debugger.LogError("大弹窗动画不存在，面板名称：" + name);
            return null;
        }
        if (!animator.isActiveAndEnabled)
        {
            Debugger.LogError("大弹窗动画不可用，面板名称：" + name);
            return null;
        }
        if (null == animator.runtimeAnimatorController)
        {
            Debugger.LogError("大弹窗动画AnimatorController不存在，面板名称：" + name);
            return null;
        }
        return animator;
    }
}
