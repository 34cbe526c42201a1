using System;
using System.IO;

namespace GalriVia
{
    public class PCInfoBLL
    {
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// 读取 PE 头的机器类型：x64 返回 true，x86 返回 false，无法判断返回 null
        /// </summary>
        public static bool? UnmanagedDllIs64Bit(string exePath)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(exePath)))
                {
                    reader.BaseStream.Seek(0x3c, SeekOrigin.Begin);
                    int peOffset = reader.ReadInt32();
                    reader.BaseStream.Seek(peOffset, SeekOrigin.Begin);
                    if (reader.ReadUInt32() != 0x00004550)
                    {
                        return null;
                    }
                    ushort machine = reader.ReadUInt16();
                    if (machine == 0x8664 || machine == 0x200) return true;
                    if (machine == 0x14c) return false;
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class OSVersionBLL
    {
        /// <summary>
        /// 系统名称，如 "Windows 7"、"Windows 10"
        /// </summary>
        public static string Name = GetName();

        private static string GetName()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT) return os.VersionString;
            Version v = os.Version;
            if (v.Major >= 10) return "Windows 10";
            if (v.Major == 6 && v.Minor == 1) return "Windows 7";
            if (v.Major == 6 && v.Minor >= 2) return "Windows 8";
            return os.VersionString;
        }
    }

    public class StringUtils
    {
        public static bool StringIsNullOrEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }
    }

    public class NumberUtils
    {
        /// <summary>
        /// 保留一位小数
        /// </summary>
        public static double EstimateValue1(double value)
        {
            return Math.Round(value, 1);
        }

        /// <summary>
        /// 是否全部为数字
        /// </summary>
        public static bool IsNumberic(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            foreach (char c in text)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }
    }
}
