/*
 * Converts Chinese text between simplified and traditional forms by calling the Windows
 * LCMapString function with the system default locale and the matching mapping flag. A return
 * value of 0 means the call failed, and then the input is returned unchanged.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace GalriVia
{
    public class ChineseConvetBLL
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int LCMapString(int Locale, int dwMapFlags, string lpSrcStr, int cchSrc, StringBuilder lpDestStr, int cchDest);

        public static string ToSimplified(string source)
        {
            // The buffer size and the output count both equal the input length; a null source
            // throws here at source.Length.
            StringBuilder text = new StringBuilder(source.Length);
            int len = ChineseConvetBLL.LCMapString(LOCALE_SYSTEM_DEFAULT, LCMAP_SIMPLIFIED_CHINESE, source, source.Length, text, source.Length);
            return len > 0 ? text.ToString() : source;
        }

        public static string ToTraditional(string source)
        {
            StringBuilder text = new StringBuilder(source.Length);
            int len = ChineseConvetBLL.LCMapString(LOCALE_SYSTEM_DEFAULT, LCMAP_TRADITIONAL_CHINESE, source, source.Length, text, source.Length);
            return len > 0 ? text.ToString() : source;
        }

        private const int LOCALE_SYSTEM_DEFAULT = 2048;

        private const int LCMAP_SIMPLIFIED_CHINESE = 33554432;

        private const int LCMAP_TRADITIONAL_CHINESE = 67108864;
    }
}
