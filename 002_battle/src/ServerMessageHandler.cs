/*
 * Declares, in one part of the static partial class ServerMessageHandler, one private static
 * Callback field per server message type, grouped by the pb sub-namespace the message type comes
 * from: login, gm, battle, card, summon, rune, arena, user, shop, mail, quest, chat, newbie,
 * activity, tower, guild and worldboss. Nothing in this part assigns or reads the fields, and
 * because they are private, only the other partial declarations of ServerMessageHandler can reach
 * them. Each field is a single static slot shared by the whole program for its lifetime, and it
 * stays null until something assigns it. Each field name is the sub-namespace prefix, then the
 * message name in camel case, then Callback.
 */
using UnityEngine;
using pb;
using System.Net.Sockets;

static public partial class ServerMessageHandler
{
    /// <summary>
    /// Login group. pb.login and pb.chat both declare S_AUTH_SESSION and S_PONG, so these fields
    /// name their types with the full namespace path and carry a login prefix, while the chat
    /// versions further down carry a chat prefix. With only the using pb directive, a bare S_PONG
    /// would not say which message is meant.
    /// </summary>
    static private Callback<pb.login.S_AUTH_SESSION> loginAuthSessionCallback;
    /// <summary>
    /// The develop variant of the auth session is a separate message type from S_AUTH_SESSION
    /// above, so it gets its own slot rather than sharing one.
    /// </summary>
    static private Callback<pb.login.S_DEVELOP_AUTH_SESSION> loginDevelopAuthSessionCallback;
    static private Callback<pb.login.S_CREATE_USER> loginCreateUserCallback;
    static private Callback<pb.login.S_INIT_DATA> loginInitDataCallback;
    static private Callback<pb.login.S_ENTER_WORLD> loginEnterWorldCallback;
    static private Callback<pb.login.S_RECONNECT> loginReconnectCallback;
    static private Callback<pb.login.S_RECONNECT_COMPLETED> loginReconnectCompletedCallback;
    static private Callback<pb.login.S_PONG> loginPongCallback;
    static private Callback<pb.login.S_OFFSITE_LOGIN_NOTIFY> loginOffsiteLoginNotifyCallback;
    /// <summary>
    /// The gm sub-namespace contributes only this one message type, and so only one field.
    /// </summary>
    static private Callback<pb.gm.S_COMMAND_RESPONSE> gmCommandResponseCallback;
    /// <summary>
    /// Battle group. Each start variant (chapter, dungeon, secret, the three arena kinds, tower,
    /// guild) is its own message type with its own field, separate from the plain S_BATTLE_START
    /// slot a few lines below.
    /// </summary>
    static private Callback<pb.battle.S_BATTLE_START_CHAPTER> battleStartChapterCallback;
    static private Callback<pb.battle.S_BATTLE_START_DUNGEON> battleStartDungeonCallback;
    static private Callback<pb.battle.S_BATTLE_START_SECRET> battleStartSecretCallback;
    static private Callback<pb.battle.S_BATTLE_START_ARENA_DUEL> battleStartArenaDuelCallback;
    static private Callback<pb.battle.S_BATTLE_START_ARENA_NPC> battleStartArenaNpcCallback;
    static private Callback<pb.battle.S_BATTLE_START_ARENA_REVENGE> battleStartArenaRevengeCallback;
    static private Callback<pb.battle.S_BATTLE_START_TOWER> battleStartTowerCallback;
    static private Callback<pb.battle.S_BATTLE_START_GUILD> battleStartGuildCallback;
    /// <summary>
    /// pb.worldboss also declares an S_BATTLE_START, held in worldbossBattleStartCallback at the
    /// end of the class, so the battle prefix is what tells the two slots apart.
    /// </summary>
    static private Callback<pb.battle.S_BATTLE_START> battleStartCallback;
    static private Callback<pb.battle.S_BATTLE_END> battleEndCallback;
    static private Callback<pb.battle.S_REVIVE> battleReviveCallback;
    static private Callback<pb.battle.S_NOT_REVIVE> battleNotReviveCallback;
    static private Callback<pb.battle.S_GIVE_UP> battleGiveUpCallback;
    static private Callback<pb.battle.S_INTERRUPT> battleInterruptCallback;
    static private Callback<pb.battle.S_BATTLE_ACTION> battleActionCallback;
    /// <summary>
    /// Card group. The short names S_ADD, S_DEL, S_UPDATE, S_POWER_UP and S_COMBINE recur in other
    /// sub-namespaces, so each card field keeps the card prefix and the pb.card path to stay
    /// distinct.
    /// </summary>
    static private Callback<pb.card.S_ADD> cardAddCallback;
    static private Callback<pb.card.S_DEL> cardDelCallback;
    static private Callback<pb.card.S_UPDATE> cardUpdateCallback;
    static private Callback<pb.card.S_STORAGE_UPDATE> cardStorageUpdateCallback;
    static private Callback<pb.card.S_SET_LOCK> cardSetLockCallback;
    static private Callback<pb.card.S_AWAKEN> cardAwakenCallback;
    static private Callback<pb.card.S_POWER_UP> cardPowerUpCallback;
    static private Callback<pb.card.S_EVOLVE> cardEvolveCallback;
    static private Callback<pb.card.S_COMBINE> cardCombineCallback;
    /// <summary>
    /// Moves between bag and storage go both ways, and each direction is its own message type with
    /// its own slot.
    /// </summary>
    static private Callback<pb.card.S_BAG_TO_STORAGE> cardBagToStorageCallback;
    static private Callback<pb.card.S_STORAGE_TO_BAG> cardStorageToBagCallback;
    /// <summary>
    /// Summon group. pb.summon.S_COMBINE is a different type from pb.card.S_COMBINE, so
    /// summonCombineCallback and cardCombineCallback are two independent slots.
    /// </summary>
    static private Callback<pb.summon.S_SUMMON_SCROLL> summonScrollCallback;
    static private Callback<pb.summon.S_SUMMON_PIECE> summonPieceCallback;
    static private Callback<pb.summon.S_STONE_LIST_UPDATE> summonStoneListUpdateCallback;
    static private Callback<pb.summon.S_COMBINE> summonCombineCallback;
    /// <summary>
    /// Rune group. pb.rune reuses S_ADD, S_DEL, S_UPDATE and S_POWER_UP from pb.card, so the types
    /// are only told apart by namespace.
    /// </summary>
    static private Callback<pb.rune.S_ADD> runeAddCallback;
    static private Callback<pb.rune.S_DEL> runeDelCallback;
    static private Callback<pb.rune.S_SELL> runeSellCallback;
    static private Callback<pb.rune.S_UPDATE> runeUpdateCallback;
    static private Callback<pb.rune.S_ENGRAVE> runeEngraveCallback;
    static private Callback<pb.rune.S_REMOVE> runeRemoveCallback;
    static private Callback<pb.rune.S_STORAGE_REMOVE> runeStorageRemoveCallback;
    /// <summary>
    /// The card power-up and transform-prefix messages come in a plain form and a storage form.
    /// Each form is its own type with its own field, and both are separate from the bare S_POWER_UP
    /// and S_TRANSFORM_PREFIX slots.
    /// </summary>
    static private Callback<pb.rune.S_CARD_POWER_UP> runeCardPowerUpCallback;
    static private Callback<pb.rune.S_STORAGE_CARD_POWER_UP> runeStorageCardPowerUpCallback;
    static private Callback<pb.rune.S_POWER_UP> runePowerUpCallback;
    static private Callback<pb.rune.S_CARD_TRANSFORM_PREFIX> runeCardTransformPrefixCallback;
    static private Callback<pb.rune.S_STORAGE_CARD_TRANSFORM_PREFIX> runeStorageCardTransformPrefixCallback;
    static private Callback<pb.rune.S_TRANSFORM_PREFIX> runeTransformPrefixCallback;
    /// <summary>
    /// Arena group. pb.arena and pb.guild both declare S_SET_DEFENSE and S_DEFENSE_UPDATE, so these
    /// two arena fields and guildSetDefenseCallback and guildDefenseUpdateCallback are four
    /// distinct slots.
    /// </summary>
    static private Callback<pb.arena.S_SET_DEFENSE> arenaSetDefenseCallback;
    static private Callback<pb.arena.S_DEFENSE_UPDATE> arenaDefenseUpdateCallback;
    static private Callback<pb.arena.S_NPC_UPDATE> arenaNpcUpdateCallback;
    /// <summary>
    /// Getting, refreshing and updating the duel list are three separate message types, each stored
    /// on its own.
    /// </summary>
    static private Callback<pb.arena.S_GET_DUEL_LIST> arenaGetDuelListCallback;
    static private Callback<pb.arena.S_REFRESH_DUEL_LIST> arenaRefreshDuelListCallback;
    static private Callback<pb.arena.S_UPDATE_DUEL_LIST> arenaUpdateDuelListCallback;
    static private Callback<pb.arena.S_GET_REVENGE_LIST> arenaGetRevengeListCallback;
    static private Callback<pb.arena.S_GET_WORLD_RANK_LIST> arenaGetWorldRankListCallback;
    static private Callback<pb.arena.S_WORLD_RANK_UTC_UPDATE> arenaWorldRankUtcUpdateCallback;
    /// <summary>
    /// The current, last-week and highest history updates are three separate message types, each
    /// with its own field.
    /// </summary>
    static private Callback<pb.arena.S_CURRENT_HISTORY_UPDATE> arenaCurrentHistoryUpdateCallback;
    static private Callback<pb.arena.S_LAST_WEEK_HISTORY_UPDATE> arenaLastWeekHistoryUpdateCallback;
    static private Callback<pb.arena.S_HIGHEST_HISTORY_UPDATE> arenaHighestHistoryUpdateCallback;
    /// <summary>
    /// The weekly settlement start and end are two separate message types. pb.guild has its own
    /// pair, S_WEEKLY_SETTLE_START and S_WEEKLY_SETTLE_END, held in different fields further down.
    /// </summary>
    static private Callback<pb.arena.S_WEEK_SETTLE_START> arenaWeekSettleStartCallback;
    static private Callback<pb.arena.S_WEEK_SETTLE_END> arenaWeekSettleEndCallback;
    static private Callback<pb.arena.S_GET_ENEMY_FORMATION> arenaGetEnemyFormationCallback;
    /// <summary>
    /// User group. pb.user.S_UPDATE is one of several S_UPDATE types (card, rune, user, tower,
    /// worldboss), and the user prefix picks out this one.
    /// </summary>
    static private Callback<pb.user.S_UPDATE> userUpdateCallback;
    static private Callback<pb.user.S_SET_MAIN_CARD> userSetMainCardCallback;
    static private Callback<pb.user.S_SCROLL_UPDATE> userScrollUpdateCallback;
    static private Callback<pb.user.S_PIECE_UPDATE> userPieceUpdateCallback;
    static private Callback<pb.user.S_SECRET_TICKET_UPDATE> userSecretTicketUpdateCallback;
    static private Callback<pb.user.S_USE_SECRET_TICKET> userUseSecretTicketCallback;
    static private Callback<pb.user.S_ESSENCE_UPDATE> userEssenceUpdateCallback;
    /// <summary>
    /// Bag and storage capacity expansion are two separate message types, each with its own field.
    /// </summary>
    static private Callback<pb.user.S_EXPAND_BAG_CAPACITY> userExpandBagCapacityCallback;
    static private Callback<pb.user.S_EXPAND_STORAGE_CAPACITY> userExpandStorageCapacityCallback;
    static private Callback<pb.user.S_CHAPTER_UPDATE> userChapterUpdateCallback;
    static private Callback<pb.user.S_DUNGEON_UPDATE> userDungeonUpdateCallback;
    static private Callback<pb.user.S_SECRET_UPDATE> userSecretUpdateCallback;
    static private Callback<pb.user.S_GET_CARD_USED> userGetCardUsedCallback;
    static private Callback<pb.user.S_QUERY_CHAT_USER_INFO> userQueryChatUserInfoCallback;
    static private Callback<pb.user.S_QUERY_PLAYER_DETAIL> userQueryPlayerDetailCallback;
    static private Callback<pb.user.S_ACCOUNT_INITIALIZE> userAccountInitializeCallback;
    static private Callback<pb.user.S_SERVER_MAINTAIN_NOTIFY> userServerMaintainNotifyCallback;
    /// <summary>
    /// Shop group. The magic, glory, tech, diamond, pay and guild shops each declare their own
    /// message types, and every buy or update type listed here has its own field.
    /// </summary>
    static private Callback<pb.shop.S_MAGIC_SHOP_REFRESH_NOTIFY> shopMagicShopRefreshNotifyCallback;
    static private Callback<pb.shop.S_LIST_MAGIC_SHOP> shopListMagicShopCallback;
    static private Callback<pb.shop.S_REFRESH_MAGIC_SHOP> shopRefreshMagicShopCallback;
    static private Callback<pb.shop.S_MAGIC_SHOP_UNLOCK> shopMagicShopUnlockCallback;
    static private Callback<pb.shop.S_MAGIC_SHOP_BUY> shopMagicShopBuyCallback;
    static private Callback<pb.shop.S_MAGIC_SHOP_UPDATE> shopMagicShopUpdateCallback;
    static private Callback<pb.shop.S_GLORY_SHOP_BUY> shopGloryShopBuyCallback;
    static private Callback<pb.shop.S_GLORY_SHOP_UPDATE> shopGloryShopUpdateCallback;
    static private Callback<pb.shop.S_TECH_BUY> shopTechBuyCallback;
    static private Callback<pb.shop.S_TECH_UPDATE> shopTechUpdateCallback;
    static private Callback<pb.shop.S_DIAMOND_SHOP_BUY> shopDiamondShopBuyCallback;
    static private Callback<pb.shop.S_PAY_SHOP_UPDATE> shopPayShopUpdateCallback;
    /// <summary>
    /// The guild shop and guild tech messages live in pb.shop, not pb.guild, so their fields carry
    /// the shop prefix even though the names mention the guild.
    /// </summary>
    static private Callback<pb.shop.S_GUILD_SHOP_UPDATE> shopGuildShopUpdateCallback;
    static private Callback<pb.shop.S_GUILD_TECH_UPDATE> shopGuildTechUpdateCallback;
    static private Callback<pb.shop.S_GUILD_SHOP_BUY> shopGuildShopBuyCallback;
    static private Callback<pb.shop.S_GUILD_TECH_BUY> shopGuildTechBuyCallback;
    /// <summary>
    /// Mail group. Mail and notice each have their own new-item notify type and their own list
    /// type, giving four separate slots; receiving mail adds a fifth.
    /// </summary>
    static private Callback<pb.mail.S_NEW_MAIL_NOTIFY> mailNewMailNotifyCallback;
    static private Callback<pb.mail.S_GET_MAIL_LIST> mailGetMailListCallback;
    static private Callback<pb.mail.S_RECEIVE_MAIL> mailReceiveMailCallback;
    static private Callback<pb.mail.S_NEW_NOTICE_NOTIFY> mailNewNoticeNotifyCallback;
    static private Callback<pb.mail.S_GET_NOTICE_LIST> mailGetNoticeListCallback;
    /// <summary>
    /// Quest group. Quest rewards and achievement rewards are separate message types, as are quest
    /// and achievement updates, so each has its own field.
    /// </summary>
    static private Callback<pb.quest.S_QUEST_GET_REWARD> questGetRewardCallback;
    static private Callback<pb.quest.S_QUEST_UPDATE> questUpdateCallback;
    /// <summary>
    /// This quest reset type is pb.quest.S_QUEST_RESET, which is a separate type from
    /// pb.tower.S_RESET in towerResetCallback.
    /// </summary>
    static private Callback<pb.quest.S_QUEST_RESET> questResetCallback;
    static private Callback<pb.quest.S_ACHIEVEMENT_GET_REWARD> questAchievementGetRewardCallback;
    static private Callback<pb.quest.S_ACHIEVEMENT_UPDATE> questAchievementUpdateCallback;
    static private Callback<pb.quest.S_CARD_EVOLVE_REWARD> questCardEvolveRewardCallback;
    /// <summary>
    /// Chat group. These are the pb.chat counterparts of the same-named pb.login types in the first
    /// group; the chat prefix is what keeps, for example, chatPongCallback apart from
    /// loginPongCallback.
    /// </summary>
    static private Callback<pb.chat.S_AUTH_SESSION> chatAuthSessionCallback;
    static private Callback<pb.chat.S_JOIN_CHANNEL> chatJoinChannelCallback;
    static private Callback<pb.chat.S_CHANNEL_MESSAGE> chatChannelMessageCallback;
    static private Callback<pb.chat.S_GUILD_MESSAGE> chatGuildMessageCallback;
    /// <summary>
    /// Entering and leaving the guild chat channel here are pb.chat types. pb.guild declares its
    /// own S_ENTER_GUILD and S_LEAVE_GUILD, held in the guild group.
    /// </summary>
    static private Callback<pb.chat.S_ENTER_GUILD_CHANNEL> chatEnterGuildChannelCallback;
    static private Callback<pb.chat.S_LEAVE_GUILD_CHANNEL> chatLeaveGuildChannelCallback;
    static private Callback<pb.chat.S_PONG> chatPongCallback;
    /// <summary>
    /// The newbie group has this one message type, and the activity group, which follows, has two.
    /// </summary>
    static private Callback<pb.newbie.S_GROUP_TRIGGER> newbieGroupTriggerCallback;
    static private Callback<pb.activity.S_GAME_ACTIVITY_UPDATE> activityGameActivityUpdateCallback;
    static private Callback<pb.activity.S_PAY_ACTIVITY_UPDATE> activityPayActivityUpdateCallback;
    /// <summary>
    /// Tower group. Its S_UPDATE and S_RESET types share their short names with types in other
    /// groups, so the tower prefix and full path tell them apart.
    /// </summary>
    static private Callback<pb.tower.S_UPDATE> towerUpdateCallback;
    static private Callback<pb.tower.S_RESET> towerResetCallback;
    /// <summary>
    /// Guild group, the largest here. It covers guild info and member updates, join requests,
    /// applications, management actions, aid, guild battle state, queries and records, and weekly
    /// settlement. Each message type has exactly one field.
    /// </summary>
    static private Callback<pb.guild.S_INFO_UPDATE> guildInfoUpdateCallback;
    static private Callback<pb.guild.S_MEMBER_UPDATE> guildMemberUpdateCallback;
    /// <summary>
    /// Removing one request and removing all requests are two separate types, and so are refusing
    /// one and refusing all further down. A handler for the single case does not cover the all
    /// case.
    /// </summary>
    static private Callback<pb.guild.S_REMOVE_REQUEST> guildRemoveRequestCallback;
    static private Callback<pb.guild.S_REMOVE_REQUEST_ALL> guildRemoveRequestAllCallback;
    static private Callback<pb.guild.S_ADD_REQUEST> guildAddRequestCallback;
    static private Callback<pb.guild.S_REMOVE_MEMBER> guildRemoveMemberCallback;
    static private Callback<pb.guild.S_ADD_MEMBER> guildAddMemberCallback;
    static private Callback<pb.guild.S_SEARCH> guildSearchCallback;
    static private Callback<pb.guild.S_QUERY_GUILD> guildQueryGuildCallback;
    static private Callback<pb.guild.S_REQUEST_RECOMMEND_GUILD> guildRequestRecommendGuildCallback;
    static private Callback<pb.guild.S_APPLY> guildApplyCallback;
    static private Callback<pb.guild.S_CANCEL_APPLY> guildCancelApplyCallback;
    static private Callback<pb.guild.S_MAKE_GUILD> guildMakeGuildCallback;
    static private Callback<pb.guild.S_MODIFY_INTRODUCTION> guildModifyIntroductionCallback;
    static private Callback<pb.guild.S_MODIFY_NOTICE> guildModifyNoticeCallback;
    static private Callback<pb.guild.S_REFUSE_REQUEST> guildRefuseRequestCallback;
    static private Callback<pb.guild.S_REFUSE_REQUEST_ALL> guildRefuseRequestAllCallback;
    static private Callback<pb.guild.S_AGREE_REQUEST> guildAgreeRequestCallback;
    static private Callback<pb.guild.S_DELETE_MEMBER> guildDeleteMemberCallback;
    static private Callback<pb.guild.S_APPOINT_LEADER> guildAppointLeaderCallback;
    static private Callback<pb.guild.S_APPOINT_VICE_LEADER> guildAppointViceLeaderCallback;
    static private Callback<pb.guild.S_DISBAND> guildDisbandCallback;
    static private Callback<pb.guild.S_QUIT> guildQuitCallback;
    static private Callback<pb.guild.S_ENTER_GUILD> guildEnterGuildCallback;
    static private Callback<pb.guild.S_LEAVE_GUILD> guildLeaveGuildCallback;
    /// <summary>
    /// The aid messages (update, add, remove, clear) are four separate types, each with its own
    /// slot.
    /// </summary>
    static private Callback<pb.guild.S_AID_UPDATE> guildAidUpdateCallback;
    static private Callback<pb.guild.S_AID_ADD> guildAidAddCallback;
    static private Callback<pb.guild.S_AID_REMOVE> guildAidRemoveCallback;
    static private Callback<pb.guild.S_AID_CLEAR> guildAidClearCallback;
    static private Callback<pb.guild.S_GET_BATTLE_INFO> guildGetBattleInfoCallback;
    static private Callback<pb.guild.S_BATTLE_INFO_UPDATE> guildBattleInfoUpdateCallback;
    static private Callback<pb.guild.S_BATTLE_STATE_UPDATE> guildBattleStateUpdateCallback;
    static private Callback<pb.guild.S_BUILDING_UPDATE> guildBuildingUpdateCallback;
    static private Callback<pb.guild.S_DEFENSE_UPDATE> guildDefenseUpdateCallback;
    static private Callback<pb.guild.S_SET_DEFENSE> guildSetDefenseCallback;
    static private Callback<pb.guild.S_BATTLE_ENROLL> guildBattleEnrollCallback;
    static private Callback<pb.guild.S_SET_ENROLL_AUTO_RENEW> guildSetEnrollAutoRenewCallback;
    static private Callback<pb.guild.S_GET_BATTLE_MEMBER> guildGetBattleMemberCallback;
    static private Callback<pb.guild.S_QUERY_MEMBER_FORMATION> guildQueryMemberFormationCallback;
    static private Callback<pb.guild.S_QUERY_RIVAL_FORMATION> guildQueryRivalFormationCallback;
    /// <summary>
    /// The attack and defense record queries come in a per-user form and a per-guild form, which
    /// gives four separate types and four fields.
    /// </summary>
    static private Callback<pb.guild.S_QUERY_USER_ATTACK_RECORD> guildQueryUserAttackRecordCallback;
    static private Callback<pb.guild.S_QUERY_USER_DEFENSE_RECORD> guildQueryUserDefenseRecordCallback;
    static private Callback<pb.guild.S_QUERY_GUILD_BATTLE_HISTORY> guildQueryGuildBattleHistoryCallback;
    static private Callback<pb.guild.S_QUERY_GUILD_ATTACK_RECORD> guildQueryGuildAttackRecordCallback;
    static private Callback<pb.guild.S_QUERY_GUILD_DEFENSE_RECORD> guildQueryGuildDefenseRecordCallback;
    /// <summary>
    /// The message type is spelled S_QUERY_GUILD_BATTLE_SUMMRAY, while the field name spells
    /// Summary. A text search for one spelling will not find the other.
    /// </summary>
    static private Callback<pb.guild.S_QUERY_GUILD_BATTLE_SUMMRAY> guildQueryGuildBattleSummaryCallback;
    static private Callback<pb.guild.S_QUERY_MEMBER_CONTRIBUTION> guildQueryMemberContributionCallback;
    static private Callback<pb.guild.S_QUERY_RANK> guildQueryRankCallback;
    static private Callback<pb.guild.S_QUERY_KILLED_CARD> guildQueryKilledCardCallback;
    static private Callback<pb.guild.S_OPEN_BATTLE> guildOpenBattleCallback;
    static private Callback<pb.guild.S_SURRENDER> guildSurrenderCallback;
    static private Callback<pb.guild.S_DECLARE_WIN> guildDeclareWinCallback;
    /// <summary>
    /// The open and end notify types are separate from S_OPEN_BATTLE, so each battle-lifecycle
    /// message has its own field.
    /// </summary>
    static private Callback<pb.guild.S_BATTLE_OPEN_NOTIFY> guildBattleOpenNotifyCallback;
    static private Callback<pb.guild.S_BATTLE_END_NOTIFY> guildBattleEndNotifyCallback;
    static private Callback<pb.guild.S_WEEKLY_SETTLE_START> guildWeeklySettleStartCallback;
    static private Callback<pb.guild.S_WEEKLY_SETTLE_END> guildWeeklySettleEndCallback;
    /// <summary>
    /// Worldboss group. Its S_UPDATE type shares the short name with the card, rune, user and tower
    /// S_UPDATE types but is a separate pb.worldboss type.
    /// </summary>
    static private Callback<pb.worldboss.S_UPDATE> worldbossUpdateCallback;
    static private Callback<pb.worldboss.S_QUERY_INFO> worldbossQueryInfoCallback;
    static private Callback<pb.worldboss.S_GET_RANK_LIST> worldbossGetRankListCallback;
    static private Callback<pb.worldboss.S_QUERY_USED_CARD> worldbossQueryUsedCardCallback;
    static private Callback<pb.worldboss.S_CHALLENGE> worldbossChallengeCallback;
    /// <summary>
    /// pb.worldboss.S_BATTLE_START is a separate type from pb.battle.S_BATTLE_START in
    /// battleStartCallback. The worldboss prefix keeps the two slots from being confused.
    /// </summary>
    static private Callback<pb.worldboss.S_BATTLE_START> worldbossBattleStartCallback;
}
