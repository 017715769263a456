/*
 * Declares three integer enums: one names the game's UI panels, one names the tabs inside those
 * panels, and one names the kinds of paid activity screens. Each enum starts with nil at zero and
 * ends with a max member one above its highest real value, so max can size arrays or bound loops
 * over the members. PanelId and PanelTableId write every value out explicitly. PayActivityType
 * relies on implicit numbering, so the order of its lines decides its numbers.
 */
namespace garravex
{
	// Note: This enum is not defined in any excel docs, but must be 1:1 because
	// PanelId are stored by index in the table columns. Their order must match.
	// Add to the bottom as needed, to minimize risk of mistakes and conflicts.
	public enum PanelId
	{
		/// <summary>
		/// Because nil is zero, an unassigned PanelId field, default(PanelId) and a zero cast to
		/// PanelId all read as nil rather than as a real panel.
		/// </summary>
		nil = 0,

		/// <summary>
		/// Every value is written out, so moving a line keeps its number. A new panel takes the
		/// next free number after explore_start, and max must rise with it: adding one panel as 198
		/// makes max 199.
		/// </summary>
		app_upgrade_confirm = 1,
		sign_in = 2,
		evolve_reward = 3,
		weekly_arena_reward = 4,
		weekly_guild_battle_reward = 5,
		world_boss_reward = 6,

		setting = 7,
		select_server = 8,
		select_server_confirm = 9,
		select_language = 10,
		change_language_confirm = 11,
		game_reset = 12,
		game_reset_confirm = 13,
		login_another_account_confirm = 14,
		login_new_account_confirm = 15,

		/// <summary>
		/// The blank lines and group comments only affect layout, and no code ties a group to a
		/// range. Here each feature's panels still sit in one consecutive block, for example map at
		/// 16 through chapter_rune_bag_full at 21.
		/// </summary>
		map = 16,
		new_area_open = 17,
		chapter = 18,
		chapter_loot_info = 19,
		chapter_formation = 20,
		chapter_rune_bag_full = 21,

		arena = 22,
		arena_history_rank = 23,
		arena_npc_new = 24,
		arena_duel_formation = 25,
		arena_npc_formation = 26,
		arena_revenge_formation = 27,

		dungeon = 28,
		dungeon_loot_info = 29,
		dungeon_card_used = 30,
		dungeon_card_used_detail = 31,
		dungeon_formation = 32,
		dungeon_rune_bag_full = 33,

		secret_formation = 34,
		secret_ticket = 35,
		secret_ticket_help = 36,

		tower = 37,
		tower_loot_info = 38,
		tower_formation = 39,

		guild_battle = 40,
		guild_battle_shop = 41,
		guild_battle_log = 42,
		guild_battle_history_rank = 43,
		guild_battle_enroll = 44,
		guild_battle_member = 45,
		guild_battle_member_battle_info = 46,
		guild_battle_defense = 47,
		guild_battle_startup = 48,
		guild_battle_attack = 49,
		guild_battle_help = 50,
		guild_battle_startup_notify = 51,
		guild_battle_result_notify = 52,
		guild_battle_surrender_confirm = 53,
		guild_battle_settle_confirm = 54,
		guild_battle_attack_building_confirm = 55,
		guild_battle_formation = 56,

		world_boss = 57,
		world_boss_loot_info = 58,
		world_boss_chest_item = 59,
		world_boss_history_rank = 60,
		world_boss_formation = 61,
		world_boss_rune_bag_full = 62,

		card = 63,
		expand_bag = 64,
		bag_full_expand = 65,
		card_awaken_confirm = 66,
		card_awaken = 67,
		engrave_rune = 68,
		engrave_rune_replace = 69,
		rune_prefix_help = 70,

		summon = 71,
		exclusive_summon_refreshed = 72,
		exclusive_summon_help = 73,
		card_piece = 74,
		summon_result = 75,

		card_up = 76,
		card_evolve_reward_instruction = 77,
		card_up_consume = 78,
		card_up_spell_only = 79,
		card_evolve_consume = 80,
		card_up_result = 81,
		spell_level_up = 82,

		shop = 83,
		magic_shop_refresh_confirm = 84,
		magic_shop_unlock_confirm = 85,
		magic_shop_buy_card = 86,
		magic_shop_buy_rune = 87,
		magic_shop_buy_scroll = 88,
		magic_shop_buy_confirm = 89,
		glory_shop_buy_card = 90,
		glory_shop_buy_scroll = 91,
		glory_shop_buy_tech = 92,
		glory_shop_buy_confirm = 93,
		glory_tech_buy_confirm = 94,
		diamond_shop_buy_double_exp = 95,
		diamond_shop_buy_package = 96,
		diamond_shop_buy_confirm = 97,
		pay_shop_buy_month_card = 98,
		pay_shop_buy_package = 99,
		guild_shop_buy_card = 100,
		guild_shop_buy_scroll = 101,
		guild_shop_buy_rune_prefix_stone = 102,
		guild_shop_buy_tech = 103,
		guild_shop_buy_confirm = 104,
		guild_tech_buy_confirm = 105,

		guild = 106,
		guild_info = 107,
		guild_appoint_leader = 108,
		guild_appoint_leader_confirm = 109,
		guild_appoint_vice_leader = 110,
		guild_dismiss_all_vice_leader_confirm = 111,
		guild_quit_confirm = 112,
		guild_disband_confirm = 113,
		guild_refuse_all_confirm = 114,
		guild_delete_member_confirm = 115,
		guild_apply_confirm = 116,
		guild_apply_cancel_confirm = 117,
		guild_make_confirm = 118,

		// Collection
		collection_tile = 119,
		collection_page = 120,

		// Essence
		essence = 121,

		// Removal
		remove_bag_card_rune = 122,
		remove_storage_card_rune = 123,

		// Rune
		sell_rune = 124,
		rune_up = 125,

		// Storage
		storage = 126,
		storage_expand = 127,

		// Capacity deficiency
		storage_capacity_deficiency = 128,
		bag_capacity_deficiency = 129,

		// Fusion
		scroll_fusion = 130,
		scroll_fusion_confirm = 131,
		card_fusion = 132,
		card_fusion_instruction = 133,
		card_fusion_material_select = 134,
		card_fusion_material_engraved_rune = 135,
		card_fusion_consume = 136,

		// Quest
		quest = 137,
		daily_quest_reward = 138,
		achievement_reward = 139,

		// Activity
		activity = 140,

		// Pay activity
		newbie_gift = 141,
		limited_gift = 142,
		rune_gift = 143,
		demon_gift = 144,
		light_dark_gift = 145,

		// Mail
		inbox = 146,
		mail_rune = 147,
		mail_use_double_exp_confirm = 148,

		// Chat
		chat = 149,
		chat_filter_speak = 150,
		chat_filter_speak_confirm = 151,
		chat_rune_detail = 152,

		// Battle
		battle_stage_start = 153,
		battle_stage_end = 154,
		battle_card_detail = 155,
		spell_cast = 156,
		battle_pause = 157,
		battle_give_up = 158,
		battle_interrupt = 159,
		battle_end = 160,
		battle_revive = 161,
		battle_world_boss_contribution = 162,

		// Battle loot
		battle_loot_world_boss_chest = 163,
		battle_loot_chest = 164,
		battle_loot_card = 165,
		battle_loot_rune = 166,
		battle_loot_essence = 167,
		battle_loot_other = 168,
		battle_loot_discovery = 169,

		// Battle formation
		battle_chapter_formation = 170,
		battle_dungeon_formation = 171,
		battle_secret_formation = 172,
		battle_tower_formation = 173,

		iap_confirm = 174,
		account_banned = 175,
		reconnect_retry = 176,
		reenter = 177,
		server_maintain_notify = 178,
		alert = 179,

		// Toast
		countdown = 180,
		user_level_up = 181,
		energy_deficiency = 182,
		ticket_deficiency = 183,
		gold_deficiency = 184,
		diamond_deficiency = 185,
		diamond_shop = 186,
		pay_shop = 187,
		card_piece_detail = 188,
		base_card_detail = 189,
		card_detail = 190,
		monster_detail = 191,
		user_detail = 192,
		scroll_detail = 193,

		// Story
		npc_dialog = 194,

		// Formation
		restrain_instruction = 195,

		// Battle loot direction
		rune_loot_direction = 196,

		explore_start = 197,

		/// <summary>
		/// max is 198, one above explore_start at 197. An array of length (int)PanelId.max
		/// therefore has a slot for every value from 0 to 197, including nil. A loop from 1 up to
		/// but not including max skips nil and visits the 197 real panels.
		/// </summary>
		max = 198,
	}

	/// <summary>
	/// Tabs are numbered across all panels rather than per panel, so each name carries its owning
	/// panel as a prefix. A panel's tabs occupy a consecutive run, for example the arena tabs at 3
	/// through 8.
	/// </summary>
	public enum PanelTableId
	{
		/// <summary>
		/// Zero serves as the no-tab value, since default(PanelTableId) and a zero cast to
		/// PanelTableId both land here.
		/// </summary>
		nil = 0,
		setting_panel_table_setting = 1,
		setting_panel_table_help = 2,
		arena_panel_table_duel = 3,
		arena_panel_table_npc = 4,
		arena_panel_table_revenge = 5,
		arena_panel_table_defense = 6,
		arena_panel_table_world_rank = 7,
		arena_panel_table_weekly_reward = 8,
		dungeon_panel_table_hero = 9,
		dungeon_panel_table_giant = 10,
		dungeon_panel_table_dragon = 11,
		dungeon_panel_table_death = 12,
		dungeon_panel_table_secret = 13,
		dungeon_panel_table_magic = 14,
		dungeon_panel_table_fire = 15,
		dungeon_panel_table_water = 16,
		dungeon_panel_table_wood = 17,
		dungeon_panel_table_light = 18,
		dungeon_panel_table_dark = 19,
		dungeon_card_used_panel_table_giant = 20,
		dungeon_card_used_panel_table_dragon = 21,
		dungeon_card_used_panel_table_death = 22,
		dungeon_card_used_panel_table_magic = 23,
		dungeon_card_used_panel_table_fire = 24,
		dungeon_card_used_panel_table_water = 25,
		dungeon_card_used_panel_table_wood = 26,
		dungeon_card_used_panel_table_light = 27,
		dungeon_card_used_panel_table_dark = 28,
		guild_battle_log_panel_table_attack = 29,
		guild_battle_log_panel_table_defense = 30,
		guild_battle_log_panel_table_record = 31,
		guild_battle_log_panel_table_contribution = 32,
		guild_battle_log_panel_table_rank = 33,
		guild_battle_log_panel_table_weekly_reward = 34,
		guild_battle_member_battle_info_panel_table_place_defense = 35,
		guild_battle_member_battle_info_panel_table_offense_log = 36,
		guild_battle_member_battle_info_panel_table_defense_log = 37,
		guild_battle_defense_panel_table_place_defense = 38,
		guild_battle_defense_panel_table_offense_log = 39,
		guild_battle_defense_panel_table_defense_log = 40,
		guild_battle_attack_panel_table_place_defense = 41,
		guild_battle_attack_panel_table_offense_log = 42,
		guild_battle_attack_panel_table_defense_log = 43,
		world_boss_panel_table_battle = 44,
		world_boss_panel_table_rank = 45,
		world_boss_panel_table_reward = 46,
		card_panel_table_info = 47,
		card_panel_table_spell = 48,
		card_panel_table_awaken = 49,
		card_panel_table_rune = 50,
		rune_up_panel_table_rune_up = 51,
		rune_up_panel_table_rune_prefix_transform = 52,
		shop_panel_table_magic = 53,
		shop_panel_table_glory = 54,
		shop_panel_table_diamond = 55,
		shop_panel_table_recharge = 56,
		guild_panel_guild_list = 57,
		guild_panel_guild_new = 58,
		guild_panel_guild_info = 59,
		guild_panel_guild_request = 60,
		guild_panel_guild_member = 61,
		guild_panel_guild_shop = 62,
		guild_panel_guild_search = 63,
		collection_panel_table_fire = 64,
		collection_panel_table_water = 65,
		collection_panel_table_wood = 66,
		collection_panel_table_light = 67,
		collection_panel_table_dark = 68,
		fusion_info_panel_table_1 = 69,
		fusion_info_panel_table_2 = 70,
		fusion_info_panel_table_3 = 71,
		fusion_info_panel_table_4 = 72,
		fusion_info_panel_table_5 = 73,
		quest_panel_table_quest = 74,
		quest_panel_table_achievement = 75,
		activity_panel_table_dungeon_secret = 76,
		activity_panel_table_dungeon_hero = 77,
		activity_panel_table_rune_remove_free = 78,
		activity_panel_table_dungeon_all_open = 79,
		activity_panel_table_double_exp_gold = 80,
		activity_panel_table_tower_free = 81,
		activity_panel_table_dungeon_free = 82,
		activity_panel_table_online_energy = 83,
		activity_panel_table_5_star_review = 84,
		mail_panel_table_inbox = 85,
		mail_panel_table_notice = 86,
		chat_panel_table_general = 87,
		chat_panel_table_guild = 88,
		player_detail_panel_table_info = 89,
		player_detail_panel_table_spell = 90,
		player_detail_panel_table_awaken = 91,
		player_detail_panel_table_rune = 92,
		/// <summary>
		/// This tab sits after the player detail tabs rather than beside the chat tabs at 87 and
		/// 88. Placing it at the end leaves every earlier number unchanged.
		/// </summary>
		chat_panel_table_no_guild = 93,
		/// <summary>
		/// As with PanelId, max is one past the last tab (93). Bump it whenever a tab is added, so
		/// that counts and bounds derived from it stay correct.
		/// </summary>
		max = 94,
	}

	// Note: This enum is not defined in any excel docs.
	// Add to the bottom as needed, to minimize risk of mistakes and conflicts
	public enum PayActivityType
	{
		/// <summary>
		/// Members after nil take implicit values that count up by one: monthly_limit 1, rune 2,
		/// demon 3, light_dark 4, newbie 5, and so on through light_dark_submit 9. The trailing
		/// comments give IDs 1 to 4 for the first four members, and these match only while nothing
		/// is inserted above them. Inserting one member before rune would turn rune into 3 and
		/// shift each later member.
		/// </summary>
		nil = 0,
		monthly_limit, // 月限购ID 1
		rune,// 符文ID 2
		demon,// 魔性ID 3
		light_dark, // 圣暗ID 4
		/// <summary>
		/// newbie through light_dark_submit pair a main screen with a submit screen for each gift
		/// kind. newbie takes 5, so these screen values continue after the four ID values rather
		/// than starting a separate range.
		/// </summary>
		newbie, // 新手礼包主界面
		newbie_submit, // 新手礼包领取界面
		rune_submit, // 符文包领取界面
		demon_submit, // 魔性包提交界面
		light_dark_submit, // 圣暗包提交界面
		/// <summary>
		/// With implicit numbering, max resolves to 10, one past light_dark_submit at 9. It stays a
		/// correct count bound only while it remains the last member.
		/// </summary>
		max,
	}
}
