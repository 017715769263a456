/*
 * Passes 16-bit unsigned integers straight through to ProtoReader.ReadUInt16 and
 * ProtoWriter.WriteUInt16. It never asks for the old value, so Read ignores its value argument.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    /// <summary>
    /// Serializer for 16-bit unsigned integers
    /// </summary>
    internal class UInt16Serializer : IProtoSerializer
    {

        public UInt16Serializer(TypeModel model)
        {
        }
        public virtual Type ExpectedType { get { return expectedType; } }
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        private static readonly Type expectedType = typeof(UInt16);
        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16();
        }
        public virtual void Write(object value, ProtoWriter dest)
        {
            // The unbox needs a boxed UInt16, so any other boxed type, even an int, throws
            // InvalidCastException.
            ProtoWriter.WriteUInt16((UInt16)value, dest);
        }
    }
}
