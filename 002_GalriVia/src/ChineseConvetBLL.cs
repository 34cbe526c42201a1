using System.Runtime.InteropServices;

namespace GalriVia
{
    public class ChineseConvetBLL
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int LCMapString(int Locale, int dwMapFlags, string lpSrcStr, int cchSrc, [Out] string lpDestStr, int cchDest);

        public static string ToSimplified(string source)
        {
            string text = new string(' ', source.Length);
            ChineseConvetBLL.LCMapString(2048, 33554432, source, source.Length, text, source.Length);
            return text;
        }

        public static string ToTraditional(string source)
        {
            string text = new string(' ', source.Length);
            ChineseConvetBLL.LCMapString(2048, 67108864, source, source.Length, text, source.Length);
            return text;
        }

        private const int LOCALE_SYSTEM_DEFAULT = 2048;

        private const int LCMAP_SIMPLIFIED_CHINESE = 33554432;

        private const int LCMAP_TRADITIONAL_CHINESE = 67108864;
    }
}
