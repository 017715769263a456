/*
 * Declares the protobuf-net contracts for summoning by scroll or by piece, for the stone summon
 * list, and for combining scrolls. The classes hold no logic: protobuf-net reads each ProtoMember
 * tag number to encode and decode the property, and only the tag reaches the wire, not the
 * property or Name text. Each S_ reply nests its own ERROR_CODE enum, so one code name can carry
 * different numbers in different replies. Every class keeps fields with unknown tags in an
 * extension object, so they survive a decode and re-encode.
 */
namespace pb.summon
{
  /// <summary>
  /// A new instance has type 0, the enum's default. Because the field is required, that 0 is still
  /// written, so an unset request names whichever scroll type has value 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SUMMON_SCROLL")]
  public class C_SUMMON_SCROLL : global::ProtoBuf.IExtensible
  {
    private global::commdef.SCROLL_TYPE _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.SCROLL_TYPE type
    {
      get { return _type; }
      set { _type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this explicit IExtensible member to store or fetch fields whose tags this
    /// class lacks. The helper creates the extension object only when createIfMissing is true;
    /// otherwise it returns the current one, which stays null until such a field arrives.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Callers name success both OK and SUCCESS; both are 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SUMMON_SCROLL")]
  public class S_SUMMON_SCROLL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// OK and SUCCESS are the same constant, so a switch on error_code may use only one of them as
    /// a case label, and ToString on a 0 may print either name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=2)]
      NOT_ENOUGH_DIAMOND = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"BAG_SPACE_LIMIT", Value=3)]
      BAG_SPACE_LIMIT = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"USER_LEVEL_LIMIT", Value=4)]
      USER_LEVEL_LIMIT = 4,
    }

    /// <summary>
    /// The field starts at 0, which is OK, so a reply built without setting error_code reports
    /// success.
    /// </summary>
    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    /// <summary>
    /// TwosComplement writes the enum as a plain varint: values 0 to 127 take one byte, and a
    /// negative value is sign-extended to 64 bits and takes ten.
    /// </summary>
    private global::commdef.SCROLL_TYPE _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.SCROLL_TYPE type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// template_id and awakened are required, so even a failed reply writes them, as 0 and false
    /// when they were never set.
    /// </summary>
    private int _template_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }

    private bool _awakened;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool awakened
    {
      get { return _awakened; }
      set { _awakened = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SUMMON_PIECE")]
  public class C_SUMMON_PIECE : global::ProtoBuf.IExtensible
  {
    private int _template_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SUMMON_PIECE")]
  public class S_SUMMON_PIECE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// These numbers do not match S_SUMMON_SCROLL's: BAG_SPACE_LIMIT is 2 here and 3 there, and 2
    /// there is NOT_ENOUGH_DIAMOND. A raw code must therefore be read against the enum of the reply
    /// it came in.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"BAG_SPACE_LIMIT", Value=2)]
      BAG_SPACE_LIMIT = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_PIECE", Value=3)]
      NOT_ENOUGH_PIECE = 3,
    }

    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private int _template_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }

    /// <summary>
    /// awakened sits at tag 3 because this reply has no type field; DataFormat.Default writes the
    /// bool as varint 0 or 1.
    /// </summary>
    private bool _awakened;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool awakened
    {
      get { return _awakened; }
      set { _awakened = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The whole exclusive-summon list, as in login.S_INIT_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_STONE_LIST_UPDATE")]
  public class S_STONE_LIST_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created once and has no setter, and protobuf-net adds each decoded entry to it.
    /// Decoding into an instance that already holds entries therefore appends to them, and an empty
    /// list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.StoneSummonList> _stone_list = new global::System.Collections.Generic.List<global::pb.common.StoneSummonList>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stone_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.StoneSummonList> stone_list
    {
      get { return _stone_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_COMBINE")]
  public class C_COMBINE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// C_COMBINE is also embedded whole in S_COMBINE under tag 2, so changing its fields changes
    /// the reply as well as the request.
    /// </summary>
    private global::commdef.SCROLL_TYPE _target_scroll;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target_scroll", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.SCROLL_TYPE target_scroll
    {
      get { return _target_scroll; }
      set { _target_scroll = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// target_scroll carries back the request it answers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_COMBINE")]
  public class S_COMBINE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SUCCESSED is the one success name here, where the summon replies use OK and SUCCESS.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESSED", Value=0)]
      SUCCESSED = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
      NOT_ENOUGH_GOLD = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_MATERIAL", Value=2)]
      NOT_ENOUGH_MATERIAL = 2,
    }

    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    /// <summary>
    /// An optional sub-message: it is not written when null and is written as a length-prefixed
    /// nested C_COMBINE when set. A reply without it decodes to null, so check before reading
    /// target_scroll.target_scroll.
    /// </summary>
    private global::pb.summon.C_COMBINE _target_scroll = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.summon.C_COMBINE target_scroll
    {
      get { return _target_scroll; }
      set { _target_scroll = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
