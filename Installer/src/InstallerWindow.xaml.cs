/*
 * Runs a step-by-step plugin installer window for a streaming application, shown on a tab control
 * whose page is driven only by Back and Next. At startup it picks a plugin configuration and
 * fetches the plugin and asset (soil) lists from the server. It then looks for install directories
 * from the registry, desktop shortcuts and a background scan, and keeps one chosen directory per
 * OBSType in finalDirectories. Entering page 3 saves those directories to the registry, turns the
 * checked items into an ordered list of task models, and runs them on one worker while a second
 * worker animates a weighted progress bar. The state the two workers share is the per-task target
 * and current weights keyed by task Guid.
 */
using Calabash.FindOBS;
using Calabash.Monitor.UC;
using Calabash.Net;
using GalriVia.Model.Protocol;
using CalabashDialogV2;
using CalabashService;
using GalriVia;
using Installer.BLL;
using Installer.Conf;
using Installer.Model;
using Installer.Plugins;
using Installer.Resource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Installer
{
    public partial class InstallerWindow : Window
    {
        #region 初始化

        /// <summary>
        /// Chosen by InitPluginConfig from AppConfig.Plugin_Name, and null for an unknown name. In
        /// that case RequestData and FindOBS return at once, and because httpRespModel then stays
        /// null, RefreshContent shows its data warning before it ever reads this field.
        /// </summary>
        private BaseConfig pluginConfig;
        /// <summary>
        /// Parsed server response, assigned by RequestData before its content checks. A response
        /// without a Type 1 plugin therefore still reaches RefreshContent, while a null Content or
        /// Plugin list makes it show the data warning.
        /// </summary>
        private HttpRespModel httpRespModel;
        /// <summary>
        /// The wizard step that counts. MainTab_SelectionChanged snaps the tab back to this value,
        /// so clicking a tab header cannot change pages and only the Back and Next handlers move
        /// it.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Set to true by OutputResult once a directory of that type has been accepted, so later
        /// scan hits of the same type are ignored. FindOBS clears all five flags before each scan.
        /// The full set decides when the scanner may stop early.
        /// </summary>
        private bool hasOBSC86;
        private bool hasOBSC64;
        private bool hasOBSS86;
        private bool hasOBSS64;
        private bool hasOther86;
        private bool isInstallStop;
        /// <summary>
        /// Hides the two 64-bit panels when false, and removes the 64-bit types from the stop
        /// condition in OutputResult.
        /// </summary>
        private bool is64BitOperatingSystem;
        /// <summary>
        /// The directory scanner. Its IsStop flag is shared by three places: OutputResult sets it
        /// once every needed type is found, the rescan button sets it to cancel, and UpdateOBSTip's
        /// animation loop ends when it becomes true.
        /// </summary>
        private Calabash.FindOBS.FindOBS findOBS;
        /// <summary>
        /// One directory per OBSType, written only through UpdateOBSDir. Its count enables the Next
        /// button. It is saved to the registry before installing and is the source of every plugin
        /// and asset destination path.
        /// </summary>
        private Dictionary<OBSType, string> finalDirectories;
        /// <summary>
        /// Server-supplied lists whose IsChecked flags are kept in step with the checkboxes by the
        /// click handlers; AddPluginTask and AddSoilTask read those flags to decide what to
        /// install.
        /// </summary>
        private List<PluginModel> pluginItems;
        private List<SoilModel> soilItems;

        /// <summary>
        /// Per-family folders under the application data folder, created in InitVariable; they are
        /// used as plugin destinations only when pluginConfig.IsNewInstallPath is set.
        /// </summary>
        private string obscInstallPath = "";
        private string obssInstallPath = "";

        /// <summary>
        /// The order matters here: Init must create findOBS, finalDirectories and the pluginConfig
        /// before FindOBS uses them. RequestData returns only after its HTTP calls finish, so the
        /// window is built with the server data already in place for Window_Loaded's
        /// RefreshContent.
        /// </summary>
        public InstallerWindow()
        {
            InitializeComponent();
            Init();
            RequestData();
            FindOBS(false);
            // Runs on a background worker, so the window does not wait for the contact lookup.
            UpdateQQNumber();
        }

        private void Init()
        {
            InitPluginConfig();
            InitVariable();

        }

        /// <summary>
        /// Maps the configured plugin name to its configuration subclass; that subclass supplies
        /// the URLs, version, supported families and install-path mode used elsewhere.
        /// </summary>
        private void InitPluginConfig()
        {
            switch (AppConfig.Plugin_Name)
            {
                case PluginName.EMOJIGAME: pluginConfig = new EmojiGameConfig(); break;
                case PluginName.REPLAY: pluginConfig = new ReplayConfig(); break;
                case PluginName.GIFTSHOW: pluginConfig = new GiftShowConfig(); break;
                case PluginName.AVATAR: pluginConfig = new AvatarConfig(); break;
                case PluginName.BGM: pluginConfig = new BGMConfig(); break;
                case PluginName.ZIMU: pluginConfig = new ZimuConfig(); break;
                case PluginName.MUSIC: pluginConfig = new MusicConfig(); break;
                default: pluginConfig = null; break;
            }
        }

        /// <summary>
        /// Prepares everything the later steps rely on: the app-data destination folders, the
        /// scanner and its search roots, the directory map, the message pool and throttle clock,
        /// the dictionaries of the delegate-based task system, and the download folder.
        /// </summary>
        private void InitVariable()
        {
            is64BitOperatingSystem = PCInfoBLL.Is64BitOperatingSystem();
            //新的插件安装目录
            obscInstallPath = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSC"));
            obssInstallPath = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSS"));
            DirectoryBLL.CreateFolder(obscInstallPath);
            DirectoryBLL.CreateFolder(obssInstallPath);

            // The scanner starts from the default directories plus the working directories of
            // desktop shortcuts, so an install that a shortcut points to can be found without a
            // full search.
            findOBS = new Calabash.FindOBS.FindOBS();
            findOBS.DefaultDirectory = OBSBLL.DefaultDirectory;
            findOBS.DefaultDirectory.AddRange(GetOBSLnkDirectory());
            // The scanner reports from its worker thread; both callbacks go through methods that
            // marshal onto the UI dispatcher before touching controls.
            findOBS.OnProgressChanged = (e) =>
            {
                OutputProgress(e);
            };
            findOBS.OnDirectoyFinded = (e) => { OutputResult(e); };

            finalDirectories = new Dictionary<OBSType, string>();

            // These fields are declared near the bottom of the class; they are initialized here
            // because ShowInstallMessage and AddTask use them from the first call.
            messagePool = new MessageModel();
            showMessageTime = DateTimeBLL.CurrentMillisStamp();

            _tasks = new Dictionary<SyncBusinessTask, int>();
            _tempTasks = new Dictionary<SyncBusinessTask, int>();
            _keys = new HashSet<SyncBusinessTask>();

            DirectoryBLL.CreateFolder(AppConfig.DOWNLOAD_PATH);
        }

        /// <summary>
        /// 请求插件下载数据
        /// </summary>
        private void RequestData()
        {
            // Every early return below leaves the server data partly or wholly missing;
            // RefreshContent is where that gets reported to the user.
            if (pluginConfig == null)
            {
                return;
            }
            // Asks the query URL for data matching the plugin's version, for example version "1.2"
            // gives QueryURL + "?v=1.2".
            string ugUrlParams = "?v={0}";
            string ugParams = string.Format(ugUrlParams, pluginConfig.PluginVersion);
            string defaultStr = ServiceBLL.GetHttpRequestData(pluginConfig.QueryURL + ugParams, 3);
            if (string.IsNullOrEmpty(defaultStr))
            {
                return;
            }

            httpRespModel = SerializeJson<HttpRespModel>.Instance(defaultStr);
            if (httpRespModel == null)
            {
                return;
            }

            if (httpRespModel.Content == null || httpRespModel.Content.Plugin == null)
            {
                return;
            }
            // The plugin with Type 1 is the main plugin. Its version builds the second request,
            // and RefreshContent later forces it to be checked.
            PluginModel mainPlugin = httpRespModel.Content.Plugin.Find(x => x.Type == 1);
            if (mainPlugin == null)
            {
                return;
            }
            string pluginVersion = mainPlugin.Version;
            string versionParams = string.Format("?v={0}", pluginVersion);
            string originParams = string.Format("&o={0}", (int)AppConfig.Origin_Type);
            // Maps the OS name to a code by substring, testing in this order: Windows 7 gives 1,
            // Windows 8 gives 2, Windows 10 gives 3, and any other name keeps 0.
            int systemType = 0;
            string osName = OSVersionBLL.Name;
            if (osName.Contains(Encrypt.TEXT("Windows 7")))
            {
                systemType = 1;
            }
            else if (osName.Contains(Encrypt.TEXT("Windows 8")))
            {
                systemType = 2;
            }
            else if (osName.Contains(Encrypt.TEXT("Windows 10")))
            {
                systemType = 3;
            }
            string sParams = string.Format("&s={0}", systemType);
            // Builds the second request, for example main version "2.0", origin 1 and Windows 8
            // give SendURL + "?v=2.0&o=1&s=2".
            string loadURL = pluginConfig.SendURL + versionParams + originParams + sParams;
            defaultStr = ServiceBLL.GetHttpRequestData(loadURL, 3);
        }

        /// <summary>
        /// Fills the static Contact.qqNumber and Contact.qqLink fields on a worker thread. The
        /// completion handler runs on the UI thread that started the worker, so it can set the text
        /// block directly. QQTextBlock's click handler later reads qqLink.
        /// </summary>
        private void UpdateQQNumber()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (v1, v2) =>
            {
                Contact.qqNumber = Contact.HttpGetConnectToServerForQQ(Encrypt.TEXT("http://www.obs-tools.example/qq.php?key=1"));
                Contact.qqLink = Contact.HttpGetConnectToServerForQQ(Encrypt.TEXT("http://www.obs-tools.example/qq.php?key=2"));
            };
            worker.RunWorkerCompleted += (v2, v3) =>
            {
                QQTextBlock.Text = Encrypt.TEXT("QQ交流群: ") + Contact.qqNumber;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Collects the working directory of every desktop shortcut whose file name ends in ".lnk"
        /// and contains "OBS" in any letter case. The working directory is used rather than the
        /// target. For example, a shortcut named "obs studio.lnk" contributes its working-directory
        /// folder. It returns an empty list when the desktop has no files.
        /// </summary>
        private List<string> GetOBSLnkDirectory()
        {
            List<string> obsPaths = new List<string>();
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            var files = FileIO.ListSubFiles(desktopPath);
            if (files == null || files.Length == 0)
            {
                return obsPaths;
            }

            foreach (FileInfo subFile in files)
            {
                // EndsWith with no comparison argument is case- and culture-sensitive, so only a
                // lower-case ".lnk" suffix passes; the name match on the next test ignores case.
                if (!subFile.Name.EndsWith(Encrypt.TEXT(".lnk")))
                {
                    continue;
                }

                if (subFile.Name.IndexOf(Encrypt.TEXT("OBS"), StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }

                Console.WriteLine(subFile.Name);

                // A COM object is created from this CLSID for each shortcut. Its CreateShortcut
                // reads the existing .lnk file as an IWshShortcut, which exposes TargetPath and
                // WorkingDirectory.
                Type shellType = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                dynamic shell = Activator.CreateInstance(shellType);
                IWshRuntimeLibrary.IWshShortcut lnk = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(subFile.FullName);
                Console.WriteLine(lnk.TargetPath);
                Console.WriteLine(lnk.WorkingDirectory);
                obsPaths.Add(lnk.WorkingDirectory);
            }
            return obsPaths;
        }

        /// <summary>
        /// Runs after the window has a native handle, which DeleteAltMenuWindow_SourceInitialized
        /// needs; it also builds the page content from the data RequestData fetched in the
        /// constructor.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            long s = DateTimeBLL.CurrentMillisStamp();
            bool isInstall_VC2013 = false;
            bool isInstall_VC2015 = false;
            bool isInstall_VC2017 = false;
            long o = DateTimeBLL.CurrentMillisStamp();
            Console.WriteLine("---------------------{0}ms  isInstall_VC2013:{1}  isInstall_VC2015:{2}  isInstall_VC2017:{3}", o - s, isInstall_VC2013, isInstall_VC2015, isInstall_VC2017);
            // WindowInteropHelper.Handle is zero until the window's source exists, so this call
            // must stay in Loaded or later.
            DeleteAltMenuWindow_SourceInitialized(this);
            // Tab presses are swallowed for the whole window, so keyboard focus cannot wander onto
            // controls on other tab pages.
            this.KeyDown += new KeyEventHandler(Tab_KeyDown);

            ProcessTextBlock.Visibility = Visibility.Hidden;
            // RefreshContent formats several text blocks in place, using their current text as the
            // format string, so it must run only once per window.
            RefreshContent();
        }
        #endregion

        #region 公共事件

        //内容标题栏拖动事件
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is no longer pressed at the time of the call;
            // the exception is logged instead of being allowed to end the app.
            try
            {
                DragMove();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.Unknown);
            }
        }

        private void MainTab_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("MouseLeftButtonDown:" + MainTab.SelectedIndex);
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Console.WriteLine("SelectionChanged:" + MainTab.SelectedValue);
            Console.WriteLine("SelectionChanged:" + MainTab.SelectedIndex);

            // Reverts any selection that did not come from changing currentIndex first. Setting
            // SelectedIndex here raises this event again, and that second call then matches and
            // stops.
            if (MainTab.SelectedIndex != currentIndex)
            {
                MainTab.SelectedIndex = currentIndex;
            }
        }

        private void MessageTextBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the wheel event handled keeps the message box from scrolling with the wheel;
            // ShowInstallMessage scrolls it to the end itself.
            e.Handled = true;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Deferred through the dispatcher so the confirmation dialog opens after the click
            // finishes; the window closes only when the dialog returns OK.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                var dialog = new DialogQuestion().DialogTitle(Encrypt.TEXT("退出")).Question(Encrypt.TEXT("确定退出吗？"));
                dialog.ShowDialog();
                if (dialog.returnValue == DialogQuestion.DialogReturn.OK)
                    Close();
            }));
        }

        /// <summary>
        /// Empties the window's system menu by removing every item, counting down from the last
        /// index. Counting down means each removal does not shift the indexes still to be visited.
        /// </summary>
        internal static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var sysMenu = WindowCtrl.GetSystemMenu(hwnd, 0);
            int n = WindowCtrl.GetMenuItemCount(sysMenu);
            for (int i = n - 1; i >= 0; --i)
                WindowCtrl.RemoveMenu(sysMenu, i, 1026);
        }

        private void Tab_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region 前进后退

        //公共返回按钮事件
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // currentIndex is changed before SelectedIndex, so the SelectionChanged guard sees the
            // two values match and lets the move through.
            currentIndex--;
            MainTab.SelectedIndex--;
        }

        //公共前进按钮事件
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the directory page's Next button is checked here. When the install completion
            // handler calls this method with a null sender, it skips these checks and simply moves
            // forward.
            if (sender == OBSNextButton)
            {
                // Nothing can be installed without at least one directory, since every copy
                // destination is derived from finalDirectories.
                if (finalDirectories.Count == 0)
                {
                    DialogWarning warning = new DialogWarning();
                    warning.DialogTitle(Encrypt.TEXT("警告"));
                    warning.Message(Encrypt.TEXT("未发现OBS安装路径，请重新定位OBS路径后继续下一步！")).ShowDialog();
                    return;
                }

                // Refuses to continue while any of these process names is running, because the
                // install copies files into the folders those programs use.
                if (SysCtrl.IsProcessRunning(Encrypt.TEXT("OBS"))
                    || SysCtrl.IsProcessRunning(Encrypt.TEXT("obs32"))
                    || SysCtrl.IsProcessRunning(Encrypt.TEXT("obs64"))
                    || SysCtrl.IsProcessRunning(Encrypt.TEXT("Haibo"))
                    || SysCtrl.IsProcessRunning(Encrypt.TEXT("PandaTool")))
                {
                    DialogWarning warning = new DialogWarning();
                    warning.DialogTitle(Encrypt.TEXT("警告"));
                    warning.Message(Encrypt.TEXT("OBS正在运行，请关闭OBS后继续下一步！")).ShowDialog();
                    return;
                }
            }

            currentIndex++;
            MainTab.SelectedIndex++;

            // Reaching page 3 starts the install. The directories are written to the registry
            // first, and then the task list is built and run. The completion handler's later Next
            // call moves to page 4, so this branch does not run again.
            if (MainTab.SelectedIndex == 3)
            {
                ResetRegistryEnvironment();
                StartBusinessTask();

            }
        }

        /// <summary>
        /// One button both starts and cancels a rescan, choosing by its current caption. Cancelling
        /// only raises IsStop; the FindOBS completion handler then puts the caption back and
        /// re-enables the page.
        /// </summary>
        private void ReFindButton_Click(object sender, RoutedEventArgs e)
        {
            string content = OBSReFindButton.Content as string;
            if (content.Equals("重新扫描"))
            {
                OBSReFindButton.Content = Encrypt.TEXT("取消扫描");
                //执行扫描
                UpdateOBSTip();
                FindOBS(true);
            }
            else
            {
                OBSReFindButton.Content = Encrypt.TEXT("重新扫描");
                //取消扫描
                findOBS.IsStop = true;
            }
        }

        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region 内容事件

        /// <summary>
        /// 打开浏览器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link's Tag holds the URL. If the default browser cannot be opened, the URL is
            // shown in an error dialog so the user can copy it by hand.
            if (WebTextBlock.Tag != null)
            {
                string url = WebTextBlock.Tag.ToString();
                try
                {
                    Contact.OpenSiteByDefaultBrowser(url);
                }
                catch (Exception excep)
                {
                    Log.Write(excep, Log.LogType.Error);
                    var error = new DialogError(0, Encrypt.TEXT("打开默认浏览器失败, 请手动打开链接") + url, null);
                    error.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Reads the default HTTP handler's command line from HKEY_CLASSES_ROOT and launches that
        /// executable with the contact link. Any failure, such as a missing key making OpenSubKey
        /// return null, ends in the catch and shows the link to add by hand.
        /// </summary>
        private void QQTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string url = Contact.qqLink;

                RegistryKey clsRoot = Registry.ClassesRoot.OpenSubKey(Encrypt.TEXT("http\\shell\\open\\command\\"));
                string bro = clsRoot.GetValue("").ToString();
                // Takes the command line up to and including ".exe". For the quoted form
                // "\"C:\\B\\b.exe\" %1", ".exe" is at index 7, so a length of 12 keeps the closing
                // quote, and Substring(1, 10) gives the bare path C:\B\b.exe for the existence
                // check.
                string browser = bro.Substring(0, bro.ToLower().IndexOf(Encrypt.TEXT(".exe")) + 4);
                if (bro.StartsWith("\""))
                    browser = bro.Substring(0, bro.ToLower().IndexOf(Encrypt.TEXT(".exe")) + 5);

                if (File.Exists(bro.Substring(1, bro.ToLower().IndexOf(Encrypt.TEXT(".exe")) + 3)))
                    System.Diagnostics.Process.Start(browser, url);
                else
                {
                    var error = new DialogError(0, Encrypt.TEXT("打开默认浏览器失败, 请手动打开链接") + url, null);
                    error.ShowDialog();

                }
            }
            catch (Exception excep)
            {
                Log.Write(excep, Log.LogType.Error);
                var error = new DialogError(0, Encrypt.TEXT("自动打开QQ群失败，请手动添加群") + Contact.qqLink, null);
                error.ShowDialog();
            }
        }

        #endregion

        #region 准备安装界面

        /// <summary>
        /// Animates the scanning caption every 150 ms until the scanner's IsStop flag is set. Each
        /// frame adds 0 to 3 dots and cycles with process = (process + 1) % 4, so the frames run
        /// "", ". ", ". . ", ". . . ", and then start again.
        /// </summary>
        private void UpdateOBSTip()
        {
            var worker = new BackgroundWorker();
            int process = 0;
            int maxProcess = 4;
            worker.DoWork += (v1, e1) =>
            {
                string suffix;
                do
                {
                    suffix = "";
                    for (int i = 0; i < process; i++)
                    {
                        suffix += ". ";
                    }

                    process = (process + 1) % maxProcess;

                    // The loop runs on a worker thread, so each caption update is posted to the UI
                    // dispatcher.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        OBSTipTextBlock.Text = string.Format(Encrypt.TEXT("正在扫描中{0}"), suffix);
                    }));
                    Thread.Sleep(150);
                } while (!findOBS.IsStop);
            };
            worker.RunWorkerAsync();
        }

        //刷新安装内容
        private void RefreshContent()
        {
            // Missing or empty server data disables the ready page's Next button and warns the
            // user, so no install can start without a plugin list.
            if (httpRespModel == null || httpRespModel.Content == null || httpRespModel.Content.Plugin == null || httpRespModel.Content.Plugin.Count == 0)
            {
                ReadyNextButton.IsEnabled = false;
                DialogWarning warning = new DialogWarning();
                warning.DialogTitle(Encrypt.TEXT("警告"));
                warning.Message(Encrypt.TEXT("数据异常，请检查您的网络连接并重新运行插件安装包！")).ShowDialog();
                return;
            }

            // The classic and extra panels follow IsSupportOBSC, and the studio panels follow
            // IsSupportOBSS; the 64-bit variants also need a 64-bit OS.
            OBSC86Panel.Visibility = pluginConfig.IsSupportOBSC ? Visibility.Visible : Visibility.Collapsed;
            OBSC64Panel.Visibility = pluginConfig.IsSupportOBSC && is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            OBSS86Panel.Visibility = pluginConfig.IsSupportOBSS ? Visibility.Visible : Visibility.Collapsed;
            OBSS64Panel.Visibility = pluginConfig.IsSupportOBSS && is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            Other86Panel.Visibility = pluginConfig.IsSupportOBSC ? Visibility.Visible : Visibility.Collapsed;

            string txt = IntroduceTextBlock.Text;
            // The XAML text acts as a format template with a {0} placeholder for the server title;
            // after this line the placeholder is gone, which is why the method runs only once.
            IntroduceTextBlock.Text = string.Format(txt, httpRespModel.Title);
            pluginItems = httpRespModel.Content.Plugin;
            soilItems = httpRespModel.Content.Soil;

            PluginPanel.Children.Clear();
            SoilPanel.Children.Clear();

            // Each asset checkbox starts unchecked with Reference 0. Reference then counts the
            // checked plugins that require the asset plus the user's own check, and the plugin and
            // asset click handlers keep it up to date.
            foreach (SoilModel soilItem in soilItems)
            {
                CheckBoxSoil checkbox = new CheckBoxSoil();
                checkbox.Id = soilItem.Id;
                checkbox.Alias = soilItem.Alias;
                checkbox.Dir = soilItem.Dir;
                checkbox.Download = soilItem.Download;
                checkbox.Reference = 0;

                // Size arrives in bytes and is shown in megabytes with two decimals, for example
                // 5242880 bytes gives "5.00M".
                double size = soilItem.Size / 1024d / 1024d;
                string sizeStr = size.ToString("0.00");
                WrapPanel wrapPanel = new WrapPanel();
                TextBlock tbAlias = new TextBlock
                {
                    Width = 220,
                    Text = soilItem.Alias
                };
                TextBlock tbVersion = new TextBlock
                {
                    Width = 80,
                    Text = soilItem.Version
                };
                TextBlock tbSize = new TextBlock
                {
                    Width = 80,
                    Text = sizeStr + "M"
                };
                wrapPanel.Children.Add(tbAlias);
                wrapPanel.Children.Add(tbVersion);
                wrapPanel.Children.Add(tbSize);

                checkbox.Content = wrapPanel;
                checkbox.IsChecked = false;
                checkbox.Click += OnSoilItemClick;
                SoilPanel.Children.Add(checkbox);
            }

            foreach (PluginModel pluginItem in pluginItems)
            {
                CheckBoxPlugin checkbox = new CheckBoxPlugin();
                checkbox.Id = pluginItem.Id;
                checkbox.Alias = pluginItem.Alias;
                checkbox.Dir = pluginItem.Dir;
                checkbox.Download = pluginItem.Download;
                checkbox.SoilList = pluginItem.SoilList;

                string sizeStr = (pluginItem.Size / 1024d / 1024d).ToString("0.00");
                WrapPanel wrapPanel = new WrapPanel();
                TextBlock tbAlias = new TextBlock
                {
                    Width = 220,
                    Text = pluginItem.Alias
                };
                TextBlock tbVersion = new TextBlock
                {
                    Width = 80,
                    Text = pluginItem.Version
                };
                TextBlock tbSize = new TextBlock
                {
                    Width = 80,
                    Text = sizeStr + "M"
                };
                wrapPanel.Children.Add(tbAlias);
                wrapPanel.Children.Add(tbVersion);
                wrapPanel.Children.Add(tbSize);

                checkbox.Content = wrapPanel;
                // The main plugin (Type 1) is checked and disabled so it is always installed, and
                // other plugins start unchecked. The chained assignment keeps the model's
                // IsChecked the same as the checkbox.
                checkbox.IsChecked = pluginItem.IsChecked = pluginItem.Type == 1;
                checkbox.IsEnabled = pluginItem.Type != 1;
                checkbox.Click += OnPluginItemClick;
                PluginPanel.Children.Add(checkbox);

                // The main plugin is pre-checked without a click event, so its required assets are
                // marked here instead of in OnPluginItemClick. The asset panel is built first so
                // those checkboxes already exist.
                if (pluginItem.Type == 1)
                {
                    InitSoilItem(pluginItem.SoilList);
                }
            }

            // FirstOrDefault on the dictionary gives a default pair with a null Value when the
            // type is absent, hence the fallback to an empty string.
            OBSCLocation86TextBox.Text = finalDirectories.FirstOrDefault(x => x.Key == OBSType.xOBSC86).Value ?? "";
            OBSCLocation64TextBox.Text = finalDirectories.FirstOrDefault(x => x.Key == OBSType.xOBSC64).Value ?? "";
            OBSSLocation86TextBox.Text = finalDirectories.FirstOrDefault(x => x.Key == OBSType.xOBSS86).Value ?? "";
            OBSSLocation64TextBox.Text = finalDirectories.FirstOrDefault(x => x.Key == OBSType.xOBSS64).Value ?? "";
            OtherLocation86TextBox.Text = finalDirectories.FirstOrDefault(x => x.Key == OBSType.xOther86).Value ?? "";

            // Scan results may have arrived before this point, so the Next button reflects
            // whatever directories are already known.
            OBSNextButton.IsEnabled = finalDirectories.Count != 0;
            // The configured source name fills the {0} placeholder in three install-page texts; a
            // missing name gives an empty string.
            var sources = string.IsNullOrEmpty(pluginConfig.AddSource) ? "" : pluginConfig.AddSource;
            InstallContentTextBlock.Text = string.Format(InstallContentTextBlock.Text, sources);
            InstallTipTextBlock.Text = string.Format(InstallTipTextBlock.Text, sources);
            InstallUsageTextBlock.Text = string.Format(InstallUsageTextBlock.Text, sources);
        }

        /// <summary>
        /// For each asset required by the main plugin, finds the matching checkbox, adds one
        /// reference and checks it. Relevant == 2 also disables the box so it cannot be unchecked.
        /// </summary>
        private void InitSoilItem(List<RelevantModel> majorSoil)
        {
            if (majorSoil == null || majorSoil.Count == 0)
            {
                return;
            }

            foreach (RelevantModel soil in majorSoil)
            {
                // Every SoilPanel child is a CheckBoxSoil built by RefreshContent, and every
                // checkbox Id has a matching entry in soilItems; the cast and Find below depend on
                // both.
                foreach (object child in SoilPanel.Children)
                {
                    CheckBoxSoil checkBox = child as CheckBoxSoil;
                    if (checkBox.Id.Equals(soil.Id))
                    {
                        checkBox.Reference += 1;
                        checkBox.IsChecked = true;
                        checkBox.IsEnabled = soil.Relevant != 2;
                    }

                    // Copies every checkbox's state back to its model on each pass, so soilItems
                    // matches the panel even for boxes this asset did not touch.
                    soilItems.Find(x => x.Id.Equals(checkBox.Id)).IsChecked = checkBox.IsChecked == true;
                }
            }
        }

        /// <summary>
        /// Keeps a reference count on each asset a plugin requires. For example, asset S needed by
        /// plugins A and B goes to 1 when A is checked and 2 when B is checked. Unchecking A leaves
        /// 1 with S still checked, and unchecking B drops it to 0, which unchecks S and re-enables
        /// it.
        /// </summary>
        private void OnPluginItemClick(object sender, RoutedEventArgs e)
        {
            // Records the plugin's new state in its model first, because AddPluginTask reads
            // pluginItems, not the checkboxes.
            bool isChecked = (sender as CheckBoxModel).IsChecked == true;
            var pluginId = (sender as CheckBoxModel).Id;
            pluginItems.Find(x => x.Id.Equals(pluginId)).IsChecked = isChecked;

            List<RelevantModel> majorSoil = (sender as CheckBoxPlugin).SoilList;
            if (majorSoil == null || majorSoil.Count == 0)
            {
                return;
            }

            foreach (RelevantModel soil in majorSoil)
            {
                foreach (object child in SoilPanel.Children)
                {
                    CheckBoxSoil checkBox = child as CheckBoxSoil;
                    if (checkBox.Id.Equals(soil.Id))
                    {
                        if (isChecked)
                        {
                            checkBox.Reference += 1;
                            checkBox.IsChecked = true;
                            // A required asset (Relevant == 2) stays locked while checked through
                            // a plugin; it is only re-enabled when its reference count falls to
                            // zero.
                            if (soil.Relevant == 2)
                            {
                                checkBox.IsEnabled = false;
                            }
                        }
                        else
                        {
                            checkBox.Reference -= 1;
                            checkBox.IsChecked = checkBox.Reference > 0;
                            if (checkBox.Reference <= 0)
                            {
                                checkBox.IsEnabled = true;
                            }
                        }

                        soilItems.Find(x => x.Id.Equals(checkBox.Id)).IsChecked = checkBox.IsChecked == true;
                    }
                }
            }
        }

        /// <summary>
        /// A manual click adds or removes the user's own reference. For example, checking an asset
        /// no plugin needs moves Reference from 0 to 1, and the model's IsChecked follows the box.
        /// </summary>
        private void OnSoilItemClick(object sender, RoutedEventArgs e)
        {
            bool isAdd = (sender as CheckBoxSoil).IsChecked == true;
            int addValue = isAdd ? 1 : -1;
            (sender as CheckBoxSoil).Reference += addValue;
            soilItems.Find(x => x.Id.Equals((sender as CheckBoxSoil).Id)).IsChecked = isAdd;
        }

        /// <summary>
        /// Rebuilds the directory list from scratch. It clears the flags, the text boxes and
        /// finalDirectories, which also drops any manual choices, and locks the page. A worker then
        /// reads the saved registry paths and runs the scanner; isFull is passed straight to
        /// findOBS.Start.
        /// </summary>
        private void FindOBS(bool isFull)
        {
            if (pluginConfig == null)
            {
                return;
            }

            hasOBSC86 = false;
            hasOBSC64 = false;
            hasOBSS86 = false;
            hasOBSS64 = false;
            hasOther86 = false;

            OBSCLocation86TextBox.Text = "";
            OBSCLocation64TextBox.Text = "";
            OBSSLocation86TextBox.Text = "";
            OBSSLocation64TextBox.Text = "";
            OtherLocation86TextBox.Text = "";

            OBSLocationPanel.IsEnabled = false;
            OBSBackButton.IsEnabled = false;
            OBSNextButton.IsEnabled = false;
            OBSTipTextBlock.Visibility = Visibility.Visible;
            finalDirectories.Clear();

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (v1, e1) =>
            {
                // Registry hits are queued to the dispatcher before any scan hit, so a saved
                // directory is the first one accepted for its type and takes priority over scan
                // results.
                ReadRegistryEnvironment();
                findOBS.Start(isFull);
            };
            worker.RunWorkerCompleted += (v2, e2) =>
            {
                // This is posted behind the OutputResult updates already queued at the same
                // priority. Those updates therefore run first, and the Next button's check sees
                // the final directory count.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    OBSLocationPanel.IsEnabled = true;
                    OBSBackButton.IsEnabled = true;
                    OBSNextButton.IsEnabled = finalDirectories.Count != 0;
                    OBSReFindButton.Content = Encrypt.TEXT("重新扫描");
                    OBSTipTextBlock.Visibility = Visibility.Hidden;
                }));
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the value names that ResetRegistryEnvironment writes and reports each stored path
        /// that still exists as a directory, going through OutputResult like a scan hit.
        /// </summary>
        private void ReadRegistryEnvironment()
        {
            string registryPath = Encrypt.TEXT(@"HKEY_CURRENT_USER\Software\Calabash\Common");
            Dictionary<string, OBSType> registData = new Dictionary<string, OBSType>();
            {
                registData.Add(Encrypt.TEXT("OBSPath_x86"), OBSType.xOBSC86);
                registData.Add(Encrypt.TEXT("OBSPath_x64"), OBSType.xOBSC64);
                registData.Add(Encrypt.TEXT("OBSSPath_x86"), OBSType.xOBSS86);
                registData.Add(Encrypt.TEXT("OBSSPath_x64"), OBSType.xOBSS64);
                registData.Add(Encrypt.TEXT("ExpandPath_x86"), OBSType.xOther86);
            }
            foreach (KeyValuePair<string, OBSType> pair in registData)
            {
                string value = Registry.GetValue(registryPath, pair.Key, null) as string;
                if (!string.IsNullOrEmpty(value))
                {
                    if (DirectoryBLL.DirectoryExsits(value))
                    {
                        OutputResult(new FindedDirectory(value, pair.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Shows the path the scanner is currently examining; it is called from the scanner's
        /// thread, hence the dispatcher post.
        /// </summary>
        private void OutputProgress(string path)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                ProcessTextBlock.Text = path;
            }));
        }

        /// <summary>
        /// Accepts the first directory reported for each type the configuration supports and
        /// ignores the rest. It then stops the scan once every needed type is found. For example,
        /// on a 64-bit OS with only classic support, the scan stops after xOBSC86, xOBSC64 and
        /// xOther86 are all set.
        /// </summary>
        private void OutputResult(FindedDirectory findedDirectory)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                switch (findedDirectory.type)
                {
                    case OBSType.xOBSC86:
                        if (!hasOBSC86 && pluginConfig.IsSupportOBSC)
                        {
                            OBSCLocation86TextBox.Text = findedDirectory.path;
                            UpdateOBSDir(findedDirectory.type, findedDirectory.path);
                            hasOBSC86 = true;
                        };
                        break;
                    case OBSType.xOBSC64:
                        if (!hasOBSC64 && pluginConfig.IsSupportOBSC)
                        {
                            OBSCLocation64TextBox.Text = findedDirectory.path;
                            UpdateOBSDir(findedDirectory.type, findedDirectory.path);
                            hasOBSC64 = true;
                        }
                        break;
                    case OBSType.xOBSS86:
                        if (!hasOBSS86 && pluginConfig.IsSupportOBSS)
                        {
                            OBSSLocation86TextBox.Text = findedDirectory.path;
                            UpdateOBSDir(findedDirectory.type, findedDirectory.path);
                            hasOBSS86 = true;
                        }
                        break;
                    case OBSType.xOBSS64:
                        if (!hasOBSS64 && pluginConfig.IsSupportOBSS)
                        {
                            OBSSLocation64TextBox.Text = findedDirectory.path;
                            UpdateOBSDir(findedDirectory.type, findedDirectory.path);
                            hasOBSS64 = true;
                        }
                        break;
                    case OBSType.xOther86:
                        if (!hasOther86 && pluginConfig.IsSupportOBSC)
                        {
                            OtherLocation86TextBox.Text = findedDirectory.path;
                            UpdateOBSDir(findedDirectory.type, findedDirectory.path);
                            hasOther86 = true;
                        }
                        break;
                }

                // When neither family is supported, none of these branches match, so the scan
                // always runs until it ends by itself or is cancelled.
                if (is64BitOperatingSystem)
                {
                    if (pluginConfig.IsSupportOBSC && pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSC86 && hasOBSC64 && hasOther86 && hasOBSS86 && hasOBSS64)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                    else if (pluginConfig.IsSupportOBSC && !pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSC86 && hasOBSC64 && hasOther86)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                    else if (!pluginConfig.IsSupportOBSC && pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSS86 && hasOBSS64)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                }
                else
                {
                    if (pluginConfig.IsSupportOBSC && pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSC86 && hasOther86 && hasOBSS86)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                    else if (pluginConfig.IsSupportOBSC && !pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSC86 && hasOther86)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                    else if (!pluginConfig.IsSupportOBSC && pluginConfig.IsSupportOBSS)
                    {
                        if (hasOBSS86)
                        {
                            findOBS.IsStop = true;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Checks a manually chosen folder in this order. A cancelled or unchanged choice returns
        /// silently, a folder already used for another type is refused, and the folder must contain
        /// OBS.exe. Only then is it stored in finalDirectories and the Next button enabled.
        /// </summary>
        private void OBSCLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string beforePath = OBSCLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(beforePath);
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            if (selectedPath.Equals(beforePath))
            {
                return;
            }
            if (isExistPath(selectedPath))
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }
            // The text is trimmed only when stored; the earlier equality and duplicate checks use
            // the path exactly as the browser returned it.
            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSCLocation86TextBox.Text = selectedPath.Trim();
                UpdateOBSDir(OBSType.xOBSC86, selectedPath.Trim());
                OBSNextButton.IsEnabled = true;
            }
            else
            {
                var warning = new DialogWarning();
                warning.DialogTitle(Encrypt.TEXT("手动选择文件夹"));
                warning.Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效"));
                warning.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the folder shown in the text box, or tells the user that no 32-bit classic install
        /// is known when the box is empty.
        /// </summary>
        private void OpenOBSCLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSCLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("打开文件夹失败, 未发现32位OBS")).ShowDialog();
            }
        }

        /// <summary>
        /// Same checks as the 32-bit classic picker, for the xOBSC64 slot.
        /// </summary>
        private void OBSCLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string beforePath = OBSCLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(beforePath);
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            if (selectedPath.Equals(beforePath))
            {
                return;
            }
            if (isExistPath(selectedPath))
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }

            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSCLocation64TextBox.Text = selectedPath.Trim();
                UpdateOBSDir(OBSType.xOBSC64, selectedPath.Trim());
                OBSNextButton.IsEnabled = true;
            }
            else
            {
                var warning = new DialogWarning();
                warning.DialogTitle(Encrypt.TEXT("手动选择文件夹"));
                warning.Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效"));
                warning.ShowDialog();
            }
        }

        /// <summary>
        /// Same as the 32-bit opener, but for the 64-bit classic text box.
        /// </summary>
        private void OpenOBSCLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSCLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("打开文件夹失败, 未发现64位OBS")).ShowDialog();
            }
        }

        /// <summary>
        /// A studio folder must be the bin folder that contains obs32.exe, for example
        /// obs-studio\bin\32bit. The install path code later climbs two parents from here to reach
        /// the studio root.
        /// </summary>
        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string beforePath = OBSSLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(beforePath);
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            if (selectedPath.Equals(beforePath))
            {
                return;
            }
            if (isExistPath(selectedPath))
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }

            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("obs32.exe"))))
            {
                OBSSLocation86TextBox.Text = selectedPath.Trim();
                UpdateOBSDir(OBSType.xOBSS86, selectedPath.Trim());
                OBSNextButton.IsEnabled = true;
            }
            else
            {
                var warning = new DialogWarning();
                warning.DialogTitle(Encrypt.TEXT("手动选择文件夹"));
                warning.Message(Encrypt.TEXT("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径"));
                warning.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the stored 32-bit studio bin folder, or reports that none is known.
        /// </summary>
        private void OpenOBSSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("打开文件夹失败, 未发现32位OBS Studio")).ShowDialog();
            }
        }

        /// <summary>
        /// The 64-bit studio slot needs the bin folder that contains obs64.exe; the same two-level
        /// climb is applied to it later.
        /// </summary>
        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string beforePath = OBSSLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(beforePath);
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            if (selectedPath.Equals(beforePath))
            {
                return;
            }
            if (isExistPath(selectedPath))
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }

            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("obs64.exe"))))
            {
                OBSSLocation64TextBox.Text = selectedPath.Trim();
                UpdateOBSDir(OBSType.xOBSS64, selectedPath.Trim());
                OBSNextButton.IsEnabled = true;
            }
            else
            {
                var warning = new DialogWarning();
                warning.DialogTitle(Encrypt.TEXT("手动选择文件夹"));
                warning.Message(Encrypt.TEXT("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径"));
                warning.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the stored 64-bit studio bin folder, or reports that none is known.
        /// </summary>
        private void OpenOBSSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("打开文件夹失败, 未发现64位OBS Studio")).ShowDialog();
            }
        }

        /// <summary>
        /// The extra slot accepts a folder that holds either of the two checked executables; it is
        /// treated like a classic 32-bit install when plugin and asset paths are built.
        /// </summary>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string beforePath = OtherLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(beforePath);
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            if (selectedPath.Equals(beforePath))
            {
                return;
            }
            if (isExistPath(selectedPath))
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }

            string pandaToolPath = Path.Combine(selectedPath, Encrypt.TEXT("PandaTool.exe"));
            string haiboPath = Path.Combine(selectedPath, Encrypt.TEXT("Haibo.exe"));
            bool hasOtherOBS = File.Exists(pandaToolPath) || File.Exists(haiboPath);

            if (selectedPath != string.Empty)
            {
                if (hasOtherOBS)
                {
                    OtherLocation86TextBox.Text = selectedPath.Trim();
                    UpdateOBSDir(OBSType.xOther86, selectedPath.Trim());
                    OBSNextButton.IsEnabled = true;
                    return;
                }
            }

            var warning = new DialogWarning();
            warning.DialogTitle(Encrypt.TEXT("手动选择文件夹"));
            warning.Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效"));
            warning.ShowDialog();
        }

        /// <summary>
        /// Opens the stored extra-tool folder, or reports that none is known.
        /// </summary>
        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                var tipForm = new DialogTip();
                tipForm.ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("打开文件夹失败, 未发现其他类型的直播工具")).ShowDialog();
            }
        }

        /// <summary>
        /// Exact, case-sensitive string comparison against every stored directory, so the same
        /// folder typed with different letter case or a trailing slash is not caught.
        /// </summary>
        private bool isExistPath(string selectedPath)
        {
            bool flag = false;
            foreach (KeyValuePair<OBSType, string> item in finalDirectories)
            {
                if (selectedPath.Equals(item.Value))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Insert or overwrite, so each OBSType keeps only its latest directory.
        /// </summary>
        private void UpdateOBSDir(OBSType obsType, string obsDir)
        {
            if (finalDirectories.ContainsKey(obsType))
            {
                finalDirectories[obsType] = obsDir;
            }
            else
            {
                finalDirectories.Add(obsType, obsDir);
            }
        }
        #endregion


        #region "安装过程"--------------------------

        /// <summary>
        /// A task system keyed by delegate. _tasks holds each delegate's target weight, _tempTasks
        /// its current reported value, and _keys the run order. StartInstallTask drives it through
        /// StartSyncBusiness.
        /// </summary>
        public delegate void SyncBusinessTask();
        private Dictionary<SyncBusinessTask, int> _tasks;
        private Dictionary<SyncBusinessTask, int> _tempTasks;
        /// <summary>
        /// Sum of the weights of all added tasks, shared by both task systems, and the denominator
        /// of every percentage shown on the bar.
        /// </summary>
        private int _totalWeight;

        /// <summary>
        /// Gives InstallPlugin 30 and InstallSoil 70 of a total of 100, so each reported unit moves
        /// the bar by one percent.
        /// </summary>
        private void StartInstallTask()
        {
            AddTask(InstallPlugin, 30);
            AddTask(InstallSoil, 70);

            InstallNextButton.IsEnabled = false;
            StartSyncBusiness();
        }

        /// <summary>
        /// A delegate already in _tasks is ignored. A new one adds its weight to the total and
        /// starts its current value at 1, so the bar moves slightly before the task reports
        /// anything.
        /// </summary>
        public void AddTask(SyncBusinessTask task, int weight)
        {
            if (task == null || _tasks.ContainsKey(task))
            {
                return;
            }

            _tasks.Add(task, weight);
            if (_keys.Contains(task))
            {
                return;
            }

            _keys.Add(task);
            _totalWeight += weight;
            if (_tempTasks != null && !_tempTasks.ContainsKey(task))
            {
                _tempTasks.Add(task, 1);
            }
        }

        /// <summary>
        /// Records how far a delegate task has got; StartSyncBusiness reads this value from its
        /// animation thread.
        /// </summary>
        public void ChangeBusinessValue(SyncBusinessTask task, int value)
        {
            if (_tempTasks == null)
            {
                return;
            }

            if (_tempTasks.ContainsKey(task))
            {
                _tempTasks[task] = value;
            }
            else
            {
                _tempTasks.Add(task, value);
            }
        }

        /// <summary>
        /// Starts two workers. The first animates the bar, one unit every 150 ms, toward each
        /// task's reported value in _keys order, and moves on only once that value reaches the
        /// task's weight. The second runs the tasks. Each task must end by reporting exactly its
        /// full weight, or the animation never finishes.
        /// </summary>
        public void StartSyncBusiness()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                double tempProgress = 0;
                double progress = 0;
                foreach (var key in _keys)
                {
                    int num = 0;
                    do
                    {
                        while (num < _tempTasks[key])
                        {
                            num++;
                            progress = progress + 1;
                            // For example, with a total weight of 100 and the plugin task at 5,
                            // the bar steps through 1, 2, 3, 4 and 5 percent.
                            double newProgress = 100 * progress / _totalWeight;
                            Console.WriteLine("----------------------------progress: " + newProgress);
                            UpdateInstallProgress(newProgress);
                            Thread.Sleep(150);
                        }
                    } while (_tempTasks[key] < _tasks[key]);

                    if (_tempTasks[key] == _tasks[key])
                    {
                        tempProgress += 100 * _tempTasks[key] / _totalWeight;
                    }
                }

            };

            worker.RunWorkerCompleted += (sender, e) =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    isInstallStop = true;
                    InstallTipTextBlock.Text = Encrypt.TEXT("插件安装完成！");
                    InstallNextButton.IsEnabled = true;
                    UpdateInstallProgress(100);
                    // A null sender skips the directory checks in NextButton_Click and moves to
                    // the page after installation.
                    NextButton_Click(null, null);
                }));
            };

            worker.RunWorkerAsync();


            // Runs each task in _keys order on its own worker; an exception stops the remaining
            // tasks and is only logged.
            var worker2 = new BackgroundWorker();
            worker2.DoWork += (sender, e) =>
            {
                try
                {
                    foreach (var key in _keys)
                    {
                        key();
                    }
                }
                catch (Exception ex)
                {
                    GalriVia.ConsoleBLL.LogError(ex);
                }
            };
            worker2.RunWorkerAsync();
        }

        #region "线上插件安装"

        //安装插件
        private void InstallPlugin()
        {

            foreach (PluginModel pModel in pluginItems)
            {
                if (pModel.IsChecked)
                {
                    if (string.IsNullOrEmpty(pModel.Download))
                    {
                        string message = string.Format("安装 {0}...", pModel.Alias);
                        ShowInstallMessage(message);

                        try
                        {
                            byte[] data = PluginResource.MainPlugin;
                            string zipFile = Path.Combine(DirectoryBLL.GetTempFolder(), string.Format(Encrypt.TEXT("{0}.zip"), Guid.NewGuid()));
                            FileIO.Write(zipFile, data);
                            ChangeBusinessValue(InstallPlugin, 5);

                            // Removes the ".zip" extension, so the unzip folder sits next to the
                            // zip and shares its Guid name.
                            string unzipDir = zipFile.Substring(0, zipFile.Length - 4);
                            DirectoryBLL.CreateFolder(unzipDir);
                            ChangeBusinessValue(InstallPlugin, 10);

                            bool unzip = FileIO.UnZip(zipFile, unzipDir, false);
                            ChangeBusinessValue(InstallPlugin, 15);

                            if (unzip)
                            {
                                var pathList = new List<string>();
                                if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Classic))
                                {
                                    pathList.AddRange(GetInstallPluginPath(pModel.Dir.Classic, 1));
                                }
                                if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Studio))
                                {
                                    pathList.AddRange(GetInstallPluginPath(pModel.Dir.Studio, 2));
                                }

                                foreach (string installPath in pathList)
                                {
                                    InstallBLL.Install(unzipDir, installPath, ShowInstallMessage);
                                    ChangeBusinessValue(InstallPlugin, 15 + (pathList.IndexOf(installPath) + 1) * 2);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex.Message, Log.LogType.Unknown);
                        }
                    }
                    else
                    {
                        List<string> installPath = new List<string>();
                        if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Classic))
                        {
                            installPath.AddRange(GetInstallPluginPath(pModel.Dir.Classic, 1));
                        }
                        if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Studio))
                        {
                            installPath.AddRange(GetInstallPluginPath(pModel.Dir.Studio, 2));
                        }
                        // Downloaded plugins go straight to their destination list through
                        // DownloadBLL; both the classic and the studio locations are collected
                        // first.
                        DownloadBLL.DownloadPlugin(pModel.Download, installPath, pModel.Alias, ShowInstallMessage);
                        ChangeBusinessValue(InstallPlugin, 20);
                    }
                }
            }
            ChangeBusinessValue(InstallPlugin, 30);
        }

        //安装素材
        private void InstallSoil()
        {
            ChangeBusinessValue(InstallSoil, 10);
            int downloadCount = soilItems.Count(x => x.IsChecked && !string.IsNullOrEmpty(x.Download));
            int downloadWeight = downloadCount == 0 ? 0 : 60 / downloadCount - 5;
            foreach (SoilModel sModel in soilItems)
            {
                if (sModel.IsChecked && !string.IsNullOrEmpty(sModel.Download))
                {
                    if (sModel.Dir != null)
                    {
                        ChangeBusinessValue(InstallSoil, 10 + (soilItems.IndexOf(sModel) + 1) * downloadWeight);
                        // Classic (1) if the asset names a classic folder, otherwise studio (2);
                        // DownloadBLL uses this to choose among finalDirectories.
                        int obsType = string.IsNullOrEmpty(sModel.Dir.Classic) ? 2 : 1;
                        DownloadBLL.DownloadSoil(sModel.Download, finalDirectories, sModel.Alias, obsType, ShowInstallMessage);
                    }

                    // An asset with an executable name is fetched again with that name so
                    // DownloadBLL can handle it as an executable.
                    if (!string.IsNullOrEmpty(sModel.PE))
                    {
                        ChangeBusinessValue(InstallSoil, 10 + (soilItems.IndexOf(sModel) + 1) * downloadWeight);
                        DownloadBLL.DownloadSoil(sModel.Download, finalDirectories, sModel.Alias, sModel.PE, ShowInstallMessage);
                    }
                }
            }
            ChangeBusinessValue(InstallSoil, 70);
        }

        //获取插件安装位置
        private List<string> GetInstallPluginPath(string location, int obsType)
        {
            List<string> directories = new List<string>();
            foreach (KeyValuePair<OBSType, string> obs in finalDirectories)//一个obs只可能有一种版本
            {
                if (obsType == 2)//安装obs studio插件
                {
                    if (obs.Key == OBSType.xOBSS86 || obs.Key == OBSType.xOBSS64)//obs studio 插件地址特殊一些
                    {
                        string parentDir = new DirectoryInfo(obs.Value).Parent.Parent.FullName;
                        var outPath = Path.Combine(parentDir, Encrypt.TEXT("data"), Encrypt.TEXT("obs-plugins"), location);
                        directories.Add(outPath);
                    }
                }
                else if (obsType == 1)//安装obsc插件
                {
                    if (obs.Key == OBSType.xOBSC86 || obs.Key == OBSType.xOBSC64 || obs.Key == OBSType.xOther86)
                    {
                        string outputDir = Path.Combine(obs.Value, Encrypt.TEXT("plugins"), location);
                        directories.Add(outputDir);
                    }
                }
            }
            return directories;
        }

        //获取插素材装位置
        private List<string> GetInstallSoilPath(List<OBSType> obsTypeList)
        {
            List<string> directories = new List<string>();
            foreach (KeyValuePair<OBSType, string> obs in finalDirectories)
            {
                if (obsTypeList.Contains(obs.Key))
                {
                    string path = string.Empty;
                    if (obs.Key == OBSType.xOBSS86 || obs.Key == OBSType.xOBSS64)
                    {
                        DirectoryInfo binDir = new DirectoryInfo(obs.Value);
                        path = Path.Combine(binDir.Parent.Parent.FullName, Encrypt.TEXT("obs-plugins"), binDir.Name);
                    }
                    else
                    {
                        path = Path.Combine(obs.Value, Encrypt.TEXT("plugins"));
                    }

                    directories.Add(path);
                }
            }

            return directories;
        }

        //更新安装信息
        private void ShowInstallMessage(string message)
        {
            messagePool.Add(message);
            long currentTime = DateTimeBLL.CurrentMillisStamp();
            if (currentTime - showMessageTime > 50)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    MessageTextBox.Text = messagePool.Output();
                    MessageTextBox.ScrollToEnd();
                }));
                showMessageTime = currentTime;
            }
        }

        //更新安装进度
        private void UpdateInstallProgress(double progress)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                InstallProcessBar.Value = progress;
            }));
        }
        #endregion


        #endregion

        #region "------------------新安装过程"


        /// <summary>
        /// Shared by the task-model system. _installTasks is the run order, _taskWeight holds each
        /// task's target and _tempTeskWeight its current value, both keyed by task Guid. The two
        /// volatile flags let the animation thread see when the run has ended and whether it
        /// failed.
        /// </summary>
        private MessageModel messagePool;
        private long showMessageTime;
        private HashSet<SyncBusinessTask> _keys;
        private List<TaskArgsModel> _installTasks = new List<TaskArgsModel>();
        private Dictionary<string, int> _taskWeight = new Dictionary<string, int>();
        private Dictionary<string, int> _tempTeskWeight = new Dictionary<string, int>();
        private volatile bool _installWorkDone;
        private volatile Exception _installError;

        /// <summary>
        /// Builds all plugin tasks before asset tasks, so plugins are installed first, then starts
        /// the run with the install page's Next button disabled.
        /// </summary>
        private void StartBusinessTask()
        {
            AddPluginTask();
            AddSoilTask();

            InstallNextButton.IsEnabled = false;
            SynBusinessTask();
        }

        /// <summary>
        /// Each checked plugin adds three tasks in order: fetch, unzip, then copy. Fetching either
        /// writes the embedded package or downloads it as &lt;guid&gt;.zip into
        /// AppConfig.DOWNLOAD_PATH, which is where DownloadFile saves it. The unzip then reads that
        /// zip into temp\&lt;guid&gt;. A fresh Guid per plugin keeps runs from colliding.
        /// </summary>
        private void AddPluginTask()
        {
            foreach (PluginModel pModel in pluginItems)
            {
                if (pModel.IsChecked)
                {
                    string handleGuid = System.Guid.NewGuid().ToString();
                    string zipFileName = string.Format(Encrypt.TEXT("{0}.zip"), handleGuid);
                    string zipFile = Path.Combine(AppConfig.DOWNLOAD_PATH, zipFileName);
                    string unzipDir = Path.Combine(DirectoryBLL.GetTempFolder(), handleGuid);
                    if (string.IsNullOrEmpty(pModel.Download))
                    {
                        ReadResourceModel resourceInfo = new ReadResourceModel();
                        resourceInfo.ResourceName = pModel.Alias;
                        resourceInfo.FileSavePath = zipFile;
                        AddTask(resourceInfo);
                    }
                    else
                    {
                        DownloadModel downloadInfo = new DownloadModel();
                        downloadInfo.Url = pModel.Download;
                        downloadInfo.DownloadName = pModel.Alias;
                        downloadInfo.DownloadFileName = zipFileName;
                        AddTask(downloadInfo);
                    }
                    UnzipModel unzipInfo = new UnzipModel();
                    unzipInfo.UnzipName = pModel.Alias;
                    unzipInfo.FileToUnzip = zipFile;
                    unzipInfo.FileUnzipDirectory = unzipDir;
                    AddTask(unzipInfo);

                    List<string> copyDest = new List<string>();
                    // In the new install-path mode, plugins go to the app-data folders under the
                    // plugin's Name, one per supported family. Otherwise they go into the plugin
                    // folders of each stored install.
                    if (pluginConfig.IsNewInstallPath)
                    {
                        if (pluginConfig.IsSupportOBSC)
                        {
                            copyDest.Add(Path.Combine(obscInstallPath, pModel.Name));
                        }
                        if (pluginConfig.IsSupportOBSS)
                        {
                            copyDest.Add(Path.Combine(obssInstallPath, pModel.Name));
                        }
                    }
                    else
                    {
                        if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Classic))
                        {
                            copyDest.AddRange(GetInstallPluginPath(pModel.Dir.Classic, 1));
                        }
                        if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Studio))
                        {
                            copyDest.AddRange(GetInstallPluginPath(pModel.Dir.Studio, 2));
                        }
                    }
                    CopyModel copyInfo = new CopyModel();
                    copyInfo.SourcePath = unzipDir;
                    copyInfo.DestPath = copyDest;
                    AddTask(copyInfo);
                }
            }
        }

        /// <summary>
        /// Assets use their server Id as the zip and folder name inside the download folder, so a
        /// zip kept from an earlier run is reused. IsNeedDownload compares its MD5 with the
        /// server's Verify value, and only a missing or changed file is downloaded again.
        /// </summary>
        private void AddSoilTask()
        {

            foreach (var soil in soilItems)
            {
                if (soil.IsChecked && !string.IsNullOrEmpty(soil.Download))
                {

                    string handleGuid = soil.Id;
                    string zipFileName = string.Format(Encrypt.TEXT("{0}.zip"), handleGuid);
                    string zipFile = Path.Combine(AppConfig.DOWNLOAD_PATH, zipFileName);
                    string unzipDir = Path.Combine(AppConfig.DOWNLOAD_PATH, handleGuid);
                    bool isNeedDownload = IsNeedDownload(handleGuid, zipFile);
                    if (isNeedDownload)
                    {
                        // A stale zip is removed before the download is queued; the unzip task
                        // that follows always reads this same path.
                        FileIO.DeleteFile(zipFile);
                        DownloadModel downloadInfo = new DownloadModel();
                        downloadInfo.Url = soil.Download;
                        downloadInfo.DownloadName = soil.Alias;
                        downloadInfo.DownloadFileName = zipFileName;
                        AddTask(downloadInfo);
                    }
                    UnzipModel unzipInfo = new UnzipModel();
                    unzipInfo.UnzipName = soil.Alias;
                    unzipInfo.FileToUnzip = zipFile;
                    unzipInfo.FileUnzipDirectory = unzipDir;
                    AddTask(unzipInfo);

                    if (soil.Dir != null)
                    {
                        int obsType = string.IsNullOrEmpty(soil.Dir.Classic) ? 2 : 1;
                        CopyModel copyInfo86 = new CopyModel();
                        CopyModel copyInfo64 = new CopyModel();
                        // A classic asset has x86 and x64 folders. x86 goes to the 32-bit classic
                        // and extra installs, and x64 to the 64-bit classic install. A family with
                        // no stored directory gets an empty destination list, and its copy does
                        // nothing.
                        if (obsType == 1)//老版OBS的素材只有x86和x64两个目录
                        {
                            copyInfo86.SourcePath = Path.Combine(unzipDir, "x86");
                            copyInfo86.DestPath = GetInstallSoilPath(new List<OBSType>() { OBSType.xOBSC86, OBSType.xOther86 });
                            copyInfo64.SourcePath = Path.Combine(unzipDir, "x64");
                            copyInfo64.DestPath = GetInstallSoilPath(new List<OBSType>() { OBSType.xOBSC64 });
                        }
                        else//OBS有obs-plugins和data两个目录
                        {
                            copyInfo86.SourcePath = Path.Combine(unzipDir, "obs-plugins", "32bit");
                            copyInfo86.DestPath = GetInstallSoilPath(new List<OBSType>() { OBSType.xOBSS86 });
                            copyInfo64.SourcePath = Path.Combine(unzipDir, "obs-plugins", "64bit");
                            copyInfo64.DestPath = GetInstallSoilPath(new List<OBSType>() { OBSType.xOBSS64 });
                        }
                        AddTask(copyInfo86);
                        AddTask(copyInfo64);

                        if (obsType == 2)//OBS有obs-plugins和data两个目录
                        {
                            CopyModel copyInfoData = new CopyModel();
                            copyInfoData.SourcePath = Path.Combine(unzipDir, "data");
                            // Both studio bin folders usually share one root, so the HashSet keeps
                            // a single root\data destination; the data folder is then copied there
                            // once.
                            HashSet<string> outDirSet = new HashSet<string>();
                            //obs-studio的素材需要安装到不同版本的目录下
                            foreach (KeyValuePair<OBSType, string> pair in finalDirectories)
                            {
                                if (pair.Key == OBSType.xOBSS86 || pair.Key == OBSType.xOBSS64)
                                {
                                    DirectoryInfo dirInfo = new DirectoryInfo(pair.Value);
                                    string outDir = Path.Combine(dirInfo.Parent.Parent.FullName, "data");
                                    outDirSet.Add(outDir);
                                }
                            }
                            copyInfoData.DestPath = new List<string>(outDirSet);
                            AddTask(copyInfoData);
                        }

                    }
                    // The executable is run from the unzip folder after the copies, because the
                    // list order is the run order.
                    if (!string.IsNullOrEmpty(soil.PE))
                    {
                        RunModel runInfo = new RunModel();
                        runInfo.ExeName = soil.PE;
                        runInfo.ExeDirectory = unzipDir;
                        AddTask(runInfo);
                    }
                }
            }
        }


        /// <summary>
        /// A model already in the list is skipped. Dictionary.Add throws on a repeated Guid, so
        /// every new model must carry its own Guid. The current value starts at 1 so the bar moves
        /// before the task reports anything.
        /// </summary>
        private void AddTask(TaskArgsModel model)
        {
            if (_installTasks.Contains(model))
            {
                return;
            }
            _installTasks.Add(model);
            _taskWeight.Add(model.Guid, model.Weight);
            _tempTeskWeight.Add(model.Guid, 1);
            _totalWeight += model.Weight;
        }

        /// <summary>
        /// Same two-worker shape as StartSyncBusiness. The animation waits 150 ms between checks
        /// while a task is behind and stops waiting once _installWorkDone is set. That stops an
        /// unfinished task from blocking completion, for example UnzipFile returning early on a
        /// missing zip, or RunFile skipping a missing executable.
        /// </summary>
        private void SynBusinessTask()
        {

            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
           {
               double tempProgress = 0;
               double progress = 0;
               foreach (var task in _installTasks)
               {
                   int num = 0;
                   do
                   {
                       while (num < _tempTeskWeight[task.Guid])
                       {
                           num++;
                           progress = progress + 1;
                           // For example, with a total weight of 200, the bar shows 25 percent
                           // after 50 animated units.
                           double newProgress = 100 * progress / _totalWeight;
                           Console.WriteLine("----------------------------progress: " + newProgress);
                           UpdateInstallProgress(newProgress);
                           Thread.Sleep(150);
                       }
                       if (_tempTeskWeight[task.Guid] < _taskWeight[task.Guid])
                       {
                           Thread.Sleep(150);
                       }
                   } while (!_installWorkDone && _tempTeskWeight[task.Guid] < _taskWeight[task.Guid]);

                   if (_tempTeskWeight[task.Guid] == _taskWeight[task.Guid])
                   {
                       tempProgress += 100 * _tempTeskWeight[task.Guid] / _totalWeight;
                   }
               }

           };

            worker.RunWorkerCompleted += (sender, e) =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    isInstallStop = true;
                    // On failure the page shows the exception message and stays put; only a clean
                    // run moves on automatically to the completion page.
                    InstallTipTextBlock.Text = _installError == null ? Encrypt.TEXT("插件安装完成！") : Encrypt.TEXT("插件安装失败: ") + _installError.Message;
                    InstallNextButton.IsEnabled = true;
                    UpdateInstallProgress(100);
                    if (_installError == null) NextButton_Click(null, null);
                }));
            };

            worker.RunWorkerAsync();


            var worker2 = new BackgroundWorker();
            worker2.DoWork += (sender, e) =>
            {
                try
                {
                    //检查插件启动器是否已经安装
                    CheckPluginStarter();

                    foreach (var task in _installTasks)
                    {
                        // Dispatches on the model's runtime type; a model of any other type is
                        // passed over without effect.
                        if (task is ReadResourceModel)
                        {
                            this.ReadResourceFile(task as ReadResourceModel);
                        }
                        else if (task is DownloadModel)
                        {
                            this.DownloadFile(task as DownloadModel);
                        }
                        else if (task is UnzipModel)
                        {
                            this.UnzipFile(task as UnzipModel);
                        }
                        else if (task is CopyModel)
                        {
                            this.CopyFile(task as CopyModel);
                        }
                        else if (task is RunModel)
                        {
                            this.RunFile(task as RunModel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The first exception ends the remaining tasks. Setting _installWorkDone in
                    // the finally block lets the animation finish even after a failure.
                    GalriVia.ConsoleBLL.LogError(ex);
                    _installError = ex;
                }
                finally
                {
                    _installWorkDone = true;
                }
            };
            worker2.RunWorkerAsync();
        }

        /// <summary>
        /// 检查插件文件是否是最新的
        /// </summary>
        /// <param name="fileId">下载的id</param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        private bool IsNeedDownload(string fileId, string filePath)
        {
            if (!FileIO.ExistFile(filePath))
            {
                return true;
            }
            string md5 = MD5.Md5File2(filePath);
            string serverMd5 = soilItems.Find(x => x.Id.Equals(fileId)).Verify;
            if (!serverMd5.Equals(md5))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将内置的插件资源写入文件
        /// </summary>
        private void ReadResourceFile(ReadResourceModel model)
        {
            string message = string.Format("安装 {0}...", model.ResourceName);
            ShowInstallMessage(message);
            ChangeBusinessValue(model.Guid, model.Weight / 2);

            byte[] data = PluginResource.MainPlugin;
            FileIO.Write(model.FileSavePath, data);
            ChangeBusinessValue(model.Guid, model.Weight);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="model">下载需要的参数</param>
        private void DownloadFile(DownloadModel model)
        {
            Download download = new Download(model.Url, AppConfig.DOWNLOAD_PATH, model.DownloadFileName);

            download.OnProgressChanged = (Download o, double e) =>
            {
                string message = string.Format("下载 {0}... {1}%", model.DownloadName, NumberUtils.EstimateValue1(e));
                ShowInstallMessage(message);
                ChangeBusinessValue(model.Guid, model.Weight * (int)e / 100);
            };
            download.OnDownloadCompleted = (Download o, string filePath) =>
            {
                ChangeBusinessValue(model.Guid, model.Weight);
            };
            download.Start();
        }

        /// <summary>
        /// 解压缩文件
        /// </summary>
        /// <param name="model">解压需要的参数</param>
        private void UnzipFile(UnzipModel model)
        {
            if (string.IsNullOrEmpty(model.FileToUnzip))
            {
                return;
            }

            if (!FileIO.ExistFile(model.FileToUnzip))
            {
                return;
            }
            DirectoryBLL.CreateFolder(model.FileUnzipDirectory);
            //确保之前的解压资源被删除
            FileIO.DelectDirChild(model.FileUnzipDirectory);
            FileIO.UnZip(model.FileToUnzip, model.FileUnzipDirectory, "", progress: new Action<double>((e) =>
            {
                string message = string.Format("解压 {0}... {1}%", model.UnzipName, NumberUtils.EstimateValue1(e));
                ShowInstallMessage(message);
                ChangeBusinessValue(model.Guid, model.Weight * (int)e / 100);
            }));
        }

        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="model">复制需要的参数</param>
        private void CopyFile(CopyModel model)
        {
            string message = string.Format("复制文件 ...");
            ShowInstallMessage(message);
            ChangeBusinessValue(model.Guid, model.Weight / 2);

            foreach (string path in model.DestPath)
            {
                InstallBLL.Install(model.SourcePath, path, ShowInstallMessage);
            }
            ChangeBusinessValue(model.Guid, model.Weight);
        }

        /// <summary>
        /// Runs the asset's executable only if it exists in the unzip folder; otherwise nothing is
        /// reported, and the animation moves past it once the run ends.
        /// </summary>
        private void RunFile(RunModel model)
        {
            string exeFile = Path.Combine(model.ExeDirectory, model.ExeName);
            FileInfo info = new FileInfo(exeFile);
            if (info.Exists)
            {
                string message = string.Format("安装补丁 {0}...", info.Name);
                ShowInstallMessage(message);
                ChangeBusinessValue(model.Guid, model.Weight / 2);

                Console.WriteLine(info.FullName);
                SysCtrl.StartupAppUnlock(info.DirectoryName, info.Name, "", true);
                ChangeBusinessValue(model.Guid, model.Weight);
            }
        }

        /// <summary>
        /// Called from worker threads to record a task's progress by Guid; an empty Guid is
        /// ignored, and an unknown Guid is added.
        /// </summary>
        public void ChangeBusinessValue(string guid, int value)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return;
            }

            if (_tempTeskWeight.ContainsKey(guid))
            {
                _tempTeskWeight[guid] = value;
            }
            else
            {
                _tempTeskWeight.Add(guid, value);
            }
        }

        /// <summary>
        /// 复制一份locale文件到插件目录
        /// </summary>
        private void CopyLocalFile()
        {
            try
            {
                PluginModel pModel = pluginItems[0];
                byte[] data = PluginResource.locale;
                string zipFile = Path.Combine(DirectoryBLL.GetTempFolder(), string.Format(Encrypt.TEXT("{0}.zip"), System.Guid.NewGuid()));
                FileIO.Write(zipFile, data);

                string unzipDir = zipFile.Substring(0, zipFile.Length - 4);
                DirectoryBLL.CreateFolder(unzipDir);

                bool unzip = FileIO.UnZip(zipFile, unzipDir, false);
                if (unzip)
                {
                    var pathList = new List<string>();
                    if (pModel.Dir != null && !string.IsNullOrEmpty(pModel.Dir.Studio))
                    {
                        foreach (string path in GetInstallPluginPath(pModel.Dir.Studio, 2))
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(path);
                            string outDir = Path.Combine(dirInfo.Parent.FullName, "locale");
                            pathList.Add(outDir);
                        }
                    }

                    foreach (string installPath in pathList)
                    {
                        InstallBLL.Install(unzipDir, installPath, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.Unknown);
            }
        }

        /// <summary>
        /// Asks the proxy for the PluginStarter module and starts it on the installer worker
        /// thread, timing the call in milliseconds.
        /// </summary>
        private void CheckPluginStarter()
        {
            string message = string.Format("安装 插件启动器 ...");
            long t1 = DateTimeBLL.CurrentMillisStamp();
            ShowInstallMessage(message);
            UCProxy proxy = new UCProxy();
            proxy.AddNeedModule(new ModuleMapping().PluginStarter);
            proxy.Start();
            long t2 = DateTimeBLL.CurrentMillisStamp();
            message = string.Format("安装启动器花费{0}ms", t2 - t1);
        }

        /// <summary>
        /// Writes each chosen directory under the value name that ReadRegistryEnvironment reads
        /// back, so the next run starts from these paths. A value is written only when it is
        /// missing or differs.
        /// </summary>
        private void ResetRegistryEnvironment()
        {
            string registryPath = Encrypt.TEXT(@"HKEY_CURRENT_USER\Software\Calabash\Common");
            foreach (KeyValuePair<OBSType, string> pair in finalDirectories)
            {
                string valuePath = "";
                switch (pair.Key)
                {
                    case OBSType.xOBSC86: valuePath = Encrypt.TEXT("OBSPath_x86"); break;
                    case OBSType.xOBSC64: valuePath = Encrypt.TEXT("OBSPath_x64"); break;
                    case OBSType.xOBSS86: valuePath = Encrypt.TEXT("OBSSPath_x86"); break;
                    case OBSType.xOBSS64: valuePath = Encrypt.TEXT("OBSSPath_x64"); break;
                    case OBSType.xOther86: valuePath = Encrypt.TEXT("ExpandPath_x86"); break;
                    default: valuePath = ""; break;
                }
                string value = pair.Value;
                object obj = Registry.GetValue(registryPath, valuePath, null);
                string oldValue = obj as string;
                if (oldValue == null || !oldValue.Equals(value))
                {
                    Registry.SetValue(registryPath, valuePath, value, RegistryValueKind.String);
                }
            }
        }

        #endregion


    }
}
