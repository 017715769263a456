/*
 * Defines the protobuf-net wire contracts for arena messages: duel opponents, revenge entries,
 * defense formations, NPC updates and duel-list request and reply bodies. Each class maps numbered
 * ProtoMember tags to properties, and the tag number, not the property name, is what identifies a
 * field on the wire. Scalar fields are marked IsRequired, so they are written even when they hold
 * their default value. Repeated fields are getter-only lists created with the object, so
 * deserialization adds into them. Each class also implements IExtensible, so fields it does not
 * declare are kept in a per-instance extension object instead of being discarded.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pb.arena
{
    #region DuelPlayer
    /// <summary>
    /// One entry of the duel list carried by S_UPDATE_DUEL_LIST. It holds tags 1 to 5. Changing a
    /// tag number or a DataFormat breaks compatibility with peers built from the old contract,
    /// while renaming the C# property does not.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DuelPlayer")]
    public class DuelPlayer : IExtensible
    {
        #region id
        private long _uid;
        /// <summary>
        /// TwosComplement writes a plain varint, not a zigzag one, so small non-negative ids stay
        /// short but any negative value costs ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        #endregion
        #region Nickname
        private string _name;
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion
        #region 玩家等级
        private int _level;
        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        #endregion
        #region 对手玩家的天梯赛积分
        private int _arena_point;
        [ProtoMember(4, IsRequired = true, Name = @"arena_point", DataFormat = DataFormat.TwosComplement)]
        public int arena_point
        {
            get { return _arena_point; }
            set { _arena_point = value; }
        }
        #endregion
        #region 玩家是否胜利
        private bool _is_voctory;
        /// <summary>
        /// The wire name is spelled is_voctory, and peers match it by tag 5. Because IsRequired is
        /// set, false is still written explicitly rather than being omitted as a default.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"is_voctory", DataFormat = DataFormat.Default)]
        public bool is_voctory
        {
            get { return _is_voctory; }
            set { _is_voctory = value; }
        }
        #endregion
        /// <summary>
        /// Starts as null and is created only when protobuf-net or a caller asks for it with
        /// createIfMissing true, so a message with no unknown fields never allocates it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Passes the field by ref so that Extensible.GetExtensionObject can create the extension
        /// object on demand and store it back in the field. With createIfMissing false, the call
        /// may return null. The same pattern is repeated in every class below.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region RevengePlayer
    /// <summary>
    /// One row of the list returned in S_GET_REVENGE_LIST. It pairs the other player's identity and
    /// level with the outcome of their attack on this player and the current revenge state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RevengePlayer")]
    public class RevengePlayer : IExtensible
    {

        /// <summary>
        /// Zero is NO_REVENGE, so a freshly constructed RevengePlayer, or one whose sender omitted
        /// tag 8, reads as not yet revenged. Any value outside 0 to 2 has no named member here.
        /// </summary>
        [ProtoContract(Name = @"REVENGE_RESULT")]
        public enum REVENGE_RESULT
        {
            [ProtoEnum(Name = @"NO_REVENGE", Value = 0)]
            NO_REVENGE = 0,
            [ProtoEnum(Name = @"VICTORY", Value = 1)]
            VICTORY = 1,
            [ProtoEnum(Name = @"DEFEATED", Value = 2)]
            DEFEATED = 2
        }
        #region 唯一标识
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion
        #region 玩家编号
        private long _user_id;
        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        #endregion
        #region 昵称
        private string _name;
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion
        #region 等级
        private int _level;
        [ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        #endregion
        #region 天梯赛积分
        private int _arena_point;
        [ProtoMember(5, IsRequired = true, Name = @"arena_point", DataFormat = DataFormat.TwosComplement)]
        public int arena_point
        {
            get { return _arena_point; }
            set { _arena_point = value; }
        }
        #endregion
        #region 被挑战的时间
        /// <summary>
        /// The contract fixes only a signed 64-bit varint. Its unit and epoch are set by whatever
        /// writes it, and nothing in this code converts it.
        /// </summary>
        private long _defense_utc;
        [ProtoMember(6, IsRequired = true, Name = @"defense_utc", DataFormat = DataFormat.TwosComplement)]
        public long defense_utc
        {
            get { return _defense_utc; }
            set { _defense_utc = value; }
        }
        #endregion
        #region 是否胜利
        private bool _defense_victory;
        [ProtoMember(7, IsRequired = true, Name = @"defense_victory", DataFormat = DataFormat.Default)]
        public bool defense_victory
        {
            get { return _defense_victory; }
            set { _defense_victory = value; }
        }
        #endregion
        #region 报复状态
        /// <summary>
        /// Enums with TwosComplement are written as their integer value, so VICTORY goes out as
        /// varint 1. Reordering or renumbering the members would silently change what old peers
        /// read.
        /// </summary>
        private REVENGE_RESULT _revenge_result;
        [ProtoMember(8, IsRequired = true, Name = @"revenge_result", DataFormat = DataFormat.TwosComplement)]
        public REVENGE_RESULT revenge_result
        {
            get { return _revenge_result; }
            set { _revenge_result = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region C_SET_DEFENSE
    /// <summary>
    /// 设置防御阵容请求
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_SET_DEFENSE")]
    public class C_SET_DEFENSE : IExtensible
    {

        #region 阵型
        /// <summary>
        /// The list is readonly and has no setter, so deserialization appends into this instance,
        /// and callers fill it with Add instead of assigning a new list. Because it is not
        /// required, an empty list writes no bytes at all for tag 1.
        /// </summary>
        private readonly List<pb.common.FormationInfo> _formation = new List<pb.common.FormationInfo>();
        [ProtoMember(1, Name = @"formation", DataFormat = DataFormat.Default)]
        public List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_SET_DEFENSE

    /// <summary>
    /// 设置防御阵容回复
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_SET_DEFENSE")]
    public class S_SET_DEFENSE : IExtensible
    {
        /// <summary>
        /// These codes apply only to S_SET_DEFENSE. Other replies declare their own ERROR_CODE with
        /// different numbering, so codes should be compared by enum member and not by raw number
        /// across classes.
        /// </summary>
        [ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [ProtoEnum(Name = @"CARD_NOT_EXISTS", Value = 1)]
            CARD_NOT_EXISTS = 1,
            [ProtoEnum(Name = @"WRONG_CARD_COUNT", Value = 2)]
            WRONG_CARD_COUNT = 2,
            [ProtoEnum(Name = @"CANT_SET_WHEN_SETTLE", Value = 3)]
            CANT_SET_WHEN_SETTLE = 3,
            [ProtoEnum(Name = @"SERVICE_UNAVAILABLE", Value = 4)]
            SERVICE_UNAVAILABLE = 4
        }
        #region 错误代码
        /// <summary>
        /// OK is 0, which is also the default, so a new S_SET_DEFENSE reports success until
        /// error_code is set to something else.
        /// </summary>
        private ERROR_CODE _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_DEFENSE_UPDATE

    /// <summary>
    /// 防御阵容发生变化
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_DEFENSE_UPDATE")]
    public class S_DEFENSE_UPDATE : IExtensible
    {
        #region 阵型
        /// <summary>
        /// The layout is the same as C_SET_DEFENSE tag 1, so a formation list can be copied item by
        /// item between the request and this update. The list can be read but never replaced.
        /// </summary>
        private readonly List<pb.common.FormationInfo> _formation = new List<pb.common.FormationInfo>();
        [ProtoMember(1, Name = @"formation", DataFormat = DataFormat.Default)]
        public List<pb.common.FormationInfo> formation
        {
            get { return _formation; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_NPC_UPDATE

    /// <summary>
    /// 竞技场npc更新
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_NPC_UPDATE")]
    public class S_NPC_UPDATE : IExtensible
    {

        #region NPC的信息
        /// <summary>
        /// The field is required and is a reference type with no default instance, so npc must be
        /// assigned before this message is serialized.
        /// </summary>
        private pb.common.ArenaNpc _npc;
        [ProtoMember(1, IsRequired = true, Name = @"npc", DataFormat = DataFormat.Default)]
        public pb.common.ArenaNpc npc
        {
            get { return _npc; }
            set { _npc = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_UPDATE_DUEL_LIST

    /// <summary>
    /// 服务器更新竞技场挑战列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_UPDATE_DUEL_LIST")]
    public class S_UPDATE_DUEL_LIST : IExtensible
    {

        #region 下一次刷新挑战列表的时间
        private long _next_refresh_utc;
        /// <summary>
        /// This class numbers its fields from tag 2, and tag 1 is not declared. If a sender writes
        /// field 1, it is kept in the extension object rather than mapped to a property.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"next_refresh_utc", DataFormat = DataFormat.TwosComplement)]
        public long next_refresh_utc
        {
            get { return _next_refresh_utc; }
            set { _next_refresh_utc = value; }
        }
        #endregion
        #region 挑战列表
        /// <summary>
        /// Opponents are written in list order as repeated tag 3. On receipt they are appended to
        /// this list in the same order, so a message reused across reads would collect entries from
        /// both.
        /// </summary>
        private readonly List<DuelPlayer> _player = new List<DuelPlayer>();
        [ProtoMember(3, Name = @"player", DataFormat = DataFormat.Default)]
        public List<DuelPlayer> player
        {
            get { return _player; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region C_GET_DUEL_LIST

    /// <summary>
    /// 请求挑战列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_GET_DUEL_LIST")]
    public class C_GET_DUEL_LIST : IExtensible
    {
        /// <summary>
        /// Carries no fields, so with no extensions it serializes to zero bytes. The message type
        /// alone expresses the request.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_GET_DUEL_LIST
    /// <summary>
    /// 响应请求竞技场挑战列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_GET_DUEL_LIST")]
    public class S_GET_DUEL_LIST : IExtensible
    {
        /// <summary>
        /// DEFENSE_NOT_SET is 1 here but 2 in S_REFRESH_DUEL_LIST. A handler shared between the two
        /// replies must switch on each class's own enum.
        /// </summary>
        [ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [ProtoEnum(Name = @"DEFENSE_NOT_SET", Value = 1)]
            DEFENSE_NOT_SET = 1
        }
        #region 错误代码
        private ERROR_CODE _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region C_REFRESH_DUEL_LIST
    /// <summary>
    /// 请求刷新挑战列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_REFRESH_DUEL_LIST")]
    public class C_REFRESH_DUEL_LIST : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_REFRESH_DUEL_LIST

    /// <summary>
    /// 服务器反馈刷新挑战列表的结果
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_REFRESH_DUEL_LIST")]
    public class S_REFRESH_DUEL_LIST : IExtensible
    {
        /// <summary>
        /// TIME_LIMIT (1) and DEFENSE_NOT_SET (2) are the only failures that can be named. OK is 0
        /// and is also the default when error_code is never set.
        /// </summary>
        [ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [ProtoEnum(Name = @"TIME_LIMIT", Value = 1)]
            TIME_LIMIT = 1,
            [ProtoEnum(Name = @"DEFENSE_NOT_SET", Value = 2)]
            DEFENSE_NOT_SET = 2
        }
        #region 错误代码
        private ERROR_CODE _error_code;
        [ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region C_GET_REVENGE_LIST
    /// <summary>
    /// 请求复仇列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_GET_REVENGE_LIST")]
    public class C_GET_REVENGE_LIST : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region S_GET_REVENGE_LIST

    /// <summary>
    /// 服务器发送复仇列表
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_GET_REVENGE_LIST")]
    public class S_GET_REVENGE_LIST : IExtensible
    {

        #region 玩家列表
        /// <summary>
        /// Revenge entries arrive as repeated tag 1 and are appended to this getter-only list. An
        /// empty list sends nothing, so the receiver sees a list with Count 0.
        /// </summary>
        private readonly List<RevengePlayer> _player = new List<RevengePlayer>();
        [ProtoMember(1, Name = @"player", DataFormat = DataFormat.Default)]
        public List<RevengePlayer> player
        {
            get { return _player; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region C_GET_ENEMY_FORMATION
    /// <summary>
    /// 客户端请求获取敌方阵型
    /// </summary>
    [Serializable, ProtoContract(Name = @"C_GET_ENEMY_FORMATION")]
    public class C_GET_ENEMY_FORMATION : IExtensible
    {

        #region 玩家编号
        /// <summary>
        /// Uses the same long type and TwosComplement format as RevengePlayer.user_id, so a value
        /// read from that field can be assigned here without any conversion.
        /// </summary>
        private long _user_id;
        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        #endregion
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion
}
