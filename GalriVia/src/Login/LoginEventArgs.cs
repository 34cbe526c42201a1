/*
 * Event data carrying sign-in info, response data and elapsed milliseconds.
 */
using GalriVia.Login.Resp;

namespace GalriVia.Login
{
    public class LoginEventArgs
    {
        public LoginInfo LoginInfo { get; set; }
        public WebLoginResponse.Data ResponseData { get; set; }
        public long MillisConsuming { get; set; }

        /// <summary>
        /// Both properties are null at this point, so a new instance always starts with empty,
        /// non-null objects.
        /// </summary>
        public LoginEventArgs()
        {
            if (LoginInfo == null)
                LoginInfo = new LoginInfo();

            if (ResponseData == null)
                ResponseData = new WebLoginResponse.Data();
        }
    }
}
