/*
 * Declares protobuf-net message contracts in the pb.login namespace, each a plain class whose
 * public properties wrap private backing fields that the serializer reads and writes by their
 * ProtoMember tags. None of these types refers to another, and three of them carry a single level
 * value typed by an enum from commdef. Every field is marked required, so the serializer writes
 * each one even when it holds its default value. Every class also keeps an extension slot, so
 * fields it does not declare survive being read and written back out.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb
{
namespace login
{
    /// <summary>
    /// The tag numbers, not the property names or their order, identify each field on the wire, so
    /// renumbering a tag breaks compatibility with data already encoded.
    /// </summary>
    [Serializable, ProtoContract(Name=@"SignData")]
    public class SignData : IExtensible
    {
        public SignData() {}
        
        private int _day;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so small non-negative values take one
        /// byte while any negative day takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = DataFormat.TwosComplement)]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }
        private long _reset_utc;
        [ProtoMember(2, IsRequired = true, Name=@"reset_utc", DataFormat = DataFormat.TwosComplement)]
        public long reset_utc
        {
            get { return _reset_utc; }
            set { _reset_utc = value; }
        }
        private bool _is_signed;
        [ProtoMember(3, IsRequired = true, Name=@"is_signed", DataFormat = DataFormat.Default)]
        public bool is_signed
        {
            get { return _is_signed; }
            set { _is_signed = value; }
        }
        /// <summary>
        /// Holds fields read from the stream that this class does not declare; GetExtensionObject
        /// creates the object only when createIfMissing is true, and passing the field by ref lets
        /// the library store a newly created object back into it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// The two flags are independent fields, so a record can mark either form, both forms or
    /// neither as collected for one card_template_id.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CardCollectData")]
    public class CardCollectData : IExtensible
    {
        public CardCollectData() {}
        
        private int _card_template_id;
        [ProtoMember(1, IsRequired = true, Name=@"card_template_id", DataFormat = DataFormat.TwosComplement)]
        public int card_template_id
        {
            get { return _card_template_id; }
            set { _card_template_id = value; }
        }
        private bool _unawakened_collected;
        [ProtoMember(2, IsRequired = true, Name=@"unawakened_collected", DataFormat = DataFormat.Default)]
        public bool unawakened_collected
        {
            get { return _unawakened_collected; }
            set { _unawakened_collected = value; }
        }
        private bool _awakened_collected;
        [ProtoMember(3, IsRequired = true, Name=@"awakened_collected", DataFormat = DataFormat.Default)]
        public bool awakened_collected
        {
            get { return _awakened_collected; }
            set { _awakened_collected = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Normal and hard values are kept as separate parallel fields, tags 1 to 4, and nothing in
    /// this class ties a level to its monster index or checks their ranges.
    /// </summary>
    [Serializable, ProtoContract(Name=@"TowerData")]
    public class TowerData : IExtensible
    {
        public TowerData() {}
        
        private int _normal_level;
        [ProtoMember(1, IsRequired = true, Name=@"normal_level", DataFormat = DataFormat.TwosComplement)]
        public int normal_level
        {
            get { return _normal_level; }
            set { _normal_level = value; }
        }
        private int _hard_level;
        [ProtoMember(2, IsRequired = true, Name=@"hard_level", DataFormat = DataFormat.TwosComplement)]
        public int hard_level
        {
            get { return _hard_level; }
            set { _hard_level = value; }
        }
        private int _normal_monster_index;
        [ProtoMember(3, IsRequired = true, Name=@"normal_monster_index", DataFormat = DataFormat.TwosComplement)]
        public int normal_monster_index
        {
            get { return _normal_monster_index; }
            set { _normal_monster_index = value; }
        }
        private int _hard_monster_index;
        [ProtoMember(4, IsRequired = true, Name=@"hard_monster_index", DataFormat = DataFormat.TwosComplement)]
        public int hard_monster_index
        {
            get { return _hard_monster_index; }
            set { _hard_monster_index = value; }
        }
        private long _next_reset_time;
        /// <summary>
        /// Declared long with TwosComplement, so the full 64-bit range round-trips as a varint.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name=@"next_reset_time", DataFormat = DataFormat.TwosComplement)]
        public long next_reset_time
        {
            get { return _next_reset_time; }
            set { _next_reset_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"ArenaWeekSettle")]
    public class ArenaWeekSettle : IExtensible
    {
        public ArenaWeekSettle() {}
        /// <summary>
        /// protobuf-net writes the enum's integer value with the given data format and maps the
        /// number back onto commdef.ARENA_LEVEL when reading.
        /// </summary>
        private commdef.ARENA_LEVEL _level;
        [ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public commdef.ARENA_LEVEL level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"WorldBossSettle")]
    public class WorldBossSettle : IExtensible
    {
        public WorldBossSettle() {}
        private commdef.WORLD_BOSS_LEVEL _level;
        [ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public commdef.WORLD_BOSS_LEVEL level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Unlike the other two settle messages, this one carries two required int fields, tags 2 and
    /// 3, besides the level.
    /// </summary>
    [Serializable, ProtoContract(Name=@"GuildBattleSettle")]
    public class GuildBattleSettle : IExtensible
    {
        public GuildBattleSettle() {}
        
        private commdef.GUILD_LEVEL _level;
        [ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public commdef.GUILD_LEVEL level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _summon_stone_reward;
        [ProtoMember(2, IsRequired = true, Name=@"summon_stone_reward", DataFormat = DataFormat.TwosComplement)]
        public int summon_stone_reward
        {
            get { return _summon_stone_reward; }
            set { _summon_stone_reward = value; }
        }
        private int _contribution_rate;
        [ProtoMember(3, IsRequired = true, Name=@"contribution_rate", DataFormat = DataFormat.TwosComplement)]
        public int contribution_rate
        {
            get { return _contribution_rate; }
            set { _contribution_rate = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
}
