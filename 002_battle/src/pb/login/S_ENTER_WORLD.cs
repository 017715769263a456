/*
 * A protobuf-net message with no fields of its own; any fields it receives are kept in its
 * extension object instead of being dropped.
 */
namespace pb.login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ENTER_WORLD")]
  public class S_ENTER_WORLD : global::ProtoBuf.IExtensible
  {
    public S_ENTER_WORLD() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
