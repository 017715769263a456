/*
 * Final confirmation for the account reset. OK closes this popup and sends an empty
 * C_ACCOUNT_INITIALIZE message, and PanelGameReset handles the reply.
 */
using UnityEngine;
using pb;
using garravex;

public class PanelGameResetConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_reset_game_confirm));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(OPCODE.USER_C_ACCOUNT_INITIALIZE, new user.C_ACCOUNT_INITIALIZE { });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
