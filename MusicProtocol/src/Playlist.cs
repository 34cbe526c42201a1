/*
 * Holds the four song lists shared by the request system: the waiting queue, the played history,
 * the idle list and the blacklist. Each push stamps the item with the next number from that list's
 * own counter, starting at 1. The index therefore records insertion order, not the current
 * position after removals or reordering. Existence checks compare trimmed, case-sensitive strings,
 * and the output methods render a list as "name,artist" lines. No locking happens here;
 * MusicSystem locks the queue in its cooldown check and in priorSong.
 */
using Danmu;
using System;
using System.Collections.Generic;

namespace MusicProtocol
{
    public class Playlist
    {
        /// <summary>
        /// 播放列表中的歌曲
        /// </summary>
        public List<PlayItem> playlist;

        /// <summary>
        /// No method here resets this counter, so queue indexes keep rising for the life of the
        /// object.
        /// </summary>
        private int playlistMaxNo;
        /// <summary>
        /// 播放完毕的歌曲
        /// </summary>
        public List<PlayItem> playedlist;

        private int playedlistMaxNo;
        /// <summary>
        /// 空闲列表的歌曲
        /// </summary>
        public List<PlayItem> idlelist;

        private int idlelistMaxNo;

        public PlayItem lastIdlelistPlayed;

        /// <summary>
        /// 黑名单列表
        /// </summary>
        public List<BlackItem> blacklist;

        private int blacklistMaxNo;
        /// <summary>
        /// 列表类型
        /// </summary>
        public const int WHICH_PLAYLIST = 1;
        /// <summary>
        /// List codes used by addSong to choose a target; any other value is treated there as the
        /// queue.
        /// </summary>
        public const int WHICH_PLAYEDLIST = 2;
        public const int WHICH_IDLELIST = 3;

        public Playlist()
        {
            playlist = new List<PlayItem>();
            playedlist = new List<PlayItem>();
            idlelist = new List<PlayItem>();
            blacklist = new List<BlackItem>();
        }
        #region 默认队列          
        public void pushPlaylist(PlayItem item)
        {
            // Pre-increment gives the first item 1, the next 2, and so on, overwriting any index
            // the item already had.
            item.index = ++playlistMaxNo;
            playlist.Add(item);
        }
        /// <summary>
        /// Name and artist must both match after trimming, so an empty artist matches only items
        /// whose artist is also empty. A null field on either side throws.
        /// </summary>
        public bool isExistAtPlaylist(string name, string artist)
        {
            foreach (var item in playlist)
            {
                if (item.name.Trim() == name.Trim() && item.artist.Trim() == artist.Trim())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Also requires the same user, so the same song queued by someone else does not count.
        /// </summary>
        public bool isExistAtPlaylist(string name, string artist, string username)
        {
            foreach (var item in playlist)
            {
                if (item.name.Trim() == name.Trim() && item.artist.Trim() == artist.Trim() && item.username.Trim() == username.Trim())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 已播放队列       
        /// <summary>
        /// Numbered separately from the queue, so a song gets a new index when it is copied into
        /// this list.
        /// </summary>
        public void pushPlayedlist(PlayItem item)
        {
            item.index = ++playedlistMaxNo;
            playedlist.Add(item);
        }
        #endregion
        #region 空闲队列
        /// <summary>
        /// Resets only the counter. If idle items remain, the next push can repeat an index already
        /// in use.
        /// </summary>
        public void resetIdlelistNo()
        {
            idlelistMaxNo = 0;
        }
        public void pushIdlelist(PlayItem item)
        {
            item.index = ++idlelistMaxNo;
            idlelist.Add(item);
        }
        public bool isExistAtIdlelist(string name, string artist)
        {
            foreach (var item in idlelist)
            {
                if (item.name.Trim() == name.Trim() && item.artist.Trim() == artist.Trim())
                {
                    return true;
                }
            }
            return false;
        }
        public bool isExistAtIdlelist(string name, string artist, string username)
        {
            foreach (var item in idlelist)
            {
                if (item.name.Trim() == name.Trim() && item.artist.Trim() == artist.Trim() && item.username.Trim() == username.Trim())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 黑名单队列
        /// <summary>
        /// 入黑名单队列
        /// </summary>
        /// <param name="item"></param>
        /// <returns>Success表示成功，队列中已有歌曲表示已有相同歌曲</returns>
        public Result.OrderResult pushBlacklist(BlackItem item)
        {
            // Uses the exact rules of isExistAtBlacklist. With "X" blacklisted for any artist,
            // adding "X,Y" is refused; with only "X,Y" present, adding "X" with no artist becomes
            // a separate entry. A refused item gets no index.
            if (isExistAtBlacklist(item.name, item.artist))
            {
                return Result.OrderResult.队列中已有歌曲;
            }
            item.index = ++blacklistMaxNo;
            blacklist.Add(item);
            return Result.OrderResult.Success;
        }
        /// <summary>
        /// 查询是否此歌曲存在于黑名单列表中
        /// </summary>
        /// <param name="name"></param>
        /// <param name="artist"></param>
        /// <returns></returns>
        public bool isExistAtBlacklist(string name, string artist, bool isExact = true)
        {
            // Exact mode needs equal trimmed names. Loose mode needs the requested name to contain
            // the listed one, so "Rain" matches "Rain Song". An entry with an empty artist matches
            // any artist; otherwise the artist must be equal, or contained in loose mode.
            foreach (var item in blacklist)
            {
                if (isExact)
                {
                    if (name.Trim() == item.name.Trim())
                    {
                        if (string.IsNullOrEmpty(item.artist))
                        {
                            return true;
                        }
                        // A null requested artist never matches an entry that has an artist.
                        if (artist != null && artist.Trim() == item.artist.Trim())
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (name.Trim().Contains(item.name.Trim()))
                    {
                        if (string.IsNullOrEmpty(item.artist))
                        {
                            return true;
                        }
                        if (artist.Trim().Contains(item.artist.Trim()))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// 将播放列表中的内容输出到外部文件中
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public string output(List<PlayItem> list)
        {
            string ret = "";
            foreach (var item in list)
            {
                if (item != null)
                {
                    // Items with songFullMsg use its resolved name and artist string; others use
                    // the typed name, and a missing artist becomes "未指定".
                    string name = Common.TEXT("未指定");
                    string artist = Common.TEXT("未指定");
                    if (item.songFullMsg == null)
                    {
                        name = item.name;
                        if (!string.IsNullOrEmpty(item.artist))
                        {
                            artist = item.artist;
                        }
                    }
                    else
                    {
                        name = item.songFullMsg.songName;
                        artist = item.songFullMsg.artistsNameString;
                    }
                    // Each line ends with CRLF. Null items are skipped, and an empty list gives an
                    // empty string.
                    ret += string.Format(Common.TEXT("{0},{1}\r\n"), name, artist);
                }
            }
            return ret;
        }
        public string output(List<BlackItem> list)
        {
            string ret = "";
            foreach (var item in list)
            {
                if (item != null)
                {
                    // An empty artist is written as "未指定", the same marker addBlackSong turns back
                    // into an empty artist.
                    string artist = Common.TEXT("未指定");
                    if (!string.IsNullOrEmpty(item.artist))
                    {
                        artist = item.artist;
                    }
                    ret += string.Format(Common.TEXT("{0},{1}\r\n"), item.name, artist);
                }
            }
            return ret;
        }
    }
}
