/*
 * Builds the main control window of a live-chat song request tool and links it to a chat client, a
 * static music system, a shared-memory channel and an agent service. The constructor runs a fixed
 * order: controls, client event handlers, playback setup, saved settings, debug and platform
 * setup, arguments read from para, shared memory, the OBS monitor thread, the update worker, and
 * last the agent start. Private window messages in the WM_USER range let another process show the
 * window, exit, skip the song or blacklist it, reusing the button handlers. Report and error text
 * from the client proxy goes to SetTextC unless it is blank.
 */
using CalabashConvertTools;
using GalriVia.Model.Protocol;
using MusicProtocol;
using NAudio.Wave;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DanmuMusic
{
    public partial class ConsoleForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Windows reserves message numbers from WM_USER (0x0400, that is 1024) upward for a
        /// window's own use; WndProc matches offsets from it, such as WM_USER + 105 = 1129.
        /// </summary>
        private const int WM_USER = 0x0400;
        /// <summary>
        /// Works out to WM_USER + 5 = 0x0405, that is 1029.
        /// </summary>
        private const int WM_MYMSG = WM_USER + 5;

        bool hasNew = false;
        public bool allowClose = false;

        private long logOverTimeStamp = 0;
        private string logString = "";
        private bool allowSaveComboBoxOutputDevice = false;
        /// <summary>
        /// Static, so the whole program shares one instance. The constructor creates it only after
        /// isDebug is final. WndProc's show message (WM_USER + 105) calls SendPleaseStart on it, so
        /// that message needs it to be set first.
        /// </summary>
        public static SharedMemery sharedMemory;
        /// <summary>
        /// Process id of OBS, read from para[1]. It stays 0 when para has fewer than two entries or
        /// that entry is null or empty.
        /// </summary>
        private int obsPid = 0;
        /// <summary>
        /// Defaults to 1 and is replaced by para[5] when present. Only the value 2 changes the
        /// plugin id and the product name the constructor passes to the agent.
        /// </summary>
        private int obsVersion = 1;

        public static GiftStatForm giftstatForm;

        /// <summary>
        /// Filled from ClientProxy.Instance() in InitClientProxy, which also subscribes the
        /// message, report and error handlers to it.
        /// </summary>
        private ClientProxy clientProxy;
        /// <summary>
        /// Scene settings handed in by the constructor's caller; stored before any other setup step
        /// runs.
        /// </summary>
        private SceneSettingModel scenesModel;

        private GalriVia.Check check = new GalriVia.Check();
        private bool isConnectSuccess = false;

        /// <summary>
        /// Signature for room-switch listeners: the platform arrives as an int here, while
        /// platformIndex keeps the platform code as a string.
        /// </summary>
        public delegate void OnSwichRoomHandler(object sender, int platform, string roomid);
        public event OnSwichRoomHandler OnSwichRoom;

        private bool showStatus503 = true;
        private Thread obsMonitorThread;
        private Thread downloadThread;
        public bool isStop = true;

        private string freeGiftUnit = "";
        private string payGiftUnit = "";

        private delegate bool PlayDelegate(MusicProtocol.PlayItem playItem);
        private PlayDelegate playDelegate;
        private Thread playCtrlThread;

        /// <summary>
        /// Typed as NAudio's IWavePlayer interface, so this one field can hold a DirectSound,
        /// WASAPI, WaveOut or ASIO output object alike.
        /// </summary>
        private NAudio.Wave.IWavePlayer waveOut;
        /// <summary>
        /// NAudio's AudioFileReader decodes an audio file into float samples and exposes a Volume
        /// property.
        /// </summary>
        private NAudio.Wave.AudioFileReader audioFileReader;

        private Action<float> setVolumeDelegate;

        private Thread refershSongInfoThread;
        private bool canClose = false;
        private bool isLoaded = false;

        private string lastIdlelistSearchKeyword = "";//最近一次搜索关键词
        /// <summary>
        /// Starts at -1, the value before any search has produced a match.
        /// </summary>
        private int lastIdlelistBingoIndex = -1;//最近一次搜索的匹配点

        private OBSShowTipDialog dlg;

        public GalriVia.Adv.AdvModel advModel;

        // The music system is created with the class, because the constructor reaches initAbout,
        // which reads it, before anything else could set it.
        public static MusicProtocol.MusicSystem musicSystem = new MusicProtocol.MusicSystem();
        /// <summary>
        /// Static. The constructor resets it to false and then reads it from the ini file, so each
        /// new form takes the saved value.
        /// </summary>
        public static bool isDebug = false;
        // Numeric platform code; "5" is the code's own fallback until InitPlatformRoom finds the room's platform.
        public static string platformIndex = "5";
        // 0 DirectSound, 1 WasapiOut, 2 WaveOut, 3 WMP, 1000 ASIO.
        static int outputDevice = 2;

        /// <summary>
        /// The chat command keys. They hold the defaults until initControl loads the saved keys.
        /// </summary>
        private class KeySetting
        {
            public string orderSongKey = "点歌";
            public string cutSongKey = "切歌";
            public string priorSongKey = "优先";
            public string splitKey = ",";
        }
        private KeySetting setting = new KeySetting();

        // Settings folder, ending with a separator; the files below are kept in it.
        public static string defaultSettingPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DanmuMusic") + System.IO.Path.DirectorySeparatorChar;
        private string defaultIniName = "setting.ini";
        private string defaultIdlefileName = "idlelist.json";
        private string defaultBlackName = "blacklist.json";
        private static string defaultGiftStatFile = "giftstat.json";

        /// <summary>
        /// The launcher's hook, run by the room switch before the form closes. May be null.
        /// </summary>
        public System.Action o;

        private delegate void RefershPlayInfoNameDelegate(string s);

        /// <summary>
        /// Designer controls. The constructor reads sysRoomIdTextBox and grammarSplitTipLabel and
        /// starts updateBackgroundWorker, so these need to exist before those steps; the
        /// constructor calls InitializeComponent first for that reason.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TrackBar trackBarPosition;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox sysRoomIdTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button sysCloseButton;
        private System.Windows.Forms.Button sysRestartButton;
        private System.Windows.Forms.Button sysStopButton;
        private System.Windows.Forms.Button sysStartButton;
        private System.Windows.Forms.Label sysStateLabel;
        private System.Windows.Forms.Label label6;
        private MyVolume.MyVolume volumeSlider1;
        private System.Windows.Forms.Button add2IdlelistButton;
        private System.Windows.Forms.Button add2BlacklistButton;
        private System.Windows.Forms.Button nextSongButton;
        private System.Windows.Forms.Button pausePlaySongButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox playInfoLyricTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox playInfoCurrentTimeTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox playInfoArtistTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox playInfoNameTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxSoundDevice;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox coldSongLengthMinuteTextBox;
        private System.Windows.Forms.CheckBox coldSongLengthCheckBox;
        private System.Windows.Forms.TextBox coldSameUserSecondTextBox;
        private System.Windows.Forms.CheckBox coldSameUserCheckBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox priormodePayGiftPriceTextBox;
        private System.Windows.Forms.CheckBox priormodePayGiftCheckBox;
        private System.Windows.Forms.TextBox priormodeFreeGiftPriceTextBox;
        private System.Windows.Forms.CheckBox priormodeFreeGiftCheckBox;
        private System.Windows.Forms.CheckBox priormodeRMCheckBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox orderlimitPayGiftPriceTextBox;
        private System.Windows.Forms.CheckBox orderlimitPayGiftCheckBox;
        private System.Windows.Forms.TextBox orderlimitFreeGiftPriceTextBox;
        private System.Windows.Forms.CheckBox orderlimitFreeGiftCheckBox;
        private System.Windows.Forms.CheckBox orderlimitAnybodyCheckBox;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.TextBox outLineAlphaTextBox;
        public System.Windows.Forms.Label label21;
        public System.Windows.Forms.NumericUpDown outlineSizeValueNumericUpDown;
        public System.Windows.Forms.Label label20;
        public System.Windows.Forms.Panel outlineColorPanel;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.CheckBox useOutLineCheckBox;
        public System.Windows.Forms.CheckBox isUCheckBox;
        public System.Windows.Forms.CheckBox isBCheckBox;
        public System.Windows.Forms.CheckBox isICheckBox;
        public System.Windows.Forms.NumericUpDown sizeNumericUpDown;
        public System.Windows.Forms.Label label13;
        public System.Windows.Forms.TextBox backGroundAlphaTextBox;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.TextBox foreColorAplhaTextBox;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.Button fontButton;
        public System.Windows.Forms.Panel backgroundPanel;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.Panel foreColorPanel;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label label16;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabControl playlistTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button playlistExportButton;
        private System.Windows.Forms.Button playlistUpperButton;
        private System.Windows.Forms.Button playlistDeleteButton;
        private System.Windows.Forms.Button playlistClearButton;
        private System.Windows.Forms.Button playlistAddButton;
        private System.Windows.Forms.TextBox playlistAddTextBox;
        private System.Windows.Forms.ListView playlistListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.NotifyIcon mainNotifyIcon;
        public System.Windows.Forms.ColorDialog outLineColorDialog;
        private System.Windows.Forms.FontDialog fontDialog;
        public System.Windows.Forms.ColorDialog foreColorDialog;
        public System.Windows.Forms.ColorDialog backgroundColorDialog;
        private System.Windows.Forms.OpenFileDialog importOpenFileDialog;
        private System.Windows.Forms.CheckBox obsShowSysInfoCheckBox;
        private System.Windows.Forms.CheckBox obsShowGrammarCheckBox;
        private System.Windows.Forms.CheckBox obsShowOrderUserCheckBox;
        private System.Windows.Forms.CheckBox obsShowPlaylistCheckBox;
        private System.Windows.Forms.CheckBox obsShowProgressCheckBox;
        private System.Windows.Forms.CheckBox obsShowLyricCheckBox;
        private System.Windows.Forms.CheckBox obsShowPlayingInfoCheckBox;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.RichTextBox grammarOrderRichTextBox;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button cacheFolderButton;
        /// <summary>
        /// Declared as a CheckBox, not a Button.
        /// </summary>
        private System.Windows.Forms.CheckBox cacheClearButton;
        private System.Windows.Forms.CheckBox cacheDeleteCheckBox;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.TextBox obsShowTextBox;
        private System.Windows.Forms.Button playlistPlayButton;
        private System.Windows.Forms.Button refershWaveOutDeviceButton;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.RichTextBox sysLogRichTextBox;
        private System.Windows.Forms.TextBox cacheFolderTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox playInfoTotalTimeTextBox;
        private System.Windows.Forms.Timer playTimer;
        private System.Windows.Forms.Button playlistRefershButton;
        private System.Windows.Forms.Button playedlistRefershButton;
        private System.Windows.Forms.Button playedlistExportButton;
        private System.Windows.Forms.Button playedlistClearButton;
        private System.Windows.Forms.ListView playedlistListView;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.Button idlelistImportButton;
        private System.Windows.Forms.Button idlelistUpperButton;
        private System.Windows.Forms.Button idlelistExportButton;
        private System.Windows.Forms.Button idlelistDeleteButton;
        private System.Windows.Forms.Button idlelistClearButton;
        private System.Windows.Forms.Button idlelistRefershButton;
        private System.Windows.Forms.Button idlelistAddButton;
        private System.Windows.Forms.TextBox idlelistAddTextBox;
        private System.Windows.Forms.ListView idlelistListView;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.Button blacklistImportButton;
        private System.Windows.Forms.Button blacklistExportButton;
        private System.Windows.Forms.Button blacklistDeleteButton;
        private System.Windows.Forms.Button blacklistClearButton;
        private System.Windows.Forms.Button blacklistAddButton;
        private System.Windows.Forms.TextBox blacklistAddTextBox;
        private System.Windows.Forms.ListView blacklistListView;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.RadioButton idlelistRandomRadioButton;
        private System.Windows.Forms.RadioButton idlelistSequenceRadioButton;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox idlelistCutCheckBox;
        private System.Windows.Forms.CheckBox idlelistEnabledCheckBox;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.Timer obsShowTimer;
        private System.Windows.Forms.Button cacheFolderOpenButton;
        private System.Windows.Forms.ContextMenuStrip mainContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog exportSaveFileDialog;
        private System.Windows.Forms.ContextMenuStrip playlistContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem playlistPlayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playlistDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playlistUpperToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playlistAddIdlelistToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip idlelistContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem idlelistDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem idlelistUpperToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip playedlistContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem playedlistAddIdlelistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playlistAddBlacklistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem idlelistAddBlacklistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playedlistAddBlacklistToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip blacklistContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem blacklistDeleteToolStripMenuItem;
        /// <summary>
        /// Started once with RunWorkerAsync near the end of the constructor. BackgroundWorker
        /// throws InvalidOperationException if RunWorkerAsync is called again while the worker is
        /// still busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker updateBackgroundWorker;
        public System.Windows.Forms.CheckBox isUnicoideCheckbox;
        private System.Windows.Forms.ToolStripMenuItem idlelistPlayToolStripMenuItem;
        private System.Windows.Forms.Button import163Button;
        private System.Windows.Forms.TextBox cloud163PlaylistIDTextbox;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button repeatRemoveButton;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.TextBox cutmodePayGiftPriceTextBox;
        private System.Windows.Forms.CheckBox cutmodePayGiftCheckBox;
        private System.Windows.Forms.TextBox cutmodeFreeGiftPriceTextBox;
        private System.Windows.Forms.CheckBox cutmodeFreeGiftCheckBox;
        private System.Windows.Forms.CheckBox cutmodeRMCheckBox;
        private System.Windows.Forms.CheckBox grabSongCheckBox;
        private System.Windows.Forms.Button delPlaySongButton;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button idlelistSearchButton;
        private System.Windows.Forms.TextBox idlelistSearchTextBox;
        private System.Windows.Forms.CheckBox orderlimitRMFreeCheckBox;
        private System.Windows.Forms.TextBox grammarCutTextBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox grammarPriorTextBox;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox grammarOrderTextBox;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button grammarCutButton;
        private System.Windows.Forms.Button grammarPriorButton;
        private System.Windows.Forms.Button grammarOrderButton;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox comboBoxOutputDevice;
        private System.Windows.Forms.Label label30;
        public System.Windows.Forms.TextBox hotkeyCutSongTextBox;
        private System.Windows.Forms.Button hotkeyCutSongButton;
        private System.Windows.Forms.Button hotkeyCutSongDeleteButton;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Button showGiftstatButton;
        private System.Windows.Forms.CheckBox autoStartGiftstatCheckBox;
        private System.Windows.Forms.Button hotkeyBlacklistDeleteButton;
        private System.Windows.Forms.Button hotkeyBlacklistButton;
        public System.Windows.Forms.TextBox hotkeyBlacklistTextBox;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.CheckBox grammarSplitCheckBox;
        private System.Windows.Forms.Button grammarSplitButton;
        private System.Windows.Forms.TextBox grammarSplitTextBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.RadioButton obsShowAdvanceRadioButton;
        private System.Windows.Forms.RadioButton obsShowBasicRadioButton;
        private System.Windows.Forms.Panel obsShowBasicPanel;
        private System.Windows.Forms.Panel obsShowAdvancePanel;
        private System.Windows.Forms.RichTextBox obsShowAdvanceRichTextBox;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton obsShowAdvanceOverlengthNewLineRadioButton;
        private System.Windows.Forms.RadioButton obsShowAdvanceOverlengthOmitRadioButton;
        private System.Windows.Forms.TextBox obsShowAdvanceArtistsMaxTextBox;
        private System.Windows.Forms.CheckBox obsShowAdvanceArtistsMaxCheckBox;
        private System.Windows.Forms.TextBox obsShowAdvanceTitleMaxTextBox;
        private System.Windows.Forms.CheckBox obsShowAdvanceTitleMaxCheckBox;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Button obsShowAdvanceTipButton;
        private System.Windows.Forms.TextBox obsShowAdvanceInfoMaxTextBox;
        private System.Windows.Forms.CheckBox obsShowAdvanceInfoMaxCheckBox;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox obsShowAdvanceLyricMaxTextBox;
        private System.Windows.Forms.Button importLocalButton;
        private System.Windows.Forms.TextBox obsShowAdvanceLyricMaxWordsTextBox;
        private System.Windows.Forms.CheckBox obsShowAdvanceLyricMaxCheckBox;
        private System.Windows.Forms.TextBox obsShowAdvanceNoOrderTextBox;
        private System.Windows.Forms.CheckBox obsShowAdvanceNoOrderCheckBox;
        private System.Windows.Forms.Label grammarSplitTipLabel;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.TextBox orderMaxTextBox;
        private System.Windows.Forms.CheckBox orderMaxCheckBox;
        private System.Windows.Forms.CheckBox queryBalanceCheckBox;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox advPictureBox2;
        private System.Windows.Forms.PictureBox advPictureBox3;
        private System.Windows.Forms.PictureBox advPictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel versionNameToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel qqToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton weixinToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton ExitToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton reverseToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel updateFlagToolStripLabel;
        private System.Windows.Forms.ToolStripButton updateToolStripLabel;
        private System.Windows.Forms.CheckBox backupServerCheckBox;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.RadioButton blacklistExactRadioButton;
        private System.Windows.Forms.RadioButton blacklistFuzzyRadioButton;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.RadioButton kugouSourceRadioButton;
        private System.Windows.Forms.RadioButton qqSourceRadioButton;
        private System.Windows.Forms.RadioButton neteaseSourceRadioButton;
        private System.Windows.Forms.ComboBox platformComboBox;
        private System.Windows.Forms.CheckBox onlyIdlelistCheckBox;

        /// <summary>
        /// para is read by position: index 1 holds the OBS process id and index 5 the OBS version.
        /// Shorter arrays and null or empty entries keep the defaults 0 and 1. Non-numeric text at
        /// index 1 makes int.Parse throw, and the constructor then fails. ssModel is stored as
        /// scenesModel. The order of calls matters, because later steps read state that earlier
        /// ones set.
        /// </summary>
        public ConsoleForm(object[] para, SceneSettingModel ssModel)
        {
            // Runs before anything else because every later step reads or writes the controls.
            InitializeComponent();
            scenesModel = ssModel;
            // Attaches this form's handlers to the client proxy's three events before the rest of
            // setup.
            InitClientProxy();
            initPlay();
            // The native window is given this form; the constructor keeps no field reference to
            // it.
            NotifierNativeWindow nnw = new NotifierNativeWindow(this);

            this.MaximizeBox = false;//禁用最大化按钮
            this.StartPosition = FormStartPosition.CenterScreen;//居中弹出窗口
            // Runs after InitializeComponent and initPlay, and before the debug and platform steps
            // below.
            this.initControl();

            ConsoleForm.isDebug = false;
            // Reads the isDebug key in the debug section of the ini file, with false as the
            // default.
            ConsoleForm.isDebug = Danmu.Common.ini.ReadBool(Danmu.Common.TEXT("debug"), Danmu.Common.TEXT("isDebug"), false);
            // In debug mode the platform code comes from the same ini section, with "5" as the
            // default, and initAbout runs at once. Since initAbout runs again after
            // InitPlatformRoom, it runs twice in debug mode.
            if (ConsoleForm.isDebug)
            {
                platformIndex = Danmu.Common.ini.ReadString(Danmu.Common.TEXT("debug"), Danmu.Common.TEXT("platform"), Danmu.Common.TEXT("5"));
                initAbout();
            }
            //初始化指定平台
            InitPlatformRoom();
            // Runs after InitPlatformRoom in both debug and normal mode.
            initAbout();
            //obs的pid
            if ((para.Count() > 1) && para[1] != null && !String.IsNullOrEmpty(para[1].ToString()))
            {
                obsPid = int.Parse(para[1].ToString());
            }
            // Uses Length where the pid check uses Count(); for an array both give the same size.
            // Example: para[5] = "2" sets obsVersion to 2.
            if (para.Length > 5 && para[5] != null && !String.IsNullOrEmpty(para[5].ToString()))
            {
                // If TryParse fails, obsVersion becomes 0 rather than keeping its default of 1.
                // Because 0 is not 2, that case still takes the "Music" / pluginId 3 branch below.
                int.TryParse(para[5].ToString(), out obsVersion);
            }
            // Created after isDebug is final and the OBS arguments are read; it is given this form
            // and the debug flag.
            sharedMemory = new SharedMemery(this, ConsoleForm.isDebug);
            // Starts only once sharedMemory and obsPid are set.
            this.startObsMonitorThread();
            this.updateQQNumber();
            // DoWork runs on a thread-pool thread, so the constructor goes on without waiting for
            // the update worker.
            this.updateBackgroundWorker.RunWorkerAsync();

            // Only for platform codes "5" and "51": the tip tells the user that leaving the split
            // option unchecked sets the separator to the ASCII comma and the full-width comma.
            if (ConsoleForm.platformIndex == "5" || ConsoleForm.platformIndex == "51")
            {
                this.grammarSplitTipLabel.Text = Danmu.Common.TEXT("注: 不勾选则分隔符将自动被设置为\",\"、\"，\"");
            }

            // Example: OBS version 2 gives pluginId 1003 and product "MusicStudio". Versions 1, 0
            // or any other value give pluginId 3 and product "Music".
            int pluginId = 3;
            if (obsVersion == 2)
            {
                pluginId = 1003;
            }

            // Follows the same obsVersion test as pluginId, so the product name and plugin id
            // always change together.
            string product = GalriVia.Encrypt.TEXT("Music");
            if (obsVersion == 2)
            {
                product = GalriVia.Encrypt.TEXT("MusicStudio");
            }
            // Runs last, so it gets the platform code as it stands after the debug override and
            // InitPlatformRoom, and the room id text with surrounding spaces trimmed.
            GalriVia.Agent.AgentBLL.StartAgent(ConsoleForm.platformIndex, pluginId, product, this.sysRoomIdTextBox.Text.Trim(), ConsoleForm.musicSystem.VersionName);
        }

        /// <summary>
        /// Handles four private messages sent to the window from outside. They are tested with
        /// separate ifs, but each has its own number, so at most one matches. Every message,
        /// handled or not, is then passed to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_USER + 105 = 1129 brings the window back into view and gives it focus.
            if (m.Msg == (WM_USER + 105))
            {
                if (this != null)
                {
                    this.Show();
                    this.Activate();

                    // Unless the music system reports state 2, the show message also calls
                    // SendPleaseStart on the shared memory.
                    if (musicSystem.getState() != 2)
                    {
                        sharedMemory.SendPleaseStart();
                    }
                }
            }

            // WM_USER + 106 = 1130 runs ExitSystem.
            if (m.Msg == (WM_USER + 106))
            {
                if (this != null)
                {
                    this.ExitSystem();
                }
            }

            // WM_USER + 206 = 1230 reuses the next-song button handler with a null sender and null
            // args, so that handler must not read either.
            if (m.Msg == (WM_USER + 206))
            {
                if (this != null)
                {
                    //切歌
                    this.nextSongButton_Click(null, null);
                }
            }

            // WM_USER + 207 = 1231 is handled the same way through the blacklist button handler.
            if (m.Msg == (WM_USER + 207))
            {
                if (this != null)
                {
                    //拉黑
                    this.add2BlacklistButton_Click(null, null);
                }
            }

            // Called for all messages, including the four above, so the form's default handling
            // still runs after them.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Each call adds one more handler to each of the three events; a second call would make
        /// every message, report and error run its handler twice. The constructor calls it once.
        /// </summary>
        private void InitClientProxy()
        {
            clientProxy = ClientProxy.Instance();
            clientProxy.OnMessage += new EventHandler<DanmuMessageEventArgs>(ClientProxy_OnMessage);
            clientProxy.OnReport += new EventHandler<StringMessageEventArgs>(ClientProxy_OnReport);
            clientProxy.OnError += new EventHandler<StringMessageEventArgs>(ClientProxy_OnError);
        }
        /// <summary>
        /// Ignores null args and any message that is null, empty or only whitespace; any other text
        /// goes to SetTextC.
        /// </summary>
        private void ClientProxy_OnError(object sender, StringMessageEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            string error = e.message;
            if (!string.IsNullOrWhiteSpace(error))
            {
                SetTextC(error);
            }
        }

        /// <summary>
        /// Takes the same path as the error handler, so reports and errors reach SetTextC in the
        /// same way, with nothing to mark which is which.
        /// </summary>
        private void ClientProxy_OnReport(object sender, StringMessageEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            // The local is named error but holds the report text.
            string error = e.message;
            if (!string.IsNullOrWhiteSpace(error))
            {
                SetTextC(error);
            }
        }
    }

}
