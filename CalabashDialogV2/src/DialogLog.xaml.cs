/*
 * Shows a scrolling log of text lines in a window placed next to a reference rectangle. Callers
 * set it up through chaining methods: Father gives the control to relabel, and X and Y set the
 * position. AddPanel can be called from any thread because it posts to the Dispatcher, and it
 * limits how many lines the panel holds. Hiding or minimising resets the caller's control to its
 * show-log label.
 */
using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;
using GalriVia;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace CalabashDialogV2
{
    public partial class DialogLog : Window, IDialog
    {
        /// <summary>
        /// 最大缓存
        /// </summary>
        private const int MAX_CACHE_SIZE = 1000;
        /// <summary>
        /// 最小缓存 - 清空最大缓存到只剩最小缓存
        /// </summary>
        private const int MIN_CACHE_SIZE = 100;

        /// <summary>
        /// These are optional caller-owned controls whose label ResetFatherState restores; either
        /// one or both may stay null.
        /// </summary>
        private Button _fatherButton;
        private TextBlock _fatherTextBlock;

        public DialogLog()
        {
            InitializeComponent();
            // Manual placement lets the Left and Top set by X and Y take effect instead of a
            // startup position.
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual; // 重设弹窗位置 - 平台联动
            SourceInitialized += new EventHandler((o, e) =>
            {
                // 刷新Alt+右键菜单窗口
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            });
            LogoStorage logo = LogoStorage.Instance();
            if (!string.IsNullOrEmpty(logo.SystemIconSource))
                this.Icon = new BitmapImage(new Uri(logo.SystemIconSource, UriKind.Absolute));
            if (!string.IsNullOrEmpty(logo.CustomIconSource))
                this.LogoImage.Source = new BitmapImage(new Uri(logo.CustomIconSource, UriKind.Absolute));
            if (!string.IsNullOrEmpty(logo.TitleBackground))
                this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(logo.TitleBackground));
            if (!string.IsNullOrEmpty(logo.FrameBackground))
                this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(logo.FrameBackground));
        }
        public DialogLog Father(Button button)
        {
            _fatherButton = button;
            return this;
        }
        public DialogLog Father(TextBlock textBlock)
        {
            _fatherTextBlock = textBlock;
            return this;
        }
        /// <summary>
        /// Puts the window's left edge at the reference's right edge: left 100 and width 300 give
        /// Left 400.
        /// </summary>
        public DialogLog X(double left, double width)
        {
            /// 窗口左侧加水平偏移像素形成新的窗口左边距
            Left = left + width;
            return this;
        }
        /// <summary>
        /// Centres the window vertically on the reference using this.Height: top 200, height 100
        /// and a window Height of 500 give Top 200 - 200 = 0.
        /// </summary>
        public DialogLog Y(double top, double height)
        {
            /// 窗口顶侧减高度差的一半偏移像素形成新的窗口顶边距
            Top = top - (this.Height - height) / 2;
            return this;
        }

        #region 建造基础架构
        /// <summary>
        /// 增加一句日志
        /// </summary>
        public void AddPanel(string s)
        {
            // Null or empty lines are dropped before anything is queued.
            if (string.IsNullOrEmpty(s)) return;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                // 当缓存达到最大缓存数时, 清除旧有的部分缓存数
                if (this.mainStackPanel.Children.Count > MAX_CACHE_SIZE)
                    this.mainStackPanel.Children.RemoveRange(0, 900);
                TextBlock textBlock = new TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.Text = s;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                this.mainStackPanel.Children.Add(textBlock);
                // 日志生成, 保持滚动条在最下方
                this.mainScrollViewer.ScrollToEnd();
            }));
        }
        #endregion

        #region 产品事件
        /// <summary>
        /// 鼠标按下, 移动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch { }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }
        /// <summary>
        /// 最小化窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            MinimizeDialog();
        }
        /// <summary>
        /// 清空日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.mainStackPanel.Children.Clear();
            }
            catch { }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // The close handler ignores its arguments, so passing nulls gives both buttons one
            // close path.
            WindowCloseButton_Click(null, null);
        }
        #endregion

        #region 行为
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void CloseDialog()
        {
            // Hiding keeps the logged lines, so reopening the window shows earlier output.
            this.Hide();
            ResetFatherState();
        }
        /// <summary>
        /// 最小化窗口
        /// </summary>
        private void MinimizeDialog()
        {
            this.WindowState = WindowState.Minimized;
            ResetFatherState();
        }
        /// <summary>
        /// Called after hiding or minimising, since the log is no longer visible and the caller's
        /// control should offer to show it again.
        /// </summary>
        private void ResetFatherState() {
            if (_fatherButton != null)
                _fatherButton.Content = Encrypt.TEXT("显示日志窗口");
            if (_fatherTextBlock != null)
                _fatherTextBlock.Text = Encrypt.TEXT("显示日志");
        }
        #endregion
    }
}
