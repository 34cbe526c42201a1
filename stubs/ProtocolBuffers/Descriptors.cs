// Stand-in for protobuf-csharp-port 2.4's descriptor types (Google.ProtocolBuffers.Descriptors.FileDescriptor,
// MessageDescriptor) and Google.ProtocolBuffers.FieldAccess.FieldAccessorTable: the generated code only holds
// and returns them; they carry the names the generated descriptor holder gives them.
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Descriptors
{
    public sealed class FileDescriptor
    {
        public FileDescriptor(string name, params MessageDescriptor[] messageTypes)
        {
            this.name = name;
            MessageTypes = messageTypes;
        }

        private readonly string name;
        public IList<MessageDescriptor> MessageTypes { get; private set; }
    }

    public sealed class MessageDescriptor
    {
        public MessageDescriptor(string fullName)
        {
            this.fullName = fullName;
        }

        private readonly string fullName;
    }
}

namespace Google.ProtocolBuffers.FieldAccess
{
    public sealed class FieldAccessorTable<TMessage, TBuilder>
    {
        public FieldAccessorTable(Descriptors.MessageDescriptor descriptor)
        {
            this.descriptor = descriptor;
        }

        private readonly Descriptors.MessageDescriptor descriptor;
    }
}
