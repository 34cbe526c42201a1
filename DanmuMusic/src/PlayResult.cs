namespace DanmuMusic
{
    /// <summary>
    /// Outcome of starting a file: Error is retried on the next pass, NotSupportSong drops the song.
    /// </summary>
    public enum PlayResult
    {
        Success,
        Error,
        NotSupportSong
    }
}
