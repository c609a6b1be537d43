using Calabash.AccountCentre.BLL;
using Calabash.AccountCentre.Conf;
using Calabash.AccountCentre.DataUploadHandler;
using Calabash.AccountCentre.Storage;
using Calabash.Business.Score.Command;
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Response.Model;
using Calabash.Tools.Model.Event;
using Calabash.Tools.Model.Protocol;
using Calabash.Tools.Model.Trigger;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Calabash.AccountCentre
{
    /// <summary>
    /// 积分中枢：签到、点播、查询命令作用于当前存储仓库中各房间的积分文件(0.Json~9.Json)
    /// </summary>
    internal class ScoreCentre : IScoreCentreHandler
    {
        /// <summary>
        /// Created on the first Instance() call; creation takes no lock.
        /// </summary>
        private static ScoreCentre _instance;
        /// <summary>
        /// Guards the anchor set, both caches and every ScoreCell in the storage. SignIn, Music and
        /// OnDateChanged release it before calling SaveScoreStorage, which takes it again.
        /// </summary>
        private readonly object _lock = new object();
        private readonly ISet<Anchor> _anchors = new HashSet<Anchor>();
        private readonly IDictionary<long, ScoreAccount> _cache = new Dictionary<long, ScoreAccount>();
        /// <summary>
        /// Keyed by nickname only, across all rooms; a query for the same name in another room
        /// replaces the entry.
        /// </summary>
        private readonly IDictionary<string, ScoreAccount> _queryCache = new Dictionary<string, ScoreAccount>();
        /// <summary>
        /// Auto-reset: several Set calls before the thread wakes give a single extra upload, and a
        /// Set made while an upload is running is kept for the next wait.
        /// </summary>
        private readonly AutoResetEvent _sendSignal = new AutoResetEvent(false);
        private SendDataTrigger _sendDataTrigger;
        private IJsonHandler _jsonHandler;

        internal delegate void SendLogMessageHandler(string msg);
        /// <summary>
        /// 日志消息
        /// </summary>
        internal event SendLogMessageHandler OnSendLogMessage;

        /// <summary>
        /// 当前用户的积分仓库
        /// </summary>
        internal ScoreStorage storage { get; set; }

        /// <summary>
        /// 每日清零触发器
        /// </summary>
        internal DateTrigger dateTrigger { get; set; }

        /// <summary>
        /// 已连接插件ID
        /// </summary>
        internal List<string> pluginIdCache { get; set; }

        private ScoreCentre()
        {
            storage = ScoreStorage.Instance();
            pluginIdCache = new List<string>();
            dateTrigger = new DateTrigger();
            dateTrigger.DateChanged += OnDateChanged;
            //数据上报：常驻线程按间隔（或用户变更时）触发Json数据拷贝上传
            _sendDataTrigger = new SendDataTrigger();
            SendJsonDataHandler jsonHandler = new SendJsonDataHandler();
            _jsonHandler = jsonHandler;
            _sendDataTrigger.SendJsonDataTriggerHandler = jsonHandler.StartToCopyAsync;
            // The upload runs on this thread, whether it was woken by the timeout or by
            // StartSendJsonData. Being a background thread, it does not keep the process alive.
            new Thread(() =>
            {
                while (true)
                {
                    _sendSignal.WaitOne(DataUploadConfig.RESIDENT_THREAD_SLEEP_TIME);
                    _sendDataTrigger.StartSendJsonData();
                }
            }) { IsBackground = true }.Start();
        }

        internal static ScoreCentre Instance()
        {
            if (_instance == null)
            {
                _instance = new ScoreCentre();
            }
            return _instance;
        }

        #region IScoreCentreHandler
        public void AddAnchor(Anchor anchor)
        {
            if (anchor == null) return;
            lock (_lock) { _anchors.Add(anchor); }
            SendLog(string.Format("AddAnchor {0} {1}", anchor.Id, anchor.GetHashCode()));
        }

        /// <summary>
        /// 提交命令集：保存到本地
        /// </summary>
        public void Async()
        {
            SaveScoreStorage();
        }

        public void SignIn(SignInFactor factor)
        {
            if (factor == null || factor.Anchor == null || factor.Anchor.UniqueRoom == null) return;
            lock (_lock)
            {
                IList<ScoreCell> cells = GetRoomCells(factor.Anchor);
                // Clear and Delete act on all ten cells, and a Clear needs no Fans.
                if (factor.Origin == SignInOrigin.Clear)
                {
                    foreach (ScoreCell c in cells) c.ClearFans();
                }
                else if (factor.Origin == SignInOrigin.Delete)
                {
                    foreach (ScoreCell c in cells) c.DeleteFans(factor.Fans);
                }
                else if (factor.Fans != null)
                {
                    ScoreAccount account = FindAccount(cells, factor.Fans);
                    if (account == null)
                    {
                        // Places a new fan by hash. The remainder lies between -(Count-1) and
                        // Count-1, so Abs keeps it in range. For example, with 10 cells a hash of
                        // -23 gives -3 and then cell 3.
                        ScoreCell cell = cells[Math.Abs(factor.Fans.GetHashCode() % cells.Count)];
                        cell.AddFans(factor.Fans);
                        // Looked up again to get the account object that AddFans created.
                        account = FindAccount(cells, factor.Fans);
                    }
                    Apply(account, factor, cells);
                    // The cache is updated even when Apply returned without changing any scores.
                    _cache[GetCacheKey(factor.Anchor.UniqueRoom, factor.Fans)] = account;
                }
                int now = DateTimeBLL.CurrentSecondStamp();
                // Every sign-in, including Clear and Delete, stamps all ten cells. OnDateChanged
                // uses this stamp to skip rooms signed in on the new date.
                foreach (ScoreCell c in cells) c.Anchor.LastSignInStamp = now;
                storage.RefreshTodayNum(factor.Anchor);
            }
            // Logged and saved outside the lock; the save writes every cell in the storage.
            SendLog(string.Format("SignIn {0} {1} {2} {3}", factor.Anchor.UniqueRoom.RoomName, factor.Fans == null ? "" : factor.Fans.Name, factor.Origin, factor.Consume));
            SaveScoreStorage();
        }

        public void Music(MusicFactor factor)
        {
            if (factor == null || factor.Anchor == null || factor.Anchor.UniqueRoom == null || factor.Fans == null) return;
            lock (_lock)
            {
                ScoreAccount account = FindAccount(GetRoomCells(factor.Anchor), factor.Fans);
                // An unknown fan changes nothing and nothing is saved.
                if (account == null) return;
                account.TotalScore.Subtract(factor.Consume);
                account.MusicScore.Add(factor.Consume);
                account.TodayMusicScore.Add(factor.Consume);
                account.Consume += factor.Consume;
            }
            SaveScoreStorage();
        }

        public void Query(ScoreQueryFactor factor)
        {
            if (factor == null || factor.UniqueRoom == null || factor.Fans == null || factor.Fans.Name == null) return;
            lock (_lock)
            {
                // Looks only at cells already in storage and does not load room files, unlike
                // SignIn.
                ScoreAccount account = FindAccount(FindRoomCells(factor.UniqueRoom), factor.Fans);
                if (account == null)
                {
                    // On a miss the old entry is dropped, so FindQueryCacheValue then returns null
                    // for this name.
                    _queryCache.Remove(factor.Fans.Name);
                    return;
                }
                account.QuerySecondStamp = DateTimeBLL.CurrentSecondStamp();
                _queryCache[factor.Fans.Name] = account;
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 房间的全部粉丝账户（合并十个积分文件）
        /// </summary>
        internal ScoreCell FindScoreCell(UniqueRoom room)
        {
            lock (_lock)
            {
                IList<ScoreCell> cells = FindRoomCells(room);
                if (cells.Count == 0) return null;
                // A new cell that holds the same account objects, so changes to them act on the
                // stored data. The anchor is taken from the first cell.
                ScoreCell result = new ScoreCell() { Anchor = cells[0].Anchor };
                foreach (ScoreCell c in cells)
                    foreach (ScoreAccount a in c.FansAccounts) result.FansAccounts.Add(a);
                return result;
            }
        }

        /// <summary>
        /// 签到管理：按总积分排名，每页10条，index从1开始
        /// </summary>
        internal SignInScoreManagement GetDanmuProScore(UniqueRoom room, int index)
        {
            List<SignInScoreManagement.ScoreElement> ranked = Rank(room);
            SignInScoreManagement management = new SignInScoreManagement() { ElementNum = ranked.Count, Anchor = FindAnchor(room) };
            // Pages are 1-based, and 0 or negative counts as page 1. For example, index 3 skips 20
            // and takes 10.
            foreach (var e in ranked.Skip(Math.Max(index - 1, 0) * 10).Take(10)) management.AddElement(e);
            return management;
        }

        /// <summary>
        /// 粉丝搜索：昵称包含搜索内容
        /// </summary>
        internal SignInScoreManagement FindScoreManagementCell(UniqueRoom room, Fans fans)
        {
            // A missing name becomes "", and Contains("") matches every nickname, so the whole
            // ranking is returned.
            string name = fans == null || fans.Name == null ? "" : fans.Name;
            List<SignInScoreManagement.ScoreElement> found = Rank(room).Where(e => e.NickName != null && e.NickName.Contains(name)).ToList();
            SignInScoreManagement management = new SignInScoreManagement() { ElementNum = found.Count, Anchor = FindAnchor(room) };
            foreach (var e in found) management.AddElement(e);
            return management;
        }

        internal long GetCacheKey(UniqueRoom room, Fans fans)
        {
            // Room hash in the high 32 bits, fans hash in the low 32. The uint cast stops a
            // negative fans hash from filling the high half: room hash 1 with fans hash -1 gives
            // 0x00000001FFFFFFFF. Different pairs can share a key when their hashes match.
            return ((long)room.GetHashCode() << 32) | (uint)fans.GetHashCode();
        }

        internal ScoreAccount FindCacheValue(long key)
        {
            lock (_lock)
            {
                ScoreAccount account;
                return _cache.TryGetValue(key, out account) ? account : null;
            }
        }

        internal ScoreAccount FindQueryCacheValue(string name)
        {
            lock (_lock)
            {
                ScoreAccount account;
                return name != null && _queryCache.TryGetValue(name, out account) ? account : null;
            }
        }

        internal Anchor FindAnchor(UniqueRoom room)
        {
            if (room == null || storage == null) return null;
            lock (_lock) { return storage.GetAnchor(room); }
        }

        /// <summary>
        /// 保存当前仓库的积分文件
        /// </summary>
        internal void SaveScoreStorage()
        {
            if (storage == null) return;
            lock (_lock)
            {
                // Writes every cell of every room, not just changed ones, while holding the lock.
                // Cells without a file name are skipped.
                foreach (ScoreCell cell in storage.Set)
                {
                    if (cell == null || string.IsNullOrEmpty(cell.fileName)) continue;
                    FileIO.Write2File(cell.fileName, cell.ToJson(cell), false);
                }
            }
        }

        /// <summary>
        /// 唤醒常驻线程，立即触发一次数据上报
        /// </summary>
        internal void StartSendJsonData()
        {
            _sendSignal.Set();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 按来源结算一次签到因子
        /// </summary>
        private void Apply(ScoreAccount account, SignInFactor factor, IList<ScoreCell> cells)
        {
            // Copied so that a series bonus also counts toward Consume.
            decimal consume = factor.Consume;
            switch (factor.Origin)
            {
                case SignInOrigin.Base:
                    // 今日已签到则不再计分；昨日签到则连续天数加一，否则从1开始
                    DateTime today = Day(DateTimeBLL.CurrentSecondStamp());
                    DateTime last = Day(account.SignInScore.UpdateStamp);
                    // A second Base sign-in on the same shifted day returns before any score or
                    // Consume is added.
                    if (account.TodaySignInScore.SignIned && last == today) return;
                    SeriesSignIn series = account.SignInScore.SeriesSignIn;
                    // A last sign-in on the previous day extends the streak; any other gap
                    // restarts it at 1. With last on day 5, today day 6 gives +1, while today day
                    // 7 gives 1.
                    series.SeriesDays = last == today.AddDays(-1) ? series.SeriesDays + 1 : 1;
                    series.SignIned = true;
                    account.SignInScore.SignIned = true;
                    account.TodaySignInScore.SignIned = true;
                    SeriesSignInMap map = SeriesSignInMapStorage.Instance().FindSeriesSignInMap(factor.Anchor.UniqueRoom);
                    // The bonus applies only when Days equals the streak exactly; an entry for 7
                    // days pays only on the seventh day in a row.
                    SeriesSignCellFactor bonus = map == null ? null : map.SeriesSignList.FirstOrDefault(x => x.Days == series.SeriesDays);
                    if (bonus != null) consume += bonus.Score;
                    AddSignIn(account, consume);
                    break;
                case SignInOrigin.EditModify:
                case SignInOrigin.Add:
                    // Edits overwrite the values and return before Consume is touched.
                    account.TotalScore.Modify(factor.EditTotalScore);
                    account.SignInGiftScore.Modify(factor.EditGiftScore);
                    account.SignInScore.SeriesSignIn.SeriesDays = factor.EditSeriesDays;
                    return;
                case SignInOrigin.SeriesSignIn:
                    AddSignIn(account, consume);
                    break;
                case SignInOrigin.FreeGift:
                    account.SignInFreeGiftScore.Add(consume);
                    account.SignInGiftScore.Add(consume);
                    AddTotal(account, consume);
                    break;
                case SignInOrigin.PayGift:
                    account.SignInPayGiftScore.Add(consume);
                    account.SignInGiftScore.Add(consume);
                    AddTotal(account, consume);
                    break;
                default:
                    // With an extra quota, only the first ExtralScoreNum accounts of this room
                    // today get the score, once each. The early returns add nothing to Consume.
                    if (factor.ExtralScoreNum > 0)
                    {
                        // 额外积分：仅今日前ExtralScoreNum名获得一次
                        if (account.TodaySignInScore.isExtra) return;
                        int extraCount = cells.SelectMany(c => c.FansAccounts).Count(a => a.TodaySignInScore.isExtra);
                        if (extraCount >= factor.ExtralScoreNum) return;
                        account.TodaySignInScore.isExtra = true;
                        AddSignIn(account, consume);
                        break;
                    }
                    AddTotal(account, consume);
                    break;
            }
            // Reached only by the branches that break.
            account.Consume += consume;
        }

        private void AddSignIn(ScoreAccount account, decimal score)
        {
            account.SignInScore.Add(score);
            account.TodaySignInScore.Add(score);
            AddTotal(account, score);
        }

        private void AddTotal(ScoreAccount account, decimal score)
        {
            account.TotalScore.Add(score);
            account.TodayTotalScore.Add(score);
        }

        /// <summary>
        /// 零点偏移后的日期
        /// </summary>
        private DateTime Day(int secondStamp)
        {
            // Shifts the day boundary back by ZeroPointSeekSecond. With 3600, a stamp at 00:30
            // falls on the previous day.
            return DateTimeBLL.GetDateTimeByTimeStamp(secondStamp - dateTrigger.ZeroPointSeekSecond).Date;
        }

        /// <summary>
        /// 日期变更：清零当日积分与签到状态（当日已签到的房间不清零：进入新房间也会触发）
        /// </summary>
        private void OnDateChanged(object sender, DateEventArgs args)
        {
            lock (_lock)
            {
                // Cells whose anchor signed in on the new date are left alone. Cells with no
                // anchor are always reset.
                foreach (ScoreAccount account in storage.Set.Where(c => c != null && (c.Anchor == null || Day(c.Anchor.LastSignInStamp) != args.Date.Date)).SelectMany(c => c.FansAccounts))
                {
                    account.TodayTotalScore.Modify(0);
                    account.TodaySignInScore.Modify(0);
                    account.TodaySignInScore.ReSetStatus();
                    account.TodayMusicScore.Modify(0);
                    account.SignInScore.SignIned = false;
                    account.SignInScore.SeriesSignIn.ResetStatus();
                }
            }
            SendLog(string.Format("DateChanged {0:yyyy-MM-dd}", args.Date));
            SaveScoreStorage();
        }

        /// <summary>
        /// 房间的十个积分单元，缺少的从文件加载
        /// </summary>
        private IList<ScoreCell> GetRoomCells(Anchor anchor)
        {
            string folder = FileBLL.GetScoreFolder(anchor.UniqueRoom);
            IList<ScoreCell> cells = new List<ScoreCell>();
            for (int i = 0; i < 10; i++)
            {
                // Exactly ten files per room, named by index 0 to 9 with the Encrypt.TEXT suffix.
                // A cell already in storage is used before the file.
                string filePath = Path.Combine(folder, string.Format("{0}{1}", i, Encrypt.TEXT(".Json")));
                ScoreCell cell = storage.GetScoreCell(filePath) ?? storage.FindScoreCell(filePath, anchor, FileIO.ReadFromFile(filePath, false));
                cells.Add(cell);
            }
            return cells;
        }

        private IList<ScoreCell> FindRoomCells(UniqueRoom room)
        {
            if (room == null || storage == null) return new List<ScoreCell>();
            return storage.Set.Where(c => c != null && c.Anchor != null && room.Equals(c.Anchor.UniqueRoom)).ToList();
        }

        /// <summary>
        /// 按id查找粉丝账户，任一方无id时按昵称
        /// </summary>
        private ScoreAccount FindAccount(IList<ScoreCell> cells, Fans fans)
        {
            foreach (ScoreAccount a in cells.SelectMany(c => c.FansAccounts))
            {
                // If either side has no id, the nickname decides. The first match in cell order
                // wins.
                if (string.IsNullOrEmpty(a.Fans.Id) || string.IsNullOrEmpty(fans.Id))
                {
                    if (a.Fans.Name != null && a.Fans.Name.Equals(fans.Name)) return a;
                }
                else if (a.Fans.Equals(fans)) return a;
            }
            return null;
        }

        private List<SignInScoreManagement.ScoreElement> Rank(UniqueRoom room)
        {
            lock (_lock)
            {
                // The sort is stable, so accounts with equal totals keep cell order. Ranks are
                // positions, so ties still get different ranks.
                List<ScoreAccount> accounts = FindRoomCells(room).SelectMany(c => c.FansAccounts).OrderByDescending(a => a.TotalScore.Value).ToList();
                List<SignInScoreManagement.ScoreElement> elements = new List<SignInScoreManagement.ScoreElement>();
                for (int i = 0; i < accounts.Count; i++)
                {
                    SignInScoreManagement.ScoreElement e = new SignInScoreManagement.ScoreElement() { Rank = i + 1 };
                    e.RefreshElement(accounts[i]);
                    elements.Add(e);
                }
                return elements;
            }
        }

        private void SendLog(string msg)
        {
            // Copied to a local first, so an unsubscribe between the check and the call cannot
            // leave it null.
            SendLogMessageHandler handler = OnSendLogMessage;
            if (handler != null) handler(string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}", DateTime.Now, msg));
        }
        #endregion
    }
}
