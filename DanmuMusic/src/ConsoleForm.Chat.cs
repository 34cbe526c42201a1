/*
 * Handles the danmu queue's gift and chat items, and backs the form's playlist tabs, system log
 * and background threads. dowork takes one item off a shared queue under a lock. Gifts are
 * deposited into musicSystem.giftStat and saved. Chat lines that begin with the order, cut or
 * prior keys are checked against checkbox-driven permissions and gift balances, run against
 * musicSystem, and then followed by giftStat.draw calls. Every outcome is written through
 * appendSysLogRichTextBox, which moves to the UI thread, prepends a timestamped line and can pass
 * the text to logString and logOverTimeStamp. Button and key handlers edit musicSystem.playlist's
 * play, played, idle and black lists and refresh the matching list view.
 */
using GalriVia;
using Platforms;
using static Platforms.Base;
using MusicProtocol;
using static MusicProtocol.Result;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        /// <summary>
        /// Handles at most one item per call: a gift updates the gift statistics, and a chat line
        /// may order, cut or prioritise a song or query a balance. Every exception inside,
        /// including FormatException from the price and cooldown text boxes, is caught at the end.
        /// Debug mode shows it in a dialog, and otherwise it goes to the log. The item is already
        /// dequeued by then, so a failed item is not retried.
        /// </summary>
        private void dowork(Queue<Platforms.Danmu> danmus)
        {
            double num;
            // A null or empty queue returns at once. Count is read outside the lock, so the
            // Dequeue below still depends on no other consumer emptying the queue in between.
            if ((danmus != null) && (danmus.Count != 0))
            {
                try
                {
                    Platforms.Danmu item = null;
                    // Queue<T> is not thread-safe, so the dequeue locks on the queue object
                    // itself. Any other code that enqueues into the same queue must lock the same
                    // object.
                    lock (danmus)
                    {
                        item = danmus.Dequeue();
                    }
                    // Gift and chat items are tested with two separate if statements. An item that
                    // is neither is dropped without a log line.
                    if (item is GiftItem)
                    {
                        GiftItem item2 = (GiftItem)item;
                        // Both branches deposit the gift and log the same line. A free gift on
                        // platformIndex "3" goes through the first branch, and every other gift
                        // goes through the second. giftStat is created lazily on the first gift in
                        // each branch.
                        if ((platformIndex == Danmu.Common.TEXT("3")) && item2.gift.isFree)
                        {
                            if (musicSystem.giftStat == null)
                            {
                                musicSystem.giftStat = new GiftStat();
                            }
                            musicSystem.giftStat.deposit(item2);
                            this.SetText(Danmu.Common.TEXT("收到礼物: ") + item2.userName + Danmu.Common.TEXT(":") + item2.gift.nickname + Danmu.Common.TEXT("*") + item2.giftNumber);
                        }
                        else
                        {
                            if (musicSystem.giftStat == null)
                            {
                                musicSystem.giftStat = new GiftStat();
                            }
                            musicSystem.giftStat.deposit(item2);
                            this.SetText(Danmu.Common.TEXT("收到礼物: ") + item2.userName + Danmu.Common.TEXT(":") + item2.gift.nickname + Danmu.Common.TEXT("*") + item2.giftNumber);
                        }
                        // Gift stats are saved after every gift, so balances survive a restart
                        // even when no song is ordered.
                        this.saveGiftStat();
                    }
                    if (item is DanmuItem)
                    {
                        DanmuItem item3 = (DanmuItem)item;
                        // Debug mode matches the order key anywhere in the trimmed text. Normal
                        // mode needs the trimmed text to start with it. The cut, prior and balance
                        // branches below are reached only when this test fails, so a line that
                        // begins with the order key is never treated as a cut.
                        if (isDebug ? item3.content.Trim().Contains(setting.orderSongKey) : item3.content.Trim().StartsWith(setting.orderSongKey))
                        {
                            // In grab mode an order is refused while a non-idle item is playing or
                            // the queue holds anything. Only the first order after playback ends
                            // and the queue is empty can succeed.
                            if (grabSongCheckBox.Checked && ((musicSystem.currentPlayItem != null && !musicSystem.currentPlayItem.isIdle) || (musicSystem.playlist.playlist.Count != 0)))
                            {
                                this.appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("当前为抢歌模式, 请在歌曲播放完后开始点歌"), new object[0]));
                            }
                            else
                            {
                                bool flag = false;
                                // The queue cap is checked against the rows in playlistListView,
                                // not against musicSystem.playlist directly.
                                if (orderMaxCheckBox.Checked)
                                {
                                    int result = -1;
                                    // TryParse sets result to 0 when the text is not a number. The
                                    // "result > 0" test then disables the cap, the same as a zero
                                    // or negative entry.
                                    int.TryParse(orderMaxTextBox.Text, out result);
                                    // Example: with a cap of 5 and five rows shown, 5 >= 5 rejects
                                    // the order. With four rows it goes ahead.
                                    if ((result > 0) && (playlistListView.Items.Count >= result))
                                    {
                                        this.SetText(string.Format(Danmu.Common.TEXT("{0}点歌失败(已达到点歌上限, 请等待空余位置): {1}"), item3.userName, item3.content));
                                        // This return leaves dowork entirely, so a capped order
                                        // needs no further branch handling.
                                        return;
                                    }
                                }
                                // flag collects permission: any setting that allows ordering for
                                // free sets it. The gift checks below run only while it is still
                                // false.
                                if (orderlimitAnybodyCheckBox.Checked)
                                {
                                    flag = true;
                                }
                                if (orderlimitRMFreeCheckBox.Checked && ((item3.role == RoleType.房管) || (item3.role == RoleType.主播)))
                                {
                                    flag = true;
                                }
                                // The 主播 role may always order, whatever the checkboxes say.
                                if (item3.role == RoleType.主播)
                                {
                                    flag = true;
                                }
                                // The free-gift threshold comes from its text box on every
                                // message. query is called with true here and with false in the
                                // paid check, and only DrawResult.Success grants the order. This
                                // step is a check only; draw is called after the song is accepted.
                                if (!flag && orderlimitFreeGiftCheckBox.Checked)
                                {
                                    num = double.Parse(orderlimitFreeGiftPriceTextBox.Text.Trim());
                                    DrawResult result2 = musicSystem.giftStat.query(item3.userName, num, true);
                                    if (result2 == DrawResult.Success)
                                    {
                                        flag = true;
                                    }
                                }
                                if (!flag && orderlimitPayGiftCheckBox.Checked)
                                {
                                    num = double.Parse(orderlimitPayGiftPriceTextBox.Text.Trim());
                                    DrawResult result3 = musicSystem.giftStat.query(item3.userName, num, false);
                                    if (result3 == DrawResult.Success)
                                    {
                                        flag = true;
                                    }
                                }
                                if (flag)
                                {
                                    // Arguments are passed in this order: split keys,
                                    // grammar-split flag, order key, the chat item, the same-user
                                    // cooldown flag and its seconds, and debug. The seconds are
                                    // parsed with int.Parse even when the cooldown box is
                                    // unchecked, so a non-numeric entry throws here.
                                    OrderResult result4 = musicSystem.orderSong(this.getSplitKeys(), grammarSplitCheckBox.Checked, setting.orderSongKey, item3, coldSameUserCheckBox.Checked, int.Parse(coldSameUserSecondTextBox.Text), isDebug);
                                    if (result4 == OrderResult.Success)
                                    {
                                        this.refershPlaylistListView();
                                        if (grabSongCheckBox.Checked)
                                        {
                                            this.SetText(Danmu.Common.TEXT("恭喜") + item3.userName + Danmu.Common.TEXT("抢歌成功: ") + item3.content);
                                        }
                                        else
                                        {
                                            this.SetText(item3.userName + Danmu.Common.TEXT("点歌成功: ") + item3.content);
                                        }
                                        // flag is reused to decide whether a draw is needed. An
                                        // unlimited setting, or the room-manager setting with role
                                        // 房管 or 主播, skips the draw. Otherwise the free-gift draw
                                        // runs first, and the paid draw runs only if the free one
                                        // did not return Success.
                                        flag = false;
                                        if (orderlimitAnybodyCheckBox.Checked)
                                        {
                                            flag = true;
                                        }
                                        if (!flag && orderlimitRMFreeCheckBox.Checked)
                                        {
                                            if ((item3.role == RoleType.房管) || (item3.role == RoleType.主播))
                                            {
                                                flag = true;
                                            }
                                        }
                                        // Gift stats are saved right after each draw attempt,
                                        // whatever its result.
                                        if (!flag && orderlimitFreeGiftCheckBox.Checked)
                                        {
                                            num = double.Parse(orderlimitFreeGiftPriceTextBox.Text.Trim());
                                            DrawResult result5 = musicSystem.giftStat.draw(item3.userName, num, true);
                                            if (result5 == DrawResult.Success)
                                            {
                                                flag = true;
                                            }
                                            this.saveGiftStat();
                                        }
                                        // With both gift modes on, a user whose free draw
                                        // succeeded is not drawn from again for the paid price.
                                        if (!flag && orderlimitPayGiftCheckBox.Checked)
                                        {
                                            num = double.Parse(orderlimitPayGiftPriceTextBox.Text.Trim());
                                            DrawResult result6 = musicSystem.giftStat.draw(item3.userName, num, false);
                                            if (result6 == DrawResult.Success)
                                            {
                                                flag = true;
                                            }
                                            this.saveGiftStat();
                                        }
                                    }
                                    else if (result4 == OrderResult.错误点歌命令)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("点歌失败, 点歌命令错误: ") + item3.content);
                                    }
                                    else if (result4 == OrderResult.队列中已有歌曲)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("点歌失败, 队列中已有此歌曲: ") + item3.content);
                                    }
                                    else if (result4 == OrderResult.黑名单歌曲)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("点歌失败, 黑名单歌曲禁止点播: ") + item3.content);
                                    }
                                    else if (result4 == OrderResult.未到冷却时间)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("点歌失败, 未到冷却时间: ") + item3.content);
                                    }
                                    else if (result4 == OrderResult.未知错误)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("点歌失败, 未知错误, 请稍后再试: ") + item3.content);
                                    }
                                }
                                else if (orderlimitAnybodyCheckBox.Checked)
                                {
                                    this.SetText(item3.userName + Danmu.Common.TEXT("点歌失败: ") + item3.content);
                                }
                                else if (orderlimitFreeGiftCheckBox.Checked || orderlimitPayGiftCheckBox.Checked)
                                {
                                    string str2 = musicSystem.giftStat.balance(item3.userName);
                                    this.SetText(string.Format(Danmu.Common.TEXT("{0}点歌失败(余额{1}不足): {2}"), item3.userName, str2, item3.content));
                                }
                            }
                        }
                        else if (isDebug ? item3.content.Trim().Contains(setting.cutSongKey) : (item3.content.Trim().Equals(setting.cutSongKey) || item3.content.Trim().StartsWith(setting.cutSongKey + Danmu.Common.TEXT("#"))))
                        {
                            // flag3 records that some cut mode applies to this user, and flag2
                            // records that the cut is allowed. If no mode applies, the message is
                            // ignored with no log line.
                            bool flag2 = false;
                            bool flag3 = false;
                            if ((item3.role == RoleType.主播) || (cutmodeRMCheckBox.Checked && (item3.role == RoleType.房管)))
                            {
                                flag3 = true;
                                flag2 = true;
                            }
                            else if (cutmodeFreeGiftCheckBox.Checked)
                            {
                                flag3 = true;
                                num = double.Parse(cutmodeFreeGiftPriceTextBox.Text.Trim());
                                DrawResult result7 = musicSystem.giftStat.query(item3.userName, num, true);
                                if (result7 == DrawResult.Success)
                                {
                                    flag2 = true;
                                }
                            }
                            // The paid check runs when the free check did not pass, and also when
                            // the free mode is off.
                            if (!flag2 && cutmodePayGiftCheckBox.Checked)
                            {
                                flag3 = true;
                                num = double.Parse(cutmodePayGiftPriceTextBox.Text.Trim());
                                DrawResult result8 = musicSystem.giftStat.query(item3.userName, num, false);
                                if (result8 == DrawResult.Success)
                                {
                                    flag2 = true;
                                }
                            }
                            // A cut that passes calls NextSong with the current output device. A
                            // cut that fails only logs a line; nothing is played or drawn.
                            if (flag3)
                            {
                                if (flag2)
                                {
                                    this.NextSong(this.getOutputDevice());
                                    if (grabSongCheckBox.Checked)
                                    {
                                        this.SetText(item3.userName + Danmu.Common.TEXT("切歌成功: ") + item3.content + Danmu.Common.TEXT(", 抢歌开始") + item3.content);
                                    }
                                    else
                                    {
                                        this.SetText(item3.userName + Danmu.Common.TEXT("切歌成功: ") + item3.content);
                                    }
                                    // The draw is skipped only when the room-manager cut mode is
                                    // checked and the role is 房管 or 主播. In every other case the
                                    // free-gift draw is tried first, then the paid draw if that
                                    // failed.
                                    if (!cutmodeRMCheckBox.Checked || ((item3.role != RoleType.房管) && (item3.role != RoleType.主播)))
                                    {
                                        flag2 = false;
                                        if (cutmodeFreeGiftCheckBox.Checked)
                                        {
                                            num = double.Parse(cutmodeFreeGiftPriceTextBox.Text.Trim());
                                            DrawResult result9 = musicSystem.giftStat.draw(item3.userName, num, true);
                                            if (result9 == DrawResult.Success)
                                            {
                                                flag2 = true;
                                            }
                                            this.saveGiftStat();
                                        }
                                        // saveGiftStat here runs whenever the free draw failed,
                                        // even if paid mode is off and no draw happened.
                                        if (!flag2)
                                        {
                                            if (cutmodePayGiftCheckBox.Checked)
                                            {
                                                num = double.Parse(cutmodePayGiftPriceTextBox.Text.Trim());
                                                DrawResult result10 = musicSystem.giftStat.draw(item3.userName, num, false);
                                                if (result10 == DrawResult.Success)
                                                {
                                                    flag2 = true;
                                                }
                                            }
                                            this.saveGiftStat();
                                        }
                                    }
                                }
                                else
                                {
                                    // This line is reached only when a cut mode applied but
                                    // neither query returned Success.
                                    this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("切歌失败, 余额不足: ") + item3.content);
                                }
                            }
                        }
                        else if (item3.content.Trim().StartsWith(setting.priorSongKey))
                        {
                            // Uses the same permission scheme as the cut branch: flag5 means a
                            // prior mode applies, flag4 means allowed. Here the draw happens only
                            // when priorSong returns Success.
                            bool flag4 = false;
                            bool flag5 = false;
                            if ((item3.role == RoleType.主播) || (priormodeRMCheckBox.Checked && (item3.role == RoleType.房管)))
                            {
                                flag5 = true;
                                flag4 = true;
                            }
                            else if (priormodeFreeGiftCheckBox.Checked)
                            {
                                flag5 = true;
                                num = double.Parse(priormodeFreeGiftPriceTextBox.Text.Trim());
                                DrawResult result11 = musicSystem.giftStat.query(item3.userName, num, true);
                                if (result11 == DrawResult.Success)
                                {
                                    flag4 = true;
                                }
                            }
                            if (!flag4 && priormodePayGiftCheckBox.Checked)
                            {
                                flag5 = true;
                                num = double.Parse(priormodePayGiftPriceTextBox.Text.Trim());
                                DrawResult result12 = musicSystem.giftStat.query(item3.userName, num, false);
                                if (result12 == DrawResult.Success)
                                {
                                    flag4 = true;
                                }
                            }
                            if (flag5)
                            {
                                if (flag4)
                                {
                                    PriorResult result13 = musicSystem.priorSong(this.getSplitKeys(), grammarSplitCheckBox.Checked, setting.priorSongKey, item3);
                                    if (result13 == PriorResult.Success)
                                    {
                                        this.SetText(item3.userName + Danmu.Common.TEXT("优先成功: ") + item3.content + Danmu.Common.TEXT(", 将下一首播放"));
                                        // The draw rules match the cut branch. The role exemption
                                        // needs priormodeRMCheckBox, the free draw runs before the
                                        // paid one, and each attempt is followed by saveGiftStat.
                                        if (!priormodeRMCheckBox.Checked || ((item3.role != RoleType.房管) && (item3.role != RoleType.主播)))
                                        {
                                            flag4 = false;
                                            if (priormodeFreeGiftCheckBox.Checked)
                                            {
                                                num = double.Parse(priormodeFreeGiftPriceTextBox.Text.Trim());
                                                DrawResult result14 = musicSystem.giftStat.draw(item3.userName, num, true);
                                                if (result14 == DrawResult.Success)
                                                {
                                                    flag4 = true;
                                                }
                                                this.saveGiftStat();
                                            }
                                            if (!flag4)
                                            {
                                                if (priormodePayGiftCheckBox.Checked)
                                                {
                                                    num = double.Parse(priormodePayGiftPriceTextBox.Text.Trim());
                                                    DrawResult result15 = musicSystem.giftStat.draw(item3.userName, num, false);
                                                    if (result15 == DrawResult.Success)
                                                    {
                                                        flag4 = true;
                                                    }
                                                }
                                                this.saveGiftStat();
                                            }
                                        }
                                        // The playlist view is refreshed only on success, after
                                        // any draw has been saved.
                                        this.refershPlaylistListView();
                                    }
                                    else if (result13 == PriorResult.未找到相应歌曲)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("优先失败, 未找到相应歌曲: ") + item3.content);
                                    }
                                    else if (result13 == PriorResult.错误优先命令)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("优先失败, 优先命令错误: ") + item3.content);
                                    }
                                    else if (result13 == PriorResult.未知错误)
                                    {
                                        this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("优先失败, 请稍后再试: ") + item3.content);
                                    }
                                }
                                else
                                {
                                    this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT("优先失败, 余额不足: ") + item3.content);
                                }
                            }
                        }
                        else if (item3.content.Trim().StartsWith(Danmu.Common.TEXT("查询余额")) && queryBalanceCheckBox.Checked)
                        {
                            string str3 = musicSystem.giftStat.balance(item3.userName);
                            this.appendSysLogRichTextBox(item3.userName + Danmu.Common.TEXT(":") + str3);
                        }
                    }
                }
                catch (Exception exception)
                {
                    if (isDebug)
                    {
                        Danmu.Common.showError(exception);
                    }
                    else
                    {
                        this.appendSysLogRichTextBox(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Passes text to the log with the logString update turned on.
        /// </summary>
        private void SetText(string text)
        {
            this.appendSysLogRichTextBox(text);
        }

        /// <summary>
        /// Only the 主播 and 房管 roles can cut, and only with the trimmed text exactly equal to the
        /// cut key. A privileged user sending any other text also gets 权限不足.
        /// </summary>
        public CutResult cutSong(DanmuItem danmu)
        {
            if ((danmu.role == RoleType.主播) || (danmu.role == RoleType.房管))
            {
                if (danmu.content.Trim() == setting.cutSongKey)
                {
                    this.NextSong(this.getOutputDevice());
                    return CutResult.Success;
                }
            }
            return CutResult.权限不足;
        }

        /// <summary>
        /// Logs the exception message with an error prefix and without updating logString and
        /// logOverTimeStamp.
        /// </summary>
        private void appendSysLogRichTextBox(Exception e)
        {
            this.appendSysLogRichTextBox(Danmu.Common.TEXT("[错误]") + e.Message, false);
        }

        /// <summary>
        /// When the exception message equals the given device error text, a fixed output-line
        /// warning is logged through the one-argument overload, which does update logString. Any
        /// other exception is logged with the caller's context s, and logString is left unchanged.
        /// </summary>
        private void appendSysLogRichTextBox(Exception e, string s)
        {
            if (e.Message.Equals(GalriVia.Encrypt.TEXT("BadDeviceId calling waveOutOpen")))
            {
                this.appendSysLogRichTextBox(GalriVia.Encrypt.TEXT("[警告] 输出线路异常，请重新选择输出线路后重试"));
            }
            else
            {
                this.appendSysLogRichTextBox(string.Format(GalriVia.Encrypt.TEXT("[错误] {0}: {1}"), s, e.Message), false);
            }
        }

        private void appendSysLogRichTextBox(string text)
        {
            this.appendSysLogRichTextBox(text, true);
        }

        /// <summary>
        /// Central log writer used by the other overloads. isShowOBS decides whether the line also
        /// replaces logString and restarts its expiry time.
        /// </summary>
        private void appendSysLogRichTextBox(string text, bool isShowOBS)
        {
            try
            {
                // Threads other than the UI thread marshal the call to the UI thread.
                if (sysLogRichTextBox.InvokeRequired)
                {
                    sysLogRichTextBox.Invoke(new Action<string, bool>(this.appendSysLogRichTextBox), text, isShowOBS);
                }
                else
                {
                    // Entries are prepended, so the box shows newest first and the oldest text
                    // sits at the end, where trimming cuts.
                    string str = sysLogRichTextBox.Text;
                    try
                    {
                        // Once the text exceeds 0x100000 (1,048,576) characters, it is cut at the
                        // first line break at or after index 0x80000 (524,288). That keeps about
                        // the newest half.
                        if (str.Length > 0x100000)
                        {
                            // If no "\r\n" follows index 0x80000, IndexOf returns -1 and Substring
                            // throws. The inner catch then keeps the full text, and the new line
                            // is still added.
                            str = str.Substring(0, str.IndexOf(Danmu.Common.TEXT("\r\n"), 0x80000));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (isDebug)
                        {
                            Danmu.Common.showError(exception);
                        }
                    }
                    string str2 = text;
                    // Each line gets an "[HH:MM:SS]"-style prefix from GetTimeHHMMSS, and the
                    // whole Text is reassigned. The cost therefore grows with the log size until
                    // trimming kicks in.
                    sysLogRichTextBox.Text = string.Format(Danmu.Common.TEXT("[{0}] {1}\r\n"), Danmu.Common.GetTimeHHMMSS(), text) + str;
                    // logString keeps the text without the time prefix. logOverTimeStamp is set 5
                    // units past GetTimeStamp, so a later line replaces the shown text and pushes
                    // the expiry forward.
                    if (isShowOBS)
                    {
                        this.logString = str2;
                        this.logOverTimeStamp = Danmu.Common.GetTimeStamp() + 5L;
                    }
                }
            }
            catch (Exception exception2)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception2);
                }
            }
        }

        /// <summary>
        /// Reloads the idle list and blacklist from files. Both are cleared first so loadPlaylist
        /// does not append to stale entries. initIni runs before the load, so the paths come from
        /// the freshly read settings. Play and played lists are not touched.
        /// </summary>
        private void resetPlaylist()
        {
            try
            {
                musicSystem.playlist.idlelist.Clear();
                musicSystem.playlist.blacklist.Clear();
                // Errors are shown only in debug mode. A failure part-way can leave the idle list
                // or blacklist empty.
                this.initIni();
                musicSystem.loadPlaylist(this.getCacheIdlePath(), this.getIdlefilePath(), this.getBlackfilePath(), isDebug);
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }
        /// <summary>
        /// Each tab index refreshes only its own list view: 0 play, 1 played, 2 idle, 3 black. Any
        /// other index, including -1 when nothing is selected, refreshes all four.
        /// </summary>
        private void playlistTabControl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                switch (playlistTabControl.SelectedIndex)
                {
                    case 0:
                        this.refershPlaylistListView();
                        break;

                    case 1:
                        this.refershPlayedlistListView();
                        break;

                    case 2:
                        this.refershIdlelistListView();
                        break;

                    case 3:
                        this.refershBlacklistListView();
                        break;

                    default:
                        this.refershPlaylistListView();
                        this.refershPlayedlistListView();
                        this.refershIdlelistListView();
                        this.refershBlacklistListView();
                        break;
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        /// <summary>
        /// Adds a song typed by the streamer to the play queue. It is ordered as "主播" with cooldown
        /// off and -1 seconds, so the cooldown result is not expected and any other result shows
        /// the unknown-error box.
        /// </summary>
        private void playlistAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The text box content is passed as a separate string, not as a chat item. The
                // order key comes from grammarOrderTextBox rather than from the setting.
                OrderResult result = musicSystem.orderSong(this.getSplitKeys(), grammarSplitCheckBox.Checked, grammarOrderTextBox.Text.Trim(), playlistAddTextBox.Text.Trim(), Danmu.Common.TEXT("主播"), false, -1, isDebug);
                if (result == OrderResult.Success)
                {
                    // After success, the box is refilled with the order key plus the first split
                    // key and the caret is put at the end, ready for the next title. getSplitKeys
                    // must return at least one key or this line throws.
                    playlistAddTextBox.Text = grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
                    playlistAddTextBox.Select(playlistAddTextBox.Text.Length, 0);
                    this.refershPlaylistListView();
                }
                else if (result == OrderResult.错误点歌命令)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 点歌命令错误"));
                }
                else if (result == OrderResult.队列中已有歌曲)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 队列中已存在此歌曲"));
                }
                else if (result == OrderResult.黑名单歌曲)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 黑名单歌曲, 禁止点播"));
                }
                else
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 未知错误"));
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        /// <summary>
        /// Enter runs the add handler. Null sender and args are fine because the handler does not
        /// read them.
        /// </summary>
        private void playlistAddTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.playlistAddButton_Click(null, null);
            }
        }

        /// <summary>
        /// playlistUpperButton_Click runs first with the same arguments, then NextSong starts the
        /// next item on the chosen output device.
        /// </summary>
        private void playlistPlayButton_Click(object sender, EventArgs e)
        {
            this.playlistUpperButton_Click(sender, e);
            this.NextSong(this.getOutputDevice());
        }

        /// <summary>
        /// Only the in-memory queue is cleared; no files are touched.
        /// </summary>
        private void playlistClearButton_Click(object sender, EventArgs e)
        {
            musicSystem.playlist.playlist.Clear();
            this.refershPlaylistListView();
        }

        private void playlistRefershButton_Click(object sender, EventArgs e)
        {
            this.refershPlaylistListView();
        }

        private void playedlistClearButton_Click(object sender, EventArgs e)
        {
            musicSystem.playlist.playedlist.Clear();
            this.refershPlayedlistListView();
        }

        private void playedlistRefershButton_Click(object sender, EventArgs e)
        {
            this.refershPlayedlistListView();
        }

        private void idlelistSearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.idlelistSearchButton_Click(null, null);
            }
        }

        /// <summary>
        /// Find-next search over the idle list view's second column, case-insensitive. Repeated
        /// clicks with the same keyword continue after the current match; a new keyword starts from
        /// the top.
        /// </summary>
        private void idlelistSearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                string str = idlelistSearchTextBox.Text.Trim();
                if (string.IsNullOrEmpty(str))
                {
                    Danmu.Common.showError(GalriVia.Encrypt.TEXT("搜索关键字不能为空"));
                }
                else
                {
                    // lastIdlelistBingoIndex becomes the last selected row, but only when the
                    // keyword is unchanged. Otherwise it stays -1 and the scan below starts at row
                    // 0.
                    this.lastIdlelistBingoIndex = -1;
                    // lastIdlelistSearchKeyword must not be null here, or Equals throws into the
                    // catch.
                    bool flag = this.lastIdlelistSearchKeyword.Equals(str);
                    for (int i = 0; i < idlelistListView.Items.Count; i++)
                    {
                        if (idlelistListView.Items[i].Selected && flag)
                        {
                            this.lastIdlelistBingoIndex = i;
                        }
                        idlelistListView.Items[i].Selected = false;
                    }
                    bool flag2 = false;
                    // Example: keyword "love" matching rows 2 and 7. The first click selects row
                    // 2. The second click, with row 2 still selected, scans from row 3 and selects
                    // row 7. The third finds nothing and resets.
                    for (int j = this.lastIdlelistBingoIndex + 1; j < idlelistListView.Items.Count; j++)
                    {
                        // SubItems[1] is the searched column, so every row must have at least two
                        // sub-items.
                        if (idlelistListView.Items[j].SubItems[1].Text.ToString().ToLower().Contains(str.ToLower()))
                        {
                            flag2 = true;
                            idlelistListView.Items[j].Selected = true;
                            idlelistListView.Items[j].Checked = true;
                            idlelistListView.Items[j].Focused = true;
                            idlelistListView.Focus();
                            this.lastIdlelistSearchKeyword = str;
                            this.refershIdlelistListView();
                            break;
                        }
                        // Rows passed over in this scan are also unchecked and unfocused. Rows
                        // before the start only lost their selection in the loop above.
                        idlelistListView.Items[j].Selected = false;
                        idlelistListView.Items[j].Checked = false;
                        idlelistListView.Items[j].Focused = false;
                    }
                    // On reaching the end without a match, the saved keyword is reset to "", so
                    // the next click starts again from row 0.
                    if (!flag2)
                    {
                        MessageBox.Show(Danmu.Common.TEXT("已搜索至列表尾部, 若要重新搜索请再次点击按钮"));
                        this.lastIdlelistSearchKeyword = "";
                        idlelistListView.Focus();
                    }
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        /// <summary>
        /// Adds a song to the idle list through orderFreeSong. The raw text box content is passed
        /// without Trim, unlike the play-queue add.
        /// </summary>
        private void idlelistAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Result handling mirrors the play-queue add. On success the box is refilled with
                // the order key and first split key.
                OrderResult result = musicSystem.orderFreeSong(this.getSplitKeys(), grammarSplitCheckBox.Checked, grammarOrderTextBox.Text.Trim(), idlelistAddTextBox.Text, isDebug);
                if (result == OrderResult.Success)
                {
                    idlelistAddTextBox.Text = grammarOrderTextBox.Text.Trim() + this.getSplitKeys()[0];
                    idlelistAddTextBox.Select(idlelistAddTextBox.Text.Length, 0);
                    this.refershIdlelistListView();
                }
                else if (result == OrderResult.错误点歌命令)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 点歌命令错误"));
                }
                else if (result == OrderResult.队列中已有歌曲)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 队列中已存在此歌曲"));
                }
                else if (result == OrderResult.黑名单歌曲)
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 黑名单歌曲, 禁止点播"));
                }
                else
                {
                    MessageBox.Show(Danmu.Common.TEXT("点歌失败, 未知错误"));
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        private void idlelistAddTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.idlelistAddButton_Click(null, null);
            }
        }

        /// <summary>
        /// Clears the idle list, then deletes and recreates its cache folder. Directory errors,
        /// such as a missing folder, are swallowed so that resetIdlelistNo still runs.
        /// resetIdlelistNo runs last, after the list is empty.
        /// </summary>
        private void idlelistClearButton_Click(object sender, EventArgs e)
        {
            musicSystem.playlist.idlelist.Clear();
            this.refershIdlelistListView();
            try
            {
                string path = this.getCacheIdlePath();
                Directory.Delete(path, true);
                Directory.CreateDirectory(path);
            }
            catch
            {
            }
            musicSystem.playlist.resetIdlelistNo();
        }

        private void idlelistRefershButton_Click(object sender, EventArgs e)
        {
            this.refershIdlelistListView();
        }

        /// <summary>
        /// Imports a public playlist into the idle list. The ID is the trimmed text, and
        /// platformComboBox picks the source.
        /// </summary>
        private void import163Button_Click(object sender, EventArgs e)
        {
            try
            {
                string str = cloud163PlaylistIDTextbox.Text.Trim();
                if (string.IsNullOrEmpty(str))
                {
                    Danmu.Common.showError(GalriVia.Encrypt.TEXT("歌单号为空, 请重试"));
                }
                else
                {
                    List<PlayItem> playlist = null;
                    // Index 0 uses Cloud163 and index 1 uses QQMusic. Any other index leaves
                    // playlist null, which shows the same error as an empty or invalid ID.
                    if (platformComboBox.SelectedIndex == 0)
                    {
                        playlist = new Cloud163().GetPlaylist(str);
                    }
                    else if (platformComboBox.SelectedIndex == 1)
                    {
                        playlist = new QQMusic().GetPlaylist(str);
                    }
                    if ((playlist == null) || (playlist.Count == 0))
                    {
                        Danmu.Common.showError(GalriVia.Encrypt.TEXT("歌单号错误, 请检查(网页端playlist后面的数字才是歌单号)"));
                    }
                    else
                    {
                        // The reported count is the change in idlelist.Count, not playlist.Count.
                        // Example: 100 before and 130 after reports 30, whatever pushIdlelist did
                        // with each item.
                        int count = musicSystem.playlist.idlelist.Count;
                        foreach (PlayItem item in playlist)
                        {
                            musicSystem.playlist.pushIdlelist(item);
                        }
                        int num2 = musicSystem.playlist.idlelist.Count;
                        MessageBox.Show(string.Format(Danmu.Common.TEXT("已添加{0}首歌曲至空闲歌单"), num2 - count));
                        cloud163PlaylistIDTextbox.Text = "";
                        this.refershIdlelistListView();
                    }
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        /// <summary>
        /// Removes duplicates from the idle list in place and reports how many were removed. It
        /// compares every pair, so the time grows with the square of the list length.
        /// </summary>
        private void repeatRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                int num = 0;
                // Compares every pair and keeps the earlier item. When either item lacks songFullMsg,
                // the pair is compared by name and artist. Otherwise it is compared by the song's.
                for (int i = 0; i < musicSystem.playlist.idlelist.Count; i++)
                {
                    // The inner bound is read again on each pass, so removals shorten the loop at
                    // once.
                    for (int j = i + 1; j < musicSystem.playlist.idlelist.Count; j++)
                    {
                        bool flag = false;
                        PlayItem item = musicSystem.playlist.idlelist[i];
                        PlayItem item2 = musicSystem.playlist.idlelist[j];
                        // If either item lacks songFullMsg, name and artist are compared. If both
                        // have it, songFullMsg's songName and artistsNameString are compared
                        // instead.
                        if ((item.songFullMsg == null) || (item2.songFullMsg == null))
                        {
                            if ((item.name == item2.name) && (item.artist == item2.artist))
                            {
                                flag = true;
                            }
                        }
                        else if (!flag && ((item.songFullMsg.songName == item2.songFullMsg.songName) && (item.songFullMsg.artistsNameString == item2.songFullMsg.artistsNameString)))
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            try
                            {
                                // Cached files of the removed duplicate are deleted, both the ".songType"
                                // file and the same name with extension songFullMsg.fType. Any file error is
                                // ignored, so the removal still happens.
                                if ((item2.songFullMsg != null) && !string.IsNullOrEmpty(item2.songType))
                                {
                                    string path = this.getCacheIdlePath(item2);
                                    if (File.Exists(path))
                                    {
                                        Danmu.Common.DeleteFile(path);
                                        string str2 = path.Replace(Danmu.Common.TEXT(".") + item2.songType, Danmu.Common.TEXT(".") + item2.songFullMsg.fType);
                                        Danmu.Common.DeleteFile(str2);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Only the later item j is removed, so the first occurrence and its
                            // order are kept.
                            musicSystem.playlist.idlelist.Remove(item2);
                            // After Remove, the next item slides into index j. Stepping j back
                            // makes the loop test it next. Example: with items A, B, B at 0 to 2
                            // and i = 1, removing index 2 leaves j = 1, the loop moves it to 2,
                            // and the loop ends.
                            j--;
                            num++;
                        }
                    }
                }
                MessageBox.Show(string.Format(Danmu.Common.TEXT("去重完毕, 共去重歌曲{0}首"), num));
                this.refershIdlelistListView();
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        /// <summary>
        /// Adds a blacklist entry from the text box. The record sent to addBlackSong is the trimmed
        /// text followed by ",,主播,主播添加", so a comma inside the typed text would shift those fields.
        /// </summary>
        private void blacklistAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                string text = Danmu.Common.TEXT(blacklistAddTextBox.Text.Trim() + ",,主播,主播添加");
                OrderResult result = musicSystem.addBlackSong(text);
                if (result == OrderResult.Success)
                {
                    blacklistAddTextBox.Text = "";
                    blacklistAddTextBox.Select(blacklistAddTextBox.Text.Length, 0);
                    this.refershBlacklistListView();
                }
                else if (result == OrderResult.错误点歌命令)
                {
                    MessageBox.Show(Danmu.Common.TEXT("添加失败, 添加命令错误"));
                }
                else if (result == OrderResult.队列中已有歌曲)
                {
                    // For the blacklist, 队列中已有歌曲 is shown as the song already being in the
                    // blacklist.
                    MessageBox.Show(Danmu.Common.TEXT("添加失败, 黑名单中已存在此歌曲"));
                }
                else
                {
                    MessageBox.Show(Danmu.Common.TEXT("添加失败, 未知错误"));
                }
            }
            catch (Exception exception)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(exception);
                }
            }
        }

        private void blacklistAddTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.blacklistAddButton_Click(null, null);
            }
        }

        private void blacklistClearButton_Click(object sender, EventArgs e)
        {
            musicSystem.playlist.blacklist.Clear();
            this.refershBlacklistListView();
        }

        /// <summary>
        /// Starts the download, play-control and song-info threads in that order. Each start method
        /// creates a new thread.
        /// </summary>
        private void initThread()
        {
            this.startDownloadThread();
            this.startPlayCtrlThread();
            this.startRefershSongInfoThread();
        }

        /// <summary>
        /// obsPid is passed as the thread argument, but the loop below reads the obsPid field.
        /// Setting the field to 0 or less ends monitoring.
        /// </summary>
        private void startObsMonitorThread()
        {
            this.obsMonitorThread = new Thread(new ParameterizedThreadStart(this.obsMonitorThreadCore));
            this.obsMonitorThread.Start(this.obsPid);
        }

        /// <summary>
        /// Polls the process with id obsPid every 0xbb8 ms (3 seconds) and calls ExitSystem once it
        /// cannot be found. A pid of 0 or less means the loop never starts.
        /// </summary>
        private void obsMonitorThreadCore(object obsPidObj)
        {
            if (this.obsPid > 0)
            {
                while (true)
                {
                    try
                    {
                        // Checked on every pass, so setting obsPid to 0 or less from elsewhere
                        // stops the thread without calling ExitSystem.
                        if (this.obsPid <= 0)
                        {
                            break;
                        }
                        // Process.GetProcessById throws ArgumentException when no process has that
                        // id. The catch below turns that into ExitSystem, as it does for any other
                        // exception in the loop.
                        Process processById = System.Diagnostics.Process.GetProcessById(this.obsPid);
                        if (processById == null)
                        {
                            this.ExitSystem();
                            break;
                        }
                        System.Threading.Thread.Sleep(0xbb8);
                    }
                    catch (Exception)
                    {
                        this.ExitSystem();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates and starts a new download thread and overwrites the downloadThread
        /// field, so it is meant to be called once, as initThread does.
        /// </summary>
        public void startDownloadThread()
        {
            this.downloadThread = new Thread(new ThreadStart(this.downloadThreadCore));
            this.downloadThread.Start();
        }
    }
}
