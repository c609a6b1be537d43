/*
 * Queues chat, gift, join, follow and notice messages and speaks them one at a time on a loop that
 * the constructor hands to AppBLL.StartThread. OnDanmuListReceive wraps each message in a
 * ReadModel, appends it to readList and trims the oldest entries to the configured cache size.
 * StartupVoiceAsync calls PlayContent and then sleeps for the last clip's length plus the
 * configured cooldown. PlayContent picks a random entry, with a pending test voice going first,
 * and builds its text from the per-type template. PlayWave then speaks it with the Windows
 * SpeechSynthesizer, or gets a WAV stream for the iFlytek, Baidu or USC service from
 * Calabash.ASR.TTS and plays it on the NAudio output type named in settings. After an entry is
 * spoken, it and every entry queued before it are dropped from readList, and the removals in
 * OnDanmuListReceive and the Read* methods lock the list itself.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Model.Enum;
using NAudio.Wave;
using Newtonsoft.Json;
using ReportProcess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using NAudio.Wave.SampleProviders;
using System.Threading;
using System.IO;
using NAudio.Wave.Compression;
using System.IO.Compression;
using Calabash.ASR.Param;
using Calabash.ASR;
using Calabash.Platform.Model;
using System.Speech.Synthesis;

namespace DanmuPro.Handler
{
    public class VoiceDanmuListHandler
    {
        #region 委托

        /// <summary>
        /// Signature of the callback raised when NAudio reports that playback has stopped.
        /// </summary>
        internal delegate void PlaybackStopped();     //播放完成后委托

        #endregion

        #region 事件

        /// <summary>
        /// Raised from WaveOut_PlaybackStopped, where any exception a subscriber throws is
        /// swallowed.
        /// </summary>
        internal event PlaybackStopped OnPlaybackStopped;     //播放完成事件

        #endregion

        #region 夹装弹药

        /// <summary>
        /// Current NAudio output device. CreateWave disposes and rebuilds it before every online
        /// clip, and it stays null when no output type matches or creation fails, which makes
        /// PlayWave skip the clip.
        /// </summary>
        private IWavePlayer _waveOut;//WaveOut的主要动作是PLAY方法，只要这方法被呼叫，MP3就开始播放了。
        /// <summary>
        /// WAV stream returned by the TTS service for the current clip, kept in a field so it
        /// outlives CreateInputStream while the player reads from it.
        /// </summary>
        private Stream _playerStream;               //音频流
        /// <summary>
        /// WaveFileReader over _playerStream. PlayWave reads its TotalTime to set the clip length
        /// that the read loop waits for.
        /// </summary>
        private WaveStream _reader;
        /// <summary>
        /// 弹幕语音播放时长
        /// </summary>
        private int _waveDuration;
        private IntPtr session_ID;         //科大讯飞使用的一些参数
        private Settings _setting;                  //Settings的东西
        /// <summary>
        /// Fallback wait in milliseconds for the read loop when both clip length and cooldown are
        /// zero, so an empty queue is polled every 50 ms instead of in a tight loop.
        /// </summary>
        const int REPONSE_TIME = 50;      //处理完进程暂停时间
        const Int32 DEFAULT_CD_MILLIS = 0;
        /// <summary>
        /// Cooldown between clips in milliseconds, taken from ReadCd seconds times 1000. For
        /// example, ReadCd 2 gives 2000.
        /// </summary>
        private int _cdMillis;
        /// <summary>
        /// Result of the last iFlytek login. 0 is treated as logged in, and any other value makes
        /// GetTTSStream try again. VoiceLogout puts it back to -1.
        /// </summary>
        private int _iFlytekLoginResult = -1;
        /// <summary>
        /// Pending messages, oldest first. New ones are appended at the end, and a spoken entry is
        /// removed together with every entry before it.
        /// </summary>
        internal List<ReadModel> readList = new List<ReadModel>();       // 临时处理过弹幕列表，准备朗读
        /// <summary>
        /// Maximum number of pending entries. It is replaced by ReadCache on every received message
        /// whose event carries item settings.
        /// </summary>
        private int _cache = 30;
        /// <summary>
        /// Set by ClearReadList to end the read loop. Nothing in this class sets it back to false.
        /// </summary>
        private bool _isStop;
        private ShowItem _readContent = new ShowItem();
        /// <summary>
        /// Text of the last message formatted for speech, shared by the Read* methods.
        /// </summary>
        private string _readText = "";
        /// <summary>
        /// Last gift that was spoken. ReadGiftMessage compares its sender nickname and gift display
        /// name with each new gift to merge repeats.
        /// </summary>
        Calabash.Platform.Model.SendGiftMessage lastGiftItem = null;
        /// <summary>
        /// 最后一次礼物时间，用于礼物合并播放，判断礼物合并秒数
        /// </summary>
        private long lastGiftTime = 0;
        /// <summary>
        /// Output latency in milliseconds passed to the NAudio players built by CreateWave.
        /// </summary>
        private int _lanyery = 400;
        //需要测试语音的个数
        internal IDictionary<String, VoiceModel> testCache = new Dictionary<String, VoiceModel>();
        /// <summary>
        /// Created lazily by InitTTS. One instance serves all three online services.
        /// </summary>
        private Calabash.ASR.TTS tts = null;
        /// <summary>
        /// Used only to reach the UI dispatcher and the device combo box when players are built.
        /// </summary>
        private MainWindow _mainWindow = null;
        /// <summary>
        /// Plan type passed to VoiceBLL.IsRightSpeaker before an online voice is played.
        /// </summary>
        private int _packageType = 0;
        private string _baiduApiKey = "";
        private string _baiduSecretKey = "";
        /// <summary>
        /// Starts at construction time. Until SetKeyEcpireDate sets a later date, every online
        /// voice is refused as soon as that moment has passed.
        /// </summary>
        private DateTime _keyExpireDate = DateTime.Now;
        /// <summary>
        /// Windows speech engine, used when a voice's Server is "System". InitSystemSpeach prefers
        /// an installed zh-CN voice for it.
        /// </summary>
        private SpeechSynthesizer _systemSpeech = null;

        public VoiceDanmuListHandler(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            // Starts the read loop, which keeps running until ClearReadList sets _isStop.
            AppBLL.StartThread(StartupVoiceAsync);
            // 朗读内容
            _setting = Settings.Instance("settings.ini");
            // InitTTS only creates the client. No service login happens until GetTTSStream first
            // needs iFlytek.
            InitTTS();
            InitSystemSpeach();
        }

        #endregion
        #region 监听弹幕驱动语音播放

        /// <summary>
        /// 监听弹幕驱动，生成语音播放列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_OnVoiceDanmuListDistribute(object sender, ReadDanmuMessageEventArgs e)
        {
            // A null event or a null message list queues nothing.
            if (e == null || e.danmus == null)
            {
                return;
            }
            for (int i = 0; i < e.danmus.Count; i++)
            {
                // Without the app's own read settings a message cannot be wrapped, so it is
                // skipped.
                if (_setting.readSetting == null) continue;

                // The ReadModel pairs the message with the app-wide read settings, while the cache
                // size and cooldown below come from the event's own settings.
                ReadModel tempReadModel = new ReadModel(e.danmus[i], _setting.readSetting);
                readList.Add(tempReadModel);
                // When the event carries no item settings, the method returns right after queuing
                // the current message, so later messages in the same batch are not queued.
                if (e.readSetting == null || e.readSetting.danmuItemSetting == null)
                {
                    return;
                }
                _cache = e.readSetting.danmuItemSetting.ReadCache;
                _cdMillis = e.readSetting.danmuItemSetting.ReadCd * 1000;

                // Drops the oldest entries. With _cache 30 and 33 queued, indexes 0 to 2 are
                // removed. This variant takes no lock on readList.
                if (readList.Count > _cache)
                {
                    readList.RemoveRange(0, readList.Count - _cache);
                }
            }
        }

        /// <summary>
        /// 弹幕数据流，具有语音播放合并器的功能
        /// </summary>
        /// <param name="e"></param>
        internal void OnDanmuListReceive(ReadDanmuMessageEventArgs e)
        {
            // Same input checks and settings handling as MainWindow_OnVoiceDanmuListDistribute.
            // Here each change to readList is made under a lock on the list, because the read loop
            // removes entries from it at the same time.
            if (e == null || e.danmus == null)
            {
                return;
            }

            try
            {
                for (int i = 0; i < e.danmus.Count; i++)
                {
                    if (_setting.readSetting == null) continue;

                    ReadModel tempReadModel = new ReadModel(e.danmus[i], _setting.readSetting);
                    // The append is locked because the Read* methods remove from the same list on
                    // the loop thread.
                    lock (readList)
                    {
                        readList.Add(tempReadModel);
                    }
                    // A batch without item settings stops after its first queued message and
                    // leaves _cache and _cdMillis at their previous values.
                    if (e.readSetting == null || e.readSetting.danmuItemSetting == null)
                    {
                        return;
                    }
                    // Cache size and cooldown are reapplied for every message, so the last event's
                    // settings win. ReadCd is in seconds, so 3 gives a 3000 ms pause.
                    _cache = e.readSetting.danmuItemSetting.ReadCache;
                    _cdMillis = e.readSetting.danmuItemSetting.ReadCd * 1000;

                    // Trimming is done under the readList lock, as is the Add above. The
                    // reader thread takes the same lock when it removes entries
                    // that have been read.
                    if (readList.Count > _cache)
                    {
                        lock (readList)
                        {
                            // The excess is counted inside the lock, so it matches the list at
                            // that moment. For example, 35 entries with _cache 30 removes indexes
                            // 0 to 4.
                            var num = readList.Count - _cache;
                            for (int j = 0; j < num; j++)
                            {
                                readList[j] = null;
                            }
                            readList.RemoveRange(0, num);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the rest of the batch is dropped. Entries already queued
                // stay in the list.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.DEBUG);
                Console.WriteLine("--------------OnVoiceDanmuListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        #endregion
        #region 语音播放

        /// <summary>
        /// 异步朗读弹幕
        /// </summary>
        private void StartupVoiceAsync()
        {
            // Each pass speaks at most one message, then waits for that clip's length plus the
            // cooldown before picking the next.
            while (!_isStop)
            {
                PlayContent();
                Thread.Sleep(SleepMilliSeconds());
            }
        }

        /// <summary>
        /// 初始化TTS
        /// </summary>
        private void InitTTS()
        {
            // The client is created only once. GetTTSStream calls this again if the field is still
            // null.
            if (tts == null)
            {
                tts = new Calabash.ASR.TTS();
            }
        }

        /// <summary>
        /// 初始化System朗读
        /// </summary>
        private void InitSystemSpeach()
        {
            if (_systemSpeech == null)
            {
                _systemSpeech = new SpeechSynthesizer();
                try
                {
                    // Picks the first installed voice whose culture is zh-CN. If none is found the
                    // synthesizer keeps its default voice, and any failure here is only printed.
                    var voice = _systemSpeech.GetInstalledVoices().ToList().FirstOrDefault(x => x.VoiceInfo.Culture.Name == "zh-CN");
                    if (voice != null)
                    {
                        _systemSpeech.SelectVoice(voice.VoiceInfo.Name);
                    }
                }
                catch(Exception ex)
                {
                    Console.WriteLine("VoiceDanmuListHandler.InitSystemSpeach Error:{0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// 调用播放方法，播放语音
        /// </summary>
        private void PlayContent()
        {
            try
            {
                #region 测试语音专用

                // A queued test voice takes priority over real messages. Only its first entry is
                // played, marked as a test, and the whole dictionary is then cleared, so any other
                // test entries are dropped without being played.
                if (testCache != null && testCache.Count > 0)
                {
                    var text = testCache.First().Key;
                    var voice = testCache.First().Value;
                    PlayWave(text, voice, true);
                    testCache.Clear();
                    return;
                }

                #endregion

                // An empty queue resets the clip length, so the loop waits only for the cooldown,
                // or 50 ms when that is zero.
                if (readList.Count <= 0)
                {
                    _waveDuration = 0;
                    return;
                }

                // A new Random is made on each call and may pick any index, not just the oldest.
                // The index is passed on so the reader can remove everything up to it.
                int index = new Random().Next(readList.Count);      //随机播放
                var readMode = readList[index];
                // Removals set entries to null just before RemoveRange, so a null slot is skipped
                // without speaking.
                if (readMode == null || readMode.content == null)
                {
                    return;
                }
                // Types not listed in this chain are neither spoken nor removed. They stay queued
                // until trimmed or cleared.
                if (readMode.content.type == ShowItem.Type.Chat)        //处理弹幕信息
                {
                    ReadDanmuMessage(index, readMode);
                }
                else if (readMode.content.type == ShowItem.Type.Gift)    //处理礼物信息
                {
                    ReadGiftMessage(index, readMode);
                }
                else if (readMode.content.type == ShowItem.Type.Join)        //处理进入直播间信息
                {
                    ReadJoinMessage(index, readMode);
                }
                else if (readMode.content.type == ShowItem.Type.Follow)    //处理关注信息
                {
                    ReadFollowMessage(index, readMode);
                }
                else if (readMode.content.type == ShowItem.Type.Say || readMode.content.type == ShowItem.Type.Error
                    || readMode.content.type == ShowItem.Type.Warning || readMode.content.type == ShowItem.Type.Notice)   //处理系统通知信息
                {
                    ReadReportMessage(index, readMode);
                }
            }
            catch(Exception ex)
            {
                // Failures go to the error file log, with _setting.ReadDebug() passed to the
                // logger, and the loop carries on with its next pass.
                DanmuPro.Log.Logger.Instance().WriteErrorFileLog(_setting.ReadDebug(), string.Format("VoiceDanmuListHandler_PlayContent:{0}", ex.ToString()));
            }
        }

        /// <summary>
        /// 朗读聊天弹幕信息
        /// </summary>
        /// <param name="readMode"></param>
        private void ReadDanmuMessage(int index, ReadModel readModel)
        {
            // Returns without touching readList, so an incomplete entry stays queued.
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }
            VoiceModel voice = GetDanmuVoiceModel(readModel);
            ChatMessage danmu = readModel.content.danmu as ChatMessage;
            // Length limits apply to the raw chat text, before emoji and number conversion. A
            // message outside them stays in readList and may be picked again later.
            if (!IsReadDanmuLimit(readModel.readSettingModel, danmu.Text))
            {
                return;
            }
            // An empty template gives empty text, which PlayWave ignores, but the entry is still
            // removed below.
            _readText = DanmuFormat(readModel.readSettingModel, danmu);
            PlayWave(_readText, voice);
            // The list may have been emptied by ClearReadList or CleanReadList while the clip was
            // being fetched, and then there is nothing to remove.
            if (readList.Count <= 0)
            {
                return;
            }
            // Removes the spoken entry and every entry queued before it. With five entries and
            // index 2, indexes 0 to 2 go and two entries remain.
            if (readList.Contains(readList[index]))
            {
                lock (readList)
                {
                    var value = readList.IndexOf(readList[index]);
                    for (int i = 0; i <= (value); i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, value + 1);
                }
            }
        }

        /// <summary>
        /// 朗读礼物信息
        /// </summary>
        /// <param name="readMode"></param>
        private void ReadGiftMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }
            VoiceModel voice = GetGiftVoiceModel(readModel);

            SendGiftMessage giftItem = readModel.content.danmu as SendGiftMessage;
            // Current time in seconds, compared with lastGiftTime to decide whether to merge.
            long currTime = DateTimeBLL.CurrentSecondStamp();
            //判断是否合并逻辑
            long lastGiftSeconds = currTime - lastGiftTime;
            int readMergeSeconds = readModel.readSettingModel.giftItemSetting.ReadMergeSeconds;                   //合并时长
            _readText = GiftFormat(readModel.readSettingModel, giftItem);
            // The first gift seen is always spoken and becomes the merge reference.
            if (lastGiftItem == null)
            {
                PlayWave(_readText, voice);
                lastGiftItem = giftItem;
                lastGiftTime = currTime;
            }
            else
            {
                // Display names are resolved the same way as in GiftFormat: the gift's Nickname
                // when set, else its Name, or the raw GiftId when the gift is unknown.
                string lastName = (GiftBLL.GetGiftById(lastGiftItem.GiftId) == null) ? lastGiftItem.GiftId : (string.IsNullOrEmpty(GiftBLL.GetGiftById(lastGiftItem.GiftId).Nickname) ? GiftBLL.GetGiftById(lastGiftItem.GiftId).Name : GiftBLL.GetGiftById(lastGiftItem.GiftId).Nickname);
                string thisName = (GiftBLL.GetGiftById(giftItem.GiftId) == null) ? giftItem.GiftId : (string.IsNullOrEmpty(GiftBLL.GetGiftById(giftItem.GiftId).Nickname) ? GiftBLL.GetGiftById(giftItem.GiftId).Name : GiftBLL.GetGiftById(giftItem.GiftId).Nickname);
                // The same sender with the same gift inside the merge window is not spoken, and
                // the method returns before removal, so the entry stays queued. lastGiftTime is
                // not moved, so the window counts from the last spoken gift. With ReadMergeSeconds
                // 5 and the last gift spoken at 100, a repeat at 103 is skipped and one at 105 is
                // spoken.
                if (lastGiftItem.FromUser.NickName == giftItem.FromUser.NickName && lastName == thisName)
                {
                    if (lastGiftSeconds < readMergeSeconds)
                    {
                        return;
                    }
                    else
                    {
                        PlayWave(_readText, voice);
                        lastGiftItem = giftItem;
                        lastGiftTime = currTime;
                    }
                }
                else
                {
                    // A different sender or gift is spoken at once and becomes the new merge
                    // reference.
                    PlayWave(_readText, voice);
                    lastGiftItem = giftItem;
                    lastGiftTime = currTime;
                }
            }
            if (readList.Count <= 0)
            {
                return;
            }
            //从已读列表中清除帮会读取的信息
            if (readList.Contains(readList[index]))
            {
                // Same removal as in ReadDanmuMessage: the spoken entry and every entry before it.
                lock (readList)
                {
                    var value = readList.IndexOf(readList[index]);
                    for (int i = 0; i <= value; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, value + 1);
                }
            }
        }

        /// <summary>
        /// 朗读进入直播间信息
        /// </summary>
        /// <param name="readMode"></param>
        private void ReadJoinMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }
            VoiceModel voice = GetJoinVoiceModel(readModel);
            JoinRoomMessage joinMessage = readModel.content.danmu as JoinRoomMessage;
            // Join messages have no length limit. An empty join template gives empty text, which
            // PlayWave skips, while the entry is still removed.
            _readText = JoinFormat(readModel.readSettingModel, joinMessage);

            PlayWave(_readText, voice);
            if (readList.Count <= 0)
            {
                return;
            }
            //从已读列表中清除帮会读取的信息
            if (readList.Contains(readList[index]))
            {
                lock (readList)
                {
                    var value = readList.IndexOf(readList[index]);
                    for (int i = 0; i <= value; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, value + 1);
                }
            }
        }

        /// <summary>
        /// 朗读关注信息
        /// </summary>
        /// <param name="readMode"></param>
        private void ReadFollowMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }
            VoiceModel voice = GetFollowVoiceModel(readModel);
            FollowMessage followMessage = readModel.content.danmu as FollowMessage;
            // Follow messages are spoken without a length check, and only $sender$ is filled in.
            _readText = FollowFormat(readModel.readSettingModel, followMessage);
            PlayWave(_readText, voice);
            if (readList.Count <= 0)
            {
                return;
            }
            //从已读列表中清除帮会读取的信息
            if (readList.Contains(readList[index]))
            {
                lock (readList)
                {
                    var value = readList.IndexOf(readList[index]);
                    for (int i = 0; i <= value; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, value + 1);
                }
            }
        }

        /// <summary>
        /// 朗读系统通知信息
        /// </summary>
        /// <param name="readMode"></param>
        private void ReadReportMessage(int index, ReadModel readModel)
        {
            // Notices carry plain text in content.message rather than a message object, so an
            // empty message leaves the entry queued.
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || string.IsNullOrEmpty(readModel.content.message))
            {
                return;
            }
            VoiceModel voice = GetNoticeVoiceModel(readModel);
            _readText = readModel.content.message;
            // Uses the notice length limits, not the chat ones. A rejected notice stays queued.
            if (!IsReadNoticeLimit(readModel.readSettingModel, _readText))
            {
                return;
            }
            PlayWave(_readText, voice);
            if (readList.Count <= 0)
            {
                return;
            }
            //从已读列表中清除帮会读取的信息
            if (readList.Contains(readList[index]))
            {
                lock (readList)
                {
                    var value = readList.IndexOf(readList[index]);
                    for (int i = 0; i <= value; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, value + 1);
                }
            }
        }

        /// <summary>
        /// 调度语音模块播放
        /// </summary>
        /// <param name="content"></param>
        /// <param name="voice"></param>
        private void PlayWave(String content, VoiceModel voice, bool isTest = false)
        {
            try
            {
                // Empty text covers an empty template, so no player is created for it.
                if(string.IsNullOrEmpty(content) || voice == null)
                {
                    return;
                }
                // The System voice plays through SpeechSynthesizer and does not update
                // _waveDuration, so the loop's wait uses whatever value that field last held.
                if (voice.Server == "System")
                {
                    PlayWithSystemSpeech(content, voice);
                }
                else
                {
                    // Every online service, not only Baidu, depends on the Baidu key, the secret
                    // and the expiry date. If either key is empty or the expiry is in the past,
                    // nothing is played.
                    if (string.IsNullOrEmpty(_baiduApiKey) || string.IsNullOrEmpty(_baiduSecretKey) || (_keyExpireDate - DateTime.Now).TotalSeconds < 0)
                    {
                        return;
                    }
                    // The speaker must be allowed for the current package type and server, or the
                    // clip is skipped.
                    if (VoiceBLL.IsRightSpeaker(_packageType, voice.Server, voice.Speaker))
                    {
                        // A new output device is built for every clip. CreateWave disposes the
                        // previous one first.
                        CreateWave(_lanyery, voice);
                        if (_waveOut == null)
                        {
                            return;
                        }
                        // Fetches and decodes the speech. A null provider means the service gave
                        // nothing back or the stream could not be read as WAV.
                        ISampleProvider provider = CreateInputStream(content, voice);
                        if (provider == null)
                        {
                            return;
                        }
                        _waveOut.Init(provider);
                        if (_reader != null)
                        {
                            // The clip length becomes the loop's wait. A 3.2 s clip with a 2000 ms
                            // cooldown makes SleepMilliSeconds return 5200.
                            _waveDuration = (int)_reader.TotalTime.TotalMilliseconds;
                        }
                        // Play returns at once. The loop's sleep, not this call, keeps the next
                        // clip from starting over this one.
                        _waveOut.Play();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("VoiceDanmuListHandler Exception:{0}", ex.Message);
            }
        }

        /// <summary>
        /// 使用系统语音播放
        /// </summary>
        /// <param name="content"></param>
        /// <param name="model"></param>
        private void PlayWithSystemSpeech(string content, VoiceModel model)
        {
            // Volume is passed through unchanged, and SpeechSynthesizer accepts 0 to 100.
            _systemSpeech.Volume = model.Volume;
            // Integer division maps Speed 0 to 100 onto the synthesizer's rate range: Speed 50
            // gives 0, Speed 100 gives 10 and Speed 23 gives -6.
            _systemSpeech.Rate = model.Speed / 5 - 10; //默认范围是-10到10
            // SpeakAsync queues the text and returns immediately, so several system-voice messages
            // can pile up in the synthesizer.
            _systemSpeech.SpeakAsync(content);
        }

        /// <summary>
        /// 弹幕语音模型
        /// </summary>
        /// <param name="readModel"></param>
        private VoiceModel GetDanmuVoiceModel(ReadModel readModel)
        {
            // All five voice builders read the same summaryItemSetting and differ only in
            // ReadType. A null result makes PlayWave skip the message.
            if(readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }
            return new VoiceModel
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_DANMU
            };
        }

        /// <summary>
        /// 礼物语音模型
        /// </summary>
        /// <param name="readModel"></param>
        private VoiceModel GetGiftVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }
            return new VoiceModel
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_GIFT
            };
        }

        /// <summary>
        /// 进入房间语音模型
        /// </summary>
        /// <param name="readModel"></param>
        private VoiceModel GetJoinVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }
            return new VoiceModel
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_JOIN
            };
        }

        /// <summary>
        /// 关注语音模型
        /// </summary>
        /// <param name="readModel"></param>
        private VoiceModel GetFollowVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }
            return new VoiceModel
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_FOLLOW
            };
        }

        /// <summary>
        /// 系统通知语音模型
        /// </summary>
        /// <param name="readModel"></param>
        private VoiceModel GetNoticeVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }
            return new VoiceModel
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_NOTIFY
            };
        }

        /// <summary>
        /// 科大讯飞参数构造方法
        /// </summary>
        /// <returns></returns>
        private TTSiFlytekParamModel GetiFlytekParam(VoiceModel voice)
        {
            // iFlytek gets the voice values unchanged. Only the Baidu builder rescales them.
            TTSiFlytekParamModel traceParam = new TTSiFlytekParamModel
            {
                Speaker = voice.Speaker,
                Volume = voice.Volume,
                Speed = voice.Speed,
                Tone = voice.Tone,
            };
            return traceParam;
        }

        /// <summary>
        /// 百度参数构造方法
        /// </summary>
        /// <returns></returns>
        private TTSBaiduParamModel GetBaiduParam(VoiceModel voice)
        {
            // Volume, speed and tone are divided by the VoiceConfig ratios and rounded by
            // Convert.ToInt32, and the key and secret come from the public setters.
            TTSBaiduParamModel baiduParam = new TTSBaiduParamModel
            {
                Speaker = voice.Speaker,
                Volume = Convert.ToInt32(voice.Volume / VoiceConfig.VOLUME_RATIO),
                Speed = Convert.ToInt32(voice.Speed / VoiceConfig.SPEED_RATIO),
                Tone = Convert.ToInt32(voice.Tone / VoiceConfig.TONE_RATIO),
                ApiKey = _baiduApiKey,
                SecretKey = _baiduSecretKey
            };
            return baiduParam;
        }

        /// <summary>
        /// USC参数构造方法
        /// </summary>
        /// <returns></returns>
        private TTSUscParamModel GetUscParam(VoiceModel voice)
        {
            TTSUscParamModel uscParam = new TTSUscParamModel
            {
                Speaker = voice.Speaker,
                Volume = voice.Volume,
                Speed = voice.Speed,
                Tone = voice.Tone
            };
            return uscParam;
        }

        private void WaveOut_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            try
            {
                // Any exception thrown by a subscriber is swallowed here.
                if (OnPlaybackStopped != null)
                {
                    OnPlaybackStopped.Invoke();
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取文本转语音流
        /// </summary>
        /// <param name="readText"></param>
        /// <returns></returns>
        private Stream GetTTSStream(String readText, VoiceModel voice)
        {
            // Returns null for empty text or no voice, which CreateInputStream treats as nothing
            // to play.
            if(string.IsNullOrEmpty(readText) || voice == null)
            {
                return null;
            }
            if (tts == null)
            {
                InitTTS();
            }
            // A server name that matches none of the branches gets this empty stream back. It
            // cannot be read as WAV, so CreateInputStream returns null.
            Stream stream = new MemoryStream();
            if (voice.Server.Equals(TTSServer.iFlytek.ToString()))  //讯飞
            {
                TTSiFlytekParamModel iFlytekParam = GetiFlytekParam(voice);
                // Logs in only when not already logged in, so later clips reuse the session, and a
                // failed login is retried on the next iFlytek clip.
                if (_iFlytekLoginResult != 0)
                {
                    _iFlytekLoginResult = tts.InitiFlytek(iFlytekParam);
                }
                //数字“卡”在讯飞发音为拍门声，但是如果是非萌声音，“卡”字用括号括起或使用[=ka3]则会发音正确，所以这里用非萌声音检测
                if (!voice.Speaker.Equals("xiaoyan") &&
                    !voice.Speaker.Equals("xiaoyu") &&
                    !voice.Speaker.Equals("yufeng") &&
                    !voice.Speaker.Equals("xiaomei ") &&
                    !voice.Speaker.Equals("aisxping") &&
                    !voice.Speaker.Equals("xiaoqi") &&
                    !voice.Speaker.Equals("xiaomeng2") &&
                    !voice.Speaker.Equals("xiaoqi2") &&
                    !voice.Speaker.Equals("jiajia") &&
                    !voice.Speaker.Equals("nannan"))
                {
                    readText = readText.Replace("卡", "卡[=ka3]");
                }
                stream = tts.GetTTSStream(readText, iFlytekParam);
            }
            else if (voice.Server.Equals(TTSServer.Baidu.ToString()))       //百度
            {
                TTSBaiduParamModel baiduParam = GetBaiduParam(voice);
                // Baidu gets the 卡 pronunciation hint for every speaker, in its own bracket form.
                readText = readText.Replace("卡", "卡(ka3)");
                stream = tts.GetTTSStream(readText, baiduParam);
                // Each Baidu request is counted per speaker through ReportMessage.
                ReportMessage.GetInstance().AddVoiceCount(voice.Speaker);
            }
            else if (voice.Server.Equals(TTSServer.USC.ToString()))       //usc
            {
                TTSUscParamModel uscParam = GetUscParam(voice);
                stream = tts.GeTTSStream(readText, uscParam);
            }
            return stream;
        }


        /// <summary>
        /// 创建音频输入流
        /// </summary>
        /// <param name="readText"></param>
        /// <param name="voice"></param>
        /// <returns></returns>
        private ISampleProvider CreateInputStream(string readText, VoiceModel voice)
        {
            try
            {
                // The stream and reader are kept in fields. PlayWave reads _reader for the clip
                // length right after this returns.
                _playerStream = GetTTSStream(readText, voice);
                if (_playerStream == null)
                {
                    return null;
                }
                // The service must return a complete WAV file. A parse error lands in the catch
                // and gives null.
                _reader = new WaveFileReader(_playerStream);
                // SampleChannel with forceStereo true outputs stereo even for mono speech. Volume
                // 0 to 100 becomes a gain of 0.0 to 1.0, so 80 gives 0.8.
                ISampleProvider mixer = new SampleChannel(_reader, true) { Volume = (float)(voice.Volume / 100.0) };
                return mixer;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// 创建音频播放器，音频播放器有WasapiOut，DirectSoundOut，WaveOut和AsioOut四种，播放器在Settings.ini里设置
        /// </summary>
        /// <param name="lanyery">延时参数</param>
        private void CreateWave(int lanyery, VoiceModel voice)
        {
            if (voice == null)
            {
                return;
            }
            // The player type name comes from settings. A name matching none of the four cases
            // leaves _waveOut null, and PlayWave then skips the clip.
            string readAudio = _setting.FindReadAudio();       //获取播放器类型
            // Disposing an NAudio player also ends any playback still running on it, so the loop's
            // wait for _waveDuration is what lets a clip finish.
            if (_waveOut != null)       //播放器初始化
            {
                _waveOut.Dispose();
                _waveOut = null;
            }
            // When the last clip had a length, the field latency replaces the argument. PlayWave
            // already passes _lanyery, so both paths give 400 ms.
            if (_waveDuration > 0)        //当前语音有时间时
            {
                lanyery = _lanyery;
            }
            switch (Convert.ToString(readAudio))
            {
                case "WaveOut":         //WaveOut是最多使用的一种播放器
                    CreateWaveOut(_mainWindow, lanyery, voice);         //创建WaveOut
                    break;
                case "DirectSound":     //这种播放器居中吧
                    CreateDirectSound(_mainWindow, lanyery, voice);             //创建DirectSound
                    break;
                case "WasapiOut":
                    CreateWasapiOut(_mainWindow, lanyery, voice);               //创建Wasapi
                    break;
                case "AsioOut":
                    AsioOut(_mainWindow, lanyery, voice);                       //创建Asio
                    break;
            }
        }

        /// <summary>
        /// WaveOut播放器可以说是最常用的播放器了
        /// </summary>
        /// <param name="window"></param>
        /// <param name="lanyery"></param>
        private void CreateWaveOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }
            // Any failure, including one thrown from the UI callback through Invoke, is swallowed
            // and leaves _waveOut null.
            try
            {
                WaveOutEvent waveOut = new WaveOutEvent();              //创建WaveOutEvent对象
                // The device index is read on the UI thread through Invoke, because the combo
                // box belongs to the dispatcher. The player is stored after that callback runs.
                window.Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        (ThreadStart)delegate () //异步修改界面元素
                        {
                            waveOut.DeviceNumber = window.ReadDeviceComboBox.SelectedIndex;         //播放设备设置
                            // DesiredLatency is in milliseconds.
                            waveOut.DesiredLatency = lanyery;                                       //延时设定
                        }
                    );
                this._waveOut = waveOut;                //设置到成员变量
            }
            catch
            {

            }
        }

        /// <summary>
        /// DirectSound,这个播放器与WaveOut很像，网上众说不一，听说是WaveOut的衍生品？
        /// </summary>
        /// <param name="window"></param>
        /// <param name="lanyery"></param>
        private void CreateDirectSound(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }
            try
            {
                DirectSoundOut directSount = new DirectSoundOut();          //创建DirectSoundOut播放器
                window.Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        (ThreadStart)delegate () //异步修改界面元素
                        {
                            // The selected item's Tag must hold the DirectSound device Guid. A
                            // different type or no selection throws, and the catch below leaves
                            // _waveOut null.
                            ComboBoxItem cbi = window.ReadDeviceComboBox.Items[window.ReadDeviceComboBox.SelectedIndex] as ComboBoxItem;        //输出设备赋值
                            // For DirectSoundOut, lanyery is the latency in milliseconds.
                            directSount = new DirectSoundOut((Guid)cbi.Tag, lanyery);        //设备判断俺猜d....
                        }
                    );
                this._waveOut = directSount;            //播放器传入到成员变量
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wasapi,这个播放器比较烂，好多人说要用“传统播放器”，就是说你妹播放器
        /// </summary>
        /// <param name="window"></param>
        /// <param name="lanyery"></param>
        private void CreateWasapiOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }
            try
            {
                WasapiOut wasapi = new WasapiOut();             //创建WasapiOut对象
                // SelectedValue must be an MMDevice. The player opens it in exclusive mode with
                // event-driven buffering and lanyery as the latency, so other applications cannot
                // use the device while it is open.
                window.Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        (ThreadStart)delegate () //异步修改界面元素
                        {
                            //调用WasapiOut库的东西设置输出设备和延时
                            wasapi = new WasapiOut((NAudio.CoreAudioApi.MMDevice)window.ReadDeviceComboBox.SelectedValue, NAudio.CoreAudioApi.AudioClientShareMode.Exclusive, true, lanyery);
                        }
                    );
                this._waveOut = wasapi;             //播放器设置到成员变量
            }
            catch
            {
            }
        }

        /// <summary>
        /// AsioOut 好像好多人用这个已解决了蓝屏的BUGB  不过现在这个播放器和SSt告诉手机有不兼容的问题，不过设置正确就ok了
        /// </summary>
        /// <param name="window"></param>
        /// <param name="lanyery"></param>
        private void AsioOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }
            try
            {
                AsioOut asioOut = null;
                window.Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        (ThreadStart)delegate () //异步修改界面元素
                        {
                            // The combo box index selects the ASIO driver. lanyery is not passed
                            // to this player.
                            asioOut = new AsioOut(window.ReadDeviceComboBox.SelectedIndex);     //设置播放器输出设备，不知道输出延迟有没有效果
                        }
                    );
                this._waveOut = asioOut;        //播放器传入到成员变量
            }
            catch (Exception ex)
            {
                // Unlike the other builders, this one prints the failure. _waveOut is still left
                // null.
                Console.Write(ex.ToString());
            }
        }

        /// <summary>
        /// 检查弹幕是否为合法语音文本
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="readText"></param>
        /// <returns></returns>
        private bool IsReadDanmuLimit(ReadSettingModel readSettingModel, string readText)
        {
            bool isRead = false;
            // Missing chat settings reject every message.
            if (readSettingModel == null || readSettingModel.danmuItemSetting == null)
            {
                return false;
            }
            int readMin = readSettingModel.danmuItemSetting.ReadLimitMin;
            int readMax = readSettingModel.danmuItemSetting.ReadLimitMax;
            // Both bounds are inclusive. With ReadLimitMin 1 and ReadLimitMax 20, a 20-character
            // message passes and a 21-character one fails.
            if (readText.Length >= readMin && readText.Length <= readMax)
            {
                isRead = true;
            }
            return isRead;
        }

        /// <summary>
        /// 检查系统通知是否为合法语音文本
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="readText"></param>
        /// <returns></returns>
        private bool IsReadNoticeLimit(ReadSettingModel readSettingModel, string readText)
        {
            bool isRead = false;
            if (readSettingModel == null || readSettingModel.noticeItemSetting == null)
            {
                return false;
            }
            int readMin = readSettingModel.noticeItemSetting.ReadLimitMin;
            int readMax = readSettingModel.noticeItemSetting.ReadLimitMax;
            // Same inclusive check, using the notice limits.
            if (readText.Length >= readMin && readText.Length <= readMax)
            {
                isRead = true;
            }
            return isRead;
        }

        /// <summary>
        /// 弹幕朗读格式构建
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="chatMessage"></param>
        /// <returns></returns>
        private string DanmuFormat(ReadSettingModel readSettingModel, ChatMessage chatMessage)
        {
            // An empty template or missing settings give empty text, which PlayWave skips.
            if(readSettingModel == null || readSettingModel.danmuItemSetting == null || string.IsNullOrEmpty(readSettingModel.danmuItemSetting.ReadFormat) || chatMessage == null)
            {
                return "";
            }
            // Emoji in the text are converted first, then both the nickname and the content go
            // through AppBLL.NumberToChinese before substitution.
            string content = EmojiBLL.ConvertFaceToText(chatMessage.Text);                              // 替换表情内容
            string sender = chatMessage.FromUser.NickName;

            sender = AppBLL.NumberToChinese(sender);
            content = AppBLL.NumberToChinese(content);
            
            // Only $sender$ and $content$ are filled. The template "$sender$: $content$" with
            // sender A and text hi gives "A: hi".
            return readSettingModel.danmuItemSetting.ReadFormat
                    .Replace("$sender$", sender)
                    .Replace("$content$", content);
        }

        /// <summary>
        /// 礼物朗读格式构建
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="giftMessage"></param>
        /// <returns></returns>
        private string GiftFormat(ReadSettingModel readSettingModel, SendGiftMessage giftMessage)
        {
            if (readSettingModel == null || readSettingModel.giftItemSetting == null || string.IsNullOrEmpty(readSettingModel.giftItemSetting.ReadFormat) || giftMessage == null)
            {
                return "";
            }
            string sender = giftMessage.FromUser.NickName;
            string num = giftMessage.Count.ToString();
            var gift = GiftBLL.GetGiftById(giftMessage.GiftId);
            // Gift name: the Nickname when set, else the Name, else the raw GiftId for an unknown
            // gift.
            string gname = gift == null ? giftMessage.GiftId : (string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname);
            // A combo of 0 or 1 counts as no combo and leaves combo_num empty.
            string combo_num = giftMessage.Combo > 1 ? giftMessage.Combo.ToString() : "";

            sender = AppBLL.NumberToChinese(sender);
            gname = AppBLL.NumberToChinese(gname);
            if (!string.IsNullOrEmpty(gname))
            {
                // Both ASCII and full-width question marks in the gift name are replaced with the
                // result of Encrypt.TEXT applied to 问.
                gname = gname.Replace("?", Encrypt.TEXT("问")).Replace("？", Encrypt.TEXT("问"));
            }

            // Without a combo, the count goes into $num$ when the template has that placeholder
            // and $combo$ is emptied. Otherwise $num$ is emptied and the count is put at $combo$.
            if (string.IsNullOrEmpty(combo_num))
            {
                if (readSettingModel.giftItemSetting.ReadFormat.Contains("$num$"))
                {
                    return readSettingModel.giftItemSetting.ReadFormat
                            .Replace("$sender$", sender)
                            .Replace("$num$", num)
                            .Replace("$gift$", gname)
                            .Replace("$combo$", combo_num);
                }

                return readSettingModel.giftItemSetting.ReadFormat
                        .Replace("$sender$", sender)
                        .Replace("$num$", "")
                        .Replace("$gift$", gname)
                        .Replace("$combo$", num);
            }

            // With a combo, the spoken total is count times combo. Count 2 and Combo 3 give 6.
            var send_num = Convert.ToString(Convert.ToInt32(num) * Convert.ToInt32(combo_num));

            // The total goes into $num$ when the template has it, else into $combo$, so the number
            // is spoken once whichever placeholder the template uses.
            if (readSettingModel.giftItemSetting.ReadFormat.Contains("$num$"))
            {
                return readSettingModel.giftItemSetting.ReadFormat
                            .Replace("$sender$", sender)
                            .Replace("$num$", send_num)
                            .Replace("$gift$", gname)
                            .Replace("$combo$", "");
            }

            return readSettingModel.giftItemSetting.ReadFormat
                        .Replace("$sender$", sender)
                        .Replace("$num$", "")
                        .Replace("$gift$", gname)
                        .Replace("$combo$", send_num);
        }

        /// <summary>
        /// 进入房间朗读格式构建
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="joinRoomMessage"></param>
        /// <returns></returns>
        private string JoinFormat(ReadSettingModel readSettingModel, JoinRoomMessage joinRoomMessage)
        {
            if (readSettingModel == null || readSettingModel.joinItemSetting == null || string.IsNullOrEmpty(readSettingModel.joinItemSetting.ReadFormat) || joinRoomMessage == null)
            {
                return "";
            }
            string sender = joinRoomMessage.FromUser.NickName;

            sender = AppBLL.NumberToChinese(sender);

            // Only $sender$ is filled. Any other placeholder text stays in the spoken string as it
            // is.
            return readSettingModel.joinItemSetting.ReadFormat
                    .Replace("$sender$", sender);
        }

        /// <summary>
        /// 关注朗读格式构建
        /// </summary>
        /// <param name="readSettingModel"></param>
        /// <param name="followMessage"></param>
        /// <returns></returns>
        private string FollowFormat(ReadSettingModel readSettingModel, FollowMessage followMessage)
        {
            if (readSettingModel == null || readSettingModel.followItemSetting == null || string.IsNullOrEmpty(readSettingModel.followItemSetting.ReadFormat) || followMessage == null)
            {
                return "";
            }
            string sender = followMessage.FromUser.NickName;

            sender = AppBLL.NumberToChinese(sender);

            // Same single-placeholder template as JoinFormat, taken from the follow settings.
            return readSettingModel.followItemSetting.ReadFormat
                    .Replace("$sender$", sender);
        }

        /// <summary>
        /// 同步弹幕，包含语音完成后由具体发言人发言，然后满足CD时长
        /// 如果语音完成，该具体发言人没有继续获得发言权力，延声轮播，可以中插话轮。
        /// </summary>
        /// <returns></returns>
        private int SleepMilliSeconds()
        {
            // The wait is the last clip's length plus the cooldown, so 3000 + 2000 gives 5000 ms.
            // When both are 0, the 50 ms poll interval is used.
            int remainder_to_0_50 = _waveDuration + _cdMillis;
            if (remainder_to_0_50 <= 0)
            {
                remainder_to_0_50 = REPONSE_TIME;
            }
            return remainder_to_0_50;
        }

        /// <summary>
        /// 清理朗读列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRead"></param>
        public void CleanReadList(ShowItem.Type type, bool isRead = false)
        {
            // Logging out of iFlytek first means the next iFlytek clip logs in again.
            VoiceLogout();
            // An empty queue resets the clip length and cooldown, so the loop goes back to its 50
            // ms poll.
            if (readList.Count == 0)
            {
                _waveDuration = 0;
                _cdMillis = 0;
                return;
            }
            // With isRead true nothing is removed, and only the logout and the empty-list reset
            // happen.
            if (!isRead)          //isRead为false清除当前类型的所有弹幕
            {
                // Walking backwards keeps the indexes of entries not yet visited valid while items
                // are removed.
                for (var i = readList.Count - 1; i >= 0; i--)
                {
                    if (readList[i].content.type == type)
                    {
                        readList.Remove(readList[i]);
                    }
                }
            }
            // The reset also applies when removing this type has emptied the list.
            if (readList.Count == 0)
            {
                _waveDuration = 0;
                _cdMillis = 0;
            }
        }

        /// <summary>
        /// 清理朗读列表
        /// </summary>
        public void ClearReadList()
        {
            VoiceLogout();
            if (readList == null) return;
            readList.Clear();
            // The loop exits after finishing its current pass and sleep.
            _isStop = true;
        }

        /// <summary>
        /// 注销语音配置
        /// </summary>
        public void VoiceLogout()
        {
            try
            {
                if (tts == null) return;
                // Logs out only after a successful login and resets the result to -1, so
                // GetTTSStream logs in again on the next iFlytek clip. Errors here are ignored.
                if (_iFlytekLoginResult == 0)
                {
                    tts.LoginOutiFlytek();
                    _iFlytekLoginResult = -1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置百度apikey
        /// </summary>
        /// <param name="apikey"></param>
        public void SetBaiduApiKey(string apikey)
        {
            // Read by PlayWave's key check and handed to the Baidu request in GetBaiduParam.
            _baiduApiKey = apikey;
        }

        /// <summary>
        /// 设置百度secret
        /// </summary>
        /// <param name="secretkey"></param>
        public void SetBaiduSecretKey(string secretkey)
        {
            // Both keys must be non-empty before PlayWave plays any online voice.
            _baiduSecretKey = secretkey;
        }

        public void SetKeyEcpireDate(DateTime expireDate)
        {
            // PlayWave refuses online voices once this moment has passed.
            _keyExpireDate = expireDate;
        }

        /// <summary>
        /// 设置套餐类型
        /// </summary>
        /// <param name="packageType"></param>
        public void SetPackageType(int packageType)
        {
            // Takes effect on the next clip through VoiceBLL.IsRightSpeaker.
            _packageType = packageType;
        }

        /// <summary>
        /// 测试播放
        /// </summary>
        /// <param name="filePath"></param>
        public void TestReading(string filePath)
        {
            // A missing file plays nothing.
            if (!FileIO.ExistFile(filePath))
            {
                return;
            }

            // AudioFileReader opens the file directly, and it is played at full volume regardless
            // of the configured voice settings.
            ISampleProvider provider = new SampleChannel(new AudioFileReader(filePath), true) { Volume = 1 };
            // This local player shadows the _waveOut field and uses WaveOut's default device
            // rather than the one selected in the combo box. CreateWave never disposes it.
            WaveOut _waveOut = new WaveOut();
            _waveOut.Init(provider);
            _waveOut.Play();
        }
        #endregion

    }
}
