/*
 * Central state of the song-request system: the shared Playlist, gift statistics, the current song
 * and a run-state code. orderSong and orderFreeSong both pass into addSong. addSong strips the
 * command prefix, splits out name and artist, applies the idle-only, blacklist, cooldown and
 * duplicate rules, then pushes to the chosen list. priorSong moves a queued song to the front, and
 * the flow methods copy a finished song into the played list. The load and save methods keep the
 * idle list, blacklist and gift statistics as JSON files, and lyric text is parsed into timed
 * items.
 */
using GalriVia;
using Danmu;
using Newtonsoft.Json;
using Platforms;
using static Platforms.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace MusicProtocol
{
    public class MusicSystem
    {
        /// <summary>
        /// 系统状态
        /// </summary>
        public class SysState
        {
            /// <summary>
            /// Run-state codes kept in sysState: the stopped states are negative and the active
            /// ones positive. setState stores any integer without checking it against these.
            /// </summary>
            public const int STOPPED = -1;
            public const int STOPPING = -2;
            public const int STARTING = 1;
            public const int RUNNING = 2;
            public const int RESTARTING = 3;
        }
        /// <summary>
        /// Maps a platform code given as a string to a display name and formats it into the console
        /// title. Codes not listed, such as "12", any other text or null, fall to the default
        /// branch, which gives the same name as code "5".
        /// </summary>
        public string getVersionInfo(string platform)
        {
            string platformStr = Encrypt.TEXT("熊猫直播");
            switch (platform)
            {
                case "1":
                    platformStr = Encrypt.TEXT("斗鱼");
                    break;
                case "2":
                    platformStr = Encrypt.TEXT("虎牙直播");
                    break;
                case "3":
                    platformStr = Encrypt.TEXT("龙珠直播");
                    break;
                case "4":
                    platformStr = Encrypt.TEXT("战旗直播");
                    break;
                case "5":
                    platformStr = Encrypt.TEXT("熊猫直播");
                    break;
                case "6":
                    platformStr = Encrypt.TEXT("Bilibili");
                    break;
                case "7":
                    platformStr = Encrypt.TEXT("全民直播");
                    break;
                case "8":
                    platformStr = Encrypt.TEXT("火猫直播");
                    break;
                case "9":
                    platformStr = Encrypt.TEXT("企鹅直播");
                    break;
                case "10":
                    platformStr = Encrypt.TEXT("章鱼直播");
                    break;
                case "11":
                    platformStr = Encrypt.TEXT("妖气山直播");
                    break;
                case "13":
                    platformStr = Encrypt.TEXT("KK直播");
                    break;
                case "14":
                    platformStr = Encrypt.TEXT("陌陌直播");
                    break;
                case "15":
                    platformStr = Encrypt.TEXT("触手直播");
                    break;
                case "16":
                    platformStr = Encrypt.TEXT("企鹅电竞");
                    break;
                case "28":
                    platformStr = Encrypt.TEXT("来疯直播");
                    break;
                case "57":
                    platformStr = Encrypt.TEXT("YY直播");
                    break;
                case "501":
                    platformStr = Encrypt.TEXT("熊猫星颜");
                    break;
                case "103":
                    platformStr = Encrypt.TEXT("一直播");
                    break;
                default:
                    platformStr = Encrypt.TEXT("熊猫直播");
                    break;
            }
            return string.Format(Encrypt.TEXT("小葫芦弹幕点歌插件控制台({0})"), platformStr);
        }
        public PlayItem currentPlayItem;
        public Lyric currentLyric;
        public long currentSongStartTimestamp = 0;
        public long currentSongOverTimestamp = 0;

        public Random random = new Random();
        public int VersionCode = 120;
        public readonly string VersionName = Encrypt.TEXT("3.9.4");
        public readonly string UpdateDate = Encrypt.TEXT("2019-06-18");
        /// <summary>
        /// Starts as SysState.STOPPED and changes only through setState.
        /// </summary>
        private int sysState;
        public Playlist playlist = new Playlist();
        public GiftStat giftStat = new GiftStat();
        public MusicSystem()
        {
            sysState = SysState.STOPPED;
        }

        public void setState(int state)
        {
            sysState = state;
        }

        public int getState()
        {
            return sysState;
        }
        #region 点歌功能
        /// <summary>
        /// 点播歌曲
        /// </summary>
        /// <param name="danmu"></param>
        /// <returns></returns>
        public Result.OrderResult orderSong(string[] splitKeys, bool isUserSplit, string orderSongKey, DanmuItem danmu, bool isColdSameUser, int coldSecond, bool isDebug)
        {
            // Always targets the queue and ignores the sender's role. A null danmu throws here,
            // outside addSong's catch.
            return addSong(splitKeys, isUserSplit, orderSongKey, danmu.content, danmu.userName, Playlist.WHICH_PLAYLIST, isColdSameUser, coldSecond, isDebug);
        }

        public Result.OrderResult orderSong(string[] splitKeys, bool isUserSplit, string orderSongKey, string orderString, string username, bool isColdSameUser, int coldSecond, bool isDebug)
        {
            return addSong(splitKeys, isUserSplit, orderSongKey, orderString, username, Playlist.WHICH_PLAYLIST, isColdSameUser, coldSecond, isDebug);
        }

        /// <summary>
        /// 主播点歌功能
        /// </summary>
        /// <param name="splitKeys"></param>
        /// <param name="isUserSplit"></param>
        /// <param name="orderSongKey"></param>
        /// <param name="orderString"></param>
        /// <param name="isDebug"></param>
        /// <returns></returns>
        public Result.OrderResult orderFreeSong(string[] splitKeys, bool isUserSplit, string orderSongKey, string orderString, bool isDebug)
        {
            // Requests made this way are recorded as "主播" and go to the idle list. addSong applies
            // the blacklist to them, but no cooldown or duplicate check.
            return addSong(splitKeys, isUserSplit, orderSongKey, orderString, Common.TEXT("主播"), Playlist.WHICH_IDLELIST, false, -1, isDebug);
        }

        /// <summary>
        /// 主播添加指令，增加黑名单歌曲
        /// </summary>
        /// <param name="orderString"></param>
        /// <returns></returns>
        public Result.OrderResult addBlackSong(string orderString)
        {
            // Any exception, for example a null orderString, ends in 未知错误.
            try
            {
                // Fields are name, artist, reason and source, split at ASCII or full-width commas.
                // Extra fields are ignored and missing ones stay empty.
                var item = orderString.Split(',', '，');
                if (item.Length == 0)
                {
                    return Result.OrderResult.错误点歌命令;
                }
                string name = item[0];
                string artist = "", reason = "", from = "";
                if (item.Length > 1)
                {
                    // "未指定" is what output(List<BlackItem>) writes for an empty artist, so turning
                    // it back into empty lets an exported line be re-added. An empty artist makes
                    // the entry block that name with any artist.
                    if (item[1] == "未指定")
                    {
                        item[1] = "";
                    }
                    artist = item[1];
                }
                if (item.Length > 2)
                {
                    reason = item[2];
                }
                if (item.Length > 3)
                {
                    from = item[3];
                }

                BlackItem song = new BlackItem(name, artist, reason, from);
                // pushBlacklist returns 队列中已有歌曲 if a matching entry already exists, otherwise
                // Success.
                var res = playlist.pushBlacklist(song);
                return res;
            }
            catch (Exception e)
            {

            }
            return Result.OrderResult.未知错误;
        }

        /// <summary>
        /// 将歌曲添加到播放列表
        /// </summary>
        /// <param name="username">用户昵称</param>
        public Result.OrderResult addSong(string[] splitKey, bool isUserSplit, string orderSongKey, string orderString, string username, int whichPlaylist, bool isColdSameUser, int coldSecond, bool isDebug, bool isOnlyIdlelist = false)
        {
            // Any exception, such as a null orderString or splitKey, is swallowed and reported as
            // 未知错误.
            try
            {
                orderString = orderString.Trim();
                bool isIdentify = false;
                // Strips the command prefix. For each separator, while the text starts with
                // orderSongKey plus that separator, every occurrence of the pair is removed and
                // the text is trimmed. With key "点歌" and separator " ", "点歌 SongA,SingerB" becomes
                // "SongA,SingerB". In debug mode it is enough that the key appears anywhere, and
                // the key alone is removed.
                foreach (var key in splitKey)
                {
                    int trimCount = 0;
                    while (isDebug ? orderString.Contains(orderSongKey) : orderString.StartsWith(orderSongKey + key))
                    {
                        orderString = orderString.Replace(orderSongKey + (isDebug ? "" : key), "");
                        orderString = orderString.Trim();
                        isIdentify = true;
                        // Caps each separator's loop at twelve passes, so text that keeps
                        // regaining the prefix cannot loop forever.
                        if (trimCount++ > 10)
                        {
                            break;
                        }
                    }
                }
                // Rejects the request if no separator followed the key, or if nothing is left
                // after stripping.
                if (!isIdentify || string.IsNullOrEmpty(orderString))
                {
                    return Result.OrderResult.错误点歌命令;
                }
                // Separators are removed only for the character test; the text that gets split
                // keeps them.
                var textWithoutSeparators = orderString;
                foreach (var key in splitKey)
                {
                    textWithoutSeparators = textWithoutSeparators.Replace(key, "");
                }
                string[] item;
                // Text accepted by Common.CheckIsAllChineseString may also split at spaces when no
                // custom separator is set. Other text splits only at commas, so spaces stay inside
                // names such as "Song A".
                if (Common.CheckIsAllChineseString(textWithoutSeparators))
                {
                    if (isUserSplit)
                    {
                        item = Regex.Split(orderString, Regex.Escape(splitKey[0]));
                    }
                    else
                    {
                        item = orderString.Split(',', '，', ' ');
                    }
                }
                else
                {
                    if (isUserSplit)
                    {
                        // A separator of ".", "?" or "*" is escaped so Regex.Split treats it
                        // literally; any other separator is used as the pattern as given.
                        string splitPattern = splitKey[0];
                        if (splitKey[0] == Common.TEXT("."))
                        {
                            splitPattern = Common.TEXT("\\.");
                        }
                        else if (splitKey[0] == Common.TEXT("?"))
                        {
                            splitPattern = Common.TEXT("\\?");
                        }
                        else if (splitKey[0] == Common.TEXT("*"))
                        {
                            splitPattern = Common.TEXT("\\*");
                        }
                        item = Regex.Split(orderString, splitPattern);
                    }
                    else
                    {
                        item = orderString.Split(',', '，');
                    }
                }
                if (item.Length == 0)
                {
                    return Result.OrderResult.错误点歌命令;
                }
                // The first part is the song name and the second, if any, the artist. Further
                // parts are dropped, and the parts are not trimmed here.
                string name = item[0];
                string artist = "";
                if (item.Length > 1)
                {
                    artist = item[1];
                }
                string _username = username;
                // Idle-only mode requires a song already in the idle list. A first pass looks for
                // a case-insensitive exact name match, plus an exact artist match if one was
                // given. A second pass accepts substrings. The matched entry's own name and artist
                // replace the typed ones, so "abc" finds an idle "ABC Song" only in the second
                // pass and is queued as "ABC Song".
                if (isOnlyIdlelist)
                {
                    bool found = false;
                    foreach (var _item in playlist.idlelist)
                    {
                        string itemName = _item.songFullMsg != null ? _item.songFullMsg.songName : _item.name;
                        string itemArtist = _item.songFullMsg != null ? _item.songFullMsg.artistsNameString : _item.artist;
                        if (itemName.ToLower().Equals(name.ToLower()))
                        {
                            if (string.IsNullOrEmpty(artist) || (!string.IsNullOrEmpty(artist) && itemArtist.ToLower().Equals(artist.ToLower())))
                            {
                                found = true;
                                name = itemName;
                                artist = itemArtist;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        foreach (var _item in playlist.idlelist)
                        {
                            string itemName = _item.songFullMsg != null ? _item.songFullMsg.songName : _item.name;
                            string itemArtist = _item.songFullMsg != null ? _item.songFullMsg.artistsNameString : _item.artist;
                            if (itemName.ToLower().Contains(name.ToLower()))
                            {
                                if (string.IsNullOrEmpty(artist) || (!string.IsNullOrEmpty(artist) && itemArtist.ToLower().Contains(artist.ToLower())))
                                {
                                    found = true;
                                    name = itemName;
                                    artist = itemArtist;
                                    break;
                                }
                            }
                        }
                    }
                    if (!found)
                    {
                        return Result.OrderResult.只允许点播空闲列表中的歌曲;
                    }
                }
                // Requests aimed at the played list skip the blacklist.
                if (whichPlaylist == Playlist.WHICH_PLAYLIST || whichPlaylist == Playlist.WHICH_IDLELIST)
                {// 黑名单只适用于默认列表和主播点歌列表
                    if (playlist.isExistAtBlacklist(name, artist))
                    {
                        return Result.OrderResult.黑名单歌曲;
                    }
                }
                // Cooldown and duplicate checks apply only to the queue, and requests recorded as
                // "主播" bypass both.
                if (whichPlaylist == Playlist.WHICH_PLAYLIST)
                {// 冷却时间只针对默认列表有效
                    if (_username != Common.TEXT("主播"))
                    {// 主播可以无限重复做
                        // Under a lock on the queue, the request is refused if the same user has
                        // any queued item whose timestamp is within coldSecond of now. Only items
                        // still waiting count, so a song already moved to the played list no
                        // longer holds the user back. A coldSecond of zero or less turns the check
                        // off.
                        if (isColdSameUser && coldSecond > 0)
                        {
                            long currTimestamp = Common.GetTimeStamp();
                            lock (playlist.playlist)
                            {
                                foreach (PlayItem p in playlist.playlist)
                                {
                                    if ((p.username == _username) && (currTimestamp - p.timestamp <= coldSecond))
                                    {
                                        return Result.OrderResult.未到冷却时间;
                                    }
                                }
                            }
                        }

                        // 查询队列中是否有重复歌曲
                        if (playlist.isExistAtPlaylist(name, artist))
                        {
                            // A duplicate is an exact trimmed, case-sensitive match on both name
                            // and artist. The same song with a different or missing artist is
                            // accepted.
                            return Result.OrderResult.队列中已有歌曲;
                        }
                    }
                }
                // Only idle-list entries are created with isIdle set, and an unknown list code is
                // treated as the queue. Each push gives the item the next index of its list.
                switch (whichPlaylist)
                {
                    case Playlist.WHICH_PLAYLIST:
                        PlayItem playItem = new PlayItem(name, artist, _username, false);
                        playlist.pushPlaylist(playItem);
                        break;
                    case Playlist.WHICH_PLAYEDLIST:
                        PlayItem playedItem = new PlayItem(name, artist, _username, false);
                        playlist.pushPlayedlist(playedItem);
                        break;
                    case Playlist.WHICH_IDLELIST:
                        PlayItem playItemIdle = new PlayItem(name, artist, _username, true);
                        playlist.pushIdlelist(playItemIdle);
                        break;
                    default:
                        PlayItem playItemD = new PlayItem(name, artist, _username, false);
                        playlist.pushPlaylist(playItemD);
                        break;
                }
                return Result.OrderResult.Success;
            }
            catch (Exception e)
            {

            }
            // Reached only after an exception was caught above.
            return Result.OrderResult.未知错误;
        }
        #endregion

        /// <summary>
        /// 将队列中的歌曲提到最前面
        /// </summary>
        /// <param name="danmu">弹幕</param>
        public Result.PriorResult priorSong(string[] splitKeys, bool isUserSplit, string priorKey, DanmuItem danmu)
        {
            // A null message gives 未知错误. There is no try/catch here, so other failures reach the
            // caller.
            if (danmu == null)
            {
                return Result.PriorResult.未知错误;
            }
            string orderString = danmu.content;
            bool isIdentify = false;
            // Same prefix stripping as addSong, without the debug variant. The text is not trimmed
            // first, so leading spaces stop a match.
            foreach (var key in splitKeys)
            {
                int trimCount = 0;
                while (orderString.StartsWith(priorKey + key))
                {
                    orderString = orderString.Replace(priorKey + key, "");
                    orderString = orderString.Trim();
                    isIdentify = true;
                    if (trimCount++ > 10)
                    {
                        break;
                    }
                }
            }
            if (!isIdentify || string.IsNullOrEmpty(orderString))
            {
                return Result.PriorResult.错误优先命令;
            }
            // The search below compares only the name part, exactly after trimming, against each
            // queued item's name field rather than songFullMsg.
            string[] item;
            if (isUserSplit)
            {
                item = Regex.Split(orderString, Regex.Escape(splitKeys[0]));
            }
            else
            {
                item = orderString.Split(',', '，');
            }
            if (item.Length == 0)
            {
                return Result.PriorResult.错误优先命令;
            }
            string name = item[0];
            string artist = "";
            if (item.Length > 1)
            {
                artist = item[1];
            }
            string username = danmu.userName;
            // 先在已有列表查找是否存在歌曲
            PlayItem songFound = null;
            int index = -1;
            lock (playlist.playlist)
            {
                for (int i = 0; i < playlist.playlist.Count; i++)
                {
                    var _item = playlist.playlist[i];
                    // An item qualifies if the sender queued it; if the sender's role is 主播 or 房管,
                    // every item qualifies. The first qualifying item with that name wins.
                    if ((_item.username.Trim() == username.Trim()) || (danmu.role == RoleType.主播) || (danmu.role == RoleType.房管))
                    {// 同一用户、主播或房管才给予优先
                        if (_item.name.Trim() == name.Trim())
                        {
                            songFound = _item;
                            index = i;
                            break;
                        }
                    }
                }
                if (index >= 0 && songFound != null)
                {// 已有列表有此歌曲，则将此歌曲提到最前面
                    // Inserting at 0 shifts the found item one slot right, so it is removed at
                    // index + 1. For example, an item found at 3 is inserted at 0 and its old
                    // slot, now 4, is removed. An item already first stays put and still reports
                    // Success.
                    if (index >= 1)
                    {
                        playlist.playlist.Insert(0, songFound);
                        playlist.playlist.RemoveAt(index + 1);
                    }
                    return Result.PriorResult.Success;
                }
            }
            return Result.PriorResult.未找到相应歌曲;
        }

        /// <summary>
        /// 将歌曲从播放队列转移到播放记录表
        /// </summary>
        /// <param name="item">歌曲</param>
        public Result.SongFlowResult flowPlaylist2Playedlist(PlayItem item)
        {
            try
            {
                // Removes the first queue entry equal to item. If none is found, nothing is
                // removed and the copy is still recorded.
                playlist.playlist.Remove(item);
                string songName = item.name;
                string artist = item.artist;
                if (item.songFullMsg != null)
                {
                    songName = item.songFullMsg.songName;
                    artist = item.songFullMsg.artistsNameString;
                }
                // The constructor gets the resolved songFullMsg name and artist when present. The
                // assignments below then overwrite name and artist with the item's own values,
                // while songFullMsg keeps the resolved ones.
                PlayItem playItem2 = new PlayItem(songName, artist, item.username, item.isIdle);
                playItem2.songFullMsg = item.songFullMsg;
                playItem2.downloadProgress = item.downloadProgress;
                playItem2.imagePath = item.imagePath;
                playItem2.isIdle = item.isIdle;
                playItem2.index = item.index;
                playItem2.name = item.name;
                playItem2.artist = item.artist;
                playItem2.username = item.username;
                playItem2.timestamp = item.timestamp;
                // The copied index is replaced here by the next played-list number; the timestamp
                // is kept.
                playlist.pushPlayedlist(playItem2);
                return Result.SongFlowResult.Success;
            }
            catch
            {
                return Result.SongFlowResult.未知错误;
            }
        }

        /// <summary>
        /// 将歌曲从播放队列转移到播放记录表
        /// </summary>
        /// <param name="item">歌曲</param>
        public Result.SongFlowResult flowIdlelist2Playedlist(PlayItem item)
        {
            try
            {
                // Same copy as flowPlaylist2Playedlist. The removal is tried on the queue list,
                // and the idle list is left untouched, so the idle entry stays available.
                playlist.playlist.Remove(item);
                string songName = item.name;
                string artist = item.artist;
                if (item.songFullMsg != null)
                {
                    songName = item.songFullMsg.songName;
                    artist = item.songFullMsg.artistsNameString;
                }
                PlayItem playItem2 = new PlayItem(songName, artist, item.username, item.isIdle);
                playItem2.songFullMsg = item.songFullMsg;
                playItem2.downloadProgress = item.downloadProgress;
                playItem2.imagePath = item.imagePath;
                playItem2.isIdle = item.isIdle;
                playItem2.index = item.index;
                playItem2.name = item.name;
                playItem2.artist = item.artist;
                playItem2.username = item.username;
                playItem2.timestamp = item.timestamp;
                playlist.pushPlayedlist(playItem2);
                return Result.SongFlowResult.Success;
            }
            catch
            {
                return Result.SongFlowResult.未知错误;
            }
        }

        /// <summary>
        /// A missing file, or an empty read, keeps the current statistics. A null result from
        /// GiftStat.Generate is replaced by a fresh GiftStat, so giftStat ends non-null whenever
        /// the file exists. This method has no try/catch.
        /// </summary>
        public void loadGiftStat(string path, string filename, bool isDebug)
        {
            if (!File.Exists(filename))
            {// 文件不存在则不进行操作
                return;
            }
            var s = Common.readFromFile(filename, isDebug);
            if (!string.IsNullOrEmpty(s))
            {
                giftStat = GiftStat.Generate(s);
            }
            if (giftStat == null)
            {// 加载失败，重新生成一个
                giftStat = new GiftStat();
            }
        }

        public void saveGiftStat2File(string filename, bool isDebug)
        {
            try
            {
                // Serialization or write errors are swallowed and shown only in debug mode.
                if (giftStat != null)
                {
                    var s = giftStat.ToJson();
                    Common.write2File(filename, s, isDebug);
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        public void loadPlaylist(string path, string idleFilename, string blackFilename, bool isDebug)
        {
            // Loads the idle list first, then the blacklist. Both append to the lists already in
            // memory rather than replacing them.
            this.loadIdleListFromFile(path, idleFilename, isDebug);
            this.loadBlackListFromFile(blackFilename, isDebug);

        }

        /// <summary>
        /// 将空闲列表保存到文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="isDebug"></param>
        public void saveIdleList2File(string filename, bool isDebug)
        {
            try
            {
                string dic_playlist = Common.TEXT("playlist");
                // Serialized with default Json.NET settings, so every public member of PlayItem is
                // written; loadIdleListFromFile reads the same format back.
                string jsonData = JsonConvert.SerializeObject(playlist.idlelist);
                Common.write2File(filename, jsonData, isDebug);
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        /// <summary>
        /// 将黑名单列表保存到文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="isDebug"></param>
        public void saveBlackList2File(string filename, bool isDebug)
        {
            try
            {
                string dic_playlist = Common.TEXT("playlist");
                // Read back by loadBlackListFromFile, whose pushBlacklist drops repeated entries.
                string jsonData = JsonConvert.SerializeObject(playlist.blacklist);
                Common.write2File(filename, jsonData, isDebug);
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        /// <summary>
        /// 从文件中加载空闲列表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        /// <param name="isDebug"></param>
        public void loadIdleListFromFile(string path, string filename, bool isDebug)
        {
            try
            {
                if (!File.Exists(filename))
                {// 文件不存在则不进行操作
                    return;
                }
                string dic_playlist = Common.TEXT("playlist");
                var json = Common.readFromFile(filename, isDebug);
                if (!string.IsNullOrEmpty(json))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    StringReader sr = new StringReader(json);
                    // Expects a JSON array of PlayItem. A file holding null deserializes to null,
                    // the foreach throws, and the catch ends loading.
                    object o = serializer.Deserialize(new JsonTextReader(sr), typeof(List<PlayItem>));
                    List<PlayItem> item = o as List<PlayItem>;
                    foreach (var _item in item)
                    {
                        // Each entry is rebuilt from name, artist, username and isIdle, and
                        // pushIdlelist gives it a new sequential index. Other saved fields come
                        // back only as handled below.
                        var p = new PlayItem(_item.name, _item.artist, _item.username, _item.isIdle);
                        p.songFullMsg = _item.songFullMsg;
                        if (p.songFullMsg != null)
                        {
                            string thumb = "";
                            // albumid is first tried as a full file path. Otherwise the image is
                            // looked for as path/albumid.imagePath, so path "img", albumid "42"
                            // and imagePath "jpg" give img/42.jpg.
                            if (File.Exists(_item.songFullMsg.albumid))
                            {
                                thumb = _item.songFullMsg.albumid;
                            }
                            else
                            {
                                thumb = Path.Combine(path, _item.songFullMsg.albumid + Common.TEXT(".") + _item.imagePath);
                            }
                            // The cached image is kept only if that file exists and the saved
                            // progress reached 100; progress is then set to exactly 100. Otherwise
                            // imagePath is cleared and downloadProgress keeps the constructor's
                            // value.
                            if (File.Exists(thumb) && _item.downloadProgress >= 100)
                            {
                                p.imagePath = _item.imagePath;
                                p.downloadProgress = 100;
                            }
                            else
                            {
                                p.imagePath = "";
                            }
                        }
                        // Entries with an empty name are skipped. Items pushed before an exception
                        // stay in the list.
                        if (!string.IsNullOrEmpty(p.name))
                        {
                            playlist.pushIdlelist(p);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        /// <summary>
        /// 从文件中加载黑名单列表
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="isDebug"></param>
        public void loadBlackListFromFile(string filename, bool isDebug)
        {
            try
            {
                if (!File.Exists(filename))
                {// 文件不存在则不进行操作
                    return;
                }
                string dic_playlist = Common.TEXT("playlist");
                var json = Common.readFromFile(filename, isDebug);
                if (!string.IsNullOrEmpty(json))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    StringReader sr = new StringReader(json);
                    object o = serializer.Deserialize(new JsonTextReader(sr), typeof(List<BlackItem>));
                    List<BlackItem> item = o as List<BlackItem>;
                    foreach (var _item in item)
                    {
                        var p = new BlackItem(_item.name, _item.artist, _item.username, _item.reason);
                        // Nameless entries are skipped, and pushBlacklist rejects entries already
                        // present, so loading the same file twice adds nothing.
                        if (!string.IsNullOrEmpty(p.name))
                        {
                            playlist.pushBlacklist(p);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        /// <summary>
        /// 将字符串转成Lyric类型
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public Lyric generateLyricByString(string s)
        {
            List<Lyric.Item> list = new List<Lyric.Item>();
            try
            {
                // Null or empty text gives an empty Lyric. Tags follow the same format and
                // arithmetic as Kugou.generateLyricByJson, so "[02:03.5]" is skipped because the
                // fraction needs two or three digits.
                if (string.IsNullOrEmpty(s))
                {
                    return new Lyric(list);
                }
                MatchCollection matchs = Regex.Matches(s, Common.TEXT("\\[(?<minute>[0-9]{2}):(?<second>[0-9]{2}).(?<ms>[0-9]{2,3})\\](?<content>.*)"));
                foreach (Match match in matchs)
                {
                    GroupCollection gc = match.Groups;
                    int minute = int.Parse(gc[Common.TEXT("minute")].Value);
                    int second = int.Parse(gc[Common.TEXT("second")].Value);
                    int ms = int.Parse(gc[Common.TEXT("ms")].Value);
                    string content = gc[Common.TEXT("content")].Value;
                    list.Add(new Lyric.Item((gc[Common.TEXT("ms")].Value.Length == 3 ? ms : ms * 10) + 1000 * (second + 60 * minute), content));
                }
            }
            catch (Exception e)
            {

            }
            return new Lyric(list);
        }

        public class Log
        {
            public string log;
            public long timestamp;

            /// <summary>
            /// The timestamp records when the log entry was built, taken from Common.GetTimeStamp.
            /// </summary>
            public Log(string s)
            {
                log = s;
                timestamp = Common.GetTimeStamp();
            }
        }

        public delegate void playInfoDelegate(string message);
    }
}
