/*
 * Wraps an ArenaHistory record as required field 2, the same payload type the current-history and
 * highest messages carry under tags 1 and 3. The field is always emitted, and only the message
 * type separates this update from the other two.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_LAST_WEEK_HISTORY_UPDATE")]
    [global::System.Serializable]
    public partial class S_LAST_WEEK_HISTORY_UPDATE : global::ProtoBuf.IExtensible
    {
        public S_LAST_WEEK_HISTORY_UPDATE() {}
        
        /// <summary>
        /// The tag is 2 even though this is the only member, so a peer must read tag 2 for this
        /// record.
        /// </summary>
        private pb.common.ArenaHistory _history;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pb.common.ArenaHistory history
        {
            get { return _history; }
            set { _history = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
