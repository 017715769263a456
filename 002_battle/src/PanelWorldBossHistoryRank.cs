/*
 * Side panel showing the player's current, previous and best world boss rank records, each in a
 * WorldBossHistoryRankBar labelled with its period. The bars are filled once in OnStart from the
 * cached player data. A world boss update message only closes the panel, and only when the event
 * has entered the settle or prepare state.
 */
using commdef;
using garravex;
using pb;
using UnityEngine.UI;

// 世界Boss主界面左侧列表面板（玩家经历过的历史最高记录、上次记录、当前记录）
public class PanelWorldBossHistoryRank : PanelNormal
{
    public WorldBossHistoryRankBar CurrentRankBar;
    public WorldBossHistoryRankBar LastRankBar;
    public WorldBossHistoryRankBar HighestRankBar;
    public Button CloseBtn;

    protected override void OnStart()
    {
        RegisterProtocolEvent<worldboss.S_UPDATE>(OPCODE.WORLDBOSS_S_UPDATE, OnWorldBossUpdate);
        CloseBtn.onClick.AddListener(OnCloseClick);
        CurrentRankBar.RankRecordTime.text = DbcManager.GetUIText(UIText.text_current);
        LastRankBar.RankRecordTime.text = DbcManager.GetUIText(UIText.text_last_time);
        HighestRankBar.RankRecordTime.text = DbcManager.GetUIText(UIText.text_highest_record);
        // Update messages do not refresh these rows again, so they keep showing the values cached
        // when the panel started.
        CurrentRankBar.Refresh(Data.PlayerDataMgr.User.WorldBossInfo.CurrentRank);
        LastRankBar.Refresh(Data.PlayerDataMgr.User.WorldBossInfo.LastRank);
        HighestRankBar.Refresh(Data.PlayerDataMgr.User.WorldBossInfo.HighestRank);
    }

    private void OnWorldBossUpdate(worldboss.S_UPDATE msg)
    {
        // 如果进入结算阶段或者准备阶段，关闭此面板
        if (Data.PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_SETTLE
            || Data.PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_PREPARE)
        {
            GameUI.Close(DbcPanel.id);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(mDbcPanel.id);
    }
}
