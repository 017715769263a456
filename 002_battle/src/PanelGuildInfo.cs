/*
 * Shows another guild's details from server data passed at open and lets a player who is not in a
 * guild apply to it. OnStart wires the buttons, prepares a ScrollOptimizer1 for GuildInfoMemberBar
 * cells, and picks an OnOpen overload by argument count. OnOpen sorts the members and fills level,
 * name, score, introduction, counts and leader. ApplyRefresh then shows the apply button, a locked
 * apply button, or neither. Apply replies and enter-guild messages re-run ApplyRefresh, so the
 * button follows the player's application and membership state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelGuildInfo : PanelPopupLarge
{
    public Text PanelName;
    public GuildLevelSlot GuildLevelSlot;
    public Text GuildName;
    public Text GuildScore;
    public Text MemberText;
    public Text MemberCount;
    public Text MemberMaxCount;
    public Text LeaderName;
    public RectTransform GuildIntroductionContainer;
    public RectTransform GuildIntroductionBg;
    public Text GuildIntroduction;
    public ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button ApplyBtn;
    public Text ApplyBtnName;
    public Button ApplyLockedBtn;
    public Text ApplyLockedBtnName;
    public Button CloseBtn;

    private Object mCellPrefab;
    private List<pb.common.GuildMemberInfo> mPbMemberInfoList;
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// Guild the player already has a pending application to, or 0 when there is none.
    /// </summary>
    private long mApplyingGuildId;
    /// <summary>
    /// Guild shown by this panel; apply requests target it.
    /// </summary>
    private long mQueriedGuildId;

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        MemberText.text = DbcManager.GetUIText(garravex.UIText.text_guild_member_count);
        ApplyBtnName.text = ApplyLockedBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_apply_join);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_ENTER_GUILD>(pb.OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        RegisterProtocolEvent<pb.guild.S_APPLY>(pb.OPCODE.GUILD_S_APPLY, OnGuildApply);
        ApplyBtn.onClick.AddListener(OnApplyClick);
        ApplyLockedBtn.onClick.AddListener(OnApplyLockedClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "GuildInfoMemberBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

        // Three arguments carry the pending application's guild id ahead of the guild data. With
        // two arguments, the two-argument OnOpen passes 0 for that id.
        if (ArgsLength == 3)
        {
            InvokeArgs<long, pb.common.GuildInfo, List<pb.common.GuildMemberInfo>>(OnOpen);
        }
        else
        {
            InvokeArgs<pb.common.GuildInfo, List<pb.common.GuildMemberInfo>>(OnOpen);
        }
    }

    private void OnOpen(pb.common.GuildInfo pbGuildInfo, List<pb.common.GuildMemberInfo> pbMemberInfoList)
    {
        OnOpen(0, pbGuildInfo, pbMemberInfoList);
    }

    private void OnOpen(long applyingGuildId, pb.common.GuildInfo pbGuildInfo, List<pb.common.GuildMemberInfo> pbMemberInfoList)
    {
        mApplyingGuildId = applyingGuildId;
        mQueriedGuildId = pbGuildInfo.guild_id;
        mPbMemberInfoList = pbMemberInfoList;
        // The list is sorted in place, so the list object passed at open is reordered too.
        if (mPbMemberInfoList.Count > 1)
        {
            mPbMemberInfoList.Sort(new MemberSortCompare());
        }
        // The optimizer is sized and started only once the data has arrived, because its callbacks
        // index mPbMemberInfoList.
        mScrollOptimizer.SetMaxCell(pbMemberInfoList.Count);
        mScrollOptimizer.start = true;

        // Level 0 is shown as copper with sub-level 0 instead of going through GetGuildLevelType.
        if (pbGuildInfo.guild_level == 0)
        {
            GuildLevelSlot.Refresh(garravex.GuildLevelType.copper, 0);
        }
        else
        {
            int subLevel;
            garravex.GuildLevelType type = common.Logic.GetGuildLevelType(pbGuildInfo.guild_level, out subLevel);
            GuildLevelSlot.Refresh(type, subLevel);
        }
        GuildName.text = pbGuildInfo.guild_name;
        GuildScore.text = pbGuildInfo.guild_score.ToString();
        GuildIntroduction.text = pbGuildInfo.guild_introduction;
        MemberCount.text = pbMemberInfoList.Count.ToString();
        garravex.Config config = DbcManager.GetConfig();
        MemberMaxCount.text = config.guild_member_count_max.ToString();
        pb.common.GuildMemberInfo leaderInfo = GetLeaderInfo(pbMemberInfoList);
        LeaderName.text = leaderInfo.user_name;
        ApplyRefresh(mApplyingGuildId);
    }

    private void OnEnterGuild(pb.guild.S_ENTER_GUILD msg)
    {
        ApplyRefresh(mApplyingGuildId);
    }

    private void OnGuildApply(pb.guild.S_APPLY msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_APPLY.ERROR_CODE.OK:
                // A successful reply records the guild from the response, which switches the panel
                // to the locked button. A later locked click compares this id with
                // mQueriedGuildId.
                mApplyingGuildId = msg.applying_guild.guild_id;
                ApplyRefresh(mApplyingGuildId);
                break;
            case pb.guild.S_APPLY.ERROR_CODE.GUILD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_applied_guild_not_exsit));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.IN_GUILD_ALREADY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_joined_other_guild));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.APPLYING_OTHER_GUILD_ALREADY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_applying_other_guild));
                break;
            case pb.guild.S_APPLY.ERROR_CODE.QUIT_GUILD_COOLDOWN:
                // An absent cooldown end time is logged as an error, and the countdown opens with
                // the field either way.
                if (!msg.cooldown_end_utcSpecified)
                {
                    Debugger.LogError("TableGuildList::OnGuildApply:再次加入公会冷却中，但cooldown_end_utc字段无效");
                }
                GameUI.Open(garravex.PanelId.countdown, msg.cooldown_end_utc, DbcManager.GetUIText(garravex.UIText.popup_cannot_join_guild_yet));
                break;
            // Any code not listed above gets a generic alert plus a log line containing the code.
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("公会申请失败，错误码：" + msg.error_code);
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        if (index < mPbMemberInfoList.Count)
        {
            return Instantiate(mCellPrefab) as GameObject;
        }

        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mPbMemberInfoList.Count)
        {
            GuildInfoMemberBar guildInfoMemberBar = cell as GuildInfoMemberBar;
            guildInfoMemberBar.Refresh(mPbMemberInfoList[index]);
        }
    }

    private class MemberSortCompare : IComparer<pb.common.GuildMemberInfo>
    {
        /// <summary>
        /// Orders by position ascending, then by arena score and user level descending, then by
        /// user id ascending. For example, two members with equal position and score at levels 30
        /// and 25 put the level-30 member first. The final id step makes only identical ids compare
        /// equal.
        /// </summary>
        public int Compare(pb.common.GuildMemberInfo a, pb.common.GuildMemberInfo b)
        {
            if (a.position < b.position)
            {
                return -1;
            }
            else if (a.position > b.position)
            {
                return 1;
            }
            else if (a.arena_score > b.arena_score)
            {
                return -1;
            }
            else if (a.arena_score < b.arena_score)
            {
                return 1;
            }
            else if (a.user_level > b.user_level)
            {
                return -1;
            }
            else if (a.user_level < b.user_level)
            {
                return 1;
            }
            else if (a.user_id < b.user_id)
            {
                return -1;
            }
            else if (a.user_id > b.user_id)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    private pb.common.GuildMemberInfo GetLeaderInfo(List<pb.common.GuildMemberInfo> pbMemberInfoList)
    {
        for (int i = 0; i < pbMemberInfoList.Count; i++ )
        {
            pb.common.GuildMemberInfo memberInfo = pbMemberInfoList[i];
            if (memberInfo.position == commdef.GUILD_POSITION.GP_LEADER)
            {
                return memberInfo;
            }
        }
        return null;
    }

    private void ApplyRefresh(long applyingGuildId)
    {
        // offsetMin.y is the background's bottom inset: 70 leaves room for a visible apply button,
        // and 0 lets the background reach the bottom when both buttons are hidden.
        Vector2 vec = GuildIntroductionBg.offsetMin;
        // Being in any guild hides both buttons; otherwise a pending application, to this guild or
        // another, swaps in the locked button.
        if (Data.PlayerDataMgr.User.GuildInfo.Id != 0)
        {
            ApplyBtn.gameObject.SetActive(false);
            ApplyLockedBtn.gameObject.SetActive(false);
            vec.y = 0;
        }
        else if (applyingGuildId == 0)
        {
            ApplyBtn.gameObject.SetActive(true);
            ApplyLockedBtn.gameObject.SetActive(false);
            vec.y = 70;
        }
        else
        {
            ApplyBtn.gameObject.SetActive(false);
            ApplyLockedBtn.gameObject.SetActive(true);
            vec.y = 70;
        }
        GuildIntroductionBg.offsetMin = vec;
    }

    private void OnApplyClick()
    {
        Session.SendMessage(pb.OPCODE.GUILD_C_APPLY, new pb.guild.C_APPLY
        {
            guild_id = mQueriedGuildId
        });
    }

    private void OnApplyLockedClick()
    {
        // A pending application to this same guild shows the sent notice; a pending application
        // elsewhere shows the applying-other-guild alert.
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(mApplyingGuildId == mQueriedGuildId ? garravex.UIText.alert_apply_sent : garravex.UIText.alert_applying_other_guild));
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
