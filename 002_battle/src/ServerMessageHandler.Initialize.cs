/// <summary>
/// 服务器消息回调
/// </summary>
public static partial class ServerMessageHandler {
    #region Initialize
    /// <summary>
    /// Initialize
    /// </summary>
    public static void Initialize() {
        // Login
        Session.SetHandler<pb.login.S_AUTH_SESSION>(pb.OPCODE.LOGIN_S_AUTH_SESSION, OnAuthSession);
        // The login namespace has two separate authentication replies, a regular one and a develop
        // one, and each is bound to its own handler here. The `pb.login.S_AUTH_SESSION`
        // registration just above and this one do not share a method.
        Session.SetHandler<pb.login.S_DEVELOP_AUTH_SESSION>(pb.OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, OnDevelopAuthSession);
        // Each line pairs a `pb` message type with its `pb.OPCODE` constant and a handler. When
        // editing a line, change the type argument and the opcode together, or the opcode will be
        // bound under a different message class than its neighbours.
        Session.SetHandler<pb.login.S_CREATE_USER>(pb.OPCODE.LOGIN_S_CREATE_USER, OnCreateUser);
        Session.SetHandler<pb.login.S_INIT_DATA>(pb.OPCODE.LOGIN_S_INIT_DATA, OnInitData);
        // Entering the world, reconnecting and reconnect completion are three opcodes with three
        // handlers. This method only binds them and sets no order between them.
        Session.SetHandler<pb.login.S_ENTER_WORLD>(pb.OPCODE.LOGIN_S_ENTER_WORLD, OnEnterWorld);
        Session.SetHandler<pb.login.S_RECONNECT>(pb.OPCODE.LOGIN_S_RECONNECT, OnReconnect);
        Session.SetHandler<pb.login.S_RECONNECT_COMPLETED>(pb.OPCODE.LOGIN_S_RECONNECT_COMPLETED, OnReconnectCompleted);
        // This is the login pong. The chat pong further down is a distinct type, `pb.chat.S_PONG`,
        // with its own opcode and handler `OnChatPong`.
        Session.SetHandler<pb.login.S_PONG>(pb.OPCODE.LOGIN_S_PONG, OnPong);
        // The handler name `OnOffsiteNoticy` is spelled this way in the code. Any rename must
        // match the method declaration exactly.
        Session.SetHandler<pb.login.S_OFFSITE_LOGIN_NOTIFY>(pb.OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, OnOffsiteNoticy);

        // GM
        Session.SetHandler<pb.gm.S_COMMAND_RESPONSE>(pb.OPCODE.GM_S_COMMAND_RESPONSE, OnGmCommand);

        // Battle
        Session.SetHandler<pb.battle.S_BATTLE_START_CHAPTER>(pb.OPCODE.BATTLE_S_BATTLE_START_CHAPTER, OnBattleStartChapter);
        // Every battle start variant (chapter, dungeon, secret, the three arena kinds, tower and
        // guild) has its own message type and handler. They are not routed through one shared
        // method.
        Session.SetHandler<pb.battle.S_BATTLE_START_DUNGEON>(pb.OPCODE.BATTLE_S_BATTLE_START_DUNGEON, OnBattleStartDungeon);
        Session.SetHandler<pb.battle.S_BATTLE_START_SECRET>(pb.OPCODE.BATTLE_S_BATTLE_START_SECRET, OnBattleStartSecret);
        // The three arena starts are duel, NPC and revenge. They use `pb.battle` types, not
        // `pb.arena` types, so their handlers live beside the other battle starts.
        Session.SetHandler<pb.battle.S_BATTLE_START_ARENA_DUEL>(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_DUEL, OnBattleStartArenaDuel);
        Session.SetHandler<pb.battle.S_BATTLE_START_ARENA_NPC>(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_NPC, OnBattleStartArenaNpc);
        Session.SetHandler<pb.battle.S_BATTLE_START_ARENA_REVENGE>(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_REVENGE, OnBattleStartArenaRevenge);
        Session.SetHandler<pb.battle.S_BATTLE_START_TOWER>(pb.OPCODE.BATTLE_S_BATTLE_START_TOWER, OnBattleStartTower);
        Session.SetHandler<pb.battle.S_BATTLE_START_GUILD>(pb.OPCODE.BATTLE_S_BATTLE_START_GUILD, OnBattleStartGuild);
        // The plain `S_BATTLE_START` is registered apart from the mode-specific starts above it.
        // The world boss battle start at the end of this method is yet another type from
        // `pb.worldboss`.
        Session.SetHandler<pb.battle.S_BATTLE_START>(pb.OPCODE.BATTLE_S_BATTLE_START, OnBattleStart);
        Session.SetHandler<pb.battle.S_BATTLE_END>(pb.OPCODE.BATTLE_S_BATTLE_END, OnBattleEnd);
        // Revive and not-revive come back as two distinct opcodes, each with its own handler,
        // rather than as one message carrying a flag.
        Session.SetHandler<pb.battle.S_REVIVE>(pb.OPCODE.BATTLE_S_REVIVE, OnBattleRevive);
        Session.SetHandler<pb.battle.S_NOT_REVIVE>(pb.OPCODE.BATTLE_S_NOT_REVIVE, OnBattleNotRevive);
        Session.SetHandler<pb.battle.S_GIVE_UP>(pb.OPCODE.BATTLE_S_GIVE_UP, OnBattleGiveUp);
        Session.SetHandler<pb.battle.S_INTERRUPT>(pb.OPCODE.BATTLE_S_INTERRUPT, OnBattleInterrupt);
        // Battle actions are bound under their own opcode, separate from start, end, give-up and
        // interrupt.
        Session.SetHandler<pb.battle.S_BATTLE_ACTION>(pb.OPCODE.BATTLE_S_BATTLE_ACTION, OnBattleAction);

        // Card
        Session.SetHandler<pb.card.S_ADD>(pb.OPCODE.CARD_S_ADD, OnAddCard);
        // The card messages `S_ADD`, `S_DEL` and `S_UPDATE` share short type names with the rune
        // messages further down. Only the `pb.card` and `pb.rune` namespace prefixes tell them
        // apart.
        Session.SetHandler<pb.card.S_DEL>(pb.OPCODE.CARD_S_DEL, OnDeleteCard);
        Session.SetHandler<pb.card.S_UPDATE>(pb.OPCODE.CARD_S_UPDATE, OnUpdateCard);
        // Storage updates have their own type and handler, distinct from the bag card `S_UPDATE`
        // on the line above.
        Session.SetHandler<pb.card.S_STORAGE_UPDATE>(pb.OPCODE.CARD_S_STORAGE_UPDATE, OnUpdateStorageCard);
        Session.SetHandler<pb.card.S_SET_LOCK>(pb.OPCODE.CARD_S_SET_LOCK, OnLockCard);
        Session.SetHandler<pb.card.S_AWAKEN>(pb.OPCODE.CARD_S_AWAKEN, OnAwakenCard);
        // `S_POWER_UP` is handled by `OnCardUp`. The handler name differs from the opcode, so
        // search by opcode when tracing this message.
        Session.SetHandler<pb.card.S_POWER_UP>(pb.OPCODE.CARD_S_POWER_UP, OnCardUp);
        Session.SetHandler<pb.card.S_EVOLVE>(pb.OPCODE.CARD_S_EVOLVE, OnEvolveCard);
        // `pb.card.S_COMBINE` goes to `OnFusionCard`. The summon namespace also has an
        // `S_COMBINE`, handled by `OnScrollFusion`.
        Session.SetHandler<pb.card.S_COMBINE>(pb.OPCODE.CARD_S_COMBINE, OnFusionCard);
        // Moving a card from bag to storage and from storage to bag are mirrored opcodes with
        // mirrored handlers.
        Session.SetHandler<pb.card.S_BAG_TO_STORAGE>(pb.OPCODE.CARD_S_BAG_TO_STORAGE, OnBagCard2Storage);
        Session.SetHandler<pb.card.S_STORAGE_TO_BAG>(pb.OPCODE.CARD_S_STORAGE_TO_BAG, OnStorageCard2Bag);

        // Summon
        Session.SetHandler<pb.summon.S_SUMMON_SCROLL>(pb.OPCODE.SUMMON_S_SUMMON_SCROLL, OnScrollSummon);
        // Scroll summons and piece summons reply on separate opcodes.
        Session.SetHandler<pb.summon.S_SUMMON_PIECE>(pb.OPCODE.SUMMON_S_SUMMON_PIECE, OnPieceSummon);
        // The stone list update is registered next to the summon replies, but it is a separate
        // update message with its own handler.
        Session.SetHandler<pb.summon.S_STONE_LIST_UPDATE>(pb.OPCODE.SUMMON_S_STONE_LIST_UPDATE, OnStoneSummonUpdate);
        Session.SetHandler<pb.summon.S_COMBINE>(pb.OPCODE.SUMMON_S_COMBINE, OnScrollFusion);

        // Rune
        Session.SetHandler<pb.rune.S_ADD>(pb.OPCODE.RUNE_S_ADD, OnAddRune);
        // Rune deletion and rune selling have different types and handlers, so a sell reply does
        // not go through `OnDeleteRune`.
        Session.SetHandler<pb.rune.S_DEL>(pb.OPCODE.RUNE_S_DEL, OnDeleteRune);
        Session.SetHandler<pb.rune.S_SELL>(pb.OPCODE.RUNE_S_SELL, OnSellRune);
        Session.SetHandler<pb.rune.S_UPDATE>(pb.OPCODE.RUNE_S_UPDATE, OnUpdateRune);
        // Engrave and remove are a pair. Removal has a second storage form, `S_STORAGE_REMOVE`, on
        // the line after next.
        Session.SetHandler<pb.rune.S_ENGRAVE>(pb.OPCODE.RUNE_S_ENGRAVE, OnEngraveRune);
        Session.SetHandler<pb.rune.S_REMOVE>(pb.OPCODE.RUNE_S_REMOVE, OnRemoveRune);
        Session.SetHandler<pb.rune.S_STORAGE_REMOVE>(pb.OPCODE.RUNE_S_STORAGE_REMOVE, OnStorageRemoveRune);
        // Rune power-up comes in three forms, each with its own opcode: a rune engraved on a bag
        // card, a rune engraved on a storage card, and a loose bag rune.
        Session.SetHandler<pb.rune.S_CARD_POWER_UP>(pb.OPCODE.RUNE_S_CARD_POWER_UP, OnEngravedRuneUp);
        Session.SetHandler<pb.rune.S_STORAGE_CARD_POWER_UP>(pb.OPCODE.RUNE_S_STORAGE_CARD_POWER_UP, OnStorageEngravedRuneUp);
        Session.SetHandler<pb.rune.S_POWER_UP>(pb.OPCODE.RUNE_S_POWER_UP, OnBagRuneUp);
        // Prefix transformation repeats the same three-way split as power-up: engraved on a bag
        // card, engraved on a storage card, and loose in the bag.
        Session.SetHandler<pb.rune.S_CARD_TRANSFORM_PREFIX>(pb.OPCODE.RUNE_S_CARD_TRANSFORM_PREFIX, OnEngravedRunePrefixTransform);
        Session.SetHandler<pb.rune.S_STORAGE_CARD_TRANSFORM_PREFIX>(pb.OPCODE.RUNE_S_STORAGE_CARD_TRANSFORM_PREFIX, OnStorageEngravedRunePrefixTransform);
        Session.SetHandler<pb.rune.S_TRANSFORM_PREFIX>(pb.OPCODE.RUNE_S_TRANSFORM_PREFIX, OnBagRunePrefixTransform);

        // Arena
        Session.SetHandler<pb.arena.S_SET_DEFENSE>(pb.OPCODE.ARENA_S_SET_DEFENSE, OnSetArenaDefense);
        Session.SetHandler<pb.arena.S_DEFENSE_UPDATE>(pb.OPCODE.ARENA_S_DEFENSE_UPDATE, OnArenaDefenseUpdate);
        Session.SetHandler<pb.arena.S_NPC_UPDATE>(pb.OPCODE.ARENA_S_NPC_UPDATE, OnArenaNpcUpdate);
        // The duel list has three opcodes: get, refresh and update. Each is bound to its own
        // handler.
        Session.SetHandler<pb.arena.S_GET_DUEL_LIST>(pb.OPCODE.ARENA_S_GET_DUEL_LIST, OnGetArenaDuelList);
        Session.SetHandler<pb.arena.S_REFRESH_DUEL_LIST>(pb.OPCODE.ARENA_S_REFRESH_DUEL_LIST, OnArenaDuelListRefresh);
        Session.SetHandler<pb.arena.S_UPDATE_DUEL_LIST>(pb.OPCODE.ARENA_S_UPDATE_DUEL_LIST, OnArenaDuelListUpdate);
        Session.SetHandler<pb.arena.S_GET_REVENGE_LIST>(pb.OPCODE.ARENA_S_GET_REVENGE_LIST, OnGetArenaRevengeList);
        Session.SetHandler<pb.arena.S_GET_WORLD_RANK_LIST>(pb.OPCODE.ARENA_S_GET_WORLD_RANK_LIST, OnGetArenaWorldRankList);
        // The world rank UTC update is handled by `OnArenaWorldRankUtcUpdate`, separate from the
        // rank list fetch on the line above.
        Session.SetHandler<pb.arena.S_WORLD_RANK_UTC_UPDATE>(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, OnArenaWorldRankUtcUpdate);
        // The three history opcodes (current, last week, highest) go to handlers named as rank
        // updates. The mapping is one opcode to one handler.
        Session.SetHandler<pb.arena.S_CURRENT_HISTORY_UPDATE>(pb.OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, OnArenaCurrentRankUpdate);
        Session.SetHandler<pb.arena.S_LAST_WEEK_HISTORY_UPDATE>(pb.OPCODE.ARENA_S_LAST_WEEK_HISTORY_UPDATE, OnArenaLastWeekRankUpdate);
        Session.SetHandler<pb.arena.S_HIGHEST_HISTORY_UPDATE>(pb.OPCODE.ARENA_S_HIGHEST_HISTORY_UPDATE, OnArenaHighestRankUpdate);
        // Weekly settlement is reported by a start message and an end message, each with its own
        // handler. The guild section has its own weekly settle pair.
        Session.SetHandler<pb.arena.S_WEEK_SETTLE_START>(pb.OPCODE.ARENA_S_WEEK_SETTLE_START, OnArenaSettleStart);
        Session.SetHandler<pb.arena.S_WEEK_SETTLE_END>(pb.OPCODE.ARENA_S_WEEK_SETTLE_END, OnArenaSettleEnd);
        // The enemy formation query reply is bound to `OnGetEnemyFormation`. The guild section has
        // separate member and rival formation queries.
        Session.SetHandler<pb.arena.S_GET_ENEMY_FORMATION>(pb.OPCODE.ARENA_S_GET_ENEMY_FORMATION, OnGetEnemyFormation);

        // User
        Session.SetHandler<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);
        Session.SetHandler<pb.user.S_SET_MAIN_CARD>(pb.OPCODE.USER_S_SET_MAIN_CARD, OnSetMainCard);
        // The scroll, piece, secret ticket and essence counts each update through their own
        // opcode. `S_USE_SECRET_TICKET` is a separate reply from the ticket count update.
        Session.SetHandler<pb.user.S_SCROLL_UPDATE>(pb.OPCODE.USER_S_SCROLL_UPDATE, OnScrollUpdate);
        Session.SetHandler<pb.user.S_PIECE_UPDATE>(pb.OPCODE.USER_S_PIECE_UPDATE, OnPieceUpdate);
        Session.SetHandler<pb.user.S_SECRET_TICKET_UPDATE>(pb.OPCODE.USER_S_SECRET_TICKET_UPDATE, OnSecretTicketUpdate);
        Session.SetHandler<pb.user.S_USE_SECRET_TICKET>(pb.OPCODE.USER_S_USE_SECRET_TICKET, OnUseSecretTicket);
        Session.SetHandler<pb.user.S_ESSENCE_UPDATE>(pb.OPCODE.USER_S_ESSENCE_UPDATE, OnEssenceUpdate);
        // Bag capacity and storage capacity expansions have separate handlers.
        Session.SetHandler<pb.user.S_EXPAND_BAG_CAPACITY>(pb.OPCODE.USER_S_EXPAND_BAG_CAPACITY, OnExpandCardBag);
        Session.SetHandler<pb.user.S_EXPAND_STORAGE_CAPACITY>(pb.OPCODE.USER_S_EXPAND_STORAGE_CAPACITY, OnExpandStorage);
        // Chapter, dungeon and secret progress each arrive as their own `pb.user` update. These
        // are distinct from the `pb.battle` start messages.
        Session.SetHandler<pb.user.S_CHAPTER_UPDATE>(pb.OPCODE.USER_S_CHAPTER_UPDATE, OnChapterUpdate);
        Session.SetHandler<pb.user.S_DUNGEON_UPDATE>(pb.OPCODE.USER_S_DUNGEON_UPDATE, OnDungeonUpdate);
        Session.SetHandler<pb.user.S_SECRET_UPDATE>(pb.OPCODE.USER_S_SECRET_UPDATE, OnSecretUpdate);
        // `S_GET_CARD_USED` is handled by `OnGetDungeonCardUsed`. The world boss section has its
        // own used-card query.
        Session.SetHandler<pb.user.S_GET_CARD_USED>(pb.OPCODE.USER_S_GET_CARD_USED, OnGetDungeonCardUsed);
        // The chat user info query is a `pb.user` message handled by `OnQueryChatPlayerInfo`, not
        // a `pb.chat` message.
        Session.SetHandler<pb.user.S_QUERY_CHAT_USER_INFO>(pb.OPCODE.USER_S_QUERY_CHAT_USER_INFO, OnQueryChatPlayerInfo);
        Session.SetHandler<pb.user.S_QUERY_PLAYER_DETAIL>(pb.OPCODE.USER_S_QUERY_PLAYER_DETAIL, OnQueryPlayerDetail);
        // `S_ACCOUNT_INITIALIZE` is bound to `OnGameReset`.
        Session.SetHandler<pb.user.S_ACCOUNT_INITIALIZE>(pb.OPCODE.USER_S_ACCOUNT_INITIALIZE, OnGameReset);
        // The maintenance notice is a `pb.user` message, registered separately from the login
        // offsite notice.
        Session.SetHandler<pb.user.S_SERVER_MAINTAIN_NOTIFY>(pb.OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, OnServerMaintainNotify);

        // Shop
        Session.SetHandler<pb.shop.S_MAGIC_SHOP_REFRESH_NOTIFY>(pb.OPCODE.SHOP_S_MAGIC_SHOP_REFRESH_NOTIFY, OnMagicShopRefreshNotify);
        Session.SetHandler<pb.shop.S_LIST_MAGIC_SHOP>(pb.OPCODE.SHOP_S_LIST_MAGIC_SHOP, OnGetMagicShopList);
        Session.SetHandler<pb.shop.S_REFRESH_MAGIC_SHOP>(pb.OPCODE.SHOP_S_REFRESH_MAGIC_SHOP, OnRefreshMagicShop);
        Session.SetHandler<pb.shop.S_MAGIC_SHOP_UNLOCK>(pb.OPCODE.SHOP_S_MAGIC_SHOP_UNLOCK, OnMagicShopUnlock);
        Session.SetHandler<pb.shop.S_MAGIC_SHOP_BUY>(pb.OPCODE.SHOP_S_MAGIC_SHOP_BUY, OnMagicShopBuy);
        Session.SetHandler<pb.shop.S_MAGIC_SHOP_UPDATE>(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, OnMagicShopUpdate);
        Session.SetHandler<pb.shop.S_GLORY_SHOP_BUY>(pb.OPCODE.SHOP_S_GLORY_SHOP_BUY, OnGloryShopBuy);
        Session.SetHandler<pb.shop.S_GLORY_SHOP_UPDATE>(pb.OPCODE.SHOP_S_GLORY_SHOP_UPDATE, OnGloryShopUpdate);
        // `S_TECH_BUY` and `S_TECH_UPDATE` go to handlers named as glory tech, while the guild
        // tech messages below carry a `GUILD` prefix in their opcodes.
        Session.SetHandler<pb.shop.S_TECH_BUY>(pb.OPCODE.SHOP_S_TECH_BUY, OnGloryTechBuy);
        Session.SetHandler<pb.shop.S_TECH_UPDATE>(pb.OPCODE.SHOP_S_TECH_UPDATE, OnGloryTechUpdate);
        // The diamond shop buy reply is bound to `OnDiamondShopUpdate`. No separate diamond shop
        // update opcode is registered here.
        Session.SetHandler<pb.shop.S_DIAMOND_SHOP_BUY>(pb.OPCODE.SHOP_S_DIAMOND_SHOP_BUY, OnDiamondShopUpdate);
        Session.SetHandler<pb.shop.S_PAY_SHOP_UPDATE>(pb.OPCODE.SHOP_S_PAY_SHOP_UPDATE, OnPayShopUpdate);
        // The guild shop and guild tech each have an update and a buy opcode. They are listed here
        // as update, update, buy, buy.
        Session.SetHandler<pb.shop.S_GUILD_SHOP_UPDATE>(pb.OPCODE.SHOP_S_GUILD_SHOP_UPDATE, OnGuildShopUpdate);
        Session.SetHandler<pb.shop.S_GUILD_TECH_UPDATE>(pb.OPCODE.SHOP_S_GUILD_TECH_UPDATE, OnGuildTechUpdate);
        Session.SetHandler<pb.shop.S_GUILD_SHOP_BUY>(pb.OPCODE.SHOP_S_GUILD_SHOP_BUY, OnGuildShopBuy);
        Session.SetHandler<pb.shop.S_GUILD_TECH_BUY>(pb.OPCODE.SHOP_S_GUILD_TECH_BUY, OnGuildTechBuy);

        // Mail
        Session.SetHandler<pb.mail.S_NEW_MAIL_NOTIFY>(pb.OPCODE.MAIL_S_NEW_MAIL_NOTIFY, OnNewMailGiftNotify);
        // The mail list and receive handlers carry `Gift` in their names. The notice messages on
        // the following lines use `Notice` handlers.
        Session.SetHandler<pb.mail.S_GET_MAIL_LIST>(pb.OPCODE.MAIL_S_GET_MAIL_LIST, OnGetMailGiftList);
        Session.SetHandler<pb.mail.S_RECEIVE_MAIL>(pb.OPCODE.MAIL_S_RECEIVE_MAIL, OnReceiveMailGift);
        Session.SetHandler<pb.mail.S_NEW_NOTICE_NOTIFY>(pb.OPCODE.MAIL_S_NEW_NOTICE_NOTIFY, OnNewMailNoticeNotify);
        Session.SetHandler<pb.mail.S_GET_NOTICE_LIST>(pb.OPCODE.MAIL_S_GET_NOTICE_LIST, OnGetMailNoticeList);

        // Quest
        Session.SetHandler<pb.quest.S_QUEST_GET_REWARD>(pb.OPCODE.QUEST_S_QUEST_GET_REWARD, OnGetDailyQuestReward);
        Session.SetHandler<pb.quest.S_QUEST_UPDATE>(pb.OPCODE.QUEST_S_QUEST_UPDATE, OnDailyQuestUpdate);
        Session.SetHandler<pb.quest.S_QUEST_RESET>(pb.OPCODE.QUEST_S_QUEST_RESET, OnDailyQuestReset);
        Session.SetHandler<pb.quest.S_ACHIEVEMENT_GET_REWARD>(pb.OPCODE.QUEST_S_ACHIEVEMENT_GET_REWARD, OnGetAchievementReward);
        Session.SetHandler<pb.quest.S_ACHIEVEMENT_UPDATE>(pb.OPCODE.QUEST_S_ACHIEVEMENT_UPDATE, OnAchievementUpdate);
        // The card evolve reward is a `pb.quest` message. It is distinct from the card `S_EVOLVE`
        // reply in the card section.
        Session.SetHandler<pb.quest.S_CARD_EVOLVE_REWARD>(pb.OPCODE.QUEST_S_CARD_EVOLVE_REWARD, OnCardEvolveReward);

        // pb.chat
        Session.SetHandler<pb.chat.S_AUTH_SESSION>(pb.OPCODE.CHAT_S_AUTH_SESSION, OnChatAuthSession);
        // The chat `S_AUTH_SESSION` shares its short type name with the login reply at the top.
        // The `pb.chat` prefix and `CHAT_` opcode keep them apart.
        Session.SetHandler<pb.chat.S_JOIN_CHANNEL>(pb.OPCODE.CHAT_S_JOIN_CHANNEL, OnChatChannelJoin);
        Session.SetHandler<pb.chat.S_CHANNEL_MESSAGE>(pb.OPCODE.CHAT_S_CHANNEL_MESSAGE, OnChatChannelMessage);
        Session.SetHandler<pb.chat.S_GUILD_MESSAGE>(pb.OPCODE.CHAT_S_GUILD_MESSAGE, OnChatGuildMessage);
        // Entering and leaving the guild chat channel are chat messages. They are separate from
        // the `pb.guild` enter and leave guild opcodes near the end of the guild block.
        Session.SetHandler<pb.chat.S_ENTER_GUILD_CHANNEL>(pb.OPCODE.CHAT_S_ENTER_GUILD_CHANNEL, OnChatEnterGuildChannel);
        Session.SetHandler<pb.chat.S_LEAVE_GUILD_CHANNEL>(pb.OPCODE.CHAT_S_LEAVE_GUILD_CHANNEL, OnChatLeaveGuildChannel);
        Session.SetHandler<pb.chat.S_PONG>(pb.OPCODE.CHAT_S_PONG, OnChatPong);

        // Newbie
        Session.SetHandler<pb.newbie.S_GROUP_TRIGGER>(pb.OPCODE.NEWBIE_S_GROUP_TRIGGER, OnNewbieGroupTrigger);

        // pb.activity
        Session.SetHandler<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);
        // Game activity and pay activity updates are registered under separate opcodes.
        Session.SetHandler<pb.activity.S_PAY_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, OnPayActivityUpdate);
        // tower
        Session.SetHandler<pb.tower.S_UPDATE>(pb.OPCODE.TOWER_S_UPDATE, OnTowerUpdate);
        // The tower has only an update and a reset handler here. The tower battle start is in the
        // battle section.
        Session.SetHandler<pb.tower.S_RESET>(pb.OPCODE.TOWER_S_RESET, OnTowerReset);

        // guild
        Session.SetHandler<pb.guild.S_INFO_UPDATE>(pb.OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);
        Session.SetHandler<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);
        // The guild `REQUEST` opcodes map to handlers named `Application`. Remove, remove-all,
        // add, refuse, refuse-all and agree each have their own.
        Session.SetHandler<pb.guild.S_REMOVE_REQUEST>(pb.OPCODE.GUILD_S_REMOVE_REQUEST, OnGuildRemoveApplication);
        Session.SetHandler<pb.guild.S_REMOVE_REQUEST_ALL>(pb.OPCODE.GUILD_S_REMOVE_REQUEST_ALL, OnGuildRemoveApplicationAll);
        Session.SetHandler<pb.guild.S_ADD_REQUEST>(pb.OPCODE.GUILD_S_ADD_REQUEST, OnGuildAddApplication);
        // `S_REMOVE_MEMBER` and the later `S_DELETE_MEMBER` are different opcodes with different
        // handlers.
        Session.SetHandler<pb.guild.S_REMOVE_MEMBER>(pb.OPCODE.GUILD_S_REMOVE_MEMBER, OnGuildRemoveMember);
        Session.SetHandler<pb.guild.S_ADD_MEMBER>(pb.OPCODE.GUILD_S_ADD_MEMBER, OnGuildAddMember);
        Session.SetHandler<pb.guild.S_SEARCH>(pb.OPCODE.GUILD_S_SEARCH, OnGuildSearch);
        Session.SetHandler<pb.guild.S_QUERY_GUILD>(pb.OPCODE.GUILD_S_QUERY_GUILD, OnGuildQuery);
        Session.SetHandler<pb.guild.S_REQUEST_RECOMMEND_GUILD>(pb.OPCODE.GUILD_S_REQUEST_RECOMMEND_GUILD, OnReqRecommendGuild);
        Session.SetHandler<pb.guild.S_APPLY>(pb.OPCODE.GUILD_S_APPLY, OnGuildApply);
        Session.SetHandler<pb.guild.S_CANCEL_APPLY>(pb.OPCODE.GUILD_S_CANCEL_APPLY, OnGuildCancelApply);
        // Creating a guild is bound to `OnMakeGuild`. The introduction and notice edits follow as
        // two separate opcodes.
        Session.SetHandler<pb.guild.S_MAKE_GUILD>(pb.OPCODE.GUILD_S_MAKE_GUILD, OnMakeGuild);
        Session.SetHandler<pb.guild.S_MODIFY_INTRODUCTION>(pb.OPCODE.GUILD_S_MODIFY_INTRODUCTION, OnModifyGuildIntroduction);
        Session.SetHandler<pb.guild.S_MODIFY_NOTICE>(pb.OPCODE.GUILD_S_MODIFY_NOTICE, OnModifyGuildNotice);
        Session.SetHandler<pb.guild.S_REFUSE_REQUEST>(pb.OPCODE.GUILD_S_REFUSE_REQUEST, OnGuildRefuseApplication);
        Session.SetHandler<pb.guild.S_REFUSE_REQUEST_ALL>(pb.OPCODE.GUILD_S_REFUSE_REQUEST_ALL, OnGuildRefuseApplicationAll);
        Session.SetHandler<pb.guild.S_AGREE_REQUEST>(pb.OPCODE.GUILD_S_AGREE_REQUEST, OnGuildAgreeApplication);
        Session.SetHandler<pb.guild.S_DELETE_MEMBER>(pb.OPCODE.GUILD_S_DELETE_MEMBER, OnGuildDeleteMember);
        // Appointing a leader and appointing a vice leader are distinct opcodes.
        Session.SetHandler<pb.guild.S_APPOINT_LEADER>(pb.OPCODE.GUILD_S_APPOINT_LEADER, OnGuildAppointLeader);
        Session.SetHandler<pb.guild.S_APPOINT_VICE_LEADER>(pb.OPCODE.GUILD_S_APPOINT_VICE_LEADER, OnGuildAppointViceLeader);
        // Disbanding the guild and quitting it have separate handlers.
        Session.SetHandler<pb.guild.S_DISBAND>(pb.OPCODE.GUILD_S_DISBAND, OnGuildDisband);
        Session.SetHandler<pb.guild.S_QUIT>(pb.OPCODE.GUILD_S_QUIT, OnQuitGuild);
        Session.SetHandler<pb.guild.S_ENTER_GUILD>(pb.OPCODE.GUILD_S_ENTER_GUILD, OnEnterGuild);
        Session.SetHandler<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        // Battle
        Session.SetHandler<pb.guild.S_AID_UPDATE>(pb.OPCODE.GUILD_S_AID_UPDATE, OnBattleAidUpdate);
        // Aid entries arrive as update, add, remove and clear messages. All four are `pb.guild`
        // types, even under the `Battle` heading.
        Session.SetHandler<pb.guild.S_AID_ADD>(pb.OPCODE.GUILD_S_AID_ADD, OnBattleAidAdd);
        Session.SetHandler<pb.guild.S_AID_REMOVE>(pb.OPCODE.GUILD_S_AID_REMOVE, OnBattleAidRemove);
        Session.SetHandler<pb.guild.S_AID_CLEAR>(pb.OPCODE.GUILD_S_AID_CLEAR, OnBattleAidClear);
        Session.SetHandler<pb.guild.S_GET_BATTLE_INFO>(pb.OPCODE.GUILD_S_GET_BATTLE_INFO, OnGetGuildBattleInfo);
        Session.SetHandler<pb.guild.S_BATTLE_INFO_UPDATE>(pb.OPCODE.GUILD_S_BATTLE_INFO_UPDATE, OnGuildBattleInfoUpdate);
        Session.SetHandler<pb.guild.S_BATTLE_STATE_UPDATE>(pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, OnGuildBattleStateUpdate);
        // The building update opcode is handled by `OnGuildBattleBuildingUpdate`.
        Session.SetHandler<pb.guild.S_BUILDING_UPDATE>(pb.OPCODE.GUILD_S_BUILDING_UPDATE, OnGuildBattleBuildingUpdate);
        // Guild defense repeats the arena pattern: an update message and a set reply, each bound
        // separately.
        Session.SetHandler<pb.guild.S_DEFENSE_UPDATE>(pb.OPCODE.GUILD_S_DEFENSE_UPDATE, OnGuildDefenseUpdate);
        Session.SetHandler<pb.guild.S_SET_DEFENSE>(pb.OPCODE.GUILD_S_SET_DEFENSE, OnSetGuildDefense);
        // Enrollment and the auto-renew setting for enrollment are distinct opcodes.
        Session.SetHandler<pb.guild.S_BATTLE_ENROLL>(pb.OPCODE.GUILD_S_BATTLE_ENROLL, OnGuildBattleEnroll);
        Session.SetHandler<pb.guild.S_SET_ENROLL_AUTO_RENEW>(pb.OPCODE.GUILD_S_SET_ENROLL_AUTO_RENEW, OnGuildBattleSetAutoEnroll);
        Session.SetHandler<pb.guild.S_GET_BATTLE_MEMBER>(pb.OPCODE.GUILD_S_GET_BATTLE_MEMBER, OnGuildBattleGetBattleMember);
        Session.SetHandler<pb.guild.S_QUERY_MEMBER_FORMATION>(pb.OPCODE.GUILD_S_QUERY_MEMBER_FORMATION, OnGuildBattleQueryMemberFormation);
        Session.SetHandler<pb.guild.S_QUERY_RIVAL_FORMATION>(pb.OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, OnGuildBattleQueryRivalFormation);
        // The attack record opcodes map to handlers named `OffenseLog`, for both the user and the
        // guild variants.
        Session.SetHandler<pb.guild.S_QUERY_USER_ATTACK_RECORD>(pb.OPCODE.GUILD_S_QUERY_USER_ATTACK_RECORD, OnGuildBattleQueryOffenseLog);
        Session.SetHandler<pb.guild.S_QUERY_USER_DEFENSE_RECORD>(pb.OPCODE.GUILD_S_QUERY_USER_DEFENSE_RECORD, OnGuildBattleQueryDefenseLog);
        Session.SetHandler<pb.guild.S_QUERY_GUILD_BATTLE_HISTORY>(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_HISTORY, OnGuildBattleQueryBattleHistory);
        Session.SetHandler<pb.guild.S_QUERY_GUILD_ATTACK_RECORD>(pb.OPCODE.GUILD_S_QUERY_GUILD_ATTACK_RECORD, OnGuildBattleQueryGuildAttackLog);
        Session.SetHandler<pb.guild.S_QUERY_GUILD_DEFENSE_RECORD>(pb.OPCODE.GUILD_S_QUERY_GUILD_DEFENSE_RECORD, OnGuildBattleQueryGuildDefenseLog);
        // The opcode and type name `S_QUERY_GUILD_BATTLE_SUMMRAY` are spelled this way in the
        // generated `pb` names and must be used as they are.
        Session.SetHandler<pb.guild.S_QUERY_GUILD_BATTLE_SUMMRAY>(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY, OnGuildBattleQueryGuildBattleLog);
        Session.SetHandler<pb.guild.S_QUERY_MEMBER_CONTRIBUTION>(pb.OPCODE.GUILD_S_QUERY_MEMBER_CONTRIBUTION, OnGuildBattleQueryMemberContribution);
        Session.SetHandler<pb.guild.S_QUERY_RANK>(pb.OPCODE.GUILD_S_QUERY_RANK, OnGuildBattleQueryGuildRank);
        Session.SetHandler<pb.guild.S_QUERY_KILLED_CARD>(pb.OPCODE.GUILD_S_QUERY_KILLED_CARD, OnGuildBattleQueryKilledCard);
        // `S_OPEN_BATTLE` goes to `OnGuildBattleStartup`. The broadcast `S_BATTLE_OPEN_NOTIFY`
        // goes to a separate `StartupNotify` handler.
        Session.SetHandler<pb.guild.S_OPEN_BATTLE>(pb.OPCODE.GUILD_S_OPEN_BATTLE, OnGuildBattleStartup);
        Session.SetHandler<pb.guild.S_SURRENDER>(pb.OPCODE.GUILD_S_SURRENDER, OnGuildBattleSurrender);
        Session.SetHandler<pb.guild.S_DECLARE_WIN>(pb.OPCODE.GUILD_S_DECLARE_WIN, OnGuildBattleDeclareWin);
        Session.SetHandler<pb.guild.S_BATTLE_OPEN_NOTIFY>(pb.OPCODE.GUILD_S_BATTLE_OPEN_NOTIFY, OnGuildBattleStartupNotify);
        // The battle end notice is bound to `OnGuildBattleResultNotify`.
        Session.SetHandler<pb.guild.S_BATTLE_END_NOTIFY>(pb.OPCODE.GUILD_S_BATTLE_END_NOTIFY, OnGuildBattleResultNotify);
        // The guild weekly settle start and end mirror the arena settle pair under `pb.guild`
        // opcodes.
        Session.SetHandler<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnGuildBattleSettleStart);
        Session.SetHandler<pb.guild.S_WEEKLY_SETTLE_END>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_END, OnGuildBattleSettleEnd);

        // pb.worldboss
        Session.SetHandler<pb.worldboss.S_UPDATE>(pb.OPCODE.WORLDBOSS_S_UPDATE, OnWorldBossUpdate);
        // The world boss has update, info query, rank list and used-card query opcodes before its
        // challenge and battle start.
        Session.SetHandler<pb.worldboss.S_QUERY_INFO>(pb.OPCODE.WORLDBOSS_S_QUERY_INFO, OnWorldBossQueryInfo);
        Session.SetHandler<pb.worldboss.S_GET_RANK_LIST>(pb.OPCODE.WORLDBOSS_S_GET_RANK_LIST, OnWorldBossGetRankList);
        Session.SetHandler<pb.worldboss.S_QUERY_USED_CARD>(pb.OPCODE.WORLDBOSS_S_QUERY_USED_CARD, OnWorldBossQueryUsedCard);
        Session.SetHandler<pb.worldboss.S_CHALLENGE>(pb.OPCODE.WORLDBOSS_S_CHALLENGE, OnWorldBossChallenge);
        // The world boss battle start uses `pb.worldboss.S_BATTLE_START`, a type distinct from
        // `pb.battle.S_BATTLE_START`. This is the last binding, and handlers are in place for all
        // these opcodes only once `Initialize` has returned.
        Session.SetHandler<pb.worldboss.S_BATTLE_START>(pb.OPCODE.WORLDBOSS_S_BATTLE_START, OnWorldBossBattleStart);
    }
    #endregion // Initialize
}
