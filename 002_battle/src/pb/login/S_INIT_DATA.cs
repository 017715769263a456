/*
 * Holds a full player snapshot as a protobuf-net message made of scalars, nested messages and
 * repeated lists, each tied to a fixed field number that the peer's schema must match. Most scalar
 * members are marked required, so they are written even when they hold 0 or false. Repeated
 * members are get-only lists created with the object, and a read appends to them rather than
 * replacing them. Optional members are skipped while null, while their Specified flag is false,
 * or, for newbie_progress, while they equal 0. Field numbers not mapped here are kept in the
 * extension object.
 */
namespace pb.login
{
  /// <summary>
  /// The contract Name only labels the message for schema tools; the binary form carries field
  /// numbers, not type or member names, so renaming a member leaves the wire format unchanged while
  /// renumbering one breaks it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_INIT_DATA")]
  public class S_INIT_DATA : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The empty constructor leaves every list empty and every string and nested message member
    /// null; protobuf-net creates the instance through it before filling members from the stream.
    /// </summary>
    public S_INIT_DATA() {}
    
    private bool _is_gm;
    /// <summary>
    /// Field 1 is a varint bool: because it is required it is written even when false, as the two
    /// bytes 0x08 0x00, where 0x08 is (1 &lt;&lt; 3) | 0 for field 1 with varint wire type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_gm", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_gm
    {
      get { return _is_gm; }
      set { _is_gm = value; }
    }

    private long _utc;
    /// <summary>
    /// TwosComplement writes the long as a plain varint with no zigzag step: 300 takes two bytes,
    /// 0xAC 0x02, while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long utc
    {
      get { return _utc; }
      set { _utc = value; }
    }

    private long _user_id;
    /// <summary>
    /// As a required long, a user_id of 0 is still sent, so a receiver cannot use absence of field
    /// 3 to mean no user.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    private string _name;
    /// <summary>
    /// Strings go out length-delimited as UTF-8 under tag 0x22, which is (4 &lt;&lt; 3) | 2; an
    /// empty string is still written, as 0x22 0x00, because the member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _level;
    /// <summary>
    /// For int members TwosComplement sign-extends to 64 bits before encoding, so a negative level
    /// or exp would cost ten bytes, the same as a negative long.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _exp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    private int _main_card_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"main_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int main_card_id
    {
      get { return _main_card_id; }
      set { _main_card_id = value; }
    }

    /// <summary>
    /// Each repeated member is a readonly list built with the object and exposed without a setter,
    /// so protobuf-net fills it through Add; reading into an instance that already holds items
    /// appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.Rune> _rune = new global::System.Collections.Generic.List<global::pb.common.Rune>();
    /// <summary>
    /// With no IsRequired, an empty list writes nothing, and each item is written as its own
    /// length-delimited record under tag 0x42, (8 &lt;&lt; 3) | 2, so two runes give two tagged
    /// records.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Rune> rune
    {
      get { return _rune; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card_in_bag = new global::System.Collections.Generic.List<global::pb.common.Card>();
    /// <summary>
    /// card_in_bag and card_in_storage share the Card type and are kept apart only by field numbers
    /// 9 and 10; swapping those numbers would move cards between the lists on the receiving side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"card_in_bag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card_in_bag
    {
      get { return _card_in_bag; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card_in_storage = new global::System.Collections.Generic.List<global::pb.common.Card>();
    [global::ProtoBuf.ProtoMember(10, Name=@"card_in_storage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card_in_storage
    {
      get { return _card_in_storage; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ScrollInfo> _scroll = new global::System.Collections.Generic.List<global::pb.common.ScrollInfo>();
    [global::ProtoBuf.ProtoMember(11, Name=@"scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ScrollInfo> scroll
    {
      // Callers can change these lists through the getters, and those changes are what the next
      // serialization writes, since the object keeps no separate copy.
      get { return _scroll; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.PieceInfo> _piece = new global::System.Collections.Generic.List<global::pb.common.PieceInfo>();
    [global::ProtoBuf.ProtoMember(12, Name=@"piece", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.PieceInfo> piece
    {
      get { return _piece; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.EssenceInfo> _essence = new global::System.Collections.Generic.List<global::pb.common.EssenceInfo>();
    [global::ProtoBuf.ProtoMember(13, Name=@"essence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.EssenceInfo> essence
    {
      get { return _essence; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.SecretTicket> _secret_ticket = new global::System.Collections.Generic.List<global::pb.common.SecretTicket>();
    [global::ProtoBuf.ProtoMember(14, Name=@"secret_ticket", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.SecretTicket> secret_ticket
    {
      get { return _secret_ticket; }
    }

    private int _gold;
    /// <summary>
    /// gold, at 15, is the last member here whose tag fits in one byte: (15 &lt;&lt; 3) | 0 is
    /// 0x78, while diamond at 16 gives 128, encoded as the two bytes 0x80 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }

    private int _diamond;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }

    private int _friend_point;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"friend_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friend_point
    {
      get { return _friend_point; }
      set { _friend_point = value; }
    }

    private int _energy;
    /// <summary>
    /// energy, max_energy and next_energy_utc are three separate required fields; nothing in this
    /// class keeps energy within max_energy, so any such check happens where the values are used.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }

    private int _max_energy;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"max_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_energy
    {
      get { return _max_energy; }
      set { _max_energy = value; }
    }

    private long _next_energy_utc;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"next_energy_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long next_energy_utc
    {
      get { return _next_energy_utc; }
      set { _next_energy_utc = value; }
    }

    private int _ticket;
    /// <summary>
    /// ticket, max_ticket and next_ticket_utc form the same kind of trio in fields 21 to 23, also
    /// with no range check between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ticket
    {
      get { return _ticket; }
      set { _ticket = value; }
    }

    private int _max_ticket;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"max_ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_ticket
    {
      get { return _max_ticket; }
      set { _max_ticket = value; }
    }

    private long _next_ticket_utc;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"next_ticket_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long next_ticket_utc
    {
      get { return _next_ticket_utc; }
      set { _next_ticket_utc = value; }
    }

    private int _glory;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"glory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glory
    {
      get { return _glory; }
      set { _glory = value; }
    }

    private int _guild_point;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guild_point
    {
      get { return _guild_point; }
      set { _guild_point = value; }
    }

    private int _prefix_stone;
    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"prefix_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prefix_stone
    {
      get { return _prefix_stone; }
      set { _prefix_stone = value; }
    }

    /// <summary>
    /// FormationInfo is used by three lists, fields 27, 62 and 63; each is a distinct list
    /// instance, so adding to one never shows up in the others.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.FormationInfo> _arena_defense_formation = new global::System.Collections.Generic.List<global::pb.common.FormationInfo>();
    [global::ProtoBuf.ProtoMember(27, Name=@"arena_defense_formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.FormationInfo> arena_defense_formation
    {
      get { return _arena_defense_formation; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ArenaNpc> _arena_npc = new global::System.Collections.Generic.List<global::pb.common.ArenaNpc>();
    [global::ProtoBuf.ProtoMember(28, Name=@"arena_npc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ArenaNpc> arena_npc
    {
      get { return _arena_npc; }
    }

    private long _arena_rank_refresh_utc;
    [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"arena_rank_refresh_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long arena_rank_refresh_utc
    {
      get { return _arena_rank_refresh_utc; }
      set { _arena_rank_refresh_utc = value; }
    }

    private global::pb.common.ArenaHistory _current_rank;
    /// <summary>
    /// The three ArenaHistory members, fields 30 to 32, are required nested messages with no
    /// initializer, so they stay null until a read or a caller fills them; field 30's tag is 0xF2
    /// 0x01, 242 spread over two varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"current_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.common.ArenaHistory current_rank
    {
      get { return _current_rank; }
      set { _current_rank = value; }
    }

    private global::pb.common.ArenaHistory _last_week_rank;
    [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"last_week_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.common.ArenaHistory last_week_rank
    {
      get { return _last_week_rank; }
      set { _last_week_rank = value; }
    }

    private global::pb.common.ArenaHistory _highest_rank;
    [global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"highest_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.common.ArenaHistory highest_rank
    {
      get { return _highest_rank; }
      set { _highest_rank = value; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ChapterProgress> _chapter_progress = new global::System.Collections.Generic.List<global::pb.common.ChapterProgress>();
    [global::ProtoBuf.ProtoMember(33, Name=@"chapter_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ChapterProgress> chapter_progress
    {
      get { return _chapter_progress; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.DungeonProgress> _dungeon_progress = new global::System.Collections.Generic.List<global::pb.common.DungeonProgress>();
    [global::ProtoBuf.ProtoMember(34, Name=@"dungeon_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.DungeonProgress> dungeon_progress
    {
      get { return _dungeon_progress; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo> _dungeon_secret = new global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo>();
    [global::ProtoBuf.ProtoMember(35, Name=@"dungeon_secret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo> dungeon_secret
    {
      get { return _dungeon_secret; }
    }

    private int _bag_capacity;
    /// <summary>
    /// bag_capacity and storage_capacity travel beside card_in_bag and card_in_storage, but nothing
    /// here stops a list from holding more items than its capacity value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"bag_capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bag_capacity
    {
      get { return _bag_capacity; }
      set { _bag_capacity = value; }
    }

    private int _storage_capacity;
    [global::ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"storage_capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int storage_capacity
    {
      get { return _storage_capacity; }
      set { _storage_capacity = value; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.StoneSummonList> _stone_list = new global::System.Collections.Generic.List<global::pb.common.StoneSummonList>();
    [global::ProtoBuf.ProtoMember(38, Name=@"stone_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.StoneSummonList> stone_list
    {
      get { return _stone_list; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.BattleBestTime> _chapter_best_time = new global::System.Collections.Generic.List<global::pb.common.BattleBestTime>();
    /// <summary>
    /// chapter_best_time and dungeon_best_time share BattleBestTime and, like the other repeated
    /// members, keep their items in the order the records arrived.
    /// </summary>
    [global::ProtoBuf.ProtoMember(39, Name=@"chapter_best_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.BattleBestTime> chapter_best_time
    {
      get { return _chapter_best_time; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.BattleBestTime> _dungeon_best_time = new global::System.Collections.Generic.List<global::pb.common.BattleBestTime>();
    [global::ProtoBuf.ProtoMember(40, Name=@"dungeon_best_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.BattleBestTime> dungeon_best_time
    {
      get { return _dungeon_best_time; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.SecretBestTime> _secret_best_time = new global::System.Collections.Generic.List<global::pb.common.SecretBestTime>();
    [global::ProtoBuf.ProtoMember(41, Name=@"secret_best_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.SecretBestTime> secret_best_time
    {
      get { return _secret_best_time; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.QuestData> _quest = new global::System.Collections.Generic.List<global::pb.common.QuestData>();
    [global::ProtoBuf.ProtoMember(42, Name=@"quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.QuestData> quest
    {
      get { return _quest; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.AchievementData> _achievement = new global::System.Collections.Generic.List<global::pb.common.AchievementData>();
    [global::ProtoBuf.ProtoMember(43, Name=@"achievement", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.AchievementData> achievement
    {
      get { return _achievement; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.CardEvolveReward> _evolve_reward = new global::System.Collections.Generic.List<global::pb.common.CardEvolveReward>();
    [global::ProtoBuf.ProtoMember(44, Name=@"evolve_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.CardEvolveReward> evolve_reward
    {
      get { return _evolve_reward; }
    }

    private global::pb.login.SignData _signin = null;
    /// <summary>
    /// With IsRequired false and DefaultValue(null), signin is skipped while null, so after reading
    /// a message without field 45 this stays null and readers have to test for that first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"signin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.SignData signin
    {
      get { return _signin; }
      set { _signin = value; }
    }

    private global::pb.common.DoubleExpTime _double_exp;
    /// <summary>
    /// double_exp is required, unlike signin just above, so it carries no DefaultValue, yet it
    /// still starts null after construction.
    /// </summary>
    [global::ProtoBuf.ProtoMember(46, IsRequired = true, Name=@"double_exp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.common.DoubleExpTime double_exp
    {
      get { return _double_exp; }
      set { _double_exp = value; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _glory_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    [global::ProtoBuf.ProtoMember(47, Name=@"glory_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> glory_shop_info
    {
      get { return _glory_shop_info; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.TechInfo> _tech_info = new global::System.Collections.Generic.List<global::pb.common.TechInfo>();
    [global::ProtoBuf.ProtoMember(48, Name=@"tech_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.TechInfo> tech_info
    {
      get { return _tech_info; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.login.CardCollectData> _card_collected = new global::System.Collections.Generic.List<global::pb.login.CardCollectData>();
    [global::ProtoBuf.ProtoMember(49, Name=@"card_collected", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.login.CardCollectData> card_collected
    {
      get { return _card_collected; }
    }

    private int? _newbie_group_id;
    /// <summary>
    /// The backing field is nullable so that absence can be told apart from 0: null means field 50
    /// was not read and will not be written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"newbie_group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newbie_group_id
    {
      // The getter folds null to 0, so code that needs to know whether a group was sent must ask
      // newbie_group_idSpecified instead of comparing with 0.
      get { return _newbie_group_id ?? default(int); }
      // Any assignment, 0 included, makes the value present; protobuf-net also goes through this
      // setter when it reads field 50.
      set { _newbie_group_id = value; }
    }
    /// <summary>
    /// XmlIgnore and Browsable(false) keep this flag out of XmlSerializer output and property
    /// grids; it only steers whether field 50 is written.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool newbie_group_idSpecified
    {
      get { return _newbie_group_id != null; }
      // The setter acts only when the requested state differs from the current one: with the field
      // null, setting true stores the getter's 0, so the member becomes present as 0; holding 7,
      // setting false clears it to null; holding 7, setting true changes nothing.
      set { if (value == (_newbie_group_id == null)) _newbie_group_id = value ? newbie_group_id : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds this method by its name pattern to decide whether to write field 50, so
    /// renaming the member or the method breaks the link.
    /// </summary>
    private bool ShouldSerializenewbie_group_id() { return newbie_group_idSpecified; }
    /// <summary>
    /// Reset follows the ComponentModel naming pattern and returns the value to absent through the
    /// Specified setter.
    /// </summary>
    private void Resetnewbie_group_id() { newbie_group_idSpecified = false; }

    private global::pb.login.TowerData _tower;
    [global::ProtoBuf.ProtoMember(51, IsRequired = true, Name=@"tower", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.login.TowerData tower
    {
      get { return _tower; }
      set { _tower = value; }
    }

    private global::pb.login.ArenaWeekSettle _weekly_arena_reward = null;
    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"weekly_arena_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.ArenaWeekSettle weekly_arena_reward
    {
      get { return _weekly_arena_reward; }
      set { _weekly_arena_reward = value; }
    }

    private long? _arena_weekly_settle_end_utc;
    /// <summary>
    /// Same nullable pattern as newbie_group_id, here for field 53 as a long; through the getter a
    /// present 0 and an absent value both read as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"arena_weekly_settle_end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long arena_weekly_settle_end_utc
    {
      get { return _arena_weekly_settle_end_utc ?? default(long); }
      set { _arena_weekly_settle_end_utc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool arena_weekly_settle_end_utcSpecified
    {
      get { return _arena_weekly_settle_end_utc != null; }
      // Setting this flag to false after the value came from the wire drops it, so the next
      // serialization omits field 53 altogether.
      set { if (value == (_arena_weekly_settle_end_utc == null)) _arena_weekly_settle_end_utc = value ? arena_weekly_settle_end_utc : (long?)null; }
    }
    private bool ShouldSerializearena_weekly_settle_end_utc() { return arena_weekly_settle_end_utcSpecified; }
    private void Resetarena_weekly_settle_end_utc() { arena_weekly_settle_end_utcSpecified = false; }

    private long _account_initialize_expired_time;
    /// <summary>
    /// Unlike the settle end times around it, this time is required, so it is written even as 0 and
    /// has no Specified flag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(54, IsRequired = true, Name=@"account_initialize_expired_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long account_initialize_expired_time
    {
      get { return _account_initialize_expired_time; }
      set { _account_initialize_expired_time = value; }
    }

    private global::pb.common.WorldBossInfo _world_boss_info;
    /// <summary>
    /// world_boss_info at 55 is required, while world_boss_settle at 56 and guild_battle_settle at
    /// 57 are optional and skipped while null, so readers can find those two null after a read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(55, IsRequired = true, Name=@"world_boss_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::pb.common.WorldBossInfo world_boss_info
    {
      get { return _world_boss_info; }
      set { _world_boss_info = value; }
    }

    private global::pb.login.WorldBossSettle _world_boss_settle = null;
    [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name=@"world_boss_settle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.WorldBossSettle world_boss_settle
    {
      get { return _world_boss_settle; }
      set { _world_boss_settle = value; }
    }

    private global::pb.login.GuildBattleSettle _guild_battle_settle = null;
    [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"guild_battle_settle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.GuildBattleSettle guild_battle_settle
    {
      get { return _guild_battle_settle; }
      set { _guild_battle_settle = value; }
    }

    private long? _guild_battle_weekly_settle_end_utc;
    /// <summary>
    /// A third use of the nullable pattern; the ShouldSerialize and Reset methods below read and
    /// clear the same flag, so all of them follow the backing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name=@"guild_battle_weekly_settle_end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long guild_battle_weekly_settle_end_utc
    {
      get { return _guild_battle_weekly_settle_end_utc ?? default(long); }
      set { _guild_battle_weekly_settle_end_utc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool guild_battle_weekly_settle_end_utcSpecified
    {
      get { return _guild_battle_weekly_settle_end_utc != null; }
      set { if (value == (_guild_battle_weekly_settle_end_utc == null)) _guild_battle_weekly_settle_end_utc = value ? guild_battle_weekly_settle_end_utc : (long?)null; }
    }
    private bool ShouldSerializeguild_battle_weekly_settle_end_utc() { return guild_battle_weekly_settle_end_utcSpecified; }
    private void Resetguild_battle_weekly_settle_end_utc() { guild_battle_weekly_settle_end_utcSpecified = false; }

    private global::pb.common.GuildInfo _guild_info = null;
    /// <summary>
    /// guild_info is null after a read when field 59 is absent, whereas the guild lists at 60 to 66
    /// come back empty rather than null, since they exist from construction.
    /// </summary>
    [global::ProtoBuf.ProtoMember(59, IsRequired = false, Name=@"guild_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.GuildInfo guild_info
    {
      get { return _guild_info; }
      set { _guild_info = value; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.GuildMemberInfo> _guild_member = new global::System.Collections.Generic.List<global::pb.common.GuildMemberInfo>();
    [global::ProtoBuf.ProtoMember(60, Name=@"guild_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.GuildMemberInfo> guild_member
    {
      get { return _guild_member; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.GuildRequestInfo> _guild_request = new global::System.Collections.Generic.List<global::pb.common.GuildRequestInfo>();
    [global::ProtoBuf.ProtoMember(61, Name=@"guild_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.GuildRequestInfo> guild_request
    {
      get { return _guild_request; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.FormationInfo> _guild_defense_formation_round_1 = new global::System.Collections.Generic.List<global::pb.common.FormationInfo>();
    /// <summary>
    /// Rounds 1 and 2 are told apart by field numbers 62 and 63 alone; the receiver relies on that
    /// mapping, not on list order or names.
    /// </summary>
    [global::ProtoBuf.ProtoMember(62, Name=@"guild_defense_formation_round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.FormationInfo> guild_defense_formation_round_1
    {
      get { return _guild_defense_formation_round_1; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.FormationInfo> _guild_defense_formation_round_2 = new global::System.Collections.Generic.List<global::pb.common.FormationInfo>();
    [global::ProtoBuf.ProtoMember(63, Name=@"guild_defense_formation_round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.FormationInfo> guild_defense_formation_round_2
    {
      get { return _guild_defense_formation_round_2; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.AidCard> _guild_aid_card = new global::System.Collections.Generic.List<global::pb.common.AidCard>();
    [global::ProtoBuf.ProtoMember(64, Name=@"guild_aid_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.AidCard> guild_aid_card
    {
      get { return _guild_aid_card; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _guild_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    /// <summary>
    /// glory_shop_info, guild_shop_info and pay_shop_info all hold ShopSlotInfo; fields 47, 65 and
    /// 67 keep them apart on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(65, Name=@"guild_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> guild_shop_info
    {
      get { return _guild_shop_info; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.TechInfo> _guild_tech = new global::System.Collections.Generic.List<global::pb.common.TechInfo>();
    [global::ProtoBuf.ProtoMember(66, Name=@"guild_tech", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.TechInfo> guild_tech
    {
      get { return _guild_tech; }
    }

    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _pay_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    [global::ProtoBuf.ProtoMember(67, Name=@"pay_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> pay_shop_info
    {
      get { return _pay_shop_info; }
    }

    /// <summary>
    /// Step reached in the newbie group, as last saved with NEWBIE_C_SAVE_PROGRESS; 0 when absent.
    /// </summary>
    private int _newbie_progress = 0;
    /// <summary>
    /// Unlike the nullable members, this one treats 0 as absent: with IsRequired false and
    /// DefaultValue(0), a 0 is not written, so a sent 0 and a missing field 68 look alike, while 3
    /// goes out as tag 0xA0 0x04 followed by 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name=@"newbie_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int newbie_progress
    {
      get { return _newbie_progress; }
      set { _newbie_progress = value; }
    }

    /// <summary>
    /// Starts null; GetExtensionObject creates it only when createIfMissing is true, which
    /// protobuf-net asks for when it meets a field number not mapped above, keeping those bytes so
    /// they are written back on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The interface is implemented explicitly, so this method is reachable only through an
    /// IExtensible reference, not on S_INIT_DATA itself.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
