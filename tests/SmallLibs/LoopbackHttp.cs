using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.SmallLibs
{
    /// <summary>
    /// A loopback HttpListener on a free port that answers every request through the given handler.
    /// </summary>
    internal sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string BaseUrl { get; }

        public LoopbackHttp(Action<HttpListenerContext> handler)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _listener.GetContext(); } catch { return; }
                    try { handler(ctx); } catch { ctx.Response.StatusCode = 500; }
                    try { ctx.Response.Close(); } catch { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch { }
        }
    }
}
