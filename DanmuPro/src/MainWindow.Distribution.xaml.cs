/*
 * Gathers chat, gift, join, follow, notice, report, error and sign-in events from the client and
 * sign-in proxies into the shared danmuPool, then fans them out from a background loop to the
 * tycoon, desktop list, OBS, full-screen, voice, speak, sign-in and log distributors. The
 * constructor wires the proxy events to handlers that wrap each event in a ShowItem and push it
 * under lock (danmuPool). StartDanmuDistribute runs OnDanmuDistribute on a BackgroundWorker, which
 * drains the pool every 50 ms and hands each batch to the distributors in a fixed order. The
 * tycoon, desktop, OBS and full-screen distributors hold back the sign-in query chat, while the
 * voice distributor applies per-type read settings such as VIP, role, grade, shield words, gift
 * value and merge. Fluent setters return the window so callers can configure it in a chain, and
 * location changes from the desktop and tycoon windows are written back into tab text boxes or
 * saved settings.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Handler;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using ReportProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Calabash.Platform.Model;
using Calabash.Tools.Model.Protocol;
using DanmuPro.Market;
using DanmuPro.OtherModule;
using DanmuPro.OtherModule.SignIn;
using DanmuPro.Support;
using DanmuPro.Vip;

namespace DanmuPro
{
    public partial class MainWindow : Window
    {
        // 类名
        private string _typeFullName = Encrypt.TEXT("MainWindow");

        // Main界面支持
        private MainSupport _support = new MainSupport();
        // 默认设置支持
        private SetDefaultSupport setDefaultSupport = new SetDefaultSupport();

        // 更新时间计数器
        private int newIndex = 1;
        // 更新时间总值
        private int totalNew = 2;

        // 引导索引
        private int guideIndex = 1;

        // 已存在的侧边栏TAB
        private int _lastSelectedIndex = -1;

        // 读取关注
        private bool isReadFollowExsit = true;
        // 读取进入
        private bool isReadJoinExsit = true;

        // 主导航映射
        private IDictionary<NavigationTitle, TabItem> _masterNavsMapping = new Dictionary<NavigationTitle, TabItem>();
        // 子导航选中映射
        private IDictionary<int, bool> _subNavSelecedMapping = new Dictionary<int, bool>();
        // 模板控件映射
        private IDictionary<string, MarketBlock> _templateControlMapping = new Dictionary<string, MarketBlock>();
        // 签到备份记录列表
        private List<SignInBackupControl> recordList = new List<SignInBackupControl>();

        // 切换房间
        public event EventHandler<DanmuMessageEventArgs> OnSwitchRoom;

        /// <summary>
        /// Stores the Check2 instance only while _check is still null, so the first non-null value
        /// wins and later calls keep it. Returns this so the call can be chained with the other
        /// setters below.
        /// </summary>
        internal MainWindow ReCheck(Check2 check)
        {
            if (_check == null)
            {
                _check = check;
            }
            return this;
        }

        /// <summary>
        /// 场景名
        /// </summary>
        /// <param name="sceneName"></param>
        /// <returns></returns>
        internal MainWindow SceneName(string sceneName)
        {
            // Writes straight into a WPF control, so it must be called on the window's UI thread
            // like any other WPF element access.
            SceneLabelTextBlock.Text = sceneName;
            return this;
        }

        /// <summary>
        /// 默认设置
        /// </summary>
        /// <param name="platformConf"></param>
        /// <returns></returns>
        internal MainWindow DefaultConfigModel(DefaultConfigModel.PlatformConf platformConf)
        {
            // First-wins like ReCheck: once a platform config is stored, a later call with a
            // different config is ignored.
            if (this.platformConf == null)
            {
                this.platformConf = platformConf;
            }
            return this;
        }

        /// <summary>
        /// 推送动态消息
        /// </summary>
        /// <param name="pushNotifyJson"></param>
        /// <returns></returns>
        internal MainWindow pushNotifyJson(string pushNotifyJson)
        {
            // Keeps the first non-empty push notify JSON. A later value is stored only while the
            // field is still null or empty, so passing an empty string leaves the field open for a
            // later call.
            if (string.IsNullOrEmpty(_pushNotifyJson))
            {
                _pushNotifyJson = pushNotifyJson;
            }
            return this;
        }

        /// <summary>
        /// 广告轮转是否统计
        /// </summary>
        /// <param name="isChange"></param>
        /// <returns></returns>
        internal MainWindow isChange(bool isChange)
        {
            // Unlike the first-wins setters above, this setter and the ones after it overwrite
            // their field on every call, so the last call wins.
            _isChange = isChange;
            return this;
        }

        /// <summary>
        /// 广告模型
        /// </summary>
        /// <param name="advModel"></param>
        /// <returns></returns>
        internal MainWindow advModel(MoveAdvModel advModel)
        {
            _advModel = advModel;
            return this;
        }

        /// <summary>
        /// 房间广告
        /// </summary>
        /// <param name="roomAdvJson"></param>
        /// <returns></returns>
        internal MainWindow roomAdvJson(string roomAdvJson)
        {
            _roomAdvJson = roomAdvJson;
            return this;
        }

        /// <summary>
        /// 引导数据
        /// </summary>
        /// <param name="guideModel"></param>
        /// <returns></returns>
        internal MainWindow guideModel(GuideModel guideModel)
        {
            _guideModel = guideModel;
            return this;
        }

        /// <summary>
        /// 功能特效数据
        /// </summary>
        /// <param name="newFunctionModel"></param>
        /// <returns></returns>
        internal MainWindow newFunctionModel(GuideModel newFunctionModel)
        {
            // Takes the same GuideModel type as guideModel but stores it in its own field, so the
            // two models do not overwrite each other.
            _newFunctionModel = newFunctionModel;
            return this;
        }


        /// <summary>
        /// Settable proxies for the market, other-module and login features. The constructor does
        /// not assign them, so they stay null until a caller sets them.
        /// </summary>
        internal MarketProxy MarketProxy { get; set; }
        internal OtherProxy OtherProxy { get; set; }

        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }

        /// <summary>
        /// Order matters here: InitializeComponent must run before any named control is used, the
        /// singletons must be fetched before the event hookups that use clientProxy and
        /// signInProxy, and the route handlers must exist before InitHandlerRouteEvent subscribes
        /// to their events.
        /// </summary>
        internal MainWindow(UniqueRoom room)
        {
            // Replaces the value from the field initializer with the runtime full type name.
            _typeFullName = GetType().FullName;
            // 日志
            _logger = Logger.Instance();

            InitializeComponent();
            //启用 屏蔽ALT键
            WindowExtention.ShieldingAlt(this);
            // room is read later by ZhihuProcess and by the join-level check in
            // VoiceDanmuListDistribute, so it has to be set before ZhihuProcess runs at the end of
            // the constructor.
            this.room = room;//设置房间信息

            // 配置
            settings = Settings.Instance("settings.ini");
            // 弹幕池
            danmuPool = DanmuPool.Instance();
            // 弹幕客户端代理
            clientProxy = ClientProxy.Instance();
            //签到弹窗
            signInProxy = SignInProxy.Instance();

            //权限服务
            authorityService = AuthorityService.Instance();

            // 始终停止
            isStop = true;
            // 是否暂停
            isPause = false;

            #region 弹幕路由
            // The tycoon, desktop, voice and sign-in handlers receive this window. The OBS,
            // full-screen and log handlers are built without it.
            tycoonDanmuHandler = new TycoonDanmuHandler(this);                  // 财神爷
            deskdalneLorListHandler = new DeskdalneLorListHandler(this);        // 桌面弹幕列表
            obsDanmuListHandler = new OBSDanmuListHandler();                // OBS弹幕列表
            fullScreenDanmuListHandler = new FullScreenDanmuListHandler();  // 全屏弹幕列表
            voiceDanmuListHandler = new VoiceDanmuListHandler(this);            // 语音弹幕列表
            signInDanmuListHandler = new SignInDanmuListHandler(this);          // 签到弹幕列表
            recordLogHandler = new RecordLogHandler();                      // 日志记录
            #endregion

            // 注册弹幕客户端事件
            clientProxy.OnMessage += MainWindow_OnMessage;
            // Every handler wired here pushes into the same danmuPool under lock (danmuPool),
            // which is the lock the distribution loop takes around each Pull.
            clientProxy.OnReport += MainWindow_OnReport;
            clientProxy.OnError += MainWindow_OnError;
            clientProxy.OnCaptureResp += MainWindow_OnCaptureResp;
            signInProxy.OnSendScoreDetail += MainWindow_OnSignIn;
            signInProxy.OnSendScoreQuery += MainWindow_ScoreQuery;

            // 弹幕路由
            InitHandlerRouteEvent();
            // 界面
            InitNotifyIcon();
            // 硬件加速
            SpeadHardware();
            // 任务栏隐藏/显示
            RefreshShowInTaskbar();
            // 刷新说话热键
            InitSpeakHotKeyUpdated();
            // 显示OBS插件
            obsInfo = new AppBLL.NotifierNativeWindow();
            AppBLL.RefreshOBSInfo(obsInfo);
            // 服务监听线程
            StartServiceUpdateMonitorThread();
            // 知乎
            ZhihuProcess();
        }

        ~MainWindow()
        {
        }

        /// <summary>
        /// Acts only when the platform id equals "Zhihu" (exact, case-sensitive Equals). It shows
        /// the platform login panel and asks the client proxy to check cookies, sending the room
        /// name as the "token" parameter and SetRoomMannagerName as the callback. Other platforms
        /// do nothing here.
        /// </summary>
        private void ZhihuProcess()
        {
            if (room.PlatformId.Equals("Zhihu"))
            {
                PlatformLoginPanel.Visibility = Visibility.Visible;

                Dictionary<string, string> paramsDic = new Dictionary<string, string>();
                paramsDic.Add("token", room.RoomName);
                clientProxy.CheckCookies(paramsDic, SetRoomMannagerName);
            }
        }

        #region 弹幕路由
        /// <summary>
        /// Subscribes to the location-changed events of the desktop list and tycoon handlers, so a
        /// new window position reported by either handler updates the matching tab or the saved
        /// settings. Events with null args are ignored.
        /// </summary>
        private void InitHandlerRouteEvent()
        {
            deskdalneLorListHandler.OnDanmuListWindowLocationChanged += (o, e) =>
            {
                if (e != null)
                {
                    RefreshDesktopListWindowLocationText(e.guid, e.left, e.top);
                }
            };

            tycoonDanmuHandler.OnTycoonDanmuWindowLocationChanged += (o, e) =>
            {
                if (e != null)
                {
                    RefreshTycoonListWindowLocationText(e.guid, e.left, e.top);
                }
            };
        }

        /// <summary>
        /// 刷新桌面弹幕列表窗体的位置信息
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        private void RefreshDesktopListWindowLocationText(string guid, double left, double top)
        {
            // count holds the number of open tab controls whose tabItemGuid matches. If none
            // matches, the position is written into the stored desktop list settings instead of a
            // text box.
            int count = 0;
            foreach (TabItem ti in DeskdalneLorListTab.Items)
            {
                object header = ti.Content;
                // Tabs whose content is not a TabItemControl are skipped and never add to count.
                if (header is TabItemControl)
                {
                    TabItemControl tic = header as TabItemControl;
                    if (tic.tabItemGuid.Equals(guid))
                    {
                        tic.DanmuListPositionLeftTextBox.Text = left.ToString();
                        tic.DanmuListPositionTopTextBox.Text = top.ToString();
                        count++;
                    }
                }
            }
            // Each matching tab shows the raw double values. Only when no tab matched does the
            // code fall through to the saved configuration.
            if (count == 0)
            {
                // 修改默认配置
                if (settings == null) return;
                var dm = settings.desktopSetting.desktopListSetting;
                // Returns without saving when there are no settings, no desktop list, or an empty
                // list.
                if (dm == null || dm.list == null || dm.list.Count == 0) return;

                for (int i = 0; i < dm.list.Count; i++)
                {
                    if (dm.list[i].Guid.Equals(guid))
                    {
                        // Convert.ToInt32 rounds a double to the nearest integer, with ties going
                        // to the even number. So left 120.6 is stored as 121 and 120.5 as 120,
                        // while the text boxes above show the unrounded value.
                        dm.list[i].StyleSetting.Left = Convert.ToInt32(left);
                        dm.list[i].StyleSetting.Top = Convert.ToInt32(top);
                        // Saves the whole list as JSON at the first guid match and then stops, so
                        // any later entry with the same guid is left unchanged.
                        settings.SaveDesktopList(dm.ToJson());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新财神爷窗体的位置信息
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        private void RefreshTycoonListWindowLocationText(string guid, double left, double top)
        {
            // The tycoon tab is taken as the second item of DeskdalneLorListTab. When its content
            // exists, only the text boxes change; otherwise the stored tycoon style is updated and
            // saved.
            TabItem ti = DeskdalneLorListTab.Items[1] as TabItem;
            if (ti.Content != null)
            {
                TycoonTabItem ttbi = ti.Content as TycoonTabItem;
                ttbi.DanmuListPositionLeftTextBox.Text = left.ToString();
                ttbi.DanmuListPositionTopTextBox.Text = top.ToString();
            }
            else
            {
                //更新财神爷配置表
                if (settings.tycoonSetting != null && settings.tycoonSetting.tycoonSetting != null)
                {
                    settings.tycoonSetting.tycoonSetting.StyleSetting.Left = Convert.ToInt32(left);
                    settings.tycoonSetting.tycoonSetting.StyleSetting.Top = Convert.ToInt32(top);
                    // Saves only the tycoon style object as JSON, through its own save call,
                    // separately from the desktop list.
                    settings.SaveTycoonContent(settings.tycoonSetting.tycoonSetting.ToJson());
                }
            }

        }
        #endregion

        /// <summary>
        /// 收到截图相应
        /// </summary>
        /// <param name="e"></param>
        private void MainWindow_OnCaptureResp(object sender, CaptureRespEventArgs e)
        {
            // Capture responses go only to the full-screen handler. Null args are dropped, and
            // nothing happens if that handler is missing.
            if (e == null) return;
            if (fullScreenDanmuListHandler != null)
            {
                fullScreenDanmuListHandler.OnCatureRespReceive(e);
            }
        }

        #region 签到打赏
        /// <summary>
        /// Turns a sign-in score result into a SignIn ShowItem whose signInMessage shows the points
        /// gained (Consume) and the balance (TotalScore). Returns without pushing anything when the
        /// item, its response, its danmu or the score account is missing.
        /// </summary>
        private void MainWindow_OnSignIn(SignInItem signInItem)
        {
            if (signInItem == null) return;
            if (signInItem.SignInResponse == null || signInItem.SignInDanmu == null) return;

            if (signInItem.SignInResponse.ScoreAccount == null) return; // 没有积分账号信息都没返回

            UserDanmu signInDanmu = signInItem.SignInDanmu;
            if (signInDanmu == null) return;

            ShowItem ti = new ShowItem(signInDanmu);
            ti.type = ShowItem.Type.SignIn;
            var str = Encrypt.TEXT("签到获得{0}分，积分余额{1}分");
            decimal getSignNum = signInItem.SignInResponse.ScoreAccount.Consume;
            // TotalScore is read through .Value, so it must hold a value whenever ScoreAccount is
            // present. Example: Consume 5 and TotalScore 120 fill the two template slots with 5
            // and 120.
            decimal totalSignNum = signInItem.SignInResponse.ScoreAccount.TotalScore.Value;
            ti.signInMessage = string.Format(str, getSignNum, totalSignNum);

            // Uses the same lock as the distribution loop's Pull, so a push never interleaves with
            // a pull.
            lock (danmuPool)
            {
                danmuPool.Push(ti);
            }
        }

        /// <summary>
        /// 签到回复
        /// </summary>
        /// <param name="item"></param>
        private void MainWindow_ScoreQuery(SignInItem item)
        {
            // Pushes only sign-in replies. The danmu must be a SignInChatMessage, and its Text
            // becomes the item's message. Unlike MainWindow_OnSignIn, no signInMessage is set
            // here.
            if (item == null || item.SignInDanmu == null) return;

            UserDanmu danmu = item.SignInDanmu;
            if (danmu == null) return;

            ShowItem tico = new ShowItem(danmu);         // 构建一个子弹幕项
            var reply = tico.danmu as SignInChatMessage; // 获取签到的模型
            if (reply == null) return;                   // 如果不属于回复，则返回
            tico.message = reply.Text;                   // 设置签到专有消息
            tico.type = ShowItem.Type.SignIn;            // 弹幕类型

            lock (danmuPool)
            {
                danmuPool.Push(tico);
            }
        }
        #endregion

        /// <summary>
        /// 收到错误信息
        /// </summary>
        /// <param name="e"></param>
        private void MainWindow_OnError(object sender, StringMessageEventArgs e)
        {
            // Drops errors while paused or when the message is blank. Otherwise it pushes an Error
            // item and refreshes the connect button state after the pool lock has been released.
            if (e == null) return;
            if (isPause) return;
            string message = e.message;
            if (!string.IsNullOrWhiteSpace(message))
            {
                lock (danmuPool)
                {
                    danmuPool.Push(new ShowItem(message, ShowItem.Type.Error));
                }
                SetConnectButtonState();
            }
        }

        /// <summary>
        /// 收到操作相应
        /// </summary>
        /// <param name="e"></param>
        private void MainWindow_OnReport(object sender, StringMessageEventArgs e)
        {
            // Uses the same filtering as MainWindow_OnError but pushes a Report item and does not
            // change the connect button.
            if (e == null) return;
            if (isPause) return;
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
        /// 收到弹幕命令
        /// </summary>
        /// <param name="e"></param>
        private void MainWindow_OnMessage(object sender, DanmuMessageEventArgs e)
        {
            // Ignores the batch when it is null or empty, or while the window is paused. Each
            // UserDanmu becomes a ShowItem built from the danmu, each NoticeMessage becomes a
            // Notice item from its Content, and any other Danmu type leaves item null and is
            // skipped.
            if (e == null || e.danmus == null || e.danmus.Count == 0) return;
            if (isPause) return;

            foreach (Danmu danmu in e.danmus)
            {
                ShowItem item = null;
                if (danmu is UserDanmu)
                {
                    item = new ShowItem(danmu as UserDanmu);
                }
                else if (danmu is NoticeMessage) //系统公告
                {
                    string message = (danmu as NoticeMessage).Content;
                    Console.WriteLine("----------系统消息：" + message);
                    item = new ShowItem(message, ShowItem.Type.Notice);
                }
                // The lock is taken once per danmu, so the distribution loop can pull between
                // items of the same incoming batch.
                lock (danmuPool)
                {
                    if (item != null)
                        danmuPool.Push(item);
                }
            }
        }

        /// <summary>
        /// 开始弹幕分发
        /// </summary>
        private void StartDanmuDistribute()
        {
            // Runs OnDanmuDistribute on the BackgroundWorker's thread-pool thread. No completion
            // handler is attached, and the loop ends only when isStopDistribute becomes true. Each
            // call starts one more loop draining the same pool.
            BackgroundWorker backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (o, e) => { OnDanmuDistribute(); };
            // 启动Worker的RunWorkerAsync方法
            backgroundWorker.RunWorkerAsync();
        }


        /// <summary>
        /// 分发弹幕消息
        /// </summary>
        private void OnDanmuDistribute()
        {
            // Runs until isStopDistribute is set. Each pass drains the whole pool, drops
            // blacklisted items, hands the batch to every distributor in the listed order, then
            // sleeps 50 ms. The try wraps one pass, so an exception from any distributor is
            // logged, the rest of that batch is dropped and the next pass goes on.
            while (!isStopDistribute)
            {
                try
                {
                    List<ShowItem> danmus = new List<ShowItem>();
                    // The count is checked outside the lock and each Pull takes the lock
                    // separately, so items pushed while the pool is being drained end up in this
                    // same batch. A Pull that returns nothing is covered by the null check below.
                    while (danmuPool.Count != 0)
                    {
                        ShowItem ti = null;
                        lock (danmuPool) //锁住谓之原子操作 ,防止在执行过程中被打断 ,这里获取弹幕不能掉
                        {
                            ti = danmuPool.Pull();  // 取走
                        }
                        if (ti != null)
                        {
                            // Blacklisted items are removed here, once, before any distributor
                            // sees the batch.
                            if (!MainViewBLL.IsInBlacklist(ti))
                            {
                                danmus.Add(ti);
                            }
                        }
                    }
                    if (danmus.Count != 0)
                    {
                        // Every distributor gets the same list object. The distributors shown here
                        // copy the items they keep into their own new list rather than changing
                        // danmus.
                        TycoonDanmuListDistribute(danmus);
                        DeskdalneLorListDistribute(danmus);
                        OBSDanmuListDistribute(danmus);
                        FullScreenDanmuListDistribute(danmus);
                        VoiceDanmuListDistribute(danmus);
                        SpeakDanmuListDistribute(danmus);
                        SignDanmuListDistribute(danmus);
                        RecordLogDistribute(danmus);

                        // 清理完了
                        for (int i = 0; i < danmus.Count; i++)
                            danmus[i] = null;
                        // Runs only after every distributor has returned, so the slots are cleared
                        // once all of them have used the batch.
                        danmus.RemoveRange(0, danmus.Count);
                        danmus = null;
                    }
                }
                catch (Exception e)
                {
                    // Only the exception message goes to the log. The stack trace is written only
                    // to the console.
                    CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.ERROR);
                    Console.WriteLine("--------------OnDanmuDistribute:" + e.StackTrace);
                }
                // The sleep also runs after an exception, so a pass that keeps failing repeats at
                // most about 20 times a second (1000 ms / 50 ms).
                System.Threading.Thread.Sleep(50);
            }

        }


        /// <summary>
        /// 分发财神爷弹幕
        /// </summary>
        /// <param name="danmuList"></param>
        private void TycoonDanmuListDistribute(List<ShowItem> danmuList)
        {
            // Keeps every non-chat item, and every chat item except the sign-in query text while
            // both sign-in query mode and sign-in are on. Example: with both flags true and a chat
            // whose Text equals FindSignInQueryDanmu(), !true || !true || !true is false and the
            // chat is dropped. Turning either flag off keeps it.
            List<ShowItem> temp = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    // 签到查询模式的时候，弹幕将无法显示
                    ChatMessage chat = item.danmu as ChatMessage;
                    // The three sign-in settings are read again for every chat item in the batch.
                    bool isSignInQueryFlag = settings.FindSignInQueryFlag();
                    bool isSignInFlag = settings.FindSignInFlag();
                    string signInQueryDanmu = settings.FindSignInQueryDanmu();

                    // Relies on every Chat-typed item carrying a ChatMessage with non-null Text.
                    // The comparison is exact and case-sensitive.
                    if (!isSignInQueryFlag || !isSignInFlag || !chat.Text.Equals(signInQueryDanmu))
                    {
                        temp.Add(item);
                    }
                }
                else
                {
                    temp.Add(item);
                }
            }

            if (tycoonDanmuHandler != null)
            {
                // The handler is called even when temp is empty. It receives the filtered copy
                // together with the tycoon style settings as they stand when the batch is
                // dispatched.
                tycoonDanmuHandler.OnDanmuListReceive(
                    new TycoonDanmuMessageEventArgs(temp, settings.tycoonSetting.tycoonSetting)
                    );
            }
        }

        /// <summary>
        /// 分发桌面弹幕
        /// </summary>
        /// <param name="danmuList"></param>
        private void DeskdalneLorListDistribute(List<ShowItem> danmuList)
        {
            // Applies the same sign-in query filter as the tycoon distributor, then passes the
            // copy to the desktop handler with the desktop list settings.
            List<ShowItem> temp = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    // 签到查询模式的时候，弹幕将无法显示
                    ChatMessage chat = item.danmu as ChatMessage;
                    bool isSignInQueryFlag = settings.FindSignInQueryFlag();
                    bool isSignInFlag = settings.FindSignInFlag();
                    string signInQueryDanmu = settings.FindSignInQueryDanmu();

                    if (!isSignInQueryFlag || !isSignInFlag || !chat.Text.Equals(signInQueryDanmu))
                    {
                        temp.Add(item);
                    }
                }
                else
                {
                    temp.Add(item);
                }
            }

            if (deskdalneLorListHandler != null)
            {
                deskdalneLorListHandler.OnDanmuListReceive(
                    new DeskdalneLorMessageEventArgs(temp, settings.desktopSetting.desktopListSetting)
                    );
            }
        }

        /// <summary>
        /// 分发OBS弹幕
        /// </summary>
        /// <param name="danmuList"></param>
        private void OBSDanmuListDistribute(List<ShowItem> danmuList)
        {
            // Applies the same sign-in query filter, then passes the copy to the OBS handler with
            // the OBS list settings.
            List<ShowItem> temp = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    // 签到查询模式的时候，弹幕将无法显示
                    ChatMessage chat = item.danmu as ChatMessage;
                    bool isSignInQueryFlag = settings.FindSignInQueryFlag();
                    bool isSignInFlag = settings.FindSignInFlag();
                    string signInQueryDanmu = settings.FindSignInQueryDanmu();

                    if (!isSignInQueryFlag || !isSignInFlag || !chat.Text.Equals(signInQueryDanmu))
                    {
                        temp.Add(item);
                    }
                }
                else
                {
                    temp.Add(item);
                }
            }

            if (obsDanmuListHandler != null)
            {
                obsDanmuListHandler.OnDanmuListReceive(
                    new OBSDanmuMessageEventArgs(temp, settings.obsSetting.obsListSetting)
                    );
            }
        }


        /// <summary>
        /// 分发全屏弹幕
        /// </summary>
        /// <param name="danmuList"></param>
        private void FullScreenDanmuListDistribute(List<ShowItem> danmuList)
        {
            // Applies the same sign-in query filter, then passes the copy to the full-screen
            // handler with the full-screen list settings.
            List<ShowItem> temp = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    // 签到查询模式的时候，弹幕将无法显示
                    ChatMessage chat = item.danmu as ChatMessage;
                    bool isSignInQueryFlag = settings.FindSignInQueryFlag();
                    bool isSignInFlag = settings.FindSignInFlag();
                    string signInQueryDanmu = settings.FindSignInQueryDanmu();

                    if (!isSignInQueryFlag || !isSignInFlag || !chat.Text.Equals(signInQueryDanmu))
                    {
                        temp.Add(item);
                    }
                }
                else
                {
                    temp.Add(item);
                }
            }

            if (fullScreenDanmuListHandler != null)
            {
                fullScreenDanmuListHandler.OnDanmuListReceive(
                    new FullScreenDanmuMessageEventArgs(temp, settings.fullScreenSetting.fullScreenListSetting)
                    );
            }
        }

        /// <summary>
        /// 分发语音弹幕
        /// </summary>
        /// <param name="danmuList"></param>
        private void VoiceDanmuListDistribute(List<ShowItem> danmuList)
        {
            // Decides for each item whether the voice handler should read it aloud. Chat, gift,
            // join and follow items each need their menu and enable flags, then must pass VIP,
            // role, level and type-specific checks. System, Error, Warning and Notice items need
            // only the notice flags.
            List<ShowItem> temp = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chat = item.danmu as ChatMessage;
                    if (settings.FindReadDanmuMenu() &&
                        settings.FindReadDanmuEnable())
                    {
                        // shouldRead starts true and every active filter can only set it to false.
                        // The filters therefore combine as AND, and their order does not change
                        // the result.
                        bool shouldRead = true;

                        // 签到查询模式的时候，弹幕将无法显示
                        bool isSignInQueryFlag = settings.FindSignInQueryFlag();
                        bool isSignInFlag = settings.FindSignInFlag();
                        string signInQueryDanmu = settings.FindSignInQueryDanmu();
                        if (isSignInQueryFlag && isSignInFlag && chat.Text.Equals(signInQueryDanmu))
                        {
                            shouldRead = false;
                        }

                        // 读取弹幕VIP
                        if (settings.FindReadDanmuVip() && !MainViewBLL.IsInViplist(chat))
                        {
                            shouldRead = false;
                        }

                        // 读取弹幕角色
                        if (settings.FindReadDanmuRole())
                        {
                            // With the role filter on, a sender whose role has its own setting
                            // turned on is not read. Example: with only the anchor setting true,
                            // the anchor's chats are skipped while audience chats still pass.
                            UserRole role = (chat as UserDanmu).FromUser.Role;
                            if (settings.FindReadDanmuAnchor() &&
                                role.Equals(UserRole.Anchor))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadDanmuRoomManager() &&
                                role.Equals(UserRole.RoomManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadDanmuSuperManager() &&
                                role.Equals(UserRole.SuperManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadDanmuAudience() &&
                                role.Equals(UserRole.Audience))
                            {
                                shouldRead = false;
                            }
                        }
                        // 读取弹幕等级
                        if (settings.FindReadDanmuMinLevel())
                        {
                            // The level list is deserialized from the settings string for each
                            // chat, and GradeBLL.GetGrade takes a threshold from it using
                            // clientProxy. Example: with threshold 10, a sender at level 8 is not
                            // read, while level 10 passes because the test is strictly below.
                            var list = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindReadDanmuLevel());
                            if ((chat as UserDanmu).FromUser.Grade != null)
                            {
                                if ((chat as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(list, clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }
                            else //为null的时候，如果开启功能就取全平台最低Level
                            {
                                // A sender with no grade is dropped only when the configured
                                // threshold is above the lowest grade from GetMinGrade. A
                                // threshold equal to that minimum lets the item through.
                                if (GradeBLL.GetGrade(list, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }


                        }
                        // 读取弹幕屏蔽
                        if (settings.FindReadDanmuShield() &&
                            ShieldBLL.IsShield(chat.Text, settings.FindReadDanmuShieldWords()))
                        {
                            // ShieldBLL.IsShield checks the chat text against the stored shield
                            // words, and a match stops the chat from being read.
                            shouldRead = false;
                        }
                        if (shouldRead)
                        {
                            temp.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Gift)
                {
                    // Relies on a Gift-typed item carrying a SendGiftMessage, because IsFree,
                    // GiftId, Combo and HitTotal are read from send without a null check.
                    SendGiftMessage send = item.danmu as SendGiftMessage;
                    if (settings.FindReadGiftMenu() &&
                        settings.FindReadGiftEnable())
                    {
                        bool shouldRead = true;
                        // 读取礼物VIP
                        if (settings.FindReadGiftVip() && !MainViewBLL.IsInViplist(send))
                        {
                            shouldRead = false;
                        }
                        // 读取礼物免费
                        if (!settings.FindReadGiftFree() && send.IsFree)
                        {
                            // Free gifts are read only when the free-gift setting is on. Paid
                            // gifts are not affected by this check.
                            shouldRead = false;
                        }
                        // 读取礼物付费
                        if (settings.FindReadGiftPay())
                        {
                            // A paid gift is read only if its combo value or its actual-count
                            // value reaches the configured amount. Example: threshold 10 and price
                            // 2 with Combo 3 and ActualCount 4 give 6 and 8, both below 10, so the
                            // gift is skipped. ActualCount 5 gives 10, which is not below, so it
                            // stays.
                            double value = settings.FindReadGiftValue();
                            if (!send.IsFree) // 收费礼物
                            {
                                // When the gift id is unknown or the gift has no prices, the value
                                // check is skipped and the gift stays readable.
                                Gift gift = GiftBLL.GetGiftById(send.GiftId);
                                if (gift != null && gift.Prices != null)
                                {
                                    // Only the price whose currency name matches the client's
                                    // default currency is used. With no match, money stays 0, so
                                    // any positive threshold skips the gift.
                                    string currentName = ClientProxy.Instance().DefaultCurrency.Name;
                                    decimal money = 0;
                                    foreach (Calabash.Platform.Model.Money m in gift.Prices)
                                    {
                                        if (m.Current.Name == currentName)
                                        {
                                            money = m.Value;
                                            break;
                                        }
                                    }
                                    if ((double)(send.Combo * money) < value &&
                                        (double)(send.ActualCount * money) < value)
                                    {
                                        shouldRead = false;
                                    }
                                }
                            }
                        }
                        // 读取礼物合并
                        bool isMerge = settings.FindReadGiftMerge();
                        // 读取礼物角色
                        if (settings.FindReadGiftRole())
                        {
                            // Same role rule as for chat, using the gift role settings.
                            UserRole role = (send as UserDanmu).FromUser.Role;
                            if (settings.FindReadGiftAnchor() &&
                                role.Equals(UserRole.Anchor))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadGiftRoomManager() &&
                                role.Equals(UserRole.RoomManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadGiftSuperManager() &&
                                role.Equals(UserRole.SuperManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadGiftAudience() &&
                                role.Equals(UserRole.Audience))
                            {
                                shouldRead = false;
                            }
                        }
                        // 读取礼物等级
                        if (settings.FindReadGiftMinLevel())
                        {
                            // Same level rule as for chat, using the gift level list.
                            var list = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindReadGiftLevel());
                            if ((send as UserDanmu).FromUser.Grade != null)
                            {
                                if ((send as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(list, clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }
                            else //为null的时候，如果开启功能就取全平台最低Level
                            {
                                if (GradeBLL.GetGrade(list, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }

                        }
                        // 读取礼物合并
                        // With merge on only the combo total (HitTotal) is read, with merge off only
                        // the single hits, so each gift is read once.
                        if (isMerge && !send.HitTotal)
                        {
                            shouldRead = false;
                        }
                        else if (!isMerge && send.HitTotal)
                        {
                            shouldRead = false;
                        }

                        if (shouldRead)
                        {
                            temp.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Join)
                {
                    // Join items follow the chat pattern: VIP, role and level checks, with no
                    // shield or value checks.
                    JoinRoomMessage join = item.danmu as JoinRoomMessage;
                    if (settings.FindReadJoinMenu() &&
                        settings.FindReadJoinEnable())
                    {
                        bool shouldRead = true;
                        // 读取进入VIP
                        if (settings.FindReadJoinVip() && !MainViewBLL.IsInViplist(join))
                        {
                            shouldRead = false;
                        }
                        // 读取进入角色
                        if (settings.FindReadJoinRole())
                        {
                            UserRole role = (join as UserDanmu).FromUser.Role;
                            if (settings.FindReadJoinAnchor() &&
                                role.Equals(UserRole.Anchor))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadJoinRoomManager() &&
                                role.Equals(UserRole.RoomManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadJoinSuperManager() &&
                                role.Equals(UserRole.SuperManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadJoinAudience() &&
                                role.Equals(UserRole.Audience))
                            {
                                shouldRead = false;
                            }
                        }

                        // 读取进入等级
                        if (settings.FindReadJoinMinLevel() && !room.PlatformId.Equals("Chushou"))
                        {
                            // This level check is skipped entirely when the room's platform id is
                            // exactly "Chushou", so joins there pass whatever their level.
                            var list = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindReadJoinLevel());
                            if ((join as UserDanmu).FromUser.Grade != null)
                            {
                                if ((join as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(list, clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }
                            else //为null的时候，如果开启功能就取全平台最低Level
                            {
                                if (GradeBLL.GetGrade(list, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }

                        }
                        if (shouldRead)
                        {
                            temp.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Follow)
                {
                    // Follow items use the same VIP, role and level checks as joins, with their
                    // own follow settings and no platform exception.
                    FollowMessage follow = item.danmu as FollowMessage;
                    if (settings.FindReadFollowMenu() &&
                        settings.FindReadFollowEnable())
                    {
                        bool shouldRead = true;
                        // 读取关注VIP
                        if (settings.FindReadFollowVip() && !MainViewBLL.IsInViplist(follow))
                        {
                            shouldRead = false;
                        }
                        // 读取关注角色
                        if (settings.FindReadFollowRole())
                        {
                            UserRole role = (follow as UserDanmu).FromUser.Role;
                            if (settings.FindReadFollowAnchor() &&
                                role.Equals(UserRole.Anchor))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadFollowRoomManager() &&
                                role.Equals(UserRole.RoomManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadFollowSuperManager() &&
                                role.Equals(UserRole.SuperManager))
                            {
                                shouldRead = false;
                            }
                            if (settings.FindReadFollowAudience() &&
                                role.Equals(UserRole.Audience))
                            {
                                shouldRead = false;
                            }
                        }
                        // 读取关注等级
                        if (settings.FindReadFollowMinLevel())
                        {
                            var list = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindReadFollowLevel());
                            if ((follow as UserDanmu).FromUser.Grade != null)
                            {
                                if ((follow as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(list, clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }
                            else //为null的时候，如果开启功能就取全平台最低Level
                            {
                                if (GradeBLL.GetGrade(list, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                                {
                                    shouldRead = false;
                                }
                            }

                        }
                        if (shouldRead)
                        {
                            temp.Add(item);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.System ||
                         item.type == ShowItem.Type.Error ||
                         item.type == ShowItem.Type.Warning ||
                         item.type == ShowItem.Type.Notice)
                {
                    // These four types need only both notice settings, with no per-item checks.
                    // Report and SignIn items match none of the branches above, so they never
                    // reach the voice handler.
                    if (settings.FindReadNoticeMenu() &&
                        settings.FindReadNoticeEnable())
                    {
                        temp.Add(item);
                    }
                }
            }

            if (voiceDanmuListHandler != null)
            {
                // The voice handler is called even when temp is empty, and it receives the whole
                // read settings object along with the kept items.
                voiceDanmuListHandler.OnDanmuListReceive(
                    new ReadDanmuMessageEventArgs(temp, settings.readSetting)
                    );
            }
        }
    }
}
