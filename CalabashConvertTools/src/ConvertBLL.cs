using Calabash.Platform.Model;

namespace CalabashConvertTools
{
    /// <summary>
    /// 数据转化：聊天与进房
    /// </summary>
    public partial class ConvertBLL
    {
        public static DanmuItem ConvertChatMessage(ChatMessage chatMessage)
        {
            Base.ClientPlatformType clientType = ConvertNewClientToOldClient(chatMessage.Client);
            Base.RoleType role = ConvertNewRoleToOldRole(chatMessage.FromUser.Role);
            DanmuItem danmuItem = new DanmuItem(string.Empty, chatMessage.FromUser.NickName, chatMessage.FromUser.Id, clientType, role, chatMessage.Text);

            danmuItem.userGrade = chatMessage.FromUser.Grade == null ? string.Empty : chatMessage.FromUser.Grade.Level.ToString();
            danmuItem.userGradeName = chatMessage.FromUser.Grade == null ? string.Empty : chatMessage.FromUser.Grade.Text;

            return danmuItem;
        }

        public static JoinRoomItem ConvertJoinMessage(JoinRoomMessage joinMessage)
        {
            UserGrade grade = joinMessage.FromUser.Grade;
            string action = ModelBLL.GetJoinActionName(joinMessage.ActionId);
            string transport = ModelBLL.GetJoinTransportName(joinMessage.TransportId);
            int level = grade == null ? 0 : grade.Level;
            string title = grade == null ? string.Empty : grade.Text;
            return new JoinRoomItem(string.Empty, joinMessage.FromUser.NickName, action, transport, joinMessage.FromUser.Id, level, title, ConvertNewClientToOldClient(joinMessage.Client));
        }
    }
}
