/*
 * Battle request carrying a required battle_id at tag 1 and a repeated list of FormationInfo
 * entries at tag 2. Its field layout matches C_BATTLE_START_CHAPTER exactly, so only the message
 * type distinguishes the two. battle_id is written even when it is 0; an empty formation list
 * writes nothing.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Security;
namespace pb.battle {
    [global::ProtoBuf.ProtoContract(Name=@"C_BATTLE_START_DUNGEON")]
    [global::System.Serializable]
    public partial class C_BATTLE_START_DUNGEON : global::ProtoBuf.IExtensible
    {
        public C_BATTLE_START_DUNGEON() {}
        
        private int _battle_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        /// <summary>
        /// This list is get-only and created with the object, so it is never null. Entries are
        /// added in place, and their wire order is the list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
