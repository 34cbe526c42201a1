/*
 * Handles a group of console-form events: blacklist and playlist context actions,
 * platform-specific gift wording, contact links, update checks, editing of the chat keywords and
 * the cut-song hotkey. Settings editors share a toggle pattern: a button alternates a text box
 * between locked and editable, and on confirming, the value is validated, written to the ini
 * through Common.SaveIniToForm, and copied into the shared setting object. Update checks call a
 * remote endpoint from a BackgroundWorker, parse a caret-separated reply, and raise hasNew and a
 * toolbar flag when a newer version is reported. Hotkey input is captured as a readable "Ctrl +
 * Shift + X" string through paired KeyDown and KeyUp handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing;
using Microsoft.CSharp;
using System.Text;
using Common = Danmu.Common;
using GalriVia;
using MusicProtocol;
using CalabashConvertTools;

using Platforms;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        #region 处理黑名单相关的菜单项
        /// <summary>
        /// Opens the blacklist context menu only for a right-click that lands on an actual item;
        /// clicks on empty space or with other buttons do nothing.
        /// </summary>
        private void blacklistListView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {

                if (blacklistListView.SelectedItems != null && e.Button == MouseButtons.Right)
                {
                    ListViewHitTestInfo info = blacklistListView.HitTest(e.X, e.Y);
                    if (info.Item != null)
                    {
                        // Converts the screen mouse position to form-relative coordinates with
                        // fixed offsets, e.g. mouse at (400,300) on a form at (100,100) gives
                        // (295,170).
                        Point point = new Point(MousePosition.X - this.Left - 5, MousePosition.Y - this.Top - 30);
                        this.blacklistContextMenuStrip.Show(this, point);
                    }
                }
            }
            catch (Exception ee)
            {
                Common.showError(ee);
            }
        }


        /// <summary>
        /// Reuses the delete button handler with null sender and args, so that handler must not
        /// depend on either.
        /// </summary>
        private void blacklistDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                blacklistDeleteButton_Click(null, null);
            }
            catch (Exception ee)
            {
                Common.showError(ee);
            }
        }

        #endregion


        /// <summary>
        /// Double-clicking a playlist row runs the same code path as the context menu's play item.
        /// </summary>
        private void playlistListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.playlistPlayToolStripMenuItem_Click(null, null);
        }

        private void idlelistListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.idlelistPlayToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Sets the window title and version label, then picks the free and paid gift unit names
        /// for ConsoleForm.platformIndex and substitutes them into the six gift checkbox labels.
        /// Errors are only surfaced when isDebug is set.
        /// </summary>
        public void initAbout()
        {
            try
            {
                this.Text = musicSystem.getVersionInfo(ConsoleForm.platformIndex);
                this.Text = Common.TEXT("弹幕点歌插件");
                this.versionNameToolStripLabel.Text = musicSystem.VersionName;
                freeGiftUnit = "";
                payGiftUnit = "";
                // Platform indices are compared as strings; any index not listed, including an
                // empty one, falls to the default branch, which uses the same units as "5" and
                // "501". Platforms with no free gift get an empty free unit.
                switch (ConsoleForm.platformIndex)
                {
                    case "1":
                        freeGiftUnit = Common.TEXT("鱼丸");
                        payGiftUnit = Common.TEXT("鱼翅");
                        break;
                    case "2":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("金豆");
                        break;
                    case "3":
                        freeGiftUnit = Common.TEXT("荧光棒");
                        payGiftUnit = Common.TEXT("龙币");
                        break;
                    case "4":
                        freeGiftUnit = Common.TEXT("子弹");
                        payGiftUnit = Common.TEXT("金币");
                        break;
                    case "5":
                        freeGiftUnit = Common.TEXT("竹子");
                        payGiftUnit = Common.TEXT("猫币");
                        break;
                    case "6":
                        freeGiftUnit = Common.TEXT("辣条");
                        payGiftUnit = Common.TEXT("金瓜子");
                        break;
                    case "7":
                        freeGiftUnit = Common.TEXT("种子");
                        payGiftUnit = Common.TEXT("牛币");
                        break;
                    case "8":
                        freeGiftUnit = Common.TEXT("仙豆");
                        payGiftUnit = Common.TEXT("猫豆");
                        break;
                    case "9":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("鹅肝");
                        break;
                    case "10":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("章鱼币");
                        break;
                    case "11":
                        freeGiftUnit = Common.TEXT("妖果");
                        payGiftUnit = Common.TEXT("妖力");
                        break;
                    case "13":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("秀币");
                        break;
                    case "14":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("陌币");
                        break;
                    case "15":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("触手币");
                        break;
                    case "16":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("钻石");
                        break;
                    case "20":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("钻石");
                        break;
                    case "28":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("星币");
                        break;
                    case "31":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("陌币");
                        break;
                    case "32":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("金币");
                        break;
                    case "56":
                        freeGiftUnit = Common.TEXT("金币");
                        payGiftUnit = Common.TEXT("奇豆");
                        break;
                    case "57":
                        freeGiftUnit = Common.TEXT("玫瑰");
                        payGiftUnit = Common.TEXT("Y币");
                        break;
                    case "101":
                        freeGiftUnit = Common.TEXT("鱼丸");
                        payGiftUnit = Common.TEXT("鱼翅");
                        break;
                    case "103":
                        freeGiftUnit = Common.TEXT("人气星星");
                        payGiftUnit = Common.TEXT("金币");
                        break;
                    case "501":
                        freeGiftUnit = Common.TEXT("竹子");
                        payGiftUnit = Common.TEXT("猫币");
                        break;
                    case "801":
                        freeGiftUnit = "";
                        payGiftUnit = Common.TEXT("Bits");
                        break;
                    default:
                        freeGiftUnit = Common.TEXT("竹子");
                        payGiftUnit = Common.TEXT("猫币");
                        break;
                }

                // Replace looks for the default unit words in the current label text, so an empty
                // unit removes the word entirely, and a second call after a non-default
                // substitution finds nothing to replace and leaves the label unchanged.
                orderlimitFreeGiftCheckBox.Text = orderlimitFreeGiftCheckBox.Text.Replace(Common.TEXT("鱼丸"), freeGiftUnit);
                orderlimitPayGiftCheckBox.Text = orderlimitPayGiftCheckBox.Text.Replace(Common.TEXT("鱼翅"), payGiftUnit);
                priormodeFreeGiftCheckBox.Text = priormodeFreeGiftCheckBox.Text.Replace(Common.TEXT("鱼丸"), freeGiftUnit);
                priormodePayGiftCheckBox.Text = priormodePayGiftCheckBox.Text.Replace(Common.TEXT("鱼翅"), payGiftUnit);
                cutmodeFreeGiftCheckBox.Text = cutmodeFreeGiftCheckBox.Text.Replace(Common.TEXT("鱼丸"), freeGiftUnit);
                cutmodePayGiftCheckBox.Text = cutmodePayGiftCheckBox.Text.Replace(Common.TEXT("鱼翅"), payGiftUnit);
            }
            catch (Exception ee)
            {
                if (isDebug)
                {
                    Common.showError(ee);
                }
            }
        }


        /// <summary>
        /// Opens Common.qqLink in the default browser; if that throws, the link is shown in a
        /// message box so the user can add the group by hand.
        /// </summary>
        private void qqToolStripLabel_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.Contact.OpenSiteByDefaultBrowser(Common.qqLink);
            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(Common.TEXT(@"自动打开QQ群失败，请手动添加群") + Common.qqLink);
            }


        }

        /// <summary>
        /// Same pattern as the QQ label, but for a fixed page; the fallback message still appends
        /// Common.qqLink.
        /// </summary>
        private void weixinToolStripLabel_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.Contact.OpenSiteByDefaultBrowser(Common.TEXT(@"http://www.music-plugin.example/weixin.html"));
            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(Common.TEXT(@"自动打开微信二维码失败，请手动添加群 ") + Common.qqLink);
            }


        }

        /// <summary>
        /// Fetches the group number and link on a worker thread so the UI does not block on the two
        /// HTTP calls.
        /// </summary>
        private void updateQQNumber()
        {
            BackgroundWorker updateWorker = new BackgroundWorker();
            updateWorker.DoWork += new DoWorkEventHandler(
                (object e1, DoWorkEventArgs v1) =>
                {

                    Common.qqNumber = Common.HttpGetConnectToServerForQQ("http://music-plugin.example/qq.php?key=1");
                    Common.qqLink = Common.HttpGetConnectToServerForQQ("http://music-plugin.example/qq.php?key=2");

                }
            );
            // The completion handler only updates the label text from Common.qqNumber;
            // Common.qqLink is read later by qqToolStripLabel_Click.
            updateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                 (object e2, RunWorkerCompletedEventArgs v2) =>
                 {
                     qqToolStripLabel.Text = Common.qqNumber;
                 }
            );
            updateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Manual update check; passing true makes updateNew report every outcome to the user,
        /// including "already up to date".
        /// </summary>
        private void updateToolStripLabel_Click(object sender, EventArgs e)
        {

            BackgroundWorker updateWorker = new BackgroundWorker();
            updateWorker.DoWork += new DoWorkEventHandler(
                (object e1, DoWorkEventArgs v1) =>
                {
                    this.updateNew(true);
                }
            );
            updateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sends the current VersionCode to the update endpoint and interprets the reply. With
        /// isShowOK false the check is silent and only sets hasNew and the toolbar flag when an
        /// update exists.
        /// </summary>
        private void updateNew(bool isShowOK)
        {
            try
            {
                string url = "";

                url = GetUpdateURL();
                url = url + Common.TEXT("?code=") + ConsoleForm.musicSystem.VersionCode;
                //处理
                string resultStr = Common.HttpGetConnectToServer(url);
                string[] data = resultStr.Split('^');
                int resultCode = 0;
                // With fewer than four fields resultCode stays 0 and the unknown-error branch
                // runs; a non-numeric first field makes int.Parse throw into the catch.
                if (data.Length >= 4)
                {
                    resultCode = int.Parse(data[0]);
                }
                if (resultCode == -1) // -1无需更新，0未知错误，>0有新版本
                {
                    if (isShowOK)
                    {
                        MessageBox.Show(Common.TEXT("恭喜您, 当前已是最新版本"));
                    }
                }
                else if (resultCode > 0)
                {
                    if (isShowOK)
                    {
                        string version = data[1];
                        string downloadUrl = data[2];
                        string updateText = data[3];
                        DialogResult result = MessageBox.Show(
                            updateText + Common.TEXT("\r\n") +
                            Common.TEXT("版本号:") + version + Common.TEXT("\r\n") +
                            Common.TEXT("下载地址:") + downloadUrl + Common.TEXT("\r\n") +
                            Common.TEXT("点击确定后自动跳转下载页面"),
                            Common.TEXT("发现新版本"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information
                            );
                        // The browser is opened only if the user confirms and the server-supplied
                        // address passes IsWebUrl.
                        if (result == DialogResult.OK && IsWebUrl(downloadUrl))
                        {
                            GalriVia.Contact.OpenSiteByDefaultBrowser(downloadUrl);
                        }
                    }
                    this.hasNew = true;
                    // updateNew runs inside a BackgroundWorker DoWork, so the message boxes are
                    // reached from a worker thread and this label is set on the UI thread once the
                    // form has its window; the silent check can answer before that.
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            this.updateFlagToolStripLabel.Visible = true;
                        });
                    }
                    else
                    {
                        this.updateFlagToolStripLabel.Visible = true;
                    }
                }
                else
                {
                    if (isShowOK)
                    {
                        MessageBox.Show(Common.TEXT("未知错误, 请稍后重试"));
                    }
                }
            }
            catch (Exception ee)
            {
                // Silent checks swallow failures unless isDebug is set.
                if (isShowOK || isDebug)
                {
                    Common.showError(ee);
                }
            }
        }


        private static bool IsWebUrl(string value)
        {
            Uri uri;
            return Uri.TryCreate(value == null ? null : value.Trim(), UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Chooses one of two update endpoints: obsVersion equal to 1 selects the first, any other
        /// value the second; the result is passed through GalriVia.Encrypt.TEXT before being
        /// returned.
        /// </summary>
        private string GetUpdateURL()
        {
            string ret = "";
            if (obsVersion == 1)
            {
                ret = GalriVia.Encrypt.TEXT("http://www.music-plugin.example/app/check_update_music.php");
            }
            else
            {
                ret = GalriVia.Encrypt.TEXT("http://www.music-plugin.example/app/check_update_music_studio.php");
            }
            return ret;
        }

        /// <summary>
        /// Background-worker entry point for the silent startup check.
        /// </summary>
        private void updateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            updateNew(false);
        }

        /// <summary>
        /// Toggle editor for the order keyword: when the box is editable, a click validates, saves
        /// and locks it; when locked, a click unlocks it and relabels the button. A blank value
        /// returns early and leaves the box editable.
        /// </summary>
        private void grammarOrderButton_Click(object sender, EventArgs e)
        {
            if (this.grammarOrderTextBox.Enabled)
            {
                if (string.IsNullOrEmpty(this.grammarOrderTextBox.Text.Trim()))
                {
                    Common.showError(Common.TEXT("点歌关键字不能为空"));
                    return;
                }
                // initIni is called before every SaveIniToForm in this file.
                initIni();
                Common.SaveIniToForm(new Control[] { this.grammarOrderTextBox });
                setting.orderSongKey = this.grammarOrderTextBox.Text.Trim();
                this.grammarOrderButton.Text = Common.TEXT("修改");
                // Refreshes the example commands in both add boxes as order keyword plus the first
                // split key, so getSplitKeys must return at least one entry.
                this.playlistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
                this.idlelistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
            }
            else
            {
                this.grammarOrderButton.Text = Common.TEXT("确定");
            }
            this.grammarOrderTextBox.Enabled = !this.grammarOrderTextBox.Enabled;
        }

        /// <summary>
        /// Same toggle pattern for the priority keyword; only setting.priorSongKey is updated.
        /// </summary>
        private void grammarPriorButton_Click(object sender, EventArgs e)
        {
            if (this.grammarPriorTextBox.Enabled)
            {
                if (string.IsNullOrEmpty(this.grammarPriorTextBox.Text.Trim()))
                {
                    Common.showError(Common.TEXT("优先关键字不能为空"));
                    return;
                }
                initIni();
                Common.SaveIniToForm(new Control[] { this.grammarPriorTextBox });
                setting.priorSongKey = this.grammarPriorTextBox.Text.Trim();
                this.grammarPriorButton.Text = Common.TEXT("修改");
            }
            else
            {
                this.grammarPriorButton.Text = Common.TEXT("确定");
            }
            this.grammarPriorTextBox.Enabled = !this.grammarPriorTextBox.Enabled;
        }

        /// <summary>
        /// Same toggle pattern for the cut-song keyword, stored in setting.cutSongKey.
        /// </summary>
        private void grammarCutButton_Click(object sender, EventArgs e)
        {
            if (this.grammarCutTextBox.Enabled)
            {
                if (string.IsNullOrEmpty(this.grammarCutTextBox.Text.Trim()))
                {
                    Common.showError(Common.TEXT("切歌关键字不能为空"));
                    return;
                }
                initIni();
                Common.SaveIniToForm(new Control[] { this.grammarCutTextBox });
                setting.cutSongKey = this.grammarCutTextBox.Text.Trim();
                this.grammarCutButton.Text = Common.TEXT("修改");
            }
            else
            {
                this.grammarCutButton.Text = Common.TEXT("确定");
            }
            this.grammarCutTextBox.Enabled = !this.grammarCutTextBox.Enabled;
        }

        /// <summary>
        /// The separator is checked and stored without trimming, so whitespace is an accepted
        /// separator; only a truly empty box is rejected.
        /// </summary>
        private void grammarSplitButton_Click(object sender, EventArgs e)
        {
            if (this.grammarSplitTextBox.Enabled)
            {
                if (string.IsNullOrEmpty(this.grammarSplitTextBox.Text))
                {
                    Common.showError(Common.TEXT("自定义分隔符不能为空"));
                    return;
                }
                initIni();
                Common.SaveIniToForm(new Control[] { this.grammarSplitTextBox });
                setting.splitKey = this.grammarSplitTextBox.Text;
                this.grammarSplitButton.Text = Common.TEXT("修改");
            }
            else
            {
                this.grammarSplitButton.Text = Common.TEXT("确定");
            }
            this.grammarSplitTextBox.Enabled = !this.grammarSplitTextBox.Enabled;
            // The example commands are refreshed on every click, in both the confirm and the
            // unlock branch.
            this.playlistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
            this.idlelistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
        }

        /// <summary>
        /// Enables or disables separator editing to match the checkbox, saves the checkbox state,
        /// and rebuilds the example commands.
        /// </summary>
        private void grammarSplitCheckBox_Click(object sender, EventArgs e)
        {
            this.grammarSplitButton.Enabled = this.grammarSplitCheckBox.Checked;
            this.grammarSplitButton.Text = Common.TEXT("修改");
            this.grammarSplitTextBox.Enabled = this.grammarSplitCheckBox.Checked;
            initIni();
            Common.SaveIniToForm(new Control[] { this.grammarSplitCheckBox });
            this.playlistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
            this.idlelistAddTextBox.Text = this.grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
        }

        /// <summary>
        /// Clears the cut-song hotkey, saves the empty value, and pushes the settings out through
        /// sendSetting2C.
        /// </summary>
        private void hotkeyCutSongDeleteButton_Click(object sender, EventArgs e)
        {
            this.hotkeyCutSongTextBox.Text = "";
            initIni();
            Common.SaveIniToForm(new Control[] { this.hotkeyCutSongTextBox });
            sendSetting2C();
        }

        /// <summary>
        /// Toggle editor for the hotkey; unlike the keyword editors it accepts an empty value, and
        /// confirming also calls sendSetting2C.
        /// </summary>
        private void hotkeyCutSongButton_Click(object sender, EventArgs e)
        {
            if (this.hotkeyCutSongTextBox.Enabled)
            {
                this.hotkeyCutSongTextBox.Text.Trim();
                initIni();
                Common.SaveIniToForm(new Control[] { this.hotkeyCutSongTextBox });
                this.sendSetting2C();
                this.hotkeyCutSongButton.Text = Common.TEXT("修改");
            }
            else
            {
                this.hotkeyCutSongButton.Text = Common.TEXT("确定");
            }
            this.hotkeyCutSongTextBox.Enabled = !this.hotkeyCutSongTextBox.Enabled;
        }

        /// <summary>
        /// Builds the hotkey display text from the pressed keys, prefixing modifiers in the fixed
        /// order Ctrl, Shift, Alt, e.g. Ctrl+Shift+A gives "Ctrl + Shift + A".
        /// </summary>
        private void hotkeyCutSongTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            StringBuilder hotkeyName = new StringBuilder();
            //设置键名
            if (e.Modifiers != Keys.None)
            {
                if (e.Control)
                {
                    hotkeyName.Append("Ctrl + ");
                }
                if (e.Shift)
                {
                    hotkeyName.Append("Shift + ");
                }
                if (e.Alt)
                {
                    hotkeyName.Append("Alt + ");
                }
            }
            // Key values 33–40 are the navigation and arrow keys, 65–90 the letters A–Z, and
            // 112–123 F1–F12; their Keys names are appended as-is. Any other key appends nothing,
            // leaving a trailing "+ " when modifiers are held.
            if ((e.KeyValue >= 33 && e.KeyValue <= 40) || (e.KeyValue >= 65 && e.KeyValue <= 90) || (e.KeyValue >= 112 && e.KeyValue <= 123))
            {
                hotkeyName.Append(e.KeyCode);
            }
            else if (e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                // Digit keys are named D0–D9 in the Keys enum, so Substring(1) turns "D5" into
                // "5".
                hotkeyName.Append(e.KeyCode.ToString().Substring(1));
            }
            // The text is written to ActiveControl and cast to TextBox, so this handler assumes
            // the hotkey box has focus. The caret is moved to the end of the new text.
            this.ActiveControl.Text = "";
            this.ActiveControl.Text = hotkeyName.ToString();
            ((TextBox)this.ActiveControl).SelectionStart = hotkeyName.ToString().Length;
        }

        /// <summary>
        /// After key release, rejects text that ends in "+" (modifiers pressed with no main key,
        /// e.g. "Ctrl +" after trimming) or that contains "|", and clears the box.
        /// </summary>
        private void hotkeyCutSongTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            string str = this.ActiveControl.Text.TrimEnd();
            int len = str.Length;
            if (len >= 1)
            {
                if (str.Substring(str.Length - 1) == "+" || str.IndexOf("|") >= 0)
                {
                    MessageBox.Show(Common.TEXT("输入无效, 请重新输入(无法单独设置Ctrl、Alt、Shift、ESC、等组合键)"), Common.TEXT("设置快捷键"));
                    this.ActiveControl.Text = "";
                }
            }
        }

        /// <summary>
        /// Has no body, so text written by the KeyDown and KeyUp handlers triggers nothing further
        /// here.
        /// </summary>
        private void hotkeyCutSongTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void isUnicoideCheckbox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cutmodePayGiftCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cutmodePayGiftPriceTextBox_VisibleChanged(object sender, EventArgs e)
        {
            
        }
    }
}
