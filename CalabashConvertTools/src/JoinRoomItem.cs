/*
 * Represents a viewer entering a live room: the constructor stores the raw text, the current
 * second stamp as send time, a cleaned user name and the entry details, and sets the role to 特殊;
 * Output then joins them into one log line.
 */
using System;
using static CalabashConvertTools.Base;
using GalriVia;

namespace CalabashConvertTools {
    public class JoinRoomItem : Danmu {

        public string userName;
        public string action;
        public string transport;
        public string uid;
        public int level;
        public String title;

        public JoinRoomItem(string ori, string userName, string action, string transport, string uid, int level, string title, ClientPlatformType clientType) {
            this.ori = ori;
            this.sendTime = GalriVia.DateTimeBLL.CurrentSecondStamp();
            this.userName = userName;
            if (!String.IsNullOrEmpty(userName)) {
                // Strips CR and LF so the name cannot split the single line Output writes; a null
                // or empty name is stored as given.
                this.userName = this.userName.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.action = action;
            this.transport = transport;
            this.uid = uid;
            this.level = level;
            this.title = title;
            this.clientType = clientType;
            this.role = RoleType.特殊;
        }

        public String Output() {
            // With title "VIP", userName "Tom", action "" and transport "" this gives "[12:00:01]
            // VIPTom进入了直播间" followed by CRLF, timed at output rather than at sendTime.
            return String.Format(Common.TEXT("[{0}] {1}{2}{3}{4}进入了直播间"), Common.GetTimeHHMMSS(), title, userName, action, transport) + Common.TEXT("\r\n");
        }
    }
}
