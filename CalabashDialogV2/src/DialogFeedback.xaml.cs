/*
 * Collects a feedback message, a nickname and a numeric contact number, validates them, and sends
 * them with plugin and platform details as query parameters in an HTTP GET. Callers configure it
 * with the chaining setters, each of which only stores a field that SubmitAsync reads later. The
 * text boxes keep _mail, _nickname and _content in step through the TextChanged handler, so
 * validation and submission read the fields and not the controls. Sending runs on a
 * BackgroundWorker that posts UI changes through the Dispatcher and hands the server reply to the
 * callback.
 */
using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;
using GalriVia;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace CalabashDialogV2
{
    public partial class DialogFeedback : Window, IDialog
    {
        /// <summary>
        /// 反馈成功回调处理器
        /// </summary>
        private FeedbackResponeHandler _fbr;
        /// <summary>
        /// 反馈接口
        /// </summary>
        private string _url;
        /// <summary>
        /// 插件名称
        /// </summary>
        private string _pluginName;
        /// <summary>
        /// 插件版本
        /// </summary>
        private string _pluginVersion;
        /// <summary>
        /// 平台Id
        /// </summary>
        private string _platformId;
        /// <summary>
        /// 房间名称
        /// </summary>
        private string _roomName;
        /// <summary>
        /// 联系方式, 默认是QQ
        /// </summary>
        private string _mail;
        /// <summary>
        /// 反馈人昵称
        /// </summary>
        private string _nickname;
        /// <summary>
        /// 反馈内容
        /// </summary>
        private string _content;
        /// <summary>
        /// Any field not later set through a chaining setter is submitted with these defaults, and
        /// a null callback means submission ends without notifying anyone.
        /// </summary>
        public DialogFeedback(FeedbackResponeHandler fbr)
        {
            _url = "http://service.example:7001/recv_tip.php";
            _pluginName = "Undefind";
            _pluginVersion = "Undefind";
            _platformId = "Undefind";
            _roomName = "Undefind";
            _mail = "";
            _nickname = "";
            _content = "";
            InitializeComponent();
            _fbr = fbr;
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
        public DialogFeedback PluginName(string name)
        {
            _pluginName = name;
            return this;
        }
        public DialogFeedback PluginVersion(string version)
        {
            _pluginVersion = version;
            return this;
        }
        /// <summary>
        /// Values are stored as given; a null or empty value is sent as an empty parameter by
        /// EscapeValue.
        /// </summary>
        public DialogFeedback Platform(string platformId, string roomName)
        {
            _platformId = platformId;
            _roomName = roomName;
            return this;
        }
        public DialogFeedback URL(string url)
        {
            // A null or empty URL is ignored, so the endpoint set in the constructor stays in use.
            if (string.IsNullOrEmpty(url)) return this;
            _url = url;
            return this;
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch { }
        }
        private void CloseDialog()
        {
            // Hides rather than closes, so the same instance can be shown again with its fields
            // and typed text kept.
            this.Hide();
        }
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }
        /// <summary>
        /// Old warnings are cleared first so only the current failures show, and the button stays
        /// disabled while the request runs.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // 清空提示语
            CleanWarningTip();

            // 信息被填满, 向服务器反馈
            if (!IsDataAccess())
                return;
            // 立即反映到界面上
            RefreshOkButtonSubmiting();

            // 提交反馈
            SubmitAsync();
        }
        /// <summary>
        /// data is shared between the two handlers: the worker thread assigns the reply, and
        /// RunWorkerCompleted, raised after DoWork returns, passes it on.
        /// </summary>
        private void SubmitAsync()
        {
            string data = "";
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler((e1, v1) =>
            {
                // Each value is percent-encoded, so a nickname of "A B" becomes "A%20B", and the
                // pairs are joined with '&' after a '?'.
                string[] pairs = new string[] {
                    string.Format("a={0}", EscapeValue(_pluginName)),
                    string.Format("b={0}", EscapeValue(_mail)),
                    string.Format("c={0}", EscapeValue(_nickname)),
                    string.Format("d={0}", EscapeValue(_content)),
                    string.Format("v={0}", EscapeValue(_pluginVersion)),
                    string.Format("p={0}", EscapeValue(_platformId)), 
                    string.Format("r={0}", EscapeValue(_roomName)) 
                };
                // This is a blocking call made on the worker thread, so the window stays
                // responsive while it waits.
                data = Network.HttpGetConnectToServer(string.Format("{0}?{1}", _url, string.Join("&", pairs)), 15000);
                // These calls run on the worker thread, so each one posts its UI change through
                // the Dispatcher instead of touching controls directly.
                RefreshOkButtonRestore();
                RefreshFeedbackOkTextBlock(data);
                ClearContentTextBox(data);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((e1, v1) =>
            {
                // RunWorkerCompleted is raised on the UI thread that started the worker, and the
                // callback gets the raw reply whether or not it means success.
                if (_fbr != null)
                    _fbr.Invoke(this, data);
            });
            bw.RunWorkerAsync();
        }
        private static string EscapeValue(string value)
        {
            // Null and empty both give an empty value, so no parameter is left out of the query.
            return string.IsNullOrEmpty(value) ? "" : Uri.EscapeDataString(value);
        }
        private bool IsDataAccess()
        {
            // The && chain stops at the first failing check, so only one warning shows at a time:
            // content first, then nickname, then contact number.
            return IsContentAccess()
                && IsNicknameAccess()
                && IsMailAccess();
        }
        private bool IsContentAccess()
        {
            if (string.IsNullOrEmpty(_content))
            {
                ContentLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }
        private bool IsNicknameAccess()
        {
            if (string.IsNullOrEmpty(_nickname))
            {
                NicknameLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }
        private bool IsMailAccess()
        {
            if (string.IsNullOrEmpty(_mail))
            {
                MailLabelTextBlock.Text = "请输入你的QQ号码";
                MailLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }
            // Empty input is already caught above, so this rejects lengths 1 to 4: "1234" fails
            // and "12345" passes.
            if (_mail.Length < 5 && _mail.Length > 0)
            {
                MailLabelTextBlock.Text = "请输入真实的QQ号码";
                MailLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }
        private void MailTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste is allowed only for string data that IsNumberic accepts, and any other data
            // format is cancelled.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string text = (string)e.DataObject.GetData(typeof(string));
                if (!NumberUtils.IsNumberic(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        private void MailTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Space does not raise PreviewTextInput in WPF, so it is blocked here at key level.
            if (Key.Space == e.Key)
                e.Handled = true;
        }
        private void MailTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = !NumberUtils.IsNumberic(e.Text);
        }
        private void MailTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // One handler serves the three text boxes and picks the refresh by sender; an
            // unmatched sender is ignored.
            if (this.MailTextBox == sender)
                RefreshMailStatus();
            else if (this.NicknameTextBox == sender)
                RefreshNicknameStatus();
            else if (this.ContentTextBox == sender)
                RefreshContentStatus();
        }
        private void QQTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Network.OpenSiteByDefaultBrowser("http://shang.qq.com/wpa/qunwpa?idkey=YOUR_QQ_GROUP_IDKEY");
            }
            catch (Exception) { }
        }
        private void RefreshMailStatus()
        {
            // The tip follows the raw text but the stored value is trimmed, so input made only of
            // spaces hides the tip yet still fails validation as empty.
            this.MailTipTextBlock.Visibility = string.IsNullOrEmpty(this.MailTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            _mail = this.MailTextBox.Text.Trim();
        }
        private void RefreshNicknameStatus()
        {
            this.NicknameTipTextBlock.Visibility = string.IsNullOrEmpty(this.NicknameTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            _nickname = this.NicknameTextBox.Text.Trim();
        }
        private void RefreshContentStatus()
        {
            this.ContentTipTextBlock.Visibility = string.IsNullOrEmpty(this.ContentTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            _content = this.ContentTextBox.Text.Trim();
        }
        private void RefreshFeedbackOkTextBlock(string data)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // A null reply hides the result line; only the exact string "1" counts as success,
                // shown in green, and any other reply is a failure, shown in red.
                this.FeedbackOkTextBlock.Visibility = data == null ? Visibility.Collapsed : Visibility.Visible;
                this.FeedbackOkTextBlock.Text = "1".Equals(data) ? Encrypt.TEXT("反馈成功。我们会认真处理你的反馈与建议") : Encrypt.TEXT("反馈失败。请加群反馈");
                this.FeedbackOkTextBlock.Foreground = "1".Equals(data) ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Red);
            }));
        }
        private void RefreshOkButtonSubmiting()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                this.OKButton.Content = Encrypt.TEXT("反馈中");
                this.OKButton.IsEnabled = false;
            }));
        }
        private void RefreshOkButtonRestore()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                this.OKButton.Content = Encrypt.TEXT("确定");
                this.OKButton.IsEnabled = true;
            }));
        }
        private void ClearContentTextBox(string data)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                string tmpText = this.ContentTextBox.Text;
                // Content is cleared only after success, so a failed send keeps the text for a
                // retry.
                this.ContentTextBox.Text = "1".Equals(data) ? "" : tmpText;
            }));
        }
        private void CleanWarningTip()
        {
            // The nickname and contact warnings collapse, but the content warning and the result
            // line are only hidden, so they keep their layout space.
            NicknameLabelTextBlock.Visibility = Visibility.Collapsed;
            MailLabelTextBlock.Visibility = Visibility.Collapsed;
            ContentLabelTextBlock.Visibility = Visibility.Hidden;
            FeedbackOkTextBlock.Visibility = Visibility.Hidden;
        }
    }
}
