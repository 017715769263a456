using System;
using System.Collections.Generic;

public static partial class ServerMessageHandler {
	#region 公会
	/// <summary>
	/// Copies the guild's own fields into the cached guild, leaving members and requests as they are.
	/// </summary>
	public static void SetGuildInfo(pb.common.GuildInfo pbGuildInfo) {
		var guildInfo = Data.PlayerDataMgr.User.GuildInfo;
		guildInfo.Id = pbGuildInfo.guild_id;
		guildInfo.Name = pbGuildInfo.guild_name;
		guildInfo.Level = pbGuildInfo.guild_level;
		guildInfo.Score = pbGuildInfo.guild_score;
		guildInfo.Introduction = pbGuildInfo.guild_introduction;
		guildInfo.Notice = pbGuildInfo.guild_notice;
	}

	/// <summary>
	/// Adds or replaces the given members, keyed by user id.
	/// </summary>
	public static void UpdateGuildMembers(List<pb.common.GuildMemberInfo> pbMemberList) {
		for (int i = 0; i < pbMemberList.Count; i++) {
			Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo[pbMemberList[i].user_id] = BuildGuildMember(pbMemberList[i]);
		}
	}

	/// <summary>
	/// Adds or replaces the given join requests, keyed by user id.
	/// </summary>
	public static void UpdateGuildApplications(List<pb.common.GuildRequestInfo> pbRequestList) {
		for (int i = 0; i < pbRequestList.Count; i++) {
			Data.PlayerDataMgr.User.GuildInfo.UserId2ApplicationInfo[pbRequestList[i].user_id] = BuildGuildApplication(pbRequestList[i]);
		}
	}

	/// <summary>
	/// Adds or replaces guild members' aid cards, keyed by the lending member's user id.
	/// </summary>
	public static void UpdateAidCards(List<pb.common.AidCard> pbAidCardList) {
		for (int i = 0; i < pbAidCardList.Count; i++) {
			Data.PlayerDataMgr.User.UserId2AidCard[pbAidCardList[i].user_id] = BuildAidCard(pbAidCardList[i]);
		}
	}

	static void OnGuildInfoUpdate(pb.guild.S_INFO_UPDATE msg) {
		SetGuildInfo(msg.guild_info);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_INFO_UPDATE, msg);
	}

	static void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg) {
		UpdateGuildMembers(msg.guild_member);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_MEMBER_UPDATE, msg);
	}

	static void OnGuildRemoveApplication(pb.guild.S_REMOVE_REQUEST msg) {
		for (int i = 0; i < msg.user_id.Count; i++) {
			Data.PlayerDataMgr.User.GuildInfo.UserId2ApplicationInfo.Remove(msg.user_id[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REMOVE_REQUEST, msg);
	}

	static void OnGuildRemoveApplicationAll(pb.guild.S_REMOVE_REQUEST_ALL msg) {
		Data.PlayerDataMgr.User.GuildInfo.UserId2ApplicationInfo.Clear();
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REMOVE_REQUEST_ALL, msg);
	}

	static void OnGuildAddApplication(pb.guild.S_ADD_REQUEST msg) {
		UpdateGuildApplications(msg.guild_request);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_ADD_REQUEST, msg);
	}

	static void OnGuildRemoveMember(pb.guild.S_REMOVE_MEMBER msg) {
		for (int i = 0; i < msg.user_id.Count; i++) {
			Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Remove(msg.user_id[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REMOVE_MEMBER, msg);
	}

	static void OnGuildAddMember(pb.guild.S_ADD_MEMBER msg) {
		UpdateGuildMembers(msg.guild_member);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_ADD_MEMBER, msg);
	}

	/// <summary>
	/// Search, query, recommend, apply and cancel replies describe other guilds; the guild list
	/// panels read them from the message.
	/// </summary>
	static void OnGuildSearch(pb.guild.S_SEARCH msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_SEARCH, msg);
	}

	static void OnGuildQuery(pb.guild.S_QUERY_GUILD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_GUILD, msg);
	}

	static void OnReqRecommendGuild(pb.guild.S_REQUEST_RECOMMEND_GUILD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REQUEST_RECOMMEND_GUILD, msg);
	}

	static void OnGuildApply(pb.guild.S_APPLY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_APPLY, msg);
	}

	static void OnGuildCancelApply(pb.guild.S_CANCEL_APPLY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_CANCEL_APPLY, msg);
	}

	/// <summary>
	/// The management replies below carry only a result; the data they change arrives first in the
	/// info, member, request and enter/leave pushes.
	/// </summary>
	static void OnMakeGuild(pb.guild.S_MAKE_GUILD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_MAKE_GUILD, msg);
	}

	static void OnModifyGuildIntroduction(pb.guild.S_MODIFY_INTRODUCTION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_MODIFY_INTRODUCTION, msg);
	}

	static void OnModifyGuildNotice(pb.guild.S_MODIFY_NOTICE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_MODIFY_NOTICE, msg);
	}

	static void OnGuildRefuseApplication(pb.guild.S_REFUSE_REQUEST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REFUSE_REQUEST, msg);
	}

	static void OnGuildRefuseApplicationAll(pb.guild.S_REFUSE_REQUEST_ALL msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_REFUSE_REQUEST_ALL, msg);
	}

	static void OnGuildAgreeApplication(pb.guild.S_AGREE_REQUEST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_AGREE_REQUEST, msg);
	}

	static void OnGuildDeleteMember(pb.guild.S_DELETE_MEMBER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_DELETE_MEMBER, msg);
	}

	static void OnGuildAppointLeader(pb.guild.S_APPOINT_LEADER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_APPOINT_LEADER, msg);
	}

	static void OnGuildAppointViceLeader(pb.guild.S_APPOINT_VICE_LEADER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_APPOINT_VICE_LEADER, msg);
	}

	static void OnGuildDisband(pb.guild.S_DISBAND msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_DISBAND, msg);
	}

	static void OnQuitGuild(pb.guild.S_QUIT msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUIT, msg);
	}

	/// <summary>
	/// The player joined or made a guild: the cached guild is rebuilt from the message.
	/// </summary>
	static void OnEnterGuild(pb.guild.S_ENTER_GUILD msg) {
		Data.PlayerDataMgr.User.GuildInfo = new GuildInfo();
		SetGuildInfo(msg.guild_info);
		UpdateGuildMembers(msg.guild_member);
		UpdateGuildApplications(msg.guild_request);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_ENTER_GUILD, msg);
	}

	/// <summary>
	/// The player quit, was removed or the guild was disbanded: guild, aid cards and guild battle
	/// state are dropped (Id 0 means no guild); the weekly settle time is kept.
	/// </summary>
	static void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg) {
		Data.PlayerDataMgr.User.GuildInfo = new GuildInfo();
		Data.PlayerDataMgr.User.UserId2AidCard.Clear();
		Data.PlayerDataMgr.GuildBattle = new GuildBattleData { WeeklySettleEndUtc = Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc };
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_LEAVE_GUILD, msg);
	}

	static void OnBattleAidUpdate(pb.guild.S_AID_UPDATE msg) {
		UpdateAidCards(msg.aid_card);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_AID_UPDATE, msg);
	}

	static void OnBattleAidAdd(pb.guild.S_AID_ADD msg) {
		UpdateAidCards(msg.aid_card);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_AID_ADD, msg);
	}

	static void OnBattleAidRemove(pb.guild.S_AID_REMOVE msg) {
		for (int i = 0; i < msg.user_id.Count; i++) {
			Data.PlayerDataMgr.User.UserId2AidCard.Remove(msg.user_id[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_AID_REMOVE, msg);
	}

	static void OnBattleAidClear(pb.guild.S_AID_CLEAR msg) {
		Data.PlayerDataMgr.User.UserId2AidCard.Clear();
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_AID_CLEAR, msg);
	}
	#endregion

	#region 公会战
	/// <summary>
	/// The enemy building owned by the given user in the current fight, or null when there is none.
	/// </summary>
	public static GuildBattleBuildingInfo GetGuildBattleBuildingInfo(long userId) {
		var buildingInfoList = Data.PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.BattleBuildingInfoList;
		for (int i = 0; i < buildingInfoList.Count; i++) {
			if (buildingInfoList[i].UserId == userId) {
				return buildingInfoList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A building's look follows its flags and remaining hp (hundredths of a percent): left, ruin at
	/// 0, red up to a third, yellow up to two thirds, green above.
	/// </summary>
	static GuildBattleBuildingState BuildGuildBattleBuildingState(GuildBattleBuildingInfo buildingInfo) {
		if (buildingInfo.LeftFromBattle) {
			return GuildBattleBuildingState.left;
		}
		if (buildingInfo.HpRate <= 0) {
			return GuildBattleBuildingState.ruin;
		}
		if (buildingInfo.HpRate <= 3333) {
			return GuildBattleBuildingState.red;
		}
		if (buildingInfo.HpRate <= 6666) {
			return GuildBattleBuildingState.yellow;
		}
		return GuildBattleBuildingState.green;
	}

	/// <summary>
	/// During the fighting period a guild without an opponent has not opened battle; with one, it
	/// may declare the win once the destroyed share reaches the victory share, else surrender.
	/// </summary>
	static GuildBattleState BuildGuildBattleState(commdef.GUILD_BATTLE_STATE state, GuildBattleInfo.FightInfo fight) {
		switch (state) {
			case commdef.GUILD_BATTLE_STATE.GBS_ENROLL:
				return GuildBattleState.enroll;
			case commdef.GUILD_BATTLE_STATE.GBS_SETTLE:
				return GuildBattleState.weekly_settle;
			case commdef.GUILD_BATTLE_STATE.GBS_FIGHTIING:
				if (fight.EnemyGuildId == 0) {
					return GuildBattleState.not_startup;
				}
				return fight.HpRateCurrent >= fight.HpRateVictory ? GuildBattleState.can_settle : GuildBattleState.can_surrender;
			default:
				return GuildBattleState.not_startup;
		}
	}

	static GuildBattleBuildingInfo BuildGuildBattleBuilding(pb.guild.Building pbBuilding) {
		var buildingInfo = new GuildBattleBuildingInfo {
			UserId = pbBuilding.id,
			UserName = pbBuilding.name,
			UserLevel = pbBuilding.level,
			UserArenaLevel = pbBuilding.arena_level,
			ExtraGuildPointReward = pbBuilding.extra_guild_point,
			HpRate = pbBuilding.hp_rate,
			BeingAttackedByOther = pbBuilding.being_attacked_by_other,
			AttackedBySelf = pbBuilding.attacked_by_self,
			LeftFromBattle = pbBuilding.left_from_battle,
		};
		buildingInfo.State = BuildGuildBattleBuildingState(buildingInfo);
		return buildingInfo;
	}

	static GuildBattleInfo.FightInfo BuildGuildBattleFight(pb.guild.BattleInfo pbBattleInfo) {
		var fight = new GuildBattleInfo.FightInfo {
			SelfJoinedFight = pbBattleInfo.self_joined_battle,
			SelfRemainFightTimes = pbBattleInfo.self_remain_attack_num,
			EnemyGuildId = pbBattleInfo.opponent_guild_id,
			EnemyGuildName = pbBattleInfo.opponent_guild_name,
			EnemyGuildScore = pbBattleInfo.opponent_guild_score,
			HpRateVictory = pbBattleInfo.hp_rate_victory,
			HpRateCurrent = pbBattleInfo.hp_rate_current,
			StartUtc = pbBattleInfo.start_utc,
			EndUtc = pbBattleInfo.end_utc,
		};
		for (int i = 0; i < pbBattleInfo.building.Count; i++) {
			fight.BattleBuildingInfoList.Add(BuildGuildBattleBuilding(pbBattleInfo.building[i]));
		}
		return fight;
	}

	static GuildHistoryRank BuildGuildHistoryRank(pb.guild.GuildBattleHistory pbHistory) {
		return new GuildHistoryRank {
			GuildLevel = pbHistory.guild_level,
			Rank = pbHistory.rank,
			RankRate = pbHistory.rank_rate,
			GuildScore = pbHistory.guild_score,
			AttackVictoryCount = pbHistory.attack_victory_count,
			TotalAttackCount = pbHistory.total_attack_count,
			DefenseVictoryCount = pbHistory.defense_victory_count,
			TotalDefenseCount = pbHistory.total_defense_count,
		};
	}

	/// <summary>
	/// Replaces the whole guild battle state; no battle_info means there is no current fight.
	/// </summary>
	static void OnGetGuildBattleInfo(pb.guild.S_GET_BATTLE_INFO msg) {
		var battleInfo = Data.PlayerDataMgr.GuildBattle.BattleInfo;
		battleInfo.IsEnrolled = msg.is_enrolled;
		battleInfo.SettleExpiredUtc = msg.settle_expire_time;
		battleInfo.EnrollExpiredUtc = msg.enroll_expire_time;
		battleInfo.BattleChance = msg.battle_chance;
		battleInfo.NextBattleChanceUtc = msg.next_battle_chance_utc;
		battleInfo.BaseDefenser = msg.base_defenser;
		battleInfo.CurrentFight = msg.battle_info == null ? new GuildBattleInfo.FightInfo() : BuildGuildBattleFight(msg.battle_info);
		battleInfo.State = BuildGuildBattleState(msg.state, battleInfo.CurrentFight);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_GET_BATTLE_INFO, msg);
	}

	/// <summary>
	/// Applies the fields that are present; a fight in progress switches between surrender and
	/// declare-win as the destroyed share crosses the victory share.
	/// </summary>
	static void OnGuildBattleInfoUpdate(pb.guild.S_BATTLE_INFO_UPDATE msg) {
		var battleInfo = Data.PlayerDataMgr.GuildBattle.BattleInfo;
		if (msg.hp_rate_currentSpecified) {
			battleInfo.CurrentFight.HpRateCurrent = msg.hp_rate_current;
		}
		if (msg.self_remain_attack_numSpecified) {
			battleInfo.CurrentFight.SelfRemainFightTimes = msg.self_remain_attack_num;
		}
		if (msg.battle_chanceSpecified) {
			battleInfo.BattleChance = msg.battle_chance;
		}
		if (msg.next_battle_chance_utcSpecified) {
			battleInfo.NextBattleChanceUtc = msg.next_battle_chance_utc;
		}
		if (battleInfo.State == GuildBattleState.can_surrender || battleInfo.State == GuildBattleState.can_settle) {
			battleInfo.State = BuildGuildBattleState(commdef.GUILD_BATTLE_STATE.GBS_FIGHTIING, battleInfo.CurrentFight);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BATTLE_INFO_UPDATE, msg);
	}

	/// <summary>
	/// Carries nothing: the guild battle panel asks for the battle info again.
	/// </summary>
	static void OnGuildBattleStateUpdate(pb.guild.S_BATTLE_STATE_UPDATE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, msg);
	}

	/// <summary>
	/// Applies the present fields to the building with this id; an unknown id changes nothing.
	/// </summary>
	static void OnGuildBattleBuildingUpdate(pb.guild.S_BUILDING_UPDATE msg) {
		var buildingInfo = GetGuildBattleBuildingInfo(msg.id);
		if (buildingInfo != null) {
			if (msg.hp_rateSpecified) {
				buildingInfo.HpRate = msg.hp_rate;
			}
			if (msg.being_attacked_by_otherSpecified) {
				buildingInfo.BeingAttackedByOther = msg.being_attacked_by_other;
			}
			if (msg.attacked_by_selfSpecified) {
				buildingInfo.AttackedBySelf = msg.attacked_by_self;
			}
			if (msg.left_from_battleSpecified) {
				buildingInfo.LeftFromBattle = msg.left_from_battle;
			}
			buildingInfo.State = BuildGuildBattleBuildingState(buildingInfo);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BUILDING_UPDATE, msg);
	}

	static void OnGuildDefenseUpdate(pb.guild.S_DEFENSE_UPDATE msg) {
		Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1 = BuildFormation(msg.round_1);
		Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2 = BuildFormation(msg.round_2);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_DEFENSE_UPDATE, msg);
	}

	static void OnSetGuildDefense(pb.guild.S_SET_DEFENSE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_SET_DEFENSE, msg);
	}

	static void OnGuildBattleEnroll(pb.guild.S_BATTLE_ENROLL msg) {
		if (msg.error_code == pb.guild.S_BATTLE_ENROLL.ERROR_CODE.OK) {
			Data.PlayerDataMgr.GuildBattle.BattleInfo.IsEnrolled = true;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BATTLE_ENROLL, msg);
	}

	static void OnGuildBattleSetAutoEnroll(pb.guild.S_SET_ENROLL_AUTO_RENEW msg) {
		if (msg.error_code == pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.OK) {
			Data.PlayerDataMgr.GuildBattle.AutoEnroll = msg.auto_renew;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_SET_ENROLL_AUTO_RENEW, msg);
	}

	static void OnGuildBattleGetBattleMember(pb.guild.S_GET_BATTLE_MEMBER msg) {
		Data.PlayerDataMgr.GuildBattle.AutoEnroll = msg.enroll_auto_renew;
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_GET_BATTLE_MEMBER, msg);
	}

	/// <summary>
	/// Formation, record, contribution, rank and killed-card queries are read from the message by
	/// the panel that asked.
	/// </summary>
	static void OnGuildBattleQueryMemberFormation(pb.guild.S_QUERY_MEMBER_FORMATION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_MEMBER_FORMATION, msg);
	}

	static void OnGuildBattleQueryRivalFormation(pb.guild.S_QUERY_RIVAL_FORMATION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, msg);
	}

	static void OnGuildBattleQueryOffenseLog(pb.guild.S_QUERY_USER_ATTACK_RECORD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_USER_ATTACK_RECORD, msg);
	}

	static void OnGuildBattleQueryDefenseLog(pb.guild.S_QUERY_USER_DEFENSE_RECORD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_USER_DEFENSE_RECORD, msg);
	}

	static void OnGuildBattleQueryBattleHistory(pb.guild.S_QUERY_GUILD_BATTLE_HISTORY msg) {
		Data.PlayerDataMgr.GuildBattle.CurrentRank = BuildGuildHistoryRank(msg.current_rank);
		Data.PlayerDataMgr.GuildBattle.LastWeekRank = BuildGuildHistoryRank(msg.last_week_rank);
		Data.PlayerDataMgr.GuildBattle.HighestRank = BuildGuildHistoryRank(msg.highest_rank);
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_HISTORY, msg);
	}

	static void OnGuildBattleQueryGuildAttackLog(pb.guild.S_QUERY_GUILD_ATTACK_RECORD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_GUILD_ATTACK_RECORD, msg);
	}

	static void OnGuildBattleQueryGuildDefenseLog(pb.guild.S_QUERY_GUILD_DEFENSE_RECORD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_GUILD_DEFENSE_RECORD, msg);
	}

	static void OnGuildBattleQueryGuildBattleLog(pb.guild.S_QUERY_GUILD_BATTLE_SUMMRAY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY, msg);
	}

	static void OnGuildBattleQueryMemberContribution(pb.guild.S_QUERY_MEMBER_CONTRIBUTION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_MEMBER_CONTRIBUTION, msg);
	}

	static void OnGuildBattleQueryGuildRank(pb.guild.S_QUERY_RANK msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_RANK, msg);
	}

	static void OnGuildBattleQueryKilledCard(pb.guild.S_QUERY_KILLED_CARD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_QUERY_KILLED_CARD, msg);
	}

	/// <summary>
	/// Open, surrender and declare-win replies carry only a result; the new state follows in a
	/// state update or the battle info.
	/// </summary>
	static void OnGuildBattleStartup(pb.guild.S_OPEN_BATTLE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_OPEN_BATTLE, msg);
	}

	static void OnGuildBattleSurrender(pb.guild.S_SURRENDER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_SURRENDER, msg);
	}

	static void OnGuildBattleDeclareWin(pb.guild.S_DECLARE_WIN msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_DECLARE_WIN, msg);
	}

	static void OnGuildBattleStartupNotify(pb.guild.S_BATTLE_OPEN_NOTIFY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BATTLE_OPEN_NOTIFY, msg);
	}

	/// <summary>
	/// The fight is over; the guild's score becomes the one the result reports.
	/// </summary>
	static void OnGuildBattleResultNotify(pb.guild.S_BATTLE_END_NOTIFY msg) {
		Data.PlayerDataMgr.User.GuildInfo.Score = msg.current_guild_score;
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_BATTLE_END_NOTIFY, msg);
	}

	/// <summary>
	/// Guild battle is closed until end_utc; panels use the time for their countdown.
	/// </summary>
	static void OnGuildBattleSettleStart(pb.guild.S_WEEKLY_SETTLE_START msg) {
		Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc = msg.end_utc;
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, msg);
	}

	/// <summary>
	/// Guild battle opens again; a weekly reward, when given, is shown by the city's next popup
	/// chain.
	/// </summary>
	static void OnGuildBattleSettleEnd(pb.guild.S_WEEKLY_SETTLE_END msg) {
		Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc = 0;
		if (msg.guild_battle_settle != null) {
			Data.PlayerDataMgr.User.WeeklyGuildBattleRewardInfo = new WeeklyGuildBattleRewardInfo {
				Level = msg.guild_battle_settle.level,
				SummonStoneReward = msg.guild_battle_settle.summon_stone_reward,
				ContributionRate = msg.guild_battle_settle.contribution_rate,
			};
		}
		ProtocolEvent.Dispatch(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_END, msg);
	}
	#endregion

	#region 商店
	/// <summary>
	/// Records bought counts and refresh times of limited shop slots (glory, pay, guild), keyed by
	/// slot; slots not listed keep their record.
	/// </summary>
	public static void UpdateShopBuyLimit(Dictionary<int, ShopBuyLimitInfo> slotId2BuyLimitInfo, List<pb.common.ShopSlotInfo> pbSlotInfoList) {
		for (int i = 0; i < pbSlotInfoList.Count; i++) {
			slotId2BuyLimitInfo[pbSlotInfoList[i].slot] = new ShopBuyLimitInfo {
				BoughtTimes = pbSlotInfoList[i].current_buy_times,
				RefreshUtc = pbSlotInfoList[i].refresh_utc,
			};
		}
	}

	/// <summary>
	/// Records the levels of the listed techs (glory or guild).
	/// </summary>
	public static void UpdateTechLevel(Dictionary<int, int> techId2Level, List<pb.common.TechInfo> pbTechInfoList) {
		for (int i = 0; i < pbTechInfoList.Count; i++) {
			techId2Level[pbTechInfoList[i].tech_id] = pbTechInfoList[i].level;
		}
	}

	/// <summary>
	/// A locked slot has no goods (Goods stays null).
	/// </summary>
	static MagicShopCellInfo BuildMagicShopCell(pb.shop.MagicShopSlot pbSlot) {
		var cellInfo = new MagicShopCellInfo { State = pbSlot.state };
		if (pbSlot.goods != null) {
			cellInfo.Goods = new MagicShopGoods {
				Type = pbSlot.goods.type,
				Price = pbSlot.goods.price,
				CardTemplateId = pbSlot.goods.card_template_id,
				Scroll = pbSlot.goods.scroll == null ? null : new ScrollInfo { Type = pbSlot.goods.scroll.type, Count = pbSlot.goods.scroll.number },
				Rune = pbSlot.goods.rune == null ? null : BuildRuneData(pbSlot.goods.rune),
			};
		}
		return cellInfo;
	}

	/// <summary>
	/// The magic shop refreshed on the server; the list is asked for again the next time it is shown.
	/// </summary>
	static void OnMagicShopRefreshNotify(pb.shop.S_MAGIC_SHOP_REFRESH_NOTIFY msg) {
		Data.PlayerDataMgr.User.MagicShopRefresh = true;
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_MAGIC_SHOP_REFRESH_NOTIFY, msg);
	}

	/// <summary>
	/// Replaces the whole magic shop.
	/// </summary>
	static void OnGetMagicShopList(pb.shop.S_LIST_MAGIC_SHOP msg) {
		var magicShopInfo = Data.PlayerDataMgr.User.MagicShopInfo;
		magicShopInfo.RefreshUtc = msg.refresh_utc;
		magicShopInfo.SlotId2ShopCellInfo.Clear();
		for (int i = 0; i < msg.slot_info.Count; i++) {
			magicShopInfo.SlotId2ShopCellInfo[msg.slot_info[i].slot] = BuildMagicShopCell(msg.slot_info[i]);
		}
		Data.PlayerDataMgr.User.MagicShopRefresh = false;
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_LIST_MAGIC_SHOP, msg);
	}

	static void OnRefreshMagicShop(pb.shop.S_REFRESH_MAGIC_SHOP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_REFRESH_MAGIC_SHOP, msg);
	}

	static void OnMagicShopUnlock(pb.shop.S_MAGIC_SHOP_UNLOCK msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_MAGIC_SHOP_UNLOCK, msg);
	}

	static void OnMagicShopBuy(pb.shop.S_MAGIC_SHOP_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_MAGIC_SHOP_BUY, msg);
	}

	/// <summary>
	/// Replaces the listed slots (bought, unlocked or refreshed).
	/// </summary>
	static void OnMagicShopUpdate(pb.shop.S_MAGIC_SHOP_UPDATE msg) {
		for (int i = 0; i < msg.slot_info.Count; i++) {
			Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo[msg.slot_info[i].slot] = BuildMagicShopCell(msg.slot_info[i]);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, msg);
	}

	static void OnGloryShopBuy(pb.shop.S_GLORY_SHOP_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GLORY_SHOP_BUY, msg);
	}

	static void OnGloryShopUpdate(pb.shop.S_GLORY_SHOP_UPDATE msg) {
		UpdateShopBuyLimit(Data.PlayerDataMgr.User.SlotId2GloryShopBuyLimitInfo, msg.glory_shop_info);
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GLORY_SHOP_UPDATE, msg);
	}

	static void OnGloryTechBuy(pb.shop.S_TECH_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_TECH_BUY, msg);
	}

	static void OnGloryTechUpdate(pb.shop.S_TECH_UPDATE msg) {
		UpdateTechLevel(Data.PlayerDataMgr.User.GloryTechId2Level, msg.tech_info);
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_TECH_UPDATE, msg);
	}

	/// <summary>
	/// The diamond shop's buy reply; the goods arrive in the user update.
	/// </summary>
	static void OnDiamondShopUpdate(pb.shop.S_DIAMOND_SHOP_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_DIAMOND_SHOP_BUY, msg);
	}

	static void OnPayShopUpdate(pb.shop.S_PAY_SHOP_UPDATE msg) {
		UpdateShopBuyLimit(Data.PlayerDataMgr.User.SlotId2PayShopBuyLimitInfo, msg.pay_shop_info);
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_PAY_SHOP_UPDATE, msg);
	}

	static void OnGuildShopUpdate(pb.shop.S_GUILD_SHOP_UPDATE msg) {
		UpdateShopBuyLimit(Data.PlayerDataMgr.User.SlotId2GuildShopBuyLimitInfo, msg.guild_shop_info);
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GUILD_SHOP_UPDATE, msg);
	}

	static void OnGuildTechUpdate(pb.shop.S_GUILD_TECH_UPDATE msg) {
		UpdateTechLevel(Data.PlayerDataMgr.User.GuildTechId2Level, msg.guild_tech);
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GUILD_TECH_UPDATE, msg);
	}

	static void OnGuildShopBuy(pb.shop.S_GUILD_SHOP_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GUILD_SHOP_BUY, msg);
	}

	static void OnGuildTechBuy(pb.shop.S_GUILD_TECH_BUY msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.SHOP_S_GUILD_TECH_BUY, msg);
	}
	#endregion

	#region 任务
	/// <summary>
	/// Adds or replaces the listed daily quests; IsCompleted means the reward was taken.
	/// </summary>
	public static void UpdateDailyQuests(List<pb.common.QuestData> pbQuestList) {
		for (int i = 0; i < pbQuestList.Count; i++) {
			Data.PlayerDataMgr.User.QuestId2DailyQuest[pbQuestList[i].quest_id] = new DailyQuestInfo {
				Id = pbQuestList[i].quest_id,
				IsCompleted = pbQuestList[i].is_completed,
				CurrentValue = pbQuestList[i].current_value,
				RequiredValue = pbQuestList[i].required_value,
				ExpiredUtc = pbQuestList[i].expired_utc,
			};
		}
	}

	/// <summary>
	/// Adds or replaces the listed achievements; IsCompleted means the reward was taken.
	/// </summary>
	public static void UpdateAchievements(List<pb.common.AchievementData> pbAchievementList) {
		for (int i = 0; i < pbAchievementList.Count; i++) {
			Data.PlayerDataMgr.User.AchievementId2Achievement[pbAchievementList[i].achievement_id] = new AchievementInfo {
				Id = pbAchievementList[i].achievement_id,
				IsCompleted = pbAchievementList[i].is_completed,
				CurrentValue = pbAchievementList[i].current_value,
				RequiredValue = pbAchievementList[i].required_value,
			};
		}
	}

	/// <summary>
	/// Replaces the evolve rewards of each listed category; a reward that is new is not signed in
	/// yet, so the city shows it.
	/// </summary>
	public static void UpdateEvolveRewards(List<pb.common.CardEvolveReward> pbEvolveRewardList) {
		for (int i = 0; i < pbEvolveRewardList.Count; i++) {
			var rewardInfo = new EvolveRewardInfo();
			for (int j = 0; j < pbEvolveRewardList[i].reward_info.Count; j++) {
				var pbRewardInfo = pbEvolveRewardList[i].reward_info[j];
				rewardInfo.RewardInfoList.Add(new EvolveRewardInfo.RewardInfo {
					SignedIn = !pbRewardInfo.is_new,
					CardTemplateId = pbRewardInfo.card_template_id,
					Star = pbRewardInfo.star,
					Awakened = pbRewardInfo.awakened,
					Day = pbRewardInfo.day,
					ExpiredUtc = pbRewardInfo.expire_utc,
				});
			}
			Data.PlayerDataMgr.User.EvolveCategory2RewardInfo[pbEvolveRewardList[i].category] = rewardInfo;
		}
	}

	/// <summary>
	/// A taken reward marks the quest completed; the goods arrive in the user update.
	/// </summary>
	static void OnGetDailyQuestReward(pb.quest.S_QUEST_GET_REWARD msg) {
		DailyQuestInfo questInfo;
		if (msg.error_code == pb.quest.S_QUEST_GET_REWARD.ERROR_CODE.OK && Data.PlayerDataMgr.User.QuestId2DailyQuest.TryGetValue(msg.quest_id, out questInfo)) {
			questInfo.IsCompleted = true;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_QUEST_GET_REWARD, msg);
	}

	static void OnDailyQuestUpdate(pb.quest.S_QUEST_UPDATE msg) {
		UpdateDailyQuests(msg.quest);
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_QUEST_UPDATE, msg);
	}

	/// <summary>
	/// A new day's quest set replaces the old one.
	/// </summary>
	static void OnDailyQuestReset(pb.quest.S_QUEST_RESET msg) {
		Data.PlayerDataMgr.User.QuestId2DailyQuest.Clear();
		UpdateDailyQuests(msg.quest);
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_QUEST_RESET, msg);
	}

	static void OnGetAchievementReward(pb.quest.S_ACHIEVEMENT_GET_REWARD msg) {
		AchievementInfo achievementInfo;
		if (msg.error_code == pb.quest.S_ACHIEVEMENT_GET_REWARD.ERROR_CODE.OK && Data.PlayerDataMgr.User.AchievementId2Achievement.TryGetValue(msg.achievement_id, out achievementInfo)) {
			achievementInfo.IsCompleted = true;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_ACHIEVEMENT_GET_REWARD, msg);
	}

	static void OnAchievementUpdate(pb.quest.S_ACHIEVEMENT_UPDATE msg) {
		UpdateAchievements(msg.achievement);
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_ACHIEVEMENT_UPDATE, msg);
	}

	static void OnCardEvolveReward(pb.quest.S_CARD_EVOLVE_REWARD msg) {
		UpdateEvolveRewards(msg.evolve_reward);
		ProtocolEvent.Dispatch(pb.OPCODE.QUEST_S_CARD_EVOLVE_REWARD, msg);
	}
	#endregion

	#region 邮件
	/// <summary>
	/// mail_count is the number of gift mails now waiting; the mail button shows its red point.
	/// </summary>
	static void OnNewMailGiftNotify(pb.mail.S_NEW_MAIL_NOTIFY msg) {
		Data.PlayerDataMgr.User.MailGiftCount = msg.mail_count;
		Data.PlayerDataMgr.User.NewMailGift = true;
		ProtocolEvent.Dispatch(pb.OPCODE.MAIL_S_NEW_MAIL_NOTIFY, msg);
	}

	/// <summary>
	/// The inbox list has been seen: the gift count follows it and the new mark goes.
	/// </summary>
	static void OnGetMailGiftList(pb.mail.S_GET_MAIL_LIST msg) {
		Data.PlayerDataMgr.User.MailGiftCount = msg.mail.Count;
		Data.PlayerDataMgr.User.NewMailGift = false;
		ProtocolEvent.Dispatch(pb.OPCODE.MAIL_S_GET_MAIL_LIST, msg);
	}

	/// <summary>
	/// A claimed mail leaves the inbox; its goods arrive in the user, card and rune updates.
	/// </summary>
	static void OnReceiveMailGift(pb.mail.S_RECEIVE_MAIL msg) {
		if (msg.error_code == pb.mail.S_RECEIVE_MAIL.ERROR_CODE.OK && Data.PlayerDataMgr.User.MailGiftCount > 0) {
			Data.PlayerDataMgr.User.MailGiftCount--;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.MAIL_S_RECEIVE_MAIL, msg);
	}

	static void OnNewMailNoticeNotify(pb.mail.S_NEW_NOTICE_NOTIFY msg) {
		Data.PlayerDataMgr.User.NewMailNotice = true;
		ProtocolEvent.Dispatch(pb.OPCODE.MAIL_S_NEW_NOTICE_NOTIFY, msg);
	}

	static void OnGetMailNoticeList(pb.mail.S_GET_NOTICE_LIST msg) {
		Data.PlayerDataMgr.User.NewMailNotice = false;
		ProtocolEvent.Dispatch(pb.OPCODE.MAIL_S_GET_NOTICE_LIST, msg);
	}
	#endregion

	#region 活动
	/// <summary>
	/// The message lists every open game activity and replaces the cached ones; the free marks
	/// follow the open rune-removal, dungeon and tower activities.
	/// </summary>
	static void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg) {
		var user = Data.PlayerDataMgr.User;
		user.GameActivityId2Info.Clear();
		user.FreeMark = new FreeMark();
		for (int i = 0; i < msg.data.Count; i++) {
			var pbActivity = msg.data[i];
			var activityInfo = new GameActivityInfo { OpenUtc = pbActivity.open_utc, CardTemplateId = pbActivity.card_template_id };
			if (pbActivity.activity_info != null) {
				activityInfo.Subactivity = new GameActivityInfo.SubactivityInfo { Type = pbActivity.activity_info.type, ExpiredUtc = pbActivity.activity_info.expire_utc };
				switch (pbActivity.activity_info.type) {
					case commdef.GAME_ACTIVITY_TYPE.GAT_RUNE_REMOVE_FREE:
						user.FreeMark.IsRuneRemoveFree = true;
						break;
					case commdef.GAME_ACTIVITY_TYPE.GAT_DUNGEON_FREE:
						user.FreeMark.IsDungeonFree = true;
						break;
					case commdef.GAME_ACTIVITY_TYPE.GAT_TOWER_FREE:
						user.FreeMark.IsTowerFree = true;
						break;
				}
			}
			user.GameActivityId2Info[pbActivity.id] = activityInfo;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, msg);
	}

	/// <summary>
	/// The message lists every open pay activity with the gifts bought so far, and replaces the
	/// cached ones.
	/// </summary>
	static void OnPayActivityUpdate(pb.activity.S_PAY_ACTIVITY_UPDATE msg) {
		Data.PlayerDataMgr.User.PayActivityId2Info.Clear();
		for (int i = 0; i < msg.data.Count; i++) {
			var activityInfo = new PayActivityInfo { OpenUtc = msg.data[i].open_utc, EndUtc = msg.data[i].end_utc, Number2BoughtCount = new Dictionary<int, int>() };
			for (int j = 0; j < msg.data[i].gift_buy_count.Count; j++) {
				activityInfo.Number2BoughtCount[msg.data[i].gift_buy_count[j].gift_number] = msg.data[i].gift_buy_count[j].buy_count;
			}
			Data.PlayerDataMgr.User.PayActivityId2Info[msg.data[i].id] = activityInfo;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, msg);
	}
	#endregion
}
