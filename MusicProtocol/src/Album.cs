/*
 * Carries one album's data, tagged with its music platform, as public mutable fields.
 */
namespace MusicProtocol
{
    public class Album
    {
        public MusicPlatforms musicPlatform;
        public string id;
        public string name;
        public int size;
        public int copyrightId;
        public int status;

        /// <summary>
        /// Stores each argument unchecked, so null names or ids and negative numbers are kept as
        /// given.
        /// </summary>
        public Album(MusicPlatforms musicPlatform, string id, string name, int size, int copyrightId, int status)
        {
            this.musicPlatform = musicPlatform;
            this.id = id;
            this.name = name;
            this.size = size;
            this.copyrightId = copyrightId;
            this.status = status;
        }
    }
}
