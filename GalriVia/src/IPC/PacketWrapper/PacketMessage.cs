using System;

namespace GalriVia.ClientIPC.PacketWrapper
{
    /// <summary>
    /// 包头：消息类型与包体长度，各 4 字节（小端）
    /// </summary>
    public class PacketHead
    {
        public const int HeadSize = 8;

        public int MessageType;

        public int BodyLength;

        public PacketHead(int messageType, int bodyLength)
        {
            MessageType = messageType;
            BodyLength = bodyLength;
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[HeadSize];
            BitConverter.GetBytes(MessageType).CopyTo(bytes, 0);
            BitConverter.GetBytes(BodyLength).CopyTo(bytes, 4);
            return bytes;
        }

        public static PacketHead FromBytes(byte[] bytes)
        {
            return new PacketHead(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4));
        }
    }

    /// <summary>
    /// 一个完整的数据包
    /// </summary>
    public class PacketMessage
    {
        public PacketMessage(PacketHead head, byte[] body)
        {
            MsgContent = body;
            RawData = new byte[PacketHead.HeadSize + body.Length];
            head.ToBytes().CopyTo(RawData, 0);
            body.CopyTo(RawData, PacketHead.HeadSize);
        }

        public byte[] MsgContent { get; private set; }

        public byte[] RawData { get; private set; }

        public int Length
        {
            get { return RawData.Length; }
        }
    }
}
