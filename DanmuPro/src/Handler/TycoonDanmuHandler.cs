/*
 * Filters incoming danmu items for the tycoon window and feeds the ones that pass to that window
 * from a background loop. Batches arrive through OnDanmuListReceive, and each item goes through
 * HandleDanmu. HandleDanmu keeps only messages from users that TycoonProxy reports as tycoons,
 * applies the per-type menu and filter settings, and appends a copy to the shared needShowList.
 * StartDeskdalneLorList must run first: it builds danmuShow and its window, then starts a thread
 * that calls DanmuCore every 50 ms. DanmuCore marks new items read, expires old ones, and posts
 * the panel changes and a throttled info refresh to the UI dispatcher.
 */
using Gift = Calabash.Platform.Model.Gift;
using DanmuPro.Distribute;
using DanmuPro.Model;
using Calabash.Platform.Model;
using Calabash.Tools.Model;
using CalabashTools;
using LoadingIndicators.WPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function;
using DanmuPro.BLL;
using static DanmuPro.Distribute.ShowItem;
using DanmuPro.Model.Storage;
using DanmuPro.ViewBLL;

namespace DanmuPro.Handler
{
    public class TycoonDanmuHandler
    {
        private Queue<ShowItem> cacheQueue = new Queue<ShowItem>();
        /// <summary>
        /// Cap on needShowList: once an add pushes the count past 100, HandleDanmu trims the oldest
        /// 50.
        /// </summary>
        private const int MAX_SHOWLIST_COUNT = 100;
        private const int MAX_CACHEQUEUE_COUNT = 1000;

        private Semaphore semaphore = new Semaphore(1, 1);//最大允许1个线程并发
        /// <summary>
        /// Starts true and is cleared by the first DanmuCore pass that runs with disappearing
        /// enabled; it marks the one-time removal of the two intro entries.
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// Created by InitDanmuShowList; HandleDanmu, DanmuCore and ClearShowList all read it, so
        /// it must exist before items arrive or the loop starts.
        /// </summary>
        internal TycoonDanmuShowModel danmuShow;
        private ClientProxy _clientProxy;
        private TycoonProxy _tycoonProxy;
        private MainWindow _mainWindow;
        /// <summary>
        /// Raised with the window's own sender and arguments whenever the tycoon window reports a
        /// location change.
        /// </summary>
        internal event EventHandler<LocationMessageEventArgs> OnTycoonDanmuWindowLocationChanged;

        public TycoonDanmuHandler(MainWindow mainWindow)
        {
            // The two proxies are process-wide singletons, cached here once for the tycoon check
            // and later lookups.
            _mainWindow = mainWindow;
            _clientProxy = ClientProxy.Instance();
            _tycoonProxy = TycoonProxy.Instance();
        }

        private void MainWindow_OnTycoonDanmuDistribute(object sender, TycoonDanmuMessageEventArgs e)
        {
            // Ignores a batch without arguments or without a tycoon setting; otherwise every
            // non-null item in the list is passed to HandleDanmu in order.
            if (e == null || e.tycoonSetting == null)
            {
                return;
            }
            try
            {
                if (e.danmus != null && e.danmus.Count > 0)
                {
                    foreach (ShowItem item in e.danmus)
                    {
                        if (item != null)
                        {
                            HandleDanmu(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any item is logged and ends the rest of that batch without
                // reaching the caller.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                Console.WriteLine($"--------------OnTycoonDanmuDistribute:{ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        internal void OnDanmuListReceive(TycoonDanmuMessageEventArgs e)
        {
            // Same flow as the event handler above: a batch with no setting is dropped, and null
            // entries in the list are skipped.
            if (e == null || e.tycoonSetting == null)
            {
                return;
            }
            try
            {
                if (e.danmus != null && e.danmus.Count > 0)
                {
                    foreach (ShowItem item in e.danmus)
                    {
                        if (item != null)
                        {
                            HandleDanmu(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                Console.WriteLine($"--------------OnTycoonDanmuListReceive:{ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        private void HandleDanmu(ShowItem showItem)
        {
            // Only items carrying a danmu are checked against the tycoon list; items without one,
            // such as notices, skip the check and go straight to the type filters.
            if(showItem.danmu != null)
            {
                string userId = showItem.danmu.FromUser.Id;
                if (!_tycoonProxy.IsTycoon(userId))
                {
                    return;
                }
            }
            Function filter = danmuShow.tycoonSetting.FunctSetting;
            // Despite its name, true here means "show": the item is queued only if this stays true
            // after the type-specific checks below.
            bool isFilter = true;
            if (showItem.type == ShowItem.Type.Info || showItem.type == ShowItem.Type.Error
               || showItem.type == ShowItem.Type.Warning || showItem.type == ShowItem.Type.Notice)
            {
                // With the notice menu on, Info, Error and Warning follow their own toggles and
                // Notice is always dropped; with the menu off, all four are dropped.
                if (filter.NoticeSetting.IsNoticeMenu)
                {
                    if (showItem.type == ShowItem.Type.Info) { isFilter = filter.NoticeSetting.IsInfo; }
                    else if (showItem.type == ShowItem.Type.Error) { isFilter = filter.NoticeSetting.IsErr; }
                    else if (showItem.type == ShowItem.Type.Warning) { isFilter = filter.NoticeSetting.IsWarning; }
                    else if (showItem.type == ShowItem.Type.Notice) { isFilter = false; }
                }
                else
                {
                    isFilter = false;
                }
            }
            else if (showItem.type == ShowItem.Type.Chat)
            {
                ChatMessage chat = showItem.danmu as ChatMessage;
                isFilter = FilterChat(chat, filter);
            }
            else if (showItem.type == ShowItem.Type.Gift)
            {
                SendGiftMessage gift = showItem.danmu as SendGiftMessage;
                isFilter = FilterGift(gift, filter);
            }
            else if (showItem.type == ShowItem.Type.Join)
            {
                JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
                isFilter = FilterJoin(join, filter);
            }
            else if (showItem.type == ShowItem.Type.Follow)
            {
                Calabash.Platform.Model.FollowMessage follow = showItem.danmu as Calabash.Platform.Model.FollowMessage;
                isFilter = FilterFollow(follow, filter);
            }
            else if (showItem.type == ShowItem.Type.SignIn)
            {
                Calabash.Platform.Model.UserDanmu signIn = showItem.danmu as Calabash.Platform.Model.UserDanmu;
                isFilter = FilterSignIn(signIn, filter);
            }

            // While the tycoon display is not started, every item is dropped whatever the filters
            // decided.
            if (!danmuShow.tycoonSetting.IsStarting)
            {
                isFilter = false;
            }

            if (isFilter)
            {
                // A copy is queued so that DanmuCore's read flag and timestamp changes touch only
                // this display's item, not the object shared with other displays.
                ShowItem item = GetNewItem(showItem);
                lock (danmuShow.needShowList)
                {
                danmuShow.needShowList.Add(item);
                // Example: the 101st add makes the count 101 > 100, so the first 50 entries are
                // nulled and removed, leaving 51.
                if (danmuShow.needShowList.Count > MAX_SHOWLIST_COUNT)
                {
                    int deleteCount = 50;
                    for (int i = 0; i < deleteCount; i++)
                    {
                        danmuShow.needShowList[i] = null;
                    }
                    danmuShow.needShowList.RemoveRange(0, deleteCount);
                }
                }
            }
        }

        private bool FilterChat(ChatMessage chat, Function functSetting)
        {
            // Starts as "show", and each enabled rule that the text fails turns it off; with the
            // danmu menu off, every chat is hidden.
            bool isFilter = true;
            if (functSetting.DanmuSetting.IsDanmuMenu)
            {
                // The length rule hides short text. With LimitLength 5, "hello" (5 chars) is
                // hidden and "hello!" (6) is shown.
                if (functSetting.DanmuSetting.IsOnlyLength && chat.Text.Length <= functSetting.DanmuSetting.LimitLength)
                {
                    isFilter = false;
                }
                // The prefix rule applies only when a non-empty prefix is configured; text not
                // starting with it is hidden.
                if (functSetting.DanmuSetting.IsOnlyStart && !string.IsNullOrEmpty(functSetting.DanmuSetting.LimitStart) && !chat.Text.StartsWith(functSetting.DanmuSetting.LimitStart))
                {
                    isFilter = false;
                }
                // The word rule hides text that ShieldBLL matches against the configured word
                // list.
                if (functSetting.DanmuSetting.IsWordFilter && ShieldBLL.IsShield(chat.Text, functSetting.DanmuSetting.Words))
                {
                    isFilter = false;
                }
            }
            else
            {
                isFilter = false;
            }
            return isFilter;
        }

        private bool FilterGift(SendGiftMessage gift, Function functSetting)
        {
            bool isFilter = true;
            if (functSetting.GiftSetting.IsGiftMenu)
            {
                // Free gifts are shown only when free gifts are enabled.
                if (!functSetting.GiftSetting.IsFreeGift && gift.IsFree)
                {
                    isFilter = false;
                }
                if (functSetting.GiftSetting.IsPayGift)
                {
                    if (functSetting.GiftSetting.IsShowPay && !gift.IsFree)
                    {
                        // The gift's unit price is read in the client's default currency. If the
                        // gift, its price list or the currency is missing, the value check is
                        // skipped and the gift passes this rule.
                        Gift temp = GiftBLL.GetGiftById(gift.GiftId);
                        if (temp != null && temp.Prices != null && ClientProxy.Instance().DefaultCurrency != null)
                        {
                            string tmpName = ClientProxy.Instance().DefaultCurrency.Name;
                            decimal item1amount = default;
                            // If no price matches the currency name, item1amount stays 0, so any
                            // positive Cost threshold hides the gift.
                            foreach (Money item in temp.Prices)
                            {
                                if (item.Current.Name == tmpName)
                                {
                                    item1amount = item.Value;
                                    break;
                                }
                            }
                            double amount = functSetting.GiftSetting.Cost;
                            // A gift is hidden only if both its combo value and its actual-count
                            // value fall below Cost. Example: price 0.1, Combo 5, ActualCount 3,
                            // Cost 1 gives 0.5 and 0.3, both below 1, so it is hidden.
                            if ((double)((decimal)gift.Combo * item1amount) < amount && (double)((decimal)gift.ActualCount * item1amount) < amount)
                            {
                                isFilter = false;
                            }
                        }
                    }
                }
                else
                {
                    // With paid gifts disabled, every paid gift is hidden regardless of value.
                    if (!gift.IsFree)
                    {
                        isFilter = false;
                    }
                }
                // Merge mode shows only HitTotal (summary) messages; without it only non-HitTotal
                // messages pass, so at most one of the two kinds is ever shown.
                if (functSetting.GiftSetting.IsGiftMerge)
                {
                    if (!gift.HitTotal)
                    {
                        isFilter = false;
                    }
                }
                else
                {
                    if (gift.HitTotal)
                    {
                        isFilter = false;
                    }
                }
            }
            else
            {
                // With the gift menu off, every gift is hidden.
                isFilter = false;
            }
            return isFilter;
        }

        private bool FilterJoin(JoinRoomMessage join, Function functSetting)
        {
            // The result depends only on the join menu toggle; the message content is not
            // inspected.
            bool isFilter = true;
            if (!functSetting.JoinSetting.IsJoinMenu)
            {
                isFilter = false;
            }
            return isFilter;
        }

        private bool FilterFollow(Calabash.Platform.Model.FollowMessage follow, Function functSetting)
        {
            // Shown exactly when the follow menu is enabled; the message itself is not examined.
            bool isFilter = true;
            if (!functSetting.FollowSetting.IsFollowMenu)
            {
                isFilter = false;
            }
            return isFilter;
        }

        private bool FilterSignIn(Calabash.Platform.Model.UserDanmu signIn, Function functSetting)
        {
            // Shown exactly when the sign-in menu is enabled; the message itself is not examined.
            bool isFilter = true;
            if (!functSetting.SignInSetting.IsSignInMenu)
            {
                isFilter = false;
            }
            return isFilter;
        }

        /// <summary>
        /// Builds a new ShowItem with every listed field copied. Reference fields such as danmu
        /// still point at the same objects as the source, while the read flags and timestamps
        /// become independent.
        /// </summary>
        private ShowItem GetNewItem(ShowItem item)
        {
            if (item == null)
            {
                return null;
            }
            return new ShowItem()
            {
                index = item.index, type = item.type,
                danmu = item.danmu,
                message = item.message,
                signInMessage=item.signInMessage,
                showTimeStampDesktopMode = item.showTimeStampDesktopMode,
                showTimeStampOBSMode = item.showTimeStampOBSMode,
                showTimeStampFullScreenMode = item.showTimeStampFullScreenMode,
                isDesktopModeRead = item.isDesktopModeRead,
                isOBSModeRead = item.isOBSModeRead,
                isFullScreenModeRead = item.isFullScreenModeRead
            };
        }

        /// <summary>
        /// 败家说
        /// </summary>
        public void StartDeskdalneLorList()
        {
            // The show model must exist before the loop thread starts, because DanmuCore
            // dereferences danmuShow on every pass.
            InitDanmuShowList();
            AppBLL.StartThread(StartDanmuCore);
        }

        private void InitDanmuShowList()
        {
            // Without a tycoon setting, this returns early and danmuShow is left unset.
            Settings settings = Settings.Instance();
            if (settings.tycoonSetting == null || settings.tycoonSetting.tycoonSetting == null)
            {
                return;
            }
            danmuShow = new TycoonDanmuShowModel(settings.tycoonSetting.tycoonSetting, _mainWindow);
            // The window's location events are re-raised through this handler's own event before
            // styling and display state are applied.
            danmuShow.tycoonDanmuWindow.OnWindowLocationChanged += TycoonDanmuWindowLocationChanged;
            TycoonDanmuWindowViewBLL.InitTycoonWindowStyle(danmuShow);
            TycoonDanmuWindowViewBLL.OnInitChangeTycoonDisplaying(danmuShow, settings.tycoonSetting.tycoonSetting);
            TycoonDanmuWindowViewBLL.InitTycoonWindowStyle(danmuShow);
            // The intro entries are added only after the window exists and is styled.
            InitNeedShowList();
        }

        private void TycoonDanmuWindowLocationChanged(object sender, LocationMessageEventArgs e)
        {
            if (OnTycoonDanmuWindowLocationChanged != null)
            {
                // Forwards the window's event unchanged and does nothing when nobody has
                // subscribed.
                OnTycoonDanmuWindowLocationChanged(sender, e);
            }
        }

        /// <summary>
        /// 初始化源列表
        /// </summary>
        private void InitNeedShowList()
        {
            // These two Report entries go straight into the window's panel and never enter
            // needShowList, so DanmuCore never counts them as expired.
            danmuShow.tycoonDanmuWindow.AddToPanel(new ShowItem(Encrypt.TEXT("小葫芦大数据向你智能推荐土豪信息"), ShowItem.Type.Report),
                danmuShow.tycoonSetting
                );
            danmuShow.tycoonDanmuWindow.AddToPanel(new ShowItem(Encrypt.TEXT("点击弹幕、礼物，查看土豪详情"), ShowItem.Type.Report),
                danmuShow.tycoonSetting
                );
        }

        /// <summary>
        /// 开启显示线程
        /// </summary>
        private void StartDanmuCore()
        {
            try
            {
                // Runs until an exception escapes DanmuCore; that exception is logged and ends the
                // loop, and this thread with it.
                while (true)
                {
                    DanmuCore();
                    Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                Console.WriteLine($"---StartTycoonDanmuCore:{ex.Message}");
            }
        }

        private void DanmuCore()
        {
            // The settings are re-read on every pass, so changes to the disappear options take
            // effect on the next 50 ms tick.
            Settings settings = Settings.Instance();
            int deleteCount = 0;
            // Collects items not yet shown; they are handed to the UI thread after the scan.
            List<ShowItem> unshowList = new List<ShowItem>();
            lock (danmuShow.needShowList)
            for (int i = 0; i < danmuShow.needShowList.Count; i++)
            {
                ShowItem temp = danmuShow.needShowList[i];
                if (temp != null)
                {
                    if (temp.isDesktopModeRead)
                    {
                        // A read item expires when disappearing is on and more whole seconds than
                        // DisapplearSeconds have passed since it was shown. Example: shown at 100
                        // with a limit of 10, it is removed at 111 but kept at 110.
                        if (settings.tycoonSetting.tycoonSetting.StyleSetting.IsDisapplear &&
                            (DateTimeBLL.CurrentSecondStamp() - temp.showTimeStampDesktopMode) > settings.tycoonSetting.tycoonSetting.StyleSetting.DisapplearSeconds)
                        {
                            // Each expired item raises deleteCount by one so the UI pass drops the
                            // same number of panel entries.
                            deleteCount++;
                            lock (danmuShow.needShowList) { danmuShow.needShowList.Remove(temp); }
                        }
                    }
                    else
                    {
                        unshowList.Add(temp);
                        // Marking the item read and stamping the show time here, before the UI
                        // dispatch, keeps the next pass from queuing it again.
                        temp.isDesktopModeRead = true;
                        temp.showTimeStampDesktopMode = DateTimeBLL.CurrentSecondStamp();
                    }
                }
            }
            if (settings.tycoonSetting.tycoonSetting.StyleSetting.IsDisapplear && _isFirst)
            {
                // On the first pass with disappearing on, two extra panel entries are dropped,
                // matching the two intro items InitNeedShowList placed directly in the panel.
                deleteCount = deleteCount + 2;
                _isFirst = false;
            }
            // Panel changes must run on the WPF UI thread; BeginInvoke queues them and returns at
            // once, so the loop is not held up by rendering.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                try
                {
                    // Deletions are applied before additions, so the count refers to entries
                    // already in the panel and not to the ones being added.
                    danmuShow.tycoonDanmuWindow.DeledteFromPanel(deleteCount);
                    foreach (ShowItem item in unshowList)
                    {
                        danmuShow.tycoonDanmuWindow.AddToPanel(item, settings.tycoonSetting.tycoonSetting);
                    }
                    long nowStamp = DateTimeBLL.CurrentMillisStamp();
                    // Room, OBS, PC and timer info is refreshed at most once per 1000 ms. Because
                    // lastSetInfo starts at 0, the first UI pass always refreshes.
                    if (nowStamp - danmuShow.lastSetInfo > 1000)
                    {
                        danmuShow.tycoonDanmuWindow.SetRoomInfo(settings.tycoonSetting.tycoonSetting, ClientProxy.Instance().PlatformPropertyList);
                        // Without OBS info, all four OBS figures are reported as 0.
                        int totalFrame = MainWindow.obsInfo == null ? 0 : MainWindow.obsInfo.totalFrame;
                        int lostFrame = MainWindow.obsInfo == null ? 0 : MainWindow.obsInfo.lostFrame;
                        int fps = MainWindow.obsInfo == null ? 0 : MainWindow.obsInfo.fps;
                        int speed = MainWindow.obsInfo == null ? 0 : MainWindow.obsInfo.speed;
                        danmuShow.tycoonDanmuWindow.SetOBSInfo(settings.tycoonSetting.tycoonSetting, totalFrame, lostFrame, fps, speed);
                        danmuShow.tycoonDanmuWindow.SetPCInfo(settings.tycoonSetting.tycoonSetting, BLL.PCInfoBLL.GetCPUData(), BLL.PCInfoBLL.GetMemoryData());
                        danmuShow.tycoonDanmuWindow.SetVALVOZOInfo(settings.tycoonSetting.tycoonSetting, TimerStorage.Instance().GetStartDuration(), DateTimeBLL.GetTimeHHMMNow(), ClientProxy.Instance().DanmuInfo);
                        danmuShow.lastSetInfo = nowStamp;
                    }
                }
                catch (Exception ex)
                {
                    // A UI-side failure is logged and does not stop the background loop.
                    CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                }
            }));
        }

        public void ClearShowList()
        {
            // Only the window is closed; needShowList and danmuShow themselves are left as they
            // are.
            if(danmuShow != null)
            {
                danmuShow.tycoonDanmuWindow.Close();
            }
        }
    }
}
