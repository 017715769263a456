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

	#region 登录
	/// <summary>
	/// The login procedures (LoginProcedureAuthSession, LoginProcedureInputNickname,
	/// ReconnectProcedureReconnect) read these replies from ProtocolEvent.
	/// </summary>
	static void OnAuthSession(pb.login.S_AUTH_SESSION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_AUTH_SESSION, msg);
	}

	static void OnDevelopAuthSession(pb.login.S_DEVELOP_AUTH_SESSION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, msg);
	}

	static void OnCreateUser(pb.login.S_CREATE_USER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_CREATE_USER, msg);
	}

	/// <summary>
	/// Replaces the whole player data (PlayerDataMgr.New) with what the server sends after
	/// C_USER_LOGIN; S_ENTER_WORLD follows it.
	/// </summary>
	static void OnInitData(pb.login.S_INIT_DATA msg) {
		Data.PlayerDataMgr.New();
		Data.PlayerDataMgr.ServerUtc = msg.utc;
		// Local Unix seconds, in the same form GetUtcNow uses, so GetUtcNow follows the server clock.
		Data.PlayerDataMgr.ClientUtc = (DateTime.UtcNow.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000L;

		var user = Data.PlayerDataMgr.User;
		user.IsGM = msg.is_gm;
		user.Id = msg.user_id;
		user.Name = msg.name;
		user.BaseAttr = new UserData.Attr {
			LastLevel = msg.level,
			Level = msg.level,
			Exp = msg.exp,
			Diamond = msg.diamond,
			Gold = msg.gold,
			Energy = msg.energy,
			MaxEnergy = msg.max_energy,
			NextEnergyUtc = msg.next_energy_utc,
			Ticket = msg.ticket,
			MaxTicket = msg.max_ticket,
			NextTicketUtc = msg.next_ticket_utc,
			Glory = msg.glory,
			GuildPoint = msg.guild_point,
			FriendPoint = msg.friend_point,
			RunePrefixStone = msg.prefix_stone,
			MainCardId = msg.main_card_id,
			BagCapacity = msg.bag_capacity,
			StorageCapacity = msg.storage_capacity,
		};

		//卡牌、符文
		for (int i = 0; i < msg.card_in_bag.Count; i++) {
			user.CardId2BagCardInfo[msg.card_in_bag[i].id] = BuildCard(msg.card_in_bag[i]);
		}
		for (int i = 0; i < msg.card_in_storage.Count; i++) {
			user.CardId2StorageCardInfo[msg.card_in_storage[i].id] = BuildCard(msg.card_in_storage[i]);
		}
		for (int i = 0; i < msg.rune.Count; i++) {
			AddBagRune(BuildRune(msg.rune[i]));
		}
		for (int i = 0; i < msg.card_collected.Count; i++) {
			user.CardTemplateId2CollectionInfo[msg.card_collected[i].card_template_id] = new CollectionInfo { Unawakened = msg.card_collected[i].unawakened_collected, Awakened = msg.card_collected[i].awakened_collected };
		}

		//道具
		UpdateScroll(msg.scroll);
		UpdatePiece(msg.piece);
		UpdateEssence(msg.essence);
		UpdateSecretTicket(msg.secret_ticket);
		user.StoneSummonList = BuildStoneSummonList(msg.stone_list);

		//新手引导
		user.Newbie.NewbieGroupId = msg.newbie_group_id;
		user.Newbie.NewbieStepId = msg.newbie_progress > 0 ? msg.newbie_progress : 1;

		//副本进度
		UpdateChapter(msg.chapter_progress);
		UpdateDungeon(msg.dungeon_progress);
		user.SecretInfoList = BuildSecretInfoList(msg.dungeon_secret);
		for (int i = 0; i < msg.chapter_best_time.Count; i++) {
			user.ChapterBattleId2BestTime[msg.chapter_best_time[i].battle_id] = msg.chapter_best_time[i].second;
		}
		for (int i = 0; i < msg.dungeon_best_time.Count; i++) {
			user.DungeonBattleId2BestTime[msg.dungeon_best_time[i].battle_id] = msg.dungeon_best_time[i].second;
		}
		for (int i = 0; i < msg.secret_best_time.Count; i++) {
			Dictionary<int, int> level2Time;
			if (!user.CardTemplateId2SecretBestTime.TryGetValue(msg.secret_best_time[i].card_template_id, out level2Time)) {
				level2Time = new Dictionary<int, int>();
				user.CardTemplateId2SecretBestTime.Add(msg.secret_best_time[i].card_template_id, level2Time);
			}
			level2Time[msg.secret_best_time[i].level] = msg.secret_best_time[i].second;
		}
		if (msg.tower != null) {
			user.TowerInfo = BuildTowerInfo(msg.tower);
		}

		//竞技场
		user.ArenaInfo.DefenseFormation = BuildFormation(msg.arena_defense_formation);
		for (int i = 0; i < msg.arena_npc.Count; i++) {
			user.ArenaInfo.NpcId2Info[msg.arena_npc[i].id] = BuildArenaNpcInfo(msg.arena_npc[i]);
		}
		user.ArenaInfo.NextRankRefreshUtc = msg.arena_rank_refresh_utc;
		if (msg.current_rank != null) {
			user.ArenaInfo.CurrentRank = BuildArenaHistoryRank(msg.current_rank);
		}
		if (msg.last_week_rank != null) {
			user.ArenaInfo.LastWeekRank = BuildArenaHistoryRank(msg.last_week_rank);
		}
		if (msg.highest_rank != null) {
			user.ArenaInfo.HighestRank = BuildArenaHistoryRank(msg.highest_rank);
		}
		user.ArenaInfo.WeeklySettleEndUtc = msg.arena_weekly_settle_end_utc;

		//任务、成就、进化奖励、签到
		UpdateDailyQuests(msg.quest);
		UpdateAchievements(msg.achievement);
		UpdateEvolveRewards(msg.evolve_reward);
		if (msg.signin != null) {
			user.SignIn = new SignInInfo { SignedIn = msg.signin.is_signed, Day = msg.signin.day, ResetUtc = msg.signin.reset_utc };
		}
		if (msg.double_exp != null) {
			user.DoubleExpExpiredUtc = msg.double_exp.expired_utc;
		}
		user.AccountResetExpiredUtc = msg.account_initialize_expired_time;

		//商店
		UpdateShopBuyLimit(user.SlotId2GloryShopBuyLimitInfo, msg.glory_shop_info);
		UpdateShopBuyLimit(user.SlotId2GuildShopBuyLimitInfo, msg.guild_shop_info);
		UpdateShopBuyLimit(user.SlotId2PayShopBuyLimitInfo, msg.pay_shop_info);
		UpdateTechLevel(user.GloryTechId2Level, msg.tech_info);
		UpdateTechLevel(user.GuildTechId2Level, msg.guild_tech);

		//周结算奖励
		if (msg.weekly_arena_reward != null) {
			user.WeeklyArenaRewardLevel = msg.weekly_arena_reward.level;
		}
		if (msg.world_boss_settle != null) {
			user.WorldBossRewardLevel = msg.world_boss_settle.level;
		}
		if (msg.guild_battle_settle != null) {
			user.WeeklyGuildBattleRewardInfo = new WeeklyGuildBattleRewardInfo { Level = msg.guild_battle_settle.level, SummonStoneReward = msg.guild_battle_settle.summon_stone_reward, ContributionRate = msg.guild_battle_settle.contribution_rate };
		}
		Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc = msg.guild_battle_weekly_settle_end_utc;

		//世界BOSS
		if (msg.world_boss_info != null) {
			user.WorldBossInfo.State = msg.world_boss_info.state;
			user.WorldBossInfo.StartUtc = msg.world_boss_info.start_time;
			user.WorldBossInfo.EndUtc = msg.world_boss_info.end_time;
			user.WorldBossInfo.SettleExpiredUtc = msg.world_boss_info.settle_time;
			user.WorldBossInfo.PrepareExpiredUtc = msg.world_boss_info.prepare_time;
		}

		//公会
		if (msg.guild_info != null) {
			SetGuildInfo(msg.guild_info);
		}
		UpdateGuildMembers(msg.guild_member);
		UpdateGuildApplications(msg.guild_request);
		user.GuildInfo.DefenseFormationRound1 = BuildFormation(msg.guild_defense_formation_round_1);
		user.GuildInfo.DefenseFormationRound2 = BuildFormation(msg.guild_defense_formation_round_2);
		UpdateAidCards(msg.guild_aid_card);

		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_INIT_DATA, msg);
	}

	static void OnEnterWorld(pb.login.S_ENTER_WORLD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_ENTER_WORLD, msg);
	}

	static void OnReconnect(pb.login.S_RECONNECT msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_RECONNECT, msg);
	}

	static void OnReconnectCompleted(pb.login.S_RECONNECT_COMPLETED msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_RECONNECT_COMPLETED, msg);
	}

	static void OnPong(pb.login.S_PONG msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_PONG, msg);
	}

	/// <summary>
	/// The login has been taken over elsewhere: the chat login is marked expired so the chat
	/// controller does not reconnect, then PromptListener and ChatController react.
	/// </summary>
	static void OnOffsiteNoticy(pb.login.S_OFFSITE_LOGIN_NOTIFY msg) {
		Data.PlayerDataMgr.Chat.IsLoginExpired = true;
		ProtocolEvent.Dispatch(pb.OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, msg);
	}
	#endregion

	#region GM
	/// <summary>
	/// Shows the server's answer to a GM command as a gm line in the general chat.
	/// </summary>
	static void OnGmCommand(pb.gm.S_COMMAND_RESPONSE msg) {
		AddGeneralChatMessage(new ChatMessage {
			Type = ChatMessageType.gm,
			Text = msg.infoSpecified ? msg.info : msg.success.ToString(),
		});
		ProtocolEvent.Dispatch(pb.OPCODE.GM_S_COMMAND_RESPONSE, msg);
	}
	#endregion

	#region 玩家
	/// <summary>
	/// Copies the player's attributes. LastLevel is left as it was, so a level gained here is
	/// shown by common.Logic.CheckUserLevelUp.
	/// </summary>
	static void OnUserUpdate(pb.user.S_UPDATE msg) {
		var user = Data.PlayerDataMgr.User;
		user.BaseAttr.Level = msg.level;
		user.BaseAttr.Exp = msg.exp;
		user.BaseAttr.Gold = msg.gold;
		user.BaseAttr.Diamond = msg.diamond;
		user.BaseAttr.FriendPoint = msg.friend_point;
		user.BaseAttr.Energy = msg.energy;
		user.BaseAttr.MaxEnergy = msg.max_energy;
		user.BaseAttr.NextEnergyUtc = msg.next_energy_utc;
		user.BaseAttr.Ticket = msg.ticket;
		user.BaseAttr.MaxTicket = msg.max_ticket;
		user.BaseAttr.NextTicketUtc = msg.next_ticket_utc;
		user.BaseAttr.Glory = msg.glory;
		user.BaseAttr.GuildPoint = msg.guild_point;
		user.BaseAttr.RunePrefixStone = msg.prefix_stone;
		user.BaseAttr.MainCardId = msg.main_card_id;
		user.BaseAttr.BagCapacity = msg.bag_capacity;
		user.BaseAttr.StorageCapacity = msg.storage_capacity;
		if (msg.double_exp != null) {
			user.DoubleExpExpiredUtc = msg.double_exp.expired_utc;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_UPDATE, msg);
	}

	/// <summary>
	/// The new main card id arrives in USER_S_UPDATE, which the server sends before this reply.
	/// </summary>
	static void OnSetMainCard(pb.user.S_SET_MAIN_CARD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_SET_MAIN_CARD, msg);
	}

	static void OnScrollUpdate(pb.user.S_SCROLL_UPDATE msg) {
		UpdateScroll(msg.scroll);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_SCROLL_UPDATE, msg);
	}

	static void OnPieceUpdate(pb.user.S_PIECE_UPDATE msg) {
		UpdatePiece(msg.piece);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_PIECE_UPDATE, msg);
	}

	static void OnSecretTicketUpdate(pb.user.S_SECRET_TICKET_UPDATE msg) {
		UpdateSecretTicket(msg.secret_ticket);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_SECRET_TICKET_UPDATE, msg);
	}

	static void OnUseSecretTicket(pb.user.S_USE_SECRET_TICKET msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_USE_SECRET_TICKET, msg);
	}

	static void OnEssenceUpdate(pb.user.S_ESSENCE_UPDATE msg) {
		UpdateEssence(msg.essence);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_ESSENCE_UPDATE, msg);
	}

	/// <summary>
	/// The new capacity arrives in USER_S_UPDATE before this reply.
	/// </summary>
	static void OnExpandCardBag(pb.user.S_EXPAND_BAG_CAPACITY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_EXPAND_BAG_CAPACITY, msg);
	}

	static void OnExpandStorage(pb.user.S_EXPAND_STORAGE_CAPACITY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_EXPAND_STORAGE_CAPACITY, msg);
	}

	static void OnChapterUpdate(pb.user.S_CHAPTER_UPDATE msg) {
		UpdateChapter(msg.chapter_progress);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_CHAPTER_UPDATE, msg);
	}

	static void OnDungeonUpdate(pb.user.S_DUNGEON_UPDATE msg) {
		UpdateDungeon(msg.dungeon_progress);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_DUNGEON_UPDATE, msg);
	}

	/// <summary>
	/// The message holds every open secret, so it replaces the list.
	/// </summary>
	static void OnSecretUpdate(pb.user.S_SECRET_UPDATE msg) {
		Data.PlayerDataMgr.User.SecretInfoList = BuildSecretInfoList(msg.dungeon_secret);
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_SECRET_UPDATE, msg);
	}

	static void OnGetDungeonCardUsed(pb.user.S_GET_CARD_USED msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_GET_CARD_USED, msg);
	}

	static void OnQueryChatPlayerInfo(pb.user.S_QUERY_CHAT_USER_INFO msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_QUERY_CHAT_USER_INFO, msg);
	}

	static void OnQueryPlayerDetail(pb.user.S_QUERY_PLAYER_DETAIL msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_QUERY_PLAYER_DETAIL, msg);
	}

	static void OnGameReset(pb.user.S_ACCOUNT_INITIALIZE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_ACCOUNT_INITIALIZE, msg);
	}

	static void OnServerMaintainNotify(pb.user.S_SERVER_MAINTAIN_NOTIFY msg) {
		Data.PlayerDataMgr.User.ServerMaintainInfo = new ServerMaintainInfo { StartUtc = msg.start_utc, DurationSecond = msg.duration_second };
		ProtocolEvent.Dispatch(pb.OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, msg);
	}
	#endregion

	#region 卡牌
	/// <summary>
	/// New cards go into the bag, marked new and collected.
	/// </summary>
	static void OnAddCard(pb.card.S_ADD msg) {
		var user = Data.PlayerDataMgr.User;
		for (int i = 0; i < msg.card.Count; i++) {
			var cardInfo = BuildCard(msg.card[i]);
			user.CardId2BagCardInfo[cardInfo.Id] = cardInfo;
			user.CardId2New[cardInfo.Id] = true;
			CollectionInfo collection;
			if (!user.CardTemplateId2CollectionInfo.TryGetValue(cardInfo.TemplateId, out collection)) {
				collection = new CollectionInfo();
				user.CardTemplateId2CollectionInfo.Add(cardInfo.TemplateId, collection);
			}
			if (cardInfo.Awakened) {
				collection.Awakened = true;
			} else {
				collection.Unawakened = true;
			}
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_ADD, msg);
	}

	/// <summary>
	/// Removes the cards from the bag and from storage.
	/// </summary>
	static void OnDeleteCard(pb.card.S_DEL msg) {
		var user = Data.PlayerDataMgr.User;
		for (int i = 0; i < msg.card_id.Count; i++) {
			user.CardId2BagCardInfo.Remove(msg.card_id[i]);
			user.CardId2StorageCardInfo.Remove(msg.card_id[i]);
			user.CardId2New.Remove(msg.card_id[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_DEL, msg);
	}

	/// <summary>
	/// Replaces (or puts) the given cards in the bag.
	/// </summary>
	static void OnUpdateCard(pb.card.S_UPDATE msg) {
		for (int i = 0; i < msg.card.Count; i++) {
			PutCard(Data.PlayerDataMgr.User.CardId2BagCardInfo, msg.card[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_UPDATE, msg);
	}

	/// <summary>
	/// Replaces (or puts) the given cards in storage.
	/// </summary>
	static void OnUpdateStorageCard(pb.card.S_STORAGE_UPDATE msg) {
		for (int i = 0; i < msg.card.Count; i++) {
			PutCard(Data.PlayerDataMgr.User.CardId2StorageCardInfo, msg.card[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_STORAGE_UPDATE, msg);
	}

	/// <summary>
	/// Panels keep the CardInfo they show (the bag's selected card): a card already held takes the new values in place.
	/// </summary>
	static void PutCard(Dictionary<int, CardInfo> id2Card, pb.common.Card pbCard) {
		CardInfo card = BuildCard(pbCard), old;
		if (!id2Card.TryGetValue(card.Id, out old)) {
			id2Card[card.Id] = card;
			return;
		}
		old.TemplateId = card.TemplateId; old.Star = card.Star; old.Awakened = card.Awakened; old.Level = card.Level; old.Exp = card.Exp;
		old.Locked = card.Locked; old.BaseAttr = card.BaseAttr; old.ExtraAttr = card.ExtraAttr; old.Spell1Level = card.Spell1Level;
		old.Spell2Level = card.Spell2Level; old.Spell3Level = card.Spell3Level; old.RuneSlotId2RuneInfo = card.RuneSlotId2RuneInfo;
	}

	/// <summary>
	/// The card's new lock state arrives in CARD_S_UPDATE before this reply.
	/// </summary>
	static void OnLockCard(pb.card.S_SET_LOCK msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_SET_LOCK, msg);
	}

	/// <summary>
	/// Awaken, power-up, evolve and fusion replies carry no card data: the changed, removed and new
	/// cards arrive in CARD_S_UPDATE / CARD_S_DEL / CARD_S_ADD (and USER_S_* updates) before them.
	/// </summary>
	static void OnAwakenCard(pb.card.S_AWAKEN msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_AWAKEN, msg);
	}

	static void OnCardUp(pb.card.S_POWER_UP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_POWER_UP, msg);
	}

	static void OnEvolveCard(pb.card.S_EVOLVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_EVOLVE, msg);
	}

	static void OnFusionCard(pb.card.S_COMBINE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_COMBINE, msg);
	}

	/// <summary>
	/// On OK moves the listed cards from the bag to storage.
	/// </summary>
	static void OnBagCard2Storage(pb.card.S_BAG_TO_STORAGE msg) {
		if (msg.error_code == pb.card.S_BAG_TO_STORAGE.ERROR_CODE.OK) {
			MoveCard(msg.card, Data.PlayerDataMgr.User.CardId2BagCardInfo, Data.PlayerDataMgr.User.CardId2StorageCardInfo);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_BAG_TO_STORAGE, msg);
	}

	/// <summary>
	/// On OK moves the listed cards from storage to the bag.
	/// </summary>
	static void OnStorageCard2Bag(pb.card.S_STORAGE_TO_BAG msg) {
		if (msg.error_code == pb.card.S_STORAGE_TO_BAG.ERROR_CODE.OK) {
			MoveCard(msg.card, Data.PlayerDataMgr.User.CardId2StorageCardInfo, Data.PlayerDataMgr.User.CardId2BagCardInfo);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CARD_S_STORAGE_TO_BAG, msg);
	}
	#endregion

	#region 召唤
	/// <summary>
	/// The summoned card and the spent scrolls/pieces/gold arrive in CARD_S_ADD and USER_S_*
	/// updates before these replies.
	/// </summary>
	static void OnScrollSummon(pb.summon.S_SUMMON_SCROLL msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SUMMON_S_SUMMON_SCROLL, msg);
	}

	static void OnPieceSummon(pb.summon.S_SUMMON_PIECE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SUMMON_S_SUMMON_PIECE, msg);
	}

	/// <summary>
	/// The message holds every stone-summon list, so it replaces them.
	/// </summary>
	static void OnStoneSummonUpdate(pb.summon.S_STONE_LIST_UPDATE msg) {
		Data.PlayerDataMgr.User.StoneSummonList = BuildStoneSummonList(msg.stone_list);
		ProtocolEvent.Dispatch(pb.OPCODE.SUMMON_S_STONE_LIST_UPDATE, msg);
	}

	static void OnScrollFusion(pb.summon.S_COMBINE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SUMMON_S_COMBINE, msg);
	}
	#endregion

	#region 符文
	/// <summary>
	/// New runes go into the rune bag, marked new.
	/// </summary>
	static void OnAddRune(pb.rune.S_ADD msg) {
		for (int i = 0; i < msg.rune.Count; i++) {
			AddBagRune(BuildRune(msg.rune[i]));
			Data.PlayerDataMgr.User.RuneId2New[msg.rune[i].id] = true;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_ADD, msg);
	}

	static void OnDeleteRune(pb.rune.S_DEL msg) {
		for (int i = 0; i < msg.rune_id.Count; i++) {
			RemoveBagRune(msg.rune_id[i]);
			Data.PlayerDataMgr.User.RuneId2New.Remove(msg.rune_id[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_DEL, msg);
	}

	/// <summary>
	/// Replaces the given bag runes; a rune whose type changed moves to its new type.
	/// </summary>
	static void OnUpdateRune(pb.rune.S_UPDATE msg) {
		for (int i = 0; i < msg.rune.Count; i++) {
			RemoveBagRune(msg.rune[i].id);
			AddBagRune(BuildRune(msg.rune[i]));
		}
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_UPDATE, msg);
	}

	/// <summary>
	/// Rune replies carry no rune data: the sold, engraved, removed or strengthened rune arrives in
	/// RUNE_S_DEL / RUNE_S_ADD / RUNE_S_UPDATE, and an engraved rune with its card in
	/// CARD_S_UPDATE or CARD_S_STORAGE_UPDATE, before them.
	/// </summary>
	static void OnSellRune(pb.rune.S_SELL msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_SELL, msg);
	}

	static void OnEngraveRune(pb.rune.S_ENGRAVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_ENGRAVE, msg);
	}

	static void OnRemoveRune(pb.rune.S_REMOVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_REMOVE, msg);
	}

	static void OnStorageRemoveRune(pb.rune.S_STORAGE_REMOVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_STORAGE_REMOVE, msg);
	}

	static void OnEngravedRuneUp(pb.rune.S_CARD_POWER_UP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_CARD_POWER_UP, msg);
	}

	static void OnStorageEngravedRuneUp(pb.rune.S_STORAGE_CARD_POWER_UP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_STORAGE_CARD_POWER_UP, msg);
	}

	static void OnBagRuneUp(pb.rune.S_POWER_UP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_POWER_UP, msg);
	}

	static void OnEngravedRunePrefixTransform(pb.rune.S_CARD_TRANSFORM_PREFIX msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_CARD_TRANSFORM_PREFIX, msg);
	}

	static void OnStorageEngravedRunePrefixTransform(pb.rune.S_STORAGE_CARD_TRANSFORM_PREFIX msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_STORAGE_CARD_TRANSFORM_PREFIX, msg);
	}

	static void OnBagRunePrefixTransform(pb.rune.S_TRANSFORM_PREFIX msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.RUNE_S_TRANSFORM_PREFIX, msg);
	}
	#endregion

	#region 新手引导
	/// <summary>
	/// Starts the triggered newbie group at step 1, as the GM ".newbie" command does.
	/// </summary>
	static void OnNewbieGroupTrigger(pb.newbie.S_GROUP_TRIGGER msg) {
		Data.PlayerDataMgr.User.Newbie.NewbieGroupId = msg.group_id;
		Data.PlayerDataMgr.User.Newbie.NewbieStepId = 1;
		ProtocolEvent.Dispatch(pb.OPCODE.NEWBIE_S_GROUP_TRIGGER, msg);
	}
	#endregion

	#region 聊天
	/// <summary>
	/// On success the chat server has put the player in a general channel (channel_number).
	/// </summary>
	static void OnChatAuthSession(pb.chat.S_AUTH_SESSION msg) {
		if (msg.result == pb.chat.S_AUTH_SESSION.ErrorCode.Ok) {
			EnterGeneralChannel(msg.channel_number);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_AUTH_SESSION, msg);
	}

	static void OnChatChannelJoin(pb.chat.S_JOIN_CHANNEL msg) {
		if (msg.error_code == pb.chat.S_JOIN_CHANNEL.ERROR_CODE.E_SUCCESS) {
			EnterGeneralChannel(msg.channel_number);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_JOIN_CHANNEL, msg);
	}

	/// <summary>
	/// General-channel lines; text from a blocked player is dropped.
	/// </summary>
	static void OnChatChannelMessage(pb.chat.S_CHANNEL_MESSAGE msg) {
		for (int i = 0; i < msg.message.Count; i++) {
			var chatMsg = BuildChatMessage(msg.message[i], ChatMessageType.general_text, false);
			if (chatMsg == null || (chatMsg.Type == ChatMessageType.general_text && Data.PlayerDataMgr.Chat.FilterPlayerList.Contains(chatMsg.UserId))) {
				continue;
			}
			AddGeneralChatMessage(chatMsg);
			AddMiniChatMessage(chatMsg);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_CHANNEL_MESSAGE, msg);
	}

	static void OnChatGuildMessage(pb.chat.S_GUILD_MESSAGE msg) {
		for (int i = 0; i < msg.message.Count; i++) {
			var chatMsg = BuildChatMessage(msg.message[i], ChatMessageType.guild_text, false);
			if (chatMsg != null) {
				AddGuildChatMessage(chatMsg);
				AddMiniChatMessage(chatMsg);
			}
		}
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_GUILD_MESSAGE, msg);
	}

	/// <summary>
	/// The guild channel is entered: its history is shown as history lines after the notice.
	/// </summary>
	static void OnChatEnterGuildChannel(pb.chat.S_ENTER_GUILD_CHANNEL msg) {
		Data.PlayerDataMgr.Chat.IsGuildChannelEntered = true;
		Data.PlayerDataMgr.Chat.GuildMessageList.Clear();
		for (int i = 0; i < msg.history.Count; i++) {
			var chatMsg = BuildChatMessage(msg.history[i], ChatMessageType.guild_text, true);
			if (chatMsg != null) {
				AddGuildChatMessage(chatMsg);
			}
		}
		AddGuildChatMessage(new ChatMessage { Type = ChatMessageType.enter_guild_channel });
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_ENTER_GUILD_CHANNEL, msg);
	}

	static void OnChatLeaveGuildChannel(pb.chat.S_LEAVE_GUILD_CHANNEL msg) {
		Data.PlayerDataMgr.Chat.IsGuildChannelEntered = false;
		Data.PlayerDataMgr.Chat.GuildMessageList.Clear();
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_LEAVE_GUILD_CHANNEL, msg);
	}

	static void OnChatPong(pb.chat.S_PONG msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.CHAT_S_PONG, msg);
	}

	/// <summary>
	/// Appends a line to the general chat (keeping the newest chat_history_max_count) and shows it
	/// in an open general chat table.
	/// </summary>
	public static void AddGeneralChatMessage(ChatMessage chatMsg) {
		AddChatMessage(Data.PlayerDataMgr.Chat.GeneralMessageList, chatMsg);
		GlobalEvent.Dispatch(GameEvent.GeneralChatMsg, chatMsg);
	}

	/// <summary>
	/// Queues a line for the mini chat bar, which takes lines from the front of the list.
	/// </summary>
	public static void AddMiniChatMessage(ChatMessage chatMsg) {
		AddChatMessage(Data.PlayerDataMgr.Chat.MiniMessageList, chatMsg);
	}

	static void AddGuildChatMessage(ChatMessage chatMsg) {
		AddChatMessage(Data.PlayerDataMgr.Chat.GuildMessageList, chatMsg);
		GlobalEvent.Dispatch(GameEvent.GuildChatMsg, chatMsg);
	}

	static void AddChatMessage(List<ChatMessage> chatList, ChatMessage chatMsg) {
		chatList.Add(chatMsg);
		int maxCount = DbcManager.GetConfig().chat_history_max_count;
		if (chatList.Count > maxCount) {
			chatList.RemoveRange(0, chatList.Count - maxCount);
		}
	}

	/// <summary>
	/// A channel number of 0 keeps the current one.
	/// </summary>
	static void EnterGeneralChannel(int channelId) {
		if (channelId > 0) {
			Data.PlayerDataMgr.Chat.ChannelId = channelId;
		}
		var chatMsg = new ChatMessage { Type = ChatMessageType.enter_general_channel, ChannelId = Data.PlayerDataMgr.Chat.ChannelId };
		AddGeneralChatMessage(chatMsg);
		AddMiniChatMessage(chatMsg);
	}

	/// <summary>
	/// Converts a chat-server line; TEXT becomes textType (general or guild text). Returns null for
	/// a type the client does not show.
	/// </summary>
	static ChatMessage BuildChatMessage(pb.chat.MessageData pbMsg, ChatMessageType textType, bool isHistory) {
		ChatMessageType type;
		switch (pbMsg.type) {
			case pb.chat.MESSAGE_TYPE.TEXT: type = textType; break;
			case pb.chat.MESSAGE_TYPE.SUMMON_BORN_STAR_5: type = ChatMessageType.summon_born_star_5; break;
			case pb.chat.MESSAGE_TYPE.CARD_STAR_MAX: type = ChatMessageType.card_star_max; break;
			case pb.chat.MESSAGE_TYPE.RUNE_LEVEL_MAX: type = ChatMessageType.rune_level_max; break;
			case pb.chat.MESSAGE_TYPE.GAIN_SECRET_ITEM: type = ChatMessageType.gain_secret_ticket; break;
			case pb.chat.MESSAGE_TYPE.OPEN_SECRET: type = ChatMessageType.open_secret; break;
			case pb.chat.MESSAGE_TYPE.TOWER_100_NORMAL: type = ChatMessageType.tower_100_normal_clear; break;
			case pb.chat.MESSAGE_TYPE.TOWER_100_HARD: type = ChatMessageType.tower_100_hard_clear; break;
			case pb.chat.MESSAGE_TYPE.GUILD_BATTLE_START: type = ChatMessageType.guild_battle_start; break;
			case pb.chat.MESSAGE_TYPE.GUILD_BATTLE_VICTORY: type = ChatMessageType.guild_battle_victory; break;
			case pb.chat.MESSAGE_TYPE.GUILD_BATTLE_DEFEATED: type = ChatMessageType.guild_battle_defeated; break;
			case pb.chat.MESSAGE_TYPE.GUILD_DUEL_START: type = ChatMessageType.guild_duel_start; break;
			case pb.chat.MESSAGE_TYPE.GUILD_DUEL_WIN: type = ChatMessageType.guild_duel_win; break;
			case pb.chat.MESSAGE_TYPE.GUILD_DUEL_LOSE: type = ChatMessageType.guild_duel_lose; break;
			case pb.chat.MESSAGE_TYPE.GUILD_DUEL_DRAW: type = ChatMessageType.guild_duel_draw; break;
			default: return null;
		}
		return new ChatMessage {
			Type = type,
			IsHistory = isHistory,
			ChannelId = Data.PlayerDataMgr.Chat.ChannelId,
			UserId = pbMsg.user_id,
			UserName = pbMsg.user_name,
			TimeUtc = pbMsg.time_utc,
			Text = pbMsg.content,
			Card = new ChatCard { TemplateId = pbMsg.card_template_id, Awakened = pbMsg.card_awakened },
			Rune = pbMsg.rune == null ? null : BuildRuneData(pbMsg.rune),
			OpponentGuildName = pbMsg.opponent_guild_name,
			GuildDuelMemberName = pbMsg.guild_duel_member_name,
			GuildDuelRivalName = pbMsg.guild_duel_rival_name,
		};
	}
	#endregion

	#region 数据更新
	static void UpdateScroll(List<pb.common.ScrollInfo> pbScrollList) {
		for (int i = 0; i < pbScrollList.Count; i++) {
			Data.PlayerDataMgr.User.ScrollType2Count[pbScrollList[i].type] = pbScrollList[i].number;
		}
	}

	static void UpdatePiece(List<pb.common.PieceInfo> pbPieceList) {
		for (int i = 0; i < pbPieceList.Count; i++) {
			Data.PlayerDataMgr.User.CardTemplateId2PieceCount[pbPieceList[i].template_id] = pbPieceList[i].number;
		}
	}

	static void UpdateSecretTicket(List<pb.common.SecretTicket> pbTicketList) {
		for (int i = 0; i < pbTicketList.Count; i++) {
			Data.PlayerDataMgr.User.CardTemplateId2SecretTicketCount[pbTicketList[i].card_template] = pbTicketList[i].count;
		}
	}

	static void UpdateEssence(List<pb.common.EssenceInfo> pbEssenceList) {
		for (int i = 0; i < pbEssenceList.Count; i++) {
			Dictionary<commdef.ESSENCE_LEVEL, int> level2Count;
			if (!Data.PlayerDataMgr.User.AwakenMaterialType2Count.TryGetValue(pbEssenceList[i].type, out level2Count)) {
				level2Count = new Dictionary<commdef.ESSENCE_LEVEL, int>();
				Data.PlayerDataMgr.User.AwakenMaterialType2Count.Add(pbEssenceList[i].type, level2Count);
			}
			level2Count[pbEssenceList[i].level] = pbEssenceList[i].number;
		}
	}

	static void UpdateChapter(List<pb.common.ChapterProgress> pbProgressList) {
		for (int i = 0; i < pbProgressList.Count; i++) {
			Data.PlayerDataMgr.User.ChapterId2Progress[pbProgressList[i].chapter_id] = new ChapterProgress { Difficulty = pbProgressList[i].difficulty, Progress = pbProgressList[i].progress };
		}
	}

	static void UpdateDungeon(List<pb.common.DungeonProgress> pbProgressList) {
		for (int i = 0; i < pbProgressList.Count; i++) {
			Data.PlayerDataMgr.User.DungeonType2Progress[pbProgressList[i].dungeon_type] = new DungeonProgress { Progress = pbProgressList[i].progress, ExpiredUtc = pbProgressList[i].expired_utc };
		}
	}

	static List<SecretInfo> BuildSecretInfoList(List<pb.common.SecretOpenInfo> pbSecretList) {
		var secretInfoList = new List<SecretInfo>();
		for (int i = 0; i < pbSecretList.Count; i++) {
			secretInfoList.Add(new SecretInfo { CardTemplateId = pbSecretList[i].card_template_id, ExpiredUtc = pbSecretList[i].expired_time });
		}
		return secretInfoList;
	}

	static List<StoneSummonInfo> BuildStoneSummonList(List<pb.common.StoneSummonList> pbStoneList) {
		var stoneSummonList = new List<StoneSummonInfo>();
		for (int i = 0; i < pbStoneList.Count; i++) {
			stoneSummonList.Add(new StoneSummonInfo { ExpiredUtc = pbStoneList[i].expire_utc, CardTemplateIdList = new List<int>(pbStoneList[i].card_id) });
		}
		return stoneSummonList;
	}

	static void MoveCard(List<int> cardIdList, Dictionary<int, CardInfo> from, Dictionary<int, CardInfo> to) {
		for (int i = 0; i < cardIdList.Count; i++) {
			CardInfo cardInfo;
			if (from.TryGetValue(cardIdList[i], out cardInfo)) {
				from.Remove(cardIdList[i]);
				to[cardIdList[i]] = cardInfo;
			}
		}
	}
	#endregion
}
