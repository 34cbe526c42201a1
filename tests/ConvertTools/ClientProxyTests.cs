using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalabashConvertTools;
using DaemonStandIn;
using Xunit;
using NewModel = Calabash.Platform.Model;

namespace Tests.ConvertTools
{
    /// <summary>
    /// ClientProxy as 003 creates it (ClientProxy.Instance()), connected to the daemon stand-in started here on a
    /// free loopback port; each test gets its own daemon and a fresh ClientProxy.
    /// </summary>
    public class ClientProxyTests : IDisposable
    {
        const int Timeout = 10000;

        readonly Daemon daemon = new Daemon();
        readonly ClientProxy proxy;
        readonly BlockingCollection<NewModel.Danmu> others = new BlockingCollection<NewModel.Danmu>();
        readonly BlockingCollection<CalabashConvertTools.Danmu> converted = new BlockingCollection<CalabashConvertTools.Danmu>();
        readonly BlockingCollection<string> reports = new BlockingCollection<string>();
        readonly BlockingCollection<string> errors = new BlockingCollection<string>();

        public ClientProxyTests()
        {
            daemon.Start();
            Environment.SetEnvironmentVariable("DANMU_DAEMON", "127.0.0.1:" + daemon.Port);
            // The proxy is a process-wide singleton: drop any earlier one so that Instance() connects here.
            typeof(ClientProxy).GetField("_clientProxy", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            proxy = ClientProxy.Instance();
            proxy.OnMessage += (s, e) =>
            {
                foreach (NewModel.Danmu item in e.danmus)
                {
                    // As 003 does (Form1.Console.cs): user items are converted on the handler's thread.
                    if (item is NewModel.UserDanmu)
                    {
                        converted.Add(ConvertBLL.ConvertNewModelToOldModel(item));
                    }
                    else
                    {
                        others.Add(item);
                    }
                }
            };
            proxy.OnReport += (s, e) => reports.Add(e.message);
            proxy.OnError += (s, e) => errors.Add(e.message);
        }

        public void Dispose()
        {
            proxy.CloseClient();
            daemon.Stop();
        }

        static T Next<T>(BlockingCollection<T> queue)
        {
            T item;
            Assert.True(queue.TryTake(out item, Timeout), "nothing arrived in time");
            return item;
        }

        void ExpectReport(string message)
        {
            Assert.Equal("[小葫芦]：" + message, Next(reports));
        }

        void SelectRoom(string platformId, string roomId, bool expected)
        {
            BlockingCollection<bool> results = new BlockingCollection<bool>();
            proxy.ReqPlatformProperty(platformId, roomId, ok => results.Add(ok));
            Assert.Equal(expected, Next(results));
        }

        void Connect(string platformId, string room)
        {
            proxy.ConnectRoom(platformId, room);
            ExpectReport("正在连接房间..." + platformId + "/" + room);
            ExpectReport("已连接房间 " + platformId + "/" + room);
        }

        /// <summary>Everything the daemon sent before the marker report has arrived; nothing was converted.</summary>
        void ExpectNoMessage()
        {
            daemon.Feed("report marker");
            ExpectReport("marker");
            Assert.Empty(converted);
        }

        [Fact]
        public void ConnectedRoomRaisesOnMessageWithOldModelItems()
        {
            SelectRoom("douyu", "123", true);
            Connect("douyu", "123");

            daemon.Feed("chat alice RoomManager Android 点歌 晴天");
            DanmuItem chat = Assert.IsType<DanmuItem>(Next(converted));
            Assert.Equal("alice", chat.userName);
            Assert.Equal("点歌 晴天", chat.content);
            Assert.Equal(Base.RoleType.房管, chat.role);
            Assert.Equal(Base.ClientPlatformType.安卓, chat.clientType);

            daemon.Feed("gift bob 59 2");
            GiftItem gift = Assert.IsType<GiftItem>(Next(converted));
            Assert.Equal("bob", gift.userName);
            Assert.Equal("火箭", gift.gift.nickname);
            Assert.Equal(2, gift.giftNumber);
            Assert.Equal(500, gift.gift.price);
            Assert.False(gift.gift.isFree);
            Assert.True(gift.isHitTotal);

            // A free gift is priced by its count.
            daemon.Feed("gift bob 1 30");
            GiftItem free = Assert.IsType<GiftItem>(Next(converted));
            Assert.Equal("鱼丸", free.gift.nickname);
            Assert.True(free.gift.isFree);
            Assert.Equal(30, free.gift.price);

            daemon.Feed("join carol 1 2");
            JoinRoomItem join = Assert.IsType<JoinRoomItem>(Next(converted));
            Assert.Equal("carol", join.userName);
            Assert.Equal("乘坐", join.action);
            Assert.Equal("火箭", join.transport);
            Assert.Equal(Base.RoleType.特殊, join.role);

            // A notice is no user item: it reaches OnMessage as it is.
            daemon.Feed("notice 欢迎来到直播间");
            Assert.Equal("欢迎来到直播间", Assert.IsType<NewModel.NoticeMessage>(Next(others)).Content);
        }

        [Fact]
        public void DaemonReportsAndRoomErrorsReachOnReportAndOnError()
        {
            proxy.ConnectRoom("nosuch", "1");
            ExpectReport("正在连接房间...nosuch/1");
            Assert.Equal("[小葫芦]：房间连接失败", Next(errors));

            daemon.Feed("report 弹幕服务器已切换");
            ExpectReport("弹幕服务器已切换");
        }

        [Fact]
        public void ClosedRoomGetsNoMoreMessages()
        {
            Connect("douyu", "123");
            proxy.CloseRoom();
            ExpectReport("已关闭房间");

            daemon.Feed("chat alice Audience Web 点歌 晴天");
            ExpectNoMessage();
        }

        [Fact]
        public void RestartRoomRestartsOrReconnectsAfterAnError()
        {
            SelectRoom("douyu", "123", true);
            Connect("douyu", "123");
            proxy.RestartRoom();
            ExpectReport("已重新连接房间 douyu/123");

            // After the room's connection is lost, a restart connects the selected room again.
            daemon.Feed("error");
            Assert.Equal("[小葫芦]：房间连接失败", Next(errors));
            daemon.Feed("chat alice Audience Web lost");
            ExpectNoMessage();
            proxy.RestartRoom();
            ExpectReport("正在连接房间...douyu/123");
            ExpectReport("已连接房间 douyu/123");
            daemon.Feed("chat alice Audience Web back");
            Assert.Equal("back", Assert.IsType<DanmuItem>(Next(converted)).content);
        }

        [Fact]
        public void ReqPlatformPropertyTakesThePlatformListAndTheRoomProperties()
        {
            SelectRoom("nosuch", "1", false);
            Assert.Null(proxy.PlatformPropertyList);

            SelectRoom("douyu", "123", true);
            Assert.Equal("https://www.douyu.com", proxy.PlatformWebURL);
            Assert.True(proxy.PlatformCanSendDanmu);
            Assert.Equal("鱼翅", proxy.DefaultCurrency.Name);
            Assert.Equal(new[] { "乘坐", "骑着" }, proxy.JoinActionList.Select(a => a.Name));
            Assert.Equal(2, proxy.PlatformGradeList.Count);
            // Shown in the fixed order of the property types.
            Assert.Equal(new[] { NewModel.PropertyType.People, NewModel.PropertyType.Fans, NewModel.PropertyType.Income },
                proxy.PlatformPropertyList.Select(p => p.Type).ToArray());
        }

        [Fact]
        public void CheckCookiesLogsInWithTheUserOfValidCookies()
        {
            SelectRoom("douyu", "123", true);
            BlockingCollection<Tuple<string, Dictionary<string, string>>> users = new BlockingCollection<Tuple<string, Dictionary<string, string>>>();
            ClientProxy.OnCheckCookiesCallback callback = (name, cookies) => users.Add(Tuple.Create(name, cookies));

            proxy.CheckCookies(new Dictionary<string, string> { { "acf_auth", "expired" } }, callback);
            Tuple<string, Dictionary<string, string>> rejected = Next(users);
            Assert.Equal("", rejected.Item1);
            Assert.Null(rejected.Item2);
            Assert.False(proxy.IsLogin);

            Dictionary<string, string> valid = new Dictionary<string, string> { { "acf_auth", "douyu-demo-token" } };
            proxy.CheckCookies(valid, callback);
            Tuple<string, Dictionary<string, string>> user = Next(users);
            Assert.Equal("douyu_user", user.Item1);
            Assert.Same(valid, user.Item2);
            Assert.True(proxy.IsLogin);
        }

        [Fact]
        public void SendDanumGivesTheDaemonsResult()
        {
            SelectRoom("douyu", "123", true);
            BlockingCollection<string> logins = new BlockingCollection<string>();
            proxy.CheckCookies(new Dictionary<string, string> { { "acf_auth", "douyu-demo-token" } }, (name, cookies) => logins.Add(name));
            Next(logins);
            BlockingCollection<string> results = new BlockingCollection<string>();
            ClientProxy.OnSendDanmuRespCallback callback = (id, result) => results.Add(id + ":" + result);

            // The daemon sends into an open room only.
            proxy.SendDanum("大家好", "r1", 50, callback);
            Assert.Equal("r1:失败", Next(results));

            Connect("douyu", "123");
            proxy.SendDanum("大家好", "r2", 50, callback);
            Assert.Equal("r2:成功", Next(results));
        }
    }
}
