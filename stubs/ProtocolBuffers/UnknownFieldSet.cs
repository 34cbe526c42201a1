// Stand-in for Google.ProtocolBuffers.UnknownFieldSet (protobuf-csharp-port 2.4): keeps fields a message
// does not know, as tag plus raw value bytes, so they are written back unchanged.
using System.Collections.Generic;

namespace Google.ProtocolBuffers
{
    public sealed class UnknownFieldSet
    {
        private static readonly UnknownFieldSet empty = new UnknownFieldSet(new List<KeyValuePair<uint, byte[]>>());
        private readonly List<KeyValuePair<uint, byte[]>> fields;

        private UnknownFieldSet(List<KeyValuePair<uint, byte[]>> fields)
        {
            this.fields = fields;
        }

        internal static UnknownFieldSet DefaultInstance
        {
            get { return empty; }
        }

        public int SerializedSize
        {
            get
            {
                int size = 0;
                foreach (KeyValuePair<uint, byte[]> f in fields)
                {
                    size += CodedOutputStream.ComputeRawVarint32Size(f.Key) + f.Value.Length;
                }
                return size;
            }
        }

        public void WriteTo(ICodedOutputStream output)
        {
            CodedOutputStream stream = (CodedOutputStream)output;
            foreach (KeyValuePair<uint, byte[]> f in fields)
            {
                stream.WriteRawVarint32(f.Key);
                stream.WriteRawBytes(f.Value);
            }
        }

        public static Builder CreateBuilder(UnknownFieldSet original)
        {
            return new Builder().MergeFrom(original);
        }

        public sealed class Builder
        {
            private List<KeyValuePair<uint, byte[]>> fields = new List<KeyValuePair<uint, byte[]>>();

            internal Builder MergeFrom(UnknownFieldSet other)
            {
                fields.AddRange(other.fields);
                return this;
            }

            /// <summary>Reads the value of the field whose tag was just read into the set.</summary>
            internal void MergeFieldFrom(uint tag, CodedInputStream input)
            {
                fields.Add(new KeyValuePair<uint, byte[]>(tag, input.SkipFieldRaw(tag)));
            }

            public UnknownFieldSet Build()
            {
                UnknownFieldSet result = fields.Count == 0 ? empty : new UnknownFieldSet(fields);
                fields = new List<KeyValuePair<uint, byte[]>>();
                return result;
            }
        }
    }
}
