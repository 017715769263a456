/*
 * Confirms removing a guild member whose user id arrives at open. The prompt text is fixed, and
 * the popup closes itself when a leave-guild message arrives.
 */
using UnityEngine;

public class PanelGuildDeleteMemberConfirm : PanelConfirm
{
    private long mUserId;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_delete_guild_member_confirm));
        InvokeArgs<long>(OnOpen);
    }

    private void OnOpen(long userId)
    {
        mUserId = userId;
    }

    private void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        // The popup closes before the checks run, so a failed check leaves only its alert on
        // screen.
        GameUI.Close(DbcPanel.id);

        // A guild id of 0 means the player is in no guild.
        if (Data.PlayerDataMgr.User.GuildInfo.Id == 0)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
            return;
        }

        GuildInfo.MemberInfo memberInfo;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out memberInfo);
        // The delete request goes out only when the player's own member entry is leader or vice
        // leader.
        if (memberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && memberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_delete_member));
            return;
        }

        Session.SendMessage(pb.OPCODE.GUILD_C_DELETE_MEMBER, new pb.guild.C_DELETE_MEMBER
        {
            user_id = mUserId
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
