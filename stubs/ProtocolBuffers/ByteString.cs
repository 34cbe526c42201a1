// Stand-in for Google.ProtocolBuffers.ByteString (protobuf-csharp-port 2.4): an immutable byte sequence.
namespace Google.ProtocolBuffers
{
    public sealed class ByteString
    {
        private static readonly ByteString empty = new ByteString(new byte[0]);
        internal readonly byte[] bytes;

        private ByteString(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static ByteString Empty
        {
            get { return empty; }
        }

        internal int Length
        {
            get { return bytes.Length; }
        }

        public static ByteString CopyFrom(byte[] bytes)
        {
            return new ByteString((byte[])bytes.Clone());
        }

        internal static ByteString AttachBytes(byte[] bytes)
        {
            return new ByteString(bytes);
        }

        public byte[] ToByteArray()
        {
            return (byte[])bytes.Clone();
        }
    }
}
