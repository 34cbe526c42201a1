using System;
using System.IO;
using System.Linq;
using System.Net;
using MusicProtocol;
using Xunit;

namespace Tests.MusicProtocol
{
    /// <summary>The three music platforms against the web stand-in (search, audio URL, lyric, playlist import).</summary>
    [Collection("WebStandIn")]
    public class PlatformTests : IDisposable
    {
        readonly WebStandIn.Server server = new WebStandIn.Server(WebStandIn.Server.DefaultDataDir);

        public PlatformTests()
        {
            server.Start();
            global::GalriVia.WebRedirect.Apply(server.BaseUrl);
        }

        public void Dispose()
        {
            server.Stop();
        }

        // 003 searches "artist - title" and takes the hit whose title matches.
        static Song Find(MusicPlatform platform, string query, string title)
        {
            return platform.generateSongByJson(platform.SearchSong(query)).First(s => s.songName == title);
        }

        static byte[] Download(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }

        static readonly int[] NightStarLyric = { 0, 2180, 4360, 6550, 8730 };

        [Fact]
        public void QQMusic_SearchAudioLyricPlaylist()
        {
            var qq = new QQMusic();
            var song = Find(qq, "林一舟 - 夜航星", "夜航星");
            Assert.Equal(new object[] { "林一舟, 苏晚", 12 }, new object[] { song.artistsNameString, song.duration });
            var info = qq.generateDownloadInfoByJson(song, qq.GetMp3URL(song.hashid)).Single();
            Assert.NotEmpty(Download(info.url));
            Assert.Equal(NightStarLyric, QQMusic.generateLyricByJson(qq.GetLyric(song.songName, song.hashid).Trim()).sentences.Select(s => s.ms));
            var list = qq.GetPlaylist("7001");
            Assert.Equal(new[] { "晴空小路", "夜航星", "红砖旧巷" }, list.Select(p => p.name));
            Assert.All(list, p => Assert.Equal(new object[] { "主播", true }, new object[] { p.username, p.isIdle }));
            Assert.Empty(qq.GetPlaylist("1"));
        }

        [Fact]
        public void Kugou_SearchAudioLyric()
        {
            var kugou = new Kugou();
            var song = Find(kugou, "林一舟 - 夜航星", "夜航星");
            Assert.Equal(new object[] { "林一舟, 苏晚", 12000 }, new object[] { song.artistsNameString, song.duration });
            var info = kugou.generateDownloadInfoByJson(song, kugou.GetMp3URL(song.id)).Single();
            Assert.Equal(info.size, Download(info.url).Length);
            Assert.Equal(NightStarLyric, Kugou.generateLyricByJson(kugou.GetLyric(song.songName, song.id)).sentences.Select(s => s.ms));
        }

        [Fact]
        public void Cloud163_SearchAudioWithMd5LyricPlaylist()
        {
            var netease = new Cloud163();
            Assert.Equal(MusicPlatforms.Cloud163, netease.platform);
            var song = Find(netease, "林一舟 - 夜航星", "夜航星");
            Assert.Equal(new object[] { "林一舟, 苏晚", 12000 }, new object[] { song.artistsNameString, song.duration });
            var info = netease.generateDownloadInfoByJson(song, netease.GetMp3URL(song.id)).Single();
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, Download(info.url));
                Assert.Equal(info.md5, global::Danmu.Common.GetMD5HashFromFile(file));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Equal(NightStarLyric, Cloud163.generateLyricByJson(netease.GetLyric(song.songName, song.id).Trim()).sentences.Select(s => s.ms));
            var list = netease.GetPlaylist("8001");
            Assert.Equal(new[] { "海边的风", "Morning Light", "夜航星" }, list.Select(p => p.name));
            Assert.Equal(new object[] { "苏晚", "主播", true, song.id }, new object[] { list[0].artist, list[0].username, list[0].isIdle, list[2].cloud163MusicID });
            Assert.Empty(netease.GetPlaylist("1"));
        }
    }
}
