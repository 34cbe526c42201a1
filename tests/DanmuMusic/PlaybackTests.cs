using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DanmuMusic;
using Xunit;

namespace Tests.DanmuMusic
{
    /// <summary>
    /// Playback and the player controls of the console, with the audio stand-in (libwinmm.so) as the WaveOut device.
    /// The catalogue's songs last 8-12 s: an end is reached by seeking near it.
    /// </summary>
    [Collection("DanmuMusic console")]
    public class PlaybackTests
    {
        readonly ConsoleFixture fx;

        public PlaybackTests(ConsoleFixture fx)
        {
            this.fx = fx;
            fx.Reset();
        }

        string Box(string name)
        {
            return fx.Ui(() => fx.Find<TextBox>(name).Text);
        }

        /// <summary>Moves the progress bar as the streamer drags it.</summary>
        void Seek(int percent)
        {
            fx.Ui(() =>
            {
                TrackBar bar = fx.Find<TrackBar>("trackBarPosition");
                bar.Value = percent;
                typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { EventArgs.Empty });
            });
        }

        [Fact]
        public void RequestsPlayInTurnAndARequestCutsAnIdleSong()
        {
            fx.Chat("viewerK", "点歌 晴空小路");
            fx.Chat("viewerL", "点歌 夜航星");
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "晴空小路", "the ready request did not play");
            Assert.Contains(ConsoleForm.musicSystem.playlist.playedlist, i => i.name == "晴空小路" && i.username == "viewerK");
            Assert.Equal("00:10", Box("playInfoTotalTimeTextBox"));
            fx.WaitFor(() => fx.Find<TrackBar>("trackBarPosition").Value > 0 && fx.Find<TextBox>("playInfoLyricTextBox").Text != "", "the progress and lyric did not move");

            Seek(95);
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "夜航星", "the end of the song did not start the next request");
            Assert.Contains("播放结束，开始下一首", fx.Log);

            // With nothing requested the idle list plays; a ready request cuts its song (paused here, so that only the cut ends it).
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("idlelistEnabledCheckBox").Checked = true;
                fx.Find<CheckBox>("idlelistCutCheckBox").Checked = true;
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 2;
                fx.Find<TextBox>("idlelistAddTextBox").Text = "点歌,红砖旧巷";
                fx.Find<Button>("idlelistAddButton").PerformClick();
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 0;
            });
            Assert.Contains(fx.Rows("idlelistListView"), r => r[1] == "红砖旧巷");
            Seek(95);
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "红砖旧巷" && ConsoleForm.musicSystem.currentPlayItem.isIdle, "the idle song did not play");
            fx.Click("pausePlaySongButton");
            fx.Chat("viewerM", "点歌 海边的风");
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "海边的风", "the request did not cut the idle song");
        }

        [Fact]
        public void Mp3SongPlaysWithItsLength()
        {
            // 9 s of silent MPEG-1 Layer III frames (44.1 kHz mono, 32 kbit/s: 104 bytes, 1152 samples each), imported as a local song.
            string file = Path.Combine(fx.Root, "静夜.mp3");
            byte[] mp3 = new byte[(int)Math.Ceiling(9 * 44100 / 1152.0) * 104];
            for (int i = 0; i < mp3.Length; i += 104)
            {
                mp3[i] = 0xFF; mp3[i + 1] = 0xFB; mp3[i + 2] = 0x10; mp3[i + 3] = 0xC0;
            }
            File.WriteAllBytes(file, mp3);
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("idlelistEnabledCheckBox").Checked = true;
                typeof(ConsoleForm).GetMethod("addLocalMusic2Idlelist", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fx.Form, new object[] { file });
            });
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "静夜" && fx.Find<TextBox>("playInfoCurrentTimeTextBox").Text == "00:01", "the MP3 song did not play");
            Assert.Equal("00:09", Box("playInfoTotalTimeTextBox"));
            Assert.DoesNotContain("不支持", fx.Log);
        }

        [Fact]
        public void IdleSongChosenWithPlayKeepsItsInfo()
        {
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("idlelistEnabledCheckBox").Checked = true;
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 2;
                foreach (string song in new[] { "红砖旧巷", "夜航星" })
                {
                    fx.Find<TextBox>("idlelistAddTextBox").Text = "点歌," + song;
                    fx.Find<Button>("idlelistAddButton").PerformClick();
                }
            });
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text != "" && ConsoleForm.musicSystem.playlist.idlelist.All(i => i.downloadProgress == 100), "the idle songs did not play and cache");
            string chosen = Box("playInfoNameTextBox") == "夜航星" ? "红砖旧巷" : "夜航星";
            fx.Ui(() =>
            {
                foreach (ListViewItem row in fx.Find<ListView>("idlelistListView").Items)
                {
                    row.Selected = row.SubItems[1].Text == chosen;
                }
                ((ToolStripMenuItem)typeof(ConsoleForm).GetField("idlelistPlayToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fx.Form)).PerformClick();
            });
            Thread.Sleep(2000);
            Assert.Equal(chosen, Box("playInfoNameTextBox"));
            Assert.Contains("正在播放: " + chosen, Box("obsShowTextBox"));

            // In sequence, with no later song ready, the list starts over from the first.
            var idle = ConsoleForm.musicSystem.playlist.idlelist;
            fx.Ui(() =>
            {
                fx.Find<RadioButton>("idlelistSequenceRadioButton").Checked = true;
                idle.Add(new global::MusicProtocol.PlayItem("未缓存", "", "主播", true) { downloadProgress = -3 });
                ConsoleForm.musicSystem.playlist.lastIdlelistPlayed = idle[1];
                fx.Find<Button>("nextSongButton").PerformClick();
            });
            fx.WaitFor(() => ConsoleForm.musicSystem.playlist.lastIdlelistPlayed == idle[0] && fx.Find<TextBox>("playInfoNameTextBox").Text == idle[0].name, "the sequence did not start over");
            fx.Ui(() => fx.Find<RadioButton>("idlelistRandomRadioButton").Checked = true);
        }

        [Fact]
        public void PlayerControls()
        {
            fx.Chat("viewerN", "点歌 Morning Light");
            fx.Chat("viewerO", "点歌 晴空小路");
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "Morning Light" && fx.Find<TextBox>("playInfoCurrentTimeTextBox").Text != "", "the request did not play");

            // Pause and resume.
            fx.Click("pausePlaySongButton");
            Assert.Equal("播放", fx.Ui(() => fx.Find<Button>("pausePlaySongButton").Text));
            string at = Box("playInfoCurrentTimeTextBox");
            Thread.Sleep(1500);
            Assert.Equal(at, Box("playInfoCurrentTimeTextBox"));
            fx.Click("pausePlaySongButton");
            Assert.Equal("暂停", fx.Ui(() => fx.Find<Button>("pausePlaySongButton").Text));
            fx.WaitFor(() => fx.Find<TextBox>("playInfoCurrentTimeTextBox").Text != at, "the song did not resume");

            // Seek, volume.
            Seek(60);
            fx.WaitFor(() => string.Compare(fx.Find<TextBox>("playInfoCurrentTimeTextBox").Text, "00:06") >= 0, "the seek did not move the song");
            fx.Ui(() => fx.Find<MyVolume.MyVolume>("volumeSlider1").Volume = 0.5f);
            Assert.Contains("percent=0.5", File.ReadAllText(Path.Combine(fx.SettingFolder, "setting.ini")));
            fx.Ui(() => fx.Find<MyVolume.MyVolume>("volumeSlider1").Volume = 1f);

            // To the idle list (taken out again: its copy would be written while the song plays), next.
            fx.Click("add2IdlelistButton");
            Assert.Contains(fx.Rows("idlelistListView"), r => r[1] == "Morning Light");
            fx.Ui(() => ConsoleForm.musicSystem.playlist.idlelist.Clear());
            fx.Click("nextSongButton");
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "晴空小路", "next did not play the next request");

            // To the blacklist: listed and skipped.
            fx.Click("add2BlacklistButton");
            Assert.Contains(fx.Rows("blacklistListView"), r => r[1] == "晴空小路" && r[3] == "主播添加");
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "", "the blacklisted song was not skipped");

            // Delete an idle song: it leaves the idle list and stops.
            fx.Ui(() =>
            {
                fx.Find<CheckBox>("idlelistEnabledCheckBox").Checked = true;
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 2;
                fx.Find<TextBox>("idlelistAddTextBox").Text = "点歌,红砖旧巷";
                fx.Find<Button>("idlelistAddButton").PerformClick();
                fx.Find<TabControl>("playlistTabControl").SelectedIndex = 0;
            });
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "红砖旧巷", "the idle song did not play");
            fx.Click("delPlaySongButton");
            Assert.Empty(fx.Rows("idlelistListView"));
            fx.WaitFor(() => fx.Find<TextBox>("playInfoNameTextBox").Text == "", "the deleted song did not stop");
        }
    }
}
