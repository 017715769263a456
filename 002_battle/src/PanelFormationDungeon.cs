/*
 * Runs the line-up screen for one dungeon battle, given its battle id as the argument. OnOpen
 * loads the formation saved for the battle's dungeon type, then builds ally, waiting, aid and
 * monster slots and shows the name, floor number and energy cost. The cost is refreshed whenever
 * the formation or an activity changes. OnBattle checks energy and the rune bag, then sends the
 * start request and saves the formation, or hands both to the rune-bag-full popup instead. The
 * server reply either caches a jump back to the dungeon tab or shows an alert for the error.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class PanelFormationDungeon : PanelFormation
{
	[Space]
    
    public Text TotalCostText;
    public Digital TotalCostDigital;
    public Text AidCostInstruction;

    /// <summary>
    /// Set by OnOpen; every later lookup of the dungeon battle row uses it.
    /// </summary>
    private int mBattleId;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE , OnGameActivityUpdate);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_DUNGEON>(pb.OPCODE.BATTLE_S_BATTLE_START_DUNGEON, OnBattleStartDungeon);

        TotalCostText.text = DbcManager.GetUIText(garravex.UIText.text_total_battle_cost);
        AidCostInstruction.text = string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_battle_aid_cost_instruction));

        InvokeArgs(new Callback<int>(OnOpen));
    }

    protected override void OnFormationChanged()
    {
        RefreshTotalEnergyCost();
    }

    /// <summary>
    /// Closing reopens the map with the dungeon panel id and a jump to the tab for this battle's
    /// dungeon type.
    /// </summary>
    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        //跳转至地下城面板
        garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
        garravex.PanelTableId tableId = GetDungeonTableId(dbcDungeonBattle.dungeon_type);
        GameUI.Open(garravex.PanelId.map, garravex.PanelId.dungeon, new PanelMap.DungeonJump() { TableId = tableId });
    }

    private void OnOpen(int battleId)
    {
        mBattleId = battleId;
        garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
        // The saved formation is keyed by dungeon type, so all battles of one dungeon share one
        // stored line-up.
        List<int> formation = GamePrefs.GetDungeonFormation(dbcDungeonBattle.dungeon_type);
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_DUNGEON, formation);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        garravex.Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
        PanelName.text = DbcManager.GetGlobalText(dbcDungeon.name_lang_id);
        // The index is 0-based and the shown number adds 1, so index 2 appears as 3.
        int index = DbcManager.GetDungeonBattleIndex(dbcDungeonBattle.dungeon_type, mBattleId);
        SecondaryName.gameObject.SetActive(true);
        SecondaryName.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_dungeon_xxx_basement), index + 1);

        BuildMonsterSlot(dbcDungeonBattle);

        RefreshTotalEnergyCost();
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        RefreshTotalEnergyCost();
    }

    private void OnBattleStartDungeon(pb.battle.S_BATTLE_START_DUNGEON msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.OK:
                {
                    garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
                    garravex.PanelTableId tableId = GetDungeonTableId(dbcDungeonBattle.dungeon_type);
                    // On success, BattleJump is cached as the map panel with the dungeon panel id
                    // and this dungeon's tab as parameters.
                    Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node() { PanelId = garravex.PanelId.map, ParamList = new object[] { garravex.PanelId.dungeon, new PanelMap.DungeonJump() { TableId = tableId } } };
                    break;
                }
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.PROGRESS_LIMIT:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_clear_previous_battle));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NOT_OPEN_TODAY:
                {
                    garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
                    garravex.Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
                    GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_closed), DbcManager.GetGlobalText(dbcDungeon.name_lang_id)));
                    break;
                }
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_select_card_to_fight));
                break;
            // Codes without an alert of their own show a generic alert and are logged.
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("开始地下城战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// The same total is written to both TotalCostDigital and CostDigital.
    /// </summary>
    private void RefreshTotalEnergyCost()
    {
        int cost = GetTotalEnergyCost();
        TotalCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", cost);
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", cost);
    }

    private void BuildMonsterSlot(garravex.DungeonBattle dbcDungeonBattle)
    {
        List<MonsterFormationInfo> monsterInfos = BuildEnemyFormationInfo(dbcDungeonBattle.monster_pack_id);
        // An empty monster list is logged but still passed on to BuildEnemySlot.
        if (monsterInfos.Count == 0)
        {
            Debugger.LogError("怪物包中所有怪物无效，怪物包Id：" + dbcDungeonBattle.monster_pack_id);
        }
        BuildEnemySlot(dbcDungeonBattle.monster_formation_type, monsterInfos);
    }

    private garravex.PanelTableId GetDungeonTableId(commdef.DUNGEON_TYPE type)
    {
        // Any type without a dungeon tab maps to nil.
        switch (type)
        {
            case commdef.DUNGEON_TYPE.D_GIANT:
                return garravex.PanelTableId.dungeon_panel_table_giant;
            case commdef.DUNGEON_TYPE.D_DRAGON:
                return garravex.PanelTableId.dungeon_panel_table_dragon;
            case commdef.DUNGEON_TYPE.D_DEATH:
                return garravex.PanelTableId.dungeon_panel_table_death;
            case commdef.DUNGEON_TYPE.D_MAGIC:
                return garravex.PanelTableId.dungeon_panel_table_magic;
            case commdef.DUNGEON_TYPE.D_FIRE:
                return garravex.PanelTableId.dungeon_panel_table_fire;
            case commdef.DUNGEON_TYPE.D_WATER:
                return garravex.PanelTableId.dungeon_panel_table_water;
            case commdef.DUNGEON_TYPE.D_WOOD:
                return garravex.PanelTableId.dungeon_panel_table_wood;
            case commdef.DUNGEON_TYPE.D_LIGHT:
                return garravex.PanelTableId.dungeon_panel_table_light;
            case commdef.DUNGEON_TYPE.D_DARK:
                return garravex.PanelTableId.dungeon_panel_table_dark;
            default:
                return garravex.PanelTableId.nil;
        }
    }

    private void RequestBattle(commdef.DUNGEON_TYPE dungeonType)
    {
        pb.battle.C_BATTLE_START_DUNGEON msg = new pb.battle.C_BATTLE_START_DUNGEON();
        msg.battle_id = mBattleId;
        BuildBattleFormation(msg.formation);
        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_DUNGEON, msg);
    }

    private void SaveFormation(commdef.DUNGEON_TYPE dungeonType)
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveDungeonFormation(dungeonType, formation);
    }

    protected override void OnBattle()
    {
        garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
        int totalCost = GetTotalEnergyCost();
        // The energy check is skipped while the dungeon free flag is set. Otherwise, energy below
        // the total cost opens the energy-deficiency panel and nothing is sent.
        if (!Data.PlayerDataMgr.User.FreeMark.IsDungeonFree && Data.PlayerDataMgr.User.BaseAttr.Energy < totalCost)
        {
            GameUI.Open(garravex.PanelId.energy_deficiency);
            return;
        }
        garravex.Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
        // Only rune-looting dungeons check the bag. At or above the configured capacity, the popup
        // gets both the request form and the save form of the formation, and the request is left
        // to its OK button.
        if (dbcDungeon.is_loot_rune)
        {
            garravex.Config dbcConfig = DbcManager.GetConfig();
            if (common.Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
            {
                List<FormationInfo> formationInfo = BuildFormationForEnterBattle();
                List<int> formation = BuildFormationForSave();

                GameUI.Open(garravex.PanelId.dungeon_rune_bag_full, dbcDungeonBattle.dungeon_type, mBattleId, formationInfo, formation);
                return;
            }
        }

        // The request and the save happen together, matching the popup's OK path; saving does not
        // wait for the server reply.
        RequestBattle(dbcDungeonBattle.dungeon_type);
        SaveFormation(dbcDungeonBattle.dungeon_type);
    }
}
