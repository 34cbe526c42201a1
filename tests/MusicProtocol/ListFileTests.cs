using System.Collections.Generic;
using System.IO;
using MusicProtocol;
using Xunit;
using static MusicProtocol.Result;

namespace Tests.MusicProtocol
{
    public class ListFileTests
    {
        [Fact]
        public void IdleListAndBlacklist_SavedAndLoaded()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mp-list-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string[] keys = { ",", "，", " " };
                string idleFile = Path.Combine(dir, "idle.json"), blackFile = Path.Combine(dir, "black.json");
                var ms = new MusicSystem();
                ms.orderFreeSong(keys, false, "点歌", "点歌 七里香,周杰伦", false);
                ms.playlist.idlelist[0].songFullMsg = new Song(MusicPlatforms.Kugou, "hash", "七里香", 299000, "", "",
                    new List<Artist> { new Artist(MusicPlatforms.Kugou, "-1", "周杰伦") }, new Album(MusicPlatforms.Kugou, "77", "七里香", -1, -1, -1));
                ms.addBlackSong("稻香,周杰伦,主播,主播添加");
                ms.saveIdleList2File(idleFile, false);
                ms.saveBlackList2File(blackFile, false);

                var ms2 = new MusicSystem();
                ms2.loadPlaylist(dir, idleFile, blackFile, false);
                var idle = Assert.Single(ms2.playlist.idlelist);
                Assert.Equal(new object[] { "七里香", "周杰伦", "主播", true }, new object[] { idle.name, idle.artist, idle.username, idle.isIdle });
                Assert.Equal(new[] { "七里香", "周杰伦", "77" }, new[] { idle.songFullMsg.songName, idle.songFullMsg.artistsNameString, idle.songFullMsg.albumid });
                var black = Assert.Single(ms2.playlist.blacklist);
                Assert.Equal(new[] { "稻香", "周杰伦", "主播", "主播添加" }, new[] { black.name, black.artist, black.username, black.reason });
                Assert.Equal(OrderResult.黑名单歌曲, ms2.orderSong(keys, false, "点歌", "点歌 稻香,周杰伦", "小明", false, 0, false));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
