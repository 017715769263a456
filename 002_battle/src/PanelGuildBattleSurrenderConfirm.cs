/*
 * Confirmation popup for surrendering a guild battle. Confirming closes the popup, checks that the
 * player is leader or vice leader, and only then sends the surrender request. Leaving the guild or
 * the start of the weekly settlement closes it early.
 */
using UnityEngine;

/// <summary>
/// 提示公会战投降
/// </summary>
public class PanelGuildBattleSurrenderConfirm : PanelConfirm
{
    #region 系统函数
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

        // 文本
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_surrender_guild_battle_confirm));
    }
    #endregion

    #region 事件响应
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
        // The popup closes before the rank check, so a player without the rank sees only the alert
        // and no longer has the confirm dialog.
        GameUI.Close(DbcPanel.id);

        // 投降无权限
        GuildInfo.MemberInfo selfInfo;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out selfInfo);
        if (selfInfo.Position != commdef.GUILD_POSITION.GP_LEADER && selfInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_surrender_guild_battle));
            return;
        }

        // The request carries no fields; the server is expected to work out the guild from the
        // session.
        Session.SendMessage(pb.OPCODE.GUILD_C_SURRENDER, new pb.guild.C_SURRENDER());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
