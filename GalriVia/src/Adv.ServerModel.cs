using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalriVia
{
    public partial class Adv
    {
        public class ServerModel
        {
            public bool isEnabled = true;
            public bool isPlay = false;
            public List<QueryModel> queryModels = new List<QueryModel>();
        }
        public class QueryModel
        {
            public string picUrl;
            public string hint;
            public string linkUrl;
            public int weight;
            public bool isEnabled = true;
        }
    }
}
