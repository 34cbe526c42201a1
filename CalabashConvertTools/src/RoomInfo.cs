/*
 * Plain data holder for one room's id, name, URL, gift total, online viewers, fans and gift text.
 */
namespace CalabashConvertTools {
    public class RoomInfo {
        public string RoomID;
        public string RoomName;

        public string URL = "";

        public double GiftTotal;
        public long OnlineView;
        public long Fans;

        public string GiftString = "";
    }
}
