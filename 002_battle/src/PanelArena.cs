/*
 * Main arena popup with tabs. OnPreStart sets static text, adds a LongCountdown to the
 * refresh-timer label and shows placeholders. OnBegin subscribes to the weekly-settle,
 * rank-refresh-time and current-rank server messages, wires the buttons, fills the player's own
 * rank block and opens a tab chosen from the panel arguments. The message handlers ignore their
 * payload and reread PlayerDataMgr, which is why they are also called directly with null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using garravex;
using static Data;
using commdef;
using pb;

public class PanelArena : PanelSheetPopupLarge
{ 
	public Text PanelName = null;

    public Text RankRefreshText = null;
    public Text NextRankRefreshCountdownText = null;

    public Text MyRank = null;
    public Text MyArenaScore = null;
    public ArenaLevelSlot MyLevelSlot = null;

    public Button HistoryRankBtn = null;

    public Button CloseBtn = null;

    /// <summary>
    /// Created in OnPreStart. OnWorldRankUtcUpdate writes to it, so it must exist before that
    /// handler's first call.
    /// </summary>
    private Countdown mNextRankRefreshCountdown = null;
    
    protected override void OnPreStart()
    {
		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        RankRefreshText.text = DbcManager.GetUIText(UIText.text_rank_refresh);
        mNextRankRefreshCountdown = NextRankRefreshCountdownText.gameObject.AddComponent<LongCountdown>();

        // Placeholders until OnCurrentRankUpdate runs in OnBegin, which also reveals the level
        // slot.
        MyRank.text = MyArenaScore.text = "-";
        MyLevelSlot.gameObject.SetActive(false);

        OnWorldRankUtcUpdate(null);
    }

    protected override void OnBegin()
    {
        RegisterProtocolEvent<arena.S_WEEK_SETTLE_START>(OPCODE.ARENA_S_WEEK_SETTLE_START, OnWeeklySettleStart);

        RegisterProtocolEvent<arena.S_WORLD_RANK_UTC_UPDATE>(OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, OnWorldRankUtcUpdate);
        RegisterProtocolEvent<arena.S_CURRENT_HISTORY_UPDATE>(OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, OnCurrentRankUpdate);

        HistoryRankBtn.onClick.AddListener(OnHistoryRankClick);

        CloseBtn.onClick.AddListener(OnCloseClick);


        OnCurrentRankUpdate(null);

        // One argument is a tab id; two add a normalized scroll position for that tab. Any other
        // count opens the first tab in the sorted table list.
        if (ArgsLength == 1)
        {
            InvokeArgs<PanelTableId>(OnOpen);
        }
        else if (ArgsLength == 2)
        {
            InvokeArgs<PanelTableId, float>(OnOpen);
        }
        else
        {
            OnOpen();
        }
    }

    private void OnOpen()
    {
        List<garravex.PanelTable> list = SortDbcPanelTable(mDbcPanel.id);
        // Requires at least one table for this panel; with an empty list, indexing [0] throws.
        SetTableOn(list[0].id);
    }

    private void OnOpen(PanelTableId tableId)
    {
        SetTableOn(tableId);
    }

    private void OnOpen(garravex.PanelTableId tableId, float scrollPosition)
    {
        SetTableOn(tableId);
        PanelTable panel = GetTable(tableId);
        if (null != panel)
        {
            // The duel and revenge tables take the position through ScrollShowPosition, while the
            // NPC table's ScrollRect is set directly. Other tab ids get no scroll restore.
            switch (tableId)
            {
                case garravex.PanelTableId.arena_panel_table_duel:
                    TableArenaDuel duel = panel as TableArenaDuel;
                    duel.ScrollShowPosition = scrollPosition;
                    break;

                case garravex.PanelTableId.arena_panel_table_npc:
                    TableArenaNpc npc = panel as TableArenaNpc;
                    npc.NpcScroll.verticalNormalizedPosition = scrollPosition;
                    break;

                case garravex.PanelTableId.arena_panel_table_revenge:
                    TableArenaRevenge revenge = panel as TableArenaRevenge;
                    revenge.ScrollShowPosition = scrollPosition;
                    break;
            }            
        }
    }

    private void OnWeeklySettleStart(arena.S_WEEK_SETTLE_START msg)
    {
        // Weekly settlement closes the arena and opens a countdown popup that runs to
        // WeeklySettleEndUtc.
        GameUI.Close(DbcPanel.id);
        GameUI.Open(PanelId.countdown, PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_arena_weekly_settle));
    }

    private void OnWorldRankUtcUpdate(arena.S_WORLD_RANK_UTC_UPDATE msg)
    {
        mNextRankRefreshCountdown.ExpiredUtc = PlayerDataMgr.User.ArenaInfo.NextRankRefreshUtc;
    }

    private void OnCurrentRankUpdate(arena.S_CURRENT_HISTORY_UPDATE msg)
    {
        MyArenaScore.text = PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaScore.ToString();
        // A rank of 0 means unranked and is shown as "-".
        MyRank.text = (PlayerDataMgr.User.ArenaInfo.CurrentRank.Rank == 0) ? "-" : PlayerDataMgr.User.ArenaInfo.CurrentRank.Rank.ToString();

        int starCount;
        ArenaLevelType arenaLevelType;
        if (PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel != ARENA_LEVEL.AL_NONE)
        {
            arenaLevelType = common.Logic.GetArenaLevelType(PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel, out starCount);
        }
        else   // 排名为0时，ArenaLevel为AL_NONE，应默认为AL_IRON
        {
            arenaLevelType = ArenaLevelType.iron;
            starCount = 0;
            Debugger.LogError("PanelArena::OnCurrentRankUpdate:当前排名的ARENA_LEVEL为AL_NONE，应默认为AL_IRON");
        }
        MyLevelSlot.gameObject.SetActive(true);
        MyLevelSlot.Refresh(arenaLevelType, starCount);
    }

    private void OnHistoryRankClick()
    {
        GameUI.Open(PanelId.arena_history_rank);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
