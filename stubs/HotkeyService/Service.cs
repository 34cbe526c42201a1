// Stand-in for the global-hotkey service (another program, not to be had here) that the hotkey client
// GalriVia.ClientIPC.IPCSocket connects to. It listens on 127.0.0.1, reads frames of an 8-byte head (message type,
// body length; little-endian ints) and a UTF-8 JSON body, keeps the hotkeys each client registers, updates or
// unregisters, answers each request and heartbeat, and on Press(keys) notifies the client owning that key combination.
// Run alone: HotkeyService.exe [port]; then type "press <key> <key> ..." lines.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HotkeyService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var service = new Service { Log = Console.WriteLine };
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("127.0.0.1:" + service.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 1 && words[0] == "press")
                    Console.WriteLine("notified: " + service.Press(words.Skip(1).Select(int.Parse).ToArray()));
            }
            service.Stop();
        }
    }

    public class Service
    {
        private class Hotkey { public int FunctionId, ColdTime; public List<int> Keys; public string Token; }

        private class Client
        {
            public int Id;
            public TcpClient Tcp;
            public readonly Dictionary<int, Hotkey> Hotkeys = new Dictionary<int, Hotkey>();
        }

        private readonly List<Client> clients = new List<Client>();
        private readonly List<JObject> received = new List<JObject>();
        private TcpListener listener;
        private int nextClientId;
        public Action<string> Log;

        public int Port { get; private set; }

        /// <summary>Every message received from clients, in order, each added once it has been answered.</summary>
        public IList<JObject> Received { get { lock (received) return received.ToList(); } }

        /// <summary>port 0 picks a free one.</summary>
        public void Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient tcp;
                    try { tcp = listener.AcceptTcpClient(); } catch { return; }
                    var c = new Client { Tcp = tcp };
                    lock (clients) { c.Id = ++nextClientId; clients.Add(c); }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var c in clients) c.Tcp.Close();
                clients.Clear();
            }
        }

        /// <summary>The key combination is pressed: each client holding it is notified. Returns how many were.</summary>
        public int Press(params int[] keys)
        {
            var hits = new List<KeyValuePair<Client, Hotkey>>();
            lock (clients)
                foreach (var c in clients)
                    foreach (var h in c.Hotkeys.Values)
                        if (h.Keys.OrderBy(k => k).SequenceEqual(keys.OrderBy(k => k))) hits.Add(new KeyValuePair<Client, Hotkey>(c, h));
            foreach (var hit in hits)
                Send(hit.Key, new JObject { ["MessageType"] = "OnHotkeyPressedMessage", ["Action"] = 8, ["ClientId"] = hit.Key.Id, ["FunctionId"] = hit.Value.FunctionId, ["Content"] = "OnPressed", ["TimeStamp"] = Now });
            return hits.Count;
        }

        /// <summary>Waits until a received message matches.</summary>
        public JObject WaitFor(Func<JObject, bool> match, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                var m = Received.FirstOrDefault(match);
                if (m != null) return m;
                Thread.Sleep(20);
            }
            throw new TimeoutException("no such message from the hotkey client");
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        private void Serve(Client c)
        {
            try
            {
                var reader = new BinaryReader(c.Tcp.GetStream());
                while (true)
                {
                    reader.ReadInt32();
                    var msg = JObject.Parse(Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32())));
                    Log?.Invoke("client " + c.Id + ": " + msg.ToString(Newtonsoft.Json.Formatting.None));
                    Handle(c, msg);
                    lock (received) received.Add(msg);
                }
            }
            catch (Exception)
            {
                lock (clients) clients.Remove(c);
                c.Tcp.Close();
            }
        }

        private void Handle(Client c, JObject msg)
        {
            int action = (int)msg["Action"];
            if (action == 4)
            {
                Send(c, new JObject { ["MessageType"] = "HeartbeatMessage", ["Action"] = 9, ["ClientId"] = c.Id, ["TimeStamp"] = Now });
                return;
            }
            if (action < 0 || action > 2) return; // 3: the client's acknowledgement of a press
            var infos = new JArray();
            foreach (JObject info in (JArray)msg["HotKeyInfoList"] ?? new JArray())
            {
                int fid = (int)info["FunctionId"];
                string result = "ok", token = "";
                lock (clients)
                {
                    if (action == 2)
                        result = c.Hotkeys.Remove(fid) ? "ok" : "not registered";
                    else
                        c.Hotkeys[fid] = new Hotkey
                        {
                            FunctionId = fid, ColdTime = (int)info["ColdTime"], Keys = info["KeyList"].Select(k => (int)k).ToList(),
                            Token = token = c.Id + "-" + fid + "-" + Now,
                        };
                }
                infos.Add(new JObject { ["FunctionId"] = fid, ["Token"] = token, ["ColdTime"] = info["ColdTime"], ["Result"] = result, ["TimeStamp"] = Now });
            }
            Send(c, new JObject { ["MessageType"] = "HotkeySettingResponseMessage", ["Action"] = action + 5, ["HotkeyInfoList"] = infos, ["ClientId"] = c.Id, ["TimeStamp"] = Now });
        }

        private void Send(Client c, JObject msg)
        {
            byte[] body = Encoding.UTF8.GetBytes(msg.ToString(Newtonsoft.Json.Formatting.None));
            var frame = new byte[8 + body.Length];
            BitConverter.GetBytes(0).CopyTo(frame, 0);
            BitConverter.GetBytes(body.Length).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            lock (c) c.Tcp.GetStream().Write(frame, 0, frame.Length);
        }
    }
}
