/*
 * Declares protobuf-net contracts for a session handshake: account-based and password-based
 * session requests with their replies, user creation with its reply, an empty login message, and a
 * ping with an empty reply. Each class only stores fields. protobuf-net reads the ProtoContract
 * and ProtoMember attributes to map each property to a numbered field, so the numbers, not the
 * property names, fix the wire layout. Reply classes nest an ErrorCode enum whose ProtoEnum values
 * equal the C# values sent on the wire. Every class keeps an extension object that can hold fields
 * it does not declare.
 */
namespace pb.login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_AUTH_SESSION")]
  public class C_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// account is field 1 and, like the other two fields here, IsRequired, so protobuf-net writes
    /// it even when it holds a default value.
    /// </summary>
    private string _account;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }
    /// <summary>
    /// utc uses TwosComplement, a plain varint. A negative value is sign-extended and takes ten
    /// bytes, unlike ZigZag, which keeps small negatives short.
    /// </summary>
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
    /// <summary>
    /// Holds fields read from the wire that this contract does not declare. GetExtensionObject
    /// creates the holder only when createIfMissing is true and otherwise may return null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// banned_free_utc comes with BANNED; 0 means the ban does not end.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_AUTH_SESSION")]
  public class S_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The values 0 and 1 are wire numbers shared with the peer, so changing either changes how
    /// every stored or in-flight reply is read.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"BANNED", Value=1)]
      BANNED = 1,
    }

    /// <summary>
    /// Because result is required, OK (0) is still written instead of being skipped as a default
    /// value.
    /// </summary>
    private S_AUTH_SESSION.ErrorCode _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_AUTH_SESSION.ErrorCode result
    {
      get { return _result; }
      set { _result = value; }
    }
    private bool _new_user;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"new_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool new_user
    {
      get { return _new_user; }
      set { _new_user = value; }
    }
    /// <summary>
    /// In this nullable backing field, null means the field is absent and is not serialized. Any
    /// assigned value, including 0, is written as field 3.
    /// </summary>
    private long? _banned_free_utc;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"banned_free_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long banned_free_utc
    {
      // The getter maps an absent value to 0, so on its own it cannot tell "nothing sent" from a
      // sent 0. Check banned_free_utcSpecified for that.
      get { return _banned_free_utc ?? default(long); }
      set { _banned_free_utc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool banned_free_utcSpecified
    {
      get { return _banned_free_utc != null; }
      // Acts only when the flag changes. Setting true on an absent value stores 0, the getter's
      // fallback, and setting false on a present value clears it. For example, after
      // banned_free_utc = 5, setting the flag true keeps 5, while setting it false makes the
      // getter return 0 and drops field 3 from output.
      set { if (value == (_banned_free_utc == null)) _banned_free_utc = value ? this.banned_free_utc : (long?)null; }
    }
    /// <summary>
    /// protobuf-net finds the ShouldSerialize and Reset methods by property name, so both must keep
    /// the exact suffix banned_free_utc. The first skips field 3 when it is absent, and the second
    /// clears it.
    /// </summary>
    private bool ShouldSerializebanned_free_utc() { return banned_free_utcSpecified; }
    private void Resetbanned_free_utc() { banned_free_utcSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_DEVELOP_AUTH_SESSION")]
  public class C_DEVELOP_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    private string _account;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }
    /// <summary>
    /// password, like account, is written as a length-prefixed UTF-8 string, and its number 2 sets
    /// its place in the message.
    /// </summary>
    private string _password;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DEVELOP_AUTH_SESSION")]
  public class S_DEVELOP_AUTH_SESSION : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"PASSWORD_ERROR", Value=1)]
      PASSWORD_ERROR = 1,
    }

    /// <summary>
    /// Uses the same field numbers as S_AUTH_SESSION's first two fields, but field 1 holds this
    /// class's own ErrorCode, where 1 means PASSWORD_ERROR rather than BANNED. A reader must decode
    /// with the matching class.
    /// </summary>
    private S_DEVELOP_AUTH_SESSION.ErrorCode _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_DEVELOP_AUTH_SESSION.ErrorCode result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// new_user is required, so false is written rather than omitted.
    /// </summary>
    private bool _new_user;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"new_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool new_user
    {
      get { return _new_user; }
      set { _new_user = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_CREATE_USER")]
  public class C_CREATE_USER : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// user_name is the only field and goes on the wire as a length-prefixed UTF-8 string.
    /// </summary>
    private string _user_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CREATE_USER")]
  public class S_CREATE_USER : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NAME_ALREADY_USED", Value=1)]
      NAME_ALREADY_USED = 1,
    }

    /// <summary>
    /// The enum here is separate from the login replies' enums, so 1 means NAME_ALREADY_USED. Being
    /// required, OK is still written.
    /// </summary>
    private S_CREATE_USER.ErrorCode _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public S_CREATE_USER.ErrorCode result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_USER_LOGIN")]
  public class C_USER_LOGIN : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// C_USER_LOGIN declares no fields, so its body serializes to zero bytes and only the message
    /// type can carry meaning.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_PING")]
  public class C_PING : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// client_recv_number is an int sent as a plain varint. Values 0 to 127 take one byte, and any
    /// negative value takes ten.
    /// </summary>
    private int _client_recv_number;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_recv_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int client_recv_number
    {
      get { return _client_recv_number; }
      set { _client_recv_number = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_PONG")]
  public class S_PONG : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// S_PONG, like C_USER_LOGIN, has an empty body.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
