/*
 * Idle state: plays the idle animation, hides the tip, second line and icons, and clears the title
 * and first line. Each frame it then waits for queued messages, with the chat panel closed, before
 * switching to show.
 */
using UnityEngine;

public class MiniChatProcedureIdle : MiniChatProcedure 
{
    public MiniChatProcedureIdle(MiniChat manager) : base(manager)
    {}

    protected override void OnStart()
    {
        mManager.Animator.Play("mini_chat_idle", 0, 0);
        mManager.TipLayoutElement.gameObject.SetActive(false);
        mManager.Content2.gameObject.SetActive(false);
        mManager.CardSchoolIcon.gameObject.SetActive(false);
        mManager.RuneIcon.gameObject.SetActive(false);
        mManager.Title.text = null;
        mManager.Content1.text = null;
    }

    protected override void OnEnd()
    {}

    protected override void OnUpdate()
    {
        // Checked every frame; while the chat panel is open, messages stay queued and the widget
        // remains idle.
        if (mManager.MiniMessageList.Count > 0 && !GameUI.IsOpened(garravex.PanelId.chat))
        {
            mManager.SwitchProcedure(mManager.ShowProcedure);
        }
    }
}
