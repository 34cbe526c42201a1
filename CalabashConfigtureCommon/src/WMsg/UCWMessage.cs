namespace Calabash.Configture.Common.WMsg
{
    /// <summary>
    /// 「Calabash.Client」进程和「Calabash.Updater」之间的进程消息
    /// </summary>
    public class UCWMessage
    {        
        /// <summary>
        /// 「Calabash.Client」和「Calabash.Updater」之间用于抓取消息
        /// 
        /// wParam为int类型，标识消息类型。
        /// 1 关闭通知
        /// 2 升级类型
        /// 3 查询升级进度
        /// 
        /// lParam为string类型，代表message内容
        /// </summary>
        public const int WM_UPDATE = 0x0400;

        /// <summary>
        /// 插件关闭时,向主程序发送的WM_COPYDATA消息类型
        /// </summary>
        public const int PLUGIN_CLOSED = 0x0414;


        /// <summary>
        /// 检查cef47.dll是否存在
        /// </summary>
        public const int CHECK_CEF47 = 0x0421;

        /// <summary>
        /// 检查cef_classic_dlls是否存在
        /// </summary>
        public const int CHECK_CEF_CLASSIC_DLLS = 0x0422;

        /// <summary>
        /// 检查cef_studio_dlls是否存在
        /// </summary>
        public const int CHECK_CEF_STUDIO_DLLS = 0x0425;

        /// <summary>
        /// 检查ViewProHostPlugin是否运行
        /// </summary>
        public const int CHECK_VIEWPROHOSTPLUGIN = 0x428;

        /// <summary>
        /// 检查「虎牙提供」插件（最新的「虎牙提供」是伴侣版VPH插件）
        /// </summary>
        public const int CHECK_VIEWPROHOSTPLUGIN_STUDIO = 0x429;

        /// <summary>
        /// 检查人气播放器环境（兼容版）
        /// </summary>
        public const int CHECK_VIEWPROHOSTENVIR_CLASSIC = 0x42A;

        /// <summary>
        /// 检查人气播放器环境（伴侣版）
        /// </summary>
        public const int CHECK_VIEWPROHOSTENVIR_STUDIO = 0x042B;


        /// <summary>
        /// 启动hotkey
        /// </summary>
        public const int STARTUP_HOTKEY = 0x464;

        /// <summary>
        /// 关闭hotkey
        /// </summary>
        public const int CLOSE_HOTKEY = 0x465;

        /// <summary>
        /// 检查hotkey
        /// </summary>
        public const int CHECK_HOTKEY = 0x466;


        /// <summary>
        /// 启动美拍middleware
        /// </summary>
        public const int STARTUP_VIEWMIDDLEWARE = 0x478;

        /// <summary>
        /// 关闭美拍middleware
        /// </summary>
        public const int CLOSE_VIEWMIDDLEWARE = 0x479;

        /// <summary>
        /// 检查美拍middleware
        /// </summary>
        public const int CHECK_VIEWMIDDLEWARE = 0x47A;


        /// <summary>
        /// 启动PluginStarter
        /// </summary>
        public const int STARTUP_PLUGINSTARTER = 0x048C;

        /// <summary>
        /// 关闭PluginStarter
        /// </summary>
        public const int CLOSE_PLUGINSTARTER = 0x48D;

        /// <summary>
        /// 检查PluginStarter
        /// </summary>
        public const int CHECK_PLUGINSTARTER = 0x48E;


        /// <summary>
        /// 启动DaemonHost
        /// </summary>
        public const int STARTUP_DAEMONHOST = 0x04C8;

        /// <summary>
        /// 关闭DaemonHost
        /// </summary>
        public const int CLOSE_DAEMONHOST = 0x04C9;

        /// <summary>
        /// 检查DaemonHost
        /// </summary>
        public const int CHECK_DAEMONHOST = 0x04CA;


        /// <summary>
        /// 启动GameCapture
        /// </summary>
        public const int STARTUP_GAMECAPTURE = 0x052C;

        /// <summary>
        /// 关闭GameCapture
        /// </summary>
        public const int CLOSE_GAMECAPTURE = 0x052D;

        /// <summary>
        /// 检查GameCapture
        /// </summary>
        public const int CHECK_GAMECAPTURE = 0x052E;


        /// <summary>
        /// 启动AccountFramework
        /// </summary>
        public const int STARTUP_ACCOUNTFRAMEWORK = 0x0590;

        /// <summary>
        /// 关闭AccountFramework
        /// </summary>
        public const int CLOSE_ACCOUNTFRAMEWORK = 0x0591;

        /// <summary>
        /// 检查AccountFramework
        /// </summary>
        public const int CHECK_ACCOUNTFRAMEWORK = 0x0592;

    }
}
