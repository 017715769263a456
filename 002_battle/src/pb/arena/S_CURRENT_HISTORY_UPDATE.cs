/*
 * Carries one arena history record as required field 1, so serialization always emits it. The
 * highest and last-week update messages wrap the same ArenaHistory type under tags 3 and 2. The
 * message class, not the payload, therefore tells these three updates apart.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_CURRENT_HISTORY_UPDATE")]
    [global::System.Serializable]
    public partial class S_CURRENT_HISTORY_UPDATE : global::ProtoBuf.IExtensible
    {
        public S_CURRENT_HISTORY_UPDATE() {}
        
        /// <summary>
        /// A null record here is a plain reference with no default object created by the
        /// constructor.
        /// </summary>
        private pb.common.ArenaHistory _history;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
