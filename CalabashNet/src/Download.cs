/*
 * Downloads the file at URL into TargetDir and reports progress as a percentage. Start checks the
 * settings, then tries up to five times to get a response. It writes the body in 1024-byte chunks
 * to "<FileName>.tmp" and calls OnProgressChanged after each chunk. When progress reaches 100, or
 * the server declares no positive length, HandleDownloadCompleted renames the temp file to
 * FileName and raises OnDownloadCompleted with the final path. All of this runs on the calling
 * thread, with Application.DoEvents letting the UI message loop run between chunks.
 */
using GalriVia;
using Calabash.Net.Excep;
using Calabash.Net.Interface;
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Calabash.Net
{
    /// <summary>
    /// 网络文件下载
    /// </summary>
    public class Download : INet
    {
        /// <summary>
        /// 下载过程
        /// </summary>
        public Action<Download, double> OnProgressChanged; //下载百分比

        /// <summary>
        /// 下载完成
        /// </summary>
        public Action<Download, string> OnDownloadCompleted; //下载文件的路径/名称

        /// <summary>
        /// 文件网络地址
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// 保存路径
        /// </summary>
        public string TargetDir { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// MD5值
        /// </summary>
        internal string MD5 { get; private set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public double Size { get; private set; }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="url">文件网络路径</param>
        /// <param name="targetDir">目标目录</param>
        /// <param name="fileName">文件名称</param>
        public Download(string url, string targetDir, string fileName)
        {
            URL = url;
            TargetDir = targetDir;
            FileName = fileName;
            MD5 = string.Empty;
            Size = 0;
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(URL))
            {
                throw new NullURLException("文件网络地址不可为空");
            }
            if (string.IsNullOrEmpty(TargetDir))
            {
                throw new NotFoundFileException("文件保存目录不可为空");
            }
            if (string.IsNullOrEmpty(FileName))
            {
                // A missing file name becomes a new GUID string, so the saved file has no
                // extension.
                FileName = Guid.NewGuid().ToString();
            }
            // The directory must exist before the FileStream below creates the temp file inside
            // it.
            DirectoryBLL.CreateFolder(TargetDir);

            double downloadProgress = 0;
            HttpWebRequest httpWebRequest = WebRequest.Create(URL) as HttpWebRequest;
            HttpWebResponse httpWebResponse = null;
            // Every attempt, even a successful one, is followed by a 2-second sleep, so a
            // first-try success still waits 2 seconds before reading.
            int tryTimes = 5;
            Exception lastError = null;
            while (httpWebResponse == null && tryTimes > 0)
            {
                try
                {
                    tryTimes--;
                    httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                }
                catch (Exception ex)
                {
                    lastError = ex;
                }
                Thread.Sleep(2000);
            }
            if (httpWebResponse == null)
            {
                // After five failed attempts, the exception from the last attempt is thrown to the
                // caller.
                throw lastError;
            }

            long responseLength = httpWebResponse.ContentLength;
            // For example, FileName "a.zip" is written to "a.zip.tmp" and renamed to "a.zip" on
            // completion.
            string downloadFullName = Path.Combine(TargetDir, $"{FileName}.tmp");

            //写入文件
            Stream httpStream = httpWebResponse.GetResponseStream();
            // FileMode.Create overwrites any temp file left over from an earlier run.
            Stream fileStream = new FileStream(downloadFullName, FileMode.Create);
            try
            {
                long totalDownloadedByte = 0;
                byte[] buffer = new byte[1024];
                // Read returns 0 only at the end of the stream, which ends the loop.
                int size = httpStream.Read(buffer, 0, buffer.Length);
                while (0 < size)
                {
                    totalDownloadedByte = size + totalDownloadedByte;
                    Application.DoEvents(); //确保下载过程中托盘图标实时刷新
                    fileStream.Write(buffer, 0, size);
                    size = httpStream.Read(buffer, 0, buffer.Length);
                    // The next chunk is read before progress is reported. With ContentLength 2048,
                    // the first 1024-byte chunk gives 1024/2048*100 = 50 and the second gives 100.
                    downloadProgress = totalDownloadedByte / (double)responseLength * 100;
                    OnProgressChanged?.Invoke(this, downloadProgress);
                    if (100 <= downloadProgress)
                    {
                        CloseFileStream(httpStream, fileStream);
                        HandleDownloadCompleted(downloadFullName);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the copy loop, including exceptions, so both streams get
                // closed.
                CloseFileStream(httpStream, fileStream);
            }
            // When the response declares no positive length, completion is reported here with a
            // forced 100.
            if (responseLength <= 0)
            {
                OnProgressChanged?.Invoke(this, 100);
                HandleDownloadCompleted(downloadFullName);
            }
        }

        /// <summary>
        /// 关闭流
        /// </summary>
        /// <param name="st"></param>
        /// <param name="so"></param>
        private static void CloseFileStream(Stream st, Stream so)
        {
            // The file stream is closed before the HTTP response stream.
            so.Close();
            st.Close();
        }

        /// <summary>
        /// 下载完成之后，修改文件后缀
        /// </summary>
        private void HandleDownloadCompleted(string downloadFullName)
        {
            // The final name is FileName inside TargetDir, without the ".tmp" suffix.
            string toFullName = Path.Combine(TargetDir, FileName);
            FileIO.RenameFile(downloadFullName, toFullName);
            OnDownloadCompleted?.Invoke(this, toFullName);
        }
    }
}
