using System.Collections.Generic;
using System.IO;
using Calabash.Net;
using Xunit;

namespace Tests.SmallLibs
{
    public class HttpRequestTests
    {
        [Fact]
        public void Request_GetsAndPostsForm()
        {
            using (var server = new LoopbackHttp(ctx =>
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                string reply = $"{ctx.Request.HttpMethod} {ctx.Request.Url.PathAndQuery} {ctx.Request.Headers["cookie"]} {ctx.Request.ContentType} {body}";
                var bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }))
            {
                var http = new HttpRequest { TimeoutMillis = 10000 };

                Assert.Equal("GET /song?id=3 token=abc application/json ", http.Request(server.BaseUrl + "song?id=3", "abc"));
                Assert.Equal("POST /order sid=9 application/x-www-form-urlencoded name=%E6%99%B4%E5%A4%A9&count=2",
                    http.Request(server.BaseUrl + "order", new Dictionary<string, string> { { "name", "晴天" }, { "count", "2" } }, "sid=9"));
            }
        }
    }
}
