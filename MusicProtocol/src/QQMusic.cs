/*
 * Talks to QQ Music's web endpoints and turns their replies into the protocol's Song,
 * DownloadInfo, Lyric and PlayItem objects, alongside two queue entry types for played and
 * blacklisted songs. Most requests go through a GET helper that sends a QQ Music referer and
 * unzips gzip bodies, returning an empty string on failure. Search and lyric calls return raw
 * reply text, which the generate methods parse separately. A download URL takes two requests: the
 * song page for its media id, then a token request for a vkey. Parse errors are swallowed, and the
 * methods return whatever they built before the error.
 */
using MusicProtocol;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MusicProtocol
{
    /// <summary>
    /// Entry in a play queue; index, name, artist, username, timestamp and cloud163MusicID are
    /// inherited from BaseItem. Every constructor here starts index at -1, leaves songFullMsg null
    /// and takes the timestamp from Danmu.Common.GetTimeStamp at construction.
    /// </summary>
    public class PlayItem: BaseItem
    {
        public string songType;
        public Song songFullMsg;
        public string remark;
        public bool isIdle;
        public int downloadProgress;
        public string imagePath;

        /// <summary>
        /// Empty idle entry with all strings blank.
        /// </summary>
        public PlayItem() {
            index = -1;
            name = "";
            artist = "";
            username = "";
            timestamp = Danmu.Common.GetTimeStamp();
            songType = "";
            remark = "";
           cloud163MusicID = "";
            songFullMsg = null;
            this.isIdle = true;
        }
        /// <summary>
        /// Same as the empty entry but with song name, artist, adding user and idle flag filled in;
        /// cloud163MusicID stays empty.
        /// </summary>
        public PlayItem(string songName, string artist, string addUsername, bool isIdle)
        {
            index = -1;
            this.name = songName;
            this.artist = artist;
            this.username = addUsername;
            timestamp = Danmu.Common.GetTimeStamp();
            songType = "";
            remark = "";
            this.cloud163MusicID = "";
            songFullMsg = null;
            this.isIdle = isIdle;
        }

        /// <summary>
        /// Variant that also records a Cloud163 music id.
        /// </summary>
        public PlayItem(string songName, string artist, string addUsername, bool isIdle, string cloud163MusicID)
        {
            index = -1;
            this.name = songName;
            this.artist = artist;
            this.username = addUsername;
            timestamp = Danmu.Common.GetTimeStamp();
            songType = "";
            remark = "";
            this.cloud163MusicID = cloud163MusicID;
            songFullMsg = null;
            this.isIdle = isIdle;
        }

    }

    /// <summary>
    /// Blacklist entry: like a PlayItem it gets index -1 and the creation timestamp, and it carries
    /// the reason it was added.
    /// </summary>
    public class BlackItem : BaseItem
    {

        public string reason;
        public BlackItem(string songName, string artist, string addUsername, string reason)
        {
            index = -1;
            this.name = songName;
            this.artist = artist;
            this.username = addUsername;
            timestamp = Danmu.Common.GetTimeStamp();
            this.reason = reason;
        }

    }

    /// <summary>
    /// Platform adapter for QQ Music; the constructor sets the inherited platform field, which the
    /// search parser stamps on every album, artist and song it builds.
    /// </summary>
    public class QQMusic : MusicPlatform
    {
        public QQMusic()
        {
            this.platform = MusicProtocol.MusicPlatforms.QQMusic;
        }

        /// <summary>
        /// Always true, since lyrics can be fetched through GetLyric and parsed by
        /// generateLyricByJson.
        /// </summary>
        public override bool CanGetLyric
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Performs a GET and returns the body decoded as UTF-8, or an empty string on any
        /// exception, so callers cannot tell a network error from an empty reply.
        /// </summary>
        public static string HttpGetConnectToServerForQQ(string url)
        {
            try
            {
                //创建请求  
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                //GET请求  
                request.Method = Danmu.Common.TEXT("GET");
                // Waits at most 15 seconds; the referer goes with every request, and
                // Expect100Continue is turned off on the host's service point.
                request.Timeout = 15000;
                request.Referer = "https://y.qq.com/";
                request.ServicePoint.Expect100Continue = false;
                //调用响应 
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                Stream stream = response.GetResponseStream();  //获取响应的字符串流  

                //设置gzip解压缩
                if (response.ContentEncoding.ToLower().Contains(Danmu.Common.TEXT("gzip")))
                {
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                }

                StreamReader sr = new StreamReader(stream, Encoding.UTF8); //创建StreamReader对象  
                String responseText = sr.ReadToEnd();

                response.Close();
                sr.Close();
                return responseText;
            }
            catch
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// Appends keywords unchanged after w= in a fixed search URL and returns the raw reply from
        /// Danmu.Common.HttpGetConnectToServer, the general helper rather than the QQ one above;
        /// generateSongByJson reads this reply layout (data.song.list).
        /// </summary>
        public override string SearchSong(string keywords)
        {
            string url = Danmu.Common.TEXT("https://c.y.qq.com/soso/fcgi-bin/client_search_cp?aggr=1&cr=1&flag_qc=0&p=1&n=10&w=") + keywords;
            string result = Danmu.Common.HttpGetConnectToServer(url);

            return result;
        }

        /// <summary>
        /// Puts hashId in the songmid parameter of the lyric URL and returns the reply unparsed,
        /// empty on failure; generateLyricByJson expects that text wrapped as
        /// MusicJsonCallback(...).
        /// </summary>
        public override string GetLyric(string keyword, string hashId)
        {
            string url = string.Format(Danmu.Common.TEXT("https://c.y.qq.com/lyric/fcgi-bin/fcg_query_lyric_new.fcg?pcachetime=1457350560283&songmid={0}&hostUin=0&format=jsonp&inCharset=GB2312&outCharset=utf-8&notice=0&platform=yqq&&needNewCode=0"), hashId);
            string result = HttpGetConnectToServerForQQ(url);

            return result;
        }

        /// <summary>
        /// Resolves a stream URL in two requests and returns "{error}" if any step throws, for
        /// example when the page or token reply is empty and cannot be parsed.
        /// </summary>
        public override string GetMp3URL(string id)
        {
            string DownloadUrl = "";
            try
            {
                string s = Danmu.Common.TEXT("https://y.qq.com/n/yqq/song/") + id + Danmu.Common.TEXT(".html");

                string musicInfo = HttpGetConnectToServerForQQ(s);

                // Cuts the page down to the JSON assigned to g_SongData, meaning everything after
                // the marker up to the first ';'. If no ';' follows, Substring gets length -1 and
                // throws, which ends in "{error}".
                musicInfo = musicInfo.Substring(musicInfo.IndexOf(Danmu.Common.TEXT("var g_SongData = ")) + Danmu.Common.TEXT("var g_SongData = ").Length);
                musicInfo = musicInfo.Substring(0, musicInfo.IndexOf(";"));

                var musicInfoJo = JObject.Parse(musicInfo);
                string strMediaMid = musicInfoJo[Danmu.Common.TEXT("strMediaMid")].ToString();


                Random ro = new Random();
                // Random guid made of two numbers below 99999 written one after the other, so 123
                // and 4567 give "1234567" and the length varies; the same value goes into the
                // token request and the final URL.
                string uin = ro.Next(99999).ToString() + ro.Next(99999);
                // The file name is built from the media mid read off the page, not from the song
                // id, which goes into the token request separately as songmid.
                string filename = Danmu.Common.TEXT("M500") + strMediaMid + Danmu.Common.TEXT(".mp3");
                string tokenUrl = string.Format(Danmu.Common.TEXT("https://c.y.qq.com/base/fcgi-bin/fcg_music_express_mobile3.fcg?g_tk=1278911659&hostUin=0&format=json&callback=&inCharset=utf8&outCharset=utf-8&notice=0&platform=yqq&needNewCode=0&cid=205361747&uin=0&songmid={1}&filename={2}&guid={0}"), uin, id, filename);
                string tokenStr = HttpGetConnectToServerForQQ(tokenUrl);
                var tokenJa = JObject.Parse(tokenStr);
                // Only the vkey of the first entry in data.items is used; an empty items array
                // throws and yields "{error}".
                string realKey = tokenJa[Danmu.Common.TEXT("data")][Danmu.Common.TEXT("items")][0][Danmu.Common.TEXT("vkey")].ToString();

                DownloadUrl = string.Format(Danmu.Common.TEXT("http://dl.stream.qqmusic.qq.com/{0}?guid={1}&vkey={2}&uin=0&fromtag=64"), filename, uin, realKey);
            }
            catch(Exception ex)
            {
                return "{error}";
            }
            return DownloadUrl;
        }

        /// <summary>
        /// Parses a search reply into songs. Empty input gives an empty list. Any exception is
        /// swallowed and the songs built before it are returned, so one bad entry cuts the list
        /// short instead of failing the call.
        /// </summary>
        public override List<Song> generateSongByJson(string jsonString)
        {
            List<Song> ls = new List<Song>();
            try
            {
                JObject jo = null;
                if (String.IsNullOrEmpty(jsonString))
                {
                    return ls;
                }
                // Unwraps a callback: the greedy pattern spans from the first '(' to the last ')'
                // on one line, so cb({"a":1}) becomes {"a":1}; text with no parentheses is parsed
                // as is.
                MatchCollection ss = Regex.Matches(jsonString, @"\((.*)\)");
                if (ss.Count > 0)
                {
                    jsonString = ss[0].Value.TrimStart('(').TrimEnd(')');
                }

                jo = JObject.Parse(jsonString);
                // data.song.curnum must parse as an int, and a value of zero or less returns an
                // empty list before the song list is read.
                int curnum = int.Parse(jo[Danmu.Common.TEXT("data")][Danmu.Common.TEXT("song")][Danmu.Common.TEXT("curnum")].ToString().Trim());
                if (curnum <= 0)
                {
                    return ls;
                }
                JArray ja = JArray.Parse(jo[Danmu.Common.TEXT("data")][Danmu.Common.TEXT("song")][Danmu.Common.TEXT("list")].ToString());

                for (int i = 0; i < ja.Count; i++)
                {
                    JObject joItem = JObject.Parse(ja[i].ToString());

                    //获取专辑
                    string album_id = joItem[Danmu.Common.TEXT("albumid")].ToString().Trim();
                    string album_name = joItem[Danmu.Common.TEXT("albumname")].ToString();
                    int album_size = -1;
                    int album_copyrightId = -1;
                    int album_status = -1;
                    Album album = new Album(platform, album_id, album_name, album_size, album_copyrightId, album_status);

                    //获取歌手
                    List<Artist> artists = new List<Artist>();
                    JArray jaSingers = JArray.Parse(joItem[Danmu.Common.TEXT("singer")].ToString());
                    for (int j = 0; j < jaSingers.Count; j++)
                    {
                        JObject joSingers = JObject.Parse(jaSingers[j].ToString());
                        string singer_id = joSingers[Danmu.Common.TEXT("id")].ToString();
                        string singer_name = joSingers[Danmu.Common.TEXT("name")].ToString();
                        // Singers with an empty name are dropped, so a song may end up with fewer
                        // artists, or none.
                        if (!String.IsNullOrEmpty(singer_name))
                        {
                            Artist artist = new Artist(platform, singer_id, singer_name);
                            artists.Add(artist);
                        }
                    }

                    //获取歌曲信息
                    string song_id = joItem[Danmu.Common.TEXT("songid")].ToString().Trim();
                    string song_name = joItem[Danmu.Common.TEXT("songname")].ToString().Trim();
                    // interval must parse as an int; it becomes the song's duration unchanged.
                    int song_duration = int.Parse(joItem[Danmu.Common.TEXT("interval")].ToString().Trim());
                    string song_alias = ""; //别名
                    // songmid is stored as the song's hashid, the value GetLyric takes as its
                    // hashId argument.
                    string song_hashid = joItem[Danmu.Common.TEXT("songmid")].ToString().Trim();

                    Song songItem = new Song(platform, song_id, song_name, song_duration, song_alias, song_hashid, artists, album);
                    ls.Add(songItem);
                }
            }
            catch(System.Exception ex)
            {
            }
            return ls;
        }

        /// <summary>
        /// Does no parsing: it wraps urlString in a single QQMusic DownloadInfo carrying the song's
        /// trimmed id. If bingoSong is null, the exception is swallowed and the list comes back
        /// empty.
        /// </summary>
        public override List<DownloadInfo> generateDownloadInfoByJson(Song bingoSong, string urlString) {
            List<DownloadInfo> ls = new List<DownloadInfo>();
            try
            {
                string id = bingoSong.id.ToString().Trim();
                string url = urlString;
                int br = -1;
                int size = -1;
                string md5 = "";
                DownloadInfo downloadInfo = new DownloadInfo(MusicPlatforms.QQMusic, id, url, br, size, md5);
                ls.Add(downloadInfo);
            }
            catch (System.Exception ex)
            {
            }
            return ls;
        }

        /// <summary>
        /// Turns a lyric reply into timed lines. A retcode other than 0 gives an empty Lyric, and
        /// any exception gives the lines parsed so far.
        /// </summary>
        public static Lyric generateLyricByJson(string s)
        {
            List<Lyric.Item> items = new List<Lyric.Item>();
            try
            {
                // Drops the last character and removes every "MusicJsonCallback(", so
                // MusicJsonCallback({...}) becomes {...}; a null s throws and gives an empty
                // Lyric.
                s = s.Substring(0, s.Length - 1).Replace(Danmu.Common.TEXT("MusicJsonCallback("), "");
                if (String.IsNullOrEmpty(s))
                {
                    return new Lyric(items);
                }

                JObject jo = JObject.Parse(s);
                if (jo != null && int.Parse(jo[Danmu.Common.TEXT("retcode")].ToString().Trim()) == 0)
                {
                    // The lyric field holds base64 text that decodes to UTF-8 LRC lines.
                    string lrc_base64 = jo[Danmu.Common.TEXT("lyric")].ToString().Trim();
                    byte[] bytes = Convert.FromBase64String(lrc_base64);
                    string lrc = System.Text.Encoding.UTF8.GetString(bytes);

                    if (!String.IsNullOrEmpty(lrc))
                    {
                        // Matches lines such as [mm:ss.xx]text or [mm:ss.xxx]text; a bracket
                        // without two-digit minutes and seconds in that layout does not match, and
                        // that line is skipped.
                        var matchs = System.Text.RegularExpressions.Regex.Matches(lrc, Danmu.Common.TEXT(@"\[(?<minute>[0-9]{2}):(?<second>[0-9]{2}).(?<ms>[0-9]{2,3})\](?<content>.*)"));
                        foreach (System.Text.RegularExpressions.Match match in matchs)
                        {
                            var groups = match.Groups;
                            var minute = int.Parse(groups[Danmu.Common.TEXT("minute")].Value);
                            var second = int.Parse(groups[Danmu.Common.TEXT("second")].Value);
                            var ms = int.Parse(groups[Danmu.Common.TEXT("ms")].Value);
                            string sentence = groups[Danmu.Common.TEXT("content")].Value;

                            // A two-digit fraction is in hundredths and scaled by 10, while a
                            // three-digit one is already milliseconds: [01:02.50] gives 500 + 1000
                            // × 62 = 62500, and [00:03.125] gives 3125. Lines stay in text order,
                            // not sorted.
                            items.Add(new Lyric.Item((groups[Danmu.Common.TEXT("ms")].Value.Length == 3 ? ms : ms * 10) + 1000 * (second + 60 * minute), sentence));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            return new Lyric(items);
        }


        /// <summary>
        /// Fetches a playlist by its disstid through Danmu.Common.HttpGetConnectToServerForQQ and
        /// turns its songs into idle queue entries.
        /// </summary>
        public List<PlayItem> GetPlaylist(string playlistId)
        {
            string url = string.Format(Danmu.Common.TEXT("https://c.y.qq.com/qzone/fcg-bin/fcg_ucc_getcdinfo_byids_cp.fcg?type=1&json=1&utf8=1&onlysong=0&disstid={0}&format=json&g_tk=5381&loginUin=0&hostUin=0&format=jsonp&inCharset=utf8&outCharset=utf-8&notice=0&platform=yqq&needNewCode=0"), playlistId);
            string result = Danmu.Common.HttpGetConnectToServerForQQ(url);

            return generatePalyItemByJson(result);
        }

        /// <summary>
        /// Reads cdlist[0].songlist, and each song becomes an idle PlayItem with the fixed adder
        /// name 主播. Errors are written to the console and the entries built so far are returned.
        /// </summary>
        private List<PlayItem> generatePalyItemByJson(string jsonString)
        {
            List<PlayItem> ls = new List<PlayItem>();
            if (String.IsNullOrEmpty(jsonString))
            {
                return ls;
            }
            try
            {
                JObject jo = JObject.Parse(jsonString);
                if (jo == null)
                {
                    return ls;
                }

                JArray ja = JArray.Parse(jo[Danmu.Common.TEXT("cdlist")][0][Danmu.Common.TEXT("songlist")].ToString());
                if (ja != null)
                {
                    for (int i = 0; i < ja.Count; i++)
                    {
                        JObject joItem = JObject.Parse(ja[i].ToString());

                        string song_id = joItem[Danmu.Common.TEXT("songid")].ToString().Trim();
                        string song_name = joItem[Danmu.Common.TEXT("songname")].ToString().Trim();
                        //获取歌手
                        string song_singer = joItem[Danmu.Common.TEXT("singer")][0][Danmu.Common.TEXT("name")].ToString().Trim();

                        PlayItem playItem = new PlayItem(song_name, song_singer, "主播", true);
                        ls.Add(playItem);
                    }
                }

            }
            catch (Exception exx)
            {
                Console.WriteLine(exx.Message);
            }
            return ls;
        }
    }
}
