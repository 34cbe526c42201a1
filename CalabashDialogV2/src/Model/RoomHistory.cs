/*
 * Keeps an ordered list of room names, with the oldest first and the newest last, capped at Max
 * entries (5 by default). Adding a name first removes any existing copy and then appends it, so a
 * reused room moves to the end instead of appearing twice. When the cap is exceeded, the oldest
 * entries at the front are dropped.
 */
namespace CalabashDialogV2.Model
{

    using System.Collections.Generic;
    using GalriVia.Model.Serialize;

    public class RoomHistory : JsonSerialize
    {
        public IList<string> RoomList { get; private set; }
        internal int Max { get; set; }

        public RoomHistory()
        {
            if (RoomList == null)
            {
                RoomList = new List<string>();
            }
            Max = 5;
        }

        public void Add(string room)
        {
            if (room == null)
            {
                return;
            }
            Remove(room);
            Add(room, Max);
        }

        public string LastRoomName()
        {
            if (RoomList == null || RoomList.Count == 0)
            {
                // An empty list gives an empty string rather than null.
                return "";
            }
            return RoomList[RoomList.Count - 1];
        }

        internal void Remove(string room)
        {
            if (room == null)
            {
                return;
            }
            if (RoomList.Contains(room))
            {
                RoomList.Remove(room);
            }
        }

        void Add(string room, int max)
        {
            if (room == null)
            {
                return;
            }
            RoomList.Add(room);
            // Trims from the front until the count fits: with max 5 holding a,b,c,d,e, adding f
            // leaves b,c,d,e,f.
            while (RoomList.Count > max)
            {
                RoomList.RemoveAt(0);
            }
        }
    }
}
