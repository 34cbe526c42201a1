using System.Collections.Generic;
using System.Linq;
using MusicProtocol;
using Xunit;
using static MusicProtocol.Result;
using RoleType = Platforms.Base.RoleType;

namespace Tests.MusicProtocol
{
    public class OrderTests
    {
        static readonly string[] Keys = { ",", "，", " " };

        static OrderResult Order(MusicSystem ms, string text, string user, int coldSecond = 0, bool onlyIdle = false)
        {
            return ms.addSong(Keys, false, "点歌", text, user, Playlist.WHICH_PLAYLIST, coldSecond > 0, coldSecond, false, onlyIdle);
        }

        static global::Platforms.DanmuItem Chat(string text, string user, RoleType role)
        {
            return new global::Platforms.DanmuItem(text, user, "1", global::Platforms.Base.ClientPlatformType.PCWeb, role, text);
        }

        [Fact]
        public void OrderByCommandText_QueuesTitleArtistAndRequester()
        {
            var ms = new MusicSystem();
            Assert.Equal(OrderResult.Success, ms.orderSong(Keys, false, "点歌", Chat("点歌 晴天,周杰伦", "小明", RoleType.观众), false, 0, false));
            var item = Assert.Single(ms.playlist.playlist);
            Assert.Equal(new object[] { 1, "晴天", "周杰伦", "小明", false }, new object[] { item.index, item.name, item.artist, item.username, item.isIdle });
        }

        [Fact]
        public void OrderRules_CoolDownDuplicateBlacklistFormat()
        {
            var ms = new MusicSystem();
            Assert.Equal(OrderResult.Success, Order(ms, "点歌 晴天", "小明", 60));
            Assert.Equal(OrderResult.未到冷却时间, Order(ms, "点歌 稻香", "小明", 60));
            Assert.Equal(OrderResult.Success, Order(ms, "点歌 稻香", "小明"));
            ms.playlist.playlist.ForEach(p => p.timestamp -= 61);
            Assert.Equal(OrderResult.Success, Order(ms, "点歌 七里香", "小明", 60));
            Assert.Equal(OrderResult.队列中已有歌曲, Order(ms, "点歌 晴天", "小红"));
            Assert.Equal(OrderResult.Success, Order(ms, "点歌 晴天", "主播", 60));
            Assert.Equal(OrderResult.Success, ms.addBlackSong("告白气球,,主播,主播添加"));
            Assert.Equal(OrderResult.黑名单歌曲, Order(ms, "点歌 告白气球,周杰伦", "小红"));
            Assert.Equal(OrderResult.Success, ms.addBlackSong("稻香,周杰伦,主播,主播添加"));
            Assert.Equal(OrderResult.Success, ms.playlist.pushBlacklist(new BlackItem("稻香", null, "主播", "主播添加")));
            Assert.Equal(OrderResult.错误点歌命令, Order(ms, "点歌", "小红"));
            Assert.Equal(OrderResult.错误点歌命令, Order(ms, "听歌 晴天", "小红"));
            Assert.Equal(4, ms.playlist.playlist.Count);
        }

        [Fact]
        public void OnlyIdleList_TakesTheIdleEntry()
        {
            var ms = new MusicSystem();
            Assert.Equal(OrderResult.只允许点播空闲列表中的歌曲, Order(ms, "点歌 七里", "小明", 0, true));
            Assert.Equal(OrderResult.Success, ms.orderFreeSong(Keys, false, "点歌", "点歌 七里香,周杰伦", false));
            Assert.True(ms.playlist.idlelist.Single().isIdle);
            Assert.Equal(OrderResult.Success, Order(ms, "点歌 七里", "小明", 0, true));
            Assert.Equal("七里香", ms.playlist.playlist.Single().name);
        }

        [Fact]
        public void UserSeparator_IsTakenLiterally()
        {
            var ms = new MusicSystem();
            Assert.Equal(OrderResult.Success, ms.addSong(new[] { "." }, true, "点歌", "点歌.晴天.周杰伦", "小明", Playlist.WHICH_PLAYLIST, false, 0, false));
            Assert.Equal(new[] { "晴天", "周杰伦" }, new[] { ms.playlist.playlist[0].name, ms.playlist.playlist[0].artist });
            Assert.Equal(PriorResult.Success, ms.priorSong(new[] { "?" }, true, "优先", Chat("优先?晴天", "小明", RoleType.观众)));
            // A separator that regex reads otherwise splits names of other scripts too, request after request with the same keys.
            var keys = new[] { "." };
            Assert.Equal(OrderResult.Success, ms.addSong(keys, true, "点歌", "点歌.Yesterday.Beatles", "小红", Playlist.WHICH_PLAYLIST, false, 0, false));
            Assert.Equal(OrderResult.Success, ms.addSong(keys, true, "点歌", "点歌.Let It Be.Beatles", "小刚", Playlist.WHICH_PLAYLIST, false, 0, false));
            Assert.Equal("Let It Be", ms.playlist.playlist.Last().name);
        }

        [Fact]
        public void Prior_MovesOwnOrManagersSongToFront()
        {
            var ms = new MusicSystem();
            Order(ms, "点歌 晴天", "小明");
            Order(ms, "点歌 稻香", "小红");
            Order(ms, "点歌 七里香", "小刚");
            Assert.Equal(PriorResult.未找到相应歌曲, ms.priorSong(Keys, false, "优先", Chat("优先 七里香", "小明", RoleType.观众)));
            Assert.Equal(PriorResult.Success, ms.priorSong(Keys, false, "优先", Chat("优先 稻香", "小红", RoleType.观众)));
            Assert.Equal(PriorResult.Success, ms.priorSong(Keys, false, "优先", Chat("优先 七里香", "管理员", RoleType.房管)));
            Assert.Equal(new[] { "七里香", "稻香", "晴天" }, ms.playlist.playlist.Select(p => p.name));
            Assert.Equal(PriorResult.错误优先命令, ms.priorSong(Keys, false, "优先", Chat("优先", "小明", RoleType.观众)));
        }

        [Fact]
        public void CutSong_MovesItFromQueueToPlayedList()
        {
            var ms = new MusicSystem();
            Order(ms, "点歌 晴天,周杰伦", "小明");
            var item = ms.playlist.playlist[0];
            item.songFullMsg = new Song(MusicPlatforms.QQMusic, "1", "晴天", 269, "", "mid", new List<Artist> { new Artist(MusicPlatforms.QQMusic, "1", "周杰伦") }, null);
            Assert.Equal(SongFlowResult.Success, ms.flowPlaylist2Playedlist(item));
            Assert.Empty(ms.playlist.playlist);
            var played = Assert.Single(ms.playlist.playedlist);
            Assert.Equal(new object[] { "晴天", "小明", item.songFullMsg }, new object[] { played.name, played.username, played.songFullMsg });
        }
    }
}
