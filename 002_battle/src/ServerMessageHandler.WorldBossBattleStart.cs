/*
 * Turns the world boss battle start message into client battle state and then loads the battle
 * scene. Each contributing card is looked up in the player's bag, then in storage, and becomes an
 * ally UnitData carrying its damage contribution and its usable spells. Challenge rewards are
 * flattened into one LootItem per reward kind. Everything goes into a new BattleDataManager with a
 * fixed win settlement, and the formation types are derived before SceneLoader.LoadBattle runs, so
 * the scene finds its data ready.
 */
using System;
using System.Collections.Generic;

public static partial class ServerMessageHandler {
	#region 世界BOSS
	static void OnWorldBossBattleStart(pb.worldboss.S_BATTLE_START msg) {
		//构建战斗数据
		var stageUnitDataList = new List<List<UnitData>>();
		var allyUnitDataList = new List<UnitData>();
		// Position and unit ids are i + 1, so the first card gets 1, the second 2, and so on.
		for (int i = 0; i < msg.card_contribution.Count; i++) {
			CardInfo card;
			// Storage is searched only when the bag misses, and its result overwrites card.
			if (!Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(msg.card_contribution[i].card_id, out card)) {
				Data.PlayerDataMgr.User.CardId2StorageCardInfo.TryGetValue(msg.card_contribution[i].card_id, out card);
			}
			var template = DbcManager.GetCard(card.TemplateId);
			// Awakened cards take their spell ids from awakened_data and the rest from
			// normal_data.
			var card_data = card.Awakened ? template.awakened_data : template.normal_data;
			var spell_dict = new Dictionary<int, UnitData.Spell>();
			// A zero spell id is skipped, and so is a spell whose template has spell_prefab_id 0,
			// so only spells with a prefab reach the unit.
			if (card_data.spell_id_1 != 0) {
				var spell_template = DbcManager.GetSpell(card_data.spell_id_1);
				if (spell_template.spell_prefab_id != 0) {
					spell_dict.Add(card_data.spell_id_1, new UnitData.Spell { Level = card.Spell1Level });
				}
			}
			if (card_data.spell_id_2 != 0) {
				var spell_template = DbcManager.GetSpell(card_data.spell_id_2);
				if (spell_template.spell_prefab_id != 0) {
					spell_dict.Add(card_data.spell_id_2, new UnitData.Spell { Level = card.Spell2Level });
				}
			}
			if (card_data.spell_id_3 != 0) {
				var spell_template = DbcManager.GetSpell(card_data.spell_id_3);
				if (spell_template.spell_prefab_id != 0) {
					spell_dict.Add(card_data.spell_id_3, new UnitData.Spell { Level = card.Spell3Level });
				}
			}
			var unit_data = new UnitData {
				IsAlly = true,
				PositionNumber = i + 1,
				UnitId = i + 1,
				TemplateId = card.TemplateId,
				Star = card.Star,
				Awakened = card.Awakened,
				Level = card.Level,
				Exp = card.Exp,
				Hp = card.BaseAttr.Hp + card.ExtraAttr.Hp,
				MaxHp = card.BaseAttr.Hp + card.ExtraAttr.Hp,
				Damage = msg.card_contribution[i].damage,
				SpellId2Spell = spell_dict.Count == 0 ? null : spell_dict,
			};

			allyUnitDataList.Add(unit_data);
		}
		// Inserted at the head after the loop, so the card units shift to indices 1..n. Its id
		// follows theirs: with 3 cards the ids are 1, 2, 3 and this unit gets 4. Only
		// PositionNumber and UnitId are set.
		allyUnitDataList.Insert(0, new UnitData { PositionNumber = 1, UnitId = msg.card_contribution.Count + 1 });
		stageUnitDataList.Add(allyUnitDataList);

		//领奖
		var loot_list = new List<LootItem>();
		// One reward entry can yield several items. Gold and diamond need both the Specified flag
		// and a positive amount, scroll, rune and essence need a non-null sub-message, and the
		// demon card needs only its flag.
		for (int i = 0; i < msg.challenge_reward.Count; i++) {
			if (msg.challenge_reward[i].loot_goldSpecified && msg.challenge_reward[i].loot_gold > 0) {
				loot_list.Add(new LootItem { Other = new LootOther { Gold = msg.challenge_reward[i].loot_gold } });
			}
			if (msg.challenge_reward[i].loot_diamondSpecified && msg.challenge_reward[i].loot_diamond > 0) {
				loot_list.Add(new LootItem { Other = new LootOther { Diamond = msg.challenge_reward[i].loot_diamond } });
			}
			if (msg.challenge_reward[i].loot_scroll != null) {
				loot_list.Add(new LootItem { Other = new LootOther { Scroll = new LootScroll { Type = msg.challenge_reward[i].loot_scroll.type, Count = msg.challenge_reward[i].loot_scroll.number } } });
			}
			if (msg.challenge_reward[i].loot_demon_cardSpecified) {
				loot_list.Add(new LootItem { Card = new LootCard { IsDemonCard = true } });
			}
			if (msg.challenge_reward[i].loot_rune != null) {
				loot_list.Add(new LootItem { Rune = new LootRune { RuneInfo = BuildRune(msg.challenge_reward[i].loot_rune) } });
			}
			if (msg.challenge_reward[i].loot_essence != null) {
				loot_list.Add(new LootItem { Essence = new LootEssence { Type = msg.challenge_reward[i].loot_essence.type, Level = msg.challenge_reward[i].loot_essence.level, Count = msg.challenge_reward[i].loot_essence.number } });
			}
		}

		Data.BattleDataMgr = new BattleDataManager();
		Data.BattleDataMgr.Data = new BattleData { BattleType = commdef.BATTLE_TYPE.PVE_WORLD_BOSS, StageUnitDataList = stageUnitDataList };
		// ChestItems is null rather than an empty list when no reward yielded loot.
		Data.BattleDataMgr.Settlement = new BattleSettlement { Result = commdef.BATTLE_RESULT.BR_WIN, WorldBossResult = new WorldBossResult { ChestGrade = msg.evaluating, ChestItems = loot_list.Count > 0 ? loot_list : null } };
		// Both formation builders read the BattleData assigned just above, so Data must be set
		// before these calls.
		Data.BattleDataMgr.AllyFormationType = BuildAllyFormationType(Data.BattleDataMgr.Data);
		Data.BattleDataMgr.EnemyFormationType = BuildEnemyFormationType(Data.BattleDataMgr.Data);

		SceneLoader.LoadBattle();
	}
	#endregion
}
