/*
 * Lists arena NPC opponents from ArenaInfo.NpcId2Info already held on the client instead of
 * requesting them. The list is rebuilt, sorted by BattleId and redrawn when the table is shown and
 * whenever S_NPC_UPDATE arrives, whose content is not read. Choosing an NPC closes all panels and
 * opens its formation panel with the current scroll position.
 */
using UnityEngine;
using garravex;
using UnityEngine.UI;
using System.Collections.Generic;
using pb;

public class TableArenaNpc : PanelTable
{
    private class NpcSortCompare : IComparer<ArenaInfo.NpcInfo>
    {
        public int Compare(ArenaInfo.NpcInfo a, ArenaInfo.NpcInfo b)
        {
            // Orders NPCs by ascending BattleId.
            if (a.BattleId < b.BattleId)
                return -1;
            if (a.BattleId > b.BattleId)
                return 1;
            return 0;
        }
    }

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<ArenaInfo.NpcInfo> mNpcInfoList = new List<ArenaInfo.NpcInfo>();

    public ScrollRect NpcScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.arena.S_NPC_UPDATE>(OPCODE.ARENA_S_NPC_UPDATE, OnNpcUpdate);

        mCellPrefab = ResourceManager.Load("Prefab/City/Arena", "ArenaNpcBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // start is set at once because the data is local and needs no server reply.
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        NpcUpdate();
    }

    void OnNpcUpdate(pb.arena.S_NPC_UPDATE msg)
    {
        NpcUpdate();
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mNpcInfoList.Count)
            return null;

        GameObject go = Instantiate(mCellPrefab) as GameObject;

        return go;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= mNpcInfoList.Count)
            return;

        ArenaNpcBar npcBar = cell as ArenaNpcBar;
        npcBar.Refresh(mNpcInfoList[index]);
        npcBar.ClickCallback = OnChallengeClick;
    }
    
    private void NpcUpdate()
    {
        // The list is rebuilt before the cell count is set, so the callbacks never index past it.
        BuildNpcInfoList();
        mScrollOptimizer.SetMaxCell(mNpcInfoList.Count);
        mScrollOptimizer.UpdateCell();
    }

    private void BuildNpcInfoList()
    {
        mNpcInfoList.Clear();

        // Dictionary order is not relied on; the copied values are sorted afterwards.
        foreach (KeyValuePair<int, ArenaInfo.NpcInfo> kvp in Data.PlayerDataMgr.User.ArenaInfo.NpcId2Info)
        {
            ArenaInfo.NpcInfo info = kvp.Value;

            mNpcInfoList.Add(info);
        }

        // 按战斗ID排序
        if (mNpcInfoList.Count > 1)
        {
            mNpcInfoList.Sort(new NpcSortCompare());
        }
    }

    private void OnChallengeClick(int battleId)
    {
        GameUI.CloseAll();
        GameUI.Open(PanelId.arena_npc_formation, battleId, NpcScroll.verticalNormalizedPosition);
    }
}
