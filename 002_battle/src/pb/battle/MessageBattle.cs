/*
 * Defines the protobuf-net message contracts for starting a battle in several game modes, plus two
 * small battle-data messages. Each mode pairs a request class (C_ prefix) with a reply class (S_
 * prefix), except the first region, which holds only a reply. A request carries an identifier for
 * what to fight and one or more lists of pb.common.FormationInfo. A reply carries only an
 * error_code whose enum is nested in that reply, so the same name can have a different number in
 * each mode. Every class implements IExtensible and keeps an extension object, so fields it does
 * not declare survive a read-and-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb.battle {
    #region 副本闯关
    /// <summary>
    /// Reply holding only a status code. Because OK is 0, a new instance already reads as success
    /// until error_code is set to something else.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_DUNGEON")]
    public class S_BATTLE_START_DUNGEON : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as OK, since 0 is the default value of any enum and OK is declared as 0.
        /// </summary>
        private S_BATTLE_START_DUNGEON.ERROR_CODE _error_code;

        /// <summary>
        /// IsRequired = true makes protobuf-net write tag 1 even when the value is OK (0), so a
        /// success reply is never an empty message. TwosComplement writes the enum's number as a
        /// plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_DUNGEON.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net has an unknown field to keep or a caller asks for the
        /// extension object with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. Extensible.GetExtensionObject allocates the store lazily through the ref
        /// argument and reuses it on later calls.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// These numbers are valid only for this reply. For example, NOT_ENOUGH_ENERGY is 4 here
        /// but 2 in S_BATTLE_START_SECRET, so codes must never be compared across reply types as
        /// raw integers.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_OPEN_TODAY", Value = 1)]
            NOT_OPEN_TODAY = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_NOT_EXISTS", Value = 2)]
            BATTLE_NOT_EXISTS = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"PROGRESS_LIMIT", Value = 3)]
            PROGRESS_LIMIT = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_ENERGY", Value = 4)]
            NOT_ENOUGH_ENERGY = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 5)]
            CARD_NOT_EXISTS = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_NOT_EXISTS", Value = 6)]
            AID_NOT_EXISTS = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"ONLY_ONE_AID", Value = 7)]
            ONLY_ONE_AID = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_TODAY_USED", Value = 8)]
            AID_TODAY_USED = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"WRONG_POSITION", Value = 9)]
            WRONG_POSITION = 9,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 10)]
            NO_MY_CARD = 10,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 11)]
            MATERIAL_CARD = 11
        }
    }
    #endregion
    #region 机密文件
    /// <summary>
    /// Request to start a battle that names a template and a level and sends one formation list.
    /// The two ints are required and the list is optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_SECRET")]
    public class C_BATTLE_START_SECRET : global::ProtoBuf.IExtensible
    {
        private int _template_id;
        /// <summary>
        /// Required tag 1, so 0 is written explicitly instead of being dropped as a default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        private int _level;
        /// <summary>
        /// Required tag 2, written even when the level is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// Get-only and readonly: callers fill the list with Add instead of assigning a new one.
        /// When protobuf-net merges data into an existing instance, it appends to this list rather
        /// than replacing it, so a reused instance must be cleared first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        /// <summary>
        /// A repeated field at tag 3. DataFormat.Default writes each FormationInfo as its own
        /// length-delimited sub-message, and an empty list writes nothing at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_SECRET. It has the same single required error_code layout as the
    /// dungeon reply, but a shorter code list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_SECRET")]
    public class S_BATTLE_START_SECRET : global::ProtoBuf.IExtensible
    {
        private S_BATTLE_START_SECRET.ERROR_CODE _error_code;

        /// <summary>
        /// Always written, even as OK, because of IsRequired.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_SECRET.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Compared with the dungeon list, this one has no NOT_OPEN_TODAY or PROGRESS_LIMIT, so
        /// each shared code moves down by two. For example, MATERIAL_CARD is 9 here but 11 in the
        /// dungeon reply.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_NOT_EXISTS", Value = 1)]
            BATTLE_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_ENERGY", Value = 2)]
            NOT_ENOUGH_ENERGY = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 3)]
            CARD_NOT_EXISTS = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_NOT_EXISTS", Value = 4)]
            AID_NOT_EXISTS = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"ONLY_ONE_AID", Value = 5)]
            ONLY_ONE_AID = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_TODAY_USED", Value = 6)]
            AID_TODAY_USED = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"WRONG_POSITION", Value = 7)]
            WRONG_POSITION = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 8)]
            NO_MY_CARD = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 9)]
            MATERIAL_CARD = 9
        }
    }
    #endregion
    #region 战斗塔
    /// <summary>
    /// Request identified by an int battle_id at tag 1, followed by one formation list at tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_TOWER")]
    public class C_BATTLE_START_TOWER : global::ProtoBuf.IExtensible
    {
        private int _battle_id;

        /// <summary>
        /// Required, so a battle_id of 0 is still sent on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        /// <summary>
        /// Same append-on-merge rule as the other formation lists. The list is filled by Add and
        /// must be cleared before an instance is reused.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_TOWER.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_TOWER")]
    public class S_BATTLE_START_TOWER : global::ProtoBuf.IExtensible
    {

        private S_BATTLE_START_TOWER.ERROR_CODE _error_code;

        /// <summary>
        /// Always serialized at tag 1, whatever the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_TOWER.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Only this mode has WRONG_CARD (2) and LEVEL_CANT_ARRIVE (4). Inserting them shifts the
        /// shared codes: NOT_ENOUGH_ENERGY is 3 here, and MATERIAL_CARD ends the list at 10.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_NOT_EXISTS", Value = 1)]
            BATTLE_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"WRONG_CARD", Value = 2)]
            WRONG_CARD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_ENERGY", Value = 3)]
            NOT_ENOUGH_ENERGY = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"LEVEL_CANT_ARRIVE", Value = 4)]
            LEVEL_CANT_ARRIVE = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_NOT_EXISTS", Value = 5)]
            AID_NOT_EXISTS = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"ONLY_ONE_AID", Value = 6)]
            ONLY_ONE_AID = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"AID_TODAY_USED", Value = 7)]
            AID_TODAY_USED = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"WRONG_POSITION", Value = 8)]
            WRONG_POSITION = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 9)]
            NO_MY_CARD = 9,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 10)]
            MATERIAL_CARD = 10
        }

    }
    #endregion
    #region 竞技场单挑
    /// <summary>
    /// Request that names its opponent by a 64-bit user id rather than by a battle id, and sends
    /// one formation list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_ARENA_DUEL")]
    public class C_BATTLE_START_ARENA_DUEL : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A long, unlike the int ids of the other requests. Written as a two's-complement varint,
        /// it takes up to 10 bytes, and a negative value always takes all 10.
        /// </summary>
        private long _rival_user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rival_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long rival_user_id
        {
            get { return _rival_user_id; }
            set { _rival_user_id = value; }
        }
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        /// <summary>
        /// Optional repeated field at tag 2, and nothing is written when it is empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_ARENA_DUEL.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_ARENA_DUEL")]
    public class S_BATTLE_START_ARENA_DUEL : global::ProtoBuf.IExtensible
    {
        private S_BATTLE_START_ARENA_DUEL.ERROR_CODE _error_code;

        /// <summary>
        /// Required tag 1, so the OK value is still sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_ARENA_DUEL.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// This list checks tickets instead of energy and has ALREADY_VICTORY and CANT_USE_AID. The
        /// revenge reply uses exactly the same names and numbers 0 to 8, but the two enums are
        /// still separate C# types, so values must be cast to move between them.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 1)]
            CARD_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"RIVAL_NOT_EXISTS", Value = 2)]
            RIVAL_NOT_EXISTS = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_TICKET", Value = 3)]
            NOT_ENOUGH_TICKET = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"ALREADY_VICTORY", Value = 4)]
            ALREADY_VICTORY = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_FIGHT_WHEN_SETTLE", Value = 5)]
            CANT_FIGHT_WHEN_SETTLE = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_USE_AID", Value = 6)]
            CANT_USE_AID = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 7)]
            NO_MY_CARD = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 8)]
            MATERIAL_CARD = 8
        }

    }
    #endregion
    #region 竞技场NPC
    /// <summary>
    /// Arena request against a fixed battle: an int battle_id at tag 1 and one formation list at
    /// tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_ARENA_NPC")]
    public class C_BATTLE_START_ARENA_NPC : global::ProtoBuf.IExtensible
    {
        private int _battle_id;
        /// <summary>
        /// Required, so the value is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_ARENA_NPC.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_ARENA_NPC")]
    public class S_BATTLE_START_ARENA_NPC : global::ProtoBuf.IExtensible
    {
        private S_BATTLE_START_ARENA_NPC.ERROR_CODE _error_code;

        /// <summary>
        /// Tag 1, always present on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_ARENA_NPC.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Differs from the duel list from position 2 onward. BATTLE_NOT_EXISTS and TIME_LIMIT take
        /// 2 and 3, so NOT_ENOUGH_TICKET is 4 here but 3 in the duel reply. CANT_FIGHT_WHEN_SETTLE
        /// through MATERIAL_CARD line up again at 5 to 8.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 1)]
            CARD_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_NOT_EXISTS", Value = 2)]
            BATTLE_NOT_EXISTS = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"TIME_LIMIT", Value = 3)]
            TIME_LIMIT = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_TICKET", Value = 4)]
            NOT_ENOUGH_TICKET = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_FIGHT_WHEN_SETTLE", Value = 5)]
            CANT_FIGHT_WHEN_SETTLE = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_USE_AID", Value = 6)]
            CANT_USE_AID = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 7)]
            NO_MY_CARD = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 8)]
            MATERIAL_CARD = 8
        }

    }
    #endregion
    #region 竞技场复仇
    /// <summary>
    /// Request with an int id at tag 1 and one formation list at tag 2. The id is an int, whereas
    /// the duel request's rival_user_id is a long.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_ARENA_REVENGE")]
    public class C_BATTLE_START_ARENA_REVENGE : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// Required, so an id of 0 is written rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Filled through Add and appended to on merge, like every formation list here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _formation = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_ARENA_REVENGE.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_ARENA_REVENGE")]
    public class S_BATTLE_START_ARENA_REVENGE : global::ProtoBuf.IExtensible
    {
        private S_BATTLE_START_ARENA_REVENGE.ERROR_CODE _error_code;

        /// <summary>
        /// Required tag 1, so the reply is never empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_ARENA_REVENGE.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Numbered the same as S_BATTLE_START_ARENA_DUEL.ERROR_CODE, for example NOT_ENOUGH_TICKET
        /// = 3 in both.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 1)]
            CARD_NOT_EXISTS = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"RIVAL_NOT_EXISTS", Value = 2)]
            RIVAL_NOT_EXISTS = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_TICKET", Value = 3)]
            NOT_ENOUGH_TICKET = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"ALREADY_VICTORY", Value = 4)]
            ALREADY_VICTORY = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_FIGHT_WHEN_SETTLE", Value = 5)]
            CANT_FIGHT_WHEN_SETTLE = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_USE_AID", Value = 6)]
            CANT_USE_AID = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 7)]
            NO_MY_CARD = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 8)]
            MATERIAL_CARD = 8
        }

    }
    #endregion
    #region 军团战
    /// <summary>
    /// The only request here with two formation lists, round_1 at tag 2 and round_2 at tag 3, next
    /// to a 64-bit rival id at tag 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_BATTLE_START_GUILD")]
    public class C_BATTLE_START_GUILD : global::ProtoBuf.IExtensible
    {
        private long _rival_user_id;
        /// <summary>
        /// Required long, encoded as a varint. This matches the arena duel request's field of the
        /// same name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rival_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long rival_user_id
        {
            get { return _rival_user_id; }
            set { _rival_user_id = value; }
        }
        /// <summary>
        /// Formations for the first round. This list is independent of round_2, and either one may
        /// be empty, in which case nothing is written for its tag.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_1 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> round_1
        {
            get { return _round_1; }
        }

        /// <summary>
        /// Second-round formations. Merging appends here just as it does for round_1, so both lists
        /// need clearing before an instance is reused.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.common.FormationInfo> _round_2 = new global::System.Collections.Generic.List<pb.common.FormationInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.common.FormationInfo> round_2
        {
            get { return _round_2; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Reply to C_BATTLE_START_GUILD.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_BATTLE_START_GUILD")]
    public class S_BATTLE_START_GUILD : global::ProtoBuf.IExtensible
    {
        private S_BATTLE_START_GUILD.ERROR_CODE _error_code;

        /// <summary>
        /// Required tag 1, so the value is written even when it is OK.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_BATTLE_START_GUILD.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Guild war has the longest code list, running from 0 to 17. Handling keyed on the arena
        /// or dungeon numbers will misread these values.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            /// <summary>
            /// The first group of codes, from WRONG_TIME to RIVAL_HAS_LEFT, covers conditions that
            /// do not appear in any other reply.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"WRONG_TIME", Value = 1)]
            WRONG_TIME = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_IN_GUILD", Value = 2)]
            NOT_IN_GUILD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"RIVAL_NOT_EXISTS", Value = 3)]
            RIVAL_NOT_EXISTS = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_BATTLE", Value = 4)]
            NO_BATTLE = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"IS_NOT_ATTACKER", Value = 5)]
            IS_NOT_ATTACKER = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"COUNT_LIMIT", Value = 6)]
            COUNT_LIMIT = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"ALREADY_ATTACKED", Value = 7)]
            ALREADY_ATTACKED = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"RIVAL_HAS_LEFT", Value = 8)]
            RIVAL_HAS_LEFT = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 9)]
            CARD_NOT_EXISTS = 9,
            /// <summary>
            /// CANT_USE_SAME_CARD and CARD_BE_KILLED are also found only in this list, between the
            /// card checks and the energy check.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_USE_SAME_CARD", Value = 10)]
            CANT_USE_SAME_CARD = 10,
            [global::ProtoBuf.ProtoEnum(Name = @"CARD_BE_KILLED", Value = 11)]
            CARD_BE_KILLED = 11,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_ENERGY", Value = 12)]
            NOT_ENOUGH_ENERGY = 12,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_FIGHT_WHEN_SETTLE", Value = 13)]
            CANT_FIGHT_WHEN_SETTLE = 13,
            [global::ProtoBuf.ProtoEnum(Name = @"CANT_USE_AID", Value = 14)]
            CANT_USE_AID = 14,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_MY_CARD", Value = 15)]
            NO_MY_CARD = 15,
            [global::ProtoBuf.ProtoEnum(Name = @"MATERIAL_CARD", Value = 16)]
            MATERIAL_CARD = 16,
            /// <summary>
            /// The final code. It appears in no other reply in this namespace.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"PARAM_ERROR", Value = 17)]
            PARAM_ERROR = 17
        }

    }
    #endregion

    /// <summary>
    /// Holds a required type plus two optional ints. Each optional int uses a nullable backing
    /// field, so an absent value can be told apart from an explicit 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SpellTarget")]
    public class SpellTarget : global::ProtoBuf.IExtensible
    {
        private TARGET_TYPE _type;
        /// <summary>
        /// Required tag 1, so it is written even when it holds the enum's zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TARGET_TYPE type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Null means the unit_id was never set or was reset. Any assigned value, including 0,
        /// makes the field present.
        /// </summary>
        private int? _unit_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unit_id
        {
            // Reads 0 when the field is absent, so callers who need to tell absent from 0 must
            // check unit_idSpecified.
            get { return _unit_id ?? default(int); }
            set { _unit_id = value; }
        }
        /// <summary>
        /// Hidden from XML serialization and from property browsers. It exists for code that needs
        /// the presence flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool unit_idSpecified
        {
            get { return _unit_id != null; }
            // Acts only when the requested state differs from the current one. Example: with
            // _unit_id null, setting true stores unit_id (0), so the field becomes present with 0.
            // Setting false then stores null. Setting the same state again does nothing.
            set { if (value == (_unit_id == null)) _unit_id = value ? unit_id : (int?)null; }
        }
        /// <summary>
        /// Found by protobuf-net through the ShouldSerialize naming convention, even though it is
        /// private. When it returns false, tag 2 is left out of the output.
        /// </summary>
        private bool ShouldSerializeunit_id() { return unit_idSpecified; }
        /// <summary>
        /// Found by the Reset naming convention. Clearing the flag makes the field null again.
        /// </summary>
        private void Resetunit_id() { unit_idSpecified = false; }

        private int? _gem_position;
        /// <summary>
        /// Optional tag 3, stored and read the same way as unit_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"gem_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gem_position
        {
            // Returns 0 when absent, so a stored position of 0 and a missing one look the same
            // here.
            get { return _gem_position ?? default(int); }
            set { _gem_position = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gem_positionSpecified
        {
            get { return _gem_position != null; }
            // Works the same as the unit_id flag. For example, setting gem_position = 5 and then
            // gem_positionSpecified = false drops the 5, and setting the flag back to true makes
            // the field present with 0, not 5.
            set { if (value == (_gem_position == null)) _gem_position = value ? gem_position : (int?)null; }
        }
        /// <summary>
        /// Lets protobuf-net skip tag 3 whenever no position is stored.
        /// </summary>
        private bool ShouldSerializegem_position() { return gem_positionSpecified; }
        private void Resetgem_position() { gem_positionSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// A pair of required ints: unit_id at tag 1 and mana at tag 2. Both are always written, even
    /// when they are 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MatchGemAbsorb")]
    public class MatchGemAbsorb : global::ProtoBuf.IExtensible
    {
        private int _unit_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unit_id
        {
            get { return _unit_id; }
            set { _unit_id = value; }
        }
        /// <summary>
        /// Required, so a mana of 0 is still sent. Because it is a two's-complement varint, a
        /// negative value takes 10 bytes.
        /// </summary>
        private int _mana;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mana
        {
            get { return _mana; }
            set { _mana = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
