/*
 * Runs the main city scene through a chain of CityProcedure objects, starting with sign-in in
 * OnStart and again each time the controller is re-enabled afterwards. Only one procedure is
 * current at a time. Switching ends the old one before starting the new one, and each frame
 * updates the current one. CityMask is shown at start and hidden by SwitchProcedureEnd. A
 * full-screen panel hides the city UI, mini chat and avatars until none are left open.
 */
using UnityEngine;
using pb;
using static Data;

public class CityController : LevelController
{
    public CityUI CityUI;
    public GameObject CityMask;

    private CityProcedure mCurrentProcedure;
    /// <summary>
    /// This is set only in OnStart, so OnEnabled starts no sign-in procedure before OnStart has run
    /// once.
    /// </summary>
    private bool mStarted = false;

    protected override void OnAwake()
    {
        Debugger.Log("进入主城：" + System.Environment.TickCount);
        //stop wait pong
        Reconnecter.NeedWaitPong = false;
    }

    protected override void OnStart()
    {
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelOpen, OnPanelOpen);
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);

        mStarted = true;
        CityMask.SetActive(true);
        SwitchProcedure(new CityProcedureSignIn(this));

    }

    protected override void OnUpdate()
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    protected override void OnQuit()
    {
        SwitchProcedure(null);
    }

    protected override void OnEnabled()
    {
        if (mStarted)
        {
            SwitchProcedure(new CityProcedureSignIn(this));
        }
    }

    private void OnPanelOpen(garravex.PanelId panelId)
    {
        garravex.Panel panel = DbcManager.GetPanel(panelId);
        if (panel.is_full_screen)
        {
            CityUI.Container.SetActive(false);
            CityUI.MiniChat.gameObject.SetActive(false);
            CityUI.AvatarContainer.SetActive(false);
        }
    }

    private void OnPanelClose(garravex.PanelId panelId)
    {
        if (!GameUI.IsAnyPanelFullScreen())
        {
            CityUI.Container.SetActive(true);
            CityUI.MiniChat.gameObject.SetActive(true);
            CityUI.AvatarContainer.SetActive(true);
        }

        // Closing the map panel fires the animator's "play" trigger again, after clearing any
        // trigger still pending.
        if (panelId == garravex.PanelId.map)
        {
            CityUI.AnimatorCtrl.ResetTrigger("play");
            CityUI.AnimatorCtrl.SetTrigger("play");
        }
    }

    public void SwitchProcedure(CityProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }

        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }

    /// <summary>
    /// Unlike SwitchProcedure(null), this also hides CityMask, which OnStart turned on.
    /// </summary>
    public void SwitchProcedureEnd()
    {
        if(mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
            mCurrentProcedure = null;
        }
        CityMask.SetActive(false);
    }

}
