/*
 * Keeps a separate list of recently used room names for each platform, keyed by platform id. Add
 * creates a platform's RoomHistory the first time that platform is seen. Remove ignores platforms
 * that have never been added. Both methods silently ignore a room that is null or has an empty
 * platform id or room name.
 */
namespace CalabashDialogV2.Model
{
    using System.Collections.Generic;
    using GalriVia.Model.Protocol;
    using GalriVia.Model.Serialize;

    public class PlatformHistory : JsonSerialize
    {
        public int Max { get; set; }

        public IDictionary<string, RoomHistory> History { get; private set; }

        public PlatformHistory()
        {
            if (History == null)
            {
                History = new Dictionary<string, RoomHistory>();
            }
            Max = 5;
        }

        public void Add(UniqueRoom room)
        {
            if (IllegalRoom(room))
            {
                return;
            }
            if (!History.ContainsKey(room.PlatformId))
            {
                History.Add(room.PlatformId, new RoomHistory());
            }
            var history = History[room.PlatformId];
            // Max is copied into the platform's history on every Add, so a changed Max only
            // applies to a platform the next time a room is added to it.
            history.Max = Max;
            history.Add(room.RoomName);
        }

        public void Remove(UniqueRoom room)
        {
            if (IllegalRoom(room))
            {
                return;
            }

            if (!History.ContainsKey(room.PlatformId))
            {
                return;
            }
            History[room.PlatformId].Remove(room.RoomName);
        }

        bool IllegalRoom(UniqueRoom room)
        {
            return room == null || string.IsNullOrEmpty(room.PlatformId) || string.IsNullOrEmpty(room.RoomName);
        }
    }
}
