using System;
using System.Collections.Generic;

public static partial class ServerMessageHandler {
	#region 数据转换
	/// <summary>
	/// Copies a pb card attribute block into the client struct; a missing block gives all zeros.
	/// </summary>
	public static CardInfo.Attr BuildCardAttr(pb.common.CardAttr pbAttr) {
		if (pbAttr == null) {
			return default(CardInfo.Attr);
		}
		return new CardInfo.Attr {
			Hp = pbAttr.hp,
			Attack = pbAttr.attack,
			Defense = pbAttr.defense,
			Speed = pbAttr.speed,
			CritRate = pbAttr.crit_rate,
			CritDamage = pbAttr.crit_damage,
			Resistance = pbAttr.resistance,
			Accuracy = pbAttr.accuracy,
			MagicFindRate = pbAttr.magic_find_rate,
		};
	}

	/// <summary>
	/// Builds the engraved-rune map of a card, keyed by each rune's slot; it is never null.
	/// </summary>
	public static Dictionary<commdef.RUNE_SLOT, RuneInfo> BuildRuneSlotMap(List<pb.common.Rune> pbRuneList) {
		var slotId2RuneInfo = new Dictionary<commdef.RUNE_SLOT, RuneInfo>();
		for (int i = 0; i < pbRuneList.Count; i++) {
			var runeInfo = BuildRune(pbRuneList[i]);
			slotId2RuneInfo[runeInfo.Data.SlotId] = runeInfo;
		}
		return slotId2RuneInfo;
	}

	/// <summary>
	/// Converts a pb card (bag, storage, battle or another player's) into CardInfo, runes included.
	/// </summary>
	public static CardInfo BuildCard(pb.common.Card pbCard) {
		return new CardInfo {
			Id = pbCard.id,
			TemplateId = pbCard.template_id,
			Star = pbCard.star,
			Awakened = pbCard.awakened,
			Level = pbCard.level,
			Exp = pbCard.exp,
			Locked = pbCard.locked,
			BaseAttr = BuildCardAttr(pbCard.base_attr),
			ExtraAttr = BuildCardAttr(pbCard.extra_attr),
			Spell1Level = pbCard.spells == null ? 0 : pbCard.spells.spell_level_1,
			Spell2Level = pbCard.spells == null ? 0 : pbCard.spells.spell_level_2,
			Spell3Level = pbCard.spells == null ? 0 : pbCard.spells.spell_level_3,
			RuneSlotId2RuneInfo = BuildRuneSlotMap(pbCard.rune),
		};
	}

	/// <summary>
	/// Converts a guild aid card; the card itself has no id of its own (Id stays 0).
	/// </summary>
	public static AidCardInfo BuildAidCard(pb.common.AidCard pbAidCard) {
		return new AidCardInfo {
			IsUsed = pbAidCard.used_today,
			AidId = pbAidCard.user_id,
			AidName = pbAidCard.user_name,
			AidLevel = pbAidCard.user_level,
			AidCard = new CardInfo {
				TemplateId = pbAidCard.template_id,
				Star = pbAidCard.star,
				Awakened = pbAidCard.awakened,
				Level = pbAidCard.level,
				BaseAttr = BuildCardAttr(pbAidCard.base_attr),
				ExtraAttr = BuildCardAttr(pbAidCard.extra_attr),
				Spell1Level = pbAidCard.spells == null ? 0 : pbAidCard.spells.spell_level_1,
				Spell2Level = pbAidCard.spells == null ? 0 : pbAidCard.spells.spell_level_2,
				Spell3Level = pbAidCard.spells == null ? 0 : pbAidCard.spells.spell_level_3,
				RuneSlotId2RuneInfo = BuildRuneSlotMap(pbAidCard.rune),
			},
		};
	}

	/// <summary>
	/// A rune's quality is the number of its extra attributes: none is GENERAL, four is LEGEND.
	/// </summary>
	public static commdef.RUNE_QUALITY BuildRuneQuality(List<pb.common.RuneAttrData> pbExtraAttrList) {
		int count = pbExtraAttrList == null ? 0 : pbExtraAttrList.Count;
		if (count > (int)commdef.RUNE_QUALITY.LEGEND) {
			count = (int)commdef.RUNE_QUALITY.LEGEND;
		}
		return (commdef.RUNE_QUALITY)count;
	}

	/// <summary>
	/// Converts pb rune data; ExtraAttrList is always a list (empty when the rune has none).
	/// </summary>
	public static RuneData BuildRuneData(pb.common.RuneData pbRuneData) {
		var extraAttrList = new List<RuneData.Attr>();
		for (int i = 0; i < pbRuneData.extra_attr.Count; i++) {
			extraAttrList.Add(new RuneData.Attr { Type = pbRuneData.extra_attr[i].attr_type, Value = pbRuneData.extra_attr[i].value });
		}
		return new RuneData {
			Star = pbRuneData.star,
			Level = pbRuneData.level,
			Type = pbRuneData.type,
			SlotId = pbRuneData.position,
			Quality = BuildRuneQuality(pbRuneData.extra_attr),
			PrefixType = pbRuneData.rune_prefix == null ? commdef.RUNE_PREFIX.RP_NONE : pbRuneData.rune_prefix.prefix,
			MainAttr = pbRuneData.main_attr == null ? new RuneData.Attr() : new RuneData.Attr { Type = pbRuneData.main_attr.attr_type, Value = pbRuneData.main_attr.value },
			ExtraAttrList = extraAttrList,
		};
	}

	/// <summary>
	/// Converts a pb rune (bag rune, engraved rune or loot) into RuneInfo.
	/// </summary>
	public static RuneInfo BuildRune(pb.common.Rune pbRune) {
		return new RuneInfo { Id = pbRune.id, Price = pbRune.price, Data = BuildRuneData(pbRune.data) };
	}

	/// <summary>
	/// Puts a rune into the bag, under its type, replacing a rune with the same id.
	/// </summary>
	public static void AddBagRune(RuneInfo runeInfo) {
		Dictionary<int, RuneInfo> runeId2RuneInfo;
		if (!Data.PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(runeInfo.Data.Type, out runeId2RuneInfo)) {
			runeId2RuneInfo = new Dictionary<int, RuneInfo>();
			Data.PlayerDataMgr.User.RuneType2RuneInfoList.Add(runeInfo.Data.Type, runeId2RuneInfo);
		}
		runeId2RuneInfo[runeInfo.Id] = runeInfo;
	}

	/// <summary>
	/// Removes a rune from the bag by id, whatever its type; returns false when it is not there.
	/// </summary>
	public static bool RemoveBagRune(int runeId) {
		foreach (var pair in Data.PlayerDataMgr.User.RuneType2RuneInfoList) {
			if (pair.Value.Remove(runeId)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Converts a pb formation list (arena defense, guild defense rounds).
	/// </summary>
	public static List<FormationInfo> BuildFormation(List<pb.common.FormationInfo> pbFormationList) {
		var formationList = new List<FormationInfo>();
		for (int i = 0; i < pbFormationList.Count; i++) {
			formationList.Add(new FormationInfo {
				IsAid = pbFormationList[i].is_aid,
				PositionNumber = pbFormationList[i].position_number,
				CardId = pbFormationList[i].card_id,
				AidId = pbFormationList[i].aid_user_id,
			});
		}
		return formationList;
	}

	public static ArenaInfo.HistoryRank BuildArenaHistoryRank(pb.common.ArenaHistory pbHistory) {
		return new ArenaInfo.HistoryRank {
			ArenaLevel = pbHistory.arena_level,
			Rank = pbHistory.rank,
			ArenaScore = pbHistory.arena_point,
			DuelVictoryCount = pbHistory.duel_victory_count,
			TotalDuelCount = pbHistory.total_duel_count,
			DefenseVictoryCount = pbHistory.defense_victory_count,
			TotalDefenseCount = pbHistory.total_defense_count,
		};
	}

	public static GuildInfo.MemberInfo BuildGuildMember(pb.common.GuildMemberInfo pbMember) {
		return new GuildInfo.MemberInfo {
			Id = pbMember.user_id,
			Name = pbMember.user_name,
			Level = pbMember.user_level,
			Position = pbMember.position,
			ArenaScore = pbMember.arena_score,
			ArenaLevel = pbMember.arena_level,
			IsOnline = pbMember.is_online,
			RecentLoginUtc = pbMember.recent_login_utc,
		};
	}

	public static GuildInfo.ApplicationInfo BuildGuildApplication(pb.common.GuildRequestInfo pbRequest) {
		return new GuildInfo.ApplicationInfo {
			Id = pbRequest.user_id,
			Name = pbRequest.user_name,
			Level = pbRequest.user_level,
			ArenaScore = pbRequest.arena_score,
			ArenaLevel = pbRequest.arena_level,
			IsOnline = pbRequest.is_online,
			RecentLoginUtc = pbRequest.recent_login_utc,
		};
	}
	#endregion
}
