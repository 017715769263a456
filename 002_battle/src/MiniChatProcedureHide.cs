/*
 * Hide state: plays the hide animation from its first frame, then returns to idle once the clip
 * length has passed. If messages are queued while the chat panel is closed, it switches straight
 * to show instead.
 */
using UnityEngine;

public class MiniChatProcedureHide : MiniChatProcedure
{
    private float mEndTime;

    public MiniChatProcedureHide(MiniChat manager) : base(manager)
    {}

    protected override void OnStart()
    {
        // The end time is fixed at start from the clip length; for example, starting at 10 s with
        // a 0.5 s clip gives 10.5 s.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.Animator, "mini_chat_hide");
        mManager.Animator.Play("mini_chat_hide", 0, 0);
    }

    protected override void OnEnd()
    {}

    protected override void OnUpdate()
    {
        if (mManager.MiniMessageList.Count > 0 && !GameUI.IsOpened(garravex.PanelId.chat))
        {
            mManager.SwitchProcedure(mManager.ShowProcedure);
        }
        else if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(mManager.IdleProcedure);
        }
    }
}
