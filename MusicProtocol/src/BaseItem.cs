/*
 * Abstract holder for one song entry's list index, name, artist, requesting user, timestamp and a
 * cloud music id that starts empty.
 */
using Danmu;

namespace MusicProtocol
{
    public abstract class BaseItem
    {
        public int index;
        public string name;//名字
        public string artist;//歌手
        public string username;//用户名字
        public long timestamp;

        /// <summary>
        /// 云音乐ID，实现优点：1.取消每次搜索过程；2.可以找回云音乐中用户上传的歌词
        /// </summary>
        public string cloud163MusicID = "";

        protected BaseItem()
        {
        }
    }
}
