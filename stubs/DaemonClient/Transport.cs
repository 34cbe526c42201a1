// Stands in for the transport of the chat daemon's client library (Calabash.Transport.Client, not in the
// repository): one JSON object per line over loopback TCP to the daemon (stubs/DaemonStandIn).
// Address: environment variable DANMU_DAEMON ("host:port"), default 127.0.0.1:47800.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Calabash.Transport.Client
{
    public interface ITransportClient<TReq, TResp>
    {
        event EventHandler OnClosed;
        void AddHandler<T>(Action<T> handler) where T : TResp;
        /// <summary>Handler for a message common to every service (not a TResp), e.g. the welcome.</summary>
        void AddCommonHandler<T>(Action<T> handler);
        void Connect();
        void SendMessage(TReq message);
        void Close();
    }

    public static class ClientHelper
    {
        /// <summary>One daemon serves every service name here; the name labels the receive thread.</summary>
        public static ITransportClient<TReq, TResp> GetClient<TReq, TResp>(string serviceName)
        {
            return new TransportClient<TReq, TResp>(serviceName);
        }
    }

    /// <summary>The line format shared by the client and the daemon stand-in.</summary>
    public static class Wire
    {
        public const string AddressVariable = "DANMU_DAEMON";
        public const int DefaultPort = 47800;

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new OwnTypesBinder()
        };

        /// <summary>Host and port from DANMU_DAEMON ("host:port"), else 127.0.0.1 and the default port.</summary>
        public static void Address(out string host, out int port)
        {
            string value = Environment.GetEnvironmentVariable(AddressVariable);
            host = "127.0.0.1";
            port = DefaultPort;
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            int colon = value.LastIndexOf(':');
            host = value.Substring(0, colon);
            port = int.Parse(value.Substring(colon + 1));
        }

        /// <summary>One message as one line: its fields plus "$type" (the full type name).</summary>
        public static string Write(object message)
        {
            return JsonConvert.SerializeObject(message, typeof(object), Settings);
        }

        public static object Read(string line)
        {
            return JsonConvert.DeserializeObject<object>(line, Settings);
        }

        /// <summary>Only the types of this library travel on the wire, named without the assembly.</summary>
        class OwnTypesBinder : ISerializationBinder
        {
            public Type BindToType(string assemblyName, string typeName)
            {
                return typeof(Wire).Assembly.GetType(typeName, true);
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.FullName;
            }
        }
    }

    class TransportClient<TReq, TResp> : ITransportClient<TReq, TResp>
    {
        readonly string _serviceName;
        readonly Dictionary<Type, List<Action<object>>> _handlers = new Dictionary<Type, List<Action<object>>>();
        readonly object _sendLock = new object();
        TcpClient _tcp;
        StreamWriter _writer;

        public event EventHandler OnClosed;

        public TransportClient(string serviceName)
        {
            _serviceName = serviceName;
        }

        public void AddHandler<T>(Action<T> handler) where T : TResp
        {
            Add(typeof(T), m => handler((T)m));
        }

        public void AddCommonHandler<T>(Action<T> handler)
        {
            Add(typeof(T), m => handler((T)m));
        }

        void Add(Type type, Action<object> handler)
        {
            lock (_handlers)
            {
                if (!_handlers.ContainsKey(type))
                {
                    _handlers[type] = new List<Action<object>>();
                }
                _handlers[type].Add(handler);
            }
        }

        public void Connect()
        {
            string host;
            int port;
            Wire.Address(out host, out port);
            _tcp = new TcpClient();
            _tcp.Connect(host, port);
            NetworkStream stream = _tcp.GetStream();
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            new Thread(() => Receive(reader)) { IsBackground = true, Name = _serviceName }.Start();
        }

        /// <summary>Runs the handlers on this thread, in arrival order; raises OnClosed when the line ends.</summary>
        void Receive(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Dispatch(Wire.Read(line));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            if (OnClosed != null)
            {
                OnClosed(this, EventArgs.Empty);
            }
        }

        void Dispatch(object message)
        {
            List<Action<object>> handlers;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(message.GetType(), out handlers))
                {
                    return;
                }
                handlers = new List<Action<object>>(handlers);
            }
            foreach (Action<object> handler in handlers)
            {
                try
                {
                    handler(message);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(_serviceName + ": " + ex);
                }
            }
        }

        /// <summary>Dropped when the client never connected.</summary>
        public void SendMessage(TReq message)
        {
            if (_writer == null)
            {
                return;
            }
            lock (_sendLock)
            {
                _writer.WriteLine(Wire.Write(message));
            }
        }

        public void Close()
        {
            if (_tcp != null)
            {
                _tcp.Close();
            }
        }
    }
}
