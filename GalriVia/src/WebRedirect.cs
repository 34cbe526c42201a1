using System;
using System.Net;

namespace GalriVia
{
    /// <summary>
    /// 网络替身设置：环境变量 DANMU_WEB_STANDIN（如 http://127.0.0.1:PORT）非空时，所有 WebRequest.Create / WebClient /
    /// HttpWebRequest 请求 http(s)://host/path?q 改发到 {base}/host/path?q（stubs/WebStandIn）；未设置时不做任何改变。
    /// </summary>
    public static class WebRedirect
    {
        private static string _base;

        public static void Apply()
        {
            Apply(Environment.GetEnvironmentVariable("DANMU_WEB_STANDIN"));
        }

        public static void Apply(string baseUrl)
        {
            if (string.IsNullOrEmpty(baseUrl)) return;
            bool first = _base == null;
            _base = baseUrl.TrimEnd('/');
            if (!first) return;
            // "http:"/"https:" are taken by the default creator; the longer prefixes win the lookup.
            WebRequest.RegisterPrefix("http://", new Creator());
            WebRequest.RegisterPrefix("https://", new Creator());
        }

        private class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                // Loopback addresses (the stand-in itself, local test servers) are left as they are.
                if (!uri.IsLoopback)
                    uri = new Uri(_base + "/" + uri.Authority + uri.PathAndQuery);
                // CreateDefault looks up the scheme alone ("http:"), so it reaches the default creator.
                return WebRequest.CreateDefault(uri);
            }
        }
    }
}
