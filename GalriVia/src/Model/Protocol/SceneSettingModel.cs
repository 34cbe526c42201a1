using System.Collections.Generic;
using GalriVia.Model.Serialize;

namespace GalriVia.Model.Protocol
{
    /// <summary>
    /// 直播间：平台标识（如 "douyu"）与房间名
    /// </summary>
    public class UniqueRoom
    {
        public string PlatformId { get; set; }

        public string RoomName { get; set; }
    }

    /// <summary>
    /// 一个场景
    /// </summary>
    public class SceneElement
    {
        public bool Selected { get; set; }

        public UniqueRoom UniqueRoom { get; set; }

        public string Title { get; set; }

        public string Guid { get; set; }
    }

    /// <summary>
    /// OBS 程序路径（32 位与 64 位）
    /// </summary>
    public class OBSPath
    {
        public string x86 { get; set; }

        public string x64 { get; set; }
    }

    /// <summary>
    /// 场景设置文件的内容
    /// </summary>
    public class SceneSettingModel : JsonSerialize
    {
        public List<SceneElement> Scenes { get; set; } = new List<SceneElement>();

        public OBSPath OBSClassical { get; set; } = new OBSPath();

        public OBSPath OBSStudio { get; set; } = new OBSPath();

        public OBSPath OtherClassical { get; set; } = new OBSPath();

        /// <summary>
        /// 第一个选中的场景，没有选中时为第一个场景，没有场景时为 null
        /// </summary>
        public SceneElement SelectedSceneElement()
        {
            if (Scenes == null || Scenes.Count == 0)
            {
                return null;
            }
            return Scenes.Find(s => s.Selected) ?? Scenes[0];
        }
    }
}
