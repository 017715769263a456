/*
 * Returns the arena world ranking as a repeated list of RankPlayerInfo messages at tag 1. There is
 * no count or error field, so an empty ranking serializes as no bytes at all, and a reader gets an
 * empty list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_GET_WORLD_RANK_LIST")]
    [global::System.Serializable]
    public partial class S_GET_WORLD_RANK_LIST : global::ProtoBuf.IExtensible
    {
        public S_GET_WORLD_RANK_LIST() {}
        
        /// <summary>
        /// Each element is written as its own tagged, length-prefixed entry, in list order. The
        /// list is get-only and never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.arena.RankPlayerInfo> _rank = new global::System.Collections.Generic.List<pb.arena.RankPlayerInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.arena.RankPlayerInfo> rank
        {
            get { return _rank; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
