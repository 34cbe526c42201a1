// Stands in for the chat daemon "Calabash.Business.Daemon" (the program that connects to the live platforms;
// not in the repository). Serves the client library of stubs/DaemonClient on loopback TCP, answers its
// requests from the platforms in Catalog.cs and turns the lines it is fed into the room's chat stream.
//
// Line format (one item per line; <user> has no spaces; blank lines and lines starting with # are skipped):
//   chat <user> <role> <client> <text...>   role: Anchor|Audience|RoomManager|SuperManager|Special|Other|Assistant
//                                           client: Web|DesktopClient|Android|Ios|Mobile (case-insensitive)
//   gift <user> <giftId> <count>            a gift of the room's platform (Catalog.cs), sent from the web
//   join <user> [<actionId> <transportId>]  a viewer enters the room (ids of the platform's join actions)
//   notice <text...>                        a notice of the room
//   report <text...>                        a report of the daemon, to every client
//   error                                   the room's connection is lost (rooms close, clients get the error)
//   sleep <milliseconds>                    pause before the next line
// chat, gift, join and notice reach the clients that have a room open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Calabash.Platform.Model;
using Calabash.Protocol.Common;
using Calabash.Protocol.Daemon;
using Calabash.Transport.Client;

namespace DaemonStandIn
{
    public class Daemon
    {
        readonly object _lock = new object();
        readonly List<Session> _sessions = new List<Session>();
        TcpListener _listener;

        public int Port { get; private set; }

        public Daemon()
        {
        }

        /// <summary>Listens on a free loopback port.</summary>
        public void Start()
        {
            Start(0);
        }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "daemon accept" }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_lock)
            {
                foreach (Session session in _sessions)
                {
                    session.Tcp.Close();
                }
                _sessions.Clear();
                Monitor.PulseAll(_lock);
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Session session = new Session(_listener.AcceptTcpClient());
                    lock (_lock)
                    {
                        _sessions.Add(session);
                        Send(session, new WelcomeResp());
                    }
                    new Thread(() => Receive(session)) { IsBackground = true, Name = "daemon session" }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Receive(Session session)
        {
            try
            {
                StreamReader reader = new StreamReader(session.Tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    object request = Wire.Read(line);
                    lock (_lock)
                    {
                        Answer(session, request);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (_lock)
            {
                _sessions.Remove(session);
            }
        }

        void Answer(Session s, object request)
        {
            if (request is GetSupportPlatformListReq)
            {
                Send(s, new GetSupportPlatformListResp { List = Catalog.Platforms.Select(p => p.Descriptor).ToList() });
            }
            else if (request is SelectRoomReq)
            {
                SelectRoomReq req = (SelectRoomReq)request;
                Platform platform = Catalog.Find(req.platformId);
                bool success = platform != null && !string.IsNullOrEmpty(req.roomId);
                if (success)
                {
                    s.Platform = platform;
                }
                Send(s, new SelectRoomResp
                {
                    success = success,
                    gradeList = success ? platform.Grades : null,
                    propertyList = success ? platform.Properties : null,
                    roomGiftList = success ? new List<Gift>() : null
                });
            }
            else if (request is ConnectRoomReq)
            {
                ConnectRoomReq req = (ConnectRoomReq)request;
                Platform platform = Catalog.Find(req.platformId);
                if (platform == null || string.IsNullOrEmpty(req.room))
                {
                    s.Open = false;
                    Send(s, new RoomOpenErrorResp());
                    return;
                }
                s.Platform = platform;
                s.Room = req.room;
                if (req.cookies != null)
                {
                    s.Login = platform.Account(req.cookies);
                }
                Open(s, "已连接房间 ");
            }
            else if (request is RoomRestartReq)
            {
                if (s.Room == null)
                {
                    Send(s, new RoomOpenErrorResp());
                    return;
                }
                Open(s, "已重新连接房间 ");
            }
            else if (request is CloseRoomReq)
            {
                s.Open = false;
                Report(s, "已关闭房间");
            }
            else if (request is GetPlatformUserReq)
            {
                GetPlatformUserReq req = (GetPlatformUserReq)request;
                Platform platform = Catalog.Find(req.platformId);
                string[] account = platform == null ? null : platform.Account(req.cookies);
                Send(s, new GetPlatformUserResp { success = account != null, userId = account == null ? null : account[0], userName = account == null ? null : account[1] });
            }
            else if (request is UserLoginReq)
            {
                s.Login = s.Platform == null ? null : s.Platform.Account(((UserLoginReq)request).Cookies);
                if (s.Login != null)
                {
                    Send(s, new UserLoginSuccessed());
                }
                else
                {
                    Report(s, "登录失败");
                }
            }
            else if (request is SendDanmuReq)
            {
                SendDanmuReq req = (SendDanmuReq)request;
                bool sent = s.Login != null && s.Open && s.Platform.Descriptor.CanSendDanmum && !string.IsNullOrWhiteSpace(req.text);
                Send(s, new SendDanmuResp { requestId = req.requestId, result = sent ? DanmuSendResult.OK : DanmuSendResult.FAILED });
            }
        }

        void Open(Session s, string report)
        {
            s.Open = true;
            Send(s, new RoomOpenResp { InitData = new RoomInitData { Gifts = s.Platform.Gifts, Faces = new List<Face>() } });
            Report(s, report + s.Platform.Descriptor.Id + "/" + s.Room);
            Monitor.PulseAll(_lock);
        }

        void Report(Session s, string content)
        {
            Send(s, new ReportResp { report = new Report { Content = content } });
        }

        void Send(Session s, object message)
        {
            try
            {
                s.Writer.WriteLine(Wire.Write(message));
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>Turns one line (format at the top of this file) into the daemon's messages.</summary>
        public void Feed(string line)
        {
            string[] t = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0 || t[0].StartsWith("#"))
            {
                return;
            }
            string rest = line.Trim().Substring(t[0].Length).Trim();
            if (t[0] == "sleep")
            {
                Thread.Sleep(int.Parse(t[1]));
                return;
            }
            lock (_lock)
            {
                switch (t[0])
                {
                    case "chat":
                        UserRole role = (UserRole)Enum.Parse(typeof(UserRole), t[2], true);
                        ClientType client = (ClientType)Enum.Parse(typeof(ClientType), t[3], true);
                        string text = string.Join(" ", t.Skip(4));
                        ToRooms(s => new ChatMessage { FromUser = User(t[1], role), Client = client, Text = text });
                        break;
                    case "gift":
                        int count = int.Parse(t[3]);
                        ToRooms(s =>
                        {
                            Gift gift = s.Platform.FindGift(t[2]);
                            return new SendGiftMessage
                            {
                                FromUser = User(t[1], UserRole.Audience),
                                Client = ClientType.Web,
                                GiftId = t[2],
                                ActualCount = count,
                                Combo = 1,
                                IsFree = gift != null && s.Platform.IsFree(gift),
                                HitTotal = gift != null
                            };
                        });
                        break;
                    case "join":
                        ToRooms(s => new JoinRoomMessage { FromUser = User(t[1], UserRole.Audience), Client = ClientType.Web, ActionId = t.Length > 3 ? t[2] : null, TransportId = t.Length > 3 ? t[3] : null });
                        break;
                    case "notice":
                        ToRooms(s => new NoticeMessage { Content = rest });
                        break;
                    case "report":
                        foreach (Session s in _sessions)
                        {
                            Report(s, rest);
                        }
                        break;
                    case "error":
                        foreach (Session s in _sessions.Where(x => x.Open))
                        {
                            s.Open = false;
                            Send(s, new RoomOpenErrorResp());
                        }
                        break;
                    default:
                        throw new FormatException("unknown line: " + line);
                }
            }
        }

        void ToRooms(Func<Session, Danmu> make)
        {
            foreach (Session s in _sessions.Where(x => x.Open))
            {
                Send(s, new DanmuResp { items = new List<DanmuEnvelope> { new DanmuEnvelope { data = make(s) } } });
            }
        }

        static PlatformUser User(string name, UserRole role)
        {
            return new PlatformUser { Id = name, NickName = name, Role = role };
        }

        /// <summary>Blocks until some client has a room open (the program feeds its lines then).</summary>
        internal void WaitRoomOpen()
        {
            lock (_lock)
            {
                while (!_sessions.Any(s => s.Open))
                {
                    Monitor.Wait(_lock);
                }
            }
        }

        class Session
        {
            public readonly TcpClient Tcp;
            public readonly StreamWriter Writer;
            public Platform Platform;
            public string Room;
            public bool Open;
            public string[] Login;

            public Session(TcpClient tcp)
            {
                Tcp = tcp;
                Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            }
        }
    }
}
