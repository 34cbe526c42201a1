/*
 * Descriptor holder of the barrage messages, in the place of the generated file class: it holds the
 * file descriptor, one message descriptor and one field accessor table per message.
 */
namespace barrage_protos {
  using pb = global::Google.ProtocolBuffers;
  using pbd = global::Google.ProtocolBuffers.Descriptors;

  public static class Barrage {
    internal static pbd::MessageDescriptor internal__static_barrage_protos_RoomUserInfo__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::barrage_protos.RoomUserInfo, global::barrage_protos.RoomUserInfo.Builder> internal__static_barrage_protos_RoomUserInfo__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_barrage_protos_SendBroadcastPkg__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::barrage_protos.SendBroadcastPkg, global::barrage_protos.SendBroadcastPkg.Builder> internal__static_barrage_protos_SendBroadcastPkg__FieldAccessorTable;

    private static pbd::FileDescriptor descriptor;
    public static pbd::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static Barrage() {
      descriptor = new pbd::FileDescriptor("barrage.proto",
          new pbd::MessageDescriptor("barrage_protos.RoomUserInfo"),
          new pbd::MessageDescriptor("barrage_protos.SendBroadcastPkg"));
      internal__static_barrage_protos_RoomUserInfo__Descriptor = Descriptor.MessageTypes[0];
      internal__static_barrage_protos_RoomUserInfo__FieldAccessorTable =
          new pb::FieldAccess.FieldAccessorTable<global::barrage_protos.RoomUserInfo, global::barrage_protos.RoomUserInfo.Builder>(internal__static_barrage_protos_RoomUserInfo__Descriptor);
      internal__static_barrage_protos_SendBroadcastPkg__Descriptor = Descriptor.MessageTypes[1];
      internal__static_barrage_protos_SendBroadcastPkg__FieldAccessorTable =
          new pb::FieldAccess.FieldAccessorTable<global::barrage_protos.SendBroadcastPkg, global::barrage_protos.SendBroadcastPkg.Builder>(internal__static_barrage_protos_SendBroadcastPkg__Descriptor);
    }
  }
}
