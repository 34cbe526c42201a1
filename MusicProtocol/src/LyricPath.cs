/*
 * Records whether a lyric file is available: the parameterless constructor means none with an
 * empty path, and the other sets the path and hasLyric.
 */
namespace MusicProtocol
{
    public class LyricPath
    {
        public bool hasLyric = false;
        public string path = "";
        public LyricPath()
        {
            hasLyric = false;
            path = "";
        }
        public LyricPath(string path)
        {
            hasLyric = true;
            this.path = path;
        }
    }
}
