/*
 * Confirm dialog that asks before declaring a guild battle win. OK closes the dialog, checks the
 * player's guild position, and sends C_DECLARE_WIN only for a leader or vice leader; any other
 * position gets an alert instead. Cancel, leaving the guild, or the start of weekly settlement
 * just close it.
 */
using UnityEngine;

public class PanelGuildBattleSettleConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

        SetContent(DbcManager.GetUIText(garravex.UIText.popup_declare_guild_battle_win_confirm));
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        // The dialog closes first, so it is already gone when the alert opens or the request is
        // sent.
        GameUI.Close(DbcPanel.id);

        GuildInfo.MemberInfo memberInfo;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out memberInfo);

        // The position is read from the cached guild member map for the player's own id.
        if (memberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && memberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_declare_win));
            return;
        }

        Session.SendMessage(pb.OPCODE.GUILD_C_DECLARE_WIN, new pb.guild.C_DECLARE_WIN());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
