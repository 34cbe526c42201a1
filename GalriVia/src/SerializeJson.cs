using System;
using Newtonsoft.Json;

namespace GalriVia
{
    /// <summary>
    /// JSON 与对象互转；无效或空的 JSON 返回 null
    /// </summary>
    public static class SerializeJson<T>
    {
        public static T Instance(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static string ConvertJson(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
