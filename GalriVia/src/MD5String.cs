using System.Text;

namespace GalriVia
{
    public class MD5String
    {
        /// <summary>
        /// 字符串(UTF-8)的 MD5，32 位小写十六进制
        /// </summary>
        public static string md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return MD5.ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }

    public class MD5
    {
        /// <summary>
        /// 文件的 MD5，32 位小写十六进制
        /// </summary>
        public static string Md5File2(string path)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = System.IO.File.OpenRead(path))
            {
                return ToHex(md5.ComputeHash(stream));
            }
        }

        internal static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
