namespace Platforms
{
    public class PlatformGift
    {
        public string nickname;
        public double price;
        public bool isFree;
    }
}
