// Stand-in for the web hosts the program calls (QQ Music, Kugou, NetEase, the audio hosts and the program's own
// services): an HTTP server on 127.0.0.1. Requests arrive as <base>/<original host>/<original path>?<query>
// (GalriVia.WebRedirect rewrites them); every reply is computed from the request and data/catalogue.json.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace WebStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 1 ? args[1] : Server.DefaultDataDir) { Log = Console.WriteLine };
            server.Start(int.Parse(args[0]));
            Console.WriteLine(server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public partial class Server
    {
        /// <summary>The catalogue copied next to the assembly (also next to the tests that reference it).</summary>
        public static string DefaultDataDir => Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "WebStandIn.data");

        private readonly JObject data;
        private readonly List<string> received = new List<string>();
        private readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
        private HttpListener listener;
        internal Action<string> Log;

        public Server(string dataDir)
        {
            data = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "catalogue.json")));
        }

        public string BaseUrl { get; private set; }

        /// <summary>Every request received, as "host/path?query" (what followed the base, %-escapes decoded), a POST body after a newline.</summary>
        public IList<string> Received { get { lock (received) return received.ToList(); } }

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Start(port);
        }

        public void Start(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve(HttpListenerContext ctx)
        {
            var resp = ctx.Response;
            try
            {
                string raw = ctx.Request.RawUrl.TrimStart('/');
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string line = Uri.UnescapeDataString(raw) + (body.Length > 0 ? "\n" + body : "");
                lock (received) received.Add(line);
                Log?.Invoke(ctx.Request.HttpMethod + " " + line);

                int q = raw.IndexOf('?'), slash = raw.IndexOf('/');
                string pathPart = q < 0 ? raw : raw.Substring(0, q);
                var r = new Req
                {
                    Authority = slash < 0 || (q >= 0 && slash > q) ? pathPart : raw.Substring(0, slash),
                    Body = body,
                };
                r.Host = r.Authority.Split(':')[0].ToLowerInvariant();
                r.Path = Regex.Replace(Uri.UnescapeDataString(pathPart.Substring(r.Authority.Length)), "/{2,}", "/");
                if (r.Path == "") r.Path = "/";
                if (q >= 0)
                    foreach (var pair in raw.Substring(q + 1).Split('&'))
                    {
                        int eq = pair.IndexOf('=');
                        string k = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                        if (!r.Query.ContainsKey(k)) r.Query[k] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                    }
                Reply reply = Route(r) ?? new Reply(404, "not found: " + r.Host + r.Path);
                resp.StatusCode = reply.Status;
                resp.ContentType = reply.Type;
                resp.ContentLength64 = reply.Body.Length;
                resp.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception e)
            {
                try { resp.StatusCode = 500; } catch { }
                Log?.Invoke(e.ToString());
            }
            finally
            {
                try { resp.Close(); } catch { }
            }
        }

        private class Req
        {
            public string Authority, Host, Path, Body;
            public Dictionary<string, string> Query = new Dictionary<string, string>();
            public string this[string key] => Query.TryGetValue(key, out var v) ? v : null;
        }

        private class Reply
        {
            public int Status = 200;
            public string Type;
            public byte[] Body;
            public Reply(string text, string type = "text/plain; charset=utf-8") { Body = Encoding.UTF8.GetBytes(text); Type = type; }
            public Reply(JToken json) : this(json.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8") { }
            public Reply(int status, string text) : this(text) { Status = status; }
            public Reply(byte[] bytes, string type) { Body = bytes; Type = type; }
        }

        /// <summary>"&lt;base&gt;/&lt;host&gt;/&lt;path&gt;": a URL back at this stand-in.</summary>
        private string Url(string authority, string path) => BaseUrl + "/" + authority + path;

        private static string Md5(byte[] bytes) => string.Concat(MD5.Create().ComputeHash(bytes).Select(b => b.ToString("x2")));

        private static string Md5(string text) => Md5(Encoding.UTF8.GetBytes(text));

        private byte[] Cached(string key, Func<byte[]> make)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(key, out var bytes)) cache[key] = bytes = make();
                return bytes;
            }
        }

        /// <summary>The song's audio: a tone of "tone" Hz for "duration" s, 16 kHz mono 16-bit PCM WAV.</summary>
        private byte[] Wav(JObject song) => Cached("wav:" + song["title"], () =>
        {
            int rate = 16000, n = rate * (int)song["duration"];
            double f = (double)song["tone"];
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n * 2); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n * 2);
            for (int i = 0; i < n; i++)
                w.Write((short)(8000 * Math.Sin(2 * Math.PI * f * i / rate) * Math.Min(1.0, Math.Min(i, n - i) / 800.0)));
            return ms.ToArray();
        });

        /// <summary>The song's audio as MP3: silent MPEG-1 Layer III frames (44.1 kHz mono, 32 kbit/s, 1152 samples each) for "duration" s.</summary>
        private static byte[] Mp3(JObject song)
        {
            int frames = (int)Math.Ceiling((double)song["duration"] * 44100 / 1152), size = 144 * 32000 / 44100;
            var bytes = new byte[frames * size];
            for (int i = 0; i < bytes.Length; i += size)
            {
                bytes[i] = 0xFF; bytes[i + 1] = 0xFB; bytes[i + 2] = 0x10; bytes[i + 3] = 0xC0;
            }
            return bytes;
        }

        /// <summary>A 240x60 24-bit BMP filled with the colour "RRGGBB".</summary>
        private static byte[] Bmp(string rgb)
        {
            int wdt = 240, hgt = 60, size = 54 + wdt * 3 * hgt;
            int c = Convert.ToInt32(rgb, 16);
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((short)0x4D42); w.Write(size); w.Write(0); w.Write(54);
            w.Write(40); w.Write(wdt); w.Write(hgt); w.Write((short)1); w.Write((short)24); w.Write(0); w.Write(wdt * 3 * hgt);
            w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
            for (int i = 0; i < wdt * hgt; i++) { w.Write((byte)c); w.Write((byte)(c >> 8)); w.Write((byte)(c >> 16)); }
            return ms.ToArray();
        }

        /// <summary>The zip of data "packages.&lt;name&gt;": each entry a file (objects written as JSON, strings as text).</summary>
        private byte[] Zip(string name) => data["packages"][name] == null ? null : Cached("zip:" + name, () =>
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (var file in (JObject)data["packages"][name])
                {
                    var entry = zip.CreateEntry(file.Key);
                    entry.LastWriteTime = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (var s = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
                        s.Write(file.Value.Type == JTokenType.String ? (string)file.Value : file.Value.ToString());
                }
            return ms.ToArray();
        });
    }
}
