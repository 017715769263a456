/*
 * Defines the protobuf-net wire contracts for runes. RuneAttrData pairs an attribute type with an
 * integer amount, and RunePrefixData wraps a single prefix enum. RuneData groups type, slot, star
 * and level with an optional main attribute, a repeated list of extra attributes and an optional
 * prefix. Rune attaches an integer id and an optional price to one RuneData. Each type keeps
 * unrecognised wire fields in its own extension slot, so those fields survive a read-then-write
 * round trip.
 */
namespace pb.common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneAttrData")]
    public class RuneAttrData : global::ProtoBuf.IExtensible
    {
        private global::commdef.ATTR_TYPE _attr_type;
        /// <summary>
        /// Tag 1 is required, so the attribute type is written even when it equals the enum's zero
        /// member. Fields are identified on the wire by tag number, not by name, so renumbering a
        /// member breaks any peer that still uses the old number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.ATTR_TYPE attr_type
        {
            get { return _attr_type; }
            set { _attr_type = value; }
        }
        private int _value;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. An amount such as 150 takes two bytes,
        /// but any negative amount takes ten, because it is sign-extended to 64 bits first.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Starts null. GetExtensionObject creates the buffer only when createIfMissing is true.
        /// protobuf-net puts fields with unknown tags there while reading and writes them back out
        /// when the object is serialised again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePrefixData")]
    public class RunePrefixData : global::ProtoBuf.IExtensible
    {
        private global::commdef.RUNE_PREFIX _prefix;
        /// <summary>
        /// The only field of this message. Because it is required, a rune that has a RunePrefixData
        /// always carries an explicit prefix value, even the enum's zero member.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"prefix", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_PREFIX prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// rune_prefix is null for a rune without a prefix.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneData")]
    public class RuneData : global::ProtoBuf.IExtensible
    {
        private global::commdef.RUNE_TYPE _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_TYPE type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::commdef.RUNE_SLOT _position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT position
        {
            get { return _position; }
            set { _position = value; }
        }
        private int _star;
        /// <summary>
        /// Star and level are independent required ints, and nothing in this type checks them
        /// against each other or against any range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// Optional sub-message that defaults to null. When it is null, tag 5 is left out entirely.
        /// A reader that sees no tag 5 keeps null, so callers must null-check it before reading
        /// main_attr.value.
        /// </summary>
        private RuneAttrData _main_attr = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"main_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RuneAttrData main_attr
        {
            get { return _main_attr; }
            set { _main_attr = value; }
        }
        /// <summary>
        /// The list is created once and never replaced. Deserialising appends one element for each
        /// occurrence of tag 6. An empty list writes nothing and comes back as an empty list, never
        /// as null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RuneAttrData> _extra_attr = new global::System.Collections.Generic.List<RuneAttrData>();
        [global::ProtoBuf.ProtoMember(6, Name=@"extra_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RuneAttrData> extra_attr
        {
            get { return _extra_attr; }
        }
        private RunePrefixData _rune_prefix = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rune_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RunePrefixData rune_prefix
        {
            get { return _rune_prefix; }
            set { _rune_prefix = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Rune")]
    public class Rune : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// The whole rune description is optional on the wire. A Rune can arrive with only its id,
        /// and then data stays null.
        /// </summary>
        private RuneData _data = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RuneData data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// Gold the rune sells for (RuneInfo.Price); the client holds no sell-price table.
        /// </summary>
        private int _price;
        /// <summary>
        /// IsRequired is false and the DefaultValue is 0, so a price of 0 is not written at all. A
        /// reader that gets no tag 3 keeps the initial 0, which means a zero price and a missing
        /// price cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
