using Newtonsoft.Json;

namespace GalriVia.Model.Serialize
{
    /// <summary>
    /// 可序列化为 JSON 的对象基类
    /// </summary>
    public class JsonSerialize : IJsonSerialize
    {
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public interface IJsonSerialize
    {
        string Serialize();
    }
}
