/*
 * Shows the player's guild roster in a recycled scroll list, with a manage mode that only a leader
 * or vice leader can switch on. The tab being shown, or a server message that a member was
 * updated, added or removed, rebuilds the roster from the guild's member dictionary. The rebuilt
 * roster is sorted and its count is handed to the scroll optimizer, which builds cells on demand
 * and fills each through OnUpdateCell. The mManaging flag is read by every cell refresh and
 * flipped by the manage button. MemberUpdate clears it once the player can no longer manage
 * anyone. Replies to a member deletion or a player-detail query only open panels and leave the
 * list alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class TableGuildMember : PanelTable
{
    // 成员滚动条
    public ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    // 管理
    public Button ManageBtn;
    /// <summary>
    /// Loaded once in OnStart; OnBuildCell instantiates one copy per cell the optimizer asks for.
    /// </summary>
    private Object mCellPrefab;
    /// <summary>
    /// Created at the end of OnStart; Update skips it while it is still null.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// Sorted snapshot of the guild's members; a cell's index is its position in this list, so it
    /// must be rebuilt before the optimizer refreshes cells.
    /// </summary>
    private List<GuildInfo.MemberInfo> mMemberInfoList = new List<GuildInfo.MemberInfo>();

    /// <summary>
    /// True while manage mode is on; passed to every bar refresh and to the toggle animation in
    /// OnManageClick.
    /// </summary>
    private bool mManaging = false;   

	protected override void OnStart()
	{
        RegisterProtocolEvent<guild.S_MEMBER_UPDATE>(OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<guild.S_REMOVE_MEMBER>(OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<guild.S_ADD_MEMBER>(OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        RegisterProtocolEvent<guild.S_DELETE_MEMBER>(OPCODE.GUILD_S_DELETE_MEMBER, OnGuildDeleteMember);
        RegisterProtocolEvent<user.S_QUERY_PLAYER_DETAIL>(OPCODE.USER_S_QUERY_PLAYER_DETAIL, OnQueryUserDetail);

        ManageBtn.onClick.AddListener(OnManageClick);

        // 滚动条
        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "GuildMemberBar");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// Drives the scroll optimizer once per frame.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnTableShow()
    {
        MemberUpdate();
    }

    void OnGuildMemberUpdate(guild.S_MEMBER_UPDATE msg)
    {
        MemberUpdate();
    }

    void OnGuildRemoveMember(guild.S_REMOVE_MEMBER msg)
    {
        MemberUpdate();
    }

    void OnGuildAddMember(guild.S_ADD_MEMBER msg)
    {
        MemberUpdate();
    }

    void OnGuildDeleteMember(guild.S_DELETE_MEMBER msg)
    {
        // Each known result code maps to its own alert, including a success alert for OK; any
        // other code shows the generic error alert and logs the code.
        switch (msg.error_code)
        {
            case guild.S_DELETE_MEMBER.ERROR_CODE.OK:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_delete_guild_member_success) });
                break;
            case guild.S_DELETE_MEMBER.ERROR_CODE.MEMBER_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_delete_member_not_exsit) });
                break;
            case guild.S_DELETE_MEMBER.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_manage_member) });
                break;
            case guild.S_DELETE_MEMBER.ERROR_CODE.DELETE_SELF:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_cannot_delete_yourself) });
                break;
            case guild.S_DELETE_MEMBER.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_not_in_guild) });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("公会成员删除失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnQueryUserDetail(user.S_QUERY_PLAYER_DETAIL msg)
    {
        switch (msg.error_code)
        {
            case user.S_QUERY_PLAYER_DETAIL.ERROR_CODE.OK:
                GameUI.Open(garravex.PanelId.user_detail, new object[] { msg.card });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("查询玩家详情失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Returning null for indices at or past the member count keeps the optimizer from creating
    /// cells beyond the roster.
    /// </summary>
    GameObject OnBuildCell(int index)
    {
        return index < mMemberInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMemberInfoList.Count)
        {
            var bar = cell as GuildMemberBar;
            // The bar draws the member at the same index, using the current manage flag.
            bar.Refresh(mManaging, mMemberInfoList[index]);
        }
    }

    /// <summary>
    /// Resetting the flag before the cells refresh means bars drawn below already show the
    /// non-managing state. The new cell count is set before UpdateCell, so the optimizer works with
    /// the rebuilt list's length.
    /// </summary>
    void MemberUpdate()
    {
        // 先检查管理权限
        if (CanManage() == false)
        {
            mManaging = false;
        }
        BuildMemberInfoList();
        mScrollOptimizer.SetMaxCell(mMemberInfoList.Count);
        mScrollOptimizer.UpdateCell();
    }

    void BuildMemberInfoList()
    {
        // Clearing and refilling keeps the same list instance that OnUpdateCell indexes into.
        mMemberInfoList.Clear();

        foreach (var kpv in Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo)
        {
            var info = kpv.Value;
            mMemberInfoList.Add(info);
        }

        // Sorting is skipped for zero or one entries.
        if (mMemberInfoList.Count > 1)
        {
            mMemberInfoList.Sort(new GuildMemberSortCompare());
        }
    }

    /// <summary>
    /// True only when the guild has more than one member, the player's own entry exists, the player
    /// is leader or vice leader, and some member's position value is smaller than the player's. The
    /// player's own entry compares equal, so it never counts. A guild of one, or an empty
    /// dictionary, fails before the loop.
    /// </summary>
    bool CanManage()
    {
        // 至少有两个人
        if (Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count == 1)
        {
            return false;
        }

        GuildInfo.MemberInfo selfInfo;
        // Without the player's own entry there is no position to manage from.
        if (!Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out selfInfo))
        {
            return false;
        }
        var position = selfInfo.Position;
        if ((position != commdef.GUILD_POSITION.GP_LEADER) && (position != commdef.GUILD_POSITION.GP_VICE_LEADER))
        {
            return false;
        }

        // 至少有比自己低职位的人
        foreach (var kpv in Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo)
        {
            // Compares the position enum values numerically.
            if (position > kpv.Value.Position)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The rank check comes first so a non-leader gets the no-authority alert rather than the
    /// no-member-to-manage alert that CanManage would lead to.
    /// </summary>
    void OnManageClick()
    {
        // 如果是非会长和副会长没有这个权限 
        GuildInfo.MemberInfo selfInfo;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(Data.PlayerDataMgr.User.Id, out selfInfo);
        if ((selfInfo.Position != commdef.GUILD_POSITION.GP_LEADER) && (selfInfo.Position != commdef.GUILD_POSITION.GP_VICE_LEADER))
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_manage_member) });
            return;
        }
        if (!CanManage())
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_no_member_need_managed) });
            return;
        }

        mManaging = !mManaging;
        // Only cells the optimizer currently holds are animated; others pick up the new flag the
        // next time OnUpdateCell fills them.
        foreach (var kPds in mScrollOptimizer.index2Cell)
        {
            var bar = kPds.Value as GuildMemberBar;
            bar.PlayAnimation(mManaging);
        }
    }

}
