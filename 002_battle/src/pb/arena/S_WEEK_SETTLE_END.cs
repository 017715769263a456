/*
 * An arena message with no fields: its meaning lies entirely in its type, and its serialized body
 * is empty unless the extension storage holds unknown fields read from the wire.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_WEEK_SETTLE_END")]
    [global::System.Serializable]
    public partial class S_WEEK_SETTLE_END : global::ProtoBuf.IExtensible
    {
        public S_WEEK_SETTLE_END() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
