/*
 * Lets the player choose which guild members take part in a guild battle, and then asks the server
 * to open the battle. OnStart sends a battle-member query. The reply rebuilds
 * mBattleMemberInfoList and pre-selects members already flagged as attackers in
 * mSelectedMemberIdList, then sizes and starts the scroll list. Each cell receives check, uncheck
 * and locked callbacks. These edit the selected id list and refresh every cell, so lock states
 * follow the current count against BaseDefenser. The start button requires leader or vice-leader
 * rank and exactly BaseDefenser selections, and only then sends the selected ids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开启公会战
/// </summary>
public class PanelGuildBattleStartup : PanelPopupLarge
{
    /// <summary>面板名称</summary>
    public Text PanelName;
    /// <summary>请选择成员文字</summary>
    public Text PleaseSelectMemberText;
    /// <summary>选择的成员数量</summary>
    public Text SelectedMemberCount;
    /// <summary>基础防守人数文本</summary>
    public Text BaseCountText;
    /// <summary>滑动区域控件</summary>
    public ScrollRect MemberScroll;
    /// <summary>公会成员GridLayoutGroup控件</summary>
    public UIGridLayoutGroup GridLayoutGroup;
    /// <summary>出发按钮</summary>
    public Button StartupBtn;
    /// <summary>开始按钮名称</summary>
    public Text StartupBtnName;
    /// <summary>关闭按钮</summary>
    public Button CloseBtn;

    // 公会成员格子预制
    Object mCellPrefab;
    // 滑动范围优化器
    ScrollOptimizer1 mScrollOptimizer;

    // 成员信息
    List<GuildBattleMemberInfo> mBattleMemberInfoList = new List<GuildBattleMemberInfo>();
    // 已被选中的成员IdList
    List<long> mSelectedMemberIdList = new List<long>();

    #region 系统函数
    /// <summary>
    /// Passes the frame tick on to the optimizer once OnStart has created it.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        // 文本
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        PleaseSelectMemberText.text = DbcManager.GetUIText(garravex.UIText.text_please_select_guild_battle_offenser);
        StartupBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_start_battle);
    }

    protected override void OnStart()
    {
        // 协议
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<pb.guild.S_REMOVE_MEMBER>(pb.OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<pb.guild.S_ADD_MEMBER>(pb.OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        RegisterProtocolEvent<pb.guild.S_GET_BATTLE_MEMBER>(pb.OPCODE.GUILD_S_GET_BATTLE_MEMBER, OnGetGuildBattleMember);

        // 按钮事件
        StartupBtn.onClick.AddListener(OnStartupClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // 加载滑动列表
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleStartupBar");
        // The optimizer is created here without a cell count or start flag; both are set only when
        // the battle-member reply arrives.
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

        // 发送查询请求
        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }
    #endregion

    #region 事件响应
    /// <summary>离开公会事件</summary>
    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    /// <summary>周结算开始 事件</summary>
    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    /// <summary>公会成员更新 事件</summary>
    void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
    {
        // An update to a member's details only redraws the cells; the member list itself is kept.
        mScrollOptimizer.UpdateCell();
    }

    /// <summary>公会成员离开公会 事件</summary>
    void OnGuildRemoveMember(pb.guild.S_REMOVE_MEMBER msg)
    {
        // A change to who is in the guild triggers a fresh query, so the whole list and the
        // selection are rebuilt from the server's reply.
        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }

    /// <summary>公会增加新成员 事件</summary>
    void OnGuildAddMember(pb.guild.S_ADD_MEMBER msg)
    {
        Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_MEMBER, new pb.guild.C_GET_BATTLE_MEMBER());
    }

    /// <summary>查询公会战攻防成员回应 事件</summary>
    void OnGetGuildBattleMember(pb.guild.S_GET_BATTLE_MEMBER msg)
    {
        // 基础人数提示
        BaseCountText.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_enroll_defenser_base_count), Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser);

        // 初始化
        mBattleMemberInfoList.Clear();
        // The selection is reset along with the member list, so any choices made locally are
        // replaced by the server's attacker flags on every reply.
        mSelectedMemberIdList.Clear();

        // 处理成员信息
        for (int i = 0; i < msg.battle_member.Count; ++i)
        {
            // Each member gets a local copy of its state, which the cells and the lock logic read
            // later by index and by Id.
            mBattleMemberInfoList.Add(new GuildBattleMemberInfo()
            {
                Id = msg.battle_member[i].id,
                IsDefensePlaced = msg.battle_member[i].is_defense_placed,
                IsAttacker = msg.battle_member[i].is_attacker,
                IsDefenser = msg.battle_member[i].is_defenser,
                RemainFightTimes = msg.battle_member[i].remain_attack_num
            });

            // 已是进攻成员则选中
            if (msg.battle_member[i].is_attacker)
            {
                // Members the server already marks as attackers start out selected.
                mSelectedMemberIdList.Add(msg.battle_member[i].id);
            }
        }

        // 排序
        if (mBattleMemberInfoList.Count > 1)
        {
            // Sorting is skipped for lists of zero or one entries, where it has no effect.
            mBattleMemberInfoList.Sort(new GuildBattleDefenserSortCompare());
        }

        // 选中人数更新
        SelectedCountUpdate();

        // 滑动栏更新
        mScrollOptimizer.SetMaxCell(mBattleMemberInfoList.Count);
        // The cell count is set before the refresh, so the refresh covers exactly the rebuilt
        // list.
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
    }

    /// <summary>滑动格子创建</summary>
    GameObject OnBuildCell(int index)
    {
        // No cell is built past the end of the member list.
        if (index >= mBattleMemberInfoList.Count)
        {
            return null;
        }
        return Instantiate(mCellPrefab) as GameObject;
    }

    /// <summary>滑动格子刷新</summary>
    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mBattleMemberInfoList.Count)
        {
            var startupBar = cell as GuildBattleStartupBar;
            startupBar.Refresh(mBattleMemberInfoList[index]);
            // The callbacks are assigned on every refresh, so a reused cell always calls this
            // panel's handlers.
            startupBar.onCheckCall = OnCheckMemberCall;
            startupBar.onUncheckCall = OnUncheckMemberCall;
            startupBar.onLockedCall = OnLockedMemberCall;

            // A selected member is shown checked and is never locked, so the player can always
            // uncheck it.
            if (mSelectedMemberIdList.Contains(mBattleMemberInfoList[index].Id))
            {
                // 已选中的成员
                startupBar.isOn = true;
                startupBar.isLocked = false;
            }
            else
            {
                startupBar.isOn = false;
                // An unselected member is locked if it has no defense formation placed, or if the
                // selection is already full. For example, with BaseDefenser 5 and 5 selected,
                // every unselected row is locked.
                startupBar.isLocked = (!mBattleMemberInfoList[index].IsDefensePlaced) || mSelectedMemberIdList.Count >= Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser;
            }
        }
    }

    /// <summary>选中人数更新</summary>
    void SelectedCountUpdate()
    {
        // Shows the selected count against the required count, for example "(3/5)".
        SelectedMemberCount.text = string.Format("({0}/{1})", mSelectedMemberIdList.Count, Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser);
    }

    /// <summary>选中成员的处理逻辑</summary>
    void OnCheckMemberCall(long memberId)
    {
        // 添加至IdList
        mSelectedMemberIdList.Add(memberId);

        // 刷新滑动列表
        mScrollOptimizer.UpdateCell();

        // 选中人数更新
        SelectedCountUpdate();
    }

    /// <summary>取消选中成员的处理逻辑</summary>
    void OnUncheckMemberCall(long memberId)
    {
        // 从IdList移除
        mSelectedMemberIdList.Remove(memberId);

        // 刷新滑动列表
        mScrollOptimizer.UpdateCell();

        // 选中人数更新
        SelectedCountUpdate();
    }

    /// <summary>锁定成员的处理逻辑</summary>
    void OnLockedMemberCall(long memberId)
    {
        // 检测IdList满人时
        if (mSelectedMemberIdList.Count >= Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser)
        {
            // The full-selection alert is checked first, so a member that is locked for both
            // reasons gets the "at most" message.
            GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_guild_battle_can_enroll_xxx_member_at_most), Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser));
            return;
        }

        // 阵容锁定提示
        for (int i = 0; i < mBattleMemberInfoList.Count; ++i)
        {
            // A linear search finds the member; a locked member that has a placed formation and is
            // not blocked by a full selection gets no alert.
            if (memberId == mBattleMemberInfoList[i].Id && !mBattleMemberInfoList[i].IsDefensePlaced)
            {
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_member_not_place_formation));
                return;
            }
        }
    }

    /// <summary>出发</summary>
    void OnStartupClick()
    {
        // 无权限
        GuildInfo.MemberInfo selfInfo;
        // The player's own guild position is looked up by their user id in the local guild member
        // map.
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out selfInfo);
        if (selfInfo.Position != commdef.GUILD_POSITION.GP_LEADER && selfInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_open_guild_battle));
            return;
        }

        // 防守人数未满
        if (mSelectedMemberIdList.Count != Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser)
        {
            // The selection must match BaseDefenser exactly; both fewer and more selections block
            // the request.
            GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_must_select_xxx_member_to_open_guild_battle), Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser));
            return;
        }

        // 关闭界面
        GameUI.Close(DbcPanel.id);

        // 发送选择结果
        pb.guild.C_OPEN_BATTLE msg = new pb.guild.C_OPEN_BATTLE();
        // The selected ids are read after the panel has been told to close; the list field is
        // still held by this instance.
        msg.attack_member.AddRange(mSelectedMemberIdList);
        Session.SendMessage(pb.OPCODE.GUILD_C_OPEN_BATTLE, msg);
    }

    /// <summary>关闭</summary>
    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
