// Stands in for the live platforms behind the chat daemon "Calabash.Business.Daemon": the platforms, their
// currencies, gifts, grades, room properties, join actions and the accounts whose cookies log in.
using System.Collections.Generic;
using System.Linq;
using Calabash.Platform.Model;

namespace DaemonStandIn
{
    class Platform
    {
        public PlatformDescriptor Descriptor;
        public List<Gift> Gifts;
        public List<UserGrade> Grades;
        public List<DisplayProperty> Properties;
        /// <summary>Name of the cookie that holds the login token; token → (user id, user name).</summary>
        public string SessionCookie;
        public Dictionary<string, string[]> Accounts;

        public Gift FindGift(string id)
        {
            return Gifts.FirstOrDefault(g => g.Id == id);
        }

        /// <summary>A gift is free when it has no price in the platform's default currency.</summary>
        public bool IsFree(Gift gift)
        {
            return gift.Prices == null || !gift.Prices.Any(m => m.Current.Name == Descriptor.DefaultCurrency.Name);
        }

        /// <summary>The account whose token the cookies carry, or null.</summary>
        public string[] Account(Dictionary<string, string> cookies)
        {
            string token;
            string[] account;
            if (cookies == null || !cookies.TryGetValue(SessionCookie, out token) || token == null || !Accounts.TryGetValue(token, out account))
            {
                return null;
            }
            return account;
        }
    }

    static class Catalog
    {
        public static readonly List<Platform> Platforms = new List<Platform>
        {
            Make("douyu", "https://www.douyu.com", true, new[] { "鱼翅", "鱼丸" },
                new[] { MakeGift("1", "鱼丸", "", 100, "鱼丸"), MakeGift("196", "飞机", "", 100, "鱼翅"), MakeGift("59", "火箭", "", 500, "鱼翅") },
                "acf_auth", "douyu-demo-token", "10001", "douyu_user"),
            Make("bilibili", "https://live.bilibili.com", true, new[] { "金瓜子", "银瓜子" },
                new[] { MakeGift("1", "辣条", "", 100, "银瓜子"), MakeGift("25", "小电视飞船", "小电视", 1245000, "金瓜子") },
                "SESSDATA", "bilibili-demo-token", "20002", "bili_user"),
            Make("huya", "https://www.huya.com", false, new[] { "金豆" },
                new[] { MakeGift("4", "虎粮", "", 0.1m, "金豆"), MakeGift("20267", "藏宝图", "", 100, "金豆") },
                "udb_biztoken", "huya-demo-token", "30003", "huya_user"),
        };

        public static Platform Find(string platformId)
        {
            return Platforms.FirstOrDefault(p => p.Descriptor.Id == platformId);
        }

        static Platform Make(string id, string webUrl, bool canSend, string[] currencies, Gift[] gifts, string cookie, string token, string userId, string userName)
        {
            List<PlatformCurrency> currencyList = currencies.Select(c => new PlatformCurrency { Name = c }).ToList();
            foreach (Money money in gifts.SelectMany(g => g.Prices))
            {
                money.Current = currencyList.First(c => c.Name == money.Current.Name);
            }
            return new Platform
            {
                Descriptor = new PlatformDescriptor
                {
                    Id = id,
                    WebUrl = webUrl,
                    CanSendDanmum = canSend,
                    DefaultCurrency = currencyList[0],
                    CurrencyList = currencyList,
                    ActionMap = new ActionMap
                    {
                        JoinAction = new List<Action> { new Action { Id = "1", Name = "乘坐" }, new Action { Id = "2", Name = "骑着" } },
                        JoinTransport = new List<Action> { new Action { Id = "1", Name = "飞机" }, new Action { Id = "2", Name = "火箭" } }
                    }
                },
                Gifts = gifts.ToList(),
                Grades = new List<UserGrade> { new UserGrade { Level = 1, Text = "新人" }, new UserGrade { Level = 10, Text = "骑士" } },
                // Not in the order the client shows them: the client sorts them.
                Properties = new List<DisplayProperty>
                {
                    new DisplayProperty { Type = PropertyType.Income, DisplayText = "收入", PropertyName = "income" },
                    new DisplayProperty { Type = PropertyType.Fans, DisplayText = "粉丝", PropertyName = "fans" },
                    new DisplayProperty { Type = PropertyType.People, DisplayText = "在线", PropertyName = "people" },
                },
                SessionCookie = cookie,
                Accounts = new Dictionary<string, string[]> { { token, new[] { userId, userName } } }
            };
        }

        static Gift MakeGift(string id, string name, string nickname, decimal price, string currency)
        {
            return new Gift
            {
                Id = id,
                Name = name,
                Nickname = nickname,
                Prices = new List<Money> { new Money { Current = new PlatformCurrency { Name = currency }, Value = price } }
            };
        }
    }
}
