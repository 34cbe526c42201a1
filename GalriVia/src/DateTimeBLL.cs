using System;

namespace GalriVia
{
    public class DateTimeBLL
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Unix 时间戳（秒）
        /// </summary>
        public static int CurrentSecondStamp()
        {
            return (int)(DateTime.UtcNow - Epoch).TotalSeconds;
        }

        /// <summary>
        /// Unix 时间戳（毫秒）
        /// </summary>
        public static long CurrentMillisStamp()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }

        /// <summary>
        /// 秒时间戳转为本地日期 yyyyMMdd
        /// </summary>
        public static string Format2Date(int secondStamp)
        {
            return Epoch.AddSeconds(secondStamp).ToLocalTime().ToString("yyyyMMdd");
        }

        public static string GetTimeHHMMSS()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }
    }

    public class IPCUtils
    {
        public static long GetTimeStampMs()
        {
            return DateTimeBLL.CurrentMillisStamp();
        }
    }

    public class ConsoleBLL
    {
        public static void WriteLine(string text, ConsoleColor color)
        {
            ConsoleColor old = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.WriteLine(text);
            Console.ForegroundColor = old;
        }

        public static void LogError(Exception e)
        {
            WriteLine(e.ToString(), ConsoleColor.Red);
        }
    }
}
