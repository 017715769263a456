/*
 * Runs the guild screens: three confirm dialogs (create a guild, quit, refuse all join requests)
 * and two tabs (guild info and guild list). Each dialog checks local player data, sends one
 * request through Session and closes itself. Each tab registers its server reply handlers at
 * start, and these handlers mostly re-read PlayerDataMgr.User.GuildInfo rather than the message
 * body. The info tab and the list search choose between a UITouchInput component and a
 * click-to-open InputField container, based on TouchScreenKeyboard.isSupported. The list tab keeps
 * the guild being applied to out of the scrolling list and remembers its slot, so cancelling the
 * application can put it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using static Data;

/// <summary>
/// 创建公会二次确认框
/// </summary>
public class PanelGuildMakeConfirm : PanelConfirm
{
    /// <summary>
    /// Set only by OnOpen and read by OnOkClick to fill the create request. The introduction is
    /// never shown in this dialog.
    /// </summary>
    private string mGuildName;
    private string mGuildIntroduction;

    protected override void OnBegin()
    {
        // The dialog also closes itself when the server confirms entry into a guild, using the
        // same close call as the buttons.
        RegisterProtocolEvent<pb.guild.S_ENTER_GUILD>(pb.OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        // OnOpen expects two strings, the guild name first and the introduction second, so the
        // panel's arguments need that order.
        InvokeArgs<string, string>(OnOpen);
    }

    void OnOpen(string guildName, string guildIntroduction)
    {
        mGuildName = guildName;
        mGuildIntroduction = guildIntroduction;
        // Only the guild name goes into the confirmation text.
        SetContent(string.Format(DbcManager.GetUIText(UIText.popup_make_xxx_guild_confirm), guildName));
    }

    void OnEnterGuild(pb.guild.S_ENTER_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        // The dialog closes before the request is sent, so the result is shown by other panels
        // through the reply handlers.
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(pb.OPCODE.GUILD_C_MAKE_GUILD, new pb.guild.C_MAKE_GUILD
        {
            name = mGuildName,
            introduction = mGuildIntroduction
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}


/// <summary>
/// 退出公会二次确认框
/// </summary>
public class PanelGuildQuitConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        garravex.Config guildConfig = DbcManager.GetConfig();
        // The cooldown value from the config fills the quit confirmation text, so the text follows
        // the config and not a fixed number.
        SetContent(string.Format(DbcManager.GetUIText(UIText.popup_quit_guild_confirm), guildConfig.quit_guild_cooldown_hours));
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        // A guild Id of 0 is treated as not being in a guild. The dialog is already closed, so the
        // alert replaces it instead of stacking on it.
        if (PlayerDataMgr.User.GuildInfo.Id == 0L)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
            return;
        }
        Session.SendMessage(pb.OPCODE.GUILD_C_QUIT, new pb.guild.C_QUIT());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}


/// <summary>
/// 拒绝全部入会申请
/// </summary>
public class PanelGuildRefuseAllConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        // Like the quit dialog, this closes itself when a leave-guild reply arrives.
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        SetContent(DbcManager.GetUIText(UIText.popup_refuse_all_guild_apply_confirm));
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        if (PlayerDataMgr.User.GuildInfo.Id == 0L)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
            return;
        }
        GuildInfo.MemberInfo myMemberInfo;
        // The local user's entry in the member map decides the rank. Only a leader or vice leader
        // gets past the next check and sends the request.
        PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out myMemberInfo);
        if (myMemberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && myMemberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_handle_apply));
            return;
        }
        // The request has no fields, so it covers every pending application at once.
        Session.SendMessage(pb.OPCODE.GUILD_C_REFUSE_REQUEST_ALL, new pb.guild.C_REFUSE_REQUEST_ALL());
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}


/// <summary>
/// 公会信息界面
/// </summary>
public class TableGuildInfo : PanelTable
{
    /// <summary>
    /// 点击式编辑输入框
    /// </summary>
    public UnityEngine.GameObject GuildIntroductionClickInputContainer;
    /// <summary>
    /// Click-mode controls: a container, an input field and an OK button for each of the
    /// introduction and the notice. They are used only when no touch keyboard is supported.
    /// </summary>
    public UnityEngine.UI.InputField GuildIntroductionClickInputField;
    public UnityEngine.UI.Button GuildIntroductionEditClickOkBtn;
    [UnityEngine.Space]
    public UnityEngine.GameObject GuildNoticeClickInputContainer;
    public UnityEngine.UI.InputField GuildNoticeClickInputField;
    public UnityEngine.UI.Button GuildNoticeEditClickOkBtn;
    /// <summary>
    /// 简洁输入框
    /// </summary>
    [UnityEngine.Space]
    public UnityEngine.UI.Text GuildIntroductionText;
    /// <summary>
    /// Display-mode controls: the container, the current text and the edit button. OnTableShow
    /// shows these and hides the click containers.
    /// </summary>
    public UnityEngine.GameObject GuildIntroductionTouchInputContainer;
    public UnityEngine.UI.Text GuildIntroduction;
    public UnityEngine.UI.Button GuildIntroductionEditBtn;
    public UnityEngine.UI.Text GuildIntroductionEditBtnName;
    [UnityEngine.Space]
    public UnityEngine.UI.Text GuildNoticeText;
    public UnityEngine.GameObject GuildNoticeTouchInputContainer;
    public UnityEngine.UI.Text GuildNotice;
    public UnityEngine.UI.Button GuildNoticeEditBtn;
    public UnityEngine.UI.Text GuildNoticeEditBtnName;

    /// <summary>
    /// Created in OnStart only on touch-keyboard devices and otherwise left null, which is why
    /// every use below checks for null.
    /// </summary>
    UITouchInput mIntroductionTouchInput;
    UITouchInput mNoticeTouchInput;

    protected override void OnStart()
    {
        // Replies are handled for the whole life of the tab, not only while it is shown.
        RegisterProtocolEvent<pb.guild.S_INFO_UPDATE>(pb.OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);
        RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<pb.guild.S_MODIFY_INTRODUCTION>(pb.OPCODE.GUILD_S_MODIFY_INTRODUCTION, OnGuildModifyIntroduction);
        RegisterProtocolEvent<pb.guild.S_MODIFY_NOTICE>(pb.OPCODE.GUILD_S_MODIFY_NOTICE, OnGuildModifyNotice);

        // 初始化界面控件
        GuildIntroductionText.text = DbcManager.GetUIText(UIText.text_guild_introduction);
        GuildNoticeText.text = DbcManager.GetUIText(UIText.text_guild_notice);
        // A chained assignment gives both edit buttons the same label.
        GuildIntroductionEditBtnName.text = GuildNoticeEditBtnName.text = DbcManager.GetUIText(UIText.btn_edit);
        GuildIntroductionEditBtn.onClick.AddListener(OnGuildIntroductionEditClick);
        GuildNoticeEditBtn.onClick.AddListener(OnGuildNoticeEditClick);
        // The OK listeners are added on every device, but their containers only become visible
        // through the edit handlers, which do nothing on touch devices.
        GuildIntroductionEditClickOkBtn.onClick.AddListener(OnGuildIntroductionEditOkClick);
        GuildNoticeEditClickOkBtn.onClick.AddListener(OnGuildNoticeEditOkClick);
        
        garravex.Config guildConfig = DbcManager.GetConfig();
        if (TouchScreenKeyboard.isSupported)
        {
            // On touch devices the input component goes onto the edit button's own GameObject. Its
            // submitted text reaches OnGuildIntroductionSubmit, the same checks the click-mode OK
            // button uses.
            mIntroductionTouchInput = GuildIntroductionEditBtn.gameObject.AddComponent<UITouchInput>();
            mIntroductionTouchInput.characterLimit = guildConfig.guild_introduction_max_length;
            mIntroductionTouchInput.textPlaceholder = DbcManager.GetUIText(UIText.text_guild_introduction_input_placeholder);
            // originalText starts as the current introduction. It is refreshed again on every show
            // and after each successful modify reply.
            mIntroductionTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Introduction;
            mIntroductionTouchInput.onSubmit.AddListener(OnGuildIntroductionSubmit);

            mNoticeTouchInput = GuildNoticeEditBtn.gameObject.AddComponent<UITouchInput>();
            mNoticeTouchInput.characterLimit = guildConfig.guild_notice_max_length;
            mNoticeTouchInput.textPlaceholder = DbcManager.GetUIText(UIText.text_guild_notice_input_placeholder);
            mNoticeTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Notice;
            mNoticeTouchInput.onSubmit.AddListener(OnGuildNoticeSubmit);
        }
        else
        {
            // In click mode only the character limits come from config. No placeholder is set
            // here.
            GuildIntroductionClickInputField.characterLimit = guildConfig.guild_introduction_max_length;
            GuildNoticeClickInputField.characterLimit = guildConfig.guild_notice_max_length;
        }
    }

    protected override void OnTableShow()
    {
        // Each show returns both fields to display mode, so a click editor left open is hidden.
        // Its typed text is kept in the InputField.
        GuildIntroductionClickInputContainer.SetActive(false);
        GuildNoticeClickInputContainer.SetActive(false);
        GuildIntroductionTouchInputContainer.SetActive(true);
        GuildNoticeTouchInputContainer.SetActive(true);
        GuildIntroduction.text = PlayerDataMgr.User.GuildInfo.Introduction;
        GuildNotice.text = PlayerDataMgr.User.GuildInfo.Notice;
        if (null != mIntroductionTouchInput)
        {
            mIntroductionTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Introduction;
        }
        if (null != mNoticeTouchInput)
        {
            mNoticeTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Notice;
        }
        // Passing null works because the handler never reads its message. It only sets the edit
        // buttons from the user's current rank.
        OnGuildMemberUpdate(null);  // 编辑公会简介/公告权限
    }

    void OnGuildInfoUpdate(pb.guild.S_INFO_UPDATE msg)
    {
        // The labels come from the locally cached guild info, not from the message fields.
        GuildIntroduction.text = PlayerDataMgr.User.GuildInfo.Introduction;
        GuildNotice.text = PlayerDataMgr.User.GuildInfo.Notice;
    }

    void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
    {
        GuildInfo.MemberInfo myMemberInfo;
        // If the user is missing from the member map, the edit buttons keep whatever visibility
        // they had before.
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out myMemberInfo))
        {
            if (myMemberInfo.Position == commdef.GUILD_POSITION.GP_LEADER || myMemberInfo.Position == commdef.GUILD_POSITION.GP_VICE_LEADER)
            {
                GuildIntroductionEditBtn.gameObject.SetActive(true);
                GuildNoticeEditBtn.gameObject.SetActive(true);
            }
            else
            {
                GuildIntroductionEditBtn.gameObject.SetActive(false);
                GuildNoticeEditBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// On OK only the touch input's originalText is refreshed. The displayed GuildIntroduction
    /// label is set by OnGuildInfoUpdate or the next show, not here.
    /// </summary>
    void OnGuildModifyIntroduction(pb.guild.S_MODIFY_INTRODUCTION msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.OK:
                if (null != mIntroductionTouchInput)
                {
                    mIntroductionTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Introduction;
                }
                break;
            case pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.CHARACTER_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_introduction_length_out_limit));
                break;
            case pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_edit_introduction));
                break;
            case pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                break;
            case pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.INTRODUCTION_IS_EMPTY:
                // An empty introduction is reported by reusing the input placeholder text as the
                // alert message.
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_guild_introduction_input_placeholder));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                // Unexpected codes get a generic alert plus a log line with the code.
                UnityEngine.Debugger.LogError("编辑公会简介失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Handles notice replies the same way as introduction replies, with notice-specific texts.
    /// </summary>
    void OnGuildModifyNotice(pb.guild.S_MODIFY_NOTICE msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_MODIFY_NOTICE.ERROR_CODE.OK:
                if (null != mNoticeTouchInput)
                {
                    mNoticeTouchInput.originalText = PlayerDataMgr.User.GuildInfo.Notice;
                }
                break;
            case pb.guild.S_MODIFY_NOTICE.ERROR_CODE.CHARACTER_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_notice_length_out_limit));
                break;
            case pb.guild.S_MODIFY_NOTICE.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_edit_notice));
                break;
            case pb.guild.S_MODIFY_NOTICE.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
                break;
            case pb.guild.S_MODIFY_NOTICE.ERROR_CODE.NOTICE_IS_EMPTY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_guild_notice_input_placeholder));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("编辑公会公告失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Empty or null text is dropped with no alert. Otherwise the guild Id and the leader or
    /// vice-leader rank are checked locally, and only then is the request sent. Rejections from the
    /// server still arrive through OnGuildModifyIntroduction.
    /// </summary>
    void OnGuildIntroductionSubmit(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (PlayerDataMgr.User.GuildInfo.Id == 0L)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
        }
        else
        {
            GuildInfo.MemberInfo myMemberInfo;
            PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out myMemberInfo);
            if (myMemberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && myMemberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
            {
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_edit_introduction));
            }
            else
            {
                Session.SendMessage(pb.OPCODE.GUILD_C_MODIFY_INTRODUCTION, new pb.guild.C_MODIFY_INTRODUCTION
                {
                    introduction = text
                });
            }
        }
    }

    /// <summary>
    /// Same checks as OnGuildIntroductionSubmit, with the notice alert and request.
    /// </summary>
    void OnGuildNoticeSubmit(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (PlayerDataMgr.User.GuildInfo.Id == 0L)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
        }
        else
        {
            GuildInfo.MemberInfo myMemberInfo;
            PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out myMemberInfo);
            if (myMemberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && myMemberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
            {
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_edit_notice));
            }
            else
            {
                Session.SendMessage(pb.OPCODE.GUILD_C_MODIFY_NOTICE, new pb.guild.C_MODIFY_NOTICE
                {
                    notice = text
                });
            }
        }
    }

    /// <summary>
    /// Does nothing on touch devices, where the UITouchInput on this same button handles the tap.
    /// Otherwise it swaps the display container for the click editor.
    /// </summary>
    void OnGuildIntroductionEditClick()
    {
        if (!TouchScreenKeyboard.isSupported)
        {
            GuildIntroductionClickInputContainer.SetActive(true);
            GuildIntroductionTouchInputContainer.SetActive(false);
        }
    }

    void OnGuildNoticeEditClick()
    {
        if (!TouchScreenKeyboard.isSupported)
        {
            GuildNoticeClickInputContainer.SetActive(true);
            GuildNoticeTouchInputContainer.SetActive(false);
        }
    }

    /// <summary>
    /// The InputField is not cleared after submitting, so it still holds the last text the next
    /// time it opens. The display view comes back whether or not a request was sent.
    /// </summary>
    void OnGuildIntroductionEditOkClick()
    {
        string text = GuildIntroductionClickInputField.text;
        OnGuildIntroductionSubmit(text);
        GuildIntroductionClickInputContainer.SetActive(false);
        GuildIntroductionTouchInputContainer.SetActive(true);
    }

    /// <summary>
    /// Notice counterpart of OnGuildIntroductionEditOkClick, with the same non-clearing behaviour.
    /// </summary>
    void OnGuildNoticeEditOkClick()
    {
        string text = GuildNoticeClickInputField.text;
        OnGuildNoticeSubmit(text);
        GuildNoticeClickInputContainer.SetActive(false);
        GuildNoticeTouchInputContainer.SetActive(true);
    }
}


/// <summary>
/// 公会列表界面
/// </summary>
public class TableGuildList : PanelTable
{
    /// <summary>
    /// 点击式编辑输入框
    /// </summary>
    public UnityEngine.GameObject SearchClickInputContainer;
    /// <summary>
    /// Click-mode search controls, shown only when no touch keyboard is supported.
    /// </summary>
    public UnityEngine.UI.InputField SearchClickInputField;
    public UnityEngine.UI.Button ClickSearchBtn;
    /// <summary>
    /// 简洁输入框
    /// </summary>
    [UnityEngine.Space]
    public UnityEngine.UI.Button SearchTouchInputBtn;
    /// <summary>
    /// On touch devices SearchTouchInputBtn carries the UITouchInput. Its label shows the search
    /// placeholder text.
    /// </summary>
    public UnityEngine.UI.Text SearchTouchInputBtnName;
    public UnityEngine.UI.Text SearchBtnName;
    [UnityEngine.Space]
    public UnityEngine.UI.Text ApplyingText;
    public UnityEngine.UI.Text NoApplicationText;
    public ApplyingGuildBar ApplyingGuildBar;
    public UnityEngine.UI.Text RecommendGuildText;
    public UnityEngine.UI.Text NoRecommendText;
    public UnityEngine.UI.ScrollRect RecommendGuildScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// Loaded once in OnStart and instantiated once per built scroll cell.
    /// </summary>
    private UnityEngine.Object mCellPrefab;
    /// <summary>
    /// The server's recommended guilds minus the guild being applied to. Scroll cell indices index
    /// straight into this list.
    /// </summary>
    private List<pb.common.RecommendGuild> mPbRecommendGuildList = new List<pb.common.RecommendGuild>();
    /// <summary>
    /// The slot the applying guild held in the list this one was built from, or -1 when it was not
    /// there. OnCancelGuildApply uses it to reinsert the guild.
    /// </summary>
    private int mApplyingIndexInRecommendGuilds;
    private pb.common.RecommendGuild mPbApplyingGuild;
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// Forwards Unity's per-frame Update to the scroll optimizer, which stays null until OnStart
    /// creates it.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_REQUEST_RECOMMEND_GUILD>(pb.OPCODE.GUILD_S_REQUEST_RECOMMEND_GUILD, OnRequestRecommendGuild);
        RegisterProtocolEvent<pb.guild.S_SEARCH>(pb.OPCODE.GUILD_S_SEARCH, OnGuildSearch);
        RegisterProtocolEvent<pb.guild.S_QUERY_GUILD>(pb.OPCODE.GUILD_S_QUERY_GUILD, OnGuildQuery);
        RegisterProtocolEvent<pb.guild.S_APPLY>(pb.OPCODE.GUILD_S_APPLY, OnGuildApply);
        RegisterProtocolEvent<pb.guild.S_CANCEL_APPLY>(pb.OPCODE.GUILD_S_CANCEL_APPLY, OnCancelGuildApply);
        // 初始化界面控件
        SearchTouchInputBtnName.text = DbcManager.GetUIText(UIText.text_searched_guild_name_input_placeholder);
        SearchBtnName.text = DbcManager.GetUIText(UIText.btn_search);
        ApplyingText.text = DbcManager.GetUIText(UIText.text_applying_guild);
        NoApplicationText.text = DbcManager.GetUIText(UIText.text_no_applying_guild);
        RecommendGuildText.text = DbcManager.GetUIText(UIText.text_recommend_guild);
        NoRecommendText.text = DbcManager.GetUIText(UIText.text_no_recommend_guild);
        // Both empty-state texts show until the first recommend reply decides them.
        NoApplicationText.gameObject.SetActive(true);
        NoRecommendText.gameObject.SetActive(true);
        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "GuildListBar");

        // The optimizer calls OnBuildCell to create cell objects and OnUpdateCell to fill them by
        // index.
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

        garravex.Config guildConfig = DbcManager.GetConfig();
        if (TouchScreenKeyboard.isSupported)
        {
            // touch输入框
            SearchClickInputContainer.SetActive(false);
            SearchTouchInputBtn.gameObject.SetActive(true);
            // The touch input is only held locally, and its submit listener is its only link back
            // to this tab.
            UITouchInput searchTouchInput = SearchTouchInputBtn.gameObject.AddComponent<UITouchInput>();
            searchTouchInput.characterLimit = guildConfig.guild_name_max_length;
            searchTouchInput.textPlaceholder = DbcManager.GetUIText(UIText.text_searched_guild_name_input_placeholder);
            searchTouchInput.onSubmit.AddListener(OnSearchSubmit);
        }
        else
        {
            // 点击式编辑输入框
            SearchClickInputContainer.SetActive(true);
            SearchTouchInputBtn.gameObject.SetActive(false);
            SearchClickInputField.characterLimit = guildConfig.guild_name_max_length;
            ClickSearchBtn.onClick.AddListener(OnSearchClick);
        }
    }

    protected override void OnTableShow()
    {
        // Every show asks for a fresh list. The view changes only when OnRequestRecommendGuild
        // runs.
        Session.SendMessage(pb.OPCODE.GUILD_C_REQUEST_RECOMMEND_GUILD, new pb.guild.C_REQUEST_RECOMMEND_GUILD());
    }

    void OnRequestRecommendGuild(pb.guild.S_REQUEST_RECOMMEND_GUILD msg)
    {
        // With no applying guild the id is 0 and nothing is filtered out. Example: recommended ids
        // [5, 7, 9] with applying id 7 give the list [5, 9] and the index 1.
        mApplyingIndexInRecommendGuilds = BuildRecommendGuildList(null == msg.applying_guild ? 0L : msg.applying_guild.guild_id, msg.recommend_guild);
        mPbApplyingGuild = msg.applying_guild;
        mScrollOptimizer.SetMaxCell(mPbRecommendGuildList.Count);
        // start is set true only here, so the apply and cancel paths only refresh cells after a
        // recommend reply has arrived.
        mScrollOptimizer.start = true;
        mScrollOptimizer.UpdateCell();
        ApplyingGuildRefresh();
        NoRecommendText.gameObject.SetActive(0 == mPbRecommendGuildList.Count);
    }

    void OnGuildSearch(pb.guild.S_SEARCH msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_SEARCH.ERROR_CODE.OK:
                // The guild info panel gets the applying guild's id (0 when none) along with the
                // found guild and its members.
                GameUI.Open(PanelId.guild_info, null == mPbApplyingGuild ? 0L : mPbApplyingGuild.guild_id, msg.guild_info, msg.guild_member);
                break;
            case pb.guild.S_SEARCH.ERROR_CODE.GUILD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_searched_guild_not_exsit));
                break;
            case pb.guild.S_SEARCH.ERROR_CODE.GUILD_NAME_IS_EMPTY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_searched_guild_name_input_placeholder));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("公会搜索失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnGuildQuery(pb.guild.S_QUERY_GUILD msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_QUERY_GUILD.ERROR_CODE.OK:
                // A successful query opens the same guild info panel as a successful search, with
                // the same arguments.
                GameUI.Open(PanelId.guild_info, null == mPbApplyingGuild ? 0L : mPbApplyingGuild.guild_id, msg.guild_info, msg.guild_member);
                break;
            case pb.guild.S_QUERY_GUILD.ERROR_CODE.GUILD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_queried_guild_not_exsit));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("公会信息查询失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnGuildApply(pb.guild.S_APPLY msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_APPLY.ERROR_CODE.OK:
                if (null != msg.applying_guild)
                {
                    GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_applied_xxx_guild_success), msg.applying_guild.guild_name));
                    // A copy is passed because BuildRecommendGuildList clears
                    // mPbRecommendGuildList first, and passing the list itself would empty it
                    // before the loop reads it. If the applied guild is not in the list, the index
                    // becomes -1.
                    mApplyingIndexInRecommendGuilds = BuildRecommendGuildList(msg.applying_guild.guild_id, new List<pb.common.RecommendGuild>(mPbRecommendGuildList));
                    mPbApplyingGuild = msg.applying_guild;
                    mScrollOptimizer.SetMaxCell(mPbRecommendGuildList.Count);
                    mScrollOptimizer.UpdateCell();
                    ApplyingGuildRefresh();
                    NoRecommendText.gameObject.SetActive(0 == mPbRecommendGuildList.Count);
                }
                break;
            case pb.guild.S_APPLY.ERROR_CODE.GUILD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_applied_guild_not_exsit));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.IN_GUILD_ALREADY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_joined_other_guild));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.APPLYING_OTHER_GUILD_ALREADY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_applying_other_guild));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.QUIT_GUILD_COOLDOWN:
                // A missing cooldown time is logged, but the countdown panel still opens with
                // whatever value the field holds.
                if (!msg.cooldown_end_utcSpecified)
                {
                    UnityEngine.Debugger.LogError("TableGuildList::OnGuildApply:再次加入公会冷却中，但cooldown_end_utc字段无效");
                }
                GameUI.Open(PanelId.countdown, msg.cooldown_end_utc, DbcManager.GetUIText(UIText.popup_cannot_join_guild_yet));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("公会申请失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnCancelGuildApply(pb.guild.S_CANCEL_APPLY msg)
    {
        // Example: the list [5, 9] with saved index 1 and applying guild 7 becomes [5, 7, 9] after
        // the insert, which is the server's order again. The saved index is at most the filtered
        // count, so Insert stays in range.
        int index = mApplyingIndexInRecommendGuilds;
        pb.common.RecommendGuild guild = mPbApplyingGuild;
        mApplyingIndexInRecommendGuilds = -1;
        mPbApplyingGuild = null;
        // An index of -1 means the applying guild was not among the recommended guilds, so there
        // is nothing to reinsert; the bars are still updated, as none is applying any more.
        if (index != -1)
        {
            mPbRecommendGuildList.Insert(index, guild);
            mScrollOptimizer.SetMaxCell(mPbRecommendGuildList.Count);
        }
        // Every cell is refreshed even without an insert, because each bar's ApplyingOtherGuild
        // flag now becomes false.
        mScrollOptimizer.UpdateCell();
        ApplyingGuildRefresh();
        NoRecommendText.gameObject.SetActive(0 == mPbRecommendGuildList.Count);
    }

    UnityEngine.GameObject OnBuildCell(int index)
    {
        // Indices past the data get no cell object.
        if (index >= mPbRecommendGuildList.Count)
        {
            return null;
        }
        UnityEngine.GameObject cell = UnityEngine.Object.Instantiate(mCellPrefab) as UnityEngine.GameObject;
        return cell;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mPbRecommendGuildList.Count)
        {
            // The cell built from the prefab is expected to be a GuildListBar.
            GuildListBar bar = cell as GuildListBar;
            bar.Refresh(mPbRecommendGuildList[index]);
            // Every recommended bar is marked while any application is pending, whichever guild it
            // is for.
            bar.ApplyingOtherGuild = (null != mPbApplyingGuild);
        }
    }

    /// <summary>
    /// Rebuilds mPbRecommendGuildList from the given list and leaves out every entry whose id
    /// matches. It returns the source index of the last match, or -1 when nothing matches.
    /// </summary>
    int BuildRecommendGuildList(long applyingGuildId, List<pb.common.RecommendGuild> recommendGuildList)
    {
        mPbRecommendGuildList.Clear();
        int index = -1;
        for (int i = 0; i < recommendGuildList.Count; i++)
        {
            pb.common.RecommendGuild g = recommendGuildList[i];
            if (applyingGuildId == g.guild_id)
            {
                index = i;
            }
            else
            {
                mPbRecommendGuildList.Add(g);
            }
        }
        return index;
    }

    /// <summary>
    /// Shows either the applying guild bar filled from mPbApplyingGuild or the no-application text,
    /// never both.
    /// </summary>
    void ApplyingGuildRefresh()
    {
        if (null == mPbApplyingGuild)
        {
            NoApplicationText.gameObject.SetActive(true);
            ApplyingGuildBar.gameObject.SetActive(false);
        }
        else
        {
            NoApplicationText.gameObject.SetActive(false);
            ApplyingGuildBar.gameObject.SetActive(true);
            ApplyingGuildBar.Refresh(mPbApplyingGuild);
        }
    }

    void OnSearchSubmit(string text)
    {
        // Unlike the info tab's submits, an empty search shows an alert, reusing the placeholder
        // text as the message.
        if (string.IsNullOrEmpty(text))
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_searched_guild_name_input_placeholder));
        }
        else
        {
            Session.SendMessage(pb.OPCODE.GUILD_C_SEARCH, new pb.guild.C_SEARCH
            {
                guild_name = text
            });
        }
    }

    void OnSearchClick()
    {
        string text = SearchClickInputField.text;
        // The field is cleared before submitting, so it is empty the next time even if the search
        // fails.
        SearchClickInputField.text = string.Empty;
        OnSearchSubmit(text);
    }
}
