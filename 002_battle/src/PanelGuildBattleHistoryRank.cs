/*
 * Fills three rank bars with the player's current, last week and highest guild battle ranks, and
 * labels each one with its UI text. It only reads cached data from PlayerDataMgr.GuildBattle and
 * sends no request. Leaving the guild, the start of weekly settlement, or the close button close
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleHistoryRank : PanelNormal
{
    public GuildBattleHistoryRankBar CurrentRankBar;
    public GuildBattleHistoryRankBar LastWeekRankBar;
    public GuildBattleHistoryRankBar HighestRankBar;

    public Button CloseBtn;

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

        CloseBtn.onClick.AddListener(OnCloseClick);

        CurrentRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_current);
        LastWeekRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_last_week);
        HighestRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_highest_record);

        // These values are read once at start, so later changes to the cached ranks are not shown
        // until the panel is opened again.
        CurrentRankBar.Refresh(Data.PlayerDataMgr.GuildBattle.CurrentRank);
        LastWeekRankBar.Refresh(Data.PlayerDataMgr.GuildBattle.LastWeekRank);
        HighestRankBar.Refresh(Data.PlayerDataMgr.GuildBattle.HighestRank);
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
