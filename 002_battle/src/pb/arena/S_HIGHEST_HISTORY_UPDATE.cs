/*
 * Wraps an ArenaHistory record as required field 3. The current-history and last-week messages
 * carry the same payload type under tags 1 and 2. Because the field is required it is always
 * emitted, and the record's contents are defined entirely by ArenaHistory.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_HIGHEST_HISTORY_UPDATE")]
    [global::System.Serializable]
    public partial class S_HIGHEST_HISTORY_UPDATE : global::ProtoBuf.IExtensible
    {
        public S_HIGHEST_HISTORY_UPDATE() {}
        
        /// <summary>
        /// The tag is 3 even though this is the message's only member, so a peer must read tag 3
        /// for this record.
        /// </summary>
        private pb.common.ArenaHistory _history;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
