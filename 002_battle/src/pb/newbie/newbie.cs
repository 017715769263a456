/*
 * Declares two protobuf-net contracts for a guide sequence. C_SAVE_PROGRESS carries an int step,
 * and S_GROUP_TRIGGER carries an int group_id. Each value is required field 1, so zero is still
 * written.
 */
namespace pb.newbie
{
  /// <summary>
  /// progress is the step reached in the current guide group.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SAVE_PROGRESS")]
  public class C_SAVE_PROGRESS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// progress is a plain varint, so steps 0 to 127 take one byte and a negative value takes ten.
    /// </summary>
    private int _progress;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Starts the guide group group_id at its first step.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_GROUP_TRIGGER")]
  public class S_GROUP_TRIGGER : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// group_id uses the same encoding and field number 1 as progress, so the two messages are told
    /// apart only by their type.
    /// </summary>
    private int _group_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group_id
    {
      get { return _group_id; }
      set { _group_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
