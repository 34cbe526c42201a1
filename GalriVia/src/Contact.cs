using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace GalriVia
{
    /// <summary>
    /// HTTP 请求、联系方式与打开网页
    /// </summary>
    public class Contact
    {
        public static string qqNumber = "";

        public static string qqLink = "";

        /// <summary>
        /// GET 请求，按 enc 读取返回内容；失败时抛出异常
        /// </summary>
        public static string HttpGetConnectToServer(string url, Encoding enc, string cookie = "")
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            if (!string.IsNullOrEmpty(cookie))
            {
                request.Headers[HttpRequestHeader.Cookie] = cookie;
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), enc))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 获取QQ号或QQ群链接，失败返回空字符串
        /// </summary>
        public static string HttpGetConnectToServerForQQ(string url)
        {
            return Network.HttpGetConnectToServer(url, 15000);
        }

        public static void OpenSiteByDefaultBrowser(string url)
        {
            Process.Start(url);
        }
    }
}
