/*
 * Declares user32 imports and flags for changing a window's system menu, for example removing
 * items by position.
 */
using System;
using System.Runtime.InteropServices;

namespace GalriVia
{
    public class WindowCtrl
    {
        /// <summary>
        /// With this flag, RemoveMenu reads npos as a zero-based index.
        /// </summary>
        public const Int32 MF_BYPOSITION = 0x400;
        public const Int32 MF_DISABLED = 0x0002;

        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        public static extern Int32 RemoveMenu(IntPtr hmenu, Int32 npos, Int32 wflags);

        [DllImport("user32.dll")]
        public static extern Int32 GetMenuItemCount(IntPtr hmenu);
    }
}
