/*
 * Arena message holding one required 64-bit value, next_refresh_utc, at tag 1, which is always
 * written even when it is 0. The class does no conversion or validation: the number is passed
 * through exactly as set, and its unit and epoch are agreed between the peers.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_WORLD_RANK_UTC_UPDATE")]
    [global::System.Serializable]
    public partial class S_WORLD_RANK_UTC_UPDATE : global::ProtoBuf.IExtensible
    {
        public S_WORLD_RANK_UTC_UPDATE() {}
        
        private long _next_refresh_utc;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"next_refresh_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long next_refresh_utc
        {
            get { return _next_refresh_utc; }
            set { _next_refresh_utc = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
