/*
 * Main guild panel. It subscribes to guild and user server messages and shows either an NPC
 * placeholder or the current guild's summary, depending on whether the player's guild id is zero.
 * It also rebuilds the set of sheet tabs to match membership and rank. Displayed state is read
 * from PlayerDataMgr.User and its GuildInfo member map; messages only trigger a reread or, for
 * action results, pick an alert text. Button handlers run local checks before opening confirmation
 * or selection panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using common;
using garravex;
using pb;

public class PanelGuild : PanelSheetNormal {

    public Text PanelName;
    public Text GuildPoint;
    public GameObject NpcAvatar;
    public GameObject GuildInfoContainer;
    public GuildLevelSlot GuildLevelSlot;
    public Text GuildName;
    public Text GuildScore;
    public Text MemberText;
    public Text MemberCount;
    public Text MemberMaxCount;
    public Text LeaderName;
    public Button AppointLeaderBtn;
    public Text AppointLeaderBtnName;
    public Button AppointViceLeaderBtn;
    public Text AppointViceLeaderBtnName;
    public Button DisbandBtn;
    public Text DisbandBtnName;
    public Button QuitBtn;
    public Text QuitBtnName;
    public Button GuildBattleBtn;
    public Text GuildBattleBtnName;
    public Button CloseBtn;

    /// <summary>
    /// Registers every message handler first, then sets labels and listeners. It ends by calling
    /// the update handlers directly with null so the panel shows current data when it opens.
    /// Passing null works because those handlers never read their argument.
    /// </summary>
    protected override void OnBegin() {
        RegisterProtocolEvent<user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<guild.S_INFO_UPDATE>(OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);
        RegisterProtocolEvent<guild.S_ENTER_GUILD>(OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        RegisterProtocolEvent<guild.S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<guild.S_MEMBER_UPDATE>(OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<guild.S_REMOVE_MEMBER>(OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<guild.S_ADD_MEMBER>(OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        RegisterProtocolEvent<guild.S_MAKE_GUILD>(OPCODE.GUILD_S_MAKE_GUILD, OnMakeGuild);
        RegisterProtocolEvent<guild.S_APPOINT_LEADER>(OPCODE.GUILD_S_APPOINT_LEADER, OnGuildAppointLeader);
        RegisterProtocolEvent<guild.S_APPOINT_VICE_LEADER>(OPCODE.GUILD_S_APPOINT_VICE_LEADER, OnGuildAppointViceLeader);
        RegisterProtocolEvent<guild.S_DISBAND>(OPCODE.GUILD_S_DISBAND, OnGuildDisband);
        RegisterProtocolEvent<guild.S_QUIT>(OPCODE.GUILD_S_QUIT, OnQuitGuild);

        // The title comes from the global text entry that mDbcPanel.name_lang_id names.
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        MemberText.text = DbcManager.GetUIText(UIText.text_guild_member_count);

        AppointLeaderBtnName.text = DbcManager.GetUIText(UIText.btn_appoint_leader);
        AppointViceLeaderBtnName.text = DbcManager.GetUIText(UIText.btn_appoint_vice_leader);
        DisbandBtnName.text = DbcManager.GetUIText(UIText.btn_disband_guild);
        QuitBtnName.text = DbcManager.GetUIText(UIText.btn_quit_guild);
        GuildBattleBtnName.text = DbcManager.GetUIText(UIText.btn_guild_battle);

        AppointLeaderBtn.onClick.AddListener(OnAppointLeaderClick);
        AppointViceLeaderBtn.onClick.AddListener(OnAppointViceLeaderClick);
        DisbandBtn.onClick.AddListener(OnDisbandGuildClick);
        QuitBtn.onClick.AddListener(OnQuitGuildClick);
        GuildBattleBtn.onClick.AddListener(OnGuildBattleClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        OnUserUpdate(null);
        OnGuildInfoUpdate(null);
        TableUpdate();
    }

    /// <summary>
    /// Accepts any tab state; TableUpdate itself switches away from a tab that is no longer listed.
    /// </summary>
    protected override bool VerifyTableValid() {
        return true;
    }

    /// <summary>
    /// Reads the guild point balance from the cached user data, not from the message.
    /// </summary>
    private void OnUserUpdate(user.S_UPDATE msg) {
        GuildPoint.text = PlayerDataMgr.User.BaseAttr.GuildPoint.ToString();
    }

    private void OnGuildInfoUpdate(guild.S_INFO_UPDATE msg) {
        // A guild id of zero means the player belongs to no guild, so the NPC is shown and the
        // guild summary is hidden.
        if (PlayerDataMgr.User.GuildInfo.Id == 0) {
            NpcAvatar.SetActive(true);
            GuildInfoContainer.SetActive(false);
        } else {
            NpcAvatar.SetActive(false);
            GuildInfoContainer.SetActive(true);
            GuildInfo guildInfo = PlayerDataMgr.User.GuildInfo;
            // Level 0 is drawn as the copper type with no stars. Any higher level is split by
            // Logic.GetGuildLevelType into a level type and a star count.
            if (guildInfo.Level == 0u) {   // 下位
                GuildLevelSlot.Refresh(GuildLevelType.copper, 0);
            } else {
                Int32 star;
                GuildLevelType levelType = Logic.GetGuildLevelType(guildInfo.Level, out star);
                GuildLevelSlot.Refresh(levelType, star);
            }

            GuildName.text = guildInfo.Name;
            GuildScore.text = guildInfo.Score.ToString();
            Config config = DbcManager.GetConfig();
            // The maximum shown beside the count is read from the config table, the same limit
            // GuildRequestBar checks before agreeing.
            MemberMaxCount.text = config.guild_member_count_max.ToString();
            LeaderUpdate();
            MemberCountUpdate();
        }
    }

    /// <summary>
    /// Joining or leaving changes both the summary and which tabs exist, so both are refreshed.
    /// </summary>
    private void OnEnterGuild(guild.S_ENTER_GUILD msg) {
        OnGuildInfoUpdate(null);
        TableUpdate();
    }

    private void OnLeaveGuild(guild.S_LEAVE_GUILD msg) {
        OnGuildInfoUpdate(null);
        TableUpdate();
    }

    /// <summary>
    /// A member update can change who leads, and the request tab depends on the player's own rank,
    /// so the leader controls and the tabs are refreshed together.
    /// </summary>
    private void OnGuildMemberUpdate(guild.S_MEMBER_UPDATE msg) {
        LeaderUpdate();
        TableUpdate();
    }

    /// <summary>
    /// Additions and removals only change the displayed count; no tab is rebuilt here.
    /// </summary>
    private void OnGuildRemoveMember(guild.S_REMOVE_MEMBER msg) {
        MemberCountUpdate();
    }

    private void OnGuildAddMember(guild.S_ADD_MEMBER msg) {
        MemberCountUpdate();
    }

    private void OnMakeGuild(guild.S_MAKE_GUILD msg) {
        switch (msg.error_code) {
            case guild.S_MAKE_GUILD.ERROR_CODE.OK: {
                    //do nothing
                }
                break;

            case guild.S_MAKE_GUILD.ERROR_CODE.NOT_ENOUGH_GOLD: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_gold_not_enough));
                }
                break;

            case guild.S_MAKE_GUILD.ERROR_CODE.USER_LEVEL_LIMIT: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_make_guild_user_level_limit));
                }
                break;

            case guild.S_MAKE_GUILD.ERROR_CODE.IN_GUILD_ALREADY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_joined_other_guild));
                }
                break;

            case guild.S_MAKE_GUILD.ERROR_CODE.GUILD_NAME_EXISTED: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_used_guild_name));
                }
                break;

            // An empty name and an empty introduction reuse the input fields' placeholder texts as
            // their alert messages.
            case guild.S_MAKE_GUILD.ERROR_CODE.GUILD_NAME_IS_EMPTY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_used_guild_name_input_placeholder));
                }
                break;

            case guild.S_MAKE_GUILD.ERROR_CODE.INTRODUCTION_IS_EMPTY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_guild_introduction_input_placeholder));
                }
                break;

            // Unlisted codes show a generic alert and log the received code.
            default: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("公会创建失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    /// <summary>
    /// Each action-result handler maps an error code to one localized alert. Success is reported
    /// too, here with the new leader's name filled into the template.
    /// </summary>
    private void OnGuildAppointLeader(guild.S_APPOINT_LEADER msg) {
        switch (msg.error_code) {
            case guild.S_APPOINT_LEADER.ERROR_CODE.OK: {
                    GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_appointed_xxx_leader), msg.leader_name));
                }
                break;

            case guild.S_APPOINT_LEADER.ERROR_CODE.MEMBER_NOT_EXISTS: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_appoint_leader_not_exsit));
                }
                break;

            case guild.S_APPOINT_LEADER.ERROR_CODE.NO_AUTHORITY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_guild_leader_can_appoint_leader));
                }
                break;

            case guild.S_APPOINT_LEADER.ERROR_CODE.APPOINT_SELF: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_appoint_yourself_leader));
                }
                break;

            case guild.S_APPOINT_LEADER.ERROR_CODE.SELF_NOT_IN_GUILD: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                }
                break;

            default: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("委任会长失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    private void OnGuildAppointViceLeader(guild.S_APPOINT_VICE_LEADER msg) {
        switch (msg.error_code) {
            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.OK: {
                    // An OK result with an empty name list shows nothing. Names are joined as
                    // bracketed entries, so A and B become "[A][B]". Starting from null works
                    // because C# string concatenation treats null as empty.
                    if (msg.vice_leader_name.Count != 0) {
                        string viceLeaderStr = null;
                        for (Int32 i = 0; i < msg.vice_leader_name.Count; ++i) {
                            viceLeaderStr += string.Format("[{0}]", msg.vice_leader_name[i]);
                        }
                        GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_appointed_xxx_vice_leader), viceLeaderStr));
                    }
                }
                break;

            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.MEMBER_NOT_EXISTS: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_appoint_vice_leader_not_exsit));
                }
                break;

            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.NO_AUTHORITY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_guild_leader_can_appoint_vice_leader));
                }
                break;

            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.APPOINT_SELF: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_appoint_yourself_vice_leader));
                }
                break;

            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.VICE_LEADER_COUNT_LIMIT: {
                    Config config = DbcManager.GetConfig();
                    // The alert is filled with the configured vice-leader maximum, not with a
                    // value from the message.
                    GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_can_appoint_xxx_vice_leader_at_most), config.guild_vice_leader_count_max));
                }
                break;

            case guild.S_APPOINT_VICE_LEADER.ERROR_CODE.SELF_NOT_IN_GUILD: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                }
                break;

            default: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("选定副会长失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    /// <summary>
    /// Disband results only open alerts; this handler does not change the layout.
    /// </summary>
    private void OnGuildDisband(guild.S_DISBAND msg) {
        switch (msg.error_code) {
            case guild.S_DISBAND.ERROR_CODE.OK: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_disband_guild));
                }
                break;

            case guild.S_DISBAND.ERROR_CODE.OTHER_MEMBER_EXISTS: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_can_disband_guild_when_only_one_in));
                }
                break;

            case guild.S_DISBAND.ERROR_CODE.NO_AUTHORITY: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_can_disband_guild));
                }
                break;

            case guild.S_DISBAND.ERROR_CODE.SELF_NOT_IN_GUILD: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                }
                break;

            default: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("解散公会失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    private void OnQuitGuild(guild.S_QUIT msg) {
        switch (msg.error_code) {
            case guild.S_QUIT.ERROR_CODE.OK: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_quit_guild));
                }
                break;

            case guild.S_QUIT.ERROR_CODE.IS_LEADER: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_leader_cannot_quit_guild));
                }
                break;

            case guild.S_QUIT.ERROR_CODE.SELF_NOT_IN_GUILD: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                }
                break;

            default: {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("退出公会失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    /// <summary>
    /// Builds the tab list for the current membership. Players outside a guild get the list, create
    /// and shop tabs. Members get the info, member, shop and search tabs, plus the request tab when
    /// IsGuildLeader holds for the player. If the current tab is gone, for example the request tab
    /// after a rank change, the panel switches to the tab GetFirstTableId picks from the new list.
    /// </summary>
    private void TableUpdate() {
        List<PanelTableId> tableIds = new List<PanelTableId>();
        if (PlayerDataMgr.User.GuildInfo.Id == 0) {
            tableIds.Add(PanelTableId.guild_panel_guild_list);
            tableIds.Add(PanelTableId.guild_panel_guild_new);
            tableIds.Add(PanelTableId.guild_panel_guild_shop);
        } else {
            tableIds.Add(PanelTableId.guild_panel_guild_info);
            // IsGuildLeader is true for both leader and vice leader, so either rank gets the
            // request tab.
            if (IsGuildLeader(PlayerDataMgr.User.Id)) {
                tableIds.Add(PanelTableId.guild_panel_guild_request);
            }
            tableIds.Add(PanelTableId.guild_panel_guild_member);
            tableIds.Add(PanelTableId.guild_panel_guild_shop);
            tableIds.Add(PanelTableId.guild_panel_guild_search);
        }
        SheetTableUpdate(tableIds);
        if (!tableIds.Contains(m_CurrentTableId)) {
            PanelTableId tableId = GetFirstTableId(tableIds);
            SetTableOn(tableId);
        }
    }

    /// <summary>
    /// When the viewer is the leader, the appoint and disband labels show and the quit label hides;
    /// otherwise the reverse. If no member holds the leader position, nothing is changed.
    /// </summary>
    private void LeaderUpdate() {
        GuildInfo.MemberInfo memberInfo = GetLeaderInfo();
        if (memberInfo != null) {
            LeaderName.text = memberInfo.Name;
            if (memberInfo.Id == PlayerDataMgr.User.Id) {
                AppointLeaderBtnName.gameObject.SetActive(true);
                AppointViceLeaderBtnName.gameObject.SetActive(true);
                DisbandBtnName.gameObject.SetActive(true);
                QuitBtnName.gameObject.SetActive(false);
            } else {
                AppointLeaderBtnName.gameObject.SetActive(false);
                AppointViceLeaderBtnName.gameObject.SetActive(false);
                DisbandBtnName.gameObject.SetActive(false);
                QuitBtnName.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Counts the entries in the cached member map, so it reflects that map after add and remove
    /// messages.
    /// </summary>
    private void MemberCountUpdate() {
        MemberCount.text = PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count.ToString();
    }

    /// <summary>
    /// True for GP_LEADER and also for GP_VICE_LEADER.
    /// </summary>
    private Boolean IsGuildLeader(Int64 userId) {
        GuildInfo.MemberInfo memberInfo;
        PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(userId, out memberInfo);
        return memberInfo.Position == commdef.GUILD_POSITION.GP_LEADER || commdef.GUILD_POSITION.GP_VICE_LEADER == memberInfo.Position;
    }

    /// <summary>
    /// Scans the member map and returns the first member in the leader position, or null when there
    /// is none.
    /// </summary>
    private GuildInfo.MemberInfo GetLeaderInfo() {
        foreach (var kvp in PlayerDataMgr.User.GuildInfo.UserId2MemberInfo) {
            GuildInfo.MemberInfo memberInfo = kvp.Value;
            if (memberInfo.Position == commdef.GUILD_POSITION.GP_LEADER) {
                return memberInfo;
            }
        }
        return null;
    }

    private void OnAppointLeaderClick() {
        // With fewer than two members there is no one else to choose, so an alert opens instead of
        // the selection panel.
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count < 2) {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_appoint_leader_need_two_more_member));
            return;
        }
        GameUI.Open(PanelId.guild_appoint_leader);
    }

    private void OnAppointViceLeaderClick() {
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count < 2) {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_appoint_vice_leader_need_two_more_member));
            return;
        }
        GameUI.Open(PanelId.guild_appoint_vice_leader);
    }

    private void OnDisbandGuildClick() {
        // Uses the same alert text as the OTHER_MEMBER_EXISTS result: disbanding opens its
        // confirmation only when at most one member remains.
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count > 1) {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_can_disband_guild_when_only_one_in));
            return;
        }
        GameUI.Open(PanelId.guild_disband_confirm);
    }

    /// <summary>
    /// No local check is made here; an IS_LEADER result is shown later by OnQuitGuild.
    /// </summary>
    private void OnQuitGuildClick() {
        GameUI.Open(PanelId.guild_quit_confirm);
    }

    /// <summary>
    /// Closes this panel before opening the battle panel, passing a GameUICache.Node that carries
    /// this panel's id.
    /// </summary>
    private void OnGuildBattleClick() {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(PanelId.guild_battle, new GameUICache.Node { PanelId = mDbcPanel.id });
    }

    private void OnCloseClick() {
        GameUI.Close(DbcPanel.id);
    }
}
