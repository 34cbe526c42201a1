/*
 * Records one gift event and formats it as one log line. It holds the sender, gift name, count,
 * combo count and a PlatformGift. The three constructors differ only in where that gift and the
 * time come from: the first takes a PlatformGift directly, the second looks it up with
 * platform.GetGift(giftName), and the third also takes an explicit sendTime. All of them strip
 * line breaks from the user name and set action to the same gift verb.
 */
using System;
using GalriVia;

namespace CalabashConvertTools {
    /// <summary>
    /// 一个礼物实体，由三元组确定了一个礼物实体：用户、礼物量词、礼物
    /// </summary>
    public class GiftItem : Danmu {
        public string userName;
        public string giftName;
        public int giftNumber;
        public int combo;

        public PlatformGift gift;

        public string action;

        /// <summary>
        /// Starts at -1 and is not assigned by any constructor shown here.
        /// </summary>
        public double value = -1;

        public GiftItem(string ori, string userName, string giftName, int giftNumber, int combo, PlatformGift platformGift) {
            this.ori = ori;
            // Reads the stamp again, replacing the value set by the base field initializer.
            sendTime = GalriVia.DateTimeBLL.CurrentSecondStamp();
            this.userName = userName;
            if (!String.IsNullOrEmpty(userName)) {
                this.userName = this.userName.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.giftName = giftName;
            this.giftNumber = giftNumber;
            this.combo = combo;
            this.gift = platformGift;
            this.action = Common.TEXT("赠送");
        }

        public GiftItem(string ori, string userName, string giftName, int giftNumber, int combo, PlatformInfo platform) {
            this.ori = ori;
            sendTime = GalriVia.DateTimeBLL.CurrentSecondStamp();
            this.userName = userName;
            if (!String.IsNullOrEmpty(userName)) {
                this.userName = this.userName.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.giftName = giftName;
            this.giftNumber = giftNumber;
            this.combo = combo;
            // Output reads gift.nickname, so whatever GetGift returns must be non-null before
            // Output is called.
            this.gift = platform.GetGift(giftName);
            this.action = Common.TEXT("赠送");
        }


        public GiftItem(string ori, string userName, string giftName, int giftNumber, int combo, long sendTime, PlatformInfo platform) {
            this.ori = ori;
            this.userName = userName;
            if (!String.IsNullOrEmpty(userName)) {
                this.userName = this.userName.Replace(Common.TEXT("\r"), "").Replace(Common.TEXT("\n"), "");
            }
            this.giftName = giftName;
            this.giftNumber = giftNumber;
            // Replaces the creation stamp with the caller's time, which Output then prints.
            this.sendTime = sendTime;
            this.combo = combo;
            this.gift = platform.GetGift(giftName);
            this.action = Common.TEXT("赠送");
        }

        public String Output() {
            // The printed gift label is gift.nickname, not the giftName argument.
            String ret = String.Format(Common.TEXT("[{0}] {1}赠送了{2}个{3}"), Common.GetTimeHHMMSSByTimeStamp(sendTime), userName, giftNumber, gift.nickname);
            // The combo suffix appears only when combo is greater than 1. For example, giftNumber
            // 5 and combo 3 give "...赠送了5个X ×3" followed by CRLF, while a combo of 1 or 0 adds
            // nothing.
            return ret + (combo > 1 ? Common.TEXT(" ×") + combo : "") + Common.TEXT("\r\n");
        }
    }
}
