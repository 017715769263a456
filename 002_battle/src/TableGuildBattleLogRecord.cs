/*
 * Shows the player's guild battle summaries as a scrolling list. Each time the table is shown, a
 * summary query with the player's own guild id is sent. The reply replaces mGuildBattleLogList
 * with the server's entries in the order received, then sets the optimizer's cell count, refreshes
 * it and starts it. The optimizer's callbacks create a record bar for each index inside the list
 * and fill it from the matching summary.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TableGuildBattleLogRecord : PanelTable
{
    public ScrollRect BattleLogScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;
    private List<guild.GuildBattleSummary> mGuildBattleLogList = new List<guild.GuildBattleSummary>();

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<guild.S_QUERY_GUILD_BATTLE_SUMMRAY>(OPCODE.GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY, OnGuildBattleLog);
        NoLogText.text = DbcManager.GetUIText(garravex.UIText.text_no_battle_log);
        // Visible until a reply arrives, then kept only if that reply is empty.
        NoLogText.gameObject.SetActive(true);
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleRecordBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage<pb.guild.C_QUERY_GUILD_BATTLE_SUMMRAY>(pb.OPCODE.GUILD_C_QUERY_GUILD_BATTLE_SUMMRAY, new pb.guild.C_QUERY_GUILD_BATTLE_SUMMRAY { guild_id = Data.PlayerDataMgr.User.GuildInfo.Id });
    }

    private void OnGuildBattleLog(guild.S_QUERY_GUILD_BATTLE_SUMMRAY msg)
    {
        // Replaces the whole list, so a shorter reply leaves no rows from the previous one.
        mGuildBattleLogList.Clear();
        mGuildBattleLogList.AddRange(msg.result);
        mScrollOptimizer.SetMaxCell(mGuildBattleLogList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
        NoLogText.gameObject.SetActive(0 == mGuildBattleLogList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mGuildBattleLogList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        // Guards against indexes the optimizer asks for beyond the current list.
        if (index < mGuildBattleLogList.Count)
        {
            GuildBattleRecordBar battleRecordBar = cell as GuildBattleRecordBar;
            battleRecordBar.Refresh(mGuildBattleLogList[index]);
        }
    }
}
