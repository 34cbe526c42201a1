/*
 * Talks to the Kugou web API. SearchSong, GetLyric and GetMp3URL each format one GET URL and
 * return the raw response text from Common.HttpGetConnectToServer without parsing it. The generate
 * methods then turn those texts into Song, DownloadInfo and Lyric objects. Search responses come
 * wrapped in the JSONP callback named in the search URL, so generateSongByJson strips that wrapper
 * first. Each parser catches every exception and returns what it had built, so a failure gives an
 * empty or partial result instead of an exception.
 */
using Danmu;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MusicProtocol
{
    /// <summary>
    /// kugou平台的对象，用于Kugou平台的各种交互。
    /// </summary>
    public class Kugou : MusicPlatform
    {
        /// <summary>
        /// Sets the inherited platform tag, so every Album, Artist and Song built by
        /// generateSongByJson is marked with this platform.
        /// </summary>
        public Kugou()
        {
            platform = MusicPlatforms.Kugou;
        }

        /// <summary>
        /// 将获取歌词的能力设置为true
        /// </summary>
        public override bool CanGetLyric { get { return true; } }

        /// <summary>
        /// 由关键词去搜索歌曲
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public override string SearchSong(string keywords)
        {
            // Asks for the first page of up to 30 results. The callback name in this URL is the
            // prefix generateSongByJson strips, so the two must change together.
            string url = string.Format(Common.TEXT("http://mobilecdn.kugou.com/api/v3/search/song?format=jsonp&keyword={0}&page=1&pagesize=30&showtype=1&callback=kgJSONP623652617"), keywords);
            string ret = Common.HttpGetConnectToServer(url);
            return ret;
        }

        /// <summary>
        /// 获取歌词
        /// </summary>
        /// <param name="keyword">歌手 - 名字</param>
        /// <param name="hash">hash值</param>
        /// <returns></returns>
        public override string GetLyric(string keyword, string hash)
        {
            // The d parameter gets a random integer below 100000 on each call. The returned text
            // is meant for the static generateLyricByJson.
            string url = string.Format(Common.TEXT("http://m.kugou.com/app/i/krc.php?cmd=100&keyword={0}&hash={1}&timelength=161000&d=0.{2}"), keyword, hash, Common.ran.Next(100000));
            string ret = Common.HttpGetConnectToServer(url);
            return ret;
        }

        /// <summary>
        /// 获取MP3的链接
        /// </summary>
        /// <param name="hash">hash值</param>
        /// <returns></returns>
        public override string GetMp3URL(string hash)
        {
            // The raw playback-info JSON is what generateDownloadInfoByJson reads its url,
            // bitRate, fileSize and hash fields from.
            string url = string.Format(Common.TEXT("http://m.kugou.com/app/i/getSongInfo.php?cmd=playInfo&hash={0}"), hash);
            string ret = Common.HttpGetConnectToServer(url);
            return ret;
        }

        /// <summary>
        /// Builds one Song per entry of data.info. Blank input, a status of zero or below, or an
        /// exception before the first entry all give an empty list. Songs parsed before a failing
        /// entry are kept.
        /// </summary>
        public override List<Song> generateSongByJson(string jsonString)
        {
            List<Song> ret = new List<Song>();
            try
            {
                if (jsonString.Trim().Length <= 0)
                {
                    return ret;
                }
                // Drops the final character (the closing parenthesis) and removes the callback
                // prefix, so "kgJSONP623652617({...})" becomes "{...}". A one-character input
                // becomes empty and is caught by the next check.
                var jsonString2 = jsonString.Trim().Substring(0, jsonString.Trim().Length - 1).Replace("kgJSONP623652617(", "");
                if (jsonString2.Trim().Length <= 0)
                {
                    return ret;
                }
                JObject jsonObj = null;
                jsonObj = JObject.Parse(jsonString2);
                var status = int.Parse(jsonObj[Common.TEXT("status")].ToString().Trim());
                if (status > 0)
                {
                    var data = JArray.Parse(jsonObj[Common.TEXT("data")][Common.TEXT("info")].ToString());
                    for (int i = 0; i < data.Count; i++)
                    {
                        var item = JObject.Parse(data[i].ToString());
                        string album_id = item[Common.TEXT("album_id")].ToString();
                        string album_name = item[Common.TEXT("album_name")].ToString();
                        // The entry is not read for disc, track number or genre, so each Album
                        // gets -1 for all three.
                        int disc = -1;
                        int number = -1;
                        int genreid = -1;
                        Album album = new Album(platform, album_id, album_name, disc, number, genreid);
                        List<Artist> artists = new List<Artist>();
                        // Several singers can be joined by '、'. Each non-empty trimmed part
                        // becomes its own Artist with id "-1", so "A、B" gives two artists.
                        string[] singerRaw = item[Common.TEXT("singername")].ToString().Trim().Split('、');
                        for (int j = 0; j < singerRaw.Length; j++)
                        {
                            string id = Common.TEXT("-1");
                            string singerName = singerRaw[j].Trim();
                            if (!string.IsNullOrEmpty(singerName))
                            {
                                Artist ar = new Artist(platform, id, singerName);
                                artists.Add(ar);
                            }
                        }
                        // The song id is the 320hash field. generateDownloadInfoByJson later
                        // copies it from the chosen Song into its DownloadInfo.
                        string songIL = item[Common.TEXT("320hash")].ToString().Trim();
                        // filename has the form "singers - title", and removing the singer field
                        // plus " - " leaves the title. For example, "A、B - Title" with singername
                        // "A、B" gives "Title". Without that exact prefix the filename is kept
                        // whole.
                        string songName = item[Common.TEXT("filename")].ToString().Trim().Replace(string.Format(Common.TEXT("{0} - "), item[Common.TEXT("singername")].ToString().Trim()), "");
                        // duration is given in seconds and stored in milliseconds, so 245 becomes
                        // 245000.
                        int length = int.Parse(item[Common.TEXT("duration")].ToString().Trim()) * 1000;
                        string albumUrl = item[Common.TEXT("filename")].ToString();
                        string thumb = "";
                        Song song = new Song(platform, songIL, songName, length, albumUrl, thumb, artists, album);

                        ret.Add(song);
                    }
                }
            }
            catch (Exception e)
            {

            }
            return ret;
        }

        /// <summary>
        /// 从已知的Json中生成下载链接
        /// </summary>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public override List<DownloadInfo> generateDownloadInfoByJson(Song bingoSong, string jsonString)
        {
            List<DownloadInfo> ret = new List<DownloadInfo>();
            try
            {
                // Null or empty input gives an empty list. Otherwise exactly one DownloadInfo is
                // built from the top-level fields, with bingoSong.id as its identifier.
                if (!string.IsNullOrEmpty(jsonString))
                {
                    JObject jsonObj = null;
                    jsonObj = JObject.Parse(jsonString);

                    string identifier = bingoSong.id;
                    string url = jsonObj[Common.TEXT("url")].ToString();
                    // bitRate is multiplied by 1000, so 320 becomes 320000. A missing or
                    // non-numeric field throws, and the catch returns the empty list.
                    int quality = int.Parse(jsonObj[Common.TEXT("bitRate")].ToString()) * 1000;
                    int fileSize = int.Parse(jsonObj[Common.TEXT("fileSize")].ToString());
                    string hash = jsonObj[Common.TEXT("hash")].ToString();
                    var downloadInfo = new DownloadInfo(MusicPlatforms.Kugou, identifier, url, quality, fileSize, hash);
                    ret.Add(downloadInfo);
                }
            }
            catch (Exception e)
            {

            }
            return ret;
        }

        /// <summary>
        /// 从获取到的歌词字符串Json中生成歌词对象
        /// </summary>
        /// <param name="lyricString">歌词</param>
        /// <returns></returns>
        public static Lyric generateLyricByJson(string lyricString)
        {
            List<Lyric.Item> list = new List<Lyric.Item>();
            try
            {
                if (!string.IsNullOrEmpty(lyricString))
                {
                    // Each match is one "[mm:ss.xx]text" or "[mm:ss.xxx]text" line. Minutes and
                    // seconds need exactly two digits. The dot is unescaped, so any single
                    // character is accepted there. Content runs to the end of that line, and
                    // untagged lines are ignored.
                    MatchCollection matchs = Regex.Matches(lyricString, Common.TEXT("\\[(?<minute>[0-9]{2}):(?<second>[0-9]{2}).(?<ms>[0-9]{2,3})\\](?<content>.*)"));
                    foreach (Match match in matchs)
                    {
                        GroupCollection gc = match.Groups;
                        int minute = int.Parse(gc[Common.TEXT("minute")].Value);
                        int second = int.Parse(gc[Common.TEXT("second")].Value);
                        int ms = int.Parse(gc[Common.TEXT("ms")].Value);
                        string content = gc[Common.TEXT("content")].Value;
                        // Two fraction digits count as hundredths and are scaled by 10; three
                        // count as milliseconds. For example, [01:23.45] gives 450 + 1000 × (23 +
                        // 60) = 83450 and [00:05.120] gives 5120.
                        list.Add(new Lyric.Item((gc[Common.TEXT("ms")].Value.Length == 3 ? ms : ms * 10) + 1000 * (second + 60 * minute), content));
                    }
                }
            }
            catch (Exception e)
            {

            }
            return new Lyric(list);
        }
    }
}
