/*
 * Arena message holding a single required 64-bit value, end_utc, at tag 1, which is always
 * serialized even when it is 0. The unit and epoch of this timestamp are not fixed by the class,
 * so the sender and receiver must agree on them elsewhere.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_WEEK_SETTLE_START")]
    [global::System.Serializable]
    public partial class S_WEEK_SETTLE_START : global::ProtoBuf.IExtensible
    {
        public S_WEEK_SETTLE_START() {}
        
        private long _end_utc;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long end_utc
        {
            get { return _end_utc; }
            set { _end_utc = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
