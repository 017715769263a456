/*
 * Declares the wire contracts used around reconnecting. C_RECONNECT holds one required counter,
 * and S_RECONNECT holds a required result code plus a counter that is written only when set. The
 * remaining three types have no fields at all, so only the type itself carries information.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb
{
namespace login
{
    [Serializable, ProtoContract(Name=@"C_RECONNECT")]
    public class C_RECONNECT : IExtensible
    {
        public C_RECONNECT() {}
        
        /// <summary>
        /// Required, so it is always written, even when it is 0.
        /// </summary>
        private int _client_recv_number;
        [ProtoMember(1, IsRequired = true, Name=@"client_recv_number", DataFormat = DataFormat.TwosComplement)]
        public int client_recv_number
        {
            get { return _client_recv_number; }
            set { _client_recv_number = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"S_RECONNECT")]
    public class S_RECONNECT : IExtensible
    {
        public S_RECONNECT() {}
        
        private pb.login.S_RECONNECT.ErrorCode _result;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        public pb.login.S_RECONNECT.ErrorCode result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Stored as int? so that an absent field can be told apart from a received 0; the property
        /// below hides this by returning 0 when the field is absent, so check
        /// server_recv_numberSpecified first.
        /// </summary>
        private int? _server_recv_number;
        [ProtoMember(2, IsRequired = false, Name=@"server_recv_number", DataFormat = DataFormat.TwosComplement)]
        public int server_recv_number
        {
            get { return _server_recv_number ?? default(int); }
            set { _server_recv_number = value; }
        }
        /// <summary>
        /// XmlIgnore and Browsable(false) keep this helper out of XML serialization and designer
        /// property grids; protobuf-net reads the Specified suffix as the presence flag for
        /// server_recv_number.
        /// </summary>
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool server_recv_numberSpecified
        {
            get { return _server_recv_number != null; }
            set
            {
                bool useValue = value;
                // State changes only when the requested presence differs from the current one:
                // turning presence on for an absent field stores the getter's fallback of 0, and
                // turning it off clears any stored value back to null.
                if (useValue != (_server_recv_number == null))
                    _server_recv_number = useValue ? server_recv_number : (int?) null;
            }
        }
        /// <summary>
        /// Picked up by name, following the ShouldSerialize/Reset convention: the field is written
        /// only when present, and a reset marks it absent.
        /// </summary>
        private bool ShouldSerializeserver_recv_number() { return server_recv_numberSpecified; }
        private void Resetserver_recv_number() { server_recv_numberSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Members start at 1, so a newly constructed S_RECONNECT holds 0 in result, which names no
        /// member, until result is assigned.
        /// </summary>
        [ProtoContract(Name=@"ErrorCode")]
        public enum ErrorCode
        {
            
            [ProtoEnum(Name=@"OK", Value=1)]
            OK = 1,
            
            [ProtoEnum(Name=@"CAN_NOT_RECONNECT", Value=2)]
            CAN_NOT_RECONNECT = 2
        }
        
    }

    /// <summary>
    /// Has no fields, so an instance encodes to an empty payload; unknown fields read into it are
    /// still kept in the extension slot.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S_RECONNECT_COMPLETED")]
    public class S_RECONNECT_COMPLETED : IExtensible
    {
        public S_RECONNECT_COMPLETED() {}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Also field-less, so receiving this type is the entire message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C_RECONNECT_COMPLETED_RESPONSE")]
    public class C_RECONNECT_COMPLETED_RESPONSE : IExtensible
    {
        public C_RECONNECT_COMPLETED_RESPONSE() {}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Field-less as well; it carries no details beyond its own type.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S_OFFSITE_LOGIN_NOTIFY")]
    public class S_OFFSITE_LOGIN_NOTIFY : IExtensible
    {
        public S_OFFSITE_LOGIN_NOTIFY() {}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
}
