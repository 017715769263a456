/*
 * Lists guild members by their battle contribution. Showing the table sends a query with no
 * parameters. The reply replaces the whole list, sorts it from highest to lowest
 * contribution_rate, and passes the count to the scroll optimizer, whose build and update
 * callbacks read that list. The empty-state text is hidden only when the reply has entries.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class TableGuildBattleLogContribution : PanelTable
{
    public ScrollRect ContributionScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoContributionText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;
    private List<guild.MemberContribution> mMemberContributionList = new List<guild.MemberContribution>();

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_QUERY_MEMBER_CONTRIBUTION>(pb.OPCODE.GUILD_S_QUERY_MEMBER_CONTRIBUTION, OnQueryMemberContribution);
        NoContributionText.text = DbcManager.GetUIText(garravex.UIText.text_no_guild_battle_contribution);
        NoContributionText.gameObject.SetActive(true);
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleContributionBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage<pb.guild.C_QUERY_MEMBER_CONTRIBUTION>(pb.OPCODE.GUILD_C_QUERY_MEMBER_CONTRIBUTION, new pb.guild.C_QUERY_MEMBER_CONTRIBUTION());
    }

    private void OnQueryMemberContribution(pb.guild.S_QUERY_MEMBER_CONTRIBUTION msg)
    {
        // Clearing first makes each reply replace the previous list instead of appending to it.
        mMemberContributionList.Clear();
        mMemberContributionList.AddRange(msg.result);

        // Sorting is skipped for zero or one entries, since there is nothing to order.
        if (mMemberContributionList.Count > 1)
        {
            // List.Sort is not stable, so members with equal rates may appear in any order
            // relative to each other.
            mMemberContributionList.Sort(new MemberContributionSortCompare());
        }

        mScrollOptimizer.SetMaxCell(mMemberContributionList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
        NoContributionText.gameObject.SetActive(0 == mMemberContributionList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mMemberContributionList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMemberContributionList.Count)
        {
            GuildBattleContributionBar contributionBar = cell as GuildBattleContributionBar;
            // The displayed rank is one-based: the entry at index 0 is shown as rank 1, and index
            // 4 as rank 5.
            contributionBar.Refresh(index + 1, mMemberContributionList[index]);
        }
    }

    /// <summary>
    /// Orders entries by contribution_rate, highest first. With rates 50 and 30, Compare(50-entry,
    /// 30-entry) returns -1, so the 50 comes first. Swapping the arguments returns 1, and equal
    /// rates return 0.
    /// </summary>
    class MemberContributionSortCompare : IComparer<guild.MemberContribution>
    {
        public int Compare(guild.MemberContribution a, guild.MemberContribution b)
        {
            if (a.contribution_rate > b.contribution_rate)
            {
                return -1;
            }
            else if (a.contribution_rate < b.contribution_rate)
            {
                return 1;
            }

            return 0;
        }
    }
}
