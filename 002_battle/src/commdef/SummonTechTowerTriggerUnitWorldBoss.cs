#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace commdef
{
  
        /// <summary>
        /// Protobuf encodes an enum as its integer, so the Value numbers are what must stay fixed
        /// once data has been stored or exchanged, not the C# identifiers. Each attribute's Name
        /// string gives the contract name, and here every Name matches its C# identifier. Values
        /// run without gaps from 0 to 13. The digit suffixes are only part of the identifiers, and
        /// nothing here maps them to numbers.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"SUMMON_TYPE")]
        public enum SUMMON_TYPE
        {
                
          /// <summary>
          /// Zero is default(SUMMON_TYPE), so a field of this type that was never assigned holds
          /// this member.
          /// </summary>
          [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_TYPE_NONE", Value=0)]
          SUMMON_TYPE_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_FIRE_WOOD_123", Value=1)]
          WATER_FIRE_WOOD_123 = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_FIRE_WOOD_345", Value=2)]
          WATER_FIRE_WOOD_345 = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_FIRE_WOOD_45", Value=3)]
          WATER_FIRE_WOOD_45 = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_FIRE_WOOD_5", Value=4)]
          WATER_FIRE_WOOD_5 = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"FIRE_345", Value=5)]
          FIRE_345 = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_345", Value=6)]
          WATER_345 = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WOOD_345", Value=7)]
          WOOD_345 = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LIGHT_DARK_345", Value=8)]
          LIGHT_DARK_345 = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SPECIAL_345", Value=9)]
          SPECIAL_345 = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SPECIAL_45", Value=10)]
          SPECIAL_45 = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SPECIAL_5", Value=11)]
          SPECIAL_5 = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WATER_FIRE_WOOD_IFRIT", Value=12)]
          WATER_FIRE_WOOD_IFRIT = 12,
                
          /// <summary>
          /// SUMMON_TYPE_MAX is 13, one above WATER_FIRE_WOOD_IFRIT at 12, so a bound of 0 &lt;
          /// value &lt; SUMMON_TYPE_MAX admits each real member once. A new member has to take 13
          /// and move MAX to 14, or that bound leaves it out.
          /// </summary>
          [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_TYPE_MAX", Value=13)]
          SUMMON_TYPE_MAX = 13
        }
  
        /// <summary>
        /// TECH_TYPE runs from 0 to 14 with no MAX member, so, unlike SUMMON_TYPE, its highest
        /// value is a real member, TEC_SPEED_RATE at 14. There are 14 members above TEC_NONE, and a
        /// new one would take 15.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TECH_TYPE")]
        public enum TECH_TYPE
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_NONE", Value=0)]
          TEC_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_MAX_ENERGY", Value=1)]
          TEC_MAX_ENERGY = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_ENERGY_REGEN_RATE", Value=2)]
          TEC_ENERGY_REGEN_RATE = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_MAX_TICKET", Value=3)]
          TEC_MAX_TICKET = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_TICKET_REGEN_RATE", Value=4)]
          TEC_TICKET_REGEN_RATE = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_FIRE_ATTACK_RATE", Value=5)]
          TEC_FIRE_ATTACK_RATE = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_WATER_ATTACK_RATE", Value=6)]
          TEC_WATER_ATTACK_RATE = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_WOOD_ATTACK_RATE", Value=7)]
          TEC_WOOD_ATTACK_RATE = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_LIGHT_ATTACK_RATE", Value=8)]
          TEC_LIGHT_ATTACK_RATE = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_DARK_ATTACK_RATE", Value=9)]
          TEC_DARK_ATTACK_RATE = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_ATTACK_RATE", Value=10)]
          TEC_ATTACK_RATE = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_DEFENSE_RATE", Value=11)]
          TEC_DEFENSE_RATE = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_MAX_HP_RATE", Value=12)]
          TEC_MAX_HP_RATE = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_CRIT_DAMAGE_RATE", Value=13)]
          TEC_CRIT_DAMAGE_RATE = 13,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TEC_SPEED_RATE", Value=14)]
          TEC_SPEED_RATE = 14
        }
  
        /// <summary>
        /// Only two members, TD_NORMAL and TD_HARD, sit between TD_NONE and TD_MAX. TD_MAX at 3
        /// therefore equals the count of members before it, and 0 &lt; value &lt; TD_MAX accepts
        /// exactly those two.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TOWER_DIFFICULTY")]
        public enum TOWER_DIFFICULTY
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"TD_NONE", Value=0)]
          TD_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TD_NORMAL", Value=1)]
          TD_NORMAL = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TD_HARD", Value=2)]
          TD_HARD = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TD_MAX", Value=3)]
          TD_MAX = 3
        }
  
        /// <summary>
        /// Values are list positions, not the level numbers in the identifiers: LEVEL_20 is 4 and
        /// LEVEL_100 is 12. Going from a level to a member, or back, takes an explicit mapping
        /// rather than a cast. TOWER_LOOT_TYPE_MAX at 13 is one above LEVEL_100.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TOWER_LOOT_TYPE")]
        public enum TOWER_LOOT_TYPE
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"TOWER_LOOT_TYPE_NONE", Value=0)]
          TOWER_LOOT_TYPE_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_EXCEPT_5_10", Value=1)]
          LEVEL_EXCEPT_5_10 = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_EVERY_5", Value=2)]
          LEVEL_EVERY_5 = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_10", Value=3)]
          LEVEL_10 = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_20", Value=4)]
          LEVEL_20 = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_30", Value=5)]
          LEVEL_30 = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_40", Value=6)]
          LEVEL_40 = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_50", Value=7)]
          LEVEL_50 = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_60", Value=8)]
          LEVEL_60 = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_70", Value=9)]
          LEVEL_70 = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_80", Value=10)]
          LEVEL_80 = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_90", Value=11)]
          LEVEL_90 = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_100", Value=12)]
          LEVEL_100 = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TOWER_LOOT_TYPE_MAX", Value=13)]
          TOWER_LOOT_TYPE_MAX = 13
        }
  
        /// <summary>
        /// TOWER_REWARD has five members above TR_NONE, numbered 1 through 5, and no MAX marker, so
        /// its highest value is TR_DEMON_CARD itself.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TOWER_REWARD")]
        public enum TOWER_REWARD
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_NONE", Value=0)]
          TR_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_GAME_RESOURCE", Value=1)]
          TR_GAME_RESOURCE = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_SCROLL", Value=2)]
          TR_SCROLL = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_RAINBOW3_CARD", Value=3)]
          TR_RAINBOW3_CARD = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_RAINBOW4_CARD", Value=4)]
          TR_RAINBOW4_CARD = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TR_DEMON_CARD", Value=5)]
          TR_DEMON_CARD = 5
        }
  
        /// <summary>
        /// Each member only names a test and holds no threshold, target or buff kind. Members such
        /// as CRITICAL_RATE_GREATER_OR_EQUAL or HP_RATE_LESS_THAN carry no number to compare
        /// against. Values run from 0 to 23 without gaps and with no MAX marker, so
        /// HP_RATE_LESS_THAN_TARGET at 23 is the highest.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TRIGGER_CONDITION")]
        public enum TRIGGER_CONDITION
        {
                
          /// <summary>
          /// TC_NONE at 0 is default(TRIGGER_CONDITION), so a condition that was never set reads as
          /// TC_NONE and not as CRITICAL_STRIKE.
          /// </summary>
          [global::ProtoBuf.ProtoEnum(Name=@"TC_NONE", Value=0)]
          TC_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"CRITICAL_STRIKE", Value=1)]
          CRITICAL_STRIKE = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"CRITICAL_RATE_GREATER_OR_EQUAL", Value=2)]
          CRITICAL_RATE_GREATER_OR_EQUAL = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"BE_CRITICAL_STRIKED", Value=3)]
          BE_CRITICAL_STRIKED = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"GAIN_EXTRA_TURN", Value=4)]
          GAIN_EXTRA_TURN = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"EXIST_BUFF_TYPE", Value=5)]
          EXIST_BUFF_TYPE = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"EXIST_DEBUFF_TYPE", Value=6)]
          EXIST_DEBUFF_TYPE = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"DEBUFF_COUNT_GREATER_OR_EQUAL", Value=7)]
          DEBUFF_COUNT_GREATER_OR_EQUAL = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"DEFENCE_LESS_THAN_MINE", Value=8)]
          DEFENCE_LESS_THAN_MINE = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ATTACK_MAIN_MANA_IS", Value=9)]
          ATTACK_MAIN_MANA_IS = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"STEP_LESS_OR_EQUAL", Value=10)]
          STEP_LESS_OR_EQUAL = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"EVERY_TURN_AFFECT_LESS_THAN", Value=11)]
          EVERY_TURN_AFFECT_LESS_THAN = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS_ADD_DEBUFF", Value=12)]
          SUCCESS_ADD_DEBUFF = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"EXIST_BUFF", Value=13)]
          EXIST_BUFF = 13,
                
          [global::ProtoBuf.ProtoEnum(Name=@"EXIST_DEBUFF", Value=14)]
          EXIST_DEBUFF = 14,
                
          [global::ProtoBuf.ProtoEnum(Name=@"MAX_HP_GREATER_THAN_TARGET", Value=15)]
          MAX_HP_GREATER_THAN_TARGET = 15,
                
          [global::ProtoBuf.ProtoEnum(Name=@"IS_MANUAL_TARGET", Value=16)]
          IS_MANUAL_TARGET = 16,
                
          [global::ProtoBuf.ProtoEnum(Name=@"HP_RATE_DECREASE_TO", Value=17)]
          HP_RATE_DECREASE_TO = 17,
                
          [global::ProtoBuf.ProtoEnum(Name=@"HP_RATE_GREATER_THAN", Value=18)]
          HP_RATE_GREATER_THAN = 18,
                
          [global::ProtoBuf.ProtoEnum(Name=@"HP_RATE_LESS_THAN", Value=19)]
          HP_RATE_LESS_THAN = 19,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS_REMOVE_BUFF", Value=20)]
          SUCCESS_REMOVE_BUFF = 20,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS_REMOVE_DEBUFF", Value=21)]
          SUCCESS_REMOVE_DEBUFF = 21,
                
          [global::ProtoBuf.ProtoEnum(Name=@"BUFF_COUNT_LESS_THAN_TARGET", Value=22)]
          BUFF_COUNT_LESS_THAN_TARGET = 22,
                
          [global::ProtoBuf.ProtoEnum(Name=@"HP_RATE_LESS_THAN_TARGET", Value=23)]
          HP_RATE_LESS_THAN_TARGET = 23
        }
  
        /// <summary>
        /// Values 0 through 21 follow declaration order without gaps, and there is no MAX marker.
        /// The numbers are codes only, and nothing in this enum states when a phase occurs during a
        /// battle. BATTLE_BEGIN at 2 being below TURN_BEGIN at 3 says nothing about timing.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"TRIGGER_PHASE")]
        public enum TRIGGER_PHASE
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"TP_NONE", Value=0)]
          TP_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"GLOBAL", Value=1)]
          GLOBAL = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_BEGIN", Value=2)]
          BATTLE_BEGIN = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TURN_BEGIN", Value=3)]
          TURN_BEGIN = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"TURN_END", Value=4)]
          TURN_END = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ACTIVE_CAST", Value=5)]
          ACTIVE_CAST = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"CURRENT_BEFORE_CAST", Value=6)]
          CURRENT_BEFORE_CAST = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"OTHER_SPELL_CAST", Value=7)]
          OTHER_SPELL_CAST = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_BEFORE_ATTACK", Value=8)]
          SELF_BEFORE_ATTACK = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_ON_ATTACK", Value=9)]
          SELF_ON_ATTACK = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_BEFORE_ATTACKED", Value=10)]
          SELF_BEFORE_ATTACKED = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_ATTACKED", Value=11)]
          SELF_ATTACKED = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ALLY_BEFORE_ATTACKED", Value=12)]
          ALLY_BEFORE_ATTACKED = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ALLY_ATTACKED", Value=13)]
          ALLY_ATTACKED = 13,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_DEAD", Value=14)]
          SELF_DEAD = 14,
                
          [global::ProtoBuf.ProtoEnum(Name=@"SELF_DEADLY_ATTACKED", Value=15)]
          SELF_DEADLY_ATTACKED = 15,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ALLY_DEADLY_ATTACKED", Value=16)]
          ALLY_DEADLY_ATTACKED = 16,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ENEMY_TURN_END", Value=17)]
          ENEMY_TURN_END = 17,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_DEAD_OR_ALIVE", Value=18)]
          UNIT_DEAD_OR_ALIVE = 18,
                
          [global::ProtoBuf.ProtoEnum(Name=@"ALLY_KILLED", Value=19)]
          ALLY_KILLED = 19,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WHEN_KILL", Value=20)]
          WHEN_KILL = 20,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WHEN_KILL_THIS_SPELL", Value=21)]
          WHEN_KILL_THIS_SPELL = 21
        }
  
        /// <summary>
        /// UNIT_TYPE values 0 through 6 have no MAX marker, and UNIT_SUMMON at 6 is the highest. A
        /// switch over this enum meets UNIT_NONE whenever a field was never set.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"UNIT_TYPE")]
        public enum UNIT_TYPE
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_NONE", Value=0)]
          UNIT_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_PLAYER", Value=1)]
          UNIT_PLAYER = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_NORMAL_MONSTER", Value=2)]
          UNIT_NORMAL_MONSTER = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_SMALL_BOSS", Value=3)]
          UNIT_SMALL_BOSS = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_BIG_BOSS", Value=4)]
          UNIT_BIG_BOSS = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_CRYSTAL", Value=5)]
          UNIT_CRYSTAL = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"UNIT_SUMMON", Value=6)]
          UNIT_SUMMON = 6
        }
  
        /// <summary>
        /// Values rise with declaration order from WBE_F at 1 to WBE_SSS at 12, so comparing two
        /// members as integers compares their places in this list. For example, WBE_A at 8 is
        /// greater than WBE_B_PLUS at 6. WBE_MAX at 13 is a marker one above WBE_SSS, not a member
        /// between them.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"WORLD_BOSS_EVALUATING")]
        public enum WORLD_BOSS_EVALUATING
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_NONE", Value=0)]
          WBE_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_F", Value=1)]
          WBE_F = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_D", Value=2)]
          WBE_D = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_C", Value=3)]
          WBE_C = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_B_MINUS", Value=4)]
          WBE_B_MINUS = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_B", Value=5)]
          WBE_B = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_B_PLUS", Value=6)]
          WBE_B_PLUS = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_A_MINUS", Value=7)]
          WBE_A_MINUS = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_A", Value=8)]
          WBE_A = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_A_PLUS", Value=9)]
          WBE_A_PLUS = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_S", Value=10)]
          WBE_S = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_SS", Value=11)]
          WBE_SS = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_SSS", Value=12)]
          WBE_SSS = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBE_MAX", Value=13)]
          WBE_MAX = 13
        }
  
        /// <summary>
        /// Between WBL_IRON at 1 and WBL_LEGEND at 14, each suffixed tier takes three consecutive
        /// values: copper 2 to 4, silver 5 to 7, gold 8 to 10 and red 11 to 13. Tier and step are
        /// not stored as separate numbers, so WBL_GOLD_2 is simply 9. WBL_MAX at 15 is one above
        /// WBL_LEGEND.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"WORLD_BOSS_LEVEL")]
        public enum WORLD_BOSS_LEVEL
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_NONE", Value=0)]
          WBL_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_IRON", Value=1)]
          WBL_IRON = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_COPPER_1", Value=2)]
          WBL_COPPER_1 = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_COPPER_2", Value=3)]
          WBL_COPPER_2 = 3,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_COPPER_3", Value=4)]
          WBL_COPPER_3 = 4,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_SILVER_1", Value=5)]
          WBL_SILVER_1 = 5,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_SILVER_2", Value=6)]
          WBL_SILVER_2 = 6,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_SILVER_3", Value=7)]
          WBL_SILVER_3 = 7,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_GOLD_1", Value=8)]
          WBL_GOLD_1 = 8,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_GOLD_2", Value=9)]
          WBL_GOLD_2 = 9,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_GOLD_3", Value=10)]
          WBL_GOLD_3 = 10,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_RED_1", Value=11)]
          WBL_RED_1 = 11,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_RED_2", Value=12)]
          WBL_RED_2 = 12,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_RED_3", Value=13)]
          WBL_RED_3 = 13,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_LEGEND", Value=14)]
          WBL_LEGEND = 14,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBL_MAX", Value=15)]
          WBL_MAX = 15
        }
  
        /// <summary>
        /// WORLD_BOSS_STATE has three members above WBS_NONE: WBS_OPEN at 1, WBS_SETTLE at 2 and
        /// WBS_PREPARE at 3, with no MAX marker. The numbers only identify states, and nothing here
        /// defines which state follows which.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"WORLD_BOSS_STATE")]
        public enum WORLD_BOSS_STATE
        {
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBS_NONE", Value=0)]
          WBS_NONE = 0,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBS_OPEN", Value=1)]
          WBS_OPEN = 1,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBS_SETTLE", Value=2)]
          WBS_SETTLE = 2,
                
          [global::ProtoBuf.ProtoEnum(Name=@"WBS_PREPARE", Value=3)]
          WBS_PREPARE = 3
        }
  
}

#endregion
