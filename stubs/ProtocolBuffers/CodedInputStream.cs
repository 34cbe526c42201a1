// Stand-in for Google.ProtocolBuffers.ICodedInputStream / CodedInputStream (protobuf-csharp-port 2.4):
// reads protobuf binary wire format from a byte buffer.
using System;
using System.Collections.Generic;
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface ICodedInputStream
    {
        bool ReadTag(out uint fieldTag, out string fieldName);
        bool ReadBytes(ref ByteString value);
        bool ReadUInt32(ref uint value);
        void ReadBytesArray(uint fieldTag, string fieldName, ICollection<ByteString> list);
    }

    internal sealed class CodedInputStream : ICodedInputStream
    {
        private readonly byte[] buffer;
        private int pos;

        internal CodedInputStream(byte[] buffer)
        {
            this.buffer = buffer;
        }

        internal bool IsAtEnd
        {
            get { return pos >= buffer.Length; }
        }

        /// <summary>Binary input carries no field names: the name is always null; false at the end of the input.</summary>
        public bool ReadTag(out uint fieldTag, out string fieldName)
        {
            fieldName = null;
            if (IsAtEnd)
            {
                fieldTag = 0;
                return false;
            }
            fieldTag = ReadRawVarint32();
            return true;
        }

        public bool ReadBytes(ref ByteString value)
        {
            int size = (int)ReadRawVarint32();
            value = ByteString.AttachBytes(ReadRawBytes(size));
            return true;
        }

        public bool ReadUInt32(ref uint value)
        {
            value = ReadRawVarint32();
            return true;
        }

        /// <summary>Reads the one element at the current position; the next element comes with its own tag.</summary>
        public void ReadBytesArray(uint fieldTag, string fieldName, ICollection<ByteString> list)
        {
            ByteString value = null;
            ReadBytes(ref value);
            list.Add(value);
        }

        private byte ReadRawByte()
        {
            if (IsAtEnd)
            {
                throw InvalidProtocolBufferException.TruncatedMessage();
            }
            return buffer[pos++];
        }

        /// <summary>Up to ten bytes are read (a negative int32 takes ten); bits above 32 are dropped.</summary>
        internal uint ReadRawVarint32()
        {
            uint result = 0;
            for (int i = 0; i < 10; i++)
            {
                byte b = ReadRawByte();
                if (i < 5)
                {
                    result |= (uint)(b & 0x7F) << (7 * i);
                }
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new InvalidProtocolBufferException("CodedInputStream encountered a malformed varint.");
        }

        internal byte[] ReadRawBytes(int size)
        {
            if (size < 0)
            {
                throw new InvalidProtocolBufferException("CodedInputStream encountered an embedded string or message which claimed to have negative size.");
            }
            if (size > buffer.Length - pos)
            {
                throw InvalidProtocolBufferException.TruncatedMessage();
            }
            byte[] bytes = new byte[size];
            Array.Copy(buffer, pos, bytes, 0, size);
            pos += size;
            return bytes;
        }

        /// <summary>
        /// Skips the value of the field whose tag was just read and returns its raw bytes (everything after the tag);
        /// a group is skipped up to and including its matching end-group tag.
        /// </summary>
        internal byte[] SkipFieldRaw(uint tag)
        {
            int start = pos;
            SkipField(tag);
            byte[] raw = new byte[pos - start];
            Array.Copy(buffer, start, raw, 0, raw.Length);
            return raw;
        }

        private void SkipField(uint tag)
        {
            switch ((int)(tag & 7))
            {
                case WireFormat.WireTypeVarint:
                    ReadRawVarint32();
                    break;
                case WireFormat.WireTypeFixed64:
                    ReadRawBytes(8);
                    break;
                case WireFormat.WireTypeLengthDelimited:
                    ReadRawBytes((int)ReadRawVarint32());
                    break;
                case WireFormat.WireTypeStartGroup:
                    uint endTag = (tag & ~7u) | WireFormat.WireTypeEndGroup;
                    while (true)
                    {
                        uint inner = ReadRawVarint32();
                        if (inner == endTag)
                        {
                            break;
                        }
                        if (inner == 0 || WireFormat.IsEndGroupTag(inner))
                        {
                            throw new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
                        }
                        SkipField(inner);
                    }
                    break;
                case WireFormat.WireTypeFixed32:
                    ReadRawBytes(4);
                    break;
                default:
                    throw new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
            }
        }

        internal static uint ReadRawVarint32(Stream input)
        {
            uint result = 0;
            for (int i = 0; i < 10; i++)
            {
                int b = input.ReadByte();
                if (b < 0)
                {
                    throw InvalidProtocolBufferException.TruncatedMessage();
                }
                if (i < 5)
                {
                    result |= (uint)(b & 0x7F) << (7 * i);
                }
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new InvalidProtocolBufferException("CodedInputStream encountered a malformed varint.");
        }
    }
}
