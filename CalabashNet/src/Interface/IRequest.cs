namespace Calabash.Net.Interface
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    interface IRequest : INet
    {
        /// <summary>
        /// 请求URL
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        string Request(string url, string cookie, int timeout);
    }
}
