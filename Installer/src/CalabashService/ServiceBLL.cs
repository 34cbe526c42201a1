using GalriVia;

namespace CalabashService
{
    public class ServiceBLL
    {
        /// <summary>
        /// GET 请求，失败时重试，最多 tryTimes 次；都失败返回空字符串
        /// </summary>
        public static string GetHttpRequestData(string url, int tryTimes)
        {
            string data = "";
            for (int i = 0; i < tryTimes && string.IsNullOrEmpty(data); i++)
            {
                data = Network.HttpGetConnectToServer(url);
            }
            return data;
        }
    }
}
