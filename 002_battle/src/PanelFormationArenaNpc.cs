/*
 * Runs the arena NPC formation setup, where the enemy comes from local table data instead of a
 * server request. OnBegin registers the settlement and battle-start handlers, shows the ticket
 * cost, and rebuilds the ally slots from the saved arena formation. It then hands the battle id
 * and scroll position to OnOpen. BuildMonsterSlot looks up the ArenaNpc entry, picks a monster
 * pack by player level and builds the enemy slots right away. Battle works as in the other arena
 * panels: a ticket check, a request carrying the battle id, then a formation save.
 */
using pb;
using System.Collections.Generic;
using UnityEngine;

public class PanelFormationArenaNpc : PanelFormation
{
    /// <summary>
    /// Keys the ArenaNpc table lookup and is sent as battle_id in the start request.
    /// </summary>
    private int mBattleId;
    private float mScrollNormalizedPosition;

    protected override void OnBegin()
    {
        // Only two handlers are registered. No enemy formation request is made here, so none is
        // awaited.
        RegisterProtocolEvent<arena.S_WEEK_SETTLE_START>(OPCODE.ARENA_S_WEEK_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_ARENA_NPC>(OPCODE.BATTLE_S_BATTLE_START_ARENA_NPC, OnBattleStartArenaNpc);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        garravex.Config dbcConfig = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcConfig.arena_ticket_cost);

        List<int> arenaFormation = GamePrefs.GetArenaFormation();
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_ARENA_NPC, arenaFormation);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        // Delivers the opener's battle id and scroll position to OnOpen, after all slot setup.
        InvokeArgs<int, float>(OnOpen);
    }

    protected override void OnFormationChanged()
    {
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        // Reopens the map on the arena's NPC tab at the stored scroll position.
        GameUI.Open(garravex.PanelId.map, garravex.PanelId.arena, new PanelMap.ArenaJump()
        {
            TableId = garravex.PanelTableId.arena_panel_table_npc,
            ScrollPosition = mScrollNormalizedPosition
        });
    }

    private void OnOpen(int battleId, float scrollNormalizedPosition)
    {
        mBattleId = battleId;
        mScrollNormalizedPosition = scrollNormalizedPosition;

        // Enemy slots are built at once from table data, with no server round trip.
        BuildMonsterSlot(mBattleId);
    }

    private void OnWeeklySettleStart(arena.S_WEEK_SETTLE_START msg)
    {
        OnCloseClick();
        GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
           DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
    }

    private void OnBattleStartArenaNpc(pb.battle.S_BATTLE_START_ARENA_NPC msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.OK:
                // Records a return to the NPC tab at the stored scroll position, used after the
                // battle.
                Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node()
                {
                    PanelId = garravex.PanelId.map,
                    ParamList = new object[] {
                        garravex.PanelId.arena,
                        new PanelMap.ArenaJump() {
                            TableId = garravex.PanelTableId.arena_panel_table_npc,
                            ScrollPosition = mScrollNormalizedPosition
                        }
                    }
                };
                break;
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.NOT_ENOUGH_TICKET:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_arena_ticket_not_enough));
                break;
            // Shows the same settlement countdown as OnWeeklySettleStart, but keeps this panel
            // open.
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE:
                GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc,
                    DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle));
                break;
            // This reply code is handled only by this panel. It shows the NPC-not-ready alert.
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.TIME_LIMIT:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_arena_npc_not_ready));
                break;
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CANT_USE_AID:
                GameUI.Open(garravex.PanelId.alert,
                    DbcManager.GetUIText(garravex.UIText.alert_cannot_use_guild_member_card));
                break;
            case pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.NO_MY_CARD:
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

    /// <summary>
    /// 根据玩家等级获得NPC的怪物包
    /// </summary>
    private int GetNpcMonsterPackId(garravex.ArenaNpc dbcArenaNpc)
    {
        // The first pack whose user_level_range is at least the player's level wins, so the ranges
        // are read as ascending upper bounds. With ranges 10, 20, 30 and level 15, entry 0 fails
        // (15 > 10) and entry 1's pack_id is returned. Level 35 matches nothing.
        int userLevel = Data.PlayerDataMgr.User.BaseAttr.Level;
        for (int i = 0; i < dbcArenaNpc.monster_pack.Length; i++)
        {
            if (userLevel <= dbcArenaNpc.monster_pack[i].user_level_range)
            {
                return dbcArenaNpc.monster_pack[i].pack_id;
            }
        }

        // If no range covers the level, the method logs and returns 0, which BuildMonsterSlot uses
        // as the pack id.
        Debugger.Log("Error");
        return 0;
    }

    /// <summary>
    /// 构造怪物槽
    /// </summary>
    private void BuildMonsterSlot(int battleId)
    {
        garravex.ArenaNpc dbcArenaNpc = DbcManager.GetArenaNpc(battleId);
        int monsterPackId = GetNpcMonsterPackId(dbcArenaNpc);

        List<MonsterFormationInfo> monsterFormationList = BuildEnemyFormationInfo(monsterPackId);
        // An empty result, for example from pack 0, logs the pack id and leaves the enemy slots
        // unbuilt.
        if (monsterFormationList.Count == 0)
        {
            Debugger.LogError("怪物包中所有怪物无效，怪物包Id：" + monsterPackId);
            return;
        }

        // The layout type comes from the NPC table entry, not the shared arena config the other
        // arena panels use.
        BuildEnemySlot(dbcArenaNpc.monster_formation_type, monsterFormationList);
    }

    /// <summary>
    /// 向服务器请求开始对战
    /// </summary>
    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_ARENA_NPC msg = new pb.battle.C_BATTLE_START_ARENA_NPC();
        // This request carries the battle id, not a rival user id.
        msg.battle_id = mBattleId;
        BuildBattleFormation(msg.formation);
        Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_ARENA_NPC, msg);
    }

    /// <summary>
    /// 保存竞技场阵容
    /// </summary>
    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveArenaFormation(formation);
    }

    protected override void OnBattle()
    {
        garravex.Config dbcConfig = DbcManager.GetConfig();

        // Strict less-than: a ticket count equal to the cost is enough. The server repeats this
        // check and answers NOT_ENOUGH_TICKET.
        if (Data.PlayerDataMgr.User.BaseAttr.Ticket < dbcConfig.arena_ticket_cost)
        {
            GameUI.Open(garravex.PanelId.ticket_deficiency);
            return;
        }

        RequestBattle();
        // Saved right after sending, so a rejected start still keeps the chosen formation.
        SaveFormation();
    }

}
