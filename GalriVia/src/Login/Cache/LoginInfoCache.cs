/*
 * Serializable cached sign-in fields with an expiry deadline.
 */
using GalriVia.Model.Serialize;

namespace GalriVia.Login.Cache
{
    public class LoginInfoCache : JsonSerialize
    {
        /// <summary>
        /// 259200 seconds is 3 × 86400, which is three days.
        /// </summary>
        private const int CACHE_CYCLE = 259200;
        public string user_id { get; set; }
        public string user_name { get; set; }
        public string pcid { get; set; }
        public bool anonymous { get; set; }
        public string access_token { get; set; }
        public string login_check { get; set; }
        public int deadline { get; set; }

        internal void ResetDeadline()
        {
            // Restarts the full three-day period from now rather than adding to the old deadline.
            deadline = DateTimeBLL.CurrentSecondStamp() + CACHE_CYCLE;
        }

    }

}
