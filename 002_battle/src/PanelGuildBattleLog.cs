/*
 * Shows the player's guild name, score, battle rank and level tier. It then asks the server for
 * the guild battle history, which fills in the rank and tier. Score and name come from cached
 * guild info and are refreshed on every S_INFO_UPDATE. The reply to the history request reads the
 * current rank from PlayerDataMgr.GuildBattle rather than from the message. Leaving the guild or
 * the start of weekly settlement closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleLog : PanelSheetPopupLarge
{
    public Text PanelName;

    public Text GuildRank;
    public Text GuildScore;
    public GuildLevelSlot GuildLevelSlot;
    public Text GuildName;

    public Button HistoryRankBtn;

    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        // Rank and score show "-", and the tier slot stays hidden, until the data arrives.
        GuildRank.text = GuildScore.text = "-";
        GuildLevelSlot.gameObject.SetActive(false);
    }

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_INFO_UPDATE>(pb.OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<pb.guild.S_QUERY_GUILD_BATTLE_HISTORY>(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_HISTORY, OnQueryGuildRankHistory);

        HistoryRankBtn.onClick.AddListener(OnHistoryRankClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The handler ignores its message, so passing null fills the score and name from cached
        // data at once.
        OnGuildInfoUpdate(null);

        List<garravex.PanelTable> dbcPanelTableList = SortDbcPanelTable(mDbcPanel.id);
        // The first table in the sorted list is opened by default; an empty list would fail here.
        SetTableOn(dbcPanelTableList[0].id);

        // The reply arrives as S_QUERY_GUILD_BATTLE_HISTORY and is handled by
        // OnQueryGuildRankHistory.
        Session.SendMessage(pb.OPCODE.GUILD_C_QUERY_GUILD_BATTLE_HISTORY, new pb.guild.C_QUERY_GUILD_BATTLE_HISTORY());
    }

    void OnGuildInfoUpdate(pb.guild.S_INFO_UPDATE msg)
    {
        GuildScore.text = Data.PlayerDataMgr.User.GuildInfo.Score.ToString();
        GuildName.text = Data.PlayerDataMgr.User.GuildInfo.Name;
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnQueryGuildRankHistory(pb.guild.S_QUERY_GUILD_BATTLE_HISTORY msg)
    {
        // A rank of 0 means the guild is unranked and is shown as "-".
        GuildRank.text = Data.PlayerDataMgr.GuildBattle.CurrentRank.Rank == 0 ? "-" : Data.PlayerDataMgr.GuildBattle.CurrentRank.Rank.ToString();

        garravex.GuildLevelType guildLevelType;
        int step;
        // A guild level of 0 has no tier, so the slot falls back to copper, step 0, and an error
        // is logged.
        if (0 != (int)Data.PlayerDataMgr.GuildBattle.CurrentRank.GuildLevel)
        {
            guildLevelType = common.Logic.GetGuildLevelType(Data.PlayerDataMgr.GuildBattle.CurrentRank.GuildLevel, out step);
        }
        else
        {
            guildLevelType = garravex.GuildLevelType.copper;
            step = 0;
            Debugger.LogError("PanelGuildBattleLog::OnQueryGuildRankHistory:当前排名的GUILD_LEVEL为GL_NONE，应默认为GL_COPPER");
        }
        GuildLevelSlot.gameObject.SetActive(true);
        GuildLevelSlot.Refresh(guildLevelType, step);
    }

    void OnHistoryRankClick()
    {
        GameUI.Open(garravex.PanelId.guild_battle_history_rank);
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
