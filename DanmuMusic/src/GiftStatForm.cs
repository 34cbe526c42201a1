using System;
using System.Windows.Forms;
using MusicProtocol;

namespace DanmuMusic
{
    /// <summary>
    /// 礼物赠送详情: every viewer's free and paid balance from the console's gift ledger. Closing the
    /// window only hides it, so the console can show it again.
    /// </summary>
    public class GiftStatForm : Form
    {
        private ListView giftStatListView;

        public GiftStatForm()
        {
            giftStatListView = new ListView();
            giftStatListView.Name = "giftStatListView";
            giftStatListView.Dock = DockStyle.Fill;
            giftStatListView.View = View.Details;
            giftStatListView.FullRowSelect = true;
            giftStatListView.Columns.Add("用户", 160);
            giftStatListView.Columns.Add("免费余额", 90);
            giftStatListView.Columns.Add("付费余额", 90);
            Controls.Add(giftStatListView);
            Text = "礼物赠送详情";
            ClientSize = new System.Drawing.Size(360, 300);
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += (sender, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
            refresh();
        }

        /// <summary>
        /// Fills the list from the ledger again; callers on other threads are moved onto the UI thread.
        /// </summary>
        public void refresh()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(refresh));
                return;
            }
            giftStatListView.BeginUpdate();
            giftStatListView.Items.Clear();
            GiftStat giftStat = ConsoleForm.musicSystem.giftStat;
            if (giftStat != null)
            {
                foreach (GiftStat.GiftStatItem item in giftStat.giftStatList.ToArray())
                {
                    giftStatListView.Items.Add(new ListViewItem(new string[] { item.username, item.freeCoin.ToString(), item.payCoin.ToString() }));
                }
            }
            giftStatListView.EndUpdate();
        }
    }
}
