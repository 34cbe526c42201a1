/*
 * Holds one gift definition: its name, which PlatformInfo also compares against gift ids, a
 * display nickname, a price and a free flag.
 */
namespace CalabashConvertTools {
    /// <summary>
    /// 我们定义礼物为 ：id
    /// </summary>
    public class PlatformGift {
        public string name;
        public string nickname;
        public double price;
        public bool isFree;
        // 为空表示无特殊字段、否则该字段记录该礼物有特殊数值
        public string specValue = "";

        public PlatformGift(string name, string nickname, double price, bool isFree) {
            this.name = name;
            this.nickname = nickname;
            this.price = price;
            this.isFree = isFree;
        }
    }
}
