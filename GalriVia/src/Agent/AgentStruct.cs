using System.Runtime.InteropServices;

namespace GalriVia.Agent
{
    /// <summary>
    /// 说明：AgentStruct存放agent.dll用到的结构体
    /// AgentApi需要以下结构体：
    /// 1. AGENT_PARAM
    /// 2. STATS_PLUGIN
    /// 3. CMD_HEADER
    /// </summary>
    /// 
    public class AgentStruct
    {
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

        public struct STATS_PLUGIN
        {
            /// <summary>
            /// 平台ID(0-虎牙 1-斗鱼 2-熊猫) 
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int plat_id;

            /// <summary>
            /// 插件类型 1-5
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int plugin_type;

            /// <summary>
            /// 插件版本 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public char[] plugin_version;

            /// <summary>
            /// 房间ID 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] room_id;

            /// <summary>
            /// 预留字段1, 插件启动：启动进度，当前插件弹幕统计：弹幕数量 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] param1;

            /// <summary>
            /// 预留字段2 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] param2;

            /// <summary>
            /// 预留字段3 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] param3;

            /// <summary>
            /// 操作时间戳 
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int time;

            /// <summary>
            /// ip 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public char[] ip;
        }

        /// <summary>
        /// 命令头
        /// </summary>
        public struct CMD_HEADER
        {
            /// <summary>
            /// 消息ID
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int msg_id;

            /// <summary>
            /// 用户ID
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int user_id;

            /// <summary>
            /// 实体ID
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int entity_id;

            /// <summary>
            /// guid
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] guid;
        }
    }
}
