/*
 * Sends HTTP GET or POST requests and returns the response body as a UTF-8 string. HttpRequest
 * holds the timeout and mode settings. Its Request(url, cookie) builds a RequestGet or RequestPost
 * from RequestMode, while the dictionary overload always posts form-encoded fields. Each call
 * creates a new request object, so calls share nothing except these settings. RequestGet turns any
 * failure into an empty string, whereas exceptions from RequestPost reach the caller.
 */
using Calabash.Net.Interface;
using Calabash.Net.Model;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace Calabash.Net
{
    /// <summary>
    /// Http 请求，GET默认
    /// </summary>
    public class HttpRequest : IHttp
    {
        /// <summary>
        /// 默认超时时间
        /// </summary>
        private int _timeoutMillis = 1000;

        /// <summary>
        /// 超时时间
        /// </summary>
        public int TimeoutMillis { get => _timeoutMillis; set => _timeoutMillis = value; }

        /// <summary>
        /// 重试次数
        /// </summary>
        private int _tryTimes = 3;

        /// <summary>
        /// 重试次数
        /// </summary>
        public int TryTimes { get => _tryTimes; set => _tryTimes = value; }

        /// <summary>
        /// 请求方式
        /// </summary>
        private RequestMode _mode = RequestMode.GET;

        /// <summary>
        /// 请求方式
        /// </summary>
        public RequestMode RequestMode { get => _mode; set => _mode = value; }

        /// <summary>
        /// 按请求方式发起请求，默认GET
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string Request(string url, string cookie = "")
        {
            // Any mode other than POST, such as PUT or DELETE, is sent as a GET.
            IRequest request = null;
            switch (RequestMode)
            {
                case RequestMode.GET:
                    request = new RequestGet();
                    break;
                case RequestMode.POST:
                    request = new RequestPost();
                    break;
                default:
                    request = new RequestGet();
                    break;
            }
            // TimeoutMillis, 1000 ms unless changed, overrides the 15-second default of the
            // request classes.
            return request.Request(url, cookie, TimeoutMillis);
        }

        /// <summary>
        /// 发起POST请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public string Request(string url, IDictionary<string, string> content, string cookie = "")
        {
            // This overload always posts, whatever RequestMode is set to.
            RequestPost request = new RequestPost();
            return request.Request(url, content, cookie, TimeoutMillis);
        }
    }

    /// <summary>
    /// GET请求
    /// </summary>
    internal class RequestGet : IRequest, IGet
    {
        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string Request(string url, string cookie = "", int timeout = 15 * 1000)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "GET";
                httpWebRequest.Timeout = timeout;
                if (!string.IsNullOrEmpty(cookie))
                {
                    // The argument becomes the value of a token cookie, so "abc" is sent as
                    // "token=abc". RequestPost sends its cookie string unchanged.
                    httpWebRequest.Headers.Add("cookie", $"token={cookie}");
                }

                // The ServicePoint is shared by requests to the same host, so turning off the
                // Expect: 100-continue handshake affects those requests as well.
                httpWebRequest.ServicePoint.Expect100Continue = false;

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Stream webResponseStream = httpWebResponse.GetResponseStream();

                //支持gzip
                if (httpWebResponse.ContentEncoding.ToLower().Contains("gzip"))
                {
                    // Gzip-encoded bodies are decompressed before reading, and any other encoding
                    // is read as received.
                    webResponseStream = new GZipStream(webResponseStream, CompressionMode.Decompress);
                }

                string data = "";
                // The body is always decoded as UTF-8, whatever charset the response declares.
                using (StreamReader reader = new StreamReader(webResponseStream, Encoding.UTF8))
                {
                    data = reader.ReadToEnd();
                    reader.Close();
                }
                httpWebResponse.Close();
                return data;
            }
            catch
            {
                // Any failure yields an empty string, including a timeout or a non-success status,
                // since GetResponse throws for both. To the caller this looks the same as an empty
                // body.
                return string.Empty;
            }
        }

    }

    /// <summary>
    /// POST
    /// </summary>
    internal class RequestPost : IRequest, IPost
    {
        /// <summary>
        /// POST 无参数
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        public string Request(string url, string cookie = "", int timeout = 15 * 1000)
        {
            // Posts with no body. Errors from GetResponse are not caught here and reach the
            // caller.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.Timeout = timeout;
            if (!string.IsNullOrEmpty(cookie))
            {
                // The cookie header carries the caller's string exactly, with no "token=" prefix.
                request.Headers.Add("cookie", $"{cookie}");
            }
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            Stream stream = response.GetResponseStream();
            string recvMsg = string.Empty;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                recvMsg = reader.ReadToEnd();
                reader.Close();
            }
            response.Close();
            return recvMsg;
        }

        /// <summary>
        /// POST 带参数
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public string Request(string url, IDictionary<string, string> content, string cookie = "", int timeout = 15 * 1000)
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = timeout;
            if (!string.IsNullOrEmpty(cookie))
            {
                request.Headers.Add("cookie", $"{cookie}");
            }
            // The body is encoded first because ContentLength must be set before GetRequestStream
            // is called.
            byte[] data = FormatContent(content);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Close();
            }
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            Stream responsesStream = response.GetResponseStream();
            string recvMsg = string.Empty;
            using (StreamReader reader = new StreamReader(responsesStream, Encoding.UTF8))
            {
                recvMsg = reader.ReadToEnd();
                reader.Close();
            }
            response.Close();
            return recvMsg;
        }

        /// <summary>
        /// POST 带参数 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static byte[] FormatContent(IDictionary<string, string> data)
        {
            // Builds a urlencoded form body. For example, {"a":"1","b":"x y"} becomes "a=1&b=x+y",
            // since WebUtility.UrlEncode turns a space into "+". A null dictionary gives an empty
            // body.
            StringBuilder postData = new StringBuilder();
            if (null != data)
            {
                foreach (var entry in data)
                {
                    // An "&" goes before every pair except the first, found by checking whether
                    // anything has been appended yet.
                    postData.Append(0 < postData.Length ? "&" : "");
                    postData.Append(string.Format("{0}={1}", WebUtility.UrlEncode(entry.Key), WebUtility.UrlEncode(entry.Value)));
                }
            }
            return Encoding.UTF8.GetBytes(postData.ToString());
        }
    }
}
