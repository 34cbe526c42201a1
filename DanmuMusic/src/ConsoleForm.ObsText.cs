/*
 * Builds a multi-line status text from the form's now-playing fields, the play queue and a timed
 * system message, and also handles list import and export, font and colour settings, and cache
 * paths. The text comes either from a fixed layout of checkbox-enabled sections or from a user
 * template whose $token$ placeholders are filled in. The template builder falls back to the fixed
 * layout when the template is blank. Both builders read the now-playing text boxes and share
 * logString and logOverTimeStamp, clearing the message once it has expired. Each settings handler
 * notifies the shared-memory peer through sendSetting2C and then saves the changed control through
 * initIni and Common.SaveIniToForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriVia.Model;
using MusicProtocol;
using static MusicProtocol.Result;
using DanmuMusic.Properties;
using Danmu;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        /// <summary>
        /// Builds the fixed-layout text in a set order: now playing, progress, requesting user,
        /// lyric, next song, system info. Each section runs only if its checkbox is ticked. A CRLF
        /// is put in front of a section only when text already comes before it, so disabled
        /// sections leave no blank lines.
        /// </summary>
        private string getOBSShowBasicString()
        {
            string result = "";

            // Refreshes the name and artist boxes from the current item before they are read
            // below, so the text follows the song that is playing. With no item or no full
            // message, the boxes keep whatever they last held.
            if(musicSystem.currentPlayItem != null && musicSystem.currentPlayItem.songFullMsg != null)
            {
                refershSongInfoName(musicSystem.currentPlayItem.songFullMsg.songName);
                refershSongInfoArtist(musicSystem.currentPlayItem.songFullMsg.artistsNameString);
            }

            if (obsShowPlayingInfoCheckBox.Checked)
            {
                // This is the first section, so result is still empty here and no separator is
                // added. The check only keeps this section shaped like the others.
                if (!string.IsNullOrEmpty(result))
                {
                    result += Common.TEXT("\r\n");
                }

                // 正在播放: %title%-%artist%
                if (string.IsNullOrEmpty(playInfoNameTextBox.Text.Trim()))
                {
                    // A name box that is blank after trimming counts as no song, and the text
                    // reads "正在播放: 无".
                    result += Common.TEXT("正在播放: 无");
                }
                else
                {
                    string tempArtist = playInfoArtistTextBox.Text.Trim();
                    // The artist is optional. When it is blank the " - " separator is left out, so
                    // no dangling dash appears.
                    if (string.IsNullOrEmpty(tempArtist))
                    {
                        result += string.Format(Common.TEXT("正在播放: {0}"), playInfoNameTextBox.Text.Trim());
                    }
                    else
                    {
                        result += string.Format(Common.TEXT("正在播放: {0} - {1}"), playInfoNameTextBox.Text.Trim(), playInfoArtistTextBox.Text.Trim());
                    }
                }
            }

            // Progress gets no line break in front of it, so it joins the end of the now-playing
            // line. For example, "正在播放: A - B(01:00 / 03:00)". If the now-playing section is off,
            // it starts the text.
            if (obsShowProgressCheckBox.Checked)
            {
                // (%timecode% / %timelength%)
                result += string.Format(Common.TEXT("({0} / {1})"), playInfoCurrentTimeTextBox.Text.Trim(), playInfoTotalTimeTextBox.Text.Trim());
            }

            if (obsShowOrderUserCheckBox.Checked)
            {
                // 点播用户: %name%
                try
                {
                    // The user line is written only while a current item exists. Any exception
                    // while reading the item is caught so the rest of the text is still built.
                    if (musicSystem.currentPlayItem != null)
                    {
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += Common.TEXT("\r\n");
                        }

                        result += string.Format(Common.TEXT("点播用户: {0}"), musicSystem.currentPlayItem.username);
                    }
                }
                catch
                {
                }
            }

            // The lyric box text is inserted as it is after trimming, so a lyric that spans
            // several lines stays multi-line here.
            if (obsShowLyricCheckBox.Checked)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += Common.TEXT("\r\n");
                }

                //歌词: %lyric%
                result += string.Format(Common.TEXT("{0}"), playInfoLyricTextBox.Text.Trim());
            }

            if (obsShowPlaylistCheckBox.Checked)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += Common.TEXT("\r\n");
                }

                //下一首: %song%
                string playingText = "";
                // count and multicount cap how many queue entries are listed. With multicount at
                // 1, the loop stops after the first non-null entry, so only the head of the queue
                // appears. The indented continuation separator would only be used if more entries
                // were allowed.
                int count = 0;
                int multicount = 1;
                // Null entries in the queue are skipped and do not count toward the cap.
                foreach (var playingInfoItem in musicSystem.playlist.playlist)
                {
                    if (playingInfoItem != null)
                    {
                        if (!string.IsNullOrEmpty(playingText))
                        {
                            playingText += Common.TEXT("\r\n          ");
                        }

                        string order = playingInfoItem.username;
                        string playTitle = "";
                        string playArtist = "";
                        // Until an item's full song message is loaded, its own name and artist
                        // fields are used instead.
                        if (playingInfoItem.songFullMsg == null)
                        {
                            playTitle = playingInfoItem.name;
                            playArtist = playingInfoItem.artist;

                        }
                        else
                        {
                            playTitle = playingInfoItem.songFullMsg.songName;
                            playArtist = playingInfoItem.songFullMsg.artistsNameString;
                        }
                        if (!string.IsNullOrEmpty(playArtist))
                        {
                            // The dash is added only when an artist exists, so a title with no
                            // artist shows no trailing "-".
                            playArtist = Common.TEXT("-") + playArtist;
                        }
                        string msg = "";
                        // Maps downloadProgress to a cache status. 100 or more means done. 0 to 99
                        // gives "缓存中N%", so 42 gives "缓存中42%". -1, -2 and -3 give the matching
                        // failure count, so -2 gives "缓存失败2次". Anything below -3 gives the plain
                        // failure text.
                        if (playingInfoItem.downloadProgress >= 100)
                        {
                            msg = Common.TEXT("缓存完毕");
                        }
                        else if (playingInfoItem.downloadProgress >= 0)
                        {
                            msg = Common.TEXT("缓存中") + playingInfoItem.downloadProgress + Common.TEXT("%");
                        }
                        else if (playingInfoItem.downloadProgress == -1)
                        {
                            msg = Common.TEXT("缓存失败1次");
                        }
                        else if (playingInfoItem.downloadProgress == -2)
                        {
                            msg = Common.TEXT("缓存失败2次");
                        }
                        else if (playingInfoItem.downloadProgress == -3)
                        {
                            msg = Common.TEXT("缓存失败3次");
                        }
                        else
                        {
                            msg = Common.TEXT("缓存失败");
                        }

                        // Produces "下一首:user:title-artist(点播列表还有N首)", where N is the size of the
                        // whole queue including the entry shown. For example, a queue of three
                        // whose head is song X by Y requested by u1 gives "下一首:u1:X-Y(点播列表还有3首)".
                        playingText += string.Format(Common.TEXT("下一首:{0}:{1}{2}(点播列表还有{3}首)"), 
                            order, playTitle, playArtist, musicSystem.playlist.playlist.Count());
                        
                        count++;
                        if (count >= multicount)
                        {
                            break;
                        }
                    }
                }

                // Empty text means the queue had no non-null entries. The fallback message depends
                // on whether the idle playlist is enabled.
                if (string.IsNullOrEmpty(playingText))
                {
                    if (idlelistEnabledCheckBox.Checked)
                    {
                        playingText = Common.TEXT("点播列表为空, 下一首播放空闲歌单");
                    }
                    else
                    {
                        playingText = Common.TEXT("点播列表为空");
                    }
                }

                result += string.Format(Common.TEXT("{0}"), playingText);
            }

            if (obsShowSysInfoCheckBox.Checked)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += Common.TEXT("\r\n");
                }

                // 系统信息: %sysinfo%
                if (Common.GetTimeStamp() > logOverTimeStamp)
                {
                    logString = "";
                }

                result += string.Format(Common.TEXT("{0}"), logString);
            }

            return result;
        }

        /// <summary>
        /// Fills a user template with values. The placeholders are $title$, $artists$, $played$,
        /// $total$, $order$, $lyric$, $n_order$, $n_title$, $n_artists$, $count$ and $sys_info$.
        /// String.Replace swaps every occurrence of a token, so a token used twice gets the same
        /// value twice. Optional length limits cut or wrap the title, artists, lyric lines and
        /// system info.
        /// </summary>
        private string getOBSShowAdvanceString()
        {
            // The template is read from the rich text box's Tag. The Tag is seeded from the box's
            // Text only when it is null or empty, so once it is set, later edits to Text are not
            // picked up here.
            if (obsShowAdvanceRichTextBox.Tag == null || string.IsNullOrEmpty(obsShowAdvanceRichTextBox.Tag.ToString()))
            {
                obsShowAdvanceRichTextBox.Tag = obsShowAdvanceRichTextBox.Text;
            }

            // Normalises line endings in two passes: first Environment.NewLine becomes "\n", then
            // every "\n" becomes Environment.NewLine. With CRLF as the newline, "a\nb\r\nc"
            // becomes "a\r\nb\r\nc", so templates with mixed endings split cleanly later.
            string result = obsShowAdvanceRichTextBox.Tag.ToString().Trim().Replace(Environment.NewLine, Common.TEXT("\n")).Replace(Common.TEXT("\n"), Environment.NewLine);
            // A template that is blank after trimming falls back to the fixed layout.
            if(string.IsNullOrEmpty(result))
            {
                return getOBSShowBasicString();
            }

            #region 标题
            // 正在播放: %title%-%artist%
            if (string.IsNullOrEmpty(playInfoNameTextBox.Text.Trim()))
            {
                result = result.Replace(Common.TEXT("$title$"), Common.TEXT("未知"));
            }
            else
            {
                string strTitle = playInfoNameTextBox.Text.Trim();
                // int.TryParse leaves titleMax at 0 when the text is not a number, so a
                // non-numeric, zero or negative limit turns limiting off. For example, a title
                // "ABCDEFGH" with limit 5 becomes "ABCDE..." in omit mode, or "ABCDE" and "FGH" on
                // two lines in wrap mode.
                if (obsShowAdvanceTitleMaxCheckBox.Checked)
                {
                    int titleMax = -1;
                    int.TryParse(obsShowAdvanceTitleMaxTextBox.Text, out titleMax);
                    if (titleMax > 0 && strTitle.Length > titleMax)
                    {
                        // The same omit radio button chooses between truncating and wrapping for
                        // every limited field: title, artists, lyric and system info.
                        if(obsShowAdvanceOverlengthOmitRadioButton.Checked)
                        {
                            strTitle = strTitle.Substring(0, titleMax) + Common.TEXT("...");
                        }
                        else
                        {
                            strTitle = getNewlineString(strTitle, titleMax);
                        }
                    }
                }
                result = result.Replace(Common.TEXT("$title$"), strTitle);
            }
            #endregion

            #region 歌手
            // Works like the title block, with its own checkbox and limit box. A blank artist
            // becomes "未知".
            if (string.IsNullOrEmpty(playInfoArtistTextBox.Text.Trim()))
            {
                result = result.Replace(Common.TEXT("$artists$"), Common.TEXT("未知"));
            }
            else
            {
                string strArtist = playInfoArtistTextBox.Text.Trim();
                if (obsShowAdvanceArtistsMaxCheckBox.Checked)
                {
                    int artistsMax = -1;
                    int.TryParse(obsShowAdvanceArtistsMaxTextBox.Text, out artistsMax);
                    if (artistsMax > 0 && strArtist.Length > artistsMax)
                    {
                        if (obsShowAdvanceOverlengthOmitRadioButton.Checked)
                        {
                            strArtist = strArtist.Substring(0, artistsMax) + Common.TEXT("...");
                        }
                        else
                        {
                            strArtist = getNewlineString(strArtist, artistsMax);
                        }
                    }
                }
                result = result.Replace(Common.TEXT("$artists$"), strArtist);
            }
            #endregion

            #region 时间
            // (%timecode% / %timelength%)
            result = result.Replace(Common.TEXT("$played$"), playInfoCurrentTimeTextBox.Text.Trim());
            result = result.Replace(Common.TEXT("$total$"), playInfoTotalTimeTextBox.Text.Trim());
            #endregion

            #region 点歌人
            // 点播用户: %name%
            try
            {
                // With no current item, $order$ becomes empty. If reading the username throws, the
                // catch leaves $order$ unreplaced, and the rest of the template is still filled
                // in.
                if (musicSystem.currentPlayItem != null)
                {
                    result = result.Replace(Common.TEXT("$order$"), musicSystem.currentPlayItem.username.Trim());
                }
                else
                {
                    result = result.Replace(Common.TEXT("$order$"), "");
                }
            }
            catch
            {
            }
            #endregion
            #region 歌词
            //歌词: %lyric%
            string strLryic = playInfoLyricTextBox.Text.Trim(); 
            // When the lyric limit is on, each lyric line is limited on its own and the lines are
            // joined back with Environment.NewLine. When it is off, the trimmed lyric is used as
            // it is.
            if (obsShowAdvanceLyricMaxCheckBox.Checked)
            {
                string[] lyricLines = Regex.Split(strLryic, Environment.NewLine);
                strLryic = "";
                foreach(string lyricLine in lyricLines)
                {
                    string tempLyricLine = lyricLine;
                    int lyricMaxWords = -1;
                    int.TryParse(obsShowAdvanceLyricMaxWordsTextBox.Text, out lyricMaxWords);

                    // At this point tempLyricLine still equals lyricLine, so comparing the
                    // original length is enough. For example, limit 4 turns "abcdef" into
                    // "abcd..." or into "abcd" and "ef".
                    if (lyricMaxWords > 0 && lyricLine.Length > lyricMaxWords)
                    {
                        if (obsShowAdvanceOverlengthOmitRadioButton.Checked)
                        {
                            tempLyricLine = tempLyricLine.Substring(0, lyricMaxWords) + Common.TEXT("...");
                        }
                        else
                        {
                            tempLyricLine = getNewlineString(tempLyricLine, lyricMaxWords);
                        }
                    }

                    // A separator is added only once text has gathered, so empty lyric lines
                    // before the first non-empty line are dropped. Empty lines after it are kept.
                    if(!string.IsNullOrEmpty(strLryic))
                    {
                        strLryic += Environment.NewLine;
                    }
                    strLryic += tempLyricLine;
                }
            }
            result = result.Replace(Common.TEXT("$lyric$"), strLryic);
            #endregion

            #region 播放列表
            //下一首: %song%
            bool isNextPlaying = false;
            int i = 0;
            // Only the first non-null queue entry fills the $n_*$ tokens and $count$. The loop
            // breaks right after it.
            foreach (var playingInfoItem in musicSystem.playlist.playlist)
            {
                if (playingInfoItem != null)
                {
                    string order = playingInfoItem.username;
                    string playTitle = "";
                    string playArtist = "";
                    if (playingInfoItem.songFullMsg == null)
                    {
                        playTitle = playingInfoItem.name;
                        playArtist = playingInfoItem.artist;

                    }
                    else
                    {
                        playTitle = playingInfoItem.songFullMsg.songName;
                        playArtist = playingInfoItem.songFullMsg.artistsNameString;
                    }
                    // A missing artist for the next song is shown as "未知", unlike the fixed
                    // layout, which simply leaves it out.
                    if (string.IsNullOrEmpty(playArtist))
                    {
                        playArtist = Common.TEXT("未知");
                    }

                    result = result.Replace(Common.TEXT("$n_order$"), order);
                    result = result.Replace(Common.TEXT("$n_title$"), playTitle);
                    result = result.Replace(Common.TEXT("$n_artists$"), playArtist);
                    // $count$ is the size of the whole queue, so the entry just shown is included
                    // in the count.
                    result = result.Replace(Common.TEXT("$count$"), musicSystem.playlist.playlist.Count().ToString());

                    isNextPlaying = true;
                    i++;
                    if (i >= 1)
                    {
                        break;
                    }
                }
            }

            // If no entry filled the next-song tokens, the template still holds them. They are
            // then removed in one of two ways, chosen by the no-order checkbox.
            if (!isNextPlaying)
            {
                if (obsShowAdvanceNoOrderCheckBox.Checked)
                {
                    // Every template line that contains $n_order$ is swapped for the custom
                    // no-order text. Lines holding only $n_title$, $n_artists$ or $count$ are left
                    // as they are. Replace swaps every identical copy of the matched line.
                    string[] nOrderSettings = Regex.Split(result, Environment.NewLine);
                    foreach (string nOrderSetting in nOrderSettings)
                    {
                        if (nOrderSetting.Contains(Common.TEXT("$n_order$")))
                        {
                            result = result.Replace(nOrderSetting, obsShowAdvanceNoOrderTextBox.Text);
                        }
                    }
                }
                else
                {
                    // Without a custom text, the tokens become "无" and $count$ becomes "0".
                    result = result.Replace(Common.TEXT("$n_order$"), Common.TEXT("无"));
                    result = result.Replace(Common.TEXT("$n_title$"), Common.TEXT("无"));
                    result = result.Replace(Common.TEXT("$n_artists$"), Common.TEXT("无"));
                    result = result.Replace(Common.TEXT("$count$"), Common.TEXT("0"));
                }
            }
            #endregion

            #region 系统信息
            // 系统信息: %sysinfo%
            if (Common.GetTimeStamp() > logOverTimeStamp)
            {
                logString = "";
            }

            string strLogString = logString.Trim();
            // The system info limit works like the title limit: a non-numeric or non-positive
            // value turns it off, and the omit radio button picks truncating or wrapping.
            if (obsShowAdvanceInfoMaxCheckBox.Checked)
            {
                int infoMax = -1;
                int.TryParse(obsShowAdvanceInfoMaxTextBox.Text, out infoMax);
                if (infoMax > 0 && strLogString.Length > infoMax)
                {
                    if (obsShowAdvanceOverlengthOmitRadioButton.Checked)
                    {
                        strLogString = strLogString.Substring(0, infoMax) + Common.TEXT("...");
                    }
                    else
                    {
                        strLogString = getNewlineString(strLogString, infoMax);
                    }
                }
            }
            result = result.Replace(Common.TEXT("$sys_info$"), strLogString);
            #endregion

            return result;
        }

        /// <summary>
        /// Splits a string into chunks of maxLength characters joined by Environment.NewLine. For
        /// example, "ABCDEFGHIJ" with 4 gives "ABCD", "EFGH" and "IJ" on three lines, and
        /// "ABCDEFGH" with 4 gives exactly two lines. maxLength must be positive, and every caller
        /// checks that before calling. An empty input returns an empty string.
        /// </summary>
        private string getNewlineString(string dealedString, int maxLength)
        {
            List<string> lines = new List<string>();
            string lastInfo = dealedString;
            while (lastInfo.Length > maxLength)
            {
                string subinfo = lastInfo.Substring(0, maxLength);
                lines.Add(subinfo);
                lastInfo = lastInfo.Substring(maxLength);
            }
            // The remainder is always maxLength characters or fewer. It is added only when
            // non-empty, so an exact multiple does not end with an empty line.
            if (!string.IsNullOrEmpty(lastInfo))
            {
                lines.Add(lastInfo);
            }

            string result = "";
            foreach (var line in lines)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += Environment.NewLine;
                }
                result += line;
            }

            return result;
        }

        /// <summary>
        /// Appends the text to a .txt file in a fixed directory, named by the current
        /// Common.GetTimeStamp() value. FileMode.Append creates the file if it does not exist. The
        /// text is written in Encoding.Default. Closing the writer flushes it before the stream is
        /// closed. Any error is shown only in debug mode.
        /// </summary>
        public void Write(string text)
        {
            try
            {
                //创建一个FileStream对象    
                FileStream fs = new FileStream("G:\\test\\" + Common.GetTimeStamp() + ".txt", FileMode.Append);

                //创建一个StreamWriter的对象    
                StreamWriter sw = new StreamWriter(fs, Encoding.Default);

                //然后使用StreamWriter里的方法写入文件，就和用Read方法差不多    
                sw.Write(text);

                //清空缓冲区内容，并把缓冲区的内容写入基础流    
                sw.Close();

                //关闭第一步创建的对象，释放资源    
                fs.Close();
            }
            catch (Exception e)
            {
                if(isDebug)
                {
                    Common.showError(e);
                }
            }
        }

        public void initDebug()
        {
            // In debug mode only, calls giftStat.deposit twice with the amount 1000 and the flag
            // true, then false, for a sample name chosen by platformIndex. Any platformIndex not
            // listed uses the default name.
            if (isDebug)
            {
                switch (platformIndex)
                {
                    case "1":
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, true);
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, false);
                        break;
                    case "3":
                        musicSystem.giftStat.deposit(Common.TEXT("sampleroom/demo"), 1000, true);
                        musicSystem.giftStat.deposit(Common.TEXT("sampleroom/demo"), 1000, false);
                        break;
                    case "5":
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, true);
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, false);
                        break;
                    case "7":
                        musicSystem.giftStat.deposit(Common.TEXT("SampleView"), 1000, true);
                        musicSystem.giftStat.deposit(Common.TEXT("SampleView"), 1000, false);
                        break;
                    default:
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, true);
                        musicSystem.giftStat.deposit(Common.TEXT("SampleViewer"), 1000, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Exports the unplayed queue. The text is built from the queue before the dialog opens, so
        /// it reflects the list at the moment of the click. Cancelling writes nothing.
        /// StreamWriter(path) overwrites an existing file and writes UTF-8 by default.
        /// </summary>
        private void playlistExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                exportSaveFileDialog.FileName = Common.TEXT("未播歌单.txt");
                exportSaveFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                exportSaveFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt");
                string outputString = musicSystem.playlist.output(musicSystem.playlist.playlist);

                if (exportSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = exportSaveFileDialog.FileName;
                    StreamWriter sw = new StreamWriter(filePath);
                    sw.Write(outputString);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        /// <summary>
        /// Works like the unplayed export, but exports playedlist under a different default file
        /// name.
        /// </summary>
        private void playedlistExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                exportSaveFileDialog.FileName = Common.TEXT("已播歌单.txt");
                exportSaveFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                exportSaveFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt");
                string outputString = musicSystem.playlist.output(musicSystem.playlist.playedlist);

                if (exportSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = exportSaveFileDialog.FileName;
                    StreamWriter sw = new StreamWriter(filePath);
                    sw.Write(outputString);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        /// <summary>
        /// Imports the idle playlist. It detects the file encoding, reads the whole file, and
        /// normalises separators. Each CRLF-separated line that is not empty and does not start
        /// with "#" is sent to orderFreeSong. A summary of the counts is then shown and the idle
        /// list view is refreshed.
        /// </summary>
        private void idlelistImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                importOpenFileDialog.FileName = Common.TEXT("空闲歌单.txt");
                importOpenFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                importOpenFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt"); ;
                string inputString = "";

                if (importOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = importOpenFileDialog.FileName;
                    try
                    {
	                    // 正确读取编码的方法
                        System.Text.Encoding encoding = Common.GetFileEncodeType(filePath);
                        FileStream fs = new FileStream(filePath, FileMode.Open);
                        // The whole file is read with a single Read call into a buffer sized from
                        // the stream length cast to int.
                        int fsLength = (int)fs.Length;
		                byte[] buffer = new byte[fsLength];    
		                fs.Read(buffer, 0, buffer.Length);
                        inputString = encoding.GetString(buffer);
                        fs.Close();
                        int addcount = 0;
                        int existcount = 0;
                        int failcount = 0;
                        if (!string.IsNullOrEmpty(inputString))
                        {
                            // Collapses tab runs and turns separators into ASCII commas. "\t\t\t"
                            // and then "\t\t" become one tab, every tab becomes ",", and
                            // full-width "，" becomes ",". For example, "1\t\tSong" becomes
                            // "1,Song".
                            inputString = inputString.Replace(Common.TEXT("\t\t\t"), Common.TEXT("\t")).Replace(Common.TEXT("\t\t"), Common.TEXT("\t")).Replace(Common.TEXT("\t"), Common.TEXT(",")).Replace(Common.TEXT("，"), Common.TEXT(","));
                            // Lines are split on CRLF only, so a file using bare LF arrives as a
                            // single line.
                            var intputLines = Regex.Split(inputString, Common.TEXT("\r\n"), RegexOptions.IgnoreCase);
                            int ln = 1;
                            foreach (var intputLine in intputLines)
                            {
                                if (!intputLine.StartsWith(Common.TEXT("#")) && !string.IsNullOrEmpty(intputLine))
                                {
                                    string songName = intputLine;
                                    // ln counts only the lines that are accepted, so a leading
                                    // sequence number is stripped only when it matches that
                                    // running count. For example, "1,Song A" followed by "2 Song
                                    // B" gives "Song A" and then "Song B".
                                    if (intputLine.StartsWith(ln + Common.TEXT(",")) || intputLine.StartsWith(ln + Common.TEXT("，")) || intputLine.StartsWith(ln + Common.TEXT(" ")))
                                    {
                                        songName = songName.Replace(ln + Common.TEXT(","), "").Replace(ln + Common.TEXT("，"), "").Replace(ln + Common.TEXT(" "), "").Trim();
                                    }
                                    ln++;

                                    // Each song is ordered as if it were a chat command:
                                    // orderSongKey, a comma, then the song name. It uses the
                                    // current split keys, the grammar-split setting and the debug
                                    // flag.
                                    var result = musicSystem.orderFreeSong(getSplitKeys(), grammarSplitCheckBox.Checked,
                                        setting.orderSongKey, setting.orderSongKey + Common.TEXT(",") + songName,
                                        isDebug);

                                    // Only OrderResult.Success counts as added. Every other result
                                    // counts as a failure.
                                    switch (result)
                                    {
                                        case OrderResult.Success:
                                            addcount++;
                                            break;
                                        default:
                                            failcount++;
                                            break;
                                    }

                                }
                            }

                            // The summary always gives the imported count. The existing and failed
                            // parts are appended only when their counts are above zero.
                            string errorString = Common.TEXT("已导入") + addcount + Common.TEXT("首");
                            if (existcount > 0)
                            {
                                errorString += Common.TEXT(", 已存在") + existcount + Common.TEXT("首");
                            }
                            if (failcount > 0)
                            {
                                errorString += Common.TEXT(", 导入失败") + failcount + Common.TEXT("首");
                            }
                            MessageBox.Show(errorString);
                            refershIdlelistListView();
                        }
                    }
                    catch (IOException)
                    {
                        // An IOException while reading shows the format error. Other exceptions go
                        // to the outer catch, which shows the full exception in debug mode and the
                        // same format error otherwise.
                        Common.showError(Common.TEXT("导入文件失败, 请检查格式"));
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
                else
                {
                    Common.showError(Common.TEXT("导入文件失败, 请检查格式"));
                }
            }
        }

        private void idlelistExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Works like the other exports, but for the idle playlist.
                exportSaveFileDialog.FileName = Common.TEXT("空闲歌单.txt");
                exportSaveFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                exportSaveFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt");
                string outputString = musicSystem.playlist.output(musicSystem.playlist.idlelist);

                if (exportSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = exportSaveFileDialog.FileName;
                    StreamWriter sw = new StreamWriter(filePath);
                    sw.Write(outputString);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        /// <summary>
        /// Imports the blacklist. It uses the same encoding detection, separator normalisation and
        /// "#" comment skipping as the idle import, but strips no sequence numbers. Each line is
        /// passed whole to addBlackSong.
        /// </summary>
        private void blacklistImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                importOpenFileDialog.FileName = Common.TEXT("歌单.txt");
                importOpenFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                importOpenFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt"); ;
                string inputString = "";

                if (importOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = importOpenFileDialog.FileName;

                    // 正确读取编码的方法
                    try
                    {
	                    System.Text.Encoding encoding = Common.GetFileEncodeType(filePath);
                        FileStream fs = new FileStream(filePath, FileMode.Open);
                        int fsLength = (int)fs.Length;
		                byte[] buffer = new byte[fsLength];    
		                fs.Read(buffer, 0, buffer.Length);
                        inputString = encoding.GetString(buffer);
                        fs.Close();
                        int addcount = 0;
                        int existcount = 0;
                        int failcount = 0;
                        if (!string.IsNullOrEmpty(inputString))
                        {
                            inputString = inputString.Replace(Common.TEXT("\t\t\t"), Common.TEXT("\t")).Replace(Common.TEXT("\t\t"), Common.TEXT("\t")).Replace(Common.TEXT("\t"), Common.TEXT(",")).Replace(Common.TEXT("，"), Common.TEXT(","));
                            var intputLines = Regex.Split(inputString, Common.TEXT("\r\n"), RegexOptions.IgnoreCase);
                            foreach (var intputLine in intputLines)
                            {
                                if (!intputLine.StartsWith(Common.TEXT("#")) && !string.IsNullOrEmpty(intputLine))
                                {
                                    var result = musicSystem.addBlackSong(intputLine);

                                    // Here an already-present song is counted separately from
                                    // failures, so the summary can report "已存在".
                                    switch (result)
                                    {
                                        case OrderResult.Success:
                                            addcount++;
                                            break;
                                        case OrderResult.队列中已有歌曲:
                                            existcount++;
                                            break;
                                        default:
                                            failcount++;
                                            break;
                                    }

                                }
                            }

                            string errorString = Common.TEXT("已导入") + addcount + Common.TEXT("首");
                            if (existcount > 0)
                            {
                                errorString += Common.TEXT(", 已存在") + existcount + Common.TEXT("首");
                            }
                            if (failcount > 0)
                            {
                                errorString += Common.TEXT(", 导入失败") + failcount + Common.TEXT("首");
                            }
                            MessageBox.Show(errorString);
                            refershBlacklistListView();
                        }
                    }
                    catch (IOException)
                    {
                        Common.showError(Common.TEXT("导入文件失败, 请检查格式"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Outside debug mode, unexpected errors during this import are not shown at all.
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        private void blacklistExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Works like the other exports, but for the blacklist.
                exportSaveFileDialog.FileName = Common.TEXT("黑名单.txt");
                exportSaveFileDialog.Filter = Common.TEXT("txt files(*.txt)|*.txt|All files(*.*)|*.*");
                exportSaveFileDialog.DefaultExt = Common.TEXT("txt");
                string filePath = Common.TEXT("C:/temp.txt");
                string outputString = musicSystem.playlist.output(musicSystem.playlist.blacklist);

                if (exportSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = exportSaveFileDialog.FileName;
                    StreamWriter sw = new StreamWriter(filePath);
                    sw.Write(outputString);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void isUnicoideCheckbox_Click(object sender, EventArgs e)
        {
            try
            {
                // The warning appears only when the box becomes checked, not when it is cleared.
                if (isUnicoideCheckbox.Checked)
                {
                    MessageBox.Show(Common.TEXT("在没有出现乱码时请不要勾选此项"));
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        #region 字体设置代码
        private void sendSetting2C()
        {
            // When a shared memory link exists, it resets the counter used for sending settings.
            // If musicSystem.getState() is not 2, it also sends a start request. With no link,
            // nothing happens.
            if (sharedMemory != null)
            {
                sharedMemory.resetNeedSetSettingTimes();
                if (musicSystem.getState() != 2)
                {
                    sharedMemory.SendPleaseStart();
                }
            }
        }

        private void fontButton_TextChanged(object sender, EventArgs e)
        {
            sendSetting2C();
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The current font is built from the controls to preset the dialog, using only the
                // italic and bold boxes for its style.
                FontStyle fs = FontStyle.Regular;
                if (isICheckBox.Checked)
                {
                    fs |= FontStyle.Italic;
                }
                if (isBCheckBox.Checked)
                {
                    fs |= FontStyle.Bold;
                }

	            Font font = new Font(fontButton.Text, (float)sizeNumericUpDown.Value, fs);

                fontDialog.Font = font;
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    fontButton.Text = fontDialog.Font.Name;
                    // Casting to int truncates the size, so 10.5 becomes 10. A size outside the
                    // control's range throws, and the empty catch then ends the handler before the
                    // style boxes and the ini are updated.
                    sizeNumericUpDown.Value = (int)fontDialog.Font.Size;
                    isICheckBox.Checked = fontDialog.Font.Italic;
                    isBCheckBox.Checked = fontDialog.Font.Bold;
                    isUCheckBox.Checked = fontDialog.Font.Underline;
                    // initIni runs before SaveIniToForm, and every settings handler below uses the
                    // same order.
                    initIni();
                    Common.SaveIniToForm(fontButton, sizeNumericUpDown, isICheckBox, isBCheckBox, isUCheckBox);
                }
            }
            catch (Exception)
            {
            }
        }

        private void foreColorPanel_Click(object sender, EventArgs e)
        {
            try
            {
                // The chosen colour is applied and saved only when the dialog returns OK.
                // Cancelling leaves the current colour as it is.
                if (foreColorDialog.ShowDialog() == DialogResult.OK)
                {
                    refreshForeColor();
                }
            }
            catch (Exception)
            {
            }
        }

        private void backgroundPanel_Click(object sender, EventArgs e)
        {
            try
            {
                if (backgroundColorDialog.ShowDialog() == DialogResult.OK)
                {
                    refreshBackColor();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each settings handler first notifies the shared-memory peer and then saves the changed
        /// control to the ini.
        /// </summary>
        private void sizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(sizeNumericUpDown);
        }

        private void foreColorAplha_TextChanged(object sender, EventArgs e)
        {
            // An empty alpha box is ignored, so clearing the box to type a new value neither
            // notifies the peer nor saves an empty value.
            if(string.IsNullOrEmpty(foreColorAplhaTextBox.Text))
            {
                return;
            }

            sendSetting2C();
            initIni();
            Common.SaveIniToForm(foreColorAplhaTextBox);
        }

        private void backGroundAlpha_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(backGroundAlphaTextBox.Text))
            {
                return;
            }

            sendSetting2C();
            initIni();
            Common.SaveIniToForm(backGroundAlphaTextBox);
        }

        private void isB_CheckedChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(isBCheckBox);
        }

        private void isI_CheckedChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(isICheckBox);
        }

        private void isU_CheckedChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(isUCheckBox);
        }

        private void useOutLineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(useOutLineCheckBox);
        }

        private void outlineColorPanel_Click(object sender, EventArgs e)
        {
            try
            {
                if (outLineColorDialog.ShowDialog() == DialogResult.OK)
                {
                    refreshOutlineBackColor();
                }
            }
            catch (Exception)
            {
            }
        }

        private void outlineSizeValue_ValueChanged(object sender, EventArgs e)
        {
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(outlineSizeValueNumericUpDown);
        }

        private void outLineAlpha_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(outLineAlphaTextBox.Text))
            {
                return;
            }

            sendSetting2C();
            initIni();
            Common.SaveIniToForm(outLineAlphaTextBox);
        }

        /// <summary>
        /// 点击前景色设置生效
        /// </summary>
        private void refreshForeColor()
        {
            // The panel is what gets passed to SaveIniToForm, so its BackColor is set from the
            // dialog before the peer is notified and the setting is saved.
            foreColorPanel.BackColor = foreColorDialog.Color;
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(foreColorPanel);
        }

        /// <summary>
        /// 点击背景色设置生效
        /// </summary>
        private void refreshBackColor()
        {
            backgroundPanel.BackColor = backgroundColorDialog.Color;
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(backgroundPanel);
        }

        /// <summary>
        /// 点击轮廓色设置生效
        /// </summary>
        private void refreshOutlineBackColor()
        {
            outlineColorPanel.BackColor = outLineColorDialog.Color;
            sendSetting2C();
            initIni();
            Common.SaveIniToForm(outlineColorPanel);
        }
        #endregion

        public string getCacheCachePath()
        {
            // The song cache lives in a "cache" subfolder of getCachePath().
            return System.IO.Path.Combine(getCachePath(), Common.TEXT("cache"));
        }

        public string getCacheCachePath(PlayItem item)
        {
            // Returns an empty string when there is no item or no full song message, so callers
            // must handle "" rather than null.
            if (item == null || item.songFullMsg == null)
            {
                return "";
            }

            // The file name is songSavedNameInFilesystem, a dot and songType. For example, "abc"
            // with "mp3" gives "abc.mp3" inside the cache folder.
            return Path.Combine(getCacheCachePath(), item.songFullMsg.songSavedNameInFilesystem + Common.TEXT(".") + item.songType);
        }

        public string getCacheIdlePath()
        {
            // Idle-list files live in an "idle" subfolder of getCachePath(), apart from the
            // request cache.
            return System.IO.Path.Combine(getCachePath(), Common.TEXT("idle"));
        }

        public string getCacheIdlePath(PlayItem item)
        {
            if (item == null || item.songFullMsg == null)
            {
                return "";
            }

            // Builds the name like the cache path does but inside the idle folder, and returns an
            // empty string on the same missing-item cases.
            return Path.Combine(getCacheIdlePath(), item.songFullMsg.songSavedNameInFilesystem + Common.TEXT(".") + item.songType);
        }
    }
}
