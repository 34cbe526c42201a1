// Stand-in for Google.ProtocolBuffers.ICodedOutputStream / CodedOutputStream (protobuf-csharp-port 2.4):
// writes protobuf binary wire format (varints, length-delimited fields) and computes field sizes.
using System.Collections.Generic;
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface ICodedOutputStream
    {
        void WriteBytes(int fieldNumber, string fieldName, ByteString value);
        void WriteUInt32(int fieldNumber, string fieldName, uint value);
        void WriteBytesArray(int fieldNumber, string fieldName, IEnumerable<ByteString> list);
    }

    public sealed class CodedOutputStream : ICodedOutputStream
    {
        private readonly Stream output;

        internal CodedOutputStream(Stream output)
        {
            this.output = output;
        }

        public void WriteBytes(int fieldNumber, string fieldName, ByteString value)
        {
            WriteRawVarint32(WireFormat.MakeTag(fieldNumber, WireFormat.WireTypeLengthDelimited));
            WriteRawVarint32((uint)value.Length);
            WriteRawBytes(value.bytes);
        }

        public void WriteUInt32(int fieldNumber, string fieldName, uint value)
        {
            WriteRawVarint32(WireFormat.MakeTag(fieldNumber, WireFormat.WireTypeVarint));
            WriteRawVarint32(value);
        }

        public void WriteBytesArray(int fieldNumber, string fieldName, IEnumerable<ByteString> list)
        {
            foreach (ByteString value in list)
            {
                WriteBytes(fieldNumber, fieldName, value);
            }
        }

        internal void WriteRawVarint32(uint value)
        {
            while (value > 0x7F)
            {
                output.WriteByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            output.WriteByte((byte)value);
        }

        internal void WriteRawBytes(byte[] bytes)
        {
            output.Write(bytes, 0, bytes.Length);
        }

        public static int ComputeBytesSize(int fieldNumber, ByteString value)
        {
            return ComputeRawVarint32Size(WireFormat.MakeTag(fieldNumber, 0)) + ComputeBytesSizeNoTag(value);
        }

        public static int ComputeUInt32Size(int fieldNumber, uint value)
        {
            return ComputeRawVarint32Size(WireFormat.MakeTag(fieldNumber, 0)) + ComputeRawVarint32Size(value);
        }

        public static int ComputeBytesSizeNoTag(ByteString value)
        {
            return ComputeRawVarint32Size((uint)value.Length) + value.Length;
        }

        internal static int ComputeRawVarint32Size(uint value)
        {
            int size = 1;
            while (value > 0x7F)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
    }
}
