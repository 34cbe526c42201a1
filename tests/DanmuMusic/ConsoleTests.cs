using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalabashConvertTools;
using DanmuMusic;
using Xunit;
using NewModel = Calabash.Platform.Model;

namespace Tests.DanmuMusic
{
    /// <summary>
    /// The jobs of the console, through its window (buttons, boxes, lists) and the chat of its room.
    /// </summary>
    [Collection("DanmuMusic console")]
    public class ConsoleTests
    {
        readonly ConsoleFixture fx;

        public ConsoleTests(ConsoleFixture fx)
        {
            this.fx = fx;
            fx.Reset();
        }

        static global::MusicProtocol.MusicSystem Music
        {
            get { return ConsoleForm.musicSystem; }
        }

        bool Requested(string title, string user)
        {
            return fx.Rows("playlistListView").Any(r => r[1] == title && r[4] == user);
        }

        double FreeBalance(string user)
        {
            global::MusicProtocol.GiftStat.GiftStatItem item = Music.giftStat.giftStatList.FirstOrDefault(i => i.username == user);
            return item == null ? 0 : item.freeCoin;
        }

        [Fact]
        public void StopAndStartForTheRoom()
        {
            fx.Click("sysStartButton");
            fx.WaitFor(() => fx.Find<Label>("sysStateLabel").Text == "已停止", "the system did not stop");
            Assert.Equal("启动", fx.Ui(() => fx.Find<Button>("sysStartButton").Text));

            fx.StartRoom();
            Assert.Equal("运行中", fx.Ui(() => fx.Find<Label>("sysStateLabel").Text));
            Assert.Equal("10001", fx.Ui(() => fx.Find<TextBox>("sysRoomIdTextBox").Text));
        }

        [Fact]
        public void ChatOrderPutsTheSongInTheRequestList()
        {
            fx.Chat("viewer1", "点歌 测试甲");
            fx.WaitFor(() => Requested("测试甲", "viewer1") && fx.Log.Contains("viewer1点歌成功: 点歌 测试甲"), "the request did not reach the list");
        }

        [Fact]
        public void OwnerCutsTheCurrentSong()
        {
            global::MusicProtocol.PlayItem current = new global::MusicProtocol.PlayItem("测试甲", "", "viewer1", false);
            fx.Ui(() => Music.currentPlayItem = current);

            fx.Chat("host", "切歌", "Anchor");
            fx.WaitFor(() => fx.Log.Contains("host切歌成功: 切歌"), "the cut was not made");
            Assert.Null(fx.Ui(() => Music.currentPlayItem));
        }

        [Fact]
        public void PriorMovesTheViewersSongFirstAndChargesTheGiftCredit()
        {
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("priormodeFreeGiftCheckBox").Checked = true;
                fx.Find<TextBox>("priormodeFreeGiftPriceTextBox").Text = "2";
            });
            fx.Chat("viewerA", "点歌 测试甲");
            fx.Chat("viewerB", "点歌 测试乙");
            fx.FreeGift("viewerB", 3);
            fx.WaitFor(() => Requested("测试乙", "viewerB") && FreeBalance("viewerB") == 3, "the requests or the gift did not arrive");

            fx.Chat("viewerB", "优先 测试乙");
            fx.WaitFor(() => fx.Log.Contains("viewerB优先成功") && fx.Rows("playlistListView").Select(r => r[1]).SequenceEqual(new[] { "测试乙", "测试甲" }), "the prior was not made");
            Assert.Equal(1, fx.Ui(() => FreeBalance("viewerB")));
        }

        [Fact]
        public void RefusedCommandsChangeNothing()
        {
            global::MusicProtocol.PlayItem current = new global::MusicProtocol.PlayItem("测试甲", "", "viewer1", false);
            fx.Ui(() =>
            {
                Music.currentPlayItem = current;
                fx.Find<CheckBox>("cutmodeFreeGiftCheckBox").Checked = true;
                fx.Find<CheckBox>("grabSongCheckBox").Checked = true;
            });
            fx.Chat("viewerK", "切歌");
            fx.WaitFor(() => fx.Log.Contains("viewerK切歌失败, 余额不足: 切歌"), "the cut without credit was not refused");
            Assert.Same(current, fx.Ui(() => Music.currentPlayItem));

            // Grab mode: no request while a song plays.
            fx.Chat("viewerK", "点歌 测试乙");
            fx.WaitFor(() => fx.Log.Contains("当前为抢歌模式"), "the request in grab mode was not refused");
            Assert.Empty(fx.Ui(() => Music.playlist.playlist.ToArray()));

            fx.Chat("host", "优先 测试丙", "Anchor");
            fx.WaitFor(() => fx.Log.Contains("host优先失败, 未找到相应歌曲: 优先 测试丙"), "the prior of an absent song was not refused");
        }

        [Fact]
        public void BalanceQueryAnswersInTheLog()
        {
            fx.Ui(() => fx.Find<CheckBox>("queryBalanceCheckBox").Checked = true);
            fx.FreeGift("viewerC", 4);
            fx.Chat("viewerC", "查询余额");
            fx.WaitFor(() => fx.Log.Contains("viewerC:4/0"), "no balance was given");
        }

        [Fact]
        public void GiftsAreCreditedAndSaved()
        {
            fx.FreeGift("viewerD", 5);
            string saved = Path.Combine(fx.SettingFolder, "giftstat.json");
            fx.WaitFor(() => File.Exists(saved) && File.ReadAllText(saved).Contains("viewerD"), "the gift was not saved");
            Assert.Equal(5, fx.Ui(() => FreeBalance("viewerD")));
            Assert.Contains("收到礼物: viewerD:鱼丸*5", fx.Log);

            // A paid gift counts at its price in the platform's default currency (飞机: 100 鱼翅 on douyu).
            fx.Daemon.Feed("gift viewerD 196 2");
            fx.WaitFor(() => Music.giftStat.giftStatList.Single(i => i.username == "viewerD").payCoin == 200 && fx.Log.Contains("收到礼物: viewerD:飞机*2 等于200鱼翅"),
                "the paid gift was not credited with its price");
        }

        [Fact]
        public void GiftWhenOrdersNeedCreditPaysForTheOrder()
        {
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("orderlimitAnybodyCheckBox").Checked = false;
                fx.Find<CheckBox>("orderlimitFreeGiftCheckBox").Checked = true;
                fx.Find<TextBox>("orderlimitFreeGiftPriceTextBox").Text = "2";
            });
            fx.Chat("viewerE", "点歌 测试甲");
            fx.WaitFor(() => fx.Log.Contains("viewerE点歌失败(余额"), "the order without credit was not refused");

            fx.FreeGift("viewerE", 3);
            fx.Chat("viewerE", "点歌 测试乙");
            fx.WaitFor(() => Requested("测试乙", "viewerE") && FreeBalance("viewerE") == 1, "the paid order did not reach the list or was not charged");
            Assert.False(Requested("测试甲", "viewerE"));
        }

        [Fact]
        public void OrderedSongIsDownloadedFromTheCatalogue()
        {
            fx.Chat("viewerF", "点歌 晴空小路");
            string cache = Path.Combine(fx.CacheFolder, "cache");
            // The audio and, after it, the lyric beside it.
            fx.WaitFor(() => Directory.Exists(cache) && Directory.GetFiles(cache, "晴空小路-林一舟-*").Length == 2, "the song was not downloaded");
            Assert.Single(Directory.GetFiles(cache, "晴空小路-林一舟-*.lyric"));
            // The request now carries the catalogue's song (in the request list or, once played, the played list).
            fx.WaitFor(() => fx.Rows("playlistListView").Concat(fx.Rows("playedlistListView")).Any(r => r[1] == "晴空小路" && r[2] == "林一舟"), "the song is not shown with its artist");
        }

        [Fact]
        public void RequestListButtonsMoveAndDelete()
        {
            fx.Ui(() => fx.Find<TextBox>("playlistAddTextBox").Text = "点歌,测试甲");
            fx.Click("playlistAddButton");
            fx.Ui(() => fx.Find<TextBox>("playlistAddTextBox").Text = "点歌,测试乙");
            fx.Click("playlistAddButton");
            Assert.Equal(new[] { "测试甲", "测试乙" }, fx.Rows("playlistListView").Select(r => r[1]));

            fx.Ui(() => fx.Find<ListView>("playlistListView").Items[1].Selected = true);
            fx.Click("playlistUpperButton");
            Assert.Equal(new[] { "测试乙", "测试甲" }, fx.Rows("playlistListView").Select(r => r[1]));
            Assert.Equal(new[] { "测试乙", "测试甲" }, fx.Ui(() => Music.playlist.playlist.Select(i => i.name).ToArray()));

            fx.Click("playlistDeleteButton");
            Assert.Equal(new[] { "测试甲" }, fx.Rows("playlistListView").Select(r => r[1]));
            Assert.Equal("主播", fx.Rows("playlistListView")[0][4]);
        }

        [Fact]
        public void BlacklistTabAddsAndDeletes()
        {
            fx.Ui(() => fx.Find<TabControl>("playlistTabControl").SelectedIndex = 3);
            fx.Ui(() => fx.Find<TextBox>("blacklistAddTextBox").Text = "测试丁");
            fx.Click("blacklistAddButton");
            Assert.Equal("测试丁", fx.Rows("blacklistListView").Single()[1]);
            Assert.Equal("主播添加", fx.Rows("blacklistListView").Single()[3]);

            fx.Chat("viewerG", "点歌 测试丁");
            fx.WaitFor(() => fx.Log.Contains("黑名单歌曲禁止点播"), "the blacklisted song was not refused");

            fx.Ui(() => fx.Find<ListView>("blacklistListView").Items[0].Selected = true);
            fx.Click("blacklistDeleteButton");
            Assert.Empty(fx.Rows("blacklistListView"));
            fx.Ui(() => fx.Find<TabControl>("playlistTabControl").SelectedIndex = 0);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedByTheNextConsole()
        {
            fx.Ui(() => fx.Find<TextBox>("orderMaxTextBox").Text = "7");
            Assert.Contains("orderMaxTextBox=7", File.ReadAllText(Path.Combine(fx.SettingFolder, "setting.ini")));

            string loaded = fx.Ui(() =>
            {
                ConsoleForm next = fx.CreateConsole();
                string text = ConsoleFixture.Find<TextBox>(next, "orderMaxTextBox").Text;
                // Its 切换房间 retires it (the chat handlers go, the room closes); the room is started again below.
                next.Show();
                ConsoleFixture.Find<Button>(next, "sysRestartButton").PerformClick();
                next.Dispose();
                return text;
            });
            Assert.Equal("7", loaded);
            fx.Ui(() => fx.Find<TextBox>("orderMaxTextBox").Text = "100");
            fx.Click("sysStartButton");
            fx.StartRoom();
        }

        [Fact]
        public void IdleListIsSavedAndLoadedByTheNextConsole()
        {
            fx.Ui(() =>
            {
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 2;
                fx.Find<TextBox>("idlelistAddTextBox").Text = "点歌,测试甲";
                fx.Find<Button>("idlelistAddButton").PerformClick();
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 0;
            });
            Assert.Contains("测试甲", File.ReadAllText(Path.Combine(fx.SettingFolder, "idlelist.json")));

            string[] loaded = fx.Ui(() =>
            {
                ConsoleForm.musicSystem.playlist.idlelist.Clear();
                ConsoleForm next = fx.CreateConsole();
                next.Show();
                string[] names = ConsoleForm.musicSystem.playlist.idlelist.Select(i => i.name).ToArray();
                ConsoleFixture.Find<Button>(next, "sysRestartButton").PerformClick();
                next.Dispose();
                return names;
            });
            Assert.Equal(new[] { "测试甲" }, loaded);
            fx.Click("sysStartButton");
            fx.StartRoom();
        }

        [Fact]
        public void GiftStatisticsWindowShowsTheBalances()
        {
            fx.FreeGift("viewerH", 2);
            fx.WaitFor(() => FreeBalance("viewerH") == 2, "the gift was not credited");
            fx.Click("showGiftstatButton");
            Func<string[]> row = () => ConsoleFixture.Find<ListView>(ConsoleForm.giftstatForm, "giftStatListView")
                .Items.Cast<ListViewItem>().Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text, i.SubItems[2].Text }).SingleOrDefault(r => r[0] == "viewerH");
            Assert.True(fx.Ui(() => ConsoleForm.giftstatForm.Visible));
            Assert.Equal(new[] { "viewerH", "2", "0" }, fx.Ui(row));

            fx.FreeGift("viewerH", 3);
            fx.WaitFor(() => row() != null && row()[1] == "5", "the window did not follow the gift");
            fx.Ui(() => ConsoleForm.giftstatForm.Hide());
        }

        [Fact]
        public void OverlayTextNamesTheNextRequest()
        {
            fx.Chat("viewerI", "点歌 测试丙");
            fx.WaitFor(() => fx.Find<TextBox>("obsShowTextBox").Text.Contains("下一首:viewerI:测试丙(点播列表还有1首)"), "the overlay text does not show the request");
            Assert.Contains("正在播放: 无", fx.Ui(() => fx.Find<TextBox>("obsShowTextBox").Text));
        }
    }

    /// <summary>
    /// The idle cache folder and the handling of a chat batch with a refused request.
    /// </summary>
    [Collection("DanmuMusic console")]
    public class ConsoleCacheAndChatBatchTests
    {
        readonly ConsoleFixture fx;

        public ConsoleCacheAndChatBatchTests(ConsoleFixture fx)
        {
            this.fx = fx;
            fx.Reset();
        }

        [Fact]
        public void IdleCacheFolderIsInsideTheCacheFolder()
        {
            Assert.True(Directory.Exists(Path.Combine(fx.CacheFolder, "idle")));
            Assert.False(Directory.Exists(fx.CacheFolder + "idle"));
        }

        [Fact]
        public void RefusedRequestKeepsTheRestOfTheChatBatch()
        {
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("orderMaxCheckBox").Checked = true;
                fx.Find<TextBox>("orderMaxTextBox").Text = "1";
            });
            fx.Chat("viewer1", "点歌 测试甲");
            fx.WaitFor(() => fx.Rows("playlistListView").Count == 1, "the first request did not arrive");

            NewModel.PlatformUser viewer = new NewModel.PlatformUser { Id = "viewerJ", NickName = "viewerJ", Role = NewModel.UserRole.Audience };
            ClientProxy.Instance().OnDanmuMessage(new List<NewModel.Danmu>
            {
                new NewModel.ChatMessage { FromUser = viewer, Client = NewModel.ClientType.Web, Text = "点歌 测试乙" },
                new NewModel.SendGiftMessage { FromUser = viewer, Client = NewModel.ClientType.Web, GiftId = "1", ActualCount = 2, Combo = 1, IsFree = true, HitTotal = true },
            });
            Assert.Contains("viewerJ点歌失败(已达到点歌上限", fx.Log);
            global::MusicProtocol.GiftStat.GiftStatItem item = ConsoleForm.musicSystem.giftStat.giftStatList.SingleOrDefault(i => i.username == "viewerJ");
            Assert.NotNull(item);
            Assert.Equal(2, item.freeCoin);
            fx.Ui(() => fx.Find<TextBox>("orderMaxTextBox").Text = "100");
        }
    }
}
