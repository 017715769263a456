/*
 * Holds the battle's tuning numbers and asset references as public fields that Unity serializes
 * and fills from the Inspector of the GameObject it sits on. The class has no methods, so it only
 * stores values: nothing here checks them, converts units or supplies defaults, and numbers left
 * unset stay at 0. Most timings are counts of frames, so their length in seconds follows the frame
 * rate. Movement is in whole pixels per frame and growth in whole-number percents, while two
 * world-boss values are in seconds instead. Space attributes only add gaps between groups in the
 * Inspector.
 */
using UnityEngine;

/// <summary>
/// 战斗配置
///所有战斗相关的常数值，都在这里配置
/// </summary>
public class battle_config : MonoBehaviour
{
    /// <summary>
    /// A float array rather than one value, so several speed steps can be listed. Its length and
    /// order are set only in the Inspector, and nothing here picks an entry or guards against an
    /// empty array.
    /// </summary>
    [Tooltip("战斗倍速")]
    public float[] battle_speed_multiplier;

    /******************卡牌类******************/
    [Space]
    [Tooltip("卡牌回合开始时，卡牌出位速度（像素/帧）")]
    public int card_turn_start_out_speed;
    /// <summary>
    /// Distance divided by the speed above gives the move's length in frames: 40 pixels at 5 pixels
    /// per frame is 8 frames. Both are ints, so the card steps in whole pixels.
    /// </summary>
    [Tooltip("卡牌回合开始时，卡牌出位距离（像素）")]
    public int card_turn_start_out_distance;

    /******************宝石类******************/
    [Space]
    [Tooltip("宝石匹配提醒的帧间隔")]
    public int gem_match_remind_frame_interval;
    [Tooltip("宝石匹配每次提醒循环次数")]
    public int gem_match_remind_loop_times;
    [Tooltip("宝石交换之前等待帧数")]
    public int idle_frame_before_gem_exchange;
    [Tooltip("宝石交换速度（像素/帧）")]
    public int gem_exchange_speed;
    [Tooltip("宝石填充下落速度（像素/帧）")]
    public int gem_fall_speed;
    /// <summary>
    /// The fall speed moves each gem, while this interval staggers successive groups. A larger
    /// value spreads out the refill without changing how fast any single gem drops.
    /// </summary>
    [Tooltip("宝石填充每组下落的帧间隔")]
    public int gem_fall_frame_interval;

    /******************法力类******************/
    [Tooltip("Mana飞行速度（像素/帧）")]
    public int mana_flight_speed;
    [Tooltip("Mana飞行速度增量百分比")]
    public int mana_flight_speed_increment;
    /// <summary>
    /// The Bezier bend point lies at this whole-number percent of the start-to-end distance: at 30,
    /// for a 200-pixel flight, it sits 60 pixels along. The speed increment above is likewise a
    /// whole-number percent, so 10 stands for 10 percent.
    /// </summary>
    [Tooltip("Mana飞行Bezier曲线拐点定位(始点与终点距离的百分比)")]
    public int mana_flight_bezier_distance_percent;
    /// <summary>
    /// This is the only float in the mana group, and no unit is given here for the angle.
    /// </summary>
    [Tooltip("Mana起飞时与目标点的夹角")]
    public float mana_take_off_angle;
    [Tooltip("Mana继续飞行等待帧数")]
    public int idle_frame_before_mana_continue_flight;

    /******************飘字类******************/
    [Space]
    [Tooltip("默认飘字播放的帧间隔")]
    public int default_flutter_frame_interval;
    /// <summary>
    /// Separate intervals let buff, bomb and kill-loot floating text be paced apart from the
    /// default. Each one is a gap in frames between successive items.
    /// </summary>
    [Tooltip("Buff飘字播放的帧间隔")]
    public int buff_flutter_frame_interval;
    [Tooltip("炸弹飘字播放的帧间隔")]
    public int bomb_flutter_frame_interval;
    [Tooltip("击杀掉落播放的帧间隔")]
    public int killed_loot_flutter_frame_interval;
    /// <summary>
    /// Unlike the interval above, which spaces items apart, this is a single wait in frames for the
    /// kill-loot text.
    /// </summary>
    [Tooltip("击杀掉落飘字等待帧数")]
    public int killed_loot_flutter_idle_frame;

    /*****************撞击技能*****************/
    [Space]
    [Tooltip("卡牌撞击蓄力速度（像素/帧）")]
    public int card_strike_charge_speed;
    /// <summary>
    /// The strike fields follow the order the tooltips give. The card pulls back at the charge
    /// speed over the charge distance, waits the idle frames, and flies at the flight speed with a
    /// whole-number percent increment. It then returns at the home speed, and the continue_strike
    /// trio covers backing off and waiting between consecutive strikes. The charge distance carries
    /// no unit, unlike the speeds.
    /// </summary>
    [Tooltip("卡牌撞击蓄力距离")]
    public int card_strike_charge_distance;
    [Tooltip("卡牌撞击蓄力后等待帧数")]
    public int card_strike_charge_idle_frame;
    [Tooltip("卡牌撞击飞行速度增量百分比")]
    public int card_strike_flight_speed_increment;
    [Tooltip("卡牌撞击飞行速度（像素/帧）")]
    public int card_strike_flight_speed;
    [Tooltip("卡牌撞击归巢速度（像素/帧）")]
    public int card_strike_home_speed;
    [Tooltip("卡牌连续撞击后退速度")]
    public int card_continue_strike_back_speed;
    [Tooltip("卡牌连续撞击时后退距离")]
    public int card_continue_strike_back_distance;
    [Tooltip("卡牌连续撞击后退后等待帧数")]
    public int card_continue_strike_back_idle_frame;

    /*****************缩放类*****************/
    [Space]
    [Tooltip("缩放类开始蓄力缩小速度（百分比/帧）")]
    public int scale_charge_start_shrink_speed;
    /// <summary>
    /// This group mirrors the strike timings with size instead of position. Speeds are percent of
    /// scale per frame and scales are whole-number percents. The steps run start shrink, wait,
    /// expand and end shrink, with a separate shrink-and-wait pair for continued charges.
    /// </summary>
    [Tooltip("缩放类开始蓄力缩小比例（百分比）")]
    public int scale_charge_start_shrink_scale;
    [Tooltip("缩放类开始蓄力缩小后等待帧数")]
    public int scale_charge_idle_frame_after_start_shrink;
    [Tooltip("缩放类蓄力放大速度（百分比/帧）")]
    public int scale_charge_expand_speed;
    [Tooltip("缩放类蓄力放大比例（百分比）")]
    public int scale_charge_expand_scale;
    [Tooltip("缩放类蓄力結束缩小速度（百分比/帧）")]
    public int scale_charge_end_shrink_speed;
    [Tooltip("缩放类连续蓄力缩小速度（百分比/帧）")]
    public int scale_charge_continue_shrink_speed;
    [Tooltip("缩放类连续蓄力缩小比例（百分比）")]
    public int scale_charge_continue_shrink_scale;
    [Tooltip("缩放类连续蓄力缩小后等待帧数")]
    public int scale_charge_continue_idle_frame_after_shrink;

    /******************导弹类******************/
    [Space]
    [Tooltip("导弹飞行速度增量百分比")]
    public int missile_flight_speed_increment;
    /// <summary>
    /// Missile flight is given as a frame count rather than a pixel speed like the mana and strike
    /// groups, with the increment above as a whole-number percent.
    /// </summary>
    [Tooltip("导弹飞行帧数")]
    public int missile_flight_frame;

    /******************动态数值类******************/
    [Space]
    [Tooltip("卡牌血条增加或较少速度")]
    [Range(0.0f, 1.0f)]
    public float card_hp_bar_change_speed;
    /// <summary>
    /// Both bar speeds are floats that Range limits to 0..1, but only on the Inspector slider.
    /// Values assigned from code are not clamped.
    /// </summary>
    [Tooltip("卡牌行动条增加或较少速度")]
    [Range(0.0f, 1.0f)]
    public float card_action_bar_change_speed;
    /// <summary>
    /// These two are durations in frames, not speeds like the bars above. An exp bar set to 60
    /// grows over 60 frames.
    /// </summary>
    [Tooltip("战斗结算卡牌经验条增长持续帧数")]
    public int card_exp_bar_increase_frame;
    [Tooltip("战斗结算竞技积分跳字持续帧数")]
    public int arena_score_jump_frame;

    /******************世界BOSS******************/
    [Tooltip("世界BOSS显示跳过前等待时间（秒）")]
    public int wait_second_before_show_world_boss_skip;
    /// <summary>
    /// The wait before the skip appears and the battle duration are whole seconds, while this gap
    /// before each attack is in frames. Mixing them up changes timings by a factor of the frame
    /// rate.
    /// </summary>
    [Tooltip("每次攻击世界BOSS前等待帧数")]
    public int idle_frame_before_attack_world_boss;
    [Tooltip("世界BOSS战斗持续时间（秒）")]
    public int world_boss_battle_duration_second;

    /******************特殊攻击类******************/
    [Space]
    [Tooltip("导弹1次攻击开始创建导弹的帧数")]
    public int missile_1_shoot_start_frame;
    /// <summary>
    /// From two attacks up, each count gets an int array of per-attack start frames, while one
    /// attack uses a single int. Array lengths come from the Inspector, and nothing here ties a
    /// length to the count in the name, such as two entries for missile_2.
    /// </summary>
    [Tooltip("导弹2次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_2_shoot_start_frame;
    [Tooltip("导弹3次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_3_shoot_start_frame;
    [Tooltip("导弹4次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_4_shoot_start_frame;
    [Tooltip("导弹5次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_5_shoot_start_frame;
    [Tooltip("导弹6次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_6_shoot_start_frame;
    [Tooltip("导弹7次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_7_shoot_start_frame;
    [Tooltip("导弹8次攻击时，每次开始创建导弹的帧数")]
    public int[] missile_8_shoot_start_frame;

    /// <summary>
    /// This follows the same layout as the missile timings. Here each frame is counted from the
    /// start of the cast effect's playback to when that attack's hit is handled, for ally buffs and
    /// heals.
    /// </summary>
    [Space]
    [Tooltip("己方效果类（buff, heal）1次攻击时，施法特效播放多少帧后开始处理攻击的受击")]
    public int ally_1_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）2次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_2_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）3次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_3_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）4次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_4_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）5次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_5_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）6次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_6_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）7次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_7_shoot_hit_start_frame;
    [Tooltip("己方效果类（buff, heal）8次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] ally_8_shoot_hit_start_frame;
    [Space]
    [Tooltip("敌方中心效果类1次攻击时，施法特效播放多少帧后开始处理攻击的受击")]
    public int enemy_center_1_shoot_hit_start_frame;
    /// <summary>
    /// Enemy-centred effects repeat the ally layout: a single int for one attack and arrays for two
    /// to eight attacks.
    /// </summary>
    [Tooltip("敌方中心效果类2次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_2_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类3次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_3_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类4次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_4_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类5次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_5_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类6次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_6_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类7次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_7_shoot_hit_start_frame;
    [Tooltip("敌方中心效果类8次攻击时，施法特效播放多少帧后开始处理每次攻击的受击")]
    public int[] enemy_center_8_shoot_hit_start_frame;

    /*******************Shader材质******************/
    [Space]
    [Tooltip("灰白材质")]
    public Material material_gray;
    /// <summary>
    /// There are three material references: gray, blur and both combined. Like every asset field
    /// here, they stay null until assigned in the Inspector.
    /// </summary>
    [Tooltip("模糊材质")]
    public Material material_blur;
    [Tooltip("灰白模糊材质")]
    public Material material_gray_blur;

    /*******************指针特效******************/
    [Space]
    [Tooltip("己方回合箭头特效")]
    public GameObject turn_mark_ally;
    [Tooltip("敌方回合箭头特效")]
    public GameObject turn_mark_enemy;

    /******************战斗常用特效******************/
    [Space]
    [Tooltip("宝石匹配消除特效（火）")]
    public GameObject effect_gem_match_fire;
    /// <summary>
    /// Match effects cover six gem kinds, the five elements plus skull, in the same order as the
    /// gem icons at the end of the class.
    /// </summary>
    [Tooltip("宝石匹配消除特效（水）")]
    public GameObject effect_gem_match_water;
    [Tooltip("宝石匹配消除特效（木）")]
    public GameObject effect_gem_match_wood;
    [Tooltip("宝石匹配消除特效（光）")]
    public GameObject effect_gem_match_light;
    [Tooltip("宝石匹配消除特效（暗）")]
    public GameObject effect_gem_match_dark;
    [Tooltip("宝石匹配消除特效（骷髅）")]
    public GameObject effect_gem_match_skull;

    [Space]
    [Tooltip("法力飞行特效（火）")]
    public GameObject effect_mana_flight_fire;
    /// <summary>
    /// Mana flight and absorb effects list only the five elements. Skull has a match effect, a
    /// sound and an icon, but no mana field.
    /// </summary>
    [Tooltip("法力飞行特效（水）")]
    public GameObject effect_mana_flight_water;
    [Tooltip("法力飞行特效（木）")]
    public GameObject effect_mana_flight_wood;
    [Tooltip("法力飞行特效（光）")]
    public GameObject effect_mana_flight_light;
    [Tooltip("法力飞行特效（暗）")]
    public GameObject effect_mana_flight_dark;

    [Space]
    [Tooltip("法力吸收特效（火）")]
    public GameObject effect_mana_absorb_fire;
    [Tooltip("法力吸收特效（水）")]
    public GameObject effect_mana_absorb_water;
    [Tooltip("法力吸收特效（木）")]
    public GameObject effect_mana_absorb_wood;
    [Tooltip("法力吸收特效（光）")]
    public GameObject effect_mana_absorb_light;
    [Tooltip("法力吸收特效（暗）")]
    public GameObject effect_mana_absorb_dark;

    [Space]
    [Tooltip("Mana Surge特效")]
    public GameObject effect_mana_surge;
    [Tooltip("宝石转珠（Transform）特效")]
    public GameObject effect_gem_transform;
    [Tooltip("宝石消除（Destroy）特效")]
    public GameObject effect_gem_destroy;
    [Tooltip("宝石爆炸（Explode）特效")]
    public GameObject effect_gem_explode;
    [Tooltip("控盘手动目标特效")]
    public GameObject effect_matrix_manual_target;
    [Tooltip("炸弹爆炸特效")]
    public GameObject effect_bomb_explode;
    [Tooltip("卡牌复活特效")]
    public GameObject effect_card_revive;
    [Tooltip("卡牌死亡特效")]
    public GameObject effect_card_die;
    [Tooltip("集火目标特效")]
    public GameObject effect_focus_target;
    [Tooltip("零伤害特效(包括无效伤害)")]
    public GameObject effect_com_zero_damage;

    /******************飘字类画布特效******************/
    [Space]
    [Tooltip("伤害飘字特效")]
    public GameObject flutter_effect_damage;
    [Tooltip("恢复飘字特效")]
    public GameObject flutter_effect_recovery;
    [Tooltip("吸血飘字特效")]
    public GameObject flutter_effect_leech;
    [Tooltip("Hot飘字特效")]
    public GameObject flutter_effect_hot;
    [Tooltip("伤害结果飘字特效")]
    public GameObject flutter_effect_damage_result;
    [Tooltip("炸弹飘字特效")]
    public GameObject flutter_effect_bomb;
    [Tooltip("Dot飘字特效")]
    public GameObject flutter_effect_dot;
    [Tooltip("反击飘字特效")]
    public GameObject flutter_effect_counter;
    [Tooltip("效果抵抗飘字特效")]
    public GameObject flutter_effect_effect_resist;
    [Tooltip("上Buff飘字特效")]
    public GameObject flutter_effect_mount_buff;
    [Tooltip("上Debuff飘字特效")]
    public GameObject flutter_effect_mount_debuff;
    [Tooltip("释放技能飘字特效")]
    public GameObject flutter_effect_cast_spell;
    [Tooltip("触发技能飘字特效")]
    public GameObject flutter_effect_trigger_spell;
    [Tooltip("触发符文前缀飘字特效")]
    public GameObject flutter_effect_trigger_rune_prefix;
    [Tooltip("增加攻击条飘字特效")]
    public GameObject flutter_effect_gain_step;
    [Tooltip("减少攻击条飘字特效")]
    public GameObject flutter_effect_lost_step;
    [Tooltip("增加法力飘字特效")]
    public GameObject flutter_effect_gain_mana;
    [Tooltip("减少法力飘字特效")]
    public GameObject flutter_effect_lost_mana;
    [Tooltip("获得回合飘字特效")]
    public GameObject flutter_effect_gain_turn;
    [Tooltip("坚韧飘字特效")]
    public GameObject flutter_effect_endure;
    [Tooltip("反射飘字特效")]
    public GameObject flutter_effect_reflect;
    [Tooltip("炸弹抵抗飘字特效")]
    public GameObject flutter_effect_bomb_resist;
    [Tooltip("禁止治疗飘字特效")]
    public GameObject flutter_effect_recovery_prevent;
    [Tooltip("无视防御飘字特效")]
    public GameObject flutter_effect_ignore_defense;

    [Space]
    [Tooltip("击杀掉落飘字特效(金币)")]
    public GameObject flutter_effect_killed_loot_gold;
    /// <summary>
    /// The four kill-loot texts pair with the four drop sounds in the settlement sound group
    /// further down.
    /// </summary>
    [Tooltip("击杀掉落飘字特效(钻石)")]
    public GameObject flutter_effect_killed_loot_diamond;
    [Tooltip("击杀掉落飘字特效(能量)")]
    public GameObject flutter_effect_killed_loot_energy;
    [Tooltip("击杀掉落飘字特效(翅膀)")]
    public GameObject flutter_effect_killed_loot_ticket;

    /********************背景音乐*******************/
    [Space]
    [Tooltip("战斗胜利背景音乐")]
    public BackgroundMusic bgm_battle_win;
    [Tooltip("战斗失败背景音乐")]
    public BackgroundMusic bgm_battle_lose;
    [Tooltip("战斗平局背景音乐")]
    public BackgroundMusic bgm_battle_draw;

    /***************战斗UI类音效程***************/
    [Tooltip("炸弹爆炸音效")]
    public SoundEffect se_card_bomb;
    /// <summary>
    /// BackgroundMusic and SoundEffect fields are only references set in the Inspector; this class
    /// never plays them.
    /// </summary>
    [Tooltip("卡牌上Buff音效")]
    public SoundEffect se_card_buff;
    [Tooltip("卡牌复活音效")]
    public SoundEffect se_card_revive;
    [Tooltip("卡牌恢复音效")]
    public SoundEffect se_card_recovery;
    [Tooltip("回合开始音效")]
    public SoundEffect se_card_turn_start;
    [Tooltip("零伤害受击音效(包括无效伤害)")]
    public SoundEffect se_spell_com_hit_zero_damage;
    [Tooltip("普通受击音效")]
    public SoundEffect se_spell_com_hit_normal;
    [Tooltip("暴击受击音效")]
    public SoundEffect se_spell_com_hit_crit;
    [Tooltip("强击受击音效")]
    public SoundEffect se_spell_com_hit_power;
    [Tooltip("未命中受击音效")]
    public SoundEffect se_spell_com_hit_miss;

    /*******************宝石音效*******************/
    [Tooltip("宝石下落弹跳音效")]
    public SoundEffect se_gem_fall_bounce;

    /******************战斗常用音效******************/
    [Tooltip("Mana Surge音效")]
    public SoundEffect se_mana_surge;
    [Tooltip("法力飞行音效")]
    public SoundEffect se_com_mana_flight;
    [Tooltip("宝石匹配消除音效(不吸收)")]
    public SoundEffect se_gem_match;
    [Tooltip("骷髅匹配音效")]
    public SoundEffect se_skull_match;
    [Tooltip("控盘手动目标音效")]
    public SoundEffect se_matrix_manual_target;
    [Tooltip("转珠音效")]
    public SoundEffect se_gem_transform;
    [Tooltip("消珠音效")]
    public SoundEffect se_gem_destroy;
    [Tooltip("爆珠音效")]
    public SoundEffect se_gem_explode;

    /******************战斗结算音效******************/
    [Tooltip("掉落金币音效")]
    public SoundEffect se_battle_item_gold;
    [Tooltip("掉落钻石音效")]
    public SoundEffect se_battle_item_diamond;
    [Tooltip("掉落能量音效")]
    public SoundEffect se_battle_item_energy;
    [Tooltip("掉落翅膀音效")]
    public SoundEffect se_battle_item_ticket;
    [Tooltip("章节通关奖励音效")]
    public SoundEffect se_chapter_clear_reward;
    [Tooltip("宝箱显示音效")]
    public SoundEffect se_result_chest_show;
    [Tooltip("宝箱打开音效")]
    public SoundEffect se_result_chest_open;
    [Tooltip("世界BOSS死亡音效")]
    public SoundEffect se_world_boss_die;

    /******************宝石连击图标******************/
    [Space]
    [Tooltip("火宝石精灵")]
    public Sprite icon_gem_fire;
    /// <summary>
    /// Icons follow the match-effect order: fire, water, wood, light, dark, skull.
    /// </summary>
    [Tooltip("水宝石精灵")]
    public Sprite icon_gem_water;
    [Tooltip("木宝石精灵")]
    public Sprite icon_gem_wood;
    [Tooltip("光宝石精灵")]
    public Sprite icon_gem_light;
    [Tooltip("暗宝石精灵")]
    public Sprite icon_gem_dark;
    [Tooltip("骷髅宝石精灵")]
    public Sprite icon_gem_skull;
}
