/*
 * Drives the formation screen for a secret dungeon battle. OnBegin registers handlers for activity
 * updates and the secret battle start reply, then hands the card template id and basement to
 * OnOpen. OnOpen stores both values in fields. Each later step uses them to look up the Card and
 * SecretBattle records again, since only the two ids are kept. When the player starts the battle,
 * OnBattle checks energy, sends the start request, and saves the formation under the secret type.
 * The server's reply arrives in OnBattleStartSecret, which turns error codes into alerts.
 */
using System.Collections.Generic;
using garravex;

public class PanelFormationBattleSecret : PanelFormation
{
    /// <summary>
    /// Card template id, set by OnOpen. It picks the card's born_star for the SecretBattle lookup
    /// and is also the enemy monster's template.
    /// </summary>
    private int mCardTemplateId;
    /// <summary>
    /// Basement number, set by OnOpen and paired with born_star to find the SecretBattle record.
    /// </summary>
    private int mBasement;
    
    protected override void OnBegin()
    {
        // Activity updates can change the dungeon-free flag, so the energy cost display is
        // refreshed whenever one arrives.
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_SECRET>(pb.OPCODE.BATTLE_S_BATTLE_START_SECRET, OnBattleStartSecret);

        // OnOpen receives the card template id and the basement through InvokeArgs. Every
        // field-based lookup below depends on this having run.
        InvokeArgs<int, int>(OnOpen);
    }

    protected override void OnFormationChanged()
    {
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    private void OnOpen(int cardTemplateId, int basement)
    {
        mCardTemplateId = cardTemplateId;
        mBasement = basement;

        Card dbcCard = DbcManager.GetCard(mCardTemplateId);
        SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);

        // The saved ally formation is stored per secret type, so it is read only after the
        // SecretBattle record gives that type.
        List<int> formationArray = GamePrefs.GetSecretFormation(dbcSecretBattle.type);
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_SECRET, formationArray);
        BuildWaitCardSlot();
        BuildAidCardSlot();

        Secret dbcSecret = DbcManager.GetSecret(dbcSecretBattle.type);
        PanelName.text = DbcManager.GetGlobalText(dbcSecret.name_lang_id);
        SecondaryName.gameObject.SetActive(true);
        // Shows the basement number in the secondary title through a format text.
        SecondaryName.text = string.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), mBasement);

        BuildMonsterSlot(mCardTemplateId, dbcSecretBattle);

        // Called with null to set the cost display when the panel opens. The handler never reads
        // its message, so null is accepted.
        OnGameActivityUpdate(null);
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        // When the dungeon is free the displayed cost is zero; otherwise it is the SecretBattle
        // energy_cost for this card and basement.
        if (Data.PlayerDataMgr.User.FreeMark.IsDungeonFree)
        {
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
        }
        else
        {
            Card dbcCard = DbcManager.GetCard(mCardTemplateId);
            SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);
            CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcSecretBattle.energy_cost);
        }
    }

    private void OnBattleStartSecret(pb.battle.S_BATTLE_START_SECRET msg)
    {
        switch (msg.error_code)
        {
            // The OK case shows nothing here. Every other known code opens an alert, and an
            // unknown code also logs the error.
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.OK:
                //申请战斗成功不需要客户端处理
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.BATTLE_NOT_EXISTS:
                // For a closed battle the alert names the secret, so the name is rebuilt from the
                // stored ids.
                Card dbcCard = DbcManager.GetCard(mCardTemplateId);
                SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);
                Secret dbcSecret = DbcManager.GetSecret(dbcSecretBattle.type);
                GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.text_xxx_closed), DbcManager.GetGlobalText(dbcSecret.name_lang_id)));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("开始秘密地下城战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Builds one enemy entry from the card itself. The count comes from the formation type:
    /// SMALL_BOSS_3 gives 2, SMALL_BOSS_5 gives 3, and any other type gives 1. So a SMALL_BOSS_5
    /// battle shows the card as a pack of 3 at the record's monster_star and monster_level.
    /// </summary>
    private void BuildMonsterSlot(int cardTemplateId, SecretBattle dbcSecretBattle)
    {
        int monsterNum;
        switch (dbcSecretBattle.monster_formation_type)
        {
            case commdef.FORMATION_TYPE.SMALL_BOSS_3:
                monsterNum = 2;
                break;
            case commdef.FORMATION_TYPE.SMALL_BOSS_5:
                monsterNum = 3;
                break;
            default:
                monsterNum = 1;
                break;
        }

        List<MonsterFormationInfo> monsterInfoList = new List<MonsterFormationInfo>()
        {
            new MonsterFormationInfo()
            {
                NumberInPack = monsterNum,
                TemplateId = cardTemplateId,
                Star = dbcSecretBattle.monster_star,
                Level = dbcSecretBattle.monster_level
            }
        };
        BuildEnemySlot(dbcSecretBattle.monster_formation_type, monsterInfoList);
    }

    /// <summary>
    /// Sends the card template id as template_id and the basement as level, with the current
    /// formation filled in by BuildBattleFormation.
    /// </summary>
    private void RequestBattle(int basement)
    {
        pb.battle.C_BATTLE_START_SECRET msg = new pb.battle.C_BATTLE_START_SECRET();
        msg.template_id = mCardTemplateId;
        msg.level = basement;
        BuildBattleFormation(msg.formation);

        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_SECRET, msg);
    }

    /// <summary>
    /// Stores the current formation under the secret type, so OnOpen can restore it the next time a
    /// battle of that type opens.
    /// </summary>
    private void SaveFormation(commdef.SECRET_TYPE secretType)
    {
        List<int> formationArray = BuildFormationForSave();
        GamePrefs.SaveSecretFormation(secretType, formationArray);
    }

    protected override void OnBattle()
    {      
        //判断体力是否充足
        Card dbcCard = DbcManager.GetCard(mCardTemplateId);
        // The energy check is skipped while the dungeon is free. The server can still reject the
        // request with NOT_ENOUGH_ENERGY.
        SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);
        if(false == Data.PlayerDataMgr.User.FreeMark.IsDungeonFree && Data.PlayerDataMgr.User.BaseAttr.Energy < dbcSecretBattle.energy_cost)
        {
            GameUI.Open(PanelId.energy_deficiency);
            // Returning here means no request is sent and the formation is not saved.
            return;
        }
        //请求战斗
        RequestBattle(dbcSecretBattle.basement);
        //本地保存阵型
        SaveFormation(dbcSecretBattle.type);
    }
}
