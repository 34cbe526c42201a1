namespace Platforms
{
    /// <summary>
    /// 弹幕服务器；delayMs 为 -1 表示未测速或不可达
    /// </summary>
    public class ServerInfo
    {
        public long delayMs;
    }
}
