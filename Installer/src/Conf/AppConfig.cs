using GalriVia;
using Installer.Plugins;
using System.IO;

namespace Installer.Conf
{
    public static class AppConfig
    {
        //本安装包安装的插件
        public static PluginName Plugin_Name = PluginName.MUSIC;

        //安装包来源（统计用）
        public static int Origin_Type = 0;

        //下载目录
        public static string DOWNLOAD_PATH = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Download"));
    }
}
