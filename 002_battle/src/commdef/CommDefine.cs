/*
 * Defines the fixed integer codes used for spell damage outcomes, spell effects, effect slots,
 * extra targets, spell labels, level-up bonuses, targeting rules, spell kinds, and summon
 * materials and pools. Each code is exposed to protobuf-net through ProtoContract and ProtoEnum
 * attributes. The enums hold no state and have no methods; a serialized field carries the member's
 * number, not its identifier, so the numbers are what stored or transmitted data is matched on.
 * Every enum has a member at 0, which is also what default(T) and an unset field hold. In every
 * ProtoEnum attribute here, Name repeats the member identifier and Value repeats its number, so
 * keep both in step when editing.
 */
using System.IO.Compression;
using ProtoBuf;


namespace commdef
{
	/// <summary>
	/// Classifies the outcome of a single damage hit with the numbers 0 to 4. NORMAL is at 0, so a
	/// result that is never assigned reads as a normal hit rather than as INVALID.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_DAMAGE_TYPE")]
	public enum SPELL_DAMAGE_TYPE
	{
		
		/// <summary>
		/// The zero member is the default for the type. A freshly constructed holder of this enum
		/// therefore starts as NORMAL without any explicit assignment.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
		NORMAL = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CRITICAL", Value=1)]
		CRITICAL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MISSING", Value=2)]
		MISSING = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"CRUSHING", Value=3)]
		CRUSHING = 3,
		
		/// <summary>
		/// INVALID holds the highest number in use. Because every value is written out explicitly,
		/// placing a new outcome anywhere in the list does not move INVALID off 4; a new outcome
		/// still needs an unused number, 5 or above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"INVALID", Value=4)]
		INVALID = 4
	}
	
	/// <summary>
	/// Lists 107 effect kinds numbered from 0 to 106 with no gaps, and E_NONE is the default at 0.
	/// The number in each ProtoEnum attribute repeats the C# initializer beside it. A change to one
	/// must be mirrored in the other, or the schema name and number no longer describe the same
	/// member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_EFFECT")]
	public enum SPELL_EFFECT
	{
		
		/// <summary>
		/// Zero means no effect. A zero-filled or unset effect field lands here, so code reading a
		/// default instance sees E_NONE rather than any real effect.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_NONE", Value=0)]
		E_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_MATRIX_EXPLODE", Value=1)]
		E_MATRIX_EXPLODE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_BE_CRIT_DAMAGE", Value=2)]
		E_DECREASE_BE_CRIT_DAMAGE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DEFINITE_ADD_DEBUFF", Value=3)]
		E_DEFINITE_ADD_DEBUFF = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REDUCE_DAMAGE_CANT_OVERLAY", Value=4)]
		E_REDUCE_DAMAGE_CANT_OVERLAY = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_STEP_BY_REMOVE_BUFF", Value=5)]
		E_ADD_STEP_BY_REMOVE_BUFF = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_STACK_ATTACK_FOR_ATTACK", Value=6)]
		E_STACK_ATTACK_FOR_ATTACK = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_STACK_ATTACK_AND_DAMAGE", Value=7)]
		E_STACK_ATTACK_AND_DAMAGE = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_TAKE_BUFF", Value=8)]
		E_TAKE_BUFF = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REFLECT_DAMAGE", Value=9)]
		E_REFLECT_DAMAGE = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_MAX_HP_FROM_DEFENSE", Value=10)]
		E_MAX_HP_FROM_DEFENSE = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REVIVE", Value=11)]
		E_REVIVE = 11,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DEFENSE_BY_BUFF_COUNT", Value=12)]
		E_INCREASE_DEFENSE_BY_BUFF_COUNT = 12,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_SPEED_BY_DEBUFF_COUNT", Value=13)]
		E_INCREASE_SPEED_BY_DEBUFF_COUNT = 13,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DAMAGE_BY_DEBUFF_COUNT", Value=14)]
		E_INCREASE_DAMAGE_BY_DEBUFF_COUNT = 14,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DAMAGE_BONUS_BY_DOT_COUNT", Value=15)]
		E_DAMAGE_BONUS_BY_DOT_COUNT = 15,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_STACK_DAMAGE_BY_SPELL", Value=16)]
		E_STACK_DAMAGE_BY_SPELL = 16,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SHIELD_BY_LEVEL", Value=17)]
		E_SHIELD_BY_LEVEL = 17,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_HP_BY_CASTER_MAX_HP", Value=18)]
		E_ADD_HP_BY_CASTER_MAX_HP = 18,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SHIELD_BY_CASTER_MAX_HP", Value=19)]
		E_SHIELD_BY_CASTER_MAX_HP = 19,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REDUCE_DAMAGE_SINGLE_BY_ALIVE_ALLY", Value=20)]
		E_REDUCE_DAMAGE_SINGLE_BY_ALIVE_ALLY = 20,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DAMAGE_BY_DEAD_ALLY", Value=21)]
		E_INCREASE_DAMAGE_BY_DEAD_ALLY = 21,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_HP_BY_REMOVE_BUFF_COUNT", Value=22)]
		E_ADD_HP_BY_REMOVE_BUFF_COUNT = 22,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_HP_BY_REMOVE_DEBUFF_COUNT", Value=23)]
		E_ADD_HP_BY_REMOVE_DEBUFF_COUNT = 23,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DEBUFF_TURN_BY_REMOVE_DEBUFF_COUNT", Value=24)]
		E_DEBUFF_TURN_BY_REMOVE_DEBUFF_COUNT = 24,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_STEP_BY_REMOVE_DEBUFF_COUNT", Value=25)]
		E_ADD_STEP_BY_REMOVE_DEBUFF_COUNT = 25,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_HP_BY_HP_LOST", Value=26)]
		E_REMOVE_HP_BY_HP_LOST = 26,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REFLECT_DAMAGE_BY_MAX_HP", Value=27)]
		E_REFLECT_DAMAGE_BY_MAX_HP = 27,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_ATT_DEF_SPD_BY_REMOVE_DEBUFF_COUNT", Value=28)]
		E_ADD_ATT_DEF_SPD_BY_REMOVE_DEBUFF_COUNT = 28,
		
		/// <summary>
		/// Numbers are not grouped by name. E_FIX_MANA_TRANSFER_TO_FIX_MANA is 30, but its
		/// counterpart E_SELECT_MANA_TRANSFER_TO_FIX_MANA is 96. A range of numbers therefore
		/// cannot be used to pick out a family of related effects.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_DISABLE_ATTACK_BAR_EFFECT", Value=29)]
		E_DISABLE_ATTACK_BAR_EFFECT = 29,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_FIX_MANA_TRANSFER_TO_FIX_MANA", Value=30)]
		E_FIX_MANA_TRANSFER_TO_FIX_MANA = 30,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_MANA", Value=31)]
		E_ADD_MANA = 31,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_HP", Value=32)]
		E_ADD_HP = 32,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_GET_TURN", Value=33)]
		E_GET_TURN = 33,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_COMBO_ATTACK_CONTINUOUS", Value=34)]
		E_COMBO_ATTACK_CONTINUOUS = 34,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_COMBO_ATTACK_UNCONTINUOUS", Value=35)]
		E_COMBO_ATTACK_UNCONTINUOUS = 35,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_BE_CRIT", Value=36)]
		E_DECREASE_BE_CRIT = 36,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_BE_HEAL", Value=37)]
		E_DECREASE_BE_HEAL = 37,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_MANA", Value=38)]
		E_REMOVE_MANA = 38,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_STEP", Value=39)]
		E_REMOVE_STEP = 39,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_GIANT_COUNTER", Value=40)]
		E_GIANT_COUNTER = 40,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_BALANCE_HP", Value=41)]
		E_BALANCE_HP = 41,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_BALANCE_HP_ALL", Value=42)]
		E_BALANCE_HP_ALL = 42,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_COMBINE_ATTACK", Value=43)]
		E_COMBINE_ATTACK = 43,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SOUL_SHIELD", Value=44)]
		E_SOUL_SHIELD = 44,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SOUL_RESTRICT", Value=45)]
		E_SOUL_RESTRICT = 45,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DRAGON_REVENGE", Value=46)]
		E_DRAGON_REVENGE = 46,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_IMMUNE_DEBUFF_BY_TYPE", Value=47)]
		E_IMMUNE_DEBUFF_BY_TYPE = 47,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_IMMUNE_ALL_DEBUFF", Value=48)]
		E_IMMUNE_ALL_DEBUFF = 48,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_IMMUNE_DAMAGE", Value=49)]
		E_IMMUNE_DAMAGE = 49,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_DEFENSE", Value=50)]
		E_DECREASE_DEFENSE = 50,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_BUFF", Value=51)]
		E_ADD_BUFF = 51,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_DEBUFF", Value=52)]
		E_ADD_DEBUFF = 52,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_RANDOM_DEBUFF", Value=53)]
		E_ADD_RANDOM_DEBUFF = 53,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_BOMB", Value=54)]
		E_ADD_BOMB = 54,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SET_STEP", Value=55)]
		E_SET_STEP = 55,
		
		/// <summary>
		/// E_MATRIX_CREATE (56) and E_MATRIX_REMOVE_CROSS (57) are adjacent, but E_MATRIX_EXPLODE
		/// sits far away at 1. A check for matrix effects would have to list each member rather
		/// than test a span.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_MATRIX_CREATE", Value=56)]
		E_MATRIX_CREATE = 56,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_MATRIX_REMOVE_CROSS", Value=57)]
		E_MATRIX_REMOVE_CROSS = 57,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_CAST_SPELL", Value=58)]
		E_CAST_SPELL = 58,
		
		/// <summary>
		/// The members from here to the end of the list keep the same one-step numbering as the
		/// rest. Every number between 0 and the last member names exactly one effect.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_ALWAYS_CRUSH", Value=59)]
		E_ALWAYS_CRUSH = 59,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_TRANSFER_HP", Value=60)]
		E_TRANSFER_HP = 60,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DAMAGE_BY_UNIT_DEAD", Value=61)]
		E_INCREASE_DAMAGE_BY_UNIT_DEAD = 61,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LIMIT_SPEED", Value=62)]
		E_LIMIT_SPEED = 62,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_DEBUFF_TURN", Value=63)]
		E_DECREASE_DEBUFF_TURN = 63,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DAMAGE_BY_HP_LOST", Value=64)]
		E_INCREASE_DAMAGE_BY_HP_LOST = 64,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_TAKEN_DAMAGE_BY_HP_LOST", Value=65)]
		E_TAKEN_DAMAGE_BY_HP_LOST = 65,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_SPEED_BY_HP_LOST", Value=66)]
		E_INCREASE_SPEED_BY_HP_LOST = 66,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LEECH_ALL_ALLY_SHARE", Value=67)]
		E_LEECH_ALL_ALLY_SHARE = 67,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DECREASE_HEAL_BY_DEAD_ALLY", Value=68)]
		E_DECREASE_HEAL_BY_DEAD_ALLY = 68,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_DISABLE_REVIVE", Value=69)]
		E_DISABLE_REVIVE = 69,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_IGNORE_DEFENSE", Value=70)]
		E_IGNORE_DEFENSE = 70,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LEECH_MANA", Value=71)]
		E_LEECH_MANA = 71,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LEECH_STEP", Value=72)]
		E_LEECH_STEP = 72,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LEECH_SPEED", Value=73)]
		E_LEECH_SPEED = 73,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_LEECH", Value=74)]
		E_INCREASE_LEECH = 74,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_BUFF", Value=75)]
		E_REMOVE_BUFF = 75,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_DEBUFF", Value=76)]
		E_REMOVE_DEBUFF = 76,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_DEBUFF_EXCEPT_INACTIVE", Value=77)]
		E_REMOVE_DEBUFF_EXCEPT_INACTIVE = 77,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_USE_CURRENT_HP", Value=78)]
		E_USE_CURRENT_HP = 78,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_BUFF_TURN", Value=79)]
		E_INCREASE_BUFF_TURN = 79,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DEBUFF_TURN", Value=80)]
		E_INCREASE_DEBUFF_TURN = 80,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_REMOVE_CURRENT_HP", Value=81)]
		E_REMOVE_CURRENT_HP = 81,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_EXPLODE_BOMB", Value=82)]
		E_EXPLODE_BOMB = 82,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_ATTACK_FOREVER", Value=83)]
		E_INCREASE_ATTACK_FOREVER = 83,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_CRIT", Value=84)]
		E_INCREASE_CRIT = 84,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_CRIT_DAMAGE", Value=85)]
		E_INCREASE_CRIT_DAMAGE = 85,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_COUNTER", Value=86)]
		E_INCREASE_COUNTER = 86,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DEFENSE", Value=87)]
		E_INCREASE_DEFENSE = 87,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_REVENGE", Value=88)]
		E_INCREASE_REVENGE = 88,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_ADD_STEP", Value=89)]
		E_ADD_STEP = 89,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_DAMAGE", Value=90)]
		E_INCREASE_DAMAGE = 90,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_SPEED", Value=91)]
		E_INCREASE_SPEED = 91,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_HP", Value=92)]
		E_INCREASE_HP = 92,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_ENEMY_MISS", Value=93)]
		E_INCREASE_ENEMY_MISS = 93,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_RESISTANCE", Value=94)]
		E_INCREASE_RESISTANCE = 94,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_INCREASE_ACCURACY", Value=95)]
		E_INCREASE_ACCURACY = 95,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SELECT_MANA_TRANSFER_TO_FIX_MANA", Value=96)]
		E_SELECT_MANA_TRANSFER_TO_FIX_MANA = 96,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_TRANSFER_DEBUFF", Value=97)]
		E_TRANSFER_DEBUFF = 97,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_EXTRA_ATTACK_COUNT", Value=98)]
		E_EXTRA_ATTACK_COUNT = 98,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_EXTRA_TURN", Value=99)]
		E_EXTRA_TURN = 99,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_PURSUE_STEP", Value=100)]
		E_PURSUE_STEP = 100,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_PURSUE_HP", Value=101)]
		E_PURSUE_HP = 101,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SET_SPELL_COOLDOWN", Value=102)]
		E_SET_SPELL_COOLDOWN = 102,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_SHAKE", Value=103)]
		E_SHAKE = 103,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LILITH_SPLIT", Value=104)]
		E_LILITH_SPLIT = 104,
		
		[global::ProtoBuf.ProtoEnum(Name=@"E_LILITH_FUSION", Value=105)]
		E_LILITH_FUSION = 105,
		
		/// <summary>
		/// The highest number taken is 106. A new effect needs 107 or above, because reusing a
		/// lower number would change the meaning of data already encoded with it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_ASTAROTH_COUNTER", Value=106)]
		E_ASTAROTH_COUNTER = 106
	}
	
	/// <summary>
	/// Numbers one effect slot, with N_NONE at 0 as the default. The named members fall into
	/// contiguous runs: 1 to 4 for the ATTACK names, 5 to 7 for the GLOBAL names, and 8 and 9 for
	/// the MATRIX names. For example, N_GLOBAL_2 is 6, the second value of the 5 to 7 run.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_EFFECT_NUMBER")]
	public enum SPELL_EFFECT_NUMBER
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_NONE", Value=0)]
		N_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_ATTACK_1", Value=1)]
		N_ATTACK_1 = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_ATTACK_2", Value=2)]
		N_ATTACK_2 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_ATTACK_3", Value=3)]
		N_ATTACK_3 = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_ATTACK_4", Value=4)]
		N_ATTACK_4 = 4,
		
		/// <summary>
		/// The GLOBAL run starts at 5, directly after N_ATTACK_4. Adding an N_ATTACK_5 would need a
		/// number above 9, because 5 is already taken here.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"N_GLOBAL_1", Value=5)]
		N_GLOBAL_1 = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_GLOBAL_2", Value=6)]
		N_GLOBAL_2 = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_GLOBAL_3", Value=7)]
		N_GLOBAL_3 = 7,
		
		/// <summary>
		/// The MATRIX run ends at 9, the highest number in this enum. A new slot must take 10 or
		/// above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"N_MATRIX_1", Value=8)]
		N_MATRIX_1 = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"N_MATRIX_2", Value=9)]
		N_MATRIX_2 = 9
	}
	
	/// <summary>
	/// Three choices with consecutive values 0, 1 and 2. SET_NONE is at 0, so an extra-target field
	/// that is never assigned reads as SET_NONE.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_EXTRA_TARGET")]
	public enum SPELL_EXTRA_TARGET
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"SET_NONE", Value=0)]
		SET_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SET_SELF", Value=1)]
		SET_SELF = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SET_EFFECT_TARGET", Value=2)]
		SET_EFFECT_TARGET = 2
	}

	
	/// <summary>
	/// Tags a spell with one of eleven labels numbered 0 to 10 with no gaps. L_NONE at 0 is the
	/// default label.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_LABEL")]
	public enum SPELL_LABEL
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_NONE", Value=0)]
		L_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_HEAL", Value=1)]
		L_HEAL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_REVIVE", Value=2)]
		L_REVIVE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_CLEAN_BUFF", Value=3)]
		L_CLEAN_BUFF = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_CLEAN_DEBUFF", Value=4)]
		L_CLEAN_DEBUFF = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_BALANCE_HP", Value=5)]
		L_BALANCE_HP = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_DAMAGE_BY_LOSEHP", Value=6)]
		L_DAMAGE_BY_LOSEHP = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_EXPLODE", Value=7)]
		L_EXPLODE = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_ADD_BUFF", Value=8)]
		L_ADD_BUFF = 8,
		
		/// <summary>
		/// L_DAMAGE_OR_DEBUFF and L_ACTION_AGAIN occupy 9 and 10, the top of the range, so a new
		/// label starts at 11.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"L_DAMAGE_OR_DEBUFF", Value=9)]
		L_DAMAGE_OR_DEBUFF = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"L_ACTION_AGAIN", Value=10)]
		L_ACTION_AGAIN = 10
	}
	
	/// <summary>
	/// Numbers level-up bonus kinds from 0 to 8, with LV_UP_EFFECT_NONE as the zero default. Apart
	/// from that zero member, the identifiers carry no common prefix. They do not clash with
	/// similar names in SPELL_EFFECT, because C# scopes enum members to their own type.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_LEVEL_UP_EFFECT")]
	public enum SPELL_LEVEL_UP_EFFECT
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"LV_UP_EFFECT_NONE", Value=0)]
		LV_UP_EFFECT_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"INCREASE_DAMAGE_PERCENT", Value=1)]
		INCREASE_DAMAGE_PERCENT = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"INCREASE_HEAL_PERCENT", Value=2)]
		INCREASE_HEAL_PERCENT = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"DECREASE_SPELL_MANA_COST", Value=3)]
		DECREASE_SPELL_MANA_COST = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"DECREASE_COOLDOWN_TURN", Value=4)]
		DECREASE_COOLDOWN_TURN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"WEAKEN_EFFECT_TRIGGER_RATE", Value=5)]
		WEAKEN_EFFECT_TRIGGER_RATE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"INCREASE_GEM_EXPLODE_COUNT", Value=6)]
		INCREASE_GEM_EXPLODE_COUNT = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"INCREASE_GEM_CREATE_COUNT", Value=7)]
		INCREASE_GEM_CREATE_COUNT = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"INCREASE_SHIELD_PERCENT", Value=8)]
		INCREASE_SHIELD_PERCENT = 8
	}
		
	/// <summary>
	/// Describes what a spell may be aimed at, using 19 values from 0 to 18. NEED_NOT_SELECT at 0
	/// is the default, so an unset target type means no selection. The values form runs: 1 to 4 for
	/// the ALLY names, 5 for ENEMY_ALIVE, 6 to 11 for the MATRIX_MANA names, and 12 to 18 for the
	/// MATRIX_SLOT names.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_TARGET_TYPE")]
	public enum SPELL_TARGET_TYPE
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"NEED_NOT_SELECT", Value=0)]
		NEED_NOT_SELECT = 0,
		
		/// <summary>
		/// The four ALLY values, 1 to 4, sit together. ENEMY_ALIVE at 5 is the only enemy-side
		/// value in the enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ALLY_ALIVE", Value=1)]
		ALLY_ALIVE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ALLY_DEAD", Value=2)]
		ALLY_DEAD = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ALLY_INCLUDE_DEAD", Value=3)]
		ALLY_INCLUDE_DEAD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ALLY_EXCEPT_SELF", Value=4)]
		ALLY_EXCEPT_SELF = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ENEMY_ALIVE", Value=5)]
		ENEMY_ALIVE = 5,
		
		/// <summary>
		/// MATRIX_ANY_MANA at 6 opens the mana run. The five EXCEPT members that follow, 7 to 11,
		/// list the elements in the order LIGHT, DARK, FIRE, WATER, WOOD.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_ANY_MANA", Value=6)]
		MATRIX_ANY_MANA = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_MANA_EXCEPT_LIGHT", Value=7)]
		MATRIX_MANA_EXCEPT_LIGHT = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_MANA_EXCEPT_DARK", Value=8)]
		MATRIX_MANA_EXCEPT_DARK = 8,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_MANA_EXCEPT_FIRE", Value=9)]
		MATRIX_MANA_EXCEPT_FIRE = 9,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_MANA_EXCEPT_WATER", Value=10)]
		MATRIX_MANA_EXCEPT_WATER = 10,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_MANA_EXCEPT_WOOD", Value=11)]
		MATRIX_MANA_EXCEPT_WOOD = 11,

		/// <summary>
		/// MATRIX_ANY_SLOT at 12 opens the slot run. MATRIX_SLOT_SKULL at 13 has no matching EXCEPT
		/// member in the mana run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_ANY_SLOT", Value=12)]
		MATRIX_ANY_SLOT = 12,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_SKULL", Value=13)]
		MATRIX_SLOT_SKULL = 13,

		/// <summary>
		/// The slot members list LIGHT, DARK, FIRE, WATER and WOOD in the same order as the EXCEPT
		/// members. Each MATRIX_SLOT_X is therefore its MATRIX_MANA_EXCEPT_X plus 7; for example,
		/// FIRE is 9 in the mana run and 9 + 7 = 16 here. Reordering only one of the two runs would
		/// break that offset.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_LIGHT", Value=14)]
		MATRIX_SLOT_LIGHT = 14,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_DARK", Value=15)]
		MATRIX_SLOT_DARK = 15,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_FIRE", Value=16)]
		MATRIX_SLOT_FIRE = 16,

		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_WATER", Value=17)]
		MATRIX_SLOT_WATER = 17,

		/// <summary>
		/// MATRIX_SLOT_WOOD at 18 is the highest target value. A new target type must use 19 or
		/// above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MATRIX_SLOT_WOOD", Value=18)]
		MATRIX_SLOT_WOOD = 18
	}
	
	/// <summary>
	/// Spell kinds numbered 0 to 6 with no gaps, and SPELL_NONE as the zero default. SPELL_CD and
	/// SPELL_CD_FORCE are adjacent at 5 and 6.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SPELL_TYPE")]
	public enum SPELL_TYPE
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_NONE", Value=0)]
		SPELL_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_SKULL", Value=1)]
		SPELL_SKULL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_PASSIVE", Value=2)]
		SPELL_PASSIVE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_MANA", Value=3)]
		SPELL_MANA = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_COMBO4", Value=4)]
		SPELL_COMBO4 = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_CD", Value=5)]
		SPELL_CD = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SPELL_CD_FORCE", Value=6)]
		SPELL_CD_FORCE = 6
	}
	
	/// <summary>
	/// Summon material kinds numbered 0 to 5 with no gaps. MATERIAL_NONE at 0 is the value an unset
	/// material field holds.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SUMMON_MATERIAL_TYPE")]
	public enum SUMMON_MATERIAL_TYPE
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_NONE", Value=0)]
		MATERIAL_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_SCROLL", Value=1)]
		MATERIAL_SCROLL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_STONE", Value=2)]
		MATERIAL_STONE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_PIECE", Value=3)]
		MATERIAL_PIECE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_FRIEND", Value=4)]
		MATERIAL_FRIEND = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_CRYSTAL", Value=5)]
		MATERIAL_CRYSTAL = 5
	}
	
	/// <summary>
	/// Summon pool kinds with SUMMON_OBJ_NONE as the zero default. This is the only enum in the
	/// namespace whose numbering is not continuous: the values are 0, 1, 2, then 4 to 8.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SUMMON_OBJ_TYPE")]
	public enum SUMMON_OBJ_TYPE
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_OBJ_NONE", Value=0)]
		SUMMON_OBJ_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_ALL", Value=1)]
		SUMMON_ALL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_LIGHT_DARK", Value=2)]
		SUMMON_LIGHT_DARK = 2,
		
		/// <summary>
		/// The numbering jumps from 2 to 4 here, so no member has the value 3. Casting 3 to
		/// SUMMON_OBJ_TYPE gives a valid C# value with no name: ToString returns "3" and
		/// Enum.IsDefined returns false. A new pool kind can take 3 or 9 and above without
		/// colliding.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_WATER", Value=4)]
		SUMMON_WATER = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_FIRE", Value=5)]
		SUMMON_FIRE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_WOOD", Value=6)]
		SUMMON_WOOD = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_MAGIC", Value=7)]
		SUMMON_MAGIC = 7,
		
		/// <summary>
		/// SUMMON_STONE at 8 is the highest value in this enum. Together with the gap at 3, that
		/// gives eight named members across the numbers 0 to 8.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SUMMON_STONE", Value=8)]
		SUMMON_STONE = 8
	}
}
