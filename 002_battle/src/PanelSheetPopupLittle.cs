/*
 * Sheet popup that animates its close when it can. Start runs OnStart, which builds the tabs, and
 * then dispatches PanelOpen. OnClose dispatches PanelClose on both paths. When the close trigger
 * is set, the object stays alive until OnQuitAnimation is called and destroys it.
 */
using UnityEngine;

public abstract class PanelSheetPopupLittle : PanelSheet, IAnimation
{
    private void Start()
    {
        OnStart();
        GlobalEvent.Dispatch(GameEvent.PanelOpen, mDbcPanel.id);
    }

    protected override void OnClose()
    {
        Animator animator = GetAnimator();
        // Destroys at once unless an animator exists and has a "close" trigger parameter;
        // only then is the trigger set and destruction left to OnQuitAnimation.
        if (null == animator || !System.Array.Exists(animator.parameters, p => p.name == "close" && p.type == AnimatorControllerParameterType.Trigger))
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
            Debugger.LogError("Sheet小弹窗动画不存在，面板名称：" + name);
            return null;
        }
        if (!animator.isActiveAndEnabled)
        {
            Debugger.LogError("Sheet小弹窗动画不可用，面板名称：" + name);
            return null;
        }
        if (null == animator.runtimeAnimatorController)
        {
            Debugger.LogError("Sheet小弹窗动画AnimatorController不存在，面板名称：" + name);
            return null;
        }
        return animator;
    }
}
