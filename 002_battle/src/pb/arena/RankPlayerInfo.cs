/*
 * One player's entry in the arena world ranking, held as a protobuf-net contract of five scalar
 * fields tagged 1 to 5. S_GET_WORLD_RANK_LIST carries a list of these entries. Every field is
 * marked required, so each one is written on every serialization even when it holds its default
 * value, for example a level of 0 or a rank of 0.
 */
using ProtoBuf;
using System;
using System.Security;
namespace pb.arena {
    [global::ProtoBuf.ProtoContract(Name=@"RankPlayerInfo")]
    [global::System.Serializable]
    public partial class RankPlayerInfo : global::ProtoBuf.IExtensible
    {
        public RankPlayerInfo() {}
        
        /// <summary>
        /// user_id is a 64-bit signed integer sent as a plain varint, so a negative id would take
        /// the full ten bytes on the wire.
        /// </summary>
        private long _user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _arena_piont;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"arena_piont", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int arena_piont
        {
            get { return _arena_piont; }
            set { _arena_piont = value; }
        }
        /// <summary>
        /// arena_rank and arena_piont are separate ints. Nothing here derives one from the other or
        /// checks their range.
        /// </summary>
        private int _arena_rank;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"arena_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int arena_rank
        {
            get { return _arena_rank; }
            set { _arena_rank = value; }
        }
        /// <summary>
        /// protobuf-net creates this storage lazily when createIfMissing is true. It keeps fields
        /// with unrecognised tags from an incoming message so they survive a later
        /// re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
