/*
 * Shows a floating, always-on-top list window for one tycoon danmu list. Chat, gift, join, follow,
 * sign-in and notice events become styled TextBlock rows in DanmuContentPanel, with a top strip of
 * room, stream, PC and session figures and an optional bottom banner. AddToPanel is the entry
 * point for events: notice rows are built at once, and every other kind first fetches the sender's
 * tycoon detail on a background thread, then builds its row on the dispatcher through a
 * SetNew...Style method and AddTextBlockToPanel. Each row follows a per-type format token list
 * from TycoonSetting, and clicking a tycoon's row opens the shared card dialog beside the window.
 * Window_Loaded starts a one-second timer that raises the window above certain full-screen
 * foreground programs, while outside callers use the Bind... and Set...Info methods to apply
 * settings and push statistics.
 */
using Image = System.Windows.Controls.Image;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Calabash.Platform.Model;
using CalabashFont;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem;
using static DanmuPro.Model.TycoonSettingModel;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using Calabash.Business.Score.Model;
using Calabash.Dialog;
using CalabashTools.Login;
using WpfFontStyle = CalabashFont.WpfFont.WpfFontStyle;

namespace DanmuPro
{
    /// <summary>
    /// TycoonDanmuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonDanmuWindow : Window
    {
        #region 数据属性

        //当前窗体Guid
        string guid;
        //主窗体
        MainWindow mainWindow;
        //是否显示序号
        bool isShowIndex;
        //土豪硅谷数据代理
        TycoonProxy tycoonProxy;
        //土豪名片窗口
        DialogTycoonCard tycoonCardDialog;
        //右键菜单弹窗
        RightButtonWindow rightButtonWindow;
        //模态框管理类
        TycoonDialogManagerModel managerModel;
        //当前用户登录信息
        LoginProxy _loginProxy;

        //窗口位置变化事件
        internal event EventHandler<LocationMessageEventArgs> OnWindowLocationChanged;

        #endregion

        #region 基本功能

        /// <summary>
        /// 初始化窗口数据
        /// </summary>
        /// <param name="guid">窗口索引</param>
        /// <param name="mainWindow">主窗口</param>
        public TycoonDanmuWindow(string guid, MainWindow mainWindow, LoginProxy loginProxy)
        {
            // InitializeComponent must run before anything else, because every later step touches
            // XAML-named elements such as DanmuContentPanel, DanmuScrollViewer and TopBar, which
            // are null until it has run.
            InitializeComponent();
            //屏蔽alt+f4关闭程序
            WindowExtention.ShieldingAlt(this);
            this.mainWindow = mainWindow;
            // The window starts topmost. Timer_Tick only re-raises the window while Topmost is
            // still true, so this flag also gates the periodic push to the front later on.
            this.Topmost = true;
            // Kept out of the taskbar. The window can only be reached through itself, its
            // right-click menu and the main window's controls.
            this.ShowInTaskbar = false;
            // The guid identifies this list window. It is handed to the shared right-click menu
            // and sent with every location-changed event, so listeners can tell which list moved.
            this.guid = guid;
            this.isShowIndex = false;
            // The tycoon proxy, the dialog manager and the right-click menu all come from
            // Instance() accessors, so every list window works with the same proxy, the same card
            // dialog and the same menu object.
            this.tycoonProxy = TycoonProxy.Instance();
            managerModel = TycoonDialogManagerModel.Instance();
            tycoonCardDialog = managerModel.tycoonDialogCard;
            // The shared card dialog receives this window's login proxy. With several list
            // windows, the one constructed last sets the value the card dialog keeps.
            tycoonCardDialog.LoginProxy = loginProxy;
            rightButtonWindow = RightButtonWindow.Instance();
            // Starts from an empty list whatever the XAML holds, so the row count that
            // AddTextBlockToPanel uses for trimming begins at zero.
            this.DanmuContentPanel.Children.Clear();
            // Hooks drag and wheel handling on the scroll area before the window is first shown,
            // so the list area behaves like the rest of the window from the start.
            ScrollViewerAddEvent();
            // Stored for later use: rows pass it to the tycoon proxy when they fetch tycoon detail
            // and card data.
            this._loginProxy = loginProxy;
        }

        /// <summary>
        /// ScrollViewer滚动事件处理
        /// </summary>
        void ScrollViewerAddEvent()
        {
            // Pressing the left button anywhere over the list starts a window drag, so the list
            // area works as a drag handle like the rest of the window. The event is not marked
            // handled.
            DanmuScrollViewer.PreviewMouseLeftButtonDown += (sender, e) =>
            {
                try
                {
                    // OnDragWindow already catches and logs exceptions from DragMove. This outer
                    // catch covers anything thrown by the location-changed listeners that
                    // OnDragWindow calls in its finally block.
                    OnDragWindow();
                }
                catch (Exception ex) 
                {
                    CalabashTools.Log.Write(ex.Message,CalabashTools.Log.LogType.ERROR);
                }

            };

            // Wheel input over the list is swallowed by marking it handled, so the list never
            // scrolls by wheel and only moves through ScrollToEnd when rows are added.
            DanmuScrollViewer.PreviewMouseWheel += (sender, e) =>
            {
                try
                {
                    //土豪窗口由于超过屏幕宽度，导致鼠标滚轮拖动窗口（有伤风化）
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
                }
            };
        }

        /// <summary>
        /// 土豪窗口鼠标按下拖动处理
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same drag path as the scroll area, for presses on the rest of the window.
                OnDragWindow();
            }
            catch(Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 拖动窗口
        /// </summary>
        public void OnDragWindow()
        {
            try
            {
                // DragMove does not return until the mouse button is released. It throws when the
                // left button is not down at call time, and the catch below logs that.
                this.DragMove();
                // Returning from inside try still runs the finally block, so listeners get the
                // final Left and Top after every drag attempt, whether it succeeded or threw.
                return;
            }
            catch(Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
            finally
            {
                // This is the only place the location event is raised. WindowLeft and WindowTop
                // move the window without notifying any listener.
                if (OnWindowLocationChanged != null)
                {
                    var left = this.Left;
                    var top = this.Top;
                    // Left and Top are read after DragMove has finished, so the event carries the
                    // position where the window came to rest, together with this list's guid.
                    OnWindowLocationChanged.Invoke(this, new LocationMessageEventArgs(left, top, this.guid));
                }
            }
        }

        /// <summary>
        /// 土豪窗口右键菜单展示
        /// </summary>
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The menu window is shared by all list windows, so on every right click its handlers
            // are set up again for this window before it is shown.
            ResetRightButtonWindowHandler();
            // Tells the shared menu which list opened it.
            this.rightButtonWindow.guid = this.guid;

            // The mouse position is taken relative to the grid and converted to screen
            // coordinates, so the menu opens at the pointer.
            Point ps = Mouse.GetPosition(DanmuListWindowGrid);
            Point p = DanmuListWindowGrid.PointToScreen(ps);
            this.rightButtonWindow.Left = p.X;
            this.rightButtonWindow.Top = p.Y;
            // The menu is shown before SetWindowPos, because WindowInteropHelper only has a
            // non-zero handle once the window's native window exists.
            this.rightButtonWindow.Show();
            // Pushes the menu window to the front at the same spot. Left and Top are WPF
            // device-independent units, so PCInfoBLL converts them to pixels before the native
            // call.
            SetWindowPos(new WindowInteropHelper(this.rightButtonWindow).Handle, -1, (int)DanmuPro.BLL.PCInfoBLL.ConvertDPIToPixels(this.rightButtonWindow.Left), (int)DanmuPro.BLL.PCInfoBLL.ConvertDPIToPixels(this.rightButtonWindow.Top), 0, 0, 0x0001 | 0x0040);
        }

        #endregion

        #region 初始化窗口数据

        /// <summary>
        /// 土豪窗口加载初始化
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: close-button wiring, placeholder statistics and the banner are set up
            // first, then the topmost timer starts, and last the card dialog is placed against the
            // window's current position.
            InitTopBar();
            InitTopInfo();
            InitBottomInfo();
            // SetWindowTopmost reads the native handle, which exists by the time Loaded fires.
            SetWindowTopmost();

            // Places the card dialog beside the window at its loaded position. GetNewTextBlock's
            // click handler places it again each time a card is opened.
            RefreshCardDialogPosition();
        }

        /// <summary>
        /// 初始化顶部操作栏功能
        /// </summary>
        private void InitTopBar()
        {
            //关闭列表
            this.TopBar.CancelButton.Click += new RoutedEventHandler((o, args) =>
            {
                // Looks for the main window's summary control that belongs to this list by
                // comparing its guid with TopBar.ListGuid, which BindIsRoomInfoStyle sets from the
                // settings.
                foreach (UIElement element in this.mainWindow.SummaryPanel.Children)
                {
                    TycoonSummaryControl downerGuard = element as TycoonSummaryControl;
                    if (downerGuard != null && downerGuard.guid.Equals(TopBar.ListGuid))
                    {
                        // Calls the summary control's button handler as if its start button had
                        // been clicked, with null event args, so the list is switched off through
                        // the same path the main window uses.
                        downerGuard.Button_Click(downerGuard.StartButton, null);
                        int startCount = 0;
                        // A failed parse leaves startCount at 0, so the shown count becomes -1.
                        // With the text "3" it becomes "2".
                        int.TryParse(mainWindow.StartListCount.Text, out startCount);
                        mainWindow.StartListCount.Text = (startCount - 1).ToString();
                        // Hides instead of closing, so this window object remains. ClearDanmuList
                        // then removes the rows on a later dispatcher pass.
                        this.Hide();
                        this.ClearDanmuList();
                        // Stops at the first matching control. If no summary control matches,
                        // nothing happens and the window stays visible.
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// 获取土豪硅谷，房间数据
        /// </summary>
        private void InitTopInfo()
        {
            // Every RoomInfoGrid child is cast to TextBlock without a check, so the grid is
            // expected to hold only TextBlocks. Each one shows a placeholder until SetRoomInfo
            // writes real values.
            foreach (var item in RoomInfoGrid.Children)
            {
                (item as TextBlock).Text = Encrypt.TEXT("获取中");
            }
        }

        /// <summary>
        /// 获取广告土豪硅谷
        /// </summary>
        private void InitBottomInfo()
        {
            try
            {
                // Reads the banner entry stored under a fixed key in the proxy's banner table. Any
                // exception, such as a missing key or bad JSON, goes to the empty catch below,
                // which leaves the bottom area as the XAML set it.
                string banner = this.tycoonProxy.tycoonBannerData[1007];
                if (string.IsNullOrEmpty(banner))
                {
                    // With no banner text, both the bottom border and the panel are collapsed, so
                    // they take no space and the list can use the height.
                    BottomBorder.Visibility = Visibility.Collapsed;
                    BottomPanel.Visibility = Visibility.Collapsed;
                    return;
                }
                // The banner entry is a JSON string deserialized into BannerAdvlistModel. A null
                // model or empty Text hides the bottom area in the same way as a missing entry.
                BannerAdvlistModel model = SerializeJson<BannerAdvlistModel>.Instance(banner);
                if (model == null || string.IsNullOrEmpty(model.Text))
                {
                    BottomBorder.Visibility = Visibility.Collapsed;
                    BottomPanel.Visibility = Visibility.Collapsed;
                    return;
                }
                // Both parts are made visible only once there is text to show.
                BottomBorder.Visibility = Visibility.Visible;
                BottomPanel.Visibility = Visibility.Visible;
                BannerTextBlock.Text = model.Text;
                // Clicking the banner text opens the model's Herf link in the default browser. The
                // lambda captures this model, so the link is the one read during load.
                BannerTextBlock.MouseLeftButtonDown += (o, e) =>
                {
                    Network.OpenSiteByDefaultBrowser(model.Herf);
                };

            }
            catch { }

        }
        #endregion

        #region 土豪名片位置

        /// <summary>
        /// 修正土豪名片框位置
        /// </summary>
        private void RefreshCardDialogPosition()
        {
            // minX starts at 0, so it only moves for screens placed left of the primary one. With
            // a screen whose working area starts at -1920, minX becomes -1920.
            double minX = 0;
            double maxX = 0;
            // Scans every screen's working area, in Windows Forms pixel coordinates, to find the
            // leftmost usable edge across all monitors.
            foreach (var item in System.Windows.Forms.Screen.AllScreens)
            {
                if (item.WorkingArea.X < minX)
                {
                    minX = item.WorkingArea.X;
                }
                if (item.WorkingArea.X + item.WorkingArea.Width > maxX)
                {
                    maxX = item.WorkingArea.X + item.WorkingArea.Width;
                }
            }

            // Uses the card's current Width. GetNewTextBlock's click handler calls UpdateLayout on
            // the card before it calls this method.
            var card_Width = this.tycoonCardDialog.Width;

            // Prefers placing the card to the left. With Left 500, minX 0 and a card width of 300,
            // 500 - 0 > 300, so the card's Left becomes 500 - 300 = 200.
            if (this.Left - minX > card_Width)
            {
                this.tycoonCardDialog.Left = this.Left - card_Width;
            }
            else
            {
                // If there is no room on the left, the card goes against the right edge. With Left
                // 100 and a card width of 300, the card's Left becomes 100 + this.Width.
                this.tycoonCardDialog.Left = this.Left + this.Width;
            }
            // Vertically the card always sits 50 units below the window's top edge.
            this.tycoonCardDialog.Top = this.Top + 50;
        }

        #endregion

        #region 右键菜单

        /// <summary>
        /// 重置右键菜单功能
        /// </summary>
        private void ResetRightButtonWindowHandler()
        {
            // RevertHandler runs on the shared menu, and then this window subscribes its seven
            // handlers. This happens on every right click, so a menu opened from one list window
            // calls that window's handlers.
            rightButtonWindow.RevertHandler();
            rightButtonWindow.OnOpenClick += RightButtonWindow_OnOpenClick;
            rightButtonWindow.OnCheckClick += RightButtonWindow_OnCheckClick;
            rightButtonWindow.OnReconnectClick += RightButtonWindow_OnReconnectClick;
            rightButtonWindow.OnThroughClick += RightButtonWindow_OnThroughClick;
            rightButtonWindow.OnPauseClick += RightButtonWindow_OnPauseClick;
            rightButtonWindow.OnCloseClick += RightButtonWindow_OnCloseClick;
            rightButtonWindow.OnExitClick += RightButtonWindow_OnExitClick;
        }

        private void RightButtonWindow_OnOpenClick()
        {
            // Brings the main window to the front.
            this.mainWindow.TopmostWindow();
        }

        private void RightButtonWindow_OnCheckClick()
        {
            // Starts an update check started by the user, through the main window.
            mainWindow.CheckUpdateArtificial();
        }

        private void RightButtonWindow_OnReconnectClick()
        {
            // Asks the main window to reconnect.
            this.mainWindow.ReConnect();
        }

        private void RightButtonWindow_OnThroughClick()
        {
            // Reads the settings cache for settings.ini. The tycoon style section holds the
            // mouse-through and topmost switches that this toggle reads and writes.
            Settings SettingCache = Settings.Instance("settings.ini");
            bool isMousePenet = SettingCache.tycoonSetting.tycoonSetting.StyleSetting.IsMousePenet;
            bool isTop = SettingCache.tycoonSetting.tycoonSetting.StyleSetting.IsTop;
            // Turning mouse-through off needs no confirmation. Turning it on asks a question first
            // and keeps whatever result the callback sets.
            if (isMousePenet)
            {
                isMousePenet = false;
            }
            else
            {
                DialogBLL.Question("土豪列表不建议开启鼠标穿透功能，确定要开启此功能吗？", "提示", "确认打开", "我再想想", r =>
                {
                    // Only an OK answer enables mouse-through. Any other result leaves it false.
                    isMousePenet = r == Calabash.Dialog.DialogResult.OK;
                });
            }
            // The value decided above is written back to the tycoon settings and saved as JSON,
            // and only then applied to the window.
            SettingCache.tycoonSetting.tycoonSetting.StyleSetting.IsMousePenet = isMousePenet;
            SettingCache.SaveTycoonContent(SettingCache.tycoonSetting.tycoonSetting.ToJson());
            // Applies the new state. The stored topmost flag only matters when mouse-through is
            // off, since mouse-through forces the window topmost.
            WindowMouseThrough(isMousePenet, isTop);
            // Updates the settings checkbox in the main window. Only the first tab whose content
            // is a TycoonTabItem gets the new value, and the loop stops there.
            foreach (object item in this.mainWindow.DeskdalneLorListTab.Items)
            {
                TabItem tab = item as TabItem;
                if (tab == null)
                {
                    continue;
                }
                TycoonTabItem content = tab.Content as TycoonTabItem;
                if (content != null)
                {
                    content.DanmuListMouseThroughCheckBox.IsChecked = isMousePenet;
                    break;
                }
            }
        }

        private void RightButtonWindow_OnPauseClick()
        {
            // The menu label also holds the pause state: when it shows the pause text it switches
            // to the resume text, and any other text switches it back. The main window's Pause
            // runs in both cases.
            if (rightButtonWindow.PauseTextBlock.Text.Equals(Encrypt.TEXT("暂停弹幕")))
            {
                rightButtonWindow.PauseTextBlock.Text = Encrypt.TEXT("继续弹幕");
            }
            else
            {
                rightButtonWindow.PauseTextBlock.Text = Encrypt.TEXT("暂停弹幕");
            }
            // Pausing is handled by the main window, not by this list.
            this.mainWindow.Pause();
        }

        private void RightButtonWindow_OnCloseClick()
        {
            // Same steps as the top bar close button: switch off the matching summary control,
            // count the started lists down by one, hide this window and clear its rows.
            foreach (UIElement element in this.mainWindow.SummaryPanel.Children)
            {
                TycoonSummaryControl downerGuard = element as TycoonSummaryControl;
                if (downerGuard != null && downerGuard.guid.Equals(TopBar.ListGuid))
                {
                    downerGuard.Button_Click(downerGuard.StartButton, null);
                    int startCount = 0;
                    int.TryParse(mainWindow.StartListCount.Text, out startCount);
                    // Counts down by one per close, so the text "1" becomes "0". Non-numeric text
                    // becomes "-1".
                    mainWindow.StartListCount.Text = (startCount - 1).ToString();
                    this.Hide();
                    this.ClearDanmuList();
                    break;
                }
            }
        }

        private void RightButtonWindow_OnExitClick()
        {
            // Exits the whole program through the main window, not only this list.
            this.mainWindow.ExitSystem();
        }

        #endregion

        #region 窗口置顶相关属性与方法

        /// <summary>
        /// Win32 imports used by the topmost timer: the foreground window, the desktop and shell
        /// windows, a window's rectangle and the process that owns a window.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();//当前可见窗口处理进程句柄
        [DllImport("user32.dll")]
        static extern IntPtr GetDesktopWindow();//桌面窗口句柄
        [DllImport("user32.dll")]
        static extern IntPtr GetShellWindow();//任务栏窗口处理进程句柄

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowRect(IntPtr hwnd, out RECT rc);//获取某一窗口尺寸
        /// <summary>
        /// Sequential layout matches the four-int rectangle that GetWindowRect writes, field for
        /// field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            /// <summary>
            /// Window edges in pixels: width is Right - Left and height is Bottom - Top.
            /// </summary>
            public int Left, Top, Right, Bottom;
        }

        /// <summary>
        /// Writes the owning process id into lProcessId. The window handle is passed as an int.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(int hwnd, ref int lProcessId);
        /// <summary>
        /// Used both to bring the right-click menu to the front and to re-raise this window.
        /// Coordinates are in pixels, not WPF units.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int Width, int Height, int flags);

        /// <summary>
        /// Static, so all list windows share it. It is refreshed on every full-screen check.
        /// </summary>
        static IntPtr desktopHandle = IntPtr.Zero;//桌面窗口句柄

        /// <summary>
        /// Static as well, and refreshed together with the desktop handle.
        /// </summary>
        static IntPtr shellHandle = IntPtr.Zero;//任务栏窗口处理进程句柄

        /// <summary>
        /// Each window gets its own timer, created in SetWindowTopmost.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer = null;
        /// <summary>
        /// This window's native handle, captured once when the timer starts and reused on every
        /// tick.
        /// </summary>
        IntPtr hWnd = IntPtr.Zero;

        /// <summary>
        /// A static switch shared by all list windows. Each window's SetWindowTopmost sets it to
        /// true, and Timer_Tick requires it before raising any window.
        /// </summary>
        static bool allowShowTop = true;
        /// <summary>
        /// A static result, overwritten by the latest tick of whichever list window ticked last.
        /// </summary>
        static bool isShowTop = false;//是否正在前台显示

        private void SetWindowTopmost()
        {
            // The handle is read once here. The window already has a native handle, because this
            // runs from Loaded.
            this.hWnd = new WindowInteropHelper(this).Handle;
            allowShowTop = true;
            // DispatcherTimer ticks on the UI thread, so Timer_Tick can read Topmost and IsVisible
            // and call SetWindowPos without marshaling.
            timer = new System.Windows.Threading.DispatcherTimer();
            // Checks once a second, so the window is back on top within a second after a listed
            // program covers it.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // All four must hold: the static allow flag, this window's own Topmost setting
            // (turned off by the user or forced on by mouse-through), the window being visible,
            // and a listed full-screen program in front.
            isShowTop = allowShowTop && this.Topmost && this.IsVisible && IsDanmulistTopExeRunning();
            // When all conditions hold, the window is pushed back to the front at its current
            // position. Left and Top are converted from WPF units to pixels for the native call.
            if (isShowTop)
            {
                SetWindowPos(hWnd, -1, (int)DanmuPro.BLL.PCInfoBLL.ConvertDPIToPixels(this.Left), (int)DanmuPro.BLL.PCInfoBLL.ConvertDPIToPixels(this.Top), 0, 0, 0x0001 | 0x0040);
            }
        }

        /// <summary>
        /// 检测某些特定exe是否处于前台运行且全屏
        /// </summary>
        /// <returns></returns>
        private static bool IsDanmulistTopExeRunning()
        {
            // Process names compared with the foreground process after trimming and lower-casing
            // both sides. They have no .exe suffix, since Process.ProcessName leaves the extension
            // off.
            string[] list = new string[]
            {
                Encrypt.TEXT("obs"), Encrypt.TEXT("obs32"), Encrypt.TEXT("obs64"), Encrypt.TEXT("pandatool"), Encrypt.TEXT("plulive"), Encrypt.TEXT("bililivehime"), Encrypt.TEXT("tgame"), Encrypt.TEXT("crossfire"), Encrypt.TEXT("deadbydaylight")
            };
            Process[] processes = Process.GetProcesses();
            // Only the foreground window matters: its process must be on the list and its window
            // must exactly cover its screen.
            IntPtr hWnd = GetForegroundWindow();   //当前屏最前端运行进程句柄
            // The handle is narrowed to int for the native call.
            int hWndProcessID = GetProcessThreadFromWindow(hWnd.ToInt32());//获取进程id
            // A process id of 0 means no owning process was found, and the check returns false.
            if (hWndProcessID > 0)
            {
                string curProcessName = Process.GetProcessById(hWndProcessID).ProcessName;//当前屏最前端运行进程名
                bool isFullScreen = false;//当前前端进程窗口是否全屏
                desktopHandle = GetDesktopWindow();//桌面窗口不属于Process，需单独获取
                shellHandle = GetShellWindow();//任务栏窗口不属于Process，需单独获取
                RECT appRect;//前端进程宽高大小
                IntPtr foregroundWindowHandle = GetForegroundWindow(); //当前屏最前端运行进程句柄
                isFullScreen = false;
                // The desktop window spans the whole screen, so it and the shell window are ruled
                // out before the size test. A zero handle, meaning no foreground window, is ruled
                // out too.
                if (!foregroundWindowHandle.Equals(IntPtr.Zero)
                    && !foregroundWindowHandle.Equals(desktopHandle)
                    && !foregroundWindowHandle.Equals(shellHandle))
                {
                    GetWindowRect(foregroundWindowHandle, out appRect);
                    // Compares against the full bounds of the screen holding that window, not its
                    // working area. A maximized window that leaves the taskbar showing is usually
                    // smaller than the bounds and so does not count as full-screen.
                    System.Drawing.Rectangle screenRect = System.Windows.Forms.Screen.FromHandle(foregroundWindowHandle).Bounds;
                    // Example: on a 1920×1080 screen, a rectangle of 0, 0, 1920, 1080 gives width
                    // 1920 and height 1080, which match, so the window counts as full-screen.
                    if (appRect.Bottom - appRect.Top == screenRect.Height && appRect.Right - appRect.Left == screenRect.Width)
                    {
                        //设置为全屏模式
                        isFullScreen = true;
                    }
                }
                // A foreground window that is not full-screen ends the check before the name list
                // is used.
                if (!isFullScreen)
                {
                    return false;
                }
                foreach (string item in list)
                {
                    // Exact match after trimming and lower-casing, so a process whose name only
                    // contains a listed entry does not count.
                    if (curProcessName.Trim().ToLower() == item.Trim().ToLower())
                    {
                        return true;
                    }
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        private static int GetProcessThreadFromWindow(int hwnd)
        {
            // Starts at 0, so when the lookup writes nothing the caller gets 0 and treats it as no
            // process.
            int processID = 0;
            GetWindowThreadProcessId(hwnd, ref processID);
            return processID;
        }

        #endregion

        #region 操作弹幕面板（添加，清空，修改）数据

        /// <summary>
        /// 向土豪窗口添加弹幕数据
        /// </summary>
        /// <param name="showItem">事件</param>
        /// <param name="tycoonSetting">土豪窗口配置</param>
        public void AddToPanel(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            // A null event or null settings shows nothing.
            if (showItem == null || tycoonSetting == null)
            {
                return;
            }
            TextBlock content = new TextBlock();
            string personalTag = string.Empty;
            // Notices, errors and warnings are built right away on the calling thread. Because
            // those rows create WPF elements directly, these types have to arrive on the UI
            // thread.
            if (showItem.type == ShowItem.Type.Notice || showItem.type == ShowItem.Type.Error || showItem.type == ShowItem.Type.Warning)
            {
                SetNewTycoonNoticeStyle(showItem, tycoonSetting);
                return;
            }
            else if (showItem.type == ShowItem.Type.Chat)
            {
                var userRole = ((ChatMessage)showItem.danmu).FromUser.Role;
                // Chat rows need the sender's tycoon detail. The lookup runs on a background
                // thread, and the row is then built on the application dispatcher, since WPF
                // elements must be created on the UI thread.
                HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                {
                    // Each event has its own lookup thread, so rows are appended in the order the
                    // lookups finish, which need not be the order the events arrived in.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        SetNewTycoonDanmuStyle(showItem, tycoonSetting, tycoon);
                    }));
                });
                return;
            }
            else if (showItem.type == ShowItem.Type.Gift)
            {
                // Free and paid gifts share the gift settings section but use different format
                // strings, switches, colors and fonts.
                if (((SendGiftMessage)showItem.danmu).IsFree)
                {
                    HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            SetNewTycoonGiftFreeStyle(showItem, tycoonSetting, tycoon);
                        }));
                    });
                }
                else
                {
                    HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            SetNewTycoonGiftPayStyle(showItem, tycoonSetting, tycoon);
                        }));
                    });
                }
                return;
            }
            else if (showItem.type == ShowItem.Type.Join)
            {
                // Join events from users with the ADMIN role are dropped here, and only other
                // joins get a row.
                if (((JoinRoomMessage)showItem.danmu).FromUser.Role != UserRole.ADMIN)
                {
                    HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            SetNewTycoonJoinStyle(showItem, tycoonSetting, tycoon);
                        }));
                    });
                }
                return;
            }
            else if (showItem.type == ShowItem.Type.Follow)
            {
                // Follow rows go through the same lookup-then-dispatch path and use the follow
                // settings section.
                HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        SetNewTycoonFollowStyle(showItem, tycoonSetting, tycoon);
                    }));
                });
            }
            else if(showItem.type == ShowItem.Type.SignIn)
            {
                // Sign-in rows take their text from the item's signInMessage. An event type
                // outside all of these branches produces no row.
                HandlerTycoonDetail(showItem.danmu.FromUser.Id, tycoon =>
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        SetNewTycoonSignInStyle(showItem, tycoonSetting, tycoon);
                    }));
                });
            }
        }

        /// <summary>
        /// 测量文本尺寸
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontWeight"></param>
        /// <param name="fontStretch"></param>
        /// <returns></returns>
        public Size MeasureTextSize(string text, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            // FormattedText lays the text out as a single line using the current culture, left to
            // right. The brush has no effect on the measured size.
            FormattedText formattedText = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch),
                fontSize,
                Brushes.Black);
            // AddTextBlockToPanel uses the height from this size to make inline images one line
            // tall.
            return new Size(formattedText.Width, formattedText.Height);
        }

        #region 添加样式代码

        /// <summary>
        /// 设置公告样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetNoticeStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            var designBaseStyle = tycoonSetting.FunctSetting.NoticeSetting;

            // Notice rows get no Tag, so the click handler from GetNewTextBlock finds no user id
            // and does nothing. The arrow cursor matches that.
            TextBlock content = GetNewTextBlock();
            content.Cursor = Cursors.Arrow;

            List<RunParam> runParams = new List<RunParam>();
            // When isShowIndex is true, a row starts with the item's index in red followed by a
            // green separator, before any other piece.
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }

            string imgUrl = string.Empty;
            // The [icon] prefix marks the image as an avatar. AddTextBlockToPanel uses that tag to
            // clip avatars into circles.
            imgUrl = Encrypt.TEXT("[icon]");
            // The notice avatar is a fixed image file under the daemon host folder's RandomImage
            // directory, not a user picture.
            imgUrl += System.IO.Path.Combine(DirectoryBLL.GetDaemonHostPath(), Encrypt.TEXT("RandomImage"), Encrypt.TEXT("calabash.jpg"));
            runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));

            string noticeColor = string.Empty;
            // The message color is chosen by event type from the notice settings. Any other type
            // leaves the color string empty before it is converted.
            if (showItem.type == ShowItem.Type.Notice)
            {
                noticeColor = designBaseStyle.InfoColor;
            }
            else if (showItem.type == ShowItem.Type.Error)
            {
                noticeColor = designBaseStyle.ErrColor;
            }
            else if (showItem.type == ShowItem.Type.Warning)
            {
                noticeColor = designBaseStyle.WarningColor;
            }
            var color1 = ColorUtils.Convert(noticeColor);
            runParams.Add(new RunParam(showItem.message, new SolidColorBrush(color1), null));
            // runParams always holds at least the avatar and the message at this point, so this
            // block always runs.
            if (runParams != null && runParams.Count != 0)
            {
                // BeginInit and EndInit bracket the inline changes so they are applied as one
                // batch.
                content.BeginInit();
                foreach (var item in runParams)
                {
                    // Entries that carry image paths become inline images with a right margin of 2
                    // and a bottom margin of -4, which lowers them toward the text baseline.
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }

                    // Notice text is added as a plain Run, without emoji replacement.
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // The row is returned to the caller, not added to the panel.
            return content;
        }
        #endregion

        #region 土豪窗口添加样式代码

        /// <summary>
        /// 设置土豪口令弹幕样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetTycoonDanmuStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            ChatMessage chatMessage = (ChatMessage)showItem.danmu;
            // Chat rows are configured by the danmu settings section: format, per-field switches
            // and colors.
            var designBaseStyle = tycoonSetting.FunctSetting.DanmuSetting;

            TextBlock content = GetNewTextBlock();
            // The sender's id stored in Tag is what the click handler uses to look up and open the
            // tycoon card.
            content.Tag = chatMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // The format string becomes an ordered list of tokens. Each token either names a
            // field, which is shown only when its switch is on, or is copied into the row as
            // literal text.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.AudiFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsAudiIcon)
                    {
                        // The avatar uses FaceUrl, or FaceUrlDefault when FaceUrl is empty, behind
                        // the [icon] prefix that marks it for circular clipping.
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(chatMessage.FromUser.FaceUrl))
                        {
                            imgUrl += chatMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += chatMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                // Role and level tokens produce nothing in chat rows and are skipped.
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsAudiRankRoom)
                    {
                        // This builder fetches tycoon detail synchronously while the row is built.
                        // The SetNew... variants receive the detail already fetched instead.
                        var tycoon = tycoonProxy.GetTycoonDetailData(chatMessage.FromUser.Id, this._loginProxy);
                        // If the detail, its Data or its Base is missing, the star label is left
                        // out and the rest of the row is unaffected.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.AudiRankRoomColor);
                            // The tycoon level number is put into the bracketed star-label format
                            // and shown in the rank-room color.
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (designBaseStyle.IsAudiRankLord)
                    {
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsAudiVIP)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiVIPColor);
                        // VIP text appears in square brackets, and only when the user has a
                        // non-empty Vip value. A user without VIP gets nothing, not empty
                        // brackets.
                        if (!string.IsNullOrEmpty(chatMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", chatMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsAudiName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiNameColor);
                        // The sender's nickname, in the name color.
                        runParams.Add(new RunParam(chatMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("content")))
                {
                    if (designBaseStyle.IsAudiContent)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiContentColor);
                        // The chat text itself. It later goes through emoji replacement like every
                        // other text piece.
                        runParams.Add(new RunParam(chatMessage.Text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsAudiTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiTimeColor);
                        // Time text is taken from DateTimeBLL while the row is being built, not
                        // from the event.
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.AudiIndividualColor);
                // Any token that is not a known field is shown as written, in the custom-text
                // color. For example, if the format yields the tokens sender, a colon and content,
                // the row shows the name, a colon and the message.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    // Every text piece of a chat row, not only the message, goes through emoji
                    // replacement, so a nickname containing an emoji tag is shown with an image
                    // too.
                    HandleDanmuEmoji(content, item);
                }
                content.EndInit();
            }
            return content;
        }

        private void HandleDanmuEmoji(TextBlock content, RunParam run)
        {
            // Splits one text piece into text runs and emoji images in their original order. Every
            // text run keeps the piece's brush.
            string text = run.text;
            //文本内容包含emoji
            List<EmojiModel> emojis = EmojiBLL.GetExistEmojiList(text);
            // EmojiBLL decides which emoji tags appear in the text. If there are none, the whole
            // text is added below as a single Run.
            if (emojis != null && emojis.Count > 0)
            {
                //分割标记
                string split = Encrypt.TEXT("#Emoji#");
                //替换表情名为唯一标识
                foreach (EmojiModel emoji in emojis)
                {
                    //替换表情名为表情图片名
                    string replaceText = string.Format("{0}{1}{2}", split, emoji.Tag, split);
                    // Each tag is wrapped in the marker on both sides, so that after splitting
                    // each tag stands alone. For example, with a tag [x], the text a[x]b becomes
                    // a, marker, [x], marker, b, which splits into a, [x] and b.
                    text = text.Replace(emoji.Tag, replaceText);
                }

                //标签与EmojiName表情图片地址映射
                Dictionary<string, string> dictTag = new Dictionary<string, string>();
                //EmojiName表情图片地址与是否绝对路径映射
                Dictionary<string, bool> dictPath = new Dictionary<string, bool>();
                // Only the first entry for each tag and each URL is kept, so a tag that is listed
                // twice maps to the first URL seen for it.
                foreach (EmojiModel emoji in emojis)
                {
                    if (!dictTag.ContainsKey(emoji.Tag))
                    {
                        dictTag.Add(emoji.Tag, emoji.Url);
                    }
                    if (!dictPath.ContainsKey(emoji.Url))
                    {
                        dictPath.Add(emoji.Url, emoji.IsAbsolutePath);
                    }
                }
                // Relative emoji URLs are resolved against the Resource/Emoji folder under the
                // current directory.
                string emojiResource = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Emoji"));

                // RemoveEmptyEntries drops the empty pieces between adjacent markers, as when two
                // emojis touch or a tag was wrapped twice because it was listed twice.
                string[] arr = text.Split(new string[] { split }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tx in arr)
                {
                    string emojiImg = string.Empty;
                    // A piece that equals a known tag becomes an image. Every other piece becomes
                    // plain text.
                    if (dictTag.TryGetValue(tx, out emojiImg))
                    {
                        // Absolute paths are used as they are. Other paths are joined to the emoji
                        // folder.
                        string fullPath = dictPath[emojiImg] ? emojiImg : Path.Combine(emojiResource, emojiImg);
                        // With no [icon] or [title] prefix, GetNewImage builds an animated GIF
                        // control tagged as a face, so emojis can animate and are not clipped like
                        // avatars.
                        var image = GetNewImage(fullPath, new Thickness(0, 0, 0, -4));
                        content.Inlines.Add(image);
                    }
                    else
                    {
                        content.Inlines.Add(new Run { Text = tx, Foreground = run.brush });
                    }
                }
                return;
            }
            content.Inlines.Add(new Run { Text = text, Foreground = run.brush });
        }

        /// <summary>
        /// 设置土豪免费礼物样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetTycoonGiftFreeStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            SendGiftMessage sendGiftMessage = (SendGiftMessage)showItem.danmu;
            // Free and paid gifts share this settings section. This builder reads the Free...
            // switches, colors and format.
            var designBaseStyle = tycoonSetting.FunctSetting.GiftSetting;
            //根据礼物ID获取礼物名
            Gift gift = DanmuPro.BLL.GiftBLL.GetGiftById(sendGiftMessage.GiftId);

            TextBlock content = GetNewTextBlock();
            // The sender's id is stored in Tag for the click-to-card handler.
            content.Tag = sendGiftMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the free-gift format string, processed in order.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.FreeFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsFreeUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.FaceUrl))
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                // Level, title and ranklord tokens add nothing in gift rows.
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsFreeRoomRank)
                    {
                        // A synchronous tycoon lookup while the row is built, as in the chat
                        // builder.
                        var tycoon = tycoonProxy.GetTycoonDetailData(sendGiftMessage.FromUser.Id, this._loginProxy);
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.FreeRoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsFreeVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeVipColor);
                        // VIP text appears only for users with a non-empty Vip value.
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", sendGiftMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsFreeUserName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeUserNameColor);
                        runParams.Add(new RunParam(sendGiftMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("num")))
                {
                    if (designBaseStyle.IsFreeNumber)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeNumberColor);
                        // The gift count is shown as a bare number.
                        string text = string.Format(Encrypt.TEXT("{0}"), sendGiftMessage.Count);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("gift")))
                {
                    if (designBaseStyle.IsFreeName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeNameColor);
                        // Display name fallback: if the gift is unknown, the raw GiftId is shown;
                        // a known gift shows its Nickname, or its Name when Nickname is empty.
                        string name = gift == null ? sendGiftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
                        runParams.Add(new RunParam(name, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("combo")))
                {
                    // Combo shows only when it is above 1: a combo of 3 adds ×3, and a combo of 1
                    // adds nothing.
                    if (designBaseStyle.IsFreeCombo && sendGiftMessage.Combo > 1)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeComboColor);
                        string text = string.Format("×{0}", sendGiftMessage.Combo);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsFreeTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.FreeIndividualColor);
                // Unknown tokens become literal text in the free-gift custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    // Gift rows add text as plain Runs, without emoji replacement.
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        /// <summary>
        /// 设置土豪付费礼物样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetTycoonGiftPayStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            SendGiftMessage sendGiftMessage = (SendGiftMessage)showItem.danmu;
            // Same layout rules as the free-gift builder, but driven by the Pay... switches,
            // colors and format string.
            var designBaseStyle = tycoonSetting.FunctSetting.GiftSetting;
            //根据礼物ID获取礼物名
            Gift gift = DanmuPro.BLL.GiftBLL.GetGiftById(sendGiftMessage.GiftId);

            TextBlock content = GetNewTextBlock();
            content.Tag = sendGiftMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the paid-gift format string, processed in order.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.PayFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsPayUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.FaceUrl))
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsPayRoomRank)
                    {
                        // A synchronous tycoon lookup for the star label, using the same login
                        // proxy as the card dialog.
                        var tycoon = tycoonProxy.GetTycoonDetailData(sendGiftMessage.FromUser.Id, this._loginProxy);
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.PayRoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsPayVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayVipColor);
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", sendGiftMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsPayUserName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayUserNameColor);
                        runParams.Add(new RunParam(sendGiftMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("num")))
                {
                    if (designBaseStyle.IsPayNumber)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayNumberColor);
                        // Count shown as a bare number in the paid-gift count color.
                        string text = string.Format(Encrypt.TEXT("{0}"), sendGiftMessage.Count);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("gift")))
                {
                    if (designBaseStyle.IsPayName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayNameColor);
                        // Same name fallback as for free gifts: GiftId if the gift is unknown,
                        // otherwise Nickname, or Name when Nickname is empty.
                        string name = gift == null ? sendGiftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
                        runParams.Add(new RunParam(name, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("combo")))
                {
                    // A combo of 1 or less adds nothing. Above that, the row shows × followed by
                    // the combo.
                    if (designBaseStyle.IsPayCombo && sendGiftMessage.Combo > 1)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayComboColor);
                        string text = string.Format("×{0}", sendGiftMessage.Combo);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsPayTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.PayIndividualColor);
                // Unknown tokens are shown as written in the paid-gift custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        /// <summary>
        /// 设置土豪非超管、航司进入样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetTycoonJoinStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            JoinRoomMessage joinRoomMessage = (JoinRoomMessage)showItem.danmu;
            // Ordinary joins use the join settings section and its JoinFormat string.
            var designBaseStyle = tycoonSetting.FunctSetting.JoinSetting;

            TextBlock content = GetNewTextBlock();

            // The joining user's id is stored in Tag for the card click handler.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the join format string. Role, level, title and ranklord produce nothing
            // here.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.JoinFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // A synchronous tycoon lookup. A missing detail omits the star label.
                        var tycoon = tycoonProxy.GetTycoonDetailData(joinRoomMessage.FromUser.Id, this._loginProxy);
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        // VIP text appears only for users with a non-empty Vip value.
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                //不判断管理员，因为土豪进入不需要
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vehicle")))
                {
                    if (designBaseStyle.IsVehicle)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VehicleColor);
                        // Vehicle text is looked up from the join message's TransportId through
                        // GiftBLL.
                        string text = DanmuPro.BLL.GiftBLL.GetJoinTransportName(joinRoomMessage.TransportId);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("action")))
                {
                    if (designBaseStyle.IsJoinAct)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.JoinActColor);
                        // Action text is looked up from the join message's ActionId through
                        // GiftBLL.
                        string text = DanmuPro.BLL.GiftBLL.GetJoinActionName(joinRoomMessage.ActionId);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsJoinTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.JoinTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.JoinIndividualColor);
                // Unknown tokens become literal text in the join custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        /// <summary>
        /// 设置土豪超管、房管进入样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetSuperJoinStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            JoinRoomMessage joinRoomMessage = (JoinRoomMessage)showItem.danmu;
            // Shares the join settings section but uses the Super... format, switches and colors.
            var designBaseStyle = tycoonSetting.FunctSetting.JoinSetting;
            TextBlock content = GetNewTextBlock();
            // The user id is stored in Tag like every user row.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Only icon, role, sender and time are recognized in this builder. Every other token,
            // including vip or rankroom, is shown as literal text.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.SuperFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsSuperUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    if (designBaseStyle.IsSuperRole)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.SuperRoleColor);
                        // The role token adds one fixed bracketed label, not a value taken from
                        // the user's data.
                        runParams.Add(new RunParam(Encrypt.TEXT("[超管]"), new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsSuperUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.SuperUserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsSuperJoinTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.SuperJoinTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.SuperJoinIndividualColor);
                // Unrecognized tokens are shown as written in the super-join custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        /// <summary>
        /// 设置土豪关注样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private TextBlock SetTycoonFollowStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            FollowMessage joinRoomMessage = (FollowMessage)showItem.danmu;
            // Follow rows use the follow settings section and its FollowFormat string.
            var designBaseStyle = tycoonSetting.FunctSetting.FollowSetting;
            TextBlock content = GetNewTextBlock();
            // The follower's id is stored in Tag for the card click handler.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.FollowFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // A synchronous tycoon lookup for the star label.
                        var tycoon = tycoonProxy.GetTycoonDetailData(joinRoomMessage.FromUser.Id, this._loginProxy);
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsFollowTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FollowTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.FollowIndividualColor);
                // Unknown tokens become literal text in the follow custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        private TextBlock SetTycoonSignInStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            UserDanmu joinRoomMessage = showItem.danmu;
            // Sign-in rows take the user from showItem.danmu without a cast, because only FromUser
            // is read from it.
            var designBaseStyle = tycoonSetting.FunctSetting.SignInSetting;

            TextBlock content = GetNewTextBlock();
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the sign-in format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.SignInFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // A synchronous tycoon lookup for the star label.
                        var tycoon = tycoonProxy.GetTycoonDetailData(joinRoomMessage.FromUser.Id, this._loginProxy);
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("content")))
                {
                    if (designBaseStyle.IsContent)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.ContentColor);
                        // The content token shows showItem.signInMessage, which is carried on the
                        // item rather than on the danmu.
                        runParams.Add(new RunParam(showItem.signInMessage, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsSignInTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.SignInTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.SignInIndividualColor);
                // Unknown tokens become literal text in the sign-in custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            return content;
        }

        private TextBlock GetNewTextBlock()
        {
            TextBlock content = new TextBlock();
            // Font size 15 and a top margin of 5 are defaults. AddTextBlockToPanel replaces the
            // font settings when the configured font string parses.
            content.FontSize = 15;
            content.Margin = new Thickness(0, 5, 0, 0);
            // Wrapping keeps long rows within the list width instead of making the list scroll
            // sideways.
            content.TextWrapping = TextWrapping.Wrap;
            content.TextAlignment = TextAlignment.Left;
            content.HorizontalAlignment = HorizontalAlignment.Left;
            content.VerticalAlignment = VerticalAlignment.Top;
            // The hand cursor marks rows as clickable. Notice rows switch it back to an arrow,
            // since they carry no user id.
            content.Cursor = Cursors.Hand;
            // Every row gets this handler. It opens the tycoon card for the user id stored in the
            // row's Tag.
            content.PreviewMouseLeftButtonDown += (o, e) =>
            {
                // Rows without a string Tag, such as notices, are ignored.
                string userId = content.Tag as string;
                if (!string.IsNullOrEmpty(userId))
                {
                    // Only users whom the proxy reports as tycoons get a card. Clicks on other
                    // users' rows do nothing.
                    bool isTycoon = tycoonProxy.IsTycoon(userId);
                    Console.WriteLine("--------{0} {1} Tycoon", userId, isTycoon);
                    if (isTycoon)
                    {
                        // Card data is fetched on the UI thread during the click. If it is null,
                        // no card is shown.
                        TycoonCardModel tycoonCard = tycoonProxy.GetTycoonCardData(userId, this._loginProxy);
                        if (tycoonCard != null)
                        {
                            // The card content is set through the shared dialog manager, and then
                            // the card is shown.
                            managerModel.TycoonCard(tycoonCard.Data).ShowDialogCard();
                            // UpdateLayout makes the card's Width current before
                            // RefreshCardDialogPosition uses it to choose the left or right side.
                            tycoonCardDialog.UpdateLayout();
                            RefreshCardDialogPosition();
                        }
                    }
                }
            };
            return content;
        }

        private System.Windows.Controls.Image GetNewImage(string imgUrl, Thickness margin)
        {
            // Starts as a plain Image so that the catch can still return an element. The no-prefix
            // case replaces it with an animated GIF control.
            Image img = new Image();
            try
            {
                string t = string.Empty;
                //默认转换为礼物图片
                if (imgUrl.StartsWith(Encrypt.TEXT("[icon]")))
                {
                    // 6 is the length of the literal [icon] tag, so only the path or URL remains.
                    imgUrl = imgUrl.Substring(6);
                    // The tag stays on the image. AddTextBlockToPanel reads it to clip avatars
                    // into circles.
                    t = Encrypt.TEXT("[icon]");
                }
                else if (imgUrl.StartsWith(Encrypt.TEXT("[title]")))
                {
                    // 7 is the length of the literal [title] tag.
                    imgUrl = imgUrl.Substring(7);
                    t = Encrypt.TEXT("[title]");
                }
                else
                {
                    t = Encrypt.TEXT("[face]");
                    // A path without a prefix is treated as a face or emoji image and built as an
                    // animated GIF control.
                    img = new UserControls.AnimatedGIFControl();
                }

                // Uniform stretch with a maximum height of 18 keeps images near line height until
                // AddTextBlockToPanel replaces MaxHeight with the measured text height.
                img.Stretch = Stretch.Uniform;
                img.MaxHeight = 18;
                img.VerticalAlignment = VerticalAlignment.Bottom;
                img.Margin = margin;
                img.Tag = t;
                // RelativeOrAbsolute accepts both web URLs and file paths. An invalid one throws,
                // and the catch returns the image with whatever had been set up to that point.
                img.Source = new BitmapImage(new Uri(imgUrl, UriKind.RelativeOrAbsolute));

                // The animated GIF control also receives the same path through ResetImage.
                if (img is UserControls.AnimatedGIFControl)
                {
                    (img as UserControls.AnimatedGIFControl).ResetImage(imgUrl);
                }
                return img;
            }
            catch (Exception)
            {
                // On failure the row still gets an element, which may have no source.
                return img;
            }
        }

        /// <summary>
        /// 委托 进行界面处理
        /// </summary>
        /// <param name="tycoon">土豪详情</param>
        delegate void TycoonDetailHandler(TycoonDetailModel tycoon);
        private void HandlerTycoonDetail(string userId, TycoonDetailHandler tycoonHandler)
        {
            // An empty user id returns without calling the handler, so the event behind it never
            // gets a row.
            if (string.IsNullOrEmpty(userId))
            {
                return;
            }
            // One new thread per event, so a slow lookup does not block the UI thread.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                TycoonDetailModel tycoon = tycoonProxy.GetTycoonDetailData(userId, this._loginProxy);
                // The handler runs on this worker thread, which is why AddToPanel's handlers hand
                // the work to the dispatcher. The tycoon value may be null, and the style methods
                // check for that.
                if(tycoonHandler != null)
                {
                    tycoonHandler(tycoon);
                }
            }));
            // Background threads do not keep the process alive when the program exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 设置弹幕通知样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonNoticeStyle(ShowItem showItem, TycoonSetting tycoonSetting)
        {
            //弹幕列表配置文件
            var designBaseStyle = tycoonSetting.FunctSetting.NoticeSetting;
            // Builds the same notice row as SetNoticeStyle, and then adds it straight to the
            // panel.
            TextBlock content = GetNewTextBlock();
            content.Cursor = Cursors.Arrow;

            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }

            string imgUrl = string.Empty;
            imgUrl = Encrypt.TEXT("[icon]");
            // The fixed avatar image path under the daemon host folder.
            imgUrl += System.IO.Path.Combine(DirectoryBLL.GetDaemonHostPath(), Encrypt.TEXT("RandomImage"), Encrypt.TEXT("calabash.jpg"));
            runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));

            string noticeColor = string.Empty;
            if (showItem.type == ShowItem.Type.Notice)
            {
                noticeColor = designBaseStyle.InfoColor;
            }
            else if (showItem.type == ShowItem.Type.Error)
            {
                noticeColor = designBaseStyle.ErrColor;
            }
            else if (showItem.type == ShowItem.Type.Warning)
            {
                noticeColor = designBaseStyle.WarningColor;
            }
            // ColorUtils turns the chosen color string into a Color for the message brush.
            var color1 = ColorUtils.Convert(noticeColor);
            runParams.Add(new RunParam(showItem.message, new SolidColorBrush(color1), null));

            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Notice rows use the ContentFont of the notice section.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.NoticeSetting.ContentFont);
        }
        /// <summary>
        /// 设置土豪弹幕样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonDanmuStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            ChatMessage chatMessage = (ChatMessage)showItem.danmu;
            // Receives the tycoon detail already fetched by HandlerTycoonDetail, so building the
            // row does no network work on the UI thread.
            var designBaseStyle = tycoonSetting.FunctSetting.DanmuSetting;

            TextBlock content = GetNewTextBlock();
            // The sender's id is stored in Tag for the card click handler.
            content.Tag = chatMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the chat format string, processed in order.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.AudiFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsAudiIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(chatMessage.FromUser.FaceUrl))
                        {
                            imgUrl += chatMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += chatMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsAudiRankRoom)
                    {
                        // If the detail, its Data or its Base is missing, the star label is left
                        // out.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.AudiRankRoomColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (designBaseStyle.IsAudiRankLord)
                    {
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsAudiVIP)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiVIPColor);
                        // VIP text appears only for users with a non-empty Vip value.
                        if (!string.IsNullOrEmpty(chatMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", chatMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsAudiName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiNameColor);
                        runParams.Add(new RunParam(chatMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("content")))
                {
                    if (designBaseStyle.IsAudiContent)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiContentColor);
                        // The chat message text, which goes through emoji replacement below.
                        runParams.Add(new RunParam(chatMessage.Text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsAudiTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.AudiTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.AudiIndividualColor);
                // Unknown tokens become literal text in the chat custom color.
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    // Text pieces go through emoji replacement. Image pieces were added above with
                    // the avatar margins.
                    HandleDanmuEmoji(content, item);
                }
                content.EndInit();
            }
            // Chat rows use the AudiDanmuFont of the danmu section.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.DanmuSetting.AudiDanmuFont);
        }

        /// <summary>
        /// 设置土豪免费礼物样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonGiftFreeStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            SendGiftMessage sendGiftMessage = (SendGiftMessage)showItem.danmu;
            // Reads the Free... switches of the shared gift section.
            var designBaseStyle = tycoonSetting.FunctSetting.GiftSetting;
            //根据礼物ID获取礼物名
            Gift gift = DanmuPro.BLL.GiftBLL.GetGiftById(sendGiftMessage.GiftId);

            TextBlock content = GetNewTextBlock();
            // The sender's id is stored in Tag for the card click handler.
            content.Tag = sendGiftMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the free-gift format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.FreeFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsFreeUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.FaceUrl))
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsFreeRoomRank)
                    {
                        // Uses the detail that was passed in. If it is null or incomplete, the
                        // star label is left out.
                        if (tycoon !=null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.FreeRoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsFreeVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeVipColor);
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", sendGiftMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsFreeUserName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeUserNameColor);
                        runParams.Add(new RunParam(sendGiftMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("num")))
                {
                    if (designBaseStyle.IsFreeNumber)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeNumberColor);
                        string text = string.Format(Encrypt.TEXT("{0}"), sendGiftMessage.Count);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("gift")))
                {
                    if (designBaseStyle.IsFreeName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeNameColor);
                        // Shows GiftId if the gift is unknown, otherwise Nickname, or Name when
                        // Nickname is empty.
                        string name = gift == null ? sendGiftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
                        runParams.Add(new RunParam(name, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("combo")))
                {
                    // Combo only above 1, shown as × followed by the number.
                    if (designBaseStyle.IsFreeCombo && sendGiftMessage.Combo > 1)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeComboColor);
                        string text = string.Format("×{0}", sendGiftMessage.Combo);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsFreeTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FreeTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.FreeIndividualColor);
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Free-gift rows use FreeFont.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.GiftSetting.FreeFont);
        }

        /// <summary>
        /// 设置土豪付费礼物样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonGiftPayStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            SendGiftMessage sendGiftMessage = (SendGiftMessage)showItem.danmu;
            // Reads the Pay... switches of the shared gift section.
            var designBaseStyle = tycoonSetting.FunctSetting.GiftSetting;
            //根据礼物ID获取礼物名
            Gift gift = DanmuPro.BLL.GiftBLL.GetGiftById(sendGiftMessage.GiftId);

            TextBlock content = GetNewTextBlock();
            // The sender's id is stored in Tag for the card click handler.
            content.Tag = sendGiftMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the paid-gift format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.PayFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsPayUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.FaceUrl))
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += sendGiftMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsPayRoomRank)
                    {
                        // Uses the detail that was passed in. A null or incomplete one drops only
                        // the star label.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.PayRoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsPayVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayVipColor);
                        if (!string.IsNullOrEmpty(sendGiftMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", sendGiftMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsPayUserName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayUserNameColor);
                        runParams.Add(new RunParam(sendGiftMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("num")))
                {
                    if (designBaseStyle.IsPayNumber)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayNumberColor);
                        var text = string.Format(Encrypt.TEXT("{0}"), sendGiftMessage.Count);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("gift")))
                {
                    if (designBaseStyle.IsPayName)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayNameColor);
                        // Same name fallback as for free gifts.
                        string name = gift == null ? sendGiftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
                        runParams.Add(new RunParam(name, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("combo")))
                {
                    // A combo of 1 or less adds nothing.
                    if (designBaseStyle.IsPayCombo && sendGiftMessage.Combo > 1)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayComboColor);
                        var text = string.Format("×{0}", sendGiftMessage.Combo);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsPayTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.PayTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.PayIndividualColor);
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Paid-gift rows use PayFont.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.GiftSetting.PayFont);
        }

        /// <summary>
        /// 设置土豪非超管、航司进入样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonJoinStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            JoinRoomMessage joinRoomMessage = (JoinRoomMessage)showItem.danmu;
            // Ordinary join rows, which AddToPanel only requests for users whose role is not
            // ADMIN.
            var designBaseStyle = tycoonSetting.FunctSetting.JoinSetting;

            TextBlock content = GetNewTextBlock();

            // The joining user's id is stored in Tag for the card click handler.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the join format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.JoinFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // Uses the detail that was passed in. A null or incomplete one drops only
                        // the star label.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                //不判断管理员，因为土豪进入不需要
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vehicle")))
                {
                    if (designBaseStyle.IsVehicle)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VehicleColor);
                        // Vehicle name looked up from TransportId.
                        string text = DanmuPro.BLL.GiftBLL.GetJoinTransportName(joinRoomMessage.TransportId);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("action")))
                {
                    if (designBaseStyle.IsJoinAct)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.JoinActColor);
                        // Action name looked up from ActionId.
                        string text = DanmuPro.BLL.GiftBLL.GetJoinActionName(joinRoomMessage.ActionId);
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsJoinTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.JoinTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.JoinIndividualColor);
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Join rows use JoinFont.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.JoinSetting.JoinFont);
        }

        /// <summary>
        /// 设置土豪关注样式
        /// <param name="showItem">数据</param>
        /// <param name="tycoonSetting">土豪窗口配置信息</param>
        /// </summary>
        private void SetNewTycoonFollowStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            FollowMessage joinRoomMessage = (FollowMessage)showItem.danmu;
            // Follow rows use the follow section.
            var designBaseStyle = tycoonSetting.FunctSetting.FollowSetting;

            TextBlock content = GetNewTextBlock();

            // The follower's id is stored in Tag for the card click handler.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the follow format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.FollowFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // Uses the detail that was passed in. A null or incomplete one drops only
                        // the star label.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsFollowTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.FollowTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.FollowIndividualColor);
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Follow rows use the follow section's ContentFont.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.FollowSetting.ContentFont);
        }

        private void SetNewTycoonSignInStyle(ShowItem showItem, TycoonSetting tycoonSetting, TycoonDetailModel tycoon)
        {
            //弹幕列表配置文件
            UserDanmu joinRoomMessage = showItem.danmu;
            // Sign-in rows use the sign-in section. The user comes from showItem.danmu without a
            // cast.
            var designBaseStyle = tycoonSetting.FunctSetting.SignInSetting;

            TextBlock content = GetNewTextBlock();

            // The user's id is stored in Tag for the card click handler.
            content.Tag = joinRoomMessage.FromUser.Id;
            List<RunParam> runParams = new List<RunParam>();
            if (isShowIndex)
            {
                runParams.Add(new RunParam(showItem.index.ToString(), Brushes.Red, null));
                runParams.Add(new RunParam(Encrypt.TEXT("--"), Brushes.Green, null));
            }
            // Tokens from the sign-in format string.
            string[] formats = AppBLL.GetFormatArray(designBaseStyle.SignInFormat);
            foreach (string f in formats)
            {
                if (f.Equals(Encrypt.TEXT("icon")))
                {
                    if (designBaseStyle.IsUserIcon)
                    {
                        string imgUrl = string.Empty;
                        imgUrl = Encrypt.TEXT("[icon]");
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.FaceUrl))
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrl;
                        }
                        else
                        {
                            imgUrl += joinRoomMessage.FromUser.FaceUrlDefault;
                        }
                        runParams.Add(new RunParam(string.Empty, Brushes.Transparent, new List<string>() { imgUrl }));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("role")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("level")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("title")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (designBaseStyle.IsRoomRank)
                    {
                        // Uses the detail that was passed in. A null or incomplete one drops only
                        // the star label.
                        if (tycoon != null && tycoon.Data != null && tycoon.Data.Base != null)
                        {
                            var color = ColorUtils.Convert(designBaseStyle.RoomRankColor);
                            var text = string.Format(Encrypt.TEXT("[{0}星土豪]"), tycoon.Data.Base.Level);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("ranklord")))
                {
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("vip")))
                {
                    if (designBaseStyle.IsVip)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.VipColor);
                        if (!string.IsNullOrEmpty(joinRoomMessage.FromUser.Vip))
                        {
                            string text = string.Format("[{0}]", joinRoomMessage.FromUser.Vip);
                            runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                        }
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("sender")))
                {
                    if (designBaseStyle.IsUser)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.UserColor);
                        runParams.Add(new RunParam(joinRoomMessage.FromUser.NickName, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("content")))
                {
                    if (designBaseStyle.IsContent)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.ContentColor);
                        // The sign-in text comes from the item, not from the danmu.
                        runParams.Add(new RunParam(showItem.signInMessage, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                if (f.Equals(Encrypt.TEXT("time")))
                {
                    if (designBaseStyle.IsSignInTime)
                    {
                        var color = ColorUtils.Convert(designBaseStyle.SignInTimeColor);
                        var text = DateTimeBLL.GetTimeHHMMSSNow();
                        runParams.Add(new RunParam(text, new SolidColorBrush(color), null));
                    }
                    continue;
                }
                //自定义文本
                var individualColor = ColorUtils.Convert(designBaseStyle.SignInIndividualColor);
                runParams.Add(new RunParam(f, new SolidColorBrush(individualColor), null));
            }
            if (runParams != null && runParams.Count != 0)
            {
                content.BeginInit();
                foreach (var item in runParams)
                {
                    if (item.images != null && item.images.Count > 0)
                    {
                        foreach (var url in item.images)
                        {
                            var img = GetNewImage(url, new Thickness(0, 0, 2, -4));
                            content.Inlines.Add(img);
                        }
                        continue;
                    }
                    Run run = new Run();
                    run.Text = item.text;
                    run.Foreground = item.brush;
                    content.Inlines.Add(run);
                }
                content.EndInit();
            }
            // Sign-in rows use the sign-in section's ContentFont.
            AddTextBlockToPanel(content, tycoonSetting.FunctSetting.SignInSetting.ContentFont);
        }

        /// <summary>
        /// 添加TextBlock
        /// </summary>
        /// <param name="content"></param>
        /// <param name="fontString"></param>
        private void AddTextBlockToPanel(TextBlock content, string fontString)
        {
            if (content == null)
            {
                return;
            }
            // A row with no inlines, as when every field's switch is off, is not added.
            if (content.Inlines.Count == 0)
            {
                return;
            }
            // FontBLL parses the configured font string. When it returns null, the defaults from
            // GetNewTextBlock stay.
            WpfFontStyle fontStyle = FontBLL.GetWpfFont(fontString);
            if (fontStyle != null)
            {
                content.FontFamily = fontStyle.Family;
                content.FontStyle = fontStyle.Style;
                content.FontSize = fontStyle.fontSize;
                content.FontWeight = fontStyle.Weight;
                if (fontStyle.Underline)
                {
                    // Decorations are added to a fresh TextBlock, so there are no earlier ones to
                    // remove.
                    content.TextDecorations.Add(TextDecorations.Underline);
                }
                if (fontStyle.Strikethrough)
                {
                    content.TextDecorations.Add(TextDecorations.Strikethrough);
                }
            }
            // A short sample is measured with the row's final font to get the height of one line.
            var textSize = this.MeasureTextSize(Encrypt.TEXT("测试"), content.FontSize, content.FontFamily, content.FontStyle, content.FontWeight, content.FontStretch);
            // WPF wraps each UIElement added to Inlines in an InlineUIContainer, so the image is
            // read back from its Child.
            foreach (var item in content.Inlines)
            {
                if (item is System.Windows.Documents.InlineUIContainer)
                {
                    var img = ((item as System.Windows.Documents.InlineUIContainer).Child as Image);
                    // Every image is capped at one line height, replacing the 18 set in
                    // GetNewImage.
                    img.MaxHeight = textSize.Height;
                    // Only avatars, which carry the [icon] tag, are clipped to a circle.
                    if (img.Tag != null && img.Tag.ToString() == Encrypt.TEXT("[icon]"))
                    {
                        double border = 1;
                        EllipseGeometry eg = new EllipseGeometry();
                        // For example, a line height of 20 gives a radius of (20 - 1) / 2 = 9.5
                        // centered at (10, 10), so the circle stays just inside the square.
                        eg.RadiusX = (textSize.Height - border) / 2;
                        eg.RadiusY = (textSize.Height - border) / 2;
                        eg.Center = new Point(textSize.Height / 2, textSize.Height / 2);
                        img.Clip = eg;
                        // MaxWidth equal to MaxHeight keeps the avatar square, so the circular
                        // clip is not cut off on one side.
                        img.MaxWidth = img.MaxHeight;
                        img.Margin = new Thickness(0, 0, 4, -4);
                    }
                }
            }

            try
            {
                // Added at the end, so the newest row is always last.
                DanmuContentPanel.Children.Add(content);
                // When the count reaches 100 after an add, the 50 oldest rows are removed from the
                // top, leaving 50. Between adds the list therefore holds at most 99 rows.
                if (DanmuContentPanel.Children.Count >= 100)
                {
                    var count = 50;//一次性删除50条
                    while (DanmuContentPanel.Children.Count > 0 && count > 0)
                    {
                        var item = DanmuContentPanel.Children[0];
                        DanmuContentPanel.Children.RemoveAt(0);
                        count--;
                    }
                }
                // Keeps the newest row in view, since wheel scrolling is blocked.
                DanmuScrollViewer.ScrollToEnd();
            }
            catch (Exception ex)
            {
                // Errors are logged, and the panel keeps whatever state it reached.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
                Console.WriteLine("-------------------AddTextBlockToPanle:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 删除土豪窗口弹幕数据
        /// </summary>
        /// <param name="deleteCount">删除弹幕条数</param>
        public void DeledteFromPanel(int deleteCount)
        {
            // A count of zero returns at once. A negative count reaches the loop and removes
            // nothing.
            if (deleteCount == 0)
            {
                return;
            }
            try
            {
                // The removal is queued on this window's dispatcher, so it can be requested from a
                // worker thread and runs later.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // Removes the oldest rows first. Asking for 50 with 30 present removes all 30
                    // and stops.
                    while (DanmuContentPanel.Children.Count > 0 && deleteCount > 0)
                    {
                        var item = DanmuContentPanel.Children[0];
                        DanmuContentPanel.Children.RemoveAt(0);
                        deleteCount--;
                    }
                }));
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 是否置顶窗口
        /// </summary>
        /// <param name="isTopmost">是否置顶</param>
        public void WindowTopmost(bool isTopmost)
        {
            // Timer_Tick only re-raises the window while Topmost is true, so setting false here
            // also stops the periodic push to the front.
            this.Topmost = isTopmost;
        }

        /// <summary>
        /// 土豪窗口编辑鼠标穿透
        /// </summary>
        /// <param name="isMouseThrough">是否鼠标穿透</param>
        /// <param name="isTopmost">是否置顶窗口</param>
        public void WindowMouseThrough(bool isMouseThrough,bool isTopmost)
        {
            // Needs the native handle, which exists only after the window has been shown.
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);
            IntPtr Handle = wndHelper.Handle;
            DanmuListWindowViewBLL.GetWindowLong(Handle, -20);
            if (isMouseThrough)
            {
                // Mouse-through writes one extended-style value at index -20 and forces the window
                // topmost, whatever isTopmost says.
                DanmuListWindowViewBLL.SetWindowLong(Handle, -20, 524320);
                this.Topmost = true;
                // Hit testing is turned off on the WPF side too, and the top bar is hidden, so
                // clicks go to whatever lies beneath the window.
                this.IsHitTestVisible = false;
                this.TopBar.Visibility = Visibility.Hidden;
            }
            else
            {
                // Turning mouse-through off writes the other style value, restores hit testing and
                // the top bar, and takes topmost from the setting.
                DanmuListWindowViewBLL.SetWindowLong(Handle, -20, 524288);
                this.Topmost = isTopmost;
                this.IsHitTestVisible = true;
                this.TopBar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 改变土豪窗口高度
        /// </summary>
        /// <param name="height">高度</param>
        public void ChangedWindowHeight(int height)
        {
            // For example, height 400 with TopPanel.Height 60 gives a grid of 460 and a scroll
            // viewer of 369. The height passed in must be at least 31, since WPF rejects a
            // negative Height.
            this.DanmuListWindowGrid.Height = height + TopPanel.Height;
            this.DanmuScrollViewer.Height = height - 31;
        }

        /// <summary>
        /// 改变弹幕列表窗口宽度
        /// </summary>
        /// <param name="width">宽度</param>
        public void ChangedWindowWidth(int width)
        {
            // Only the inner grid's width is set.
            this.DanmuListWindowGrid.Width = width;
        }

        /// <summary>
        /// 改变土豪窗口背景显示
        /// </summary>
        /// <param name="isBg">是否显示背景</param>
        /// <param name="bgColor">背景色</param>
        /// <param name="Opaqueness">不透明度（根据背景框决定）</param>
        public void ChangeBackGround(bool isBg, Color bgColor, double Opaqueness)
        {
            if (isBg)
            {
                // Opaqueness is a percentage: 60 gives alpha 255 * 60 / 100 = 153, and 100 gives
                // 255.
                bgColor.A = (byte)(255 * Opaqueness / 100);
            }
            // Without a background the brush is transparent, and the given color is not used.
            this.DanmuListWindowBorder.Background = new SolidColorBrush(isBg ? bgColor : Colors.Transparent);
        }

        /// <summary>
        /// 改变土豪窗口边框显示
        /// </summary>
        /// <param name="isBorder">是否显示边框</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="thickness">边框粗细</param>
        /// <param name="cornerRadius">是否圆角</param>
        public void ChangeBorder(bool isBorder, Color borderColor, int thickness, bool cornerRadius)
        {
            if (isBorder)
            {
                this.DanmuListWindowBorder.BorderBrush = new SolidColorBrush(borderColor);
                // The outer border gets the same thickness on all sides.
                this.DanmuListWindowBorder.BorderThickness = new Thickness(thickness);


                this.TopBorder.BorderBrush = new SolidColorBrush(borderColor);
                // The top and bottom strips get only a bottom edge of the same thickness, which
                // works as a separator line.
                this.TopBorder.BorderThickness = new Thickness(0, 0, 0, thickness);

                this.BottomBorder.BorderBrush = new SolidColorBrush(borderColor);
                this.BottomBorder.BorderThickness = new Thickness(0, 0, 0, thickness);

                if (cornerRadius)
                {
                    // Rounded corners use a fixed radius of 5.
                    this.DanmuListWindowBorder.CornerRadius = new CornerRadius(5);
                }
                else
                {
                    this.DanmuListWindowBorder.CornerRadius = new CornerRadius(0);
                }
            }
            else
            {
                // Turning borders off also resets the corner radius to 0 and clears both strip
                // separators.
                this.DanmuListWindowBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
                this.DanmuListWindowBorder.BorderThickness = new Thickness(0);
                this.DanmuListWindowBorder.CornerRadius = new CornerRadius(0);

                this.TopBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
                this.TopBorder.BorderThickness = new Thickness(0);

                this.BottomBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
                this.BottomBorder.BorderThickness = new Thickness(0);
            }
        }

        /// <summary>
        /// 清空土豪数据
        /// </summary>
        public void ClearDanmuList()
        {
            try
            {
                // Queued on the dispatcher, so the close handlers that call this right after Hide
                // clear the rows on a later dispatcher pass.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    this.DanmuContentPanel.Children.Clear();
                }));
            }
            catch(Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 改变弹幕窗口横坐标位置
        /// </summary>
        /// <param name="left">横坐标</param>
        public void WindowLeft(int left)
        {
            // Moves the window without raising OnWindowLocationChanged.
            this.Left = left;
        }

        /// <summary>
        /// 改变弹幕窗口纵坐标位置
        /// </summary>
        /// <param name="top">纵坐标</param>
        public void WindowTop(int top)
        {
            // Like WindowLeft, this sets the position without notifying listeners.
            this.Top = top;
        }
        #endregion
        #endregion

        #region 样式绑定方法
        /// <summary>
        /// 绑定弹幕业务条样式
        /// </summary>
        /// <param name="tycoonSetting"></param>
        public void BindIsRoomInfoStyle(TycoonSetting tycoonSetting)
        {
            // A null setting leaves the info strip as it is.
            if (tycoonSetting == null)
            {
                return;
            }
            // The top bar gets the list name and guid. ListGuid is what both close handlers match
            // against the main window's summary controls.
            TopBar.ListName = tycoonSetting.Name;
            TopBar.ListGuid = tycoonSetting.Guid;
            if (tycoonSetting.FunctSetting.InfoSetting.IsRoom)
            {
                RoomInfoGrid.Visibility = Visibility.Visible;
                // The platform property list decides how many room slots are in use. Slots past
                // its end stay collapsed.
                var list = ClientProxy.Instance().PlatformPropertyList;
                UIElementCollection children = RoomInfoGrid.Children;
                for (int i = 0; i < children.Count; i++)
                {
                    // Children are cast to TextBlock. A child of any other type would be null
                    // here.
                    TextBlock textBlock = children[i] as TextBlock;
                    // The slot index maps to a switch: 0 IsNumberAudi, 1 IsNumberFollow, 2
                    // IsNumberGift, 3 IsGuard, 4 IsLord, 5 IsFans, 6 IsOthers. Slots at index 7 or
                    // above within the list match no switch and stay collapsed.
                    if (i < list.Count)
                    {
                        bool isShow = false;
                        if (i == 0)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsNumberAudi;
                        }
                        else if (i == 1)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsNumberFollow;
                        }
                        else if (i == 2)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsNumberGift;
                        }
                        else if (i == 3)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsGuard;
                        }
                        else if (i == 4)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsLord;
                        }
                        else if (i == 5)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsFans;
                        }
                        else if (i == 6)
                        {
                            isShow = tycoonSetting.FunctSetting.InfoSetting.IsOthers;
                        }

                        if (isShow)
                        {
                            textBlock.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            textBlock.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        textBlock.Visibility = Visibility.Collapsed;
                    }
                }
                // Font and color go to every child, visible or not, so a slot shown later already
                // matches the others.
                foreach (var item in RoomInfoGrid.Children)
                {
                    BindInfoFontAndColorStyle(tycoonSetting.FunctSetting.InfoSetting.RoomFont, tycoonSetting.FunctSetting.InfoSetting.RoomColor, item as TextBlock);
                }
                // Lays out the visible slots again, three per row.
                UpdateGridLayout(RoomInfoGrid);
            }
            else
            {
                RoomInfoGrid.Visibility = Visibility.Collapsed;
            }
            // Rechecks whether the whole info strip should show, since this section may have been
            // the last one turned on or off.
            RefreshInfoVisibility(tycoonSetting);
        }

        public void BindIsOBSInfoStyle(TycoonSetting tycoonSetting)
        {
            if (tycoonSetting == null)
            {
                return;
            }
            // Each of the three stream fields follows its own switch. Font and color are applied
            // to every child of the grid.
            if (tycoonSetting.FunctSetting.InfoSetting.IsObs)
            {
                OBSInfoGrid.Visibility = Visibility.Visible;
                if (tycoonSetting.FunctSetting.InfoSetting.IsFrameLoss)
                {
                    LostFrameTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    LostFrameTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsFPS)
                {
                    FPSTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    FPSTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsBitrate)
                {
                    BitRateTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    BitRateTextBlock.Visibility = Visibility.Collapsed;
                }
                foreach (var item in OBSInfoGrid.Children)
                {
                    BindInfoFontAndColorStyle(tycoonSetting.FunctSetting.InfoSetting.ObsFont, tycoonSetting.FunctSetting.InfoSetting.ObsColor, item as TextBlock);
                }
                // Lays out the visible stream fields again, three per row.
                UpdateGridLayout(OBSInfoGrid);
            }
            else
            {
                OBSInfoGrid.Visibility = Visibility.Collapsed;
            }
            // Rechecks the strip visibility after this section changed.
            RefreshInfoVisibility(tycoonSetting);
        }

        public void BindIsPCInfoStyle(TycoonSetting tycoonSetting)
        {
            if (tycoonSetting == null)
            {
                return;
            }
            // Only the CPU and memory blocks are handled here, each by name.
            if (tycoonSetting.FunctSetting.InfoSetting.IsPC)
            {
                PCInfoGrid.Visibility = Visibility.Visible;
                if (tycoonSetting.FunctSetting.InfoSetting.IsCpuRate)
                {
                    CPUTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    CPUTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsMemoryRate)
                {
                    MemoryTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    MemoryTextBlock.Visibility = Visibility.Collapsed;
                }
                // Font and color are bound to the two blocks directly rather than by looping over
                // the grid's children.
                BindInfoFontAndColorStyle(tycoonSetting.FunctSetting.InfoSetting.PCFont, tycoonSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                BindInfoFontAndColorStyle(tycoonSetting.FunctSetting.InfoSetting.PCFont, tycoonSetting.FunctSetting.InfoSetting.PCColor, MemoryTextBlock);
                // Lays out the visible PC fields again.
                UpdateGridLayout(PCInfoGrid);
            }
            else
            {
                PCInfoGrid.Visibility = Visibility.Collapsed;
            }
            RefreshInfoVisibility(tycoonSetting);
        }

        public void BindIsCalabashInfoStyle(TycoonSetting tycoonSetting)
        {
            if (tycoonSetting == null)
            {
                return;
            }
            // Valvozo selects the session statistics row: duration, time, danmu count, speakers,
            // gifts, new follows and anchor rank.
            if (tycoonSetting.FunctSetting.InfoSetting.IsValvozo)
            {
                CalabashGrid.Visibility = Visibility.Visible;
                // Seven switches map one to one onto seven blocks. The Valvozo font and color then
                // go to every child of the grid.
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoStartSecond)
                {
                    StartDurationTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    StartDurationTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoStampNow)
                {
                    CurrentTimeTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    CurrentTimeTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu)
                {
                    DanmuCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    DanmuCountTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumberGift)
                {
                    GiftCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    GiftCountTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoNewFollow)
                {
                    NewFollowTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    NewFollowTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker)
                {
                    SpeakerCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    SpeakerCountTextBlock.Visibility = Visibility.Collapsed;
                }
                if (tycoonSetting.FunctSetting.InfoSetting.IsValvozoTop)
                {
                    AnchorRankTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    AnchorRankTextBlock.Visibility = Visibility.Collapsed;
                }
                foreach (var item in CalabashGrid.Children)
                {
                    BindInfoFontAndColorStyle(tycoonSetting.FunctSetting.InfoSetting.ValvozoFont, tycoonSetting.FunctSetting.InfoSetting.ValvozoColor, item as TextBlock);
                }
                // Lays out the visible session fields again, three per row.
                UpdateGridLayout(CalabashGrid);
            }
            else
            {
                CalabashGrid.Visibility = Visibility.Collapsed;
            }
            RefreshInfoVisibility(tycoonSetting);
        }

        /// <summary>
        /// The panel stays visible while any one of room, OBS, PC or Valvozo info is enabled.
        /// </summary>
        private void RefreshInfoVisibility(TycoonSetting tycoonSetting)
        {
            var infoItem = tycoonSetting.FunctSetting.InfoSetting;
            //如果几个子项都不显示，父项也不显示
            bool isSubShow = infoItem.IsRoom || infoItem.IsObs || infoItem.IsPC || infoItem.IsValvozo;
            // Shows or hides the top strip from the combined switch value.
            BindInfoStyle(isSubShow);
        }

        public void BindInfoStyle(bool isShowInfo)
        {
            // Collapsed rather than hidden, so the list moves up when the strip is off.
            if (isShowInfo)
            {
                TopPanel.Visibility = Visibility.Visible;
                TopBorder.Visibility = Visibility.Visible;
            }
            else
            {
                TopPanel.Visibility = Visibility.Collapsed;
                TopBorder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Assigns children three per row, in order: the first of each three left-aligned, the
        /// second centered and the third right-aligned.
        /// </summary>
        private void InitPosition(Grid grid)
        {
            int startIndex = 0;
            {
                // Rows needed are the ceiling of children / 3, so 7 children give 3 rows.
                var numColumn = int.Parse(Math.Ceiling((grid.Children.Count / 3.0)).ToString());
                for (int i = 0; i < numColumn; i++)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    // Three column definitions are added on every pass, so 7 children leave 9
                    // definitions, though children use only columns 0 to 2.
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    var index = 1;
                    // Each pass starts at startIndex and stops after three children, so the second
                    // pass handles children 3 to 5.
                    for (int j = startIndex; j < grid.Children.Count; j++)
                    {
                        TextBlock textBlock = grid.Children[j] as TextBlock;
                        Grid.SetRow(textBlock, i);
                        Grid.SetColumn(textBlock, index - 1);
                        if (index == 1)
                        {
                            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        if (index == 2)
                        {
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        }
                        if (index == 3)
                        {
                            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        }
                        index++;
                        if (index > 3)
                        {
                            break;
                        }
                    }
                    startIndex += 3;
                }
            }
        }

        private void UpdateGridLayout(Grid grid)
        {
            // Definitions are rebuilt from scratch on every call, so repeated binds do not pile up
            // rows or columns.
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            List<TextBlock> textBlocks = new List<TextBlock>();
            for (int i = 0; i < grid.Children.Count; i++)
            {
                // Only visible children take part. Collapsed ones keep their old Row and Column
                // values, which have no effect while they are collapsed.
                if (grid.Children[i].Visibility == Visibility.Visible)
                {
                    textBlocks.Add(grid.Children[i] as TextBlock);
                }
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Rows are the ceiling of visible / 3, so five visible blocks give 2 rows.
            var numColumn = (int)Math.Ceiling((textBlocks.Count / 3.0));
            for (int colIndex = 0; colIndex < numColumn; colIndex++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                List<TextBlock> getList = new List<TextBlock>();
                // A full row takes three blocks off the front of the list. The last partial row
                // takes whatever is left.
                if (textBlocks.Count >= 3)
                {
                    getList = textBlocks.GetRange(0, 3);
                    textBlocks.RemoveRange(0, 3);
                }
                else
                {
                    getList = textBlocks;
                }

                for (int j = 0; j < getList.Count; j++)
                {
                    TextBlock textBlock = getList[j];
                    Grid.SetRow(textBlock, colIndex);
                    if (j == 0)
                    {
                        // The first block of a row sits left-aligned in column 0.
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                    else if (j == 1)
                    {
                        //当明细位于第二个时，2个直播间属性共有3个属性，应当位于居中位置
                        if (getList.Count == 3)
                        {
                            // In a full row the second block is centered in column 1.
                            Grid.SetColumn(textBlock, 1);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            // In a row of two, the second block goes right in column 2 and the
                            // middle stays empty. With five visible blocks, row 2 puts block 4 on
                            // the left and block 5 on the right.
                            Grid.SetColumn(textBlock, 2);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        }
                    }
                    else if (j == 2)
                    {
                        // The third block sits right-aligned in column 2.
                        Grid.SetColumn(textBlock, 2);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                }
            }
        }

        /// <summary>
        /// 绑定字体及字体样式
        /// </summary>
        /// <param name="fontJson"></param>
        /// <param name="colorJson"></param>
        /// <param name="textblock"></param>
        public void BindInfoFontAndColorStyle(string fontJson, string colorJson, TextBlock textblock)
        {
            // Defaults apply when the font string is empty.
            WpfFontStyle wpfFontStyle = new WpfFontStyle();
            // With no color string, the foreground uses default(Color), whose alpha is 0.
            Color mineColor = new Color();
            if (!string.IsNullOrEmpty(fontJson))
            {
                // CalabashFont parses the font JSON. A null result skips the font part but keeps
                // the color.
                wpfFontStyle = CalabashFont.WpfFont.LoadJsonString(fontJson);
            }
            if (!string.IsNullOrEmpty(colorJson))
            {
                mineColor = ColorUtils.Convert(colorJson);
            }
            if (textblock != null)
            {
                textblock.Foreground = new SolidColorBrush(mineColor);
                if (wpfFontStyle != null)
                {
                    // A font without a family returns early, after the color has already been
                    // applied, and the previous font stays in place.
                    if (wpfFontStyle.Family == null)
                    {
                        return;
                    }

                    textblock.FontFamily = wpfFontStyle.Family;
                    textblock.FontSize = wpfFontStyle.fontSize;
                    textblock.FontStyle = wpfFontStyle.Style;
                    textblock.FontWeight = wpfFontStyle.Weight;
                    // Underline and strikethrough are added or removed explicitly, because the
                    // same info TextBlock is bound again each time the settings change.
                    if (wpfFontStyle.Underline)
                    {
                        textblock.TextDecorations.Add(TextDecorations.Underline);
                    }
                    else
                    {
                        foreach (var item in TextDecorations.Underline)
                        {
                            textblock.TextDecorations.Remove(item);
                        }
                    }
                    if (wpfFontStyle.Strikethrough)
                    {
                        textblock.TextDecorations.Add(TextDecorations.Strikethrough);
                    }
                    else
                    {
                        foreach (var item in TextDecorations.Strikethrough)
                        {
                            textblock.TextDecorations.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same color rule as BindInfoFontAndColorStyle, without touching the font. The live
        /// warning colors for stream and PC values go through here.
        /// </summary>
        public void BindInfoColorStyle(string colorJson, TextBlock textBlock)
        {
            Color mineColor = new Color();
            if (!string.IsNullOrEmpty(colorJson))
            {
                mineColor = ColorUtils.Convert(colorJson);
            }
            if (textBlock != null)
            {
                textBlock.Foreground = new SolidColorBrush(mineColor);
            }
        }
        #endregion

        #region 显示房间/obs/pc/土豪硅谷数据

        internal void SetRoomInfo(TycoonSetting tycoonSetting, List<DisplayProperty> propertyList)
        {
            try
            {
                // A null list leaves the labels unchanged.
                if (propertyList == null)
                {
                    return;
                }
                // The labels are updated on this window's dispatcher, so the call can come from a
                // worker thread.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    for (int i = 0; i < this.RoomInfoGrid.Children.Count; i++)
                    {
                        TextBlock label = this.RoomInfoGrid.Children[i] as TextBlock;
                        // Labels beyond the end of the list keep their previous text.
                        if (i < propertyList.Count)
                        {
                            DisplayProperty proprety = propertyList[i];
                            string text = string.Empty;
                            // An empty value shows the loading placeholder instead of a number.
                            if (string.IsNullOrEmpty(proprety.ValueUint))
                            {
                                text = Encrypt.TEXT("获取中");
                            }
                            else if (proprety.Type == PropertyType.SCORE)
                            {
                                // Score values are formatted by GiftBLL, in detailed or compact
                                // form depending on IsNumberDetail.
                                if (tycoonSetting.FunctSetting.InfoSetting.IsNumberDetail)
                                {
                                    text = string.Format("{0}：{1}", proprety.DisplayText, GiftBLL.GetGiftScoreDetailValue(proprety.ValueUint));
                                }
                                else
                                {
                                    text = string.Format("{0}：{1}", proprety.DisplayText, GiftBLL.GetGiftScoreSmartValue(proprety.ValueUint));
                                }
                            }
                            else
                            {
                                // Other values show DisplayText, a full-width colon and the raw
                                // value.
                                text = string.Format("{0}：{1}", proprety.DisplayText, proprety.ValueUint);
                            }
                            label.Text = text;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Updates the stream labels directly, without the dispatcher, so this method is expected
        /// to run on the UI thread.
        /// </summary>
        internal void SetOBSInfo(TycoonSetting tycoonSetting, int totalFrame, int lostFrame, int fps, int speed)
        {
            // Negative counts are clamped to 0.
            totalFrame = totalFrame <= 0 ? 0 : totalFrame;
            lostFrame = lostFrame <= 0 ? 0 : lostFrame;
            // Lost rate in percent, rounded to two decimals, with a total of 0 divided as if it
            // were 1. For example, 30 lost out of 200 gives 15, and 7 out of 3000 gives 0.23.
            double lostRate = Math.Round(((double)(lostFrame * 1.0 / (totalFrame > 0 ? totalFrame : 1))) * 100, 2);
            // Capped at 100 when the lost count exceeds the total.
            lostRate = lostRate > 100 ? 100 : lostRate;
            LostFrameTextBlock.Text = string.Format(Encrypt.TEXT("丢帧：{0}({1}%)"), lostFrame, lostRate);
            string lostColorJson = tycoonSetting.FunctSetting.InfoSetting.ObsColor;
            // At 10 percent or more, the warning color is used for both the lost-frame and the
            // bitrate labels.
            if (lostRate >= 10)
            {
                lostColorJson = tycoonSetting.FunctSetting.InfoSetting.ObsWarningColor;
            }
            BindInfoColorStyle(lostColorJson, LostFrameTextBlock);
            BindInfoColorStyle(lostColorJson, BitRateTextBlock);
            fps = fps <= 0 ? 0 : fps;
            FPSTextBlock.Text = string.Format(Encrypt.TEXT("FPS：{0}"), fps);
            string fpsColorJson = tycoonSetting.FunctSetting.InfoSetting.ObsColor;
            // An fps from 1 to 15 is shown in the warning color. 0 keeps the normal color.
            if (fps <= 15 && fps != 0)
            {
                fpsColorJson = tycoonSetting.FunctSetting.InfoSetting.ObsWarningColor;
            }
            BindInfoColorStyle(fpsColorJson, FPSTextBlock);
            speed = speed <= 0 ? 0 : speed;
            // Integer arithmetic: speed 250000 gives 8 * 250000 / 1000 = 2000, and speed 100 gives
            // 0.
            BitRateTextBlock.Text = string.Format(Encrypt.TEXT("码率：{0}kb/s"), (8 * speed / 1000));
        }

        internal void SetPCInfo(TycoonSetting tycoonSetting, string cpuData, string memoryData)
        {
            try
            {
                // All label updates run on the dispatcher, so the call can come from a worker
                // thread.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // The strip shows only when IsInfoMenu is on and at least one section is
                    // enabled. This runs on each update and can override what the Bind... methods
                    // set.
                    bool menu = tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
                    var infoItem = tycoonSetting.FunctSetting.InfoSetting;
                    //如果几个子项都不显示，父项也不显示
                    bool isSubShow = infoItem.IsRoom || infoItem.IsObs || infoItem.IsPC || infoItem.IsValvozo;
                    BindInfoStyle(menu && isSubShow);
                    string warningColor = string.Empty;
                    // An empty CPU string leaves the old text and color.
                    if (!string.IsNullOrEmpty(cpuData))
                    {
                        CPUTextBlock.Text = Encrypt.TEXT("CPU：") + cpuData;
                        //颜色警告
                        if (cpuData.EndsWith("%"))
                        {
                            // A value ending in % is parsed without the sign. 75.5% gives 75.5,
                            // and from 70 upward the warning color applies, so 70% warns and 69.9%
                            // does not.
                            var rate = double.Parse(cpuData.Substring(0, cpuData.Length - 1));
                            if (rate >= 70)
                            {
                                BindInfoColorStyle(tycoonSetting.FunctSetting.InfoSetting.PCWarningColor, CPUTextBlock);
                            }
                            else
                            {
                                BindInfoColorStyle(tycoonSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                            }
                        }
                        else
                        {
                            // A value without a percent sign always uses the normal color.
                            BindInfoColorStyle(tycoonSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                        }
                    }
                    if (!string.IsNullOrEmpty(memoryData))
                    {
                        // Memory text is updated without any color change.
                        MemoryTextBlock.Text = Encrypt.TEXT("内存：") + memoryData;
                        if (memoryData.EndsWith("%"))
                        {
                            var rate = double.Parse(memoryData.Substring(0, memoryData.Length - 1));
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }

        }

        internal void SetVALVOZOInfo(TycoonSetting tycoonSetting, string duration, string currentTime, DanmuTotalInfo danmuInfo)
        {
            try
            {
                // Same strip visibility rule as SetPCInfo, but it runs on the calling thread
                // before the text updates are queued.
                bool menu = tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
                var infoItem = tycoonSetting.FunctSetting.InfoSetting;
                //如果几个子项都不显示，父项也不显示
                bool isSubShow = infoItem.IsRoom || infoItem.IsObs || infoItem.IsPC || infoItem.IsValvozo;
                BindInfoStyle(menu && isSubShow);
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // An empty duration or time string leaves that label as it was.
                    if (!string.IsNullOrEmpty(duration))
                    {
                        StartDurationTextBlock.Text = Encrypt.TEXT("时长：") + duration;
                    }
                    if (!string.IsNullOrEmpty(currentTime))
                    {
                        CurrentTimeTextBlock.Text = Encrypt.TEXT("时间：") + currentTime;
                    }
                    // The counts come from danmuInfo. A null value skips the danmu, speaker and
                    // gift labels.
                    if (danmuInfo != null)
                    {
                        this.DanmuCountTextBlock.Text = Encrypt.TEXT("弹幕：") + danmuInfo.ChatMessageTotal.ToString();
                        this.SpeakerCountTextBlock.Text = Encrypt.TEXT("发言：") + danmuInfo.UserTotal.ToString();
                        string name = string.Empty;
                        // The gift label is prefixed with the default currency's name and a colon
                        // when one is set, and shown bare otherwise.
                        if (ClientProxy.Instance().DefaultCurrency != null)
                        {
                            name = ClientProxy.Instance().DefaultCurrency.Name + Encrypt.TEXT("：");
                        }
                        // Totals of 1000 or more use PlatformBLL's compact form. Smaller ones are
                        // shown as plain numbers, so 999 shows as 999.
                        var val = danmuInfo.GiftScoreTotal >= 1000 ? PlatformBLL.SmartExpression(danmuInfo.GiftScoreTotal.ToString()) : danmuInfo.GiftScoreTotal.ToString();
                        this.GiftCountTextBlock.Text = name + val;
                    }
                }));
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }
        #endregion
    }
}
