/*
 * Lists the players who attacked this player's defense, newest first, and opens the revenge
 * formation panel for the one chosen. Showing the table requests the list, and the reply rebuilds
 * the sorted copy, redraws the virtualized scroll and toggles the empty-log text. A scroll
 * position passed in through ScrollShowPosition is applied once after the next reply.
 */
using garravex;
using pb;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableArenaRevenge : PanelTable
{
    private class RevengeSortCompare : IComparer<pb.arena.RevengePlayer>
    {
        public int Compare(pb.arena.RevengePlayer a, pb.arena.RevengePlayer b)
        {
            // Sorts descending by defense_utc, so a record at time 300 comes before one at 200.
            if (a.defense_utc < b.defense_utc)
                return 1;
            if (a.defense_utc > b.defense_utc)
                return -1;
            return 0;
        }
    }

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<pb.arena.RevengePlayer> mRevengeList = new List<pb.arena.RevengePlayer>();
    // 返回竞技场比赛列表的滚动条位置
    private float mScrollShowPosition = -1f;
    public float ScrollShowPosition { set { mScrollShowPosition = value; } }

    public ScrollRect RecordScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText; // 无记录

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.arena.S_GET_REVENGE_LIST>(OPCODE.ARENA_S_GET_REVENGE_LIST, OnGetRevengeList);

        NoLogText.text = DbcManager.GetUIText(UIText.text_no_arena_revenge_info);
        // The empty text is shown until the first reply says otherwise.
        NoLogText.gameObject.SetActive(true);

        mCellPrefab = ResourceManager.Load("Prefab/City/Arena", "ArenaRevengeRecordBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        pb.arena.C_GET_REVENGE_LIST req = new pb.arena.C_GET_REVENGE_LIST();
        Session.SendMessage(OPCODE.ARENA_C_GET_REVENGE_LIST, req);
    }

    void OnGetRevengeList(pb.arena.S_GET_REVENGE_LIST msg)
    {
        RecordUpdate(msg.player);

        // 如果有滚动条的位置要指定，执行
        if (mScrollShowPosition != -1f)
        {
            // Set after RecordUpdate so the position applies to the rebuilt cells. It is then
            // cleared so later replies keep the user's scroll.
            RecordScroll.verticalNormalizedPosition = mScrollShowPosition;
            mScrollShowPosition = -1f;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mRevengeList.Count)
            return null;

        GameObject go = Instantiate(mCellPrefab) as GameObject;

        return go;
    }
        
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= mRevengeList.Count)
            return;

        ArenaRevengeRecordBar playerBar = cell as ArenaRevengeRecordBar;
        playerBar.Refresh(mRevengeList[index]);
        playerBar.ClickCallback = OnRevengeClick;
    }

    private void RecordUpdate(List<pb.arena.RevengePlayer> player)
    {
        BuildRevengeInfoList(player);

        mScrollOptimizer.start = true;
        mScrollOptimizer.SetMaxCell(mRevengeList.Count);
        mScrollOptimizer.UpdateCell();

        // The empty text is shown only when the reply has no records.
        NoLogText.gameObject.SetActive(0 == mRevengeList.Count);
    }

    private void BuildRevengeInfoList(List<pb.arena.RevengePlayer> player)
    {
        mRevengeList.Clear();

        for (int i = 0; i < player.Count; ++i)
        {
            pb.arena.RevengePlayer info = player[i];

            mRevengeList.Add(info);
        }

        // 按战斗时间排序
        if (mRevengeList.Count > 1)
        {
            mRevengeList.Sort(new RevengeSortCompare());
        }
    }

    private void OnRevengeClick(int id, long userId)
    {
        GameUI.CloseAll();
        // Passes the record id, the attacker's user id and the scroll position to the revenge
        // formation panel.
        GameUI.Open(PanelId.arena_revenge_formation, id, userId, RecordScroll.verticalNormalizedPosition);
    }
}
