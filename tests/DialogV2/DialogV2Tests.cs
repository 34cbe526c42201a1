using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalabashDialogV2.BLL;
using CalabashDialogV2.Model;
using GalriVia;
using GalriVia.Model.Protocol;
using Xunit;

namespace Tests.DialogV2
{
    /// <summary>
    /// The room chooser's files (D-1): the scene settings and the room history, written as DialogChoosePlatform
    /// writes them when it closes and read back as it (and DanmuMusic's start) reads them. WPF-free parts only.
    /// </summary>
    public class SceneFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dialogv2_" + Guid.NewGuid().ToString("N"));

        public SceneFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void SceneFile_SelectedSceneAndObsPaths_ReadBack()
        {
            var model = new SceneSettingModel();
            model.Scenes.Add(new SceneElement { Title = "场景1", Guid = "g1", UniqueRoom = new UniqueRoom { PlatformId = "huya", RoomName = "1" } });
            model.Scenes.Add(new SceneElement { Title = "场景2", Guid = "g2", Selected = true, UniqueRoom = new UniqueRoom { PlatformId = "douyu", RoomName = "123456" } });
            model.OBSStudio.x64 = @"C:\obs-studio\bin\64bit";
            string path = Path.Combine(_dir, "scenes.json");

            FileIO.Write2File(path, model.Serialize());
            SceneSettingModel read = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(path));

            UniqueRoom room = DialogBLL.SelectedRoom(read);
            Assert.Equal("douyu", room.PlatformId);
            Assert.Equal("123456", room.RoomName);
            Assert.Equal(2, read.Scenes.Count);
            Assert.Equal(@"C:\obs-studio\bin\64bit", read.OBSStudio.x64);
            Assert.Equal("", read.OBSClassical.x86 ?? "");
        }

        [Fact]
        public void SelectedRoom_NoSelection_FirstScene_NoScenes_Null()
        {
            var model = new SceneSettingModel();
            Assert.Null(DialogBLL.SelectedRoom(model));
            Assert.Null(DialogBLL.SelectedRoom(null));

            model.Scenes.Add(new SceneElement { Guid = "g1", UniqueRoom = new UniqueRoom { PlatformId = "bilibili", RoomName = "7" } });
            model.Scenes.Add(new SceneElement { Guid = "g2", UniqueRoom = new UniqueRoom { PlatformId = "douyu", RoomName = "8" } });
            Assert.Equal("7", DialogBLL.SelectedRoom(model).RoomName);
        }

        [Fact]
        public void History_KeepsTheLastRoomsPerPlatform_ReadBack()
        {
            // As DialogChoosePlatform.HistoryPath sets it (Max 3) and SaveRoomHistory writes it.
            var history = new PlatformHistory { Max = 3 };
            foreach (string room in new[] { "111", "222", "333", "111", "444" })
            {
                history.Add(new UniqueRoom { PlatformId = "douyu", RoomName = room });
            }
            history.Add(new UniqueRoom { PlatformId = "huya", RoomName = "9" });
            history.Add(new UniqueRoom { PlatformId = "huya", RoomName = "" });
            history.Remove(new UniqueRoom { PlatformId = "huya", RoomName = "9" });
            string path = Path.Combine(_dir, "history.json");

            FileIO.Write2File(path, history.Serialize());
            PlatformHistory read = SerializeJson<PlatformHistory>.Instance(FileIO.ReadFromFile(path));

            Assert.Equal(3, read.Max);
            Assert.Equal(new[] { "333", "111", "444" }, read.History["douyu"].RoomList);
            Assert.Equal("444", read.History["douyu"].LastRoomName());
            Assert.Empty(read.History["huya"].RoomList);
            Assert.Equal("", read.History["huya"].LastRoomName());
        }

        [Fact]
        public void ConnectTip_ShownOnlyForPlatformsWithoutMapping()
        {
            bool show = true;
            string tip = "x";
            DialogBLL.ModifyConnectTipDisplayFlag(new UniqueRoom { PlatformId = "douyu" }, ref show, ref tip);
            Assert.False(show);
            Assert.Equal("", tip);

            DialogBLL.ModifyConnectTipDisplayFlag(new UniqueRoom { PlatformId = "meipai" }, ref show, ref tip);
            Assert.True(show);
            Assert.NotEmpty(tip);

            DialogBLL.ModifyConnectTipDisplayFlag(new UniqueRoom { PlatformId = "" }, ref show, ref tip);
            Assert.False(show);
        }
    }

    /// <summary>
    /// The "find OBS" scan (D-15) as FindOBSWindow runs it, through 008's FindOBS, on a folder tree made here.
    /// The window's stop flag is a field of a WPF type, so the tests put their own in its place.
    /// </summary>
    public class FindOBSBLLTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "dialogv2obs_" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _defaults = new List<string>(FindOBSBLL.DefaultDirectory);
        private readonly Func<bool> _isStop = FindOBSBLL.IsStop;

        public FindOBSBLLTests()
        {
            Make("studio64", "obs64.exe", "libEGL.dll", "obs-frontend-api.dll", "Obsglad.dll", "Qt5Core.dll");
            Make("haibo", "Haibo.exe", "libx264-146.dll", "OBSApi.dll", "ObsNvenc.dll", "QSVHelper.exe");
            Make("classic", "libx264-146.dll", "OBSApi.dll", "ObsNvenc.dll", "QSVHelper.exe");
            Make("classicbroken", "OBS.exe", "libx264-146.dll", "OBSApi.dll", "ObsNvenc.dll", "QSVHelper.exe");
            // OBS.exe with a PE header for x86 (machine 0x14c)
            var pe = new byte[0x100];
            pe[0] = (byte)'M'; pe[1] = (byte)'Z';
            BitConverter.GetBytes(0x80).CopyTo(pe, 0x3C);
            pe[0x80] = (byte)'P'; pe[0x81] = (byte)'E';
            BitConverter.GetBytes((ushort)0x14c).CopyTo(pe, 0x84);
            File.WriteAllBytes(Path.Combine(_root, "classic", "OBS.exe"), pe);
            FindOBSBLL.DefaultDirectory.Clear();
            foreach (string dir in new[] { "studio64", "classicbroken", "classic", "haibo" })
            {
                FindOBSBLL.DefaultDirectory.Add(Path.Combine(_root, dir));
            }
        }

        private void Make(string dir, params string[] files)
        {
            string full = Path.Combine(_root, dir);
            Directory.CreateDirectory(full);
            foreach (string f in files)
            {
                File.WriteAllText(Path.Combine(full, f), "");
            }
        }

        public void Dispose()
        {
            FindOBSBLL.DefaultDirectory.Clear();
            FindOBSBLL.DefaultDirectory.AddRange(_defaults);
            FindOBSBLL.IsStop = _isStop;
            Directory.Delete(_root, true);
        }

        [Fact]
        public void LoopDefaultDirectory_ReportsEachFolderAndEachKnownInstall()
        {
            FindOBSBLL.IsStop = () => false;
            var visited = new List<string>();
            var found = new List<string>();

            FindOBSBLL.LoopDefaultDirectory(p => visited.Add(Path.GetFileName(p)), f => found.Add(Path.GetFileName(f.path) + ":" + f.type));

            Assert.Equal(new[] { "studio64", "classicbroken", "classic", "haibo" }, visited);
            // A classic install whose OBS.exe is no PE file has no known bitness and is left out.
            Assert.Equal(new[] { "studio64:xOBSS64", "classic:xOBSC86", "haibo:xOther86" }, found);
        }

        [Fact]
        public void LoopDefaultDirectory_StopRequested_NoFurtherFolder()
        {
            // The window's Cancel button sets its stop flag while the scan runs.
            bool stop = false;
            FindOBSBLL.IsStop = () => stop;
            var visited = new List<string>();

            FindOBSBLL.LoopDefaultDirectory(p => { visited.Add(Path.GetFileName(p)); stop = true; }, f => { });

            Assert.Equal(new[] { "studio64" }, visited);
        }
    }
}
