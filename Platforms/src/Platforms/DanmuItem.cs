using static Platforms.Base;

namespace Platforms
{
    public class DanmuItem : Danmu
    {
        public string userName;

        public string content;

        public string userID;

        public DanmuItem(string ori, string userName, string userID, ClientPlatformType clientType, RoleType role, string content)
        {
            this.ori = ori;
            this.userName = userName;
            this.userID = userID;
            this.clientType = clientType;
            this.role = role;
            this.content = content;
        }
    }
}
