/*
 * Shows one user's attack battle records in a recycled scroll list. Each time the table is shown
 * it asks the server for the records of the user id held in m_Sheet.data. The reply replaces
 * mOffenseLogList, sets the optimizer's row count and redraws. ScrollOptimizer1 then builds and
 * fills rows by index through OnBuildCell and OnUpdateCell, driven every frame from Update.
 */
using System.Collections.Generic;
using common;
using garravex;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class TableGuildBattleInfoOffenseLog : PanelTable
{
    public ScrollRect OffenseLogScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText;

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<pb.guild.MemberBattleRecord> mOffenseLogList = new List<pb.guild.MemberBattleRecord>();

    private void Update()
    {        
        // The optimizer is null until OnStart creates it, and those frames are skipped.
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_QUERY_USER_ATTACK_RECORD>(OPCODE.GUILD_S_QUERY_USER_ATTACK_RECORD, OnQueryOffenseLog);

        NoLogText.text = DbcManager.GetUIText(UIText.text_no_battle_log);
        // The "no log" text is shown from the start and hidden only when a reply has one or more
        // records.
        NoLogText.gameObject.SetActive(true);

        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleOffenseLogBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage<pb.guild.C_QUERY_USER_ATTACK_RECORD>(OPCODE.GUILD_C_QUERY_USER_ATTACK_RECORD, new pb.guild.C_QUERY_USER_ATTACK_RECORD ()
        {
            user_id = (long)m_Sheet.data,
        });
    }

    private void OnQueryOffenseLog(pb.guild.S_QUERY_USER_ATTACK_RECORD msg)
    {
        var userId = (long)m_Sheet.data;
        // A reply for a different user id is ignored, so it cannot overwrite this user's list.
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

            // true is the only difference from the defense log table, which draws the same bar
            // type with false.
            offenseCell.Refresh(true, mOffenseLogList[index]);
        }
    }
}
