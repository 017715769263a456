/*
 * Popup with three ArenaHistoryRankBar rows for the current, last-week and highest records.
 * OnStart subscribes to one server update message per record, labels each bar, and fills all three
 * once by calling the handlers with null. Each handler ignores the message and shows whatever
 * record PlayerDataMgr holds when it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;

public class PanelArenaHistoryRank : PanelNormal
{
    public ArenaHistoryRankBar CurrentRankBar = null;
    public ArenaHistoryRankBar LastWeekRankBar = null;
    public ArenaHistoryRankBar HighestRankBar = null;

    public Button CloseBtn = null;

    protected override void OnStart ()
    {
        RegisterProtocolEvent<arena.S_CURRENT_HISTORY_UPDATE>(OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, OnCurrentRankUpdate);
        RegisterProtocolEvent<arena.S_LAST_WEEK_HISTORY_UPDATE>(OPCODE.ARENA_S_LAST_WEEK_HISTORY_UPDATE, OnLastWeekRankUpdate);
        RegisterProtocolEvent<arena.S_HIGHEST_HISTORY_UPDATE>(OPCODE.ARENA_S_HIGHEST_HISTORY_UPDATE, OnHighestRankUpdate);

        CloseBtn.onClick.AddListener(OnCloseClick);

        // The labels are set here, not inside the bars, because one bar component serves all three
        // rows.
        CurrentRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_current);
        LastWeekRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_last_week);
        HighestRankBar.RankRecordTime.text = DbcManager.GetUIText(garravex.UIText.text_highest_record);

        OnCurrentRankUpdate(null);
        OnLastWeekRankUpdate(null);
        OnHighestRankUpdate(null);
	}

    private void OnCurrentRankUpdate(arena.S_CURRENT_HISTORY_UPDATE msg)
    {
        CurrentRankBar.Refresh(Data.PlayerDataMgr.User.ArenaInfo.CurrentRank);
    }

    private void OnLastWeekRankUpdate(arena.S_LAST_WEEK_HISTORY_UPDATE msg)
    {
        LastWeekRankBar.Refresh(Data.PlayerDataMgr.User.ArenaInfo.LastWeekRank);
    }

    private void OnHighestRankUpdate(arena.S_HIGHEST_HISTORY_UPDATE msg)
    {
        HighestRankBar.Refresh(Data.PlayerDataMgr.User.ArenaInfo.HighestRank);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
