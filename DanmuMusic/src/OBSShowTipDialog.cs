using System.Windows.Forms;

namespace DanmuMusic
{
    /// <summary>
    /// 说明: the placeholders of the overlay template and what each is replaced by.
    /// </summary>
    public class OBSShowTipDialog : Form
    {
        public OBSShowTipDialog()
        {
            TextBox tipTextBox = new TextBox();
            tipTextBox.Multiline = true;
            tipTextBox.ReadOnly = true;
            tipTextBox.Dock = DockStyle.Fill;
            tipTextBox.Text = string.Join("\r\n", new string[] {
                "高级格式中可使用以下标签, 显示时替换为对应内容:",
                "",
                "$title$      正在播放的歌曲名",
                "$artists$    正在播放的歌手",
                "$played$     已播放时间",
                "$total$      歌曲总时长",
                "$order$      正在播放歌曲的点歌用户",
                "$lyric$      当前歌词",
                "$n_order$    下一首的点歌用户",
                "$n_title$    下一首的歌曲名",
                "$n_artists$  下一首的歌手",
                "$count$      点播列表中的歌曲数",
                "$sys_info$   系统信息(最近的提示, 显示5秒)",
                "",
                "无人点歌时, 勾选\"无人点歌时，包含$n_order$的整行被替换为\"则该行换成所填文字, 否则下一首的标签显示为\"无\"。",
            });
            tipTextBox.Select(0, 0);
            Controls.Add(tipTextBox);
            Text = "说明";
            ClientSize = new System.Drawing.Size(460, 300);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
