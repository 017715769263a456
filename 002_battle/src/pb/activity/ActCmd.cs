/*
 * Defines protobuf-net message contracts for activity updates. S_GAME_ACTIVITY_UPDATE carries a
 * repeated list of GameActivityInfo, each of which may nest a SubActivityInfo and an optional card
 * template id. S_PAY_ACTIVITY_UPDATE carries PayActivityInfo entries, each with a list of per-gift
 * buy counts. The ProtoMember tag numbers, not the property order, fix the wire layout, so
 * renumbering a tag breaks decoding against peers using the same schema.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pb.activity
{
    /// <summary>
    /// Both members are required, so protobuf-net writes them even when they hold zero or the
    /// enum's default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SubActivityInfo")]
    public class SubActivityInfo : global::ProtoBuf.IExtensible
    {
        private commdef.GAME_ACTIVITY_TYPE _type;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative enum value costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.GAME_ACTIVITY_TYPE type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _expire_utc;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"expire_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long expire_utc
        {
            get { return _expire_utc; }
            set { _expire_utc = value; }
        }
        /// <summary>
        /// Keeps fields the reader did not recognise, so they survive a decode and re-encode.
        /// GetExtensionObject only allocates it when createIfMissing is true. The same pattern
        /// repeats in every class below.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameActivityInfo")]
    public class GameActivityInfo : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private long _open_utc;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"open_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long open_utc
        {
            get { return _open_utc; }
            set { _open_utc = value; }
        }
        private SubActivityInfo _activity_info = null;
        /// <summary>
        /// This member is optional with a null default, so a null value is left off the wire and
        /// reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"activity_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SubActivityInfo activity_info
        {
            get { return _activity_info; }
            set { _activity_info = value; }
        }
        /// <summary>
        /// The nullable backing field separates an absent value from an explicit 0.
        /// </summary>
        private int? _card_template_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_template_id
        {
            // An absent value reads as 0, so use card_template_idSpecified to tell 0 from unset.
            get { return _card_template_id ?? default(int); }
            set { _card_template_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool card_template_idSpecified
        {
            get { return _card_template_id != null; }
            // This setter only acts when the requested state differs from the current one. Setting
            // true while the field is null stores the getter's 0. Setting false while it holds a
            // value clears it. Any other call does nothing.
            set { if (value == (_card_template_id == null)) _card_template_id = value ? card_template_id : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds these methods by the ShouldSerialize and Reset naming pattern, so the
        /// field is written only when it has been set.
        /// </summary>
        private bool ShouldSerializecard_template_id() { return card_template_idSpecified; }
        private void Resetcard_template_id() { card_template_idSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_GAME_ACTIVITY_UPDATE")]
    public class S_GAME_ACTIVITY_UPDATE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is read-only with no setter, so deserialization appends into this same
        /// instance, and callers fill it in place rather than assigning a new one.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GameActivityInfo> _data = new global::System.Collections.Generic.List<GameActivityInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameActivityInfo> data
        {
            get { return _data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PayActivityBuyInfo")]
    public class PayActivityBuyInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Pairs a gift number with its buy count. One entry per gift goes into
        /// PayActivityInfo.gift_buy_count.
        /// </summary>
        private int _gift_number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gift_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gift_number
        {
            get { return _gift_number; }
            set { _gift_number = value; }
        }
        private int _buy_count;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buy_count
        {
            get { return _buy_count; }
            set { _buy_count = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PayActivityInfo")]
    public class PayActivityInfo : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private long _open_utc;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"open_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long open_utc
        {
            get { return _open_utc; }
            set { _open_utc = value; }
        }
        /// <summary>
        /// Unlike GameActivityInfo, this message carries a required end time next to its open time.
        /// </summary>
        private long _end_utc;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long end_utc
        {
            get { return _end_utc; }
            set { _end_utc = value; }
        }
        /// <summary>
        /// The repeated field is unpacked, so each PayActivityBuyInfo is written as its own
        /// length-prefixed entry under tag 4.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PayActivityBuyInfo> _gift_buy_count = new global::System.Collections.Generic.List<PayActivityBuyInfo>();
        [global::ProtoBuf.ProtoMember(4, Name = @"gift_buy_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PayActivityBuyInfo> gift_buy_count
        {
            get { return _gift_buy_count; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_PAY_ACTIVITY_UPDATE")]
    public class S_PAY_ACTIVITY_UPDATE : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This works the same way as the game-activity update: entries are appended in place, and
        /// an empty list writes nothing for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PayActivityInfo> _data = new global::System.Collections.Generic.List<PayActivityInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PayActivityInfo> data
        {
            get { return _data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
