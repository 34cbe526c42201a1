/*
 * Represents a song found on a platform, keeping its ids, name, duration and album id, with its
 * artists flattened into one comma-separated string. Static helpers build file names: one readable
 * from name, artists and platform, and one by hashing a file name without its extension.
 */
using System;
using System.Collections.Generic;

namespace MusicProtocol
{
    public class Song
    {
        public MusicPlatforms musicPlatform;
        public string id;
        public string songName;
        public int duration;
        public string hashid;
        public string artistsNameString;
        public string songSavedNameInFilesystem;
        public string localTempPath;
        public string albumid;
        public string fType;

        public Song(MusicPlatforms musicPlatform, string id, string name, int duration, string alias, string hashid, List<Artist> artists, Album album)
        {
            this.musicPlatform = musicPlatform;
            this.id = id;
            this.songName = name;
            this.duration = duration;
            this.hashid = hashid;
            // Artist objects are reduced to names here, so artists A and B give "A, B"; the list
            // itself is not kept.
            this.artistsNameString = getArtistsNameString(artists);
            // A null album leaves albumid empty instead of throwing.
            this.albumid = album != null ? album.id : "";

            this.songSavedNameInFilesystem = ""; //会在加入播放列表的时候自动升成
            this.localTempPath = ""; //会在歌曲开始播放前自动更新。
        }

        public string getArtistsNameString(List<Artist> artists)
        {
            // A null list returns "", and so does an empty one, since the loop never runs.
            string result = "";
            if (artists == null)
            {
                return result;
            }
            else
            {
                foreach (var it in artists)
                {
                    // The separator is added only once result holds text, so a first artist with
                    // an empty name adds no leading comma.
                    if (!String.IsNullOrEmpty(result))
                    {
                        result += Danmu.Common.TEXT(", ");
                    }
                    result += it.name;
                }
                return result;
            }
        }

        //根据歌名和平台产生一个唯一的保存文件名。
        public static string generateSaveName(string name, string artists, MusicPlatforms musicPlatform)
        {
            // Joins with dashes and prints the platform by its enum name: ("Hello", "A, B",
            // QQMusic) gives "Hello-A, B-QQMusic".
            return String.Format("{0}-{1}-{2}", name, artists, musicPlatform);
        }

        //根据文件名经过md5加密后产生文件名。用于边下载边播放
        public static string generateSaveName(string filename)
        {
            string newfile = filename;
            // Only the last extension is removed, so "a.b.mp3" is hashed as "a.b"; a name with no
            // dot is hashed whole.
            if (newfile.LastIndexOf(Danmu.Common.TEXT(".")) >= 0)
                newfile = newfile.Substring(0, newfile.LastIndexOf("."));
            return Danmu.Common.md5(newfile);
        }

    }
}
