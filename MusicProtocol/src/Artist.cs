/*
 * Plain record of one performer: the platform it came from, its id on that platform and its
 * display name.
 */
namespace MusicProtocol
{
    public class Artist
    {
        public MusicPlatforms musicPlatform;
        public string id;
        public string name;

        public Artist(MusicPlatforms musicPlatform, string id, string name)
        {
            this.musicPlatform = musicPlatform;
            this.id = id;
            this.name = name;
        }
    }
}
