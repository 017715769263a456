/*
 * Runs the arena duel setup against another player. OnBegin registers the server-reply handlers,
 * shows the ticket cost, rebuilds the ally, wait and aid slots from the saved arena formation, and
 * then hands the rival id and scroll position to OnOpen. OnOpen asks the server for the rival's
 * formation, and OnGetEnemyFormation fills the enemy slots from the reply. Pressing battle checks
 * tickets locally, sends the start request and saves the formation. A successful start leaves a
 * return jump to the duel tab in GameUICache; closing the panel or a weekly settlement opens that
 * same view at once.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;

public class PanelFormationArenaDuel : PanelFormation
{
    /// <summary>
    /// Set only by OnOpen. Both the enemy formation request and the battle start request use it, so
    /// it must hold the rival before OnBattle runs.
    /// </summary>
    private long mRivalId;
    /// <summary>
    /// The arena list's scroll offset from when the panel opened. It is handed back to the map
    /// panel on close and after battle so the list reopens where it was.
    /// </summary>
    private float mScrollNormalizedPosition;

    protected override void OnBegin()
    {
        // The handlers are registered before InvokeArgs at the end of OnBegin. That way the reply
        // to OnOpen's formation request already has a handler.
        RegisterProtocolEvent<arena.S_WEEK_SETTLE_START>(OPCODE.ARENA_S_WEEK_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<arena.S_GET_ENEMY_FORMATION>(OPCODE.ARENA_S_GET_ENEMY_FORMATION, OnGetEnemyFormation);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_ARENA_DUEL>(OPCODE.BATTLE_S_BATTLE_START_ARENA_DUEL, OnBattleStartArenaDuel);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        garravex.Config dbcConfig = DbcManager.GetConfig();
        // Shows arena_ticket_cost, the same config value OnBattle compares against the player's
        // tickets.
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcConfig.arena_ticket_cost);

        // The NPC, duel and revenge panels all read this one saved list and overwrite it through
        // SaveFormation. A formation chosen in one arena mode therefore appears in the others.
        List<int> arenaFormation = GamePrefs.GetArenaFormation();
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_ARENA_DUEL, arenaFormation);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        // Delivers the opener's rival id and scroll position to OnOpen. It runs last, after all
        // slot setup is done.
        InvokeArgs<long, float>(OnOpen);
    }

    /// <summary>
    /// Left empty: formation edits trigger nothing here. The formation is only read when battle is
    /// pressed.
    /// </summary>
    protected override void OnFormationChanged()
    {
    }

    protected override void OnCloseClick()
    {
        // Reopens the map on the arena's duel tab, passing the stored scroll position back.
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.map, garravex.PanelId.arena, new PanelMap.ArenaJump()
        {
            TableId = garravex.PanelTableId.arena_panel_table_duel,
            ScrollPosition = mScrollNormalizedPosition
        });
    }

    private void OnOpen(long rivalId, float scrollNormalizedPosition)
    {
        mRivalId = rivalId;
        mScrollNormalizedPosition = scrollNormalizedPosition;

        // The enemy slots stay unbuilt until the server answers this request through
        // OnGetEnemyFormation.
        Session.SendMessage(OPCODE.ARENA_C_GET_ENEMY_FORMATION, new arena.C_GET_ENEMY_FORMATION()
        {
            user_id = mRivalId
        });
    }

    private void OnWeeklySettleStart(arena.S_WEEK_SETTLE_START msg)
    {
        // Closes exactly like the close button, then shows a countdown until WeeklySettleEndUtc.
        OnCloseClick();
        GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
            DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
    }

    private void OnGetEnemyFormation(arena.S_GET_ENEMY_FORMATION msg)
    {
        switch (msg.error_code)
        {
            case arena.S_GET_ENEMY_FORMATION.ERROR_CODE.OK:
                // Emptiness is tested on the raw reply list. An OK reply with no entries only logs
                // an error and leaves the enemy slots unbuilt.
                if (msg.formation.Count == 0)
                {
                    Debugger.LogError("竞技场对战敌方阵容列表无效");
                }
                else
                {
                    List<MonsterFormationInfo> monsterFormationList = BuildEnemyFormationInfo(msg.formation);
                    // The enemy layout type comes from the shared arena config, not from the
                    // reply.
                    garravex.ArenaConfig dbcConfigArena = DbcManager.GetArenaConfig();
                    BuildEnemySlot(dbcConfigArena.monster_formation_type, monsterFormationList);
                }
                break;
            case arena.S_GET_ENEMY_FORMATION.ERROR_CODE.FORMATION_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_get_enemy_formation_failure));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("获取竞技场对战敌方阵容列表失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnBattleStartArenaDuel(pb.battle.S_BATTLE_START_ARENA_DUEL msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.OK:
                // On success this handler opens nothing. It only records where to return after the
                // battle: the map panel, with the arena id and a jump to the duel tab at the
                // stored scroll position.
                Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node()
                {
                    PanelId = garravex.PanelId.map,
                    ParamList = new object[] {
                        garravex.PanelId.arena,
                        new PanelMap.ArenaJump() {
                            TableId = garravex.PanelTableId.arena_panel_table_duel,
                            ScrollPosition = mScrollNormalizedPosition
                        }
                    }
                };
                break;
            // The server repeats the ticket check that OnBattle does locally. Its rejection shows
            // an alert.
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.NOT_ENOUGH_TICKET:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_arena_ticket_not_enough));
                break;
            // A battle refused during settlement shows the same countdown as OnWeeklySettleStart,
            // but leaves this panel open.
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE:
                GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
                    DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
                break;
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CANT_USE_AID:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_cannot_use_guild_member_card));
                break;
            case pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("开始竞技场对战失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_ARENA_DUEL msg = new pb.battle.C_BATTLE_START_ARENA_DUEL();
        msg.rival_user_id = mRivalId;
        // BuildBattleFormation writes the current ally formation into the request's own list
        // before it is sent.
        BuildBattleFormation(msg.formation);
        Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_ARENA_DUEL, msg);
    }

    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveArenaFormation(formation);
    }

    protected override void OnBattle()
    {
        garravex.Config dbcConfig = DbcManager.GetConfig();

        // The comparison is strictly less-than. With a cost of 5, 4 tickets opens the
        // ticket-shortage panel and sends nothing, while 5 tickets proceeds.
        if (Data.PlayerDataMgr.User.BaseAttr.Ticket < dbcConfig.arena_ticket_cost)
        {
            GameUI.Open(garravex.PanelId.ticket_deficiency);
            return;
        }

        RequestBattle();
        // Saved right after sending, before any reply arrives. A start the server rejects still
        // keeps the chosen formation for next time.
        SaveFormation();
    }

}
