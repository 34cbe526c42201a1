/*
 * Shows a warning window whose title and message are set through chained calls. Its look comes
 * from the shared LogoStorage instance, and it registers with DialogViewBLL once its native handle
 * exists. Both the in-window close button and the title-bar close button end in CloseDialog, which
 * closes the window for good. The left-button handler lets the user drag the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalriVia;
using GalriVia.Model.Storage;

namespace CalabashDialogV2
{
    public partial class DialogWarning : Window
    {
        /// <summary>
        /// 构造
        /// </summary>
        public DialogWarning()
        {
            InitializeComponent();

            //当窗口载体SourceInitialized后
            SourceInitialized += (o, e) => 
            {
                // This is deferred to SourceInitialized because a WPF window's native handle
                // exists only from that event on.
                BLL.DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this); 
            };

            //加载系统和自定义图标
            LogoStorage _store_logo = LogoStorage.Instance();
            // Empty settings keep the XAML look. A non-empty icon value must be an absolute URI or
            // the Uri constructor throws, and the two colour strings go through
            // ColorUtils.Convert.
            if (!string.IsNullOrEmpty(_store_logo.SystemIconSource))
            {
                this.Icon = new BitmapImage(new Uri(_store_logo.SystemIconSource, UriKind.Absolute));
            }
            if (!string.IsNullOrEmpty(_store_logo.CustomIconSource))
            {
                this.LogoImage.Source = new BitmapImage(new Uri(_store_logo.CustomIconSource, UriKind.Absolute));
            }
            if (!string.IsNullOrEmpty(_store_logo.TitleBackground))
            {
                this.TopGrid.Background = new SolidColorBrush(GalriVia.ColorUtils.Convert(_store_logo.TitleBackground));
            }
            if (!string.IsNullOrEmpty(_store_logo.FrameBackground))
            {
                this.BorderBrush = new SolidColorBrush(GalriVia.ColorUtils.Convert(_store_logo.FrameBackground));
            }
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title">标题</param>
        /// <returns>自身</returns>
        public DialogWarning DialogTitle(string title)
        {
            TitleTextBlock.Text = title;
            // Returning the window lets calls chain, e.g. new
            // DialogWarning().DialogTitle(t).Message(m).ShowDialog().
            return this;
        }

        /// <summary>
        /// 设置消息
        /// </summary>
        /// <param name="msg">消息</param>
        /// <returns>自身</returns>
        public DialogWarning Message(string msg)
        {
            ContentTextBlock.Text = msg;
            return this;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseDialog()
        {
            // Close releases the window, unlike the Hide used by DialogUpdate, so this instance
            // cannot be shown again afterwards.
            this.Close();
        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException when the left button is no longer pressed,
            // and the empty catch keeps that exception inside the handler.
            try { this.DragMove(); }
            catch { }
        }
    }
}
