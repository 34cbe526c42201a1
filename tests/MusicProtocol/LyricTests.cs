using System;
using System.Linq;
using System.Text;
using MusicProtocol;
using Xunit;

namespace Tests.MusicProtocol
{
    public class LyricTests
    {
        const string Lrc = "[00:01.50]第一句\n[01:12.345]第二句";

        static void Check(Lyric lyric)
        {
            Assert.Equal(new[] { 1500, 72345 }, lyric.sentences.Select(s => s.ms));
            Assert.Equal(new[] { "第一句", "第二句" }, lyric.sentences.Select(s => s.sentence));
        }

        [Fact]
        public void Lyric_LinesStartAtTheirMilliseconds()
        {
            Check(new MusicSystem().generateLyricByString(Lrc));
            Check(Kugou.generateLyricByJson(Lrc));
            Check(QQMusic.generateLyricByJson("MusicJsonCallback({\"retcode\":0,\"lyric\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(Lrc)) + "\"})"));
            Check(Cloud163.generateLyricByJson("{\"code\":200,\"lrc\":{\"version\":1,\"lyric\":\"" + Lrc.Replace("\n", "\\n") + "\"}}"));
        }
    }
}
