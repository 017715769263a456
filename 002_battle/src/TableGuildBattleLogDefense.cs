/*
 * Shows the guild's defense records as a scrolling list, built the same way as the attack table
 * but fed by the defense query. Showing the table requests records for the player's own guild. The
 * reply is turned into a flat row list: one title row with the opponent guild name, then one row
 * per member duel. The scroll optimizer is then resized, refreshed and started. The optimizer's
 * callbacks create and fill cells from mMemberLogList, and the no-log text is visible only while
 * that list is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TableGuildBattleLogDefense : PanelTable
{
    public ScrollRect DefenseLogScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;
    /// <summary>
    /// Shared by the rebuild and the cell callbacks. Entries are reused across replies, so one
    /// object can change between title row and duel row.
    /// </summary>
    private List<GuildBattleMemberLog> mMemberLogList = new List<GuildBattleMemberLog>();

    /// <summary>
    /// Called every frame; the optimizer only exists after OnStart, hence the null check.
    /// </summary>
    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_QUERY_GUILD_DEFENSE_RECORD>(pb.OPCODE.GUILD_S_QUERY_GUILD_DEFENSE_RECORD, OnQueryGuildMemberDefenseLog);
        NoLogText.text = DbcManager.GetUIText(garravex.UIText.text_no_battle_log);
        // Starts visible so an unanswered or empty query still shows the message.
        NoLogText.gameObject.SetActive(true);
        // Uses the same duel bar prefab as the attack table; it must be loaded before cells are
        // built.
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleDuelLogBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        // Queries defense records for the player's current guild id each time the table is shown.
        Session.SendMessage<pb.guild.C_QUERY_GUILD_DEFENSE_RECORD>(pb.OPCODE.GUILD_C_QUERY_GUILD_DEFENSE_RECORD, new pb.guild.C_QUERY_GUILD_DEFENSE_RECORD { guild_id = Data.PlayerDataMgr.User.GuildInfo.Id });
    }

    private void OnQueryGuildMemberDefenseLog(pb.guild.S_QUERY_GUILD_DEFENSE_RECORD msg)
    {
        // Rebuilding comes first because SetMaxCell and the empty-state check both read the
        // rebuilt count.
        BuildGuildBattleMemberLog(msg.record);
        mScrollOptimizer.SetMaxCell(mMemberLogList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
        NoLogText.gameObject.SetActive(0 == mMemberLogList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        // Returns null for any index at or past the row count.
        return index < mMemberLogList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMemberLogList.Count)
        {
            GuildBattleDuelLogBar duelLogBar = cell as GuildBattleDuelLogBar;
            // Passes false where the attack table passes true, on the same bar type.
            duelLogBar.Refresh(false, mMemberLogList[index]);
        }
    }

    /// <summary>
    /// Overwrites mMemberLogList in place and appends only when a reply needs more rows than the
    /// list holds. memberLogIndex is the next row to write and never exceeds Count. Example: one
    /// record with 3 duels produces 4 rows (title plus 3 duels). If the list held 2 entries, both
    /// are overwritten and 2 are appended. If it held 6, the last 2 are removed.
    /// </summary>
    private void BuildGuildBattleMemberLog(List<pb.guild.GuildBattleRecord> pbRecordList)
    {
        int memberLogIndex = 0;
        for (int i = 0; i < pbRecordList.Count; ++i)
        {
            GuildBattleMemberLog memberLog = memberLogIndex < mMemberLogList.Count ? mMemberLogList[memberLogIndex] : null;
            if (null == memberLog)
            {
                mMemberLogList.Add(new GuildBattleMemberLog
                {
                    IsTitle = true,
                    EnemyGuildName = pbRecordList[i].opponent_guild_name,
                });
            }
            else
            {
                memberLog.IsTitle = true;
                memberLog.EnemyGuildName = pbRecordList[i].opponent_guild_name;
                // A reused entry that was a duel row would otherwise keep its old duel data.
                memberLog.DuelLog = null;
            }
            memberLogIndex++;
            for (int j = 0; j < pbRecordList[i].member_record.Count; ++j)
            {
                memberLog = memberLogIndex < mMemberLogList.Count ? mMemberLogList[memberLogIndex] : null;
                if (null == memberLog)
                {
                    // Appended duel rows initialise only DuelLog; IsTitle and EnemyGuildName keep
                    // the class defaults.
                    mMemberLogList.Add(new GuildBattleMemberLog
                    {
                        DuelLog = new GuildBattleMemberLog.MemberDuelLog
                        {
                            MemberLevel = pbRecordList[i].member_record[j].member_level,
                            MemberName = pbRecordList[i].member_record[j].member_name,
                            EnemyLevel = pbRecordList[i].member_record[j].rival_level,
                            EnemyName = pbRecordList[i].member_record[j].rival_name,
                            DuelResult = pbRecordList[i].member_record[j].result,
                            FightUtc = pbRecordList[i].member_record[j].time,
                        }
                    });
                }
                else
                {
                    // These title fields may have been set when this entry was last used as a
                    // title row.
                    memberLog.IsTitle = false;
                    memberLog.EnemyGuildName = null;
                    // A former title row has no DuelLog, so one is created; otherwise the existing
                    // object's fields are overwritten.
                    if (null == memberLog.DuelLog)
                    {
                        memberLog.DuelLog = new GuildBattleMemberLog.MemberDuelLog
                        {
                            MemberLevel = pbRecordList[i].member_record[j].member_level,
                            MemberName = pbRecordList[i].member_record[j].member_name,
                            EnemyLevel = pbRecordList[i].member_record[j].rival_level,
                            EnemyName = pbRecordList[i].member_record[j].rival_name,
                            DuelResult = pbRecordList[i].member_record[j].result,
                            FightUtc = pbRecordList[i].member_record[j].time,
                        };
                    }
                    else
                    {
                        memberLog.DuelLog.MemberLevel = pbRecordList[i].member_record[j].member_level;
                        memberLog.DuelLog.MemberName = pbRecordList[i].member_record[j].member_name;
                        memberLog.DuelLog.EnemyLevel = pbRecordList[i].member_record[j].rival_level;
                        memberLog.DuelLog.EnemyName = pbRecordList[i].member_record[j].rival_name;
                        memberLog.DuelLog.DuelResult = pbRecordList[i].member_record[j].result;
                        memberLog.DuelLog.FightUtc = pbRecordList[i].member_record[j].time;
                    }
                }
                memberLogIndex++;
            }
        }
        // Trims trailing entries left from a longer earlier reply; with an empty reply the whole
        // list is removed.
        if (mMemberLogList.Count > memberLogIndex)
        {
            mMemberLogList.RemoveRange(memberLogIndex, mMemberLogList.Count - memberLogIndex);
        }
    }
}
