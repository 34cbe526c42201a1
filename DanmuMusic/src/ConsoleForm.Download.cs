/*
 * Caches requested and idle songs from online music platforms, then drives playback and the live
 * song and lyric display. downloadThreadCore picks items whose downloadProgress is zero or below.
 * downloadSongFromInternet tries platforms in turn: it confirms a match by search, then the
 * four-argument overload writes the audio through downloadFile, plus a lyric file.
 * downloadProgress is the shared state: 100 or more means ready, 0 to 99 tracks a download, and
 * negative values count failures. A second loop starts the first ready request, or an idle item,
 * on the UI thread, and a third refreshes name, artist and lyric.
 */
using GalriVia.Model;
using GalriVia;
using Microsoft.Win32;
using MusicProtocol;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        /// <summary>
        /// Background loop, repeated every 3 seconds until isStop. Request items at zero or below
        /// are retried on every pass with no limit, and each failure lowers downloadProgress by one.
        /// Idle items are fetched only when no request item is pending, at most three per pass, and
        /// each idle item is dropped after three failures.
        /// </summary>
        private void downloadThreadCore()
        {
            // The loop exits only through the isStop check after the sleep. An exception anywhere
            // in a pass is caught below, and the loop goes on to the next pass.
            while (true)
            {
                try
                {
                    // Request items are collected into a separate list first, so the downloads
                    // below do not run while enumerating musicSystem.playlist.playlist itself.
                    // Progress 0 marks an item not yet tried, and negative values count its
                    // failures so far.
                    List<PlayItem> needDoPlaylist = new List<PlayItem>();
                    foreach (var item in musicSystem.playlist.playlist)
                    {
                        if (item.downloadProgress <= 0)
                        {
                            needDoPlaylist.Add(item);
                        }
                    }
                    foreach (PlayItem playItem in needDoPlaylist)
                    {
                        // The cache root and the request subfolder are created on demand before
                        // each download, so a folder deleted while running is recreated for the
                        // next item.
                        string downloadPath = getCacheCachePath();
                        if (!System.IO.Directory.Exists(getCachePath()))
                        {
                            System.IO.Directory.CreateDirectory(getCachePath());
                        }
                        if (!System.IO.Directory.Exists(downloadPath))
                        {
                            System.IO.Directory.CreateDirectory(downloadPath);
                        }
                        // downloadFile can lower downloadProgress itself, to -1 on a 403 or by
                        // stepping its failure count. Comparing with progressBefore keeps one
                        // failure from being counted twice. For example, an item at 0 whose search
                        // finds nothing stays at 0 and is set to -1 here, while one that
                        // downloadFile already moved to -1 is left alone.
                        int progressBefore = playItem.downloadProgress;
                        if (!downloadSongFromInternet(playItem, downloadPath) && playItem.downloadProgress == progressBefore)
                        {
                            playItem.downloadProgress--;
                        }
                        // The list view is refreshed after every request item, whether it
                        // succeeded or not, so progress changes appear at once.
                        refershPlaylistListView();
                    }
                    // Counts the idle items chosen in this pass; the cap of three keeps a pass
                    // short, so the request queue is checked again soon.
                    int playlistIdleMaxDownloadCount = 0;
                    // Idle items are skipped for the whole pass while any request item still has
                    // progress at or below zero, so requests always go first.
                    if (needDoPlaylist.Count == 0)
                    {
                        List<PlayItem> needDoIdlelist = new List<PlayItem>();
                        foreach (var item in musicSystem.playlist.idlelist)
                        {
                            // Only progress values 0, -1 and -2 qualify. Once an item reaches -3,
                            // this loop never picks it again.
                            if (item.downloadProgress <= 0 && item.downloadProgress > -3)
                            {
                                needDoIdlelist.Add(item);
                                if (++playlistIdleMaxDownloadCount >= 3) { break; }
                            }
                        }
                        foreach (PlayItem playItem in needDoIdlelist)
                        {
                            try
                            {
                                string downloadPath = getCacheIdlePath();
                                if (!System.IO.Directory.Exists(getCachePath()))
                                {
                                    System.IO.Directory.CreateDirectory(getCachePath());
                                }
                                if (!System.IO.Directory.Exists(downloadPath))
                                {
                                    System.IO.Directory.CreateDirectory(downloadPath);
                                }
                                if (playItem.downloadProgress <= -3) { continue; }
                                int progressBefore = playItem.downloadProgress;
                                // This uses the same double-count guard as the request items. The
                                // idle view is refreshed only when the call succeeded or had
                                // already changed progress itself.
                                if (!downloadSongFromInternet(playItem, downloadPath) && playItem.downloadProgress == progressBefore)
                                {
                                    playItem.downloadProgress--;
                                }
                                else
                                {
                                    refershIdlelistListView();
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure on one idle item is caught here, so the remaining idle
                                // items in the pass still run.
                                if (isDebug) { Danmu.Common.showError(e); }
                            }
                        }
                    }

                    // Passes are three seconds apart. isStop is tested only after the sleep, so a
                    // pass always completes before the loop ends.
                    SelfSleep(3000);
                    if (isStop) { break; }
                }
                catch (Exception e)
                {
                    if (isDebug) { Danmu.Common.showError(e); }
                    else
                    {
                        // showStatus503 starts out allowing each exception to be logged. Once a
                        // message containing 503 appears, the flag is cleared, and nothing in this
                        // file sets it back.
                        if (showStatus503) appendSysLogRichTextBox(e);
                        if (e.Message.Contains("503")) { showStatus503 = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once a platform both finds a matching song and downloads it. Each attempt
        /// first searches with a throwaway copy of playItem (isOnlySearch true), so a failed search
        /// leaves the real item untouched, and only then runs the full download on playItem. The
        /// order is the platform picked by the radio buttons, then Cloud163, QQMusic, Kugou and
        /// FiveSing. Last comes a Cloud163 download that accepts the first search result. The
        /// selected platform is therefore tried a second time in the fixed chain.
        /// </summary>
        private bool downloadSongFromInternet(PlayItem playItem, String savePath)
        {
            try
            {
                bool ret = false;
                PlayItem playItemOnlineSearchHelper = null;
                if (neteaseSourceRadioButton.Checked)
                {
                    // Only the Cloud163 helper carries cloud163MusicID; the QQMusic and Kugou
                    // helpers are built without it.
                    playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle, playItem.cloud163MusicID);
                    ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.Cloud163, savePath, true);
                    if (ret)
                    {
                        // The search passed, but the download can still fail (no URL, no file
                        // written, MD5 mismatch). In that case control falls through to the fixed
                        // chain below.
                        ret = downloadSongFromInternet(playItem, MusicPlatforms.Cloud163, savePath, false);
                        if (ret)
                        {
                            return true;
                        }
                    }
                }
                else if (qqSourceRadioButton.Checked)
                {
                    playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle);
                    ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.QQMusic, savePath, true);
                    if (ret)
                    {
                        ret = downloadSongFromInternet(playItem, MusicPlatforms.QQMusic, savePath, false);
                        if (ret)
                        {
                            return true;
                        }
                    }
                }
                else if (kugouSourceRadioButton.Checked)
                {
                    playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle);
                    ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.Kugou, savePath, true);
                    if (ret)
                    {
                        ret = downloadSongFromInternet(playItem, MusicPlatforms.Kugou, savePath, false);
                        if (ret)
                        {
                            return true;
                        }
                    }
                }

                // This fixed chain runs whenever the selected platform fails or no platform radio
                // button is checked.
                playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle, playItem.cloud163MusicID);
                ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.Cloud163, savePath, true);
                if (ret)
                {
                    ret = downloadSongFromInternet(playItem, MusicPlatforms.Cloud163, savePath, false);
                    if (ret)
                    {
                        return true;
                    }
                }
                playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle);
                ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.QQMusic, savePath, true);
                if (ret)
                {
                    ret = downloadSongFromInternet(playItem, MusicPlatforms.QQMusic, savePath, false);
                    if (ret)
                    {
                        return true;
                    }
                }
                playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle);
                ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.Kugou, savePath, true);
                if (ret)
                {
                    ret = downloadSongFromInternet(playItem, MusicPlatforms.Kugou, savePath, false);
                    if (ret)
                    {
                        return true;
                    }
                }
                playItemOnlineSearchHelper = new PlayItem(playItem.name, playItem.artist, playItem.username, playItem.isIdle);
                ret = downloadSongFromInternet(playItemOnlineSearchHelper, MusicPlatforms.FiveSing, savePath, true);
                if (ret)
                {
                    ret = downloadSongFromInternet(playItem, MusicPlatforms.FiveSing, savePath, false);
                    if (ret)
                    {
                        return true;
                    }
                }
                // The final attempt skips the search step. With isOnlySearch false, the overload
                // takes the first Cloud163 result when no title matches, so a song can still be
                // cached under a loosely related entry.
                return downloadSongFromInternet(playItem, MusicPlatforms.Cloud163, savePath, false);
            }
            catch (Exception e)
            {
                if (isDebug) { Danmu.Common.showError(e); }
                else
                {
                    // The exception is logged and the method returns false, which
                    // downloadThreadCore counts as a failed attempt.
                    appendSysLogRichTextBox(e);
                }
            }
            return false;
        }

        /// <summary>
        /// With isOnlySearch true this returns whether a matching song exists and writes nothing.
        /// With it false it saves audio and lyric files and fills playItem.songFullMsg and
        /// playItem.artist. Returns false rather than throwing for ordinary misses; exceptions are
        /// logged and also give false.
        /// </summary>
        bool downloadSongFromInternet(PlayItem playItem, MusicPlatforms musicPlatforms, String savePath, bool isOnlySearch)
        {
            try
            {
                // For any enum value not listed, musicPlatform stays null; the SearchSong call
                // below then throws, and the catch returns false.
                MusicPlatform musicPlatform = null;
                switch (musicPlatforms)
                {
                    case MusicPlatforms.Cloud163:
                        musicPlatform = new Cloud163();
                        break;
                    case MusicPlatforms.QQMusic:
                        musicPlatform = new QQMusic();
                        break;
                    case MusicPlatforms.Kugou:
                        musicPlatform = new Kugou();
                        break;
                    case MusicPlatforms.FiveSing:
                        // Xiami (read as FiveSing, the platform without a client) has no implementation here, so that step of the fallback chain
                        // always fails.
                        return false;
                    default:
                        break;
                }
                // Both fields are trimmed so that spaces around a request do not defeat the exact
                // and prefix matches below.
                string searchName = playItem.name.Trim();
                string searchArtist = playItem.artist.Trim();
                string search = searchName;
                if (!String.IsNullOrEmpty(searchArtist))
                {
                    // With an artist, the query becomes artist, dash, title; for example, artist
                    // Adele and title Hello search for "Adele - Hello". Without an artist, only
                    // the title is sent.
                    search = string.Format(Danmu.Common.TEXT("{0} - {1}"), searchArtist, searchName);
                }
                // SearchSong returns the platform's raw response, and generateSongByJson turns it
                // into Song objects; a null list counts as no results.
                List<Song> songs = musicPlatform.generateSongByJson(musicPlatform.SearchSong(search));
                Song mySong = null;
                if (songs == null) { return false; }
                // Match order: an exact songName wins. Otherwise a case-insensitive
                // prefix match on songName is taken when either artist is blank, or when the
                // result's artist contains the requested one. For example, "Hello" with artist
                // "adele" matches "Hello (Live)" by "Adele".
                foreach (var song in songs)
                {
                    if (song.songName == searchName)
                    {
                        mySong = song;
                        break;
                    }
                    if (song.songName.ToLower().Trim().StartsWith(searchName.ToLower().Trim()))
                    {
                        if (String.IsNullOrEmpty(searchArtist) || String.IsNullOrEmpty(song.artistsNameString))
                        {
                            mySong = song;
                            break;
                        }
                        var isArtistEqual = song.artistsNameString.ToLower().Trim().Contains(searchArtist.ToLower().Trim());
                        if (isArtistEqual)
                        {
                            mySong = song;
                            break;
                        }
                    }
                }
                if (mySong == null)
                {
                    // No title matched. A pure search reports failure so the caller moves on to
                    // the next platform, while a real download settles for the first result. For
                    // example, a request for "Hello" that returns only "Someone Like You" fails
                    // the search but downloads that song in the final Cloud163 attempt.
                    if (songs != null && songs.Count > 0)
                    {
                        if (isOnlySearch)
                        {
                            return false;//剔除搜索
                        }
                        mySong = songs[0];
                    }
                    else
                    {
                        return false;//剔除搜索
                    }
                }

                // Search mode stops here, before any URL lookup or file write.
                if (isOnlySearch)
                {
                    return true;
                }

                //根据歌曲ID取得对应歌曲链接 
                string mp3Url = "";
                // QQ identifies tracks by hashid; the other platforms use id for
                // both the audio URL and the lyric.
                if (musicPlatform.platform == MusicPlatforms.QQMusic)
                {
                    mp3Url = musicPlatform.GetMp3URL(mySong.hashid.ToString());
                }
                else
                {
                    mp3Url = musicPlatform.GetMp3URL(mySong.id.ToString());
                }

                // Without a playable URL this platform cannot supply the track; returning false
                // lets the caller try the next platform.
                if (String.IsNullOrEmpty(mp3Url)) { return false; }

                // One song can yield several DownloadInfo entries. The loop below stops at the
                // first one that ends in a usable file, and it skips entries with an empty url.
                List<DownloadInfo> mp3DownloadInfo = musicPlatform.generateDownloadInfoByJson(mySong, mp3Url);

                bool isGetMp3 = false;
                string nameOrigin = "";
                foreach (var item in mp3DownloadInfo)
                {
                    if (String.IsNullOrEmpty(item.url)) { continue; }
                    #region File save
                    // type is the text after the last dot of the URL, with any query string cut
                    // off; for example, ".../a1b2.mp3?vkey=x" gives "mp3". It becomes both the
                    // file extension and playItem.songType.
                    string type = "";
                    if (item.url.LastIndexOf(Danmu.Common.TEXT(".")) > 0)
                    {
                        type = item.url.Substring(item.url.LastIndexOf(Danmu.Common.TEXT(".")) + 1);
                        if (type.Contains(Danmu.Common.TEXT("?"))) { type = type.Substring(0, type.IndexOf(Danmu.Common.TEXT("?"))); }
                    }
                    // The name is rebuilt for each entry from filesystem-legal forms of the title
                    // and artist plus the entry's platform. The same song from two platforms
                    // therefore gets two file names.
                    mySong.songSavedNameInFilesystem = Song.generateSaveName(Danmu.Common.getLegalChars(mySong.songName), Danmu.Common.getLegalChars(mySong.artistsNameString), item.musicPlatform);
                    playItem.songType = type;
                    string fullFilename = string.Format(Danmu.Common.TEXT("{0}.{1}"), mySong.songSavedNameInFilesystem, type); //完整保存名
                    string fullPath = System.IO.Path.Combine(savePath, fullFilename);
                    // The fallback name is the MD5 of the saved name plus the extension.
                    // downloadFile switches to it when writing under the full name fails for a
                    // reason other than a remote-server error.
                    string partFilename = string.Format(Danmu.Common.TEXT("{0}.{1}"), Danmu.Common.md5(mySong.songSavedNameInFilesystem), type); //预保存名
                    string partPath = System.IO.Path.Combine(savePath, partFilename);
                    // A file already in the request cache, or in the idle cache below, counts as
                    // downloaded, whichever of the two folders savePath is.
                    string cachePath = System.IO.Path.Combine(getCacheCachePath(), fullFilename); //cache完整保存名

                    // A cached hit marks the item ready at 100 and retags the file with this
                    // search result's title and artist.
                    if (GalriVia.FileIO.ExistFile(cachePath))
                    {
                        isGetMp3 = true;
                        playItem.downloadProgress = 100;
                        // Strips the dot and extension to get the base path for the lyric file.
                        // For example, with "C:\cache\Hello.mp3" and songType "mp3", LastIndexOf
                        // finds "mp3", and one position earlier is the dot, leaving
                        // "C:\cache\Hello".
                        nameOrigin = cachePath.Substring(0, cachePath.LastIndexOf(playItem.songType) - 1);
                        TagLib.File file = TagLib.File.Create(cachePath);
                        file.Tag.Title = mySong.songName;
                        file.Tag.Performers = new string[] { mySong.artistsNameString };
                        file.Save();
                    }
                    string idleCachePath = System.IO.Path.Combine(getCacheIdlePath(), fullFilename); //idleCache完整保存名
                    // The idle cache is checked only when the request cache had no copy.
                    if (!isGetMp3 && GalriVia.FileIO.ExistFile(idleCachePath))
                    {
                        isGetMp3 = true;
                        playItem.downloadProgress = 100;
                        nameOrigin = idleCachePath.Substring(0, idleCachePath.LastIndexOf(playItem.songType) - 1);
                        TagLib.File file = TagLib.File.Create(idleCachePath);
                        file.Tag.Title = mySong.songName;
                        file.Tag.Performers = new string[] { mySong.artistsNameString };
                        file.Save();
                    }
                    if (!isGetMp3)
                    {
                        // fullPath is replaced by the path actually written, which may be the MD5
                        // name, so nameOrigin and songSavedNameInFilesystem follow the real file.
                        bool downLoadResult = downloadFile(item.url, fullPath, partPath, playItem, out fullPath);
                        nameOrigin = fullPath.Substring(0, fullPath.LastIndexOf(playItem.songType) - 1);
                        // Keeps only the file-name part; for example, savePath "D:\c" and
                        // nameOrigin "D:\c\Hello" give "Hello".
                        mySong.songSavedNameInFilesystem = nameOrigin.Replace(savePath + Danmu.Common.TEXT("\\"), "");
                        if (downLoadResult)
                        {
                            #region 判断有效性
                            // Only Cloud163 downloads are verified: the file's MD5 must equal the
                            // hash carried by the DownloadInfo. A match tags the file and breaks
                            // out. A mismatch deletes the file and moves to the next entry.
                            if (musicPlatform.platform == MusicPlatforms.Cloud163)
                            {
                                string fileMd5 = Danmu.Common.GetMD5HashFromFile(fullPath);
                                bool equals = fileMd5 == item.md5;
                                if (equals)
                                {
                                    isGetMp3 = true;
                                    TagLib.File file = TagLib.File.Create(fullPath);
                                    file.Tag.Title = mySong.songName;
                                    file.Tag.Performers = new string[] { mySong.artistsNameString };
                                    file.Save();
                                    break;
                                }
                                else
                                {
                                    try
                                    {
                                        System.IO.File.Delete(fullPath);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                continue;
                            }
                            else
                            {
                                // Other platforms accept any download that downloadFile reports as
                                // done, with no hash check. The loop does not break here. Later
                                // entries still run the cache checks, but none downloads again,
                                // because isGetMp3 stays true.
                                isGetMp3 = true;
                                TagLib.File file = TagLib.File.Create(fullPath);
                                file.Tag.Title = mySong.songName;
                                file.Tag.Performers = new string[] { mySong.artistsNameString };
                                file.Save();
                            }
                            #endregion
                        }
                        else
                        {
                            // When downloadFile returned false, any partial file at the path it
                            // reported is removed; a failed delete is ignored.
                            try
                            {
                                System.IO.File.Delete(fullPath);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    #endregion
                }
                // Every entry was empty, failed to download or failed its hash check.
                if (!isGetMp3)
                {
                    return false;
                }

                #region Lyric save
                // The lyric sits beside the audio with the same base name and the extension
                // "lyric". It is fetched only when that file does not exist yet.
                mySong.fType = "lyric";
                string lrcName = nameOrigin + Danmu.Common.TEXT(".") + mySong.fType;
                if (!System.IO.File.Exists(lrcName))
                {
                    string lrc = "";
                    // QQMusic looks up lyrics by hashid, matching the URL lookup above; the other
                    // platforms use id.
                    if (musicPlatform.platform == MusicPlatforms.QQMusic)
                    {
                        lrc = musicPlatform.GetLyric(mySong.songName, mySong.hashid.ToString());
                    }
                    else
                    {
                        lrc = musicPlatform.GetLyric(mySong.songName, mySong.id.ToString());
                    }
                    Danmu.Common.write2File(lrcName, lrc, isDebug);
                }
                #endregion
                // The chosen Song and the platform's artist string are written back only on full
                // success. The artist string replaces the one the request gave.
                playItem.songFullMsg = mySong;
                playItem.artist = mySong.artistsNameString;

                return true;
            }
            catch (Exception e)
            {
                #region 记录错误日志
                // Errors are logged only once the item has failed at least three times (progress
                // -3 or lower). Remote-server errors, matched in the Chinese or English runtime
                // text, get a one-line message with the song name instead of the full exception.
                if (playItem.downloadProgress <= -3)
                {
                    if (e.ToString().Contains(Danmu.Common.TEXT("远程服务器")) || e.ToString().Contains(Danmu.Common.TEXT("remote server")))
                    {
                        appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("[错误]{0}下载失败"), playItem.name));
                    }
                    else
                    {
                        appendSysLogRichTextBox(e);
                    }
                }
                #endregion
                // An exception whose message mentions FIPS triggers a write of Enabled = 0 under
                // the local machine's FipsAlgorithmPolicy key, followed by a log line asking for a
                // restart. Writing under HKEY_LOCAL_MACHINE needs administrator rights; if the
                // write fails, the original exception is logged instead. Both paths return false.
                if (e.Message.Contains(Danmu.Common.TEXT("FIPS")))
                {
                    try
                    {
                        RegistryKey rk = Registry.LocalMachine;
                        RegistryKey sk1 = rk.OpenSubKey(Danmu.Common.TEXT("System"), true);
                        RegistryKey sk2 = sk1.CreateSubKey(Danmu.Common.TEXT(@"CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy"));
                        sk2.SetValue(Danmu.Common.TEXT("Enabled"), 0);
                        appendSysLogRichTextBox(Danmu.Common.TEXT("已自动修复, 若未生效请重启点歌系统, 若依然无法解决问题, 请加QQ群：") + Danmu.Common.qqNumber + Danmu.Common.TEXT(",") + Danmu.Common.qqLink);
                        return false;
                    }
                    catch
                    {
                        appendSysLogRichTextBox(e);
                        return false;
                    }
                }
                // Uses the same showStatus503 flag as downloadThreadCore; the log entry carries
                // the song name and a timestamp from CurrentSecondStamp.
                if (showStatus503) appendSysLogRichTextBox(e, "[" + playItem.name.Trim() + "]" + GalriVia.DateTimeBLL.CurrentSecondStamp());
                if (e.Message.Contains("503")) { showStatus503 = false; }
                return false;
            }
        }

        /// <summary>
        /// Streams URL into filename and reports the file actually written through usename. On
        /// errors other than a 403 or a remote-server error, it retries once under hashname. The
        /// retry passes an empty hashname, so it cannot recurse again. Failures also step
        /// playItem.downloadProgress as a failure counter that callers read.
        /// </summary>
        public bool downloadFile(string URL, string filename, string hashname, PlayItem playItem, out string usename) //下载文件
        {
            usename = filename;
            // An existing file is taken as complete without any check of its size or content.
            if (System.IO.File.Exists(filename))
            {
                playItem.downloadProgress = 100;
                return true;
            }
            float percent = 0;
            HttpWebRequest Myrq = null;
            HttpWebResponse myrp = null;
            Stream st = null;
            Stream so = null;
            bool ret = false;

            try
            {
                #region 进行下载
                if (String.IsNullOrEmpty(URL)) { return false; }
                Myrq = (HttpWebRequest)System.Net.WebRequest.Create(URL);
                if (Myrq == null) { return false; }
                // GetResponse throws on HTTP error statuses. Those land in the catch below, where
                // 403 and remote-server errors are told apart by the exception text.
                myrp = (HttpWebResponse)Myrq.GetResponse();
                if (myrp == null) { return false; }
                // ContentLength is the size reported by the server; it feeds the percentage and
                // the completion test below.
                long totalBytes = myrp.ContentLength;   //远程文件总量（字节）
                st = myrp.GetResponseStream();  //下载的流
                if (st == null) { return false; }
                // FileMode.Create truncates any earlier file with the same name.
                so = new FileStream(filename, FileMode.Create);
                if (so == null) { return false; }    //文件流
                long totalDownloadedByte = 0; //下载的总量
                byte[] by = new byte[WM_USER];
                int osize = st.Read(by, 0, by.Length); //每次读取的byte数
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    Application.DoEvents();
                    so.Write(by, 0, osize);
                    osize = st.Read(by, 0, by.Length);
                    // downloadProgress carries the download percentage, 0 to 99, while bytes arrive.
                    // For example, 2,500,000 of 5,000,000 bytes gives 50. The value 100 is set
                    // only once the byte count equals ContentLength, and readiness checks
                    // elsewhere test for 100 or more.
                    percent = (int)((float)totalDownloadedByte / totalBytes * 100);
                    playItem.downloadProgress = (int)percent;
                    Application.DoEvents();
                }
                // When the byte count differs from ContentLength, the method still returns true,
                // and downloadProgress keeps its last percentage below 100.
                if (totalDownloadedByte == totalBytes)
                {
                    playItem.downloadProgress = 100;
                }

                ret = true;
                #endregion
            }
            catch (Exception e)
            {
                #region 记录错误日志
                // A 403, matched in either Chinese form of the runtime text, sets progress to -1
                // and removes the partial file. If the delete fails, the file is renamed with
                // ".old". No retry under hashname follows.
                if (e.ToString().Contains(Danmu.Common.TEXT("(403) 已禁止")) || e.ToString().Contains(Danmu.Common.TEXT("（403）已禁止")))
                {
                    playItem.downloadProgress = -1;
                    if (System.IO.File.Exists(filename))
                    {
                        try
                        {
                            System.IO.File.Delete(filename);
                        }
                        catch
                        {
                            System.IO.File.Move(filename, filename + Danmu.Common.TEXT(".old"));
                        }
                    }
                }
                else
                {
                    // Any error that is not a remote-server error, such as a bad path, is retried
                    // once under hashname. Remote-server errors skip the retry, since a different
                    // local name would not change the server's answer.
                    if (!String.IsNullOrEmpty(hashname) && (!e.ToString().Contains(Danmu.Common.TEXT("远程服务器")) && !e.ToString().Contains(Danmu.Common.TEXT("remote server"))))
                    {
                        return downloadFile(URL, hashname, "", playItem, out usename);
                    }

                    // Path errors, matched in several message texts, are logged and leave
                    // downloadProgress unchanged, so the guard in downloadThreadCore applies the
                    // decrement instead.
                    if (e.ToString().Contains(Danmu.Common.TEXT("路径中具有非法字符")) || e.ToString().Contains(Danmu.Common.TEXT("不支持给定路径的格式")) || e.ToString().Contains(Danmu.Common.TEXT("The given path's format is not supported.")) || e.ToString().Contains(Danmu.Common.TEXT("未能找到路径")) || e.ToString().Contains(Danmu.Common.TEXT("Illegal char")))
                    {
                        appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("文件名({0})中含有非法字符, 缓存歌曲失败:{1}"), filename, e.Message));
                    }
                    else
                    {
                        // Failure counter: a value of zero or more, including a partial
                        // percentage, resets to -1, and a negative one drops by one. For example,
                        // 45 becomes -1, then -2, then -3 on the third failure, which is when
                        // logging starts.
                        if (playItem.downloadProgress >= 0)
                        {
                            playItem.downloadProgress = -1;
                        }
                        else
                        {
                            playItem.downloadProgress--;
                        }
                        if (playItem.downloadProgress <= -3)
                        {
                            if (e.ToString().Contains(Danmu.Common.TEXT("远程服务器")) || e.ToString().Contains(Danmu.Common.TEXT("remote server")))
                            {
                                appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("[错误]{0}下载失败, 下载地址:{1}"), filename, URL));
                            }
                            else
                            {
                                appendSysLogRichTextBox(e);
                            }
                        }
                    }
                }
                ret = false;
                #endregion
            }
            finally
            {
                #region 进行善后处理
                // The file stream, the response stream, the response and the request are released
                // whether the download finished or threw. A forced collection follows.
                if (so != null) { so.Close(); }
                if (st != null) { st.Close(); }
                if (myrp != null) { myrp.Close(); }
                if (Myrq != null) { Myrq.Abort(); }
                GC.Collect();
                #endregion
            }
            return ret;
        }

        #region 播放控制部分
        private void CallBack(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// The output device is read once here and passed as the thread argument, so the running
        /// loop keeps that value even if the combo changes later.
        /// </summary>
        private void startPlayCtrlThread() //播放控制
        {
            playCtrlThread = new Thread(playCtrlThreadCore);
            playCtrlThread.Start(getOutputDevice());
        }

        /// <summary>
        /// Once a second, checks whether playback is idle and starts the next ready request.
        /// Otherwise, when the idle list is enabled, it falls back to an idle song.
        /// </summary>
        private void playCtrlThreadCore(object outputDevice)
        {
            while (true)
            {
                try
                {
                    bool needPlay = false;
                    // For device 3, idleness is judged by isWmpPlaying; for the others, by waveOut
                    // being absent or stopped.
                    if (((int)outputDevice) == 3)
                    {
                        needPlay = !isWmpPlaying();
                    }
                    else
                    {
                        needPlay = (waveOut == null || waveOut.PlaybackState == PlaybackState.Stopped);
                    }
                    if (needPlay)
                    {
                        bool playResult = false;
                        playResult = playPlaylist(outputDevice);
                        // playPlaylist returns false when no request item has reached 100 or play
                        // refused every ready one. Only then, and only with the idle list enabled,
                        // is an idle item chosen.
                        if (!playResult && idlelistEnabledCheckBox.Checked)
                        {
                            //点歌队列没有可播放的歌曲

                            PlayItem shouldPlay = null;

                            //idleplaylist
                            if (musicSystem.playlist.idlelist.Count > 0)
                            {
                                if (idlelistRandomRadioButton.Checked)
                                {
                                    // Random mode draws uniformly among idle items at 100 or more.
                                    // The upper bound of Next is exclusive, so the index stays
                                    // inside the list. If none is ready, nothing plays this pass.
                                    List<PlayItem> availablePlaylist = new List<PlayItem>();
                                    foreach (var item in musicSystem.playlist.idlelist)
                                    {
                                        if (item.downloadProgress >= 100)
                                        {
                                            availablePlaylist.Add(item);
                                        }
                                    }
                                    if (availablePlaylist.Count > 0)
                                    {
                                        int nextSelect = musicSystem.random.Next(0, availablePlaylist.Count);
                                        shouldPlay = availablePlaylist[nextSelect];
                                    }
                                }
                                else if (idlelistSequenceRadioButton.Checked)
                                {
                                    // Sequence mode resumes after lastIdlelistPlayed and takes the
                                    // next ready item. The scan runs over the list twice, so it wraps
                                    // to the start when no later item is ready. If
                                    // lastIdlelistPlayed is not found ready in the list, the first item
                                    // is played whatever its status.
                                    bool isFind = (musicSystem.playlist.lastIdlelistPlayed == null);
                                    // For example, with ready items A, B and C and
                                    // lastIdlelistPlayed B, B is found at i = 1 and C is chosen at
                                    // i = 2. With last C, C is found at i = 2, the final index, so
                                    // i becomes -1 and the increment brings it to 0, choosing A.
                                    // With only B ready and last B, the scan returns to B at i =
                                    // 4, and B plays again.
                                    for (int i = 0; i < 2 * musicSystem.playlist.idlelist.Count; i++)
                                    {
                                        PlayItem item = musicSystem.playlist.idlelist[i % musicSystem.playlist.idlelist.Count];
                                        if (item.downloadProgress >= 100)
                                        {
                                            if (isFind)
                                            {
                                                shouldPlay = item;
                                                musicSystem.playlist.lastIdlelistPlayed = shouldPlay;
                                                break;
                                            }
                                            else if (item == musicSystem.playlist.lastIdlelistPlayed)
                                            {
                                                isFind = true;
                                                if (i == musicSystem.playlist.idlelist.Count - 1)
                                                {
                                                    i = -1;
                                                }
                                            }
                                        }
                                    }
                                    if (!isFind && musicSystem.playlist.idlelist.Count > 0)
                                    {
                                        PlayItem firstItem = musicSystem.playlist.idlelist[0];
                                        shouldPlay = firstItem;
                                        musicSystem.playlist.lastIdlelistPlayed = shouldPlay;
                                    }
                                }
                            }

                            if (shouldPlay != null)
                            {
                                // play runs on the UI thread through Invoke, which blocks this
                                // loop until it returns.
                                this.Invoke(new PlayDelegate(play), new object[] { shouldPlay });
                            }
                        }
                    }
                    else if (idlelistCutCheckBox.Checked && musicSystem.currentPlayItem != null && musicSystem.currentPlayItem.isIdle)
                    {
                        // While a requester's own song (isIdle) is playing and cutting is
                        // enabled, the queue is checked again so that a ready request can replace
                        // it.
                        playPlaylist(outputDevice);
                    }
                    SelfSleep(1000);
                    if (isStop) { break; }
                }
                catch (Exception e)
                {
                    if (isDebug) { Danmu.Common.showError(e); }
                    else
                    {
                        appendSysLogRichTextBox(e);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the request queue in order and acts on the first item at 100 or more. If a song is
        /// current, it clears currentPlayItem, calls NextSong instead of playing the item directly,
        /// and reports true. Otherwise it invokes play on the UI thread and returns at the first
        /// item play accepts; items play rejects are passed over in favour of later ready ones.
        /// </summary>
        private bool playPlaylist(object outputDevice)
        {
            try
            {
                if (musicSystem.playlist.playlist.Count > 0)
                {
                    foreach (var item in musicSystem.playlist.playlist)
                    {
                        if (item.downloadProgress >= 100)
                        {
                            if (musicSystem.currentPlayItem != null)
                            {
                                musicSystem.currentPlayItem = null;
                                {
                                    NextSong(outputDevice);
                                    return true;
                                }
                            }
                            else
                            {
                                // Invoke returns play's result as an object, unboxed here to bool.
                                bool retPlay = (bool)this.Invoke(new PlayDelegate(play), new object[] { item });
                                if (retPlay)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (isDebug) { Danmu.Common.showError(e); }
                else { appendSysLogRichTextBox(e); }
            }
            return false;
        }

        /// <summary>
        /// Song info and lyrics refresh on their own thread, with the output device captured at
        /// start, as for playback control.
        /// </summary>
        private void startRefershSongInfoThread() //实时歌词
        {
            refershSongInfoThread = new Thread(refershSongInfoThreadCore);
            refershSongInfoThread.Start(getOutputDevice());
        }

        private void refershSongInfoThreadCore(object outputDevice)
        {
            // The do-while runs one refresh even if isStop is already set.
            do
            {
                refershSongInfo(outputDevice);
                SelfSleep(100);
            } while (!isStop);
        }

        /// <summary>
        /// The playback position in milliseconds comes from audioFileReader.CurrentTime; for device
        /// 3, ms stays 0. Any exception, such as a null currentPlayItem or songFullMsg, is caught
        /// and blanks the name, artist and lyric boxes.
        /// </summary>
        private void refershSongInfo(object outputDevice)
        {
            double ms = 0;
            try
            {
                if (((int)outputDevice) != 3)
                {
                    if (musicSystem.currentPlayItem == null || waveOut == null || audioFileReader == null || waveOut.PlaybackState == PlaybackState.Stopped)
                    {
                        return;
                    }
                    TimeSpan timeSpan = waveOut.PlaybackState != PlaybackState.Stopped ? audioFileReader.CurrentTime : TimeSpan.Zero;
                    ms = 1000.0 * timeSpan.TotalSeconds;
                }

                refershSongInfoName(musicSystem.currentPlayItem.songFullMsg.songName);
                refershSongInfoArtist(musicSystem.currentPlayItem.songFullMsg.artistsNameString);
                string mylrc = "";
                if (musicSystem.currentPlayItem != null)
                {
                    Lyric nowLyricTime = musicSystem.currentLyric;
                    // With no lyric loaded, or one with no sentences, the box shows a fixed
                    // no-lyrics message.
                    if (nowLyricTime == null || nowLyricTime.sentences == null || nowLyricTime.sentences.Count() == 0)
                    {
                        mylrc = Danmu.Common.TEXT("本歌曲无歌词");
                    }
                    else
                    {
                        // The current line is the last sentence timed at or before ms. In advance
                        // mode, up to showCount - 1 later lines are appended. For example,
                        // sentences at 0, 5000, 10000 and 15000 ms, a position of 7000 and
                        // showCount 3 give the 5000, 10000 and 15000 lines joined by new lines.
                        int count = 1;
                        int showCount = 1;
                        if (obsShowAdvanceRadioButton.Checked)
                        {
                            // A non-numeric entry leaves showCount at 0 from TryParse, and any
                            // value of zero or below falls back to 1, showing only the current
                            // line.
                            Int32.TryParse(obsShowAdvanceLyricMaxTextBox.Text.Trim(), out showCount);
                            if (showCount <= 0) { showCount = 1; }
                        }
                        foreach (var item in nowLyricTime.sentences)
                        {

                            if (item.ms <= ms)
                            {
                                mylrc = item.sentence;
                            }
                            else
                            {
                                if (count > 0 && count < showCount)
                                {
                                    mylrc = mylrc + Environment.NewLine + item.sentence;
                                    count++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else { mylrc = ""; }
                refershSongInfoLyric(mylrc);
            }
            catch
            {
                string nextSong = "";
                refershSongInfoName(nextSong);
                refershSongInfoArtist(nextSong);
                refershSongInfoLyric(nextSong);
            }
        }

        /// <summary>
        /// Called from the lyric thread. Off the UI thread, it calls itself again through Invoke on
        /// the text box, and that call takes the direct branch. The artist and lyric setters below
        /// follow the same pattern.
        /// </summary>
        private void refershSongInfoName(string s)
        {
            try
            {
                if (playInfoNameTextBox.InvokeRequired == false)
                {
                    playInfoNameTextBox.Text = s;
                }
                else
                {
                    RefershPlayInfoNameDelegate d = new RefershPlayInfoNameDelegate(refershSongInfoName);
                    playInfoNameTextBox.Invoke(d, s);
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(e);
                }
            }
        }
        private void refershSongInfoArtist(string s)
        {
            try
            {
                if (playInfoArtistTextBox.InvokeRequired == false)
                {
                    playInfoArtistTextBox.Text = s;
                }
                else
                {
                    RefershPlayInfoNameDelegate d = new RefershPlayInfoNameDelegate(refershSongInfoArtist);
                    playInfoArtistTextBox.Invoke(d, s);
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(e);
                }
            }
        }
        private void refershSongInfoLyric(string s)
        {
            try
            {
                if (playInfoLyricTextBox.InvokeRequired == false)
                {
                    playInfoLyricTextBox.Text = s;
                }
                else
                {
                    RefershPlayInfoNameDelegate d = new RefershPlayInfoNameDelegate(refershSongInfoLyric);
                    playInfoLyricTextBox.Invoke(d, s);
                }
            }
            catch (Exception e)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(e);
                }
            }
        }
        #endregion

        #region 播放使用相关
        /// <summary>
        /// Fills the backend list, then rebuilds the endpoint list for the selected backend.
        /// </summary>
        private void InitialiseOutputDevice()
        {
            LoadOutputDevicePlugins();
            refershDeviceCombo();
        }

        private void LoadOutputDevicePlugins()
        {
            // The index order is 0 DirectSound, 1 WasapiOut and 2 WaveOut, matching cases 0 to 2
            // in refershDeviceCombo; the combo has no entries for 3 or 1000.
            comboBoxOutputDevice.DisplayMember = "Name";
            comboBoxOutputDevice.Items.Add("DirectSound");
            comboBoxOutputDevice.Items.Add("WasapiOut");
            comboBoxOutputDevice.Items.Add("WaveOut");

            // Setting index 2 raises SelectedIndexChanged. The first such call only sets isLoaded,
            // so this default is not saved to the ini file.
            comboBoxOutputDevice.SelectedIndex = 2;
        }

        private void comboBoxSoundDevice_Click(object sender, EventArgs e)
        {
            // After the user has clicked either combo, refreshes select the first endpoint instead
            // of restoring the saved one from the ini file.
            allowSaveComboBoxOutputDevice = true;
        }

        private void comboBoxOutputDevice_Click(object sender, EventArgs e)
        {
            allowSaveComboBoxOutputDevice = true;
        }

        private void comboBoxOutputDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The first change after start only marks the form as loaded; every later change
                // saves the combo to the ini file.
                if (isLoaded)
                {
                    initIni(); //设置ini读取
                    Danmu.Common.SaveIniToForm(comboBoxOutputDevice);
                }
                else
                {
                    isLoaded = true;
                }
                // outputDevice is updated even when saving throws; the catch only reports the
                // error in debug mode.
                outputDevice = comboBoxOutputDevice.SelectedIndex;
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
            refershDeviceCombo();
        }

        private void refershDeviceCombo()
        {
            comboBoxSoundDevice.Enabled = true;
            switch (getOutputDevice())
            {
                case 2:
                    InitialiseDeviceComboWaveOut();
                    break;
                case 0:
                    InitialiseDeviceComboDirectSound();
                    break;
                case 1:
                    InitialiseDeviceComboWasapiOunt();
                    break;
                case 1000:
                    // With no ASIO device, an error is shown and the backend resets to index 0. If
                    // that changes the index, SelectedIndexChanged fires and rebuilds the endpoint
                    // list again.
                    bool isASIOAvailable = InitialiseDeviceComboAsio();
                    if (!isASIOAvailable)
                    {
                        Danmu.Common.showError("本机无Asio设备, 该选项无法使用, 请使用其他设备");
                        comboBoxOutputDevice.SelectedIndex = 0;
                        return;
                    }
                    break;
                case 3:
                    // Device 3 has no endpoint choice, so the list is unbound, emptied and
                    // disabled.
                    comboBoxSoundDevice.DataSource = null;
                    comboBoxSoundDevice.Items.Clear();
                    comboBoxSoundDevice.Enabled = false;
                    break;
            }
        }

        private void InitialiseDeviceComboWasapiOunt()
        {
            try
            {
                // The old binding is removed first, so the combo is not left bound to the previous
                // list while the new one is built.
                comboBoxSoundDevice.DataSource = null;
                MMDeviceEnumerator deviceEnum = new MMDeviceEnumerator();
                // Only active render endpoints are listed. Each entry shows the endpoint name
                // followed by its device name in brackets, and keeps the MMDevice as its value.
                MMDeviceCollection deviceCol = deviceEnum.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
                List<WasapiDeviceComboItem> items = new List<WasapiDeviceComboItem>();
                foreach (var dev in deviceCol)
                {
                    WasapiDeviceComboItem item = new WasapiDeviceComboItem();
                    item.Description = String.Format("{0} ({1})", dev.FriendlyName, dev.DeviceFriendlyName);
                    item.Device = dev;
                    items.Add(item);
                }

                comboBoxSoundDevice.DisplayMember = "Description";
                comboBoxSoundDevice.ValueMember = "Device";
                comboBoxSoundDevice.DataSource = items;

                // After a user click, the first endpoint is selected; otherwise the saved choice
                // is read back from the ini file.
                if (allowSaveComboBoxOutputDevice)
                {
                    if (comboBoxSoundDevice.Items.Count > 0)
                    {
                        comboBoxSoundDevice.SelectedIndex = 0;
                    }
                }
                else
                {
                    initIni(); //设置ini读取
                    Danmu.Common.LoadIniToForm(comboBoxSoundDevice); //读取ini设定值
                }
            }
            catch (Exception e)
            {
                // Enumeration errors are shown only in debug mode and are otherwise ignored.
                if (isDebug)
                {
                    Danmu.Common.showError(e);
                }
            }
        }
        #endregion
    }
}
