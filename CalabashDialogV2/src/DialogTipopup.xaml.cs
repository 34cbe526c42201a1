/*
 * Shows a themed notice window with an OK button, a close button and a function button. The
 * constructor applies icon, logo and colour settings from the shared LogoStorage instance, each
 * only when its value is non-empty. OK and the close button both go through CloseDialog, which
 * hands closing to OnCloseClick subscribers if there are any. The function button only raises
 * OnFunctionClick and leaves the window open.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;
using GalriVia;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogTipopup.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTipopup : Window, IDialog
    {
        public delegate void FunctionClick();
        public event FunctionClick OnFunctionClick;
        public delegate void CloseClick();
        private CloseClick closeClcik;

        /// <summary>
        /// Explicit accessors store handlers in a private delegate so CloseDialog can test it for
        /// null and invoke it.
        /// </summary>
        public event CloseClick OnCloseClick
        {
            add
            {
                this.closeClcik += value;
            }
            remove
            {
                this.closeClcik -= value;
            }
        }

        public DialogTipopup()
        {
            InitializeComponent();
            this.SourceInitialized += delegate(object o, EventArgs e) { DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this); };
            LogoStorage appWindow = LogoStorage.Instance();
            if (!String.IsNullOrEmpty(appWindow.SystemIconSource))
            {
                Window.Icon = new BitmapImage(new Uri(appWindow.SystemIconSource, UriKind.Absolute));
            }
            if (!String.IsNullOrEmpty(appWindow.CustomIconSource))
            {
                LogoImage.Source = new BitmapImage(new Uri(appWindow.CustomIconSource, UriKind.Absolute));
            }
            if (!String.IsNullOrEmpty(appWindow.TitleBackground))
            {
                TopGrid.Background = new System.Windows.Media.SolidColorBrush(ColorUtils.Convert(appWindow.TitleBackground));
            }
            if (!String.IsNullOrEmpty(appWindow.FrameBackground))
            {
                this.BorderBrush = new System.Windows.Media.SolidColorBrush(ColorUtils.Convert(appWindow.FrameBackground));
            }
        }

        /// <summary>
        /// Sets both the visible heading and the window's Title, and returns this for chaining.
        /// </summary>
        public DialogTipopup ReTitle(string title)
        {
            this.TitleTextBlock.Text = title;  //这个是更改提示框上 文字显示 
            this.Title = title;            //这个是更改提示框上Title属性文字
            return this;
        }

        private void CloseDialog()
        {
            // When any OnCloseClick handler exists, the window is not closed here; the handler
            // decides whether to close it.
            if (closeClcik != null)
            {
                closeClcik();
            }
            else
            {
                this.Close();
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void FunctionButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnFunctionClick != null)
            {
                OnFunctionClick();
            }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is already released, so that case is ignored.
                this.DragMove();
            }
            catch
            {

            }
        }
    }
}
