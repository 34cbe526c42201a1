using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalabashConvertTools;
using DanmuMusic;
using GalriVia.Model.Protocol;
using Xunit;

namespace Tests.DanmuMusic
{
    /// <summary>
    /// One console for the tests of this collection, created as Program creates it (the process arguments and the
    /// scene settings of a room) and run on its own UI thread, with the daemon and web stand-ins started here on
    /// free loopback ports. The console's music system and chat client are process-wide, hence one console; its
    /// settings and cache folders are temporary. The system is started (启动) once, as a streamer would.
    /// </summary>
    public class ConsoleFixture : IDisposable
    {
        public const int Timeout = 20000;

        public readonly string Root = Path.Combine(Path.GetTempPath(), "danmumusic-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string SettingFolder;
        public readonly string CacheFolder;
        public readonly global::DaemonStandIn.Daemon Daemon = new global::DaemonStandIn.Daemon();
        public readonly global::WebStandIn.Server Web = new global::WebStandIn.Server(global::WebStandIn.Server.DefaultDataDir);
        public readonly SceneSettingModel Scenes = new SceneSettingModel
        {
            Scenes = { new SceneElement { Selected = true, UniqueRoom = new UniqueRoom { PlatformId = "douyu", RoomName = "10001" } } }
        };
        public ConsoleForm Form;
        readonly Thread uiThread;

        public ConsoleFixture()
        {
            SettingFolder = Path.Combine(Root, "settings") + Path.DirectorySeparatorChar;
            CacheFolder = Path.Combine(Root, "cache");
            Directory.CreateDirectory(SettingFolder);
            Directory.CreateDirectory(CacheFolder);
            // The saved settings the console loads at its start: the cache folder of the tests.
            File.WriteAllText(Path.Combine(SettingFolder, "setting.ini"), "[form]\ncacheFolderTextBox=" + CacheFolder + "\n", new UTF8Encoding(false));
            ConsoleForm.defaultSettingPath = SettingFolder;
            global::Danmu.Common.ini = null;

            Web.Start();
            global::GalriVia.WebRedirect.Apply(Web.BaseUrl);
            Daemon.Start();
            Environment.SetEnvironmentVariable("DANMU_DAEMON", "127.0.0.1:" + Daemon.Port);
            // The chat client is a process-wide singleton: drop any earlier one so that the console connects here.
            typeof(ClientProxy).GetField("_clientProxy", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            Exception failure = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                try
                {
                    Form = CreateConsole();
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    shown.Set();
                }
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(shown.WaitOne(Timeout), "the console did not open");
            Assert.Null(failure);

            StartRoom();
        }

        /// <summary>A console as Program.Main creates it.</summary>
        public ConsoleForm CreateConsole()
        {
            return new ConsoleForm(new string[0], Scenes);
        }

        /// <summary>Presses 启动 and waits for the daemon's word that the room is connected.</summary>
        public void StartRoom()
        {
            Ui(() => Find<RichTextBox>("sysLogRichTextBox").Text = "");
            Click("sysStartButton");
            WaitFor(() => Log.Contains("已连接房间 douyu/10001"), "the room was not connected");
        }

        public void Dispose()
        {
            try
            {
                // 停止 ends the console's worker threads; the window itself goes with its thread.
                if (Ui(() => Find<Button>("sysStartButton").Text) == "停止")
                {
                    Click("sysStartButton");
                }
                Form.BeginInvoke(new Action(Application.ExitThread));
                uiThread.Join(5000);
            }
            finally
            {
                Daemon.Stop();
                Web.Stop();
                try
                {
                    Directory.Delete(Root, true);
                }
                catch (IOException)
                {
                }
            }
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void Ui(Action a)
        {
            Form.Invoke(a);
        }

        /// <summary>A control of the console by its name (call on the UI thread).</summary>
        public T Find<T>(string name) where T : Control
        {
            return Find<T>(Form, name);
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public void Click(string button)
        {
            Ui(() => Find<Button>(button).PerformClick());
        }

        public string Log
        {
            get { return Ui(() => Find<RichTextBox>("sysLogRichTextBox").Text); }
        }

        /// <summary>The cells of a list view, row by row.</summary>
        public List<string[]> Rows(string listView)
        {
            return Ui(() => Find<ListView>(listView).Items.Cast<ListViewItem>()
                .Select(row => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray()).ToList());
        }

        public void WaitFor(Func<bool> condition, string message)
        {
            DateTime end = DateTime.Now.AddMilliseconds(Timeout);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, message);
                Thread.Sleep(100);
            }
        }

        /// <summary>A chat line of a viewer, through the daemon stand-in.</summary>
        public void Chat(string user, string text, string role = "Audience")
        {
            Daemon.Feed("chat " + user + " " + role + " Web " + text);
        }

        /// <summary>Free gifts of the room's platform (鱼丸, id 1 on douyu), through the daemon stand-in.</summary>
        public void FreeGift(string user, int count)
        {
            Daemon.Feed("gift " + user + " 1 " + count);
        }

        /// <summary>
        /// Stops the player, empties the lists, the gift ledger and the log, and sets the request rules the tests start
        /// from: anybody may order, no cooldown, no limits, no gift modes, no idle songs.
        /// </summary>
        public void Reset()
        {
            Ui(() =>
            {
                ConsoleForm.musicSystem.playlist.playlist.Clear();
                ConsoleForm.musicSystem.playlist.playedlist.Clear();
                ConsoleForm.musicSystem.playlist.idlelist.Clear();
                ConsoleForm.musicSystem.playlist.blacklist.Clear();
                ConsoleForm.musicSystem.giftStat = new global::MusicProtocol.GiftStat();
                ConsoleForm.musicSystem.currentPlayItem = null;
                foreach (string box in new[] { "orderlimitRMFreeCheckBox", "orderlimitFreeGiftCheckBox", "orderlimitPayGiftCheckBox", "grabSongCheckBox",
                    "orderMaxCheckBox", "coldSameUserCheckBox", "onlyIdlelistCheckBox", "queryBalanceCheckBox", "idlelistEnabledCheckBox", "idlelistCutCheckBox",
                    "cutmodeRMCheckBox", "cutmodeFreeGiftCheckBox", "cutmodePayGiftCheckBox", "priormodeRMCheckBox", "priormodeFreeGiftCheckBox", "priormodePayGiftCheckBox" })
                {
                    Find<CheckBox>(box).Checked = false;
                }
                Find<CheckBox>("orderlimitAnybodyCheckBox").Checked = true;
                foreach (string list in new[] { "playlistListView", "playedlistListView", "idlelistListView", "blacklistListView" })
                {
                    Find<ListView>(list).Items.Clear();
                }
                // A song still playing from an earlier test ends (下一首).
                Find<Button>("nextSongButton").PerformClick();
            });
            WaitFor(() => Find<TextBox>("playInfoTotalTimeTextBox").Text == "", "the song did not stop");
            Ui(() => Find<RichTextBox>("sysLogRichTextBox").Text = "");
        }
    }

    [CollectionDefinition("DanmuMusic console")]
    public class ConsoleCollection : ICollectionFixture<ConsoleFixture>
    {
    }
}
