/*
 * Asks the player to confirm disbanding their guild; OK closes the popup and sends a disband
 * request with no fields.
 */
using UnityEngine;

public class PanelGuildDisbandConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_disband_guild_confirm));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(pb.OPCODE.GUILD_C_DISBAND, new pb.guild.C_DISBAND());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
