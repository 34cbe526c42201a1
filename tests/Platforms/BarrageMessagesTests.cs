using System.IO;
using System.Linq;
using System.Text;
using barrage_protos;
using Google.ProtocolBuffers;
using Xunit;

namespace Tests.Platforms
{
    public class BarrageMessagesTests
    {
        [Fact]
        public void RoomUserInfo_WritesProtobufBytesAndParsesBackEqual()
        {
            RoomUserInfo info = RoomUserInfo.CreateBuilder()
                .SetUuid(ByteString.CopyFrom(new byte[] { 1, 2, 3 }))
                .SetNick(ByteString.CopyFrom(Encoding.UTF8.GetBytes("ab")))
                .SetWeekConsume(300)
                .SetTotalConsume(1)
                .SetVipId(0)
                .SetAuthority(uint.MaxValue)
                .BuildPartial();
            // field 1 (tag 0x0A) len 3; field 2 (0x12) "ab"; field 3 (0x18) 300 = AC 02; field 4 (0x20) 1;
            // field 5 (0x28) an explicitly set 0; field 6 (0x30) 2^32-1 = FF FF FF FF 0F.
            byte[] expected = {
                0x0A, 0x03, 0x01, 0x02, 0x03,
                0x12, 0x02, 0x61, 0x62,
                0x18, 0xAC, 0x02,
                0x20, 0x01,
                0x28, 0x00,
                0x30, 0xFF, 0xFF, 0xFF, 0xFF, 0x0F };

            byte[] bytes = info.ToByteArray();
            Assert.Equal(expected, bytes);
            Assert.Equal(expected.Length, info.SerializedSize);

            RoomUserInfo back = RoomUserInfo.ParseFrom(bytes);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.Uuid.ToByteArray());
            Assert.Equal("ab", Encoding.UTF8.GetString(back.Nick.ToByteArray()));
            Assert.Equal(300u, back.WeekConsume);
            Assert.Equal(1u, back.TotalConsume);
            Assert.True(back.HasVipId);
            Assert.Equal(0u, back.VipId);
            Assert.Equal(uint.MaxValue, back.Authority);
            Assert.Equal(expected, back.ToByteArray());
        }

        [Fact]
        public void SendBroadcastPkg_WritesOneTagPerMessageAndParsesBackEqual()
        {
            byte[] big = Enumerable.Range(0, 200).Select(i => (byte)i).ToArray();
            SendBroadcastPkg pkg = SendBroadcastPkg.CreateBuilder()
                .SetUuid(ByteString.CopyFrom(new byte[] { 0xAA }))
                .AddBroadcastMsg(ByteString.CopyFrom(Encoding.UTF8.GetBytes("hi")))
                .AddBroadcastMsg(ByteString.CopyFrom(big))
                .BuildPartial();
            // uuid: 0A 01 AA; each broadcast_msg with its own tag 0x12: "hi", then 200 bytes (length C8 01).
            byte[] expected = new byte[] { 0x0A, 0x01, 0xAA, 0x12, 0x02, 0x68, 0x69, 0x12, 0xC8, 0x01 }.Concat(big).ToArray();

            byte[] bytes = pkg.ToByteArray();
            Assert.Equal(expected, bytes);
            Assert.Equal(expected.Length, pkg.SerializedSize);

            SendBroadcastPkg back = SendBroadcastPkg.ParseFrom(bytes);
            Assert.Equal(new byte[] { 0xAA }, back.Uuid.ToByteArray());
            Assert.Equal(2, back.BroadcastMsgCount);
            Assert.Equal("hi", Encoding.UTF8.GetString(back.GetBroadcastMsg(0).ToByteArray()));
            Assert.Equal(big, back.GetBroadcastMsg(1).ToByteArray());
            Assert.Equal(expected, back.ToByteArray());
        }

        [Fact]
        public void SendBroadcastPkg_WithoutRequiredUuid_FailsToParse()
        {
            byte[] onlyMessage = { 0x12, 0x02, 0x68, 0x69 };

            Assert.Throws<InvalidProtocolBufferException>(() => SendBroadcastPkg.ParseFrom(onlyMessage));
        }
    }
}
