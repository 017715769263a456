/*
 * Chat panel with general, guild and no-guild tabs. On open it picks the tab from the stored
 * current channel, then keeps the guild tab's locked state in step with guild membership and guild
 * channel events. It also opens the chat_filter_speak panel when a chat user info query succeeds.
 */
using garravex;
using UnityEngine.UI;

public class PanelChat : PanelSheetNormal
{
    #region Inspector属性
    public Button CloseBtn = null;
    #endregion

    #region 接口
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_ENTER_GUILD>(pb.OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.chat.S_ENTER_GUILD_CHANNEL>(pb.OPCODE.CHAT_S_ENTER_GUILD_CHANNEL, OnEnterGuildChannel);
        RegisterProtocolEvent<pb.chat.S_LEAVE_GUILD_CHANNEL>(pb.OPCODE.CHAT_S_LEAVE_GUILD_CHANNEL, OnLeaveGuildChannel);
        RegisterProtocolEvent<pb.user.S_QUERY_CHAT_USER_INFO>(pb.OPCODE.USER_S_QUERY_CHAT_USER_INFO, OnQueryChatUserInfo);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // General and any unlisted channel open the general tab. The guild channel opens the
        // no-guild tab if the player has no guild id or has not entered the guild channel.
        switch (Data.PlayerDataMgr.Chat.CurrentChannel)
        {
            case ChatChannelType.general:
            default:
                SetTableOn(PanelTableId.chat_panel_table_general);
                break;
            case ChatChannelType.guild:
                SetTableOn(Data.PlayerDataMgr.User.GuildInfo.Id == 0 || !Data.PlayerDataMgr.Chat.IsGuildChannelEntered ? PanelTableId.chat_panel_table_no_guild : PanelTableId.chat_panel_table_guild);
                break;
        }
        GuildChannelUpdate();
    }

    protected override void OnLocked(object data)
    {
        // data is cast to a PanelTableId; only the guild tab produces a response, a not-in-guild
        // alert.
        PanelTableId tableId = (PanelTableId)data;
        switch (tableId)
        {
            case PanelTableId.chat_panel_table_guild:
                {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
                }
                break;
        }
    }
    #endregion

    #region 网络
    /// <summary>
    /// All four guild and channel events do the same thing: recompute the guild tab lock.
    /// </summary>
    private void OnEnterGuild(pb.guild.S_ENTER_GUILD msg)
    {
        GuildChannelUpdate();
    }

    private void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GuildChannelUpdate();
    }

    private void OnEnterGuildChannel(pb.chat.S_ENTER_GUILD_CHANNEL msg)
    {
        GuildChannelUpdate();
    }

    private void OnLeaveGuildChannel(pb.chat.S_LEAVE_GUILD_CHANNEL msg)
    {
        GuildChannelUpdate();
    }

    private void OnQueryChatUserInfo(pb.user.S_QUERY_CHAT_USER_INFO msg)
    {
        switch (msg.error_code)
        {
            case pb.user.S_QUERY_CHAT_USER_INFO.ERROR_CODE.Ok:
                {
                    // On Ok, user_info is passed as the open argument of the chat_filter_speak
                    // panel.
                    GameUI.Open(PanelId.chat_filter_speak, msg.user_info);
                }
                break;
            default:
                {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("查询聊天玩家信息失败，错误码：" + msg.error_code);
                }
                break;
        }
    }
    #endregion

    #region 私有函数
    private void GuildChannelUpdate()
    {
        // Locked only when the player has no guild or has not entered the channel, and the current
        // channel is general; while the current channel is guild, the tab stays unlocked.
        SetTableLocked(PanelTableId.chat_panel_table_guild, (Data.PlayerDataMgr.User.GuildInfo.Id == 0 || !Data.PlayerDataMgr.Chat.IsGuildChannelEntered) && ChatChannelType.general == Data.PlayerDataMgr.Chat.CurrentChannel);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
