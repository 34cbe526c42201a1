/*
 * Holds the fields that chat messages and gift records share: raw text, user grade strings, role,
 * client platform, a flag for showing in the total contribution, and a send time. The send time
 * starts as the stamp read from DateTimeBLL when the object is built, and derived constructors or
 * callers can overwrite it through sendTime. getRoleName turns the role into a display label for
 * output lines.
 */
using static CalabashConvertTools.Base;
using GalriVia;

namespace CalabashConvertTools {
    /// <summary>
    /// 申明：弹幕是一个抽象类，弹幕分为三种：弹幕信息、礼物信息、进入房间信息
    /// 这些信息都继承于弹幕
    /// </summary>
    public class Danmu {
        /// <summary>
        /// 原始数据
        /// </summary>
        public string ori;

        /// <summary>
        /// 用户的等级
        /// </summary>
        public string userGradeName = "";
        public string userGrade = "";
        public string userGradeShow = "";
        public string userGradePicUrl = "";

        /// <summary>
        /// 发送时间
        /// </summary>
        private long sendTimeValue = GalriVia.DateTimeBLL.CurrentSecondStamp();

        /// <summary>
        /// The field initializer runs before any derived constructor body, so an object whose
        /// constructor never assigns sendTime keeps its creation stamp.
        /// </summary>
        public long sendTime
        {
            get
            {
                return sendTimeValue;
            }
            set
            {
                sendTimeValue = value;
            }
        }

        /// <summary>
        /// 用户Role:
        /// 超管（1） 主播（0）   房管（2）     观众（3）   其他（-1）特殊（9）
        /// </summary>
        public RoleType role;

        /// <summary>
        /// 该信息是否在总贡献中呈现
        /// </summary>
        public bool isHitTotal;

        /// <summary>
        /// 客户端类型，PC（0）  Android（1） IOS（2）   其他（100）虚拟系统用户
        /// </summary>
        public ClientPlatformType clientType { get; set; }

        public string getRoleName()
        {
            // Each of the six listed roles returns its own label through Common.TEXT.
            switch (role)
            {
                case RoleType.超管:
                    return Common.TEXT("超管");
                case RoleType.房管:
                    return Common.TEXT("房管");
                case RoleType.观众:
                    return Common.TEXT("观众");
                case RoleType.其他:
                    return Common.TEXT("其他");
                case RoleType.特殊:
                    return Common.TEXT("特殊");
                case RoleType.主播:
                    return Common.TEXT("主播");
            }
            // Reached for any role value outside the six cases, so an output line built from it
            // shows an empty role.
            return "";
        }

    }
}
