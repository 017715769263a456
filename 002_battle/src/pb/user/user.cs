/*
 * Declares the protobuf-net contracts for player-level requests and replies: account setup, bag
 * and storage expansion, card usage statistics, chat and player lookups, best-time reports, the
 * main card and secret tickets, plus the status and collection update messages. The classes carry
 * data only, with protobuf-net mapping each property to its ProtoMember tag. Each reply nests its
 * own ERROR_CODE, so equal names need not share numbers across replies. Every class keeps fields
 * with unknown tags in an extension object for re-encoding. Only ChatUserInfo tracks whether a
 * number is present; elsewhere an unset number simply reads and writes as 0.
 */
namespace pb.user
{
  /// <summary>
  /// With no fields, an instance encodes to zero bytes, so only the message type chosen by sender
  /// and receiver gives it meaning.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_ACCOUNT_INITIALIZE")]
  public class C_ACCOUNT_INITIALIZE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Fields with tags this class lacks are still kept here and written back when the instance is
    /// encoded again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ACCOUNT_INITIALIZE")]
  public class S_ACCOUNT_INITIALIZE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TIME_LIMIT = 1 is the only failure. 0 is both OK and the default, so an error_code that was
    /// never set reads as OK.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"TIME_LIMIT", Value=1)]
      TIME_LIMIT = 1,
    }

    /// <summary>
    /// error_code is required, so it is written even as 0. A success reply is therefore two bytes:
    /// key 0x08 for tag 1 as a varint, then value 0x00.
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_EXPAND_BAG_CAPACITY")]
  public class C_EXPAND_BAG_CAPACITY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A required bool, written as varint 0 or 1 even when false. The request always states the
    /// choice explicitly, and an unset instance sends false.
    /// </summary>
    private bool _use_gold;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"use_gold", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool use_gold
    {
      get { return _use_gold; }
      set { _use_gold = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The new bag_capacity arrives in S_UPDATE.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_EXPAND_BAG_CAPACITY")]
  public class S_EXPAND_BAG_CAPACITY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Here 1 is REACH_CAPACITY_LIMIT and 2 is NOT_ENOUGH_GOLD, while in the summon replies 1 is
    /// NOT_ENOUGH_GOLD. A raw number only has meaning with the enum of this reply.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"REACH_CAPACITY_LIMIT", Value=1)]
      REACH_CAPACITY_LIMIT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=2)]
      NOT_ENOUGH_GOLD = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=3)]
      NOT_ENOUGH_DIAMOND = 3,
    }

    /// <summary>
    /// A REACH_CAPACITY_LIMIT reply encodes as 0x08 0x01: the key for tag 1 as a varint, then the
    /// value.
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_EXPAND_STORAGE_CAPACITY")]
  public class C_EXPAND_STORAGE_CAPACITY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same tag and type as C_EXPAND_BAG_CAPACITY.use_gold, so the two requests encode to identical
    /// bytes for the same choice. Only the message type the receiver decodes into tells them apart.
    /// </summary>
    private bool _use_gold;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"use_gold", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool use_gold
    {
      get { return _use_gold; }
      set { _use_gold = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The new storage_capacity arrives in S_UPDATE.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_EXPAND_STORAGE_CAPACITY")]
  public class S_EXPAND_STORAGE_CAPACITY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Numbered exactly like S_EXPAND_BAG_CAPACITY.ERROR_CODE, yet a separate C# type, so comparing
    /// a value of one with a member of the other needs a cast.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"REACH_CAPACITY_LIMIT", Value=1)]
      REACH_CAPACITY_LIMIT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=2)]
      NOT_ENOUGH_GOLD = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=3)]
      NOT_ENOUGH_DIAMOND = 3,
    }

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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GET_CARD_USED")]
  public class C_GET_CARD_USED : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The reply repeats this value in its own dungeon_type, also tag 1, so a reply can be matched
    /// to the dungeon kind in its request.
    /// </summary>
    private global::commdef.DUNGEON_TYPE _dungeon_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeon_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.DUNGEON_TYPE dungeon_type
    {
      get { return _dungeon_type; }
      set { _dungeon_type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// How often one card template was used in a battle.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardUsedCount")]
  public class CardUsedCount : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both fields are required, so each entry always writes its template id and count, zeros
    /// included. Nothing in the type stops the same template id from appearing twice in one list.
    /// </summary>
    private int _card_template_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template_id
    {
      get { return _card_template_id; }
      set { _card_template_id = value; }
    }

    /// <summary>
    /// count is sent as a varint: 5 takes one byte and 300 takes two (0xAC 0x02). A negative count,
    /// sign-extended by TwosComplement, would take ten.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The cards used in one dungeon battle, most used first.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleCardUsed")]
  public class BattleCardUsed : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// battle_id is an int, while the player and user ids in this file are 64-bit longs.
    /// </summary>
    private int _battle_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id
    {
      get { return _battle_id; }
      set { _battle_id = value; }
    }

    /// <summary>
    /// total_card_count is sent as its own number and is not computed from info; the class does not
    /// check it against the sum of the counts there.
    /// </summary>
    private int _total_card_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"total_card_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_card_count
    {
      get { return _total_card_count; }
      set { _total_card_count = value; }
    }

    /// <summary>
    /// Each CardUsedCount is written under tag 3 as a length-prefixed sub-message, in list order.
    /// Decoding adds them back in that same order, so the receiver sees the sender's ordering.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.user.CardUsedCount> _info = new global::System.Collections.Generic.List<global::pb.user.CardUsedCount>();
    [global::ProtoBuf.ProtoMember(3, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.user.CardUsedCount> info
    {
      get { return _info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_CARD_USED")]
  public class S_GET_CARD_USED : global::ProtoBuf.IExtensible
  {
    private global::commdef.DUNGEON_TYPE _dungeon_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeon_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.DUNGEON_TYPE dungeon_type
    {
      get { return _dungeon_type; }
      set { _dungeon_type = value; }
    }

    /// <summary>
    /// One BattleCardUsed per battle. The list has no setter, so it is filled with Add, and
    /// decoding into a reused instance appends to whatever it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.user.BattleCardUsed> _battle_card_used = new global::System.Collections.Generic.List<global::pb.user.BattleCardUsed>();
    [global::ProtoBuf.ProtoMember(2, Name=@"battle_card_used", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.user.BattleCardUsed> battle_card_used
    {
      get { return _battle_card_used; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_CHAT_USER_INFO")]
  public class C_QUERY_CHAT_USER_INFO : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// user_id is a 64-bit long, the same type as ChatUserInfo.id in the reply. As a varint, an id
    /// below 128 takes one byte, and a negative id takes ten.
    /// </summary>
    private long _user_id;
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

  /// <summary>
  /// A chat speaker. card_template_id is left out when the player has no main card.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatUserInfo")]
  public class ChatUserInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// id is a required long, so a ChatUserInfo always carries one, 0 when unset.
    /// </summary>
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// name is a required string, written as a length prefix followed by its UTF-8 bytes. "abc",
    /// for example, takes one key byte, one length byte and three data bytes.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// level and arena_level are required and always written; arena_level goes out under tag 4 as
    /// the varint of its commdef.ARENA_LEVEL value.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private global::commdef.ARENA_LEVEL _arena_level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"arena_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.ARENA_LEVEL arena_level
    {
      get { return _arena_level; }
      set { _arena_level = value; }
    }

    /// <summary>
    /// Stored as int? so that absent differs from 0. Null means tag 5 is not written at all, while
    /// any number, 0 included, is written.
    /// </summary>
    private int? _card_template_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template_id
    {
      // The getter turns null into 0, so a card id of 0 and an absent card look the same through
      // card_template_id. Check card_template_idSpecified to tell them apart.
      get { return _card_template_id ?? default(int); }
      set { _card_template_id = value; }
    }
    /// <summary>
    /// XmlIgnore and Browsable(false) keep this flag out of XML serialisation and property grids.
    /// It holds no state of its own and only mirrors whether the backing field is null.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool card_template_idSpecified
    {
      get { return _card_template_id != null; }
      // The setter acts only when the flag would change. Setting true on null stores the getter's
      // 0, making the field present with value 0. Setting false on 5 stores null. Setting true on
      // 5, or false on null, leaves the field as it is.
      set { if (value == (_card_template_id == null)) _card_template_id = value ? this.card_template_id : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerializecard_template_id and Resetcard_template_id by name. The
    /// first decides whether tag 5 is written and the second clears the value; both go through the
    /// Specified flag.
    /// </summary>
    private bool ShouldSerializecard_template_id() { return card_template_idSpecified; }
    private void Resetcard_template_id() { card_template_idSpecified = false; }

    /// <summary>
    /// card_star and card_awakened are required, so they are written even when card_template_id is
    /// absent, as 0 and false unless set.
    /// </summary>
    private int _card_star;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"card_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_star
    {
      get { return _card_star; }
      set { _card_star = value; }
    }

    private bool _card_awakened;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"card_awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool card_awakened
    {
      get { return _card_awakened; }
      set { _card_awakened = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_CHAT_USER_INFO")]
  public class S_QUERY_CHAT_USER_INFO : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      /// <summary>
      /// Ok = 0 is the only member, so this reply names no failure. Its casing differs from the OK
      /// used by most replies here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Ok", Value=0)]
      Ok = 0,
    }

    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    /// <summary>
    /// user_info is null unless set, and null is not written. A decoded reply without tag 2 leaves
    /// it null, so check before reading its fields.
    /// </summary>
    private global::pb.user.ChatUserInfo _user_info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.user.ChatUserInfo user_info
    {
      get { return _user_info; }
      set { _user_info = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUERY_PLAYER_DETAIL")]
  public class C_QUERY_PLAYER_DETAIL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// player_id is a 64-bit long, like the user id in the chat query.
    /// </summary>
    private long _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Callers name success four ways; all four are 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUERY_PLAYER_DETAIL")]
  public class S_QUERY_PLAYER_DETAIL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// With no non-zero member, any other number decoded into error_code has no name, and ToString
    /// prints it as digits.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Ok", Value=0)]
      Ok = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"_SUCCESS", Value=0)]
      _SUCCESS = 0,
    }

    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    /// <summary>
    /// card holds whole pb.common.Card messages, each written under tag 2 as a length-prefixed
    /// sub-message, in list order. An empty list writes nothing, so an empty list and an absent
    /// field look the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card = new global::System.Collections.Generic.List<global::pb.common.Card>();
    [global::ProtoBuf.ProtoMember(2, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card
    {
      get { return _card; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REPORT_CHAPTER_BEST_TIME")]
  public class C_REPORT_CHAPTER_BEST_TIME : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// battle_id and second use the same tags and types as C_REPORT_DUNGEON_BEST_TIME, so both
    /// requests encode to identical bytes for the same values.
    /// </summary>
    private int _battle_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id
    {
      get { return _battle_id; }
      set { _battle_id = value; }
    }

    /// <summary>
    /// second is an int varint: up to 127 it takes one byte, and from 128 to 16383 it takes two.
    /// </summary>
    private int _second;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REPORT_DUNGEON_BEST_TIME")]
  public class C_REPORT_DUNGEON_BEST_TIME : global::ProtoBuf.IExtensible
  {
    private int _battle_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id
    {
      get { return _battle_id; }
      set { _battle_id = value; }
    }

    private int _second;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REPORT_SECRET_BEST_TIME")]
  public class C_REPORT_SECRET_BEST_TIME : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keyed by card_template_id and level rather than a battle id, which moves second to tag 3.
    /// </summary>
    private int _card_template_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template_id
    {
      get { return _card_template_id; }
      set { _card_template_id = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _second;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SET_MAIN_CARD")]
  public class C_SET_MAIN_CARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// card_id is an int, like S_UPDATE.main_card_id; 0 is still written, since the field is
    /// required.
    /// </summary>
    private int _card_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The new main_card_id arrives in S_UPDATE.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SET_MAIN_CARD")]
  public class S_SET_MAIN_CARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Only 0 is a success code; 1 and 2 are the failures this reply defines.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_NOT_EXISTS", Value=1)]
      CARD_NOT_EXISTS = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_CARD", Value=2)]
      MATERIAL_CARD = 2,
    }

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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_USE_SECRET_TICKET")]
  public class C_USE_SECRET_TICKET : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Named card_template rather than card_template_id as in C_REPORT_SECRET_BEST_TIME. The name
    /// lives only in the schema, so the wire sees just tag 1.
    /// </summary>
    private int _card_template;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_template", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template
    {
      get { return _card_template; }
      set { _card_template = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_USE_SECRET_TICKET")]
  public class S_USE_SECRET_TICKET : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// NO_TICKET = 1 is the one failure, and since 0 is the default, a reply whose error_code was
    /// never set reads as OK.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NO_TICKET", Value=1)]
      NO_TICKET = 1,
    }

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
  /// The player's whole status, sent whenever part of it changes. Names and shapes follow
  /// login.S_INIT_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_UPDATE")]
  public class S_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every field except double_exp is required, so each update writes the whole status. A decoded
    /// 0 therefore means zero, not unchanged.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _exp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    /// <summary>
    /// gold and diamond are plain ints with no range check in the type. A negative value would
    /// still be written, as a ten-byte varint.
    /// </summary>
    private int _gold;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }

    private int _diamond;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }

    private int _friend_point;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"friend_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friend_point
    {
      get { return _friend_point; }
      set { _friend_point = value; }
    }

    /// <summary>
    /// energy, max_energy and next_energy_utc travel together at tags 6 to 8. The type does not
    /// check that energy stays at or below max_energy.
    /// </summary>
    private int _energy;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }

    private int _max_energy;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"max_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_energy
    {
      get { return _max_energy; }
      set { _max_energy = value; }
    }

    /// <summary>
    /// next_energy_utc is a 64-bit varint whose size grows with its magnitude: a value below 2^35
    /// takes five bytes, and one below 2^42 takes six.
    /// </summary>
    private long _next_energy_utc;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"next_energy_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long next_energy_utc
    {
      get { return _next_energy_utc; }
      set { _next_energy_utc = value; }
    }

    /// <summary>
    /// ticket, max_ticket and next_ticket_utc repeat the shapes of the energy trio at tags 9 to 11.
    /// </summary>
    private int _ticket;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ticket
    {
      get { return _ticket; }
      set { _ticket = value; }
    }

    private int _max_ticket;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"max_ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_ticket
    {
      get { return _max_ticket; }
      set { _max_ticket = value; }
    }

    private long _next_ticket_utc;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"next_ticket_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long next_ticket_utc
    {
      get { return _next_ticket_utc; }
      set { _next_ticket_utc = value; }
    }

    private int _glory;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"glory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glory
    {
      get { return _glory; }
      set { _glory = value; }
    }

    private int _guild_point;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guild_point
    {
      get { return _guild_point; }
      set { _guild_point = value; }
    }

    /// <summary>
    /// Tags up to 15 keep a one-byte key, since the key is tag × 8 + wire type and 15 × 8 = 120 is
    /// below 128.
    /// </summary>
    private int _prefix_stone;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"prefix_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prefix_stone
    {
      get { return _prefix_stone; }
      set { _prefix_stone = value; }
    }

    /// <summary>
    /// Unlike ChatUserInfo.card_template_id, main_card_id cannot be absent; when unset it is
    /// written and read as 0.
    /// </summary>
    private int _main_card_id;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"main_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int main_card_id
    {
      get { return _main_card_id; }
      set { _main_card_id = value; }
    }

    /// <summary>
    /// Tag 16 gives a key of 16 × 8 + 0 = 128, which needs two varint bytes. From here on, each
    /// field spends two bytes on its key.
    /// </summary>
    private int _bag_capacity;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"bag_capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bag_capacity
    {
      get { return _bag_capacity; }
      set { _bag_capacity = value; }
    }

    private int _storage_capacity;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"storage_capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int storage_capacity
    {
      get { return _storage_capacity; }
      set { _storage_capacity = value; }
    }

    /// <summary>
    /// double_exp is the only optional field: null unless set and not written when null. A decoded
    /// update without tag 18 leaves it null; its key is 18 × 8 + 2 = 146, two bytes.
    /// </summary>
    private global::pb.common.DoubleExpTime _double_exp = null;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"double_exp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.DoubleExpTime double_exp
    {
      get { return _double_exp; }
      set { _double_exp = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The update messages below carry the changed entries, shaped and named as in
  /// login.S_INIT_DATA; each entry replaces the one with the same key.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CHAPTER_UPDATE")]
  public class S_CHAPTER_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A plain List: it neither removes duplicate keys nor sorts, and decoded entries come back in
    /// the order they were written.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.ChapterProgress> _chapter_progress = new global::System.Collections.Generic.List<global::pb.common.ChapterProgress>();
    [global::ProtoBuf.ProtoMember(1, Name=@"chapter_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ChapterProgress> chapter_progress
    {
      get { return _chapter_progress; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DUNGEON_UPDATE")]
  public class S_DUNGEON_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same shape as S_CHAPTER_UPDATE, with DungeonProgress entries at tag 1. Decoding into a
    /// reused instance appends to the entries already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.DungeonProgress> _dungeon_progress = new global::System.Collections.Generic.List<global::pb.common.DungeonProgress>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dungeon_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.DungeonProgress> dungeon_progress
    {
      get { return _dungeon_progress; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Unlike the other updates this is the whole list of open secrets.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SECRET_UPDATE")]
  public class S_SECRET_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty list writes no bytes, so a message reporting no open secrets encodes to nothing and
    /// decodes to an empty dungeon_secret.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo> _dungeon_secret = new global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dungeon_secret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.SecretOpenInfo> dungeon_secret
    {
      get { return _dungeon_secret; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ESSENCE_UPDATE")]
  public class S_ESSENCE_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated sub-messages are never packed, since packing applies only to scalar types. Each
    /// EssenceInfo therefore carries its own tag 1 key and length prefix.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.EssenceInfo> _essence = new global::System.Collections.Generic.List<global::pb.common.EssenceInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"essence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.EssenceInfo> essence
    {
      get { return _essence; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SCROLL_UPDATE")]
  public class S_SCROLL_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ScrollInfo entries follow the same rules: each is written under tag 1 as one length-prefixed
    /// entry and appended on decode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.ScrollInfo> _scroll = new global::System.Collections.Generic.List<global::pb.common.ScrollInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ScrollInfo> scroll
    {
      get { return _scroll; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_PIECE_UPDATE")]
  public class S_PIECE_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// PieceInfo entries likewise sit at tag 1, so on receipt the message type, not the tag, tells
    /// these update lists apart.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.PieceInfo> _piece = new global::System.Collections.Generic.List<global::pb.common.PieceInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"piece", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.PieceInfo> piece
    {
      get { return _piece; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SECRET_TICKET_UPDATE")]
  public class S_SECRET_TICKET_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SecretTicket entries at tag 1, encoded and appended like the other update lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.SecretTicket> _secret_ticket = new global::System.Collections.Generic.List<global::pb.common.SecretTicket>();
    [global::ProtoBuf.ProtoMember(1, Name=@"secret_ticket", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.SecretTicket> secret_ticket
    {
      get { return _secret_ticket; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// When maintenance starts and how long it lasts.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SERVER_MAINTAIN_NOTIFY")]
  public class S_SERVER_MAINTAIN_NOTIFY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// start_utc is a 64-bit long. The end of maintenance is not sent; it follows from start_utc
    /// plus duration_second only when both use the same time unit.
    /// </summary>
    private long _start_utc;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"start_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long start_utc
    {
      get { return _start_utc; }
      set { _start_utc = value; }
    }

    /// <summary>
    /// duration_second is an int, so it holds at most 2,147,483,647. Both fields are required and
    /// are written even when 0.
    /// </summary>
    private int _duration_second;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"duration_second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int duration_second
    {
      get { return _duration_second; }
      set { _duration_second = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
