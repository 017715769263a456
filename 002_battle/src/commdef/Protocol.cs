/*
 * Declares the numeric codes for the commdef protocol: attribute, buff, battle, dungeon, shop,
 * guild and arena kinds. Each enum carries protobuf-net's ProtoContract attribute and each member
 * its ProtoEnum attribute. A field of one of these types therefore serializes as its integer
 * value, and the Name strings are the names a generated schema shows. The types hold no state and
 * have no methods; they only fix numbers. In every member here the ProtoEnum Value equals the C#
 * constant, so changing either one changes what is written and read.
 */
using ProtoBuf;

namespace commdef
{
  /// <summary>
  /// Attack, defense and HP each put the fixed kind right before its percent kind (1/2, 3/4, 5/6),
  /// but speed does not: SPEED_FIXED is 7 and SPEED_PERCENT is 13. No rule of percent equals fixed
  /// plus one holds for every stat.
  /// </summary>
  [ProtoContract(Name=@"ATTR_TYPE")]
  public enum ATTR_TYPE
  {
            
    [ProtoEnum(Name=@"NONE", Value=0)]
    NONE = 0,
            
    [ProtoEnum(Name=@"ATTACK_FIXED", Value=1)]
    ATTACK_FIXED = 1,
            
    [ProtoEnum(Name=@"ATTACK_PERCENT", Value=2)]
    ATTACK_PERCENT = 2,
            
    [ProtoEnum(Name=@"DEFENSE_FIXED", Value=3)]
    DEFENSE_FIXED = 3,
            
    [ProtoEnum(Name=@"DEFENSE_PERCENT", Value=4)]
    DEFENSE_PERCENT = 4,
            
    [ProtoEnum(Name=@"HP_FIXED", Value=5)]
    HP_FIXED = 5,
            
    [ProtoEnum(Name=@"HP_PERCENT", Value=6)]
    HP_PERCENT = 6,
            
    [ProtoEnum(Name=@"SPEED_FIXED", Value=7)]
    SPEED_FIXED = 7,
            
    [ProtoEnum(Name=@"CRIT_RATE_PERCENT", Value=8)]
    CRIT_RATE_PERCENT = 8,
            
    [ProtoEnum(Name=@"CRIT_DAMAGE_PERCENT", Value=9)]
    CRIT_DAMAGE_PERCENT = 9,
            
    [ProtoEnum(Name=@"ACCURATE_PERCENT", Value=10)]
    ACCURATE_PERCENT = 10,
            
    [ProtoEnum(Name=@"RESISTANCE_PERCENT", Value=11)]
    RESISTANCE_PERCENT = 11,
            
    [ProtoEnum(Name=@"MAGIC_FIND_PERCENT", Value=12)]
    MAGIC_FIND_PERCENT = 12,
            
    /// <summary>
    /// Declared after the crit, accuracy, resistance and magic-find kinds rather than beside
    /// SPEED_FIXED; only its number, 13, is serialized.
    /// </summary>
    [ProtoEnum(Name=@"SPEED_PERCENT", Value=13)]
    SPEED_PERCENT = 13,
            
    [ProtoEnum(Name=@"EXTRA_TURN_PERCENT", Value=14)]
    EXTRA_TURN_PERCENT = 14,
            
    [ProtoEnum(Name=@"DIZZY_PERCENT", Value=15)]
    DIZZY_PERCENT = 15,
            
    [ProtoEnum(Name=@"LEECH_PERCENT", Value=16)]
    LEECH_PERCENT = 16,
            
    [ProtoEnum(Name=@"ADD_ATTACK_BAR_PERCENT", Value=17)]
    ADD_ATTACK_BAR_PERCENT = 17,
            
    [ProtoEnum(Name=@"IMMUNE_TURN", Value=18)]
    IMMUNE_TURN = 18,
            
    [ProtoEnum(Name=@"SHIELD_PERCENT", Value=19)]
    SHIELD_PERCENT = 19,
            
    /// <summary>
    /// The highest attribute value is 20 and no MAX member follows it, so an array indexed directly
    /// by every value needs 21 slots, slot 0 being NONE.
    /// </summary>
    [ProtoEnum(Name=@"COUNTERATTACK_PERCENT", Value=20)]
    COUNTERATTACK_PERCENT = 20
  }
  
  /// <summary>
  /// Essence kinds: ESSENCE_NONE at 0, six elements from 1 to 6, and ESSENCE_MAX at 7, one past the
  /// last. A loop from ESSENCE_FIRE while below ESSENCE_MAX visits six kinds. An array indexed by
  /// the raw value needs 7 slots.
  /// </summary>
  [ProtoContract(Name=@"AWAKEN_MATERIAL")]
  public enum AWAKEN_MATERIAL
  {
            
    [ProtoEnum(Name=@"ESSENCE_NONE", Value=0)]
    ESSENCE_NONE = 0,
            
    [ProtoEnum(Name=@"ESSENCE_FIRE", Value=1)]
    ESSENCE_FIRE = 1,
            
    [ProtoEnum(Name=@"ESSENCE_WATER", Value=2)]
    ESSENCE_WATER = 2,
            
    [ProtoEnum(Name=@"ESSENCE_WOOD", Value=3)]
    ESSENCE_WOOD = 3,
            
    [ProtoEnum(Name=@"ESSENCE_LIGHT", Value=4)]
    ESSENCE_LIGHT = 4,
            
    [ProtoEnum(Name=@"ESSENCE_DARK", Value=5)]
    ESSENCE_DARK = 5,
            
    [ProtoEnum(Name=@"ESSENCE_MAGIC", Value=6)]
    ESSENCE_MAGIC = 6,
            
    /// <summary>
    /// A bound rather than a material: it equals the count of values 0 to 6.
    /// </summary>
    [ProtoEnum(Name=@"ESSENCE_MAX", Value=7)]
    ESSENCE_MAX = 7
  }
  
  /// <summary>
  /// Results start at 1 with no member at 0. default(BATTLE_RESULT) in C# is 0, a value that names
  /// none of WIN, LOSE or DRAW, so an unset result is distinguishable from all three.
  /// </summary>
  [ProtoContract(Name=@"BATTLE_RESULT")]
  public enum BATTLE_RESULT
  {
            
    [ProtoEnum(Name=@"BR_WIN", Value=1)]
    BR_WIN = 1,
            
    [ProtoEnum(Name=@"BR_LOSE", Value=2)]
    BR_LOSE = 2,
            
    [ProtoEnum(Name=@"BR_DRAW", Value=3)]
    BR_DRAW = 3
  }
  
  /// <summary>
  /// BATTLE_NONE at 0 is the C# default; every other member from 1 to 9 has the PVE_ prefix. There
  /// is no MAX member, so 9 is the highest value.
  /// </summary>
  [ProtoContract(Name=@"BATTLE_TYPE")]
  public enum BATTLE_TYPE
  {
      
    [ProtoEnum(Name=@"BATTLE_NONE", Value=0)]
    BATTLE_NONE = 0,
            
    [ProtoEnum(Name=@"PVE_CHAPTER", Value=1)]
    PVE_CHAPTER = 1,
            
    [ProtoEnum(Name=@"PVE_DUNGEON", Value=2)]
    PVE_DUNGEON = 2,
            
    [ProtoEnum(Name=@"PVE_SECRET", Value=3)]
    PVE_SECRET = 3,
            
    [ProtoEnum(Name=@"PVE_ARENA_NPC", Value=4)]
    PVE_ARENA_NPC = 4,
            
    [ProtoEnum(Name=@"PVE_ARENA_DUEL", Value=5)]
    PVE_ARENA_DUEL = 5,
            
    [ProtoEnum(Name=@"PVE_ARENA_REVENGE", Value=6)]
    PVE_ARENA_REVENGE = 6,
            
    [ProtoEnum(Name=@"PVE_TOWER", Value=7)]
    PVE_TOWER = 7,
            
    [ProtoEnum(Name=@"PVE_GUILD_BATTLE", Value=8)]
    PVE_GUILD_BATTLE = 8,
            
    [ProtoEnum(Name=@"PVE_WORLD_BOSS", Value=9)]
    PVE_WORLD_BOSS = 9
  }
  
  /// <summary>
  /// RESIST_NONE sits at 0 and BUFF_PREVENT at 1. The DEBUFF_ members take 2 to 6, with the plain
  /// resisted case at 2 before the four immune kinds at 3 to 6.
  /// </summary>
  [ProtoContract(Name=@"BUFF_RESIST_TYPE")]
  public enum BUFF_RESIST_TYPE
  {
            
    [ProtoEnum(Name=@"RESIST_NONE", Value=0)]
    RESIST_NONE = 0,
            
    [ProtoEnum(Name=@"BUFF_PREVENT", Value=1)]
    BUFF_PREVENT = 1,
            
    [ProtoEnum(Name=@"DEBUFF_RESISTED", Value=2)]
    DEBUFF_RESISTED = 2,
            
    [ProtoEnum(Name=@"DEBUFF_IMMUNE_CANT_ACTION", Value=3)]
    DEBUFF_IMMUNE_CANT_ACTION = 3,
            
    [ProtoEnum(Name=@"DEBUFF_IMMUNE_REDUCE_DEFESE", Value=4)]
    DEBUFF_IMMUNE_REDUCE_DEFESE = 4,
            
    [ProtoEnum(Name=@"DEBUFF_IMMUNE_DOT", Value=5)]
    DEBUFF_IMMUNE_DOT = 5,
            
    [ProtoEnum(Name=@"DEBUFF_IMMUNE_TAUNT", Value=6)]
    DEBUFF_IMMUNE_TAUNT = 6
  }
  
  /// <summary>
  /// Buffs and debuffs share one enum in separate ranges. Buffs run 1 to 16 with BUFF_MAX at 17;
  /// debuffs run 101 to 112 between DEBUFF_START at 100 and DEBUFF_MAX at 113. No member uses 18 to
  /// 99. A value v is a buff when 0 &lt; v &lt; 17 and a debuff when 100 &lt; v &lt; 113;
  /// DEBUFF_STUN at 104 passes only the second test.
  /// </summary>
  [ProtoContract(Name=@"BUFF_TYPE")]
  public enum BUFF_TYPE
  {
            
    [ProtoEnum(Name=@"BUFF_NONE", Value=0)]
    BUFF_NONE = 0,
            
    [ProtoEnum(Name=@"BUFF_ATTACK", Value=1)]
    BUFF_ATTACK = 1,
            
    [ProtoEnum(Name=@"BUFF_DEFENSE", Value=2)]
    BUFF_DEFENSE = 2,
            
    [ProtoEnum(Name=@"BUFF_CRIT", Value=3)]
    BUFF_CRIT = 3,
            
    [ProtoEnum(Name=@"BUFF_SPEED", Value=4)]
    BUFF_SPEED = 4,
            
    [ProtoEnum(Name=@"BUFF_IMMUNE_DEBUFF", Value=5)]
    BUFF_IMMUNE_DEBUFF = 5,
            
    [ProtoEnum(Name=@"BUFF_SHIELD", Value=6)]
    BUFF_SHIELD = 6,
            
    [ProtoEnum(Name=@"BUFF_INVINCIBLE", Value=7)]
    BUFF_INVINCIBLE = 7,
            
    [ProtoEnum(Name=@"BUFF_RUNE_SHIELD", Value=8)]
    BUFF_RUNE_SHIELD = 8,
            
    [ProtoEnum(Name=@"BUFF_PREVENT_CRIT", Value=9)]
    BUFF_PREVENT_CRIT = 9,
            
    [ProtoEnum(Name=@"BUFF_REFLECTION", Value=10)]
    BUFF_REFLECTION = 10,
            
    [ProtoEnum(Name=@"BUFF_IMMUNE_DEATH", Value=11)]
    BUFF_IMMUNE_DEATH = 11,
            
    [ProtoEnum(Name=@"BUFF_COUNTER", Value=12)]
    BUFF_COUNTER = 12,
            
    [ProtoEnum(Name=@"BUFF_HOT", Value=13)]
    BUFF_HOT = 13,
            
    [ProtoEnum(Name=@"BUFF_REVENGE", Value=14)]
    BUFF_REVENGE = 14,
            
    [ProtoEnum(Name=@"BUFF_REVIVE", Value=15)]
    BUFF_REVIVE = 15,
            
    [ProtoEnum(Name=@"BUFF_GUARD", Value=16)]
    BUFF_GUARD = 16,
            
    /// <summary>
    /// A bound, not a buff. With BUFF_NONE at 0, an array indexed by buff value needs 17 slots.
    /// </summary>
    [ProtoEnum(Name=@"BUFF_MAX", Value=17)]
    BUFF_MAX = 17,
      
    /// <summary>
    /// A bound and not itself a debuff. The first real debuff is 101, so subtracting 100 gives a
    /// 1-based debuff index: DEBUFF_DOT at 107 becomes 7.
    /// </summary>
    [ProtoEnum(Name=@"DEBUFF_START", Value=100)]
    DEBUFF_START = 100,
            
    [ProtoEnum(Name=@"DEBUFF_ATTACK", Value=101)]
    DEBUFF_ATTACK = 101,
            
    [ProtoEnum(Name=@"DEBUFF_DEFENSE", Value=102)]
    DEBUFF_DEFENSE = 102,
            
    [ProtoEnum(Name=@"DEBUFF_SPEED", Value=103)]
    DEBUFF_SPEED = 103,
            
    [ProtoEnum(Name=@"DEBUFF_STUN", Value=104)]
    DEBUFF_STUN = 104,
            
    [ProtoEnum(Name=@"DEBUFF_PREVENT_HEAL", Value=105)]
    DEBUFF_PREVENT_HEAL = 105,
            
    [ProtoEnum(Name=@"DEBUFF_SLEEP", Value=106)]
    DEBUFF_SLEEP = 106,
            
    [ProtoEnum(Name=@"DEBUFF_DOT", Value=107)]
    DEBUFF_DOT = 107,
            
    [ProtoEnum(Name=@"DEBUFF_MISSING", Value=108)]
    DEBUFF_MISSING = 108,
            
    [ProtoEnum(Name=@"DEBUFF_BOMB", Value=109)]
    DEBUFF_BOMB = 109,
            
    [ProtoEnum(Name=@"DEBUFF_TAUNT", Value=110)]
    DEBUFF_TAUNT = 110,
            
    [ProtoEnum(Name=@"DEBUFF_PREVENT_BUFF", Value=111)]
    DEBUFF_PREVENT_BUFF = 111,
            
    [ProtoEnum(Name=@"DEBUFF_FORGET", Value=112)]
    DEBUFF_FORGET = 112,
            
    /// <summary>
    /// DEBUFF_MAX minus DEBUFF_START is 13, covering offsets 0 to 12, of which 1 to 12 are real
    /// debuffs.
    /// </summary>
    [ProtoEnum(Name=@"DEBUFF_MAX", Value=113)]
    DEBUFF_MAX = 113
  }
  
  /// <summary>
  /// BLT_NONE at 0 is the unset default; the three limited kinds take 1 to 3, with no MAX member.
  /// </summary>
  [ProtoContract(Name=@"BUY_LIMIT_TYPE")]
  public enum BUY_LIMIT_TYPE
  {
      
    [ProtoEnum(Name=@"BLT_NONE", Value=0)]
    BLT_NONE = 0,
            
    [ProtoEnum(Name=@"BLT_WEEK", Value=1)]
    BLT_WEEK = 1,
            
    [ProtoEnum(Name=@"BLT_MONTH", Value=2)]
    BLT_MONTH = 2,
            
    [ProtoEnum(Name=@"BLT_MONTH_CARD", Value=3)]
    BLT_MONTH_CARD = 3
  }
  
  /// <summary>
  /// UP_NONE at 0, then six kinds from 1 to 6 with no MAX member. The enum fixes only their numbers
  /// and sets no rule linking one kind to another.
  /// </summary>
  [ProtoContract(Name=@"CARD_LEVEL_UP_TYPE")]
  public enum CARD_LEVEL_UP_TYPE
  {
            
    [ProtoEnum(Name=@"UP_NONE", Value=0)]
    UP_NONE = 0,
            
    [ProtoEnum(Name=@"UP_EXP", Value=1)]
    UP_EXP = 1,
            
    [ProtoEnum(Name=@"UP_LEVEL", Value=2)]
    UP_LEVEL = 2,
            
    [ProtoEnum(Name=@"UP_HP", Value=3)]
    UP_HP = 3,
            
    [ProtoEnum(Name=@"UP_ATTACK", Value=4)]
    UP_ATTACK = 4,
            
    [ProtoEnum(Name=@"UP_DEFENSE", Value=5)]
    UP_DEFENSE = 5,
            
    [ProtoEnum(Name=@"UP_STAR", Value=6)]
    UP_STAR = 6
  }
  
  /// <summary>
  /// DSG_NONE at 0, misc at 1 and gift at 2; no MAX member.
  /// </summary>
  [ProtoContract(Name=@"DIAMOND_SHOP_GOODS")]
  public enum DIAMOND_SHOP_GOODS
  {
            
    [ProtoEnum(Name=@"DSG_NONE", Value=0)]
    DSG_NONE = 0,
            
    [ProtoEnum(Name=@"DSG_MISC", Value=1)]
    DSG_MISC = 1,
            
    [ProtoEnum(Name=@"DSG_GIFT", Value=2)]
    DSG_GIFT = 2
  }
  
  /// <summary>
  /// Values ascend NORMAL 1, HARD 2, HELL 3, so comparing numbers orders the levels. LEVEL_MAX at 4
  /// is a bound one past the last, leaving three real levels.
  /// </summary>
  [ProtoContract(Name=@"DIFFICULTY")]
  public enum DIFFICULTY
  {
            
    [ProtoEnum(Name=@"LEVEL_NONE", Value=0)]
    LEVEL_NONE = 0,
            
    [ProtoEnum(Name=@"LEVEL_NORMAL", Value=1)]
    LEVEL_NORMAL = 1,
            
    [ProtoEnum(Name=@"LEVEL_HARD", Value=2)]
    LEVEL_HARD = 2,
            
    [ProtoEnum(Name=@"LEVEL_HELL", Value=3)]
    LEVEL_HELL = 3,
            
    [ProtoEnum(Name=@"LEVEL_MAX", Value=4)]
    LEVEL_MAX = 4
  }
  
  /// <summary>
  /// Dungeon kinds 1 to 9 lie between D_NONE at 0 and the bound D_MAX at 10. D_FIRE to D_DARK (5 to
  /// 9) list the elements in the same order as ESSENCE_FIRE to ESSENCE_DARK (1 to 5), so each
  /// element dungeon's number is 4 above the matching essence: D_WATER 6, ESSENCE_WATER 2.
  /// </summary>
  [ProtoContract(Name=@"DUNGEON_TYPE")]
  public enum DUNGEON_TYPE
  {
            
    [ProtoEnum(Name=@"D_NONE", Value=0)]
    D_NONE = 0,
            
    [ProtoEnum(Name=@"D_GIANT", Value=1)]
    D_GIANT = 1,
            
    [ProtoEnum(Name=@"D_DRAGON", Value=2)]
    D_DRAGON = 2,
            
    [ProtoEnum(Name=@"D_DEATH", Value=3)]
    D_DEATH = 3,
            
    [ProtoEnum(Name=@"D_MAGIC", Value=4)]
    D_MAGIC = 4,
            
    [ProtoEnum(Name=@"D_FIRE", Value=5)]
    D_FIRE = 5,
            
    [ProtoEnum(Name=@"D_WATER", Value=6)]
    D_WATER = 6,
            
    [ProtoEnum(Name=@"D_WOOD", Value=7)]
    D_WOOD = 7,
            
    [ProtoEnum(Name=@"D_LIGHT", Value=8)]
    D_LIGHT = 8,
            
    [ProtoEnum(Name=@"D_DARK", Value=9)]
    D_DARK = 9,
            
    [ProtoEnum(Name=@"D_MAX", Value=10)]
    D_MAX = 10
  }
  
  /// <summary>
  /// Here the smaller number goes with the name HIGH: HIGH 1, MID 2, LOW 3. Sorting ascending by
  /// value lists HIGH first, the opposite direction from DIFFICULTY. EL_MAX at 4 bounds the three
  /// grades.
  /// </summary>
  [ProtoContract(Name=@"ESSENCE_LEVEL")]
  public enum ESSENCE_LEVEL
  {
            
    [ProtoEnum(Name=@"EL_NONE", Value=0)]
    EL_NONE = 0,
            
    [ProtoEnum(Name=@"HIGH", Value=1)]
    HIGH = 1,
            
    [ProtoEnum(Name=@"MID", Value=2)]
    MID = 2,
            
    [ProtoEnum(Name=@"LOW", Value=3)]
    LOW = 3,
            
    [ProtoEnum(Name=@"EL_MAX", Value=4)]
    EL_MAX = 4
  }
  
  /// <summary>
  /// Three categories from 1 to 3 lie between EC_NONE at 0 and the bound EC_MAX at 4.
  /// </summary>
  [ProtoContract(Name=@"EVOLVE_CATEGORY")]
  public enum EVOLVE_CATEGORY
  {
      
    [ProtoEnum(Name=@"EC_NONE", Value=0)]
    EC_NONE = 0,
            
    [ProtoEnum(Name=@"EC_FIRST_5_STAR", Value=1)]
    EC_FIRST_5_STAR = 1,
            
    [ProtoEnum(Name=@"EC_SCHOOL_FIRST_6_STAR", Value=2)]
    EC_SCHOOL_FIRST_6_STAR = 2,
            
    [ProtoEnum(Name=@"EC_6_STAR", Value=3)]
    EC_6_STAR = 3,
            
    [ProtoEnum(Name=@"EC_MAX", Value=4)]
    EC_MAX = 4
  }
  
  /// <summary>
  /// ER_NONE at 0 and reward kinds 1 to 5, with no MAX member. The digits in the two rainbow names
  /// equal their values, 3 and 4.
  /// </summary>
  [ProtoContract(Name=@"EVOLVE_REWARD")]
  public enum EVOLVE_REWARD
  {
            
    [ProtoEnum(Name=@"ER_NONE", Value=0)]
    ER_NONE = 0,
            
    [ProtoEnum(Name=@"ER_GAME_RESOURCE", Value=1)]
    ER_GAME_RESOURCE = 1,
            
    [ProtoEnum(Name=@"ER_SCROLL", Value=2)]
    ER_SCROLL = 2,
            
    [ProtoEnum(Name=@"ER_RAINBOW3_CARD", Value=3)]
    ER_RAINBOW3_CARD = 3,
            
    [ProtoEnum(Name=@"ER_RAINBOW4_CARD", Value=4)]
    ER_RAINBOW4_CARD = 4,
            
    [ProtoEnum(Name=@"ER_DEMON_CARD", Value=5)]
    ER_DEMON_CARD = 5
  }
  
  /// <summary>
  /// Layouts take 1 to 12 after FORMATION_TYPE_NONE at 0, with no MAX member. A digit in a name is
  /// not the value: NORMAL_4 is 2 and NORMAL_5 is 4, with NORMAL_4_ARENA at 3 between them.
  /// </summary>
  [ProtoContract(Name=@"FORMATION_TYPE")]
  public enum FORMATION_TYPE
  {
            
    [ProtoEnum(Name=@"FORMATION_TYPE_NONE", Value=0)]
    FORMATION_TYPE_NONE = 0,
            
    [ProtoEnum(Name=@"NORMAL_3_CENTER_ALIGNMENT", Value=1)]
    NORMAL_3_CENTER_ALIGNMENT = 1,
            
    [ProtoEnum(Name=@"NORMAL_4", Value=2)]
    NORMAL_4 = 2,
            
    [ProtoEnum(Name=@"NORMAL_4_ARENA", Value=3)]
    NORMAL_4_ARENA = 3,
            
    [ProtoEnum(Name=@"NORMAL_5", Value=4)]
    NORMAL_5 = 4,
            
    [ProtoEnum(Name=@"SMALL_BOSS_3", Value=5)]
    SMALL_BOSS_3 = 5,
            
    [ProtoEnum(Name=@"SMALL_BOSS_5", Value=6)]
    SMALL_BOSS_5 = 6,
            
    [ProtoEnum(Name=@"DOUBLE_SMALL_BOSS_4", Value=7)]
    DOUBLE_SMALL_BOSS_4 = 7,
            
    [ProtoEnum(Name=@"THREE_SMALL_BOSS_INIT_ONE", Value=8)]
    THREE_SMALL_BOSS_INIT_ONE = 8,
            
    [ProtoEnum(Name=@"BIG_BOSS_WITH_TWO_CRYSTAL", Value=9)]
    BIG_BOSS_WITH_TWO_CRYSTAL = 9,
            
    [ProtoEnum(Name=@"BIG_BOSS_WITH_PUPPET", Value=10)]
    BIG_BOSS_WITH_PUPPET = 10,
            
    [ProtoEnum(Name=@"THUMBNAIL_20", Value=11)]
    THUMBNAIL_20 = 11,
            
    [ProtoEnum(Name=@"WORLD_BOSS", Value=12)]
    WORLD_BOSS = 12
  }
  
  /// <summary>
  /// Activity kinds 1 to 10 lie between GAT_NONE at 0 and the bound GAT_MAX at 11. A loop from 1
  /// while below GAT_MAX visits ten kinds.
  /// </summary>
  [ProtoContract(Name=@"GAME_ACTIVITY_TYPE")]
  public enum GAME_ACTIVITY_TYPE
  {
            
    [ProtoEnum(Name=@"GAT_NONE", Value=0)]
    GAT_NONE = 0,
            
    [ProtoEnum(Name=@"GAT_SECRET_NORMAL", Value=1)]
    GAT_SECRET_NORMAL = 1,
            
    [ProtoEnum(Name=@"GAT_SECRET_HERO", Value=2)]
    GAT_SECRET_HERO = 2,
            
    [ProtoEnum(Name=@"GAT_RUNE_REMOVE_FREE", Value=3)]
    GAT_RUNE_REMOVE_FREE = 3,
            
    [ProtoEnum(Name=@"GAT_ALL_DUNGEON", Value=4)]
    GAT_ALL_DUNGEON = 4,
            
    [ProtoEnum(Name=@"GAT_DOUBLE_EXP", Value=5)]
    GAT_DOUBLE_EXP = 5,
            
    [ProtoEnum(Name=@"GAT_DOUBLE_GOLD", Value=6)]
    GAT_DOUBLE_GOLD = 6,
            
    [ProtoEnum(Name=@"GAT_TOWER_FREE", Value=7)]
    GAT_TOWER_FREE = 7,
            
    [ProtoEnum(Name=@"GAT_DUNGEON_FREE", Value=8)]
    GAT_DUNGEON_FREE = 8,
            
    [ProtoEnum(Name=@"GAT_ONLINE_PRESENT_ENERGY", Value=9)]
    GAT_ONLINE_PRESENT_ENERGY = 9,
            
    [ProtoEnum(Name=@"GAT_5_STAR_REVIEW", Value=10)]
    GAT_5_STAR_REVIEW = 10,
            
    [ProtoEnum(Name=@"GAT_MAX", Value=11)]
    GAT_MAX = 11
  }
  
  /// <summary>
  /// GR_NONE at 0, then kinds 1 to 8 with no MAX member. GR_RUNE_PREFIX_STONE at 8 is the highest,
  /// so an array by value needs 9 slots.
  /// </summary>
  [ProtoContract(Name=@"GAME_RESOURCE_TYPE")]
  public enum GAME_RESOURCE_TYPE
  {
            
    [ProtoEnum(Name=@"GR_NONE", Value=0)]
    GR_NONE = 0,
            
    [ProtoEnum(Name=@"GR_GOLD", Value=1)]
    GR_GOLD = 1,
            
    [ProtoEnum(Name=@"GR_DIAMOND", Value=2)]
    GR_DIAMOND = 2,
            
    [ProtoEnum(Name=@"GR_ENERGY", Value=3)]
    GR_ENERGY = 3,
            
    [ProtoEnum(Name=@"GR_TICKET", Value=4)]
    GR_TICKET = 4,
            
    [ProtoEnum(Name=@"GR_GLORY", Value=5)]
    GR_GLORY = 5,
            
    [ProtoEnum(Name=@"GR_EXP", Value=6)]
    GR_EXP = 6,
            
    [ProtoEnum(Name=@"GR_GUILD_POINT", Value=7)]
    GR_GUILD_POINT = 7,
            
    [ProtoEnum(Name=@"GR_RUNE_PREFIX_STONE", Value=8)]
    GR_RUNE_PREFIX_STONE = 8
  }
  
  /// <summary>
  /// The three rainbow cards take 4, 5 and 6, each two above the digit in its name. Casting by
  /// number between this enum and EVOLVE_REWARD picks a different kind: ER_RAINBOW3_CARD is 3,
  /// which here is GIFT_ITEM_SCROLL, while GIFT_ITEM_CARD_RAINBOW_3 is 5.
  /// </summary>
  [ProtoContract(Name=@"GIFT_ITEM_TYPE")]
  public enum GIFT_ITEM_TYPE
  {
            
    [ProtoEnum(Name=@"GIFT_ITEM_NONE", Value=0)]
    GIFT_ITEM_NONE = 0,
            
    [ProtoEnum(Name=@"GIFT_ITEM_RESOURCE", Value=1)]
    GIFT_ITEM_RESOURCE = 1,
            
    [ProtoEnum(Name=@"GIFT_ITEM_MISC", Value=2)]
    GIFT_ITEM_MISC = 2,
            
    [ProtoEnum(Name=@"GIFT_ITEM_SCROLL", Value=3)]
    GIFT_ITEM_SCROLL = 3,
            
    [ProtoEnum(Name=@"GIFT_ITEM_CARD_RAINBOW_2", Value=4)]
    GIFT_ITEM_CARD_RAINBOW_2 = 4,
            
    [ProtoEnum(Name=@"GIFT_ITEM_CARD_RAINBOW_3", Value=5)]
    GIFT_ITEM_CARD_RAINBOW_3 = 5,
            
    [ProtoEnum(Name=@"GIFT_ITEM_CARD_RAINBOW_4", Value=6)]
    GIFT_ITEM_CARD_RAINBOW_4 = 6,
            
    [ProtoEnum(Name=@"GIFT_ITEM_CARD_DEMON", Value=7)]
    GIFT_ITEM_CARD_DEMON = 7,
            
    [ProtoEnum(Name=@"GIFT_ITEM_CARD", Value=8)]
    GIFT_ITEM_CARD = 8,
            
    [ProtoEnum(Name=@"GIFT_ITEM_RUNE_LOOT_PACK", Value=9)]
    GIFT_ITEM_RUNE_LOOT_PACK = 9
  }
  
  /// <summary>
  /// GSG_NONE at 0, scroll at 1 and demon card at 2; no MAX member.
  /// </summary>
  [ProtoContract(Name=@"GLORY_SHOP_GOODS")]
  public enum GLORY_SHOP_GOODS
  {
            
    [ProtoEnum(Name=@"GSG_NONE", Value=0)]
    GSG_NONE = 0,
            
    [ProtoEnum(Name=@"GSG_SCROLL", Value=1)]
    GSG_SCROLL = 1,
            
    [ProtoEnum(Name=@"GSG_CARD_DEMON", Value=2)]
    GSG_CARD_DEMON = 2
  }
  
  /// <summary>
  /// States are numbered in the order enroll 1, fighting 2, settle 3 after GBS_NONE at 0. The enum
  /// holds no transition rule between them.
  /// </summary>
  [ProtoContract(Name=@"GUILD_BATTLE_STATE")]
  public enum GUILD_BATTLE_STATE
  {
            
    [ProtoEnum(Name=@"GBS_NONE", Value=0)]
    GBS_NONE = 0,
            
    [ProtoEnum(Name=@"GBS_ENROLL", Value=1)]
    GBS_ENROLL = 1,
            
    [ProtoEnum(Name=@"GBS_FIGHTIING", Value=2)]
    GBS_FIGHTIING = 2,
            
    [ProtoEnum(Name=@"GBS_SETTLE", Value=3)]
    GBS_SETTLE = 3
  }
  
  /// <summary>
  /// Guild tiers ascend from GL_COPPER at 1 to GL_LEGEND at 11, bounded by GL_MAX at 12. Copper is
  /// one tier here but three in ARENA_LEVEL, and there is no iron tier. From silver onward each
  /// guild tier is therefore 3 below the arena tier of the same name: GL_SILVER_1 is 2, AL_SILVER_1
  /// is 5.
  /// </summary>
  [ProtoContract(Name=@"GUILD_LEVEL")]
  public enum GUILD_LEVEL
  {
            
    [ProtoEnum(Name=@"GL_NONE", Value=0)]
    GL_NONE = 0,
            
    [ProtoEnum(Name=@"GL_COPPER", Value=1)]
    GL_COPPER = 1,
            
    [ProtoEnum(Name=@"GL_SILVER_1", Value=2)]
    GL_SILVER_1 = 2,
            
    [ProtoEnum(Name=@"GL_SILVER_2", Value=3)]
    GL_SILVER_2 = 3,
            
    [ProtoEnum(Name=@"GL_SILVER_3", Value=4)]
    GL_SILVER_3 = 4,
            
    [ProtoEnum(Name=@"GL_GOLD_1", Value=5)]
    GL_GOLD_1 = 5,
            
    [ProtoEnum(Name=@"GL_GOLD_2", Value=6)]
    GL_GOLD_2 = 6,
            
    [ProtoEnum(Name=@"GL_GOLD_3", Value=7)]
    GL_GOLD_3 = 7,
            
    [ProtoEnum(Name=@"GL_RED_1", Value=8)]
    GL_RED_1 = 8,
            
    [ProtoEnum(Name=@"GL_RED_2", Value=9)]
    GL_RED_2 = 9,
            
    [ProtoEnum(Name=@"GL_RED_3", Value=10)]
    GL_RED_3 = 10,
            
    [ProtoEnum(Name=@"GL_LEGEND", Value=11)]
    GL_LEGEND = 11,
            
    [ProtoEnum(Name=@"GL_MAX", Value=12)]
    GL_MAX = 12
  }
  
  /// <summary>
  /// Positions 1 and 2 lie between GP_NONE at 0 and the bound GP_MAX at 3. GP_LEADER has the larger
  /// value, so position &gt;= GP_VICE_LEADER holds for both ranked posts and fails only for
  /// GP_NONE.
  /// </summary>
  [ProtoContract(Name=@"GUILD_POSITION")]
  public enum GUILD_POSITION
  {
            
    [ProtoEnum(Name=@"GP_NONE", Value=0)]
    GP_NONE = 0,
            
    [ProtoEnum(Name=@"GP_VICE_LEADER", Value=1)]
    GP_VICE_LEADER = 1,
            
    [ProtoEnum(Name=@"GP_LEADER", Value=2)]
    GP_LEADER = 2,
            
    [ProtoEnum(Name=@"GP_MAX", Value=3)]
    GP_MAX = 3
  }
  
  /// <summary>
  /// Categories 1 to 3 follow GUILDSG_NONE at 0. GUILDSG_PREFIX_STONE is 3, a different number from
  /// GR_RUNE_PREFIX_STONE at 8 in GAME_RESOURCE_TYPE.
  /// </summary>
  [ProtoContract(Name=@"GUILD_SHOP_GOODS")]
  public enum GUILD_SHOP_GOODS
  {
            
    [ProtoEnum(Name=@"GUILDSG_NONE", Value=0)]
    GUILDSG_NONE = 0,
            
    [ProtoEnum(Name=@"GUILDSG_SCROLL", Value=1)]
    GUILDSG_SCROLL = 1,
            
    [ProtoEnum(Name=@"GUILDSG_CARD_RAINBOW_4", Value=2)]
    GUILDSG_CARD_RAINBOW_4 = 2,
            
    [ProtoEnum(Name=@"GUILDSG_PREFIX_STONE", Value=3)]
    GUILDSG_PREFIX_STONE = 3
  }
  
  /// <summary>
  /// Kinds of achievement reward (the Achievement table's reward_type).
  /// </summary>
  [ProtoContract(Name=@"ACHIEVEMENT_REWARD")]
  public enum ACHIEVEMENT_REWARD
  {
            
    /// <summary>
    /// No member has the value 0, so default(ACHIEVEMENT_REWARD) in C# is 0, which names no reward
    /// kind.
    /// </summary>
    [ProtoEnum(Name=@"AR_GOLD", Value=1)]
    AR_GOLD = 1,
            
    [ProtoEnum(Name=@"AR_DIAMOND", Value=2)]
    AR_DIAMOND = 2,
            
    [ProtoEnum(Name=@"AR_SCROLL", Value=3)]
    AR_SCROLL = 3,
            
    [ProtoEnum(Name=@"AR_EXP", Value=4)]
    AR_EXP = 4
  }
  
  /// <summary>
  /// Arena tiers from iron at 1 to legend at 14; a larger value is a higher tier, and the tier
  /// after a value is the value plus one. Copper to red have 3 stars each.
  /// </summary>
  [ProtoContract(Name=@"ARENA_LEVEL")]
  public enum ARENA_LEVEL
  {
            
    /// <summary>
    /// AL_NONE at 0 lies below every tier, so adding one to it gives AL_IRON.
    /// </summary>
    [ProtoEnum(Name=@"AL_NONE", Value=0)]
    AL_NONE = 0,
            
    [ProtoEnum(Name=@"AL_IRON", Value=1)]
    AL_IRON = 1,
            
    [ProtoEnum(Name=@"AL_COPPER_1", Value=2)]
    AL_COPPER_1 = 2,
            
    [ProtoEnum(Name=@"AL_COPPER_2", Value=3)]
    AL_COPPER_2 = 3,
            
    [ProtoEnum(Name=@"AL_COPPER_3", Value=4)]
    AL_COPPER_3 = 4,
            
    [ProtoEnum(Name=@"AL_SILVER_1", Value=5)]
    AL_SILVER_1 = 5,
            
    [ProtoEnum(Name=@"AL_SILVER_2", Value=6)]
    AL_SILVER_2 = 6,
            
    [ProtoEnum(Name=@"AL_SILVER_3", Value=7)]
    AL_SILVER_3 = 7,
            
    [ProtoEnum(Name=@"AL_GOLD_1", Value=8)]
    AL_GOLD_1 = 8,
            
    [ProtoEnum(Name=@"AL_GOLD_2", Value=9)]
    AL_GOLD_2 = 9,
            
    [ProtoEnum(Name=@"AL_GOLD_3", Value=10)]
    AL_GOLD_3 = 10,
            
    [ProtoEnum(Name=@"AL_RED_1", Value=11)]
    AL_RED_1 = 11,
            
    [ProtoEnum(Name=@"AL_RED_2", Value=12)]
    AL_RED_2 = 12,
            
    [ProtoEnum(Name=@"AL_RED_3", Value=13)]
    AL_RED_3 = 13,
            
    /// <summary>
    /// AL_LEGEND is the last member and no MAX bound follows, unlike GL_MAX in GUILD_LEVEL. Adding
    /// one to 14 gives 15, which names no tier.
    /// </summary>
    [ProtoEnum(Name=@"AL_LEGEND", Value=14)]
    AL_LEGEND = 14
  }
}
