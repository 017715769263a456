/*
 * Reply to a chapter battle request, holding only a required error_code at tag 1 whose nested enum
 * defines the values 0 to 10. Because the field is required, OK (0) is still written on every
 * reply. The enum is nested in this class, so it is a distinct type from other messages'
 * ERROR_CODE enums even where member names such as OK repeat.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.battle {
    [global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_START_CHAPTER")]
    [global::System.Serializable]
    public partial class S_BATTLE_START_CHAPTER : global::ProtoBuf.IExtensible
    {
        public S_BATTLE_START_CHAPTER() {}
        
        /// <summary>
        /// A fresh instance holds 0 here, which is OK, so a reply whose code was never assigned
        /// reports success.
        /// </summary>
        private pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            
        /// <summary>
        /// Codes travel as their numbers, so each value must mean the same thing on both sides, and
        /// a new code needs an unused number such as 11.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            
            /// <summary>
            /// OK is the only non-error value; every other member from 1 to 10 marks a rejected
            /// start.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_NOT_EXISTS", Value=1)]
            BATTLE_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"PROGRESS_LIMIT", Value=2)]
            PROGRESS_LIMIT = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_ENERGY", Value=3)]
            NOT_ENOUGH_ENERGY = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"CARD_NOT_EXISTS", Value=4)]
            CARD_NOT_EXISTS = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"AID_NOT_EXISTS", Value=5)]
            AID_NOT_EXISTS = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"ONLY_ONE_AID", Value=6)]
            ONLY_ONE_AID = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"AID_TODAY_USED", Value=7)]
            AID_TODAY_USED = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"WRONG_POSITION", Value=8)]
            WRONG_POSITION = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"NO_MY_CARD", Value=9)]
            NO_MY_CARD = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"MATERIAL_CARD", Value=10)]
            MATERIAL_CARD = 10
        }

    }
    
}
