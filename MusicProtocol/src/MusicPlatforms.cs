/*
 * Lists the music sources a song, album, artist or download can come from.
 */
namespace MusicProtocol
{
    public enum MusicPlatforms {
        Local,
        Cloud163,
        QQMusic,
        Kugou,
        FiveSing
    };
}
