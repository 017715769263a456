/*
 * Lists the current guild's members so the player can pick one new leader. OnStart copies and
 * sorts the member table into mMemberInfoList and hands it to a ScrollOptimizer1, which builds and
 * refreshes recycled AppointLeaderBar cells through OnBuildCell and OnUpdateCell; Update must pump
 * the optimizer every frame. Add and remove messages rebuild the list, while update messages only
 * redraw the cells. The chosen id lives in mSelectedMemberId, with 0 meaning none, and OK passes
 * it to the confirm panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelGuildAppointLeader : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public UIToggleGroup ToggleGroup;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CloseBtn;

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<GuildInfo.MemberInfo> mMemberInfoList = new List<GuildInfo.MemberInfo>();
    /// <summary>
    /// Id of the ticked member, or 0 when nothing is ticked; cells read it to restore their toggle
    /// state after recycling.
    /// </summary>
    private long mSelectedMemberId;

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
        OkBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_select);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<pb.guild.S_REMOVE_MEMBER>(pb.OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<pb.guild.S_ADD_MEMBER>(pb.OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        OkBtn.onClick.AddListener(OnOkClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        BuildMemberInfoList();
        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "AppointLeaderBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count must match the list, so the optimizer never asks for an index past its
        // end.
        mScrollOptimizer.SetMaxCell(mMemberInfoList.Count);

        mScrollOptimizer.start = true;
    }

    private void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
    {
        // An update does not change membership, so the count stays the same and only the visible
        // cells are redrawn.
        mScrollOptimizer.UpdateCell();
    }

    private void OnGuildRemoveMember(pb.guild.S_REMOVE_MEMBER msg)
    {
        MemberUpdate();
    }

    private void OnGuildAddMember(pb.guild.S_ADD_MEMBER msg)
    {
        MemberUpdate();
    }

    private GameObject OnBuildCell(int index)
    {
        if (index < mMemberInfoList.Count)
        {
            return Instantiate(mCellPrefab) as GameObject;
        }

        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMemberInfoList.Count)
        {
            AppointLeaderBar appointLeaderBar = cell as AppointLeaderBar;
            appointLeaderBar.Refresh(mMemberInfoList[index]);
            // Listeners are stripped before isOn is set and added back afterwards, so restoring a
            // recycled cell's state cannot reach OnSelectedMemberChanged and listeners from
            // earlier rows do not pile up.
            appointLeaderBar.BarToggle.onValueChanged.RemoveAllListeners();
            appointLeaderBar.BarToggle.group = ToggleGroup;
            appointLeaderBar.BarToggle.isOn = (mSelectedMemberId != 0 && mMemberInfoList[index].Id == mSelectedMemberId);
            // The player's own row is locked, so the current user cannot pick themselves.
            appointLeaderBar.BarToggle.isLocked = (Data.PlayerDataMgr.User.Id == mMemberInfoList[index].Id);
            appointLeaderBar.BarToggle.onValueChanged.AddListener(OnSelectedMemberChanged);
        }
    }

    private void MemberUpdate()
    {
        // Drop the selection if the chosen member has left; otherwise OK would forward an id that
        // is no longer in the guild.
        if (!Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.ContainsKey(mSelectedMemberId))
        {
            mSelectedMemberId = 0;
        }
        BuildMemberInfoList();
        mScrollOptimizer.SetMaxCell(mMemberInfoList.Count);
        mScrollOptimizer.UpdateCell();
    }

    private void BuildMemberInfoList()
    {
        mMemberInfoList.Clear();
        foreach (KeyValuePair<long, GuildInfo.MemberInfo> pair in Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo)
        {
            GuildInfo.MemberInfo memberInfo = pair.Value;
            mMemberInfoList.Add(memberInfo);
        }

        if (mMemberInfoList.Count > 1)
        {
            mMemberInfoList.Sort(new GuildMemberSortCompare());
        }
    }

    private void OnSelectedMemberChanged(bool value, object data)
    {
        // data carries the row's member id as a boxed long; unticking a row clears the selection
        // to 0.
        mSelectedMemberId = value ? (long)data : 0;
    }

    private void OnOkClick()
    {
        if (mSelectedMemberId == 0)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_select_member_to_appoint_leader));
            return;
        }
        GameUI.Open(garravex.PanelId.guild_appoint_leader_confirm, mSelectedMemberId);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
