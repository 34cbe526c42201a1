using System.Collections.Generic;

namespace Platforms
{
    public class PlatformInfo
    {
        public List<PlatformGift> gifts = new List<PlatformGift>();
    }
}
