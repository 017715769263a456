/*
 * Wraps a string serializer so that a Uri is stored as its AbsoluteUri text. Write hands that
 * string to the tail, and Read turns the string the tail returns back into a Uri.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    sealed class UriDecorator : ProtoDecoratorBase
    {
        public UriDecorator(TypeModel model, IProtoSerializer tail)
            : base(tail)
        {

        }
        public override Type ExpectedType
        {
            get { return expectedType; }
        }
        private static readonly Type expectedType = typeof(Uri);
        public override bool RequiresOldValue { get { return false; } }
        public override bool ReturnsValue { get { return true; } }

        public override void Write(object value, ProtoWriter dest)
        {
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            // An empty string read from the stream gives null rather than a Uri, and any other
            // text goes to the Uri constructor.
            return s.Length == 0 ? null : new Uri(s);
            // note that the two are *not* meant to be symmetrical
        }
    }
}
