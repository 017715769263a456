/*
 * Declares protobuf-net contracts for chat: a session auth request and its result, a ping/pong
 * pair, joining a numbered channel, sending channel or guild content, blocking a user, and the
 * lists through which messages are delivered. MessageData is the shared record; S_CHANNEL_MESSAGE,
 * S_GUILD_MESSAGE and S_ENTER_GUILD_CHANNEL each wrap a list of it at tag 1. Optional fields carry
 * a DefaultValue and are left off the wire while they equal it, so a receiver sees the initializer
 * value for anything not sent. Because of this, a sent default can never be told apart from a
 * field that was not sent.
 */
namespace pb.chat
{
  /// <summary>
  /// Three required fields, all written even when zero or empty: an account string, a long utc
  /// value, and sig.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_AUTH_SESSION")]
  public class C_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    private string _account;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }
    private long _utc;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long utc
    {
      get { return _utc; }
      set { _utc = value; }
    }
    private string _sig;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sig
    {
      get { return _sig; }
      set { _sig = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Lazily creates the store for unknown wire fields on first request, the same way every
    /// contract in this namespace does.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RESULT.succeed names the same success code as ErrorCode.Ok; callers use both.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AUTH_SESSION")]
  public class S_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses PascalCase names (ErrorCode, Ok), unlike the ERROR_CODE/OK style in the card contracts.
    /// The contract Name strings use the same spelling.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"Ok", Value=0)]
      Ok = 0,
    }

    /// <summary>
    /// Required tag 1, so it is written even when it holds Ok (0).
    /// </summary>
    private S_AUTH_SESSION.ErrorCode _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_AUTH_SESSION.ErrorCode result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// succeed is a const, so the C# compiler copies the literal 0 into each caller instead of
    /// reading it from this class.
    /// </summary>
    public static class RESULT
    {
      public const ErrorCode succeed = ErrorCode.Ok;
    }
    /// <summary>
    /// Left off the wire when 0 because of DefaultValue(0), so 0 cannot be told apart from not
    /// sent. For example, channel 3 is written as tag 2 with varint 3, while channel 0 writes
    /// nothing and the receiver reads the initializer's 0.
    /// </summary>
    private int _channel_number = 0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int channel_number
    {
      get { return _channel_number; }
      set { _channel_number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Has no fields, so it encodes to an empty payload unless extension data was attached. Only the
  /// surrounding framing identifies it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_PING")]
  public class C_PING : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Also fieldless and empty on the wire, like C_PING.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_PONG")]
  public class S_PONG : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// channel_number is required here, so 0 is sent explicitly, unlike the optional channel_number
  /// in the responses.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_JOIN_CHANNEL")]
  public class C_JOIN_CHANNEL : global::ProtoBuf.IExtensible
  {
    private int _channel_number;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channel_number
    {
      get { return _channel_number; }
      set { _channel_number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The only defined code is E_SUCCESS (0). The echoed channel_number is optional and is omitted
  /// when 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_JOIN_CHANNEL")]
  public class S_JOIN_CHANNEL : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"E_SUCCESS", Value=0)]
      E_SUCCESS = 0,
    }

    private S_JOIN_CHANNEL.ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_JOIN_CHANNEL.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    private int _channel_number = 0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int channel_number
    {
      get { return _channel_number; }
      set { _channel_number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One required content string, written as a UTF-8 length-delimited field as protobuf strings
  /// are.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_CHANNEL_CHAT")]
  public class C_CHANNEL_CHAT : global::ProtoBuf.IExtensible
  {
    private string _content;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One chat line or system announcement. Which fields are filled depends on type: TEXT has
  /// user_id, user_name and content; card announcements have card_template_id (and
  /// card_awakened); RUNE_LEVEL_MAX has rune; guild battle ones have opponent_guild_name; guild
  /// duel ones have guild_duel_member_name and guild_duel_rival_name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageData")]
  public class MessageData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The only required field here, so it is written even when it holds the enum's zero value.
    /// </summary>
    private global::pb.chat.MESSAGE_TYPE _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::pb.chat.MESSAGE_TYPE type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Omitted when 0, so a message that leaves it unset sends no tag 2, and the receiver reads 0.
    /// </summary>
    private long _user_id = 0L;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// An empty name is never sent. It decodes back to an empty string, not null, because of the
    /// initializer.
    /// </summary>
    private string _user_name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }
    /// <summary>
    /// Optional with default 0, so a sender that does not set it produces a record whose time_utc
    /// reads 0.
    /// </summary>
    private long _time_utc = 0L;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public long time_utc
    {
      get { return _time_utc; }
      set { _time_utc = value; }
    }
    private string _content = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// Sent only when non-zero. For types that do not use it, it decodes as 0.
    /// </summary>
    private int _card_template_id = 0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int card_template_id
    {
      get { return _card_template_id; }
      set { _card_template_id = value; }
    }
    /// <summary>
    /// false is the default and is not sent, so only true adds tag 7 to the payload.
    /// </summary>
    private bool _card_awakened = false;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"card_awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool card_awakened
    {
      get { return _card_awakened; }
      set { _card_awakened = value; }
    }
    /// <summary>
    /// Null unless the sender set it. Readers must null-check it, since every type that does not
    /// fill it decodes with rune null.
    /// </summary>
    private global::pb.common.RuneData _rune = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.common.RuneData rune
    {
      get { return _rune; }
      set { _rune = value; }
    }
    /// <summary>
    /// Empty by default and omitted while empty, like the other optional strings in this record.
    /// </summary>
    private string _opponent_guild_name = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string opponent_guild_name
    {
      get { return _opponent_guild_name; }
      set { _opponent_guild_name = value; }
    }
    /// <summary>
    /// Pairs with guild_duel_rival_name at tags 10 and 11. Each is omitted while empty.
    /// </summary>
    private string _guild_duel_member_name = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"guild_duel_member_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guild_duel_member_name
    {
      get { return _guild_duel_member_name; }
      set { _guild_duel_member_name = value; }
    }
    private string _guild_duel_rival_name = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"guild_duel_rival_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guild_duel_rival_name
    {
      get { return _guild_duel_rival_name; }
      set { _guild_duel_rival_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Batches MessageData records at tag 1. Wire order is list order, and the decoded list keeps
  /// that order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CHANNEL_MESSAGE")]
  public class S_CHANNEL_MESSAGE : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<MessageData> _message = new global::System.Collections.Generic.List<MessageData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData> message
    {
      get { return _message; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// user_id is a long, matching MessageData.user_id, so an id taken from a received message can be
  /// sent here without narrowing.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_BLOCK")]
  public class C_BLOCK : global::ProtoBuf.IExtensible
  {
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
  /// Same single required content field as C_CHANNEL_CHAT, so the two encode to identical bytes and
  /// only the message type tells guild from channel chat.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_GUILD_CHAT")]
  public class C_GUILD_CHAT : global::ProtoBuf.IExtensible
  {
    private string _content;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same layout as S_CHANNEL_MESSAGE: a tag-1 list of MessageData with no other fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GUILD_MESSAGE")]
  public class S_GUILD_MESSAGE : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<MessageData> _message = new global::System.Collections.Generic.List<MessageData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData> message
    {
      get { return _message; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries a list named history of MessageData at tag 1. An empty history encodes to nothing, and
  /// the receiver gets an empty, non-null list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ENTER_GUILD_CHANNEL")]
  public class S_ENTER_GUILD_CHANNEL : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<MessageData> _history = new global::System.Collections.Generic.List<MessageData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MessageData> history
    {
      get { return _history; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Fieldless like C_PING, so its payload is empty and only the message type carries meaning.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_LEAVE_GUILD_CHANNEL")]
  public class S_LEAVE_GUILD_CHANNEL : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
