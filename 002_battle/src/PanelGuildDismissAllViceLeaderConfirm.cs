/*
 * Confirms leaving the guild with no vice leaders. OK closes this popup and the vice leader
 * picker, then sends an appoint request with an empty user id list.
 */
using UnityEngine;

public class PanelGuildDismissAllViceLeaderConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_donot_appoint_any_vice_leader_confirm));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Close(garravex.PanelId.guild_appoint_vice_leader);
        Session.SendMessage(pb.OPCODE.GUILD_C_APPOINT_VICE_LEADER, new pb.guild.C_APPOINT_VICE_LEADER());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
