using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace CalabashConvertTools {
    /// <summary>
    /// 公共类，包括了基本的方法
    /// </summary>
    public class Common {
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static string TEXT(string str) {
            return str;
        }

        /// <summary>
        /// 将unicode转换为utf8
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string DeUnicode(string s) {
            Regex regex = new Regex(Common.TEXT(@"\\u([0-9a-fA-F]{4})"), RegexOptions.Compiled);
            return regex.Replace(s, (Match m) => {
                short c;
                if (!Int16.TryParse(m.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out c))
                    return m.Value;
                return ((char)c).ToString();
            });
        }

        public static DateTime GetDateTimeByTimeStamp(long timeStamp) {
            try {
                // Epoch is shifted by eight hours, so a timestamp of 0 yields 1970-01-01 08:00:00.
                DateTime d = new DateTime(1970, 1, 1, 8, 0, 0);
                return d.AddSeconds(timeStamp);
            } catch (Exception) {
                // Reached when AddSeconds leaves the DateTime range; the current UTC time is
                // returned instead.
                return DateTime.UtcNow;
            }
        }

        public static string GetTimeHHMMSSByDateTime(DateTime dt) {
            return dt.ToLongTimeString().ToString();
        }

        public static string GetTimeHHMMSSByTimeStamp(long timeStamp) {
            return GetDateTimeByTimeStamp(timeStamp).ToLongTimeString().ToString();
        }

        public static string GetTimeHHMMSS() {
            return DateTime.Now.ToLongTimeString().ToString();
        }

    }
}
