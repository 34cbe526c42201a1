using System.IO;

namespace Installer.Resource
{
    /// <summary>
    /// 内置的插件资源（程序集中嵌入的 zip）
    /// </summary>
    public static class PluginResource
    {
        //主插件
        public static byte[] MainPlugin
        {
            get { return Read("MainPlugin.zip"); }
        }

        //OBS Studio 的语言文件
        public static byte[] locale
        {
            get { return Read("locale.zip"); }
        }

        private static byte[] Read(string name)
        {
            using (Stream stream = typeof(PluginResource).Assembly.GetManifestResourceStream("Installer.Resource." + name))
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
