/*
 * Declares two tower messages that wrap the same optional login.TowerData under tag 1 and differ
 * only in type. For the same data their encoded bytes are identical, so the receiver must know
 * which type to decode into. S_UPDATE here is a separate type from pb.user.S_UPDATE, despite the
 * same contract name.
 */
namespace pb.tower
{
  /// <summary>
  /// The tower progress after a floor is cleared, as in login.S_INIT_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_UPDATE")]
  public class S_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null by default and then not written at all; a decoded message without tag 1 leaves it null,
    /// so check before use.
    /// </summary>
    private global::pb.login.TowerData _tower = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tower", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.TowerData tower
    {
      get { return _tower; }
      set { _tower = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The tower progress after the periodic reset, with the next reset time.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_RESET")]
  public class S_RESET : global::ProtoBuf.IExtensible
  {
    private global::pb.login.TowerData _tower = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tower", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::pb.login.TowerData tower
    {
      get { return _tower; }
      set { _tower = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
