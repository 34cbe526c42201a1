using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GalriVia;
using GalriVia.Model.Protocol;

namespace DanmuMusic
{
    static class Program
    {
        /// <summary>
        /// The scene settings: the rooms that the room chooser (DialogChoosePlatform) reads and writes as JSON.
        /// </summary>
        public static readonly string ScenePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DanmuMusic", "scenes.json");

        /// <summary>
        /// Starts the console for the selected room of the scene settings; without one, the room
        /// chooser is asked first. The process arguments go to the console (index 1: OBS pid,
        /// index 5: OBS version).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            GalriVia.WebRedirect.Apply();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SceneSettingModel scenes = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(ScenePath));
            if (scenes == null || scenes.SelectedSceneElement() == null || scenes.SelectedSceneElement().UniqueRoom == null
                || string.IsNullOrEmpty(scenes.SelectedSceneElement().UniqueRoom.PlatformId) || string.IsNullOrEmpty(scenes.SelectedSceneElement().UniqueRoom.RoomName))
            {
                scenes = RoomChooser.Choose(ScenePath);
            }
            if (scenes == null)
            {
                return;
            }
            Application.Run(CreateConsole(args, scenes));
        }

        /// <summary>
        /// The console for a room; switching the room (o) asks the room chooser again and, once a
        /// room is chosen (saved to the scene settings), restarts the program, which opens the
        /// console for that room. Either way this console ends: the switch has closed its room and
        /// takes away its tray icon.
        /// </summary>
        static ConsoleForm CreateConsole(string[] args, SceneSettingModel scenes)
        {
            ConsoleForm form = new ConsoleForm(args, scenes);
            form.o = () =>
            {
                if (RoomChooser.Choose(ScenePath) != null)
                {
                    Process.Start(Application.ExecutablePath, string.Join(" ", args));
                }
                form.ExitSystem();
            };
            return form;
        }
    }
}
