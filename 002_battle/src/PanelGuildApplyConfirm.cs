/*
 * Asks the player to confirm joining a guild. OnBegin reads the guild id and name passed at open
 * and fills the prompt; OK closes the popup, then sends an apply request for that id.
 */
using UnityEngine;

public class PanelGuildApplyConfirm : PanelConfirm
{
    private long mGuildId;

    protected override void OnBegin()
    {
        InvokeArgs<long, string>(OnOpen);
    }

    private void OnOpen(long guildId, string guildName)
    {
        mGuildId = guildId;
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_apply_xxx_guild_confirm), guildName));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(pb.OPCODE.GUILD_C_APPLY, new pb.guild.C_APPLY { 
            guild_id = mGuildId
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
