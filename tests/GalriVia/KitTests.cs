using System;
using System.IO;
using System.Text;
using global::GalriVia;
using CalabashIni;
using GalriVia.IPC.PacketWrapper;
using GalriVia.ClientIPC.PacketWrapper;
using Xunit;

namespace Tests.GalriViaKit
{
    public class KitTests
    {
        [Fact]
        public void IniFile_KeepsValuesAcrossInstancesAndFallsBackToDefaults()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                var ini = new IniFile(path);
                Assert.Equal("none", ini.ReadString("base", "info", "none", "UTF-8"));
                ini.WriteString("base", "info", "abc", "UTF-8");
                ini.WriteInteger("base", "platform_id", 6, "UTF-8");
                ini.WriteString("other", "info", "xyz", "UTF-8");
                ini.WriteString("base", "room_name", "房间 1", "UTF-8");
                ini.WriteString("base", "info", "def", "UTF-8");

                var again = new IniFile(path);
                Assert.Equal("def", again.ReadString("base", "info", "", "UTF-8"));
                Assert.Equal(6, again.ReadInteger("base", "platform_id", 0, "UTF-8"));
                Assert.Equal("房间 1", again.ReadString("base", "room_name", "", "UTF-8"));
                Assert.Equal("xyz", again.ReadString("other", "info", "", "UTF-8"));
                Assert.Equal(7, again.ReadInteger("base", "room_name", 7, "UTF-8"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SerializeJson_ReturnsNullForMissingOrInvalidJson()
        {
            Assert.Null(SerializeJson<global::GalriVia.Model.Protocol.SceneSettingModel>.Instance(null));
            Assert.Null(SerializeJson<global::GalriVia.Model.Protocol.SceneSettingModel>.Instance(""));
            Assert.Null(SerializeJson<global::GalriVia.Model.Protocol.SceneSettingModel>.Instance("{\"Scenes\":[{"));
            Assert.Null(SerializeJson<global::GalriVia.Model.Protocol.SceneSettingModel>.Instance("<html>502</html>"));
        }

        [Fact]
        public void PacketParser_ReassemblesFramesSplitAcrossReads()
        {
            byte[] a = new PacketMessage(new PacketHead(0, Encoding.UTF8.GetBytes("{\"Action\":1}").Length), Encoding.UTF8.GetBytes("{\"Action\":1}")).RawData;
            byte[] body = Encoding.UTF8.GetBytes("热键 F9");
            byte[] b = new PacketMessage(new PacketHead(0, body.Length), body).RawData;
            byte[] stream = new byte[a.Length + b.Length];
            a.CopyTo(stream, 0);
            b.CopyTo(stream, a.Length);

            var parser = new PacketParser();
            parser.PushData(stream, 5);
            Assert.Null(parser.TryParseMessage());
            byte[] rest = new byte[stream.Length - 5];
            Array.Copy(stream, 5, rest, 0, rest.Length);
            parser.PushData(rest, rest.Length - 1);

            Assert.Equal("{\"Action\":1}", Encoding.UTF8.GetString(parser.TryParseMessage().MsgContent));
            Assert.Null(parser.TryParseMessage());
            parser.PushData(new[] { rest[rest.Length - 1] }, 1);
            Assert.Equal("热键 F9", Encoding.UTF8.GetString(parser.TryParseMessage().MsgContent));
            Assert.Null(parser.TryParseMessage());
        }
    }
}
