using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MusicProtocol;
using Common = Danmu.Common;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        #region 列表显示
        // Rows are filled in list order, so the row index of a selected row is the item's index in
        // its list. Each row keeps its item in Tag; the selection follows the items across a refresh.
        // Callers run on worker threads as well, so the refresh is moved onto the UI thread.
        // The idle list and the blacklist are written to their files at each refresh, after every change.

        private void refershPlaylistListView()
        {
            refershListView(playlistListView, musicSystem.playlist.playlist, item => new string[] { getItemTitle(item), getItemArtist(item), getCacheStatusText(item.downloadProgress), item.username, getTimeText(item.timestamp) });
        }

        private void refershPlayedlistListView()
        {
            refershListView(playedlistListView, musicSystem.playlist.playedlist, item => new string[] { getItemTitle(item), getItemArtist(item), item.username, getTimeText(item.timestamp), item.remark });
        }

        private void refershIdlelistListView()
        {
            refershListView(idlelistListView, musicSystem.playlist.idlelist, item => new string[] { getItemTitle(item), getItemArtist(item), getCacheStatusText(item.downloadProgress), getTimeText(item.timestamp) });
            musicSystem.saveIdleList2File(getIdlefilePath(), isDebug);
        }

        private void refershBlacklistListView()
        {
            refershListView(blacklistListView, musicSystem.playlist.blacklist, item => new string[] { item.name, item.artist, item.reason, getTimeText(item.timestamp) });
            musicSystem.saveBlackList2File(getBlackfilePath(), isDebug);
        }

        private void refershListView<T>(ListView listView, List<T> list, Func<T, string[]> cells) where T : BaseItem
        {
            try
            {
                if (listView.InvokeRequired)
                {
                    listView.Invoke(new Action(() => refershListView(listView, list, cells)));
                    return;
                }
                List<object> selected = new List<object>();
                foreach (ListViewItem row in listView.SelectedItems)
                {
                    selected.Add(row.Tag);
                }
                listView.BeginUpdate();
                listView.Items.Clear();
                foreach (T item in list.ToArray())
                {
                    ListViewItem row = new ListViewItem(item.index.ToString());
                    row.SubItems.AddRange(cells(item));
                    row.Tag = item;
                    listView.Items.Add(row);
                    row.Selected = selected.Contains(item);
                }
                listView.EndUpdate();
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        // The resolved song's title and artist when the item has one, else the text as requested.
        private static string getItemTitle(PlayItem item)
        {
            return item.songFullMsg != null ? item.songFullMsg.songName : item.name;
        }

        private static string getItemArtist(PlayItem item)
        {
            return item.songFullMsg != null ? item.songFullMsg.artistsNameString : item.artist;
        }

        private static string getCacheStatusText(int progress)
        {
            if (progress >= 100)
            {
                return Common.TEXT("缓存完毕");
            }
            if (progress >= 0)
            {
                return Common.TEXT("缓存中") + progress + Common.TEXT("%");
            }
            if (progress >= -3)
            {
                return string.Format(Common.TEXT("缓存失败{0}次"), -progress);
            }
            return Common.TEXT("缓存失败");
        }

        // Item times are Unix seconds.
        private static string getTimeText(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString(Common.TEXT("HH:mm:ss"));
        }

        // The items of the selected rows, in list order.
        private static List<T> getSelectedItems<T>(ListView listView)
        {
            List<T> items = new List<T>();
            foreach (ListViewItem row in listView.SelectedItems)
            {
                items.Add((T)row.Tag);
            }
            return items;
        }
        #endregion

        #region 列表按钮与菜单
        //置顶
        private void playlistUpperButton_Click(object sender, EventArgs e)
        {
            moveToTop(musicSystem.playlist.playlist, getSelectedItems<PlayItem>(playlistListView));
            refershPlaylistListView();
        }

        private void idlelistUpperButton_Click(object sender, EventArgs e)
        {
            moveToTop(musicSystem.playlist.idlelist, getSelectedItems<PlayItem>(idlelistListView));
            refershIdlelistListView();
        }

        private static void moveToTop(List<PlayItem> list, List<PlayItem> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (list.Remove(items[i]))
                {
                    list.Insert(0, items[i]);
                }
            }
        }

        //删除
        private void playlistDeleteButton_Click(object sender, EventArgs e)
        {
            foreach (PlayItem item in getSelectedItems<PlayItem>(playlistListView))
            {
                musicSystem.playlist.playlist.Remove(item);
            }
            refershPlaylistListView();
        }

        private void idlelistDeleteButton_Click(object sender, EventArgs e)
        {
            foreach (PlayItem item in getSelectedItems<PlayItem>(idlelistListView))
            {
                musicSystem.playlist.idlelist.Remove(item);
            }
            refershIdlelistListView();
        }

        private void blacklistDeleteButton_Click(object sender, EventArgs e)
        {
            foreach (BlackItem item in getSelectedItems<BlackItem>(blacklistListView))
            {
                musicSystem.playlist.blacklist.Remove(item);
            }
            refershBlacklistListView();
        }

        //播放空闲歌曲: the song playing now ends and the selected one starts at once.
        private void idlelistPlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<PlayItem> items = getSelectedItems<PlayItem>(idlelistListView);
            if (items.Count > 0)
            {
                NextSong(getOutputDevice());
                play(items[0]);
                refershIdlelistListView();
            }
        }

        //双击已播放歌曲: a copy of it goes to the top of the request list and plays next.
        private void playedlistListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            List<PlayItem> items = getSelectedItems<PlayItem>(playedlistListView);
            if (items.Count > 0)
            {
                PlayItem item = new PlayItem(getItemTitle(items[0]), getItemArtist(items[0]), Common.TEXT("主播"), false);
                musicSystem.playlist.pushPlaylist(item);
                moveToTop(musicSystem.playlist.playlist, new List<PlayItem> { item });
                refershPlaylistListView();
            }
        }

        //加入主播空闲列表
        private void playlistAddIdlelistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addSelectedToIdlelist(playlistListView);
        }

        private void playedlistAddIdlelistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addSelectedToIdlelist(playedlistListView);
        }

        private void addSelectedToIdlelist(ListView listView)
        {
            foreach (PlayItem item in getSelectedItems<PlayItem>(listView))
            {
                string name = getItemTitle(item);
                string authorname = getItemArtist(item);
                musicSystem.playlist.pushIdlelist(new PlayItem(name, authorname, Common.TEXT("主播"), true));
                appendSysLogRichTextBox(string.Format(Common.TEXT("成功添加至空闲列表: {0} - {1}"), name, authorname));
            }
            refershIdlelistListView();
        }

        //加入到黑名单
        private void playlistAddBlacklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addSelectedToBlacklist(playlistListView);
        }

        private void idlelistAddBlacklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addSelectedToBlacklist(idlelistListView);
        }

        private void playedlistAddBlacklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addSelectedToBlacklist(playedlistListView);
        }

        private void addSelectedToBlacklist(ListView listView)
        {
            foreach (PlayItem item in getSelectedItems<PlayItem>(listView))
            {
                string name = getItemTitle(item);
                string authorname = getItemArtist(item);
                var res = musicSystem.playlist.pushBlacklist(new BlackItem(name, authorname, Common.TEXT("主播"), Common.TEXT("主播添加")));
                if (res == MusicProtocol.Result.OrderResult.Success)
                {
                    appendSysLogRichTextBox(string.Format(Common.TEXT("成功添加至黑名单: {0} - {1}"), name, authorname));
                }
                else if (res == MusicProtocol.Result.OrderResult.队列中已有歌曲)
                {
                    Common.showError(Common.TEXT("添加至黑名单失败, 黑名单中已有此歌曲"));
                }
                else
                {
                    Common.showError(Common.TEXT("添加至黑名单失败, 未知错误, 请稍后再试"));
                }
            }
            refershBlacklistListView();
        }
        #endregion
    }
}
