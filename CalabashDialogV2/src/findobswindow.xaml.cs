/*
 * Lets the user find, choose and store the folders for five location slots (classical x86 and x64,
 * studio x86 and x64, other x86). The slots are kept in a SceneSettingModel that is read from and
 * written back to a JSON file at _sceneIniPath. The constructor fills the text boxes and the has*
 * flags from that file, and it starts a default-location scan when none of the slots that fit the
 * OS bitness is filled. A scan runs FindOBSBLL on a BackgroundWorker with two callbacks. Those
 * callbacks post progress text and found folders back to the UI thread through the Dispatcher, and
 * each found folder is saved at once. Closing the window saves the boxes and raises OnWindowClosed
 * with the settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CalabashDialogV2.BLL;
using CalabashDialogV2.Model;
using GalriVia;
using GalriVia.Model.Protocol;
using Visibility = System.Windows.Visibility;
using Path = System.IO.Path;
using static CalabashDialogV2.BLL.DialogViewBLL;
using static CalabashDialogV2.BLL.FindOBSBLL;

namespace CalabashDialogV2
{
    /// <summary>
    /// FindOBSWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FindOBSWindow : Window
    {
        /// <summary>
        /// Static, so every instance of the window and other classes see the same value.
        /// LoopDirectory sets it false when a scan starts, and RunWorkerCompleted or
        /// CancelButton_Click set it true again. It decides whether the loading indicator is shown
        /// and which left image is used.
        /// </summary>
        public static bool isStop = true;

        /// <summary>
        /// Deserialized from _sceneIniPath in InitOBSPath. If that gives null, the rest of the
        /// setup is skipped and OnClosing does not save.
        /// </summary>
        private SceneSettingModel _sceneSettings;

        /// <summary>
        /// This field and the four defaultx* fields below are a snapshot of the five text boxes.
        /// FullLocationLoopButton_Click takes the snapshot just before it clears everything for a
        /// full scan. CancelButton_Click puts each snapshot value back into its box if the box is
        /// still empty. They stay empty until a full scan has been started.
        /// </summary>
        private string defaultxOBSC86 = string.Empty;

        private string defaultxOBSC64 = string.Empty;

        private string defaultxOBSS86 = string.Empty;

        private string defaultxOBSS64 = string.Empty;

        private string defaultxOther86 = string.Empty;

        /// <summary>
        /// Path of the JSON settings file. It is read once in InitOBSPath and rewritten in full by
        /// every SaveOBSLocation call.
        /// </summary>
        private string _sceneIniPath;
        /// <summary>
        /// Set once in InitControlVisibility, before InitOBSPath runs. It decides whether the two
        /// 64-bit rows are shown, and which flags must all be true before a scan stops by itself.
        /// </summary>
        private bool is64BitOperatingSystem;

        /// <summary>
        /// Each has* flag is true while its slot holds a path. A scan result only fills a slot
        /// whose flag is false, so the first result per slot wins. The flags also decide the title
        /// text and whether a scan ends early.
        /// </summary>
        private bool hasOBSC86;

        private bool hasOBSC64;

        private bool hasOBSS86;

        private bool hasOBSS64;

        private bool hasOther86;

        /// <summary>
        /// Raised from OnClosing with _sceneSettings, which can be null when the settings file
        /// could not be deserialized.
        /// </summary>
        public event FindOBSWindow.WindowClosed OnWindowClosed;

        public delegate void WindowClosed(SceneSettingModel sceneSetting);

        public bool isCopyCef = true;

        /// <summary>
        /// InitControlVisibility must run before InitOBSPath, because InitOBSPath reads
        /// is64BitOperatingSystem to choose which flags count as a found location.
        /// </summary>
        public FindOBSWindow(string sceneIniPath)
        {
            DialogViewBLL.LoadResources(this);
            this.InitializeComponent();
            this._sceneIniPath = sceneIniPath;

            InitControlVisibility();
            InitOBSPath();
        }

        /// <summary>
        /// Hides the 64-bit rows on a 32-bit OS and always hides the install button. isStop starts
        /// true, so RefreshLeftImage collapses the loading indicator here.
        /// </summary>
        private void InitControlVisibility()
        {
            this.is64BitOperatingSystem = PCInfoBLL.Is64BitOperatingSystem();
            OBSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            OBSSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            InstallOBSButton.Visibility = Visibility.Collapsed;

            RefreshLeftImage();
        }

        private void InitOBSPath()
        {
            // If the file content does not deserialize, the window keeps empty boxes, and no scan
            // or button change happens.
            this._sceneSettings = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(this._sceneIniPath, false));
            if (this._sceneSettings == null)
            {
                return;
            }
            this.LoadOBSLocation();

            // On a 64-bit OS, all five flags count; on a 32-bit OS only the three x86 flags count,
            // matching the visible rows. For example, on a 64-bit OS with only OBSStudio.x64
            // stored, hasOBSS64 is true, so no scan starts and the OK button is shown instead.
            if (is64BitOperatingSystem)
            {
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    this.LoopDirectory(false);
                }
                else
                {
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (!this.hasOBSC86 && !this.hasOBSS86 && !this.hasOther86)
                {
                    this.LoopDirectory(false);
                }
                else
                {
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Copies the trimmed text of all five boxes into the settings and writes the whole object
        /// as JSON. An empty box therefore replaces the stored path with an empty string.
        /// </summary>
        private void SaveOBSLocation()
        {
            this._sceneSettings.OBSClassical.x86 = this.OBSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSClassical.x64 = this.OBSLocation64TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x86 = this.OBSSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x64 = this.OBSSLocation64TextBox.Text.Trim();
            this._sceneSettings.OtherClassical.x86 = this.OtherLocation86TextBox.Text.Trim();
            FileIO.Write2File(this._sceneIniPath, SerializeJson<SceneSettingModel>.ConvertJson(this._sceneSettings), false);
        }

        /// <summary>
        /// Posted through the Dispatcher so it can be called from any thread. The loading indicator
        /// is visible only while isStop is false.
        /// </summary>
        private void RefreshLeftImage()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                LoopLoadingIndicator.Visibility = FindOBSWindow.isStop ? Visibility.Collapsed : Visibility.Visible;
            }));
        }

        private void LoadOBSLocation()
        {
            this.OBSLocation86TextBox.Text = this._sceneSettings.OBSClassical.x86;
            this.OBSLocation64TextBox.Text = this._sceneSettings.OBSClassical.x64;
            this.OBSSLocation86TextBox.Text = this._sceneSettings.OBSStudio.x86;
            this.OBSSLocation64TextBox.Text = this._sceneSettings.OBSStudio.x64;
            this.OtherLocation86TextBox.Text = this._sceneSettings.OtherClassical.x86;

            this.hasOBSC86 = !string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim());
            this.hasOBSC64 = !string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim());
            this.hasOBSS86 = !string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim());
            this.hasOBSS64 = !string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim());
            this.hasOther86 = !string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim());

            RefreshControlContent(false);
        }

        /// <summary>
        /// Passing true forces the found state even when every box is blank. Otherwise any
        /// non-blank trimmed box gives the found state. For example, with false and all five boxes
        /// blank, the title becomes the not-found text and the image becomes pic_1.
        /// </summary>
        private void RefreshControlContent(bool b = false)
        {
            bool hasOBS = b;
            if(!string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim()) ||
                 !string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim()) ||
                 !string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim()) ||
                 !string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim()) ||
                 !string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim()))
            {
                hasOBS = true;
            }
            this.TitleTextBlock.Text = (hasOBS ? Encrypt.TEXT("点击确定自动安装对应插件") : Encrypt.TEXT("未发现OBS安装位置"));
            this.RefreshLoopImageByHasOBS(hasOBS);
        }

        /// <summary>
        /// Picks pic_2 when something was found and pic_1 when nothing was, from the same pack
        /// folder, on the UI thread.
        /// </summary>
        private void RefreshLoopImageByHasOBS(bool hasOBS)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                this.LoopImage.Source = new BitmapImage(new Uri(Encrypt.TEXT("pack://application:,,,/CalabashDialogV2;component/src/Images/findOBS/") + (hasOBS ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Absolute));
            }));
        }

        /// <summary>
        /// Uses the same two images, keyed on isStop: pic_1 while a scan runs and pic_2 once it has
        /// stopped.
        /// </summary>
        private void RefreshLoopImageByIsStop()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                this.LoopImage.Source = new BitmapImage(new Uri(Encrypt.TEXT("pack://application:,,,/CalabashDialogV2;component/src/Images/findOBS/") + (FindOBSWindow.isStop ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Absolute));
            }));
        }

        /// <summary>
        /// isFull picks a full scan or a default-location scan. The location grid and the full-scan
        /// button are disabled, and the function buttons are swapped for the cancel panel until the
        /// worker completes. DoWork runs on a thread-pool thread and only calls FindOBSBLL. All UI
        /// updates from the scan go through SetLoopProcess and SetFindedOBSLocation, which post to
        /// the Dispatcher.
        /// </summary>
        private void LoopDirectory(bool isFull)
        {
            this.FunctionButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.CancelButtonWrapPanel.Visibility = Visibility.Visible;
            this.OBSLocationGrid.IsEnabled = false;
            this.FullLocationLoopButton.IsEnabled = false;
            this.TitleTextBlock.Text = Encrypt.TEXT("扫描中...");
            this.LocationLoopTextBox.Text = Encrypt.TEXT("");
            // Cleared before the worker starts, so the indicator and the scanning image show at
            // once.
            FindOBSWindow.isStop = false;
            this.RefreshLeftImage();
            this.RefreshLoopImageByIsStop();

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += delegate (object v1, DoWorkEventArgs e1)
            {
                if (isFull)
                {
                    FindOBSBLL.LoopFullDirectory(new OutputDirectoryDelegate(this.SetLoopProcess), new ResultDirectoryDelegate(this.SetFindedOBSLocation));
                }
                else
                {
                    FindOBSBLL.LoopDefaultDirectory(new OutputDirectoryDelegate(this.SetLoopProcess), new ResultDirectoryDelegate(this.SetFindedOBSLocation));
                }
            };
            // The worker is created on the UI thread here, so this handler runs on the UI thread
            // and may touch controls directly. It restores the controls and marks the scan as
            // stopped.
            backgroundWorker.RunWorkerCompleted += delegate (object e2, RunWorkerCompletedEventArgs v2)
            {
                this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
                this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
                this.OBSLocationGrid.IsEnabled = true;
                this.FullLocationLoopButton.IsEnabled = true;
                FindOBSWindow.isStop = true;
                this.RefreshLeftImage();
                // When nothing was found, the default-scan button stays visible so the user can
                // run it again. Otherwise RefreshControlContent(true) switches the title and image
                // to the found state.
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    this.TitleTextBlock.Text = Encrypt.TEXT("未发现OBS安装位置");
                    this.LocationLoopTextBox.Text = Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = Visibility.Visible;
                }
                else
                {
                    this.TitleTextBlock.Text = Encrypt.TEXT("点击确定自动安装对应插件");
                    this.LocationLoopTextBox.Text= Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.RefreshControlContent(true);
                }
            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Public so it can be wrapped as the OutputDirectoryDelegate. Text longer than 56
        /// characters keeps only its last 56, with "..." in front. For example, an 80-character
        /// path shows "..." plus characters 24 to 79, which is 59 characters in all.
        /// </summary>
        public void SetLoopProcess(string s)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                this.LocationLoopTextBox.Text = s;
                if (this.LocationLoopTextBox.Text.Length > 56)
                {
                    this.LocationLoopTextBox.Text = Encrypt.TEXT("...") + this.LocationLoopTextBox.Text.Substring(this.LocationLoopTextBox.Text.Length - 56);
                }
            }));
        }

        /// <summary>
        /// Used as the ResultDirectoryDelegate and posted to the UI thread. A result fills its box
        /// only when that slot is still empty, and each fill is saved at once, so results found
        /// before a cancel are kept in the file.
        /// </summary>
        private void SetFindedOBSLocation(FindOBSBLL.FindedDirectory f)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                switch (f.type)
                {
                    case FindOBSBLL.Type.xOBSC86:
                        if (!this.hasOBSC86)
                        {
                            this.OBSLocation86TextBox.Text = f.path;
                            this.hasOBSC86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSC64:
                        if (!this.hasOBSC64)
                        {
                            this.OBSLocation64TextBox.Text = f.path;
                            this.hasOBSC64 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSS86:
                        if (!this.hasOBSS86)
                        {
                            this.OBSSLocation86TextBox.Text = f.path;
                            this.hasOBSS86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSS64:
                        if (!this.hasOBSS64)
                        {
                            this.OBSSLocation64TextBox.Text = f.path;
                            this.hasOBSS64 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOther86:
                        if (!this.hasOther86)
                        {
                            this.OtherLocation86TextBox.Text = f.path;
                            this.hasOther86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                }
                // Once every slot that counts for this OS bitness is filled, the scan is ended
                // early through CancelButton_Click. That means three x86 flags on a 32-bit OS and
                // all five flags on a 64-bit OS.
                if ((!this.is64BitOperatingSystem && this.hasOBSC86 && this.hasOBSS86 && this.hasOther86) ||
                    (this.is64BitOperatingSystem && hasOBSC86 && hasOBSC64 && this.hasOBSS86 && this.hasOBSS64 && this.hasOther86))
                {
                    this.CancelButton_Click(null, null);
                }
            }));
        }

        /// <summary>
        /// DragMove throws InvalidOperationException when the left mouse button is not down. The
        /// exception is logged instead of crashing the window.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The window handle and its HwndSource first exist here, so this is the earliest point
        /// where the message hook can be added.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        /// <summary>
        /// A window message with id 0x0403 runs the OK path, which closes the window and so saves
        /// through OnClosing. handled stays false and zero is returned, so every message still goes
        /// on to normal processing.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0403:
                    OKButton_Click(null,null);
                    break;
            }

            return IntPtr.Zero;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every close path, including OK, Close and message 0x0403, saves here when the settings
        /// were loaded. The event is raised even when _sceneSettings is null.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this._sceneSettings != null)
            {
                this.SaveOBSLocation();
            }
            if (this.OnWindowClosed != null)
            {
                this.OnWindowClosed(this._sceneSettings);
            }
        }

        private void DefaultLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            this.LoopDirectory(false);
        }

        private void InstallOBSButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Only closes the window; saving and the callback happen in OnClosing.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
                Close();
        }

        /// <summary>
        /// Runs from the cancel button, and with null arguments when SetFindedOBSLocation has
        /// filled every slot. It sets isStop, unlocks the controls, and refills empty boxes from
        /// the snapshot taken before a full scan. It then saves, refreshes the title and indicator,
        /// and shows the OK button.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            FindOBSWindow.isStop = true;
            this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
            this.OBSLocationGrid.IsEnabled = true;
            // Example: a full scan starts while classical x86 holds path P, and it is cancelled
            // before anything is found. The box is now empty and defaultxOBSC86 is P, so P goes
            // back into the box and hasOBSC86 becomes true.
            if (string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSC86))
            {
                this.OBSLocation86TextBox.Text = this.defaultxOBSC86;
                this.hasOBSC86 = true;
            }
            if (string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSC64))
            {
                this.OBSLocation64TextBox.Text = this.defaultxOBSC64;
                this.hasOBSC64 = true;
            }
            if (string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSS86))
            {
                this.OBSSLocation86TextBox.Text = this.defaultxOBSS86;
                this.hasOBSS86 = true;
            }
            if (string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSS64))
            {
                this.OBSSLocation64TextBox.Text = this.defaultxOBSS64;
                this.hasOBSS64 = true;
            }
            if (string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOther86))
            {
                this.OtherLocation86TextBox.Text = this.defaultxOther86;
                this.hasOther86 = true;
            }
            // Saving before refreshing makes the file match the restored boxes.
            this.SaveOBSLocation();
            this.RefreshControlContent(false);
            this.RefreshLeftImage();
            // Both branches report the search as finished, hide the default-scan button and show
            // OK.
            if (this.hasOBSC86 || this.hasOBSC64 || this.hasOBSS86 || this.hasOBSS64 || this.hasOther86)
            {
                this.SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Takes a snapshot of the boxes, then clears the settings, boxes and flags, and saves that
        /// empty state before the full scan starts. Clearing the flags lets every scan result fill
        /// its slot. A later cancel restores the snapshot into any slot the scan left empty.
        /// </summary>
        private void FullLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            this.defaultxOBSC86 = this.OBSLocation86TextBox.Text;
            this.defaultxOBSC64 = this.OBSLocation64TextBox.Text;
            this.defaultxOBSS86 = this.OBSSLocation86TextBox.Text;
            this.defaultxOBSS64 = this.OBSSLocation64TextBox.Text;
            this.defaultxOther86 = this.OtherLocation86TextBox.Text;
            this._sceneSettings.OBSClassical.x86 = "";
            this._sceneSettings.OBSClassical.x64 = "";
            this._sceneSettings.OBSStudio.x86 = "";
            this._sceneSettings.OBSStudio.x64 = "";
            this._sceneSettings.OtherClassical.x86 = "";
            this.OBSLocation86TextBox.Text = "";
            this.OBSLocation64TextBox.Text = "";
            this.OBSSLocation86TextBox.Text = "";
            this.OBSSLocation64TextBox.Text = "";
            this.OtherLocation86TextBox.Text = "";
            this.hasOBSC86 = false;
            this.hasOBSC64 = false;
            this.hasOBSS86 = false;
            this.hasOBSS64 = false;
            this.hasOther86 = false;
            this.SaveOBSLocation();
            this.LoopDirectory(true);
        }

        /// <summary>
        /// A blank value, or one that fails FileIO.IsSecurityAccessFolder, puts the stored
        /// OBSClassical.x86 value back. A folder holding the expected executable is kept, trimmed.
        /// Any other folder shows a warning and then reverts. An accepted value is not saved here;
        /// it reaches the file on the next SaveOBSLocation or on close.
        /// </summary>
        private void OBSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string text = this.OBSLocation86TextBox.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                this.OBSLocation86TextBox.Text = this._sceneSettings.OBSClassical.x86;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(text))
            {
                this.OBSLocation86TextBox.Text = this._sceneSettings.OBSClassical.x86;
                return;
            }
            if (File.Exists(Path.Combine(text, Encrypt.TEXT("OBS.exe"))))
            {
                this.OBSLocation86TextBox.Text = text.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                return;
            }
            new DialogWarning().DialogTitle(Encrypt.TEXT("手动选择文件夹"))
                                    .Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效"))
                                    .ShowDialog();
            this.OBSLocation86TextBox.Text = this._sceneSettings.OBSClassical.x86;
            return;
        }

        /// <summary>
        /// The browse dialog starts at the current box text. An empty result means the user
        /// cancelled, and a path equal to the current text is ignored. A path already stored in any
        /// slot is rejected by isExistPath. A folder holding the expected executable fills the box
        /// and is saved; any other folder gets a warning.
        /// </summary>
        private void OBSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string defaultPath = this.OBSLocation86TextBox.Text;
            string path = FileIO.BrowseFolder(defaultPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.Equals(defaultPath))
            {
                return;
            }
            if (this.isExistPath(path))
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                            Tip(Encrypt.TEXT("已存在相同的OBS路径")).
                                            ShowDialog();
                return;
            }
            if (path != string.Empty)
            {
                if (File.Exists(Path.Combine(path, Encrypt.TEXT("OBS.exe"))))
                {
                    this.OBSLocation86TextBox.Text = path.Trim();
                   
                    this.SaveOBSLocation();
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.InstallOBSButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                    return;
                }
            }
            new DialogWarning().DialogTitle(Encrypt.TEXT("手动选择文件夹"))
                    .Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效"))
                    .ShowDialog();
            return;
        }

        /// <summary>
        /// Opens the folder in the box when it is non-empty, and otherwise shows a tip. The same
        /// pattern repeats for each slot with its own tip text.
        /// </summary>
        private void OpenOBSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string text = this.OBSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(text))
            {
                DirectoryBLL.OpenFolder(text);
            }
            else
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                        Tip(Encrypt.TEXT("打开文件夹失败, 未发现32位OBS")).
                                        ShowDialog();
            }
            return;
        }
        /// <summary>
        /// Same checks as the classical x86 box, reverting to OBSClassical.x64 and looking for the
        /// same executable name.
        /// </summary>
        private void OBSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string text = this.OBSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                this.OBSLocation64TextBox.Text = this._sceneSettings.OBSClassical.x64;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(text))
            {
                this.OBSLocation64TextBox.Text = this._sceneSettings.OBSClassical.x64;
                return;
            }
            if (File.Exists(Path.Combine(text, Encrypt.TEXT("OBS.exe"))))
            {
                this.OBSLocation64TextBox.Text = text.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                return;
            }
            new DialogWarning().
                DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效")).ShowDialog();
            this.OBSLocation64TextBox.Text = this._sceneSettings.OBSClassical.x64;
            return;
        }

        /// <summary>
        /// Same flow as the x86 select button, for the classical x64 box.
        /// </summary>
        private void OBSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string defaultPath = this.OBSLocation64TextBox.Text;
            string path = FileIO.BrowseFolder(defaultPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.Equals(defaultPath))
            {
                return;
            }
            if (this.isExistPath(path))
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                            Tip(Encrypt.TEXT("已存在相同的OBS路径")).
                                            ShowDialog();
                return;
            }
            if (path != string.Empty)
            {
                if (File.Exists(Path.Combine(path, Encrypt.TEXT("OBS.exe"))))
                {
                    this.OBSLocation64TextBox.Text = path.Trim();
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                    this.InstallOBSButton.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            new DialogWarning().
                DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效")).
                ShowDialog();
            return;
        }

        private void OpenOBSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string text = this.OBSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(text))
            {
                DirectoryBLL.OpenFolder(text);
            }
            else
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                        Tip(Encrypt.TEXT("打开文件夹失败, 未发现64位OBS")).
                                        ShowDialog();
            }
            return;
        }

        /// <summary>
        /// Studio x86 variant: it looks for its own executable name and reverts to OBSStudio.x86.
        /// </summary>
        private void OBSSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string text = this.OBSSLocation86TextBox.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                this.OBSSLocation86TextBox.Text = this._sceneSettings.OBSStudio.x86;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(text))
            {
                this.OBSSLocation86TextBox.Text = this._sceneSettings.OBSStudio.x86;
                return;
            }
            if (File.Exists(Path.Combine(text, Encrypt.TEXT("obs32.exe"))))
            {
                this.OBSSLocation86TextBox.Text = text.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                return;
            }
            new DialogWarning().
                DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效")).ShowDialog();
            this.OBSSLocation86TextBox.Text = this._sceneSettings.OBSStudio.x86;
            return;
        }

        /// <summary>
        /// Studio x86 select: the warning text describes the expected folder shape instead of the
        /// generic message.
        /// </summary>
        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string defaultPath = this.OBSSLocation86TextBox.Text;
            string path = FileIO.BrowseFolder(defaultPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.Equals(defaultPath))
            {
                return;
            }
            if (this.isExistPath(path))
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                          Tip(Encrypt.TEXT("已存在相同的OBS路径")).
                                          ShowDialog();
                return;
            }
            if (path != string.Empty)
            {
                if (File.Exists(Path.Combine(path, Encrypt.TEXT("obs32.exe"))))
                {
                    this.OBSSLocation86TextBox.Text = path.Trim();

                    this.SaveOBSLocation();
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.InstallOBSButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                    return;
                }
            }
            new DialogWarning().DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                Message(Encrypt.TEXT("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径")).
                ShowDialog();
            return;
        }

        /// <summary>
        /// Opens the studio x86 folder, or shows the 32-bit studio tip when the box is empty.
        /// </summary>
        private void OpenOBSSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string text = this.OBSSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(text))
            {
                DirectoryBLL.OpenFolder(text);
            }
            else
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                        Tip(Encrypt.TEXT("打开文件夹失败, 未发现32位OBS Studio")).
                                        ShowDialog();
            }
            return;
        }

        /// <summary>
        /// Studio x64 variant: it checks for the 64-bit executable and reverts to OBSStudio.x64.
        /// </summary>
        private void OBSSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string text = this.OBSSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                this.OBSSLocation64TextBox.Text = this._sceneSettings.OBSStudio.x64;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(text))
            {
                this.OBSSLocation64TextBox.Text = this._sceneSettings.OBSStudio.x64;
                return;
            }
            if (File.Exists(Path.Combine(text, Encrypt.TEXT("obs64.exe"))))
            {
                this.OBSSLocation64TextBox.Text = text.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                return;
            }
            new DialogWarning().DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                                    Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效")).
                                    ShowDialog();
            this.OBSSLocation64TextBox.Text = this._sceneSettings.OBSStudio.x64;
            return;
        }

        /// <summary>
        /// Studio x64 select: same flow, with the 64-bit folder-shape warning.
        /// </summary>
        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string defaultPath = this.OBSSLocation64TextBox.Text;
            string path = FileIO.BrowseFolder(defaultPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.Equals(defaultPath))
            {
                return;
            }
            if (isExistPath(path))
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).Tip(Encrypt.TEXT("已存在相同的OBS路径")).ShowDialog();
                return;
            }
            if (path != string.Empty)
            {
                if (File.Exists(Path.Combine(path, Encrypt.TEXT("obs64.exe"))))
                {
                    this.OBSSLocation64TextBox.Text = path.Trim();
                    this.SaveOBSLocation();
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                    this.InstallOBSButton.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            new DialogWarning().
                DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                Message(Encrypt.TEXT("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径")).
                ShowDialog();
            return;
        }

        /// <summary>
        /// Opens the studio x64 folder, or shows the 64-bit studio tip when the box is empty.
        /// </summary>
        private void OpenOBSSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string text = this.OBSSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(text))
            {
                DirectoryBLL.OpenFolder(text);
            }
            else
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                        Tip(Encrypt.TEXT("打开文件夹失败, 未发现64位OBS Studio")).
                                        ShowDialog();
            }
            return;
        }

        /// <summary>
        /// The other slot has no TextChanged check in this class. It is filled only through this
        /// dialog.
        /// </summary>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string defaultPath = this.OtherLocation86TextBox.Text;
            string path = FileIO.BrowseFolder(defaultPath);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.Equals(defaultPath))
            {
                return;
            }
            if (this.isExistPath(path))
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                            Tip(Encrypt.TEXT("已存在相同的OBS路径")).
                                            ShowDialog();
                return;
            }
            // A folder is accepted when either of the two named executables exists in it.
            string pandaToolPath = Path.Combine(path, Encrypt.TEXT("PandaTool.exe"));
            string haiboPath = Path.Combine(path, Encrypt.TEXT("Haibo.exe"));
            bool isLiveTool = File.Exists(pandaToolPath) || File.Exists(haiboPath);
            if (path != string.Empty)
            {
                if (isLiveTool)
                {
                    this.OtherLocation86TextBox.Text = path.Trim();

                    this.SaveOBSLocation();
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.InstallOBSButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                    return;
                }
            }
            new DialogWarning().DialogTitle(Encrypt.TEXT("手动选择文件夹")).
                                    Message(Encrypt.TEXT("选择的文件夹不是OBS文件夹, 选择无效")).
                                    ShowDialog();
            return;
        }

        /// <summary>
        /// Opens the other-tool folder, or shows a tip that no other live tool was found.
        /// </summary>
        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string text = this.OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(text))
            {
                DirectoryBLL.OpenFolder(text);
            }
            else
            {
                new DialogTip().ReTitle(Encrypt.TEXT("提示")).
                                          Tip(Encrypt.TEXT("打开文件夹失败, 未发现其他类型的直播工具")).
                                          ShowDialog();
            }
            return;
        }

        /// <summary>
        /// Compares the path against the five stored settings values, not against the box text, so
        /// a path typed into a box but not yet saved is not caught. string.Equals is ordinal and
        /// case-sensitive. For example, a stored path P does not match the same path typed in
        /// different letter case.
        /// </summary>
        private bool isExistPath(string selectedPath)
        {
            bool exists = false;
            if (selectedPath.Equals(this._sceneSettings.OBSClassical.x86))
            {
                exists = true;
            }
            if (selectedPath.Equals(this._sceneSettings.OBSClassical.x64))
            {
                exists = true;
            }
            if (selectedPath.Equals(this._sceneSettings.OBSStudio.x86))
            {
                exists = true;
            }
            if (selectedPath.Equals(this._sceneSettings.OBSStudio.x64))
            {
                exists = true;
            }
            if (selectedPath.Equals(this._sceneSettings.OtherClassical.x86))
            {
                exists = true;
            }
            return exists;
        }
    }
}
