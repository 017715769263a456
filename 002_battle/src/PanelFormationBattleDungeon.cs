/*
 * Sets up the formation screen before a dungeon battle and sends the start request. OnBegin
 * registers handlers for activity updates and the start reply, then hands the battle id to OnOpen.
 * OnOpen looks up the dungeon battle, because its dungeon type selects the saved ally formation,
 * the dungeon name and the rune rule. It then builds every slot and the cost display. OnBattle
 * skips the energy check while the free-dungeon flag is set, stops at a full rune bag for
 * rune-dropping dungeons, and otherwise sends the request and saves the formation per dungeon
 * type.
 */
using System.Collections.Generic;
using garravex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗编队主界面(地下城)
/// </summary>
public class PanelFormationBattleDungeon : PanelFormation
{
    [Space]
    public Text TotalCostText;
    public Digital TotalCostDigital;
    public Text AidCostInstruction;

    /// <summary>
    /// 战斗Id
    /// </summary>
    private int mBattleId;


    //=================================================================================================================
    protected override void OnBegin()
    {
        // Any activity update triggers a recomputation of the displayed energy cost.
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_DUNGEON>(pb.OPCODE.BATTLE_S_BATTLE_START_DUNGEON, OnBattleStartDungeon);

        TotalCostText.text = DbcManager.GetUIText(UIText.text_total_battle_cost);
        AidCostInstruction.text = string.Format("({0})", DbcManager.GetUIText(UIText.text_battle_aid_cost_instruction));

        // Unlike the chapter screen, all slot building waits for OnOpen, because the ally
        // formation depends on the battle's dungeon type.
        InvokeArgs<int>(OnOpen);
    }

    protected override void OnFormationChanged()
    {
        // The displayed cost is recomputed every time the formation changes.
        RefreshTotalEnergyCost();
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);

        // Closing this panel also loads the city scene.
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="battleId"></param>
    private void OnOpen(int battleId)
    {
        mBattleId = battleId;
        // The dungeon battle row is looked up once here, and its dungeon_type drives the
        // formation, name and floor lookups below.
        DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);

        // 我方队列
        List<int> formation = GamePrefs.GetDungeonFormation(dbcDungeonBattle.dungeon_type);
        // Formations are stored per dungeon type, so each dungeon keeps its own saved line-up.
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_DUNGEON, formation);

        BuildWaitCardSlot();

        BuildAidCardSlot();

        // 地下城名
        Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
        PanelName.text = DbcManager.GetGlobalText(dbcDungeon.name_lang_id);

        // 层数
        int level = DbcManager.GetDungeonBattleIndex(dbcDungeonBattle.dungeon_type, mBattleId);
        SecondaryName.gameObject.SetActive(true);
        // The floor index is zero-based and shown plus one. For example, index 0 is formatted into
        // the floor text as 1.
        SecondaryName.text = string.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), level + 1);

        // 敌方队列
        BuildMonsterSlot(dbcDungeonBattle);

        RefreshTotalEnergyCost();
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        RefreshTotalEnergyCost();
    }

    /// <summary>
    /// 开始地下城战斗应答
    /// </summary>
    /// <param name="msg"></param>
    private void OnBattleStartDungeon(pb.battle.S_BATTLE_START_DUNGEON msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.OK:
                // The OK reply takes no action in this panel; only error codes show an alert.
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.PROGRESS_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_battle));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NOT_OPEN_TODAY:
                {
                    // The closed-today alert is built by inserting the dungeon's localized name
                    // into the text_xxx_closed format.
                    DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
                    Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
                    GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.text_xxx_closed), DbcManager.GetGlobalText(dbcDungeon.name_lang_id)));
                }
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("开始地下城战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// 刷新能量消耗
    /// </summary>
    private void RefreshTotalEnergyCost()
    {
        var totalCost = GetTotalEnergyCost();
        TotalCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);
        // The same total is shown in two places: this panel's TotalCostDigital and the inherited
        // CostDigital.
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);
    }

    /// <summary>
    /// 构建敌方队列
    /// </summary>
    /// <param name="dbcDungeonBattle"></param>
    private void BuildMonsterSlot(DungeonBattle dbcDungeonBattle)
    {
        var enemyList = BuildEnemyFormationInfo(dbcDungeonBattle.monster_pack_id);
        if (enemyList.Count == 0)
        {
            // Unlike the chapter screen, an empty monster list is only logged; BuildEnemySlot
            // still runs with the empty list.
            Debugger.LogError("怪物包中所有怪物无效，怪物包Id：" + dbcDungeonBattle.monster_pack_id);
        }
        BuildEnemySlot(dbcDungeonBattle.monster_formation_type, enemyList);
    }

    private PanelTableId GetDungeonTableId(commdef.DUNGEON_TYPE type)
    {
        // Maps each of the nine listed dungeon types to its panel table id, and any other value
        // gives PanelTableId.nil.
        switch (type)
        {
            case commdef.DUNGEON_TYPE.D_GIANT:
                return PanelTableId.dungeon_panel_table_giant;
            case commdef.DUNGEON_TYPE.D_DRAGON:
                return PanelTableId.dungeon_panel_table_dragon;
            case commdef.DUNGEON_TYPE.D_DEATH:
                return PanelTableId.dungeon_panel_table_death;
            case commdef.DUNGEON_TYPE.D_MAGIC:
                return PanelTableId.dungeon_panel_table_magic;
            case commdef.DUNGEON_TYPE.D_FIRE:
                return PanelTableId.dungeon_panel_table_fire;
            case commdef.DUNGEON_TYPE.D_WATER:
                return PanelTableId.dungeon_panel_table_water;
            case commdef.DUNGEON_TYPE.D_WOOD:
                return PanelTableId.dungeon_panel_table_wood;
            case commdef.DUNGEON_TYPE.D_LIGHT:
                return PanelTableId.dungeon_panel_table_light;
            case commdef.DUNGEON_TYPE.D_DARK:
                return PanelTableId.dungeon_panel_table_dark;
            default:
                return PanelTableId.nil;
        }
    }

    /// <summary>
    /// 请求战斗
    /// </summary>
    /// <param name="dungeonType"></param>
    private void RequestBattle(commdef.DUNGEON_TYPE dungeonType)
    {
        pb.battle.C_BATTLE_START_DUNGEON msg = new pb.battle.C_BATTLE_START_DUNGEON();
        msg.battle_id = mBattleId;
        // The base class fills msg.formation from the current slots; the request carries only the
        // battle id and the formation.
        BuildBattleFormation(msg.formation);
        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_DUNGEON, msg);
    }

    /// <summary>
    /// 保存阵型
    /// </summary>
    /// <param name="dungeonType"></param>
    private void SaveFormation(commdef.DUNGEON_TYPE dungeonType)
    {
        List<int> formation = BuildFormationForSave();
        // The formation is saved under the dungeon type, so it is restored the next time any
        // battle of that type opens.
        GamePrefs.SaveDungeonFormation(dungeonType, formation);
    }

    protected override void OnBattle()
    {
        DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);
        int totalEnergyCost = GetTotalEnergyCost();
        // When IsDungeonFree is true, the energy check is skipped entirely. For example, 0 energy
        // against a cost of 12 still proceeds. Without the flag, energy below the cost opens the
        // deficiency panel.
        if (Data.PlayerDataMgr.User.FreeMark.IsDungeonFree == false && Data.PlayerDataMgr.User.BaseAttr.Energy < totalEnergyCost)
        {
            GameUI.Open(PanelId.energy_deficiency);
            return;
        }

        Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
        // The rune-bag check applies only to dungeons flagged is_loot_rune.
        if (dbcDungeon.is_loot_rune)
        {
            Config dbcConfig = DbcManager.GetConfig();
            if (common.Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
            {
                List<FormationInfo> list = BuildFormationForEnterBattle();
                List<int> formation = BuildFormationForSave();
                // The bag-full panel receives the dungeon type, battle id, entering formation and
                // save formation, and no request is sent from here.
                GameUI.Open(PanelId.dungeon_rune_bag_full, dbcDungeonBattle.dungeon_type, mBattleId, list, formation);
                return;
            }
        }

        // The request is sent before the formation is saved, and saving does not wait for the
        // server's reply.
        RequestBattle(dbcDungeonBattle.dungeon_type);
        SaveFormation(dbcDungeonBattle.dungeon_type);
    }
}
