using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Calabash.FindOBS;
using Xunit;

namespace Tests.SmallLibs
{
    public class FindOBSTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "obs_" + Guid.NewGuid().ToString("N"));

        public FindOBSTests()
        {
            Make("studio32", "obs32.exe", "libEGL.dll", "obs-frontend-api.dll", "obsglad.dll", "Qt5Core.dll");
            Make("tools/studio64", "obs64.exe", "libEGL.dll", "obs-frontend-api.dll", "Obsglad.dll", "Qt5Core.dll");
            Make("tools/deep/haibo", "Haibo.exe", "libx264-146.dll", "OBSApi.dll", "ObsNvenc.dll", "QSVHelper.exe");
            Make("tools/partial", "obs64.exe", "libEGL.dll", "Qt5Core.dll");
            Make("$RECYCLE.BIN/old", "obs32.exe", "libEGL.dll", "obs-frontend-api.dll", "obsglad.dll", "Qt5Core.dll");
            Make("classic", "libx264-146.dll", "OBSApi.dll", "ObsNvenc.dll", "QSVHelper.exe");
            // OBS.exe with a PE header for x64 (machine 0x8664)
            var pe = new byte[0x100];
            pe[0] = (byte)'M'; pe[1] = (byte)'Z';
            BitConverter.GetBytes(0x80).CopyTo(pe, 0x3C);
            pe[0x80] = (byte)'P'; pe[0x81] = (byte)'E';
            BitConverter.GetBytes((ushort)0x8664).CopyTo(pe, 0x84);
            File.WriteAllBytes(Path.Combine(_root, "classic", "OBS.exe"), pe);
        }

        private void Make(string dir, params string[] files)
        {
            var full = Path.Combine(_root, dir);
            Directory.CreateDirectory(full);
            foreach (var f in files) File.WriteAllText(Path.Combine(full, f), "");
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private static List<string> Found(FindOBS find, string root)
        {
            var found = new List<string>();
            find.OnDirectoyFinded = d => found.Add(d.path.Substring(root.Length + 1) + ":" + d.type);
            return found;
        }

        [Fact]
        public void Start_DefaultFolders_ChecksOnlyTheGivenFolders()
        {
            var find = new FindOBS();
            var found = Found(find, _root);
            var visited = new List<string>();
            find.OnProgressChanged = p => visited.Add(p);
            find.DefaultDirectory = new List<string> { Path.Combine(_root, "studio32"), Path.Combine(_root, "tools"), Path.Combine(_root, "none") };

            find.Start(false);

            Assert.Equal(new[] { "studio32:xOBSS86" }, found);
            Assert.Equal(new[] { Path.Combine(_root, "studio32"), Path.Combine(_root, "tools") }, visited);
        }

        [Fact]
        public void Start_FullScan_WalksTheDriveRootsDownToEveryInstall()
        {
            // The full scan starts at the logical drives ("/" here): stop it at the first folder.
            var find = new FindOBS();
            var visited = new List<string>();
            find.OnProgressChanged = p => { visited.Add(p); find.IsStop = true; };
            find.Start(true);
            Assert.Equal(new[] { Directory.GetLogicalDrives()[0] }, visited);

            // The same recursive walk, pointed at the test's tree instead of a drive root.
            find = new FindOBS();
            var found = Found(find, _root);
            typeof(FindOBS).GetMethod("LoopDirectory", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(find, new object[] { new DirectoryInfo(_root), true });

            Assert.Equal(new[] { "classic:xOBSC64", "studio32:xOBSS86", "tools/deep/haibo:xOther86", "tools/studio64:xOBSS64" },
                found.OrderBy(x => x, StringComparer.Ordinal));
        }
    }
}
