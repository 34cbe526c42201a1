using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GalriVia
{
    /// <summary>
    /// 文件读写、解压与文件夹操作
    /// </summary>
    public class FileIO
    {
        public static bool ExistFile(string path)
        {
            return File.Exists(path);
        }

        public static bool FileExits(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// 读取 UTF-8 文本；文件不存在或出错时返回空字符串
        /// </summary>
        public static string ReadFromFile(string path, bool isDebug = false)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
            }
            catch (Exception e)
            {
                if (isDebug) ConsoleBLL.LogError(e);
                return "";
            }
        }

        /// <summary>
        /// 覆盖写入 UTF-8 文本；出错时不抛出异常
        /// </summary>
        public static void Write2File(string path, string content, bool isDebug = false)
        {
            try
            {
                File.WriteAllText(path, content, Encoding.UTF8);
            }
            catch (Exception e)
            {
                if (isDebug) ConsoleBLL.LogError(e);
            }
        }

        public static void Write2FileAppend(string path, string content, bool isDebug)
        {
            try
            {
                File.AppendAllText(path, content, Encoding.UTF8);
            }
            catch (Exception e)
            {
                if (isDebug) ConsoleBLL.LogError(e);
            }
        }

        public static void Write(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }

        public static string GetBaseFolder()
        {
            return DirectoryBLL.CurrentDirectory;
        }

        /// <summary>
        /// 文件后缀（不含点）
        /// </summary>
        public static string Suffix(string path)
        {
            return Path.GetExtension(path).TrimStart('.');
        }

        public static bool UnZip(string zipFile, string destDir, bool isDebug)
        {
            return UnZip(zipFile, destDir, "", null, isDebug);
        }

        /// <summary>
        /// 解压到 destDir（覆盖同名文件），progress 收到 0-100 的百分比。
        /// 调用方只传空密码：框架的 ZipArchive 读取未加密的压缩包。
        /// </summary>
        public static bool UnZip(string zipFile, string destDir, string password, Action<double> progress)
        {
            return UnZip(zipFile, destDir, password, progress, false);
        }

        private static bool UnZip(string zipFile, string destDir, string password, Action<double> progress, bool isDebug)
        {
            try
            {
                string root = Path.GetFullPath(destDir);
                using (ZipArchive archive = ZipFile.OpenRead(zipFile))
                {
                    int done = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.GetFullPath(Path.Combine(root, entry.FullName.Replace('\\', '/')));
                        if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                        {
                            Directory.CreateDirectory(target);
                        }
                        else
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            entry.ExtractToFile(target, true);
                        }
                        done++;
                        if (progress != null) progress(done * 100.0 / archive.Entries.Count);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                if (isDebug) ConsoleBLL.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// 选择文件夹，取消时返回空字符串
        /// </summary>
        public static string BrowseFolder(string initialPath)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = initialPath;
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : "";
            }
        }

        /// <summary>
        /// 文件夹是否可写
        /// </summary>
        public static bool IsSecurityAccessFolder(string path)
        {
            try
            {
                string probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static FileInfo[] ListSubFiles(string path)
        {
            return new DirectoryInfo(path).GetFiles();
        }

        public static List<FileInfo> ListAllFiles(string path)
        {
            return new List<FileInfo>(new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories));
        }

        public static DirectoryInfo[] GetAllSubFolder(string path)
        {
            return new DirectoryInfo(path).GetDirectories();
        }

        /// <summary>
        /// 清空文件夹内容
        /// </summary>
        public static void DelectDirChild(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                sub.Delete(true);
            }
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public static void RenameFile(string from, string to)
        {
            DeleteFile(to);
            File.Move(from, to);
        }

        public static void CopyFile3(string src, string dest)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(src, dest, true);
        }
    }
}
