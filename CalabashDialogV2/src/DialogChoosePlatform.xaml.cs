/*
 * A WPF window for choosing a platform and a room name for one or more scenes. The scenes are read
 * from a scene settings file, and a per-platform room history is read from a second file. The
 * constructor applies logo colours, hides every platform tile and loads the scene model. The
 * fluent setters and properties must be set before the window loads, because the load handler does
 * nothing without a platform list. _currentRoom mirrors the edit controls and is copied into the
 * selected SceneElement on every change. The tab strip holds one tab per scene plus a trailing "+"
 * tab. OK validates the input and then runs an animated starting state on a background worker,
 * which ends through RestoreOKButtonStartingStatus or a 10-second timeout. Closing writes both
 * files back.
 */
using GalriVia;
using CalabashDialogV2.Widget;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CalabashDialogV2.Model;
using CalabashDialogV2.BLL;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Threading;
using GalriVia.Model.Storage;
using GalriVia.Model.Protocol;

namespace CalabashDialogV2
{
    public partial class DialogChoosePlatform : Window, IDialog
    {
        /// <summary>
        /// Milliseconds after the OK click at which the worker gives up and restores the button
        /// with the retry caption.
        /// </summary>
        private const int MAX_STARTUP_WAITTING_MILLIS = 10000;
        /// <summary>
        /// The "+" tab is collapsed once the item count, including itself, exceeds this. Five
        /// scenes plus "+" is 6, so it stays visible. Six scenes plus "+" is 7, so it is hidden.
        /// </summary>
        private const int MAX_TAB_COUNT = 6;
        /// <summary>
        /// Forced onto _history.Max every time HistoryPath is set, overriding whatever the history
        /// file held.
        /// </summary>
        private const int DEFAULT_MAX_ROOMLIST = 3;

        private IList<string> _platforms;//可供选择的平台列表
        private Style _radioButtonStyle;
        /// <summary>
        /// Read in the constructor and written back by SaveScenesModel, so it is fixed for the
        /// window's lifetime.
        /// </summary>
        private string _scenePath = "";//场景配置文件路径
        /// <summary>
        /// Stays null when the settings file is empty or unreadable. Most scene operations below
        /// then return early.
        /// </summary>
        private SceneSettingModel _scenesModel;//场景模型
        /// <summary>
        /// Working copy of the platform id and room name being edited. Its values are pushed into
        /// the selected scene's room by ModifyPlatformId and ModifyRoomName, and it is added to the
        /// history on save.
        /// </summary>
        private UniqueRoom _currentRoom = new UniqueRoom();
        /// <summary>
        /// False until the deferred tab build in AddSceneTabViews finishes. Until then the tab
        /// SelectionChanged handler ignores the programmatic Items.Add calls, so scene selection
        /// isn't rewritten during setup.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// Created only by the HistoryPath setter. Without it, history views and SaveRoomHistory do
        /// nothing.
        /// </summary>
        private PlatformHistory _history;
        private string _historyPath = "";
        public Action<SceneSettingModel, PlatformHistory> OnChoosed;//完成按钮点击事件
        public Action OnClose;//窗体关闭事件
        private SceneModel _sceneModel = SceneModel.Multiple;
        private string _roomLabelStyle = "";
        /// <summary>
        /// Applied to the room textbox's MaxLength in the load handler, so changes after load have
        /// no effect.
        /// </summary>
        private int _SecneRoomNameMaxLength = 32;
        /// <summary>
        /// Scales the platform panel width at 111 units per column; 6 columns give 666.
        /// </summary>
        private int _platformColumn = 6;
        /// <summary>
        /// Shared between the UI thread and the background worker. The worker keeps looping while
        /// this equals Starting.
        /// </summary>
        private StartingStatus _startingStatus;
        /// <summary>
        /// Last tab index that was a real scene tab. ShieldTabItemSelected restores it when the "+"
        /// tab gets selected.
        /// </summary>
        private int _lastSelectedIndex = -1;

        public string HistoryPath
        {
            // The setter loads the history file at once. If deserialization gives null, it starts
            // an empty history. Either way it caps the list at DEFAULT_MAX_ROOMLIST.
            set
            {
                _historyPath = value;
                _history = SerializeJson<PlatformHistory>.Instance(FileIO.ReadFromFile(_historyPath));
                if (_history == null)
                {
                    _history = new PlatformHistory();
                }
                _history.Max = DEFAULT_MAX_ROOMLIST;
            }
            get
            {
                return _historyPath;
            }
        }

        public DialogChoosePlatform(string sceneConfigPath)
        {
            _scenePath = sceneConfigPath;
            // DialogViewBLL.LoadResources runs before InitializeComponent.
            DialogViewBLL.LoadResources(this);
            InitializeComponent();
            // This hook waits for SourceInitialized because the native window handle only exists
            // from that point.
            this.SourceInitialized += (o, e) =>
            {
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            };
            // Each logo setting is applied only when non-empty. The icon sources must be absolute
            // URIs, or the Uri constructor throws.
            LogoStorage logoStorage = LogoStorage.Instance();
            if (!string.IsNullOrEmpty(logoStorage.SystemIconSource))
            {
                this.Icon = new BitmapImage(new Uri(logoStorage.SystemIconSource, UriKind.Absolute));
            }

            if (!string.IsNullOrEmpty(logoStorage.CustomIconSource))
            {
                LogoImage.Source = new BitmapImage(new Uri(logoStorage.CustomIconSource, UriKind.Absolute));
            }

            if (!string.IsNullOrEmpty(logoStorage.TitleBackground))
            {
                TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(logoStorage.TitleBackground));
            }

            if (!string.IsNullOrEmpty(logoStorage.FrameBackground))
            {
                // One frame colour is shared by the window border, both panel borders and the room
                // textbox.
                System.Windows.Media.Color color = ColorUtils.Convert(logoStorage.FrameBackground);
                this.BorderBrush = new SolidColorBrush(color);
                ChoosePlatfromBorder.BorderBrush = new SolidColorBrush(color);
                RoomBorder.BorderBrush = new SolidColorBrush(color);
                SecneRoomNameTextBox.BorderBrush = new SolidColorBrush(color);
            }
            // Every tile starts collapsed. RefreshPlatformsVisibility later shows only the ids
            // passed to DisplayPlatformList.
            CleanPlatformsVisibility();
            // The scene model is loaded in the constructor, so it is ready before the load handler
            // builds tabs from it.
            InitSceneSettingModel();
        }

        public DialogChoosePlatform UniqueRoom(UniqueRoom uniqueRoom)
        {
            // Replaces the working room that is shown and validated; it returns this so the setup
            // calls can chain.
            _currentRoom = uniqueRoom;
            return this;
        }

        public DialogChoosePlatform DisplayPlatformList(IList<string> platforms)
        {
            // Required before load: the load handler returns at once when this list is null,
            // leaving the dialog empty.
            _platforms = platforms;
            return this;
        }

        public SceneModel SceneModel
        {
            set { _sceneModel = value; }
            get { return _sceneModel; }
        }

        public Style OKButtonStyle
        {
            set { this.OKButton.Style = value; }
            get { return this.OKButton.Style; }
        }

        public Style RadioButtonStyle
        {
            // Copied onto each visible platform radio button during load; a null value keeps the
            // XAML style.
            set { _radioButtonStyle = value; }
        }

        public string RoomLabelStyle
        {
            set { _roomLabelStyle = value; }
            get { return _roomLabelStyle; }
        }

        public int SecneRoomNameMaxLength
        {
            set { _SecneRoomNameMaxLength = value; }
            get { return _SecneRoomNameMaxLength; }
        }

        public int PlatformColumn
        {
            set { _platformColumn = value; }
            get { return _platformColumn; }
        }

        /// <summary>
        /// The new scene is created already Selected and appended to the model. Its tab is inserted
        /// just before the trailing "+" tab. ResetSelectedIndex then selects that new tab, and the
        /// resulting SelectionChanged clears Selected on every other scene. Last, the edit panel is
        /// blanked and the "+" tab is hidden if the limit is reached.
        /// </summary>
        internal void AddNewScene()
        {
            SceneElement se = CreateNewSceneModel();
            _scenesModel.Scenes.Add(se);
            this.ScenePickTabControl.Items.Insert(this.ScenePickTabControl.Items.Count - 1, CreateNewTabItem(se));
            ResetSelectedIndex();
            CleanScenePanel();
            RefreshSceneAddItemVisibility();
        }

        /// <summary>
        /// Removes the scene from the model and its tab by Guid. Selection then moves to the last
        /// remaining scene tab, and the "+" tab is shown again if it was hidden.
        /// </summary>
        internal void RemoveSceneByGuid(string guid)
        {
            RemoveSceneSetting(guid);
            RemoveSceneTabItem(guid);
            ResetSelectedIndex();
            RefreshSceneAddItemVisibility();
        }

        /// <summary>
        /// Setting the textbox text here fires TextChanged, which copies the trimmed name into
        /// _currentRoom and the selected scene. The history labels are built after that, so the
        /// matching label can be highlighted.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_platforms == null)
            {
                return;
            }
            RefreshSceneTabByModel();
            RefreshPlatformsVisibility();
            if (_currentRoom != null)
            {
                this.SecneRoomNameTextBox.Text = _currentRoom.RoomName;
            }
            RefreshRoomHistoryView();
            RefreshRoomLabelSelected();
            this.SecneRoomNameTextBox.MaxLength = SecneRoomNameMaxLength;
            // 111 units per platform column; for example, 6 columns give a panel width of 666.
            this.PlatformPickPanel.Width = PlatformColumn * 111;
        }

        /// <summary>
        /// Persists on every close, so in-dialog edits survive even when OK was never pressed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveScenesModel();
            SaveRoomHistory();
        }

        /// <summary>
        /// Skipped when no model was loaded, so an unreadable settings file isn't overwritten.
        /// </summary>
        public void SaveScenesModel()
        {
            if (_scenesModel == null)
            {
                return;
            }
            FileIO.Write2File(_scenePath, _scenesModel.Serialize());
        }

        public void SaveRoomHistory()
        {
            if (_history == null)
            {
                return;
            }
            // The current room is recorded in the history before writing; _history.Max bounds how
            // many rooms are kept.
            _history.Add(_currentRoom);
            string content = _history.Serialize();
            FileIO.Write2File(this.HistoryPath, content);
        }

        /// <summary>
        /// Write-only hook; assigning a status other than Starting makes the running worker loop
        /// exit on its next 50 ms check.
        /// </summary>
        public StartingStatus SetStartingStatus
        {
            set
            {
                _startingStatus = value;
            }
        }

        /// <summary>
        /// The platform is checked before the room name, and each failure shows a warning and
        /// returns. On success the starting animation begins before OnChoosed runs. The callback
        /// receives the scene model and history as they are, and either may be null.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_currentRoom.PlatformId))
            {
                DialogWarning dialog = new DialogWarning().DialogTitle(Encrypt.TEXT("未选择平台")).Message(Encrypt.TEXT("未选择平台，请检查后重试"));
                dialog.ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(_currentRoom.RoomName))
            {
                DialogWarning dialog = new DialogWarning().DialogTitle(Encrypt.TEXT("房间号为空")).Message(Encrypt.TEXT("当前房间号为空，请检查后重试"));
                dialog.ShowDialog();
                return;
            }
            UpdateStartingButtonStatus();
            if (OnChoosed != null)
            {
                OnChoosed(_scenesModel, _history);
            }
        }

        /// <summary>
        /// Animates the OK caption with zero to three trailing dots and disables the edit controls
        /// while the status is Starting. The loop runs on a BackgroundWorker thread, so every
        /// control change is posted through the Dispatcher.
        /// </summary>
        private void UpdateStartingButtonStatus()
        {
            _startingStatus = StartingStatus.Starting;
            // Dot count for the next caption; it cycles 0, 1, 2, 3, 0, and so on.
            int process = 0;
            int maxProcess = 4;
            long startupMillis = DateTimeBLL.CurrentMillisStamp();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                do
                {
                    string suffix = "";
                    for (int i = 0; i < process; ++i)
                    {
                        suffix = suffix + ".";
                    }
                    // Wraps with maxProcess 4: after 3 dots the next caption has none.
                    process = (process + 1) % maxProcess;
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        OKButton.Content = StartingStatus.Starting == _startingStatus ? string.Format(Encrypt.TEXT("启动中{0}"), suffix) : Encrypt.TEXT("确定");
                        RefreshViewEnable();
                    }));
                    // 20 sleeps of 50 ms make about one second per dot step. Checking after each
                    // sleep means a status change is noticed within about 50 ms.
                    for (int i = 0; i < 20; ++i)
                    {
                        Thread.Sleep(50);
                        // Ten seconds after the click, RestoreOKButtonStartingStatus sets UnStart.
                        // The check just below then breaks the inner loop and the outer loop ends.
                        if (DateTimeBLL.CurrentMillisStamp() - startupMillis > MAX_STARTUP_WAITTING_MILLIS)
                        {
                            RestoreOKButtonStartingStatus(Encrypt.TEXT("重试"));
                        }
                        if (StartingStatus.Starting != _startingStatus)
                        {
                            break;
                        }
                    }
                } while (_startingStatus == StartingStatus.Starting);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// All four inputs are disabled together while starting, so the scene, platform and room
        /// can't change mid-start.
        /// </summary>
        private void RefreshViewEnable()
        {
            OKButton.IsEnabled = StartingStatus.Starting != _startingStatus;
            ScenePickTabControl.IsEnabled = StartingStatus.Starting != _startingStatus;
            PlatformPickPanel.IsEnabled = StartingStatus.Starting != _startingStatus;
            SecneRoomNameTextBox.IsEnabled = StartingStatus.Starting != _startingStatus;
        }

        /// <summary>
        /// Ends the starting state from any thread. The status flips at once, stopping the worker
        /// loop, while the caption and enable changes are posted to the UI thread.
        /// </summary>
        public void RestoreOKButtonStartingStatus(string content)
        {
            _startingStatus = StartingStatus.UnStart;
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                OKButton.Content = content;
                RefreshViewEnable();
            }));
        }

        /// <summary>
        /// Nothing happens until the model exists and the tab build has finished. Selecting the "+"
        /// tab is reverted first. A tab whose Tag is null (the "+" tab) is then ignored. Otherwise
        /// its Guid becomes the only selected scene, and that scene's room is loaded into the
        /// controls.
        /// </summary>
        private void ScenePickTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_scenesModel == null || !_isLoaded)
            {
                return;
            }
            ShieldTabItemSelected();
            TabItem item = this.ScenePickTabControl.SelectedItem as TabItem;
            if (item == null || item.Tag == null)
            {
                return;
            }
            RefreshSceneSettings(item.Tag.ToString());
            RefreshRoomInfo();
        }

        /// <summary>
        /// Clicking a platform image checks the matching radio button, which raises its Checked
        /// event and runs the selection logic below.
        /// </summary>
        private void SecnePlatformSelectImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == SecnePlatformHuyaImage)
            {
                SecnePlatformHuyaRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformDouyuImage)
            {
                this.SecnePlatformDouyuRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformDouyuSeaImage)
            {
                this.SecnePlatformDouyuSeaRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformPandaImage)
            {
                this.SecnePlatformPandaRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformLongzhuImage)
            {
                this.SecnePlatformLongzhuRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformQuanminImage)
            {
                this.SecnePlatformQuanminRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformBilibiliImage)
            {
                this.SecnePlatformBilibiliRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformYYImage)
            {
                this.SecnePlatformYYRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformHuomaoImage)
            {
                this.SecnePlatformHuomaoRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformPandaXyImage)
            {
                this.SecnePlatformPandaXyRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformZhanqiImage)
            {
                this.SecnePlatformZhanqiRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformMomoImage)
            {
                this.SecnePlatformMomoRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformKKImage)
            {
                this.SecnePlatformKKRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformChushouImage)
            {
                this.SecnePlatformChushouRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatform173Image)
            {
                this.SecnePlatform173RadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformZhangyuImage)
            {
                this.SecnePlatformZhangyuRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformQieESImage)
            {
                this.SecnePlatformQieESRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformQieImage)
            {
                this.SecnePlatformQieRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformLaifengImage)
            {
                this.SecnePlatformLaifengRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformIQiyiImage)
            {
                this.SecnePlatformIQiyiRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformDawangImage)
            {
                this.SecnePlatformDawangRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformFeiyunImage)
            {
                this.SecnePlatformFeiyunRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformHuajiaoImage)
            {
                this.SecnePlatformHuajiaoRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformYingkeImage)
            {
                this.SecnePlatformYingkeRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformYizhiboImage)
            {
                this.SecnePlatformYizhiboRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformTwitchImage)
            {
                this.SecnePlatformTwitchRadioButton.IsChecked = true;
            }
            else if (sender == this.SecnePlatformMeipaiImage)
            {
                this.SecnePlatformMeipaiRadioButton.IsChecked = true;
            }
        }

        /// <summary>
        /// Each radio button's Tag holds its platform id; a missing Tag sets an empty id. The id is
        /// then copied to the selected scene and the history labels are rebuilt for the new
        /// platform.
        /// </summary>
        private void SecnePlatformSelectRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == null || !(sender is RadioButton))
            {
                return;
            }
            RadioButton button = sender as RadioButton;
            _currentRoom.PlatformId = button.Tag == null ? "" : button.Tag.ToString();
            RefreshAttentionTextBlock();
            ModifyPlatformId();
            RefreshRoomLabelByPlatformChanged();
            UniqueRoom r = DialogBLL.SelectedRoom(_scenesModel);
            System.Console.WriteLine(r);
        }

        private void SecneRoomNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The room name is trimmed before it is stored. This handler also runs when code sets
            // the text, for example in RefreshRoomInfo or on a label click.
            _currentRoom.RoomName = this.SecneRoomNameTextBox.Text.Trim();
            ModifyRoomName();
        }

        //移动窗口
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is no longer pressed; that exception is
            // swallowed.
            try
            {
                this.DragMove();
            }
            catch
            { }
        }

        //关闭窗口
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Only raises OnClose; the window itself is not closed here, that is left to the
            // handler.
            if (OnClose != null)
            {
                OnClose();
            }
        }

        /// <summary>
        /// Copies the working room name into the selected scene's room. It does nothing without a
        /// model or a selected scene that has a room.
        /// </summary>
        private void ModifyRoomName()
        {
            if (_scenesModel == null)
            {
                return;
            }
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (se == null || se.UniqueRoom == null)
            {
                return;
            }
            se.UniqueRoom.RoomName = _currentRoom.RoomName;
        }

        //清理平台的可见性
        private void CleanPlatformsVisibility()
        {
            this.SecnePlatformDouyuGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformPandaGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformLongzhuGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformBilibiliGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformQuanminGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformZhanqiGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformHuyaGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformYingkeGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformYYGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformHuomaoGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformMomoGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformZhangyuGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformChushouGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformYizhiboGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformLaifengGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformQieESGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformQieGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatform173Grid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformDouyuSeaGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformTwitchGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformMeipaiGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformIQiyiGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformHuajiaoGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformFeiyunGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformDawangGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformPandaXyGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.SecnePlatformKKGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Only unchecks the buttons. Unchecking raises no Checked event, so
        /// _currentRoom.PlatformId is not changed here.
        /// </summary>
        private void CleanScenePlatformId()
        {
            this.SecnePlatformHuyaRadioButton.IsChecked = false;
            this.SecnePlatformDouyuRadioButton.IsChecked = false;
            this.SecnePlatformDouyuSeaRadioButton.IsChecked = false;
            this.SecnePlatformPandaRadioButton.IsChecked = false;
            this.SecnePlatformLongzhuRadioButton.IsChecked = false;
            this.SecnePlatformQuanminRadioButton.IsChecked = false;
            this.SecnePlatformBilibiliRadioButton.IsChecked = false;
            this.SecnePlatformYYRadioButton.IsChecked = false;
            this.SecnePlatformHuomaoRadioButton.IsChecked = false;
            this.SecnePlatformPandaXyRadioButton.IsChecked = false;
            this.SecnePlatformZhanqiRadioButton.IsChecked = false;
            this.SecnePlatformMomoRadioButton.IsChecked = false;
            this.SecnePlatformKKRadioButton.IsChecked = false;
            this.SecnePlatformChushouRadioButton.IsChecked = false;
            this.SecnePlatform173RadioButton.IsChecked = false;
            this.SecnePlatformZhangyuRadioButton.IsChecked = false;
            this.SecnePlatformQieESRadioButton.IsChecked = false;
            this.SecnePlatformQieRadioButton.IsChecked = false;
            this.SecnePlatformLaifengRadioButton.IsChecked = false;
            this.SecnePlatformIQiyiRadioButton.IsChecked = false;
            this.SecnePlatformDawangRadioButton.IsChecked = false;
            this.SecnePlatformFeiyunRadioButton.IsChecked = false;
            this.SecnePlatformHuajiaoRadioButton.IsChecked = false;
            this.SecnePlatformYingkeRadioButton.IsChecked = false;
            this.SecnePlatformYizhiboRadioButton.IsChecked = false;
            this.SecnePlatformTwitchRadioButton.IsChecked = false;
            this.SecnePlatformMeipaiRadioButton.IsChecked = false;
        }

        //初始化场景配置信息
        private void InitSceneSettingModel()
        {
            // Returns with _scenesModel left null when the path is empty or the file has no
            // content.
            if (string.IsNullOrEmpty(_scenePath))
            {
                return;
            }
            string content = FileIO.ReadFromFile(_scenePath);
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            _scenesModel = SerializeJson<SceneSettingModel>.Instance(content);
        }

        private void CleanSceneTabView()
        {
            this.ScenePickTabControl.Items.Clear();
        }

        private void RefreshSceneAddItemVisibility()
        {
            // Assumes the last item is the "+" tab. With six scenes the item count is 7, which is
            // above MAX_TAB_COUNT, so the tab is collapsed.
            TabItem item = this.ScenePickTabControl.Items[this.ScenePickTabControl.Items.Count - 1] as TabItem;
            item.Visibility = this.ScenePickTabControl.Items.Count > MAX_TAB_COUNT ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Each tab is added in its own Dispatcher post at ApplicationIdle priority, so the tabs
        /// appear after the load handler returns, in scene order. The final post appends the "+"
        /// tab, sets _isLoaded and only then sets SelectedIndex. That SelectionChanged is therefore
        /// processed and syncs scene selection and room info.
        /// </summary>
        private void AddSceneTabViews()
        {
            if (_scenesModel == null)
            {
                return;
            }
            int index = -1;
            int selectedIndex = -1;
            foreach (SceneElement item in _scenesModel.Scenes)
            {
                index += 1;
                // The last flagged scene wins: for scenes [A selected, B, C selected]
                // selectedIndex ends at 2. With no flagged scene it stays -1, so no tab is
                // selected.
                selectedIndex = item.Selected ? index : selectedIndex;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new ThreadStart(() =>
                {
                    this.ScenePickTabControl.Items.Add(CreateNewTabItem(item));
                }));
            }
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new ThreadStart(() =>
            {
                this.ScenePickTabControl.Items.Add(CreateAddTabItem());
                _isLoaded = true;
                this.ScenePickTabControl.SelectedIndex = selectedIndex;
                RefreshSceneAddItemVisibility();
            }));
        }

        /// <summary>
        /// Single mode shows only the first scene (note the break), with no "+" tab. _isLoaded is
        /// never set, so tab selection events stay ignored.
        /// </summary>
        private void AddSingleSceneTabViews()
        {
            if (_scenesModel == null)
            {
                return;
            }
            int index = -1;
            int selectedIndex = -1;
            foreach (SceneElement item in _scenesModel.Scenes)
            {
                index += 1;
                selectedIndex = item.Selected ? index : selectedIndex;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new ThreadStart(() =>
                {
                    this.ScenePickTabControl.Items.Add(CreateNewTabItemNoX(item));
                }));
                break;
            }
        }

        //清理场景+号  场景名
        private void RefreshSceneTabView()
        {
            // Clears the tabs synchronously; the new ones arrive later through the Dispatcher
            // posts.
            CleanSceneTabView();
            AddSceneTabViews();
        }

        //清理单场景配置，不带编辑
        private void RefreshSceneTabSingle()
        {
            CleanSceneTabView();
            AddSingleSceneTabViews();
        }

        //刷新房间信息
        private void RefreshRoomInfo(SceneElement se)
        {
            // Does nothing without a scene or room. Otherwise the posted update sets the room
            // textbox and then checks the radio button whose Tag equals the stored platform id.
            // Checking it raises the Checked handler, which updates _currentRoom and the history
            // labels. An empty id unchecks all buttons, and an unmatched id leaves the buttons
            // unchanged.
            if (se == null || se.UniqueRoom == null)
            {
                return;
            }
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                this.SecneRoomNameTextBox.Text = se.UniqueRoom.RoomName;
                if (string.IsNullOrEmpty(se.UniqueRoom.PlatformId))
                {
                    CleanScenePlatformId();
                    return;
                }
                if (se.UniqueRoom.PlatformId.Equals(SecnePlatformHuyaRadioButton.Tag.ToString()))
                {
                    SecnePlatformHuyaRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformDouyuRadioButton.Tag.ToString()))
                {
                    SecnePlatformDouyuRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformDouyuSeaRadioButton.Tag.ToString()))
                {
                    SecnePlatformDouyuSeaRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformPandaRadioButton.Tag.ToString()))
                {
                    SecnePlatformPandaRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformLongzhuRadioButton.Tag.ToString()))
                {
                    SecnePlatformLongzhuRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformQuanminRadioButton.Tag.ToString()))
                {
                    SecnePlatformQuanminRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformBilibiliRadioButton.Tag.ToString()))
                {
                    SecnePlatformBilibiliRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformYYRadioButton.Tag.ToString()))
                {
                    SecnePlatformYYRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformHuomaoRadioButton.Tag.ToString()))
                {
                    SecnePlatformHuomaoRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformPandaXyRadioButton.Tag.ToString()))
                {
                    SecnePlatformPandaXyRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformZhanqiRadioButton.Tag.ToString()))
                {
                    SecnePlatformZhanqiRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformMomoRadioButton.Tag.ToString()))
                {
                    SecnePlatformMomoRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformKKRadioButton.Tag.ToString()))
                {
                    SecnePlatformKKRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformChushouRadioButton.Tag.ToString()))
                {
                    SecnePlatformChushouRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatform173RadioButton.Tag.ToString()))
                {
                    SecnePlatform173RadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformZhangyuRadioButton.Tag.ToString()))
                {
                    SecnePlatformZhangyuRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformQieESRadioButton.Tag.ToString()))
                {
                    SecnePlatformQieESRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformQieRadioButton.Tag.ToString()))
                {
                    SecnePlatformQieRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformLaifengRadioButton.Tag.ToString()))
                {
                    SecnePlatformLaifengRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformIQiyiRadioButton.Tag.ToString()))
                {
                    SecnePlatformIQiyiRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformDawangRadioButton.Tag.ToString()))
                {
                    SecnePlatformDawangRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformFeiyunRadioButton.Tag.ToString()))
                {
                    SecnePlatformFeiyunRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformHuajiaoRadioButton.Tag.ToString()))
                {
                    SecnePlatformHuajiaoRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformYingkeRadioButton.Tag.ToString()))
                {
                    SecnePlatformYingkeRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformYizhiboRadioButton.Tag.ToString()))
                {
                    SecnePlatformYizhiboRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformTwitchRadioButton.Tag.ToString()))
                {
                    SecnePlatformTwitchRadioButton.IsChecked = true;
                }
                else if (se.UniqueRoom.PlatformId.Equals(SecnePlatformMeipaiRadioButton.Tag.ToString()))
                {
                    SecnePlatformMeipaiRadioButton.IsChecked = true;
                }
            }));
        }

        //场景Tab
        private TabItem CreateNewTabItem(SceneElement element)
        {
            // The Tag carries the scene Guid. SelectionChanged uses it to find the scene, and
            // RemoveSceneTabItem uses it to find the tab.
            TabItem item = new TabItem();
            item.Header = element.Title;
            item.Tag = element.Guid;
            item.Margin = new Thickness(0);
            // TryFindResource returns null for a missing key, leaving the default tab style
            // instead of throwing.
            item.Style = this.TryFindResource("SceneRemoveTabItemStyle") as Style;
            item.BorderBrush = null;
            item.Foreground = Brushes.Black;
            item.FontSize = 12;
            item.BorderThickness = new Thickness(0);
            item.IsHitTestVisible = true;
            item.Background = null;
            item.Cursor = System.Windows.Input.Cursors.Hand;
            item.Width = 80;
            item.Height = 30;
            item.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            item.Padding = new Thickness(0);
            item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            item.FontWeight = System.Windows.FontWeights.Normal;
            // A tab built for the selected scene is pre-selected and also loads that scene's room
            // into the controls.
            if (element.Selected)
            {
                item.IsSelected = true;
                RefreshRoomInfo(element);
            }
            return item;
        }

        /// <summary>
        /// Same as CreateNewTabItem except for the style key, used in single-scene mode.
        /// </summary>
        private TabItem CreateNewTabItemNoX(SceneElement element)
        {
            TabItem item = new TabItem();
            item.Header = element.Title;
            item.Tag = element.Guid;
            item.Margin = new Thickness(0);
            item.Style = this.TryFindResource("SceneTabItemStyle") as Style;
            item.BorderBrush = null;
            item.Foreground = Brushes.Black;
            item.FontSize = 12;
            item.BorderThickness = new Thickness(0);
            item.IsHitTestVisible = true;
            item.Background = null;
            item.Cursor = System.Windows.Input.Cursors.Hand;
            item.Width = 80;
            item.Height = 30;
            item.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            item.Padding = new Thickness(0);
            item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            item.FontWeight = System.Windows.FontWeights.Normal;
            if (element.Selected)
            {
                item.IsSelected = true;
                RefreshRoomInfo(element);
            }
            return item;
        }

        /// <summary>
        /// This tab gets no Tag, which is how SelectionChanged and RemoveSceneTabItem tell it apart
        /// from scene tabs.
        /// </summary>
        private TabItem CreateAddTabItem()
        {
            TabItem item = new TabItem();
            item.Header = "+";
            item.Margin = new Thickness(0);
            // FindResource, unlike TryFindResource above, throws when the key is missing.
            item.Style = this.FindResource(Encrypt.TEXT("SceneAddTabItemStyle")) as Style;
            item.BorderBrush = null;
            item.Foreground = Brushes.Black;
            item.FontSize = 12;
            item.BorderThickness = new Thickness(0);
            item.IsHitTestVisible = true;
            item.Background = null;
            item.Cursor = System.Windows.Input.Cursors.Hand;
            item.Width = 40;
            item.Height = 30;
            item.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            item.Padding = new Thickness(0);
            item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            item.FontWeight = System.Windows.FontWeights.Normal;
            item.IsSelected = false;
            return item;
        }

        /// <summary>
        /// Walks the platform panel. Each Grid whose first child is a tagged RadioButton is made
        /// visible when its Tag is in _platforms, and gets _radioButtonStyle if one was set. Other
        /// grids keep the collapsed state set in the constructor.
        /// </summary>
        private void RefreshPlatformsVisibility()
        {
            UIElementCollection plats = this.PlatformPickPanel.Children;
            for (int pi = 0; pi < plats.Count; ++pi)
            {
                if (plats[pi] is Grid)
                {
                    UIElementCollection grids = (plats[pi] as Grid).Children;
                    if (grids[0] is RadioButton)
                    {
                        RadioButton radioButton = grids[0] as RadioButton;
                        if (radioButton.Tag != null)
                        {
                            string platformId = radioButton.Tag.ToString();
                            if (ContainsPlatform(platformId))
                            {
                                Grid grid = plats[pi] as Grid;
                                grid.Visibility = System.Windows.Visibility.Visible;
                                if (_radioButtonStyle != null)
                                {
                                    (grid.Children[0] as RadioButton).Style = _radioButtonStyle;
                                }
                                Console.WriteLine(platformId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear, case-sensitive ordinal search of the platform list given to DisplayPlatformList.
        /// </summary>
        private bool ContainsPlatform(string platform)
        {
            foreach (string pt in _platforms)
            {
                if (pt.Equals(platform))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the working platform id into the selected scene's room, with the same early
        /// returns as ModifyRoomName.
        /// </summary>
        private void ModifyPlatformId()
        {
            if (_scenesModel == null)
            {
                return;
            }
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (se == null || se.UniqueRoom == null)
            {
                return;
            }
            se.UniqueRoom.PlatformId = _currentRoom.PlatformId;
        }

        /// <summary>
        /// The helper fills the flag and tip text through ref parameters. Hidden, unlike Collapsed,
        /// keeps the text block's layout space when no tip is shown.
        /// </summary>
        private void RefreshAttentionTextBlock()
        {
            bool flag = false;
            string tip = "";
            DialogBLL.ModifyConnectTipDisplayFlag(_currentRoom, ref flag, ref tip);
            this.AttentionTextBlock.Visibility = flag ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            this.AttentionTextBlock.Text = tip;
        }

        /// <summary>
        /// An index at or past Count - 1 means the trailing "+" tab, so the previous scene tab is
        /// reselected. With 3 scenes plus "+", selecting index 3 reverts to, say, 1. Setting
        /// SelectedIndex raises SelectionChanged again, and that pass handles the restored tab.
        /// </summary>
        private void ShieldTabItemSelected()
        {
            if (this.ScenePickTabControl.SelectedIndex >= this.ScenePickTabControl.Items.Count - 1)
            {
                this.ScenePickTabControl.SelectedIndex = _lastSelectedIndex;
                return;
            }
            _lastSelectedIndex = this.ScenePickTabControl.SelectedIndex;
        }

        /// <summary>
        /// Makes the scene whose Guid matches the tag the only one with Selected set.
        /// </summary>
        private void RefreshSceneSettings(string tag)
        {
            foreach (SceneElement se in _scenesModel.Scenes)
            {
                se.Selected = se.Guid.Equals(tag);
            }
        }

        private void RefreshRoomInfo()
        {
            if (_scenesModel == null)
            {
                return;
            }
            SceneElement se = _scenesModel.SelectedSceneElement();
            RefreshRoomInfo(se);
        }

        /// <summary>
        /// Strips the title prefix from each title and parses the rest as a number; titles that
        /// don't parse count as 0. For titles with suffixes 1 and 3 plus one custom title, max is 3
        /// and the result is the prefix followed by 4.
        /// </summary>
        private string NewSceneTitle()
        {
            if (_scenesModel == null)
            {
                return "";
            }
            string title = Encrypt.TEXT("场景");
            int max = 0;
            foreach (SceneElement se in _scenesModel.Scenes)
            {
                int number = 0;
                int.TryParse(se.Title.Replace(title, ""), out number);
                if (number > max)
                {
                    max = number;
                }
            }
            return string.Format("{0}{1}", title, max + 1);
        }

        /// <summary>
        /// 新建的，相关数据
        /// </summary>
        private SceneElement CreateNewSceneModel()
        {
            //场景名称，新建guid，选中
            SceneElement se = new SceneElement();
            se.Title = NewSceneTitle();
            se.Guid = GuidBLL.GetGuidPresuffix();
            se.Selected = true;
            se.UniqueRoom = new UniqueRoom();
            return se;
        }

        private void ResetSelectedIndex()
        {
            if (this.ScenePickTabControl == null || this.ScenePickTabControl.Items == null)
            {
                return;
            }
            // Count - 2 is the last scene tab, just before "+". With 4 items this selects 2; the
            // result is clamped to 0 when fewer than 2 items exist.
            int tempSelectedIndex = this.ScenePickTabControl.Items.Count - 2;
            this.ScenePickTabControl.SelectedIndex = tempSelectedIndex < 0 ? 0 : tempSelectedIndex;
        }

        private void CleanSceneRoomName()
        {
            this.SecneRoomNameTextBox.Text = "";
        }

        private void CleanScenePanel()
        {
            CleanScenePlatformId();
            // Clearing the textbox fires TextChanged, so the selected scene's room name becomes
            // empty too.
            CleanSceneRoomName();
        }

        //场景配置
        //根据模式刷新场景列表状态
        private void RefreshSceneTabByModel()
        {
            // The three modes differ only in how much of the tab strip exists. None hides it and
            // loads the selected room directly. Single shows one tab that can't be edited.
            // Multiple shows removable tabs plus "+".
            switch (this.SceneModel)
            {
                case SceneModel.None:
                    RefreshSceneTitleWithNone();
                    break;
                case SceneModel.Single:
                    RefreshSceneTitleWithSignle();
                    break;
                case SceneModel.Multiple:
                    RefreshSceneTitleWithMultiple();
                    break;
            }
        }

        //不带场景操作栏
        private void RefreshSceneTitleWithNone()
        {
            this.ScenePickTitleGrid.Visibility = System.Windows.Visibility.Collapsed;
            RefreshRoomInfo();
        }

        //单个场景不带编辑
        private void RefreshSceneTitleWithSignle()
        {
            this.ScenePickTitleGrid.Visibility = System.Windows.Visibility.Visible;
            RefreshSceneTabSingle();
        }

        //场景多Tab的情况
        private void RefreshSceneTitleWithMultiple()
        {
            this.ScenePickTitleGrid.Visibility = System.Windows.Visibility.Visible;
            RefreshSceneTabView();
        }

        private void RefreshRoomHistoryView()
        {
            // Uses DialogBLL.SelectedRoom, so without a flagged scene the first scene's platform
            // decides which history is shown.
            UniqueRoom r = DialogBLL.SelectedRoom(_scenesModel);
            if (!RoomAccess(r))
            {
                return;
            }
            RoomHistory history = _history.History[r.PlatformId];
            if (history == null)
            {
                return;
            }
            // Iterates the room list back to front, so the last stored room becomes the first
            // label in the wrap panel.
            for (int i = history.RoomList.Count - 1; i >= 0; --i)
            {
                AddNewRoomLabel(history.RoomList[i]);
            }
            RefreshRoomLabelSelected(r.RoomName);
        }

        private bool RoomAccess(UniqueRoom room)
        {
            // True only for a room with a non-empty platform id that has an entry in a non-empty,
            // loaded history. This guard keeps the indexer in RefreshRoomHistoryView from seeing a
            // missing key.
            return room != null && _history != null && _history.History.Count > 0 && !string.IsNullOrEmpty(room.PlatformId) && _history.History.ContainsKey(room.PlatformId);
        }

        private void AddNewRoomLabel(string roomName)
        {
            RoomLabel label = new RoomLabel();
            label.Margin = new Thickness(0, 0, 5, 0);
            label.TextFontSize = 12;
            label.TextFontWeight = FontWeights.Normal;
            label.Text = roomName;
            // Each handler captures its own label and room name, so clicks and removals act on the
            // label that raised them.
            label.OnClick += new RoomLabel.Click(() =>
            {
                RoomLabelClicked(label, roomName);
            });
            label.OnRemove += new RoomLabel.Remove(() =>
            {
                RoomLabelRemoved(label, roomName);
            });
            label.RadiusStyle = RoomLabelStyle;
            this.RoomHistoryWrapPanel.Children.Add(label);
        }

        /// <summary>
        /// Setting the text first lets TextChanged propagate the name to the scene. Then only this
        /// label is highlighted.
        /// </summary>
        private void RoomLabelClicked(RoomLabel label, string roomName)
        {
            this.SecneRoomNameTextBox.Text = roomName;
            UnselectedAllRoomLabel();
            label.Selected = true;
        }

        /// <summary>
        /// Removes the label and the matching history entry for the selected scene's platform. If
        /// the removed room was the current one, the scene's room switches to that platform's
        /// LastRoomName, the controls refresh and the new label is highlighted.
        /// </summary>
        private void RoomLabelRemoved(RoomLabel label, string roomName)
        {
            RemoveRoomLabel(label);
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (se == null || se.UniqueRoom == null)
            {
                return;
            }
            _history.Remove(new UniqueRoom()
            {
                PlatformId = se.UniqueRoom.PlatformId,
                RoomName = roomName
            });
            if (se.UniqueRoom.RoomName.Equals(roomName))
            {
                string nextRoomName = _history.History[se.UniqueRoom.PlatformId].LastRoomName();
                se.UniqueRoom.RoomName = nextRoomName;
                RefreshRoomInfo();
                RefreshRoomLabelSelected(nextRoomName);
            }
        }

        private void UnselectedAllRoomLabel()
        {
            foreach (object child in RoomHistoryWrapPanel.Children)
            {
                if (child is RoomLabel)
                {
                    (child as RoomLabel).Selected = false;
                }
            }
        }

        private void ClearRoomLabel()
        {
            this.RoomHistoryWrapPanel.Children.Clear();
        }

        private void RemoveRoomLabel(RoomLabel label)
        {
            this.RoomHistoryWrapPanel.Children.Remove(label);
        }

        /// <summary>
        /// Highlights only the first label whose text equals the selected scene's room name, after
        /// clearing every highlight.
        /// </summary>
        private void RefreshRoomLabelSelected()
        {
            UnselectedAllRoomLabel();
            if (_scenesModel == null)
            {
                return;
            }
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (se == null || se.UniqueRoom == null)
            {
                return;
            }
            foreach (object child in RoomHistoryWrapPanel.Children)
            {
                if (child is RoomLabel && (child as RoomLabel).Text.Equals(se.UniqueRoom.RoomName))
                {
                    (child as RoomLabel).Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but matches a given name instead of the selected scene's
        /// room.
        /// </summary>
        private void RefreshRoomLabelSelected(string roomName)
        {
            UnselectedAllRoomLabel();
            foreach (object child in RoomHistoryWrapPanel.Children)
            {
                if (child is RoomLabel && (child as RoomLabel).Text.Equals(roomName))
                {
                    (child as RoomLabel).Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the history labels from scratch, so labels from the previous platform don't
        /// linger.
        /// </summary>
        public void RefreshRoomLabelByPlatformChanged()
        {
            ClearRoomLabel();
            RefreshRoomHistoryView();
        }

        private void RemoveSceneSetting(string guid)
        {
            if (_scenesModel == null || _scenesModel.Scenes == null)
            {
                return;
            }
            // Iterating backwards keeps RemoveAt from shifting unvisited items; every scene with
            // the Guid is removed.
            for (int index = _scenesModel.Scenes.Count - 1; index >= 0; --index)
            {
                if (!string.IsNullOrEmpty(_scenesModel.Scenes[index].Guid) && _scenesModel.Scenes[index].Guid.Equals(guid))
                {
                    _scenesModel.Scenes.RemoveAt(index);
                }
            }
        }

        private void RemoveSceneTabItem(string guid)
        {
            // Backward removal of each tab tagged with the Guid. The "+" tab has no Tag and is
            // never removed.
            for (int index = this.ScenePickTabControl.Items.Count - 1; index >= 0; --index)
            {
                if (this.ScenePickTabControl.Items[index] is TabItem)
                {
                    TabItem item = this.ScenePickTabControl.Items[index] as TabItem;
                    if (item.Tag != null && guid.Equals(item.Tag.ToString()))
                    {
                        this.ScenePickTabControl.Items.RemoveAt(index);
                    }
                }
            }
        }
    }
}
