/*
 * Bottom layer of the world boss screen listing the world ranking. Each time the table is shown it
 * requests the rank list. The reply rebuilds mRankList, resizes the scroll optimizer and toggles
 * the no-rank text. Row buttons send player-detail queries, and this table handles the replies by
 * opening the detail panel or an error alert.
 */
using System.Collections.Generic;
using commdef;
using static Data;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss界面底层------世界排名
public class TableWorldBossRank : PanelTable
{
    public ScrollRect RankScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoRankText;

    private Object mCellPrefab; // 排行榜，排名行预制体
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// Rebuilt on every rank reply; rows index into it by cell index.
    /// </summary>
    private List<worldboss.RankPlayerInfo> mRankList = new List<worldboss.RankPlayerInfo>(); // 排行榜数据


    private void Update()
    {
        if (null != mScrollOptimizer) mScrollOptimizer.Update();
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<worldboss.S_GET_RANK_LIST>(OPCODE.WORLDBOSS_S_GET_RANK_LIST, OnGetWorldBossRankList);
        RegisterProtocolEvent<user.S_QUERY_PLAYER_DETAIL>(OPCODE.USER_S_QUERY_PLAYER_DETAIL, OnQueryUserDetail);
        NoRankText.text = DbcManager.GetUIText(UIText.text_no_rank_info);
        // Shown until the first reply arrives; after that it tracks whether the list is empty.
        NoRankText.gameObject.SetActive(true);
        mCellPrefab = ResourceManager.Load("Prefab/City/WorldBoss", "WorldBossRankBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        // 排名数据请求
        Session.SendMessage(OPCODE.WORLDBOSS_C_GET_RANK_LIST, new arena.C_GET_WORLD_RANK_LIST());
    }

    private void OnGetWorldBossRankList(worldboss.S_GET_RANK_LIST msg)
    {
        BuildRankInfoList(msg.rank);
        // The optimizer is started only here, once rank data has arrived, never in OnStart.
        mScrollOptimizer.start = true;
        mScrollOptimizer.SetMaxCell(mRankList.Count);
        mScrollOptimizer.UpdateCell();
        NoRankText.gameObject.SetActive(0 == mRankList.Count);
    }

    private void OnQueryUserDetail(user.S_QUERY_PLAYER_DETAIL msg)
    {
        switch (msg.error_code)
        {
            case user.S_QUERY_PLAYER_DETAIL.ERROR_CODE._SUCCESS:
                GameUI.Open(PanelId.user_detail, msg.card);
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("查询玩家详情失败，错误码：" + msg.error_code);
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mRankList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mRankList.Count)
        {
            var worldBossRankBar = cell as WorldBossRankBar;
            worldBossRankBar.Refresh(mRankList[index]);
        }
    }

    private void BuildRankInfoList(List<worldboss.RankPlayerInfo> rank)
    {
        // Cleared first so that a repeated reply replaces the list rather than adding to it.
        mRankList.Clear();
        for (int i = 0; i < rank.Count; i++)
        {
            var player = rank[i];
            mRankList.Add(player);
        }

        // More than 200 entries only logs an error; every entry is still kept and shown.
        if (rank.Count > 200)
        {
            Debugger.LogError("世界BOSS排名数量超过200，为：" + rank.Count);
        }
    }
}
