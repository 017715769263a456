/*
 * Sets up the pre-battle formation screen for a secret-dungeon fight against one card at one
 * basement, then asks the server to start that battle. OnBegin registers the activity-update and
 * battle-start reply handlers, then hands the opening arguments to OnOpen. OnOpen stores the card
 * template id, basement and dungeon table id; the later handlers rebuild the SecretBattle row from
 * the card's born star and that basement instead of caching it. OnBattle checks energy locally,
 * sends the start request and saves the lineup under the secret type. The reply either sets where
 * the UI returns after battle or opens an alert.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using garravex;
using commdef;

public class PanelFormationSecret : PanelFormation
{
	int mCardTemplateId;
	int mBasement;
	garravex.PanelTableId mDungeonTableId;

	public PanelFormationSecret()
	{
	}
	
	protected override void OnBegin()
	{
		RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
		RegisterProtocolEvent<pb.battle.S_BATTLE_START_SECRET>(pb.OPCODE.BATTLE_S_BATTLE_START_SECRET, OnBattleStartSecret);
		// The type arguments must match the order of OnOpen's parameters: card template id,
		// basement, then dungeon table id.
		InvokeArgs<int, int, garravex.PanelTableId>(OnOpen);
	}

	/// <summary>
	/// Left empty: the lineup is saved only when a battle is requested, in OnBattle.
	/// </summary>
	protected override void OnFormationChanged()
	{}
	
	protected override void OnCloseClick()
	{
		GameUI.Close(DbcPanel.id);
		// Reopens the map on the dungeon tab with a DungeonJump carrying the table id stored in
		// OnOpen.
		GameUI.Open(garravex.PanelId.map, garravex.PanelId.dungeon, new PanelMap.DungeonJump() {TableId = mDungeonTableId});
	}
	
	void OnOpen(int cardTemplateId, int basement, PanelTableId dungeonTableId)
	{
		mCardTemplateId = cardTemplateId;
		mBasement = basement;
		mDungeonTableId = dungeonTableId;

		Card dbcCard = DbcManager.GetCard(mCardTemplateId);
		// The row is keyed by the card's born star plus the basement, so it supplies the secret
		// type, energy cost and monster stats for this fight.
		SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);

		// Saved lineups are stored per secret type, so this restores whatever SaveFormation last
		// stored for the same type.
		List<int> cardTemplateIdArray = GamePrefs.GetSecretFormation(dbcSecretBattle.type);
		
		BuildAllyFormationSlot(BATTLE_TYPE.PVE_SECRET, cardTemplateIdArray);

		BuildWaitCardSlot();

		BuildAidCardSlot();

		Secret dbcSecret = DbcManager.GetSecret(dbcSecretBattle.type);
		PanelName.text = DbcManager.GetGlobalText(dbcSecret.name_lang_id);
		SecondaryName.gameObject.SetActive(true);
		SecondaryName.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_dungeon_xxx_basement), mBasement);
		// The enemy side uses the same card template that was opened, with star and level taken
		// from the battle row.
		BuildMonsterSlot(mCardTemplateId, dbcSecretBattle);
		// Called once with null to fill the cost display on open; the handler never reads its
		// message.
		OnGameActivityUpdate(null);
	}

	/// <summary>
	/// Shows the energy cost: 0 while dungeons are free, otherwise the row's energy_cost, looked up
	/// again on each update.
	/// </summary>
	void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
	{
		if (PlayerDataMgr.User.FreeMark.IsDungeonFree)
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

	void OnBattleStartSecret(pb.battle.S_BATTLE_START_SECRET msg)
	{
		switch (msg.error_code)
		{
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.OK:
				// No panel opens on success; the node stored in GameUICache makes the UI return to
				// the dungeon tab of the map at the same table after the battle.
				Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node { PanelId = garravex.PanelId.map, ParamList = new object[] { garravex.PanelId.dungeon, new PanelMap.DungeonJump {TableId = mDungeonTableId}} };
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NOT_ENOUGH_ENERGY:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_energy_not_enough));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.BATTLE_NOT_EXISTS:
				// The alert names the closed secret, so its name is fetched through the card,
				// battle row and secret lookups.
				Card dbcCard = DbcManager.GetCard(mCardTemplateId);
				SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);
				Secret dbcSecret = DbcManager.GetSecret(dbcSecretBattle.type);
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_closed), DbcManager.GetGlobalText(dbcSecret.name_lang_id)));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.CARD_NOT_EXISTS:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.AID_NOT_EXISTS:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.ONLY_ONE_AID:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.AID_TODAY_USED:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
				break;
			case pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NO_MY_CARD:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
				break;
			// Any code not listed gets a generic alert, and the raw code is logged.
			default:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
				Debugger.LogError("开始秘密地下城战斗失败，错误码：" + msg.error_code);
				break;
		}
	}

	void BuildMonsterSlot(int cardTemplateId, SecretBattle dbcSecretBattle)
	{
		int numberInPack;
		// NumberInPack follows the formation type: 2 for SMALL_BOSS_3, 3 for SMALL_BOSS_5, and 1
		// for any other type.
		switch (dbcSecretBattle.monster_formation_type)
		{
			case FORMATION_TYPE.SMALL_BOSS_3:
				numberInPack = 2;
				break;
			case FORMATION_TYPE.SMALL_BOSS_5:
				numberInPack = 3;
				break;
			default:
				numberInPack = 1;
				break;
		}
		
		List<MonsterFormationInfo> monsterFormationInfoList = new List<MonsterFormationInfo>
		{
			new MonsterFormationInfo { NumberInPack = numberInPack, TemplateId = cardTemplateId, Star = dbcSecretBattle.monster_star, Level = dbcSecretBattle.monster_level },
		};

		BuildEnemySlot(dbcSecretBattle.monster_formation_type, monsterFormationInfoList);
	}

	/// <summary>
	/// The level sent is the basement value passed in; OnBattle passes the row's basement rather
	/// than mBasement.
	/// </summary>
	void RequestBattle(int basement)
	{
		pb.battle.C_BATTLE_START_SECRET request = new pb.battle.C_BATTLE_START_SECRET();
		request.template_id = mCardTemplateId;
		request.level = basement;
		BuildBattleFormation(request.formation);
		Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_SECRET, request);
	}

	void SaveFormation(SECRET_TYPE secretType)
	{
		List<int> cardTemplateIdArray = BuildFormationForSave();
		GamePrefs.SaveSecretFormation(secretType, cardTemplateIdArray);
	}
	
	protected override void OnBattle()
	{
		Card dbcCard = DbcManager.GetCard(mCardTemplateId);
		SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, mBasement);
		// The energy check is skipped while dungeons are free. Otherwise, for example, 5 energy
		// against a cost of 8 opens the energy panel and nothing is sent. Equal values pass.
		if (!PlayerDataMgr.User.FreeMark.IsDungeonFree && PlayerDataMgr.User.BaseAttr.Energy < dbcSecretBattle.energy_cost)
		{
			GameUI.Open(garravex.PanelId.energy_deficiency);
			return;
		}
		RequestBattle(dbcSecretBattle.basement);
		// The lineup is saved right after sending, before the server reply arrives, so it is kept
		// even if the start fails.
		SaveFormation(dbcSecretBattle.type);
	}
}
