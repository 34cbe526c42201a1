/*
 * Builds one chat message from already parsed parts and renders it as a single log line. The
 * constructor strips CR and LF from the user name and the content, so the line written by Output
 * ends only with its own CRLF.
 */
using System;
using static CalabashConvertTools.Base;
using GalriVia;

namespace CalabashConvertTools {
    public class DanmuItem : Danmu {
        /// <summary>
        /// 用户的名称
        /// </summary>
        public string userName;

        public string content;

        /// <summary>
        /// 用户ID
        /// </summary>
        public string userID;

        public DanmuItem(string ori, string userName, string userID, ClientPlatformType clientType, RoleType role, string content) {
            this.ori = ori;
            this.userName = userName;
            // A null or empty name is kept as given, since calling Replace on null would throw.
            if (!String.IsNullOrEmpty(userName)) {
                this.userName = this.userName.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.userID = userID;
            // DeUnicode runs first, so the null check and the line-break stripping apply to its
            // result.
            this.content = Common.DeUnicode(content);
            if (!String.IsNullOrEmpty(this.content)) {
                this.content = this.content.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.role = role;
            this.clientType = clientType;
        }

        /// <summary>
        /// Gives "[time] &lt;role&gt;name: content"; the time comes from the creation stamp,
        /// because this constructor never sets sendTime.
        /// </summary>
        public String Output() {
            return String.Format(Common.TEXT("[{0}] <{1}>{2}: {3}\r\n"), Common.GetTimeHHMMSSByTimeStamp(sendTime), this.getRoleName(), userName, content);
        }
    }
}
