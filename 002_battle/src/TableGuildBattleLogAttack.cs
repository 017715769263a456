/*
 * Shows the guild's attack records as a scrolling list. When the table is shown, it asks the
 * server for the records of the player's own guild. The reply handler turns each battle record
 * into one title row naming the opposing guild, followed by one row per member duel. It then sets
 * the scroll optimizer to that row count and refreshes it. The optimizer is driven from Update and
 * calls OnBuildCell and OnUpdateCell, which both read the shared mMemberLogList. The empty-state
 * text stays visible until a reply brings at least one row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TableGuildBattleLogAttack : PanelTable
{
    public ScrollRect AttackLogScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoLogText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;
    /// <summary>
    /// Flat row list that mixes title rows and duel rows. Its entries are overwritten across
    /// replies rather than rebuilt, and the list is trimmed to the new row count at the end of each
    /// rebuild.
    /// </summary>
    private List<GuildBattleMemberLog> mMemberLogList = new List<GuildBattleMemberLog>();

    /// <summary>
    /// Forwards the frame tick to the optimizer; the null check covers frames before OnStart has
    /// created it.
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
        RegisterProtocolEvent<pb.guild.S_QUERY_GUILD_ATTACK_RECORD>(pb.OPCODE.GUILD_S_QUERY_GUILD_ATTACK_RECORD, OnQueryGuildMemberAttackLog);
        NoLogText.text = DbcManager.GetUIText(garravex.UIText.text_no_battle_log);
        // Shown by default; only a reply that yields rows hides it.
        NoLogText.gameObject.SetActive(true);
        // Loaded before the optimizer is created so that OnBuildCell has a prefab to clone.
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleDuelLogBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        // Sends a fresh query with the player's own guild id whenever the table is shown; the
        // matching reply is routed to OnQueryGuildMemberAttackLog by the registration in OnStart.
        Session.SendMessage<pb.guild.C_QUERY_GUILD_ATTACK_RECORD>(pb.OPCODE.GUILD_C_QUERY_GUILD_ATTACK_RECORD, new pb.guild.C_QUERY_GUILD_ATTACK_RECORD { guild_id = Data.PlayerDataMgr.User.GuildInfo.Id });
    }

    private void OnQueryGuildMemberAttackLog(pb.guild.S_QUERY_GUILD_ATTACK_RECORD msg)
    {
        // The rows must be rebuilt before SetMaxCell reads the count; UpdateCell is then called
        // against the new data.
        BuildGuildBattleMemberLog(msg.record);
        mScrollOptimizer.SetMaxCell(mMemberLogList.Count);
        mScrollOptimizer.UpdateCell();
        mScrollOptimizer.start = true;
        NoLogText.gameObject.SetActive(0 == mMemberLogList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        // An index past the row count gets null instead of a new cell.
        return index < mMemberLogList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMemberLogList.Count)
        {
            // Rows are drawn by the duel bar with true as the first argument; the defense table
            // passes false to the same bar type.
            GuildBattleDuelLogBar duelLogBar = cell as GuildBattleDuelLogBar;
            duelLogBar.Refresh(true, mMemberLogList[index]);
        }
    }

    /// <summary>
    /// Rewrites mMemberLogList in place from the server records. memberLogIndex counts the rows
    /// written so far and is never more than one past the list's end, so each row either overwrites
    /// the entry at that index or is appended. Example: records with 2 and 1 duels give title,
    /// duel, duel, title, duel, so the index ends at 5; if the last reply left 7 entries, the final
    /// 2 are removed. An empty record list leaves the index at 0 and clears the list.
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
                // A reused entry may have been a duel row last time, so its duel data is dropped
                // to make it a pure title row.
                memberLog.DuelLog = null;
            }
            memberLogIndex++;
            for (int j = 0; j < pbRecordList[i].member_record.Count; ++j)
            {
                memberLog = memberLogIndex < mMemberLogList.Count ? mMemberLogList[memberLogIndex] : null;
                if (null == memberLog)
                {
                    // New duel rows set only DuelLog, leaving IsTitle and EnemyGuildName at the
                    // class defaults.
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
                    // A reused entry may have been a title row last time, so its title fields are
                    // reset.
                    memberLog.IsTitle = false;
                    memberLog.EnemyGuildName = null;
                    // Title rows carry a null DuelLog, so one is created here; otherwise the
                    // existing object is updated field by field.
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
        // Drops rows left over from a longer previous reply so that they are not shown again.
        if (mMemberLogList.Count > memberLogIndex)
        {
            mMemberLogList.RemoveRange(memberLogIndex, mMemberLogList.Count - memberLogIndex);
        }
    }
}
