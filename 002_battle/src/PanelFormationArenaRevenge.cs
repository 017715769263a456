/*
 * Runs the arena revenge setup against a player. OnBegin registers the settlement, enemy-formation
 * and battle-start handlers, shows the ticket cost and rebuilds the ally slots from the saved
 * arena formation. It then hands three open arguments to OnOpen, which stores them and requests
 * the rival's formation. OnGetEnemyFormation fills the enemy slots from the reply. Battle checks
 * tickets and sends a request keyed by the revenge id instead of the rival id, then saves the
 * formation. A successful start records a return jump to the revenge tab.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;

public class PanelFormationArenaRevenge : PanelFormation
{
    /// <summary>
    /// Sent as the start request's id. The rival's user id is only used to fetch the enemy
    /// formation.
    /// </summary>
    private int mId;
    /// <summary>
    /// Set in OnOpen and used only for the enemy formation request.
    /// </summary>
    private long mRivalId;
    /// <summary>
    /// Handed back to the map panel so the revenge list reopens at the same offset.
    /// </summary>
    private float mScrollNormalizedPosition;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<arena.S_WEEK_SETTLE_START>(OPCODE.ARENA_S_WEEK_SETTLE_START,OnWeeklySettleStart);
        RegisterProtocolEvent<arena.S_GET_ENEMY_FORMATION>(OPCODE.ARENA_S_GET_ENEMY_FORMATION, OnGetEnemyFormation);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_ARENA_REVENGE>(OPCODE.BATTLE_S_BATTLE_START_ARENA_REVENGE, OnBattleStartArenaRevenge);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        garravex.Config dbcConfig = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcConfig.arena_ticket_cost);

        List<int> arenaFormation = GamePrefs.GetArenaFormation();
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_ARENA_REVENGE,arenaFormation);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        // Delivers the revenge id, rival id and scroll position to OnOpen once setup is done.
        InvokeArgs<int, long, float>(OnOpen);
    }

    protected override void OnFormationChanged()
    {
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        // Reopens the map on the arena's revenge tab at the stored scroll position.
        GameUI.Open(garravex.PanelId.map, garravex.PanelId.arena, new PanelMap.ArenaJump()
        {
            TableId = garravex.PanelTableId.arena_panel_table_revenge,
            ScrollPosition = mScrollNormalizedPosition
        });
    }

    private void OnOpen(int id, long rivalId, float scrollNormalizedPosition)
    {
        mId = id;
        mRivalId = rivalId;
        mScrollNormalizedPosition = scrollNormalizedPosition;

        // The enemy slots wait for the reply handled by OnGetEnemyFormation.
        Session.SendMessage(OPCODE.ARENA_C_GET_ENEMY_FORMATION, new arena.C_GET_ENEMY_FORMATION()
        {
            user_id = mRivalId
        });
    }

    private void OnWeeklySettleStart(arena.S_WEEK_SETTLE_START msg)
    {
        OnCloseClick();
        GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
            DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
    }

    private void OnGetEnemyFormation(arena.S_GET_ENEMY_FORMATION msg)
    {
        switch (msg.error_code)
        {
            case arena.S_GET_ENEMY_FORMATION.ERROR_CODE.OK:
                // Unlike the duel panel, emptiness is checked after conversion. A non-empty reply
                // whose entries yield an empty list also logs and leaves the enemy slots unbuilt.
                List<MonsterFormationInfo> monsterFormationList = BuildEnemyFormationInfo(msg.formation);
                if (monsterFormationList.Count == 0)
                {
                    Debugger.LogError("竞技场复仇敌方阵容列表无效");
                }
                else
                {
                    // The enemy layout type comes from the shared arena config.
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
                Debugger.LogError("获取竞技场复仇敌方阵容列表失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnBattleStartArenaRevenge(pb.battle.S_BATTLE_START_ARENA_REVENGE msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.OK:
                // Records a return to the revenge tab at the stored scroll position, used after
                // the battle.
                Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node()
                {
                    PanelId = garravex.PanelId.map,
                    ParamList = new object[] {
                        garravex.PanelId.arena,
                        new PanelMap.ArenaJump() {
                            TableId = garravex.PanelTableId.arena_panel_table_revenge,
                            ScrollPosition = mScrollNormalizedPosition
                        }
                    }
                };
                break;
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.NOT_ENOUGH_TICKET:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_arena_ticket_not_enough));
                break;
            // Shows the same countdown as OnWeeklySettleStart, but leaves this panel open.
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE:
                GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
                    DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
                break;
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CANT_USE_AID:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_cannot_use_guild_member_card));
                break;
            case pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("开始竞技场复仇失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_ARENA_REVENGE msg = new pb.battle.C_BATTLE_START_ARENA_REVENGE();
        // The request carries mId; mRivalId is not sent.
        msg.id = mId;
        BuildBattleFormation(msg.formation);
        Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_ARENA_REVENGE, msg);
    }

    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveArenaFormation(formation);
    }

    protected override void OnBattle()
    {
        garravex.Config dbcConfig = DbcManager.GetConfig();

        // Strict less-than: with a cost of 5, 4 tickets opens the shortage panel and nothing is
        // sent. The server still checks and may answer NOT_ENOUGH_TICKET.
        if (Data.PlayerDataMgr.User.BaseAttr.Ticket < dbcConfig.arena_ticket_cost)
        {
            GameUI.Open(garravex.PanelId.ticket_deficiency);
            return;
        }

        RequestBattle();
        // Saved right after sending, before the reply, so a rejected start still keeps the chosen
        // formation.
        SaveFormation();
    }

}
