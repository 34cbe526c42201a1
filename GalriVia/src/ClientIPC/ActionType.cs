/*
 * Lists the message kinds for client–server IPC, numbered 0 to 9.
 */
namespace GalriVia.ClientIPC
{
    /// <summary>
    /// 心跳请求类型
    /// </summary>
    public enum ActionType
    {
        CLIENT_REGISTER_REQUEST = 0,
        CLIENT_REG_UPDATE_REQUEST = 1,
        CLIENT_UNREGISTER_REQUEST = 2,
        /// <summary>
        /// Unlike the other client values, this one is a response, and it pairs with the server
        /// notify at 8.
        /// </summary>
        CLIENT_ON_HOTKEY_PRESSED_RESPONSE = 3,
        CLIENT_HEARTBEAT_REQUEST = 4,
        SERVER_REGISTER_RESPONSE = 5,
        SERVER_REG_UPDATE_RESPONSE = 6,
        SERVER_UNREGISTER_RESPONSE = 7,
        SERVER_ON_HOTKEY_PRESSED_NOTIFY = 8,
        SERVER_HEARTBEAT_RESPONSE = 9
    }
}
