/*
 * Reads and writes unsigned 64-bit integers by calling ProtoReader.ReadUInt64 and
 * ProtoWriter.WriteUInt64 directly. It requires no old value and returns the value it read.
 */
using System;

namespace ProtoBuf.Serializers
{
    using Meta;

    /// <summary>
    /// Serializer for unsigned 64-bit integers
    /// </summary>
    internal sealed class UInt64Serializer : IProtoSerializer
    {

        public UInt64Serializer(TypeModel model)
        {
        }
        public Type ExpectedType { get { return expectedType; } }
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        private static readonly Type expectedType = typeof(UInt64);
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64();
        }
        public void Write(object value, ProtoWriter dest)
        {
            // The unbox accepts only a boxed UInt64; any other boxed numeric type throws
            // InvalidCastException.
            ProtoWriter.WriteUInt64((UInt64)value, dest);
        }
    }
}
