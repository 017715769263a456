/*
 * Shows one user's defense battle records in a recycled scroll list. Each time the table is shown
 * it asks the server for the records of the user id held in m_Sheet.data. The reply handler copies
 * the records into mOffenseLogList, tells the optimizer the row count and redraws.
 * ScrollOptimizer1 then calls OnBuildCell and OnUpdateCell by index against that list, and Update
 * drives it every frame.
 */
using System.Collections.Generic;
using common;
using garravex;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class TableGuildBattleInfoDefenseLog : PanelTable
{
    public ScrollRect OffenseLogScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText;

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<pb.guild.MemberBattleRecord> mOffenseLogList = new List<pb.guild.MemberBattleRecord>();

    private void Update()
    {        
        // The optimizer exists only after OnStart has built it, so frames before that skip it.
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_QUERY_USER_DEFENSE_RECORD>(OPCODE.GUILD_S_QUERY_USER_DEFENSE_RECORD, OnQueryDefenseLog);

        NoLogText.text = DbcManager.GetUIText(UIText.text_no_battle_log);
        // The empty-log text starts visible and stays visible until a reply brings at least one
        // record.
        NoLogText.gameObject.SetActive(true);

        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleOffenseLogBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage<pb.guild.C_QUERY_USER_DEFENSE_RECORD>(OPCODE.GUILD_C_QUERY_USER_DEFENSE_RECORD, new pb.guild.C_QUERY_USER_DEFENSE_RECORD ()
        {
            user_id = (long)m_Sheet.data,
        });
    }

    private void OnQueryDefenseLog(pb.guild.S_QUERY_USER_DEFENSE_RECORD msg)
    {
        var userId = (long)m_Sheet.data;
        // A reply carrying another user id is dropped, so a late answer cannot fill this table
        // with someone else's records.
        if (userId != msg.user_id)
            return;
        
        mOffenseLogList.Clear();
        mOffenseLogList.AddRange(msg.record);

        mScrollOptimizer.SetMaxCell(mOffenseLogList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;

        NoLogText.gameObject.SetActive(0 == mOffenseLogList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mOffenseLogList.Count)
            return null;

        return Instantiate(mCellPrefab) as GameObject;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mOffenseLogList.Count)
        {
            var offenseCell = cell as GuildBattleOffenseLogBar;

            // This table passes false and the offense table passes true to the same bar type,
            // which is the only difference in how the two tables draw a row.
            offenseCell.Refresh(false, mOffenseLogList[index]);
        }
    }
}
