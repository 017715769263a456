/*
 * Large sheet popup. Start runs OnPreStart, then PanelSheet's OnStart, which loads the tab rows
 * and builds toggles before calling OnBegin, and then dispatches PanelOpen with the config id.
 * Closing queues destruction of the object and dispatches PanelClose in the same call.
 */
using UnityEngine;

public abstract class PanelSheetPopupLarge : PanelSheet, IAnimation
{
    private void Start()
    {
        // OnPreStart runs before any tab toggle exists.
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
            Debugger.LogError("Sheet大弹窗动画不存在，面板名称：" + name);
            return null;
        }
        if (!animator.isActiveAndEnabled)
        {
            Debugger.LogError("Sheet大弹窗动画不可用，面板名称：" + name);
            return null;
        }
        if (null == animator.runtimeAnimatorController)
        {
            Debugger.LogError("Sheet大弹窗动画AnimatorController不存在，面板名称：" + name);
            return null;
        }
        return animator;
    }
}
