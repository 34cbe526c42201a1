using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.GalriViaKit
{
    /// <summary>
    /// Test HTTP listener on a free loopback port: records each request's path and query and
    /// answers with what the test's responder returns (null → 404).
    /// </summary>
    internal sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<Uri, byte[]> responder;
        public readonly List<Uri> Requests = new List<Uri>();
        public readonly string BaseUrl;

        public LoopbackHttp(Func<Uri, byte[]> responder)
        {
            this.responder = responder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public static Func<Uri, byte[]> Text(Func<Uri, string> reply)
        {
            return u => { string s = reply(u); return s == null ? null : Encoding.UTF8.GetBytes(s); };
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                lock (Requests) Requests.Add(ctx.Request.Url);
                byte[] body = responder(ctx.Request.Url);
                ctx.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                ctx.Response.Close();
            }
        }

        /// <summary>Waits until a request matches, up to the timeout; returns it or null.</summary>
        public Uri WaitFor(Func<Uri, bool> match, int timeoutMs = 10000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                lock (Requests) foreach (Uri u in Requests) if (match(u)) return u;
                Thread.Sleep(20);
            }
            return null;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
