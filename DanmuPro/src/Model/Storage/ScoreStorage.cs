/*
 * Singleton that turns sign-in, gift and danmu events into per-fan score increments, keeps running
 * totals, and sends each increment over IPC through SignInIpcBLL. On construction it creates the
 * per-fan state. If IsStartProcess finds either checked process running, it also subscribes typed
 * handlers to the IPC client and starts a 30-second heartbeat. Whether or not that process is
 * found, it then starts a background loop that drops cached requests older than 30 seconds.
 * Responses whose BusinessId matches a cached request are forwarded through events, and the cached
 * entry is removed. Scoring needs room and LoginProxy set first, because GetSignInFactor reads
 * both.
 */
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Response;
using Calabash.Business.Score.Response.Model;
using Calabash.Business.Score.Model;
using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.IPC;
using DanmuPro.Model.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using CalabashTools;
using Calabash.Business.Score;
using Calabash.Tools.Model.Protocol;
using DanmuPro.Distribute;
namespace DanmuPro.Model.Storage
{
    public class ScoreStorage
    {
        #region 属性
        /// <summary>
        /// 当前房间
        /// </summary>
        public UniqueRoom room;
        /// <summary>
        /// Per-fan accumulation state keyed by fan id; written by ChangeFanScoreList after each
        /// Calculate* call and emptied by ClearResult.
        /// </summary>
        public IDictionary<string, Cell> FansScoreList
        {
            get;
            private set;
        }

        /// <summary>
        /// Current* values hold progress not yet turned into score, and LastSubmit* values hold
        /// score already sent, which is checked against MaxScore. CurrentDanmuNum is a running
        /// count, not a remainder.
        /// </summary>
        public class Cell
        {
            /// <summary>
            /// 用户ID
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 付费礼物 上次提交的积分
            /// </summary>
            public decimal LastSubmitPayScore { get; set; }
            /// <summary>
            /// 付费礼物 当前附加的积分
            /// </summary>
            public decimal CurrentPayScore { get; set; }
            /// <summary>
            /// 免费礼物 上次提交的积分
            /// </summary>
            public decimal LastSubmitFreeScore { get; set; }
            /// <summary>
            /// 免费礼物 当前附加的积分
            /// </summary>
            public decimal CurrentFreeScore { get; set; }
            /// <summary>
            /// 弹幕 上次提交的积分
            /// </summary>
            public decimal LastSubmitDanmuScore { get; set; }
            /// <summary>
            /// 弹幕 当前附加的积分
            /// </summary>
            public int CurrentDanmuNum { get; set; }
            /// <summary>
            /// 是否已签到
            /// </summary>
            internal bool isSigned { get; set; }
        }

        public class FansCell
        {
            /// <summary>
            /// 用户ID
            /// </summary>
            public string FansID { get; set; }
            /// <summary>
            /// 礼物ID
            /// </summary>
            public string GiftID { get; set; }
        }
        /// <summary>
        /// Must be non-null before any score is sent: GetSignInFactor dereferences it without a
        /// check.
        /// </summary>
        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }
        #endregion


        #region 变量
        /// <summary>
        /// Running total per fan id of every increment sent; CalculateExtra only adds to fans
        /// already present here.
        /// </summary>
        public IDictionary<string, decimal> scoreResult = new Dictionary<string, decimal>();
        
        #endregion

        #region 单例实现

        private ScoreStorage()
        {
            if (FansScoreList == null)
                FansScoreList = new Dictionary<string, Cell>();
            // Without the account process, no IPC handlers or heartbeat are set up, so cached
            // requests leave only through CleanCache.
            if (IsStartProcess())
            {
                HandleIPCResponse();
                InitTimer();
                timer.Start();
            }

            _scoreCacheStorage = ScoreCacheStorage.Instance();
            // The cleanup loop starts whether or not the IPC side was set up.
            StartUpCompareCache();
        }

        private static ScoreStorage _storage;

        /// <summary>
        /// The constructor's subscriptions, timer and cleanup worker are created once for each
        /// instance made here.
        /// </summary>
        public static ScoreStorage Instance()
        {
            if (_storage == null)
            {
                _storage = new ScoreStorage();
            }
            return _storage;
        }
        #endregion

        #region
        /// <summary>
        /// The worker runs an endless loop and never completes; each call starts another loop
        /// calling CleanCache every 10 seconds.
        /// </summary>
        public void StartUpCompareCache()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object o, DoWorkEventArgs e) =>
            {
                while (true)
                {
                    CleanCache();
                    Thread.Sleep(1000 * 10);
                }
            };
            worker.RunWorkerAsync();
        }
        #endregion
        #region
        private ScoreCacheStorage _scoreCacheStorage;
        /// <summary>
        /// Removes cached requests by age, using the SecondStamp parsed back out of each stored
        /// request string. Example: with current stamp 1000, an entry stamped 965 is 35 s old and
        /// is removed; one stamped 980 is kept.
        /// </summary>
        private void CleanCache()
        {
            if (_scoreCacheStorage == null || _scoreCacheStorage.cacheList.Count == 0)
            { return; }
            int currentStamp = DateTimeBLL.CurrentSecondStamp();
            ScoreCacheStorage.CacheCell[] cacheSnapshot;
            // The loop works on a copy taken under the list's lock, so removals during the loop
            // don't disturb the live list.
            lock (_scoreCacheStorage.cacheList)
            {
                cacheSnapshot = _scoreCacheStorage.cacheList.ToArray();
            }
            for (int i = 0; i < cacheSnapshot.Length; i++)
            {
                string reqStr = cacheSnapshot[i].Request;
                int sencondStamp = DateTimeBLL.CurrentSecondStamp();

                // Requires every cached request string to parse into a message implementing
                // IAccountMessage.
                var signIn = (IAccountMessage)ScoreBLL.ConverMsgToRequest(reqStr);
                sencondStamp = signIn.SecondStamp;

                // Any age above CACHE_STAY_MAXTIME is also outside the IsCacheStay window, so in
                // effect entries older than 30 s are removed.
                if (!IsCacheStay(currentStamp, sencondStamp) && (currentStamp - sencondStamp) > CACHE_STAY_MAXTIME)
                {
                    _scoreCacheStorage.Remove(reqStr);
                }
            }

        }

        /// <summary>
        /// True when the age falls within 3 to 30 seconds inclusive: an age of 2 gives false, 30
        /// gives true and 31 gives false.
        /// </summary>
        private bool IsCacheStay(int currentStamp, int cacheStamp)
        {
            if ((currentStamp - cacheStamp) >= CACHE_STAY_MINTIME && (currentStamp - cacheStamp) <= CACHE_STAY_MAXTIME)
            { return true; }
            return false;
        }


        /// <summary>
        /// 初缓存保存时间
        /// </summary>
        private const int CACHE_STAY_MINTIME = 3;
        /// <summary>
        /// 最大缓存保存时间
        /// </summary>
        private const int CACHE_STAY_MAXTIME = 30;

        
        #endregion

        private bool IsStartProcess()
        {
            // Either of the two checked process names being found is enough.
            bool isProc = SysCtrl.IsProcessRunning(Encrypt.TEXT("AccountFramework"));
            bool isVsProc = SysCtrl.IsProcessRunning(Encrypt.TEXT("AccountFramework.vshost"));
            if (isProc || isVsProc)
            { return true; }
            return false;
        }

        #region 接收客户端的消息

        /// <summary>
        /// Each lambda dispatches by overload resolution to the typed handler below. Subscriptions
        /// are added each time this runs, so a second call would deliver every response twice.
        /// </summary>
        private void HandleIPCResponse()
        {
            var client = IPCClientCore.Instance();
            client.OnReceiveWelcomeResponse += (WelcomeResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInHeartbeatResponse += (SignInHeartbeatResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInResponse += (SignInResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSeriesSignListResponse += (SeriesSignListResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInDateResponse += (SignInDateResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInHistoryResponse += (SignInHistoryResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInManagementResponse += (SignInManagementResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInSearchResponse += (SignInSearchResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveUserChangedResponse += (UserChangedResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveSignInQueryResponse += (ScoreQueryResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveScoreImportResponse += (ScoreImportResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
            client.OnReceiveScoreExportResponse += (ScoreExportResponse resp) =>
            {
                HandleIPCResponse(resp);
            };
        }

        private void HandleIPCResponse(WelcomeResponse resp)
        {
        }

        private void HandleIPCResponse(SignInHeartbeatResponse resp)
        {
            HandleIpcRespCommon(resp);
        }

        /// <summary>
        /// A response with no matching cache entry is dropped without raising the event, for
        /// example after CleanCache has aged it out. Otherwise it is paired with the cached danmu,
        /// and the entry is removed so a repeated response is ignored.
        /// </summary>
        private void HandleIPCResponse(SignInResponse resp)
        {
            if (resp == null)
                return;
            var id = resp.BusinessId;
            var cell = ScoreCacheStorage.Instance().FindCacheCell(id);
            if (cell == null)
            { return; }
            SignInItem item = new SignInItem()
            {
                SignInResponse = resp,
                SignInDanmu = cell.signInDanmu
            };
            if (OnSendScoreDetailStorage != null)
            {
                OnSendScoreDetailStorage(item);
            }
            ScoreCacheStorage.Instance().Remove(cell.Request);
        }

        private void HandleIPCResponse(SeriesSignListResponse resp)
        {
            HandleIpcRespCommon(resp);
        }
        private void HandleIPCResponse(SignInDateResponse resp)
        {
            HandleIpcRespCommon(resp);
        }
        private void HandleIPCResponse(SignInHistoryResponse resp)
        {
        }
        /// <summary>
        /// Same match-forward-remove pattern as the sign-in response, raising
        /// OnSendScoreManagement.
        /// </summary>
        private void HandleIPCResponse(SignInManagementResponse resp)
        {
            if (resp == null)
                return;
            var id = resp.BusinessId;
            var cell = ScoreCacheStorage.Instance().FindCacheCell(id);
            if (cell == null)
            { return; }
            if (OnSendScoreManagement != null)
            {
                OnSendScoreManagement(resp);
            }
            ScoreCacheStorage.Instance().Remove(cell.Request);
        }
        private void HandleIPCResponse(SignInSearchResponse resp)
        {
            if (resp == null)
                return;
            var id = resp.BusinessId;
            var cell = ScoreCacheStorage.Instance().FindCacheCell(id);
            if (cell == null)
            { return; }
            // Search results are also raised through OnSendScoreManagement, so subscribers tell
            // them apart by the response's type.
            if (OnSendScoreManagement != null)
            {
                OnSendScoreManagement(resp);
            }
            ScoreCacheStorage.Instance().Remove(cell.Request);
        }
        private void HandleIPCResponse(UserChangedResponse resp)
        {
            HandleIpcRespCommon(resp);
        }

        /// <summary>
        /// Only clears the matching cache entry; no event is raised for these response types.
        /// </summary>
        private void HandleIpcRespCommon(IResponse resp)
        {
            if (resp == null)
                return;
            var id = resp.BusinessId;
            var cell = ScoreCacheStorage.Instance().FindCacheCell(id);
            if (cell != null)
            {
                ScoreCacheStorage.Instance().Remove(cell.Request);
            }
        }
        /// <summary>
        /// 积分查询
        /// </summary>
        /// <param name="resp"></param>
        private void HandleIPCResponse(ScoreQueryResponse resp)
        {
            // Query, import and export responses are forwarded with no cache lookup, so they
            // arrive even without a cached request.
            if (resp == null)
                return;
            if (OnSendScoreQuery != null)
            {
                OnSendScoreQuery(resp);
            }
        }
        private void HandleIPCResponse(ScoreImportResponse resp)
        {
            if (resp == null)
                return;

            if (OnSendImportResp != null)
            {
                OnSendImportResp(resp);
            }
        }
        private void HandleIPCResponse(ScoreExportResponse resp)
        {
            if (resp == null)
                return;

            if (OnSendExportResp != null)
            {
                OnSendExportResp(resp);
            }
        }
        #endregion

        #region 心跳检测
        private System.Timers.Timer timer;
        private void InitTimer()
        {
            // 30-second interval; with AutoReset it fires repeatedly, and Elapsed runs on a
            // thread-pool thread.
            timer = new System.Timers.Timer(30 * 1000);
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
            timer.AutoReset = true;
            timer.Enabled = true;
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Sends a heartbeat using the cache storage.
            SignInIpcBLL.SendHeartbeat(_scoreCacheStorage);
        }
        #endregion


        /// <summary>
        /// 发送签到结果事件（签到结果加载到签到列表）
        /// </summary>
        internal event SendScoreDetailStorage OnSendScoreDetailStorage;
        internal delegate void SendScoreDetailStorage(SignInItem item);

        /// <summary>
        /// 发送积分管理结果
        /// </summary>
        internal event SendScoreManagement OnSendScoreManagement;
        internal delegate void SendScoreManagement(IResponse response);

        internal event SendScoreQuery OnSendScoreQuery;
        internal delegate void SendScoreQuery(ScoreQueryResponse resp);
        /// <summary>
        /// Plain delegate fields rather than events, so internal code can replace existing handlers
        /// by assignment.
        /// </summary>
        internal Action<ScoreExportResponse> OnSendExportResp;
        internal Action<ScoreImportResponse> OnSendImportResp;
        #region 计算粉丝总积分
        /// <summary>
        /// 计算粉丝的总积分
        /// </summary>
        /// <param name="calculateCell">积分计算单元</param>
        public void CalculateFreeGift(ScoreCalculateCell calculateCell)
        {
            // A fan seen for the first time gets a new Cell marked as signed; only a stored Cell
            // with isSigned false stops the calculation.
            Cell cell = FindCellById(calculateCell.FansId);
            if (cell == null)
            {
                cell = InitCell(calculateCell.FansId);
                cell.isSigned = true;
            }
            //非签到用户不予记录。
            if (!cell.isSigned)
            {
                return;
            }
            // Once submitted free-gift score reaches MaxScore, no more is granted; a MaxScore of 0
            // or less means no cap.
            if (calculateCell.MaxScore > 0 && cell.LastSubmitFreeScore >= calculateCell.MaxScore)// 设置了最大值
            { return; }
            decimal score = calculateCell.ActualCount;
            cell.CurrentFreeScore += score;
            if (cell.CurrentFreeScore >= calculateCell.UnitCount)
            {
                // Whole units only. Example: with UnitCount 10, UnitScore 2 and 25 accumulated,
                // there are 2 units, giving 4 points with a remainder of 5. If LastSubmitFreeScore
                // is 3 and MaxScore is 5, the 4 points are trimmed to 2.
                decimal randomScore = (int)(cell.CurrentFreeScore / calculateCell.UnitCount) * calculateCell.UnitScore;
                if (calculateCell.MaxScore > 0 && cell.LastSubmitFreeScore + randomScore > calculateCell.MaxScore)
                {
                    randomScore = calculateCell.MaxScore - cell.LastSubmitFreeScore;
                }
                // A fan's first score adds a totals entry and later scores add to it; both paths
                // send the increment.
                if (scoreResult.ContainsKey(cell.Name))
                {
                    CalcDetailCumulation(calculateCell, cell.Name, randomScore);
                }
                else
                {
                    CalcDetailNewAdd(calculateCell, cell.Name, randomScore);
                }

                // The leftover below one unit carries over to the next event.
                cell.CurrentFreeScore = cell.CurrentFreeScore % calculateCell.UnitCount;
                cell.LastSubmitFreeScore += randomScore;
            }
            // Stores the cell even when no score was earned, so partial progress for a new fan is
            // kept.
            ChangeFanScoreList(calculateCell.FansId, cell);
        }

        /// <summary>
        /// 计算粉丝的总积分
        /// </summary>
        /// <param name="calculateCell">积分计算单元</param>
        public void CalculatePayGift(ScoreCalculateCell calculateCell)
        {
            Cell cell = FindCellById(calculateCell.FansId);
            if (cell == null)
            {
                cell = InitCell(calculateCell.FansId);
                cell.isSigned = true;
            }
            //非签到用户不予记录。
            if (!cell.isSigned)
            {
                return;
            }
            // Same cap rule as free gifts, applied to pay-gift score.
            if (calculateCell.MaxScore > 0 && cell.LastSubmitPayScore >= calculateCell.MaxScore)// 设置了最大值
            { return; }
            // Pay progress is count times price. Example: 30 gifts at price 0.5 add 15; with
            // UnitCount 10 and UnitScore 1, that gives 1 point with 5 carried over.
            decimal score = calculateCell.ActualCount * calculateCell.Price;
            cell.CurrentPayScore += score;
            if (cell.CurrentPayScore >= calculateCell.UnitCount)
            {
                decimal randomScore = (int)(cell.CurrentPayScore / calculateCell.UnitCount) * calculateCell.UnitScore;
                if (calculateCell.MaxScore > 0 && cell.LastSubmitPayScore + randomScore > calculateCell.MaxScore)
                {
                    randomScore = calculateCell.MaxScore - cell.LastSubmitPayScore;
                }
                if (scoreResult.ContainsKey(cell.Name))
                {
                    CalcDetailCumulation(calculateCell, cell.Name, randomScore);
                }
                else
                {
                    CalcDetailNewAdd(calculateCell, cell.Name, randomScore);
                }

                cell.CurrentPayScore = cell.CurrentPayScore % calculateCell.UnitCount;
                cell.LastSubmitPayScore += randomScore;
            }
            ChangeFanScoreList(calculateCell.FansId, cell);
        }

        /// <summary>
        /// Counts one danmu per call and grants score only when the count reaches an exact multiple
        /// of UnitCount. The score is total units times UnitScore minus what was already submitted.
        /// Example: with UnitCount 5 and UnitScore 2, the 5th danmu gives 2×1−0 = 2 and the 10th
        /// gives 2×2−2 = 2.
        /// </summary>
        public void CalculateDanmu(ScoreCalculateCell calculateCell)
        {
            Cell cell = FindCellById(calculateCell.FansId);
            if (cell == null)
            {
                cell = InitCell(calculateCell.FansId);
                cell.isSigned = true;
            }
            //非签到用户不予记录。
            if (!cell.isSigned)
            {
                return;
            }
            if (calculateCell.MaxScore > 0 && cell.LastSubmitDanmuScore >= calculateCell.MaxScore)// 设置了最大值
            { return; }
            cell.CurrentDanmuNum++;
            if (cell.CurrentDanmuNum >= calculateCell.UnitCount)
            {
                // Counts between multiples return early after the increment; an existing cell
                // keeps the new count because it is the stored object.
                if (cell.CurrentDanmuNum % calculateCell.UnitCount != 0)
                {
                    return;
                }
                // The preceding check makes the quotient a whole number of units.
                decimal randomScore = ((cell.CurrentDanmuNum / calculateCell.UnitCount) * calculateCell.UnitScore) - cell.LastSubmitDanmuScore;
                if (calculateCell.MaxScore > 0 && cell.LastSubmitDanmuScore + randomScore > calculateCell.MaxScore)
                {
                    // After trimming, LastSubmitDanmuScore equals MaxScore, so the cap check above
                    // stops later grants.
                    randomScore = calculateCell.MaxScore - cell.LastSubmitDanmuScore;
                }
                if (scoreResult.ContainsKey(cell.Name))
                {
                    CalcDetailCumulation(calculateCell, cell.Name, randomScore);
                }
                else
                {
                    CalcDetailNewAdd(calculateCell, cell.Name, randomScore);
                }
                cell.LastSubmitDanmuScore += randomScore;

            }
            ChangeFanScoreList(calculateCell.FansId, cell);
        }

        public void CalculateExtra(ScoreCalculateCell calculateCell)
        {
            // Extra score is added only for fans that already have a total from a first score or
            // gift score.
            if (scoreResult == null || !scoreResult.ContainsKey(calculateCell.FansId))
            { return; }
            CalcDetailCumulation(calculateCell, calculateCell.FansId, calculateCell.ExtraScore);
        }

        /// <summary>
        /// Adds BaseScore to the fan's total, creating the entry when the fan is new.
        /// </summary>
        public void CalculateFirstScore(ScoreCalculateCell calculateCell)
        {
            if (scoreResult == null)
            {
                return;
            }

            if (scoreResult.ContainsKey(calculateCell.FansId))
            {
                CalcDetailCumulation(calculateCell, calculateCell.FansId, calculateCell.BaseScore);
            }
            else
            {
                CalcDetailNewAdd(calculateCell, calculateCell.FansId, calculateCell.BaseScore);
            }
        }

        /// <summary>
        /// The fan must already be in scoreResult, otherwise the indexer throws
        /// KeyNotFoundException. The local total is updated before the increment is sent.
        /// </summary>
        public void CalcDetailCumulation(ScoreCalculateCell calcCell, string fansId, decimal score)
        {
            scoreResult[fansId] += score;
            SignInIpcBLL.SendSignInScore(GetSignInFactor(calcCell, score), _scoreCacheStorage, calcCell.danmu);
        }

        /// <summary>
        /// The fan must not be in scoreResult yet, otherwise Add throws ArgumentException; callers
        /// check ContainsKey first.
        /// </summary>
        public void CalcDetailNewAdd(ScoreCalculateCell calcCell, string fansId, decimal score)
        {
            scoreResult.Add(fansId, score);
            SignInIpcBLL.SendSignInScore(GetSignInFactor(calcCell, score), _scoreCacheStorage, calcCell.danmu);
        }

        /// <summary>
        /// Builds the record for one score increment: anchor from room and the logged-in user, fan,
        /// amount, origin and the current second stamp. Each call gets a new BusinessId. It returns
        /// null when the cell, room or logged-in user is missing.
        /// </summary>
        public SignInFactor GetSignInFactor(ScoreCalculateCell scoreCell, decimal score)
        {
            if (scoreCell == null || room == null || LoginProxy.LoginUserInfo == null)
                return null;
            var factor = new SignInFactor();
            factor.PluginId = DanmuConfig.ID;
            factor.Anchor = new Anchor(room, LoginProxy.LoginUserInfo.UserId).Rename(LoginProxy.LoginUserInfo.UserName);
            factor.Fans = new Fans(scoreCell.FansId).Rename(scoreCell.Name);
            factor.Consume = score;
            factor.BusinessId = GuidBLL.GetGuidSuffix();
            factor.Origin = scoreCell.Origin;
            factor.ExtralScoreNum = scoreCell.ExtraScoreNum;
            factor.SecondStamp = DateTimeBLL.CurrentSecondStamp();
            return factor;
        }
        /// <summary>
        /// Variant for editing a fan's stored values: carries the Edit* totals and series days from
        /// the ScoreElement instead of a Consume amount.
        /// </summary>
        public SignInFactor GetSignInFactor(SignInSettingModel.ScoreSetting.ScoreElement scoreElement, SignInOrigin signInOrigin)
        {
            if (scoreElement == null || room == null || LoginProxy.LoginUserInfo == null)
                return null;
            var factor = new SignInFactor();
            factor.PluginId = DanmuConfig.ID;
            factor.Anchor = new Anchor(room, LoginProxy.LoginUserInfo.UserId).Rename(LoginProxy.LoginUserInfo.UserName);
            factor.Fans = new Fans(scoreElement.Id).Rename(scoreElement.NickName);
            factor.BusinessId = GuidBLL.GetGuidSuffix();
            factor.Origin = signInOrigin;
            factor.EditTotalScore = scoreElement.TotalScore;
            factor.EditGiftScore = scoreElement.GiftScore;
            factor.EditSeriesDays = scoreElement.SeriesSigninDays;
            factor.SecondStamp = DateTimeBLL.CurrentSecondStamp();
            return factor;
        }
        /// <summary>
        /// Name is set to the fan id, so scoreResult is keyed by fan id as well; isSigned stays
        /// false until the caller sets it.
        /// </summary>
        public Cell InitCell(string fansId)
        {
            Cell cell = new Cell()
            {
                Name = fansId,
                LastSubmitPayScore = decimal.Zero,
                CurrentPayScore = decimal.Zero,
                LastSubmitFreeScore = decimal.Zero,
                CurrentFreeScore = decimal.Zero,
                LastSubmitDanmuScore = decimal.Zero,
                CurrentDanmuNum = 0
            };
            return cell;
        }
        /// <summary>
        /// 更改粉丝积分列对象
        /// </summary>
        /// <param name="fansId"></param>
        /// <param name="cell"></param>
        public void ChangeFanScoreList(string fansId, Cell cell)
        {
            // Insert-or-replace by fan id.
            if (FansScoreList.ContainsKey(fansId))
            {
                FansScoreList[fansId] = cell;
                return;
            }
            FansScoreList.Add(fansId, cell);
        }


        public Cell FindCellById(string id)
        {
            // Null for an empty or unknown id, which makes the Calculate* methods create a new
            // signed cell.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            if (!FansScoreList.ContainsKey(id))
            {
                return null;
            }
            return FansScoreList[id];
        }


        public decimal Query(string id)
        {
            // An unknown fan reads as zero.
            if (!scoreResult.ContainsKey(id))
                return decimal.Zero;
            return scoreResult[id];
        }


        public void ClearResult()
        {
            if (scoreResult == null)
                return;
            // Clears totals and per-fan progress together, so the next event for any fan starts
            // from zero as a new signed cell; the request cache and timer are untouched.
            scoreResult.Clear();
            FansScoreList.Clear();
        }

        #endregion

        #region 连接管理

        public void DisConnect()
        {
            // Sends a user-changed notice built from LoginProxy, then closes the IPC client
            // singleton.
            SignInIpcBLL.SendUserChanged(LoginProxy);
            IPCClientCore.Instance().Close();
        }
        #endregion
    }
}
