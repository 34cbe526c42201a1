namespace Platforms
{
    /// <summary>
    /// 一个礼物实体：用户、礼物数量、礼物
    /// </summary>
    public class GiftItem : Danmu
    {
        public string userName;
        public int giftNumber;
        public PlatformGift gift;
    }
}
