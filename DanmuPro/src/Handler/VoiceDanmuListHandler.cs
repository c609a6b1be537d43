/*
 * Reads queued live-room messages aloud on a background loop: chat, gifts, room joins, follows and
 * notices. OnDanmuListReceive wraps each incoming message in a ReadModel and appends it to
 * readList, which is trimmed to the configured cache size; the same event also refreshes the cache
 * size and the cooldown. StartupVoice starts a thread that calls PlayContent repeatedly. Each call
 * picks a random queued entry, or a pending preview in testCache first, formats its text by
 * message type and hands it to PlayWave. The chosen entry and every entry before it are then
 * removed. PlayWave either speaks through SpeechSynthesizer or fetches a WAV stream from the TTS
 * server named in the voice settings and plays it through an NAudio device built from the settings
 * and the main window's device list; the clip length plus the cooldown sets the loop's sleep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows;
using System.Threading;
using System.IO;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.Model.Enum;
using NAudio.Wave.SampleProviders;
using NAudio.Wave;
using NAudio.CoreAudioApi;
using Calabash.Platform;
using Calabash.Platform.Model;
using Calabash.ASR;
using Calabash.ASR.Param;
using DanmuPro.BLL;
using DanmuPro.Log;
using CalabashTools;
using System.Speech.Synthesis;
using System.Speech.AudioFormat;

namespace DanmuPro.Handler
{
    //语音弹幕助手响应器
    public class VoiceDanmuListHandler
    {
        private IWavePlayer     _waveOut;
        private Stream          _playerStream;
        private WaveStream      _reader;
        /// <summary>
        /// Length in milliseconds of the last clip played through NAudio. It is reset to 0 when the
        /// queue is empty. SleepMilliSeconds and CreateWave read it; the SpeechSynthesizer path
        /// never updates it.
        /// </summary>
        private int             _waveDuration = 0;
        private IntPtr          session_ID;
        

        private Settings        _setting;

        /// <summary>
        /// Both the minimum sleep of the playback loop and the offset SleepMilliSeconds uses in its
        /// range test.
        /// </summary>
        private const int       REPONSE_TIME = 50;//响应时间，50ms响应一次
        private const int       DEFAULT_CD_MILLIS = 0;
        /// <summary>
        /// Set from the incoming ReadCd setting in seconds multiplied by 1000, so a ReadCd of 3
        /// becomes 3000.
        /// </summary>
        private int             _cdMillis = DEFAULT_CD_MILLIS;//cd时间，毫秒
        /// <summary>
        /// Loop flag read by StartupVoiceAsync; ClearReadList sets it and StartupVoice clears it.
        /// </summary>
        private bool            _isStop;


        /// <summary>
        /// Shared by the receiving caller and the playback thread. Some paths lock it and some do
        /// not, and removal paths set slots to null before removing them, so readers must expect
        /// null entries.
        /// </summary>
        internal List<ReadModel>    readList = new List<ReadModel>();       //朗读列表
        /// <summary>
        /// 0 means the engine was initialised successfully by GetTTSStream; any other value makes
        /// the next GetTTSStream call initialise again. VoiceLogout puts it back to -1.
        /// </summary>
        private int                 _iFlytekLoginResult = -1;               //科大讯飞情况     
        /// <summary>
        /// Maximum number of queued entries; overwritten by ReadCache each time a message arrives
        /// with item settings.
        /// </summary>
        private int                 _cache = 30;                            //缓存大小
        private ShowItem            _readContent = new ShowItem();
        private string              _readText = "";
        /// <summary>
        /// Latency value in milliseconds passed to the output device constructors through
        /// CreateWave.
        /// </summary>
        private int                 _lanyery = 400;
        /// <summary>
        /// The last gift read together with its second-resolution timestamp. ReadGiftMessage uses
        /// the pair to skip repeats from the same sender within the merge window.
        /// </summary>
        private SendGiftMessage     lastGiftItem;
        private long                lastGiftTime;
        internal delegate void      PlaybackStopped();
        internal event PlaybackStopped OnPlaybackStopped;
        /// <summary>
        /// One-shot preview slot. PlayContent speaks the first key with its VoiceModel ahead of the
        /// queue and then empties the dictionary.
        /// </summary>
        internal IDictionary<string,VoiceModel> testCache = new Dictionary<string, VoiceModel>();
        private TTS                 tts;
        /// <summary>
        /// The API key, the secret key and the expiry date must all pass PlayWave's check before
        /// any server other than "System" is used. The expiry starts at the construction time, so
        /// that path stays blocked until SetKeyEcpireDate supplies a later date.
        /// </summary>
        private string              _baiduApiKey = "";
        private string              _baiduSecretKey = "";
        private DateTime            _keyExpireDate = DateTime.Now;
        private MainWindow          _mainWindow;
        /// <summary>
        /// Passed to VoiceBLL.IsRightSpeaker to decide whether the chosen speaker is allowed.
        /// </summary>
        private int                 _packageType;
        private SpeechSynthesizer   _systemSpeech;

        /// <summary>
        /// Loads settings.ini through Settings.Instance and creates the TTS client and the system
        /// synthesizer at once, so the first message does not wait for them.
        /// </summary>
        public VoiceDanmuListHandler(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            _setting = Settings.Instance("settings.ini");
            InitTTS();
            InitSystemSpeach();
        }

        /// <summary>
        /// Handles a batch without taking the lock. If the event carries no readSetting or
        /// danmuItemSetting, the method returns right after queuing the first message, so the rest
        /// of that batch is not queued.
        /// </summary>
        private void MainWindow_OnVoiceDanmuListDistribute(object sender, ReadDanmuMessageEventArgs e)
        {
            if (e == null || e.danmus == null)
            {
                return;
            }

            for (int i = 0; i < e.danmus.Count;i++)
            {

                if (_setting.readSetting != null)
                {
                
                    // The ReadModel is built from the handler's global _setting.readSetting; the
                    // event's own readSetting only supplies the cache size and the cooldown.
                    ReadModel readModel = new ReadModel(e.danmus[i], _setting.readSetting);
                    readList.Add(readModel);
                    if(e.readSetting == null || e.readSetting.danmuItemSetting == null)
                        return;

                    _cache = e.readSetting.danmuItemSetting.ReadCache;
                    _cdMillis = e.readSetting.danmuItemSetting.ReadCd * 1000;

                    // Drops the oldest entries. For example, 35 entries with a cache of 30 removes
                    // the first 5.
                    if(readList.Count > _cache)
                        readList.RemoveRange(0,readList.Count - _cache);
                }
            }
        }

        /// <summary>
        /// Same queuing as MainWindow_OnVoiceDanmuListDistribute, with adds and trims done inside
        /// lock(readList), and any exception logged instead of thrown to the caller.
        /// </summary>
        internal void OnDanmuListReceive(ReadDanmuMessageEventArgs e)
        {
            if (e == null || e.danmus == null)
            {
                return;
            }
            try
            {
                for (int i = 0; i < e.danmus.Count; i++)
                {

                    if (_setting.readSetting != null)
                    {

                        ReadModel readModel = new ReadModel(e.danmus[i], _setting.readSetting);
                        lock (readList)
                        {
                            readList.Add(readModel);
                        }
                        // As in the unlocked variant, a missing item setting stops the loop after
                        // the first message of the batch.
                        if (e.readSetting == null || e.readSetting.danmuItemSetting == null)
                            return;

                        _cache = e.readSetting.danmuItemSetting.ReadCache;
                        _cdMillis = e.readSetting.danmuItemSetting.ReadCd * 1000;

                        if (readList.Count > _cache)
                        {
                            lock (readList)
                            {
                                // The excess count is computed inside the lock, so it matches the
                                // list the lock protects. The slots are set to null first, then
                                // the same front range is removed.
                                int removeCountNum = readList.Count - _cache;
                                for (int j = 0; j < removeCountNum;j++)
                                {
                                    readList[j] = null;
                                }
                                readList.RemoveRange(0, readList.Count - _cache);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
                System.Console.WriteLine("--------------OnVoiceDanmuListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the stop flag before the thread starts, so a loop ended by ClearReadList can be
        /// restarted.
        /// </summary>
        public void StartupVoice()
        {
            _isStop = false;
            AppBLL.StartThread(StartupVoiceAsync);
        }

        private void StartupVoiceAsync()
        {
            // Runs until ClearReadList sets _isStop. StartupVoice clears it again before starting
            // a new thread.
            while (!_isStop)
            {
                // PlayContent returns as soon as playback has started. The following sleep of clip
                // length plus cooldown keeps clips from overlapping.
                PlayContent();
                Thread.Sleep(SleepMilliSeconds());
            }
        }

        /// <summary>
        /// Creates the client only when it is missing. GetTTSStream calls this again if tts was
        /// never set.
        /// </summary>
        private void InitTTS()
        {
            if (tts == null)
            {
                tts = new TTS();
            }
        }

        private void InitSystemSpeach()
        {
            if(_systemSpeech == null)
            {
                _systemSpeech = new SpeechSynthesizer();

                try
                {
                    // Selects the first installed voice whose culture is zh-CN. If none exists,
                    // the synthesizer's default voice stays selected.
                    var zhCN = _systemSpeech.GetInstalledVoices().ToList().FirstOrDefault(x=>x.VoiceInfo.Culture.Name == "zh-CN");
                    if(zhCN != null)
                    {
                        _systemSpeech.SelectVoice(zhCN.VoiceInfo.Name);
                    }
                }
                catch(Exception e)
                {
                    // A failure while listing or selecting voices only leaves the default voice in
                    // place.
                    Console.WriteLine("VoiceDanmuListHandler.InitSystemSpeach Error:{0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Runs one playback step on the loop thread. Any exception is logged, so one bad entry
        /// does not end the loop.
        /// </summary>
        private void PlayContent()
        {
            //播放语音内容
            try
            {
                if (testCache!=null && testCache.Count > 0)
                {
                    // The preview uses the dictionary key as the text and is cleared right after,
                    // so it plays only once.
                    var key = testCache.First().Key;
                    var voice = testCache.First().Value;
                    PlayWave(key, voice,true);
                    testCache.Clear();
                }
                else
                {
                    if (readList.Count <= 0)
                    {
                        // An empty queue resets the clip length, which makes SleepMilliSeconds
                        // return only the cooldown or the 50 ms minimum.
                        _waveDuration = 0;
                        return;
                    }
                    // The pick is random, not first-in first-out. A new Random is created on every
                    // call.
                    int index = new Random().Next(readList.Count);
                    ReadModel readModel = readList[index];

                    // Null slots can appear while another thread is trimming the queue. Such a
                    // pick is skipped and retried on the next loop pass.
                    if (readModel == null || readModel.content == null)
                        return;

                    // Only the listed types are dispatched. An entry of any other type is never
                    // read and leaves the queue only through trimming or when a later pick removes
                    // it with the entries before it.
                    if (readModel.content.type == ShowItem.Type.Chat)
                    {
                        ReadDanmuMessage(index, readModel);
                    }
                    else if (readModel.content.type == ShowItem.Type.Gift)
                    {
                        ReadGiftMessage(index, readModel);
                    }
                    else if (readModel.content.type == ShowItem.Type.Join)
                    {
                        ReadJoinMessage(index, readModel);
                    }
                    else if (readModel.content.type == ShowItem.Type.Follow)
                    {
                        ReadFollowMessage(index, readModel);
                    }
                    else if (readModel.content.type == ShowItem.Type.Info ||
                        readModel.content.type == ShowItem.Type.Error ||
                        readModel.content.type == ShowItem.Type.Warning ||
                        readModel.content.type == ShowItem.Type.Notice)
                    {
                        ReadReportMessage(index, readModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "PlayContent");
            }
        }

        /// <summary>
        /// 朗读弹幕消息
        /// </summary>
        /// <param name="readModel"></param>
        private void ReadDanmuMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }

            VoiceModel voice = GetDanmuVoiceModel(readModel);

            // An entry that fails the length check returns before the removal step, so it stays
            // queued and can be picked again.
            ChatMessage chatMessage = readModel.content.danmu as ChatMessage;
            if (!IsReadDanmuLimit(readModel.readSettingModel, chatMessage.Text))
            {
                return;
            }

            _readText = DanmuFormat(readModel.readSettingModel, chatMessage);
            PlayWave(_readText, voice);

            if(readList.Count <= 0)
                return;
            // Removes the spoken entry and everything before it. For example, with [a,b,c,d] and c
            // picked at index 2, a, b and c are removed and d remains. Because the pick is random,
            // older unread entries are dropped as well.
            if (readList.Contains(readModel))
            {
                lock (readList)
                {
                    int index1 = readList.IndexOf(readModel);
                    for (int i = 0;i < index1 + 1; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, index1 + 1);
                }
            }
        }

        /// <summary>
        /// 朗读礼物消息
        /// </summary>
        /// <param name="readModel"></param>
        private void ReadGiftMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }

            VoiceModel voice = GetGiftVoiceModel(readModel);

            SendGiftMessage giftMessage = readModel.content.danmu as SendGiftMessage;
            // A timestamp in seconds, so intervalTime and ReadMergeSeconds share the same unit.
            long currentTime = CalabashTools.DateTimeBLL.CurrentSecondStamp();
            long intervalTime = currentTime - lastGiftTime;
            int mergeTime = readModel.readSettingModel.giftItemSetting.ReadMergeSeconds;
            _readText = GiftFormat(readModel.readSettingModel, giftMessage);

            // The first gift since startup is always read and becomes the comparison baseline.
            if (lastGiftItem == null)
            {
                PlayWave(_readText, voice);
                lastGiftItem = giftMessage;
                lastGiftTime = currentTime;
            }
            else
            {
                // Gift names are resolved as the nickname, then the name, then the raw gift id
                // when the gift is unknown. This matches the resolution in GiftFormat.
                string lastGiftName = DanmuPro.BLL.GiftBLL.GetGiftById(lastGiftItem.GiftId) == null? lastGiftItem.GiftId : string.IsNullOrEmpty(DanmuPro.BLL.GiftBLL.GetGiftById(lastGiftItem.GiftId).Nickname) ? DanmuPro.BLL.GiftBLL.GetGiftById(lastGiftItem.GiftId).Name : DanmuPro.BLL.GiftBLL.GetGiftById(lastGiftItem.GiftId).Nickname;
                string giftName = DanmuPro.BLL.GiftBLL.GetGiftById(giftMessage.GiftId) == null? giftMessage.GiftId :string.IsNullOrEmpty(DanmuPro.BLL.GiftBLL.GetGiftById(giftMessage.GiftId).Nickname) ? DanmuPro.BLL.GiftBLL.GetGiftById(giftMessage.GiftId).Name : DanmuPro.BLL.GiftBLL.GetGiftById(giftMessage.GiftId).Nickname;
                if (lastGiftItem.FromUser.NickName == giftMessage.FromUser.NickName && lastGiftName == giftName)
                {
                    // For example, with a merge time of 5, a previous gift at 100 and a new one at
                    // 103, the interval is 3, which is less than 5, so the gift is skipped. The
                    // early return also keeps the entry queued, so a later pick after the window
                    // has passed reads it.
                    if (intervalTime >= mergeTime)
                    {
                        PlayWave(_readText, voice);
                        lastGiftItem = giftMessage;
                        lastGiftTime = currentTime;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // A different sender or a different gift is always read and resets the
                    // baseline.
                    PlayWave(_readText, voice);
                    lastGiftItem = giftMessage;
                    lastGiftTime = currentTime;
                }
            }

            // Same removal of the read entry and all earlier entries as in ReadDanmuMessage.
            if (readList.Count <= 0)
                return;
            if (readList.Contains(readModel))
            {
                lock (readList)
                {
                    int index1 = readList.IndexOf(readModel);
                    for (int i = 0; i < index1 + 1; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, index1 + 1);
                }
            }
        }

        /// <summary>
        /// 朗读进入直播间消息
        /// </summary>
        /// <param name="readModel"></param>
        private void ReadJoinMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }

            VoiceModel voice = GetJoinVoiceModel(readModel);

            JoinRoomMessage joinRoomMessage = readModel.content.danmu as JoinRoomMessage;
            _readText = JoinFormat(readModel.readSettingModel, joinRoomMessage);

            PlayWave(_readText, voice);

            if (readList.Count <= 0)
                return;
            if (readList.Contains(readModel))
            {
                lock (readList)
                {
                    int index1 = readList.IndexOf(readModel);
                    for (int i = 0; i < index1 + 1; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, index1 + 1);
                }
            }
        }

        /// <summary>
        /// 朗读粉丝消息
        /// </summary>
        /// <param name="readModel"></param>
        private void ReadFollowMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null || readModel.content.danmu == null)
            {
                return;
            }

            VoiceModel voice = GetFollowVoiceModel(readModel);

            FollowMessage followMessage = readModel.content.danmu as FollowMessage;
            _readText = FollowFormat(readModel.readSettingModel, followMessage);

            PlayWave(_readText, voice);

            if (readList.Count <= 0)
                return;
            if (readList.Contains(readModel))
            {
                lock (readList)
                {
                    int index1 = readList.IndexOf(readModel);
                    for (int i = 0; i < index1 + 1; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, index1 + 1);
                }
            }
        }

        /// <summary>
        /// 播报通知消息
        /// </summary>
        /// <param name="readModel"></param>
        private void ReadReportMessage(int index, ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.content == null)
            {
                return;
            }

            VoiceModel voice = GetNoticeVoiceModel(readModel);

            _readText = readModel.content.message;
            // An empty message or one outside the notice limits returns before removal and stays
            // queued.
            if (string.IsNullOrEmpty(_readText))
                return;
            if (!IsReadNoticeLimit(readModel.readSettingModel, _readText))
            {
                return;
            }

            PlayWave(_readText, voice);

            if (readList.Count <= 0)
                return;
            if (readList.Contains(readModel))
            {
                lock (readList)
                {
                    int index1 = readList.IndexOf(readModel);
                    for (int i = 0; i < index1 + 1; i++)
                    {
                        readList[i] = null;
                    }
                    readList.RemoveRange(0, index1 + 1);
                }
            }
        }

        /// <summary>
        /// Two paths. Server "System" speaks through SpeechSynthesizer. Every other server needs
        /// valid keys and an allowed speaker, then a new output device, then a WAV sample provider.
        /// Every failure is logged and returns silently.
        /// </summary>
        private void PlayWave(string content, VoiceModel voice, bool isTest = false)
        {
            try
            {
                if (string.IsNullOrEmpty(content) || voice == null)
                {
                    return;
                }

                // This path does not touch _waveOut or _waveDuration, so the loop waits only for
                // the cooldown or the 50 ms minimum.
                if (voice.Server == "System")
                {
                    PlayWithSystemSpeech(content, voice);
                    return;
                }
                else
                {
                    // For example, an expiry date one hour in the past gives TotalSeconds of
                    // -3600, so nothing is played.
                    if (string.IsNullOrEmpty(_baiduApiKey) || string.IsNullOrEmpty(_baiduSecretKey) || (_keyExpireDate - DateTime.Now).TotalSeconds < 0)
                    {
                        Logger.Instance().LogReadInfo(string.Format("ApiKey为空！或者 SecretKey为空！或者 Vip信息已过期！"), "VoiceDanmuListHandler", "PlayWave");
                        // Only "***" or an empty string is logged for each key, never the key
                        // itself.
                        Logger.Instance().LogReadInfo(string.Format("ApiKey:{0}  SecretKey:{1}  Vip剩余时间:{2}", string.IsNullOrEmpty(_baiduApiKey) ? "" : "***", string.IsNullOrEmpty(_baiduSecretKey) ? "" : "***", (_keyExpireDate - DateTime.Now).TotalSeconds), "VoiceDanmuListHandler", "PlayWave");
                        return;
                    }

                    if (!VoiceBLL.IsRightSpeaker(_packageType, voice.Server, voice.Speaker))
                    {
                        Logger.Instance().LogReadInfo(string.Format("当前选中的发音人{0}不正确！", voice.Speaker), "VoiceDanmuListHandler", "PlayWave");
                        return;
                    }

                    // This replaces and disposes the previous device. _waveOut stays null when the
                    // configured audio type is not recognised or the device could not be built.
                    CreateWave(_lanyery, voice);
                    if (_waveOut == null)
                    {
                        Logger.Instance().LogReadInfo(string.Format("_waveOut is null！"), "VoiceDanmuListHandler", "PlayWave");
                        return;
                    }

                    var sampleProvider = CreateInputStream(content, voice);
                    if (sampleProvider == null)
                    {
                        Logger.Instance().LogReadInfo(string.Format("_sampleProvider is null！"), "VoiceDanmuListHandler", "PlayWave");
                        return;
                    }
                    Logger.Instance().LogReadInfo(string.Format("朗读内容：{0}， 发言人：{1}", content, voice.Speaker), "VoiceDanmuListHandler", "PlayWave");

                    // After Init, TotalTime of the reader created for this clip gives the duration
                    // used by the next sleep. Play returns without waiting for the clip to finish.
                    _waveOut.Init(sampleProvider);

                    if (_reader != null)
                    {
                        _waveDuration = (int)_reader.TotalTime.TotalMilliseconds;
                    }

                    _waveOut.Play();
                }
            }
            catch (Exception ex)
            {
                Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "PlayWave");
            }
        }

        /// <summary>
        /// Volume is cast to int directly. Rate maps Speed onto the synthesizer's -10 to 10 scale:
        /// 50 becomes 0, 100 becomes 10 and 37 becomes 7-10 = -3. SpeakAsync queues speech and
        /// returns at once.
        /// </summary>
        private void PlayWithSystemSpeech(string content, VoiceModel model)
        {
            _systemSpeech.Volume = (int)model.Volume;
            _systemSpeech.Rate = (int)model.Speed / 5 - 10;
            _systemSpeech.SpeakAsync(content);
        }

        /// <summary>
        /// Each of the five voice builders reads the shared summaryItemSetting and differs only in
        /// ReadType. A null result makes PlayWave return without playing.
        /// </summary>
        private VoiceModel GetDanmuVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }

            return new VoiceModel()
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_DANMU
            };
        }

        private VoiceModel GetGiftVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }

            return new VoiceModel()
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_GIFT
            };
        }

        private VoiceModel GetJoinVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }

            return new VoiceModel()
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_JOIN
            };
        }

        private VoiceModel GetFollowVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }

            return new VoiceModel()
            {
                Speed = readModel.readSettingModel.summaryItemSetting.ReadSpeed,
                Volume = readModel.readSettingModel.summaryItemSetting.ReadVolume,
                Tone = readModel.readSettingModel.summaryItemSetting.ReadTone,
                Speaker = readModel.readSettingModel.summaryItemSetting.ReadSpeaker,
                Server = readModel.readSettingModel.summaryItemSetting.ReadTTSServer,
                ReadType = VoiceConfig.READ_FOLLOW
            };
        }

        private VoiceModel GetNoticeVoiceModel(ReadModel readModel)
        {
            if (readModel == null || readModel.readSettingModel == null || readModel.readSettingModel.summaryItemSetting == null)
            {
                return null;
            }

            return new VoiceModel()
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
        /// Passes the voice values through unchanged.
        /// </summary>
        private TTSiFlytekParamModel GetiFlytekParam(VoiceModel voice)
        {
            TTSiFlytekParamModel paramModel = new TTSiFlytekParamModel();
            paramModel.Speaker = voice.Speaker;
            paramModel.Volume = voice.Volume;
            paramModel.Speed = voice.Speed;
            paramModel.Tone = voice.Tone;

            return paramModel;
        }

        /// <summary>
        /// Carries the stored keys, and scales volume, speed and tone by the VoiceConfig ratios
        /// before converting them to int for this server.
        /// </summary>
        private TTSBaiduParamModel GetBaiduParam(VoiceModel voice)
        {
            TTSBaiduParamModel paramModel = new TTSBaiduParamModel()
            {
                ApiKey = this._baiduApiKey,
                SecretKey = this._baiduSecretKey
            };
            paramModel.Speaker = voice.Speaker;
            paramModel.Volume = Convert.ToInt32(voice.Volume / VoiceConfig.VOLUME_RATIO);
            paramModel.Speed = Convert.ToInt32(voice.Speed / VoiceConfig.SPEED_RATIO);
            paramModel.Tone = Convert.ToInt32(voice.Tone / VoiceConfig.TONE_RATIO);

            return paramModel;

        }

        /// <summary>
        /// Passes the voice values through unchanged.
        /// </summary>
        private TTSUscParamModel GetUscParam(VoiceModel voice)
        {
            TTSUscParamModel paramModel = new TTSUscParamModel();
            paramModel.Speaker = voice.Speaker;
            paramModel.Volume = voice.Volume;
            paramModel.Speed = voice.Speed;
            paramModel.Tone = voice.Tone;

            return paramModel;
        }

        /// <summary>
        /// Forwards the device's stop notification to OnPlaybackStopped. Exceptions thrown by
        /// subscribers are swallowed.
        /// </summary>
        private void WaveOut_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            try
            {
                if (OnPlaybackStopped != null)
                {
                    OnPlaybackStopped();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the TTS server by matching voice.Server against TTSServer names. If no name
        /// matches, the empty MemoryStream is returned, and WaveFileReader then fails on it inside
        /// CreateInputStream's try block.
        /// </summary>
        private Stream GetTTSStream(string readText, VoiceModel voice)
        {
            if (string.IsNullOrEmpty(readText) || voice == null)
            {
                return null;
            }
            if (tts == null)
            {
                InitTTS();
            }
            Stream stream = new MemoryStream();

            if (voice.Server.Equals(TTSServer.iFlytek.ToString()))
            {
                TTSiFlytekParamModel paramModel = GetiFlytekParam(voice);
                // Initialises the engine once and reuses the login until VoiceLogout or a failed
                // result forces another attempt.
                if (_iFlytekLoginResult != 0)
                {
                    _iFlytekLoginResult = tts.InitiFlytek(paramModel);
                }
                if (!voice.Speaker.Equals("xiaoyan") && !voice.Speaker.Equals("xiaoyu")
                    && !voice.Speaker.Equals("yufeng") && !voice.Speaker.Equals("xiaomei ")
                    && !voice.Speaker.Equals("aisxping") && !voice.Speaker.Equals("xiaoqi")
                    && !voice.Speaker.Equals("xiaomeng2") && !voice.Speaker.Equals("xiaoqi2")
                    && !voice.Speaker.Equals("jiajia") && !voice.Speaker.Equals("nannan"))
                {
                    //其他的音色“卡”这个字读不出来。”只能提醒用户把；“卡”这个字替换成四声 “卡 ka3“或者同音字。
                    readText = readText.Replace("卡", "卡[=ka3]");
                }
                stream = tts.GetTTSStream(readText, paramModel);
            }
            else if (voice.Server.Equals(TTSServer.Baidu.ToString()))
            {
                TTSBaiduParamModel paramModel = GetBaiduParam(voice);
                // This server always gets the pronunciation annotation for 卡. Each request adds
                // one to the usage count for the speaker.
                readText = readText.Replace("卡", "卡(ka3)");
                stream = tts.GetTTSStream(readText, paramModel);
                ReportProcess.ReportMessage.GetInstance().AddVoiceCount(voice.Speaker);
            }
            else if (voice.Server.Equals(TTSServer.USC.ToString()))
            {
                TTSUscParamModel paramModel = GetUscParam(voice);
                stream = tts.GeTTSStream(readText, paramModel);
            }
            return stream;
        }

        /// <summary>
        /// Keeps the stream and the reader in fields so PlayWave can read the duration. The stream
        /// must contain a WAV header for WaveFileReader. SampleChannel forces stereo, and volume is
        /// mapped from 0-100 to a gain, so 80 becomes 0.8.
        /// </summary>
        private ISampleProvider CreateInputStream(string readText, VoiceModel voice)
        {
            try
            {
                _playerStream = GetTTSStream(readText, voice);

                if (_playerStream == null)
                {
                    return null;
                }

                _reader = new WaveFileReader(_playerStream);
                var _sampleProvider = new SampleChannel(_reader, true);
                _sampleProvider.Volume = (float)voice.Volume / 100;

                return _sampleProvider;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the output device named by the settings' read-audio value. The old device is
        /// disposed first, so only one device exists at a time.
        /// </summary>
        private void CreateWave(int lanyery, VoiceModel voice)
        {
            if (voice == null)
            {
                return;
            }

            string readAudio = _setting.FindReadAudio();
            if (_waveOut != null)
            {
                _waveOut.Dispose();
                _waveOut = null;
            }

            // When a clip has played before, the latency is taken from the _lanyery field instead
            // of the argument.
            if (_waveDuration > 0)
            {
                lanyery = _lanyery;
            }

            switch (Convert.ToString(readAudio))
            {
                case "WaveOut":
                    CreateWaveOut(_mainWindow, lanyery, voice);
                    break;
                case "DirectSound":
                    CreateDirectSound(_mainWindow, lanyery, voice);
                    break;
                case "WasapiOut":
                    CreateWasapiOut(_mainWindow, lanyery, voice);
                    break;
                case "AsioOut":
                    CreateAsioOut(_mainWindow, lanyery, voice);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The combo box belongs to the UI thread, so its selection is read through
        /// Dispatcher.Invoke. The device number is the selected index, so the list order must match
        /// the device numbering.
        /// </summary>
        private void CreateWaveOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }

            try
            {
                WaveOutEvent waveOut = new WaveOutEvent();
                window.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
                    waveOut.DeviceNumber = window.ReadDeviceComboBox.SelectedIndex;
                    waveOut.DesiredLatency = lanyery;
                }));
                _waveOut = waveOut;
            }
            catch (Exception ex)
            {
                Log.Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "CreateWaveOut");
            }
        }

        private void CreateDirectSound(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }

            try
            {
                // The parameterless device is replaced inside the dispatcher call with one built
                // from the Guid stored in the selected ComboBoxItem's Tag.
                DirectSoundOut directSount = new DirectSoundOut();
                window.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
                    var item = (window.ReadDeviceComboBox.Items[window.ReadDeviceComboBox.SelectedIndex] as ComboBoxItem);
                    directSount = new DirectSoundOut(((Guid)item.Tag), lanyery);
                }));

                _waveOut = directSount;
            }
            catch (Exception ex)
            {
                Log.Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "CreateDirectSound");
            }
        }

        private void CreateWasapiOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }

            try
            {
                // Opens the MMDevice held in SelectedValue in exclusive mode with event sync and
                // the given latency.
                WasapiOut wasapi = new WasapiOut();
                window.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
                    wasapi = new WasapiOut((MMDevice)window.ReadDeviceComboBox.SelectedValue, AudioClientShareMode.Exclusive, true, lanyery);
                }));
                _waveOut = wasapi;
            }
            catch (Exception ex)
            {
                Log.Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "CreateWasapiOut");
            }
        }

        private void CreateAsioOut(MainWindow window, int lanyery, VoiceModel voice)
        {
            if (window == null || voice == null)
            {
                return;
            }

            try
            {
                // The ASIO driver is chosen by the combo index; the latency argument is not used
                // here.
                AsioOut asioOut = null;
                window.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
                    asioOut = new AsioOut(window.ReadDeviceComboBox.SelectedIndex);
                }));
                _waveOut = asioOut;
            }
            catch (Exception ex)
            {
                Log.Logger.Instance().LogReadError(string.Format("{0}", ex.Message), "VoiceDanmuListHandler", "CreateAsioOut");
            }
        }

        /// <summary>
        /// The length range is inclusive. With a min of 1 and a max of 20, a 20-character text is
        /// read and a 21-character text is not. Missing settings return false, which blocks
        /// reading.
        /// </summary>
        private bool IsReadDanmuLimit(ReadSettingModel readSettingModel, string readText)
        {
            bool readFlag = false;
            if (readSettingModel == null || readSettingModel.danmuItemSetting == null)
            {
                return false;
            }

            int limitMin = readSettingModel.danmuItemSetting.ReadLimitMin;
            int limitMax = readSettingModel.danmuItemSetting.ReadLimitMax;

            if (readText.Length >= limitMin && readText.Length <= limitMax)
            {
                readFlag = true;
            }

            return readFlag;
        }

        /// <summary>
        /// Same inclusive check as IsReadDanmuLimit, using noticeItemSetting.
        /// </summary>
        private bool IsReadNoticeLimit(ReadSettingModel readSettingModel, string readText)
        {
            bool readFlag = false;
            if (readSettingModel == null || readSettingModel.noticeItemSetting == null)
            {
                return false;
            }

            int limitMin = readSettingModel.noticeItemSetting.ReadLimitMin;
            int limitMax = readSettingModel.noticeItemSetting.ReadLimitMax;

            if (readText.Length >= limitMin && readText.Length <= limitMax)
            {
                readFlag = true;
            }

            return readFlag;
        }

        /// <summary>
        /// Turns emoji into text, converts digits with NumberToChinese in both the sender and the
        /// content, then fills $sender$ and $content$ in the format. A missing format returns "",
        /// which PlayWave then ignores.
        /// </summary>
        private string DanmuFormat(ReadSettingModel readSettingModel, ChatMessage chatMessage)
        {
            if (readSettingModel == null ||
                readSettingModel.danmuItemSetting == null ||
                string.IsNullOrEmpty(readSettingModel.danmuItemSetting.ReadFormat) ||
                chatMessage == null)
            {
                return "";
            }

            string content = EmojiBLL.ConvertFaceToText(chatMessage.Text);
            string sender = chatMessage.FromUser.NickName;

            sender = AppBLL.NumberToChinese(sender);
            content = AppBLL.NumberToChinese(content);

            string result = readSettingModel.danmuItemSetting.ReadFormat
                                            .Replace("$sender$", sender)
                                            .Replace("$content$", content);

            return result;
        }

        /// <summary>
        /// Fills $sender$, $gift$, $num$ and $combo$. The amount spoken is Count alone, or Count ×
        /// Combo when Combo &gt; 1. It goes into $num$ if the format has that placeholder,
        /// otherwise into $combo$.
        /// </summary>
        private string GiftFormat(ReadSettingModel readSettingModel, SendGiftMessage giftMessage)
        {
            if (readSettingModel == null ||
                readSettingModel.giftItemSetting == null ||
                string.IsNullOrEmpty(readSettingModel.giftItemSetting.ReadFormat) ||
                 giftMessage == null)
            {
                return "";
            }

            string sender = giftMessage.FromUser.NickName;
            string count = giftMessage.Count.ToString();
            var gift = DanmuPro.BLL.GiftBLL.GetGiftById(giftMessage.GiftId);
            string giftName = gift == null ? giftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
            // A combo of 0 or 1 counts as no combo.
            string combo = giftMessage.Combo > 1 ? giftMessage.Combo.ToString() : "";

            sender = DanmuPro.BLL.AppBLL.NumberToChinese(sender);
            giftName = AppBLL.NumberToChinese(giftName);
            if(!string.IsNullOrEmpty(giftName))
            {
                // Both half-width and full-width question marks in gift names are replaced with
                // the string returned by Encrypt.TEXT.
                giftName = giftName.Replace("?", Encrypt.TEXT("问")).Replace("？", Encrypt.TEXT("问"));
            }

            if (string.IsNullOrEmpty(combo))
            {
                if (readSettingModel.giftItemSetting.ReadFormat.Contains("$num$"))
                {
                    return readSettingModel.giftItemSetting.ReadFormat.Replace("$sender$", sender)
                                                                      .Replace("$num$", count)
                                                                      .Replace("$gift$", giftName)
                                                                      .Replace("$combo$", combo);
                }
                else
                {
                    return readSettingModel.giftItemSetting.ReadFormat.Replace("$sender$", sender)
                                                                      .Replace("$num$", "")
                                                                      .Replace("$gift$", giftName)
                                                                      .Replace("$combo$", count);
                }
            }
            else
            {
                // For example, Count 2 with Combo 5 gives "10". It is placed in $num$, or in
                // $combo$ when the format has no $num$.
                var totalCount = Convert.ToString(Convert.ToInt32(count) * Convert.ToInt32(combo));
                if (readSettingModel.giftItemSetting.ReadFormat.Contains("$num$"))
                {
                    return readSettingModel.giftItemSetting.ReadFormat.Replace("$sender$", sender)
                                                                      .Replace("$num$", totalCount)
                                                                      .Replace("$gift$", giftName)
                                                                      .Replace("$combo$", "");
                }
                else
                {
                    return readSettingModel.giftItemSetting.ReadFormat.Replace("$sender$", sender)
                                                                      .Replace("$num$", "")
                                                                      .Replace("$gift$", giftName)
                                                                      .Replace("$combo$", totalCount);
                }
            }
        }

        /// <summary>
        /// Only $sender$ is filled, after digits in the nickname are converted.
        /// </summary>
        private string JoinFormat(ReadSettingModel readSettingModel, JoinRoomMessage joinRoomMessage)
        {
            if (readSettingModel == null ||
                readSettingModel.joinItemSetting == null ||
                string.IsNullOrEmpty(readSettingModel.joinItemSetting.ReadFormat) ||
                 joinRoomMessage == null)
            {
                return "";
            }

            string sender = joinRoomMessage.FromUser.NickName;
            sender = AppBLL.NumberToChinese(sender);

            return readSettingModel.joinItemSetting.ReadFormat.Replace("$sender$", sender);
        }

        /// <summary>
        /// Only $sender$ is filled, after digits in the nickname are converted.
        /// </summary>
        private string FollowFormat(ReadSettingModel readSettingModel, FollowMessage followMessage)
        {
            if (readSettingModel == null ||
                readSettingModel.followItemSetting == null ||
                string.IsNullOrEmpty(readSettingModel.followItemSetting.ReadFormat) ||
                 followMessage == null)
            {
                return "";
            }

            string sender = followMessage.FromUser.NickName;
            sender = AppBLL.NumberToChinese(sender);

            return readSettingModel.followItemSetting.ReadFormat.Replace("$sender$", sender);
        }

        /// <summary>
        /// The first expression only decides between two results. A clip of 3000 with a cooldown of
        /// 2000 gives 2950, which is in range, so the sleep is 3000+2000=5000. Zero for both gives
        /// 0, so the sleep is 50. A clip of 70000 gives 69950, which is above 60000, so the sleep
        /// is 50.
        /// </summary>
        private int SleepMilliSeconds()
        {
            int sleepMilliSeconds = Math.Max(_waveDuration, Math.Max(_cdMillis, REPONSE_TIME)) - REPONSE_TIME;
            if (sleepMilliSeconds <= 0 || sleepMilliSeconds > 60000)
            {
                sleepMilliSeconds = REPONSE_TIME;
            }
            else
            {
                sleepMilliSeconds = _waveDuration + _cdMillis;
            }

            return sleepMilliSeconds;
        }

        /// <summary>
        /// Logs out of the TTS engine, then, unless isRead is true, removes every queued entry of
        /// the given type, iterating backwards so the indices stay valid. An emptied queue resets
        /// the clip length and the cooldown.
        /// </summary>
        public void CleanReadList(ShowItem.Type type, bool isRead = false)
        {
            VoiceLogout();

            if (readList.Count == 0)
            {
                _waveDuration = 0;
                _cdMillis = 0;
                return;
            }

            //找出不读的弹幕
            if (!isRead)
            {
                for (int i = readList.Count - 1; i >= 0; i--)
                {
                    if (readList[i].content.type == type)
                    {
                        readList.Remove(readList[i]);
                    }
                }
            }
            if (readList.Count == 0)
            {
                _waveDuration = 0;
                _cdMillis = 0;
            }
        }

        /// <summary>
        /// Empties the queue and stops the loop. The current PlayContent call and its sleep still
        /// finish before the thread exits.
        /// </summary>
        public void ClearReadList()
        {
            VoiceLogout();

            if (readList == null)
            {
                return;
            }
            readList.Clear();
            _isStop = true;
        }

        /// <summary>
        /// Logs out only after a successful initialisation and resets the state, so the next
        /// GetTTSStream logs in again. Errors are swallowed.
        /// </summary>
        public void VoiceLogout()
        {
            try
            {
                if (tts == null)
                {
                    return;
                }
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
        /// Read by PlayWave's key check and copied into each request by GetBaiduParam.
        /// </summary>
        public void SetBaiduApiKey(string apikey)
        {
            _baiduApiKey = apikey;
        }

        public void SetBaiduSecretKey(string secretkey)
        {
            _baiduSecretKey = secretkey;
        }

        /// <summary>
        /// PlayWave compares this against the current time before each request to a server other
        /// than "System".
        /// </summary>
        public void SetKeyEcpireDate(DateTime expireDate)
        {
            _keyExpireDate = expireDate;
        }

        /// <summary>
        /// Checked by VoiceBLL.IsRightSpeaker for every request to a server other than "System".
        /// </summary>
        public void SetPackageType(int packageType)
        {
            _packageType = packageType;
        }

        /// <summary>
        /// Plays an audio file directly on a new WaveOut at full gain, independent of _waveOut, the
        /// queue and the loop. The player and the reader are kept only in locals.
        /// </summary>
        public void TestReading(string filePath)
        {
            if (!FileIO.ExistFile(filePath))
                return;
            var _audioFile = new AudioFileReader(filePath);
            var _sampleProvider = new SampleChannel(_audioFile, true);
            _sampleProvider.Volume = 1f;
            var _wavePlayer = new WaveOut();
            _wavePlayer.Init(_sampleProvider);
            _wavePlayer.Play();
        }
    }
}
