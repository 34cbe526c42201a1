using System;
using System.Diagnostics;
using System.IO;

namespace GalriVia
{
    /// <summary>
    /// 常用目录
    /// </summary>
    public class DirectoryBLL
    {
        public static string TempDirectory = Path.GetTempPath();

        public static string PersonalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string CurrentDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static string GetApplicationDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public static string GetCalabashCachePath()
        {
            return Path.Combine(GetApplicationDataFolder(), "Calabash");
        }

        /// <summary>
        /// 服务程序目录 %AppData%\Calabash\Service\Bin
        /// </summary>
        public static string GetServicePath()
        {
            return Path.Combine(GetCalabashCachePath(), "Service", "Bin");
        }

        public static string GetWatchServicePath()
        {
            return Path.Combine(GetServicePath(), "Watch");
        }

        public static string GetTempFolder()
        {
            return TempDirectory;
        }

        /// <summary>
        /// 创建目录（已存在时不报错），并加上给定属性
        /// </summary>
        public static void CreateFolder(string path, FileAttributes attr = FileAttributes.Normal)
        {
            DirectoryInfo dir = Directory.CreateDirectory(path);
            if (attr != FileAttributes.Normal)
            {
                dir.Attributes |= attr;
            }
        }

        public static bool DirectoryExsits(string path)
        {
            return Directory.Exists(path);
        }

        public static void OpenFolder(string path)
        {
            Process.Start(path);
        }
    }
}
