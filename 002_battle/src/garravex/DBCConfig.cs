/*
 * Declares plain integer codes for loading backgrounds and scenes, features and how they unlock,
 * dialog emotions, arena and guild tiers, awaken effects, main buttons, activities and newbie
 * guide steps, params and completion events. Every enum here has nil = 0, which is default(T), so
 * an unset field reads as nil. Most enums, though not all, close with a max member one above their
 * last real value.
 */
namespace garravex
{
	/// <summary>
	/// LoadingSceneType below uses the same identifiers with other numbers. dungeon_giant is 2 here
	/// but 4 there, and world_boss is 13 here but 15 there, so casting an integer from one enum to
	/// the other lands on the wrong member.
	/// </summary>
	public enum LoadingBackgroundType
	{
		nil = 0,
		random_4_5_star_awaken_card = 1, //4,5星觉醒战姬随机展示
		dungeon_giant = 2,
		dungeon_dragon = 3,
		dungeon_death = 4,
		dungeon_magic = 5,
		dungeon_fire = 6,
		dungeon_water = 7,
		dungeon_wood = 8,
		dungeon_light = 9,
		dungeon_dark = 10,
		tower = 11,
		guild_battle = 12,
		world_boss = 13,
	}
	
	public enum LoadingSceneType
	{
		nil = 0,
		chapter = 1, // 剧情关
		arena = 2, // 竞技场
		secret = 3, // 秘境爬塔
		dungeon_giant = 4,
		dungeon_dragon = 5,
		dungeon_death = 6,
		dungeon_magic = 7,
		dungeon_fire = 8,
		dungeon_water = 9,
		dungeon_wood = 10,
		dungeon_light = 11,
		dungeon_dark = 12,
		tower = 13, // 深渊之塔
		guild_battle = 14, // 公会战
		world_boss = 15, // 世界BOSS
	}
	
	/// <summary>
	/// max at 6 is one above chat at 5. FunctionType.tower is 3, while LoadingSceneType.tower is
	/// 13, so these two enums cannot be cast into each other.
	/// </summary>
	public enum FunctionType
	{
		nil = 0,
		arena = 1,
		dungeon = 2,
		tower = 3,
		world_boss = 4,
		chat = 5,
		max = 6,
	}

	public enum FunctionOpenType
	{
		nil = 0,
		chapter_clear = 1,
		user_level = 2,
		max = 3,
	}

	public enum DialogEmotionType
	{
		nil = 0,
		normal = 1,
		smile = 2,
		risus = 3,
		doubt = 4,
		awkward = 5,
		anger = 6,
		frustrated = 7,
		max = 8,
	}

	/// <summary>
	/// 竞技场段位
	/// </summary>
	public enum ArenaLevelType
	{
		/// <summary>
		/// Whole tiers are numbered here, iron 1 to legend 6, while commdef.WORLD_BOSS_LEVEL splits
		/// tiers into three steps. The same number can therefore mean different tiers: 5 is red
		/// here but WBL_SILVER_1 there.
		/// </summary>
		nil = 0,
		iron = 1, //铁
		copper = 2, //铜
		silver = 3, //银
		gold = 4, //金
		red = 5, //红
		legend = 6, //传奇
		max = 7,
	}

	/// <summary>
	/// 工会等级类型
	/// </summary>
	public enum GuildLevelType
	{
		/// <summary>
		/// There is no iron tier here, so copper is 1 against 2 in ArenaLevelType, and legend is 5
		/// against 6. The two tier enums cannot be cast into each other.
		/// </summary>
		nil = 0,
		copper = 1,
		silver = 2,
		gold = 3,
		red = 4,
		legend = 5,
		max = 6,
	}

	/// <summary>
	/// 觉醒效果类型
	/// </summary>
	public enum AwakenEffect
	{
		/// <summary>
		/// AwakenEffect has no max member, so increase_crit_rate_percent at 7 is its highest value.
		/// </summary>
		nil = 0,
		new_leader_spell = 1,
		new_spell = 2,
		up_spell = 3,
		increase_speed = 4,
		increase_accuracy_percent = 5,
		increase_resistanse_percent = 6,
		increase_crit_rate_percent = 7,
	}

	public enum MainButtonId
	{
		nil = 0,
		map = 1,
		card = 2,
		summon = 3,
		card_up = 4,
		shop = 5,
		guild = 6,
		collection = 7,
		essence = 8,
		storage = 9,
		scroll_fusion = 10,
		card_fusion = 11,
		quest = 12,
		activity = 13,
		newbie_gift = 14,
		limited_gift = 15,
		rune_gift = 16,
		demon_gift = 17,
		light_dark_gift = 18,
		mail = 19,
		max = 20,
	}

	public enum MainActivityType
	{
		nil = 0,
		secret_normal = 1,
		secret_hero = 2,
		rune_remove_free = 3,
		all_dungeon = 4,
		double_gold_exp = 5,
		tower_free = 6,
		dungeon_free = 7,
		online_present_energy = 8,
		five_star_review = 9,
		max = 10,
	}

	public enum NewbieGuideParamType
	{
		nil = 0,
		in_battle_procedure_wait = 1,
		in_battle_procedure_select_target = 2,
		auto_active_world_boss_battle_end_goto_city_btn = 3,
		max = 4,
	}

	/// <summary>
	/// max at 43 sits one above arena_panel_close_btn at 42. A step added before max requires
	/// raising max so that every step stays unique and below it.
	/// </summary>
	public enum NewbieGuideType
	{
		nil = 0,
		dialog = 1,
		main_btn = 2,
		summon_list = 3,
		summon_panel_summon_btn = 4,
		summon_panel_close_btn = 5,
		map_panel_chapter_btn = 6,
		chapter_panel_battle_list = 7,
		chapter_formation_panel_wait_slot = 8,
		chapter_formation_panel_battle_btn = 9,
		match_skull_gem = 10,
		select_enemy_position = 11,
		match_gem_4_link = 12,
		select_ally_position = 13,
		cast_panel_cast_btn = 14,
		chapter_again_panel_city_btn = 15,
		auto_pause_battle_procedure_init_completed = 16,
		auto_continue_battle_procedure = 17,
		auto_open_panel = 18,
		auto_open_panel_param_new_area_type = 19,
		auto_open_panel_param_arena_npc_id = 20,
		auto_open_panel_param_table_id = 21,
		auto_close_panel = 22,
		auto_set_gameobject_active = 23,
		auto_enter_city = 24,
		panel_table_toggle_table_id = 25,
		card_panel_rune_table_set_slot = 26,
		card_panel_rune_table_rune_bag_slot = 27,
		card_panel_rune_table_bag_rune_detail_engrave_btn = 28,
		rune_bind_panel_ok_btn = 29,
		card_panel_rune_table_engrave_slot = 30,
		card_panel_rune_table_engraved_rune_detail_engrave_btn = 31,
		bag_card_engraved_rune_up_panel_up_btn = 32,
		bag_card_engraved_rune_up_panel_close_btn = 33,
		card_panel_close_btn = 34,
		card_up_panel_bag_slot = 35,
		card_up_panel_up_btn = 36,
		card_up_panel_card_up_popup_ok_btn = 37,
		card_up_panel_close_btn = 38,
		map_panel_arena_btn = 39,
		arena_panel_defense_table_wait_slot = 40,
		arena_panel_defense_table_setting_btn = 41,
		arena_panel_close_btn = 42,
		max = 43,
	}

	

	/// <summary>
	/// Values run without gaps from nil to max at 28, one above arena_defense_set_success at 27.
	/// </summary>
	public enum NewbieGuideCompleteType
	{
		nil = 0,
		panel_close = 1,
		panel_open = 2,
		summon_panel_scroll_selected = 3,
		summon_succes = 4,
		engrave_success = 5,
		bag_card_rune_up_success_server = 6,
		bag_card_rune_up_success = 7,
		chapter_formation_panel_formation_slot = 8,
		enter_battle_scene = 9,
		enter_city_scene = 10,
		enter_battle_procedure_wait = 11,
		enter_battle_procedure_match_gem = 12,
		enter_battle_procedure_select_target = 13,
		enter_battle_procedure_cast_spell = 14,
		pause_battle_procedure_completed = 15,
		continue_battle_procedure_completed = 16,
		battle_win = 17,
		battle_again_chapter_panel_open = 18,
		panel_table_open_table_id = 19,
		card_panel_rune_table_rune_bag_open = 20,
		card_panel_rune_table_bag_rune_detail_open = 21,
		card_panel_rune_table_engraved_rune_detail_open = 22,
		card_up_panel_card_selected = 23,
		card_up_panel_material_selected = 24,
		card_up_success = 25,
		arena_panel_defense_set_table_defense_slot = 26,
		arena_defense_set_success = 27,
		max = 28,
	}
}
