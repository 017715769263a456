/*
 * Defines a protobuf-net contract for one opposing card in an arena lineup: its slot, template,
 * star, awakened flag and level. All five members are required, so every one is written even when
 * it is zero or false. Tags 1–5 fix the wire layout, so reordering the properties is harmless but
 * renumbering a tag breaks decoding against the same schema.
 */
using System;
using ProtoBuf;

namespace pb.arena
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EnemyCard")]
    public class EnemyCard : global::ProtoBuf.IExtensible
    {
        private int _position_number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int position_number
        {
            get { return _position_number; }
            set { _position_number = value; }
        }
        private int _template_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id; }
            set { _template_id = value; }
        }
        private int _star;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private bool _awakened;
        /// <summary>
        /// A bool with the Default format encodes as a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool awakened
        {
            get { return _awakened; }
            set { _awakened = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Keeps unrecognised fields across a decode and re-encode. It is only allocated when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
