/*
 * Small popup panel that animates its close when it can. Start runs OnStart and then dispatches
 * PanelOpen. OnClose asks GetAnimator for a usable Animator. Without one the object is destroyed
 * at once; otherwise the "close" trigger is set, and destruction waits until OnQuitAnimation is
 * called. PanelClose is dispatched on both paths.
 */
using UnityEngine;

public abstract class PanelPopupLittle : PanelBase, IAnimation
{
    private void Start()
    {
        OnStart();
        GlobalEvent.Dispatch(GameEvent.PanelOpen, mDbcPanel.id);
    }

    protected override void OnClose()
    {
        Animator animator = GetAnimator();
        if (null == animator)
        {
            Destroy(gameObject);
        }
        else
        {
            animator.SetTrigger("close");
        }
        GlobalEvent.Dispatch(GameEvent.PanelClose, mDbcPanel.id);
    }

    public void OnEnterAnimation()
    { }

    public void OnQuitAnimation()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each failed check logs an error naming the panel and returns null, which sends OnClose down
    /// the immediate-destroy path.
    /// </summary>
    private Animator GetAnimator()
    {
        Animator animator = GetComponent<Animator>();
        if (null == animator)
        {
            Debugger.LogError("小弹窗动画不存在，面板名称：" + name);
            return null;
        }
        if (!animator.isActiveAndEnabled)
        {
            Debugger.LogError("小弹窗动画不可用，面板名称：" + name);
            return null;
        }
        if (null == animator.runtimeAnimatorController)
        {
            Debugger.LogError("小弹窗动画AnimatorController不存在，面板名称：" + name);
            return null;
        }
        return animator;
    }
}
