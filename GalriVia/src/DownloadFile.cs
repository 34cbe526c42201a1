using System;
using System.IO;
using System.Net;

namespace GalriVia
{
    /// <summary>
    /// 下载进度（0-100）
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(double percent)
        {
            Percent = percent;
        }

        public double Percent { get; private set; }
    }

    /// <summary>
    /// 同步下载文件到 targetDir\fileName，失败以 DownloadResult 返回
    /// </summary>
    public class DownloadFile
    {
        private readonly string url;

        /// <summary>
        /// 保存的文件全路径
        /// </summary>
        public string fullname;

        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;

        public DownloadFile(string url, string targetDir, string fileName)
        {
            this.url = url;
            this.fullname = Path.Combine(targetDir, fileName);
        }

        public DownloadResult Download()
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return DownloadResult.UrlError;
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fullname));
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Timeout = 15000;
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(fullname))
                {
                    long total = response.ContentLength;
                    long done = 0;
                    byte[] buffer = new byte[8192];
                    int count;
                    while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                        done += count;
                        if (OnProgressChanged != null && total > 0)
                        {
                            OnProgressChanged(this, new ProgressChangedEventArgs(done * 100.0 / total));
                        }
                    }
                }
                return DownloadResult.Success;
            }
            catch (WebException)
            {
                return DownloadResult.NetworkError;
            }
            catch (IOException)
            {
                return DownloadResult.FilePathError;
            }
            catch (UnauthorizedAccessException)
            {
                return DownloadResult.FilePathError;
            }
            catch (Exception)
            {
                return DownloadResult.UnknownError;
            }
        }
    }
}
