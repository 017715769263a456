/*
 * Defines protobuf-net message classes that only hold values and expose them through properties,
 * with no logic beyond field access. Each class maps its properties to numbered wire tags through
 * ProtoMember, so the serializer reads and writes fields by tag, not by name. Required fields sit
 * in plain backing fields. Optional ones use a nullable backing field paired with a Specified
 * property and ShouldSerialize/Reset methods, which keeps an absent value distinct from zero or an
 * empty string. Every class keeps an extension object in which protobuf-net holds tags it does not
 * recognise.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace pb.common
{
    /// <summary>
    /// Two required fields at tags 1 and 2, written on every serialization even when they hold 0,
    /// because IsRequired makes protobuf-net write a field that still has its default value;
    /// [Serializable] also exposes the fields, extensionObject included, to formatters that honour
    /// that attribute.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SecretOpenInfo")]
    public class SecretOpenInfo : global::ProtoBuf.IExtensible
    {
        private int _card_template_id;
        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire; renumbering a tag makes
        /// existing payloads decode into the wrong field or fall into the extension data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_template_id
        {
            get { return _card_template_id; }
            set { _card_template_id = value; }
        }
        private long _expired_time;
        /// <summary>
        /// TwosComplement writes a plain varint: small non-negative values take one or two bytes,
        /// while any negative value is sign-extended and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"expired_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long expired_time
        {
            get { return _expired_time; }
            set { _expired_time = value; }
        }
        /// <summary>
        /// Created on demand; during deserialization protobuf-net stores here every field whose tag
        /// this class does not declare, and it writes that data back out, so extra fields from
        /// another sender survive a read and write through this class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference; with createIfMissing false it hands back the field as it stands, which stays
        /// null until something has been stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Progress record with a required target, current value and completion flag plus an optional
    /// expiry; nothing here compares current_value with required_value or derives is_completed, so
    /// whoever fills the message must keep them consistent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"QuestData")]
    public class QuestData : global::ProtoBuf.IExtensible
    {
        private int _quest_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quest_id
        {
            get { return _quest_id; }
            set { _quest_id = value; }
        }

        private int _required_value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"required_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int required_value
        {
            get { return _required_value; }
            set { _required_value = value; }
        }

        /// <summary>
        /// No range is enforced, so current_value may exceed required_value or be negative, the
        /// latter costing ten bytes on the wire.
        /// </summary>
        private int _current_value;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"current_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_value
        {
            get { return _current_value; }
            set { _current_value = value; }
        }

        /// <summary>
        /// Null means the field was never assigned or the payload carried no tag 4; the public
        /// property below hides that and reads as 0.
        /// </summary>
        private long? _expired_utc;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"expired_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long expired_utc
        {
            // An unset expiry and an expiry of 0 both read as 0 here, so code that must tell them
            // apart has to check expired_utcSpecified first.
            get { return _expired_utc ?? default(long); }
            // Any assignment, including 0, marks the field present and makes it serialize.
            set { _expired_utc = value; }
        }

        /// <summary>
        /// Kept out of XML serialization and hidden from property grids, because it is a flag about
        /// the field rather than data of its own.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool expired_utcSpecified
        {
            get { return _expired_utc != null; }
            // Acts only when the request changes the state: true on an unset field stores the
            // getter's fallback, so null becomes 0; false on a set field clears it back to null
            // and drops the value; asking for the state it already has does nothing, so true on a
            // stored 1234 leaves 1234.
            set { if (value == (_expired_utc == null))_expired_utc = value ? this.expired_utc : (long?)null; }
        }

        /// <summary>
        /// protobuf-net finds ShouldSerialize followed by the property name by convention and skips
        /// tag 4 when this returns false; renaming either member silently breaks the pairing and
        /// the field is then always written.
        /// </summary>
        private bool ShouldSerializeexpired_utc() { return expired_utcSpecified; }
        /// <summary>
        /// Reset followed by the property name is the ComponentModel convention for restoring a
        /// default; here it returns the field to the unset state.
        /// </summary>
        private void Resetexpired_utc() { expired_utcSpecified = false; }

        private bool _is_completed;
        /// <summary>
        /// A bool in Default format is written as a varint holding 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"is_completed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_completed
        {
            get { return _is_completed; }
            set { _is_completed = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as QuestData without the expiry, so is_completed sits at tag 4 here instead of 5;
    /// tags are numbered per message, so equal numbers in different classes are unrelated.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchievementData")]
    public class AchievementData : global::ProtoBuf.IExtensible
    {
        private int _achievement_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int achievement_id
        {
            get { return _achievement_id; }
            set { _achievement_id = value; }
        }

        private int _required_value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"required_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int required_value
        {
            get { return _required_value; }
            set { _required_value = value; }
        }

        private int _current_value;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"current_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_value
        {
            get { return _current_value; }
            set { _current_value = value; }
        }

        private bool _is_completed;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"is_completed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_completed
        {
            get { return _is_completed; }
            set { _is_completed = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Groups reward entries under one category; the enum is written as its integer value, so
    /// changing the numeric values of commdef.EVOLVE_CATEGORY members changes what stored or
    /// in-flight payloads decode to.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CardEvolveReward")]
    public class CardEvolveReward : global::ProtoBuf.IExtensible
    {
        private commdef.EVOLVE_CATEGORY _category;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.EVOLVE_CATEGORY category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// The list is created with the object and never replaced: with no setter, protobuf-net
        /// adds decoded entries to this instance, so deserializing into an object that already has
        /// entries appends to them. Each entry is written as its own length-delimited tag 2 record,
        /// and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CardEvolveRewardInfo> _reward_info = new global::System.Collections.Generic.List<CardEvolveRewardInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"reward_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CardEvolveRewardInfo> reward_info
        {
            get { return _reward_info; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One reward entry whose six fields are all required, so expire_utc is sent even when 0,
    /// unlike the optional expiry fields elsewhere in this file that can be absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CardEvolveRewardInfo")]
    public class CardEvolveRewardInfo : global::ProtoBuf.IExtensible
    {
        private bool _is_new;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"is_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_new
        {
            get { return _is_new; }
            set { _is_new = value; }
        }

        private int _card_template_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_template_id
        {
            get { return _card_template_id; }
            set { _card_template_id = value; }
        }

        private int _star;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private bool _awakened;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool awakened
        {
            get { return _awakened; }
            set { _awakened = value; }
        }

        /// <summary>
        /// day and expire_utc are independent fields; nothing here derives one from the other or
        /// checks that they agree.
        /// </summary>
        private int _day;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        private long _expire_utc;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"expire_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long expire_utc
        {
            get { return _expire_utc; }
            set { _expire_utc = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a single optional expiry; with expired_utc unset and no extension data the message
    /// serializes to zero bytes, and reading those bytes back leaves expired_utcSpecified false.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DoubleExpTime")]
    public class DoubleExpTime : global::ProtoBuf.IExtensible
    {
        private long? _expired_utc;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"expired_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long expired_utc
        {
            get { return _expired_utc ?? default(long); }
            set { _expired_utc = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool expired_utcSpecified
        {
            get { return _expired_utc != null; }
            // Same rule as the other Specified setters: true on an unset field stores 0, false
            // discards whatever value was held.
            set { if (value == (_expired_utc == null))_expired_utc = value ? this.expired_utc : (long?)null; }
        }

        private bool ShouldSerializeexpired_utc() { return expired_utcSpecified; }
        private void Resetexpired_utc() { expired_utcSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// slot and current_buy_times are always sent; refresh_utc is sent only after it has been
    /// assigned or its Specified flag set to true.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ShopSlotInfo")]
    public class ShopSlotInfo : global::ProtoBuf.IExtensible
    {
        private int _slot;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// A plain counter with no upper bound checked here; it is written even when 0.
        /// </summary>
        private int _current_buy_times;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"current_buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_buy_times
        {
            get { return _current_buy_times; }
            set { _current_buy_times = value; }
        }

        private long? _refresh_utc;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"refresh_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long refresh_utc
        {
            get { return _refresh_utc ?? default(long); }
            set { _refresh_utc = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool refresh_utcSpecified
        {
            get { return _refresh_utc != null; }
            // Setting refresh_utcSpecified to false on a slot holding, say, 500 discards the 500,
            // and setting it true again afterwards brings back 0, not 500.
            set { if (value == (_refresh_utc == null))_refresh_utc = value ? this.refresh_utc : (long?)null; }
        }

        private bool ShouldSerializerefresh_utc() { return refresh_utcSpecified; }
        private void Resetrefresh_utc() { refresh_utcSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs an id with a level, both required; no range is enforced, so zero or negative levels
    /// pass through unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TechInfo")]
    public class TechInfo : global::ProtoBuf.IExtensible
    {
        private int _tech_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int tech_id
        {
            get { return _tech_id; }
            set { _tech_id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A required state plus four optional times, each tracked on its own: any subset of start,
    /// end, settle and prepare can be present, and an absent one reads as 0 through its property. A
    /// payload carrying only tags 1 and 5 leaves start_timeSpecified, end_timeSpecified and
    /// settle_timeSpecified false while prepare_timeSpecified is true. No order between the four
    /// times is checked.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldBossInfo")]
    public class WorldBossInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// state is required while the times are not, so a receiver can always read the state but
        /// must check each Specified flag before relying on a time.
        /// </summary>
        private commdef.WORLD_BOSS_STATE _state;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.WORLD_BOSS_STATE state
        {
            get { return _state; }
            set { _state = value; }
        }

        private long? _start_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long start_time
        {
            get { return _start_time ?? default(long); }
            set { _start_time = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool start_timeSpecified
        {
            get { return _start_time != null; }
            set { if (value == (_start_time == null))_start_time = value ? this.start_time : (long?)null; }
        }

        private bool ShouldSerializestart_time() { return start_timeSpecified; }
        private void Resetstart_time() { start_timeSpecified = false; }

        private long? _end_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long end_time
        {
            get { return _end_time ?? default(long); }
            set { _end_time = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool end_timeSpecified
        {
            get { return _end_time != null; }
            set { if (value == (_end_time == null))_end_time = value ? this.end_time : (long?)null; }
        }

        private bool ShouldSerializeend_time() { return end_timeSpecified; }
        private void Resetend_time() { end_timeSpecified = false; }

        private long? _settle_time;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"settle_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long settle_time
        {
            get { return _settle_time ?? default(long); }
            set { _settle_time = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool settle_timeSpecified
        {
            get { return _settle_time != null; }
            // Setting settle_timeSpecified to false is the only way back to absent; assigning
            // settle_time = 0 keeps the field present and sends a zero.
            set { if (value == (_settle_time == null))_settle_time = value ? this.settle_time : (long?)null; }
        }

        private bool ShouldSerializesettle_time() { return settle_timeSpecified; }
        private void Resetsettle_time() { settle_timeSpecified = false; }

        private long? _prepare_time;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"prepare_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long prepare_time
        {
            get { return _prepare_time ?? default(long); }
            set { _prepare_time = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool prepare_timeSpecified
        {
            get { return _prepare_time != null; }
            set { if (value == (_prepare_time == null))_prepare_time = value ? this.prepare_time : (long?)null; }
        }

        private bool ShouldSerializeprepare_time() { return prepare_timeSpecified; }
        private void Resetprepare_time() { prepare_timeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Summary row for a guild; its three strings are required, so each is written on every
    /// serialization, an empty one as a zero-length field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RecommendGuild")]
    public class RecommendGuild : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A signed 64-bit id written as a varint; large positive ids take up to nine bytes and
        /// negative ones ten.
        /// </summary>
        private long _guild_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }

        private string _guild_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }

        private int _member_count;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"member_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int member_count
        {
            get { return _member_count; }
            set { _member_count = value; }
        }

        private string _guild_introduction;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"guild_introduction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_introduction
        {
            get { return _guild_introduction; }
            set { _guild_introduction = value; }
        }

        private string _leader_name;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"leader_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string leader_name
        {
            get { return _leader_name; }
            set { _leader_name = value; }
        }

        private int _leader_level;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"leader_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int leader_level
        {
            get { return _leader_level; }
            set { _leader_level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Fuller guild record than RecommendGuild with different tag numbers (guild_introduction is
    /// tag 4 there and tag 6 here), so a payload of one class cannot be read as the other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GuildInfo")]
    public class GuildInfo : global::ProtoBuf.IExtensible
    {
        private long _guild_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }

        private string _guild_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }

        /// <summary>
        /// The enum travels as its integer value, so the wire meaning depends on the numeric values
        /// in commdef.GUILD_LEVEL.
        /// </summary>
        private commdef.GUILD_LEVEL _guild_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"guild_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.GUILD_LEVEL guild_level
        {
            get { return _guild_level; }
            set { _guild_level = value; }
        }

        private int _guild_score;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"guild_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int guild_score
        {
            get { return _guild_score; }
            set { _guild_score = value; }
        }

        private int _guild_rank;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"guild_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int guild_rank
        {
            get { return _guild_rank; }
            set { _guild_rank = value; }
        }

        private string _guild_introduction;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"guild_introduction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_introduction
        {
            get { return _guild_introduction; }
            set { _guild_introduction = value; }
        }

        private string _guild_notice;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"guild_notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guild_notice
        {
            // An unset notice reads as an empty string, never null, so the value alone cannot tell
            // an absent notice from an empty one; guild_noticeSpecified does.
            get { return _guild_notice ?? string.Empty; }
            // Assigning null clears the field back to unset, since null in the backing field is
            // what marks it absent.
            set { _guild_notice = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool guild_noticeSpecified
        {
            get { return _guild_notice != null; }
            // Setting the flag true on an unset notice stores string.Empty, which then serializes
            // as a present but zero-length tag 7; setting it false drops any stored text.
            set { if (value == (_guild_notice == null))_guild_notice = value ? this.guild_notice : (string)null; }
        }

        private bool ShouldSerializeguild_notice() { return guild_noticeSpecified; }
        private void Resetguild_notice() { guild_noticeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same fields as GuildMemberInfo except that GuildMemberInfo inserts position at tag 4 and
    /// shifts every later tag up by one, so the two classes cannot decode each other's payloads.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GuildRequestInfo")]
    public class GuildRequestInfo : global::ProtoBuf.IExtensible
    {
        private long _user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private string _user_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        private int _user_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"user_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }

        private int _arena_score;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"arena_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int arena_score
        {
            get { return _arena_score; }
            set { _arena_score = value; }
        }

        private commdef.ARENA_LEVEL _arena_level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"arena_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.ARENA_LEVEL arena_level
        {
            get { return _arena_level; }
            set { _arena_level = value; }
        }

        private bool _is_online;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"is_online", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_online
        {
            get { return _is_online; }
            set { _is_online = value; }
        }

        /// <summary>
        /// Required like is_online, so an online user still carries a recent_login_utc, sent as 0
        /// if it was never set.
        /// </summary>
        private long _recent_login_utc;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"recent_login_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long recent_login_utc
        {
            get { return _recent_login_utc; }
            set { _recent_login_utc = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Per-member record; position is an enum written by numeric value, and nothing here enforces
    /// uniqueness of user_id across a list of members.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GuildMemberInfo")]
    public class GuildMemberInfo : global::ProtoBuf.IExtensible
    {
        private long _user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private string _user_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        private int _user_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"user_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }

        private commdef.GUILD_POSITION _position;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.GUILD_POSITION position
        {
            get { return _position; }
            set { _position = value; }
        }

        private int _arena_score;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"arena_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int arena_score
        {
            get { return _arena_score; }
            set { _arena_score = value; }
        }

        private commdef.ARENA_LEVEL _arena_level;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"arena_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.ARENA_LEVEL arena_level
        {
            get { return _arena_level; }
            set { _arena_level = value; }
        }

        private bool _is_online;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"is_online", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_online
        {
            get { return _is_online; }
            set { _is_online = value; }
        }

        private long _recent_login_utc;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"recent_login_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long recent_login_utc
        {
            get { return _recent_login_utc; }
            set { _recent_login_utc = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
