/*
 * Message contracts for the rune bag and for rune engraving and prefix changes, declared as
 * protobuf-net classes whose attributes fix field numbers and encodings. Bag change messages carry
 * lists of Rune records or rune ids. The remove, sell and prefix transform requests name either a
 * rune by id or a card and RUNE_SLOT pair. The prefix transform replies return an ERROR_CODE plus
 * the prefix before and after as optional RunePrefixData. AttrPowerup tracks whether an optional
 * scalar was set, using a nullable backing field and the Specified, ShouldSerialize and Reset
 * members that are found by name.
 */
namespace pb.rune
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AttrPowerup")]
    public class AttrPowerup : global::ProtoBuf.IExtensible
    {
        private int _attr_index;
        /// <summary>
        /// attr_index is required and written even when 0, so index 0 is a real value on the wire,
        /// not an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attr_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int attr_index
        {
            get { return _attr_index; }
            set { _attr_index = value; }
        }
        /// <summary>
        /// This is a nullable backing field. Null means is_new_attr was never set, so it is left
        /// out when encoding. True or false means it was set, so it is written.
        /// </summary>
        private bool? _is_new_attr;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_new_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_new_attr
        {
            // An unset field reads as false, so the getter alone cannot tell a field set to false
            // from an absent one. Use is_new_attrSpecified for that.
            get { return _is_new_attr ?? default(bool); }
            set { _is_new_attr = value; }
        }
        /// <summary>
        /// These attributes keep the property out of XmlSerializer output and out of designer
        /// property lists.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_new_attrSpecified
        {
            get { return _is_new_attr != null; }
            // The setter acts only when the call changes presence. Example: with the field null,
            // setting true gives true == (null == null), which holds, so the field becomes
            // this.is_new_attr, which is false: present with the value false. With the field
            // holding true, setting false gives false == false, so the field becomes null. Setting
            // true on a present field, or false on an absent one, leaves it as it is.
            set { if (value == (_is_new_attr == null)) _is_new_attr = value ? this.is_new_attr : (bool?)null; }
        }
        /// <summary>
        /// These private methods follow the ShouldSerialize and Reset naming pattern that
        /// serializers and the component model look up by reflection, and they are only reached
        /// that way. The first skips the field while it is unset. The second clears it back to null
        /// through the Specified setter.
        /// </summary>
        private bool ShouldSerializeis_new_attr() { return is_new_attrSpecified; }
        private void Resetis_new_attr() { is_new_attrSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EngraveSlot")]
    public class EngraveSlot : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// RUNE_SLOT is an enum written as a varint under field 1. It is required, so its zero
        /// value is sent too.
        /// </summary>
        private global::commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ADD")]
    public class S_ADD : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// New runes arrive as nested Rune messages under field 1. Decoding appends to this
        /// readonly list, so a reused instance keeps its earlier entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::pb.common.Rune> _rune = new global::System.Collections.Generic.List<global::pb.common.Rune>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::pb.common.Rune> rune
        {
            get { return _rune; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_DEL")]
    public class S_DEL : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// rune_id is a repeated int without packing, so each id gets its own field 1 tag. Example:
        /// ids 5 and 7 encode as tag, 5, tag, 7, which is four bytes in all. An empty list writes
        /// nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _rune_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> rune_id
        {
            get { return _rune_id; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_UPDATE")]
    public class S_UPDATE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// S_UPDATE has the same layout as S_ADD, so one list of runes gives identical bytes in
        /// either. Only the message type says whether the runes are added or changed.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::pb.common.Rune> _rune = new global::System.Collections.Generic.List<global::pb.common.Rune>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::pb.common.Rune> rune
        {
            get { return _rune; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ENGRAVE")]
    public class S_ENGRAVE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This enum declares OK alone. Field 1 is still required, so the reply always writes it.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
        }

        private S_ENGRAVE.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_ENGRAVE.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        /// <summary>
        /// This is an optional message field. Null is left out when encoding, and it stays null
        /// after decoding when field 2 is absent. Because the RUNE_SLOT sits inside EngraveSlot, a
        /// reply can leave it out entirely, which a bare required RUNE_SLOT field could not do.
        /// </summary>
        private EngraveSlot _slot = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public EngraveSlot slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_REMOVE")]
    public class C_REMOVE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// C_REMOVE, C_STORAGE_REMOVE, C_CARD_TRANSFORM_PREFIX and C_STORAGE_CARD_TRANSFORM_PREFIX
        /// share this layout: card_id in field 1 and a RUNE_SLOT in field 2, both required. Equal
        /// values therefore give equal bytes, so which request is meant depends only on the message
        /// type.
        /// </summary>
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// Being required, the slot is written even when its value is the enum's zero member.
        /// </summary>
        private global::commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_REMOVE")]
    public class S_REMOVE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The number 2 is RUNE_BAG_FULL here but NO_STONE in the prefix transform replies. Read a
        /// code only through the nested enum of the reply that carried it.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
            NOT_ENOUGH_GOLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"RUNE_BAG_FULL", Value=2)]
            RUNE_BAG_FULL = 2,
        }

        /// <summary>
        /// Required, so even OK is written as a two-byte field: tag, then 0.
        /// </summary>
        private S_REMOVE.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_REMOVE.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_STORAGE_REMOVE")]
    public class C_STORAGE_REMOVE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This has the same fields and numbers as C_REMOVE. A C_REMOVE body decodes cleanly as
        /// this type, and this type as C_REMOVE, so callers must keep the message type attached.
        /// </summary>
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private global::commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// No fields are declared, so a plain instance encodes to zero bytes. Only data kept in the
    /// extension object would add any.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_STORAGE_REMOVE")]
    public class S_STORAGE_REMOVE : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_SELL")]
    public class C_SELL : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// rune_id names one rune by a required varint. C_TRANSFORM_PREFIX has the same shape, and
        /// they differ only in contract name.
        /// </summary>
        private int _rune_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rune_id
        {
            get { return _rune_id; }
            set { _rune_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_SELL")]
    public class S_SELL : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// S_SELL is also empty: it carries no result code, so the reply holds nothing beyond its
        /// own type.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_TRANSFORM_PREFIX")]
    public class C_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        private int _rune_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rune_id
        {
            get { return _rune_id; }
            set { _rune_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_TRANSFORM_PREFIX")]
    public class S_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All three prefix transform replies declare OK, NOT_ENOUGH_GOLD and NO_STONE with values
        /// 0, 1 and 2, but each as its own nested type. Moving a code from one to another needs an
        /// explicit cast.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
            NOT_ENOUGH_GOLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"NO_STONE", Value=2)]
            NO_STONE = 2,
        }

        private S_TRANSFORM_PREFIX.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_TRANSFORM_PREFIX.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        /// <summary>
        /// old_prefix and new_prefix are optional and null when their field is absent. Nothing here
        /// requires them on OK, so check each for null before reading.
        /// </summary>
        private pb.common.RunePrefixData _old_prefix = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData old_prefix
        {
            get { return _old_prefix; }
            set { _old_prefix = value; }
        }
        /// <summary>
        /// Field 3 is independent of field 2: either, both or neither may be present in a decoded
        /// reply.
        /// </summary>
        private pb.common.RunePrefixData _new_prefix = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData new_prefix
        {
            get { return _new_prefix; }
            set { _new_prefix = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_CARD_TRANSFORM_PREFIX")]
    public class C_CARD_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        private int _card_id;
        /// <summary>
        /// Required varint; card 0 is written as 0 and is not treated as absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private global::commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CARD_TRANSFORM_PREFIX")]
    public class S_CARD_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
            NOT_ENOUGH_GOLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"NO_STONE", Value=2)]
            NO_STONE = 2,
        }

        /// <summary>
        /// This reply uses the same layout as S_TRANSFORM_PREFIX: the result in field 1 and the
        /// prefixes in fields 2 and 3.
        /// </summary>
        private S_CARD_TRANSFORM_PREFIX.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_CARD_TRANSFORM_PREFIX.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private pb.common.RunePrefixData _old_prefix = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData old_prefix
        {
            get { return _old_prefix; }
            set { _old_prefix = value; }
        }
        /// <summary>
        /// Left out when null, like old_prefix; the DefaultValue(null) attribute marks null as the
        /// value that needs no bytes.
        /// </summary>
        private pb.common.RunePrefixData _new_prefix = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData new_prefix
        {
            get { return _new_prefix; }
            set { _new_prefix = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_STORAGE_CARD_TRANSFORM_PREFIX")]
    public class C_STORAGE_CARD_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is the storage counterpart of C_CARD_TRANSFORM_PREFIX, with identical field numbers
        /// and formats, so equal values encode to equal bytes.
        /// </summary>
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private global::commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_STORAGE_CARD_TRANSFORM_PREFIX")]
    public class S_STORAGE_CARD_TRANSFORM_PREFIX : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_GOLD", Value=1)]
            NOT_ENOUGH_GOLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"NO_STONE", Value=2)]
            NO_STONE = 2,
        }

        /// <summary>
        /// As in the other two transform replies, field 1 is written even when OK, and the prefixes
        /// follow only when they are set.
        /// </summary>
        private S_STORAGE_CARD_TRANSFORM_PREFIX.ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public S_STORAGE_CARD_TRANSFORM_PREFIX.ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private pb.common.RunePrefixData _old_prefix = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData old_prefix
        {
            get { return _old_prefix; }
            set { _old_prefix = value; }
        }
        /// <summary>
        /// A reader gets null here when field 3 is missing, whatever error_code says.
        /// </summary>
        private pb.common.RunePrefixData _new_prefix = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_prefix", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.common.RunePrefixData new_prefix
        {
            get { return _new_prefix; }
            set { _new_prefix = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
