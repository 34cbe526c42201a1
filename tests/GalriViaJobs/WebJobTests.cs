using System;
using System.IO;
using System.Linq;
using global::GalriVia;
using global::GalriVia.Login;
using global::GalriVia.Login.Cache;
using Newtonsoft.Json;
using Xunit;

namespace Tests.GalriViaJobs
{
    /// <summary>Login and voice metering against the web stand-in, reached through the web redirect setting
    /// (collection "WebStandIn": the redirect is process-wide).</summary>
    [Collection("WebStandIn")]
    public class WebJobTests : IDisposable
    {
        private readonly WebStandIn.Server server = new WebStandIn.Server(WebStandIn.Server.DefaultDataDir);
        private readonly string cache = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");

        public WebJobTests()
        {
            server.Start();
            WebRedirect.Apply(server.BaseUrl);
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(cache);
        }

        private int Requests(string path) => server.Received.Count(l => l.StartsWith("login.example:18841/" + path + "?"));

        private LoginProxy NewLogin()
        {
            var login = (LoginProxy)new LoginFactory().CreateLoginProxy<ILogin>();
            login.Guid = "pc-1";
            login.CachePath = cache;
            return login;
        }

        [Fact]
        public void Login_AnonymousIsCachedForThreeDaysAndRenewedWhenExpired()
        {
            var login = NewLogin();
            LoginEventArgs resp = null;
            login.OnLoginResp += (o, e) => resp = e;
            login.Login();
            Assert.True(resp.LoginInfo.Anonymous);
            Assert.StartsWith("0_guest_", resp.LoginInfo.UserName);
            Assert.Equal("1_" + resp.LoginInfo.UserName.Substring(2), resp.LoginInfo.UserId);
            Assert.Equal("pc-1", resp.LoginInfo.PCID);
            Assert.Equal(1, Requests("query_login.php"));

            var saved = JsonConvert.DeserializeObject<LoginInfoCache>(File.ReadAllText(cache));
            Assert.Equal(resp.LoginInfo.AccessToken, saved.access_token);
            Assert.InRange(saved.deadline - DateTimeBLL.CurrentSecondStamp(), 259200 - 5, 259200);

            // A second start takes the session from the cache without asking the server.
            var again = NewLogin();
            LoginEventArgs cached = null;
            again.OnLoginResp += (o, e) => cached = e;
            again.Login();
            Assert.Equal(1, Requests("query_login.php"));
            Assert.Equal(resp.LoginInfo.AccessToken, cached.LoginInfo.AccessToken);
            Assert.Equal(resp.LoginInfo.UserId, again.LoginInfo.UserId);
            Assert.Equal(resp.LoginInfo.AccessToken, again.LoginInfo.AccessToken);

            saved.deadline = DateTimeBLL.CurrentSecondStamp() - 1;
            File.WriteAllText(cache, saved.Serialize());
            NewLogin().Login();
            Assert.Equal(2, Requests("query_login.php"));
        }

        [Fact]
        public void Login_WebCodeSignsInByNameAndUnknownCodeFallsBackToAnonymous()
        {
            var login = NewLogin();
            LoginEventArgs resp = null;
            login.OnLoginResp += (o, e) => resp = e;
            login.Login("demo-code");
            Assert.False(resp.LoginInfo.Anonymous);
            Assert.Equal("0_主播小明", resp.LoginInfo.UserName);
            Assert.False(string.IsNullOrEmpty(resp.ResponseData.check));
            Assert.Equal(resp.ResponseData.check, JsonConvert.DeserializeObject<LoginInfoCache>(File.ReadAllText(cache)).login_check);

            login.Login("no-such-code");
            Assert.True(login.LoginInfo.Anonymous);
            Assert.Equal(1, Requests("query_login.php"));
        }

        [Fact]
        public void VoiceCheck_PostsTheUseCountAndResetsIt()
        {
            var voice = new VoiceCheckBLL
            {
                PluginId = 3, PluginVersion = 120, PlatformId = 6, RoomName = "房间1", MachineGuid = "m-1",
                ServiceType = VoiceCheckBLL.VoiceServiceType.TTS, ServiceProvider = VoiceCheckBLL.VoiceServiceProvider.IFly,
                UseTimes = 4, Param1 = "p1", Param2 = "", Param3 = "",
            };
            voice.ManualCheck();
            Assert.Equal(0, voice.UseTimes);
            string body = server.Received.Single(l => l.StartsWith("check.example/voice/check.php")).Split('\n')[1];
            Assert.StartsWith("3,120,6,房间1,m-1,1,3,4,p1,,,", body);
            Assert.InRange(int.Parse(body.Split(',')[11]), DateTimeBLL.CurrentSecondStamp() - 5, DateTimeBLL.CurrentSecondStamp());
        }
    }
}
