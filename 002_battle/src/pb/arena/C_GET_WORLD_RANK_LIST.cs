/*
 * An arena request message with no fields of its own, so its serialized body is empty. Only the
 * extension storage can carry data, and it holds unknown fields read from the wire so they can be
 * written back out.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"C_GET_WORLD_RANK_LIST")]
    [global::System.Serializable]
    public partial class C_GET_WORLD_RANK_LIST : global::ProtoBuf.IExtensible
    {
        public C_GET_WORLD_RANK_LIST() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
