/*
 * Shows a WPF tip window with a message, an OK button and an optional extra function button. It
 * takes the same LogoStorage icon and colour settings as the question dialog, each applied only
 * when its string is non-empty. The text setters return the same instance so calls can chain. The
 * caller can take over the buttons through two events. When OnCloseClick has a subscriber, OK and
 * the title-bar close raise it instead of closing the window. No result value is kept.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalriVia.Model.Storage;
using GalriVia;
using CalabashDialogV2.BLL;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogTip.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTip : Window, IDialog
    {
        public DialogTip()
        {
            InitializeComponent();

            this.SourceInitialized += (o, e) =>
            {
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            };

            LogoStorage logoStorage = LogoStorage.Instance();
            if (!string.IsNullOrEmpty(logoStorage.SystemIconSource))
            {
                this.Icon = new BitmapImage(new Uri(logoStorage.SystemIconSource, UriKind.Absolute));
            }
            if (!string.IsNullOrEmpty(logoStorage.CustomIconSource))
            {
                this.LogoImage.Source = new BitmapImage(new Uri(logoStorage.CustomIconSource, UriKind.Absolute));
            }
            if (!string.IsNullOrEmpty(logoStorage.TitleBackground))
            {
                this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(logoStorage.TitleBackground));
            }
            if (!string.IsNullOrEmpty(logoStorage.FrameBackground))
            {
                this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(logoStorage.FrameBackground));
            }
        }

        public delegate void FunctionClick();
        /// <summary>
        /// Raised by the function button; with no subscriber, clicking it does nothing.
        /// </summary>
        public event FunctionClick OnFunctionClick;

        public delegate void CloseClick();
        /// <summary>
        /// Once subscribed, this handler replaces closing, so the subscriber must close the window
        /// itself if it should go away.
        /// </summary>
        public event CloseClick OnCloseClick;

        public DialogTip ReTitle(string title)
        {
            this.TitleTextBlock.Text = title;
            // The window's own Title is set along with the visible text block, so both show the
            // same caption.
            this.Title = title;
            return this;
        }

        public DialogTip Tip(string content)
        {
            this.ContentTextBlock.Text = content;
            return this;
        }

        public DialogTip Function(string functionText)
        { 
            // The function button is made visible only here, so a tip that never calls Function
            // shows only OK.
            this.FunctionButton.Visibility = Visibility.Visible;
            this.FunctionButton.Content = functionText;
            return this;
        }

        private void CloseDialog()
        {
            // The early return means Close is never called while a subscriber exists.
            if (OnCloseClick != null)
            {
                OnCloseClick();
                return;
            }
            this.Close();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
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
            this.CloseDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is no longer pressed, and the exception is
                // swallowed.
                this.DragMove();
            }
            catch { }
        }
    }
}
