/*
 * Lets the player pick up to a configured number of vice leaders from the guild's members. OnStart
 * seeds mSelectedMemberIdList with the members who already hold the vice leader position, then
 * builds a sorted member list that a ScrollOptimizer1 renders as AppointViceLeaderBar cells,
 * pumped from Update. Checking or unchecking a cell edits the id list and redraws every cell, so
 * lock states follow the new count. Add and remove messages also prune the ids of members who have
 * left. OK sends the whole list, or sends an empty list through a dismiss-all confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelGuildAppointViceLeader : PanelPopupLarge
{
    public Text PanelName;
    public Text Instruction;
    public ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CloseBtn;

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<GuildInfo.MemberInfo> mMemberInfoList = new List<GuildInfo.MemberInfo>();
    /// <summary>
    /// Ids currently checked. The list starts as the existing vice leaders, and its Count drives
    /// the lock on unchecked cells.
    /// </summary>
    private List<long> mSelectedMemberIdList;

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
        garravex.Config config = DbcManager.GetConfig();
        Instruction.text = string.Format(DbcManager.GetUIText(garravex.UIText.alert_can_appoint_xxx_vice_leader_at_most), config.guild_vice_leader_count_max);
        OkBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_select);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        RegisterProtocolEvent<pb.guild.S_REMOVE_MEMBER>(pb.OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        RegisterProtocolEvent<pb.guild.S_ADD_MEMBER>(pb.OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        OkBtn.onClick.AddListener(OnOkClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The selection must exist before the optimizer starts, because OnUpdateCell reads it for
        // every cell.
        mSelectedMemberIdList = BuildViceLeaderIdList();
        BuildMemberInfoList();
        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "AppointViceLeaderBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mMemberInfoList.Count);

        mScrollOptimizer.start = true;
    }

    private void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
    {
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
            AppointViceLeaderBar appointViceLeaderBar = cell as AppointViceLeaderBar;
            appointViceLeaderBar.Refresh(mMemberInfoList[index]);
            // Callbacks are reassigned on every refresh because the optimizer reuses cell objects
            // for different rows.
            appointViceLeaderBar.onCheckCall = OnCheckMemberCall;
            appointViceLeaderBar.onUncheckCall = OnUncheckMemberCall;
            // Checked rows stay unlocked so they can always be unchecked.
            if (mSelectedMemberIdList.Contains(mMemberInfoList[index].Id))
            {
                appointViceLeaderBar.isOn = true;
                appointViceLeaderBar.isLocked = false;
            }
            else
            {
                appointViceLeaderBar.isOn = false;
                garravex.Config config = DbcManager.GetConfig();
                // An unchecked row is locked when it is the player's own row or the cap has been
                // reached. For example, with guild_vice_leader_count_max at 2 and two ids checked,
                // every other unchecked row stays locked until one is unchecked.
                appointViceLeaderBar.isLocked = Data.PlayerDataMgr.User.Id == mMemberInfoList[index].Id
                    || mSelectedMemberIdList.Count >= config.guild_vice_leader_count_max;
            }
        }
    }

    private void MemberUpdate()
    {
        // Walks the list and removes ids that are no longer in the member table. The i--
        // re-examines the slot the next id shifted into: for [a,b,c] with b gone, b is removed at
        // index 1 and c is then checked at index 1.
        for (int i = 0; i < mSelectedMemberIdList.Count; i++)
        {
            if (!Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.ContainsKey(mSelectedMemberIdList[i]))
            {
                mSelectedMemberIdList.RemoveAt(i);
                i--;
            }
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

    private List<long> BuildViceLeaderIdList()
    {
        List<long> viceLeaderIdList = new List<long>();
        foreach (KeyValuePair<long, GuildInfo.MemberInfo> pair in Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo)
        {
            if (pair.Value.Position == commdef.GUILD_POSITION.GP_VICE_LEADER)
            {
                viceLeaderIdList.Add(pair.Value.Id);
            }
        }
        return viceLeaderIdList;
    }

    private void OnCheckMemberCall(long memberId)
    {
        mSelectedMemberIdList.Add(memberId);
        // Redraw every cell, not just this one, because the new count can lock or unlock the
        // others.
        mScrollOptimizer.UpdateCell();
    }

    private void OnUncheckMemberCall(long memberId)
    {
        mSelectedMemberIdList.Remove(memberId);
        mScrollOptimizer.UpdateCell();
    }

    private void OnOkClick()
    {
        // An empty selection needs its own confirmation, whose OK closes this panel and sends an
        // empty appoint request.
        if (mSelectedMemberIdList.Count == 0)
        {
            GameUI.Open(garravex.PanelId.guild_dismiss_all_vice_leader_confirm);
            return;
        }

        GameUI.Close(DbcPanel.id);
        pb.guild.C_APPOINT_VICE_LEADER msg = new pb.guild.C_APPOINT_VICE_LEADER();
        msg.user_id.AddRange(mSelectedMemberIdList);
        Session.SendMessage(pb.OPCODE.GUILD_C_APPOINT_VICE_LEADER, msg);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
