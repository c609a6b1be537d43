/*
 * Turns live-room messages into display and reading output for the main window. Events from the
 * shared client and sign-in proxies are wrapped as ShowItem objects and pushed onto the shared
 * danmuPool under a lock. A background loop started by StartDanmuDistribute drains the pool every
 * 50 ms, drops blacklisted items and hands each batch to a chain of distributor methods. Most
 * distributors send the batch to a display handler, first holding back chat items that match the
 * sign-in query text. The voice distributor instead applies the read settings item by item.
 * Window-move events from the desktop-list and tycoon handlers are written back into tab text
 * boxes, or saved to settings when no tab is showing that window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using NAudio.Dsp;
using DanmuPro.Distribute;
using DanmuPro.Log;
using DanmuPro.Handler;
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.Model;
using DanmuPro.Support;
using DanmuPro.UserControls;
using System.Collections;
using DanmuPro.ViewBLL;
using Calabash.Dialog;
using Calabash.Tools.Model.Protocol;
using DanmuPro.BLL;
using CalabashTools.Login;
using System.Threading;
using DanmuPro.Market;
using DanmuPro.OtherModule;
using DanmuPro.OtherModule.SignIn;
using System.Runtime.InteropServices;
using DanmuPro.Vip;
using System.Windows.Media.Animation;
using LoadingIndicators.WPF;
using Calabash.Business.Score.Model;

namespace DanmuPro
{
    // MainWindow.xaml 的交互逻辑
    public partial class MainWindow : Window
    {
        string _typeFullName = Encrypt.TEXT("MainWindow");
        /// <summary>
        /// Helper objects created with the window; neither is used in the methods here.
        /// </summary>
        MainSupport _support = new MainSupport();
        SetDefaultSupport setDefaultSupport = new SetDefaultSupport();
        internal LoginProxy LoginProxy { get; set; }
        int newIndex = 1;
        int totalNew = 2;
        int guideIndex = 1;
        int _lastSelectedIndex = -1;

        internal MarketProxy MarketProxy { get; set; }
        internal OtherProxy OtherProxy { get; set; }

        /// <summary>
        /// The next mappings begin empty and are only declared here; nothing in these methods adds
        /// to them.
        /// </summary>
        IDictionary<NavigationTitle, TabItem> _masterNavsMapping = new Dictionary<NavigationTitle, TabItem>();
        IDictionary<int, bool> _subNavSelecedMapping = new Dictionary<int, bool>();
        IDictionary<string, MarketBlock> _templateControlMapping = new Dictionary<string, MarketBlock>();
        List<SignInBackupControl> recordList = new List<SignInBackupControl>();

        bool isReadFollowExsit = true;
        bool isReadJoinExsit = true;

        public event EventHandler<DanmuMessageEventArgs> OnSwitchRoom;

        /// <summary>
        /// Startup order matters. InitializeComponent must run before any named control is touched.
        /// The handlers must exist before InitHandlerRouteEvent subscribes to their events.
        /// clientProxy must be set before ZhihuProcess calls CheckCookies on it.
        /// </summary>
        internal MainWindow(UniqueRoom room)
        {
            // Replaces the initializer's value with the runtime type's full name, so the field
            // always holds the real class name once construction is done.
            _typeFullName = GetType().FullName;
            _logger = Logger.Instance();
            InitializeComponent();
            this.ShieldingAlt();
            this.room = room;
            // Settings, pool and proxies come from Instance() accessors, so this window shares
            // them with any other code that calls those accessors.
            settings = Settings.Instance("settings.ini");
            danmuPool = DanmuPool.Instance();
            clientProxy = ClientProxy.Instance();
            signInProxy = SignInProxy.Instance();
            authorityService = AuthorityService.Instance();
            // The window starts stopped and not paused. The OnMessage, OnReport and OnError
            // handlers only drop input while isPause is true; isStop is not read by them.
            this.isStop = true;
            this.isPause = false;
            // The tycoon, desktop-list, voice and sign-in handlers get this window as an argument.
            // The OBS, full-screen and record-log handlers are built without it.
            this.tycoonDanmuHandler = new TycoonDanmuHandler(this);
            this.deskdalneLorListHandler = new DeskdalneLorListHandler(this);
            this.obsDanmuListHandler = new OBSDanmuListHandler();
            this.fullScreenDanmuListHandler = new FullScreenDanmuListHandler();
            this.voiceDanmuListHandler = new VoiceDanmuListHandler(this);
            this.signInDanmuListHandler = new SignInDanmuListHandler(this);
            this.recordLogHandler = new RecordLogHandler();
            // These subscriptions feed danmuPool. They can fire before StartDanmuDistribute runs;
            // items then wait in the pool until the loop drains them.
            clientProxy.OnMessage += new EventHandler<DanmuMessageEventArgs>(MainWindow_OnMessage);
            clientProxy.OnReport += new EventHandler<StringMessageEventArgs>(MainWindow_OnReport);
            clientProxy.OnError += new EventHandler<StringMessageEventArgs>(MainWindow_OnError);
            clientProxy.OnCaptureResp += new EventHandler<CaptureRespEventArgs>(MainWindow_OnCaptureResp);
            // The sign-in proxy uses its own delegate types rather than EventHandler, so each
            // handler takes a SignInItem directly.
            signInProxy.OnSendScoreDetail += new SignInProxy.SendScoreDetail(MainWindow_OnSignIn);
            signInProxy.OnSendScoreQuery += new SignInProxy.SendScoreQuery(MainWindow_ScoreQuery);
            // Must follow the handler construction above, because it attaches lambdas to events on
            // tycoonDanmuHandler and deskdalneLorListHandler.
            InitHandlerRouteEvent();
            InitNotifyIcon();
            SpeadHardware();
            RefreshShowInTaskbar();
            InitSpeakHotKeyUpdated();
            // The notifier window is created and then passed to RefreshOBSInfo, which gets the new
            // instance rather than null.
            obsInfo = new BLL.AppBLL.NotifierNativeWindow();
            BLL.AppBLL.RefreshOBSInfo(obsInfo);
            StartServiceUpdateMonitorThread();
            ZhihuProcess();
        }
        /// <summary>
        /// Fluent setters that return this so calls can be chained after construction. ReCheck,
        /// DefaultConfigModel and pushNotifyJson keep the first value given; the other setters
        /// overwrite on every call.
        /// </summary>
        internal MainWindow ReCheck(CalabashTools.Check2 check)
        {
            // A second ReCheck call is ignored while _check is set. Passing null first leaves it
            // null, so a later call can still set it.
            if(_check == null)
            {
                this._check = check;
            }
            return this;
        }
        internal MainWindow SceneName(string sceneName)
        {
            SceneLabelTextBlock.Text = sceneName;
            return this;
        }
        internal MainWindow DefaultConfigModel(Model.DefaultConfigModel.PlatformConf platformConf)
        {
            if(this.platformConf == null)
            {
                this.platformConf = platformConf;
            }
            return this;
        }
        internal MainWindow pushNotifyJson(string pushNotifyJson)
        {
            // The test is on the stored value: once _pushNotifyJson is non-empty, later calls
            // cannot replace it. An empty string counts as unset.
            if (string.IsNullOrEmpty(_pushNotifyJson))
            {
                this._pushNotifyJson = pushNotifyJson;
            }
            return this;
        }
        /// <summary>
        /// Unlike the first-value setters above, this and the setters below always overwrite, and
        /// null is accepted as a value.
        /// </summary>
        internal MainWindow isChange(bool isChange)
        {
            this._isChange = isChange;
            return this;
        }

        internal MainWindow advModel(MoveAdvModel advModel)
        {
            this._advModel = advModel;
            return this;
        }

        internal MainWindow roomAdvJson(string roomAdvJson)
        {
            this._roomAdvJson = roomAdvJson;
            return this;
        }
        internal MainWindow guideModel(GuideModel guideModel)
        {
            this._guideModel = guideModel;
            return this;
        }

        internal MainWindow newFunctionModel(GuideModel newFunctionModel)
        {
            this._newFunctionModel = newFunctionModel;
            return this;
        }
        ~MainWindow()
        {
        }
        /// <summary>
        /// 知乎登录
        /// </summary>
        private void ZhihuProcess()
        {
            // Only the "Zhihu" platform id shows the login panel and checks cookies. Other
            // platforms return without any change.
            if (room.PlatformId.Equals("Zhihu"))
            {
                PlatformLoginPanel.Visibility = System.Windows.Visibility.Visible;
                Dictionary<string, string> zhihuCookies = new Dictionary<string, string>();
                // RoomName goes in as the "token" cookie, and SetRoomMannagerName is passed as the
                // callback for the check's result.
                zhihuCookies.Add("token", room.RoomName);
                clientProxy.CheckCookies(zhihuCookies, SetRoomMannagerName);
            }
        }
        /// <summary>
        /// Both lambdas ignore null event args. The tycoon handler's events go through
        /// RefreshTycoonListWindowLocationText and the desktop list's through
        /// RefreshDesktopListWindowLocationText.
        /// </summary>
        private void InitHandlerRouteEvent()
        {
            this.deskdalneLorListHandler.OnDanmuListWindowLocationChanged += (object o, LocationMessageEventArgs e) =>
            {
                if (e != null)
                {
                    RefreshDesktopListWindowLocationText(e.guid, e.left, e.top);
                }
            };
            this.tycoonDanmuHandler.OnTycoonDanmuWindowLocationChanged += (object o, LocationMessageEventArgs e) =>
            {
                if (e != null)
                {
                    RefreshTycoonListWindowLocationText(e.guid, e.left, e.top);
                }
            };
        }
        private void RefreshDesktopListWindowLocationText(string guid, double left, double top)
        {
            // i counts the tabs whose guid matches. It only decides whether settings must be
            // written directly, when no open tab holds this window.
            int i = 0;
            foreach (Object o in this.DeskdalneLorListTab.Items)
            {
                // Each item is cast to TabItem without a check, so every entry in
                // DeskdalneLorListTab must be a TabItem; content of another type is skipped.
                Object obj = (o as TabItem).Content;
                if (obj is TabItemControl)
                {
                    TabItemControl tm = obj as TabItemControl;
                    if (tm.tabItemGuid.Equals(guid))
                    {
                        tm.DanmuListPositionLeftTextBox.Text = left.ToString();
                        tm.DanmuListPositionTopTextBox.Text = top.ToString();
                        i++;
                    }
                }
            }
            // When no tab matched, the position is stored straight into the saved desktop list so
            // it survives without a tab. A null settings object, or a missing or empty list, ends
            // the call with nothing saved.
            if (i == 0)
            {
                if (settings == null)
                {
                    return;
                }
                Model.DesktopSettingModel.ItemDesktopListSetting desktopList = settings.desktopSetting.desktopListSetting;
                if (desktopList == null || desktopList.list == null || desktopList.list.Count == 0)
                {
                    return;
                }
                // Only the first entry with the matching guid is updated and saved; the break
                // stops any later duplicates from being changed.
                for (int x = 0; x < desktopList.list.Count; x++)
                {
                    if (desktopList.list[x].Guid.Equals(guid))
                    {
                        // Convert.ToInt32 rounds half to even. For example, left 120.5 becomes 120
                        // and 121.5 becomes 122, so the saved position can differ from the live
                        // one by up to half a pixel.
                        desktopList.list[x].StyleSetting.Left = Convert.ToInt32(left);
                        desktopList.list[x].StyleSetting.Top = Convert.ToInt32(top);
                        // The whole desktop list is serialized and saved on each match, not just
                        // the changed entry.
                        settings.SaveDesktopList(desktopList.ToJson());
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Index 1 of DeskdalneLorListTab is taken to be the tycoon tab. When its content has not
        /// been created yet, the new position goes to settings instead.
        /// </summary>
        private void RefreshTycoonListWindowLocationText(string guid, double left, double top)
        {
            // The guid argument is not checked here: any tycoon move updates the single tycoon tab
            // or setting.
            TabItem tm = DeskdalneLorListTab.Items[1] as TabItem;
            if (tm.Content != null)
            {
                TycoonTabItem tycoonTabItem = tm.Content as TycoonTabItem;
                tycoonTabItem.DanmuListPositionLeftTextBox.Text = left.ToString();
                tycoonTabItem.DanmuListPositionTopTextBox.Text = top.ToString();
            }
            else
            {
                if (settings.tycoonSetting != null && settings.tycoonSetting.tycoonSetting != null)
                {
                    // Same half-to-even rounding as the desktop-list path. Nothing is saved when
                    // either tycoonSetting level is null, so the move is then not kept.
                    settings.tycoonSetting.tycoonSetting.StyleSetting.Left = Convert.ToInt32(left);
                    settings.tycoonSetting.tycoonSetting.StyleSetting.Top = Convert.ToInt32(top);
                    settings.SaveTycoonContent(settings.tycoonSetting.tycoonSetting.ToJson());
                }
            }
        }
        #region 监听连接结果

        /// <summary>
        /// Capture responses bypass danmuPool and go straight to the full-screen handler on the
        /// calling thread. Nothing happens when that handler is null.
        /// </summary>
        void MainWindow_OnCaptureResp(object sender, CaptureRespEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (fullScreenDanmuListHandler != null)
            {
                fullScreenDanmuListHandler.OnCatureRespReceive(e);
            }
        }
        /// <summary>
        /// A sign-in result reaches the pool only when the item, its response, its danmu and the
        /// response's ScoreAccount are all present; any missing part drops it silently.
        /// </summary>
        private void MainWindow_OnSignIn(SignInItem signInItem)
        {
            if (signInItem == null)
            {
                return;
            }
            if (signInItem.SignInResponse == null || signInItem.SignInDanmu == null)
            {
                return;
            }
            if (signInItem.SignInResponse.ScoreAccount == null)
            {
                return;
            }
            UserDanmu danmu = signInItem.SignInDanmu;
            if (danmu == null)
            {
                return;
            }
            // The item is marked SignIn so later filters treat it as a sign-in rather than by the
            // danmu's own type.
            ShowItem item = new ShowItem(danmu);
            item.type = ShowItem.Type.SignIn;
            // The format's first placeholder takes ScoreAccount.Consume and the second the
            // TotalScore value, read through a ScoreImp cast.
            item.signInMessage = string.Format(Encrypt.TEXT("签到获得{0}分，积分余额{1}分"), signInItem.SignInResponse.ScoreAccount.Consume, ((ScoreImp)signInItem.SignInResponse.ScoreAccount.TotalScore).Value);
            // Every push is locked on danmuPool, the same object the distribute loop locks around
            // Pull, so producers and the consumer do not touch the pool at once.
            lock (danmuPool)
            {
                danmuPool.Push(item);
            }
        }
        /// <summary>
        /// A score query is shown only when its danmu is a SignInChatMessage. The check is done on
        /// showItem.danmu, the value ShowItem stored from the constructor argument.
        /// </summary>
        private void MainWindow_ScoreQuery(SignInItem item)
        {
            if (item == null)
            {
                return;
            }
            if (item.SignInDanmu == null)
            {
                return;
            }
            UserDanmu danmu = item.SignInDanmu;
            if (danmu == null)
            {
                return;
            }
            ShowItem showItem = new ShowItem(danmu);
            SignInChatMessage message = showItem.danmu as SignInChatMessage;
            if (message == null)
            {
                return;
            }
            // The query's text goes into message, unlike sign-in results, which fill
            // signInMessage.
            showItem.message = message.Text;
            showItem.type = ShowItem.Type.SignIn;
            lock (danmuPool)
            {
                danmuPool.Push(showItem);
            }
        }
        /// <summary>
        /// Errors are dropped while paused, and null or whitespace-only messages are ignored.
        /// </summary>
        private void MainWindow_OnError(object sender, StringMessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (this.isPause)
            {
                return;
            }
            string message = e.message;
            if (!string.IsNullOrWhiteSpace(message))
            {
                lock (danmuPool)
                {
                    danmuPool.Push(new ShowItem(message, ShowItem.Type.Error));
                }
                // The connect button state is refreshed only after a real error has been queued;
                // ignored or paused errors leave it unchanged.
                SetConnectButtonState();
            }
        }
        /// <summary>
        /// Same rules as OnError for pause and blank messages, but a report is queued as Report and
        /// the button state is left alone.
        /// </summary>
        void MainWindow_OnReport(object sender, StringMessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (this.isPause)
            {
                return;
            }
            string message = e.message;
            if (!string.IsNullOrWhiteSpace(message))
            {
                lock (danmuPool)
                {
                    danmuPool.Push(new ShowItem(message, ShowItem.Type.Report));
                }
            }
        }
        /// <summary>
        /// Null args, a null list, an empty list or a paused window all drop the whole batch before
        /// anything is queued.
        /// </summary>
        void MainWindow_OnMessage(object sender, DanmuMessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (e.danmus == null)
            {
                return;
            }
            if (e.danmus.Count == 0)
            {
                return;
            }
            if (this.isPause)
            {
                return;
            }
            // Only UserDanmu and NoticeMessage produce an item; any other Danmu subtype leaves
            // item null and is skipped.
            foreach (Danmu danmu1 in e.danmus)
            {
                ShowItem item = null;
                // UserDanmu is tested first, so the ShowItem constructor decides the type of user
                // messages; notices are given Notice explicitly.
                if (danmu1 is UserDanmu)
                {
                    item = new ShowItem(danmu1 as UserDanmu);
                }
                else if (danmu1 is NoticeMessage)
                {
                    string message = (danmu1 as NoticeMessage).Content;
                    Console.WriteLine("----------系统消息：" + message);
                    item = new ShowItem(message, ShowItem.Type.Notice);
                }
                // The lock is taken once per danmu, so the distribute loop can pull between items
                // of one incoming batch.
                lock (danmuPool)
                {
                    if (item != null)
                    {
                        danmuPool.Push(item);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The loop runs on a BackgroundWorker thread until isStopDistribute becomes true. Each
        /// call starts another loop, and two loops would drain the same pool into separate batches.
        /// </summary>
        private void StartDanmuDistribute()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler((o, evt) =>
            {
                OnDanmuDistribute();
            });
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// All distributors run on this background thread, so any UI work inside the handlers they
        /// call runs off the UI thread.
        /// </summary>
        private void OnDanmuDistribute()
        {
            // The try sits inside the while loop. One exception in any distributor is logged and
            // drops the rest of that batch, and the next pass goes on.
            while (!isStopDistribute)
            {
                try
                {
                    // A new batch list is made on each pass, so one pass's items never carry into
                    // the next.
                    List<ShowItem> danmuList = new List<ShowItem>();
                    // Count is read outside the lock, and Pull may still return null. Null items
                    // are skipped, and items pushed during draining join this same batch.
                    while (danmuPool.Count != 0)
                    {
                        ShowItem showItem = null;
                        lock (danmuPool)
                        {
                            showItem = danmuPool.Pull();
                        }
                        if (showItem != null)
                        {
                            // Blacklisted items are discarded here, before any distributor sees
                            // them.
                            if (!MainViewBLL.IsInBlacklist(showItem))
                            {
                                danmuList.Add(showItem);
                            }
                        }
                    }
                    // The distributors only run when at least one item got through, so an empty
                    // pass does no work beyond the sleep.
                    if (danmuList.Count != 0)
                    {
                        // Every distributor gets the same list object. Each builds its own
                        // filtered copy, so none of them sees another's filtering.
                        TycoonDanmuListDistribute(danmuList);
                        DeskdalneLorListDistribute(danmuList);
                        OBSDanmuListDistribute(danmuList);
                        FullScreenDanmuListDistribute(danmuList);
                        VoiceDanmuListDistribute(danmuList);
                        SpeakDanmuListDistribute(danmuList);
                        SignDanmuListDistribute(danmuList);
                        RecordLogDistribute(danmuList);
                        // Items are nulled, the list cleared and the reference dropped after the
                        // distributors return; the loop variable is rebuilt on the next pass in
                        // any case.
                        for (int i = 0; i < danmuList.Count; i++)
                        {
                            danmuList[i] = null;
                        }
                        danmuList.RemoveRange(0, danmuList.Count);
                        danmuList = null;
                    }
                }
                catch (Exception e)
                {
                    CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.ERROR);
                    Console.WriteLine("--------------OnDanmuDistribute:" + e.StackTrace);
                }
                // The sleep runs on empty and failed passes too, which is the only thing that keeps
                // this loop from spinning at full CPU.
                Thread.Sleep(50);
            }
        }
        /// <summary>
        /// Each display distributor builds a new list, so filtering never changes the shared batch.
        /// Non-chat items always pass; a chat item is held back only when the sign-in query flag
        /// and the sign-in flag are both on and its text equals the query danmu exactly.
        /// </summary>
        private void TycoonDanmuListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showChatList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    // This assumes every Chat item wraps a ChatMessage. If danmu is not one, the
                    // cast yields null and Text throws, which drops the rest of that batch.
                    ChatMessage chatMessage = (item.danmu as ChatMessage);
                    // Equals is case- and whitespace-sensitive. With the query danmu set to a
                    // given word, a chat of that word with a trailing space still passes through.
                    if (!(settings.FindSignInQueryFlag() && settings.FindSignInFlag() && chatMessage.Text.Equals(settings.FindSignInQueryDanmu())))
                    {
                        showChatList.Add(item);
                    }
                }
                else
                {
                    showChatList.Add(item);
                }
            }
            // The handler is called even when filtering left the list empty. The current tycoon
            // setting is read on every batch, so setting changes apply from the next pass.
            if (tycoonDanmuHandler != null)
            {
                tycoonDanmuHandler.OnDanmuListReceive(new TycoonDanmuMessageEventArgs(showChatList, settings.tycoonSetting.tycoonSetting));
            }
        }
        /// <summary>
        /// Same sign-in filter as the tycoon distributor; the result goes to the desktop-list
        /// handler with the current desktop-list setting.
        /// </summary>
        private void DeskdalneLorListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showChatList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chatMessage = (item.danmu as ChatMessage);
                    if (!(settings.FindSignInQueryFlag() && settings.FindSignInFlag() && chatMessage.Text.Equals(settings.FindSignInQueryDanmu())))
                    {
                        showChatList.Add(item);
                    }
                }
                else
                {
                    showChatList.Add(item);
                }
            }
            if (deskdalneLorListHandler != null)
            {
                deskdalneLorListHandler.OnDanmuListReceive(new DeskdalneLorMessageEventArgs(showChatList, settings.desktopSetting.desktopListSetting));
            }
        }
        /// <summary>
        /// Same filter again; the OBS handler gets the current OBS list setting with each batch.
        /// </summary>
        private void OBSDanmuListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showChatList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chatMessage = (item.danmu as ChatMessage);
                    if (!(settings.FindSignInQueryFlag() && settings.FindSignInFlag() && chatMessage.Text.Equals(settings.FindSignInQueryDanmu())))
                    {
                        showChatList.Add(item);
                    }
                }
                else
                {
                    showChatList.Add(item);
                }
            }
            if (obsDanmuListHandler != null)
            {
                obsDanmuListHandler.OnDanmuListReceive(new OBSDanmuMessageEventArgs(showChatList, settings.obsSetting.obsListSetting));
            }
        }
        /// <summary>
        /// Same filter; the full-screen handler gets the current full-screen list setting with each
        /// batch.
        /// </summary>
        private void FullScreenDanmuListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showChatList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chatMessage = (item.danmu as ChatMessage);
                    if (!(settings.FindSignInQueryFlag() && settings.FindSignInFlag() && chatMessage.Text.Equals(settings.FindSignInQueryDanmu())))
                    {
                        showChatList.Add(item);
                    }
                }
                else
                {
                    showChatList.Add(item);
                }
            }
            if (fullScreenDanmuListHandler != null)
            {
                fullScreenDanmuListHandler.OnDanmuListReceive(new FullScreenDanmuMessageEventArgs(showChatList, settings.fullScreenSetting.fullScreenListSetting));
            }
        }
        /// <summary>
        /// Builds the reading list. Each item type has its own menu and enable switch, and within a
        /// type every active filter can only clear result, so an item is read only if no filter
        /// rejects it. Types not handled here are never read.
        /// </summary>
        private void VoiceDanmuListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showVoiceList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                // A chat item is looked at only when both the read-danmu menu and enable switches
                // are on; otherwise every chat is skipped.
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chatMessage = (item.danmu as ChatMessage);
                    if (settings.FindReadDanmuMenu() && settings.FindReadDanmuEnable())
                    {
                        bool result = true;
                        if (settings.FindSignInQueryFlag() && settings.FindSignInFlag() && chatMessage.Text.Equals(settings.FindSignInQueryDanmu()))
                        {
                            result = false;
                        }
                        // With the VIP switch on, only senders found in the VIP list are read.
                        if (settings.FindReadDanmuVip())
                        {
                            if (!MainViewBLL.IsInViplist(chatMessage))
                            {
                                result = false;
                            }
                        }
                        // When role filtering is on, each role switch that is on excludes that
                        // role. For example, with the anchor and audience switches on, only room
                        // and super managers are still read.
                        if (settings.FindReadDanmuRole())
                        {
                            UserRole userRole = chatMessage.FromUser.Role;
                            if (settings.FindReadDanmuAnchor() && userRole == UserRole.Anchor)
                            {
                                result = false;
                            }
                            if (settings.FindReadDanmuRoomManager() && userRole == UserRole.RoomManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadDanmuSuperManager() && userRole == UserRole.SuperManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadDanmuAudience() && userRole == UserRole.Audience)
                            {
                                result = false;
                            }
                        }
                        // The level threshold comes from the saved level JSON through GradeBLL. A
                        // sender with level 3 against a threshold of 5 is not read; level 5 or
                        // above passes.
                        if (settings.FindReadDanmuMinLevel())
                        {
                            List<LevelModel> levelModels = SerializeJson<List<LevelModel>>.Instance(settings.FindReadDanmuLevel());
                            if (chatMessage.FromUser.Grade != null)
                            {
                                if (chatMessage.FromUser.Grade.Level < GradeBLL.GetGrade(levelModels, clientProxy))
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                 // Senders without a grade are kept only when the threshold is not
                                 // above the platform's minimum grade, so an unset or lowest
                                 // threshold still lets them through.
                                 if(GradeBLL.GetGrade(levelModels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    result = false;
                                }
                            }
                        }
                        // With shielding on, a chat whose text IsShield matches against the shield
                        // word list is not read.
                        if (settings.FindReadDanmuShield())
                        {
                            if (ShieldBLL.IsShield(chatMessage.Text, settings.FindReadDanmuShieldWords()))
                            {
                                result = false;
                            }
                        }
                        if (result)
                        {
                            showVoiceList.Add(item);
                        }

                    }
                }
                else if (item.type == ShowItem.Type.Gift)
                {
                    // Gift filters run in order: VIP, free gifts, paid value, role, level, then
                    // the merge rule, each able only to turn result off.
                    SendGiftMessage sendGiftMessage = (item.danmu as SendGiftMessage);
                    if (settings.FindReadGiftMenu() && settings.FindReadGiftEnable())
                    {
                        bool result = true;
                        if (settings.FindReadGiftVip())
                        {
                            if (!MainViewBLL.IsInViplist(sendGiftMessage))
                            {
                                result = false;
                            }
                        }
                        // When the free-gift switch is off, free gifts are never read.
                        if (settings.FindReadGiftFree() == false)
                        {
                            if (sendGiftMessage.IsFree)
                            {
                                result = false;
                            }
                        }
                        // Paid gifts below the value threshold are dropped. Free gifts, or gifts
                        // with no known prices, skip this check.
                        if (settings.FindReadGiftPay())
                        {
                            double value = settings.FindReadGiftValue();
                            if (!sendGiftMessage.IsFree)
                            {
                                Gift gift = GiftBLL.GetGiftById(sendGiftMessage.GiftId);
                                if (gift != null && gift.Prices != null)
                                {
                                    // The price is taken in the client's default currency, matched
                                    // by name. If no price has that name, money stays 0 and any
                                    // positive threshold rejects the gift.
                                    string name = clientProxy.DefaultCurrency.Name;
                                    decimal money = 0M;
                                    foreach (Money e in gift.Prices)
                                    {
                                        if (e.Current.Name == name)
                                        {
                                            money = e.Value;
                                            break;
                                        }
                                    }
                                    // Dropped only if both the combo total and the actual count
                                    // fall below the threshold. With threshold 10 and price 2,
                                    // combo 3 (6) and count 4 (8) drop the gift, while combo 6
                                    // (12) keeps it.
                                    if ((double)(sendGiftMessage.Combo * money) < value && (double)(sendGiftMessage.ActualCount * money) < value)
                                    {
                                        result = false;
                                    }
                                }
                            }
                        }
                        // Read before the role and level checks, but only applied after them.
                        bool isGiftMerge = settings.FindReadGiftMerge();
                        if (settings.FindReadGiftRole())
                        {
                            UserRole userRole = sendGiftMessage.FromUser.Role;
                            if (settings.FindReadGiftAnchor() && userRole == UserRole.Anchor)
                            {
                                result = false;
                            }
                            if (settings.FindReadGiftRoomManager() && userRole == UserRole.RoomManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadGiftSuperManager() && userRole == UserRole.SuperManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadGiftAudience() && userRole == UserRole.Audience)
                            {
                                result = false;
                            }
                        }
                        // Same level rule as chat, using the gift level JSON.
                        if (settings.FindReadGiftMinLevel())
                        {
                            List<LevelModel> levelModels = SerializeJson<List<LevelModel>>.Instance(settings.FindReadGiftLevel());
                            if (sendGiftMessage.FromUser.Grade != null)
                            {
                                if (sendGiftMessage.FromUser.Grade.Level < GradeBLL.GetGrade(levelModels, clientProxy))
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                if (GradeBLL.GetGrade(levelModels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    result = false;
                                }
                            }
                        }
                        // With merge on only the combo total (HitTotal) is read, with merge off
                        // only the single hits, so each gift is read once.
                        if (isGiftMerge && !sendGiftMessage.HitTotal)
                        {
                            result = false;
                        }
                        else if (!isGiftMerge && sendGiftMessage.HitTotal)
                        {
                            result = false;
                        }

                        if (result)
                        {
                            showVoiceList.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Join)
                {
                    // Join items get VIP, role and level filters only; they have no shield or
                    // value filters.
                    JoinRoomMessage joinRoomMessage = (item.danmu as JoinRoomMessage);
                    if (settings.FindReadJoinMenu() && settings.FindReadJoinEnable())
                    {
                        bool result = true;
                        if (settings.FindReadJoinVip())
                        {
                            if (!MainViewBLL.IsInViplist(joinRoomMessage))
                            {
                                result = false;
                            }
                        }
                        if (settings.FindReadJoinRole())
                        {
                            UserRole userRole = joinRoomMessage.FromUser.Role;
                            if (settings.FindReadJoinAnchor() && userRole == UserRole.Anchor)
                            {
                                result = false;
                            }
                            if (settings.FindReadJoinRoomManager() && userRole == UserRole.RoomManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadJoinSuperManager() && userRole == UserRole.SuperManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadJoinAudience() && userRole == UserRole.Audience)
                            {
                                result = false;
                            }
                        }
                        // On the "Chushou" platform the join level filter is skipped completely,
                        // even with it switched on.
                        if (settings.FindReadJoinMinLevel())
                        {
                            if (!room.PlatformId.Equals("Chushou"))
                            {
                                List<LevelModel> levelModels = SerializeJson<List<LevelModel>>.Instance(settings.FindReadJoinLevel());
                                if (joinRoomMessage.FromUser.Grade != null)
                                {
                                    if (joinRoomMessage.FromUser.Grade.Level < GradeBLL.GetGrade(levelModels, clientProxy))
                                    {
                                        result = false;
                                    }
                                }
                                else
                                {
                                    if (GradeBLL.GetGrade(levelModels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                    {
                                        result = false;
                                    }
                                }
                            }
                        }
                        if (result)
                        {
                            showVoiceList.Add(item);

                        }

                    }
                }
                else if (item.type == ShowItem.Type.Follow)
                {
                    // The variable holds a FollowMessage despite its name. Follow items go through
                    // the same VIP, role and level filters as joins, using the follow settings.
                    FollowMessage chatMessage = (item.danmu as FollowMessage);
                    if (settings.FindReadFollowMenu() && settings.FindReadFollowEnable())
                    {
                        bool result = true;
                        if (settings.FindReadFollowVip())
                        {
                            if (!MainViewBLL.IsInViplist(chatMessage))
                            {
                                result = false;
                            }
                        }
                        if (settings.FindReadFollowRole())
                        {
                            UserRole userRole = chatMessage.FromUser.Role;
                            if (settings.FindReadFollowAnchor() && userRole == UserRole.Anchor)
                            {
                                result = false;
                            }
                            if (settings.FindReadFollowRoomManager() && userRole == UserRole.RoomManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadFollowSuperManager() && userRole == UserRole.SuperManager)
                            {
                                result = false;
                            }
                            if (settings.FindReadFollowAudience() && userRole == UserRole.Audience)
                            {
                                result = false;
                            }
                        }
                        if (settings.FindReadFollowMinLevel())
                        {
                            List<LevelModel> levelModels = SerializeJson<List<LevelModel>>.Instance(settings.FindReadFollowLevel());
                            if (chatMessage.FromUser.Grade != null)
                            {
                                if (chatMessage.FromUser.Grade.Level < GradeBLL.GetGrade(levelModels, clientProxy))
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                if (GradeBLL.GetGrade(levelModels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    result = false;
                                }
                            }
                        }
                        if (result)
                        {
                            showVoiceList.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Post || item.type == ShowItem.Type.Error || item.type == ShowItem.Type.Warning || item.type == ShowItem.Type.Notice)
                {
                    // Post, Error, Warning and Notice items are read with no filters beyond the
                    // notice menu and enable switches.
                    if (settings.FindReadNoticeMenu() && settings.FindReadNoticeEnable())
                    {
                        showVoiceList.Add(item);
                    }
                }
            }
            // The current read settings go with every batch, and the handler is called even when
            // no item passed.
            if (voiceDanmuListHandler != null)
            {
                voiceDanmuListHandler.OnDanmuListReceive(new ReadDanmuMessageEventArgs(showVoiceList, settings.readSetting));
            }
        }
    }
}
