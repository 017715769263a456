/*
 * Protocol Buffers messages for the world boss mode, mapped by protobuf-net. Each member's wire
 * identity is its field number, not its C# name. The C_ and S_ classes are top-level messages.
 * RankHistory, RankPlayerInfo, CardContribution and ChallengeReward are nested here: inside
 * optional fields of S_QUERY_INFO, or in the lists of S_GET_RANK_LIST and S_BATTLE_START. Every
 * class keeps an extension store, so fields it does not declare survive a read followed by a
 * write.
 */
namespace pb.worldboss
{
  /// <summary>
  /// The player's standing in one world boss round.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankHistory")]
  public class RankHistory : global::ProtoBuf.IExtensible
  {
    private global::commdef.WORLD_BOSS_LEVEL _world_boss_level;
    /// <summary>
    /// Field 1. IsRequired = true makes protobuf-net write the value even when it is the enum's
    /// zero member, and TwosComplement encodes the underlying integer as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"world_boss_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.WORLD_BOSS_LEVEL world_boss_level
    {
      get { return _world_boss_level; }
      set { _world_boss_level = value; }
    }

    private int _damage;
    /// <summary>
    /// Field 2, a 32-bit signed varint. Values 0 to 127 take one byte, while any negative value
    /// takes ten, since TwosComplement does not zigzag-encode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int damage
    {
      get { return _damage; }
      set { _damage = value; }
    }

    private int _rank;
    /// <summary>
    /// Field 3, required, so the encoded message always carries a rank, 0 included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }

    private int _total_count;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }

    /// <summary>
    /// Holds fields read from the wire that this contract does not declare, such as ones a newer
    /// schema adds, so serializing the object again writes them back; it stays null until
    /// protobuf-net asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this while reading and writing; the helper allocates the store into
    /// extensionObject only when createIfMissing is true, and otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The world boss round's state and times, and the challenges the player has left.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_UPDATE")]
  public class S_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional message field whose default is null, and DefaultValue(null) lets protobuf-net skip
    /// it when writing, so a decoded S_UPDATE can have world_boss_info null and callers must check
    /// it.
    /// </summary>
    private global::pb.common.WorldBossInfo _world_boss_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"world_boss_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.WorldBossInfo world_boss_info
    {
      get { return _world_boss_info; }
      set { _world_boss_info = value; }
    }

    private int _remain_challenge_count;
    /// <summary>
    /// Required, so the count is written even when 0, next to a field 1 that may be absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remain_challenge_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remain_challenge_count
    {
      get { return _remain_challenge_count; }
      set { _remain_challenge_count = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A message with no declared fields: a fresh instance encodes to zero bytes, and any fields
  /// present on the wire are kept only in the extension store.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_INFO")]
  public class C_QUERY_INFO : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_INFO")]
  public class S_QUERY_INFO : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Field 1 here, while the same count is field 2 in S_UPDATE; each contract numbers its members
    /// on its own.
    /// </summary>
    private int _remain_challenge_count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"remain_challenge_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remain_challenge_count
    {
      get { return _remain_challenge_count; }
      set { _remain_challenge_count = value; }
    }

    /// <summary>
    /// current_rank, last_rank and highest_rank (fields 2 to 4) share the RankHistory shape and are
    /// each optional, so any of them can decode as null.
    /// </summary>
    private global::pb.worldboss.RankHistory _current_rank = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"current_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.worldboss.RankHistory current_rank
    {
      get { return _current_rank; }
      set { _current_rank = value; }
    }

    private global::pb.worldboss.RankHistory _last_rank = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"last_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.worldboss.RankHistory last_rank
    {
      get { return _last_rank; }
      set { _last_rank = value; }
    }

    private global::pb.worldboss.RankHistory _highest_rank = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"highest_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.worldboss.RankHistory highest_rank
    {
      get { return _highest_rank; }
      set { _highest_rank = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Empty message like C_QUERY_INFO; its only state is the extension store.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_USED_CARD")]
  public class C_QUERY_USED_CARD : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Ids of the cards that already fought this round.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_USED_CARD")]
  public class S_QUERY_USED_CARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated field with no IsPacked, so each id is written with its own tag. The list is
    /// readonly with no setter, so protobuf-net fills it by appending to this instance, and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _used_cards = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"used_cards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> used_cards
    {
      get { return _used_cards; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One ranking row; all five fields are required, so zero values are still written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankPlayerInfo")]
  public class RankPlayerInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// 64-bit id, sent as a varint of up to ten bytes.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    private string _name;
    /// <summary>
    /// Required string, written as length-prefixed UTF-8.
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

    private int _rank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }

    /// <summary>
    /// A 32-bit int like RankHistory.damage, so a total above 2,147,483,647 does not fit this
    /// field.
    /// </summary>
    private int _total_damage;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"total_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_damage
    {
      get { return _total_damage; }
      set { _total_damage = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_RANK_LIST")]
  public class S_GET_RANK_LIST : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Read-only list of nested messages, filled by appending each entry in the order received. The
    /// list order is therefore the sender's order, and the rank inside each entry is separate from
    /// its index.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.worldboss.RankPlayerInfo> _rank = new global::System.Collections.Generic.List<global::pb.worldboss.RankPlayerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.worldboss.RankPlayerInfo> rank
    {
      get { return _rank; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Card ids in slot order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_CHALLENGE")]
  public class C_CHALLENGE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Written in list order as repeated unpacked varints, and an empty formation writes nothing.
    /// Merging into an existing instance appends to this list instead of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _formation = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> formation
    {
      get { return _formation; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CHALLENGE")]
  public class S_CHALLENGE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested enum, written by its integer value. The values 0 to 6 are fixed by the ProtoEnum
    /// attributes, so renaming a member keeps the wire form, while renumbering one changes what
    /// other peers read.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"CHANCE_USED_UP", Value=1)]
      CHANCE_USED_UP = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_ENERGY", Value=2)]
      NOT_ENOUGH_ENERGY = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_CARDS", Value=3)]
      NOT_ENOUGH_CARDS = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"TOO_MUCH_CARDS", Value=4)]
      TOO_MUCH_CARDS = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_LEVEL_LIMIT", Value=5)]
      CARD_LEVEL_LIMIT = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"CAN_FIGHT_ONLY_ONCE", Value=6)]
      CAN_FIGHT_ONLY_ONCE = 6,
    }

    /// <summary>
    /// Required, so even OK goes out as field 1 with value 0, and every encoded reply carries a
    /// code.
    /// </summary>
    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Damage dealt by one card; card_id and damage are both required 32-bit signed varints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardContribution")]
  public class CardContribution : global::ProtoBuf.IExtensible
  {
    private int _card_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }

    private int _damage;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int damage
    {
      get { return _damage; }
      set { _damage = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One chest item; only the loot kind it holds is set.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallengeReward")]
  public class ChallengeReward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nullable backing field: null means absent, which the plain int property cannot show since it
    /// reads 0 either way.
    /// </summary>
    private int? _loot_gold;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"loot_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_gold
    {
      // An unset amount reads as 0, so test loot_goldSpecified to tell absent from a zero amount.
      get { return _loot_gold ?? default(int); }
      set { _loot_gold = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_goldSpecified
    {
      get { return _loot_gold != null; }
      // Changes state only when the flag differs from the current one. Setting true on an unset
      // field stores 0 (the getter's value), and setting false clears it to null. Setting true on
      // a field already set keeps its amount, so 50 stays 50.
      set { if (value == (_loot_gold == null)) _loot_gold = value ? this.loot_gold : (int?)null; }
    }
    /// <summary>
    /// protobuf-net writes loot_gold only when this ShouldSerialize hook returns true, so an unset
    /// amount never reaches the wire.
    /// </summary>
    private bool ShouldSerializeloot_gold() { return loot_goldSpecified; }
    /// <summary>
    /// Reset hook for the member; it returns the value to unset, not to 0.
    /// </summary>
    private void Resetloot_gold() { loot_goldSpecified = false; }

    /// <summary>
    /// Same nullable pattern as loot_gold, as field 2.
    /// </summary>
    private int? _loot_diamond;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"loot_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_diamond
    {
      get { return _loot_diamond ?? default(int); }
      set { _loot_diamond = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_diamondSpecified
    {
      get { return _loot_diamond != null; }
      set { if (value == (_loot_diamond == null)) _loot_diamond = value ? this.loot_diamond : (int?)null; }
    }
    private bool ShouldSerializeloot_diamond() { return loot_diamondSpecified; }
    private void Resetloot_diamond() { loot_diamondSpecified = false; }

    /// <summary>
    /// Message-typed loot needs no Specified flag: null already means absent and is skipped when
    /// writing.
    /// </summary>
    private global::pb.common.ScrollInfo _loot_scroll = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"loot_scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.ScrollInfo loot_scroll
    {
      get { return _loot_scroll; }
      set { _loot_scroll = value; }
    }

    private global::pb.common.EssenceInfo _loot_essence = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"loot_essence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.EssenceInfo loot_essence
    {
      get { return _loot_essence; }
      set { _loot_essence = value; }
    }

    /// <summary>
    /// A bool? so that a false that was sent can be told from a flag that is absent; the property
    /// reads false in both cases.
    /// </summary>
    private bool? _loot_demon_card;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loot_demon_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool loot_demon_card
    {
      get { return _loot_demon_card ?? default(bool); }
      set { _loot_demon_card = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_demon_cardSpecified
    {
      get { return _loot_demon_card != null; }
      set { if (value == (_loot_demon_card == null)) _loot_demon_card = value ? this.loot_demon_card : (bool?)null; }
    }
    private bool ShouldSerializeloot_demon_card() { return loot_demon_cardSpecified; }
    private void Resetloot_demon_card() { loot_demon_cardSpecified = false; }

    private global::pb.common.Rune _loot_rune = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"loot_rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.Rune loot_rune
    {
      get { return _loot_rune; }
      set { _loot_rune = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The result of a world boss challenge, replayed by the client: each card's damage
  /// in formation order, the chest grade and its items.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_START")]
  public class S_BATTLE_START : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated nested messages, not packed; the list keeps the order in which they were encoded.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.worldboss.CardContribution> _card_contribution = new global::System.Collections.Generic.List<global::pb.worldboss.CardContribution>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card_contribution", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.worldboss.CardContribution> card_contribution
    {
      get { return _card_contribution; }
    }

    private global::commdef.WORLD_BOSS_EVALUATING _evaluating;
    /// <summary>
    /// Required enum, written even when it holds its zero member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"evaluating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.WORLD_BOSS_EVALUATING evaluating
    {
      get { return _evaluating; }
      set { _evaluating = value; }
    }

    /// <summary>
    /// An empty list writes no field 3, so a result with no items decodes to an empty list, never
    /// null, because the list is created with the object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.worldboss.ChallengeReward> _challenge_reward = new global::System.Collections.Generic.List<global::pb.worldboss.ChallengeReward>();
    [global::ProtoBuf.ProtoMember(3, Name=@"challenge_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.worldboss.ChallengeReward> challenge_reward
    {
      get { return _challenge_reward; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
