/*
 * Runs a self-update dialog. The caller sets the title, text and package URL by chaining, shows
 * the window, and reads ReturnValue once the window hides. The auto button downloads the archive
 * to a temp file and unzips it to a temp folder. It then finds the folder that holds Main.exe and
 * copies every file under it into the running assembly's folder, moving existing files aside as
 * .old backups first. Afterwards it offers to start Installer.exe. Button labels and the _updating
 * flag carry state between clicks: the manual button's result depends on its current label, and
 * the auto button does nothing while _updating is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using GalriVia;
using GalriVia.Model.Storage;

namespace CalabashDialogV2
{
    public partial class DialogUpdate : Window, IDialog
    {
        //关闭方法委托
        public delegate void CloseButtonClick();

        //关闭方法委托的实现
        public event CloseButtonClick OnCloseButtonClick;

        //返回值
        public enum DialogReturn
        {
            /// <summary>
            /// Cancel is the default result and is what the close button gives. Updated is set once
            /// the files are copied. UserDownload comes from the manual button while it reads 手动下载.
            /// AutoRestart comes from an OK answer to the follow-up question, or from an auto click
            /// while the result is already Updated.
            /// </summary>
            Cancel = 0,
            OK = 1,
            Updated = 11,
            UserDownload = 12,
            AutoRestart = 21,
            UserRestart = 22
        }

        //url参数
        private string _url = "";

        //返回值变量
        private DialogReturn _returnValue = DialogReturn.Cancel;

        //是否正在更新
        private bool _updating = false ;

        /// <summary>
        /// 返回值
        /// </summary>
        public DialogReturn ReturnValue
        {
            // The caller reads this after the window hides. CloseDialog writes it, and
            // ShowInstallQuestionDialog can still change Updated to AutoRestart after the window
            // is already hidden.
            get { return _returnValue; }
            set { _returnValue = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public DialogUpdate()
        {
            InitializeComponent();

            //当窗口载体SourceInitialized后
            SourceInitialized += (o, e) => 
            { 
                BLL.DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this); 
            };

            //加载系统和自定义图标
            LogoStorage _store_logo = LogoStorage.Instance();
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

            // Both progress texts start hidden; LockAutoDownloadingState and the unzip step make
            // them visible when work begins.
            CleanWindowScene();
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title">标题</param>
        /// <returns>自身</returns>
        public DialogUpdate DialogTitle(string title)
        {
            TitleTextBlock.Text = title;
            return this;
        }

        /// <summary>
        /// 设置展示内容
        /// </summary>
        /// <param name="content">内容</param>
        /// <returns>自身</returns>
        public DialogUpdate UpdateContent(string content)
        {
            ContentTextBlock.Text = content;
            return this;
        }

        /// <summary>
        /// 设置URL
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>自身</returns>
        public DialogUpdate URL(string url)
        {
            // The URL is only stored here and nothing is fetched until the auto button is clicked.
            // A bad URL therefore shows up then, as the download error dialog raised inside
            // DownloadFile.
            _url = url;
            return this;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try { this.DragMove(); }
            catch { }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers run before CloseDialog, so they still see ReturnValue holding its value
            // from before the click.
            if (OnCloseButtonClick != null)
            {
                OnCloseButtonClick();
            }
            CloseDialog(DialogReturn.Cancel);
        }

        private void DownloadManualButton_Click(object sender, RoutedEventArgs e)
        {
            // The label decides the result. RestoreDownloadState sets 手动下载, which gives
            // UserDownload. ReleaseAutoDownloadingState sets 取消 and AutoDownloadCompletedState
            // sets 关闭, and both of those give Cancel.
            if (DownloadManualButton.Content.ToString().Equals(Encrypt.TEXT("手动下载")))
            {
                _returnValue = DialogReturn.UserDownload;
            }
            else
            {
                _returnValue = DialogReturn.Cancel;
            }
            CloseDialog(_returnValue);
        }

        private void KillProcessReady()
        {
            try
            {
                // Any exception from SysCtrl is swallowed, so this step can never stop the update
                // that follows.
                SysCtrl.TaskkillByProgressName("agent_update");
            }
            catch (Exception) { }
        }

        private void DownloadAutoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //忙碌或者已经成功
                if (_updating == true )
                {
                    // LockAutoDownloadingState sets _updating and ReleaseAutoDownloadingState
                    // clears it, so clicks during a download return here without doing anything.
                    return;
                }
                //可以使用
                else if (_returnValue == DialogReturn.Updated )
                {
                    // If a finished update has already happened, the click turns the result into
                    // AutoRestart and hides the window instead of downloading again.
                    _returnValue = DialogReturn.AutoRestart;
                    CloseDialog(_returnValue);
                    return;
                }

                // This runs before the download starts and before any file in the install folder
                // is moved or copied.
                KillProcessReady();

                LockAutoDownloadingState();

                //获取目录
                string current_dir = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // This is the running assembly's folder with a trailing backslash, e.g.
                // C:\App\Main.exe gives C:\App\. The update files are written into this folder.
                string current_basic_dir = current_dir.Substring(0, current_dir.LastIndexOf(Encrypt.TEXT("\\"))) + Encrypt.TEXT("\\");

                //文件
                string tmp_file = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString();
                // New GUID names keep each attempt apart from earlier ones. The extraction folder
                // gets an -un suffix and a trailing backslash, so the paths below can be built by
                // concatenation and prefix replacement.
                string tmp_dir = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString() + Encrypt.TEXT("-un") + Encrypt.TEXT("\\");

                //1.获取更新文件
                var result = DownloadFile(_url, tmp_file,UpdateProgressTextBlock);
                if (!result)
                {
                    // DownloadFile has already shown its own error dialog, so here only the
                    // buttons are re-enabled with their retry labels.
                    ReleaseAutoDownloadingState();
                    return;
                }

                //2.解压更新文件
                UnZipProgressTextBlock.Text = Encrypt.TEXT("解压文件...");
                UnZipProgressTextBlock.Visibility = System.Windows.Visibility.Visible;
                // Extraction finishes on this handler's thread before the extracted tree is
                // listed.
                FileIO.UnZip(tmp_file, tmp_dir, false);

                //3.获取列表文件
                List<FileInfo> files = GetFileList(tmp_dir);

                // The update root defaults to the extraction folder. If the archive wraps its
                // files in a subfolder, the folder of the first Main.exe found becomes the root,
                // e.g. ...\X-un\pkg\Main.exe gives ...\X-un\pkg\.
                string tmp_update_dir = tmp_dir;
                foreach (var file in files)
                {
                    if (file.Name == Encrypt.TEXT("Main.exe"))
                    {
                        tmp_update_dir = file.FullName.Substring(0, file.FullName.LastIndexOf(Encrypt.TEXT("\\"))) + Encrypt.TEXT("\\");
                        break;
                    }
                }

                foreach (var file in files)
                {
                    //更新进度文字
                    ThreadStart threadStart = delegate
                    {
                        UnZipProgressTextBlock.Text = Encrypt.TEXT("解压文件...") + file.Name;
                    };
                    // The label change is queued at Background priority, so it appears only when
                    // the dispatcher reaches it. The closure shows the file name of this
                    // iteration.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, threadStart);

                    // This is the path relative to the update root. With root ...\pkg\ and file
                    // ...\pkg\lib\a.dll it is lib\a.dll; bak_file becomes C:\App\lib\a.dll and
                    // copy_file is its folder, C:\App\lib.
                    string new_file = file.FullName.Replace(tmp_update_dir, "");

                    //拼接目标文件
                    string bak_file = file.FullName.Replace(tmp_update_dir, current_basic_dir);
                    string copy_file = (current_basic_dir + new_file).Substring(0, (current_basic_dir + new_file).LastIndexOf("\\"));

                    // Creates folders that exist in the package but not yet in the install folder,
                    // so the copy below has somewhere to go.
                    if (!Directory.Exists(copy_file))
                    {
                        Directory.CreateDirectory(copy_file);
                    }

                    //备份原始文件
                    string renamed_file = bak_file + DateTimeBLL.CurrentSecondStamp() + Encrypt.TEXT(".old");
                    // An existing file is moved aside rather than overwritten. For example, a.dll
                    // becomes a.dll plus the current second stamp plus .old, and further .old
                    // suffixes are added until the name is free. This matters because File.Copy
                    // without overwrite throws when the target exists.
                    if (File.Exists(bak_file))
                    {
                        //尝试重命名
                        while (File.Exists(renamed_file))
                        {
                            renamed_file += Encrypt.TEXT(".old");
                        }

                        File.Move(bak_file, renamed_file);
                    }

                    //拷贝目标文件到目标目录
                    File.Copy(file.FullName, bak_file);
                }

                //更新进度文字
                ThreadStart threadStart2 = delegate
                {
                    UnZipProgressTextBlock.Text = UnZipProgressTextBlock.Text = Encrypt.TEXT("自动更新") + Encrypt.TEXT("\r\n") + Encrypt.TEXT("更新完毕");
                };
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, threadStart2);

                // The buttons are re-enabled and given their after-update labels, and the auto
                // button is hidden.
                AutoDownloadCompletedState();

                // The window hides with Updated before the install question opens; that question
                // can still change the result to AutoRestart.
                CloseDialog(DialogReturn.Updated);

                ShowInstallQuestionDialog();
            }
            catch (Exception ex)
            {
                // Exceptions from killing, unzipping, listing or copying land here. Files that
                // were already copied or moved to .old stay where they are.
                HandleUpdateException(ex);
            }
        }

        private void CloseDialog(DialogReturn returnV = DialogReturn.Cancel )
        {
            _returnValue = returnV;
            // The window hides rather than closes, so the instance and its ReturnValue stay usable
            // after it disappears.
            this.Hide();
        }

        /// <summary>
        /// 清洗页面
        /// </summary>
        private void CleanWindowScene()
        {
            //隐藏文本
            UpdateProgressTextBlock.Visibility = System.Windows.Visibility.Hidden;
            UnZipProgressTextBlock.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// 正在更新
        /// </summary>
        private void LockAutoDownloadingState()
        {
            // All three buttons are disabled, so neither closing nor another download can start
            // while _updating is true.
            DownloadAutoButton.Content = Encrypt.TEXT("正在更新");
            DownloadAutoButton.IsEnabled = false;
            DownloadManualButton.IsEnabled = false;
            WindowCloseButton.IsEnabled = false;

            //提示文字
            UpdateProgressTextBlock.Text = Encrypt.TEXT("正在下载更新文件...");
            UpdateProgressTextBlock.Visibility = Visibility.Visible;
            _updating = true;
        }

        /// <summary>
        /// 自动下载失败
        /// </summary>
        private void ReleaseAutoDownloadingState()
        {
            //提示文字
            UpdateProgressTextBlock.Text = Encrypt.TEXT("下载失败, 请稍候再试");
            // This is the failure state: the auto button becomes a retry, and the manual button
            // reads 取消, which DownloadManualButton_Click maps to Cancel.
            DownloadAutoButton.Content = Encrypt.TEXT("重新更新");
            DownloadManualButton.Content = Encrypt.TEXT("取消");
            DownloadAutoButton.IsEnabled = true;
            DownloadManualButton.IsEnabled = true;
            WindowCloseButton.IsEnabled = true;
            _updating = false;
        }

        /// <summary>
        /// 自动下载完成
        /// </summary>
        private void AutoDownloadCompletedState()
        {
            // The manual button now reads 关闭, which DownloadManualButton_Click maps to Cancel.
            DownloadAutoButton.Content = Encrypt.TEXT("立即重启");
            DownloadManualButton.Content = Encrypt.TEXT("关闭");
            DownloadAutoButton.IsEnabled = true;
            DownloadManualButton.IsEnabled = true;
            WindowCloseButton.IsEnabled = true;
            DownloadAutoButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 恢复下载状态
        /// </summary>
        private void RestoreDownloadState()
        {
            // This runs after an exception. It puts 手动下载 back, so the manual button gives
            // UserDownload again, and it keeps the auto button hidden.
            DownloadManualButton.Content = Encrypt.TEXT("手动下载");
            DownloadAutoButton.IsEnabled = true;
            DownloadManualButton.IsEnabled = true;
            WindowCloseButton.IsEnabled = true;
            DownloadAutoButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 重启或关闭
        /// </summary>
        private void ShowRestartQuestionDialog()
        {
            // The question is shown modally. Only an OK answer changes ReturnValue, to
            // AutoRestart; any other answer leaves it as it was.
            DialogQuestion dialog = new DialogQuestion().DialogTitle(Encrypt.TEXT("自动更新")).Question(Encrypt.TEXT("自动更新完毕, 下次启动程序后生效"));
            dialog.OKButton.Visibility = System.Windows.Visibility.Visible;
            dialog.OKButton.Content = Encrypt.TEXT("立即重启");
            dialog.CloseButton.Content = Encrypt.TEXT("关闭");
            dialog.ShowDialog();

            if (dialog.returnValue == DialogQuestion.DialogReturn.OK)
            {
                _returnValue = DialogReturn.AutoRestart;
            }
        }

        /// <summary>
        /// 安装或关闭
        /// </summary>
        private void ShowInstallQuestionDialog()
        {
            DialogQuestion dialog = new DialogQuestion().DialogTitle(Encrypt.TEXT("自动更新")).Question(Encrypt.TEXT("安装文件下载完成，点击“安装”进行新版本安装"));
            dialog.OKButton.Visibility = System.Windows.Visibility.Visible;
            dialog.OKButton.Content = Encrypt.TEXT("立即安装");
            dialog.CloseButton.Content = Encrypt.TEXT("关闭");
            // On OK, Installer.exe is started from DirectoryBLL.CurrentDirectory. A background
            // task then waits 500 ms before calling SysCtrl.KillSelf, so the launch is issued
            // before the kill call.
            dialog.OKButton.Click += (s, e) => 
            {
                SysCtrl.StartAppUseShellExecute(DirectoryBLL.CurrentDirectory, "Installer.exe", "");
                new TaskFactory().StartNew(() =>
                {
                    Thread.Sleep(500);
                    SysCtrl.KillSelf();
                });
            };
            dialog.ShowDialog();

            // ShowDialog blocks until the question closes, and an OK result replaces Updated with
            // AutoRestart.
            if (dialog.returnValue == DialogQuestion.DialogReturn.OK)
            {
                _returnValue = DialogReturn.AutoRestart;
            }
        }

        /// <summary>
        /// 处理更新异常
        /// </summary>
        private void HandleUpdateException(Exception ex)
        {
            // Error 1104 is shown modally, so RestoreDownloadState runs only after the user
            // dismisses it.
            DialogError dialog = new DialogError(1104, "更新失败, 请手动更新", ex);
            dialog.ShowDialog();
            RestoreDownloadState();
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        private bool DownloadFile(string URL, string filename, TextBlock textBlock)
        {
            float percent = 0;
            try
            {
                // The response is read in 1024-byte chunks straight into the file at filename,
                // counting bytes for progress. The method returns true when the stream ends and
                // false after any exception, which also opens error 1105.
                HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                using (HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse())
                using (Stream st = myrp.GetResponseStream())
                using (Stream so = new FileStream(filename, FileMode.Create))
                {
                    // ContentLength is -1 when the server sends no length, and that keeps percent
                    // at 0 below.
                    long totalBytes = myrp.ContentLength;
                    long totalDownloadedByte = 0;
                    byte[] by = new byte[1024];
                    int osize = st.Read(by, 0, by.Length);
                    while (osize > 0)
                    {
                        totalDownloadedByte = osize + totalDownloadedByte;
                        // The loop runs on the calling thread, so pending window messages are
                        // pumped between chunks.
                        System.Windows.Forms.Application.DoEvents();
                        so.Write(by, 0, osize);
                        osize = st.Read(by, 0, by.Length);

                        // This is the whole percentage of bytes written so far; e.g. 256000 of
                        // 512000 gives 50, and the int cast drops any fraction.
                        percent = totalBytes > 0 ? (int)(((float)totalDownloadedByte / (float)totalBytes) * 100) : 0;

                        //执行进度更新
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                        {
                            // Both queued updates capture the same percent variable, so each shows
                            // whatever value percent holds when the dispatcher runs it.
                            textBlock.Text = string.Format(Encrypt.TEXT("正在下载最新版本-{0}%"), percent);
                        }));

                        //执行进度条更新
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                        {
                            // The bar is scaled to the track's current width: 50 percent of a
                            // 300-pixel background gives 150.
                            ProgressbarGrid.Width = ((double)percent * (double)ProgressBackgroundGrid.ActualWidth) / 100;
                        }));
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                DialogError dialog = new DialogError(1105, Encrypt.TEXT("下载更新文件失败"), ex);
                // Show is used rather than ShowDialog, so false returns at once and the caller
                // resets the buttons while the error window stays open.
                dialog.Show();
            }
            return false;
        }

        /// <summary>
        /// 获取更新文件列表
        /// </summary>
        private List<FileInfo> GetFileList(string basicPath)
        {
            List<FileInfo> result = new List<FileInfo>();
            // Files of a folder are added before those of its subfolders, so a Main.exe at the
            // extraction root is found before any in a subfolder.
            GetAllDirList(result, basicPath);
            return result;
        }

        /// <summary>
        /// 获取更新文件列表
        /// </summary>
        private void GetAllDirList(List<FileInfo> result, String strBaseDir)
        {
            DirectoryInfo dir = new DirectoryInfo(strBaseDir);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                result.Add(file);
            }
            DirectoryInfo[] subDir = dir.GetDirectories();
            foreach (DirectoryInfo strDir in subDir)
            {
                // Each subfolder is fully collected before the next sibling folder is visited.
                GetAllDirList(result, strDir.FullName);
            }
        }
    }
}
