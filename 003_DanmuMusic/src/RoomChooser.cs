#if ROOM_CHOOSER
using GalriVia.Model.Protocol;

namespace DanmuMusic
{
    /// <summary>
    /// Asks for the room with the room chooser of CalabashDialogV2 (WPF: runs on Windows only).
    /// </summary>
    static class RoomChooser
    {
        /// <summary>
        /// The scene settings as chosen (the chooser saves them to scenePath when it closes), or
        /// null when the window is closed without a choice.
        /// </summary>
        public static SceneSettingModel Choose(string scenePath)
        {
            SceneSettingModel chosen = null;
            CalabashDialogV2.DialogChoosePlatform dialog = new CalabashDialogV2.DialogChoosePlatform(scenePath);
            dialog.OnChoosed = (scenes, history) =>
            {
                chosen = scenes;
                dialog.Close();
            };
            dialog.ShowDialog();
            return chosen;
        }
    }
}
#endif
