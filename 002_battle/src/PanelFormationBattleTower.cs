/*
 * Drives the formation screen for a tower battle. OnBegin registers handlers for activity updates
 * and the tower start reply, sets the title, and builds the ally slots from the saved tower
 * formation. It then hands the battle id to OnOpen. OnOpen stores the id and reads the player's
 * progress for that battle's difficulty. That progress picks the enemy monster pack and decides
 * whether energy is charged. OnBattle checks energy, sends the start request, and saves the
 * formation. OnBattleStartTower turns error codes into alerts.
 */
using System.Collections.Generic;
using garravex;

public class PanelFormationBattleTower : PanelFormation
{
    /// <summary>
    /// Tower battle id set by OnOpen. Every later TowerBattle lookup uses it.
    /// </summary>
    private int mBattleId;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_TOWER>(pb.OPCODE.BATTLE_S_BATTLE_START_TOWER, OnBattleStartTower);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        // The tower uses one saved formation for all floors, so the ally slots can be built before
        // the battle id is known.
        List<int> formationArray = GamePrefs.GetTowerFormation();
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_TOWER, formationArray);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        // OnOpen receives the battle id through InvokeArgs. The cost refresh and OnBattle depend
        // on mBattleId being set.
        InvokeArgs<int>(OnOpen);      
    }

    protected override void OnFormationChanged()
    {
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    private void OnOpen(int battleId)
    {
        mBattleId = battleId;
        TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);

        SecondaryName.gameObject.SetActive(true);
        // Shows the floor number, taken from the record's stage, in the secondary title.
        SecondaryName.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_floor_number), dbcTowerBattle.stage);

        TowerInfo.TowerProgress progress;
        // Progress is kept per difficulty. Its MonsterPackIndex chooses which entry of
        // monster_pack_id becomes the enemy.
        Data.PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out progress);
        BuildMonsterSlot(dbcTowerBattle, progress.MonsterPackIndex);

        // Called with null to set the cost display on open; the handler does not read the message.
        OnGameActivityUpdate(null);
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        if (Data.PlayerDataMgr.User.FreeMark.IsTowerFree)
        {
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
        }
        else
        {
            TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);
            TowerInfo.TowerProgress progress;
            Data.PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out progress);
            // A floor costs nothing when Progress > stage - 1, which means Progress is at least
            // the stage. For example, with stage 5, a Progress of 5 shows 0, while a Progress of 4
            // shows energy_cost. OnBattle applies the same rule before sending.
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", progress.Progress > dbcTowerBattle.stage - 1 ? 0 : dbcTowerBattle.energy_cost);
        }
    }

    private void OnBattleStartTower(pb.battle.S_BATTLE_START_TOWER msg)
    {
        switch (msg.error_code)
        {
            // OK needs no handling. Each known failure opens an alert, and an unknown code also
            // logs the error.
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.OK:
                //申请战斗成功不需要客户端处理
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.LEVEL_CANT_ARRIVE:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_clear_previous_stage_yet));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.WRONG_CARD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("开始试炼塔战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void BuildMonsterSlot(TowerBattle dbcTowerBattle, int monsterPackIndex)
    {
        // MonsterPackIndex must be a valid index into monster_pack_id for this record.
        int monsterPackId = dbcTowerBattle.monster_pack_id[monsterPackIndex];
        MonsterPackTower dbcMonsterPack = DbcManager.GetMonsterPackTower(monsterPackId);

        List<MonsterFormationInfo> monsterInfoList = BuildEnemyFormationInfo(dbcMonsterPack.monster, dbcTowerBattle.monster_star, dbcTowerBattle.monster_level);
        // If no valid monster entries come back, the error is logged and no enemy slot is built.
        if(monsterInfoList.Count == 0)
        {
            UnityEngine.Debugger.LogError("试炼塔怪物包中怪物无效，怪物包Id：" + monsterPackId);
            return;
        }

        BuildEnemySlot(dbcMonsterPack.monster_formation_type, monsterInfoList);
    }

    /// <summary>
    /// The request carries only the battle id and the formation built by BuildBattleFormation.
    /// </summary>
    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_TOWER msg = new pb.battle.C_BATTLE_START_TOWER();
        msg.battle_id = mBattleId;
        BuildBattleFormation(msg.formation);

        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_TOWER, msg);
    }

    private void SaveFormation()
    {
        List<int> formationArray = BuildFormationForSave();
        // Saves the formation to the single tower slot that OnBegin reads.
        GamePrefs.SaveTowerFormation(formationArray);
    }

    protected override void OnBattle()
    {
        //判断体力是否充足
        if(false == Data.PlayerDataMgr.User.FreeMark.IsTowerFree)
        {
            TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);
            TowerInfo.TowerProgress progress;
            Data.PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out progress);
            // Energy is checked only when the floor is not already covered by progress (Progress
            // <= stage - 1) and the tower is not free. In that case, too little energy opens the
            // energy panel and stops before the request is sent.
            if (progress.Progress <= dbcTowerBattle.stage - 1 && Data.PlayerDataMgr.User.BaseAttr.Energy < dbcTowerBattle.energy_cost)
            {
                GameUI.Open(PanelId.energy_deficiency);
                return;
            }
        }

        //请求战斗
        RequestBattle();

        //本地保存阵型
        SaveFormation();
    }
}
