using System.Collections.Generic;

namespace GalriVia.Model.Protocol
{
    /// <summary>
    /// 平台编号与名称
    /// </summary>
    public class PlatformCell
    {
        public PlatformCell(int id, string alias)
        {
            Id = id;
            Alias = alias;
        }

        public int Id { get; private set; }

        public string Alias { get; private set; }
    }

    public class PlatformsMapping
    {
        private static readonly Dictionary<string, PlatformCell> cells = new Dictionary<string, PlatformCell>
        {
            { "douyu", new PlatformCell(1, "斗鱼") },
            { "huya", new PlatformCell(2, "虎牙") },
            { "longzhu", new PlatformCell(3, "龙珠") },
            { "zhanqi", new PlatformCell(4, "战旗") },
            { "panda", new PlatformCell(5, "熊猫") },
            { "bilibili", new PlatformCell(6, "哔哩哔哩") },
            { "quanmin", new PlatformCell(7, "全民") },
            { "huomao", new PlatformCell(8, "火猫") },
            { "qie", new PlatformCell(9, "企鹅直播") },
            { "zhangyu", new PlatformCell(10, "章鱼") },
            { "173", new PlatformCell(11, "173") },
            { "kk", new PlatformCell(13, "KK") },
            { "momo", new PlatformCell(14, "陌陌") },
            { "chushou", new PlatformCell(15, "触手") },
            { "qiees", new PlatformCell(16, "企鹅电竞") },
            { "yingke", new PlatformCell(20, "映客") },
            { "huajiao", new PlatformCell(21, "花椒") },
            { "laifeng", new PlatformCell(28, "来疯") },
            { "dawang", new PlatformCell(29, "大王") },
            { "feiyun", new PlatformCell(30, "飞云") },
            { "iqiyi", new PlatformCell(56, "爱奇艺") },
            { "yy", new PlatformCell(57, "YY") },
            { "douyusea", new PlatformCell(101, "斗鱼海外") },
            { "yizhibo", new PlatformCell(103, "一直播") },
            { "pandaxy", new PlatformCell(501, "熊猫星颜") },
            { "twitch", new PlatformCell(801, "Twitch") },
        };

        /// <summary>
        /// 按平台标识查找，未知平台返回 null
        /// </summary>
        public static PlatformCell GetPlatformCellByPlatformID(string platformId)
        {
            PlatformCell cell;
            return platformId != null && cells.TryGetValue(platformId, out cell) ? cell : null;
        }
    }
}
