/*
 * Request and response contracts for a text command exchange: C_COMMAND_REQUEST carries one
 * required string, and S_COMMAND_RESPONSE returns a required success flag with optional info text.
 * Both follow protobuf-net tag, optional-field and extension-data conventions.
 */
using ProtoBuf;
using System;
namespace pb.gm
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C_COMMAND_REQUEST")]
    public class C_COMMAND_REQUEST : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so the text is written even when empty; this class neither parses nor checks
        /// its contents.
        /// </summary>
        private string _text;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S_COMMAND_RESPONSE")]
    public class S_COMMAND_RESPONSE : global::ProtoBuf.IExtensible
    {
        private bool _success;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }

        private string _info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string info
        {
            // Unset info reads as an empty string; infoSpecified tells an omitted reply text from
            // an empty one.
            get { return _info ?? string.Empty; }
            set { _info = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool infoSpecified
        {
            get { return _info != null; }
            // Setting true on unset info stores an empty string; setting false discards any
            // existing text.
            set { if (value == (_info == null))_info = value ? this.info : (string)null; }
        }

        private bool ShouldSerializeinfo() { return infoSpecified; }
        private void Resetinfo() { infoSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
