// Stand-in for protobuf-csharp-port 2.4's small helpers: ExtensionRegistry, InvalidProtocolBufferException,
// WireFormat and ThrowHelper (the members the generated barrage_protos code calls).
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    /// <summary>No extensions exist in this stand-in; only the empty registry is handed around.</summary>
    public sealed class ExtensionRegistry
    {
        private static readonly ExtensionRegistry empty = new ExtensionRegistry();

        private ExtensionRegistry() { }

        public static ExtensionRegistry Empty
        {
            get { return empty; }
        }
    }

    public class InvalidProtocolBufferException : IOException
    {
        internal InvalidProtocolBufferException(string message) : base(message) { }

        public static InvalidProtocolBufferException InvalidTag()
        {
            return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
        }

        internal static InvalidProtocolBufferException TruncatedMessage()
        {
            return new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
        }
    }

    public static class WireFormat
    {
        internal const int WireTypeVarint = 0;
        internal const int WireTypeFixed64 = 1;
        internal const int WireTypeLengthDelimited = 2;
        internal const int WireTypeStartGroup = 3;
        internal const int WireTypeEndGroup = 4;
        internal const int WireTypeFixed32 = 5;

        internal static uint MakeTag(int fieldNumber, int wireType)
        {
            return (uint)(fieldNumber << 3) | (uint)wireType;
        }

        public static bool IsEndGroupTag(uint tag)
        {
            return (tag & 7) == WireTypeEndGroup;
        }
    }

    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
