using System;
using System.Collections.Generic;
using System.IO;
using GalriVia;
using Installer.BLL;
using WebStandIn;
using Xunit;

namespace Tests.Installer
{
    public class InstallBLLTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "inst_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        private string Put(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Install_CopiesThePluginTreeIntoANewFolder()
        {
            string src = Path.Combine(root, "unzip"), dest = Path.Combine(root, "obs", "plugins", "DanmuMusic");
            Put(Path.Combine(src, "DanmuMusic.dll"), "dll");
            Put(Path.Combine(src, "locale", "zh-CN.ini"), "[zh-CN]");
            var messages = new List<string>();

            InstallBLL.Install(src, dest, messages.Add);

            Assert.Equal("dll", File.ReadAllText(Path.Combine(dest, "DanmuMusic.dll")));
            Assert.Equal("[zh-CN]", File.ReadAllText(Path.Combine(dest, "locale", "zh-CN.ini")));
            Assert.Equal(2, messages.Count);

            // A source folder given with a closing separator lands in the same place.
            string again = Path.Combine(root, "obs", "plugins", "Again");
            InstallBLL.Install(src + Path.DirectorySeparatorChar, again);
            Assert.Equal("dll", File.ReadAllText(Path.Combine(again, "DanmuMusic.dll")));
        }

        [Fact]
        public void CopyFile_SkipsSameContentReplacesOtherAndClearsOld()
        {
            string src = Put(Path.Combine(root, "a", "x.dll"), "new");
            string same = Put(Path.Combine(root, "b", "x.dll"), "new");
            string other = Put(Path.Combine(root, "c", "x.dll"), "old");
            Put(other + ".old", "leftover");
            var messages = new List<string>();

            InstallBLL.CopyFile(src, same, messages.Add);
            InstallBLL.CopyFile(src, other, messages.Add);

            Assert.StartsWith("相同文件", messages[0]);
            Assert.StartsWith("复制文件", messages[1]);
            Assert.Equal("new", File.ReadAllText(other));
            Assert.False(File.Exists(other + ".old"));
        }
    }

    public class DownloadBLLTests
    {
        [Fact]
        public void DownloadPlugin_FetchesUnzipsAndInstallsIntoEveryFolder()
        {
            var server = new Server(Server.DefaultDataDir);
            server.Start();
            string root = Path.Combine(Path.GetTempPath(), "instdl_" + Guid.NewGuid().ToString("N"));
            try
            {
                WebRedirect.Apply(server.BaseUrl);
                var dests = new List<string> { Path.Combine(root, "OBS", "plugins", "DanmuMusic"), Path.Combine(root, "obs-studio", "data", "obs-plugins", "DanmuMusic") };
                var messages = new List<string>();

                DownloadBLL.DownloadPlugin("http://www.obs-tools.example/download/DanmuMusic-plugin.zip", dests, "弹幕点歌插件", messages.Add);

                foreach (string dest in dests)
                    Assert.Contains("3.9.5", File.ReadAllText(Path.Combine(dest, "DanmuMusic", "plugin.json")));
                Assert.Contains("下载 弹幕点歌插件... 100%", messages);
                Assert.Contains("www.obs-tools.example/download/DanmuMusic-plugin.zip", server.Received);
            }
            finally
            {
                server.Stop();
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }
    }
}
