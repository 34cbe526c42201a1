/*
 * Describes a platform's capabilities and gift catalogue. Every lookup scans gifts in list order
 * and stops at the first match. GetGift and GetGiftByNickname never return null: when nothing
 * matches they build a placeholder that is not added to the list, so the isGiftExist checks are
 * how callers tell whether a gift is known.
 */
using System.Collections.Generic;

namespace CalabashConvertTools {
    public class PlatformInfo {

        public string freeGiftUnit = "";
        public string payGiftUnit = "";

        // 能发送弹幕否
        public bool canSend = true;

        // 能设置角色否
        public bool canGetRole = true;

        // 能设置客户端类型否
        public bool canGetClientPlatform = true;

        // 平台默认的礼物量词
        public string DefaultGiftUnit = Common.TEXT("礼物");

        public List<PlatformGift> gifts = new List<PlatformGift>();

        public PlatformGift GetGift(string name) {
            foreach (PlatformGift i in gifts) {
                // Matches the name field or the nickname field, so a gift can be looked up by
                // either.
                if (i.name == name || i.nickname == name) {
                    return i;
                }
            }

            // Placeholder for an unknown gift, e.g. GetGift("x") yields name and nickname "x",
            // price 0 and isFree false.
            return new PlatformGift(name, name, 0, false);
        }

        public PlatformGift GetGiftByNickname(string name) {
            foreach (PlatformGift i in gifts) {
                if (i.nickname == name) {
                    return i;
                }
            }

            return new PlatformGift(name, name, 0, false);
        }

        /// <summary>
        /// 给定一个礼物名是否能在平台上找到
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool isGiftExist(string name) {
            foreach (PlatformGift i in gifts) {
                if (i.name == name || i.nickname == name) {
                    return true;
                }
            }

            return false;
        }

        public bool isGiftExist(string name, string id) {
            foreach (PlatformGift i in gifts) {
                // The id is compared against the name field, the same rule isGiftIdExist uses.
                if (i.name == name || i.nickname == name || i.name == id) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 给定一个礼物ID是否能在平台上找到
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool isGiftIdExist(string id) {
            foreach (PlatformGift i in gifts) {
                if (i.name == id) {
                    return true;
                }
            }

            return false;
        }
    }
}
