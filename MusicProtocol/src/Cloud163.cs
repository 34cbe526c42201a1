using Danmu;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MusicProtocol
{
    /// <summary>
    /// 网易云音乐平台的对象，用于网易云音乐的各种交互。
    /// </summary>
    public class Cloud163 : MusicPlatform
    {
        public Cloud163()
        {
            platform = MusicPlatforms.Cloud163;
        }

        public override bool CanGetLyric { get { return true; } }

        public override string SearchSong(string keywords)
        {
            string url = string.Format(Common.TEXT("http://music.163.com/api/search/get/web?s={0}&type=1&offset=0&limit=10"), keywords);
            return Common.HttpGetConnectToServer(url);
        }

        public override string GetLyric(string keywords, string id)
        {
            string url = string.Format(Common.TEXT("http://music.163.com/api/song/lyric?id={0}&lv=1&kv=1&tv=-1"), id);
            return Common.HttpGetConnectToServer(url);
        }

        public override string GetMp3URL(string id)
        {
            string url = string.Format(Common.TEXT("http://music.163.com/api/song/enhance/player/url?ids=[{0}]&br=320000"), id);
            return Common.HttpGetConnectToServer(url);
        }

        public override List<Song> generateSongByJson(string jsonString)
        {
            List<Song> ret = new List<Song>();
            try
            {
                if (string.IsNullOrEmpty(jsonString))
                {
                    return ret;
                }
                JObject jo = JObject.Parse(jsonString);
                if (int.Parse(jo[Common.TEXT("code")].ToString()) != 200 || jo[Common.TEXT("result")][Common.TEXT("songs")] == null)
                {
                    return ret;
                }
                foreach (JToken item in jo[Common.TEXT("result")][Common.TEXT("songs")])
                {
                    JToken al = item[Common.TEXT("album")];
                    Album album = new Album(platform, al[Common.TEXT("id")].ToString(), al[Common.TEXT("name")].ToString(), -1, -1, -1);
                    List<Artist> artists = new List<Artist>();
                    foreach (JToken ar in item[Common.TEXT("artists")])
                    {
                        artists.Add(new Artist(platform, ar[Common.TEXT("id")].ToString(), ar[Common.TEXT("name")].ToString()));
                    }
                    int duration = int.Parse(item[Common.TEXT("duration")].ToString());
                    ret.Add(new Song(platform, item[Common.TEXT("id")].ToString(), item[Common.TEXT("name")].ToString(), duration, "", "", artists, album));
                }
            }
            catch (Exception e)
            {

            }
            return ret;
        }

        public override List<DownloadInfo> generateDownloadInfoByJson(Song bingoSong, string jsonString)
        {
            List<DownloadInfo> ret = new List<DownloadInfo>();
            try
            {
                if (string.IsNullOrEmpty(jsonString))
                {
                    return ret;
                }
                JObject jo = JObject.Parse(jsonString);
                foreach (JToken item in jo[Common.TEXT("data")])
                {
                    string url = item[Common.TEXT("url")].ToString();
                    int br = int.Parse(item[Common.TEXT("br")].ToString());
                    int size = int.Parse(item[Common.TEXT("size")].ToString());
                    string md5 = item[Common.TEXT("md5")].ToString();
                    ret.Add(new DownloadInfo(MusicPlatforms.Cloud163, bingoSong.id, url, br, size, md5));
                }
            }
            catch (Exception e)
            {

            }
            return ret;
        }

        /// <summary>
        /// 从获取到的歌词Json中生成歌词对象
        /// </summary>
        public static Lyric generateLyricByJson(string s)
        {
            try
            {
                JObject jo = JObject.Parse(s);
                return Kugou.generateLyricByJson(jo[Common.TEXT("lrc")][Common.TEXT("lyric")].ToString());
            }
            catch (Exception e)
            {
                return new Lyric(new List<Lyric.Item>());
            }
        }

        /// <summary>
        /// 导入网易云音乐歌单
        /// </summary>
        public List<PlayItem> GetPlaylist(string playlistId)
        {
            List<PlayItem> ls = new List<PlayItem>();
            try
            {
                string url = string.Format(Common.TEXT("http://music.163.com/api/v6/playlist/detail?id={0}"), playlistId);
                string result = Common.HttpGetConnectToServer(url);
                if (string.IsNullOrEmpty(result))
                {
                    return ls;
                }
                JObject jo = JObject.Parse(result);
                if (int.Parse(jo[Common.TEXT("code")].ToString()) != 200)
                {
                    return ls;
                }
                foreach (JToken item in jo[Common.TEXT("playlist")][Common.TEXT("tracks")])
                {
                    string song_id = item[Common.TEXT("id")].ToString();
                    string song_name = item[Common.TEXT("name")].ToString().Trim();
                    string song_singer = item[Common.TEXT("ar")][0][Common.TEXT("name")].ToString().Trim();
                    ls.Add(new PlayItem(song_name, song_singer, Common.TEXT("主播"), true, song_id));
                }
            }
            catch (Exception e)
            {

            }
            return ls;
        }
    }
}
