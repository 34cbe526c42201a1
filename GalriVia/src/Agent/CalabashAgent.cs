using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

/*
* Calabash Agent
*
* 说明：Calabash-agent 接口实现
*/
namespace GalriVia.Agent
{
    /// <summary>
    /// CalabashAgent基类的设计说明
    /// 
    /// 使用说明
    /// 
    /// 1. 考虑到CalabashAgent某些接口传参，sp对象一直使用，这里把该类设计为单例类。
    /// 
    /// 注意：CalabashAgent的参数需要与 CalabashAgent.h定义一致
    /// 
    /// 类结构
    /// 1. 成员变量
    /// 2. 构造方法
    /// 3. CalabashAgent.dll 调用相关方法
    /// 4. 回调函数
    /// 5. 共用方法
    /// 6. 结构体
    /// 7. CalabashAgent.dll 调用方法
    /// </summary>
    public class CalabashAgent
    {
        #region NativeMethod
        /// <summary>
        /// Win32 API Calling 不再需要
        /// </summary>
        public static class NativeMethod
        {
            [DllImport("kernel32.dll")]
            public static extern int LoadLibrary(
                [MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);

            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(int hModule,
                [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(int hModule);
        }
        #endregion

        #region 委托

        /// <summary>
        /// 委托： IAgentDllCallBack_init() 回调函数
        /// </summary>
        /// <param name="error_code"></param>
        /// <param name="plugin_id"></param>
        /// <param name="start_id"></param>
        /// <param name="enity_name"></param>
        public delegate void IAgentDllCallBack_init(
          int error_code,
          IntPtr plugin_id,
          int start_id,
          IntPtr enity_name
        );

        public delegate void IAgentDllCallBack_cmd(ref CMD_HEADER cmdHeader, IntPtr cmdBody);

        public delegate void IAgentDllcallback_queryKeyValue(int error_code, int kv_flag, string key, string value);

        public delegate void IAgentDllCallBack_startProcess(int error_code, int entity_id, string param);

        public delegate void IAgentDllCallBack_entityState(int error_code, int entity_id, int entity_state, string param1, int param2);

        public delegate void IAgentDllCallBack_SendStats2Agent(int stats_seq_id, int entity_id, int entity_ip);
        #endregion

        #region 回调函数所对应的声明
        /// <summary>
        /// 回调函数：IAgentDllCallBack_init
        /// </summary>
        private IAgentDllCallBack_init _callbackInit;

        /// <summary>
        /// 回调函数：IAgentDllCallBack_cmd
        /// </summary>
        private IAgentDllCallBack_cmd _callbackCmd;

        /// <summary>
        /// 回调函数：IAgentDllCallBack_SendStats2Agent
        /// </summary>
        private IAgentDllCallBack_SendStats2Agent _callbackSendStats;
        #endregion

        #region 成员变量
        /// <summary>
        /// CalabshAgent单例类
        /// </summary>
        static CalabashAgent agent;

        /// <summary>
        /// 插件统计协议
        /// </summary>

        private AgentStruct.STATS_PLUGIN _sp;
        #endregion

        #region CalabashAgent.dll 调用相关方法
        /// <summary>
        /// agent dll 相关
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int add(int a, int b);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static IntPtr version();

        
        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int InitializeAgentDll(ref AGENT_PARAM agent_param,
                IAgentDllCallBack_init cc1,
                IAgentDllCallBack_cmd cc2);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int AckMsgCmd(ref CMD_HEADER cmdHeader, int result, string cmdBody);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int QueryKeyValue(int kv_flag, string key, string param, IAgentDllcallback_queryKeyValue cc);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int StartProcess(int entity_id, string bin_path, string args, IAgentDllCallBack_startProcess cc);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int SendData2Client(int toId, int msg_id, string data, int data_len);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int QueryEntityState(int entityId, IAgentDllCallBack_entityState cc);

        [DllImport(@"agent_version\valvozo_agent_dll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static int SendStats2Agent(string key, byte[] data, int data_len, ref int seq_id, IAgentDllCallBack_SendStats2Agent cc);

        #endregion

        #region 构造方法
        /// <summary>
        /// CalabashAgent 单例方法
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static CalabashAgent Build(AgentStruct.STATS_PLUGIN sp)
        {
            if (agent == null)
            {
                agent = new CalabashAgent(sp);
            }
            return agent;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="sp"></param>
        private CalabashAgent(AgentStruct.STATS_PLUGIN sp)
        {
            this._sp = sp;
            if (_callbackInit == null)
            {
                //CalabashAgent.dll 把回调函数传给_callbackInit替身
                this._callbackInit = new IAgentDllCallBack_init(Init);
            }
            if (_callbackCmd == null)
            {
                //CalabashAgent.dll 把回调函数传给_callbackCmd替身
                this._callbackCmd = new IAgentDllCallBack_cmd(Cmd);
            }
            if (_callbackSendStats == null)
            {
                //CalabashAgent.dll 把回调函数传给_callbackSendStats替身
                this._callbackSendStats = new IAgentDllCallBack_SendStats2Agent(SendStats2AgentCallBack);
            }
        }
        #endregion

        #region 回调函数

        /// <summary>
        /// 回调函数： agent_dll InitializeAgentDll方法
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="pluginId"></param>
        /// <param name="startId"></param>
        /// <param name="enityName"></param>
        private void Init(int errorCode, IntPtr pluginId, int startId, IntPtr enityName)
        {
            switch (errorCode)
            {
                case 0:
                    SendStatsPluginData2Agent();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 回调函数：处理服务端回送命令
        /// </summary>
        /// <param name="cmdHeader"></param>
        /// <param name="cmdBod"></param>
        private void Cmd(ref CMD_HEADER cmdHeader, IntPtr cmdBod)
        {
        }
        #endregion

        /// <summary>
        /// 发送插件统计数据到agent
        /// </summary>
        /// <returns></returns>
        public void SendStatsPluginData2Agent()
        {
            int sendDataLen = Marshal.SizeOf(typeof(AgentStruct.STATS_PLUGIN));
            byte[] sendData = new byte[sendDataLen];
            int startIndex = 0;

            BytesCopy(ref sendData, BitConverter.GetBytes(this._sp.plat_id), startIndex);
            startIndex += 4;

            BytesCopy(ref sendData, BitConverter.GetBytes(this._sp.plugin_type), startIndex);
            startIndex += 4;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.plugin_version).Take(16).ToArray(), startIndex);
            startIndex += 16;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.room_id).Take(64).ToArray(), startIndex);
            startIndex += 64;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.param1).Take(64).ToArray(), startIndex);
            startIndex += 64;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.param2).Take(64).ToArray(), startIndex);
            startIndex += 64;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.param3).Take(64).ToArray(), startIndex);
            startIndex += 64;

            BytesCopy(ref sendData, BitConverter.GetBytes(DateTimeBLL.CurrentSecondStamp()), startIndex);
            startIndex += 4;

            BytesCopy(ref sendData, Encoding.UTF8.GetBytes(this._sp.ip).Take(16).ToArray(), startIndex);
            startIndex += 16;

            int seq_id = -1;
            int stats = SendStats2Agent(AgentConfig.SEND_AGENT_KEY, sendData, sendDataLen, ref seq_id, _callbackSendStats);
            string messege = string.Format(@"[INFO] 数据发送状态： stats = {0}{1}", stats, System.Environment.NewLine);
            Console.WriteLine(messege);
            FileIO.Write2FileAppend(FileIO.GetBaseFolder() + @"\log\" + DateTimeBLL.Format2Date(DateTimeBLL.CurrentSecondStamp()) + ".log", messege, false);
        }

        /// <summary>
        /// 初始化AGENT_PARAM结构体
        /// </summary>
        /// <returns></returns>
        public int InitAgentDll()
        {
            AGENT_PARAM agent_param = new AGENT_PARAM
            {
                plugin_id = this._sp.plat_id.ToString().PadRight(32, '\0').ToCharArray(),
                type_id = this._sp.plugin_type,
                entityId = PluginTypeMapping.MappingPluginToTypeId(this._sp.plugin_type, this._sp.plat_id),
                start_id = 0x0,
                entity_name = string.Concat<char>(this._sp.param1).PadRight(32, '\0').ToCharArray()
            };

            return InitializeAgentDll(ref agent_param, this._callbackInit, this._callbackCmd);
        }

        /// <summary>
        /// 回调函数：SendStats2AgentCallBack
        /// </summary>
        /// <param name="stats_seq_id"></param>
        /// <param name="entity_id"></param>
        /// <param name="entity_ip"></param>
        private void SendStats2AgentCallBack(int stats_seq_id, int entity_id, int entity_ip)
        {
            string messege = string.Format(@"[INFO] 回调返回值： stats_seq_id = {0}, entity_id = {1}, entity_ip = {2}{3}", stats_seq_id, entity_id, entity_ip, System.Environment.NewLine);
            Console.WriteLine(messege);
            FileIO.Write2FileAppend(FileIO.GetBaseFolder() + @"\log\" + DateTimeBLL.Format2Date(DateTimeBLL.CurrentSecondStamp()) + ".log", messege, false);
        }

        #region 共用方法
        /// <summary>
        /// 用于复制byte[]的内容
        /// </summary>
        /// <param name="data">目标数组</param>
        /// <param name="d1">源数组</param>
        /// <param name="start">开始位置</param>
        public void BytesCopy(ref byte[] data, byte[] d1,int start)
        {
            for (int i = 0; i < d1.Length; i++)
            {
                data[start+i] = d1[i];
            }
        }
        #endregion

        #region 结构体
        /// <summary>
        /// 说明：
        /// AgentApi需要以下结构体：
        /// 1. AGENT_PARAM
        /// 2. STATS_PLUGIN
        /// 3. CMD_HEADER
        /// </summary>
        /// 

        public struct AGENT_PARAM
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] plugin_id;
            [MarshalAs(UnmanagedType.I4)]
            public int type_id;
            [MarshalAs(UnmanagedType.I4)]
            public int entityId;
            [MarshalAs(UnmanagedType.I4)]
            public int client_type;
            [MarshalAs(UnmanagedType.I4)]
            public int start_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] entity_name;
        }

        public struct CMD_HEADER
        {
            [MarshalAs(UnmanagedType.I4)]
            public int msg_id;
            [MarshalAs(UnmanagedType.I4)]
            public int user_id;
            [MarshalAs(UnmanagedType.I4)]
            public int entity_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] guid;
        }
        #endregion
    }
}
