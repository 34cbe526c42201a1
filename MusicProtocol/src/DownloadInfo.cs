/*
 * Describes one downloadable source of a song: platform, song id, URL, bitrate, size and md5.
 */
namespace MusicProtocol
{
    public class DownloadInfo
    {
        public MusicPlatforms musicPlatform;
        public string id = "";
        public string url = "";
        /// <summary>
        /// br and size default to -1 and md5 to empty; QQMusic.generateDownloadInfoByJson passes
        /// exactly these values and sets only id and url.
        /// </summary>
        public int br = -1;
        public int size = -1;
        public string md5 = "";

        public DownloadInfo(MusicPlatforms musicPlatform, string id, string url, int br, int size, string md5)
        {
            this.musicPlatform = musicPlatform;
            this.id = id;
            this.url = url;
            this.br = br;
            this.size = size;
            this.md5 = md5;
        }

    }
}
