/*
 * Arena world ranking tab. OnStart registers handlers for the rank list and player detail replies,
 * loads the bar prefab and creates a ScrollOptimizer1 that builds and fills cells through two
 * callbacks. Each time the tab is shown it requests the list again. The reply copies the ranks
 * into mRankList, sizes the optimizer to that count, and shows the no-rank text only when the list
 * is empty. Update forwards to the optimizer once it exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 竞技场世界排名滚动条
/// 2015年6月21日
/// </summary>
public class TableArenaWorldRank : PanelTable
{
    public ScrollRect RankScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoRankText;
    private Object mCellPrefab;
    // 排名列表
    private List<pb.arena.RankPlayerInfo> mRankList = new List<pb.arena.RankPlayerInfo>();
    // cell滚动优化
    private ScrollOptimizer1 mScrollOptimizer;
	
    void Update () 
	{
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
	}

    override protected void OnStart()
    {
        RegisterProtocolEvent<pb.arena.S_GET_WORLD_RANK_LIST>(
            pb.OPCODE.ARENA_S_GET_WORLD_RANK_LIST, OnGetWorldRankList);
        RegisterProtocolEvent<pb.user.S_QUERY_PLAYER_DETAIL>(
            pb.OPCODE.USER_S_QUERY_PLAYER_DETAIL, OnQueryUserDetail);

        NoRankText.text = DbcManager.GetUIText(garravex.UIText.text_no_rank_info);
        // Stays visible until a reply arrives with at least one rank.
        NoRankText.gameObject.SetActive(true);

        mCellPrefab = ResourceManager.Load("Prefab/City/Arena", "ArenaWorldRankBar");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    override protected void OnTableShow()
    {
        pb.arena.C_GET_WORLD_RANK_LIST req = new pb.arena.C_GET_WORLD_RANK_LIST();
        Session.SendMessage(pb.OPCODE.ARENA_C_GET_WORLD_RANK_LIST, req);
    }

    private void OnGetWorldRankList(pb.arena.S_GET_WORLD_RANK_LIST msg)
    {
        BuildRankInfoList(msg.rank);
        
        mScrollOptimizer.start = true;
        mScrollOptimizer.SetMaxCell(mRankList.Count);
        mScrollOptimizer.UpdateCell();
        NoRankText.gameObject.SetActive(0 == mRankList.Count);
    }

    private void OnQueryUserDetail(pb.user.S_QUERY_PLAYER_DETAIL msg)
    {
        switch (msg.error_code)
        {
            case pb.user.S_QUERY_PLAYER_DETAIL.ERROR_CODE.SUCCESS:
                {
                    // On success, the user detail panel opens with the returned card. Any other
                    // code shows a generic alert and logs the code.
                    GameUI.Open(garravex.PanelId.user_detail, msg.card);

                    break;
                }
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("查询玩家详情失败，错误码：" + msg.error_code);

                    break;
                }
        }
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the end of the list get null instead of a new cell.
        if (index < mRankList.Count)
        {
            return Instantiate(mCellPrefab) as GameObject;
        }

        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mRankList.Count)
        {
            ArenaWorldRankBar arenaBar = cell as ArenaWorldRankBar;
            arenaBar.Refresh(mRankList[index]);
        }
    }

    /// <summary>
    /// 构建排名列表
    /// </summary>
    /// <param name="rank"></param>
    private void BuildRankInfoList(List<pb.arena.RankPlayerInfo> rank)
    {
        // The list is rebuilt from scratch on each reply, so entries from an earlier request are
        // dropped.
        mRankList.Clear();
        for (int i = 0; i < rank.Count; ++i)
        {
            pb.arena.RankPlayerInfo info = rank[i];
            mRankList.Add(info);
        }

        // More than 200 entries are logged as an error, but all of them are still kept and shown.
        if (rank.Count > 200)
            UnityEngine.Debugger.LogError("竞技场世界排名数量超过200，为：" + rank.Count);
    }
}
