/*
 * A plain record of one sign-in with no logic. LoginEventArgs creates an empty one by default, and
 * LoginInfoCache keeps the same values under its own field names.
 */
namespace GalriVia.Login
{
    public class LoginInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 登录Token
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// 终端ID
        /// </summary>
        public string PCID { get; set; }

        /// <summary>
        /// 是否为匿名登录
        /// true为匿名 false为实名
        /// </summary>
        public bool Anonymous { get; set; }
    }
}
