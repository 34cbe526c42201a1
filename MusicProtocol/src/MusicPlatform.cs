/*
 * Declares the contract each song-request platform implements. SearchSong and GetMp3URL fetch raw
 * JSON strings, and generateSongByJson and generateDownloadInfoByJson turn those strings into Song
 * and DownloadInfo lists. A caller searches, parses the results, picks a Song, requests its
 * download JSON, and then parses that JSON together with the chosen Song. Lyrics are fetched
 * separately through GetLyric.
 */
using System.Collections.Generic;

namespace MusicProtocol
{
    /// <summary>
    /// 点歌台需要实现的类
    /// </summary> 
    public abstract class MusicPlatform
    {
        /// <summary>
        /// Every subclass starts tagged as Cloud163 unless it assigns another MusicPlatforms value;
        /// the field is public and writable.
        /// </summary>
        public MusicPlatforms platform = MusicPlatforms.Cloud163;

        /// <summary>
        /// Each platform reports through this property whether it offers lyrics through GetLyric.
        /// </summary>
        public abstract bool CanGetLyric { get; } 

        /// <summary>
        /// 根据关键字搜索歌曲
        /// 网易云音乐和QQ音乐：搜索以json字符串返回
        /// </summary>
        /// <param name="keywords">需要搜索的歌曲关键字</param>
        /// <returns>JSON字符串 <see cref="generateSongByJson"/></returns>
        public abstract string SearchSong(string keywords);

        /// <summary>
        /// 根据歌曲id获取下载链接
        /// 网易云音乐和QQ音乐平台：获取下载信息以json字符串返回
        /// </summary>
        /// <param name="id">歌曲id</param>
        /// <returns>json字符串 <see cref="generateDownloadInfoByJson"/></returns>
        public abstract string GetMp3URL(string id);

        /// <summary>
        /// 根据歌曲ID下载歌词（网易）
        /// </summary>
        /// <param name="keywords">歌曲名ID</param>
        /// <param name="id">歌曲ID</param>
        public abstract string GetLyric(string keywords, string id);


        /// <summary>
        /// 根据<see cref="SearchSong(string)"/>输出的JSON字符串生成一个list<Song></Song>
        /// </summary>
        /// <param name="jsonString"><see cref="SearchSong(string)"/>输出的json字符串</param>
        /// <returns>length大于等于零的song的list或null</returns>
        public abstract List<Song> generateSongByJson(string jsonString);

        /// <summary>
        /// 根据<see cref="GetMp3URL(string)"/>输出的JSON字符串生成一个List<DownloadInfo></DownloadInfo>
        /// </summary>
        /// <param name="bingoSong">点歌者选择的歌曲</param>
        /// <param name="jsonString"><see cref="GetMp3URL(string)"/>输出的json字符串</param>
        /// <returns>length大于等于零的downloadinfo的list或null</returns>
        public abstract List<DownloadInfo> generateDownloadInfoByJson(Song bingoSong, string jsonString);
    }
}
