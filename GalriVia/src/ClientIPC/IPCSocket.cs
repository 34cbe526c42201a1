/*
 * Keeps a TCP connection to a local hotkey server so the host can register, rebind and unregister
 * hotkeys, and raises OnHotkeyPressed when the server reports a press. Outgoing requests are
 * serialized to JSON, UTF-8 encoded and framed by PacketMessage in SendMessage. Incoming bytes
 * flow from the BeginRead loop in ReceiveTcpMessage through the connection's parser into
 * ParseMessage, which dispatches on the numeric Action field. Every request carries clientId,
 * which stays -1 until a register response sets it, and hotkeyInfoDictionary, keyed by FunctionId,
 * is the local copy of what was sent. Connect must run before any send, and each request arms a
 * one-shot timer that either a matching response stops or that resends the request.
 */
using System;

namespace GalriVia.ClientIPC
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using GalriVia.ClientIPC.PacketWrapper;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Timer Elapsed handlers run on thread-pool threads and the read callback runs on an I/O
    /// completion thread, so the dictionary, the retry counters and clientId can be touched from
    /// several threads at the same time.
    /// </summary>
    public class IPCSocket
    {
        /// <summary>
        /// Receives this socket and the trimmed text of one raw read chunk, not of one parsed
        /// packet.
        /// </summary>
        public delegate void MessageReceiveHandler(IPCSocket client, string msg);

        /// <summary>
        /// Receives the FunctionId taken from a server press notification.
        /// </summary>
        public delegate void OnHotkeyPressedDelegate(int functionId);

        public delegate void SetTextBoxContentDelegate(string str);
        public delegate void ShowMessageDelegate(string title, string msg);
        public delegate void SocketDisconnectedDelegate();

        /// <summary>
        /// 30000 ms, so a heartbeat goes out every 30 seconds while connected.
        /// </summary>
        private const int SEND_HEARTBEAT_INTERVAL = 30000;

        /// <summary>
        /// 10485760 = 10 × 1024 × 1024 bytes (10 MiB). It is both the size of the receive buffer
        /// handed to User and the byte count requested by every BeginRead.
        /// </summary>
        private readonly int BUFFER_SIZE = 10485760;

        /// <summary>
        /// Each request waits 5000 ms, which is 5 seconds, for its response before the matching
        /// timer resends it.
        /// </summary>
        private const int RESPONSE_TIME_OUT = 5000;

        /// <summary>
        /// Used by the four response-timer handlers. Because they compare before incrementing, the
        /// limit allows six resends, as traced in registerResponseTimer_Elapsed.
        /// </summary>
        private const int MAX_RESEND_TIMES = 5;

        /// <summary>
        /// Sent in every request. It stays -1 until ProcessRegisterResponse stores the id returned
        /// by the server.
        /// </summary>
        private int clientId = -1;

        /// <summary>
        /// Counts expiries of heartbeatResponseTimer and is reset only inside its handler. A
        /// response stops the timer without touching this count, so the count carries over from one
        /// heartbeat to the next.
        /// </summary>
        private int heartbeatResponseTimerCount;

        /// <summary>
        /// The lock object that most readers and writers of hotkeyInfoDictionary share.
        /// </summary>
        private readonly object hotkeyInfoDictionaryLocker = new object();

        /// <summary>
        /// Process id of the running program, sent in every hotkey setting request.
        /// </summary>
        private int processId = Process.GetCurrentProcess().Id;

        private int registerResponseTimerCount;

        private int regUpdateResponseTimerCount;

        /// <summary>
        /// -1 stands for no port. Connect refuses to open a connection while the port is -1.
        /// </summary>
        private int tcpPort = -1;

        private int unregisterResponseTimerCount;

        #region 业务属性

        /// <summary>
        /// DisConnect sets this to true and Connect sets it to false. It is read only in the
        /// receive error handlers, where it chooses between an error text and a disconnected text.
        /// </summary>
        private bool isDisconnectManually;

        private bool isRegisterSuccess;

        private IPAddress localAddress;

        /// <summary>
        /// The live connection, holding the stream ns, the read buffer, the packet parser,
        /// tcpClient and udpClient. It is null before Connect and after DisConnect, and SendMessage
        /// checks for that.
        /// </summary>
        private User userClient;
        
        private Platform platformId;

        public SetTextBoxContentDelegate SetText;

        /// <summary>
        /// Called with a title and a message when Connect, DisConnect or a send cannot go ahead.
        /// </summary>
        public ShowMessageDelegate ShowMessageTip;

        public OnHotkeyPressedDelegate OnHotkeyPressed;

        /// <summary>
        /// Local record of the hotkeys, keyed by FunctionId. The add paths keep the first entry for
        /// an id, while the update paths overwrite the fields of the stored entry in place.
        /// </summary>
        private Dictionary<int, HotkeyRequestInfo> hotkeyInfoDictionary;

        private System.Timers.Timer sendHeartbeatTimer;

        private System.Timers.Timer heartbeatResponseTimer;

        private System.Timers.Timer registerResponseTimer;

        private System.Timers.Timer regUpdateResponseTimer;

        private System.Timers.Timer unregisterResponseTimer;
        /// <summary>
        /// The last list sent with the unregister action. Resends replay this list because the
        /// local removals may already have dropped those entries from the dictionary.
        /// </summary>
        private List<HotkeyRequestInfo> unregisterRequestList;

        public bool IsRegisterSuccess
        {
            get
            {
                return this.isRegisterSuccess;
            }
        }

        public string PluginId { get; set; }

        #endregion

        public IPCSocket(IPAddress ipAddress, int port) : this(ipAddress, port, null)
        {
        }

        /// <summary>
        /// Seeds the dictionary from the list and skips repeated ids: two items with FunctionId 7
        /// leave only the first one. Nothing is connected or sent here.
        /// </summary>
        public IPCSocket(IPAddress ipAddress, int port, List<HotkeyRequestInfo> list = null)
        {
            this.localAddress = ipAddress;
            this.tcpPort = port;

            this.hotkeyInfoDictionary = new Dictionary<int, HotkeyRequestInfo>();
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    lock (this.hotkeyInfoDictionaryLocker)
                    {
                        if (!this.hotkeyInfoDictionary.ContainsKey(item.FunctionId))
                        {
                            this.hotkeyInfoDictionary.Add(item.FunctionId, item);
                        }
                    }
                }
            }

            // The timers must exist before any send, because every send path calls Start on one of
            // them.
            this.InitTimers();
        }

        /// <summary>
        /// Creates the periodic heartbeat timer and four one-shot response timers, one for each
        /// kind of request: heartbeat, register, update and unregister.
        /// </summary>
        private void InitTimers()
        {
            this.sendHeartbeatTimer = new System.Timers.Timer();
            this.sendHeartbeatTimer.Interval = SEND_HEARTBEAT_INTERVAL;
            // AutoReset is left at its default of true, so this timer fires every 30 seconds until
            // DisConnect stops it.
            this.sendHeartbeatTimer.Elapsed += new ElapsedEventHandler(this.sendHeartbeatTimer_Elapsed);

            this.heartbeatResponseTimer = new System.Timers.Timer();
            // One-shot timer. Each SendHeartbeatRequest starts it again, so every resend re-arms
            // the wait.
            this.heartbeatResponseTimer.AutoReset = false;
            this.heartbeatResponseTimer.Interval = RESPONSE_TIME_OUT;
            this.heartbeatResponseTimer.Elapsed += new ElapsedEventHandler(this.heartbeatResponseTimer_Elapsed);

            this.registerResponseTimer = new System.Timers.Timer();
            this.registerResponseTimer.AutoReset = false;
            this.registerResponseTimer.Interval = RESPONSE_TIME_OUT;
            this.registerResponseTimer.Elapsed += new ElapsedEventHandler(this.registerResponseTimer_Elapsed);

            this.regUpdateResponseTimer = new System.Timers.Timer();
            this.regUpdateResponseTimer.AutoReset = false;
            this.regUpdateResponseTimer.Interval = RESPONSE_TIME_OUT;
            this.regUpdateResponseTimer.Elapsed += new ElapsedEventHandler(this.regUpdateResponseTimer_Elapsed);

            this.unregisterResponseTimer = new System.Timers.Timer();
            this.unregisterResponseTimer.AutoReset = false;
            this.unregisterResponseTimer.Interval = RESPONSE_TIME_OUT;
            this.unregisterResponseTimer.Elapsed += new ElapsedEventHandler(this.unregisterResponseTimer_Elapsed);
        }

        /// <summary>
        /// SendHeartbeatRequest also arms heartbeatResponseTimer, which tracks the response to this
        /// heartbeat.
        /// </summary>
        private void sendHeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.SendHeartbeatRequest();
        }

        /// <summary>
        /// Trace: the count starts at 0, and the values 0 to 5 pass the check, each one sending
        /// again and restarting this one-shot timer. On the seventh expiry the test is 6 &gt; 5, so
        /// the count goes back to 0 and retrying stops. A resend carries the whole dictionary, not
        /// only the list from the original request.
        /// </summary>
        private void registerResponseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.registerResponseTimerCount++ > MAX_RESEND_TIMES)
            {
                this.registerResponseTimerCount = 0;
                return;
            }

            this.SendHotkeySettingRequest(
                ActionType.CLIENT_REGISTER_REQUEST,
                this.hotkeyInfoDictionary.Values.ToList());
        }

        /// <summary>
        /// Counts the same way as the register handler. A resend sends the whole dictionary even
        /// when the original update carried a single entry.
        /// </summary>
        private void regUpdateResponseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.regUpdateResponseTimerCount++ > MAX_RESEND_TIMES)
            {
                this.regUpdateResponseTimerCount = 0;
                return;
            }

            this.SendHotkeySettingRequest(
                ActionType.CLIENT_REG_UPDATE_REQUEST,
                this.hotkeyInfoDictionary.Values.ToList());
        }

        /// <summary>
        /// Counts the same way as the register handler, but replays unregisterRequestList, which
        /// SendHotkeySettingRequest stored, instead of the dictionary.
        /// </summary>
        private void unregisterResponseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.unregisterResponseTimerCount++ > MAX_RESEND_TIMES)
            {
                this.unregisterResponseTimerCount = 0;
                return;
            }

            this.SendHotkeySettingRequest(
                ActionType.CLIENT_UNREGISTER_REQUEST,
                this.unregisterRequestList);
        }

        /// <summary>
        /// Counts the same way as the register handler. Reaching the limit only resets the count:
        /// the periodic heartbeat timer keeps running and no disconnect is raised here.
        /// </summary>
        private void heartbeatResponseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.heartbeatResponseTimerCount++ > MAX_RESEND_TIMES)
            {
                this.heartbeatResponseTimerCount = 0;
                return;
            }

            this.SendHeartbeatRequest();
        }

        #region Public

        /// <summary>
        /// 连接客户端
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Opens a blocking TCP connection, wraps it in a User with id -1, starts the
            // asynchronous read loop and starts the heartbeat. It returns false when the address
            // or port is unset, or when any step throws, for example because the connection is
            // refused; such exceptions are logged.
            try
            {
                this.isDisconnectManually = false;
                // The constructors always store the given port, so this branch fails only when the
                // caller passed a null address or the port -1.
                if (localAddress != null && tcpPort != -1)
                {
                    var client = new TcpClient();
                    client.Connect(localAddress, tcpPort);
                    if (client != null)
                    {
                        userClient = new User(-1, client, BUFFER_SIZE);
                    }

                    // Arms the first read. ReceiveTcpMessage re-arms the read after each chunk,
                    // which keeps reading going continuously.
                    userClient.ns.BeginRead(userClient.buffer, 0, BUFFER_SIZE, new AsyncCallback(this.ReceiveTcpMessage), userClient);

                    if (this.sendHeartbeatTimer != null)
                    {
                        // The first heartbeat goes out 30 seconds after connecting, not at once.
                        this.sendHeartbeatTimer.Start();
                    }
                }
                else
                {
                    this.ShowMessageTip("提示", "连接失败！");
                    return false;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format(
                    Encrypt.TEXT("[ERROR] 连接失败:{0}{1}{2}"), exception.Message, System.Environment.NewLine, exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 断开客户端连接
        /// </summary>
        /// <returns></returns>
        public bool DisConnect()
        {
            // The manual-disconnect flag is set before the close. Whatever then fails in a pending
            // ReceiveTcpMessage, whether a closed stream or a null userClient, lands in its catch
            // block, where the flag picks the disconnected text instead of an error. The response
            // timers are left as they are.
            try
            {
                // 更改手动断开标识
                this.isDisconnectManually = true;

                if (userClient != null)
                {
                    // After this, SendMessage sees null and shows a tip instead of writing.
                    userClient.Close();
                    userClient = null;

                    if (this.sendHeartbeatTimer != null)
                    {
                        this.sendHeartbeatTimer.Stop();
                    }
                }
                else
                {
                    // A second call without a new Connect ends here and returns false.
                    this.ShowMessageTip("提示", "连接已断开，请勿重复尝试！");
                    return false;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format(
                   Encrypt.TEXT("[ERROR] 断开连接失败:{0}{1}{2}"), exception.Message, System.Environment.NewLine, exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 注册快捷键
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool RegisterHotkey(List<HotkeyRequestInfo> list = null)
        {
            try
            {
                // Merges only ids that are not yet present; an existing entry for the same
                // FunctionId is kept. The full dictionary is then sent, so a null or empty list
                // re-sends everything already known. With an empty dictionary nothing is sent and
                // the method still returns true.
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        lock (this.hotkeyInfoDictionary)
                        {
                            if (!this.hotkeyInfoDictionary.ContainsKey(item.FunctionId))
                            {
                                this.hotkeyInfoDictionary.Add(item.FunctionId, item);
                            }
                        }
                    }
                }

                if (this.hotkeyInfoDictionary.Count > 0)
                {
                    this.SendHotkeySettingRequest(ActionType.CLIENT_REGISTER_REQUEST, this.hotkeyInfoDictionary.Values.ToList());
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format(Encrypt.TEXT("[ERROR] ClientIPC.ClientIPCBll.RegisterHotkey:{0}{1}{2}"), exception.Message,
                                   System.Environment.NewLine, exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 注册单个快捷键
        /// </summary>
        /// <param name="keyInfo"></param>
        /// <returns></returns>
        public bool RegisterHotkey(HotkeyRequestInfo keyInfo)
        {
            // Adds keyInfo only if its FunctionId is absent. For example, when id 3 already holds
            // keys [17, 65] and keyInfo for id 3 holds [18], the dictionary keeps [17, 65], but
            // the request still carries [18].
            try
            {
                lock (this.hotkeyInfoDictionary)
                {
                    if (!this.hotkeyInfoDictionary.ContainsKey(keyInfo.FunctionId))
                    {
                        this.hotkeyInfoDictionary.Add(keyInfo.FunctionId, keyInfo);
                    }
                }

                // The count is at least one right after the add attempt, so this branch sends.
                if (this.hotkeyInfoDictionary.Count > 0)
                {
                    var list = new List<HotkeyRequestInfo>
                        {
                            keyInfo
                        };
                    this.SendHotkeySettingRequest(ActionType.CLIENT_REGISTER_REQUEST, list);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format(
                    Encrypt.TEXT("[ERROR] ClientIPC.ClientIPCBll.RegisterHotkeySingle:{0}{1}{2}"), exception.Message, System.Environment.NewLine,
                    exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 重绑定快捷键
        /// </summary>
        /// <param name="functionId"></param>
        /// <param name="keyList"></param>
        /// <param name="codeTime"></param>
        /// <returns></returns>
        public bool UpdateHotkey(int functionId, List<int> keyList, int codeTime)
        {
            // Rewrites the stored entry when the id is known. Otherwise it builds a new entry with
            // an empty first constructor argument and adds it. Either way, it sends just that one
            // entry as an update request.
            try
            {
                Console.WriteLine(string.Format(Encrypt.TEXT("[INFO] ClientIPC.IPCSocket.UpdateHotkey.functionId: {0}"), functionId));

                // 存在需要更新
                if (this.hotkeyInfoDictionary.ContainsKey(functionId))
                {
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            // The copy is made before the Clear. If keyList is the stored entry's
                            // own KeyList, for example [17, 65], the copy keeps [17, 65] while the
                            // old list is emptied, and the copy becomes the new KeyList.
                            var newKeyList = new List<int>(keyList);
                            this.hotkeyInfoDictionary[functionId].KeyList.Clear();
                            this.hotkeyInfoDictionary[functionId].KeyList = newKeyList;
                            // The codeTime argument becomes ColdTime. TimeStamp is set to the
                            // current time in milliseconds rather than taken from the caller.
                            this.hotkeyInfoDictionary[functionId].ColdTime = codeTime;
                            this.hotkeyInfoDictionary[functionId].TimeStamp = IPCUtils.GetTimeStampMs();
                        }
                    }

                    var list = new List<HotkeyRequestInfo>();
                    // Sends the stored instance, so its Token travels with the request.
                    list.Add(this.hotkeyInfoDictionary[functionId]);
                    this.SendHotkeySettingRequest(ActionType.CLIENT_REG_UPDATE_REQUEST, list);
                }
                else
                {
                    var info = new HotkeyRequestInfo(string.Empty, functionId, keyList, codeTime, IPCUtils.GetTimeStampMs());
                    lock (this.hotkeyInfoDictionaryLocker)
                    {
                        // Checked again under the lock, so an entry added by another thread
                        // between the first check and this point is not overwritten.
                        if (!this.hotkeyInfoDictionary.ContainsKey(info.FunctionId))
                        {
                            this.hotkeyInfoDictionary.Add(info.FunctionId, info);
                        }
                    }

                    var list = new List<HotkeyRequestInfo>();
                    list.Add(info);
                    this.SendHotkeySettingRequest(ActionType.CLIENT_REG_UPDATE_REQUEST, list);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format(Encrypt.TEXT("[ERROR] ClientIPC.IPCSocket.UpdateHotkey: {0}{1}{2}"),
                                    exception.Message, System.Environment.NewLine, exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 重绑定快捷键
        /// </summary>
        /// <param name="list"></param>
        public bool UpdateHotkey(List<HotkeyRequestInfo> list)
        {
            // A null list returns false without sending. Each item is merged into the dictionary,
            // and then the entire dictionary is sent, so an empty list still re-sends every known
            // hotkey.
            if (list == null)
            {
                return false;
            }

            try
            {
                foreach (var info in list)
                {
                    if (this.hotkeyInfoDictionary.ContainsKey(info.FunctionId))
                    {
                        {
                            lock (this.hotkeyInfoDictionaryLocker)
                            {
                                // The key list is copied before the Clear for the same reason as
                                // in the functionId overload: this keeps the keys when the item's
                                // KeyList is the stored list itself.
                                var newKeyList = new List<int>(info.KeyList);
                                this.hotkeyInfoDictionary[info.FunctionId].KeyList.Clear();
                                this.hotkeyInfoDictionary[info.FunctionId].KeyList = newKeyList;
                                this.hotkeyInfoDictionary[info.FunctionId].ColdTime = info.ColdTime;
                                // Unlike the functionId overload, this keeps the caller's
                                // TimeStamp instead of stamping the current time.
                                this.hotkeyInfoDictionary[info.FunctionId].TimeStamp = info.TimeStamp;
                            }
                        }
                    }
                    else
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            if (!this.hotkeyInfoDictionary.ContainsKey(info.FunctionId))
                            {
                                this.hotkeyInfoDictionary.Add(info.FunctionId, info);
                            }
                        }
                    }
                }

                // A snapshot of all values is taken, so the request is not affected by later
                // changes to the dictionary.
                this.SendHotkeySettingRequest(ActionType.CLIENT_REG_UPDATE_REQUEST, this.hotkeyInfoDictionary.Values.ToList());
            }
            catch (Exception exception)
            {
                Console.WriteLine("UpdateHotkey error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 重绑定快捷键
        /// </summary>
        /// <param name="keyInfo"></param>
        /// <returns></returns>
        public bool UpdateHotkey(HotkeyRequestInfo keyInfo)
        {
            // A null keyInfo returns false. A known id has its keys, ColdTime and TimeStamp copied
            // into the stored entry, which keeps its own Token. An unknown id is added as the
            // given object.
            if (keyInfo == null)
            {
                return false;
            }

            try
            {
                if (this.hotkeyInfoDictionary.ContainsKey(keyInfo.FunctionId))
                {
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            var newKeyList = new List<int>(keyInfo.KeyList);
                            this.hotkeyInfoDictionary[keyInfo.FunctionId].KeyList.Clear();
                            this.hotkeyInfoDictionary[keyInfo.FunctionId].KeyList = newKeyList;
                            this.hotkeyInfoDictionary[keyInfo.FunctionId].ColdTime = keyInfo.ColdTime;
                            this.hotkeyInfoDictionary[keyInfo.FunctionId].TimeStamp = keyInfo.TimeStamp;
                        }
                    }
                }
                else
                {
                    lock (this.hotkeyInfoDictionaryLocker)
                    {
                        if (!this.hotkeyInfoDictionary.ContainsKey(keyInfo.FunctionId))
                        {
                            this.hotkeyInfoDictionary.Add(keyInfo.FunctionId, keyInfo);
                        }
                    }
                }

                // Sends the caller's object. For a known id this is not the stored instance, so
                // the Token sent is the caller's.
                var list = new List<HotkeyRequestInfo>();
                list.Add(keyInfo);
                this.SendHotkeySettingRequest(ActionType.CLIENT_REG_UPDATE_REQUEST, list);
            }
            catch (Exception exception)
            {
                Console.WriteLine("UpdateHotkey error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 注销单个快捷键
        /// </summary>
        /// <param name="functionId"></param>
        /// <returns></returns>
        public bool UnRegisterHotkey(int functionId)
        {
            // An unknown id sends nothing and still returns true. A known entry is sent first and
            // then removed locally without waiting for the response, so ProcessUnRegisterResponse
            // later finds nothing left to remove for that id.
            try
            {
                if (hotkeyInfoDictionary.ContainsKey(functionId))
                {
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            var list = new List<HotkeyRequestInfo>();
                            list.Add(this.hotkeyInfoDictionary[functionId]);
                            this.SendHotkeySettingRequest(ActionType.CLIENT_UNREGISTER_REQUEST, list);

                            this.hotkeyInfoDictionary.Remove(functionId);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("UnRegisterHotkey error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 注销所有快捷键
        /// </summary>
        /// <returns></returns>
        public bool UnRegisterHotkey()
        {
            try
            {
                // Sends a snapshot of every entry and then clears the dictionary. When the
                // dictionary is already empty, a request with a count of 0 and an empty list is
                // still sent.
                lock (this.hotkeyInfoDictionaryLocker)
                {
                    this.SendHotkeySettingRequest(ActionType.CLIENT_UNREGISTER_REQUEST, this.hotkeyInfoDictionary.Values.ToList());

                    this.hotkeyInfoDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("UnRegisterHotkey error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送设置快捷键请求消息
        /// </summary>
        /// <returns></returns>
        private bool SendHotkeySettingRequest(ActionType action, List<HotkeyRequestInfo> list)
        {
            // The count field is taken from list.Count, so a null list throws here and the method
            // returns false. SendMessage swallows its own failures, including having no
            // connection, so the response timer below still starts and later drives a resend.
            try
            {
                var request = new HotkeySettingRequsetMessage(
                    action, clientId, platformId, processId, list.Count, list,
                    IPCUtils.GetTimeStampMs());

                var sendMessage = JsonConvert.SerializeObject(request);
                this.SendMessage(sendMessage);

                switch (action)
                {
                    case ActionType.CLIENT_REGISTER_REQUEST:
                        this.registerResponseTimer.Start();
                        break;
                    case ActionType.CLIENT_REG_UPDATE_REQUEST:
                        this.regUpdateResponseTimer.Start();
                        break;
                    case ActionType.CLIENT_UNREGISTER_REQUEST:
                        // Stored before starting the timer so that unregisterResponseTimer_Elapsed
                        // can replay exactly these entries.
                        this.unregisterRequestList = list;
                        this.unregisterResponseTimer.Start();
                        break;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("SendRegisterRequest error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送已收到快捷键触发消息回复
        /// </summary>
        /// <returns></returns>
        private bool SendOnPressedResponse(int functionId)
        {
            try
            {
                // Acknowledges a press notification. No response timer is armed, so this message
                // is sent once only.
                var message = new OnHotkeyPressedMessage(
                    ActionType.CLIENT_ON_HOTKEY_PRESSED_RESPONSE, clientId, functionId,
                    "OnPressedExcuted", IPCUtils.GetTimeStampMs());

                var sendMessage = JsonConvert.SerializeObject(message);
                this.SendMessage(sendMessage);
            }
            catch (Exception exception)
            {
                Console.WriteLine("SendOnPressedResponse error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送心跳检查请求
        /// </summary>
        /// <returns></returns>
        private bool SendHeartbeatRequest()
        {
            try
            {
                var request = new HeartbeatMessage(ActionType.CLIENT_HEARTBEAT_REQUEST, this.clientId, IPCUtils.GetTimeStampMs());
                var sendMessage = JsonConvert.SerializeObject(request);
                this.SendMessage(sendMessage);

                // Started after the send. If the send throws, the catch returns false and no wait
                // is armed for that attempt.
                this.heartbeatResponseTimer.Start();
            }
            catch (Exception exception)
            {
                Console.WriteLine("SendHeartbeatRequest error: " + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public void SendMessage(string content)
        {
            // Without a connection a tip is shown and the message is dropped.
            if (userClient == null)
            {
                this.ShowMessageTip("提示", "未连接，请先尝试连接操作。");
                return;
            }

            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(content);

                // The header stores the UTF-8 byte length, not the character count. For example,
                // the single character 快 encodes as 3 bytes, so the header records 3 for it.
                var message = new PacketMessage(new PacketHead(0, bytes.Length), bytes);
                // Blocks the calling thread for 10 ms before every write, including writes made
                // from timer threads.
                Thread.Sleep(10);
                // A blocking write of the framed packet, meaning header plus payload, followed by
                // Flush, all on the caller's thread.
                userClient.ns.Write(message.RawData, 0, message.Length);
                userClient.ns.Flush();

                ConsoleBLL.WriteLine(
                    string.Format("向服务器发送：{1}", userClient.tcpClient.Client.RemoteEndPoint, content),
                    ConsoleColor.White);
                if (this.SetText != null)
                {
                    this.SetText(string.Format("向服务器发送：{1}", userClient.tcpClient.Client.RemoteEndPoint, content));
                }
            }
            catch (Exception exception)
            {
                // Failures are only logged. Callers cannot tell that the send failed, because this
                // method returns nothing.
                Console.WriteLine(string.Format("[ERROR] 向服务端发送信息失败:{0}{1}{2}", exception.Message, System.Environment.NewLine, exception.StackTrace));
            }
        }

        /// <summary>
        /// 广播测试
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public bool TestSendMessage(byte[] buffer)
        {
            // Writes the caller's bytes exactly as given, with no PacketHead in front, unlike
            // SendMessage.
            if (userClient == null)
            {
                this.ShowMessageTip("提示", "未连接，请先尝试连接操作。");
                return false;
            }

            try
            {
                userClient.ns.Write(buffer, 0, buffer.Length);
                userClient.ns.Flush();
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format("[ERROR] 向服务端发送信息失败:{0}{1}{2}", exception.Message, System.Environment.NewLine, exception.StackTrace));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 接收Udp数据
        /// </summary>
        /// <param name="asyncResult"></param>
        private void ReceiveUdpMessage(IAsyncResult asyncResult)
        {
            try
            {
                // The async state must be the IPEndPoint that was passed to BeginReceive.
                // EndReceive may replace it with the sender's endpoint, and that endpoint is
                // reused for the next receive.
                IPEndPoint ipendPoint = asyncResult.AsyncState as IPEndPoint;
                byte[] bytes = userClient.udpClient.EndReceive(asyncResult, ref ipendPoint);

                // An empty datagram is only logged. It then goes through the same steps, decodes
                // to an empty string and skips SetText.
                if (bytes.Length == 0)
                {
                    Console.WriteLine("没有收到数据哦。");
                }
                string clientMessage = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                string[] splitMessage = clientMessage.Split(',');

                if (!string.IsNullOrEmpty(clientMessage))
                {
                    if (this.SetText != null)
                    {
                        this.SetText("收到广播：" + clientMessage);
                    }
                }

                // 继续接收
                if (userClient.udpClient != null)
                {
                    // Re-arms the receive only while udpClient is not null. Otherwise the loop
                    // ends here.
                    userClient.udpClient.BeginReceive(new AsyncCallback(this.ReceiveUdpMessage), ipendPoint);
                }
            }
            catch (Exception exception)
            {
                // An exception ends the receive loop, because no new BeginReceive is issued. The
                // flag only chooses which text is shown.
                if (!isDisconnectManually)
                {
                    if (this.SetText != null)
                    {
                        this.SetText(string.Format("接收Udp数据失败:{0}", exception.Message));
                    }
                }
                else
                {
                    if (this.SetText != null)
                    {
                        this.SetText("已与服务器断开连接");
                    }
                }
            }
        }

        /// <summary>
        /// 接收Tcp数据
        /// </summary>
        /// <param name="asyncResult"></param>
        private void ReceiveTcpMessage(IAsyncResult asyncResult)
        {
            try
            {
                // Ends the read begun in Connect or in the previous call of this callback.
                int byteNums = userClient.ns.EndRead(asyncResult);

                // A read of zero bytes means the remote side closed the connection. Subscribers
                // are told first, then DisConnect closes the stream, clears userClient and stops
                // the heartbeat.
                if (byteNums == 0)
                {
                    if (this.SetText != null)
                    {
                        this.SetText("已与服务器断开连接");
                    }
                    if (this.OnDisconned != null)
                    {
                        this.OnDisconned();
                    }
                    Console.WriteLine("已与服务器断开连接");
                    this.DisConnect();
                    return;
                }

                // The parser keeps leftover bytes. A packet split across two reads is returned
                // only after the second read, and one read that holds two packets yields both in
                // the loop below.
                userClient.parser.PushData(userClient.buffer, byteNums);
                PacketMessage packet;
                while ((packet = userClient.parser.TryParseMessage()) != null)
                {
                    string message = Encoding.UTF8.GetString(packet.MsgContent);
                    Console.WriteLine(string.Format(Encrypt.TEXT("[INFO] packet.message:{0}"), message));
                    if (SetText != null)
                    {
                        this.SetText("收到消息：" + message);
                    }

                    // 接收消息后的业务实现
                    this.ParseMessage(message);
                } 
                
                // The read is re-armed only while the client reports a connection. Otherwise the
                // loop stops here without raising OnDisconned.
                if (userClient.tcpClient != null && userClient.tcpClient.Connected)
                {
                    userClient.ns.BeginRead(userClient.buffer, 0, BUFFER_SIZE, new AsyncCallback(this.ReceiveTcpMessage), userClient);
                    if (this.OnReceiveMessage != null)
                    {
                        // This is the raw text of the whole chunk just read, which may include
                        // packet headers and partial packets, not the parsed messages.
                        string msgFromRemote = Encoding.UTF8.GetString(userClient.buffer, 0, byteNums);
                        this.OnReceiveMessage(this, msgFromRemote.Trim());
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception here also ends the loop, because BeginRead is not called again.
                // OnDisconned fires in both branches.
                if (!isDisconnectManually)
                {
                    if (this.SetText != null)
                    {
                        this.SetText(Encrypt.TEXT("[ERROR] 接收Tcp数据失败"));
                    }

                    Console.WriteLine(string.Format(
                        Encrypt.TEXT("[ERROR] 接收Tcp数据失败:{0}{1}{2}"), exception.Message, Environment.NewLine, exception.StackTrace));
                }
                else
                {
                    if (this.SetText != null)
                    {
                        this.SetText(Encrypt.TEXT("[INFO] 已与服务器断开连接"));
                    }

                    Console.WriteLine(Encrypt.TEXT("[INFO] 已与服务器断开连接"));
                }

                if (this.OnDisconned != null)
                {
                    this.OnDisconned();
                }
            }
        }

        #endregion

        #region Event

        public event SocketDisconnectedDelegate OnDisconned;

        public event MessageReceiveHandler OnReceiveMessage;

        #endregion

        #region Handle Message

        /// <summary>
        /// Json格式解析
        /// </summary>
        /// <param name="messageString"></param>
        /// <returns></returns>
        private bool ParseMessage(string messageString)
        {
            // Returns false for text that is not a JSON object, or for a message that lacks the
            // MessageType or Action field. Otherwise it hands the message to ParseMessageAction.
            try
            {
                // Parse Json
                var messageBody = JsonConvert.DeserializeObject<JObject>(messageString);

                if (messageBody["MessageType"] == null || messageBody["Action"] == null)
                {
                    Console.WriteLine("ParseMessage failed:" + messageString);
                    return false;
                }

                // 消息类别
                var messageType = messageBody["MessageType"].ToString();

                // 接受消息行为
                var actionString = messageBody["Action"].ToString();
                int actionInt = -1;
                // TryParse leaves 0 when Action is not an integer, so such a message is handled as
                // (ActionType)0.
                int.TryParse(actionString, out actionInt);
                ActionType action = (ActionType)actionInt;

                this.ParseMessageAction(messageBody, action);
            }
            catch (Exception exeception)
            {
                Console.WriteLine("ParseMessage error: " + exeception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 根据Action分解消息
        /// </summary>
        /// <param name="messageObject"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool ParseMessageAction(JObject messageObject, ActionType action)
        {
            // There is one timer per kind of request, so any response of a kind stops that timer,
            // whichever request it answers. Values with no case here are ignored and still return
            // true.
            switch (action)
            {
                case ActionType.SERVER_REGISTER_RESPONSE:
                    this.registerResponseTimer.Stop();
                    this.ProcessRegisterResponse(messageObject);
                    break;
                case ActionType.SERVER_REG_UPDATE_RESPONSE:
                    this.regUpdateResponseTimer.Stop();
                    this.ProcessRegUpdateResponse(messageObject);
                    break;
                case ActionType.SERVER_UNREGISTER_RESPONSE:
                    this.unregisterResponseTimer.Stop();
                    this.ProcessUnRegisterResponse(messageObject);
                    break;
                // Notifications have no timer to stop, because the server starts them.
                case ActionType.SERVER_ON_HOTKEY_PRESSED_NOTIFY:
                    this.ProcessPressedNotify(messageObject);
                    break;
                case ActionType.SERVER_HEARTBEAT_RESPONSE:
                    this.heartbeatResponseTimer.Stop();
                    this.ProcessHeartbeatResponse(messageObject);
                    break;
            }

            return true;
        }

        /// <summary>
        /// 处理接收到的服务端注册快捷键返回值
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        private bool ProcessRegisterResponse(JObject messageObject)
        {
            try
            {
                // Stores the server's ClientId first, so later requests carry it even if the loop
                // below then throws. Tokens are copied by FunctionId, and ids missing from the
                // dictionary are skipped. A null HotkeyInfoList throws and returns false.
                HotkeySettingResponseMessage response = messageObject.ToObject<HotkeySettingResponseMessage>();
                this.clientId = response.ClientId;

                foreach (var item in response.HotkeyInfoList)
                {
                    if (this.hotkeyInfoDictionary.ContainsKey(item.FunctionId))
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            this.hotkeyInfoDictionary[item.FunctionId].Token = item.Token;
                        }
                    }
                }

                Console.WriteLine(string.Format("收到注册返回消息:ClientId = {0}, ListCount = {1}", response.ClientId, response.HotkeyInfoList.Count));
            }
            catch (Exception exception)
            {
                Console.WriteLine("ProcessRegisterResponse error:" + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 处理接收到的服务端重绑定快捷键返回值
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        private bool ProcessRegUpdateResponse(JObject messageObject)
        {
            try
            {
                // Only tokens are refreshed here; clientId is left unchanged.
                HotkeySettingResponseMessage response = messageObject.ToObject<HotkeySettingResponseMessage>();

                foreach (var info in response.HotkeyInfoList)
                {
                    if (this.hotkeyInfoDictionary.ContainsKey(info.FunctionId))
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            this.hotkeyInfoDictionary[info.FunctionId].Token = info.Token;
                        }
                    }
                }

                Console.WriteLine(string.Format("收到注册更新返回消息:ClientId = {0}, ListCount = {1}", response.ClientId, response.HotkeyInfoList.Count));
            }
            catch (Exception exception)
            {
                Console.WriteLine("ProcessRegUpdateResponse error:" + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 处理接收到的服务端取消注册快捷键返回值
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        private bool ProcessUnRegisterResponse(JObject messageObject)
        {
            try
            {
                // Removes each listed id that is still present. Ids already removed by
                // UnRegisterHotkey are skipped.
                HotkeySettingResponseMessage response = messageObject.ToObject<HotkeySettingResponseMessage>();

                foreach (var info in response.HotkeyInfoList)
                {
                    if (this.hotkeyInfoDictionary.ContainsKey(info.FunctionId))
                    {
                        lock (this.hotkeyInfoDictionaryLocker)
                        {
                            this.hotkeyInfoDictionary.Remove(info.FunctionId);
                        }
                    }
                }

                Console.WriteLine(string.Format("收到注册取消返回消息:ClientId = {0}, ListCount = {1}", response.ClientId, response.HotkeyInfoList.Count));
            }
            catch (Exception exception)
            {
                Console.WriteLine("ProcessUnRegisterResponse error:" + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 处理服务端触发快捷键的消息
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        private bool ProcessPressedNotify(JObject messageObject)
        {
            try
            {
                // Runs the host callback first and sends the acknowledgement afterwards. If the
                // callback throws, no acknowledgement is sent and the error is only logged.
                var msg = messageObject.ToObject<OnHotkeyPressedMessage>();

                if (this.OnHotkeyPressed != null)
                {
                    this.OnHotkeyPressed(msg.FunctionId);
                }

                this.SendOnPressedResponse(msg.FunctionId);

                Console.WriteLine(string.Format("收到快捷键触发消息:ClientId = {0}, FunctionId = {1}", msg.ClientId, msg.FunctionId));
            }
            catch (Exception exception)
            {
                Console.WriteLine("ProcessPressedNotify error:" + exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 处理接收到的服务端心跳返回值
        /// </summary>
        /// <param name="messageObject"></param>
        /// <returns></returns>
        private bool ProcessHeartbeatResponse(JObject messageObject)
        {
            try
            {
                // Only logs the response. The caller has already stopped heartbeatResponseTimer.
                var msg = messageObject.ToObject<HeartbeatMessage>();
                Console.WriteLine(string.Format("收到心跳返回消息:ClientId = {0}, TimeStamp = {1}", msg.ClientId, msg.TimeStamp));
            }
            catch (Exception exception)
            {
                Console.WriteLine("ProcessHeartbeatResponse error:" + exception.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
}
