/*
 * Declares the protobuf-net message contracts for card operations. The classes fall into two
 * groups: S_ classes that carry a list of cards or card ids, and C_/S_ pairs for locking,
 * awakening, evolving, combining, and moving cards between bag and storage. Every class only holds
 * data, and the serializer matches fields by their ProtoMember tag numbers, so those numbers are
 * the wire contract and the property names are not. Each S_ class that declares an ERROR_CODE enum
 * sends it as required tag 1, and its zero value means success. Collections are get-only lists
 * that the serializer fills in place.
 */
namespace pb.card
{
  /// <summary>
  /// Carries whole pb.common.Card objects at tag 1. An empty list writes no entries, and the
  /// receiver still gets an empty, non-null list because the field is initialized below.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ADD")]
  public class S_ADD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and initialized, so card is never null. protobuf-net adds decoded items to this
    /// existing list instead of replacing it, so merging into a reused instance appends to what is
    /// already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card = new global::System.Collections.Generic.List<global::pb.common.Card>();
    /// <summary>
    /// Each Card is written as its own length-delimited tag-1 entry. Renaming the property leaves
    /// the wire format unchanged, but changing the number 1 breaks compatibility with peers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card
    {
      get { return _card; }
    }
    /// <summary>
    /// Holds fields found on the wire that this class does not know, so they survive a decode
    /// followed by a re-encode. It stays null until the serializer meets such a field or a caller
    /// asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation, so it can only be reached through an IExtensible
    /// reference. The helper takes the field by ref so it can create the extension object and store
    /// it on first need.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Lists card ids as plain ints rather than Card objects. Each id is a varint: an id below 128
  /// takes one byte, one below 16384 takes two, and a negative id takes ten.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DEL")]
  public class S_DEL : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<int> _card_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> card_id
    {
      get { return _card_id; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same shape and tag as S_ADD, with only the contract name differing. For the same cards the two
  /// encode to identical bytes, so whatever frames the message must say which one it is.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_UPDATE")]
  public class S_UPDATE : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card = new global::System.Collections.Generic.List<global::pb.common.Card>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A further message with the same single card list at tag 1. Its bytes alone cannot be told
  /// apart from S_ADD or S_UPDATE.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_STORAGE_UPDATE")]
  public class S_STORAGE_UPDATE : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<global::pb.common.Card> _card = new global::System.Collections.Generic.List<global::pb.common.Card>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.Card> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Names one card by id. Because card_id is required, the field is written even when the id is 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SET_LOCK")]
  public class C_SET_LOCK : global::ProtoBuf.IExtensible
  {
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
  /// Carries only a result code, with no card id or lock state. Its enum defines just OK, which a
  /// new instance already holds because enum fields start at zero.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SET_LOCK")]
  public class S_SET_LOCK : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
    }

    private S_SET_LOCK.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_SET_LOCK.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request naming a single card by required id, encoded the same way as C_SET_LOCK.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_AWAKEN")]
  public class C_AWAKEN : global::ProtoBuf.IExtensible
  {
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
  /// S_AWAKEN_SUCCEED and OK are the same success code; callers use both.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AWAKEN")]
  public class S_AWAKEN : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      /// <summary>
      /// Because this name shares 0 with OK, Enum.ToString on a decoded 0 may return either name.
      /// Compare values, not strings.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"S_AWAKEN_SUCCEED", Value=0)]
      S_AWAKEN_SUCCEED = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_ESSENCE", Value=1)]
      NOT_ENOUGH_ESSENCE = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"ALREADY_AWAKENED", Value=2)]
      ALREADY_AWAKENED = 2,
    }

    /// <summary>
    /// Required, so it is written even when it is 0, and a success response is never an empty
    /// payload.
    /// </summary>
    private S_AWAKEN.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_AWAKEN.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    /// <summary>
    /// Required as well, so it is written with every result code, failures included.
    /// </summary>
    private int _card_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
  /// Reports the outcome of an evolve request, with the card id and optional before/after snapshots
  /// of powerup attributes and spells. The four snapshot fields start as null and are left off the
  /// wire while null. Any of them can therefore be null after decoding, and readers must check each
  /// one before use.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_EVOLVE")]
  public class S_EVOLVE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Ten codes: 0 for success and 1 to 9 for separate failure reasons. The numbers are the wire
    /// contract, so a new code needs a new, unused number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_MATERIAL", Value=2)]
      NOT_ENOUGH_MATERIAL = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_COUNT_NOT_MATCH", Value=3)]
      MATERIAL_COUNT_NOT_MATCH = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"NEED_SAME_STAR", Value=4)]
      NEED_SAME_STAR = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"ALREADY_MAX_STAR", Value=5)]
      ALREADY_MAX_STAR = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"NEED_MAX_LEVEL", Value=6)]
      NEED_MAX_LEVEL = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"CANT_BE_MAIN_CARD", Value=7)]
      CANT_BE_MAIN_CARD = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_IN_ARENA_DEFENSE", Value=8)]
      CARD_IN_ARENA_DEFENSE = 8,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_LOCKED", Value=9)]
      CARD_LOCKED = 9,
    }

    private S_EVOLVE.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_EVOLVE.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private int _card_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }
    /// <summary>
    /// DefaultValue(null) together with IsRequired false makes protobuf-net skip this field while
    /// it is null. The receiver's field then keeps its null initializer.
    /// </summary>
    private pb.card.PowerupAttrInfo _attr_before = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attr_before", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.card.PowerupAttrInfo attr_before
    {
      get { return _attr_before; }
      set { _attr_before = value; }
    }
    /// <summary>
    /// Partner of attr_before at tag 4, with the same null rule.
    /// </summary>
    private pb.card.PowerupAttrInfo _attr_after = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attr_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.card.PowerupAttrInfo attr_after
    {
      get { return _attr_after; }
      set { _attr_after = value; }
    }
    /// <summary>
    /// Spell sets before and after the evolve at tags 5 and 6, following the same null-means-absent
    /// rule as the attribute pair.
    /// </summary>
    private pb.common.CardSpells _spell_before = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"spell_before", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.common.CardSpells spell_before
    {
      get { return _spell_before; }
      set { _spell_before = value; }
    }
    private pb.common.CardSpells _spell_after = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"spell_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.common.CardSpells spell_after
    {
      get { return _spell_after; }
      set { _spell_after = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Asks for a card of a given template built from the listed material card ids.
  /// target_card_template is required and always written. material_card_id may be empty, in which
  /// case no tag-2 entries are sent and the receiver gets an empty list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_COMBINE")]
  public class C_COMBINE : global::ProtoBuf.IExtensible
  {
    private int _target_card_template;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target_card_template", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int target_card_template
    {
      get { return _target_card_template; }
      set { _target_card_template = value; }
    }
    /// <summary>
    /// The list is not packed, so each id is its own tagged varint. For example, the materials [7,
    /// 8, 300] encode as three entries whose values take 1, 1 and 2 bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _material_card_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"material_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> material_card_id
    {
      get { return _material_card_id; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Returns the combine result together with a template_id. Both fields are required, so both are
  /// written on success and on failure.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_COMBINE")]
  public class S_COMBINE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The only response in this file whose zero code is named SUCCESS rather than OK. Seven of the
    /// ten failure codes start with MATERIAL_ and concern the material cards.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"INVALID_TARGET_CARD_TEMPLATE", Value=2)]
      INVALID_TARGET_CARD_TEMPLATE = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_MATERIAL", Value=3)]
      NOT_ENOUGH_MATERIAL = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_NOT_EXISTS", Value=4)]
      MATERIAL_NOT_EXISTS = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_BE_MAIN_CARD", Value=5)]
      MATERIAL_BE_MAIN_CARD = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_IN_ARENA_DEFENSE", Value=6)]
      MATERIAL_IN_ARENA_DEFENSE = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_LOCKED", Value=7)]
      MATERIAL_LOCKED = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_NEED_MAX_LEVEL", Value=8)]
      MATERIAL_NEED_MAX_LEVEL = 8,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_NEED_AWAKENED", Value=9)]
      MATERIAL_NEED_AWAKENED = 9,
      [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_WRONG_STAR", Value=10)]
      MATERIAL_WRONG_STAR = 10,
    }

    private S_COMBINE.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_COMBINE.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    /// <summary>
    /// Always present on the wire. If the sender never set it, it decodes as 0.
    /// </summary>
    private int _template_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A list of int values under the name card, not Card objects as in S_ADD. An empty list encodes
  /// to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_BAG_TO_STORAGE")]
  public class C_BAG_TO_STORAGE : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<int> _card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A result code plus an int list at tag 2. Since the code is required, a response with an empty
  /// list still carries one field on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_BAG_TO_STORAGE")]
  public class S_BAG_TO_STORAGE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Zero is OK. The three failure codes cover lack of space, arena defense, and main-card
    /// status.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_SPACE", Value=1)]
      NOT_ENOUGH_SPACE = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_IN_ARENA_DEFENSE", Value=2)]
      CARD_IN_ARENA_DEFENSE = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"IS_MAIN_CARD", Value=3)]
      IS_MAIN_CARD = 3,
    }

    private S_BAG_TO_STORAGE.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_BAG_TO_STORAGE.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mirror of C_BAG_TO_STORAGE with the same tag-1 int list. For the same values the two encode to
  /// identical bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_STORAGE_TO_BAG")]
  public class C_STORAGE_TO_BAG : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<int> _card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same layout as S_BAG_TO_STORAGE, but its enum defines only one failure code, NOT_ENOUGH_SPACE,
  /// where the other direction also has arena-defense and main-card codes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_STORAGE_TO_BAG")]
  public class S_STORAGE_TO_BAG : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_SPACE", Value=1)]
      NOT_ENOUGH_SPACE = 1,
    }

    private S_STORAGE_TO_BAG.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_STORAGE_TO_BAG.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> card
    {
      get { return _card; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
