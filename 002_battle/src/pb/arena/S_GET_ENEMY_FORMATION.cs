/*
 * Response to an arena request for an opponent's formation: a required error code at tag 1 and a
 * repeated list of EnemyCard entries at tag 2. The code is always serialized, even when it is OK
 * (0). An empty formation list puts nothing on the wire, so an empty list alone does not show
 * whether the error code was OK.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"S_GET_ENEMY_FORMATION")]
    [global::System.Serializable]
    public partial class S_GET_ENEMY_FORMATION : global::ProtoBuf.IExtensible
    {
        public S_GET_ENEMY_FORMATION(){}
        
        /// <summary>
        /// A new instance holds 0 here, which is OK, so a reply whose error_code was never assigned
        /// reads as success.
        /// </summary>
        private pb.arena.S_GET_ENEMY_FORMATION.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pb.arena.S_GET_ENEMY_FORMATION.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        /// <summary>
        /// The list is created once with the object and exposed without a setter, so it is never
        /// null. Callers and the deserializer both append to this same instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.arena.EnemyCard> _formation = new global::System.Collections.Generic.List<pb.arena.EnemyCard>();
        [global::ProtoBuf.ProtoMember(2, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.arena.EnemyCard> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            
        /// <summary>
        /// Error values travel as varints of their numbers, so the numbers 0 and 1, not the names,
        /// must match on both sides.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"FORMATION_NOT_EXISTS", Value=1)]
            FORMATION_NOT_EXISTS = 1
        }

    }
    
}
