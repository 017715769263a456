/*
 * Message describing a battle to begin. It has a required battle_type at tag 1, four optional
 * scalars at tags 2 to 5, and a repeated list of StageUnits at tag 6. The optional fields use
 * nullable backing values with Specified, ShouldSerialize and Reset members, so a getter yields 0
 * or false for a value that was never sent. The units form two levels: stage_unit[i].unit[j] is
 * the j-th Unit of the i-th stage.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
namespace pb.battle {
    [global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_START")]
    [global::System.Serializable]
    public partial class S_BATTLE_START : global::ProtoBuf.IExtensible
    {
        public S_BATTLE_START() {}
        
        /// <summary>
        /// battle_type is required, so it is always written even when its numeric value is 0.
        /// </summary>
        private commdef.BATTLE_TYPE _battle_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.BATTLE_TYPE battle_type
        {
            get { return _battle_type; }
            set { _battle_type = value; }
        }
        /// <summary>
        /// battle_id is optional here, unlike the required battle_id in the client start requests.
        /// An unset value reads as 0, so battle_idSpecified is the only way to tell that it was
        /// omitted.
        /// </summary>
        private int? _battle_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id ?? default(int); }
            set { _battle_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool battle_idSpecified
        {
            get { return _battle_id != null; }
            // The state changes only when it differs from the requested one. Setting the flag true
            // on an absent id makes it present as 0; setting it false on id 12 clears it to null;
            // setting it true on id 12 changes nothing.
            set { if (value == (_battle_id == null)) _battle_id = value ? this.battle_id : (int?) null; }
        }
        private bool ShouldSerializebattle_id() { return battle_idSpecified; }
        private void Resetbattle_id() { battle_idSpecified = false; }

        /// <summary>
        /// Because this is bool?, an explicit false is sent on the wire, while an absent value also
        /// reads as false.
        /// </summary>
        private bool? _is_newbie_battle;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_newbie_battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_newbie_battle
        {
            get { return _is_newbie_battle ?? default(bool); }
            set { _is_newbie_battle = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_newbie_battleSpecified
        {
            get { return _is_newbie_battle != null; }
            set { if (value == (_is_newbie_battle == null)) _is_newbie_battle = value ? this.is_newbie_battle : (bool?) null; }
        }
        private bool ShouldSerializeis_newbie_battle() { return is_newbie_battleSpecified; }
        private void Resetis_newbie_battle() { is_newbie_battleSpecified = false; }

        /// <summary>
        /// secret_card_template and secret_level at tags 4 and 5 are separate optionals. Nothing
        /// here ties one's presence to the other's, so either can arrive without its partner.
        /// </summary>
        private int? _secret_card_template;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"secret_card_template", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int secret_card_template
        {
            get { return _secret_card_template ?? default(int); }
            set { _secret_card_template = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool secret_card_templateSpecified
        {
            get { return _secret_card_template != null; }
            set { if (value == (_secret_card_template == null)) _secret_card_template = value ? this.secret_card_template : (int?) null; }
        }
        private bool ShouldSerializesecret_card_template() { return secret_card_templateSpecified; }
        private void Resetsecret_card_template() { secret_card_templateSpecified = false; }

        private int? _secret_level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"secret_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int secret_level
        {
            get { return _secret_level ?? default(int); }
            set { _secret_level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool secret_levelSpecified
        {
            get { return _secret_level != null; }
            set { if (value == (_secret_level == null)) _secret_level = value ? this.secret_level : (int?) null; }
        }
        private bool ShouldSerializesecret_level() { return secret_levelSpecified; }
        private void Resetsecret_level() { secret_levelSpecified = false; }

        /// <summary>
        /// Get-only and created with the object, so the list is never null. Each element is one
        /// stage in list order, and an element's inner unit list may be empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb.battle.StageUnits> _stage_unit = new global::System.Collections.Generic.List<pb.battle.StageUnits>();
        [global::ProtoBuf.ProtoMember(6, Name=@"stage_unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb.battle.StageUnits> stage_unit
        {
            get { return _stage_unit; }
        }
        /// <summary>
        /// Lazily created storage that keeps unrecognised tagged fields across deserialization and
        /// re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
