/*
 * Shows a WPF question window whose outcome, OK or Cancel, the caller reads afterwards from
 * returnValue. The constructor takes icon and colour settings from the LogoStorage singleton,
 * applying each one only when its stored string is non-empty. It also defers a DialogViewBLL call
 * to SourceInitialized. The text setters each return the same instance, so calls can be chained
 * before the window is shown. Every button routes through CloseDialog, which records the outcome
 * before closing.
 */
using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;
using GalriVia;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogQuestion.xaml 的交互逻辑
    /// </summary>
    public partial class DialogQuestion : Window, IDialog
    {
        public enum DialogReturn
        { 
            Cancel,
            OK
        }

        /// <summary>
        /// Starts as Cancel, the enum's zero value, so a window closed without a button click also
        /// reads as Cancel.
        /// </summary>
        public DialogReturn returnValue;

        public DialogQuestion()
        {
            InitializeComponent();

            // SourceInitialized fires once the native window handle exists, after the constructor
            // has returned.
            this.SourceInitialized += (o, e) =>
            {
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            };


            LogoStorage logoStorage = LogoStorage.Instance();
            // A non-empty path must be an absolute URI, or the Uri constructor throws here.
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

        public DialogQuestion DialogTitle(string title)
        {
            this.TitleTextBlock.Text = title;
            return this;
        }

        public DialogQuestion Question(string content)
        {
            this.ContentTextBlock.Text = content;
            return this;
        }

        public DialogQuestion OKContent(string okContent)
        {
            this.OKButton.Content = okContent;
            return this;
        }

        public DialogQuestion CloseContent(string cancelContent)
        {
            this.CloseButton.Content = cancelContent;
            return this;
        }

        /// <summary>
        /// The outcome is stored before Close so it is already set when the caller regains control
        /// after the window closes.
        /// </summary>
        private void CloseDialog(DialogReturn returnV = DialogReturn.Cancel)
        {
            returnValue = returnV;
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not actually down, and the empty catch
                // turns that into a no-op.
                this.DragMove();
            }
            catch { }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog(DialogReturn.Cancel);
        }

        /// <summary>
        /// This second button also maps to Cancel, so it and the title-bar close give the same
        /// result.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog(DialogReturn.Cancel);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog(DialogReturn.OK);
        }
    }
}
