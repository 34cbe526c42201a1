// Stand-in for protobuf-csharp-port 2.4's IMessage, GeneratedMessage<TMessage,TBuilder> and
// GeneratedBuilder<TMessage,TBuilder>: the bases of the generated barrage_protos messages and builders,
// with byte/stream parsing through a coded input stream and writing to bytes.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface IMessage
    {
    }

    public abstract class GeneratedMessage<TMessage, TBuilder> : IMessage
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>
    {
        private UnknownFieldSet unknownFields = UnknownFieldSet.DefaultInstance;

        public abstract TMessage DefaultInstanceForType { get; }
        protected abstract TMessage ThisMessage { get; }
        protected abstract FieldAccess.FieldAccessorTable<TMessage, TBuilder> InternalFieldAccessors { get; }
        public abstract bool IsInitialized { get; }
        public abstract void WriteTo(ICodedOutputStream output);
        public abstract int SerializedSize { get; }
        public abstract TBuilder ToBuilder();
        public abstract TBuilder CreateBuilderForType();

        public UnknownFieldSet UnknownFields
        {
            get { return unknownFields; }
        }

        internal void SetUnknownFields(UnknownFieldSet fields)
        {
            unknownFields = fields;
        }

        /// <summary>The message in protobuf binary wire format.</summary>
        public byte[] ToByteArray()
        {
            MemoryStream stream = new MemoryStream(SerializedSize);
            WriteTo(new CodedOutputStream(stream));
            return stream.ToArray();
        }
    }

    public abstract class GeneratedBuilder<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }
        public abstract bool IsInitialized { get; }
        protected abstract TMessage MessageBeingBuilt { get; }
        public abstract TBuilder Clear();
        public abstract TBuilder Clone();
        public abstract Descriptors.MessageDescriptor DescriptorForType { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract TMessage BuildPartial();
        public abstract TBuilder MergeFrom(TMessage other);
        public abstract TBuilder MergeFrom(ICodedInputStream input);
        public abstract TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);

        /// <summary>Reached only for a message of another type (the generated override takes its own type).</summary>
        public virtual TBuilder MergeFrom(IMessage other)
        {
            throw new ArgumentException("MergeFrom(IMessage) can only merge messages of the same type.");
        }

        public UnknownFieldSet UnknownFields
        {
            get { return MessageBeingBuilt.UnknownFields; }
            set { MessageBeingBuilt.SetUnknownFields(value); }
        }

        public TBuilder MergeUnknownFields(UnknownFieldSet unknownFields)
        {
            if (unknownFields.SerializedSize != 0)
            {
                UnknownFields = UnknownFieldSet.CreateBuilder(UnknownFields).MergeFrom(unknownFields).Build();
            }
            return ThisBuilder;
        }

        protected bool ParseUnknownField(ICodedInputStream input, UnknownFieldSet.Builder unknownFields, ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            unknownFields.MergeFieldFrom(tag, (CodedInputStream)input);
            return true;
        }

        public TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data.bytes, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.bytes, extensionRegistry);
        }

        public TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        /// <summary>The whole input is one message: an end-group tag that stops the parse early is an error.</summary>
        public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            CodedInputStream input = new CodedInputStream(data);
            MergeFrom(input, extensionRegistry);
            if (!input.IsAtEnd)
            {
                throw new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
            }
            return ThisBuilder;
        }

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>Reads the stream to its end.</summary>
        public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            MemoryStream data = new MemoryStream();
            input.CopyTo(data);
            return MergeFrom(data.ToArray(), extensionRegistry);
        }

        public TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>Reads a varint length, then exactly that many bytes as one message.</summary>
        public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int size = (int)CodedInputStream.ReadRawVarint32(input);
            byte[] data = new byte[size];
            int read = 0;
            while (read < size)
            {
                int n = input.Read(data, read, size - read);
                if (n <= 0)
                {
                    throw InvalidProtocolBufferException.TruncatedMessage();
                }
                read += n;
            }
            return MergeFrom(data, extensionRegistry);
        }

        /// <summary>Builds the parsed message; a required field missing from the input is an error.</summary>
        public TMessage BuildParsed()
        {
            if (!IsInitialized)
            {
                throw new InvalidProtocolBufferException("Message missing required fields.");
            }
            return BuildPartial();
        }
    }
}
