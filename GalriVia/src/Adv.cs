using Newtonsoft.Json;

namespace GalriVia
{
    public partial class Adv
    {
        #region Server模式
        /// <summary>
        /// 将ServerModel对象序列化为JSON字符串
        /// </summary>
        /// <param name="serverModel">ServerModel实例对象</param>
        /// <returns>JSON字符串</returns>
        public static string ServerModelToJson(ServerModel serverModel)
        {
            return JsonConvert.SerializeObject(serverModel);
        }
        /// <summary>
        /// 根据JSON字符串，生成ServerModel对象
        /// </summary>
        /// <param name="json">JSON字符串</param>
        /// <returns>ServerModel实例对象</returns>
        public static ServerModel GenerateServerModel(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                System.IO.StringReader sr = new System.IO.StringReader(json);
                object o = serializer.Deserialize(new JsonTextReader(sr), typeof(ServerModel));
                ServerModel serverModel = o as ServerModel;
                return serverModel;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
