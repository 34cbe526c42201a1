using System.Text;

namespace GalriVia
{
    /// <summary>
    /// 字符串处理：TEXT 原样返回字符串；ToBase64 编码上报数据
    /// </summary>
    public static class Encrypt
    {
        public static string TEXT(this string text)
        {
            return text;
        }

        public static string ToBase64(string text)
        {
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
