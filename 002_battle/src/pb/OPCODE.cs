/*
 * Defines the numeric codes that name each message kind exchanged by the program, as a
 * protobuf-net enum so the numbers can be carried inside serialized messages. Members are grouped
 * by prefix into numeric blocks that mostly begin at multiples of fifty, such as LOGIN from 1,
 * CARD from 101 and RUNE from 201, with unused numbers between blocks. Within a block a _C_ member
 * is often followed by an _S_ member one higher, but many _S_ members stand alone and a few _C_
 * members have no partner. NONE at 0 and END at 1000 bound the whole set.
 */
namespace pb
{
  /// <summary>
  /// The contract Name gives the enum the same name in protobuf-net's schema as in C#, so renaming
  /// the C# type alone leaves that schema name unchanged.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"OPCODE")]
  public enum OPCODE
  {
    
    /// <summary>
    /// Zero is the C# default for any enum, so a new OPCODE field or a default(OPCODE) reads as
    /// NONE. It is also the protobuf default for an enum field. No message block uses 0.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
    NONE = 0,
    /// <summary>
    /// In each member the ProtoEnum Value equals the C# value, so casting to int and the number
    /// protobuf-net writes agree. Changing one without the other makes them differ. Renumbering a
    /// member changes what any peer built on the old numbers reads.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_AUTH_SESSION", Value=1)]
    LOGIN_C_AUTH_SESSION = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_AUTH_SESSION", Value=2)]
    LOGIN_S_AUTH_SESSION = 2,
    /// <summary>
    /// The DEVELOP pair, 3 and 4, sits beside the plain AUTH_SESSION pair, 1 and 2, and keeps the
    /// same pattern: the _C_ member odd, the _S_ member one higher.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_DEVELOP_AUTH_SESSION", Value=3)]
    LOGIN_C_DEVELOP_AUTH_SESSION = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_DEVELOP_AUTH_SESSION", Value=4)]
    LOGIN_S_DEVELOP_AUTH_SESSION = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_CREATE_USER", Value=5)]
    LOGIN_C_CREATE_USER = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_CREATE_USER", Value=6)]
    LOGIN_S_CREATE_USER = 6,
    /// <summary>
    /// The pairing breaks here. LOGIN_C_USER_LOGIN (7) has no _S_ partner, and the next two
    /// numbers, 8 and 9, are separate _S_ members, so value + 1 is not a safe way to find a reply
    /// code.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_USER_LOGIN", Value=7)]
    LOGIN_C_USER_LOGIN = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_INIT_DATA", Value=8)]
    LOGIN_S_INIT_DATA = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_ENTER_WORLD", Value=9)]
    LOGIN_S_ENTER_WORLD = 9,
    /// <summary>
    /// The reconnect group runs 10, 11, 12, 13 as _C_, _S_, _S_, _C_, so the last _C_ member comes
    /// after the _S_ member it names instead of before it.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_RECONNECT", Value=10)]
    LOGIN_C_RECONNECT = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_RECONNECT", Value=11)]
    LOGIN_S_RECONNECT = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_RECONNECT_COMPLETED", Value=12)]
    LOGIN_S_RECONNECT_COMPLETED = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_RECONNECT_COMPLETED_RESPONSE", Value=13)]
    LOGIN_C_RECONNECT_COMPLETED_RESPONSE = 13,
    /// <summary>
    /// LOGIN_S_OFFSITE_LOGIN_NOTIFY (14) has no _C_ counterpart, like the other NOTIFY members
    /// further down.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_OFFSITE_LOGIN_NOTIFY", Value=14)]
    LOGIN_S_OFFSITE_LOGIN_NOTIFY = 14,
    /// <summary>
    /// PING and PONG at 15 and 16 end the LOGIN block. CHAT has its own pair at 504 and 505, so the
    /// two are separate codes.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_C_PING", Value=15)]
    LOGIN_C_PING = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_S_PONG", Value=16)]
    LOGIN_S_PONG = 16,
    /// <summary>
    /// Numbers 17 to 30 are held by no member. The GM block uses only 31 and 32.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GM_C_COMMAND_REQUEST", Value=31)]
    GM_C_COMMAND_REQUEST = 31,
    [global::ProtoBuf.ProtoEnum(Name=@"GM_S_COMMAND_RESPONSE", Value=32)]
    GM_S_COMMAND_RESPONSE = 32,
    /// <summary>
    /// Every member from 51 to 66 comes in a start pair: an odd BATTLE_C_BATTLE_START_ member
    /// followed by the even BATTLE_S_BATTLE_START_ member with the same suffix. There are seven
    /// suffixes: CHAPTER, DUNGEON, SECRET, ARENA_DUEL, ARENA_NPC, ARENA_REVENGE and GUILD.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_CHAPTER", Value=51)]
    BATTLE_C_BATTLE_START_CHAPTER = 51,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_CHAPTER", Value=52)]
    BATTLE_S_BATTLE_START_CHAPTER = 52,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_DUNGEON", Value=53)]
    BATTLE_C_BATTLE_START_DUNGEON = 53,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_DUNGEON", Value=54)]
    BATTLE_S_BATTLE_START_DUNGEON = 54,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_SECRET", Value=55)]
    BATTLE_C_BATTLE_START_SECRET = 55,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_SECRET", Value=56)]
    BATTLE_S_BATTLE_START_SECRET = 56,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_ARENA_DUEL", Value=57)]
    BATTLE_C_BATTLE_START_ARENA_DUEL = 57,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_ARENA_DUEL", Value=58)]
    BATTLE_S_BATTLE_START_ARENA_DUEL = 58,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_ARENA_NPC", Value=59)]
    BATTLE_C_BATTLE_START_ARENA_NPC = 59,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_ARENA_NPC", Value=60)]
    BATTLE_S_BATTLE_START_ARENA_NPC = 60,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_ARENA_REVENGE", Value=61)]
    BATTLE_C_BATTLE_START_ARENA_REVENGE = 61,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_ARENA_REVENGE", Value=62)]
    BATTLE_S_BATTLE_START_ARENA_REVENGE = 62,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_TOWER", Value=63)]
    BATTLE_C_BATTLE_START_TOWER = 63,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_TOWER", Value=64)]
    BATTLE_S_BATTLE_START_TOWER = 64,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_BATTLE_START_GUILD", Value=65)]
    BATTLE_C_BATTLE_START_GUILD = 65,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START_GUILD", Value=66)]
    BATTLE_S_BATTLE_START_GUILD = 66,
    /// <summary>
    /// The BATTLE prefix continues in a second range from 81 after 67 to 80 go unused. The first
    /// three members, 81 to 83, are _S_ only.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_START", Value=81)]
    BATTLE_S_BATTLE_START = 81,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_END", Value=82)]
    BATTLE_S_BATTLE_END = 82,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_BATTLE_ACTION", Value=83)]
    BATTLE_S_BATTLE_ACTION = 83,
    /// <summary>
    /// MOVE_GEM, CAST_SPELL and AUTO (84 to 86) are _C_ members with no _S_ partner in this enum.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_MOVE_GEM", Value=84)]
    BATTLE_C_MOVE_GEM = 84,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_CAST_SPELL", Value=85)]
    BATTLE_C_CAST_SPELL = 85,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_AUTO", Value=86)]
    BATTLE_C_AUTO = 86,
    /// <summary>
    /// From 87 to 92 the pairs return to odd _C_ and even _S_: REVIVE, NOT_REVIVE and GIVE_UP.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_REVIVE", Value=87)]
    BATTLE_C_REVIVE = 87,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_REVIVE", Value=88)]
    BATTLE_S_REVIVE = 88,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_NOT_REVIVE", Value=89)]
    BATTLE_C_NOT_REVIVE = 89,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_NOT_REVIVE", Value=90)]
    BATTLE_S_NOT_REVIVE = 90,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_C_GIVE_UP", Value=91)]
    BATTLE_C_GIVE_UP = 91,
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_GIVE_UP", Value=92)]
    BATTLE_S_GIVE_UP = 92,
    /// <summary>
    /// BATTLE_S_INTERRUPT (93) is a lone _S_ member and the highest BATTLE value. Numbers 94 to 100
    /// are unused.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_S_INTERRUPT", Value=93)]
    BATTLE_S_INTERRUPT = 93,
    /// <summary>
    /// CARD runs from 101 to 118. Protobuf writes enum values as varints, so every value up to 127,
    /// including this whole block, takes one byte on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_POWER_UP", Value=101)]
    CARD_C_POWER_UP = 101,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_POWER_UP", Value=102)]
    CARD_S_POWER_UP = 102,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_EVOLVE", Value=103)]
    CARD_C_EVOLVE = 103,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_EVOLVE", Value=104)]
    CARD_S_EVOLVE = 104,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_COMBINE", Value=105)]
    CARD_C_COMBINE = 105,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_COMBINE", Value=106)]
    CARD_S_COMBINE = 106,
    /// <summary>
    /// ADD, DEL, UPDATE and STORAGE_UPDATE (107 to 110) are four _S_ members with no _C_ partner.
    /// Because there are four of them, the odd-_C_/even-_S_ pattern resumes at SET_LOCK, 111 and
    /// 112.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_ADD", Value=107)]
    CARD_S_ADD = 107,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_DEL", Value=108)]
    CARD_S_DEL = 108,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_UPDATE", Value=109)]
    CARD_S_UPDATE = 109,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_STORAGE_UPDATE", Value=110)]
    CARD_S_STORAGE_UPDATE = 110,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_SET_LOCK", Value=111)]
    CARD_C_SET_LOCK = 111,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_SET_LOCK", Value=112)]
    CARD_S_SET_LOCK = 112,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_AWAKEN", Value=113)]
    CARD_C_AWAKEN = 113,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_AWAKEN", Value=114)]
    CARD_S_AWAKEN = 114,
    /// <summary>
    /// BAG_TO_STORAGE and STORAGE_TO_BAG are separate pairs (115/116 and 117/118), one for each
    /// direction.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_BAG_TO_STORAGE", Value=115)]
    CARD_C_BAG_TO_STORAGE = 115,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_BAG_TO_STORAGE", Value=116)]
    CARD_S_BAG_TO_STORAGE = 116,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_C_STORAGE_TO_BAG", Value=117)]
    CARD_C_STORAGE_TO_BAG = 117,
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_S_STORAGE_TO_BAG", Value=118)]
    CARD_S_STORAGE_TO_BAG = 118,
    /// <summary>
    /// SUMMON starts at 151, the first block above 127, so its values need two varint bytes. For
    /// example, 151 is written as 0x97 0x01: the low seven bits give 0x17, the continuation bit
    /// makes that 0x97, and the remaining 1 follows.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_C_SUMMON_SCROLL", Value=151)]
    SUMMON_C_SUMMON_SCROLL = 151,
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_S_SUMMON_SCROLL", Value=152)]
    SUMMON_S_SUMMON_SCROLL = 152,
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_C_SUMMON_PIECE", Value=153)]
    SUMMON_C_SUMMON_PIECE = 153,
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_S_SUMMON_PIECE", Value=154)]
    SUMMON_S_SUMMON_PIECE = 154,
    /// <summary>
    /// The lone _S_ member at 155 shifts the parity, so the COMBINE pair that follows puts the _C_
    /// member on an even number (156) and the _S_ member on an odd one (157).
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_S_STONE_LIST_UPDATE", Value=155)]
    SUMMON_S_STONE_LIST_UPDATE = 155,
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_C_COMBINE", Value=156)]
    SUMMON_C_COMBINE = 156,
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_S_COMBINE", Value=157)]
    SUMMON_S_COMBINE = 157,
    /// <summary>
    /// RUNE runs from 201 to 223. Each kind of operation appears in up to three variants: the plain
    /// one, CARD_, and STORAGE_CARD_. Each variant has its own _C_/_S_ pair.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_POWER_UP", Value=201)]
    RUNE_C_POWER_UP = 201,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_POWER_UP", Value=202)]
    RUNE_S_POWER_UP = 202,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_CARD_POWER_UP", Value=203)]
    RUNE_C_CARD_POWER_UP = 203,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_CARD_POWER_UP", Value=204)]
    RUNE_S_CARD_POWER_UP = 204,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_STORAGE_CARD_POWER_UP", Value=205)]
    RUNE_C_STORAGE_CARD_POWER_UP = 205,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_STORAGE_CARD_POWER_UP", Value=206)]
    RUNE_S_STORAGE_CARD_POWER_UP = 206,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_REMOVE", Value=207)]
    RUNE_C_REMOVE = 207,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_REMOVE", Value=208)]
    RUNE_S_REMOVE = 208,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_STORAGE_REMOVE", Value=209)]
    RUNE_C_STORAGE_REMOVE = 209,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_STORAGE_REMOVE", Value=210)]
    RUNE_S_STORAGE_REMOVE = 210,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_SELL", Value=211)]
    RUNE_C_SELL = 211,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_SELL", Value=212)]
    RUNE_S_SELL = 212,
    /// <summary>
    /// RUNE_S_ADD (213) stands alone, so ENGRAVE pairs as 214 and 215, with the _C_ member on an
    /// even number.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_ADD", Value=213)]
    RUNE_S_ADD = 213,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_ENGRAVE", Value=214)]
    RUNE_C_ENGRAVE = 214,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_ENGRAVE", Value=215)]
    RUNE_S_ENGRAVE = 215,
    /// <summary>
    /// UPDATE and DEL (216, 217) are two more lone _S_ members, which keeps the TRANSFORM_PREFIX
    /// pairs from 218 to 223 on an even _C_, odd _S_ pattern.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_UPDATE", Value=216)]
    RUNE_S_UPDATE = 216,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_DEL", Value=217)]
    RUNE_S_DEL = 217,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_TRANSFORM_PREFIX", Value=218)]
    RUNE_C_TRANSFORM_PREFIX = 218,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_TRANSFORM_PREFIX", Value=219)]
    RUNE_S_TRANSFORM_PREFIX = 219,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_CARD_TRANSFORM_PREFIX", Value=220)]
    RUNE_C_CARD_TRANSFORM_PREFIX = 220,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_CARD_TRANSFORM_PREFIX", Value=221)]
    RUNE_S_CARD_TRANSFORM_PREFIX = 221,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_C_STORAGE_CARD_TRANSFORM_PREFIX", Value=222)]
    RUNE_C_STORAGE_CARD_TRANSFORM_PREFIX = 222,
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_S_STORAGE_CARD_TRANSFORM_PREFIX", Value=223)]
    RUNE_S_STORAGE_CARD_TRANSFORM_PREFIX = 223,
    /// <summary>
    /// ARENA starts with the SET_DEFENSE pair at 251/252. Three lone _S_ members follow (253 to
    /// 255), so from GET_DUEL_LIST at 256 the _C_ members sit on even numbers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_SET_DEFENSE", Value=251)]
    ARENA_C_SET_DEFENSE = 251,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_SET_DEFENSE", Value=252)]
    ARENA_S_SET_DEFENSE = 252,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_DEFENSE_UPDATE", Value=253)]
    ARENA_S_DEFENSE_UPDATE = 253,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_NPC_UPDATE", Value=254)]
    ARENA_S_NPC_UPDATE = 254,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_UPDATE_DUEL_LIST", Value=255)]
    ARENA_S_UPDATE_DUEL_LIST = 255,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_GET_DUEL_LIST", Value=256)]
    ARENA_C_GET_DUEL_LIST = 256,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_GET_DUEL_LIST", Value=257)]
    ARENA_S_GET_DUEL_LIST = 257,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_REFRESH_DUEL_LIST", Value=258)]
    ARENA_C_REFRESH_DUEL_LIST = 258,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_REFRESH_DUEL_LIST", Value=259)]
    ARENA_S_REFRESH_DUEL_LIST = 259,
    /// <summary>
    /// REVENGE_LIST, ENEMY_FORMATION and WORLD_RANK_LIST each keep the even _C_, odd _S_ pattern,
    /// from 260 to 265.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_GET_REVENGE_LIST", Value=260)]
    ARENA_C_GET_REVENGE_LIST = 260,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_GET_REVENGE_LIST", Value=261)]
    ARENA_S_GET_REVENGE_LIST = 261,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_GET_ENEMY_FORMATION", Value=262)]
    ARENA_C_GET_ENEMY_FORMATION = 262,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_GET_ENEMY_FORMATION", Value=263)]
    ARENA_S_GET_ENEMY_FORMATION = 263,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_C_GET_WORLD_RANK_LIST", Value=264)]
    ARENA_C_GET_WORLD_RANK_LIST = 264,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_GET_WORLD_RANK_LIST", Value=265)]
    ARENA_S_GET_WORLD_RANK_LIST = 265,
    /// <summary>
    /// From 266 to 271 the ARENA block holds only _S_ members, including three separate
    /// HISTORY_UPDATE codes and the settle pair.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_WORLD_RANK_UTC_UPDATE", Value=266)]
    ARENA_S_WORLD_RANK_UTC_UPDATE = 266,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_CURRENT_HISTORY_UPDATE", Value=267)]
    ARENA_S_CURRENT_HISTORY_UPDATE = 267,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_LAST_WEEK_HISTORY_UPDATE", Value=268)]
    ARENA_S_LAST_WEEK_HISTORY_UPDATE = 268,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_HIGHEST_HISTORY_UPDATE", Value=269)]
    ARENA_S_HIGHEST_HISTORY_UPDATE = 269,
    /// <summary>
    /// WEEK_SETTLE_START and WEEK_SETTLE_END (270, 271) are both _S_ members. Neither has a _C_
    /// partner.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_WEEK_SETTLE_START", Value=270)]
    ARENA_S_WEEK_SETTLE_START = 270,
    [global::ProtoBuf.ProtoEnum(Name=@"ARENA_S_WEEK_SETTLE_END", Value=271)]
    ARENA_S_WEEK_SETTLE_END = 271,
    /// <summary>
    /// USER opens with four lone _S_ UPDATE members, 301 to 304, so SET_MAIN_CARD starts the pairs
    /// at 305 with the _C_ member on an odd number again.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_UPDATE", Value=301)]
    USER_S_UPDATE = 301,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_CHAPTER_UPDATE", Value=302)]
    USER_S_CHAPTER_UPDATE = 302,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_DUNGEON_UPDATE", Value=303)]
    USER_S_DUNGEON_UPDATE = 303,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_SECRET_UPDATE", Value=304)]
    USER_S_SECRET_UPDATE = 304,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_SET_MAIN_CARD", Value=305)]
    USER_C_SET_MAIN_CARD = 305,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_SET_MAIN_CARD", Value=306)]
    USER_S_SET_MAIN_CARD = 306,
    /// <summary>
    /// BAG and STORAGE capacity each have their own pair, 307/308 and 309/310.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_EXPAND_BAG_CAPACITY", Value=307)]
    USER_C_EXPAND_BAG_CAPACITY = 307,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_EXPAND_BAG_CAPACITY", Value=308)]
    USER_S_EXPAND_BAG_CAPACITY = 308,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_EXPAND_STORAGE_CAPACITY", Value=309)]
    USER_C_EXPAND_STORAGE_CAPACITY = 309,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_EXPAND_STORAGE_CAPACITY", Value=310)]
    USER_S_EXPAND_STORAGE_CAPACITY = 310,
    /// <summary>
    /// ESSENCE, SCROLL, PIECE and SECRET_TICKET updates (311 to 314) are lone _S_ members. Their
    /// count of four leaves USE_SECRET_TICKET on odd 315 and even 316.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_ESSENCE_UPDATE", Value=311)]
    USER_S_ESSENCE_UPDATE = 311,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_SCROLL_UPDATE", Value=312)]
    USER_S_SCROLL_UPDATE = 312,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_PIECE_UPDATE", Value=313)]
    USER_S_PIECE_UPDATE = 313,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_SECRET_TICKET_UPDATE", Value=314)]
    USER_S_SECRET_TICKET_UPDATE = 314,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_USE_SECRET_TICKET", Value=315)]
    USER_C_USE_SECRET_TICKET = 315,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_USE_SECRET_TICKET", Value=316)]
    USER_S_USE_SECRET_TICKET = 316,
    /// <summary>
    /// The three REPORT_..._BEST_TIME members (317 to 319) are _C_ members with no _S_ partner,
    /// which moves the later USER pairs to an even _C_ from 320.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_REPORT_CHAPTER_BEST_TIME", Value=317)]
    USER_C_REPORT_CHAPTER_BEST_TIME = 317,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_REPORT_DUNGEON_BEST_TIME", Value=318)]
    USER_C_REPORT_DUNGEON_BEST_TIME = 318,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_REPORT_SECRET_BEST_TIME", Value=319)]
    USER_C_REPORT_SECRET_BEST_TIME = 319,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_GET_CARD_USED", Value=320)]
    USER_C_GET_CARD_USED = 320,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_GET_CARD_USED", Value=321)]
    USER_S_GET_CARD_USED = 321,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_QUERY_CHAT_USER_INFO", Value=322)]
    USER_C_QUERY_CHAT_USER_INFO = 322,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_QUERY_CHAT_USER_INFO", Value=323)]
    USER_S_QUERY_CHAT_USER_INFO = 323,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_QUERY_PLAYER_DETAIL", Value=324)]
    USER_C_QUERY_PLAYER_DETAIL = 324,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_QUERY_PLAYER_DETAIL", Value=325)]
    USER_S_QUERY_PLAYER_DETAIL = 325,
    /// <summary>
    /// ACCOUNT_INITIALIZE (326/327) is the last USER pair. SERVER_MAINTAIN_NOTIFY at 328 closes the
    /// block as a lone _S_ member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_C_ACCOUNT_INITIALIZE", Value=326)]
    USER_C_ACCOUNT_INITIALIZE = 326,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_ACCOUNT_INITIALIZE", Value=327)]
    USER_S_ACCOUNT_INITIALIZE = 327,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_S_SERVER_MAINTAIN_NOTIFY", Value=328)]
    USER_S_SERVER_MAINTAIN_NOTIFY = 328,
    /// <summary>
    /// SHOP begins with a lone _S_ notify at 351, so the first SHOP pair, LIST_MAGIC_SHOP, runs 352
    /// and 353.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_MAGIC_SHOP_REFRESH_NOTIFY", Value=351)]
    SHOP_S_MAGIC_SHOP_REFRESH_NOTIFY = 351,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_LIST_MAGIC_SHOP", Value=352)]
    SHOP_C_LIST_MAGIC_SHOP = 352,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_LIST_MAGIC_SHOP", Value=353)]
    SHOP_S_LIST_MAGIC_SHOP = 353,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_REFRESH_MAGIC_SHOP", Value=354)]
    SHOP_C_REFRESH_MAGIC_SHOP = 354,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_REFRESH_MAGIC_SHOP", Value=355)]
    SHOP_S_REFRESH_MAGIC_SHOP = 355,
    /// <summary>
    /// Another lone _S_ member, MAGIC_SHOP_UPDATE at 356, flips the parity back, so UNLOCK,
    /// MAGIC_SHOP_BUY and GLORY_SHOP_BUY pair on odd _C_ numbers from 357.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_MAGIC_SHOP_UPDATE", Value=356)]
    SHOP_S_MAGIC_SHOP_UPDATE = 356,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_MAGIC_SHOP_UNLOCK", Value=357)]
    SHOP_C_MAGIC_SHOP_UNLOCK = 357,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_MAGIC_SHOP_UNLOCK", Value=358)]
    SHOP_S_MAGIC_SHOP_UNLOCK = 358,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_MAGIC_SHOP_BUY", Value=359)]
    SHOP_C_MAGIC_SHOP_BUY = 359,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_MAGIC_SHOP_BUY", Value=360)]
    SHOP_S_MAGIC_SHOP_BUY = 360,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_GLORY_SHOP_BUY", Value=361)]
    SHOP_C_GLORY_SHOP_BUY = 361,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GLORY_SHOP_BUY", Value=362)]
    SHOP_S_GLORY_SHOP_BUY = 362,
    /// <summary>
    /// GLORY_SHOP_UPDATE (363) is a lone _S_ member, so TECH_BUY pairs as 364/365 and
    /// DIAMOND_SHOP_BUY as 367/368, with SHOP_S_TECH_UPDATE alone at 366 in between.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GLORY_SHOP_UPDATE", Value=363)]
    SHOP_S_GLORY_SHOP_UPDATE = 363,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_TECH_BUY", Value=364)]
    SHOP_C_TECH_BUY = 364,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_TECH_BUY", Value=365)]
    SHOP_S_TECH_BUY = 365,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_TECH_UPDATE", Value=366)]
    SHOP_S_TECH_UPDATE = 366,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_DIAMOND_SHOP_BUY", Value=367)]
    SHOP_C_DIAMOND_SHOP_BUY = 367,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_DIAMOND_SHOP_BUY", Value=368)]
    SHOP_S_DIAMOND_SHOP_BUY = 368,
    /// <summary>
    /// Two lone _S_ members, PAY_SHOP_UPDATE and GUILD_SHOP_UPDATE (369, 370), put the
    /// GUILD_SHOP_BUY and GUILD_TECH_BUY pairs back on odd _C_ numbers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_PAY_SHOP_UPDATE", Value=369)]
    SHOP_S_PAY_SHOP_UPDATE = 369,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GUILD_SHOP_UPDATE", Value=370)]
    SHOP_S_GUILD_SHOP_UPDATE = 370,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_GUILD_SHOP_BUY", Value=371)]
    SHOP_C_GUILD_SHOP_BUY = 371,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GUILD_SHOP_BUY", Value=372)]
    SHOP_S_GUILD_SHOP_BUY = 372,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_C_GUILD_TECH_BUY", Value=373)]
    SHOP_C_GUILD_TECH_BUY = 373,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GUILD_TECH_BUY", Value=374)]
    SHOP_S_GUILD_TECH_BUY = 374,
    [global::ProtoBuf.ProtoEnum(Name=@"SHOP_S_GUILD_TECH_UPDATE", Value=375)]
    SHOP_S_GUILD_TECH_UPDATE = 375,
    /// <summary>
    /// MAIL has two parallel groups, mail at 401 to 405 and notice at 406 to 408. Each starts with
    /// a lone _S_ NEW_..._NOTIFY member followed by its list pair.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_S_NEW_MAIL_NOTIFY", Value=401)]
    MAIL_S_NEW_MAIL_NOTIFY = 401,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_C_GET_MAIL_LIST", Value=402)]
    MAIL_C_GET_MAIL_LIST = 402,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_S_GET_MAIL_LIST", Value=403)]
    MAIL_S_GET_MAIL_LIST = 403,
    /// <summary>
    /// RECEIVE_MAIL (404/405) has no matching member in the notice group.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_C_RECEIVE_MAIL", Value=404)]
    MAIL_C_RECEIVE_MAIL = 404,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_S_RECEIVE_MAIL", Value=405)]
    MAIL_S_RECEIVE_MAIL = 405,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_S_NEW_NOTICE_NOTIFY", Value=406)]
    MAIL_S_NEW_NOTICE_NOTIFY = 406,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_C_GET_NOTICE_LIST", Value=407)]
    MAIL_C_GET_NOTICE_LIST = 407,
    [global::ProtoBuf.ProtoEnum(Name=@"MAIL_S_GET_NOTICE_LIST", Value=408)]
    MAIL_S_GET_NOTICE_LIST = 408,
    /// <summary>
    /// QUEST pairs GET_REWARD at 451/452, then has two lone _S_ members at 453 and 454, so the
    /// ACHIEVEMENT pair lands on 455/456 with an odd _C_ again.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_C_QUEST_GET_REWARD", Value=451)]
    QUEST_C_QUEST_GET_REWARD = 451,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_QUEST_GET_REWARD", Value=452)]
    QUEST_S_QUEST_GET_REWARD = 452,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_QUEST_UPDATE", Value=453)]
    QUEST_S_QUEST_UPDATE = 453,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_QUEST_RESET", Value=454)]
    QUEST_S_QUEST_RESET = 454,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_C_ACHIEVEMENT_GET_REWARD", Value=455)]
    QUEST_C_ACHIEVEMENT_GET_REWARD = 455,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_ACHIEVEMENT_GET_REWARD", Value=456)]
    QUEST_S_ACHIEVEMENT_GET_REWARD = 456,
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_ACHIEVEMENT_UPDATE", Value=457)]
    QUEST_S_ACHIEVEMENT_UPDATE = 457,
    /// <summary>
    /// CARD_EVOLVE_REWARD (458) is filed under QUEST but carries no _C_ partner. Numbers 459 to 500
    /// are unused.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"QUEST_S_CARD_EVOLVE_REWARD", Value=458)]
    QUEST_S_CARD_EVOLVE_REWARD = 458,
    /// <summary>
    /// CHAT_OPCODE_START (501) and CHAT_OPCODE_END (550) take no message of their own in this enum.
    /// Their values bracket every CHAT_ message member, from 502 to 514, so each such member is
    /// strictly between them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_OPCODE_START", Value=501)]
    CHAT_OPCODE_START = 501,
    /// <summary>
    /// CHAT has its own AUTH_SESSION and PING/PONG pairs (502 to 505), separate from the LOGIN ones
    /// at 1/2 and 15/16. Code that switches on OPCODE must list both to cover both.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_AUTH_SESSION", Value=502)]
    CHAT_C_AUTH_SESSION = 502,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_AUTH_SESSION", Value=503)]
    CHAT_S_AUTH_SESSION = 503,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_PING", Value=504)]
    CHAT_C_PING = 504,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_PONG", Value=505)]
    CHAT_S_PONG = 505,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_JOIN_CHANNEL", Value=506)]
    CHAT_C_JOIN_CHANNEL = 506,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_JOIN_CHANNEL", Value=507)]
    CHAT_S_JOIN_CHANNEL = 507,
    /// <summary>
    /// CHANNEL_CHAT (508) is paired with CHANNEL_MESSAGE (509). The _S_ suffix differs from the _C_
    /// one, so pairs cannot always be matched by name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_CHANNEL_CHAT", Value=508)]
    CHAT_C_CHANNEL_CHAT = 508,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_CHANNEL_MESSAGE", Value=509)]
    CHAT_S_CHANNEL_MESSAGE = 509,
    /// <summary>
    /// CHAT_C_BLOCK (510) has no _S_ partner. GUILD_CHAT and GUILD_MESSAGE then pair as 511/512
    /// under the same differing-suffix rule as 508/509.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_BLOCK", Value=510)]
    CHAT_C_BLOCK = 510,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_C_GUILD_CHAT", Value=511)]
    CHAT_C_GUILD_CHAT = 511,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_GUILD_MESSAGE", Value=512)]
    CHAT_S_GUILD_MESSAGE = 512,
    /// <summary>
    /// ENTER_GUILD_CHANNEL and LEAVE_GUILD_CHANNEL (513, 514) are lone _S_ members. They are the
    /// highest CHAT message values, leaving 515 to 549 inside the bracket unused.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_ENTER_GUILD_CHANNEL", Value=513)]
    CHAT_S_ENTER_GUILD_CHANNEL = 513,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_S_LEAVE_GUILD_CHANNEL", Value=514)]
    CHAT_S_LEAVE_GUILD_CHANNEL = 514,
    /// <summary>
    /// The bracket's upper bound is 550. Any new CHAT message member must take a value from 515 to
    /// 549 to stay inside it, because 551 already belongs to NEWBIE.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_OPCODE_END", Value=550)]
    CHAT_OPCODE_END = 550,
    /// <summary>
    /// NEWBIE sits right after CHAT_OPCODE_END. Its two members are a _C_ and an _S_ with different
    /// suffixes, SAVE_PROGRESS and GROUP_TRIGGER.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"NEWBIE_C_SAVE_PROGRESS", Value=551)]
    NEWBIE_C_SAVE_PROGRESS = 551,
    [global::ProtoBuf.ProtoEnum(Name=@"NEWBIE_S_GROUP_TRIGGER", Value=552)]
    NEWBIE_S_GROUP_TRIGGER = 552,
    /// <summary>
    /// ACTIVITY (601, 602) and TOWER (651, 652) each hold only _S_ members, two apiece.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_S_GAME_ACTIVITY_UPDATE", Value=601)]
    ACTIVITY_S_GAME_ACTIVITY_UPDATE = 601,
    [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_S_PAY_ACTIVITY_UPDATE", Value=602)]
    ACTIVITY_S_PAY_ACTIVITY_UPDATE = 602,
    [global::ProtoBuf.ProtoEnum(Name=@"TOWER_S_UPDATE", Value=651)]
    TOWER_S_UPDATE = 651,
    [global::ProtoBuf.ProtoEnum(Name=@"TOWER_S_RESET", Value=652)]
    TOWER_S_RESET = 652,
    /// <summary>
    /// WORLDBOSS starts with a lone _S_ member at 701, so its three query pairs and CHALLENGE run
    /// on even _C_ numbers from 702 to 709.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_UPDATE", Value=701)]
    WORLDBOSS_S_UPDATE = 701,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_C_QUERY_INFO", Value=702)]
    WORLDBOSS_C_QUERY_INFO = 702,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_QUERY_INFO", Value=703)]
    WORLDBOSS_S_QUERY_INFO = 703,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_C_QUERY_USED_CARD", Value=704)]
    WORLDBOSS_C_QUERY_USED_CARD = 704,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_QUERY_USED_CARD", Value=705)]
    WORLDBOSS_S_QUERY_USED_CARD = 705,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_C_GET_RANK_LIST", Value=706)]
    WORLDBOSS_C_GET_RANK_LIST = 706,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_GET_RANK_LIST", Value=707)]
    WORLDBOSS_S_GET_RANK_LIST = 707,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_C_CHALLENGE", Value=708)]
    WORLDBOSS_C_CHALLENGE = 708,
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_CHALLENGE", Value=709)]
    WORLDBOSS_S_CHALLENGE = 709,
    /// <summary>
    /// WORLDBOSS_S_BATTLE_START (710) is a code separate from BATTLE_S_BATTLE_START (81) and is a
    /// lone _S_ member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"WORLDBOSS_S_BATTLE_START", Value=710)]
    WORLDBOSS_S_BATTLE_START = 710,
    /// <summary>
    /// The GUILD block begins at 750, one below the next multiple of fifty, unlike the other
    /// blocks. It uses the ranges 750 to 790, 801 to 846 and 860 to 863.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_INFO_UPDATE", Value=750)]
    GUILD_S_INFO_UPDATE = 750,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_MEMBER_UPDATE", Value=751)]
    GUILD_S_MEMBER_UPDATE = 751,
    /// <summary>
    /// REMOVE_REQUEST, REMOVE_REQUEST_ALL, ADD_REQUEST, REMOVE_MEMBER and ADD_MEMBER (752 to 756)
    /// are lone _S_ members, so GUILD_C_SEARCH opens the pairs on odd 757.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REMOVE_REQUEST", Value=752)]
    GUILD_S_REMOVE_REQUEST = 752,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REMOVE_REQUEST_ALL", Value=753)]
    GUILD_S_REMOVE_REQUEST_ALL = 753,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_ADD_REQUEST", Value=754)]
    GUILD_S_ADD_REQUEST = 754,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REMOVE_MEMBER", Value=755)]
    GUILD_S_REMOVE_MEMBER = 755,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_ADD_MEMBER", Value=756)]
    GUILD_S_ADD_MEMBER = 756,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_SEARCH", Value=757)]
    GUILD_C_SEARCH = 757,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_SEARCH", Value=758)]
    GUILD_S_SEARCH = 758,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_GUILD", Value=759)]
    GUILD_C_QUERY_GUILD = 759,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_GUILD", Value=760)]
    GUILD_S_QUERY_GUILD = 760,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_REQUEST_RECOMMEND_GUILD", Value=761)]
    GUILD_C_REQUEST_RECOMMEND_GUILD = 761,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REQUEST_RECOMMEND_GUILD", Value=762)]
    GUILD_S_REQUEST_RECOMMEND_GUILD = 762,
    /// <summary>
    /// From APPLY at 763 to QUIT at 788 every member forms an odd _C_, even _S_ pair.
    /// REFUSE_REQUEST and REFUSE_REQUEST_ALL are separate pairs.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_APPLY", Value=763)]
    GUILD_C_APPLY = 763,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_APPLY", Value=764)]
    GUILD_S_APPLY = 764,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_CANCEL_APPLY", Value=765)]
    GUILD_C_CANCEL_APPLY = 765,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_CANCEL_APPLY", Value=766)]
    GUILD_S_CANCEL_APPLY = 766,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_MAKE_GUILD", Value=767)]
    GUILD_C_MAKE_GUILD = 767,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_MAKE_GUILD", Value=768)]
    GUILD_S_MAKE_GUILD = 768,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_MODIFY_INTRODUCTION", Value=769)]
    GUILD_C_MODIFY_INTRODUCTION = 769,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_MODIFY_INTRODUCTION", Value=770)]
    GUILD_S_MODIFY_INTRODUCTION = 770,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_MODIFY_NOTICE", Value=771)]
    GUILD_C_MODIFY_NOTICE = 771,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_MODIFY_NOTICE", Value=772)]
    GUILD_S_MODIFY_NOTICE = 772,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_REFUSE_REQUEST", Value=773)]
    GUILD_C_REFUSE_REQUEST = 773,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REFUSE_REQUEST", Value=774)]
    GUILD_S_REFUSE_REQUEST = 774,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_REFUSE_REQUEST_ALL", Value=775)]
    GUILD_C_REFUSE_REQUEST_ALL = 775,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_REFUSE_REQUEST_ALL", Value=776)]
    GUILD_S_REFUSE_REQUEST_ALL = 776,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_AGREE_REQUEST", Value=777)]
    GUILD_C_AGREE_REQUEST = 777,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_AGREE_REQUEST", Value=778)]
    GUILD_S_AGREE_REQUEST = 778,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_DELETE_MEMBER", Value=779)]
    GUILD_C_DELETE_MEMBER = 779,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_DELETE_MEMBER", Value=780)]
    GUILD_S_DELETE_MEMBER = 780,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_APPOINT_LEADER", Value=781)]
    GUILD_C_APPOINT_LEADER = 781,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_APPOINT_LEADER", Value=782)]
    GUILD_S_APPOINT_LEADER = 782,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_APPOINT_VICE_LEADER", Value=783)]
    GUILD_C_APPOINT_VICE_LEADER = 783,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_APPOINT_VICE_LEADER", Value=784)]
    GUILD_S_APPOINT_VICE_LEADER = 784,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_DISBAND", Value=785)]
    GUILD_C_DISBAND = 785,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_DISBAND", Value=786)]
    GUILD_S_DISBAND = 786,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUIT", Value=787)]
    GUILD_C_QUIT = 787,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUIT", Value=788)]
    GUILD_S_QUIT = 788,
    /// <summary>
    /// ENTER_GUILD and LEAVE_GUILD (789, 790) are lone _S_ members. 791 to 800 are unused before
    /// the second GUILD range.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_ENTER_GUILD", Value=789)]
    GUILD_S_ENTER_GUILD = 789,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_LEAVE_GUILD", Value=790)]
    GUILD_S_LEAVE_GUILD = 790,
    /// <summary>
    /// The second GUILD range restarts at 801 with GET_BATTLE_INFO as an odd _C_, even _S_ pair.
    /// Three lone _S_ updates follow at 803 to 805.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_GET_BATTLE_INFO", Value=801)]
    GUILD_C_GET_BATTLE_INFO = 801,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_GET_BATTLE_INFO", Value=802)]
    GUILD_S_GET_BATTLE_INFO = 802,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BATTLE_INFO_UPDATE", Value=803)]
    GUILD_S_BATTLE_INFO_UPDATE = 803,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BATTLE_STATE_UPDATE", Value=804)]
    GUILD_S_BATTLE_STATE_UPDATE = 804,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BUILDING_UPDATE", Value=805)]
    GUILD_S_BUILDING_UPDATE = 805,
    /// <summary>
    /// The DEFENSE members are out of pair order. The _C_ member is at 806, the DEFENSE_UPDATE
    /// notice at 807, and its SET_DEFENSE reply at 808, two above the request.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_SET_DEFENSE", Value=806)]
    GUILD_C_SET_DEFENSE = 806,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_DEFENSE_UPDATE", Value=807)]
    GUILD_S_DEFENSE_UPDATE = 807,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_SET_DEFENSE", Value=808)]
    GUILD_S_SET_DEFENSE = 808,
    /// <summary>
    /// From BATTLE_ENROLL at 809 to DECLARE_WIN at 842, every member is in an odd _C_, even _S_
    /// pair with the same suffix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_BATTLE_ENROLL", Value=809)]
    GUILD_C_BATTLE_ENROLL = 809,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BATTLE_ENROLL", Value=810)]
    GUILD_S_BATTLE_ENROLL = 810,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_SET_ENROLL_AUTO_RENEW", Value=811)]
    GUILD_C_SET_ENROLL_AUTO_RENEW = 811,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_SET_ENROLL_AUTO_RENEW", Value=812)]
    GUILD_S_SET_ENROLL_AUTO_RENEW = 812,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_GET_BATTLE_MEMBER", Value=813)]
    GUILD_C_GET_BATTLE_MEMBER = 813,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_GET_BATTLE_MEMBER", Value=814)]
    GUILD_S_GET_BATTLE_MEMBER = 814,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_MEMBER_FORMATION", Value=815)]
    GUILD_C_QUERY_MEMBER_FORMATION = 815,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_MEMBER_FORMATION", Value=816)]
    GUILD_S_QUERY_MEMBER_FORMATION = 816,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_RIVAL_FORMATION", Value=817)]
    GUILD_C_QUERY_RIVAL_FORMATION = 817,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_RIVAL_FORMATION", Value=818)]
    GUILD_S_QUERY_RIVAL_FORMATION = 818,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_USER_ATTACK_RECORD", Value=819)]
    GUILD_C_QUERY_USER_ATTACK_RECORD = 819,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_USER_ATTACK_RECORD", Value=820)]
    GUILD_S_QUERY_USER_ATTACK_RECORD = 820,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_USER_DEFENSE_RECORD", Value=821)]
    GUILD_C_QUERY_USER_DEFENSE_RECORD = 821,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_USER_DEFENSE_RECORD", Value=822)]
    GUILD_S_QUERY_USER_DEFENSE_RECORD = 822,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_GUILD_BATTLE_HISTORY", Value=823)]
    GUILD_C_QUERY_GUILD_BATTLE_HISTORY = 823,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_GUILD_BATTLE_HISTORY", Value=824)]
    GUILD_S_QUERY_GUILD_BATTLE_HISTORY = 824,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_GUILD_ATTACK_RECORD", Value=825)]
    GUILD_C_QUERY_GUILD_ATTACK_RECORD = 825,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_GUILD_ATTACK_RECORD", Value=826)]
    GUILD_S_QUERY_GUILD_ATTACK_RECORD = 826,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_GUILD_DEFENSE_RECORD", Value=827)]
    GUILD_C_QUERY_GUILD_DEFENSE_RECORD = 827,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_GUILD_DEFENSE_RECORD", Value=828)]
    GUILD_S_QUERY_GUILD_DEFENSE_RECORD = 828,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_GUILD_BATTLE_SUMMRAY", Value=829)]
    GUILD_C_QUERY_GUILD_BATTLE_SUMMRAY = 829,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY", Value=830)]
    GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY = 830,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_MEMBER_CONTRIBUTION", Value=831)]
    GUILD_C_QUERY_MEMBER_CONTRIBUTION = 831,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_MEMBER_CONTRIBUTION", Value=832)]
    GUILD_S_QUERY_MEMBER_CONTRIBUTION = 832,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_RANK", Value=833)]
    GUILD_C_QUERY_RANK = 833,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_RANK", Value=834)]
    GUILD_S_QUERY_RANK = 834,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_QUERY_KILLED_CARD", Value=835)]
    GUILD_C_QUERY_KILLED_CARD = 835,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_QUERY_KILLED_CARD", Value=836)]
    GUILD_S_QUERY_KILLED_CARD = 836,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_OPEN_BATTLE", Value=837)]
    GUILD_C_OPEN_BATTLE = 837,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_OPEN_BATTLE", Value=838)]
    GUILD_S_OPEN_BATTLE = 838,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_SURRENDER", Value=839)]
    GUILD_C_SURRENDER = 839,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_SURRENDER", Value=840)]
    GUILD_S_SURRENDER = 840,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_C_DECLARE_WIN", Value=841)]
    GUILD_C_DECLARE_WIN = 841,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_DECLARE_WIN", Value=842)]
    GUILD_S_DECLARE_WIN = 842,
    /// <summary>
    /// BATTLE_OPEN_NOTIFY, BATTLE_END_NOTIFY and the weekly settle pair (843 to 846) are all lone
    /// _S_ members.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BATTLE_OPEN_NOTIFY", Value=843)]
    GUILD_S_BATTLE_OPEN_NOTIFY = 843,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_BATTLE_END_NOTIFY", Value=844)]
    GUILD_S_BATTLE_END_NOTIFY = 844,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_WEEKLY_SETTLE_START", Value=845)]
    GUILD_S_WEEKLY_SETTLE_START = 845,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_WEEKLY_SETTLE_END", Value=846)]
    GUILD_S_WEEKLY_SETTLE_END = 846,
    /// <summary>
    /// The AID members, 860 to 863, form a third GUILD range after 847 to 859 go unused. All four
    /// are _S_ members.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_AID_UPDATE", Value=860)]
    GUILD_S_AID_UPDATE = 860,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_AID_ADD", Value=861)]
    GUILD_S_AID_ADD = 861,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_AID_REMOVE", Value=862)]
    GUILD_S_AID_REMOVE = 862,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_S_AID_CLEAR", Value=863)]
    GUILD_S_AID_CLEAR = 863,
    /// <summary>
    /// END (1000) is the largest value, and 864 to 999 are unused. It has no trailing comma. A new
    /// member placed after it needs one added here, and a number below 1000 keeps END the largest.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"END", Value=1000)]
    END = 1000
  }
  
}
