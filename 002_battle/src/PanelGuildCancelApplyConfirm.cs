/*
 * Confirms withdrawing the player's pending guild application. The guild name passed at open fills
 * the prompt, OK closes the popup and sends a cancel request, and an enter-guild message closes
 * the popup on its own.
 */
using UnityEngine;

public class PanelGuildCancelApplyConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_ENTER_GUILD>(pb.OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        InvokeArgs<string>(OnOpen);
    }

    private void OnOpen(string guildName)
    {
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_cancel_apply_xxx_guild_confirm), guildName));
    }

    private void OnEnterGuild(pb.guild.S_ENTER_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(pb.OPCODE.GUILD_C_CANCEL_APPLY, new pb.guild.C_CANCEL_APPLY());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
