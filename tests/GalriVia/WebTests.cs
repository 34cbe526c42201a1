using System;
using System.IO;
using System.Text;
using global::GalriVia;
using CalabashIni;
using Xunit;

namespace Tests.GalriViaKit
{
    /// <summary>
    /// Usage check and download against a loopback listener reached through the web redirect
    /// setting (collection "WebStandIn": the redirect is process-wide); the ini lives under a temporary
    /// XDG_CONFIG_HOME (Mono's ApplicationData).
    /// </summary>
    [Collection("WebStandIn")]
    public class WebTests : IDisposable
    {
        private readonly string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public WebTests()
        {
            Directory.CreateDirectory(config);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            Directory.Delete(config, true);
        }

        private string Ini(string key)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalriVia", "pluginsinfo.ini");
            return new IniFile(path).ReadString("base", key, "", "UTF-8");
        }

        private static string Decode(Uri u, string name)
        {
            string q = u.Query.Substring(1);
            Assert.StartsWith(name + "=", q);
            return Encoding.UTF8.GetString(System.Convert.FromBase64String(q.Substring(name.Length + 1)));
        }

        [Fact]
        public void Check2_SendsBase64PayloadWithStoredGuidAndRelaysOnOne()
        {
            using (var server = new LoopbackHttp(LoopbackHttp.Text(u => u.AbsolutePath.EndsWith("/check.php") ? "1" : "ok")))
            {
                WebRedirect.Apply(server.BaseUrl);
                var check = new Check2();
                string guid = check.getGuid();
                Assert.Equal(36, guid.Length);
                Assert.Equal(guid, Ini("info"));
                Assert.Equal(guid, new Check2().getGuid());

                check.start(6, Check2.Type.music, 120, "房间1", "", "", "");
                Uri sent = server.WaitFor(u => u.AbsolutePath == "/check.service.example/check.php");
                Uri relay = server.WaitFor(u => u.AbsolutePath == "/guild.portal.example/api/active");
                check.stop();

                Assert.Equal("6,3,120,房间1," + guid + ",,,", Decode(sent, "a"));
                Assert.Equal(sent.Query.Substring(3), relay.Query.Substring(5));
                Assert.Equal("房间1", Ini("room_name"));
            }
        }

        [Fact]
        public void Check2_ServiceTypeTakesRoomFromIniAndIsNotRelayed()
        {
            using (var server = new LoopbackHttp(LoopbackHttp.Text(u => "1")))
            {
                WebRedirect.Apply(server.BaseUrl);
                var check = new Check2();
                var ini = new IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalriVia", "pluginsinfo.ini"));
                ini.WriteInteger("base", "platform_id", 2, "UTF-8");
                ini.WriteString("base", "room_name", "r9", "UTF-8");

                check.start(0, Check2.Type.shagent, 1, "", "", "", "");
                Uri sent = server.WaitFor(u => u.AbsolutePath == "/service.service.example:7001/check.php");
                System.Threading.Thread.Sleep(300);
                check.stop();

                Assert.Equal("2,10011,1,r9," + check.getGuid() + ",,,", Decode(sent, "a"));
                Assert.Null(server.WaitFor(u => u.AbsolutePath.Contains("guild"), 0));
            }
        }

        [Fact]
        public void Check_DoesNotRelayWhenTheReplyIsNotOne()
        {
            using (var server = new LoopbackHttp(LoopbackHttp.Text(u => "0")))
            {
                WebRedirect.Apply(server.BaseUrl);
                var check = new Check();
                check.start(1, Check.Type.musicStudio, 120, "abc", "", "", "");
                Uri sent = server.WaitFor(u => u.AbsolutePath == "/check.example/check.php");
                System.Threading.Thread.Sleep(300);
                check.stop();

                Assert.Equal("1,1003,120,abc," + check.getGuid() + ",,,", Decode(sent, "a"));
                Assert.Null(server.WaitFor(u => u.AbsolutePath.Contains("guild"), 0));
            }
        }

        [Fact]
        public void DownloadFile_SavesTheBodyAndReportsFailuresAsValues()
        {
            byte[] zip = new byte[100000];
            new Random(1).NextBytes(zip);
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var server = new LoopbackHttp(u => u.AbsolutePath == "/update.example/pkg.zip" ? zip : null))
            {
                WebRedirect.Apply(server.BaseUrl);
                try
                {
                    var df = new DownloadFile("http://update.example/pkg.zip", dir, "a.zip");
                    double last = 0;
                    df.OnProgressChanged += (object sender, global::GalriVia.ProgressChangedEventArgs e) => last = e.Percent;
                    Assert.Equal(DownloadResult.Success, df.Download());
                    Assert.Equal(zip, File.ReadAllBytes(df.fullname));
                    Assert.Equal(100, last);

                    Assert.Equal(DownloadResult.NetworkError, new DownloadFile("http://update.example/missing.zip", dir, "b.zip").Download());
                    Assert.Equal(DownloadResult.UrlError, new DownloadFile("", dir, "c.zip").Download());
                }
                finally
                {
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                }
            }
        }
    }
}
