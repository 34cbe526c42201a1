/*
 * Turns live-room chat messages into actions of a song-request system and runs the console's
 * start, stop, restart and exit lifecycle. ClientProxy_OnMessage receives batches from
 * clientProxy: gift messages credit balances in musicSystem.giftStat, chat text is matched against
 * the order, cut and priority keys, and notices go to the system log. Permission for each command
 * comes from the user's role, a checkbox setting or a gift-balance query, and the balance is drawn
 * only after the action succeeds. The start button toggles between connecting to the selected
 * scene's room and stopping. Stopping sets the shared isStop flag that SelfSleep polls, and
 * setSysState pushes each state change to musicSystem, the status label, the log and sharedMemory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using TagLib;
using TagLib.Id3v2;

using MusicProtocol;
using static MusicProtocol.Result;

using GalriVia.Model.Protocol;
using Calabash.Platform.Model;
using CalabashConvertTools;
using Platforms;

using NAudio.Dsp;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using NAudio.Wave.Compression;

using RoleType = CalabashConvertTools.Base.RoleType;

namespace DanmuMusic
{
    public partial class ConsoleForm : Form
    {
        #region 

        #region 控制台

        /// <summary>
        /// Handles one batch from clientProxy, in list order. User danmus are converted to the old
        /// model and sent down by type. Text items are tested against the command keys in a fixed
        /// order (order, cut, priority, balance query), and only the first match is acted on. Any
        /// exception ends the rest of the batch. It is shown in a dialog in debug mode and written
        /// to the system log otherwise.
        /// </summary>
        private void ClientProxy_OnMessage(object sender, DanmuMessageEventArgs e)
        {
            try
            {
                // A null or empty batch returns at once and changes no state.
                if (e == null || e.danmus == null || e.danmus.Count == 0)
                {
                    return;
                }

                foreach (Calabash.Platform.Model.Danmu response in e.danmus)
                {
                    // Only UserDanmu and NoticeMessage are handled here. Other Danmu subtypes fall
                    // through and are skipped without a log line.
                    if (response is UserDanmu)
                    {
                        CalabashConvertTools.Danmu danmu = ConvertBLL.ConvertNewModelToOldModel(response);
                        if (danmu is CalabashConvertTools.GiftItem)
                        {
                            //礼物
                            CalabashConvertTools.GiftItem giftItem = (danmu as CalabashConvertTools.GiftItem);
                            string name = giftItem.userName;
                            // Gift items without isHitTotal set are neither credited nor logged.
                            if (giftItem.isHitTotal)
                            {
                                // giftStat is created here when a credited gift arrives and none
                                // exists yet. The command paths below call giftStat without this
                                // guard.
                                if (musicSystem.giftStat == null)
                                {
                                    musicSystem.giftStat = new GiftStat();
                                }
                                // Free gifts count one unit per gift, and only when the gift's
                                // nickname equals freeGiftUnit. Paid gifts are credited at
                                // giftNumber times price, so 3 gifts priced 10 deposit 30. The
                                // isFree flag travels with every deposit, and the later query and
                                // draw calls pass the same flag.
                                if (giftItem.gift.isFree)
                                {
                                    if (giftItem.gift.nickname.Equals(freeGiftUnit))
                                    {
                                        musicSystem.giftStat.deposit(name, (double)giftItem.giftNumber, giftItem.gift.isFree);
                                    }
                                }
                                else
                                {
                                    musicSystem.giftStat.deposit(name, giftItem.giftNumber * giftItem.gift.price, giftItem.gift.isFree);
                                }
                                string giftString = name + GalriVia.Encrypt.TEXT(" 送出 ") + giftItem.gift.nickname + String.Format(GalriVia.Encrypt.TEXT(" ×{0}"), giftItem.giftNumber);
                                giftString = Danmu.Common.TEXT("收到礼物: ") + name + Danmu.Common.TEXT(":") + giftItem.gift.nickname + Danmu.Common.TEXT("*") + giftItem.giftNumber;
                                // For paid gifts the log line also shows the total value in
                                // payGiftUnit. For example, 3 × 10 appends "等于30" followed by the
                                // unit.
                                if (!giftItem.gift.isFree)
                                {
                                    giftString = giftString + String.Format(" 等于{0}{1}", giftItem.giftNumber * giftItem.gift.price, payGiftUnit);
                                }
                                SetTextC(giftString);
                                // Balances are saved after every credited gift, so a crash loses
                                // at most the current message.
                                saveGiftStat();//礼物状态
                            }
                        }
                        else if (danmu is CalabashConvertTools.DanmuItem)
                        {
                            //弹幕类型
                            CalabashConvertTools.DanmuItem danmuItem = (danmu as CalabashConvertTools.DanmuItem);
                            //繁体转简体
                            danmuItem.content = GalriVia.ChineseConvetBLL.ToSimplified(danmuItem.content);
                            //判断是否为点歌命令

                            if (isDebug && danmuItem.content.Trim().Contains(setting.orderSongKey) || !isDebug && danmuItem.content.Trim().StartsWith(setting.orderSongKey))
                            {
                                // In grab mode a request is refused while a song is still playing
                                // or anything is queued.
                                if (grabSongCheckBox.Checked)
                                {
                                    // A request is refused while the current item exists and is
                                    // not idle, or while musicSystem's queue has any entry.
                                    if ((musicSystem.currentPlayItem != null && !musicSystem.currentPlayItem.isIdle) || musicSystem.playlist.playlist.Count != 0)
                                    {
                                        appendSysLogRichTextBox(String.Format(Danmu.Common.TEXT("当前为抢歌模式, 请在歌曲播放完后开始点歌"), new object[0]));
                                        // continue skips only this message, and the rest of the
                                        // batch is still processed.
                                        continue;
                                    }
                                }

                                // ok collects permission from several sources, and any one of them
                                // is enough: anybody mode, manager/streamer when the
                                // room-manager-free box is checked, the streamer always, then the
                                // free-gift balance, then the paid-gift balance. Balances are only
                                // queried here. Nothing is drawn until addSong succeeds, so a
                                // refused order costs nothing.
                                bool ok = false;
                                bool onlyIdlelist = onlyIdlelistCheckBox.Checked;

                                // The cap compares against the rows shown in playlistListView, not
                                // musicSystem's queue. If the text does not parse, TryParse leaves
                                // orderMax at 0, which skips the cap. With a cap of 5 and 5 rows,
                                // the order is refused.
                                if (orderMaxCheckBox.Checked)
                                {
                                    //需要判断歌曲最大数量
                                    int orderMax = -1;
                                    Int32.TryParse(orderMaxTextBox.Text, out orderMax);
                                    if (orderMax > 0)
                                    {
                                        if (playlistListView.Items.Count >= orderMax)
                                        {
                                            SetText(String.Format(Danmu.Common.TEXT("{0}点歌失败(已达到点歌上限, 请等待空余位置): {1}"), danmuItem.userName, danmuItem.content));
                                            continue;
                                        }
                                    }
                                }

                                if (orderlimitAnybodyCheckBox.Checked)
                                {
                                    ok = true;
                                }
                                if (orderlimitRMFreeCheckBox.Checked)
                                {
                                    if (danmuItem.role == RoleType.房管 || danmuItem.role == RoleType.主播)
                                    {
                                        ok = true;
                                    }
                                }
                                if (danmuItem.role == RoleType.主播)//房主拥有特权
                                {
                                    ok = true;
                                }
                                // Double.Parse throws on empty or non-numeric price text. That
                                // exception leaves the loop through the outer catch and ends the
                                // whole batch.
                                if (!ok && orderlimitFreeGiftCheckBox.Checked)
                                {
                                    double freeCoin = Double.Parse(orderlimitFreeGiftPriceTextBox.Text.Trim());
                                    // Passing true checks the free-gift balance against freeCoin
                                    // without deducting it. The paid check below passes false.
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, freeCoin, true);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                if (!ok && orderlimitPayGiftCheckBox.Checked)
                                {
                                    double payCoin = Double.Parse(orderlimitPayGiftPriceTextBox.Text.Trim());
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, payCoin, false);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                if (ok)
                                {
                                    //点歌
                                    OrderResult r = musicSystem.addSong(getSplitKeys(), grammarSplitCheckBox.Checked, setting.orderSongKey, danmuItem.content, danmuItem.userName, 1, coldSameUserCheckBox.Checked, Int32.Parse(coldSameUserSecondTextBox.Text), isDebug, onlyIdlelist);
                                    if (r == OrderResult.Success)
                                    {
                                        //排队列表变化
                                        refershPlaylistListView();

                                        if (grabSongCheckBox.Checked)
                                        {
                                            SetText(Danmu.Common.TEXT("恭喜") + danmuItem.userName + Danmu.Common.TEXT("抢歌成功: ") + danmuItem.content);
                                        }
                                        else
                                        {
                                            SetText(danmuItem.userName + Danmu.Common.TEXT("点歌成功: ") + danmuItem.content);
                                        }

                                        // orderPaid decides the charge. Anybody mode, and
                                        // manager/streamer under the room-manager-free box, are
                                        // never charged. Otherwise the free balance is drawn first
                                        // and the paid balance only if that draw failed. A failed
                                        // draw does not remove the song that was just added.
                                        bool orderPaid = false;
                                        //房主&受信任不扣费 点歌处理
                                        if (orderlimitAnybodyCheckBox.Checked)
                                        {
                                            orderPaid = true;
                                        }
                                        if (!orderPaid && orderlimitRMFreeCheckBox.Checked)
                                        {
                                            if (danmuItem.role == RoleType.房管 || danmuItem.role == RoleType.主播)
                                            {
                                                orderPaid = true;
                                            }
                                        }
                                        if (!orderPaid && orderlimitFreeGiftCheckBox.Checked)
                                        {
                                            double freeCoin = Double.Parse(orderlimitFreeGiftPriceTextBox.Text.Trim());
                                            DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, freeCoin, true);
                                            if (drawResult == DrawResult.Success)
                                            {
                                                orderPaid = true;
                                            }
                                            // Saved whether or not the draw succeeded.
                                            saveGiftStat();//礼物状态
                                        }
                                        if (!orderPaid && orderlimitPayGiftCheckBox.Checked)
                                        {
                                            double payCoin = Double.Parse(orderlimitPayGiftPriceTextBox.Text.Trim());
                                            DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, payCoin, false);
                                            if (drawResult == DrawResult.Success)
                                            {
                                                orderPaid = true;
                                            }
                                            saveGiftStat();//礼物状态
                                        }
                                    }
                                    else if (r == OrderResult.错误点歌命令)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 点歌命令错误: ") + danmuItem.content);
                                    }
                                    else if (r == OrderResult.队列中已有歌曲)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 队列中已有此歌曲: ") + danmuItem.content);
                                    }
                                    else if (r == OrderResult.黑名单歌曲)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 黑名单歌曲禁止点播: ") + danmuItem.content);
                                    }
                                    else if (r == OrderResult.未到冷却时间)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 未到冷却时间: ") + danmuItem.content);
                                    }
                                    else if (r == OrderResult.未知错误)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 未知错误, 请稍后再试: ") + danmuItem.content);
                                    }
                                    else if (r == OrderResult.只允许点播空闲列表中的歌曲)
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("点歌失败, 只允许点播空闲列表中的歌曲: ") + danmuItem.content);
                                    }
                                }
                                else
                                {
                                    // If neither anybody mode nor a gift option is checked, a
                                    // refused request produces no message at all.
                                    if (orderlimitAnybodyCheckBox.Checked)
                                    {
                                        SetText(danmuItem.userName + Danmu.Common.TEXT("点歌失败: ") + danmuItem.content);
                                    }
                                    else if (orderlimitFreeGiftCheckBox.Checked || orderlimitPayGiftCheckBox.Checked)
                                    {
                                        // balance returns a ready-made string, which is inserted
                                        // into the shortfall message as is.
                                        string balance = musicSystem.giftStat.balance(danmuItem.userName);
                                        SetText(String.Format(Danmu.Common.TEXT("{0}点歌失败(余额{1}不足): {2}"), danmuItem.userName, balance, danmuItem.content));
                                    }
                                }
                            }
                            //切歌
                            else if ((isDebug && danmuItem.content.Trim().Contains(setting.cutSongKey)) ||
                                (danmuItem.content.Trim().Equals(setting.cutSongKey)
                                || danmuItem.content.Trim().StartsWith(setting.cutSongKey + Danmu.Common.TEXT("#"))))
                            {
                                // needHandle separates two cases. When no cut rule applies to the
                                // user, the message is ignored silently. When a rule applies but
                                // the balance is short, a failure is logged. In release builds the
                                // text must equal cutSongKey or start with cutSongKey plus "#",
                                // while debug mode also accepts any text containing the key. The
                                // streamer always passes; managers pass only when cutmodeRM is
                                // checked.
                                bool ok = false;
                                bool needHandle = false;
                                //霸王票判断
                                if (danmuItem.role == RoleType.主播 || (cutmodeRMCheckBox.Checked && danmuItem.role == RoleType.房管))
                                {
                                    needHandle = true;
                                    ok = true;
                                }
                                else if (cutmodeFreeGiftCheckBox.Checked)
                                {
                                    needHandle = true;
                                    double freeCoin = Double.Parse(cutmodeFreeGiftPriceTextBox.Text.Trim());
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, freeCoin, true);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                // The paid balance is checked only when the free check did not
                                // already grant permission. This covers users who are not covered
                                // by the role rule and have no free-gift mode.
                                if (!ok && cutmodePayGiftCheckBox.Checked)
                                {
                                    needHandle = true;
                                    double payCoin = Double.Parse(cutmodePayGiftPriceTextBox.Text.Trim());
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, payCoin, false);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                if (needHandle)
                                {
                                    if (ok)
                                    {
                                        // Skips to the next song on the currently selected output
                                        // device before anything is charged.
                                        NextSong(getOutputDevice());
                                        if (grabSongCheckBox.Checked)
                                        {
                                            SetText(danmuItem.userName + Danmu.Common.TEXT("切歌成功: ") + danmuItem.content + Danmu.Common.TEXT(", 抢歌开始") + danmuItem.content);
                                        }
                                        else
                                        {
                                            SetText(danmuItem.userName + Danmu.Common.TEXT("切歌成功: ") + danmuItem.content);
                                        }
                                        // The charge is skipped only when cutmodeRM is checked and
                                        // the user is a manager or the streamer. With that box
                                        // unchecked, even the streamer goes through the draws, and
                                        // a failed draw does not undo the cut.
                                        if (!(cutmodeRMCheckBox.Checked && (danmuItem.role == RoleType.房管 || danmuItem.role == RoleType.主播)))
                                        {
                                            bool b_save = false;
                                            if (cutmodeFreeGiftCheckBox.Checked)
                                            {
                                                double freeCoin = Double.Parse(cutmodeFreeGiftPriceTextBox.Text.Trim());
                                                DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, freeCoin, true);
                                                if (drawResult == DrawResult.Success)
                                                {
                                                    b_save = true;
                                                }
                                                saveGiftStat();//礼物状态
                                            }
                                            // The paid balance is drawn only if the free draw did
                                            // not succeed. The save below runs in this branch even
                                            // when the paid box is unchecked.
                                            if (!b_save)
                                            {
                                                if (cutmodePayGiftCheckBox.Checked)
                                                {
                                                    double payCoin = Double.Parse(cutmodePayGiftPriceTextBox.Text.Trim());
                                                    DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, payCoin, false);
                                                    if (drawResult == DrawResult.Success)
                                                    {
                                                        b_save = true;
                                                    }
                                                }
                                                saveGiftStat();//礼物状态
                                            }
                                        }
                                    }
                                    else
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("切歌失败, 余额不足: ") + danmuItem.content);
                                    }
                                }
                            }
                            //优先点播
                            else if (danmuItem.content.Trim().StartsWith(setting.priorSongKey))
                            {
                                // Follows the cut path's permission logic, with the priormode
                                // boxes and prices in place of the cutmode ones. The priority key
                                // is matched with StartsWith in both debug and release modes.
                                bool ok = false;
                                bool needHandle = false;
                                //霸王票判断
                                if (danmuItem.role == RoleType.主播 || (priormodeRMCheckBox.Checked && danmuItem.role == RoleType.房管))
                                {
                                    needHandle = true;
                                    ok = true;
                                }
                                else if (priormodeFreeGiftCheckBox.Checked)
                                {
                                    needHandle = true;
                                    double freeCoin = Double.Parse(priormodeFreeGiftPriceTextBox.Text.Trim());
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, freeCoin, true);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                if (!ok && priormodePayGiftCheckBox.Checked)
                                {
                                    needHandle = true;
                                    double payCoin = Double.Parse(priormodePayGiftPriceTextBox.Text.Trim());
                                    DrawResult drawResult = musicSystem.giftStat.query(danmuItem.userName, payCoin, false);
                                    if (drawResult == DrawResult.Success)
                                    {
                                        ok = true;
                                    }
                                }
                                if (needHandle)
                                {
                                    if (ok)
                                    {
                                        // priorSong takes the Platforms.DanmuItem form, so the
                                        // converted chat item is turned back into it here.
                                        Platforms.DanmuItem item = ConvertToOld(danmuItem);
                                        PriorResult priorResult;
                                        priorResult = musicSystem.priorSong(getSplitKeys(), grammarSplitCheckBox.Checked, setting.priorSongKey, item);
                                        if (priorResult == PriorResult.Success)
                                        {
                                            SetText(danmuItem.userName + Danmu.Common.TEXT("优先成功: ") + danmuItem.content + Danmu.Common.TEXT(", 将下一首播放"));
                                            // Charging follows the same exemption rule as a cut:
                                            // free balance first, then paid, saving after each
                                            // attempt. It runs only after priorSong reports
                                            // Success, so failed priority requests cost nothing.
                                            if (!(priormodeRMCheckBox.Checked && (danmuItem.role == RoleType.房管 || danmuItem.role == RoleType.主播)))
                                            {
                                                bool priorPaid = false;
                                                if (priormodeFreeGiftCheckBox.Checked)
                                                {
                                                    double freeCoin = Double.Parse(priormodeFreeGiftPriceTextBox.Text.Trim());
                                                    DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, freeCoin, true);
                                                    if (drawResult == DrawResult.Success)
                                                    {
                                                        priorPaid = true;
                                                    }
                                                    saveGiftStat();//礼物状态
                                                }
                                                if (!priorPaid)
                                                {
                                                    if (priormodePayGiftCheckBox.Checked)
                                                    {
                                                        double payCoin = Double.Parse(priormodePayGiftPriceTextBox.Text.Trim());
                                                        DrawResult drawResult = musicSystem.giftStat.draw(danmuItem.userName, payCoin, false);
                                                        if (drawResult == DrawResult.Success)
                                                        {
                                                            priorPaid = true;
                                                        }
                                                    }
                                                    saveGiftStat();//礼物状态
                                                }
                                            }
                                            // The playlist view is refreshed after charging
                                            // because the prioritised song has changed its
                                            // position in the queue.
                                            refershPlaylistListView();
                                        }
                                        else if (priorResult == PriorResult.未找到相应歌曲)
                                        {
                                            appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("优先失败, 未找到相应歌曲: ") + danmuItem.content);
                                        }
                                        else if (priorResult == PriorResult.错误优先命令)
                                        {
                                            appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("优先失败, 优先命令错误: ") + danmuItem.content);
                                        }
                                        else if (priorResult == PriorResult.未知错误)
                                        {
                                            appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("优先失败, 请稍后再试: ") + danmuItem.content);
                                        }
                                    }
                                    else
                                    {
                                        appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT("优先失败, 余额不足: ") + danmuItem.content);
                                    }
                                }
                            }
                            //查询余额
                            else if (danmuItem.content.Trim().StartsWith(Danmu.Common.TEXT("查询余额")))
                            {
                                // When the balance-query box is unchecked, these messages are
                                // consumed and ignored, because later branches never see them.
                                if (queryBalanceCheckBox.Checked)
                                {
                                    String balance = musicSystem.giftStat.balance(danmuItem.userName);
                                    appendSysLogRichTextBox(danmuItem.userName + Danmu.Common.TEXT(":") + balance);
                                }
                            }
                        }
                    }
                    else if (response is NoticeMessage)
                    {
                        //公告类型
                        string content = (response as NoticeMessage).Content;
                        // SetTextC drops blank notice text.
                        SetTextC(content);
                    }
                }
            }
            catch (Exception ex)
            {
                // One handler covers the whole batch: debug mode shows a dialog, and otherwise the
                // exception goes to the system log.
                if (isDebug)
                {
                    Danmu.Common.showError(ex);
                }
                else
                {
                    appendSysLogRichTextBox(ex);
                }
            }
        }
        /// <summary>
        /// Whitespace-only or null text is dropped. Anything else goes to the system log unchanged.
        /// </summary>
        public void SetTextC(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return;
            }
            appendSysLogRichTextBox(text);
        }

        /// <summary>
        /// Reads the platform and room from the selected scene. platformIndex and the platform
        /// label change only when a matching PlatformCell is found; otherwise platformIndex keeps
        /// its previous value, which CheckToSever and the start path later parse as an integer. The
        /// room box is filled and disabled because the room comes from the scene.
        /// </summary>
        private void InitPlatformRoom()
        {
            PlatformCell platformCell = PlatformsMapping.GetPlatformCellByPlatformID(scenesModel.SelectedSceneElement().UniqueRoom.PlatformId);
            if (platformCell != null)
            {
                platformIndex = platformCell.Id.ToString();
                label9.Text = GalriVia.Encrypt.TEXT("平台:") + platformCell.Alias ;
            }
            sysRoomIdTextBox.Text = scenesModel.SelectedSceneElement().UniqueRoom.RoomName;
            sysRoomIdTextBox.Enabled = false;
        }
        /// <summary>
        /// Order matters here. The cache, playlist and ini are set up first. Platform-based hiding
        /// then reads platformIndex. Gift stats are loaded before the gift-stat window may be
        /// opened automatically. The last three calls register with check and load further state.
        /// </summary>
        private void ConsoleForm_Load(object sender, EventArgs e)
        {
            initCache(getCachePath());
            resetPlaylist();
            initIni();
            sysStopButton.Visible = false;
            backupServerCheckBox.Visible = false;
            sysRestartButton.Enabled = true;

            // For the listed platform ids, the free-gift options for order, priority and cut are
            // hidden and also unchecked. Unchecking is needed because the message handler tests
            // Checked, not Visible, so a hidden but checked box would still run the free-gift
            // paths.
            List<string> noFreeGiftPlatformIds = new List<string> { "2", "9", "10", "13", "14", "15", "16", "20", "28", "801" };
            if (noFreeGiftPlatformIds.Contains(platformIndex))
            {
                orderlimitFreeGiftCheckBox.Visible = false;
                orderlimitFreeGiftCheckBox.Checked = false;
                orderlimitFreeGiftPriceTextBox.Visible = false;

                priormodeFreeGiftCheckBox.Visible = false;
                priormodeFreeGiftCheckBox.Checked = false;
                priormodeFreeGiftPriceTextBox.Visible = false;

                cutmodeFreeGiftCheckBox.Visible = false;
                cutmodeFreeGiftCheckBox.Checked = false;
                cutmodeFreeGiftPriceTextBox.Visible = false;
            }

            loadGiftStat();
            if (autoStartGiftstatCheckBox.Checked)
            {
                showGiftstatButton_Click(null, null);
            }
            CheckToSever();
            GenerateServerModel();
            LoadAdv();
        }
        
        /// <summary>
        /// Registers with check using platformIndex parsed as an integer, the version code and the
        /// room box text. Int32.Parse throws if platformIndex is not numeric.
        /// </summary>
        private void CheckToSever()
        {
            GalriVia.Check.Type type = GalriVia.Check.Type.music;
            // obsVersion 2 registers as the musicStudio type. Every other value registers as music.
            if(obsVersion == 2){
                // Only an obsVersion of exactly 2 selects the musicStudio type.
                type = GalriVia.Check.Type.musicStudio;
            }
            check.start(Int32.Parse(platformIndex), type, musicSystem.VersionCode, sysRoomIdTextBox.Text, "", "", "");
        }

        /// <summary>
        /// allowClose is set before ExitSystem so that the Close call inside it goes ahead. Cancel
        /// leaves everything running.
        /// </summary>
        public void sysCloseButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Danmu.Common.TEXT("确定退出吗?"), Danmu.Common.TEXT("退出"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                allowClose = true;
                ExitSystem();
            }
        }

        private void sysRoomIdTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the room box acts like the start button, so it can also stop a running
            // system because that button toggles on its label.
            if (e.KeyCode == Keys.Enter)
            {
                sysStartButton_Click(null, null);
            }
        }
        /// <summary>
        /// The button's current label selects the action. "启动" starts: set the starting state,
        /// clear isStop, request platform properties and connect, mark running, lock the device and
        /// cache controls, start the worker thread and timers, refresh both lists, and tell check
        /// the room. Any other label stops and closes the room. Exceptions are shown in a dialog.
        /// </summary>
        private void sysStartButton_Click(object sender, EventArgs e)
        {
            try
            {
                String text = sysStartButton.Text;
                if (text.Equals(GalriVia.Encrypt.TEXT("启动")))
                {
                    // The state is set before isStop is cleared, so the label already reads
                    // starting while the connection is being made.
                    setSysState((int)MusicProtocol.SystemState.starting);
                    //启动系统
                    isStop = false;
                    sysStartButton.Text = GalriVia.Encrypt.TEXT("停止");

                    string platformId = scenesModel.SelectedSceneElement().UniqueRoom.PlatformId;
                    string roomName = scenesModel.SelectedSceneElement().UniqueRoom.RoomName;
                    // The platform's properties for the room first: its default currency prices the paid gifts.
                    clientProxy.ReqPlatformProperty(platformId, roomName, null);
                    clientProxy.ConnectRoom(platformId, roomName);

                    // Running is reported as soon as ConnectRoom returns; nothing here waits for
                    // room messages to arrive.
                    setSysState((int)MusicProtocol.SystemState.running);

                    sysStopButton.Enabled = true; sysRestartButton.Enabled = true; sysStartButton.Enabled = true;
                    sysRoomIdTextBox.Enabled = false;

                    // Device and cache controls stay locked while running, so the output device
                    // cannot change under playback. sysStopButton_Click unlocks them again.
                    refershWaveOutDeviceButton.Enabled = false;
                    comboBoxSoundDevice.Enabled = false;
                    comboBoxOutputDevice.Enabled = false;
                    cacheFolderButton.Enabled = false;

                    // isStop was cleared above. SelfSleep returns early while isStop is true, so
                    // clearing it first keeps waits from ending at once.
                    initThread();

                    obsShowTimer.Start();

                    refershPlaylistListView();
                    refershIdlelistListView();
                    //获取播放信息与进度
                    playTimer.Start();

                    check.ChangeRoom(Int32.Parse(platformIndex), sysRoomIdTextBox.Text);
                }
                else
                {
                    sysStartButton.Text = GalriVia.Encrypt.TEXT("启动");
                    //停止系统
                    sysStopButton_Click(null, null);

                    clientProxy.CloseRoom();
                }
            }
            catch (Exception ex)
            {
                Danmu.Common.showError(ex);
            }
        }
        
        private delegate void RefershSysInfoDelegate(string s);
        /// <summary>
        /// Called from any thread. Off the UI thread it re-invokes itself through Invoke, which
        /// blocks until the label is set. Errors are shown only in debug mode and otherwise
        /// ignored.
        /// </summary>
        private void refreshSysInfo(string s)
        {
            try
            {
                if (this.sysStateLabel.InvokeRequired)
                {
                    RefershSysInfoDelegate d = new RefershSysInfoDelegate(refreshSysInfo);
                    this.sysStateLabel.Invoke(d, new object[] { s });
                }
                else
                {   
                    this.sysStateLabel.Text = s;
                }
            }
            catch (Exception ex)
            {
                if(isDebug){
                    Danmu.Common.showError(ex);
                }
            }
        }

        /// <summary>
        /// musicSystem is updated first because refershSysStateLabel reads the state back from it
        /// to choose the text.
        /// </summary>
        private void setSysState(int state)
        {
            musicSystem.setState(state);
            refershSysStateLabel();
            
        }
        /// <summary>
        /// Maps the stored code to a label. Codes -1, -2, 1, 2 and 3 get their own text, and any
        /// other value keeps the default "停止". The text goes to the status label, the log and, when
        /// sharedMemory exists, out through SendState after its setting counter is reset.
        /// </summary>
        private void refershSysStateLabel()
        {
            string s = Danmu.Common.TEXT("停止");

            switch (musicSystem.getState())
            {
                case -1:
                    s = Danmu.Common.TEXT("已停止");
                    break;
                case -2:
                    s = Danmu.Common.TEXT("停止中");
                    break;
                case 1:
                    s = Danmu.Common.TEXT("启动中");
                    break;
                case 2:
                    s = Danmu.Common.TEXT("运行中");
                    break;
                case 3:
                    s = Danmu.Common.TEXT("重启中");
                    break;
            }
            refreshSysInfo(s);
            SetText(Danmu.Common.TEXT("点歌系统") + s);
            if(sharedMemory != null)
            {
                sharedMemory.resetNeedSetSettingTimes();
                sharedMemory.SendState(s);
            }
        }

        /// <summary>
        /// Sets stopping, then raises isStop. The 200 ms pause gives loops that poll isStop time to
        /// notice, since SelfSleep checks every 50 ms, before CloseWaveOut releases the audio
        /// output. It then unlocks the device controls, clears the play info, stops playTimer and
        /// sets stopped. The room connection is left open; callers close it.
        /// </summary>
        public void sysStopButton_Click(object sender, EventArgs e)
        {
            setSysState((int)MusicProtocol.SystemState.stoping);
            try
            {
                backupServerCheckBox.Enabled = true;
                //停止系统
                isStop = true;
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Danmu.Common.showError(ex);
            }
            CloseWaveOut();

            sysStopButton.Enabled = false; sysRestartButton.Enabled = true; sysStartButton.Enabled = true;
            sysRoomIdTextBox.Enabled = false;
            refershWaveOutDeviceButton.Enabled = true;
            comboBoxSoundDevice.Enabled = true;
            comboBoxOutputDevice.Enabled = true;
            cacheFolderButton.Enabled = true;

            playInfoNameTextBox.Text = "";
            playInfoArtistTextBox.Text = "";
            playInfoTotalTimeTextBox.Text = "";
            playInfoCurrentTimeTextBox.Text = "";
            playInfoLyricTextBox.Text = "";
            // The position bar is reset to 0 so a later start does not show the old track's
            // progress.
            trackBarPosition.Value = 0;
            
            //停止播放
            if (playTimer != null)
            {
                playTimer.Stop();
            }

            setSysState((int)MusicProtocol.SystemState.stoped);
        }
        /// <summary>
        /// Stops the system, closes the room and removes the three clientProxy handlers, so that
        /// proxy no longer calls into this form after it closes. o is invoked when not null. The
        /// tray icon is hidden and disposed before Close, so no icon is left behind after the form
        /// goes.
        /// </summary>
        private void sysRestartButton_Click(object sender, EventArgs e)
        {
            setSysState((int)SystemState.restarting);
            sysStopButton_Click(null, null);
            //注销房间
            clientProxy.CloseRoom();
            //注销监听
            clientProxy.OnMessage -= new EventHandler<DanmuMessageEventArgs>(this.ClientProxy_OnMessage);
            clientProxy.OnReport -= new EventHandler<StringMessageEventArgs>(this.ClientProxy_OnReport);
            clientProxy.OnError -= new EventHandler<StringMessageEventArgs>(this.ClientProxy_OnError);

            // o is invoked only when it is not null.
            if (o != null)
            {
                o.Invoke();
            }

            this.mainNotifyIcon.Visible = false;
            this.mainNotifyIcon.Dispose();
            this.Close();
        }

        /// <summary>
        /// Hides the tray icon, closes audio, stops, closes the form, then ends the process through
        /// taskkill. If any step throws, taskkill still runs from the catch block, so exit does not
        /// depend on the earlier steps succeeding.
        /// </summary>
        public void ExitSystem()
        {
            try
            {
                this.mainNotifyIcon.Visible = false;
                CloseWaveOut();
                sysStopButton_Click(null, null);
                this.Close();
                isStop = true;
                Danmu.Common.taskkill();
            }
            catch (Exception)
            {
                Danmu.Common.taskkill();
            }
        }
        /// <summary>
        /// Sleeps in 50 ms steps until totalTime is reached, checking isStop after each step and
        /// returning at once when it is set. A negative totalTime becomes 100. For 120 the loop
        /// runs three steps, about 150 ms in total; for 0 it returns at once.
        /// </summary>
        private void SelfSleep(int totalTime)
        {
            try
            {
                if (totalTime < 0)
                {
                    totalTime = 100;
                }
                int selfTime = 0;
                while (selfTime < totalTime)
                {
                    Thread.Sleep(50);
                    selfTime = selfTime + 50;
                    if (isStop)
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(ex);
                }
                else
                {
                    appendSysLogRichTextBox(ex);
                }
            }
        }
        /// <summary>
        /// Shows the message, then pauses the calling thread for 2 seconds when the trimmed text
        /// starts with "Error". This slows whatever retry loop is reporting errors. Failures are
        /// shown or logged by isDebug.
        /// </summary>
        private void report(string message)
        {
            try
            {
                SetText(message);
                if (message.Trim().StartsWith(Danmu.Common.TEXT("Error")))
                {
                    System.Threading.Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                if (isDebug)
                {
                    Danmu.Common.showError(ex);
                }
                else
                {
                    appendSysLogRichTextBox(ex);
                }
            }
        }
        /// <summary>
        /// Errors go to the same output as ordinary messages, with no pause and no exception
        /// handling.
        /// </summary>
        private void error(string message)
        {
            SetText(message);
        }

        #endregion

        #endregion 
    }
}
