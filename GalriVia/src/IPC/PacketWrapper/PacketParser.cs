using System;
using System.Collections.Generic;
using GalriVia.ClientIPC.PacketWrapper;

namespace GalriVia.IPC.PacketWrapper
{
    /// <summary>
    /// 从接收到的字节流中拆出完整的数据包（包头 + 包体）
    /// </summary>
    public class PacketParser
    {
        private readonly List<byte> data = new List<byte>();

        public void PushData(byte[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                data.Add(buffer[i]);
            }
        }

        /// <summary>
        /// 缓冲区中没有完整的包时返回 null
        /// </summary>
        public PacketMessage TryParseMessage()
        {
            if (data.Count < PacketHead.HeadSize)
            {
                return null;
            }
            PacketHead head = PacketHead.FromBytes(data.GetRange(0, PacketHead.HeadSize).ToArray());
            if (data.Count < PacketHead.HeadSize + head.BodyLength)
            {
                return null;
            }
            byte[] body = data.GetRange(PacketHead.HeadSize, head.BodyLength).ToArray();
            data.RemoveRange(0, PacketHead.HeadSize + head.BodyLength);
            return new PacketMessage(head, body);
        }

        public void Clear()
        {
            data.Clear();
        }
    }
}
