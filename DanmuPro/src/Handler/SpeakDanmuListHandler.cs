/*
 * Turns incoming gift, follow and join events into automatic thank-you or welcome chat messages,
 * and also sends timed content messages on a repeating schedule. Event lists come in through
 * either of two entry points and go one item at a time through HandleSpeak to a per-type sender.
 * Each sender builds its text from a randomly chosen template line, then applies its own cooldown
 * before passing the text to the proxy's SpeakInfo. A DispatcherTimer started in the constructor
 * checks the static content list every 200 ms. Every outgoing message depends on the proxy and its
 * SpeakInfo being present; when they are missing, each path does nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using DanmuPro.Model;
using DanmuPro.Model.Enum;
using DanmuPro.OtherModule;
using System.Windows;
using System.Windows.Threading;
using DanmuPro.Conf;
using Calabash.Dialog;
using Calabash.Dialog.Model;
using DanmuPro.BLL;
using Fleck;
using DanmuPro.Model.Storage;
using CalabashTools;
using System.Windows.Controls;
using System.Diagnostics;
using DanmuPro.ViewModel;
using Calabash.Platform.Model;
using DanmuPro.Distribute;
using static DanmuPro.Model.SpeakSettingModel;

namespace DanmuPro.Handler
{
    public class SpeakDanmuListHandler
    {

        /// <summary>
        /// Static, so the record and content lists are shared by every instance; they are filled
        /// from SpeakInfo when the constructor runs and are not refreshed after that.
        /// </summary>
        internal static DanmuPro.Model.SpeakSettingModel.RecordElementList recordElementList;
        internal DanmuPro.Model.SpeakSettingModel.RecordElement recordElement;
        internal static DanmuPro.Model.SpeakSettingModel.ContentElementList contentElementList;
        private DanmuPro.Model.SpeakSettingModel.RecordElementList tempRecordElementList = new DanmuPro.Model.SpeakSettingModel.RecordElementList();
        private DanmuPro.OtherModule.OtherProxy _otherProxy;
        /// <summary>
        /// Last gift actually sent and the second it was sent. SendGiftText uses both to apply the
        /// cooldown and to merge repeats of the same gift from the same sender.
        /// </summary>
        private SendGiftMessage lastGiftItem;
        private long lastGiftTime;
        /// <summary>
        /// Each field starts at 0, so the first follow or join passes its cooldown check, because
        /// the current stamp minus 0 is far above any realistic cooldown.
        /// </summary>
        private long lastFollowTime;
        private long lastJoinTime;
        private Settings settings;
        private MainWindow mainWindow;
        private WordsStorage ws;
        /// <summary>
        /// Ticks on the dispatcher thread, so SpeakTimer_Tick runs alongside other UI work and can
        /// touch element state without locking.
        /// </summary>
        internal System.Windows.Threading.DispatcherTimer speakTimer = new DispatcherTimer();

        /// <summary>
        /// The order matters. The proxy must be assigned before the two Init calls read SpeakInfo,
        /// and the timer starts last so its first tick sees the loaded content list.
        /// </summary>
        internal SpeakDanmuListHandler(MainWindow mainWindow, DanmuPro.OtherModule.OtherProxy otherProxy)
        {
            this.mainWindow = mainWindow;
            this.settings = Settings.Instance("settings.ini");
            ws = DanmuPro.Model.Storage.WordsStorage.Instance();
            this._otherProxy = otherProxy;
            InitSpeakRecordElementList();
            //otherSpeak
            InitSpeakContentElementList();
            RegularTimeSpeak();
        }

        /// <summary>
        /// Passes each item to HandleSpeak unchanged and catches nothing, so an exception thrown
        /// while handling one item stops the rest of the list.
        /// </summary>
        internal void mainWindow_OnSpeakDanmuListDistribute(object sender, SpeakMessageEventArgs e)
        {
            if (e == null || e.danmus == null || e.speakSetting == null)
            {
                return;
            }
            foreach (ShowItem item in e.danmus)
            {
                HandleSpeak(item, e.speakSetting);
            }

        }

        /// <summary>
        /// Differs from the other entry point in two ways. It works on the copy returned by
        /// AppBLL.GetNewItem, and it logs any exception instead of letting it escape. An exception
        /// still ends the loop at that item.
        /// </summary>
        internal void OnDanmuListReceive(SpeakMessageEventArgs e)
        {
            if (e == null || e.danmus == null || e.speakSetting == null)
            {
                return;
            }
            try
            {
                foreach (ShowItem sitem in e.danmus)
                {
                    ShowItem item = AppBLL.GetNewItem(sitem);
                    HandleSpeak(item, e.speakSetting);

                }
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
                Console.WriteLine("--------------OnSpeakDanmuListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// 处理发言
        /// </summary>
        /// <param name="item"></param>
        /// <param name="speakSettingModel"></param>
        private void HandleSpeak(ShowItem item, SpeakSettingModel speakSettingModel)
        {
            if (item == null || speakSettingModel == null)
            {
                return;
            }
            // The casts use `as`, so a payload whose type does not match gives null, and the
            // sender then returns quietly. Item types other than Gift, Follow and Join are
            // ignored.
            if (item.type == ShowItem.Type.Gift)
            {
                SendGiftMessage giftMessage = item.danmu as SendGiftMessage;
                SendGiftText(giftMessage, speakSettingModel.thanksSetting);
            }
            else if (item.type == ShowItem.Type.Follow)
            {
                FollowMessage followMessage = item.danmu as FollowMessage;
                SendFollowText(followMessage, speakSettingModel.thanksSetting);
            }
            else if (item.type == ShowItem.Type.Join)
            {
                JoinRoomMessage joinMessage = item.danmu as JoinRoomMessage;
                SendJoinText(joinMessage, speakSettingModel.thanksSetting);
            }
            item = null;
        }

        /// <summary>
        /// 发送礼物发言
        /// </summary>
        /// <param name="giftMessage"></param>
        /// <param name="thanksSetting"></param>
        private void SendGiftText(SendGiftMessage giftMessage, SpeakThanksSetting thanksSetting)
        {
            if (giftMessage == null || thanksSetting == null || _otherProxy == null
                || _otherProxy.SpeakInfo == null)
            {
                return;
            }
            // When the setting to thank only for paid gifts is on, free gifts produce no message
            // and do not touch the cooldown state.
            if (settings.FindSpeakThankPayGift() && giftMessage.IsFree)
            {
                return;
            }
            int mergeSeconds = thanksSetting.SpeakThanksGiftMergeSecond;
            int cooldown = thanksSetting.SpeakThanksGiftCoolDown;
            long nowTime = DateTimeBLL.CurrentSecondStamp();
            string speakText = GetSpeakGiftFormat(giftMessage, thanksSetting);
            if (string.IsNullOrEmpty(speakText))
            {
                return;
            }
            // Worked example with cooldown 5 and merge 10, after a send at t=100. At t=103 every
            // gift is dropped. At t=107 the same sender and gift is dropped by the merge check,
            // but a different gift is sent. At t=110 the same sender and gift is sent again.
            long deltaTime = nowTime - lastGiftTime;
            if (deltaTime >= cooldown)
            {
                if (lastGiftItem == null)
                {
                    this.lastGiftItem = giftMessage;
                    this.lastGiftTime = nowTime;
                    this._otherProxy.SpeakInfo.SendSpecifics(speakText, 50);
                    return;
                }
                // Names are resolved the same way as in GetSpeakGiftFormat: the gift's nickname,
                // else its name, else the raw GiftId. Two ids that map to the same display name
                // therefore count as the same gift.
                Gift lastGift = GiftBLL.GetGiftById(this.lastGiftItem.GiftId);
                Gift gift = GiftBLL.GetGiftById(giftMessage.GiftId);
                string lastGiftName = lastGift == null ? this.lastGiftItem.GiftId : string.IsNullOrEmpty(lastGift.Nickname) ? lastGift.Name : lastGift.Nickname;
                string giftName = gift == null ? giftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
                if (lastGiftItem.FromUser.NickName == giftMessage.FromUser.NickName
                     && lastGiftName == giftName)
                {
                    // A suppressed repeat does not update lastGiftTime, so the merge window keeps
                    // counting from the last message actually sent.
                    if (deltaTime < mergeSeconds)
                    {
                        return;
                    }
                    this.lastGiftItem = giftMessage;
                    this.lastGiftTime = nowTime;
                    this._otherProxy.SpeakInfo.SendSpecifics(speakText, 50);
                    return;
                }
                this.lastGiftItem = giftMessage;
                this.lastGiftTime = nowTime;
                this._otherProxy.SpeakInfo.SendSpecifics(speakText, 50);
            }
        }
        /// <summary>
        /// 发送关注发言
        /// </summary>
        /// <param name="follow"></param>
        /// <param name="thanksSetting"></param>
        private void SendFollowText(FollowMessage follow, SpeakThanksSetting thanksSetting)
        {
            if (follow == null || thanksSetting == null || _otherProxy == null
                || _otherProxy.SpeakInfo == null)
            {
                return;
            }
            int cooldown = thanksSetting.SpeakThanksFollowCoolDown;
            long nowTime = DateTimeBLL.CurrentSecondStamp();
            string speakText = GetSpeakFollowFormat(follow, thanksSetting);
            if (string.IsNullOrEmpty(speakText))
            {
                return;
            }
            // Follows that arrive within the cooldown are dropped, not queued. With a cooldown of
            // 30 and a send at t=100, a follow at t=120 is lost and one at t=131 is sent.
            if (nowTime - lastFollowTime >= cooldown)
            {
                this._otherProxy.SpeakInfo.SendSpecifics(speakText, 50);
                lastFollowTime = nowTime;
            }
        }
        /// <summary>
        /// 发送入场发言
        /// </summary>
        /// <param name="join"></param>
        /// <param name="thanksSetting"></param>
        private void SendJoinText(JoinRoomMessage join, SpeakThanksSetting thanksSetting)
        {
            if (join == null || thanksSetting == null || _otherProxy == null
                || _otherProxy.SpeakInfo == null)
            {
                return;
            }
            int cooldown = thanksSetting.SpeakWelcomeJoinCoolDown;
            long nowTime = DateTimeBLL.CurrentSecondStamp();
            string speakText = GetSpeakJoinFormat(join, thanksSetting);
            if (string.IsNullOrEmpty(speakText))
            {
                return;
            }
            // Uses the same drop-not-queue rule as follows, but with its own timestamp, so joins
            // and follows never block each other.
            if (nowTime - lastJoinTime >= cooldown)
            {
                this._otherProxy.SpeakInfo.SendSpecifics(speakText, 50);
                lastJoinTime = nowTime;
            }
        }
        /// <summary>
        /// 获取礼物发言格式
        /// </summary>
        /// <param name="giftMessage"></param>
        /// <param name="thanksSetting"></param>
        /// <returns></returns>
        private string GetSpeakGiftFormat(SendGiftMessage giftMessage, SpeakThanksSetting thanksSetting)
        {
            if (giftMessage == null || thanksSetting == null)
            {
                return "";
            }
            string format = thanksSetting.SpeakThanksGiftFormat;
            if (string.IsNullOrEmpty(format))
            {
                return "";
            }
            // Each line of the template is one variant; blank lines are dropped, so a template
            // with only line breaks gives an empty array and nothing is sent.
            string[] formats = format.Split(new string[] { DanmuConfig.NEW_LINE }, StringSplitOptions.RemoveEmptyEntries);
            if (formats == null || formats.Length == 0)
            {
                return "";
            }
            Random rad = new Random();
            int randomNumber = rad.Next(formats.Length);
            string speakText = formats[randomNumber];
            // Throws if FromUser or its NickName is null. Callers either catch the exception
            // (OnDanmuListReceive) or let it propagate.
            string sender = giftMessage.FromUser.NickName.ToString();
            string count = giftMessage.Count.ToString();
            Gift gift = GiftBLL.GetGiftById(giftMessage.GiftId);
            string giftName = gift == null ? giftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
            // Combo text appears only for combos above 1. For a single gift, $combo$ becomes an
            // empty string.
            string combo = giftMessage.Combo > 1 ? giftMessage.Combo.ToString() : "";
            string rand = GetSpeakGiftRandsuf(thanksSetting);
            string comboText = string.IsNullOrEmpty(combo) ? "" : CalabashTools.Encrypt.TEXT("x ") + combo;
            if (string.IsNullOrEmpty(combo))
            {
                speakText = speakText.Replace("x", "");
            }
            // The suffix from GetSpeakGiftRandsuf goes only where the template has $random$,
            // unlike follow and join, which always append it at the end.
            speakText = speakText.Replace("$sender$", sender)
                .Replace("$num$", count)
                .Replace("$gift$", giftName)
                .Replace("$random$", rand)
                .Replace("$combo$", comboText);
            // Text longer than 50 characters after substitution becomes empty, and SendGiftText
            // then sends nothing. A long nickname or gift name can therefore silence the message
            // entirely.
            if (speakText.Length > 50)
            {
                speakText = string.Empty;
            }
            return speakText;
        }
        /// <summary>
        /// 获取关注发言格式
        /// </summary>
        /// <param name="follow"></param>
        /// <param name="thanksSetting"></param>
        /// <returns></returns>
        private string GetSpeakFollowFormat(FollowMessage follow, SpeakThanksSetting thanksSetting)
        {
            if (follow == null || thanksSetting == null)
            {
                return "";
            }
            string format = thanksSetting.SpeakThanksFollowFormat;
            if (string.IsNullOrEmpty(format))
            {
                return "";
            }
            string[] formats = format.Split(new string[] { DanmuConfig.NEW_LINE }, StringSplitOptions.RemoveEmptyEntries);
            if (formats == null || formats.Length == 0)
            {
                return "";
            }
            Random rad = new Random();
            int randomNumber = rad.Next(formats.Length);
            string speakText = formats[randomNumber];
            string sender = follow.FromUser.NickName;
            // The random suffix is appended after substitution, so it counts toward the length
            // limit. A 20-character line plus a 40-character suffix exceeds a limit of 50, and the
            // follow message is dropped.
            speakText = speakText.Replace("$sender$", sender) + GetSpeakFollowRandsuf(thanksSetting);
            // Checks against DanmuConfig.SPEAKER_MAX_LENGTH, whereas the gift path compares with a
            // literal 50.
            if (speakText.Length > DanmuConfig.SPEAKER_MAX_LENGTH)
            {
                speakText = string.Empty;
            }
            return speakText;
        }

        /// <summary>
        /// 获取入场发言格式
        /// </summary>
        /// <param name="join"></param>
        /// <param name="thanksSetting"></param>
        /// <returns></returns>
        private string GetSpeakJoinFormat(JoinRoomMessage join, SpeakThanksSetting thanksSetting)
        {
            if (join == null || thanksSetting == null)
            {
                return "";
            }
            string format = thanksSetting.SpeakWelcomeJoinFormat;
            if (string.IsNullOrEmpty(format))
            {
                return "";
            }
            string[] formats = format.Split(new string[] { DanmuConfig.NEW_LINE }, StringSplitOptions.RemoveEmptyEntries);
            if (formats == null || formats.Length == 0)
            {
                return "";
            }
            Random rad = new Random();
            int randomNumber = rad.Next(formats.Length);
            string speakText = formats[randomNumber];
            string sender = join.FromUser.NickName;
            // Works the same way as the follow text, including the appended suffix counting toward
            // the SPEAKER_MAX_LENGTH check.
            speakText = speakText.Replace("$sender$", sender) + GetSpeakJoinRandsuf(thanksSetting);
            if (speakText.Length > DanmuConfig.SPEAKER_MAX_LENGTH)
            {
                speakText = string.Empty;
            }
            return speakText;
        }
        /// <summary>
        /// 获取礼物发言后缀
        /// </summary>
        /// <returns></returns>
        private string GetSpeakGiftRandsuf(SpeakThanksSetting thanksSetting)
        {
            // Each of the three suffix methods reads its own flag and key from the thanks
            // settings. The choice of suffix, or an empty one, is left to SpeakInfo.GetRandSuf.
            if (thanksSetting == null || _otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return "";
            }
            bool isRand = thanksSetting.SpeakIsThanksGiftRandomSuffix;
            string randKeyPath = thanksSetting.SpeakThanksGiftRandomSuffixKey;
            return _otherProxy.SpeakInfo.GetRandSuf(isRand, randKeyPath);
        }
        /// <summary>
        /// 获取关注发言后缀
        /// </summary>
        /// <returns></returns>
        private string GetSpeakFollowRandsuf(SpeakThanksSetting thanksSetting)
        {
            if (thanksSetting == null || _otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return "";
            }
            bool isRand = thanksSetting.SpeakIsThanksFollowRandomSuffix;
            string randKeyPath = thanksSetting.SpeakThanksFollowRandomSuffixKey;
            return _otherProxy.SpeakInfo.GetRandSuf(isRand, randKeyPath);
        }
        /// <summary>
        /// 获取入场发言后缀
        /// </summary>
        /// <returns></returns>
        private string GetSpeakJoinRandsuf(SpeakThanksSetting thanksSetting)
        {
            if (thanksSetting == null || _otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return "";
            }
            bool isRand = thanksSetting.SpeakIsWelcomeJoinRandomSuffix;
            string randKeyPath = thanksSetting.SpeakWelcomeJoinRandomSuffixKey;
            return _otherProxy.SpeakInfo.GetRandSuf(isRand, randKeyPath);
        }
        #region SpeakManaual
        /// <summary>
        /// Sends the trimmed text box content as it is. There is no empty check or cooldown here,
        /// so every call sends through SpeakInfo.
        /// </summary>
        internal void SpeakManaualChanged()
        {
            string content = mainWindow.SpeakManualTextBox.Text.Trim();
            if (_otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return;
            }
            this._otherProxy.SpeakInfo.SendSpecifics(content, 50);
        }

        #endregion
        #region SpeakRecord
        internal void InitSpeakRecordElementList()
        {
            if (_otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return;
            }
            // Keeps a reference to SpeakInfo's list in the static field, if the proxy is present;
            // otherwise the field keeps its previous value, which may be null.
            recordElementList = _otherProxy.SpeakInfo.RecordList;
        }
        #endregion
        #region SpeakContentElement
        /// <summary>
        /// 周期性检查多个内容
        /// 200ms，每次检查内容是否超时，循环
        /// </summary>
        private void RegularTimeSpeak()
        {
            speakTimer.Interval = TimeSpan.FromMilliseconds(200);
            speakTimer.Tick += new System.EventHandler(SpeakTimer_Tick);
            speakTimer.Start();
        }
        private void SpeakTimer_Tick(object sender, EventArgs e)
        {
            if (contentElementList == null || contentElementList.ContentElements == null
                || _otherProxy == null || _otherProxy.SpeakInfo == null) { return; }
            // Indexes by position and reads Count on every pass, so a list that grows between
            // ticks is picked up on the next tick.
            for (int i = 0; i < contentElementList.ContentElements.Count; i++)
            {
                var contentElement = contentElementList.ContentElements[i];
                // Only elements whose SpeakType string equals the name of SpeakType.time are
                // scheduled here; all others are skipped.
                if (contentElement.SpeakType != Convert.ToString(SpeakType.time))
                {
                    continue;
                }
                // The try sits inside the loop, so a SpeakTime that Convert.ToDateTime cannot
                // parse only skips that element for this tick. The same error is printed again
                // every 200 ms.
                try
                {
                    string startTime = DateTimeBLL.GetTimeHHMMSSByDateTime2(Convert.ToDateTime(contentElement.SpeakTime));
                    string nowTime = DateTimeBLL.GetTimeHHMMSSNow();
                    long currentStamp = DateTimeBLL.CurrentSecondStamp();
                    // SpeakStatus and CanSend must both be true. Clearing either one pauses the
                    // element without losing its lastSendTime.
                    if (contentElement.SpeakStatus && contentElement.CanSend)
                    {
                        // The suffix flag and key come from the global settings, not from the
                        // element. The suffix is built on every tick that reaches this point, even
                        // if nothing ends up being sent.
                        bool isRand = settings.FindSpeakContentRandSuf();
                        string randKeyPath = settings.FindSpeakGiftRandomSuffixKey();
                        string speakContent = contentElement.SpeakContent;
                        speakContent += this._otherProxy.SpeakInfo.GetRandSuf(isRand, randKeyPath);
                        // After the first send, the element repeats every SpeakSecond seconds
                        // counted from lastSendTime. With SpeakSecond 60 and lastSendTime 1000,
                        // ticks up to 1059 skip and the tick at 1060 sends.
                        if (contentElement.IsSend)
                        {
                            if (currentStamp - contentElement.lastSendTime >= contentElement.SpeakSecond)
                            {
                                this._otherProxy.SpeakInfo.SendSpecifics(speakContent, 50);
                                contentElement.IsSend = true;
                                contentElement.lastSendTime = currentStamp;
                                ConsoleBLL.WriteLine("OtherSpeak-----------" + speakContent + "---" + DateTimeBLL.Format2DateFull(Convert.ToInt32(currentStamp)), ConsoleColor.White);

                            }
                        }
                        else
                        {

                            // Before the first send, the element waits until its SpeakTime is at
                            // or before now. It then sends once and sets IsSend, which moves it to
                            // the interval branch above.
                            if (DateTime.Compare(Convert.ToDateTime(contentElement.SpeakTime), DateTime.Now) <= 0)
                            {
                                this._otherProxy.SpeakInfo.SendSpecifics(speakContent, 50);
                                contentElement.IsSend = true;
                                contentElement.lastSendTime = currentStamp;
                                ConsoleBLL.WriteLine("FirstSpeak-----------" + speakContent + "---" + DateTimeBLL.Format2DateFull(Convert.ToInt32(currentStamp)), ConsoleColor.White);

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("发言错误:" + ex.ToString());
                }
            }
        }


        /// <summary>
        /// Must run after _otherProxy is set. Otherwise contentElementList stays null and every
        /// timer tick returns at once.
        /// </summary>
        internal void InitSpeakContentElementList()
        {
            if (_otherProxy == null || _otherProxy.SpeakInfo == null) { return; }
            contentElementList = _otherProxy.SpeakInfo.ContentList;
        }
        #endregion
    }
}
