/*
 * Groups the Unit messages of one stage into a repeated field at tag 1, and S_BATTLE_START holds a
 * list of these groups. The list is created with the object and has no setter, so it is never null
 * and is filled by Add or by the deserializer. An empty group writes no bytes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Security;
namespace pb.battle {
    [global::ProtoBuf.ProtoContract(Name=@"StageUnits")]
    [global::System.Serializable]
    public partial class StageUnits : global::ProtoBuf.IExtensible
    {
        public StageUnits() {}
        
        private readonly global::System.Collections.Generic.List<pb.battle.Unit> _unit = new global::System.Collections.Generic.List<pb.battle.Unit>();
        [global::ProtoBuf.ProtoMember(1, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.battle.Unit> unit
        {
            get { return _unit; }
        }
        /// <summary>
        /// Lazily created storage for fields with undeclared tags, kept so they are not lost when
        /// the group is written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
