/*
 * Message contracts for the shops and tech purchases, declared as protobuf-net classes. Buy
 * requests for the diamond, glory, guild and magic shops carry one slot number, and tech buys
 * carry a tech id; each of their replies carries just an ERROR_CODE nested in its own class.
 * Update messages carry lists of ShopSlotInfo or TechInfo from the common package. The magic shop
 * is described in full: MagicShopItem describes goods, and MagicShopSlot holds a slot number, its
 * state and optional goods. The list, update, refresh, unlock and buy messages then exchange those
 * slots.
 */
namespace pb.shop
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_DIAMOND_SHOP_BUY")]
  public class C_DIAMOND_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// slot is a plain int, not an enum, so any value encodes and nothing in this class limits its
    /// range. It is required, so slot 0 is sent as 0.
    /// </summary>
    private int _slot;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DIAMOND_SHOP_BUY")]
  public class S_DIAMOND_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each buy reply nests its own ERROR_CODE. Value 1 reads NOT_ENOUGH_DIAMOND here,
    /// NOT_ENOUGH_GLORY in S_GLORY_SHOP_BUY and NOT_ENOUGH_POINT in S_GUILD_SHOP_BUY.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=1)]
      NOT_ENOUGH_DIAMOND = 1,
    }

    /// <summary>
    /// Required, so an OK result (0) is still written, as one tag byte and one value byte.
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GLORY_SHOP_BUY")]
  public class C_GLORY_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    private int _slot;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GLORY_SHOP_BUY")]
  public class S_GLORY_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GLORY", Value=1)]
      NOT_ENOUGH_GLORY = 1,
      /// <summary>
      /// BUY_COUNT_LIMIT and CARD_BAG_FULL have the same values, 2 and 3, in S_GUILD_SHOP_BUY, but
      /// the two enums are distinct types and do not convert without a cast.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"BUY_COUNT_LIMIT", Value=2)]
      BUY_COUNT_LIMIT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_BAG_FULL", Value=3)]
      CARD_BAG_FULL = 3,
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
  /// The shop and tech updates carry the changed entries, named as in login.S_INIT_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GLORY_SHOP_UPDATE")]
  public class S_GLORY_SHOP_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Changed slots arrive as nested ShopSlotInfo messages under field 1. The readonly list is
    /// filled by appending, so decoding into a reused instance keeps earlier entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _glory_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"glory_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> glory_shop_info
    {
      get { return _glory_shop_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_TECH_BUY")]
  public class C_TECH_BUY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// tech_id is a required varint. C_GUILD_TECH_BUY has the same shape, so the same bytes decode
    /// as either.
    /// </summary>
    private int _tech_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_id
    {
      get { return _tech_id; }
      set { _tech_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_TECH_BUY")]
  public class S_TECH_BUY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This reply has only OK and NOT_ENOUGH_GLORY: unlike S_GLORY_SHOP_BUY, it has no buy limit or
    /// bag full code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GLORY", Value=1)]
      NOT_ENOUGH_GLORY = 1,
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_TECH_UPDATE")]
  public class S_TECH_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each TechInfo entry encodes as its own length-prefixed message under field 1, and an empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.TechInfo> _tech_info = new global::System.Collections.Generic.List<global::pb.common.TechInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"tech_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.TechInfo> tech_info
    {
      get { return _tech_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GUILD_SHOP_BUY")]
  public class C_GUILD_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    private int _slot;
    /// <summary>
    /// The guild shop request has the same single required slot field as the diamond and glory shop
    /// requests.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GUILD_SHOP_BUY")]
  public class S_GUILD_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      /// <summary>
      /// NOT_ENOUGH_POINT takes the place that NOT_ENOUGH_GLORY holds in the glory shop reply, with
      /// the same value 1.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_POINT", Value=1)]
      NOT_ENOUGH_POINT = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"BUY_COUNT_LIMIT", Value=2)]
      BUY_COUNT_LIMIT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_BAG_FULL", Value=3)]
      CARD_BAG_FULL = 3,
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GUILD_SHOP_UPDATE")]
  public class S_GUILD_SHOP_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This has the same shape as S_GLORY_SHOP_UPDATE and S_PAY_SHOP_UPDATE: one repeated
    /// ShopSlotInfo in field 1. Equal lists give equal bytes, and only the message type tells which
    /// shop they belong to.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _guild_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"guild_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> guild_shop_info
    {
      get { return _guild_shop_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GUILD_TECH_BUY")]
  public class C_GUILD_TECH_BUY : global::ProtoBuf.IExtensible
  {
    private int _tech_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_id
    {
      get { return _tech_id; }
      set { _tech_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GUILD_TECH_BUY")]
  public class S_GUILD_TECH_BUY : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_POINT", Value=1)]
      NOT_ENOUGH_POINT = 1,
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GUILD_TECH_UPDATE")]
  public class S_GUILD_TECH_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The name guild_tech differs from tech_info in S_TECH_UPDATE, but both are field 1 holding
    /// TechInfo. Names never reach the wire, only field numbers do, so renaming either property
    /// leaves the encoding unchanged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.TechInfo> _guild_tech = new global::System.Collections.Generic.List<global::pb.common.TechInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"guild_tech", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.TechInfo> guild_tech
    {
      get { return _guild_tech; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_PAY_SHOP_UPDATE")]
  public class S_PAY_SHOP_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty list writes no bytes, so an update holding no entries encodes to zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> _pay_shop_info = new global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pay_shop_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.ShopSlotInfo> pay_shop_info
    {
      get { return _pay_shop_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The goods in a magic shop slot. Which of card_template_id, scroll and rune is set
  /// follows type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MagicShopItem")]
  public class MagicShopItem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// type is a required enum written as a varint. Per the class summary, it selects which of the
    /// later fields describes the goods.
    /// </summary>
    private global::commdef.MAGIC_SHOP_GOODS _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.MAGIC_SHOP_GOODS type
    {
      get { return _type; }
      set { _type = value; }
    }

    private int _price;
    /// <summary>
    /// Required varint; a price of 0 is still written, and a negative price would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }

    /// <summary>
    /// card_template_id is required, so it is written for every item, scroll and rune goods
    /// included, as whatever value was set (0 by default). Example: a scroll item priced 100
    /// encodes type, price 100, card_template_id 0 and the scroll message, but no field 5.
    /// </summary>
    private int _card_template_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template_id
    {
      get { return _card_template_id; }
      set { _card_template_id = value; }
    }

    /// <summary>
    /// scroll and rune are optional messages. Null leaves them out, and after decoding an absent
    /// one is null, so null-check the one that type selects before reading it.
    /// </summary>
    private global::pb.common.ScrollInfo _scroll = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.ScrollInfo scroll
    {
      get { return _scroll; }
      set { _scroll = value; }
    }

    private global::pb.common.RuneData _rune = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.RuneData rune
    {
      get { return _rune; }
      set { _rune = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// goods is left out while the slot is locked.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MagicShopSlot")]
  public class MagicShopSlot : global::ProtoBuf.IExtensible
  {
    private int _slot;
    /// <summary>
    /// Each slot carries its own number, so a list of slots is read by this field rather than by
    /// position in the list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private global::commdef.MAGIC_SHOP_STATE _state;
    /// <summary>
    /// state is required and sent with every slot, so a reader can judge the slot from it without
    /// looking at goods.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.MAGIC_SHOP_STATE state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// Optional: this is null whenever field 3 is absent, so check it before reading the item.
    /// </summary>
    private global::pb.shop.MagicShopItem _goods = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.shop.MagicShopItem goods
    {
      get { return _goods; }
      set { _goods = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_LIST_MAGIC_SHOP")]
  public class C_LIST_MAGIC_SHOP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// C_LIST_MAGIC_SHOP declares no fields and encodes to zero bytes, so the request is carried
    /// entirely by its type.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Every slot of the magic shop and when it next refreshes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_LIST_MAGIC_SHOP")]
  public class S_LIST_MAGIC_SHOP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// refresh_utc is a required long written as a plain varint. This class fixes neither its unit
    /// nor its epoch.
    /// </summary>
    private long _refresh_utc;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"refresh_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long refresh_utc
    {
      get { return _refresh_utc; }
      set { _refresh_utc = value; }
    }

    /// <summary>
    /// Each slot is a nested MagicShopSlot message under field 2, after refresh_utc in field 1.
    /// Decoding appends to this readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot> _slot_info = new global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot>();
    [global::ProtoBuf.ProtoMember(2, Name=@"slot_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot> slot_info
    {
      get { return _slot_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The slots that changed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MAGIC_SHOP_UPDATE")]
  public class S_MAGIC_SHOP_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The slots sit in field 1 here but in field 2 in S_LIST_MAGIC_SHOP. The two messages are
    /// therefore not interchangeable on the wire, even though both carry MagicShopSlot lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot> _slot_info = new global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot>();
    [global::ProtoBuf.ProtoMember(1, Name=@"slot_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.shop.MagicShopSlot> slot_info
    {
      get { return _slot_info; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries nothing: the client asks for the list again.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MAGIC_SHOP_REFRESH_NOTIFY")]
  public class S_MAGIC_SHOP_REFRESH_NOTIFY : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REFRESH_MAGIC_SHOP")]
  public class C_REFRESH_MAGIC_SHOP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is an empty request. S_REFRESH_MAGIC_SHOP can answer only OK or NOT_ENOUGH_DIAMOND.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The new goods arrive in S_MAGIC_SHOP_UPDATE.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REFRESH_MAGIC_SHOP")]
  public class S_REFRESH_MAGIC_SHOP : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=1)]
      NOT_ENOUGH_DIAMOND = 1,
    }

    /// <summary>
    /// Required, so OK is written. The reply itself carries no slots.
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_MAGIC_SHOP_UNLOCK")]
  public class C_MAGIC_SHOP_UNLOCK : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The request carries no slot number, so it does not choose which slot unlocks.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MAGIC_SHOP_UNLOCK")]
  public class S_MAGIC_SHOP_UNLOCK : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      /// <summary>
      /// Values 1 and 2 are separate gold and diamond shortages, and 3 is ALL_UNLOCKED. OK stays 0,
      /// as in every reply here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=2)]
      NOT_ENOUGH_DIAMOND = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"ALL_UNLOCKED", Value=3)]
      ALL_UNLOCKED = 3,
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_MAGIC_SHOP_BUY")]
  public class C_MAGIC_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// slot is a plain required int, like MagicShopSlot.slot, and nothing here bounds it.
    /// </summary>
    private int _slot;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_MAGIC_SHOP_BUY")]
  public class S_MAGIC_SHOP_BUY : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      /// <summary>
      /// CARD_BAG_FULL is 2 here but 3 in the glory and guild buy replies, so compare a code only
      /// with this nested type.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_BAG_FULL", Value=2)]
      CARD_BAG_FULL = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"RUNE_BAG_FULL", Value=3)]
      RUNE_BAG_FULL = 3,
    }

    /// <summary>
    /// Required like every reply code here. A reply always holds a value, and the value is 0 (OK)
    /// when the sender did not set it.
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
}
