/*
 * Handles ConvertToOld's sibling handlers on ConsoleForm: restoring default options, saving each
 * option as it changes, capturing a hotkey, importing local audio files into the idle list,
 * loading banner images on a background thread and converting a CalabashConvertTools.DanmuItem
 * into a Platforms.DanmuItem. Nearly every handler calls initIni and then Common.SaveIniToForm
 * with only the controls it changed, so stored settings follow the form one control at a time.
 * Dependent text boxes and radio buttons take their Enabled state from check boxes, and those
 * states are recomputed whenever a check box changes. The banner path runs in a BackgroundWorker
 * and reaches the form only through refreshAdvPictureBox, which marshals back to the UI thread.
 */
using Danmu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        /// <summary>
        /// reverseToolStripButton_Click:恢复默认设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reverseToolStripButton_Click(object sender, EventArgs e)
        {
            //2019-12-26:reverseToolStripButton_Click-恢复默认设置
            setDefaultSettingFont();
            //点歌权限
            orderlimitAnybodyCheckBox.Checked = true;
            orderlimitPayGiftCheckBox.Checked = false;
            orderlimitFreeGiftCheckBox.Checked = false;
            // The defaults let anyone order, so both gift conditions start unchecked, but their
            // thresholds still get values (2 and 200) for when a user turns them on.
            orderlimitPayGiftPriceTextBox.Text = Common.TEXT("2");
            orderlimitFreeGiftPriceTextBox.Text = Common.TEXT("200");
            //冷却设置
            coldSameUserCheckBox.Checked = true;
            // Both cooldown rules start enabled: 60 in the same-user seconds box and 6 in the
            // song-length minutes box.
            coldSameUserSecondTextBox.Text = Common.TEXT("60");
            coldSongLengthCheckBox.Checked = true;
            coldSongLengthMinuteTextBox.Text = Common.TEXT("6");
            //优先权
            priormodeRMCheckBox.Checked = true;
            priormodePayGiftCheckBox.Checked = true;
            priormodeFreeGiftCheckBox.Checked = true;
            // Priority and cut share the same default thresholds, 5 and 500, and all three of
            // their check boxes start checked.
            priormodePayGiftPriceTextBox.Text = Common.TEXT("5");
            priormodeFreeGiftPriceTextBox.Text = Common.TEXT("500");
            //切歌权限
            cutmodeRMCheckBox.Checked = true;
            cutmodePayGiftCheckBox.Checked = true;
            cutmodeFreeGiftCheckBox.Checked = true;
            cutmodePayGiftPriceTextBox.Text = Common.TEXT("5");
            cutmodeFreeGiftPriceTextBox.Text = Common.TEXT("500");
            //OBS显示
            obsShowPlayingInfoCheckBox.Checked = true;
            obsShowProgressCheckBox.Checked = true;
            obsShowSysInfoCheckBox.Checked = true;
            obsShowOrderUserCheckBox.Checked = true;
            obsShowLyricCheckBox.Checked = true;
            obsShowPlaylistCheckBox.Checked = true;
            obsShowGrammarCheckBox.Checked = false;
            // The default source is picked by checking this radio button; the other source buttons
            // are listed in the save call below so their unchecked state is stored too.
            neteaseSourceRadioButton.Checked = true;
            //空闲列表
            idlelistEnabledCheckBox.Checked = true;
            idlelistCutCheckBox.Checked = true;
            idlelistRandomRadioButton.Checked = true;
            //黑名单模式
            blacklistExactRadioButton.Checked = true;
            //语法设置
            grammarOrderTextBox.Text = Common.TEXT("点歌");
            grammarCutTextBox.Text = Common.TEXT("切歌");
            grammarPriorTextBox.Text = Common.TEXT("优先");
            // setting receives the same three keywords directly, so it matches the text boxes once
            // the reset finishes.
            setting.priorSongKey = Common.TEXT("优先");
            setting.cutSongKey = Common.TEXT("切歌");
            setting.orderSongKey = Common.TEXT("点歌");
            grammarSplitCheckBox.Checked = false;
            grammarSplitTextBox.Text = "";
            // With the split box unchecked and its text cleared, getSplitKeys falls back to its
            // built-in separators.
            setting.splitKey = "";
            //2019-12-29:高级显示-基础显示-重置
            obsShowBasicRadioButton.Checked = true;
            // The default template has five lines joined by Environment.NewLine, and each $name$
            // token is a placeholder inside the template text.
            obsShowAdvanceRichTextBox.Text = Common.TEXT("正在播放：$title$ - $artists$($played$ / $total$)")
                + System.Environment.NewLine
                + Common.TEXT("点播用户：$order$")
                + System.Environment.NewLine
                + Common.TEXT("$lyric$")
                + System.Environment.NewLine
                + Common.TEXT("下一首：$n_order$:$n_title$-$n_artists$(点播列表还有$count$首)")
                + System.Environment.NewLine
                + Common.TEXT("$sys_info$");
            obsShowAdvanceTitleMaxCheckBox.Checked = false;
            obsShowAdvanceTitleMaxTextBox.Text = Common.TEXT("30");
            obsShowAdvanceArtistsMaxCheckBox.Checked = false;
            obsShowAdvanceArtistsMaxTextBox.Text = Common.TEXT("10");
            obsShowAdvanceOverlengthOmitRadioButton.Checked = true;
            obsShowAdvanceLyricMaxTextBox.Text = Common.TEXT("30");
            obsShowAdvanceInfoMaxCheckBox.Checked = true;
            obsShowAdvanceInfoMaxTextBox.Text = Common.TEXT("30");
            obsShowAdvanceLyricMaxTextBox.Text = Common.TEXT("1");
            obsShowAdvanceLyricMaxCheckBox.Checked = false;
            obsShowAdvanceLyricMaxWordsTextBox.Text = Common.TEXT("30");
            // Calling the basic-mode click handler directly shows the basic panel, hides the
            // advanced one and saves both mode radio buttons, matching the Checked value set just
            // above.
            obsShowBasicRadioButton_Click(null, null);
            obsShowAdvanceNoOrderCheckBox.Checked = false;
            obsShowAdvanceNoOrderTextBox.Text = Common.TEXT("无人点歌, 下一首播放空闲列表");
            // These Enabled updates come after every check box has its default, because each box's
            // Enabled copies its check box's Checked value.
            obsShowAdvanceTitleMaxTextBox.Enabled = obsShowAdvanceTitleMaxCheckBox.Checked;
            obsShowAdvanceArtistsMaxTextBox.Enabled = obsShowAdvanceArtistsMaxCheckBox.Checked;
            obsShowAdvanceInfoMaxTextBox.Enabled = obsShowAdvanceInfoMaxCheckBox.Checked;
            obsShowAdvanceLyricMaxWordsTextBox.Enabled = obsShowAdvanceLyricMaxCheckBox.Checked;
            // With the defaults, the title, artists and lyric limits are off but the info limit is
            // on, so the overflow radio buttons end up enabled.
            refreshObsShowAdvanceOverlengthRadioButtonEnabled();
            // The no-order box starts unchecked, so its text box is disabled here.
            refreshObsShowAdvanceNoOrderTextBoxEnabled();
            //拒绝设置
            orderMaxTextBox.Text = Common.TEXT("100");
            orderMaxCheckBox.Checked = false;
            queryBalanceCheckBox.Checked = false;
            onlyIdlelistCheckBox.Checked = false;
            //2019-09-12:ini内容写入界面
            initIni();
            // Once every control holds its default, the whole set is saved in one call. Both
            // buttons of each radio group are listed so the unchecked partner is stored too, and
            // the list ends with the three colour panels.
            Common.SaveIniToForm(
                orderlimitAnybodyCheckBox,
                orderlimitPayGiftCheckBox,
                orderlimitFreeGiftCheckBox,
                orderlimitPayGiftPriceTextBox,
                orderlimitFreeGiftPriceTextBox,
                coldSameUserCheckBox,
                coldSameUserSecondTextBox,
                coldSameUserSecondTextBox,
                coldSongLengthCheckBox,
                coldSongLengthMinuteTextBox,
                priormodeRMCheckBox,
                priormodePayGiftCheckBox,
                priormodeFreeGiftCheckBox,
                priormodePayGiftPriceTextBox,
                priormodeFreeGiftPriceTextBox,
                cutmodeRMCheckBox,
                cutmodePayGiftCheckBox,
                cutmodeFreeGiftCheckBox,
                cutmodePayGiftPriceTextBox,
                cutmodeFreeGiftPriceTextBox,
                obsShowPlayingInfoCheckBox,
                obsShowProgressCheckBox,
                obsShowSysInfoCheckBox,
                obsShowOrderUserCheckBox,
                obsShowLyricCheckBox,
                obsShowPlaylistCheckBox,
                obsShowGrammarCheckBox,
                idlelistEnabledCheckBox,
                idlelistCutCheckBox,
                idlelistRandomRadioButton,
                blacklistExactRadioButton,
                blacklistFuzzyRadioButton,
                grammarOrderTextBox,
                grammarCutTextBox,
                grammarPriorTextBox,
                grammarSplitCheckBox,
                grammarSplitTextBox,
                obsShowAdvanceNoOrderCheckBox,
                obsShowAdvanceNoOrderTextBox,
                obsShowBasicRadioButton,
                obsShowAdvanceRadioButton,
                obsShowAdvanceRichTextBox,
                obsShowAdvanceTitleMaxCheckBox,
                obsShowAdvanceTitleMaxTextBox,
                obsShowAdvanceArtistsMaxCheckBox,
                obsShowAdvanceArtistsMaxTextBox,
                obsShowAdvanceOverlengthOmitRadioButton,
                obsShowAdvanceOverlengthNewLineRadioButton,
                obsShowAdvanceLyricMaxTextBox,
                obsShowAdvanceInfoMaxCheckBox,
                obsShowAdvanceInfoMaxTextBox,
                obsShowAdvanceLyricMaxTextBox,
                obsShowAdvanceLyricMaxCheckBox,
                neteaseSourceRadioButton,
                qqSourceRadioButton,
                kugouSourceRadioButton,
                orderMaxCheckBox,
                orderMaxTextBox,
                queryBalanceCheckBox,
                onlyIdlelistCheckBox,
                foreColorPanel, backgroundPanel, outlineColorPanel
                );
            MessageBox.Show(Common.TEXT("恢复默认设置成功"));
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            //直接关闭程序
            sysCloseButton_Click(null, null);
        }

        /// <summary>
        /// 虚拟点歌
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showGiftstatButton_Click(object sender, EventArgs e)
        {
            // One GiftStatForm is kept in giftstatForm and reused across clicks; the else branch
            // creates it on the first click.
            if (giftstatForm != null)
            {
                //2019-11-29:显示虚拟点歌
                giftstatForm.Show();
                // Setting Normal restores the window if it was minimized before it is raised.
                giftstatForm.WindowState = FormWindowState.Normal;
                // Turning TopMost on and then straight off brings the existing window in front of
                // others without leaving it pinned on top.
                giftstatForm.TopMost = true;
                giftstatForm.TopMost = false;
            }
            else
            {
                //2019-11-29:显示虚拟点歌
                giftstatForm = new GiftStatForm();
                giftstatForm.Show();
            }
        }

        /// <summary>
        /// 点击自动启动虚拟点歌
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void autoStartGiftstatCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the auto-start check box is saved here; other settings are left untouched.
                initIni();
                Common.SaveIniToForm(
                        autoStartGiftstatCheckBox
                       );
            }
            catch (Exception ex)
            {
                // Outside debug mode the exception is swallowed, and the user gets no message.
                if (isDebug) Common.showError(ex);
            }
        }

        //黑名单快捷键
        private void hotkeyBlacklistButton_Click(object sender, EventArgs e)
        {
            // The button toggles between edit and confirm. While the text box is enabled, a click
            // saves the typed hotkey, passes it on with sendSetting2C and relabels the button for
            // the next edit. While it is disabled, a click only relabels the button. In both cases
            // the last line flips Enabled.
            if (hotkeyBlacklistTextBox.Enabled)
            {
                string whitelistKey = hotkeyBlacklistTextBox.Text.Trim();
                //设置快捷键
                initIni();
                Common.SaveIniToForm(hotkeyBlacklistTextBox);
                // sendSetting2C comes after the save, so the hotkey is stored before it is passed
                // on.
                sendSetting2C();
                hotkeyBlacklistButton.Text = Common.TEXT("修改");
            }
            else
            {
                hotkeyBlacklistButton.Text = Common.TEXT("确定");
            }
            hotkeyBlacklistTextBox.Enabled = !hotkeyBlacklistTextBox.Enabled;
        }

        //黑名单快捷键删除
        private void hotkeyBlacklistDeleteButton_Click(object sender, EventArgs e)
        {
            //设置快捷键
            hotkeyBlacklistTextBox.Text = "";
            // Clearing the text before saving stores an empty hotkey, which sendSetting2C then
            // passes on. The text box's enabled state and the button label are not changed.
            initIni();
            Common.SaveIniToForm(hotkeyBlacklistTextBox);
            sendSetting2C();
        }

        /// <summary>
        /// Runs after KeyDown has rebuilt the text and rejects a combination made only of
        /// modifiers. Pressing Ctrl alone gives "Ctrl + ", which TrimEnd turns into "Ctrl +"; that
        /// ends in "+", so the box is cleared. Text containing "|" is rejected as well.
        /// </summary>
        private void hotkeyBlacklistTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // ActiveControl is read rather than sender, so the handler relies on the hotkey box
            // still having focus when the key is released.
            string s = this.ActiveControl.Text.TrimEnd();
            int length = s.Length;
            // The length check lets empty text through and keeps Substring from running on an
            // empty string.
            if (length >= 1 && (s.Substring(
                 s.Length - 1
                ) == "+" || s.IndexOf("|") >= 0))
            {
                MessageBox.Show(Common.TEXT("输入无效, 请重新输入(无法单独设置Ctrl、Alt、Shift、ESC、等组合键)"), Common.TEXT("设置快捷键"));
                this.ActiveControl.Text = "";
                return;
            }
        }

        private void hotkeyBlacklistTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The text is rebuilt from scratch on every key press, with modifiers always in the
            // order Ctrl, Shift, Alt, followed by at most one key name.
            StringBuilder hotkeyName = new StringBuilder();
            //1         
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
            //2
            if ((e.KeyValue >= 33 && e.KeyValue <= 40)
                || (e.KeyValue >= 65 && e.KeyValue <= 90)
                || (e.KeyValue >= 112 && e.KeyValue <= 123))
            {
                //如果输入：Home PageUp PageDown End 方向键(上下左右)
                //如果输入字母：A-Z
                //如果输入F1-F12
                //获取 键值，实际对应 Keys 枚举值
                //输出模拟为枚举值
                hotkeyName.Append(e.KeyCode);
            }
            else if (e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                //如果输入0-9之间的
                //输出模拟为数字文本
                hotkeyName.Append(e.KeyCode.ToString().Substring(1));
            }
            // A key outside every range adds nothing, so Alt+Esc leaves only "Alt + ", which the
            // KeyUp handler then rejects. The caret is then placed at the end of the new text.
            this.ActiveControl.Text = "";
            this.ActiveControl.Text = hotkeyName.ToString();
            ((TextBox)this.ActiveControl).SelectionStart = hotkeyName.ToString().Length;

        }

        /// <summary>
        /// getSplitKeys:获取分隔命令用的分隔符(没有指定)
        /// </summary>
        /// <returns></returns>
        public string[] getSplitKeys()
        {
            // With the box checked, the typed separator is returned untrimmed as the only entry;
            // checked but blank returns an empty string and a space. Unchecked returns an ASCII
            // comma, a full-width comma and a space.
            if (grammarSplitCheckBox.Checked)
            {
                if (string.IsNullOrEmpty(grammarSplitTextBox.Text))
                {
                    return new string[] { "", " " };
                }
                else
                {
                    return new string[] { grammarSplitTextBox.Text };
                }
            }
            else
            {
                return new string[] { ",", "，", " " };
            }
        }

        //点击页面弹出教程
        private void obsShowAdvanceTipButton_Click(object sender, EventArgs e)
        {
            //定义页面
            dlg = new OBSShowTipDialog();
            // Each click creates a new modeless dialog and stores it in dlg. The TopMost
            // on-then-off step brings it to the front without keeping it on top.
            dlg.Activate();
            dlg.Show();
            dlg.TopMost = true;
            dlg.TopMost = false;
        }

        //obsShowBasicRadioButton_Click:2019-12-29:设置显示方式(基础显示)
        private void obsShowBasicRadioButton_Click(object sender, EventArgs e)
        {
            //界面切换
            obsShowBasicPanel.Visible = true;
            // Only one of the two panels is visible at a time. Both mode radio buttons are saved
            // together so the stored pair always agrees.
            obsShowAdvancePanel.Visible = false;
            //设置显示方式
            initIni();
            Common.SaveIniToForm(obsShowBasicRadioButton, obsShowAdvanceRadioButton);
        }

        //obsShowAdvanceRadioButton_Click:2019-12-29:设置显示方式(高级显示)
        private void obsShowAdvanceRadioButton_Click(object sender, EventArgs e)
        {
            //界面切换
            obsShowBasicPanel.Visible = false;
            // This mirrors the basic-mode handler: the panels are swapped the other way, and the
            // same pair of radio buttons is saved.
            obsShowAdvancePanel.Visible = true;
            //设置显示方式
            initIni();
            Common.SaveIniToForm(obsShowBasicRadioButton, obsShowAdvanceRadioButton);
        }

        //2019-12-30:编辑模板
        private void obsShowAdvanceRichTextBox_TextChanged(object sender, EventArgs e)
        {
            // Tag is set to the current template text, and the template is saved on every text
            // change, so each keystroke writes it to storage.
            obsShowAdvanceRichTextBox.Tag = obsShowAdvanceRichTextBox.Text;
            initIni();
            Common.SaveIniToForm(obsShowAdvanceRichTextBox);
        }

        //obsShowAdvanceTitleMaxCheckBox_Click:歌名限制有效
        private void obsShowAdvanceTitleMaxCheckBox_Click(object sender, EventArgs e)
        {
            // Each limit check box drives its own text box, and the overflow radio buttons are
            // recomputed because they depend on whether any limit is on.
            obsShowAdvanceTitleMaxTextBox.Enabled = obsShowAdvanceTitleMaxCheckBox.Checked;
            refreshObsShowAdvanceOverlengthRadioButtonEnabled();
            initIni();
            Common.SaveIniToForm(obsShowAdvanceTitleMaxCheckBox);
        }

        private void obsShowAdvanceArtistsMaxCheckBox_Click(object sender, EventArgs e)
        {
            // Same pattern as the title limit: the artists text box follows the check box before
            // the check box is saved.
            obsShowAdvanceArtistsMaxTextBox.Enabled = obsShowAdvanceArtistsMaxCheckBox.Checked;
            refreshObsShowAdvanceOverlengthRadioButtonEnabled();
            initIni();
            Common.SaveIniToForm(obsShowAdvanceArtistsMaxCheckBox);
        }

        private void obsShowAdvanceInfoMaxCheckBox_Click(object sender, EventArgs e)
        {
            // Same pattern for the info limit; this is the only limit checked by default.
            obsShowAdvanceInfoMaxTextBox.Enabled = obsShowAdvanceInfoMaxCheckBox.Checked;
            refreshObsShowAdvanceOverlengthRadioButtonEnabled();
            initIni();
            Common.SaveIniToForm(obsShowAdvanceInfoMaxCheckBox);
        }

        /// <summary>
        /// The limit text boxes are saved on every keystroke without checking that the text is a
        /// number.
        /// </summary>
        private void obsShowAdvanceTitleMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceTitleMaxTextBox);
        }

        private void obsShowAdvanceArtistsMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceArtistsMaxTextBox);
        }

        private void obsShowAdvanceInfoMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceInfoMaxTextBox);
        }

        /// <summary>
        /// Either overflow radio handler saves both buttons, so the stored choice stays consistent
        /// whichever one was clicked.
        /// </summary>
        private void obsShowAdvanceOverlengthOmitRadioButton_Click(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceOverlengthOmitRadioButton, obsShowAdvanceOverlengthNewLineRadioButton);
        }

        private void obsShowAdvanceOverlengthNewLineRadioButton_Click(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(
                    obsShowAdvanceOverlengthOmitRadioButton,
                    obsShowAdvanceOverlengthNewLineRadioButton
                   );
        }

        private void obsShowAdvanceLyricMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceLyricMaxTextBox);
        }

        private void obsShowAdvanceLyricMaxCheckBox_Click(object sender, EventArgs e)
        {
            // The lyric check box enables obsShowAdvanceLyricMaxWordsTextBox, not
            // obsShowAdvanceLyricMaxTextBox.
            obsShowAdvanceLyricMaxWordsTextBox.Enabled = obsShowAdvanceLyricMaxCheckBox.Checked;
            refreshObsShowAdvanceOverlengthRadioButtonEnabled();
            initIni();
            Common.SaveIniToForm(obsShowAdvanceLyricMaxCheckBox);
        }

        /// <summary>
        /// This handler saves obsShowAdvanceLyricMaxWordsTextBox; obsShowAdvanceLyricMaxTextBox is
        /// saved by the handler further up.
        /// </summary>
        private void obsShowAdvancedLyricMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceLyricMaxWordsTextBox);
        }

        //2019-12-31:没有人点歌时
        private void obsShowAdvanceNoOrderCheckBox_Click(object sender, EventArgs e)
        {
            // The text box's Enabled state is refreshed before the check box is saved, so the form
            // is consistent even if the save throws.
            refreshObsShowAdvanceNoOrderTextBoxEnabled();
            initIni();
            Common.SaveIniToForm(obsShowAdvanceNoOrderCheckBox);
        }

        /// <summary>
        /// Shared by the reset handler and the check box click, so the no-order text box is
        /// editable only while its check box is checked.
        /// </summary>
        private void refreshObsShowAdvanceNoOrderTextBoxEnabled()
        {
            obsShowAdvanceNoOrderTextBox.Enabled = obsShowAdvanceNoOrderCheckBox.Checked;
        }

        //2019-12-31:2019-12-27
        private void obsShowAdvanceNoOrderTextBox_TextChanged(object sender, EventArgs e)
        {
            initIni();
            Common.SaveIniToForm(obsShowAdvanceNoOrderTextBox);
        }

        //导入音乐到空闲列表里面
        //2020-01-14:添加拖入导入空闲列表
        private bool addLocalMusic2Idlelist(string fullname)
        {
            // Returns true only after the item has been pushed to the idle list. Every failure
            // shows a message box naming the file and returns false.
            try
            {
                if (!File.Exists(fullname))
                {
                    MessageBox.Show(Common.TEXT("导入失败, 文件不存在: ") + fullname);
                    return false;
                }
                // TagLib reads the tags and properties used below; the null check and the catch
                // block both lead to a failure message.
                TagLib.File file = TagLib.File.Create(fullname);
                if (file == null)
                {
                    MessageBox.Show(Common.TEXT("导入失败, 文件类型不支持: ") + fullname);
                    return false;
                }
                //http://taglib-sharp.github.io/api/TagLib.File.Properties.html
                string musicTitle = "";
                // The title starts as the file name without its extension, so "Track 01.mp3" gives
                // "Track 01". A name with no "." makes LastIndexOf return -1, Substring throws,
                // and the catch block reports it.
                if (string.IsNullOrEmpty(musicTitle))
                {
                    musicTitle = Path.GetFileName(file.Name);
                    //过滤.mp3 .wma
                    musicTitle = musicTitle.Substring(0, musicTitle.LastIndexOf(Common.TEXT(".")));
                };
                string albumArtist = "";//专辑艺术家
                // Album artists are joined with ", ", so ["A", "B"] becomes "A, B".
                foreach (string item in file.Tag.AlbumArtists)//专辑艺术家
                {
                    if (string.IsNullOrEmpty(albumArtist))
                    {
                        albumArtist += item;
                    }
                    else
                    {
                        albumArtist += Common.TEXT(", ") + item;
                    }
                }
                // A non-empty tag title replaces the file-name title, and the first performer
                // replaces the joined album artists. The album-artist string is kept only when the
                // file lists no performers.
                if (!string.IsNullOrEmpty(file.Tag.Title))
                {
                    musicTitle = file.Tag.Title;
                }
                if (file.Tag.Artists.Length > 0)
                {
                    albumArtist = file.Tag.Artists[0];
                }
                string userName = Common.TEXT("主播");
                //歌曲是否在黑名单里面
                if (musicSystem.playlist.isExistAtBlacklist(
                    musicTitle, albumArtist, ((RadioButton)this.blacklistExactRadioButton).Checked
                    ))
                {
                    MessageBox.Show(Common.TEXT("导入失败, 黑名单歌曲: ") + fullname);
                    return false;
                }
                //加入空闲列表
                MusicProtocol.PlayItem item1 = new MusicProtocol.PlayItem(musicTitle, albumArtist, userName, true);
                // The song is built with placeholder id "0", empty md5 and empty duration; only
                // the title, size, artists, album and the path in songSavedNameInFilesystem come from the file.
                item1.downloadProgress = 100;
                //2. 构造播放项
                string id = Common.TEXT("0");
                int size = (int)file.Length;
                string md5 = "";
                string duration = "";
                List<MusicProtocol.Artist> artists = new List<MusicProtocol.Artist>();
                // Each non-empty performer becomes an Artist with id "0"; empty entries are
                // skipped.
                foreach (string artistStr in file.Tag.Artists)
                {
                    if (!string.IsNullOrEmpty(artistStr))
                    {
                        artists.Add(new MusicProtocol.Artist(
                            MusicProtocol.MusicPlatforms.Kugou, Common.TEXT("0"), artistStr));
                    }
                };
                MusicProtocol.Album album = new MusicProtocol.Album(
                    MusicProtocol.MusicPlatforms.Kugou, Common.TEXT("0"), file.Tag.Album, -1, -1, 0);
                MusicProtocol.Song song = new MusicProtocol.Song(
                    MusicProtocol.MusicPlatforms.Kugou, id, musicTitle, size, md5, duration, artists, album);
                item1.songFullMsg = song;
                // After construction the platform is changed to Local and the full path is stored,
                // so the song record points at the file on disk.
                item1.songFullMsg.musicPlatform = MusicProtocol.MusicPlatforms.Local;
                item1.songFullMsg.songSavedNameInFilesystem = fullname;
                item1.songFullMsg.fType = Common.TEXT("lyric");
                item1.songType = file.MimeType;
                // The list view is refreshed right after the push so the new entry shows up at
                // once.
                musicSystem.playlist.pushIdlelist(item1);
                refershIdlelistListView();
            }
            catch (Exception ex)
            {
                // Any exception, including an unsupported type thrown by TagLib.File.Create, shows
                // a message and ends as false.
                MessageBox.Show(Common.TEXT("导入失败: ") + fullname + System.Environment.NewLine + ex.Message);
                return false;
            }
            return true;
        }

        //导入音乐按钮
        private void importLocalButton_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so the mp3 filter is preselected. Multiselect lets
                // several files be imported in one go.
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = "mp3 files (*.mp3)|*.mp3|All files (*.*)|*.*";
                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;
                fileDialog.Multiselect = true;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (string f in fileDialog.FileNames)
                    {
                        // The return value is ignored. Each failing file shows its own message
                        // inside addLocalMusic2Idlelist, and the loop goes on to the next file.
                        addLocalMusic2Idlelist(f);
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }

        /// <summary>
        /// refreshObsShowAdvanceOverlengthRadioButtonEnabled:是否截取模板的字符
        /// </summary>
        private void refreshObsShowAdvanceOverlengthRadioButtonEnabled()
        {
            // The omit and new-line choices matter only when at least one of the four length
            // limits is checked, so both buttons are enabled or disabled together.
            if (obsShowAdvanceTitleMaxCheckBox.Checked
               || obsShowAdvanceArtistsMaxCheckBox.Checked
               || obsShowAdvanceInfoMaxCheckBox.Checked
               || obsShowAdvanceLyricMaxCheckBox.Checked)
            {
                obsShowAdvanceOverlengthOmitRadioButton.Enabled = true;
                obsShowAdvanceOverlengthNewLineRadioButton.Enabled = true;
            }
            else
            {
                obsShowAdvanceOverlengthOmitRadioButton.Enabled = false;
                obsShowAdvanceOverlengthNewLineRadioButton.Enabled = false;
            }
        }

        /// <summary>
        /// queryBalanceCheckBox_Click:是否查询余额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void queryBalanceCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Same save pattern as the other option check boxes; errors show only in debug
                // mode.
                initIni();
                Common.SaveIniToForm(
                        queryBalanceCheckBox
                       );
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }

        //2020-04-05:onlyIdlelistCheckBox_Click:只播放空闲列表
        private void onlyIdlelistCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves only the idle-list-only check box, with the same debug-only error display.
                initIni();
                Common.SaveIniToForm(
                        onlyIdlelistCheckBox
                       );
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }

        //2019-12-31:拒绝设置
        private void orderMaxCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // The maximum-order check box and its text box are saved separately, each when it
                // changes.
                initIni();
                Common.SaveIniToForm(
                        orderMaxCheckBox
                       );
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }
        private void orderMaxTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Like the other text boxes, this one is saved on every keystroke without checking
                // its number.
                initIni();
                Common.SaveIniToForm(
                        orderMaxTextBox
                       );
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }
        //2020-07-19:Adv
        public void LoadAdv()
        {
            //软件启动时更新广告
            BackgroundWorker bgworker = new BackgroundWorker();
            // Loading runs in DoWork on a worker thread, so the server request does not block the
            // UI. advModel is created only on the first call and reused afterwards, which keeps
            // its three picture boxes and its query address fixed.
            bgworker.DoWork += new DoWorkEventHandler((object e1, DoWorkEventArgs v1) =>
            {
                //1. 判断模型是否为空
                if (advModel == null)
                {
                    advModel = new GalriVia.Adv.AdvModel();
                    //1.1 广告栏
                    advModel.pictureBoxes.Add(this.advPictureBox1);
                    advModel.pictureBoxes.Add(this.advPictureBox2);
                    advModel.pictureBoxes.Add(this.advPictureBox3);
                    //1.2 请求URL
                    advModel.queryUrl = "http://adv.bannerhost.example/adv/pluginbanner/query.php?k=music"
                        + "&p=" + platformIndex + "&g=" + check.getGuid();
                }
                //2. 加载模型成功
                bool ret = advModel.LoadServerModel();
                // If the server model fails to load, the worker ends quietly and the picture boxes
                // stay as they were.
                if (!ret) return;//加载广告失败
                //3. 根据广告模型组建OBSUI界面
                advModel.ShowInWinForm(refreshAdvPictureBox, advModel.serverModel.isPlay);
            });
            // RunWorkerAsync returns at once; results reach the form only through the
            // refreshAdvPictureBox callback.
            bgworker.RunWorkerAsync();
        }
        //2020-07-19:Adv
        private void refreshAdvPictureBox(PictureBox pictureBox, string address, string text, string url)
        {
            // A null picture box is skipped without any error.
            if (pictureBox == null) return;
            // May be called from the worker thread. When InvokeRequired is true, it calls itself
            // again through Invoke on the control's thread with the same arguments, and the first
            // branch starts an asynchronous image load that does not block.
            try
            {
                //主界面控件
                if (pictureBox.InvokeRequired == false)
                {
                    //加载图片
                    pictureBox.LoadAsync(address);
                    //处理等待时间
                    pictureBox.WaitOnLoad = false;
                    //鼠标焦点变化
                    pictureBox.Cursor = Cursors.Hand;
                    //点击浏览器地址
                    if (pictureBox.Tag == null) pictureBox.Click += (o, a) => GalriVia.Contact.OpenSiteByDefaultBrowser(pictureBox.Tag as string);
                    // The click handler above is added only while Tag is still null, which is the
                    // first time this box is filled. Because the lambda reads Tag when the box is
                    // clicked, setting Tag here redirects later clicks without adding more
                    // handlers.
                    pictureBox.Tag = url;
                    //提示内容
                    toolTip1.SetToolTip(pictureBox, text);
                }
                else//线程控件
                {
                    GalriVia.Adv.AdvModel.AdvPictureBoxDelegate del = new GalriVia.Adv.AdvModel.AdvPictureBoxDelegate(refreshAdvPictureBox);
                    // Invoke blocks the calling thread until the UI thread has finished the call.
                    pictureBox.Invoke(del, pictureBox, address, text, url);
                }
            }
            catch (Exception ex)
            {
                if (isDebug) Common.showError(ex);
            }
        }

        public void GenerateServerModel()
        {
        }

        //2020-07-19:是否启动服务器备份
        private void backupServerCheckBox_Click(object sender, EventArgs e)
        {
            //设置显示方式
            initIni();
            // Only the backup-server check box is saved; nothing else reacts to it in this
            // handler.
            Common.SaveIniToForm(backupServerCheckBox);
        }

        //转换为旧版弹幕命令(适应弹幕姬的Calabash.dll)
        private Platforms.DanmuItem ConvertToOld(CalabashConvertTools.DanmuItem newDanmu)
        {
            // The role starts at 观众 and is replaced by the member of the same name when a branch
            // matches; a role with no match stays 观众.
            Platforms.Base.RoleType role = Platforms.Base.RoleType.观众;
            ///////////////////////////////////////////////////////////////////////////////////////////
            //弹幕用户角色
            //define role BF:RoleType.MUSIC_USER    CONVERT:RoleType.User
            if (newDanmu.role == CalabashConvertTools.Base.RoleType.观众)
            {
                role = Platforms.Base.RoleType.观众;
            }
            //define role BF:RoleType.MUSIC_GUARDMASTER
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.特殊)
            {
                role = Platforms.Base.RoleType.特殊;
            }
            //define role BF:RoleType.MUSIC_MANAGER   CONVERT:RoleType.Housemaster
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.房管)
            {
                role = Platforms.Base.RoleType.房管;
            }
            //define role BF:RoleType.MUSIC_ANCHOR
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.主播)
            {
                role = Platforms.Base.RoleType.主播;
            }
            //define role BF:RoleType.MUSIC_CONTRIBUTOR_27 CONVERT:RoleType.Dayhelp
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.特殊)
            {
                role = Platforms.Base.RoleType.特殊;
            }
            //define role BF:RoleType.MUSIC_CONTRIBUTOR_72 CONVERT:RoleType.Weekhelp
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.特殊)
            {
                role = Platforms.Base.RoleType.特殊;
            }
            //define role BF:RoleType.MUSIC_CONTRIBUTOR_86 CONVERT:RoleType.Monthhelp
            else if (newDanmu.role == CalabashConvertTools.Base.RoleType.特殊)
            {
                role = Platforms.Base.RoleType.特殊;
            }
            ///////////////////////////////////////////////////////////////////////////////////////////
            Platforms.Base.ClientPlatformType clientType = Platforms.Base.ClientPlatformType.其他;
            CalabashConvertTools.Base.ClientPlatformType t = newDanmu.clientType;
            // Client types are mapped by matching names, and any unmatched type keeps the default
            // 其他.
            if (newDanmu.clientType == CalabashConvertTools.Base.ClientPlatformType.PC客户端)
            {
                clientType = Platforms.Base.ClientPlatformType.PC客户端;
            }
            else if (newDanmu.clientType == CalabashConvertTools.Base.ClientPlatformType.手机)
            {
                clientType = Platforms.Base.ClientPlatformType.手机;
            }
            else if (newDanmu.clientType == CalabashConvertTools.Base.ClientPlatformType.其他)
            {
                clientType = Platforms.Base.ClientPlatformType.其他;
            }
            else if (newDanmu.clientType == CalabashConvertTools.Base.ClientPlatformType.其他)
            {
                //CalabashConvertTools.Base.ClientPlatformType.Douyu:Platforms.Base.ClientPlatformType.MUSIC_CLIENTTYPE_Douyu
                clientType = Platforms.Base.ClientPlatformType.其他;
            }
            else if (newDanmu.clientType == CalabashConvertTools.Base.ClientPlatformType.其他)
            {
                //CalabashConvertTools.Base.ClientPlatformType.Huya:Platforms.Base.ClientPlatformType.MUSIC_CLIENTTYPE_Huya
                clientType = Platforms.Base.ClientPlatformType.其他;
            }
            // The constructor takes the source text, user, mapped client type, role and content.
            // The send time and the two grade fields are copied onto the result afterwards.
            Platforms.DanmuItem result = new Platforms.DanmuItem(
                newDanmu.ori,
                newDanmu.userName,
                newDanmu.userID,
                clientType,
                role,
                newDanmu.content
                );
            result.sendTime = newDanmu.sendTime;
            result.userGrade = newDanmu.userGrade;
            result.userGradeName = newDanmu.userGradeName;
            return result;
        }
    }
}
