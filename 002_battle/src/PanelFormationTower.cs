/*
 * Lets the player arrange a card formation before a tower battle and asks the server to start that
 * battle. OnBegin subscribes to two server messages, builds the ally, waiting and aid card slots
 * from the saved tower formation, and then hands OnOpen to InvokeArgs. OnOpen stores the battle id
 * that every later lookup reads. It also fills in the floor label and enemy slots and shows the
 * energy cost. Pressing battle checks energy, sends the start request and saves the formation
 * locally, and the server's reply either records where to jump to after the battle or shows an
 * alert.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Data;

public class PanelFormationTower : PanelFormation
{
    /// <summary>
    /// Battle id received through OnOpen, used as the key for every DbcManager.GetTowerBattle
    /// lookup and sent as battle_id in the start request.
    /// </summary>
    private int mBattleId;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_TOWER>(pb.OPCODE.BATTLE_S_BATTLE_START_TOWER, OnBattleStartTower);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        List<int> formation = GamePrefs.GetTowerFormation();
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_TOWER, formation);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        // Ally, waiting and aid slots are built first, so OnOpen only adds the battle-specific
        // parts: the floor label, the enemies and the cost.
        InvokeArgs<int>(OnOpen);
    }

    protected override void OnFormationChanged()
    {

    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.map, garravex.PanelId.tower);
    }

    private void OnOpen(int battleId)
    {
        mBattleId = battleId;

        garravex.TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);
        SecondaryName.gameObject.SetActive(true);
        SecondaryName.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_floor_number), dbcTowerBattle.stage);

        TowerInfo.TowerProgress towerProgress;
        // The bool result is ignored, so on a missing difficulty towerProgress holds its type's
        // default value.
        PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out towerProgress);
        BuildMonsterSlot(dbcTowerBattle, towerProgress.MonsterPackIndex);

        // Called directly with null so the cost is shown right away; later server activity updates
        // reuse the same method, which never reads msg.
        OnGameActivityUpdate(null);
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        if (PlayerDataMgr.User.FreeMark.IsTowerFree == true)
        {
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
        }
        else
        {
            garravex.TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);
            TowerInfo.TowerProgress towerProgress;
            PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out towerProgress);

            // The cost is 0 once progress reaches the floor's stage. For stage 5, progress 5 gives
            // 5 > 4 and shows 0, while progress 4 gives 4 > 4, which is false, and shows
            // energy_cost.
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", towerProgress.Progress > dbcTowerBattle.stage - 1 ? 0 : dbcTowerBattle.energy_cost);
        }
    }

    private void OnBattleStartTower(pb.battle.S_BATTLE_START_TOWER msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.OK:
                // On success nothing opens here; it only records the map panel with the tower
                // parameter, the same destination OnCloseClick opens directly.
                Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node
                {
                    PanelId = garravex.PanelId.map,
                    ParamList = new object[] { garravex.PanelId.tower, null }
                };
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.LEVEL_CANT_ARRIVE:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_clear_previous_stage_yet));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.WRONG_CARD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_select_card_to_fight));
                break;
            // Any code not listed, including ones added to the protocol later, gets the generic
            // alert and is also logged with its numeric value.
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("开始试炼塔战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void BuildMonsterSlot(garravex.TowerBattle dbcTowerBattle, int monsterPackIndex)
    {
        // MonsterPackIndex from the player's progress picks which of the battle's monster packs is
        // shown.
        int monsterPackId = dbcTowerBattle.monster_pack_id[monsterPackIndex];
        garravex.MonsterPackTower dbcMonsterPackTower = DbcManager.GetMonsterPackTower(monsterPackId);

        List<MonsterFormationInfo> monsterFormationInfo = BuildEnemyFormationInfo(dbcMonsterPackTower.monster, dbcTowerBattle.monster_star, dbcTowerBattle.monster_level);
        // An empty list means no usable monster came out of the pack, so the enemy slots are left
        // unbuilt.
        if (monsterFormationInfo.Count == 0)
        {
            Debugger.LogError("试炼塔怪物包中怪物无效，怪物包Id：" + monsterPackId);
            return;
        }

        BuildEnemySlot(dbcMonsterPackTower.monster_formation_type, monsterFormationInfo);
    }

    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_TOWER msg = new pb.battle.C_BATTLE_START_TOWER()
        {
            battle_id = mBattleId
        };

        // Fills the message's formation list in place before it is sent.
        BuildBattleFormation(msg.formation);

        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_TOWER, msg);
    }

    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveTowerFormation(formation);
    }

    protected override void OnBattle()
    {
        if (PlayerDataMgr.User.FreeMark.IsTowerFree == false)
        {
            garravex.TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(mBattleId);
            TowerInfo.TowerProgress towerProgress;
            PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(dbcTowerBattle.difficulty, out towerProgress);

            // This is the same free test OnGameActivityUpdate uses, inverted: only a floor not yet
            // reached costs energy, and with too little energy the deficiency panel opens instead
            // of a request.
            if (towerProgress.Progress <= dbcTowerBattle.stage - 1 && PlayerDataMgr.User.BaseAttr.Energy < dbcTowerBattle.energy_cost)
            {
                GameUI.Open(garravex.PanelId.energy_deficiency);
                return;
            }
        }

        RequestBattle();
        // The formation is saved as soon as the request is sent, whatever the server later
        // answers.
        SaveFormation();
    }
}
