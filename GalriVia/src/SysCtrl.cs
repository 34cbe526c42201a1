using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Interop;

namespace GalriVia
{
    /// <summary>
    /// 进程控制
    /// </summary>
    public class SysCtrl
    {
        /// <summary>
        /// 进程名（不含 .exe）是否在运行
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            return Process.GetProcessesByName(name).Length > 0;
        }

        /// <summary>
        /// 结束所有同名进程（不含 .exe），单个失败时继续
        /// </summary>
        public static void TaskkillByProgressName(string name)
        {
            foreach (Process process in Process.GetProcessesByName(name))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        public static void StartAppUseShellExecute(string dir, string exe, string args)
        {
            Start(dir, exe, args, true);
        }

        /// <summary>
        /// 启动程序，不等待其结束
        /// </summary>
        public static void RunExeWithoutWait2(string dir, string exe, string args)
        {
            Start(dir, exe, args, false);
        }

        /// <summary>
        /// 启动程序；wait 为 true 时等待其结束
        /// </summary>
        public static void StartupAppUnlock(string dir, string exe, string args, bool wait)
        {
            Process process = Start(dir, exe, args, false);
            if (wait && process != null)
            {
                process.WaitForExit();
            }
        }

        private static Process Start(string dir, string exe, string args, bool useShellExecute)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(dir, exe), args);
            info.WorkingDirectory = dir;
            info.UseShellExecute = useShellExecute;
            return Process.Start(info);
        }

        public static void KillSelf()
        {
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// 删除窗口系统菜单（Alt+空格）中的全部项
        /// </summary>
        public static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            IntPtr menu = WindowCtrl.GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
            for (int i = WindowCtrl.GetMenuItemCount(menu) - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(menu, i, MenuFlag.MF_BYPOSITION | MenuFlag.MF_REMOVE);
            }
        }
    }

    public static class MenuFlag
    {
        public const int MF_BYPOSITION = 0x400;

        public const int MF_REMOVE = 0x1000;
    }

    public class WindowsHelper
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int GetMenuString(IntPtr hMenu, int uIDItem, System.Text.StringBuilder lpString, int nMaxCount, int uFlag);

        /// <summary>
        /// 删除系统菜单中文字以 menuText 开头的项（如“移动(M)”）
        /// </summary>
        public static void DeleteSystemMenuItem(Window window, string menuText)
        {
            IntPtr menu = WindowCtrl.GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
            for (int i = WindowCtrl.GetMenuItemCount(menu) - 1; i >= 0; i--)
            {
                System.Text.StringBuilder text = new System.Text.StringBuilder(256);
                GetMenuString(menu, i, text, text.Capacity, MenuFlag.MF_BYPOSITION);
                if (text.ToString().StartsWith(menuText))
                {
                    WindowCtrl.RemoveMenu(menu, i, MenuFlag.MF_BYPOSITION | MenuFlag.MF_REMOVE);
                }
            }
        }
    }
}
