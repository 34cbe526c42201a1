using System.Collections.Generic;
using System.IO;
using CalabashConvertTools;
using CalabashDialogV2;
using GalriVia;
using GalriVia.Model.Protocol;

namespace DanmuMusic
{
    /// <summary>
    /// Asks for the room with the room chooser of CalabashDialogV2 (WPF: runs on Windows only).
    /// </summary>
    static class RoomChooser
    {
        /// <summary>The platforms the chooser offers that the console knows (PlatformsMapping).</summary>
        static readonly IList<string> PlatformIds = new List<string> { "douyu", "panda", "longzhu", "bilibili", "quanmin", "zhanqi", "huya", "yingke", "yy", "huomao", "momo",
            "zhangyu", "chushou", "yizhibo", "laifeng", "qiees", "qie", "iqiyi", "huajiao", "feiyun", "dawang", "pandaxy", "173", "douyusea", "twitch", "kk" };

        /// <summary>
        /// The scene settings as chosen (the chooser saves them to scenePath when it closes), or
        /// null when the window is closed without a choice. OK asks the chat daemon for the
        /// chosen room's platform properties and closes the chooser when it reports success; else
        /// the chooser offers 重试. Without a scene file a first scene is written for the chooser.
        /// </summary>
        public static SceneSettingModel Choose(string scenePath)
        {
            if (SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(scenePath)) == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(scenePath));
                SceneSettingModel first = new SceneSettingModel();
                first.Scenes.Add(new SceneElement { Title = "场景1", Guid = GuidBLL.GetGuidPresuffix(), Selected = true, UniqueRoom = new UniqueRoom() });
                FileIO.Write2File(scenePath, first.Serialize());
            }
            SceneSettingModel chosen = null;
            DialogChoosePlatform dialog = new DialogChoosePlatform(scenePath).DisplayPlatformList(PlatformIds);
            dialog.HistoryPath = Path.Combine(Path.GetDirectoryName(scenePath), "history.json");
            dialog.RoomLabelStyle = "RadiusButtonStyle_blue";
            dialog.OnChoosed = (scenes, history) =>
            {
                UniqueRoom room = scenes.SelectedSceneElement().UniqueRoom;
                ClientProxy.Instance().ReqPlatformProperty(room.PlatformId, room.RoomName, success => dialog.Dispatcher.Invoke(() =>
                {
                    if (!success)
                    {
                        dialog.RestoreOKButtonStartingStatus("重试");
                        return;
                    }
                    dialog.SetStartingStatus = StartingStatus.UnStart;
                    chosen = scenes;
                    dialog.Close();
                }));
            };
            dialog.OnClose = () => dialog.Close();
            dialog.ShowDialog();
            return chosen;
        }
    }
}
