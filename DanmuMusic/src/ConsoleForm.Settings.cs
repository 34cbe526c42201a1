/*
 * Backs the settings page of the console window and its tray icon. initIni creates the shared
 * Common.ini once, and almost every handler then passes its controls to Common.SaveIniToForm, so
 * each change is written out as it happens. At startup initControl reads the same INI back into
 * the controls with Common.LoadIniToForm, refills blank grammar keywords and copies them into the
 * shared setting object. Cache-folder helpers keep cacheFolderTextBox pointing at a usable folder
 * and create the cache and idle subfolders under it. Closing only hides the form until canClose is
 * set, and right-clicking a list row opens that list's context menu.
 */
using NAudio.Dmo;
using NAudio.Wave;
using System;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using MusicProtocol;
using Common = Danmu.Common;

namespace DanmuMusic
{
    //可视化界面
    public partial class ConsoleForm : Form
    {
        #region 设置界面
        //选择缓存目录
        private void cacheFolderButton_Click(object sender, EventArgs e)
        {
            // The dialog opens at the folder already in the textbox if it exists. Otherwise the
            // textbox is reset to the default folder, so an empty or stale path never reaches the
            // dialog.
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                string cacheFolder = cacheFolderTextBox.Text;
                if (!string.IsNullOrEmpty(cacheFolder) && System.IO.Directory.Exists(cacheFolder))
                {
                    dialog.SelectedPath = cacheFolder;
                }
                else
                {
                    setDefaultCacheFolderTextBox();
                    dialog.SelectedPath = cacheFolderTextBox.Text;
                }
                // When the default folder was chosen, it may not exist yet, so it is created here
                // so the dialog can open at it.
                if (!System.IO.Directory.Exists(dialog.SelectedPath))
                {
                    System.IO.Directory.CreateDirectory(dialog.SelectedPath);
                }
                // The dialog's return value is ignored and only SelectedPath is tested.
                // SelectedPath was preset to a non-empty path, so the branch below also runs after
                // Cancel, using that preset path.
                dialog.ShowDialog();
                if (dialog.SelectedPath != string.Empty)
                {
                    cacheFolderTextBox.Text = dialog.SelectedPath;
                    // Re-reads the path through getCachePath so any fallback to the default
                    // applies, makes sure the cache and idle subfolders exist, and then rebuilds
                    // the playlist for the new location.
                    initCache(getCachePath());
                    resetPlaylist();
                }
            }
            catch (Exception ex)
            {
                // Here errors are always shown, unlike most handlers in this form, which show them
                // only when isDebug is set.
                Common.showError(ex);
            }
        }

        //初始化缓存目录
        private void initCache(string cacheFolder)
        {
            // Creates the root folder and then its "cache" and "idle" subfolders, each only when
            // missing, so repeated calls change nothing. For a root of D:\Music it yields
            // D:\Music\cache and D:\Music\idle. Any failure is swallowed and is shown only when
            // isDebug is set.
            try
            {
                string cacheSubFolder = System.IO.Path.Combine(cacheFolder, Common.TEXT("cache"));
                string idleSubFolder = System.IO.Path.Combine(cacheFolder, Common.TEXT("idle"));
                //缓存目录是否存在
                if (!System.IO.Directory.Exists(cacheFolder))
                {
                    System.IO.Directory.CreateDirectory(cacheFolder);
                }
                //子目录是否存在
                if (!System.IO.Directory.Exists(cacheSubFolder))
                {
                    System.IO.Directory.CreateDirectory(cacheSubFolder);
                }
                //空闲的歌单
                if (!System.IO.Directory.Exists(idleSubFolder))
                {
                    System.IO.Directory.CreateDirectory(idleSubFolder);
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        /// <summary>
        /// Always returns a path and never an empty string. An empty or missing folder in the
        /// textbox is replaced by the default, and this overwrites what the user typed. The folder
        /// itself is not created here; initCache does that.
        /// </summary>
        public string getCachePath()
        {
            if (string.IsNullOrEmpty(cacheFolderTextBox.Text))
            {
                return setDefaultCacheFolderTextBox();
            }
            else
            {
                // A path that does not exist is dropped in favour of the default, not created.
                // Callers that need the user's own folder must create it before calling.
                if (!System.IO.Directory.Exists(cacheFolderTextBox.Text))
                {
                    setDefaultCacheFolderTextBox();
                }
                return cacheFolderTextBox.Text;
            }
        }

        /// <summary>
        /// The default is a DanmuMusicCache folder inside the user's Personal (Documents) folder.
        /// The method writes it into the textbox and returns the textbox text, so the caller and
        /// the control always agree.
        /// </summary>
        private string setDefaultCacheFolderTextBox()
        {
            cacheFolderTextBox.Text = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Common.TEXT("DanmuMusicCache"));
            return cacheFolderTextBox.Text;
        }

        //打开歌曲缓存目录
        private void cacheFolderOpenButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the raw textbox instead of getCachePath, so an empty value can be reported
                // to the user and not silently replaced.
                string cacheFolder = cacheFolderTextBox.Text;
                if (string.IsNullOrEmpty(cacheFolder))
                {
                    Common.showError(Common.TEXT("您设置的文件夹为空，请正确设置后重试"));
                    return;
                }
                else if (!System.IO.Directory.Exists(cacheFolder))
                {
                    // A missing folder falls back to the default path, but that default is not
                    // created here. Explorer is then launched with whatever path results.
                    cacheFolder = setDefaultCacheFolderTextBox();
                }
                // Starts Explorer with the folder as its argument, which opens a window on that
                // folder.
                Process.Start(Common.TEXT("explorer.exe "), cacheFolder);
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        //网易云音乐
        private void neteaseSourceRadioButton_Click(object sender, EventArgs e)
        {
            // Each of the three source radio handlers saves all three buttons together. This way
            // the INI always records which source is checked and that the other two are not.
            try
            {
                initIni();
                Common.SaveIniToForm(neteaseSourceRadioButton, qqSourceRadioButton, kugouSourceRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        //QQ音乐
        private void qqSourceRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(neteaseSourceRadioButton, qqSourceRadioButton, kugouSourceRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        //酷狗音乐
        private void kugouSourceRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(neteaseSourceRadioButton, qqSourceRadioButton, kugouSourceRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        #endregion
        //Form是否允许关闭
        public void ConsoleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // While canClose is false, closing is cancelled and the window is only hidden, so
                // the app keeps running and can be reopened from the tray icon.
                if (!canClose)
                {
                    e.Cancel = true;
                    //隐藏窗口
                    this.Hide();
                    return;
                }
                else
                {
                    e.Cancel = false;
                    // Once canClose is true, the close goes ahead and ExitSystem runs the app's
                    // shutdown.
                    ExitSystem();
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //打开窗口
        public void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Show alone would leave a minimized window minimized, so the window state is
                // restored to Normal after it.
                this.Show();
                //重置窗口大小
                resizeWindow();
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //重置窗口大小
        private void resizeWindow()
        {
            this.WindowState = FormWindowState.Normal;
        }
        //托盘处理
        private void mainNotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Both left and right single clicks open the tray menu at the cursor; other buttons do
            // nothing.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                mainContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
            }

        }
        //双击打开窗口
        private void mainNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Reuses the menu handler. The null arguments are harmless because that handler does
            // not read them.
            openToolStripMenuItem_Click(null, null);
        }

        //空闲歌单文件路径
        private string getIdlefilePath()
        {
            // This and the next three helpers join defaultSettingPath with a fixed file name.
            // getGiftStatPath is static, so the fields it uses must be static too and it can be
            // called without a form instance.
            return Path.Combine(defaultSettingPath, defaultIdlefileName);
        }

        //黑名单文件路径
        private string getBlackfilePath()
        {
            return Path.Combine(defaultSettingPath, defaultBlackName);
        }

        //配置文件路径
        private string getIniPath()
        {
            return Path.Combine(defaultSettingPath, defaultIniName);
        }

        //礼物统计文件路径
        public static string getGiftStatPath()
        {
            return Path.Combine(defaultSettingPath, defaultGiftStatFile);
        }

        //保存礼物统计
        public void saveGiftStat()
        {
            // Writes the gift statistics to their file first and then refreshes the statistics
            // window. Either step is skipped when its object is null, so this can be called before
            // the music system or that window exists.
            if (musicSystem != null)
            {
                musicSystem.saveGiftStat2File(getGiftStatPath(), false);
            }
            if (giftstatForm != null)
            {
                giftstatForm.refresh();
            }
        }

        //加载礼物统计
        private void loadGiftStat()
        {
            if (musicSystem != null)
            {
                // Loads statistics from the settings folder and the gift-stat file. It does
                // nothing until musicSystem has been created, so it must be called after that.
                musicSystem.loadGiftStat(defaultSettingPath, getGiftStatPath(), false);
            }
        }

        //配置设置
        private void initIni()
        {
            try
            {
                // Creates Common.ini lazily and only once. Every save handler calls this first, so
                // Common.ini is non-null before anything is written. If creation throws,
                // Common.ini stays null and the next call tries again.
                if (Common.ini == null)
                {
                    // The settings folder is created before Common.initIni runs, so that the INI
                    // file has a folder to live in.
                    if (!Directory.Exists(defaultSettingPath))
                    {
                        Directory.CreateDirectory(defaultSettingPath);
                    }
                    Common.initIni(defaultSettingPath, defaultIniName);
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //加载配置
        public void initControl()
        {
            try
            {
                // The stored values are loaded only when the INI file already exists. On first run
                // the controls keep their designer defaults and only Common.ini is prepared.
                if (System.IO.File.Exists(getIniPath()))
                {
                    initIni();
                    //控制台
                    Common.LoadIniToForm(
                        //语法解析
                        grammarSplitCheckBox, grammarSplitTextBox, autoStartGiftstatCheckBox, hotkeyBlacklistTextBox, hotkeyCutSongTextBox,
                        grammarOrderTextBox, grammarPriorTextBox, grammarCutTextBox, grabSongCheckBox, sysRoomIdTextBox, orderlimitAnybodyCheckBox, orderlimitRMFreeCheckBox,
                        orderlimitFreeGiftCheckBox, orderlimitPayGiftCheckBox, priormodeRMCheckBox, priormodeFreeGiftCheckBox, priormodePayGiftCheckBox,
                        cutmodeRMCheckBox, cutmodeFreeGiftCheckBox, cutmodePayGiftCheckBox, coldSameUserCheckBox, coldSongLengthCheckBox, orderlimitFreeGiftPriceTextBox,
                        orderlimitPayGiftPriceTextBox, priormodeFreeGiftPriceTextBox, priormodePayGiftPriceTextBox, cutmodeFreeGiftPriceTextBox, cutmodePayGiftPriceTextBox,
                        coldSameUserSecondTextBox, coldSongLengthMinuteTextBox,
                        //OBS显示与缓存文件夹
                        obsShowPlayingInfoCheckBox, obsShowProgressCheckBox, obsShowSysInfoCheckBox, obsShowOrderUserCheckBox, obsShowLyricCheckBox, obsShowPlaylistCheckBox, obsShowGrammarCheckBox, cacheFolderTextBox,
                        //空闲播放
                        idlelistEnabledCheckBox, idlelistCutCheckBox, idlelistSequenceRadioButton, idlelistRandomRadioButton,
                        //黑名单
                        blacklistExactRadioButton, blacklistFuzzyRadioButton,
                        //声卡收音和扬声器
                        comboBoxSoundDevice, comboBoxOutputDevice
                    );
                    //歌单设置
                    Common.LoadIniToForm(queryBalanceCheckBox, orderMaxCheckBox, orderMaxTextBox, backupServerCheckBox, onlyIdlelistCheckBox);
                    //语法配置需要检查空白
                    if (string.IsNullOrEmpty(grammarOrderTextBox.Text.Trim()))
                    {
                        // A keyword that is blank after trimming is restored to its built-in
                        // default, so the chat parser never gets an empty keyword.
                        grammarOrderTextBox.Text = Common.TEXT("点歌");
                    }
                    if (string.IsNullOrEmpty(grammarPriorTextBox.Text.Trim()))
                    {
                        grammarPriorTextBox.Text = Common.TEXT("优先");
                    }
                    if (string.IsNullOrEmpty(grammarCutTextBox.Text.Trim()))
                    {
                        grammarCutTextBox.Text = Common.TEXT("切歌");
                    }
                    // These copies in setting are what the rest of the program uses. They are set
                    // only here, so editing the grammar textboxes later does not update them
                    // through this method.
                    setting.priorSongKey = grammarPriorTextBox.Text;
                    setting.cutSongKey = grammarCutTextBox.Text;
                    setting.orderSongKey = grammarOrderTextBox.Text;
                    // The custom separator is used only when its checkbox is ticked. Otherwise a
                    // comma is used, so splitKey is never taken from a disabled textbox.
                    setting.splitKey = grammarSplitCheckBox.Checked ? grammarSplitTextBox.Text : Common.TEXT(",");
                    //语法配置需要检查可用状态
                    grammarSplitButton.Enabled = grammarSplitCheckBox.Checked;
                    // Pre-fills both add boxes with the order keyword followed by the first split
                    // key. For example, the keyword K with a comma separator gives "K,".
                    playlistAddTextBox.Text = grammarOrderTextBox.Text.Trim() + getSplitKeys()[0];
                    idlelistAddTextBox.Text = grammarOrderTextBox.Text.Trim() + getSplitKeys()[0];
                    //字体个性化
                    Common.LoadIniToForm(
                        fontButton, foreColorPanel, backgroundPanel, outlineColorPanel, sizeNumericUpDown, foreColorAplhaTextBox, backGroundAlphaTextBox,
                        isBCheckBox, isICheckBox, isUCheckBox, useOutLineCheckBox, outlineSizeValueNumericUpDown, outLineAlphaTextBox
                    );
                    //OBS显示详细
                    Common.LoadIniToForm(
                        obsShowAdvanceNoOrderCheckBox, obsShowAdvanceNoOrderTextBox, obsShowBasicRadioButton, obsShowAdvanceRadioButton, obsShowAdvanceRichTextBox, obsShowAdvanceTitleMaxCheckBox,
                        obsShowAdvanceTitleMaxTextBox, obsShowAdvanceArtistsMaxCheckBox, obsShowAdvanceArtistsMaxTextBox, obsShowAdvanceOverlengthOmitRadioButton,
                        obsShowAdvanceOverlengthNewLineRadioButton, obsShowAdvanceLyricMaxTextBox, obsShowAdvanceInfoMaxCheckBox, obsShowAdvanceInfoMaxTextBox,
                        obsShowAdvanceLyricMaxTextBox, obsShowAdvanceLyricMaxCheckBox, obsShowAdvanceLyricMaxWordsTextBox
                    );
                    // Each limit textbox can be edited only when its checkbox is ticked. The
                    // loaded checkbox states therefore decide which boxes are editable.
                    obsShowAdvanceTitleMaxTextBox.Enabled = obsShowAdvanceTitleMaxCheckBox.Checked;
                    obsShowAdvanceArtistsMaxTextBox.Enabled = obsShowAdvanceArtistsMaxCheckBox.Checked;
                    obsShowAdvanceInfoMaxTextBox.Enabled = obsShowAdvanceInfoMaxCheckBox.Checked;

                    obsShowAdvanceLyricMaxWordsTextBox.Enabled = obsShowAdvanceLyricMaxCheckBox.Checked;

                    refreshObsShowAdvanceOverlengthRadioButtonEnabled();
                    refreshObsShowAdvanceNoOrderTextBoxEnabled();

                    // Exactly one display panel is shown. If the INI leaves both format radios
                    // unchecked, the basic format is checked and shown, so the page is never
                    // blank.
                    if (obsShowBasicRadioButton.Checked)
                    {
                        //基础格式显示
                        obsShowBasicPanel.Visible = true;
                        obsShowAdvancePanel.Visible = false;
                    }
                    else if (obsShowAdvanceRadioButton.Checked)
                    {
                        //高级格式显示
                        obsShowBasicPanel.Visible = false;
                        obsShowAdvancePanel.Visible = true;
                    }
                    else
                    {
                        //默认基础格式显示
                        obsShowBasicRadioButton.Checked = true;
                        obsShowBasicPanel.Visible = true;
                        obsShowAdvancePanel.Visible = false;
                    }

                    //歌曲来源
                    Common.LoadIniToForm(
                        //网易
                        neteaseSourceRadioButton, qqSourceRadioButton, kugouSourceRadioButton
                        );
                }
                else
                {
                    initIni();
                }
                //歌单
                label22.Visible = false;
                // Items are appended, not replaced, so each call to initControl adds both entries
                // again.
                platformComboBox.Items.Add("网易云音乐-歌单号");
                platformComboBox.Items.Add("QQ音乐-歌单号");
                // Selects the first entry so the combo never starts without a selection.
                platformComboBox.SelectedIndex = 0;
                // The tray icon is turned on only after the settings are loaded. Together with
                // hiding on close, it is the way back to the window.
                mainNotifyIcon.Visible = true;
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        //设置默认字体
        private void setDefaultSettingFont()
        {
            // Puts the font styling controls back to fixed defaults: the fore, background and
            // outline colours, a size of 42, alphas of 100 and 0, no bold, italic or underline,
            // and a disabled outline of size 2 with alpha 100. Only the controls change; nothing
            // is written to the INI here.
            foreColorPanel.BackColor = System.Drawing.Color.FromArgb(255, 144, 0);
            backgroundPanel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            outlineColorPanel.BackColor = System.Drawing.Color.Gray;

            sizeNumericUpDown.Value = 42;
            foreColorAplhaTextBox.Text = Common.TEXT("100");
            backGroundAlphaTextBox.Text = Common.TEXT("0");

            isBCheckBox.Checked = false;
            isICheckBox.Checked = false;
            isUCheckBox.Checked = false;
            useOutLineCheckBox.Checked = false;
            outlineSizeValueNumericUpDown.Value = 2;
            outLineAlphaTextBox.Text = Common.TEXT("100");
        }

        //系统房间号
        private void sysRoomIdTextBox_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on every keystroke, so the room id is rewritten to the INI after
            // each edit, including partial values.
            try
            {
                initIni();
                //写入INI
                Common.SaveIniToForm(sysRoomIdTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //抢切
        //允许房间主播使用
        private void grabSongCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(grabSongCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        //点歌权限
        //谁都可以点
        private void orderlimitAnybodyCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // "Anybody" and the two gift requirements exclude each other. Ticking "anybody"
                // clears both gift boxes, and ticking either gift box clears "anybody".
                if (orderlimitAnybodyCheckBox.Checked)
                {
                    orderlimitFreeGiftCheckBox.Checked = false;
                    orderlimitPayGiftCheckBox.Checked = false;
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
            // All three boxes are saved because this click may have changed the other two. The
            // room-manager box is separate and is saved by its own handler.
            initIni();
            Common.SaveIniToForm(orderlimitAnybodyCheckBox, orderlimitFreeGiftCheckBox, orderlimitPayGiftCheckBox);
        }
        //房管免费可以点
        private void orderlimitRMFreeCheckBox_Click(object sender, EventArgs e)
        {
            // Saves only its own box, because room-manager access does not interact with the
            // anybody or gift choices.
            initIni();
            Common.SaveIniToForm(orderlimitRMFreeCheckBox);
        }
        //免费礼物
        private void orderlimitFreeGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                if (orderlimitFreeGiftCheckBox.Checked)
                {
                    // A gift requirement makes "anybody" meaningless, so it is unticked before the
                    // three boxes are saved together.
                    orderlimitAnybodyCheckBox.Checked = false;
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
                    initIni();
            Common.SaveIniToForm(orderlimitAnybodyCheckBox, orderlimitFreeGiftCheckBox, orderlimitPayGiftCheckBox);
        }
        //付费礼物
        private void orderlimitPayGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                if (orderlimitPayGiftCheckBox.Checked)
                {
                    // Same rule as the free-gift box: a paid-gift requirement clears "anybody".
                    orderlimitAnybodyCheckBox.Checked = false;
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
            initIni();
            Common.SaveIniToForm(orderlimitAnybodyCheckBox, orderlimitFreeGiftCheckBox, orderlimitPayGiftCheckBox);
        }

        //切歌权限
        //房管
        private void cutmodeRMCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // The cut-song permissions are independent checkboxes, so each handler saves only
                // its own box.
                initIni();
                Common.SaveIniToForm(cutmodeRMCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //免费礼物
        private void cutmodeFreeGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(cutmodeFreeGiftCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //付费礼物
        private void cutmodePayGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(cutmodePayGiftCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //免费礼物新阈值
        private void priormodeFreeGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The threshold is saved as raw text on every keystroke. Nothing here checks that
                // it is a number.
                initIni();
                //写入INI
                Common.SaveIniToForm(priormodeFreeGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //付费礼物新阈值
        private void priormodePayGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                initIni();
                //写入INI
                Common.SaveIniToForm(priormodePayGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        //优先权限
        //免费礼物
        private void priormodeFreeGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // The priority permissions for free gifts, paid gifts and room managers are
                // independent, so each saves only itself.
                initIni();
                Common.SaveIniToForm(priormodeFreeGiftCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //付费礼物
        private void priormodePayGiftCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(priormodePayGiftCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //房管
        private void priormodeRMCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(priormodeRMCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //点歌限制
        //启用同用户限制
        private void coldSameUserCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Only turns the same-user cooldown on or off. The cooldown length is saved by its
                // own textbox handler.
                initIni();
                Common.SaveIniToForm(coldSameUserCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //启用长度限制
        private void coldSongLengthCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Only turns the song-length limit on or off. The length in minutes is saved
                // separately.
                initIni();
                Common.SaveIniToForm(coldSongLengthCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //免费礼物新阈值
        private void orderlimitFreeGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Like the other threshold boxes, the text is written unchecked on each change, so
                // an empty or non-numeric value can reach the INI.
                initIni();
                //写入INI
                Common.SaveIniToForm(orderlimitFreeGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //付费礼物新阈值
        private void orderlimitPayGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                initIni();
                //写入INI
                Common.SaveIniToForm(orderlimitPayGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //免费礼物新阈值
        private void cutmodeFreeGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                initIni();
                //写入INI
                Common.SaveIniToForm(cutmodeFreeGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //付费礼物新阈值
        private void cutmodePayGiftPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                initIni();
                //写入INI
                Common.SaveIniToForm(cutmodePayGiftPriceTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //相同用户冷却时长
        private void coldSameUserSecondTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The cooldown in seconds is saved as typed, with no range check here.
                initIni();
                //写入INI
                Common.SaveIniToForm(coldSameUserSecondTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //长度限制
        private void coldSongLengthMinuteTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The length limit in minutes is saved as typed, with no range check here.
                initIni();
                //写入INI
                Common.SaveIniToForm(coldSongLengthMinuteTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }
        //OBS开关触发
        private void obsShowPlayingInfoCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Each display option for the overlay is a separate checkbox and saves only itself
                // when clicked.
                initIni();
                Common.SaveIniToForm(obsShowPlayingInfoCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowProgressCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowProgressCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowSysInfoCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowSysInfoCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowOrderUserCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowOrderUserCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowLyricCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowLyricCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowPlaylistCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowPlaylistCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void obsShowGrammarCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(obsShowGrammarCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void cacheFolderTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Every change to the cache path is written out, including the ones made in code
                // by setDefaultCacheFolderTextBox and the folder picker.
                initIni();
                Common.SaveIniToForm(cacheFolderTextBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }
        }

        private void grammarOrderRichTextBox_TextChanged(object sender, EventArgs e)
        {

        }
        //声卡设备变更
        private void comboBoxWaveOutDevice_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                //防止第一次加载产生报错
                if (isLoaded && allowSaveComboBoxOutputDevice)
                {
                    // The first time this event fires, isLoaded is only set and nothing is saved,
                    // so the value selected while the form loads is not written back. After that,
                    // the sound-device combo is saved only while allowSaveComboBoxOutputDevice is
                    // true.
                    initIni();
                    Common.SaveIniToForm(comboBoxSoundDevice);
                }
                else
                {
                    // This branch runs on the first event and also whenever saving is not allowed.
                    // In the second case isLoaded is already true, so nothing changes.
                    isLoaded = true;
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        //读取音量配置
        private void volumeSlider1_Load(object sender, EventArgs e)
        {
            try
            {
                // Reads the volume from the INI, falling back to the literal "10000" when the key
                // is absent. float.Parse uses the current culture, so a value that cannot be
                // parsed throws, the slider keeps its old setting and the error shows only when
                // isDebug is set.
                initIni();
                //读取Audio配置文件
                float volumePercent = float.Parse(Common.ini.ReadString(Common.TEXT("volume"), Common.TEXT("percent"), Common.TEXT("10000")));
                volumeSlider1.Volume = volumePercent;
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //是否允许空闲播放
        private void idlelistEnabledCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Only turns idle playback on or off. The order mode and the clear-on-order option
                // are saved by their own handlers.
                initIni();
                Common.SaveIniToForm(idlelistEnabledCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //是否允许点歌切歌自动清除空闲播放歌单
        private void idlelistCutCheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(idlelistCutCheckBox);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void idlelistSequenceRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                // The sequence and random radios are saved as a pair from either handler, so the
                // INI always holds one mode checked and the other unchecked.
                Common.SaveIniToForm(idlelistRandomRadioButton, idlelistSequenceRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        private void idlelistRandomRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(idlelistRandomRadioButton, idlelistSequenceRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //精确匹配歌曲名、歌手名
        private void blacklistExactRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                // The exact and fuzzy blacklist radios are saved as a pair, just like the
                // idle-order mode, so exactly one matching mode is recorded.
                Common.SaveIniToForm(blacklistExactRadioButton, blacklistFuzzyRadioButton);
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }
        //模糊匹配歌曲名、歌手名
        private void blacklistFuzzyRadioButton_Click(object sender, EventArgs e)
        {
            try
            {
                initIni();
                Common.SaveIniToForm(blacklistExactRadioButton, blacklistFuzzyRadioButton);
            }
            catch (Exception ex)
            {

                if (isDebug)
                {
                    Common.showError(ex);
                }
            }

        }

        //右键歌单表
        private void playlistListView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //ListView的鼠标右击事件
                if (playlistListView.SelectedItems != null && e.Button == MouseButtons.Right)
                {
                    // Shows the menu only when the right-click lands on a row. A click on empty
                    // space finds no item, so no menu appears.
                    ListViewHitTestInfo hitTest = playlistListView.HitTest(e.X, e.Y);
                    // 鼠标单击行
                    if (hitTest.Item != null)
                    {
                        //点击位置修正
                        Point position = new Point(Control.MousePosition.X - this.Left - 5, Control.MousePosition.Y - this.Top - 30);
                        //右键菜单
                        this.playlistContextMenuStrip.Show(this, position);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void playlistPlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Each playlist menu item calls the matching button handler, so the menu and the
                // buttons share one code path and act on the current selection.
                playlistPlayButton_Click(null, null);
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void playlistDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                playlistDeleteButton_Click(null, null);
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void playlistUpperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                playlistUpperButton_Click(null, null);
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        //右键已播放歌单
        private void playedlistListView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //ListView的鼠标右击事件
                if (playedlistListView.SelectedItems != null && e.Button == MouseButtons.Right)
                {
                    // Same right-click rule as the playlist: the played-list menu opens only over
                    // a row, at the same corrected position.
                    ListViewHitTestInfo hitTest = playedlistListView.HitTest(e.X, e.Y);
                    // 鼠标单击行
                    if (hitTest.Item != null)
                    {
                        //点击位置修正
                        Point position = new Point(Control.MousePosition.X - this.Left - 5, Control.MousePosition.Y - this.Top - 30);
                        //右键菜单
                        this.playedlistContextMenuStrip.Show(this, position);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        //右键空闲播放歌单
        private void idlelistListView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //ListView的鼠标右击事件
                if (idlelistListView.SelectedItems != null && e.Button == MouseButtons.Right)
                {
                    // Same right-click rule for the idle list, which opens that list's own context
                    // menu.
                    ListViewHitTestInfo hitTest = idlelistListView.HitTest(e.X, e.Y);
                    // 鼠标单击行
                    if (hitTest.Item != null)
                    {
                        //点击位置修正
                        Point position = new Point(Control.MousePosition.X - this.Left - 5, Control.MousePosition.Y - this.Top - 30);
                        //右键菜单
                        this.idlelistContextMenuStrip.Show(this, position);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void idlelistDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete and move-up in the idle-list menu call the idle-list button handlers.
                // Unlike most handlers in this form, any error here is always shown.
                idlelistDeleteButton_Click(null, null);
            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }

        private void idlelistUpperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                idlelistUpperButton_Click(null, null);

            }
            catch (Exception ex)
            {
                Common.showError(ex);
            }
        }
    }
}
