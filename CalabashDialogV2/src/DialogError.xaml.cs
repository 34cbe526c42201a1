/*
 * Builds an error window whose title carries an error code and whose body holds the message, a
 * help contact line and, when one is given, the exception's message and stack trace. The public
 * constructor chains to the private one, so the XAML is built and the SourceInitialized hook is
 * attached before any named element is filled in. It then applies any branding from LogoStorage.
 * The OK and title-bar close buttons both end in Close.
 */
using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;
using GalriVia;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace CalabashDialogV2
{
    public partial class DialogError : Window, IDialog
    {
        private DialogError()
        {
            InitializeComponent();
            SourceInitialized += new EventHandler((o, e) =>
            {
                // 刷新Alt+右键菜单窗口
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            });
        }

        /// <summary>
        /// 默认输出Log
        /// </summary>
        /// <param name="code"></param>
        /// <param name="msg"></param>
        /// <param name="ex"></param>
        public DialogError(int code, string msg, Exception ex = null) : this()
        {
            // A positive code is shown after the label, while zero or a negative code leaves only
            // the label: code 404 gives "错误 404" and code 0 gives "错误 ".
            this.TitleTextBlock.Text = string.Format("错误 {0}", 0 < code ? Convert.ToString(code) : "");
            // When ex is null the tail is empty, so the body ends with a line break after the
            // contact number.
            this.ContentTextBlock.Text = string.Format("{0}{1}如需帮助, 请加群:{2}{3}{4}"
                , msg
                , Environment.NewLine
                , Contact.qqNumber
                , Environment.NewLine
                , ex == null ? "" : ex.Message + Environment.NewLine + ex.StackTrace); // 如果有异常信息, 附加在提示语
            // Each branding value is applied only when non-empty, so an empty setting keeps the
            // XAML look; icon sources must be absolute URIs or the Uri constructor throws.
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

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyTextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 先清空剪切板, 再写入
                System.Windows.Clipboard.Clear();
                // Clipboard exceptions, which can occur when another process holds the clipboard
                // open, are swallowed, so a failed copy leaves the dialog unchanged.
                System.Windows.Clipboard.SetData(System.Windows.DataFormats.Text, this.ContentTextBlock.Text);
            }
            catch { }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }
        /// <summary>
        /// 移动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left mouse button is down,
                // hence the empty catch.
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
        /// 关闭窗口
        /// </summary>
        private void CloseDialog()
        {
            // Close rather than Hide, so this window cannot be shown again and a new instance is
            // needed for each error.
            this.Close();
        }
    }
}
