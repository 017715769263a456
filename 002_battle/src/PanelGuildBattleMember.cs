/*
 * Lists the guild members who can take part in guild battles, shows the number of attacks left
 * against the total allowed, and lets a leader or vice leader toggle auto enrollment for next
 * week. OnStart creates the scroll optimizer but only sends the member request.
 * OnGetGuildBattleMember rebuilds mBattleMemberInfoList from the reply, sorts it, and then sizes
 * and starts the optimizer. Adding or removing a member sends the request again. A member update
 * only redraws the cells that already exist. The enrollment result arrives as
 * S_SET_ENROLL_AUTO_RENEW and is shown as an alert.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleMember : PanelPopupLarge
{
    public Text PanelName;

    public Text BaseCountText;
    public Text TotalFightTimes;

    public ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public GameObject AutoEnrollMark;
    public Button AutoEnrollBtn;
    public Text AutoEnrollBtnName;

    public Button CloseBtn;

    Object mCellPrefab = null;
    ScrollOptimizer1 mScrollOptimizer = null;

    /// <summary>
    /// Holds the members in sorted order. The cells index into it, and it is rebuilt in full on
    /// each member reply.
    /// </summary>
    List<GuildBattleMemberInfo> mBattleMemberInfoList = new List<GuildBattleMemberInfo>();

    private void Update()
    {
        // The optimizer is only created in OnStart, so frames before that are skipped.
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        AutoEnrollBtnName.text = DbcManager.GetUIText(garravex.UIText.text_guild_battle_auto_enroll);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<pb.guild.S_REMOVE_MEMBER>(pb.OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<pb.guild.S_ADD_MEMBER>(pb.OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        RegisterProtocolEvent<pb.guild.S_GET_BATTLE_MEMBER>(pb.OPCODE.GUILD_S_GET_BATTLE_MEMBER, OnGetGuildBattleMember);
        RegisterProtocolEvent<pb.guild.S_SET_ENROLL_AUTO_RENEW>(pb.OPCODE.GUILD_S_SET_ENROLL_AUTO_RENEW, OnSetGuildBattleAutoEnroll);

        AutoEnrollBtn.onClick.AddListener(OnAutoEnrollClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleMemberBar");
        // The optimizer is not sized or started here, so no cells are shown until the member reply
        // arrives.
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
    {
        // The list is not fetched again, so the member set and its order stay the same; the cells
        // only refresh what they show.
        mScrollOptimizer.UpdateCell();
    }

    void OnGuildRemoveMember(pb.guild.S_REMOVE_MEMBER msg)
    {
        // 查询可出战的公会成员
        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }

    void OnGuildAddMember(pb.guild.S_ADD_MEMBER msg)
    {
        // 查询可出战的公会成员
        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }

    void OnGetGuildBattleMember(pb.guild.S_GET_BATTLE_MEMBER msg)
    {
        // The base defender count and the auto enroll flag come from cached GuildBattle data, not
        // from this message.
        BaseCountText.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_enroll_defenser_base_count), Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser);
        AutoEnrollMark.SetActive(Data.PlayerDataMgr.GuildBattle.AutoEnroll);

        // Clearing the list first stops entries from an earlier reply from staying in the list or
        // being counted twice.
        mBattleMemberInfoList.Clear();
        for (int i = 0; i < msg.battle_member.Count; ++i)
        {
            mBattleMemberInfoList.Add(new GuildBattleMemberInfo()
            {
                Id = msg.battle_member[i].id,
                IsDefensePlaced = msg.battle_member[i].is_defense_placed,
                IsAttacker = msg.battle_member[i].is_attacker,
                IsDefenser = msg.battle_member[i].is_defenser,
                RemainFightTimes = msg.battle_member[i].remain_attack_num
            });
        }

        if (mBattleMemberInfoList.Count > 1)
        {
            // GuildBattleAttackerSortCompare sets the display order. A list of zero or one entries
            // is already in order.
            mBattleMemberInfoList.Sort(new GuildBattleAttackerSortCompare());
        }

        int remainTimes;
        int fightTimes = GetTotalFightTimes(out remainTimes);
        // The text is "remaining/total". For example, with guild_battle_attack_number = 3 and two
        // attackers who have 2 and 1 attacks left, it reads "3/6".
        TotalFightTimes.text = string.Format("{0}/{1}", remainTimes, fightTimes);

        // The cell count is set before the update and the start, so cells are built for the new
        // list length.
        mScrollOptimizer.SetMaxCell(mBattleMemberInfoList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
    }

    void OnSetGuildBattleAutoEnroll(pb.guild.S_SET_ENROLL_AUTO_RENEW msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.OK:
                // The mark and the alert both read the AutoEnroll flag from player data, so they
                // show whatever that data holds when this reply arrives.
                AutoEnrollMark.SetActive(Data.PlayerDataMgr.GuildBattle.AutoEnroll);
                GameUI.Open(garravex.PanelId.alert, 
                            DbcManager.GetUIText(Data.PlayerDataMgr.GuildBattle.AutoEnroll ? garravex.UIText.alert_enroll_guild_battle_next_week_success : garravex.UIText.alert_cancel_enroll_guild_battle_next_week_success));
                break;
            case pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_set_auto_enroll));
                break;
            case pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
                break;
            case pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NOT_ENOUGH_DEFENSE_MEMBER:
                break;  // 无视，使用其他错误提示
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("设置公会战申请预约失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Indexes past the current list length get no cell.
    /// </summary>
    GameObject OnBuildCell(int index)
    {
        return index < mBattleMemberInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mBattleMemberInfoList.Count)
        {
            GuildBattleMemberBar bar = cell as GuildBattleMemberBar;
            bar.Refresh(mBattleMemberInfoList[index]);
        }
    }

    /// <summary>
    /// Only members marked IsAttacker are counted. The return value is the attack capacity,
    /// guild_battle_attack_number times the attacker count; the out value is the sum of their
    /// remaining attacks. With no attackers both values are 0.
    /// </summary>
    int GetTotalFightTimes(out int remainTimes)
    {
        remainTimes = 0;
        int attackerCount = 0;
        for (int i = 0; i < mBattleMemberInfoList.Count; ++i)
        {
            if (mBattleMemberInfoList[i].IsAttacker)
            {
                ++attackerCount;
                remainTimes += mBattleMemberInfoList[i].RemainFightTimes;
            }
        }
        garravex.Config dbcConfig = DbcManager.GetConfig();

        return (dbcConfig.guild_battle_attack_number * attackerCount);
    }

    /// <summary>
    /// Counts the members marked IsDefenser in the current list, so the count depends on the latest
    /// member reply.
    /// </summary>
    int GetDefenserCount()
    {
        int defenserCount = 0;

        for (int i = 0; i < mBattleMemberInfoList.Count; ++i)
        {
            if (mBattleMemberInfoList[i].IsDefenser)
            {
                ++defenserCount;
            }
        }

        return defenserCount;
    }

    void OnAutoEnrollClick()
    {
        GuildInfo.MemberInfo memberInfo;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out memberInfo);

        // Only a leader or vice leader may send the toggle; anyone else gets the same alert the
        // server's NO_AUTHORITY reply would show.
        if (memberInfo.Position != commdef.GUILD_POSITION.GP_LEADER && memberInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_set_auto_enroll));
            return;
        }

        if (!Data.PlayerDataMgr.GuildBattle.AutoEnroll)  // 仅开启预约报名前判断防守人数
        {
            garravex.Config dbcConfig = DbcManager.GetConfig();
            int defenserCount = GetDefenserCount();
            // For example, if guild_battle_defenser_count_min is 5 and the list has 4 defenders,
            // an alert naming 5 is shown and no request is sent.
            if (defenserCount < dbcConfig.guild_battle_defenser_count_min)
            {
                GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_enroll_guild_battle_need_xxx_defenser_at_least), dbcConfig.guild_battle_defenser_count_min));
                return;
            }
        }

        // No fields are set on the request. The new state is taken from the AutoEnroll flag after
        // the reply arrives.
        Session.SendMessage(pb.OPCODE.GUILD_C_SET_ENROLL_AUTO_RENEW, new pb.guild.C_SET_ENROLL_AUTO_RENEW());
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
