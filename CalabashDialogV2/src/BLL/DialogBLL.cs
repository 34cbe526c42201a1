/*
 * Static helpers for the scene dialog. One builds the path of a scene's preview image, but only if
 * that file exists on disk. The other picks which scene's room counts as current.
 */
using GalriVia.Model.Protocol;
using CalabashDialogV2.Model;
using GalriVia;

namespace CalabashDialogV2.BLL
{
    public partial class DialogBLL
    {
        /// <summary>
        /// 读取场景Icon
        /// </summary>
        public static string ScenIconPath(string scenPath, string scenName)
        {
            // For scenPath "C:\s" and scenName "a" this gives "C:\s\a\preview.jpg". A missing file
            // yields an empty string, not null.
            string previewImagePath = scenPath + @"\" + scenName + @"\preview.jpg";
            if (!FileIO.FileExits(previewImagePath))
            {
                return "";
            }
            return previewImagePath;
        }

        public static UniqueRoom SelectedRoom(SceneSettingModel model)
        {
            if (model == null || model.Scenes == null || model.Scenes.Count == 0)
            {
                return null;
            }
            // The first scene flagged Selected wins, even if several are flagged.
            foreach (SceneElement element in model.Scenes)
            {
                if (element.Selected)
                {
                    return element.UniqueRoom;
                }
            }
            // No scene is flagged Selected, so the first scene's room is the fallback.
            return model.Scenes[0].UniqueRoom;
        }
    }
}
