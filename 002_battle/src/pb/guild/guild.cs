/*
 * Declares the protobuf-net contracts for the guild battle messages. Each class only holds data,
 * and the library reads and writes it by its ProtoMember tag numbers, so those numbers fix the
 * wire layout, not the property names or the order of declaration. Required members are written
 * every time, even at their default value. Optional scalars live in nullable backing fields, and
 * their null state decides, through the matching Specified property and ShouldSerialize method,
 * whether they are written at all. Repeated members are read-only lists that the deserializer
 * fills in place. Every class implements IExtensible, so fields whose tags it does not know are
 * kept in its extension object and survive being serialized again.
 */
using pb.common;
using pb;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace pb.guild{
	/// <summary>
	/// Has no fields, so it serializes to an empty body unless unknown fields were captured into
	/// its extension object; its meaning comes from its type alone.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GET_BATTLE_INFO")]
	public class C_GET_BATTLE_INFO : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds wire fields that match no ProtoMember tag; it stays null until protobuf-net asks
		/// for it with createIfMissing set to true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Explicit interface implementation, so it does not show on the public surface;
		/// Extensible.GetExtensionObject allocates the store into the ref field only when
		/// createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Mixes required members, which are always written, with optional ones whose presence is
	/// tracked on its own; tags 1 to 8 must stay as they are for both sides to agree.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_BATTLE_INFO")]
	public class S_GET_BATTLE_INFO : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Backing fields use plain types for required members, nullable types for optional scalars
		/// where null means absent, and a reference for the nested message.
		/// </summary>
		private global::commdef.GUILD_BATTLE_STATE _state;
		private BattleInfo _battle_info = null;
		/// <summary>
		/// Null means the value was not received and will not be sent; the public getter hides this
		/// by returning 0.
		/// </summary>
		private long? _settle_expire_time = null;
		private long? _enroll_expire_time = null;
		private bool _is_enrolled;
		private int _battle_chance;
		private long _next_battle_chance_utc;
		private int _base_defenser;
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// TwosComplement writes the enum as a plain varint, so a negative value would take the
		/// full ten bytes; IsRequired makes it present even at 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::commdef.GUILD_BATTLE_STATE state
		{
			get { return _state; }
			set { _state = value; }
		}
		
		/// <summary>
		/// DefaultValue(null) marks null as the default, so a null battle_info is not written, and
		/// on read it stays null when tag 2 is missing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battle_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public BattleInfo battle_info
		{
			get { return _battle_info; }
			set { _battle_info = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"settle_expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long settle_expire_time
		{
			// Returns 0 when unset, so a stored 0 and an absent value cannot be told apart without
			// checking settle_expire_timeSpecified.
			get { return _settle_expire_time ?? default(long); }
			// Any assignment, including 0, makes the field present, so it will be serialized.
			set { _settle_expire_time = value; }
		}
		/// <summary>
		/// XmlIgnore stops XmlSerializer from writing this flag as an element of its own, and
		/// Browsable(false) hides it from property grids.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool settle_expire_timeSpecified
		{
			get { return _settle_expire_time != null; }
			// Acts only when the requested state differs from the current one. If the field is
			// null, setting true stores the getter's 0, so the field becomes present with value 0.
			// If the field holds 42, setting false clears it to null. Setting true while 42 is
			// present leaves 42 alone.
			set { if (value == (_settle_expire_time == null)) _settle_expire_time = value ? this.settle_expire_time : (long?)null; }
		}
		/// <summary>
		/// protobuf-net looks this method up by name and skips the member when it returns false;
		/// this is what keeps unset optional values off the wire.
		/// </summary>
		private bool ShouldSerializesettle_expire_time() { return settle_expire_timeSpecified; }
		/// <summary>
		/// Reset plus the member name is the component model convention for restoring a default;
		/// here it clears presence rather than storing 0.
		/// </summary>
		private void Resetsettle_expire_time() { settle_expire_timeSpecified = false; }
		
		/// <summary>
		/// Same optional pattern as settle_expire_time but under tag 4; the two values are
		/// independent, so either, both or neither may be present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enroll_expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long enroll_expire_time
		{
			get { return _enroll_expire_time ?? default(long); }
			set { _enroll_expire_time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool enroll_expire_timeSpecified
		{
			get { return _enroll_expire_time != null; }
			set { if (value == (_enroll_expire_time == null)) _enroll_expire_time = value ? this.enroll_expire_time : (long?)null; }
		}
		private bool ShouldSerializeenroll_expire_time() { return enroll_expire_timeSpecified; }
		private void Resetenroll_expire_time() { enroll_expire_timeSpecified = false; }
		
		/// <summary>
		/// A required bool in the default format, written as a varint 0 or 1 on every message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"is_enrolled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_enrolled
		{
			get { return _is_enrolled; }
			set { _is_enrolled = value; }
		}
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"battle_chance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battle_chance
		{
			get { return _battle_chance; }
			set { _battle_chance = value; }
		}
		
		/// <summary>
		/// Required here, unlike the optional member of the same name in S_BATTLE_INFO_UPDATE, so
		/// this reply always carries a value even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"next_battle_chance_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long next_battle_chance_utc
		{
			get { return _next_battle_chance_utc; }
			set { _next_battle_chance_utc = value; }
		}
		
		/// <summary>
		/// Required int; a 0 is still written, because IsRequired bypasses the usual skipping of
		/// default values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"base_defenser", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int base_defenser
		{
			get { return _base_defenser; }
			set { _base_defenser = value; }
		}
		
		/// <summary>
		/// Unknown tags received in this message end up in the extension store instead of being
		/// dropped.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Every member is optional, so an instance can carry any subset of the four values. A reader
	/// that applies values without checking each Specified flag would take absent fields as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_INFO_UPDATE")]
	public class S_BATTLE_INFO_UPDATE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// All four start null, so a freshly built update serializes to an empty body until its
		/// properties are assigned.
		/// </summary>
		private int? _hp_rate_current;
		private int? _self_remain_attack_num;
		private int? _battle_chance;
		private long? _next_battle_chance_utc;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hp_rate_current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp_rate_current
		{
			// Absent reads as 0; hp_rate_currentSpecified is the only way to tell that from a real
			// 0.
			get { return _hp_rate_current ?? default(int); }
			set { _hp_rate_current = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool hp_rate_currentSpecified
		{
			get { return _hp_rate_current != null; }
			// Same presence toggle as the others: setting true on an absent value makes it present
			// as 0, and setting false discards the value held.
			set { if (value == (_hp_rate_current == null)) _hp_rate_current = value ? this.hp_rate_current : (int?)null; }
		}
		/// <summary>
		/// Returning false here is what lets an update omit hp_rate_current entirely.
		/// </summary>
		private bool ShouldSerializehp_rate_current() { return hp_rate_currentSpecified; }
		private void Resethp_rate_current() { hp_rate_currentSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"self_remain_attack_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int self_remain_attack_num
		{
			get { return _self_remain_attack_num ?? default(int); }
			set { _self_remain_attack_num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool self_remain_attack_numSpecified
		{
			get { return _self_remain_attack_num != null; }
			set { if (value == (_self_remain_attack_num == null)) _self_remain_attack_num = value ? this.self_remain_attack_num : (int?)null; }
		}
		private bool ShouldSerializeself_remain_attack_num() { return self_remain_attack_numSpecified; }
		private void Resetself_remain_attack_num() { self_remain_attack_numSpecified = false; }
		
		/// <summary>
		/// Tag numbers are scoped to each message: battle_chance is tag 3 here but tag 6 in
		/// S_GET_BATTLE_INFO, so the two messages cannot be parsed as each other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battle_chance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battle_chance
		{
			get { return _battle_chance ?? default(int); }
			set { _battle_chance = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool battle_chanceSpecified
		{
			get { return _battle_chance != null; }
			set { if (value == (_battle_chance == null)) _battle_chance = value ? this.battle_chance : (int?)null; }
		}
		private bool ShouldSerializebattle_chance() { return battle_chanceSpecified; }
		private void Resetbattle_chance() { battle_chanceSpecified = false; }
		
		/// <summary>
		/// Optional long in plain varint form; absence and 0 differ only through
		/// next_battle_chance_utcSpecified.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"next_battle_chance_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long next_battle_chance_utc
		{
			get { return _next_battle_chance_utc ?? default(long); }
			set { _next_battle_chance_utc = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool next_battle_chance_utcSpecified
		{
			get { return _next_battle_chance_utc != null; }
			set { if (value == (_next_battle_chance_utc == null)) _next_battle_chance_utc = value ? this.next_battle_chance_utc : (long?)null; }
		}
		private bool ShouldSerializenext_battle_chance_utc() { return next_battle_chance_utcSpecified; }
		private void Resetnext_battle_chance_utc() { next_battle_chance_utcSpecified = false; }
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty body, like C_GET_BATTLE_INFO; only its type carries meaning.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_STATE_UPDATE")]
	public class S_BATTLE_STATE_UPDATE : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Names one entry by the required id and reports any subset of four optional values. The bools
	/// are nullable, so an explicit false is sent and differs from a value that was not sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BUILDING_UPDATE")]
	public class S_BUILDING_UPDATE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so id is written even when it is 0.
		/// </summary>
		private long _id;
		private int? _hp_rate;
		private bool? _being_attacked_by_other;
		private bool? _attacked_by_self;
		private bool? _left_from_battle;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp_rate
		{
			get { return _hp_rate ?? default(int); }
			set { _hp_rate = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool hp_rateSpecified
		{
			get { return _hp_rate != null; }
			set { if (value == (_hp_rate == null)) _hp_rate = value ? this.hp_rate : (int?)null; }
		}
		private bool ShouldSerializehp_rate() { return hp_rateSpecified; }
		private void Resethp_rate() { hp_rateSpecified = false; }
		
		/// <summary>
		/// Bool in the default format is a varint 0 or 1; an explicit false is written because the
		/// nullable field is not null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"being_attacked_by_other", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool being_attacked_by_other
		{
			get { return _being_attacked_by_other ?? default(bool); }
			set { _being_attacked_by_other = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool being_attacked_by_otherSpecified
		{
			get { return _being_attacked_by_other != null; }
			// Setting this flag true on an absent bool makes it present as false.
			set { if (value == (_being_attacked_by_other == null)) _being_attacked_by_other = value ? this.being_attacked_by_other : (bool?)null; }
		}
		private bool ShouldSerializebeing_attacked_by_other() { return being_attacked_by_otherSpecified; }
		private void Resetbeing_attacked_by_other() { being_attacked_by_otherSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attacked_by_self", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool attacked_by_self
		{
			get { return _attacked_by_self ?? default(bool); }
			set { _attacked_by_self = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool attacked_by_selfSpecified
		{
			get { return _attacked_by_self != null; }
			set { if (value == (_attacked_by_self == null)) _attacked_by_self = value ? this.attacked_by_self : (bool?)null; }
		}
		private bool ShouldSerializeattacked_by_self() { return attacked_by_selfSpecified; }
		private void Resetattacked_by_self() { attacked_by_selfSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"left_from_battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool left_from_battle
		{
			get { return _left_from_battle ?? default(bool); }
			set { _left_from_battle = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool left_from_battleSpecified
		{
			get { return _left_from_battle != null; }
			// Clearing the flag drops left_from_battle from the output even if it was set to true
			// before.
			set { if (value == (_left_from_battle == null)) _left_from_battle = value ? this.left_from_battle : (bool?)null; }
		}
		private bool ShouldSerializeleft_from_battle() { return left_from_battleSpecified; }
		private void Resetleft_from_battle() { left_from_battleSpecified = false; }
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two repeated FormationInfo lists under tags 1 and 2. Each element is written as its own
	/// length-delimited entry and an empty list writes nothing, so an empty round and a missing
	/// round look the same on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SET_DEFENSE")]
	public class C_SET_DEFENSE : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Readonly and created at construction, so round_1 is never null; callers fill it with
		/// Add, and protobuf-net appends decoded items to this same list rather than replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_1 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.FormationInfo> round_1
		{
			get { return _round_1; }
		}
		/// <summary>
		/// Kept apart from round_1 by its tag; the order of items within each list is kept through
		/// serialization.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_2 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.FormationInfo> round_2
		{
			get { return _round_2; }
		}
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Same members and tags as C_SET_DEFENSE, so the bytes of one deserialize as the other; only
	/// the type differs.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DEFENSE_UPDATE")]
	public class S_DEFENSE_UPDATE : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Deserializing into an instance whose list already has items appends to them, so a reused
		/// instance piles up entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_1 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.FormationInfo> round_1
		{
			get { return _round_1; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_2 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.FormationInfo> round_2
		{
			get { return _round_2; }
		}
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// A reply made of a single required status code.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SET_DEFENSE")]
	public class S_SET_DEFENSE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// On a new instance this holds OK, whose value is 0, so a reply whose code is never
		/// assigned reports success.
		/// </summary>
		private S_SET_DEFENSE.ERROR_CODE _error_code;
		/// <summary>
		/// Nested enum with its own contract; the Value numbers are what travel, so existing
		/// entries must keep their numbers and new ones need unused values.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
            
			[global::ProtoBuf.ProtoEnum(Name=@"CARD_NOT_EXISTS", Value=1)]
			CARD_NOT_EXISTS = 1,
            
			[global::ProtoBuf.ProtoEnum(Name=@"CARD_ID_DUPLICATION", Value=2)]
			CARD_ID_DUPLICATION = 2,
            
			[global::ProtoBuf.ProtoEnum(Name=@"SAME_CARD", Value=3)]
			SAME_CARD = 3,
            
			[global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_CARD", Value=4)]
			MATERIAL_CARD = 4,
            
			[global::ProtoBuf.ProtoEnum(Name=@"WRONG_POSITION", Value=5)]
			WRONG_POSITION = 5,
            
			[global::ProtoBuf.ProtoEnum(Name=@"WRONG_CARD_COUNT", Value=6)]
			WRONG_CARD_COUNT = 6
		}
		
		/// <summary>
		/// Written as a varint of the enum's Value on every message, OK included.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_SET_DEFENSE.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries a list of user ids and nothing else.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_BATTLE_ENROLL")]
	public class C_BATTLE_ENROLL : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private readonly global::System.Collections.Generic.List<long> _defense_users = new global::System.Collections.Generic.List<long>();
        /// <summary>
        /// No IsPacked, so each id is written as its own tag 1 plus a varint; order and duplicates
        /// are kept as given, and a negative id costs ten bytes in TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"defense_users", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> defense_users { get { return _defense_users; } }
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// A status code plus an optional count; the fields are declared in between other members, but
	/// the tags, not the declaration order, decide the layout.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_ENROLL")]
	public class S_BATTLE_ENROLL : global::ProtoBuf.IExtensible
	{
		private S_BATTLE_ENROLL.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			
			/// <summary>
			/// Shares names and numbers with the other ERROR_CODE enums for OK, but each enum is a
			/// distinct type.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
            
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=1)]
			NO_AUTHORITY = 1,
            
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=2)]
			SELF_NOT_IN_GUILD = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"NO_DEFENSE_FORMATION", Value = 3)]
            NO_DEFENSE_FORMATION = 3,

            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_MEMBERS", Value=4)]
			NOT_ENOUGH_MEMBERS = 4,
            
			[global::ProtoBuf.ProtoEnum(Name=@"TOO_MUCH_MEMBERS", Value=5)]
			TOO_MUCH_MEMBERS = 5,
            
			[global::ProtoBuf.ProtoEnum(Name=@"WRONG_TIME", Value=6)]
			WRONG_TIME = 6,
            
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_NOT_EXISTS", Value=7)]
			MEMBER_NOT_EXISTS = 7
		}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_BATTLE_ENROLL.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		/// <summary>
		/// Null unless assigned, so a reply may leave out the count; readers should check
		/// enroll_member_countSpecified before trusting a 0.
		/// </summary>
		private int? _enroll_member_count;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"enroll_member_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int enroll_member_count
		{
			get { return _enroll_member_count ?? default(int); }
			set { _enroll_member_count = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool enroll_member_countSpecified
		{
			get { return _enroll_member_count != null; }
			set { if (value == (_enroll_member_count == null)) _enroll_member_count = value ? this.enroll_member_count : (int?)null; }
		}
		private bool ShouldSerializeenroll_member_count() { return enroll_member_countSpecified; }
		private void Resetenroll_member_count() { enroll_member_countSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields at all; the paired reply below holds an error code and a required auto_renew
	/// flag.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SET_ENROLL_AUTO_RENEW")]
	public class C_SET_ENROLL_AUTO_RENEW : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Both members are required and always written; the nested ERROR_CODE comes after the members,
	/// which C# allows, since the order of members in a class has no effect.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SET_ENROLL_AUTO_RENEW")]
	public class S_SET_ENROLL_AUTO_RENEW : global::ProtoBuf.IExtensible
	{
		private S_SET_ENROLL_AUTO_RENEW.ERROR_CODE _error_code;
		private bool _auto_renew;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_SET_ENROLL_AUTO_RENEW.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		
		/// <summary>
		/// Required bool, so false is written out explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"auto_renew", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool auto_renew
		{
			get { return _auto_renew; }
			set { _auto_renew = value; }
		}
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// Shares OK, NO_AUTHORITY and SELF_NOT_IN_GUILD, with the same numbers, with
		/// S_BATTLE_ENROLL.ERROR_CODE, but the types are distinct, so moving a code between them
		/// needs an explicit cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
            
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=1)]
			NO_AUTHORITY = 1,
            
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=2)]
			SELF_NOT_IN_GUILD = 2,
            
			[global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DEFENSE_MEMBER", Value=3)]
			NOT_ENOUGH_DEFENSE_MEMBER = 3
		}
  
	}
  
	/// <summary>
	/// Per-member record with five required fields, all written every time; it appears as the
	/// repeated element of S_GET_BATTLE_MEMBER.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleMember")]
	public class BattleMember : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Tag numbering starts again in each message, so tag 1 here has no relation to tag 1
		/// elsewhere.
		/// </summary>
		private long _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Three independent bools; nothing in this type stops more than one of them from being
		/// true at once.
		/// </summary>
		private bool _is_defense_placed;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_defense_placed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_defense_placed
		{
			get { return _is_defense_placed; }
			set { _is_defense_placed = value; }
		}
		private bool _is_defenser;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_defenser", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_defenser
		{
			get { return _is_defenser; }
			set { _is_defenser = value; }
		}
		private bool _is_attacker;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_attacker
		{
			get { return _is_attacker; }
			set { _is_attacker = value; }
		}
		/// <summary>
		/// Required int as a plain varint; the type puts no bound on its value.
		/// </summary>
		private int _remain_attack_num;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"remain_attack_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int remain_attack_num
		{
			get { return _remain_attack_num; }
			set { _remain_attack_num = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request body; its type alone identifies it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GET_BATTLE_MEMBER")]
	public class C_GET_BATTLE_MEMBER : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A BattleMember list plus one required flag; an empty list writes nothing for tag 1, while
	/// the flag is always written.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_BATTLE_MEMBER")]
	public class S_GET_BATTLE_MEMBER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly list filled by Add; each BattleMember is nested as a length-delimited
		/// sub-message that carries its own unknown fields.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BattleMember> _battle_member = new global::System.Collections.Generic.List<BattleMember>();
		[global::ProtoBuf.ProtoMember(1, Name=@"battle_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BattleMember> battle_member
		{
			get { return _battle_member; }
		}
		
		private bool _enroll_auto_renew;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enroll_auto_renew", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool enroll_auto_renew
		{
			get { return _enroll_auto_renew; }
			set { _enroll_auto_renew = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
