/*
 * Declares protobuf-net contracts for a mailbox. MailData and MailNotice are list entries. The
 * other classes are field-less list requests, replies that hold repeated lists, a request that
 * names one mail by mail_id, a reply with an error code and granted runes, and two notify
 * messages. Enum fields use commdef types, and rune and scroll use pb.common types, so both sides
 * must agree on those definitions. As in the login contracts, the numbered ProtoMember attributes
 * fix the wire layout, and each class keeps an extension object for undeclared fields.
 */
namespace pb.mail
{
  /// <summary>
  /// One mail with its attachment. desc_day fills the day into the daily mails' text;
  /// rune and scroll are set only for those item types.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailData")]
  public class MailData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// mail_id is field 1. C_RECEIVE_MAIL and S_RECEIVE_MAIL carry an int mail_id of the same kind.
    /// </summary>
    private int _mail_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mail_id
    {
      get { return _mail_id; }
      set { _mail_id = value; }
    }

    /// <summary>
    /// item_type is a commdef enum sent as its integer value. It is required, so even a zero value
    /// is written.
    /// </summary>
    private global::commdef.MAIL_ITEM_TYPE _item_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"item_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.MAIL_ITEM_TYPE item_type
    {
      get { return _item_type; }
      set { _item_type = value; }
    }

    private int _item_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_count
    {
      get { return _item_count; }
      set { _item_count = value; }
    }

    /// <summary>
    /// expire_utc is a long sent as a plain varint, so a negative value would take ten bytes.
    /// Because it is required, 0 is still written.
    /// </summary>
    private long _expire_utc;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"expire_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long expire_utc
    {
      get { return _expire_utc; }
      set { _expire_utc = value; }
    }

    private global::commdef.MAIL_DESC _desc_type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"desc_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::commdef.MAIL_DESC desc_type
    {
      get { return _desc_type; }
      set { _desc_type = value; }
    }

    /// <summary>
    /// desc_day is required, so it is written for every mail whatever its desc_type, 0 included.
    /// </summary>
    private int _desc_day;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"desc_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int desc_day
    {
      get { return _desc_day; }
      set { _desc_day = value; }
    }

    /// <summary>
    /// This is an optional message field. null, the DefaultValue, means nothing is written, and a
    /// reader then sees null. When set, rune is nested as length-prefixed field 7.
    /// </summary>
    private global::pb.common.RuneData _rune = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.RuneData rune
    {
      get { return _rune; }
      set { _rune = value; }
    }

    /// <summary>
    /// scroll follows the same null-means-absent rule as rune, under number 8.
    /// </summary>
    private global::pb.common.ScrollInfo _scroll = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.ScrollInfo scroll
    {
      get { return _scroll; }
      set { _scroll = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailNotice")]
  public class MailNotice : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// notice_utc is a required long varint. title and content after it are required strings, each
    /// written as a length-prefixed UTF-8 field.
    /// </summary>
    private long _notice_utc;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"notice_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long notice_utc
    {
      get { return _notice_utc; }
      set { _notice_utc = value; }
    }

    private string _title;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    private string _content;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GET_MAIL_LIST")]
  public class C_GET_MAIL_LIST : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_MAIL_LIST")]
  public class S_GET_MAIL_LIST : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created with the object and is read-only, so the property is never null.
    /// protobuf-net adds decoded entries to this same list and writes each MailData as its own
    /// field-1 entry. An empty list writes nothing, giving a zero-byte body.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.mail.MailData> _mail = new global::System.Collections.Generic.List<global::pb.mail.MailData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.mail.MailData> mail
    {
      get { return _mail; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_RECEIVE_MAIL")]
  public class C_RECEIVE_MAIL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The request body is just this one required int, so mail_id 0 is still sent.
    /// </summary>
    private int _mail_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mail_id
    {
      get { return _mail_id; }
      set { _mail_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// rune lists the runes the claim granted.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_RECEIVE_MAIL")]
  public class S_RECEIVE_MAIL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This enum is named ERROR_CODE, not ErrorCode as in the login replies. Its values are
    /// separate, so 1 means CARD_BAG_FULL here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"CARD_BAG_FULL", Value=1)]
      CARD_BAG_FULL = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"RUNE_BAG_FULL", Value=2)]
      RUNE_BAG_FULL = 2,
    }

    /// <summary>
    /// error_code is required, so OK (0) is still written.
    /// </summary>
    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private int _mail_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mail_id
    {
      get { return _mail_id; }
      set { _mail_id = value; }
    }

    /// <summary>
    /// Granted runes form repeated field 3, with one nested entry per RuneData. An empty list
    /// writes nothing, and a reader then gets an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.RuneData> _rune = new global::System.Collections.Generic.List<global::pb.common.RuneData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.RuneData> rune
    {
      get { return _rune; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// C_GET_NOTICE_LIST, like C_GET_MAIL_LIST, has no fields and an empty body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GET_NOTICE_LIST")]
  public class C_GET_NOTICE_LIST : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GET_NOTICE_LIST")]
  public class S_GET_NOTICE_LIST : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This follows the same pattern as the mail list: the list is never null, and each MailNotice
    /// is written as its own field-1 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.mail.MailNotice> _notice = new global::System.Collections.Generic.List<global::pb.mail.MailNotice>();
    [global::ProtoBuf.ProtoMember(1, Name=@"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.mail.MailNotice> notice
    {
      get { return _notice; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// mail_count is the number of unclaimed mails.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_NEW_MAIL_NOTIFY")]
  public class S_NEW_MAIL_NOTIFY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// mail_count is required, so a count of 0 is still sent.
    /// </summary>
    private int _mail_count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mail_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mail_count
    {
      get { return _mail_count; }
      set { _mail_count = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_NEW_NOTICE_NOTIFY")]
  public class S_NEW_NOTICE_NOTIFY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// S_NEW_NOTICE_NOTIFY has no fields, so its body is empty.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
