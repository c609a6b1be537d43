/*
 * Turns incoming live-stream messages into sign-in score updates and score queries. Batches arrive
 * through OnDanmuListReceive, are filtered, and are placed on two bounded queues. Two background
 * loops started by the constructor drain them: one feeds ScoreStorage calculations, the other
 * sends SignInIpcBLL query requests. The enqueue and dequeue steps in OnDanmuListReceive and in
 * both loops lock the queue object itself, because the receiving caller and the worker threads
 * share it. A DateTrigger set from the sign-in cutoff time clears stored results when its day
 * boundary passes, and ClearSignQueue stops both loops.
 */
using Calabash.Business.Score.Response.Model;
using Calabash.Platform.Model;
using Calabash.Serializer;
using Calabash.Tools.Model.Trigger;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.SignInSettingModel.RuleSetting;
using Calabash.Business.Score;
using DanmuPro.OtherModule.SignIn;
using Calabash.Tools.Model.Event;

namespace DanmuPro.Handler
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Owns the sign-in queues and worker threads for one MainWindow. The settings getters are
    /// called again for every processed item rather than cached here, so the values in effect when
    /// an item is dequeued are the ones used.
    /// </summary>
    public class SignInDanmuListHandler
    {
        /// <summary>
        /// Supplies the room for scoreStorage and, later, the platformConf copied on demand in
        /// CalcIntegral.
        /// </summary>
        MainWindow mainWindow;
        Settings settings;
        /// <summary>
        /// Shared score store whose scoreResult must be non-null before either worker loop does
        /// anything.
        /// </summary>
        internal ScoreStorage scoreStorage;
        /// <summary>
        /// Created once by InitDateTrigger; CalcIntegral rewrites its ZeroPointSeekSecond on every
        /// pass that gets past the sign-in flag.
        /// </summary>
        internal DateTrigger dateTrigger;
        ClientProxy clientProxy;
        /// <summary>
        /// When CacheQueue is full the oldest message is dropped before the new one is added, so a
        /// backlog beyond 1000 loses its earliest entries.
        /// </summary>
        private const int MAX_QUEUE_LENGTH = 1000;
        /// <summary>
        /// Messages waiting for score calculation; CalcIntegral takes one from the head per pass.
        /// </summary>
        private Queue<SignInDanmu> CacheQueue = new Queue<SignInDanmu>();
        /// <summary>
        /// Chat messages waiting to be answered as score queries; only Query consumes them, one per
        /// pass.
        /// </summary>
        private Queue<SignInDanmu> QueryCacheQueue = new Queue<SignInDanmu>();
        /// <summary>
        /// Stays null until CalcIntegral copies it from mainWindow; free-gift scoring returns early
        /// while it is null.
        /// </summary>
        internal PlatformConf platformConf;

        /// <summary>
        /// Read by both worker loops; only ClearSignQueue sets it, and nothing in this class sets
        /// it back to false.
        /// </summary>
        private bool _isStop;
        private const int MAX_QUERY_QUEUE_LENGTH = 1000;

        /// <summary>
        /// scoreStorage and settings are assigned before the threads start; until
        /// scoreStorage.scoreResult is available, the loops just return early on each pass.
        /// </summary>
        public SignInDanmuListHandler(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            settings = Settings.Instance("settings.ini");
            scoreStorage = ScoreStorage.Instance();
            scoreStorage.room = mainWindow.room;

            InitDateTrigger();

            clientProxy = ClientProxy.Instance();

            AppBLL.StartThread(StartupInitSignInAsync);
            AppBLL.StartThread(StartupInitQueryAsync);

        }

        /// <summary>
        /// 日期触发器初始化
        /// </summary>
        private void InitDateTrigger()
        {
            // settings is assigned in the constructor, so this check only matters if
            // Settings.Instance returned null.
            if (settings == null)
            { return; }

            // Reduces the cutoff to seconds past midnight and ignores the date part, e.g. 04:30:00
            // gives 4*3600 + 30*60 + 0 = 16200.
            DateTime dt = DateTimeBLL.GetDateTimeByString(Settings.Instance("settings.ini").FindSignInCutoffTime());
            int second = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;

            // Prevents a second trigger and a second DateChanged subscription if this runs again.
            if ((null == dateTrigger))
            {
                dateTrigger = new DateTrigger()
                {
                    ZeroPointSeekSecond = second,
                };

                dateTrigger.DateChanged += DateTrigger_DateChanged;
            }
        }

        /// <summary>
        /// Each date change reported by the trigger wipes the stored results, so sign-in state
        /// restarts at the configured cutoff time.
        /// </summary>
        private void DateTrigger_DateChanged(object sender, DateEventArgs args)
        {
            scoreStorage.ClearResult();
        }

        /// <summary>
        /// Converts each message and queues the converted copy on both queues, without locking and
        /// without the query-text filter.
        /// </summary>
        private void MainWindow_OnSignInDanmuListDistribute(object sender, SignInDanmuMessageEventArgs e)
        {
            if (null == e || null == e.danmus || 0 == e.danmus.Count)
            {
                return;
            }

            for (int i = 0; i < e.danmus.Count; i++)
            {
                SignInDanmu signInDanmu = GetSignInDanmu(e.danmus[i]);
                // A null conversion returns immediately, so the remaining messages of the batch
                // are not queued.
                if (null == signInDanmu)
                { return; }

                // 签到队列
                if (MAX_QUEUE_LENGTH <= CacheQueue.Count)
                {
                    CacheQueue.Dequeue();
                }

                CacheQueue.Enqueue(signInDanmu);

                if (MAX_QUERY_QUEUE_LENGTH <= QueryCacheQueue.Count)
                {
                    QueryCacheQueue.Dequeue();
                }
                QueryCacheQueue.Enqueue(signInDanmu);
            }
        }

        /// <summary>
        /// Only queues messages; scoring and query replies happen later on the worker threads.
        /// </summary>
        internal void OnDanmuListReceive(SignInDanmuMessageEventArgs e)
        {
            if (null == e || null == e.danmus || 0 == e.danmus.Count)
            {
                return;
            }

            try
            {
                for (int i = 0; i < e.danmus.Count; i++)
                {
                    SignInDanmu signInDanmu = GetSignInDanmu(e.danmus[i]);
                    // A null conversion (null message or empty nickname) skips only that message,
                    // so the messages after it in this call are still queued.
                    if (null == signInDanmu)
                    { continue; }

                    // 签到队列
                    lock (CacheQueue)
                    {
                        // Drop-oldest at capacity: with 1000 queued, the head is removed and the
                        // count is back to 1000 after the enqueue.
                        if (MAX_QUEUE_LENGTH <= CacheQueue.Count)
                        { CacheQueue.Dequeue(); }

                        // The received object itself is queued; the converted copy only decides
                        // whether the message is skipped.
                        CacheQueue.Enqueue(e.danmus[i]);
                    }
                    // 查询队列
                    lock (QueryCacheQueue)
                    {
                        // The query queue is trimmed at capacity even when the current message
                        // will not be added to it.
                        if (MAX_QUERY_QUEUE_LENGTH <= QueryCacheQueue.Count)
                        { QueryCacheQueue.Dequeue(); }
                        if (e.danmus[i] is SignInChatMessage)
                        {
                            SignInChatMessage chatMessage = e.danmus[i] as SignInChatMessage;
                            // Only chat messages whose text equals the configured query text
                            // exactly, by ordinal comparison, are queued for Query.
                            if (null != chatMessage && null != settings && chatMessage.Text.Equals(settings.FindSignInQueryDanmu()))
                            { QueryCacheQueue.Enqueue(e.danmus[i]); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception ends the loop, so messages after the failing one in this batch are
                // not queued.
                Log.Write(ex.Message, Log.LogType.Error);
                Console.WriteLine("--------------OnSignInDanmuListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }

        /// <summary>
        /// Returns null for a null message or a sender with a null or empty nickname; otherwise
        /// returns a sign-in copy of a chat or gift message.
        /// </summary>
        private SignInDanmu GetSignInDanmu(UserDanmu danmu)
        {
            if (null == danmu)
            { return null; }

            if (string.IsNullOrEmpty(danmu.FromUser.NickName))
            { return null; }

            SignInDanmu signInDanmu = new SignInDanmu();

            // A message that is neither chat nor gift falls through both casts and comes back as
            // the empty SignInDanmu created above.
            ChatMessage chatMessage = danmu as ChatMessage;
            if (null != chatMessage)
            {
                SignInChatMessage signInChatMessage = new SignInChatMessage
                {
                    FromClient = chatMessage.FromClient,
                    FromUser = chatMessage.FromUser,
                    RecvTime = chatMessage.RecvTime,
                    Text = chatMessage.Text
                };

                signInDanmu = signInChatMessage;
            }

            SendGiftMessage sendGiftMessage = danmu as SendGiftMessage;
            if (null != sendGiftMessage)
            {
                SignInGiftMessage signInGiftMessage = new SignInGiftMessage
                {
                    ActualCount = sendGiftMessage.ActualCount,
                    Combo = sendGiftMessage.Combo,
                    Count = sendGiftMessage.Count,
                    FromClient = sendGiftMessage.FromClient,
                    FromUser = sendGiftMessage.FromUser,
                    GiftId = sendGiftMessage.GiftId,
                    HitTotal = sendGiftMessage.HitTotal,
                    IsFree = sendGiftMessage.IsFree,
                    RecvTime = sendGiftMessage.RecvTime,
                    SendActionId = sendGiftMessage.SendActionId,
                    ToUserId = sendGiftMessage.ToUserId,
                    ToUserName = sendGiftMessage.ToUserName
                };

                signInDanmu = signInGiftMessage;
            }

            return signInDanmu;
        }


        /// <summary>
        /// 开启子线程处理签到
        /// </summary>
        private void StartupInitSignInAsync()
        {
            // Handles at most one queued message per pass and sleeps 30 ms between passes, so it
            // processes at most about 33 messages per second, fewer when scoring takes time.
            while (!_isStop)
            {
                CalcIntegral();
                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// 计算积分
        /// </summary>
        private void CalcIntegral()
        {
            // This unlocked count check is only a cheap early exit; the locked re-check below
            // guards the dequeue.
            if (null == settings || null == scoreStorage ||
                null == scoreStorage.scoreResult || null == CacheQueue || 0 == CacheQueue.Count)
            { return; }

            // platformConf is copied on the first pass where mainWindow has one, and is not
            // refreshed afterwards.
            if (null == platformConf && null != mainWindow)
            {
                platformConf = mainWindow.platformConf;
            }

            bool signInFlag = settings.FindSignInFlag();
            bool signInContinueBonusFlag = settings.FindSignInContinueBonusFlag();
            var continueBonusIntegral = settings.FindSignInContinueBonus();
            // With sign-in switched off nothing is dequeued, so the queue keeps filling until the
            // drop-oldest limit applies.
            if (!signInFlag)
            { return; }

            string cutoffTime = settings.FindSignInCutoffTime();
            DateTime dt = DateTimeBLL.GetDateTimeByString(cutoffTime);
            int second = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
            // Reapplies the cutoff every pass so a changed setting reaches the trigger, using the
            // same arithmetic as InitDateTrigger.
            dateTrigger.ZeroPointSeekSecond = second;

            SignInDanmu signInDanmu = null;
            lock (CacheQueue)
            {
                // Checked again under the lock because ClearSignQueue may have emptied the queue
                // since the unlocked check.
                if (0 == CacheQueue.Count)
                { return; }
                signInDanmu = CacheQueue.Dequeue();
            }

            // Scoring runs outside the lock so receivers are not blocked while ScoreStorage works.
            CalcIntegralDetail(signInDanmu);
        }

        /// <summary>
        /// 计算用户积分
        /// </summary>
        /// <param name="signInDanmu"></param>
        private void CalcIntegralDetail(SignInDanmu signInDanmu)
        {
            try
            {
                // If the item is neither a SignInChatMessage nor a SignInGiftMessage, both casts
                // below yield null and no branch awards anything.
                if (null == signInDanmu || null == settings || null == settings ||
                    null == scoreStorage || null == scoreStorage || null == scoreStorage.scoreResult)
                { return; }

                SignInChatMessage signInChatMessage = signInDanmu as SignInChatMessage;
                SignInGiftMessage signInGiftMessage = signInDanmu as SignInGiftMessage;

                bool signInWantonlyFlag = settings.FindSignInWantonlyFlag();
                bool signInExtraIntegralFlag = settings.FindSignInExtraIntegralFlag();
                bool signInDanmuIntegralFlag = settings.FindSignInDanmuIntegralFlag();
                // A gift config is required even for chat messages; a null result stops all
                // scoring for this item.
                SignInGiftConfig signInGiftConfig = GetSignInGiftConfig();
                if (null == signInGiftConfig)
                { return; }

                bool signInFreeGiftIntegralFlag = signInGiftConfig.IsFreeGiftIntegral;
                bool signInPayGiftIntegralFlag = signInGiftConfig.IsPayGiftIntegral;
                int baseIntegral = settings.FindSignInBaseIntegral();

                // Without the wantonly flag, base and extra points need a chat text equal to the
                // keyword, while danmu and gift scoring run for every item. Each of those methods
                // returns at once when given the null cast of the other type.
                if (!signInWantonlyFlag)
                {
                    if (null != signInChatMessage)
                    {
                        string fansId = signInChatMessage.FromUser.Id;
                        string name = signInChatMessage.FromUser.NickName;
                        string signInKeyWord = settings.FindSignInKeyWords();
                        // Exact match is required, and an empty keyword turns keyword sign-in off
                        // entirely.
                        if (!string.IsNullOrEmpty(signInKeyWord) && signInChatMessage.Text.Equals(signInKeyWord))
                        {
                            GetFirstIntegral(fansId, name, baseIntegral, signInDanmu);
                            GetExtraIntegral(fansId, name, signInExtraIntegralFlag, signInDanmu);
                        }
                    }

                    CalcDanmuIntegral(signInChatMessage, signInDanmuIntegralFlag, signInDanmu);
                    CalcFreeGiftIntegral(signInGiftMessage, signInFreeGiftIntegralFlag, signInDanmu);
                    CalcPayGiftIntegral(signInGiftMessage, signInPayGiftIntegralFlag, signInDanmu);
                }
                else
                {
                    // With the wantonly flag, any chat or gift message counts as a sign-in and
                    // earns base and extra points before its type-specific points.
                    string fansId = string.Empty;
                    string name = string.Empty;
                    if (null != signInChatMessage)
                    {
                        fansId = signInChatMessage.FromUser.Id;
                        name = signInChatMessage.FromUser.NickName;
                        GetFirstIntegral(fansId, name, baseIntegral, signInDanmu);
                        GetExtraIntegral(fansId, name, signInExtraIntegralFlag, signInDanmu);
                        CalcDanmuIntegral(signInChatMessage, signInDanmuIntegralFlag, signInDanmu);
                    }
                    else if (null != signInGiftMessage)
                    {
                        fansId = signInGiftMessage.FromUser.Id;
                        name = signInGiftMessage.FromUser.NickName;
                        GetFirstIntegral(fansId, name, baseIntegral, signInDanmu);
                        GetExtraIntegral(fansId, name, signInExtraIntegralFlag, signInDanmu);
                        CalcFreeGiftIntegral(signInGiftMessage, signInFreeGiftIntegralFlag, signInDanmu);
                        CalcPayGiftIntegral(signInGiftMessage, signInPayGiftIntegralFlag, signInDanmu);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only written to the console, and the dequeued message is not put
                // back.
                ConsoleBLL.WriteLine("----------------SignInDanmuListHandler.CalcIntegralDetail:" + ex.Message + Environment.NewLine + ex.StackTrace, ConsoleColor.White);
            }
        }

        /// <summary>
        /// 获取礼物积分配置
        /// </summary>
        /// <returns></returns>
        private SignInGiftConfig GetSignInGiftConfig()
        {
            if (null == settings)
            { return null; }

            // The config is parsed from the settings JSON on every call; a gift item parses it
            // twice, once here via CalcIntegralDetail and once in the free or paid method.
            SignInGiftConfigList list = SerializeJson<SignInGiftConfigList>.Instance(settings.FindSignInGiftIntegralConfig());
            // Returned as a default config when no entry matches clientProxy.PlatformId, so an
            // unlisted platform still scores using default values.
            SignInGiftConfig _signInGiftConfig = new SignInGiftConfig();
            if (null == list || null == list.SignInGiftConfigs)
            { return null; }

            for (int i = 0; i < list.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig configItem = list.SignInGiftConfigs[i];
                // A null entry before a match makes the whole lookup return null, which stops all
                // scoring in CalcIntegralDetail.
                if (null == configItem)
                { return null; }

                // The first entry for the platform wins; later entries with the same id are never
                // read.
                if (configItem.PlatformId.Equals(clientProxy.PlatformId))
                {
                    _signInGiftConfig = configItem;
                    break;
                }
            }
            return _signInGiftConfig;
        }

        /// <summary>
        /// 获取首次积分
        /// </summary>
        /// <param name="id"></param>
        private void GetFirstIntegral(string id, string name, int baseScore, SignInDanmu signInDanmu)
        {
            // This only packages the sender and base score; CalculateFirstScore decides how a
            // repeat sign-in is treated.
            if (null == scoreStorage || null == scoreStorage.scoreResult)
            {
                return;
            }

            ScoreCalculateCell calculateCell = new ScoreCalculateCell();
            calculateCell.FansId = id;
            calculateCell.Name = name;
            calculateCell.BaseScore = baseScore;
            calculateCell.Origin = SignInOrigin.Base;
            calculateCell.danmu = signInDanmu;

            scoreStorage.CalculateFirstScore(calculateCell);
        }

        /// <summary>
        /// 获取额外积分
        /// </summary>
        /// <param name="id"></param>
        private void GetExtraIntegral(string id, string name, bool isExtraFlag, SignInDanmu signInDanmu)
        {
            // Skipped when the flag is off or the configured extra points are 0; the audience
            // number travels to ScoreStorage as ExtraScoreNum.
            if (null == scoreStorage || null == scoreStorage.scoreResult || !isExtraFlag)
            { return; }

            int audienceNum = settings.FindSignInAudienceNum();
            int extraPoints = settings.FindSignInExtraIntegral();
            if (0 == extraPoints)
            { return; }

            ScoreCalculateCell calculateCell = new ScoreCalculateCell();
            calculateCell.FansId = id;
            calculateCell.Name = name;
            calculateCell.ExtraScore = extraPoints;
            calculateCell.Origin = SignInOrigin.Other;
            calculateCell.ExtraScoreNum = audienceNum;
            calculateCell.danmu = signInDanmu;

            scoreStorage.CalculateExtra(calculateCell);
        }

        /// <summary>
        /// 计算弹幕积分
        /// </summary>
        /// <param name="chatMessage"></param>
        private void CalcDanmuIntegral(SignInChatMessage chatMessage, bool isEnable, SignInDanmu signInDanmu)
        {
            // Every chat message is submitted with the configured unit size, unit points and cap,
            // and CalculateDanmu applies them.
            if (null == scoreStorage || null == chatMessage || null == settings || !isEnable)
            { return; }

            int unitNum = settings.FindSignInDanmuUnitNum();
            int point = settings.FindSignInDanmuIntegral();
            int limitScore = settings.FindSignInMaxDanmuIntegral();

            ScoreCalculateCell calculateCell = new ScoreCalculateCell();
            calculateCell.FansId = chatMessage.FromUser.Id;
            // Only this path trims the nickname; the other methods pass it unchanged.
            calculateCell.Name = chatMessage.FromUser.NickName.Trim();
            calculateCell.UnitScore = point;
            calculateCell.UnitCount = unitNum;
            calculateCell.MaxScore = limitScore;
            calculateCell.Origin = SignInOrigin.Danmu;
            calculateCell.danmu = signInDanmu;
            scoreStorage.CalculateDanmu(calculateCell);
        }

        /// <summary>
        /// 计算免费礼物积分
        /// </summary>
        /// <param name="giftMessage"></param>
        private void CalcFreeGiftIntegral(SignInGiftMessage giftMessage, bool isEnable, SignInDanmu signInDanmu)
        {
            // platformConf is required here, so free gifts earn nothing while mainWindow has not
            // supplied one.
            if (null == scoreStorage || null == giftMessage || null == platformConf || null == settings || !isEnable)
            { return; }

            if (!giftMessage.IsFree)
            { return; }

            SignInGiftConfig signInGiftConfig = GetSignInGiftConfig();
            if (null == signInGiftConfig)
            { return; }

            int unitCount = signInGiftConfig.FreeGiftNum;
            int limitScore = signInGiftConfig.MaxFreeGiftIntegral;

            Gift gift = GiftBLL.GetGiftById(giftMessage.GiftId);

            int point = signInGiftConfig.FreeGiftIntegral;
            string freeUnit = platformConf.SignInConf.FreeUnit;
            // Uses the gift's nickname if set, otherwise its name, or the raw gift id when GiftBLL
            // does not know the gift.
            string giftName = null == gift ? giftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;

            // On platforms other than Bilibili, a free gift counts only if its display name
            // contains freeUnit; Bilibili gifts skip this check.
            if (!platformConf.PlatformId.Equals(Encrypt.TEXT("Bilibili")) && !giftName.Contains(freeUnit))
            { return; }


            string name = giftMessage.FromUser.NickName;
            ScoreCalculateCell calculateCell = new ScoreCalculateCell();
            calculateCell.FansId = giftMessage.FromUser.Id;
            calculateCell.Name = name;
            calculateCell.Price = 0;
            calculateCell.MaxScore = limitScore;
            calculateCell.UnitScore = point;
            calculateCell.UnitCount = unitCount;
            calculateCell.ActualCount = giftMessage.ActualCount;
            calculateCell.Origin = SignInOrigin.FreeGift;
            calculateCell.danmu = signInDanmu;

            // For Douyu the count is scaled by 100, e.g. 3 gifts become an ActualCount of 300.
            if (platformConf.PlatformId.Equals(Encrypt.TEXT("Douyu")))
            {
                calculateCell.ActualCount = giftMessage.ActualCount * 100;
            }

            else if (platformConf.PlatformId.Equals(Encrypt.TEXT("Bilibili")) && null != gift)
            {
                // For Bilibili the count is multiplied by the gift's price in the freeUnit
                // currency, e.g. 5 gifts priced 100 give 500. The int cast drops any fraction, and
                // the raw count stays if no price matches.
                foreach (Money item in gift.Prices)
                {
                    if (item.Current.Name == freeUnit)
                    {
                        calculateCell.ActualCount = giftMessage.ActualCount * (int)item.Value;
                        break;
                    }
                }
            }

            scoreStorage.CalculateFreeGift(calculateCell);
        }

        /// <summary>
        /// 计算付费礼物积分
        /// </summary>
        /// <param name="giftMessage"></param>
        private void CalcPayGiftIntegral(SignInGiftMessage giftMessage, bool isEnable, SignInDanmu signInDanmu)
        {
            if (null == scoreStorage || null == giftMessage || null == settings || !isEnable)
            { return; }

            // Free gifts are left to CalcFreeGiftIntegral, so each gift is scored by at most one
            // of the two gift methods.
            if (giftMessage.IsFree)
            { return; }

            SignInGiftConfig signInGiftConfig = GetSignInGiftConfig();
            if (null == signInGiftConfig)
            { return; }

            int unitCount = signInGiftConfig.PayGiftNum;
            int limitScore = signInGiftConfig.MaxPayGiftIntegral;
            int point = signInGiftConfig.PayGiftIntegral;

            // Stays 0 when the gift is unknown or has no price in the client's default currency,
            // and is passed on as 0.
            decimal price = 0;

            Gift gift = GiftBLL.GetGiftById(giftMessage.GiftId);
            string fiatMoneyName = clientProxy.DefaultCurrency.Name;
            if (null != gift)
            {
                foreach (Money item in gift.Prices)
                {
                    if (item.Current.Name == fiatMoneyName)
                    {
                        price = item.Value;
                        break;
                    }
                }
            }

            string name = giftMessage.FromUser.NickName;
            ScoreCalculateCell calculateCell = new ScoreCalculateCell();
            calculateCell.FansId = giftMessage.FromUser.Id;
            calculateCell.Name = name;
            calculateCell.Price = price;
            calculateCell.MaxScore = limitScore;
            calculateCell.UnitScore = point;
            calculateCell.UnitCount = unitCount;
            // The raw count is used here; unlike the free-gift path, no platform scaling applies.
            calculateCell.ActualCount = giftMessage.ActualCount;
            calculateCell.Origin = SignInOrigin.PayGift;
            calculateCell.danmu = signInDanmu;
            scoreStorage.CalculatePayGift(calculateCell);
        }

        /// <summary>
        /// 断开
        /// </summary>
        public void DisConnect()
        {
            // Only forwards to scoreStorage; the worker threads keep running until ClearSignQueue
            // sets the stop flag.
            if (null == scoreStorage)
            {
                return;
            }

            scoreStorage.DisConnect();
        }

        /// <summary>
        /// Empties only the sign-in queue, leaving QueryCacheQueue as it is, then sets the stop
        /// flag. Each loop exits after finishing its current pass and sleep.
        /// </summary>
        public void ClearSignQueue()
        {
            if (null != CacheQueue)
            {
                lock (CacheQueue)
                {
                    CacheQueue.Clear();
                }
            }
            _isStop = true;
        }


        /// <summary>
        /// 开启子线程处理查询
        /// </summary>
        private void StartupInitQueryAsync()
        {
            // Same polling pattern as the sign-in loop, at 50 ms, answering at most one query per
            // pass.
            while (!_isStop)
            {
                Query();
                Thread.Sleep(50);
            }
        }

        private void Query()
        {
            if (null == settings || null == scoreStorage ||
                null == scoreStorage.scoreResult || null == QueryCacheQueue || 0 == QueryCacheQueue.Count)
            { return; }

            bool queryFlag = settings.FindSignInQueryFlag();
            string queryDanmu = settings.FindSignInQueryDanmu();
            int queryInterval = settings.FindSignInQueryInterval();

            // Checked before dequeuing, so while queries are disabled the queued requests wait
            // instead of being discarded.
            if (!queryFlag || string.IsNullOrEmpty(queryDanmu))
            { return; }

            SignInDanmu signInDanmu = null;
            lock (QueryCacheQueue)
            { signInDanmu = QueryCacheQueue.Dequeue(); }
            SignInChatMessage chatMessage = signInDanmu as SignInChatMessage;

            // The text is checked against the current query setting because it may have changed
            // since the message was queued; senders whose Name is null are dropped.
            if (null == chatMessage || !chatMessage.Text.Equals(queryDanmu) || null == chatMessage.FromUser.Name)
            { return; }

            // The role is converted to int, and the configured interval is handed to SignInIpcBLL
            // along with the sender's id and name.
            SignInIpcBLL.SendSignInQuery(chatMessage.FromUser.Id, chatMessage.FromUser.Name, queryInterval, Convert.ToInt32(chatMessage.FromUser.Role));
        }
    }
}
