/*
 * Shows the resetting-game text for about two seconds and then switches to
 * LoginProcedurePlayIntro. The wait is measured from an Environment.TickCount stamp taken in
 * OnStart, and OnEnd hides the text again.
 */
using System;
using UnityEngine;

public class TitleProcedureResetGame : TitleProcedure
{
    int mWaitTime;

    public TitleProcedureResetGame(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.gameObject.SetActive(true);
        mController.TitleUI.GameResetText.gameObject.SetActive(true);
        mController.TitleUI.GameResetText.text = DbcManager.GetUIText(garravex.UIText.text_resetting_game);
        mWaitTime = Environment.TickCount;
    }

    protected override void OnEnd()
    {
        mController.TitleUI.GameResetText.gameObject.SetActive(false);
    }

    protected override void OnUpdate()
    {
        // TickCount is in milliseconds, so the check passes once 2000 ms have gone by since the
        // stamp in OnStart.
        if ( Utility.IsTimeUp(Environment.TickCount, mWaitTime, 2000) )
        {
            mController.SwitchProcedure(new LoginProcedurePlayIntro(mController, true));
        }
    }
}
