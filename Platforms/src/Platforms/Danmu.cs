using static Platforms.Base;

namespace Platforms
{
    /// <summary>
    /// 旧版弹幕模型：弹幕信息、礼物信息都继承于弹幕
    /// </summary>
    public class Danmu
    {
        /// <summary>
        /// 原始数据
        /// </summary>
        public string ori;

        /// <summary>
        /// 用户的等级
        /// </summary>
        public string userGradeName = "";
        public string userGrade = "";

        /// <summary>
        /// 发送时间（秒）
        /// </summary>
        public long sendTime;

        public RoleType role;

        public ClientPlatformType clientType;
    }
}
