/*
 * Shows the guild ranking as a scrolling list. Showing the table sends an empty rank query. The
 * reply replaces mGuildRankList in the order the server sent it, with no sorting here, then sizes
 * and refreshes the scroll optimizer. Each row is drawn by a rank bar from the entry at its index,
 * and the no-rank text stays visible until a reply has at least one entry.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TableGuildBattleLogRank : PanelTable
{
    public ScrollRect RankScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoRankText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;
    private List<guild.Rank> mGuildRankList = new List<guild.Rank>();

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_QUERY_RANK>(pb.OPCODE.GUILD_S_QUERY_RANK, OnQueryGuildRank);
        NoRankText.text = DbcManager.GetUIText(garravex.UIText.text_no_rank_info);
        NoRankText.gameObject.SetActive(true);
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleRankBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage<guild.C_QUERY_RANK>(OPCODE.GUILD_C_QUERY_RANK, new guild.C_QUERY_RANK());
    }

    private void OnQueryGuildRank(guild.S_QUERY_RANK msg)
    {
        // Clearing first makes each reply replace the previous ranking rather than add to it.
        mGuildRankList.Clear();
        mGuildRankList.AddRange(msg.result);
        mScrollOptimizer.SetMaxCell(mGuildRankList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
        NoRankText.gameObject.SetActive(0 == mGuildRankList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mGuildRankList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        // Indexes beyond the list are skipped, matching the null that OnBuildCell returns for
        // them.
        if (index < mGuildRankList.Count)
        {
            GuildBattleRankBar rankBar = cell as GuildBattleRankBar;
            rankBar.Refresh(mGuildRankList[index]);
        }
    }
}
