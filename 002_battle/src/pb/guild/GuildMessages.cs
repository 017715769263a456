/*
 * Defines the protobuf-net message contracts for the guild features: guild and membership updates,
 * join requests, search and recommendation, creating and editing a guild, appointments, disbanding
 * and quitting, formations, battle records, history, ranks, contributions, battle control and
 * settlement, and aid cards. Operations come as C_ and S_ types with the same suffix, such as
 * C_APPLY and S_APPLY. Each S_ type that reports a result declares its own nested ERROR_CODE
 * starting at OK = 0. Data types such as MemberCard, RivalCard, MemberBattleRecord and
 * GuildBattleRecord are carried inside S_ messages as repeated lists.
 */
namespace pb.guild
{
	/// <summary>
	/// One enemy building in a guild fight, owned by the member whose user id is id; hp_rate is its
	/// remaining hp in hundredths of a percent (10000 full, 0 ruined).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Building")]
	public class Building : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Written as a varint long, so any id up to long.MaxValue round-trips unchanged, while a
		/// negative id costs ten bytes on the wire.
		/// </summary>
		private long _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _name;
		/// <summary>
		/// Required string field. It is sent as length-prefixed UTF-8, so the byte length, not the
		/// character count, decides its size on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private global::commdef.ARENA_LEVEL _arena_level;
		/// <summary>
		/// Enum written by its underlying number. Adding members to commdef.ARENA_LEVEL is harmless
		/// here, but renumbering existing members changes what older peers decode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"arena_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::commdef.ARENA_LEVEL arena_level
		{
			get { return _arena_level; }
			set { _arena_level = value; }
		}
		private int _extra_guild_point;
		/// <summary>
		/// Plain required int. This type applies no range or sign rule to it, so any limits on the
		/// bonus belong to the code that fills or reads it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"extra_guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int extra_guild_point
		{
			get { return _extra_guild_point; }
			set { _extra_guild_point = value; }
		}
		private int _hp_rate;
		/// <summary>
		/// As a worked example, 7350 divided by 10000 gives 0.735 of full hp. Nothing here clamps
		/// the value, so a reader that draws a bar should bound it to 0..10000 itself.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"hp_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp_rate
		{
			get { return _hp_rate; }
			set { _hp_rate = value; }
		}
		private bool _being_attacked_by_other;
		/// <summary>
		/// This flag and the two below are required bools. Each is written on every serialisation,
		/// even when false, so a Building always carries all three states explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"being_attacked_by_other", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool being_attacked_by_other
		{
			get { return _being_attacked_by_other; }
			set { _being_attacked_by_other = value; }
		}
		private bool _attacked_by_self;
		/// <summary>
		/// Kept separate from being_attacked_by_other, so both can be true at once. This type does
		/// not relate the two flags in any way.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"attacked_by_self", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool attacked_by_self
		{
			get { return _attacked_by_self; }
			set { _attacked_by_self = value; }
		}
		private bool _left_from_battle;
		/// <summary>
		/// The third status flag. Readers that combine it with hp_rate decide the display
		/// themselves, because this class stores the values without any precedence rule.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"left_from_battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool left_from_battle
		{
			get { return _left_from_battle; }
			set { _left_from_battle = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Holds fields whose tags this Building does not know. They are kept and re-emitted when
		/// the object is serialised again, so a relay can pass newer fields through unchanged.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The player's guild after a change (score, level, introduction, notice).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_INFO_UPDATE")]
	public class S_INFO_UPDATE : global::ProtoBuf.IExtensible
	{
		private pb.common.GuildInfo _guild_info;
		/// <summary>
		/// Required, but the field starts null in a new instance. A sender must set guild_info
		/// before serialising, or the update carries no guild.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public pb.common.GuildInfo guild_info
		{
			get { return _guild_info; }
			set { _guild_info = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Members whose data changed (position, level, online state), as whole records.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MEMBER_UPDATE")]
	public class S_MEMBER_UPDATE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each entry is a complete GuildMemberInfo, not a diff, so a receiver can replace its
		/// stored record for that member wholesale. An empty list encodes to zero bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<pb.common.GuildMemberInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildMemberInfo> guild_member
		{
			get { return _guild_member; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Join requests that were handled or withdrawn, by applicant user id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REMOVE_REQUEST")]
	public class S_REMOVE_REQUEST : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not packed: each user id is written with its own tag-1 header. Duplicates are kept in
		/// order, and nothing here removes them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<long> _user_id = new global::System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(1, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> user_id
		{
			get { return _user_id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields of its own, so its encoding is empty apart from any extension data. Because
	/// protobuf bytes carry no type name, the only signal is which class the outer framing chooses
	/// to decode into.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REMOVE_REQUEST_ALL")]
	public class S_REMOVE_REQUEST_ALL : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// New join requests to the player's guild.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ADD_REQUEST")]
	public class S_ADD_REQUEST : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Appended to the existing list on each read. Reusing one instance for two decodes would
		/// therefore merge both batches of requests rather than replace the first.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.GuildRequestInfo> _guild_request = new global::System.Collections.Generic.List<pb.common.GuildRequestInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"guild_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildRequestInfo> guild_request
		{
			get { return _guild_request; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Members who left the guild, by user id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REMOVE_MEMBER")]
	public class S_REMOVE_MEMBER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Carries only ids, not member records. A receiver has to look each id up in the member
		/// list it already holds to know whom to drop.
		/// </summary>
		private readonly global::System.Collections.Generic.List<long> _user_id = new global::System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(1, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> user_id
		{
			get { return _user_id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Members who joined the guild.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ADD_MEMBER")]
	public class S_ADD_MEMBER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Mirror of S_REMOVE_MEMBER but with full GuildMemberInfo records. New members arrive with
		/// all their data and do not need to be looked up.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<pb.common.GuildMemberInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildMemberInfo> guild_member
		{
			get { return _guild_member; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Single-field message with the guild name to look for. An empty string is a valid wire value,
	/// and S_SEARCH.ERROR_CODE has GUILD_NAME_IS_EMPTY for that case.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SEARCH")]
	public class C_SEARCH : global::ProtoBuf.IExtensible
	{
		private string _guild_name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string guild_name
		{
			get { return _guild_name; }
			set { _guild_name = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SEARCH")]
	public class S_SEARCH : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Nested in S_SEARCH, so S_SEARCH.ERROR_CODE.GUILD_NOT_EXISTS is a separate type from the
		/// identically named member in S_QUERY_GUILD. Even when the numbers match, values are not
		/// interchangeable without a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NOT_EXISTS", Value=1)]
			GUILD_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_IS_EMPTY", Value=2)]
			GUILD_NAME_IS_EMPTY = 2,
		}

		private S_SEARCH.ERROR_CODE _error_code;
		/// <summary>
		/// Required, so OK (0) is still written explicitly instead of being omitted as a default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_SEARCH.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private pb.common.GuildInfo _guild_info = null;
		/// <summary>
		/// Optional sub-message that stays null when tag 2 is absent. Readers should null-check it
		/// whatever error_code says, because this type does not tie the two together.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guild_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.GuildInfo guild_info
		{
			get { return _guild_info; }
			set { _guild_info = value; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<pb.common.GuildMemberInfo>();
		/// <summary>
		/// Member records that come with the search result. When nothing is sent, the list is
		/// simply empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildMemberInfo> guild_member
		{
			get { return _guild_member; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_GUILD")]
	public class C_QUERY_GUILD : global::ProtoBuf.IExtensible
	{
		private long _guild_id;
		/// <summary>
		/// The only input is the numeric guild id. The reply, S_QUERY_GUILD, has the same
		/// guild_info and guild_member shape as S_SEARCH.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long guild_id
		{
			get { return _guild_id; }
			set { _guild_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_GUILD")]
	public class S_QUERY_GUILD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Only two outcomes, OK = 0 and GUILD_NOT_EXISTS = 1. Any other number on the wire is
		/// outside this enum's declared members.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NOT_EXISTS", Value=1)]
			GUILD_NOT_EXISTS = 1,
		}

		private S_QUERY_GUILD.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_QUERY_GUILD.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private pb.common.GuildInfo _guild_info = null;
		/// <summary>
		/// Null by default and left out of the encoding while null. It uses tag 2, as in S_SEARCH,
		/// but the two messages are separate contracts.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guild_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.GuildInfo guild_info
		{
			get { return _guild_info; }
			set { _guild_info = value; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<pb.common.GuildMemberInfo>();
		/// <summary>
		/// Tag 3 repeated field. Like the other lists in this file it is readonly, so callers fill
		/// it with Add and never assign it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildMemberInfo> guild_member
		{
			get { return _guild_member; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty message. Its encoding is zero bytes unless extension data has been attached.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REQUEST_RECOMMEND_GUILD")]
	public class C_REQUEST_RECOMMEND_GUILD : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// applying_guild is null when the player has no pending application.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REQUEST_RECOMMEND_GUILD")]
	public class S_REQUEST_RECOMMEND_GUILD : global::ProtoBuf.IExtensible
	{
		private pb.common.RecommendGuild _applying_guild = null;
		/// <summary>
		/// Optional single guild kept apart from the recommend_guild list, so it can be present
		/// even when that list is empty, or missing while the list has entries.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"applying_guild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.RecommendGuild applying_guild
		{
			get { return _applying_guild; }
			set { _applying_guild = value; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.RecommendGuild> _recommend_guild = new global::System.Collections.Generic.List<pb.common.RecommendGuild>();
		/// <summary>
		/// Repeated RecommendGuild entries under tag 2. Order is kept as written, and the contract
		/// does not say whether the applying guild may also appear here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"recommend_guild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.RecommendGuild> recommend_guild
		{
			get { return _recommend_guild; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_APPLY")]
	public class C_APPLY : global::ProtoBuf.IExtensible
	{
		private long _guild_id;
		/// <summary>
		/// Same field layout as C_QUERY_GUILD: one required long id under tag 1. The two are told
		/// apart only by the class chosen to decode the bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long guild_id
		{
			get { return _guild_id; }
			set { _guild_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// cooldown_end_utc is sent with QUIT_GUILD_COOLDOWN.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_APPLY")]
	public class S_APPLY : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Five outcomes from 0 to 4. QUIT_GUILD_COOLDOWN is the one case that the class summary
		/// pairs with cooldown_end_utc.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NOT_EXISTS", Value=1)]
			GUILD_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"IN_GUILD_ALREADY", Value=2)]
			IN_GUILD_ALREADY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"APPLYING_OTHER_GUILD_ALREADY", Value=3)]
			APPLYING_OTHER_GUILD_ALREADY = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"QUIT_GUILD_COOLDOWN", Value=4)]
			QUIT_GUILD_COOLDOWN = 4,
		}

		private S_APPLY.ERROR_CODE _error_code;
		/// <summary>
		/// Required result code. Read it first, because applying_guild and cooldown_end_utc are
		/// optional and may be absent for any code.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_APPLY.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private pb.common.RecommendGuild _applying_guild = null;
		/// <summary>
		/// Optional RecommendGuild that stays null when tag 2 is not sent. It is independent of
		/// cooldown_end_utc, so a reply can carry either, both or neither.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"applying_guild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.RecommendGuild applying_guild
		{
			get { return _applying_guild; }
			set { _applying_guild = value; }
		}
		/// <summary>
		/// Nullable backing field. null means the field was never set or received, which is
		/// different from a received value of 0.
		/// </summary>
		private long? _cooldown_end_utc;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cooldown_end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long cooldown_end_utc
		{
			// Returns 0 when nothing was set, so reading this property alone cannot tell a missing
			// cooldown from a real 0. Check cooldown_end_utcSpecified for that.
			get { return _cooldown_end_utc ?? default(long); }
			// Any assignment, including 0, stores a non-null value and so marks the field as
			// present. For example, assigning 0 makes cooldown_end_utcSpecified true and puts tag
			// 3 with value 0 on the wire.
			set { _cooldown_end_utc = value; }
		}
		/// <summary>
		/// Hidden from XmlSerializer and property grids, so this presence flag never appears there
		/// as a data member of its own.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool cooldown_end_utcSpecified
		{
			// True exactly when a value has been assigned or decoded.
			get { return _cooldown_end_utc != null; }
			// Acts only when the request differs from the current state. Setting true while null
			// stores this.cooldown_end_utc, which is 0 at that moment, so the field becomes
			// present with 0. Setting false while a value is held clears it to null. Setting true
			// while already present, or false while already absent, leaves it unchanged.
			set { if (value == (_cooldown_end_utc == null)) _cooldown_end_utc = value ? this.cooldown_end_utc : (long?)null; }
		}
		/// <summary>
		/// protobuf-net looks up ShouldSerialize members by name and calls this one to decide
		/// whether tag 3 is written, so an unset cooldown is left off the wire entirely.
		/// </summary>
		private bool ShouldSerializecooldown_end_utc() { return cooldown_end_utcSpecified; }
		/// <summary>
		/// Found by name in the same way. It clears presence by setting the flag to false, which
		/// turns the backing field back to null.
		/// </summary>
		private void Resetcooldown_end_utc() { cooldown_end_utcSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Request with no fields. The matching S_CANCEL_APPLY below is empty as well and has no
	/// ERROR_CODE, so its arrival is the whole answer.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_CANCEL_APPLY")]
	public class C_CANCEL_APPLY : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries no result code, unlike most S_ types here. A receiver cannot learn from this message
	/// whether anything was actually cancelled.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CANCEL_APPLY")]
	public class S_CANCEL_APPLY : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_MAKE_GUILD")]
	public class C_MAKE_GUILD : global::ProtoBuf.IExtensible
	{
		private string _name;
		/// <summary>
		/// Both name and introduction are required strings. S_MAKE_GUILD reports empty values
		/// through GUILD_NAME_IS_EMPTY and INTRODUCTION_IS_EMPTY rather than by any check in this
		/// class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _introduction;
		/// <summary>
		/// Tag 2. Its length is not limited by this type; S_MAKE_GUILD has no CHARACTER_LIMIT code,
		/// unlike S_MODIFY_INTRODUCTION.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"introduction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string introduction
		{
			get { return _introduction; }
			set { _introduction = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MAKE_GUILD")]
	public class S_MAKE_GUILD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Seven outcomes, 0 to 6. Here IN_GUILD_ALREADY is 3, while in S_APPLY it is 2, so these
		/// codes must always be read against their own enclosing type.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
			NOT_ENOUGH_GOLD = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"USER_LEVEL_LIMIT", Value=2)]
			USER_LEVEL_LIMIT = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"IN_GUILD_ALREADY", Value=3)]
			IN_GUILD_ALREADY = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_EXISTED", Value=4)]
			GUILD_NAME_EXISTED = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"GUILD_NAME_IS_EMPTY", Value=5)]
			GUILD_NAME_IS_EMPTY = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"INTRODUCTION_IS_EMPTY", Value=6)]
			INTRODUCTION_IS_EMPTY = 6,
		}

		private S_MAKE_GUILD.ERROR_CODE _error_code;
		/// <summary>
		/// The reply carries only this code. No guild data comes with success, and this file does
		/// not show what follows an OK.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_MAKE_GUILD.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_MODIFY_INTRODUCTION")]
	public class C_MODIFY_INTRODUCTION : global::ProtoBuf.IExtensible
	{
		private string _introduction;
		/// <summary>
		/// The whole new text, not an edit against the old one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"introduction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string introduction
		{
			get { return _introduction; }
			set { _introduction = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MODIFY_INTRODUCTION")]
	public class S_MODIFY_INTRODUCTION : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// CHARACTER_LIMIT, NO_AUTHORITY and SELF_NOT_IN_GUILD have the same numbers (1 to 3) as in
		/// S_MODIFY_NOTICE. Only value 4 differs: INTRODUCTION_IS_EMPTY here and NOTICE_IS_EMPTY
		/// there.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"CHARACTER_LIMIT", Value=1)]
			CHARACTER_LIMIT = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=3)]
			SELF_NOT_IN_GUILD = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"INTRODUCTION_IS_EMPTY", Value=4)]
			INTRODUCTION_IS_EMPTY = 4,
		}

		private S_MODIFY_INTRODUCTION.ERROR_CODE _error_code;
		/// <summary>
		/// Required code, with no echo of the text. A caller that wants to show the accepted
		/// introduction has to keep what it sent, or wait for a later S_INFO_UPDATE.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_MODIFY_INTRODUCTION.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_MODIFY_NOTICE")]
	public class C_MODIFY_NOTICE : global::ProtoBuf.IExtensible
	{
		private string _notice;
		/// <summary>
		/// Same one-string shape as C_MODIFY_INTRODUCTION, but it is a separate contract, so the
		/// two cannot be swapped at the call site.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string notice
		{
			get { return _notice; }
			set { _notice = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MODIFY_NOTICE")]
	public class S_MODIFY_NOTICE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Five outcomes, 0 to 4. See S_MODIFY_INTRODUCTION for which numbers the two enums share.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"CHARACTER_LIMIT", Value=1)]
			CHARACTER_LIMIT = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=3)]
			SELF_NOT_IN_GUILD = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"NOTICE_IS_EMPTY", Value=4)]
			NOTICE_IS_EMPTY = 4,
		}

		private S_MODIFY_NOTICE.ERROR_CODE _error_code;
		/// <summary>
		/// Only the outcome is returned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_MODIFY_NOTICE.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REFUSE_REQUEST")]
	public class C_REFUSE_REQUEST : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// Refuses one applicant, chosen by user id. C_REFUSE_REQUEST_ALL below has no fields and
		/// covers every pending request at once.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REFUSE_REQUEST")]
	public class S_REFUSE_REQUEST : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three outcomes. There is no code for an id that has no pending request, so this enum
		/// offers no way to report that case.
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
		}

		private S_REFUSE_REQUEST.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_REFUSE_REQUEST.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty message. Its only content is the choice of type.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REFUSE_REQUEST_ALL")]
	public class C_REFUSE_REQUEST_ALL : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REFUSE_REQUEST_ALL")]
	public class S_REFUSE_REQUEST_ALL : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same three codes and numbers as S_REFUSE_REQUEST, but declared as a separate nested
		/// enum.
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
		}

		private S_REFUSE_REQUEST_ALL.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_REFUSE_REQUEST_ALL.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_AGREE_REQUEST")]
	public class C_AGREE_REQUEST : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// One applicant id per message. Accepting several applicants means sending several of
		/// these.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AGREE_REQUEST")]
	public class S_AGREE_REQUEST : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Adds MEMBER_FULL = 3 to the codes of the refuse replies. OK, NO_AUTHORITY and
		/// SELF_NOT_IN_GUILD keep numbers 0 to 2 as in S_REFUSE_REQUEST.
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
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_FULL", Value=3)]
			MEMBER_FULL = 3,
		}

		private S_AGREE_REQUEST.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_AGREE_REQUEST.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_DELETE_MEMBER")]
	public class C_DELETE_MEMBER : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// The id of the member to remove. Removing oneself is a reported outcome (DELETE_SELF) in
		/// S_DELETE_MEMBER, not something this class prevents.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DELETE_MEMBER")]
	public class S_DELETE_MEMBER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// In this enum SELF_NOT_IN_GUILD is 4, while it is 2 in S_REFUSE_REQUEST and 3 in
		/// S_MODIFY_NOTICE. A shared handler that switches on raw ints would mix these codes up.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_NOT_EXISTS", Value=1)]
			MEMBER_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"DELETE_SELF", Value=3)]
			DELETE_SELF = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=4)]
			SELF_NOT_IN_GUILD = 4,
		}

		private S_DELETE_MEMBER.ERROR_CODE _error_code;
		/// <summary>
		/// Required, and it is the only field: the removed member's id is not echoed back.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_DELETE_MEMBER.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_APPOINT_LEADER")]
	public class C_APPOINT_LEADER : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// One target user id. The reply returns the leader's name, not the id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_APPOINT_LEADER")]
	public class S_APPOINT_LEADER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Mirrors S_DELETE_MEMBER's layout, with APPOINT_SELF = 3 in the place of DELETE_SELF.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_NOT_EXISTS", Value=1)]
			MEMBER_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"APPOINT_SELF", Value=3)]
			APPOINT_SELF = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=4)]
			SELF_NOT_IN_GUILD = 4,
		}

		private S_APPOINT_LEADER.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_APPOINT_LEADER.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private string _leader_name;
		/// <summary>
		/// Required string written even on failure codes, where it may be empty. Its content for
		/// non-OK results is not fixed by this type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"leader_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string leader_name
		{
			get { return _leader_name; }
			set { _leader_name = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The whole set of vice leaders; an empty list dismisses them all.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_APPOINT_VICE_LEADER")]
	public class C_APPOINT_VICE_LEADER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not packed, each id under its own tag 1. An empty list writes no tag at all, so the
		/// message encodes to zero bytes and arrives as an empty list, which the summary defines as
		/// dismissing everyone. Duplicate ids are kept as sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<long> _user_id = new global::System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(1, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> user_id
		{
			get { return _user_id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_APPOINT_VICE_LEADER")]
	public class S_APPOINT_VICE_LEADER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Six outcomes, 0 to 5. It adds VICE_LEADER_COUNT_LIMIT = 4, which moves SELF_NOT_IN_GUILD
		/// to 5 here.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_NOT_EXISTS", Value=1)]
			MEMBER_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"APPOINT_SELF", Value=3)]
			APPOINT_SELF = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"VICE_LEADER_COUNT_LIMIT", Value=4)]
			VICE_LEADER_COUNT_LIMIT = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=5)]
			SELF_NOT_IN_GUILD = 5,
		}

		private S_APPOINT_VICE_LEADER.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_APPOINT_VICE_LEADER.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private readonly global::System.Collections.Generic.List<string> _vice_leader_name = new global::System.Collections.Generic.List<string>();
		/// <summary>
		/// A list of names, not ids, so it can only be matched to C_APPOINT_VICE_LEADER.user_id
		/// through member records held elsewhere. Its order is not stated to follow the request.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"vice_leader_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> vice_leader_name
		{
			get { return _vice_leader_name; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request. Which guild is meant is not carried in the message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_DISBAND")]
	public class C_DISBAND : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DISBAND")]
	public class S_DISBAND : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// OTHER_MEMBER_EXISTS = 1 is the first failure code here, ahead of the authority and
		/// membership codes.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"OTHER_MEMBER_EXISTS", Value=1)]
			OTHER_MEMBER_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=3)]
			SELF_NOT_IN_GUILD = 3,
		}

		private S_DISBAND.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_DISBAND.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request with no guild id. The S_QUIT reply lists IS_LEADER and SELF_NOT_IN_GUILD as
	/// its failure cases.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUIT")]
	public class C_QUIT : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUIT")]
	public class S_QUIT : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three outcomes. IS_LEADER is 1 here, and no other enum in this file defines that name.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"IS_LEADER", Value=1)]
			IS_LEADER = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=2)]
			SELF_NOT_IN_GUILD = 2,
		}

		private S_QUIT.ERROR_CODE _error_code;
		/// <summary>
		/// Only the code is returned. The summaries in this file describe S_LEAVE_GUILD separately
		/// as the message for no longer being in a guild.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_QUIT.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The player joined or made a guild: the guild, all its members and its pending requests.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ENTER_GUILD")]
	public class S_ENTER_GUILD : global::ProtoBuf.IExtensible
	{
		private pb.common.GuildInfo _guild_info;
		/// <summary>
		/// Required sub-message, null until assigned. The two lists below start empty and are
		/// filled by Add or by deserialisation.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public pb.common.GuildInfo guild_info
		{
			get { return _guild_info; }
			set { _guild_info = value; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<pb.common.GuildMemberInfo>();
		/// <summary>
		/// The full member list under tag 2. Its records share the GuildMemberInfo type used by
		/// S_ADD_MEMBER and S_MEMBER_UPDATE.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildMemberInfo> guild_member
		{
			get { return _guild_member; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.GuildRequestInfo> _guild_request = new global::System.Collections.Generic.List<pb.common.GuildRequestInfo>();
		/// <summary>
		/// Pending requests under tag 3, using the same GuildRequestInfo type as S_ADD_REQUEST.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"guild_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.GuildRequestInfo> guild_request
		{
			get { return _guild_request; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The player is no longer in a guild (quit, removed or disbanded).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_LEAVE_GUILD")]
	public class S_LEAVE_GUILD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// No fields. The type alone says the player has left, and no reason code is carried.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberCard")]
	public class MemberCard : global::ProtoBuf.IExtensible
	{
		private int _position_number;
		/// <summary>
		/// The first five tags (position, template, star, awakened, level) match RivalCard field
		/// for field. The richer data sits in tags 6 to 9.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int position_number
		{
			get { return _position_number; }
			set { _position_number = value; }
		}
		private int _template_id;
		/// <summary>
		/// A required int that refers to a card template defined outside this file.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private bool _awakened;
		/// <summary>
		/// Required bool, so false is written explicitly and an unawakened card still carries tag
		/// 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool awakened
		{
			get { return _awakened; }
			set { _awakened = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private pb.common.CardAttr _base_attr = null;
		/// <summary>
		/// Optional CardAttr that stays null when tag 6 is absent. Any code that adds base and
		/// extra attributes together must null-check both.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"base_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.CardAttr base_attr
		{
			get { return _base_attr; }
			set { _base_attr = value; }
		}
		private pb.common.CardAttr _extra_attr = null;
		/// <summary>
		/// A single CardAttr here, unlike RuneData.extra_attr, which is a list of RuneAttrData. The
		/// names match but the shapes do not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"extra_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.CardAttr extra_attr
		{
			get { return _extra_attr; }
			set { _extra_attr = value; }
		}
		private pb.common.CardSpells _spells = null;
		/// <summary>
		/// Optional spell block under tag 8, null when not sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"spells", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.common.CardSpells spells
		{
			get { return _spells; }
			set { _spells = value; }
		}
		private readonly global::System.Collections.Generic.List<pb.common.Rune> _rune = new global::System.Collections.Generic.List<pb.common.Rune>();
		/// <summary>
		/// Full pb.common.Rune entries. Each may arrive with data null or price left at 0, as the
		/// Rune type allows.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.Rune> rune
		{
			get { return _rune; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_MEMBER_FORMATION")]
	public class C_QUERY_MEMBER_FORMATION : global::ProtoBuf.IExtensible
	{
		private long _member_id;
		/// <summary>
		/// The one input, a member id as a long. S_QUERY_MEMBER_FORMATION can echo it back in its
		/// own optional member_id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"member_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long member_id
		{
			get { return _member_id; }
			set { _member_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_MEMBER_FORMATION")]
	public class S_QUERY_MEMBER_FORMATION : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three outcomes. SELF_NOT_IN_GUILD is 2 here, as in S_REFUSE_REQUEST, and
		/// MEMBER_NOT_EXISTS is 1.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"MEMBER_NOT_EXISTS", Value=1)]
			MEMBER_NOT_EXISTS = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=2)]
			SELF_NOT_IN_GUILD = 2,
		}

		private S_QUERY_MEMBER_FORMATION.ERROR_CODE _error_code;
		/// <summary>
		/// Read this before the rounds: the two card lists may be empty for any code, and this type
		/// does not link them to the result.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_QUERY_MEMBER_FORMATION.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		/// <summary>
		/// Nullable backing for an optional echo of the queried id. null means tag 2 was not
		/// received.
		/// </summary>
		private long? _member_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"member_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long member_id
		{
			// Returns 0 when absent. Check member_idSpecified before treating 0 as an id.
			get { return _member_id ?? default(long); }
			// Any assignment, even 0, marks the field as present and makes it serialised.
			set { _member_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool member_idSpecified
		{
			// Presence flag that is true exactly when the backing field is non-null.
			get { return _member_id != null; }
			// Works like cooldown_end_utcSpecified in S_APPLY: true while absent stores 0 as a
			// present value, false while present clears it, and a request that matches the current
			// state does nothing.
			set { if (value == (_member_id == null)) _member_id = value ? this.member_id : (long?)null; }
		}
		/// <summary>
		/// Called by protobuf-net through its name convention to skip tag 2 when no id is set.
		/// </summary>
		private bool ShouldSerializemember_id() { return member_idSpecified; }
		/// <summary>
		/// Also found by name. It clears member_id back to null.
		/// </summary>
		private void Resetmember_id() { member_idSpecified = false; }
		/// <summary>
		/// Cards of the first round as full MemberCard entries. The list is kept in wire order, and
		/// each card's own position_number places it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MemberCard> _round_1 = new global::System.Collections.Generic.List<MemberCard>();
		[global::ProtoBuf.ProtoMember(3, Name=@"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberCard> round_1
		{
			get { return _round_1; }
		}
		private readonly global::System.Collections.Generic.List<MemberCard> _round_2 = new global::System.Collections.Generic.List<MemberCard>();
		/// <summary>
		/// Second round, in the same shape as round_1 under tag 4. Either list can be empty
		/// independently of the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberCard> round_2
		{
			get { return _round_2; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RivalCard")]
	public class RivalCard : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same tags 1 to 5 as MemberCard. If a MemberCard's bytes are decoded as a RivalCard, tags
		/// 6 to 9 are not lost but land in this object's extension data.
		/// </summary>
		private int _position_number;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int position_number
		{
			get { return _position_number; }
			set { _position_number = value; }
		}
		private int _template_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private bool _awakened;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool awakened
		{
			get { return _awakened; }
			set { _awakened = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Keeps such unknown tags, for example the attribute, spell and rune data of a MemberCard
		/// read as a RivalCard.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_RIVAL_FORMATION")]
	public class C_QUERY_RIVAL_FORMATION : global::ProtoBuf.IExtensible
	{
		private long _rival_id;
		/// <summary>
		/// Single long id of the rival whose formation is requested.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rival_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long rival_id
		{
			get { return _rival_id; }
			set { _rival_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_RIVAL_FORMATION")]
	public class S_QUERY_RIVAL_FORMATION : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Echoes the rival id as a required field, so a receiver can match a reply to its request.
		/// There is no ERROR_CODE in this reply.
		/// </summary>
		private long _rival_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rival_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long rival_id
		{
			get { return _rival_id; }
			set { _rival_id = value; }
		}
		private readonly global::System.Collections.Generic.List<RivalCard> _round_1 = new global::System.Collections.Generic.List<RivalCard>();
		/// <summary>
		/// First-round cards with only the five basic fields. Attributes, spells and runes are not
		/// part of RivalCard.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RivalCard> round_1
		{
			get { return _round_1; }
		}
		private readonly global::System.Collections.Generic.List<RivalCard> _round_2 = new global::System.Collections.Generic.List<RivalCard>();
		/// <summary>
		/// Second round under tag 3. Note the tags: round_1 is 2 and round_2 is 3 here, but 3 and 4
		/// in S_QUERY_MEMBER_FORMATION.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RivalCard> round_2
		{
			get { return _round_2; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberBattleRecord")]
	public class MemberBattleRecord : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Written as the underlying number of commdef.BATTLE_RESULT, which is defined outside this
		/// file.
		/// </summary>
		private global::commdef.BATTLE_RESULT _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::commdef.BATTLE_RESULT result
		{
			get { return _result; }
			set { _result = value; }
		}
		private string _guild_name;
		/// <summary>
		/// The other side's guild name and, below, the member's name and level are carried as plain
		/// values, not ids, so the record stays readable after that guild or member changes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string guild_name
		{
			get { return _guild_name; }
			set { _guild_name = value; }
		}
		private string _name;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _reward_guild_point;
		/// <summary>
		/// Required int points from one battle. MemberContribution.total_reward_guild_point is a
		/// separate field and is not computed from these records here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"reward_guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int reward_guild_point
		{
			get { return _reward_guild_point; }
			set { _reward_guild_point = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_USER_ATTACK_RECORD")]
	public class C_QUERY_USER_ATTACK_RECORD : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// The user whose attack records are requested.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_USER_ATTACK_RECORD")]
	public class S_QUERY_USER_ATTACK_RECORD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Echoes the queried user id, so a reply can be matched even when record is empty.
		/// </summary>
		private long _user_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private readonly global::System.Collections.Generic.List<MemberBattleRecord> _record = new global::System.Collections.Generic.List<MemberBattleRecord>();
		/// <summary>
		/// Records under tag 2 in wire order. This type does not say whether they are sorted by
		/// time.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberBattleRecord> record
		{
			get { return _record; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_USER_DEFENSE_RECORD")]
	public class C_QUERY_USER_DEFENSE_RECORD : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// Same shape as C_QUERY_USER_ATTACK_RECORD. Only the message type tells defence from
		/// attack.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_USER_DEFENSE_RECORD")]
	public class S_QUERY_USER_DEFENSE_RECORD : global::ProtoBuf.IExtensible
	{
		private long _user_id;
		/// <summary>
		/// Required echo of the user id, as in the attack reply.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private readonly global::System.Collections.Generic.List<MemberBattleRecord> _record = new global::System.Collections.Generic.List<MemberBattleRecord>();
		/// <summary>
		/// Defence results reuse MemberBattleRecord, so attack and defence entries look identical
		/// once they are taken out of their message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberBattleRecord> record
		{
			get { return _record; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request. The reply always holds three GuildBattleHistory blocks.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_GUILD_BATTLE_HISTORY")]
	public class C_QUERY_GUILD_BATTLE_HISTORY : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One guild battle rank record (current week, last week or best); rank 0 means unranked.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildBattleHistory")]
	public class GuildBattleHistory : global::ProtoBuf.IExtensible
	{
		private global::commdef.GUILD_LEVEL _guild_level;
		/// <summary>
		/// Enum level for this record, written by its number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::commdef.GUILD_LEVEL guild_level
		{
			get { return _guild_level; }
			set { _guild_level = value; }
		}
		private int _rank;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private int _rank_rate;
		/// <summary>
		/// A required int whose scale is not stated in this type. Treat it as an opaque number
		/// unless the producer defines it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank_rate
		{
			get { return _rank_rate; }
			set { _rank_rate = value; }
		}
		private int _guild_score;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"guild_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int guild_score
		{
			get { return _guild_score; }
			set { _guild_score = value; }
		}
		private int _attack_victory_count;
		/// <summary>
		/// Wins and totals come in pairs for attack and for defence. A win rate is victory / total,
		/// for example 3 / 4 = 0.75. When total is 0 the division must be guarded, because this
		/// type allows zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attack_victory_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack_victory_count
		{
			get { return _attack_victory_count; }
			set { _attack_victory_count = value; }
		}
		private int _total_attack_count;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"total_attack_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_attack_count
		{
			get { return _total_attack_count; }
			set { _total_attack_count = value; }
		}
		private int _defense_victory_count;
		/// <summary>
		/// The defence pair, read the same way as the attack pair above.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"defense_victory_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int defense_victory_count
		{
			get { return _defense_victory_count; }
			set { _defense_victory_count = value; }
		}
		private int _total_defense_count;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"total_defense_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_defense_count
		{
			get { return _total_defense_count; }
			set { _total_defense_count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_GUILD_BATTLE_HISTORY")]
	public class S_QUERY_GUILD_BATTLE_HISTORY : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// All three blocks are required sub-messages but start null in a new instance. A sender
		/// must fill every one before serialising.
		/// </summary>
		private GuildBattleHistory _current_rank;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"current_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public GuildBattleHistory current_rank
		{
			get { return _current_rank; }
			set { _current_rank = value; }
		}
		private GuildBattleHistory _last_week_rank;
		/// <summary>
		/// Last week's record, in the same GuildBattleHistory shape.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"last_week_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public GuildBattleHistory last_week_rank
		{
			get { return _last_week_rank; }
			set { _last_week_rank = value; }
		}
		private GuildBattleHistory _highest_rank;
		/// <summary>
		/// The best record, in the same shape. Which week it came from is not stored.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"highest_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public GuildBattleHistory highest_rank
		{
			get { return _highest_rank; }
			set { _highest_rank = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberRecord")]
	public class MemberRecord : global::ProtoBuf.IExtensible
	{
		private string _member_name;
		/// <summary>
		/// One fight from a guild battle: the member and rival names and levels, the result and a
		/// time. The time is a long whose unit and epoch this type does not fix.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"member_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string member_name
		{
			get { return _member_name; }
			set { _member_name = value; }
		}
		private int _member_level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"member_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int member_level
		{
			get { return _member_level; }
			set { _member_level = value; }
		}
		private string _rival_name;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rival_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rival_name
		{
			get { return _rival_name; }
			set { _rival_name = value; }
		}
		private int _rival_level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rival_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rival_level
		{
			get { return _rival_level; }
			set { _rival_level = value; }
		}
		private global::commdef.BATTLE_RESULT _result;
		/// <summary>
		/// Same commdef.BATTLE_RESULT enum as MemberBattleRecord.result, but at tag 5 here instead
		/// of tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::commdef.BATTLE_RESULT result
		{
			get { return _result; }
			set { _result = value; }
		}
		private long _time;
		/// <summary>
		/// Required long. Sorting or formatting it depends on the unit the sender uses, which is
		/// not stated here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildBattleRecord")]
	public class GuildBattleRecord : global::ProtoBuf.IExtensible
	{
		private string _opponent_guild_name;
		/// <summary>
		/// One record per opposing guild, holding every MemberRecord of that battle in
		/// member_record.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string opponent_guild_name
		{
			get { return _opponent_guild_name; }
			set { _opponent_guild_name = value; }
		}
		private readonly global::System.Collections.Generic.List<MemberRecord> _member_record = new global::System.Collections.Generic.List<MemberRecord>();
		/// <summary>
		/// Repeated MemberRecord entries. An empty list means no fights were recorded for this
		/// opponent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"member_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberRecord> member_record
		{
			get { return _member_record; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_GUILD_ATTACK_RECORD")]
	public class C_QUERY_GUILD_ATTACK_RECORD : global::ProtoBuf.IExtensible
	{
		private long _guild_id;
		/// <summary>
		/// The guild whose attack records are requested, given by a long id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long guild_id
		{
			get { return _guild_id; }
			set { _guild_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_GUILD_ATTACK_RECORD")]
	public class S_QUERY_GUILD_ATTACK_RECORD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// No id echo and no ERROR_CODE. A reply to a query for one guild looks the same as a reply
		/// for any other.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GuildBattleRecord> _record = new global::System.Collections.Generic.List<GuildBattleRecord>();
		[global::ProtoBuf.ProtoMember(1, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GuildBattleRecord> record
		{
			get { return _record; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_GUILD_DEFENSE_RECORD")]
	public class C_QUERY_GUILD_DEFENSE_RECORD : global::ProtoBuf.IExtensible
	{
		private long _guild_id;
		/// <summary>
		/// Defence counterpart of C_QUERY_GUILD_ATTACK_RECORD, with the same single required
		/// guild_id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long guild_id
		{
			get { return _guild_id; }
			set { _guild_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_GUILD_DEFENSE_RECORD")]
	public class S_QUERY_GUILD_DEFENSE_RECORD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Reuses GuildBattleRecord, so attack and defence lists differ only by which message
		/// carries them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GuildBattleRecord> _record = new global::System.Collections.Generic.List<GuildBattleRecord>();
		[global::ProtoBuf.ProtoMember(1, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GuildBattleRecord> record
		{
			get { return _record; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildBattleSummary")]
	public class GuildBattleSummary : global::ProtoBuf.IExtensible
	{
		private string _opponent_guild_name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string opponent_guild_name
		{
			get { return _opponent_guild_name; }
			set { _opponent_guild_name = value; }
		}
		private bool _is_defense;
		/// <summary>
		/// Separates defence from attack inside one list, unlike the record replies, which use
		/// separate messages.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_defense", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_defense
		{
			get { return _is_defense; }
			set { _is_defense = value; }
		}
		private bool _is_victory;
		/// <summary>
		/// Required bool, written even when false, so a loss is always stated explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_victory
		{
			get { return _is_victory; }
			set { _is_victory = value; }
		}
		private int _reward_score;
		/// <summary>
		/// Int score for this battle. Whether losses are sent as negative numbers is not fixed
		/// here; negatives would still decode correctly, at ten bytes each.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int reward_score
		{
			get { return _reward_score; }
			set { _reward_score = value; }
		}
		private long _time;
		/// <summary>
		/// Long time whose unit is not defined in this type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_GUILD_BATTLE_SUMMRAY")]
	public class C_QUERY_GUILD_BATTLE_SUMMRAY : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Guild id for the summary query. The type name is used exactly as it appears on both
		/// sides, so a rename would break the matching contract name.
		/// </summary>
		private long _guild_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long guild_id
		{
			get { return _guild_id; }
			set { _guild_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_GUILD_BATTLE_SUMMRAY")]
	public class S_QUERY_GUILD_BATTLE_SUMMRAY : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Repeated GuildBattleSummary entries mixing attack and defence, told apart by is_defense.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GuildBattleSummary> _result = new global::System.Collections.Generic.List<GuildBattleSummary>();
		[global::ProtoBuf.ProtoMember(1, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GuildBattleSummary> result
		{
			get { return _result; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberContribution")]
	public class MemberContribution : global::ProtoBuf.IExtensible
	{
		private string _name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _total_reward_guild_point;
		/// <summary>
		/// Total points as a required int, with contribution_rate next to it. Their relationship is
		/// not computed or checked here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"total_reward_guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_reward_guild_point
		{
			get { return _total_reward_guild_point; }
			set { _total_reward_guild_point = value; }
		}
		private int _contribution_rate;
		/// <summary>
		/// Scale not stated in this type. Do not assume percent or basis points without checking
		/// the producer.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"contribution_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int contribution_rate
		{
			get { return _contribution_rate; }
			set { _contribution_rate = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request. The reply lists one MemberContribution per entry sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_MEMBER_CONTRIBUTION")]
	public class C_QUERY_MEMBER_CONTRIBUTION : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_MEMBER_CONTRIBUTION")]
	public class S_QUERY_MEMBER_CONTRIBUTION : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<MemberContribution> _result = new global::System.Collections.Generic.List<MemberContribution>();
		/// <summary>
		/// Result list under tag 1, kept in the order received.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MemberContribution> result
		{
			get { return _result; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Rank")]
	public class Rank : global::ProtoBuf.IExtensible
	{
		private int _rank;
		/// <summary>
		/// Rank number, guild name and score as three required fields, listed in S_QUERY_RANK.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private string _guild_name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string guild_name
		{
			get { return _guild_name; }
			set { _guild_name = value; }
		}
		private int _score;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score
		{
			get { return _score; }
			set { _score = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request. Paging or filtering cannot be expressed in it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_RANK")]
	public class C_QUERY_RANK : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_RANK")]
	public class S_QUERY_RANK : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<Rank> _result = new global::System.Collections.Generic.List<Rank>();
		/// <summary>
		/// Entries keep wire order. Whether that order matches each entry's rank field is up to the
		/// sender.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Rank> result
		{
			get { return _result; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request for the killed-card list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_KILLED_CARD")]
	public class C_QUERY_KILLED_CARD : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_KILLED_CARD")]
	public class S_QUERY_KILLED_CARD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Ints that are not packed, each written with its own tag. Duplicates are kept as sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _killed_card_id = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"killed_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> killed_card_id
		{
			get { return _killed_card_id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_OPEN_BATTLE")]
	public class C_OPEN_BATTLE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Attacking member ids as a repeated long list. This type does not check the count or
		/// duplicates; S_OPEN_BATTLE reports WRONG_ATTACKER_COUNT and ATTACKER_NOT_EXISTS for those
		/// cases.
		/// </summary>
		private readonly global::System.Collections.Generic.List<long> _attack_member = new global::System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(1, Name=@"attack_member", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> attack_member
		{
			get { return _attack_member; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_OPEN_BATTLE")]
	public class S_OPEN_BATTLE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Eleven outcomes, 0 to 10, the largest enum in this file. New codes have to take new
		/// numbers, because peers map them by value.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
		public enum ERROR_CODE
		{
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"WRONG_TIME", Value=1)]
			WRONG_TIME = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_AUTHORITY", Value=2)]
			NO_AUTHORITY = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"SELF_NOT_IN_GUILD", Value=3)]
			SELF_NOT_IN_GUILD = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_ENROLL", Value=4)]
			NO_ENROLL = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"WRONG_ATTACKER_COUNT", Value=5)]
			WRONG_ATTACKER_COUNT = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_BATTLE_CHANCE", Value=6)]
			NO_BATTLE_CHANCE = 6,
			[global::ProtoBuf.ProtoEnum(Name=@"IS_FIGHING", Value=7)]
			IS_FIGHING = 7,
			[global::ProtoBuf.ProtoEnum(Name=@"ATTACKER_NOT_EXISTS", Value=8)]
			ATTACKER_NOT_EXISTS = 8,
			[global::ProtoBuf.ProtoEnum(Name=@"NO_QUALIFICATION", Value=9)]
			NO_QUALIFICATION = 9,
			[global::ProtoBuf.ProtoEnum(Name=@"CANT_FIND_OPPENENT_GUILD", Value=10)]
			CANT_FIND_OPPENENT_GUILD = 10,
		}

		private S_OPEN_BATTLE.ERROR_CODE _error_code;
		/// <summary>
		/// Only the code comes back. The opponent's name arrives separately in
		/// S_BATTLE_OPEN_NOTIFY.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_OPEN_BATTLE.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SURRENDER")]
	public class C_SURRENDER : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SURRENDER")]
	public class S_SURRENDER : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// TIME_LIMIT = 4 is specific to this reply. The other codes overlap in name with
		/// S_DECLARE_WIN and share the same numbers 0 to 3.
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
			[global::ProtoBuf.ProtoEnum(Name=@"NO_BATTLE", Value=3)]
			NO_BATTLE = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"TIME_LIMIT", Value=4)]
			TIME_LIMIT = 4,
		}

		private S_SURRENDER.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_SURRENDER.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Empty request, like C_SURRENDER.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_DECLARE_WIN")]
	public class C_DECLARE_WIN : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DECLARE_WIN")]
	public class S_DECLARE_WIN : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Four outcomes with the same numbers as the first four of S_SURRENDER.ERROR_CODE, but
		/// declared as a separate type.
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
			[global::ProtoBuf.ProtoEnum(Name=@"NO_BATTLE", Value=3)]
			NO_BATTLE = 3,
		}

		private S_DECLARE_WIN.ERROR_CODE _error_code;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public S_DECLARE_WIN.ERROR_CODE error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_OPEN_NOTIFY")]
	public class S_BATTLE_OPEN_NOTIFY : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The only payload is the opponent guild's name, a required string.
		/// </summary>
		private string _opponent_guild_name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string opponent_guild_name
		{
			get { return _opponent_guild_name; }
			set { _opponent_guild_name = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// current_guild_score is the score after the battle; guild_score_reward is the amount won or lost.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_END_NOTIFY")]
	public class S_BATTLE_END_NOTIFY : global::ProtoBuf.IExtensible
	{
		private string _opponent_guild_name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string opponent_guild_name
		{
			get { return _opponent_guild_name; }
			set { _opponent_guild_name = value; }
		}
		private bool _is_victory;
		/// <summary>
		/// The result as a required bool, so a defeat is sent as an explicit false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_victory
		{
			get { return _is_victory; }
			set { _is_victory = value; }
		}
		private int _current_guild_score;
		/// <summary>
		/// With the reward below, these are two independent required ints. This type does not
		/// enforce any arithmetic between them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"current_guild_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int current_guild_score
		{
			get { return _current_guild_score; }
			set { _current_guild_score = value; }
		}
		private int _guild_score_reward;
		/// <summary>
		/// Negative values would still encode and decode correctly, at ten bytes each.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"guild_score_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int guild_score_reward
		{
			get { return _guild_score_reward; }
			set { _guild_score_reward = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Guild battle weekly settlement runs until end_utc.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_WEEKLY_SETTLE_START")]
	public class S_WEEKLY_SETTLE_START : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required long whose unit and epoch are not defined here. Compare it only with times from
		/// the same source.
		/// </summary>
		private long _end_utc;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long end_utc
		{
			get { return _end_utc; }
			set { _end_utc = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Guild battle weekly settlement is over; guild_battle_settle is the player's weekly reward, when
	/// there is one.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_WEEKLY_SETTLE_END")]
	public class S_WEEKLY_SETTLE_END : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Optional and null when no reward is sent. The type comes from pb.login, so its layout is
		/// defined outside this file.
		/// </summary>
		private pb.login.GuildBattleSettle _guild_battle_settle = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guild_battle_settle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public pb.login.GuildBattleSettle guild_battle_settle
		{
			get { return _guild_battle_settle; }
			set { _guild_battle_settle = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Aid cards whose data changed (for example used today), keyed by the lending member.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AID_UPDATE")]
	public class S_AID_UPDATE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each AidCard is a whole record. A receiver can replace its stored entry for the same
		/// lender with the new one.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.AidCard> _aid_card = new global::System.Collections.Generic.List<pb.common.AidCard>();
		[global::ProtoBuf.ProtoMember(1, Name=@"aid_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.AidCard> aid_card
		{
			get { return _aid_card; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Aid cards lent by new guild members.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AID_ADD")]
	public class S_AID_ADD : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// New entries to add, in the same AidCard type as S_AID_UPDATE.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pb.common.AidCard> _aid_card = new global::System.Collections.Generic.List<pb.common.AidCard>();
		[global::ProtoBuf.ProtoMember(1, Name=@"aid_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pb.common.AidCard> aid_card
		{
			get { return _aid_card; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Aid cards withdrawn, by the lending member's user id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AID_REMOVE")]
	public class S_AID_REMOVE : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Removal by lender user id only. A receiver matches these ids against the aid cards it
		/// already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<long> _user_id = new global::System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(1, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> user_id
		{
			get { return _user_id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Every aid card is withdrawn.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AID_CLEAR")]
	public class S_AID_CLEAR : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// No fields. The message type alone tells the receiver to drop every aid card it holds.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
