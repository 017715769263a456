/*
 * Defines protobuf-net message contracts for rune and card power-up requests and replies, plus one
 * engrave request, each mapping C# properties to protobuf field numbers. The C_ classes carry
 * integer ids, a RUNE_SLOT in the two card classes and, in three of them, an optional extra_item.
 * The S_ classes carry a required error code, an optional success flag and an optional nested
 * AttrPowerup. Optional scalars use a nullable backing field, a non-nullable property, a
 * *Specified switch and ShouldSerialize/Reset methods, which protobuf-net finds by naming
 * convention to decide whether a field is written. The classes share no state and have no required
 * call order.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace pb.rune
{

    /// <summary>
    /// Field 1 is required and field 2 is optional, so a serialized instance always contains
    /// rune_id and contains extra_item only after it is assigned or switched on through
    /// extra_itemSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"C_POWER_UP")]
    [global::System.Serializable]
    public class C_POWER_UP : global::ProtoBuf.IExtensible
    {
        private int _rune_id;
        /// <summary>
        /// IsRequired makes protobuf-net always write this field, even when its value is 0, because
        /// a plain int has no way to mark it as absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rune_id
        {
            get { return _rune_id; }
            set { _rune_id = value; }
        }
        /// <summary>
        /// The nullable backing field separates "never set" (null) from "set to 0". A plain int
        /// would make those two states look the same on the wire.
        /// </summary>
        private int? _extra_item;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"extra_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int extra_item
        {
            // The getter returns 0 when the field is absent, so a reader cannot tell absent from
            // zero by this property alone and must check extra_itemSpecified.
            get { return _extra_item ?? default(int); }
            set { _extra_item = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool extra_itemSpecified
        {
            get { return _extra_item != null; }
            set
            {
                // The value changes only when the requested state differs from the current one.
                // For example, switching on from null stores extra_item, which is 0 at that point.
                // Switching off from 5 stores null. Switching on while it is already 5 leaves it
                // at 5.
                if (value == (_extra_item == null))
                    _extra_item = value ? extra_item : (int?)null;
            }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention. When it returns false, field 2 is left out
        /// of the output entirely.
        /// </summary>
        private bool ShouldSerializeextra_item() => extra_itemSpecified;
        /// <summary>
        /// Returns the field to the absent state (null), so it will not be serialized until it is
        /// assigned again.
        /// </summary>
        private void Resetextra_item() => extra_itemSpecified = false;

        /// <summary>
        /// Filled lazily by Extensible.GetExtensionObject when createIfMissing is true. It holds
        /// fields read from the wire that this contract does not declare, so they can be written
        /// back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"S_POWER_UP")]
    [global::System.Serializable]
    public class S_POWER_UP : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// OK and SUCCESS are aliases for 0, so comparing against either name matches the same
        /// value. Formatting 0 as text may produce either name.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_RUNE", Value = 1)]
            NO_RUNE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_GOLD", Value = 2)]
            NOT_ENOUGH_GOLD = 2,
        }

        private ERROR_CODE _error_code;
        /// <summary>
        /// Required and encoded as a varint. A freshly constructed reply holds 0 (OK/SUCCESS) until
        /// this is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private bool? _success;
        /// <summary>
        /// Optional bool with the same nullable pattern as extra_item. A reply that never sets it
        /// reads back as false with successSpecified false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success ?? default(bool); }
            set { _success = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool successSpecified
        {
            get { return _success != null; }
            set
            {
                // Turning this on from null stores success, which is false at that point. Turning
                // it off discards the stored value.
                if (value == (_success == null))
                    _success = value ? success : (bool?)null;
            }
        }
        /// <summary>
        /// Controls whether field 2 is written. It is false while _success is null.
        /// </summary>
        private bool ShouldSerializesuccess() => successSpecified;
        private void Resetsuccess() => successSpecified = false;

        /// <summary>
        /// Nested message in field 3. A null reference means the field is not written, and
        /// DefaultValue(null) records that null is the default.
        /// </summary>
        private AttrPowerup _attr_powerup;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"attr_powerup", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AttrPowerup attr_powerup
        {
            get { return _attr_powerup; }
            set { _attr_powerup = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same optional extra_item pattern as C_POWER_UP, but here extra_item is field 3 because
    /// card_id and slot take fields 1 and 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"C_CARD_POWER_UP")]
    [global::System.Serializable]
    public class C_CARD_POWER_UP : global::ProtoBuf.IExtensible
    {
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// Required enum field from commdef. If it is never assigned, it is sent as the enum's 0
        /// value.
        /// </summary>
        private commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private int? _extra_item;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"extra_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int extra_item
        {
            get { return _extra_item ?? default(int); }
            set { _extra_item = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool extra_itemSpecified
        {
            get { return _extra_item != null; }
            set
            {
                // Behaves like the other Specified setters: it acts only when the requested state
                // differs from the current one, and switching on from absent yields 0.
                if (value == (_extra_item == null))
                    _extra_item = value ? extra_item : (int?)null;
            }
        }
        private bool ShouldSerializeextra_item() => extra_itemSpecified;
        private void Resetextra_item() => extra_itemSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The numbering differs from S_POWER_UP: here NOT_ENOUGH_GOLD is 3 and 2 means NO_CARD. Each
    /// nested ERROR_CODE is its own type, so raw numbers cannot be carried over between the two
    /// replies.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"S_CARD_POWER_UP")]
    [global::System.Serializable]
    public class S_CARD_POWER_UP : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_RUNE", Value = 1)]
            NO_RUNE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_CARD", Value = 2)]
            NO_CARD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_GOLD", Value = 3)]
            NOT_ENOUGH_GOLD = 3,
        }

        private ERROR_CODE _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private bool? _success;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success ?? default(bool); }
            set { _success = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool successSpecified
        {
            get { return _success != null; }
            set
            {
                // Switching on from absent stores false. Switching off clears the value regardless
                // of what was stored.
                if (value == (_success == null))
                    _success = value ? success : (bool?)null;
            }
        }
        private bool ShouldSerializesuccess() => successSpecified;
        private void Resetsuccess() => successSpecified = false;

        /// <summary>
        /// Field 3 as in S_POWER_UP. It is written only when it holds a non-null AttrPowerup.
        /// </summary>
        private AttrPowerup _attr_powerup;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"attr_powerup", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AttrPowerup attr_powerup
        {
            get { return _attr_powerup; }
            set { _attr_powerup = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Field numbers and types are identical to C_CARD_POWER_UP. Protobuf bytes carry no message
    /// name, so the receiver can only tell the two apart by the context in which the bytes arrive.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"C_STORAGE_CARD_POWER_UP")]
    [global::System.Serializable]
    public class C_STORAGE_CARD_POWER_UP : global::ProtoBuf.IExtensible
    {
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// Required slot, field 2, encoded as a varint like card_id.
        /// </summary>
        private commdef.RUNE_SLOT _slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.RUNE_SLOT slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private int? _extra_item;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"extra_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int extra_item
        {
            get { return _extra_item ?? default(int); }
            set { _extra_item = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool extra_itemSpecified
        {
            get { return _extra_item != null; }
            set
            {
                // Same switching rule as the other extra_item members. Turning this on without
                // assigning extra_item first sends 0.
                if (value == (_extra_item == null))
                    _extra_item = value ? extra_item : (int?)null;
            }
        }
        private bool ShouldSerializeextra_item() => extra_itemSpecified;
        private void Resetextra_item() => extra_itemSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same layout and ERROR_CODE numbering as S_CARD_POWER_UP, including OK and SUCCESS both being
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"S_STORAGE_CARD_POWER_UP")]
    [global::System.Serializable]
    public class S_STORAGE_CARD_POWER_UP : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoContract(Name = @"ERROR_CODE")]
        public enum ERROR_CODE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"OK", Value = 0)]
            OK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_RUNE", Value = 1)]
            NO_RUNE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NO_CARD", Value = 2)]
            NO_CARD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_ENOUGH_GOLD", Value = 3)]
            NOT_ENOUGH_GOLD = 3,
        }

        private ERROR_CODE _error_code;
        /// <summary>
        /// Required field 1. It is always written, even when it equals 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ERROR_CODE error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }
        private bool? _success;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success ?? default(bool); }
            set { _success = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool successSpecified
        {
            get { return _success != null; }
            set
            {
                // Keeps an existing success value when asked to turn on while it is already
                // present.
                if (value == (_success == null))
                    _success = value ? success : (bool?)null;
            }
        }
        private bool ShouldSerializesuccess() => successSpecified;
        private void Resetsuccess() => successSpecified = false;

        private AttrPowerup _attr_powerup;
        /// <summary>
        /// A null reference leaves field 3 out of the serialized reply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"attr_powerup", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AttrPowerup attr_powerup
        {
            get { return _attr_powerup; }
            set { _attr_powerup = value; }
        }
        /// <summary>
        /// Holds any fields that are unknown to this contract, so they survive a
        /// deserialize-then-serialize round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Both fields are required and there is no optional member, so this class has no Specified,
    /// ShouldSerialize or Reset members. card_id and rune_id are always written, and unassigned
    /// ones go out as 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"C_ENGRAVE")]
    [global::System.Serializable]
    public class C_ENGRAVE : global::ProtoBuf.IExtensible
    {
        private int _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// rune_id is field 2 here, whereas in C_POWER_UP it is field 1, so the two messages do not
        /// share a field layout.
        /// </summary>
        private int _rune_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rune_id
        {
            get { return _rune_id; }
            set { _rune_id = value; }
        }
        /// <summary>
        /// Created only on demand. It stays null until protobuf-net or other code asks for it with
        /// createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021
