/*
 * Holds the base server addresses that the program's requests are built from, all as constants
 * except two static readonly fields.
 */
namespace Calabash.Configture.Common
{
    public class Domain
    {
        /// <summary>
        /// Only this base and the emoji base end with a slash, so callers joining paths must handle
        /// both forms.
        /// </summary>
        public const string SERVICE_BASE = "http://service.streamapp.example:7001/";
        public const string SIGNIN_SERVICE_BASE_URL = "http://update12.liveassist.example";
        /// <summary>
        /// string.Format is not a constant expression, so this field is static readonly and is
        /// built at type initialization by appending a port to the sign-in base.
        /// </summary>
        public static readonly string UC_SERVER_DOMAIN = string.Format("{0}:20341", SIGNIN_SERVICE_BASE_URL);

        public const string LOGIN_DOMAIN = "http://effect.streamapp.example:18841";
        public const string DANMUPRO2_DOMAIN = "http://update15.liveassist.example";
        public const string LOGIN2_DOMAIN = "http://oauth2.authhub.example";
        public const string DATAUPLOAD_DOMAIN = "http://cloud.xq.liveassist.example";
        public static readonly string EMOJI_URL_BASE = "http://203.0.113.10:19843/api/query/";
    }
}
