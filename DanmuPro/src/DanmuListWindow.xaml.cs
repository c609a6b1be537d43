/*
 * Shows one always-on-top overlay window that lists live-room messages and can show a header of
 * room, stream, PC and session statistics above them. Callers push each message through
 * AddToPanel. It picks one formatter by message type and sender role, turns the user's format
 * tokens into coloured text runs and images, applies the configured font, and appends the line,
 * trimming old ones. The BindIs...Style methods switch and lay out the header sections, and the
 * Set...Info methods fill them. A one-second timer re-asserts topmost placement when a listed
 * program fills the screen. A right-click menu window from RightButtonWindow.Instance() is rewired
 * to this window and its guid on every right click.
 */
using CalabashFont;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.ViewBLL;
using DanmuPro.UserControls;
using Calabash.Platform.Model;
using Color = System.Windows.Media.Color;
using ColorUtils = CalabashTools.ColorUtils;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Documents;

namespace DanmuPro
{
    /// <summary>
    /// ChatListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DanmuListWindow : Window
    {
        #region Member

        /// <summary>
        /// 窗口ID
        /// </summary>
        private string guid;

        /// <summary>
        /// 主窗口句柄
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// 是否显示序号
        /// </summary>
        private bool isShowIndex;

        /// <summary>
        /// 右键菜单窗口
        /// </summary>
        private RightButtonWindow rightButtonWindow;

        /// <summary>
        /// 窗口位置修改事件
        /// </summary>
        internal event EventHandler<LocationMessageEventArgs> OnWindowLocationChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// 窗口初始化
        /// </summary>
        public DanmuListWindow(string guid, MainWindow mainWindow)
        {
            // InitializeComponent must run before anything else here, because every named element
            // used below, such as DanmuContentPanel, DanmuScrollViewer, TopBar and the header
            // grids, is created by it.
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            this.mainWindow = mainWindow;
            // Topmost starts on. Timer_Tick forces the window back in front only while this flag
            // stays true, and WindowTopmost or WindowMouseThrough can change it later.
            this.Topmost = true;
            this.ShowInTaskbar = false;
            this.guid = guid;
            // When this flag is true, every formatter starts a line with the item's index in red
            // followed by a green separator, ahead of the avatar and other tokens. It starts off
            // here.
            this.isShowIndex = false;
            
            // The menu comes from RightButtonWindow.Instance() rather than being created per
            // window, so it is not bound to this window until Window_MouseRightButtonDown rewires
            // it on each right click.
            rightButtonWindow = RightButtonWindow.Instance();
            // Clearing the panel at construction means it holds only lines added later through
            // AddToPanel, so the 100-line trim and the oldest-first removals count only real
            // messages.
            DanmuContentPanel.Children.Clear();

            // Drag and wheel handling for the message area is attached once, here in the
            // constructor, so it works before the window has loaded.
            ScrollViewerAddEvent();
        }

        #endregion

        #region Event

        /// <summary>
        /// 弹幕区域事件绑定
        /// </summary>
        private void ScrollViewerAddEvent()
        {
            //单击弹幕区 可拖动窗口
            DanmuScrollViewer.PreviewMouseLeftButtonDown += (o, e) =>
            {
                try
                {
                    // Pressing anywhere in the message area starts a window drag. The tunnelling
                    // preview event is used so this runs before the text blocks and images inside
                    // the scroll viewer can take the press.
                    this.OnDragWindow();
                }
                catch (Exception ex)
                {
                    CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                }
            };
            //屏蔽弹幕区的鼠标滚轮事件
            DanmuScrollViewer.PreviewMouseWheel += (o, e) =>
            {
                try
                {
                    // Every wheel event is marked handled, so the user cannot scroll the list by
                    // hand. The view moves only when AddToPanel calls ScrollToEnd, which keeps the
                    // newest line in sight.
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
                }
            };
        }

        /// <summary>
        /// 单击窗口 可拖动窗口
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Presses on parts of the window outside the message area, such as the header,
                // reach this bubbling handler and drag the window the same way.
                this.OnDragWindow();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 拖动窗口事件
        /// </summary>
        public void OnDragWindow()
        {
            try
            {
                // DragMove blocks until the left button is released, and it throws
                // InvalidOperationException when the button is not pressed at the time of the
                // call. The catch only logs, so neither mouse handler sees that exception.
                this.DragMove();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
            }
            finally
            {
                //当拖动操作结束时触发位置修改事件
                if (OnWindowLocationChanged != null)
                {
                    double Left = this.Left;
                    double Top = this.Top;

                    // Left and Top are read after DragMove has returned, so they hold the position
                    // where the drag ended, not where it started.
                    OnWindowLocationChanged(this, new LocationMessageEventArgs(Left, Top, guid));
                }
            }
        }

        /// <summary>
        /// 右击窗口 打开右键菜单
        /// </summary>
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The menu's event handlers are reset before showing it, so its actions run against
            // the window that opened it most recently rather than an earlier one.
            ResetRightButtonWindowHandler();
            // The guid tells the menu which list window it belongs to.
            // RightButtonWindow_OnThroughClick later reads it back to find the matching tab in the
            // main window.
            rightButtonWindow.guid = guid;
            // The cursor position is taken relative to the grid and converted to screen
            // coordinates, so the menu's top-left corner appears at the click point.
            System.Windows.Point p = Mouse.GetPosition(DanmuListWindowGrid); ;
            System.Windows.Point point = DanmuListWindowGrid.PointToScreen(p);
            rightButtonWindow.Left = point.X;
            rightButtonWindow.Top = point.Y;
            rightButtonWindow.Show();
            // Show alone can leave the menu behind other topmost windows. SetWindowPos with
            // HWND_TOPMOST raises it to the top of the z-order. Left and Top are WPF values
            // converted to pixels for the native call, SWP_NOSIZE keeps the menu's current size
            // (so the zero width and height are ignored), and SWP_SHOWWINDOW makes it visible.
            SetWindowPos(
                new WindowInteropHelper(rightButtonWindow).Handle, HWND_TOPMOST, (int)BLL.PCInfoBLL.ConvertDPIToPixels(rightButtonWindow.Left),
                (int)BLL.PCInfoBLL.ConvertDPIToPixels(rightButtonWindow.Top), 0, 0, SWP_NOSIZE | SWP_SHOWWINDOW);
        }

        /// <summary>
        /// 窗口加载时触发
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化弹幕条样式
            InitTopBar();

            //初始化顶部数据
            InitTopInfo();

            //置顶
            SetWindowTopmost();
        }

        /// <summary>
        /// 初始化弹幕条样式
        /// </summary>
        private void InitTopBar()
        {
            // The header's cancel button closes this list. It looks for the main window's summary
            // control whose guid equals TopBar.ListGuid, so nothing happens until
            // BindIsRoomInfoStyle has stored that guid on the header.
            this.TopBar.CancelButton.Click += (o, e) =>
            {
                foreach (var control in mainWindow.SummaryPanel.Children)
                {
                    var summaryControl = control as DesktopSummaryControl;
                    if (summaryControl != null && summaryControl.guid.Equals(TopBar.ListGuid))
                    {
                        // Clicking the summary control's start button through code lets that
                        // control run its own stop path. The main window's started-list counter
                        // then drops by one. TryParse leaves count at 0 for text it cannot parse,
                        // so such text becomes "-1", and "3" becomes "2".
                        summaryControl.Button_Click(summaryControl.StartButton, null);
                        int count = 0;
                        int.TryParse(mainWindow.StartListCount.Text, out count);
                        mainWindow.StartListCount.Text = (count - 1).ToString();
                        // The window is hidden rather than closed, and its lines are cleared, so
                        // this same instance stays alive and empty for the next time the list is
                        // shown.
                        this.Hide();
                        ClearDanmuList();
                        // The loop stops at the first matching summary control, so only one stop,
                        // one count change and one hide happen per click.
                        break;
                    }
                }
            };
        }

        /// <summary>
        /// 初始化顶部数据
        /// </summary>
        private void InitTopInfo()
        {
            // Each child of the room header is cast to TextBlock and shows the loading placeholder
            // until SetRoomInfo writes real values into it.
            foreach (var child in RoomInfoGrid.Children)
            {
                var textblock = child as TextBlock;
                textblock.Text = Encrypt.TEXT("获取中");
            }
        }

        /// <summary>
        /// 重置右键菜单点击事件
        /// </summary>
        private void ResetRightButtonWindowHandler()
        {
            // The menu's events are reset and then subscribed again on every right click.
            // RevertHandler runs first, and all seven menu events are then tied to this window's
            // handlers.
            rightButtonWindow.RevertHandler();
            rightButtonWindow.OnOpenClick += RightButtonWindow_OnOpenClick;
            rightButtonWindow.OnCheckClick += RightButtonWindow_OnCheckClick;
            rightButtonWindow.OnReconnectClick += RightButtonWindow_OnReconnectClick;
            rightButtonWindow.OnThroughClick += RightButtonWindow_OnThroughClick;
            rightButtonWindow.OnPauseClick += RightButtonWindow_OnPauseClick;
            rightButtonWindow.OnCloseClick += RightButtonWindow_OnCloseClick;
            rightButtonWindow.OnExitClick += RightButtonWindow_OnExitClick;
        }

        /// <summary>
        /// 右键菜单点击启动管理器
        /// </summary>
        private void RightButtonWindow_OnOpenClick()
        {
            // Brings the main window forward; this list window only relays the menu action.
            mainWindow.TopmostWindow();
        }

        /// <summary>
        /// 右键菜单点击检查新版本
        /// </summary>
        private void RightButtonWindow_OnCheckClick()
        {
            // Starts a manual update check in the main window; nothing in this window changes.
            mainWindow.CheckUpdateArtificial();
        }

        /// <summary>
        /// 右键菜单点击重新连接
        /// </summary>
        private void RightButtonWindow_OnReconnectClick()
        {
            // Asks the main window to reconnect; the list keeps its current lines while that
            // happens.
            mainWindow.ReConnect();
        }

        /// <summary>
        /// 右键菜单点击鼠标穿透
        /// </summary>
        private void RightButtonWindow_OnThroughClick()
        {
            // Mouse-through is stored per list in the settings, in the entry whose Guid equals
            // this window's guid. The entry is found again by a separate Find for each of the two
            // reads and for the write.
            var setting = Settings.Instance("settings.ini");
            bool isMouseThrough = setting.desktopSetting.desktopListSetting.list.Find((x) => { return x.Guid.Equals(guid); }).StyleSetting.IsMousePenet;
            bool isPinTop = setting.desktopSetting.desktopListSetting.list.Find((x) => { return x.Guid.Equals(guid); }).StyleSetting.IsTop;
            // The stored flag is flipped, written back into the same entry, and saved as JSON
            // before the window style changes. The file therefore already holds the new state when
            // WindowMouseThrough applies it.
            isMouseThrough = !isMouseThrough;
            setting
            .desktopSetting
            .desktopListSetting
            .list
            .Find((x) => { return x.Guid.Equals(guid); })
            .StyleSetting
            .IsMousePenet = isMouseThrough;

            setting.SaveDesktopList(setting.desktopSetting.desktopListSetting.ToJson());

            // The stored pin-top flag is passed along, so turning mouse-through off restores the
            // user's own topmost choice instead of keeping the topmost state that mouse-through
            // forces on.
            WindowMouseThrough(isMouseThrough, isPinTop);

            // The main window shows this flag as a checkbox on the tab for this list. Only the
            // first tab whose tabItemGuid equals the menu's guid is updated, so the checkbox and
            // the overlay agree.
            foreach (var TabControl in mainWindow.DeskdalneLorListTab.Items)
            {
                TabItem tab = TabControl as TabItem;
                if (tab != null)
                {
                    var content = tab.Content;
                    TabItemControl tabItem = content as TabItemControl;
                    if (tabItem != null && tabItem.tabItemGuid.Equals(rightButtonWindow.guid))
                    {
                        tabItem.DanmuListMouseThroughCheckBox.IsChecked = isMouseThrough;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 右键菜单点击暂停弹幕
        /// </summary>
        private void RightButtonWindow_OnPauseClick()
        {
            // The menu label switches between the pause and resume texts on each click, while
            // mainWindow.Pause is called every time. Label and pause state stay in step only
            // because both flip on every click through this handler.
            if (rightButtonWindow.PauseTextBlock.Text.Equals(Encrypt.TEXT("暂停弹幕")))
            {
                rightButtonWindow.PauseTextBlock.Text = Encrypt.TEXT("继续弹幕");
            }
            else
            {
                rightButtonWindow.PauseTextBlock.Text = Encrypt.TEXT("暂停弹幕");
            }
            // The pause call goes to the main window, so it is not limited to this list window;
            // only the label change happens here.
            mainWindow.Pause();
        }

        /// <summary>
        /// 右键菜单点击关闭弹幕窗口
        /// </summary>
        private void RightButtonWindow_OnCloseClick()
        {
            // Runs the same close sequence as the header cancel button in InitTopBar: stop through
            // the matching summary control, lower the started-list count by one, hide this window
            // and clear its lines.
            foreach (var control in mainWindow.SummaryPanel.Children)
            {
                var summaryControl = control as DesktopSummaryControl;
                if (summaryControl != null && summaryControl.guid.Equals(TopBar.ListGuid))
                {
                    summaryControl.Button_Click(summaryControl.StartButton, null);
                    int count = 0;
                    int.TryParse(mainWindow.StartListCount.Text, out count);
                    mainWindow.StartListCount.Text = (count - 1).ToString();
                    this.Hide();
                    ClearDanmuList();
                    break;
                }
            }
        }

        /// <summary>
        /// 右键菜单点击退出
        /// </summary>
        private void RightButtonWindow_OnExitClick()
        {
            // Exit is delegated to the main window, which owns the shutdown of the whole program.
            mainWindow.ExitSystem();
        }

        #endregion

        #region Topmost

        /// <summary>
        /// 始终置顶代码
        /// </summary>
        private void SetWindowTopmost()
        {
            // The native handle is read in Loaded because WindowInteropHelper.Handle is zero until
            // the window's native window exists. The timer passes this handle to SetWindowPos.
            hWnd = new WindowInteropHelper(this).Handle;
            // allowShowTop is static, so setting it here affects every list window, not just this
            // one.
            allowShowTop = true;
            timer = new DispatcherTimer();
            // A DispatcherTimer ticks on the UI thread, so Timer_Tick can read IsVisible, Topmost,
            // Left and Top directly. Once a second is how often the full-screen check below runs.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// 始终置顶计时器
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // The overlay is forced back in front only when four things hold: the window allows
            // it, the user wants it topmost, the window is visible, and a listed program owns a
            // full-screen foreground window. The check runs once per second.
            isShowTop = allowShowTop && this.Topmost && this.IsVisible && IsDanmulistTopExeRunning();
            // When a re-raise is due, the window is placed above all non-topmost windows at its
            // current position converted to pixels. SWP_NOSIZE keeps the current size, so only the
            // z-order and position are reapplied.
            if (isShowTop)
            {
                //置顶设置
                SetWindowPos(hWnd, HWND_TOPMOST, (int)BLL.PCInfoBLL.ConvertDPIToPixels(this.Left),
                (int)BLL.PCInfoBLL.ConvertDPIToPixels(this.Top), 0, 0, SWP_NOSIZE | SWP_SHOWWINDOW);
            }
        }

        #endregion

        #region Win32API

        #region WindowsAPI

        /// <summary>
        /// These are the flag and insert-after values passed to SetWindowPos in this class:
        /// SWP_NOSIZE keeps the size, SWP_SHOWWINDOW shows the window, and HWND_TOPMOST places it
        /// above all non-topmost windows.
        /// </summary>
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int HWND_TOPMOST = -1;
        /// <summary>
        /// The foreground, desktop and shell handles are the three handles IsDanmulistTopExeRunning
        /// compares when it decides whether a full-screen program is in front.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        private static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll", EntryPoint = "GetShellWindow")]
        private static extern IntPtr GetShellWindow();
        /// <summary>
        /// GetWindowRect writes the window's screen rectangle, in pixels, into the out argument.
        /// SetLastError is enabled, but the return value is not checked where it is called.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        private static extern int GetWindowRect(IntPtr hwnd, out RECT rc);
        /// <summary>
        /// RECT mirrors the native layout of four ints in Left, Top, Right, Bottom order, so it
        /// marshals directly as GetWindowRect's out argument. Width is Right - Left and height is
        /// Bottom - Top.
        /// </summary>
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
        }
        /// <summary>
        /// 获取窗口所属的进程ID
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(int hwnd, ref int lProcessId);
        /// <summary>
        /// 设置控件置顶或取消置顶
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int Width, int Height, int flags);

        /// <summary>
        /// The timer is created and started by SetWindowTopmost when the window loads; its Tick
        /// handler performs the once-a-second topmost check.
        /// </summary>
        private DispatcherTimer timer;

        /// <summary>
        /// The native handle of this window, captured when the window loads. Timer_Tick passes it
        /// to SetWindowPos on every re-raise.
        /// </summary>
        private IntPtr hWnd;

        /// <summary>
        /// 允许窗口置顶
        /// </summary>
        private static bool allowShowTop = true;

        /// <summary>
        /// 应该显示窗口置顶
        /// </summary>
        private static bool isShowTop = false;

        #endregion

        #region DanmulistTop 白名单

        /// <summary>
        /// Both handles are static and are fetched again on every call of IsDanmulistTopExeRunning
        /// before use, so they hold the values from the most recent check.
        /// </summary>
        private static IntPtr desktopHandle; //桌面窗口句柄
        private static IntPtr shellHandle; //Shell窗口句柄

        /// <summary>
        /// 检查桌面置顶应用白名单是否运行
        /// </summary>
        private static bool IsDanmulistTopExeRunning()
        {
            // A fixed list of process names, without extension, that get the forced topmost
            // treatment. The comparison below trims both sides and lowercases them, so differences
            // in case or surrounding spaces still match.
            string[] applyTopList = { Encrypt.TEXT("obs"), Encrypt.TEXT("obs32"), Encrypt.TEXT("obs64"), Encrypt.TEXT("pandatool"), Encrypt.TEXT("plulive"), Encrypt.TEXT("bililivehime"), Encrypt.TEXT("tgame"), Encrypt.TEXT("crossfire"), Encrypt.TEXT("deadbydaylight") };
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
            IntPtr foregroundWindow = GetForegroundWindow();
            // GetWindowThreadProcessId writes the owning process id through its reference
            // argument, so processThread holds a process id despite its name. A value of 0 means
            // no process was found for the foreground handle, and the check returns false.
            int processThread = GetProcessThreadFromWindow(foregroundWindow.ToInt32());
            if (processThread > 0)
            {
                // The name to match comes from the process that owns the foreground window, not
                // from any list of running processes.
                System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processThread);
                string processName = process.ProcessName;

                bool isMask = false;
                //获取Windows桌面句柄
                desktopHandle = GetDesktopWindow();
                //获取Windows Shell句柄
                shellHandle = GetShellWindow();
                //桌面置顶
                isMask = false;
                // The foreground handle is fetched again here. The desktop and shell windows are
                // excluded, so an empty desktop in front does not count as a full-screen program.
                IntPtr hWnd = GetForegroundWindow(); //获取当前激活窗口的句柄
                if (!hWnd.Equals(IntPtr.Zero) && !hWnd.Equals(desktopHandle) && !hWnd.Equals(shellHandle))
                {
                    RECT rc;
                    GetWindowRect(hWnd, out rc); //获取窗口尺寸
                    System.Drawing.Rectangle r = System.Windows.Forms.Screen.FromHandle(hWnd).Bounds; //获取当前屏幕的对应的资料矩形
                    // A window counts as full-screen only if its size equals the bounds of its
                    // monitor exactly. A 1920×1080 game on a 1920×1080 screen passes; a maximised
                    // 1920×1040 window above a taskbar does not, because 1040 differs from 1080.
                    if ((rc.Bottom - rc.Top == r.Height) && (rc.Right - rc.Left == r.Width))
                    {
                        isMask = true;
                    }
                }
                // The full-screen test comes first, and only then is the process name matched. A
                // listed program running in a normal window, or a full-screen program not on the
                // list, both give false.
                if (!isMask)
                {
                    return false;
                }
                else
                {
                    // The first matching name returns true at once. If no name matches, the method
                    // falls through to the final return false.
                    foreach (var each in applyTopList)
                    {
                        if (processName.Trim().ToLower() == each.Trim().ToLower())
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 返回窗口的标识
        /// </summary>
        /// <param name="hwnd">目标窗口的句柄</param>
        /// <returns></returns>
        private static int GetProcessThreadFromWindow(int hwnd)
        {
            // processthread starts at 0. GetWindowThreadProcessId's own return value, the thread
            // id, is discarded, and only the process id it writes back is returned; it stays 0 if
            // nothing is written.
            int processthread = 0;
            GetWindowThreadProcessId(hwnd, ref processthread);
            return processthread;
        }
        #endregion

        #endregion

        #region Update

        /// <summary>
        /// 把弹幕加入弹幕列表
        /// </summary>
        public void AddToPanel(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // A missing item or missing per-list settings adds nothing. Every formatter below
            // reads desktopSetting.FunctSetting, so this check must come first.
            if (showItem == null || desktopSetting == null)
            {
                return;
            }
            // This blank text block stays in place for message types and roles without a
            // formatter. It has no inlines, so the Inlines check below drops such items.
            TextBlock textBlock = new TextBlock();
            // This holds the font key from the chosen formatter's settings section. It stays empty
            // when no branch matches, but in that case the item is dropped before the font is
            // looked up.
            string font = string.Empty;

            //通知
            if (showItem.type == Distribute.ShowItem.Type.System
                || showItem.type == Distribute.ShowItem.Type.Error
                || showItem.type == Distribute.ShowItem.Type.Warning
                || showItem.type == Distribute.ShowItem.Type.Notice)
            {
                // The System, Error, Warning and Notice types share one formatter, which picks the
                // text colour from the type; they all use the notice font.
                textBlock = SetNoticeStyle(showItem, desktopSetting);
                font = desktopSetting.FunctSetting.NoticeSetting.ContentFont;
            }
            //弹幕
            else if (showItem.type == Distribute.ShowItem.Type.Chat)
            {
                // The sender's role picks both the formatter and the font key. A role other than
                // Audience, Manager, Anchor or Super leaves the blank text block in place, and the
                // item is skipped.
                UserRole role = (showItem.danmu as ChatMessage).FromUser.Role;
                if (role == UserRole.Audience)
                {
                    textBlock = SetDanmuAudienceStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.DanmuSetting.AudiDanmuFont;
                }
                else if (role == UserRole.Manager)
                {
                    textBlock = SetDanmuManagerStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.DanmuSetting.ManagerDanmuFont;
                }
                else if (role == UserRole.Anchor)
                {
                    textBlock = SetDanmuAnchorStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.DanmuSetting.AnchorDanmuFont;
                }
                else if (role == UserRole.Super)
                {
                    textBlock = SetDanmuSuperStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.DanmuSetting.SuperDanmuFont;
                }
            }
            //礼物
            else if (showItem.type == Distribute.ShowItem.Type.Gift)
            {
                // Gift messages are split on IsFree into the free and paid formats. Each has its
                // own switches, format string and font key in the shared gift settings.
                if ((showItem.danmu as SendGiftMessage).IsFree)
                {
                    textBlock = SetGiftFreeStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.GiftSetting.FreeFont;
                }
                else
                {
                    textBlock = SetGiftPayStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.GiftSetting.PayFont;
                }
            }
            //入场
            else if (showItem.type == Distribute.ShowItem.Type.Join)
            {
                // Join messages from Super users get the super join format; every other role,
                // including Anchor and Manager, gets the normal join format.
                if ((showItem.danmu as JoinRoomMessage).FromUser.Role == UserRole.Super)
                {
                    textBlock = SetJoinSuperStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.JoinSetting.SuperFont;
                }
                else
                {
                    textBlock = SetJoinNormalStyle(showItem, desktopSetting);
                    font = desktopSetting.FunctSetting.JoinSetting.JoinFont;
                }
            }
            //关注
            else if (showItem.type == Distribute.ShowItem.Type.Follow)
            {
                // Follow messages have one formatter and one font, whatever the sender's role.
                textBlock = SetFollowStyle(showItem, desktopSetting);
                font = desktopSetting.FunctSetting.FollowSetting.ContentFont;
            }
            //签到
            else if (showItem.type == Distribute.ShowItem.Type.SignIn)
            {
                // Sign-in items have one formatter and read their font from the sign-in section.
                textBlock = SetSignInStyle(showItem, desktopSetting);
                font = desktopSetting.FunctSetting.SignInSetting.ContentFont;
            }
            // A formatter that added no inlines, for example because every token in its format is
            // switched off, leaves nothing to show. The item is dropped before any font lookup or
            // UI work.
            if (textBlock == null) return;
            if (textBlock.Inlines.Count == 0) return;
            // The stored font description is resolved through FontBLL. If it resolves to null, the
            // line keeps the size 15 and default face set by GetNewTextBlock.
            WpfFont.WpfFontStyle wpfFont = BLL.FontBLL.GetWpfFont(font);
            //设置字体
            if (wpfFont != null)
            {
                textBlock.FontFamily = wpfFont.Family;
                textBlock.FontStyle = wpfFont.Style;
                textBlock.FontSize = wpfFont.fontSize;
                textBlock.FontWeight = wpfFont.Weight;
                // Decorations are only ever added here, never removed, because each text block is
                // new and starts without any.
                if (wpfFont.Underline)
                {
                    textBlock.TextDecorations.Add(TextDecorations.Underline);
                }
                if (wpfFont.Strikethrough)
                {
                    textBlock.TextDecorations.Add(TextDecorations.Strikethrough);
                }
            }
            // A short sample string is measured in the line's final font, and its height becomes
            // the size limit for every inline image. Avatars and emoji therefore grow with the
            // configured font size instead of keeping the 18 set in GetNewImage.
            Size measured = MeasureTextSize(Encrypt.TEXT("测试"), textBlock.FontSize, textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
            // Only images held in InlineUIContainer are adjusted. Adding a UIElement to Inlines
            // wraps it in such a container, so these are exactly the images the formatters added.
            foreach (var item in textBlock.Inlines)
            {
                //表情的宽高等比一致
                if (item is InlineUIContainer)
                {
                    // Every image comes from GetNewImage, which returns an Image or an
                    // AnimatedGIFControl assigned to an Image variable, so this cast finds the
                    // control in containers the formatters built.
                    Image image = (item as InlineUIContainer).Child as Image;
                    image.MaxHeight = measured.Height;  //等比调整表情大小
                    // Images tagged with the icon marker are avatars: they are clipped to a circle
                    // and made square. With a measured height of 20, the ellipse has radius (20 -
                    // 1) / 2 = 9.5 and is centred at (10, 10), so half a unit of edge is trimmed
                    // all round.
                    if (image.Tag != null && image.Tag.ToString() == Encrypt.TEXT("[icon]"))
                    {
                        double thickness = 1;
                        var geometry = new EllipseGeometry();//图片裁切
                        geometry.RadiusX = (measured.Height - thickness) / 2;
                        geometry.RadiusY = (measured.Height - thickness) / 2;
                        geometry.Center = new System.Windows.Point((measured.Height) / 2, (measured.Height) / 2);
                        image.Clip = geometry;
                        image.MaxWidth = image.MaxHeight;  //等比调整表情大小
                        // The right margin of 4 spaces the avatar from the next run, and the
                        // bottom margin of -4 lowers it toward the text baseline. This replaces
                        // the margin set in GetNewImage.
                        image.Margin = new Thickness(0, 0, 4, -4);
                    }
                }
            }
            // Failures in the panel update are logged in the catch below. The caller gets no
            // exception back, so one bad line does not stop later ones.
            try
            {
                // Adding the line, trimming old lines and scrolling run together inside one
                // Refresh callback, in that order, so the scroll happens after the new line is in
                // place and after any trim.
                this.Refresh(() =>
                {
                    //添加弹幕到面板
                    DanmuContentPanel.Children.Add(textBlock);

                    //当弹幕超过100条时
                    if (DanmuContentPanel.Children.Count >= 100)
                    {
                        //移除顶部50条数据
                        for (int i = 50; DanmuContentPanel.Children.Count > 0 && i > 0; i--)
                        {
                            // When the count reaches 100 after adding, the 50 oldest lines at the
                            // top are removed. For example, 99 lines plus one new line make 100,
                            // which is trimmed to 50; the next trim comes 50 additions later. The
                            // loop also stops if the panel runs empty.
                            DanmuContentPanel.Children.RemoveAt(0);
                        }
                    }

                    //滚动到底部
                    DanmuScrollViewer.ScrollToEnd();
                });
            }
            catch (Exception e)
            {
                // Only the message is logged; the exception is swallowed and AddToPanel returns
                // normally.
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 计算字符串尺寸
        /// </summary>
        public Size MeasureTextSize(string text, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            // Builds a Typeface from the four font properties and lays out the text left to right
            // in the current culture. AddToPanel uses only the resulting Height; the black brush
            // has no effect on the measured size.
            FormattedText formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, System.Windows.Media.Brushes.Black);
            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// 设置通知格式
        /// </summary>
        private TextBlock SetNoticeStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // Notices have no user format string. A notice line is always an optional index, then
            // a fixed image, then the message text in the colour for its type.
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Notice style = desktopSetting.FunctSetting.NoticeSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            // With index display on, the item's index in red and a green separator come first in
            // the line, ahead of the fixed image.
            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            // The icon marker in front of the path makes GetNewImage strip it and tag the image.
            // AddToPanel then clips that image to a circle, just like a user avatar.
            var iconUrl = Encrypt.TEXT("[icon]");//表情图片标识
            iconUrl += System.IO.Path.Combine(DirectoryBLL.GetDaemonHostPath(), Encrypt.TEXT("RandomImage"),
            Encrypt.TEXT("calabash.jpg"));
            // A run that carries images is rendered as its images only, so the empty text and
            // transparent brush here are never drawn.
            runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { iconUrl }));

            string colorStr = string.Empty;
            // System and Notice both use the info colour, while Error and Warning each have their
            // own. The four branches cover every type AddToPanel sends here.
            if (showItem.type == Distribute.ShowItem.Type.System || showItem.type == Distribute.ShowItem.Type.Notice)
            {
                colorStr = style.InfoColor;
            }
            else if (showItem.type == Distribute.ShowItem.Type.Error)
            {
                colorStr = style.ErrColor;
            }
            else if (showItem.type == Distribute.ShowItem.Type.Warning)
            {
                colorStr = style.WarningColor;
            }
            Color noticeColor = ColorUtils.Convert(colorStr);
            // The notice text comes from showItem.message rather than from a message object, so
            // notices do not depend on showItem.danmu.
            runs.Add(new RunParam(showItem.message, new SolidColorBrush(noticeColor), null));

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                // BeginInit and EndInit bracket the inline additions, so the text block treats
                // them as one initialisation batch rather than reacting to each added inline.
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    // Image runs become one inline image per path. Text runs become a single
                    // coloured Run here, without emoji parsing, so emoji tags in a notice stay
                    // plain text.
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置观众弹幕格式
        /// </summary>
        private TextBlock SetDanmuAudienceStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // This cast relies on AddToPanel sending only Chat items from Audience senders here.
            // The ChatMessage supplies the sender fields and the chat text.
            ChatMessage danmu = showItem.danmu as ChatMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Danmu style = desktopSetting.FunctSetting.DanmuSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                // The index and separator runs come before every format token, so they stay first
                // even if the user's format puts the avatar first.
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            // GetFormatArray splits the user's format string into tokens, and each token appends
            // at most one run in format order. The order of tokens in the setting is therefore the
            // order of parts in the line.
            var infos = AppBLL.GetFormatArray(style.AudiFormat);
            foreach (var item in infos)
            {
                // Each known token adds output only when its matching IsAudi... switch is on. A
                // switched-off token adds nothing and leaves no gap.
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsAudiIcon)
                    {
                        // The avatar falls back to FaceUrlDefault when the sender has no FaceUrl.
                        // The icon marker prefixed here is stripped again in GetNewImage and marks
                        // the image for circular clipping in AddToPanel.
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        if (!string.IsNullOrEmpty(danmu.FromUser.FaceUrl))
                        {
                            faceUrl += danmu.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += danmu.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsAudiRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.AudiRoleColor);
                        // The role label is a fixed text for each formatter; this formatter always
                        // uses the audience label, whatever else the message holds.
                        runs.Add(new RunParam(Encrypt.TEXT("[观众]"), new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsAudiLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.AudiLevelColor);
                        // A missing Grade, or a Grade with empty Text, adds no run, so no empty
                        // brackets appear. Otherwise the level shows as [text] in the level
                        // colour.
                        string roomLevel = danmu.FromUser.Grade == null ? string.Empty : danmu.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsAudiRankRoom)
                    {
                        Color userRankColor = ColorUtils.Convert(style.AudiRankRoomColor);
                        string rankRoom = string.Empty;
                        var tItleList = new List<string>();
                        // Titles are handled two ways. Image titles add one [title]-marked URL per
                        // image. Text titles are joined as [Title], or as [Title-Level] when the
                        // chat title-level switch is on and the title has a level. For example,
                        // Fan with level 5 plus Club gives [Fan-5][Club].
                        if (danmu.FromUser.Titles != null && danmu.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in danmu.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    if (ClientProxy.Instance().IsChatTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        rankRoom += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        rankRoom += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // A run with images is drawn as images only. So once the sender has at
                        // least one image title, the text titles collected here are not shown;
                        // with no titles at all, an empty run is added.
                        runs.Add(new RunParam(rankRoom, new SolidColorBrush(userRankColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {

                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsAudiVIP)
                    {
                        Color vipColor = ColorUtils.Convert(style.AudiVIPColor);
                        // VIP is shown only when the sender's Vip value is non-empty, written as
                        // [value] in the VIP colour.
                        if (!string.IsNullOrEmpty(danmu.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", danmu.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsAudiName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.AudiNameColor);
                        // The nickname is added as given, with no brackets, and may later be split
                        // by emoji parsing like any other text run.
                        runs.Add(new RunParam(danmu.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("content")))
                {
                    if (style.IsAudiContent)
                    {
                        Color contentColor = ColorUtils.Convert(style.AudiContentColor);
                        // Of the four chat formatters, only this one removes newline characters
                        // from the chat text, which keeps each audience message on one wrapped
                        // line. The null-conditional operator passes a null Text through as null
                        // instead of throwing.
                        runs.Add(new RunParam(danmu.Text?.Replace("\n",""), new SolidColorBrush(contentColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsAudiTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.AudiTimeColor);
                        // The time shown comes from DateTimeBLL when the line is formatted, not
                        // from any field of the message.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    // Any token not matched above is shown as literal text in the individual
                    // colour. So a format holding words or separators between known tokens shows
                    // them between the parts.
                    Color individualColor = ColorUtils.Convert(style.AudiIndividualColor);
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor),null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                // Image runs go in directly as images. Text runs go through HandleDanmuEmoji, so
                // emoji tags in any text run, including nicknames and literal tokens, can become
                // images.
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        HandleDanmuEmoji(textBlock, run);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置房管弹幕格式
        /// </summary>
        private TextBlock SetDanmuManagerStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // The manager formatter follows the audience token scheme but reads the Manager...
            // switches, colours and ManagerFormat.
            ChatMessage danmu = showItem.danmu as ChatMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Danmu style = desktopSetting.FunctSetting.DanmuSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                // The index prefix uses the same fixed red and green brushes in every formatter,
                // regardless of any colour settings.
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            // The manager format string is independent of the audience one, so managers can show a
            // different set or order of parts.
            var infos = AppBLL.GetFormatArray(style.ManagerFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsManagerIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Uses the same avatar fallback and icon marker as the audience formatter,
                        // gated by IsManagerIcon.
                        if (!string.IsNullOrEmpty(danmu.FromUser.FaceUrl))
                        {
                            faceUrl += danmu.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += danmu.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsManagerRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.ManagerRoleColor);
                        // A fixed manager label, coloured with ManagerRoleColor.
                        runs.Add(new RunParam(Encrypt.TEXT("[房管]"), new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsManagerLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.ManagerLevelColor);
                        // As for audiences, an empty or missing grade adds no run at all.
                        string roomLevel = danmu.FromUser.Grade == null ? string.Empty : danmu.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsManagerRankRoom)
                    {
                        Color userRankColor = ColorUtils.Convert(style.ManagerRankRoomColor);
                        string rankRoom = string.Empty;
                        var tItleList = new List<string>();
                        if (danmu.FromUser.Titles != null && danmu.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in danmu.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Text titles in manager chat use the same chat-level proxy
                                    // switch as audience chat, so one setting controls both.
                                    if (ClientProxy.Instance().IsChatTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        rankRoom += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        rankRoom += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // The same images-over-text rule applies: any image title hides the
                        // concatenated text titles in this run.
                        runs.Add(new RunParam(rankRoom, new SolidColorBrush(userRankColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {

                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsManagerVIP)
                    {
                        Color vipColor = ColorUtils.Convert(style.ManagerVIPColor);
                        // The VIP value is shown only when it is non-empty, as [value].
                        if (!string.IsNullOrEmpty(danmu.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", danmu.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsManagerName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.ManagerNameColor);
                        runs.Add(new RunParam(danmu.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("content")))
                {
                    if (style.IsManagerContent)
                    {
                        Color contentColor = ColorUtils.Convert(style.ManagerContentColor);
                        // Unlike the audience formatter, the chat text is used unchanged here, so
                        // line breaks in a manager's message stay in the line.
                        runs.Add(new RunParam(danmu.Text, new SolidColorBrush(contentColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsManagerTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.ManagerTimeColor);
                        // The time comes from DateTimeBLL when the line is formatted.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.ManagerIndividualColor);
                    // Tokens without a branch are shown as literal text in ManagerIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Emoji parsing runs on every text run here, not only the content, so the
                        // index, role, level and time runs go through it too.
                        HandleDanmuEmoji(textBlock, run);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置主播弹幕格式
        /// </summary>
        private TextBlock SetDanmuAnchorStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // The anchor formatter follows the manager formatter token for token but reads the
            // Anchor... settings and AnchorFormat.
            ChatMessage danmu = showItem.danmu as ChatMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Danmu style = desktopSetting.FunctSetting.DanmuSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            // The anchor format string is independent of the others.
            var infos = AppBLL.GetFormatArray(style.AnchorFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsAnchorIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker as in the other chat formatters, gated
                        // by IsAnchorIcon.
                        if (!string.IsNullOrEmpty(danmu.FromUser.FaceUrl))
                        {
                            faceUrl += danmu.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += danmu.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsAnchorRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.AnchorRoleColor);
                        // A fixed anchor label, coloured with AnchorRoleColor.
                        runs.Add(new RunParam(Encrypt.TEXT("[主播]"), new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsAnchorLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.AnchorLevelColor);
                        // A missing grade, or one with empty text, adds no level run.
                        string roomLevel = danmu.FromUser.Grade == null ? string.Empty : danmu.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsAnchorRankRoom)
                    {
                        Color userRankColor = ColorUtils.Convert(style.AnchorRankRoomColor);
                        string rankRoom = string.Empty;
                        var tItleList = new List<string>();
                        if (danmu.FromUser.Titles != null && danmu.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in danmu.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Text titles use the chat-level proxy switch, with
                                    // [Title-Level] only when the title has a level.
                                    if (ClientProxy.Instance().IsChatTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        rankRoom += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        rankRoom += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        runs.Add(new RunParam(rankRoom, new SolidColorBrush(userRankColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {

                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsAnchorVIP)
                    {
                        Color vipColor = ColorUtils.Convert(style.AnchorVIPColor);
                        // VIP is added only for a non-empty Vip value.
                        if (!string.IsNullOrEmpty(danmu.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", danmu.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsAnchorName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.AnchorNameColor);
                        runs.Add(new RunParam(danmu.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("content")))
                {
                    if (style.IsAnchorContent)
                    {
                        Color contentColor = ColorUtils.Convert(style.AnchorContentColor);
                        // The chat text is used unchanged, with line breaks kept, as in the
                        // manager formatter.
                        runs.Add(new RunParam(danmu.Text, new SolidColorBrush(contentColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsAnchorTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.AnchorTimeColor);
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.AnchorIndividualColor);
                    // Unmatched tokens appear literally in AnchorIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Every text run goes through emoji parsing, just as in the other chat
                        // formatters.
                        HandleDanmuEmoji(textBlock, run);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置超管弹幕格式
        /// </summary>
        private TextBlock SetDanmuSuperStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // The super formatter has branches only for the icon, role, sender, content and time
            // tokens. Every other token in SuperFormat, such as level, rankroom, vip or ranklord,
            // reaches the final else and is shown as literal text in SuperIndividualColor.
            ChatMessage danmu = showItem.danmu as ChatMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Danmu style = desktopSetting.FunctSetting.DanmuSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            // SuperFormat is read from the chat settings section, separate from the join section's
            // own SuperFormat used by SetJoinSuperStyle.
            var infos = AppBLL.GetFormatArray(style.SuperFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsSuperIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker as in the other chat formatters, gated
                        // by IsSuperIcon.
                        if (!string.IsNullOrEmpty(danmu.FromUser.FaceUrl))
                        {
                            faceUrl += danmu.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += danmu.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsSuperRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.SuperRoleColor);
                        // A fixed super label, coloured with SuperRoleColor.
                        runs.Add(new RunParam(Encrypt.TEXT("[超管]"), new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsSuperName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.SuperNameColor);
                        runs.Add(new RunParam(danmu.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("content")))
                {
                    if (style.IsSuperContent)
                    {
                        Color contentColor = ColorUtils.Convert(style.SuperContentColor);
                        // The chat text is used unchanged, with line breaks kept.
                        runs.Add(new RunParam(danmu.Text, new SolidColorBrush(contentColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsSuperTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.SuperTimeColor);
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.SuperIndividualColor);
                    // This else handles literal text and also every token the super formatter does
                    // not support.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Text runs go through emoji parsing here as well.
                        HandleDanmuEmoji(textBlock, run);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 处理弹幕表情
        /// </summary>
        /// <param name="content"></param>
        /// <param name="run"></param>
        private void HandleDanmuEmoji(TextBlock content, RunParam run)
        {
            // run.text is the text to split into plain and emoji parts, and run.brush colours
            // every plain part. Emoji images take no colour.
            string text = run.text;

            //表情数据集合
            List<EmojiModel> emojiList = EmojiBLL.GetExistEmojiList(text);

            //在有表情数据集合的情况下，识别出弹幕中存在的表情
            if (emojiList != null && emojiList.Count > 0)
            {
                //添加表情识别用的自定义分隔符
                string emojiPointer = Encrypt.TEXT("#Emoji#");
                //处理弹幕内容：用分隔符包裹表情
                foreach (var item in emojiList)
                {
                    //设置表情标记
                    string replacement = string.Format("{0}{1}{2}", emojiPointer, item.Tag, emojiPointer);
                    //将表情标记替换成表情指针
                    text = text.Replace(item.Tag, replacement);
                }

                //表情标记与表情Url映射字典
                Dictionary<string, string> fileNameMap = new Dictionary<string, string>();
                // Two maps resolve each fragment: one from tag to image location, and one from
                // location to whether it is an absolute path. Both keep the first entry seen for a
                // key, so a tag listed twice uses its first location.
                Dictionary<string, bool> isAbsPathMap = new Dictionary<string, bool>();
                //遍历所有可用的表情数据块
                foreach (var item in emojiList)
                {
                    if (!fileNameMap.ContainsKey(item.Tag))
                    {
                        // Only the first location for each tag is kept; later duplicates are
                        // skipped, so lookups below never collide.
                        fileNameMap.Add(item.Tag, item.Url);
                    }
                    if (!isAbsPathMap.ContainsKey(item.Url))
                    {
                        // The absolute-path flag is keyed by location, so two tags that share a
                        // location also share the flag of whichever entry came first.
                        isAbsPathMap.Add(item.Url, item.IsAbsolutePath);
                    }
                }
                //表情资源基本路径
                var resBasePath = System.IO.Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Emoji"));
                //依次处理表情和文本的插入
                foreach (var emoji in text.Split(new string[] { emojiPointer }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Each known tag was wrapped in the marker above, so splitting on the marker
                    // gives text and tag fragments in order. Empty pieces are dropped, so adjacent
                    // tags, tags at either end, or a tag wrapped twice because it was listed twice
                    // leave no empty runs. With marker M, "hiM:)MyoM:)M" splits into "hi", ":)",
                    // "yo", ":)".
                    var filename = string.Empty;
                    //判断是否是可用的表情数据块
                    if (fileNameMap.TryGetValue(emoji, out filename))
                    {
                        //判断资源是外部指定的还是内部配置的
                        var resPath = isAbsPathMap[filename] ? filename : System.IO.Path.Combine(resBasePath, filename);
                        // Absolute locations are used as given; others are resolved under
                        // Resource/Emoji in the application directory. A path with no marker makes
                        // GetNewImage build an AnimatedGIFControl tagged as a face, so AddToPanel
                        // scales it to the line height but does not clip it.
                        Image image = GetNewImage(resPath, new Thickness(0, 0, 0, -4));
                        //将表情图片插入文本中
                        content.Inlines.Add(image);
                    }
                    //如果不是可用的表情数据块，即为普通的文本内容
                    //那么就将文本插入弹幕
                    else
                    {
                        // A fragment that is not a known tag becomes plain text in the run's
                        // colour, so the order of text and emoji matches the original string.
                        Run r = new Run();
                        r.Text = emoji;
                        r.Foreground = run.brush;
                        content.Inlines.Add(r);
                    }
                }
            }
            //在无表情数据集合的情况下，直接添加文本
            else
            {
                // With no known emoji, the text is added as a single Run, unchanged.
                Run r = new Run();
                r.Text = text;
                r.Foreground = run.brush;
                content.Inlines.Add(r);
            }
        }

        /// <summary>
        /// 设置免费礼物格式
        /// </summary>
        private TextBlock SetGiftFreeStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // Free gifts share the gift settings section with paid gifts, but read the Free...
            // switches, FreeFormat and their own font.
            SendGiftMessage gift = showItem.danmu as SendGiftMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Gift style = desktopSetting.FunctSetting.GiftSetting;
            // The catalogue lookup may return null; the gift-name token then falls back to the raw
            // GiftId.
            Calabash.Platform.Model.Gift gifts = DanmuPro.BLL.GiftBLL.GetGiftById(gift.GiftId);
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            // The index prefix comes first here as well, in the same fixed red and green.
            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.FreeFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsFreeUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker as in the chat formatters, gated by
                        // IsFreeUserIcon.
                        if (!string.IsNullOrEmpty(gift.FromUser.FaceUrl))
                        {
                            faceUrl += gift.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += gift.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsFreeUserLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.FreeUserLevelColor);
                        // As elsewhere, an empty or missing grade adds no run.
                        string roomLevel = gift.FromUser.Grade == null ? string.Empty : gift.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsFreeRoomRank)
                    {
                        Color fanLevelColor = ColorUtils.Convert(style.FreeRoomRankColor);
                        string fanLevel = string.Empty;
                        var tItleList = new List<string>();
                        if (gift.FromUser.Titles != null && gift.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in gift.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Gift lines use the proxy's gift-specific title-level switch
                                    // rather than the chat one, so levels can be shown on titles
                                    // in chat but not in gift lines, or the other way round.
                                    if (ClientProxy.Instance().IsGiftTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        fanLevel += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        fanLevel += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // The images-over-text rule applies here too: any image title hides the
                        // text titles in this run.
                        runs.Add(new RunParam(fanLevel, new SolidColorBrush(fanLevelColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsFreeVip)
                    {
                        Color vipColor = ColorUtils.Convert(style.FreeVipColor);
                        // VIP appears only for a non-empty Vip value.
                        if (!string.IsNullOrEmpty(gift.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", gift.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsFreeUserName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.FreeUserNameColor);
                        runs.Add(new RunParam(gift.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("num")))
                {
                    if (style.IsFreeNumber)
                    {
                        Color countColor = ColorUtils.Convert(style.FreeNumberColor);
                        // The count is formatted through the template returned by Encrypt.TEXT,
                        // with gift.Count as its only argument.
                        string count = string.Format(Encrypt.TEXT("{0}"), gift.Count);
                        runs.Add(new RunParam(count, new SolidColorBrush(countColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("gift")))
                {
                    if (style.IsFreeName)
                    {
                        Color giftNameColor = ColorUtils.Convert(style.FreeNameColor);
                        // The gift name comes from the catalogue's Nickname, then its Name when
                        // Nickname is empty, then the raw GiftId when the gift is missing from the
                        // catalogue.
                        string giftName = (gifts == null ? gift.GiftId : (string.IsNullOrEmpty(gifts.Nickname) ? gifts.Name : gifts.Nickname));
                        runs.Add(new RunParam(giftName, new SolidColorBrush(giftNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("combo")))
                {
                    // Combo appears only above 1, as × followed by the number: Combo 5 shows ×5,
                    // while Combo 1 or 0 adds nothing.
                    if (style.IsFreeCombo && gift.Combo > 1)
                    {
                        Color comboColor = ColorUtils.Convert(style.FreeComboColor);
                        string combo = string.Format("×{0}", gift.Combo);
                        runs.Add(new RunParam(combo, new SolidColorBrush(comboColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsFreeTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.FreeTimeColor);
                        // The time comes from DateTimeBLL when the line is formatted.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.FreeIndividualColor);
                    // Unmatched tokens, including literal words in FreeFormat, are shown in
                    // FreeIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Gift formatters do not parse emoji; each text run is added as one plain
                        // coloured Run.
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置付费礼物格式
        /// </summary>
        private TextBlock SetGiftPayStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // The paid formatter mirrors the free formatter but reads the Pay... switches,
            // PayFormat and colours.
            SendGiftMessage gift = showItem.danmu as SendGiftMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Gift style = desktopSetting.FunctSetting.GiftSetting;
            // A gift missing from the catalogue leaves gifts null, and the name falls back to the
            // GiftId.
            Calabash.Platform.Model.Gift gifts = DanmuPro.BLL.GiftBLL.GetGiftById(gift.GiftId);
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.PayFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsPayUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker, gated by IsPayUserIcon.
                        if (!string.IsNullOrEmpty(gift.FromUser.FaceUrl))
                        {
                            faceUrl += gift.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += gift.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsPayUserLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.PayUserLevelColor);
                        // An empty or missing grade adds no run.
                        string roomLevel = gift.FromUser.Grade == null ? string.Empty : gift.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsPayRoomRank)
                    {
                        Color fanLevelColor = ColorUtils.Convert(style.PayRoomRankColor);
                        string fanLevel = string.Empty;
                        var tItleList = new List<string>();
                        if (gift.FromUser.Titles != null && gift.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in gift.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Paid gift lines use the same gift title-level switch as free
                                    // gifts.
                                    if (ClientProxy.Instance().IsGiftTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        fanLevel += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        fanLevel += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        runs.Add(new RunParam(fanLevel, new SolidColorBrush(fanLevelColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsPayVip)
                    {
                        Color vipColor = ColorUtils.Convert(style.PayVipColor);
                        // VIP is shown only when the Vip value is non-empty.
                        if (!string.IsNullOrEmpty(gift.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", gift.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsPayUserName)
                    {
                        Color userNameColor = ColorUtils.Convert(style.PayUserNameColor);
                        runs.Add(new RunParam(gift.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("num")))
                {
                    if (style.IsPayNumber)
                    {
                        Color countColor = ColorUtils.Convert(style.PayNumberColor);
                        string count = string.Format(Encrypt.TEXT("{0}"), gift.Count);
                        // The count uses the same Encrypt.TEXT template as the free formatter.
                        runs.Add(new RunParam(count, new SolidColorBrush(countColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("gift")))
                {
                    if (style.IsPayName)
                    {
                        Color giftNameColor = ColorUtils.Convert(style.PayNameColor);
                        // Same name order as for free gifts: Nickname, then Name, then the raw
                        // GiftId.
                        string giftName = (gifts == null ? gift.GiftId : (string.IsNullOrEmpty(gifts.Nickname) ? gifts.Name : gifts.Nickname));
                        runs.Add(new RunParam(giftName, new SolidColorBrush(giftNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("combo")))
                {
                    // Combo is shown as ×N only when Combo is above 1.
                    if (style.IsPayCombo && gift.Combo > 1)
                    {
                        Color comboColor = ColorUtils.Convert(style.PayComboColor);
                        string combo = string.Format("×{0}", gift.Combo);
                        runs.Add(new RunParam(combo, new SolidColorBrush(comboColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsPayTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.PayTimeColor);
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.PayIndividualColor);
                    // Unmatched tokens are shown literally in PayIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Text runs are added without emoji parsing.
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置入场普通格式
        /// </summary>
        private TextBlock SetJoinNormalStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // The normal join formatter covers every non-Super joiner and reads the join settings
            // section and JoinFormat.
            JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Join style = desktopSetting.FunctSetting.JoinSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.JoinFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker, gated by IsUserIcon in the join
                        // section.
                        if (!string.IsNullOrEmpty(join.FromUser.FaceUrl))
                        {
                            faceUrl += join.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += join.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.RoleColor);
                        // The role shows as the enum member name inside the bracket template from
                        // Encrypt.TEXT, so a Manager joiner shows its Manager name rather than a
                        // localised label.
                        string roomRole = System.Convert.ToString((UserRole)join.FromUser.Role);
                        string role = string.Format(Encrypt.TEXT("[{0}]"), roomRole);
                        runs.Add(new RunParam(role, new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.LevelColor);
                        // An empty or missing grade adds no run.
                        string roomLevel = join.FromUser.Grade == null ? string.Empty : join.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsRoomRank)
                    {
                        Color fanLevelColor = ColorUtils.Convert(style.RoomRankColor);
                        string fanLevel = string.Empty;
                        var tItleList = new List<string>();
                        if (join.FromUser.Titles != null && join.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in join.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Join lines use their own title-level switch on the proxy.
                                    if (ClientProxy.Instance().IsJoinTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        fanLevel += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        fanLevel += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // Image titles hide the text titles in this run, as in the other
                        // formatters.
                        runs.Add(new RunParam(fanLevel, new SolidColorBrush(fanLevelColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsVip)
                    {
                        Color vipColor = ColorUtils.Convert(style.VipColor);
                        // VIP is added only for a non-empty Vip value.
                        if (!string.IsNullOrEmpty(join.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", join.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsUser)
                    {
                        Color userNameColor = ColorUtils.Convert(style.UserColor);
                        runs.Add(new RunParam(join.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("vehicle")))
                {
                    if (style.IsVehicle)
                    {
                        Color vehicleColor = ColorUtils.Convert(style.VehicleColor);
                        // The vehicle name comes from a GiftBLL lookup by TransportId and is added
                        // without a null or empty check. The action name below follows the same
                        // pattern with ActionId.
                        string vehicle = DanmuPro.BLL.GiftBLL.GetJoinTransportName(join.TransportId);
                        runs.Add(new RunParam(vehicle, new SolidColorBrush(vehicleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("action")))
                {
                    if (style.IsJoinAct)
                    {
                        Color joinActColor = ColorUtils.Convert(style.JoinActColor);
                        // The action name is looked up in GiftBLL by ActionId and added when
                        // IsJoinAct is on.
                        string joinAct = DanmuPro.BLL.GiftBLL.GetJoinActionName(join.ActionId);
                        runs.Add(new RunParam(joinAct, new SolidColorBrush(joinActColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsJoinTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.JoinTimeColor);
                        // The time comes from DateTimeBLL when the line is formatted.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.JoinIndividualColor);
                    // Unmatched tokens, including literal words in JoinFormat, appear in
                    // JoinIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Join lines do not parse emoji.
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置入场舰长以上格式
        /// </summary>
        private TextBlock SetJoinSuperStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // Super joins read the join section's Super... settings and have branches only for the
            // icon, role, sender and time tokens. Any other token in that SuperFormat is shown as
            // literal text.
            JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Join style = desktopSetting.FunctSetting.JoinSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.SuperFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsSuperUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker, gated by IsSuperUserIcon.
                        if (!string.IsNullOrEmpty(join.FromUser.FaceUrl))
                        {
                            faceUrl += join.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += join.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsSuperRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.SuperRoleColor);
                        // The role text is the fixed super label, not the enum name the normal
                        // join formatter shows.
                        string roomRole = Encrypt.TEXT("[超管]");
                        runs.Add(new RunParam(roomRole, new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsSuperUser)
                    {
                        Color userNameColor = ColorUtils.Convert(style.SuperUserColor);
                        // The nickname is coloured with SuperUserColor.
                        runs.Add(new RunParam(join.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsSuperJoinTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.SuperJoinTimeColor);
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.SuperJoinIndividualColor);
                    // This else takes both literal text and any token the super join formatter
                    // does not support.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Text runs are added without emoji parsing.
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置关注格式
        /// </summary>
        private TextBlock SetFollowStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // Follow lines read the follow settings section and FollowFormat. The token set
            // matches the normal join formatter minus the vehicle and action tokens.
            FollowMessage follow = showItem.danmu as FollowMessage;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Follow style = desktopSetting.FunctSetting.FollowSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.FollowFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker, gated by IsUserIcon in the follow
                        // section.
                        if (!string.IsNullOrEmpty(follow.FromUser.FaceUrl))
                        {
                            faceUrl += follow.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += follow.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.RoleColor);
                        // The role shows as the enum member name in plain square brackets, for
                        // example [Audience].
                        string roomRole = string.Format("[{0}]", follow.FromUser.Role.ToString());
                        runs.Add(new RunParam(roomRole, new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.LevelColor);
                        // An empty or missing grade adds no run.
                        string roomLevel = follow.FromUser.Grade == null ? string.Empty : follow.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsRoomRank)
                    {
                        Color fanLevelColor = ColorUtils.Convert(style.RoomRankColor);
                        string fanLevel = string.Empty;
                        var tItleList = new List<string>();
                        if (follow.FromUser.Titles != null && follow.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in follow.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Follow lines use their own title-level switch on the proxy.
                                    if (ClientProxy.Instance().IsFollowTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        fanLevel += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        fanLevel += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // Image titles hide the text titles in this run.
                        runs.Add(new RunParam(fanLevel, new SolidColorBrush(fanLevelColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsVip)
                    {
                        Color vipColor = ColorUtils.Convert(style.VipColor);
                        // VIP is added only for a non-empty Vip value.
                        if (!string.IsNullOrEmpty(follow.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", follow.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsUser)
                    {
                        Color userNameColor = ColorUtils.Convert(style.UserColor);
                        runs.Add(new RunParam(follow.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsFollowTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.FollowTimeColor);
                        // The time comes from DateTimeBLL when the line is formatted.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.FollowIndividualColor);
                    // Unmatched tokens appear literally in FollowIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        // Follow lines do not parse emoji.
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 设置签到格式
        /// </summary>
        private TextBlock SetSignInStyle(Distribute.ShowItem showItem, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            // Sign-in items read FromUser from showItem.danmu as its declared UserDanmu type,
            // without casting to a specific message class.
            UserDanmu user = showItem.danmu;
            Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.SignIn style = desktopSetting.FunctSetting.SignInSetting;
            TextBlock textBlock = GetNewTextBlock();

            List<RunParam> runs = new List<RunParam>();

            if (isShowIndex)
            {
                runs.Add(new RunParam(showItem.index.ToString(), System.Windows.Media.Brushes.Red, null));
                runs.Add(new RunParam(Encrypt.TEXT("--"), System.Windows.Media.Brushes.Green, null));
            }

            var infos = AppBLL.GetFormatArray(style.SignInFormat);
            foreach (var item in infos)
            {
                if (item.Equals(Encrypt.TEXT("icon")))
                {
                    if (style.IsUserIcon)
                    {
                        var faceUrl = Encrypt.TEXT("[icon]");//表情图片标识
                        // Avatar fallback and icon marker, gated by IsUserIcon in the sign-in
                        // section.
                        if (!string.IsNullOrEmpty(user.FromUser.FaceUrl))
                        {
                            faceUrl += user.FromUser.FaceUrl;
                        }
                        else
                        {
                            faceUrl += user.FromUser.FaceUrlDefault;
                        }
                        runs.Add(new RunParam(string.Empty, System.Windows.Media.Brushes.Transparent, new List<string> { faceUrl }));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("role")))
                {
                    if (style.IsRole)
                    {
                        Color roleColor = ColorUtils.Convert(style.RoleColor);
                        // The role shows as the enum member name in square brackets, as in follow
                        // lines.
                        string roomRole = string.Format("[{0}]", user.FromUser.Role.ToString());
                        runs.Add(new RunParam(roomRole, new SolidColorBrush(roleColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("level")))
                {
                    if (style.IsLevel)
                    {
                        Color roomLevelColor = ColorUtils.Convert(style.LevelColor);
                        // An empty or missing grade adds no run.
                        string roomLevel = user.FromUser.Grade == null ? string.Empty : user.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(roomLevel))
                        {
                            roomLevel = string.Format("[{0}]", roomLevel);
                            runs.Add(new RunParam(roomLevel, new SolidColorBrush(roomLevelColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (style.IsRoomRank)
                    {
                        Color fanLevelColor = ColorUtils.Convert(style.RoomRankColor);
                        string fanLevel = string.Empty;
                        var tItleList = new List<string>();
                        if (user.FromUser.Titles != null && user.FromUser.Titles.Count != 0)
                        {
                            foreach (var title in user.FromUser.Titles)
                            {
                                if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                                {
                                    tItleList.AddRange(title.Images.Select(x => Encrypt.TEXT("[title]") + x.Url));
                                }
                                else
                                {
                                    // Sign-in lines reuse the chat title-level switch rather than
                                    // having their own.
                                    if (ClientProxy.Instance().IsChatTitleWithLevel && !string.IsNullOrEmpty(title.Level))
                                    {
                                        fanLevel += string.Format("[{0}-{1}]", title.Title, title.Level);
                                    }
                                    else
                                    {
                                        fanLevel += string.Format("[{0}]", title.Title);
                                    }
                                }
                            }
                        }
                        // Image titles hide the text titles in this run.
                        runs.Add(new RunParam(fanLevel, new SolidColorBrush(fanLevelColor), tItleList));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (item.Equals(Encrypt.TEXT("vip")))
                {
                    if (style.IsVip)
                    {
                        Color vipColor = ColorUtils.Convert(style.VipColor);
                        // VIP is added only for a non-empty Vip value.
                        if (!string.IsNullOrEmpty(user.FromUser.Vip))
                        {
                            string Vip = string.Format("[{0}]", user.FromUser.Vip);
                            runs.Add(new RunParam(Vip, new SolidColorBrush(vipColor),null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("sender")))
                {
                    if (style.IsUser)
                    {
                        Color userNameColor = ColorUtils.Convert(style.UserColor);
                        runs.Add(new RunParam(user.FromUser.NickName, new SolidColorBrush(userNameColor), null));
                    }
                }
                else if (item.Equals(Encrypt.TEXT("content")))
                {
                    if (style.IsContent)
                    {
                        Color contentColor = ColorUtils.Convert(style.ContentColor);
                        // The content token prefers signInMessage and falls back to the item's
                        // general message when signInMessage is empty.
                        if (string.IsNullOrEmpty(showItem.signInMessage))
                        {
                            runs.Add(new RunParam(showItem.message, new SolidColorBrush(contentColor), null));
                        }
                        else
                        {
                            runs.Add(new RunParam(showItem.signInMessage, new SolidColorBrush(contentColor), null));
                        }
                    }
                }
                else if (item.Equals(Encrypt.TEXT("time")))
                {
                    if (style.IsSignInTime)
                    {
                        Color localTimeColor = ColorUtils.Convert(style.SignInTimeColor);
                        // The time comes from DateTimeBLL when the line is formatted.
                        string localTime = DateTimeBLL.GetTimeHHMMSSNow();
                        runs.Add(new RunParam(localTime, new SolidColorBrush(localTimeColor), null));
                    }
                }
                else
                {
                    Color individualColor = ColorUtils.Convert(style.SignInIndividualColor);
                    // Unmatched tokens appear in SignInIndividualColor.
                    runs.Add(new RunParam(item, new SolidColorBrush(individualColor), null));
                }
            }

            //创建输出弹幕
            if (runs != null && runs.Count > 0)
            {
                textBlock.BeginInit();
                foreach (var run in runs)
                {
                    if (run.images != null && run.images.Count > 0)
                    {
                        foreach (var image in run.images)
                        {
                            Image img = GetNewImage(image, new Thickness(0, 0, 2, -4));
                            textBlock.Inlines.Add(img);
                        }
                    }
                    else
                    {
                        //如果没有签到数据，就去掉已签到
                        if (string.IsNullOrEmpty(showItem.signInMessage))
                        {
                            // When there is no sign-in message, the text Encrypt.TEXT returns for
                            // the already-signed-in phrase is removed from every text run,
                            // including literal tokens and the fallback message, not only the
                            // content. The change is written into the RunParam itself.
                            run.text = run.text.Replace(Encrypt.TEXT("已签到"), "");
                        }
                        Run r = new Run();
                        r.Text = run.text;
                        r.Foreground = run.brush;
                        textBlock.Inlines.Add(r);
                    }
                }
                textBlock.EndInit();
            }
            return textBlock;
        }

        /// <summary>
        /// 获取TextBlock控件
        /// </summary>
        /// <returns></returns>
        private TextBlock GetNewTextBlock()
        {
            // This is the base style for every line. Size 15 holds until AddToPanel applies the
            // configured font. Each line gets 5 units of space above it, and wrapping keeps long
            // messages within the window width.
            return new TextBlock()
            {
                FontSize = 15,
                Margin = new Thickness(0, 5, 0, 0),
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Left,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
            };
        }

        /// <summary>
        /// 获取Image控件
        /// </summary>
        /// <param name="imgUrl"></param>
        private Image GetNewImage(string imgUrl, Thickness margin)
        {
            // A plain Image is made first, and unmarked paths replace it with an
            // AnimatedGIFControl, so callers may get either type through the Image return.
            Image img = new Image();
            try
            {
                string type = string.Empty;
                // The marker prefix is cut by the length of its literal text: 6 characters for
                // [icon] and 7 for [title]. The Tag records the kind, and AddToPanel compares it
                // to find the avatars it clips.
                if (imgUrl.StartsWith(Encrypt.TEXT("[icon]")))
                {
                    imgUrl = imgUrl.Substring(6);//代表是表情图片类型
                    type = Encrypt.TEXT("[icon]");
                }
                else if (imgUrl.StartsWith(Encrypt.TEXT("[title]")))
                {
                    imgUrl = imgUrl.Substring(7);//代表是表情图片类型
                    type = Encrypt.TEXT("[title]");
                }
                else
                {
                    // Any path without a marker is treated as an emoji, and only these get the
                    // animated control.
                    type = Encrypt.TEXT("[face]");//代表是表情图片类型
                    img = new AnimatedGIFControl();
                }

                img.Stretch = System.Windows.Media.Stretch.Uniform;  //自动等比调整表情大小
                // 18 is a provisional limit; AddToPanel resets MaxHeight to the measured height of
                // the line's font. Stretch Uniform keeps the aspect ratio within that limit.
                img.MaxHeight = 18;
                img.VerticalAlignment = VerticalAlignment.Bottom;
                img.Margin = margin;
                img.Tag = type;
                // RelativeOrAbsolute accepts both web URLs and local file paths. The animated
                // control also receives the raw path through ResetImage after its Source is set.
                img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgUrl, UriKind.RelativeOrAbsolute));
                if (img is AnimatedGIFControl)
                {
                    (img as AnimatedGIFControl).ResetImage(imgUrl);
                }
                return img;
            }
            catch
            {
                // Any failure, such as a malformed path, returns the image as configured so far,
                // possibly without a source. The line then still gets an element instead of losing
                // the whole message.
                return img;
            }
        }

        /// <summary>
        /// 从弹幕列表移除末端指定数量的弹幕内容
        /// </summary>
        /// <param name="deleteCount"></param>
        public void DeledteFromPanel(int deleteCount)
        {
            // Zero returns at once. A negative count also removes nothing, because the loop needs
            // deleteCount above 0.
            if (deleteCount == 0)
            {
                return;
            }
            try
            {
                this.Refresh(() =>
                {
                    // Lines are removed from index 0, the oldest at the top, until the count is
                    // used up or the panel is empty. Asking for 5 with 3 lines present removes 3.
                    while (DanmuContentPanel.Children.Count > 0 && deleteCount > 0)
                    {
                        DanmuContentPanel.Children.RemoveAt(0);
                        deleteCount--;
                    }
                });
            }
            catch (Exception e)
            {
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 弹幕窗口置顶：开 or 关
        /// </summary>
        /// <param name="isTopmost"></param>
        public void WindowTopmost(bool isTopmost)
        {
            // Only the WPF flag changes here; Timer_Tick reads it each second before deciding
            // whether to force the window up.
            this.Topmost = isTopmost;
        }

        /// <summary>
        /// 弹幕窗口鼠标穿透 isMouseThrough:开 or 关 isTopmost:置顶 开 or 关
        /// </summary>
        /// <param name="isMouseThrough"></param>
        public void WindowMouseThrough(bool isMouseThrough, bool isTopmost)
        {
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);
            IntPtr hwnd = wndHelper.Handle;
            // The style value at index -20 is read through DanmuListWindowViewBLL before either
            // branch writes its fixed value there.
            uint ex = DanmuListWindowViewBLL.GetWindowLong(hwnd, -20);
            // Turning mouse-through on also forces topmost, hides the header bar and turns off WPF
            // hit testing, so clicks reach whatever lies beneath. Turning it off restores the
            // caller's topmost choice, hit testing and the header.
            if (isMouseThrough)
            {
                DanmuListWindowViewBLL.SetWindowLong(hwnd, -20, (uint)524320);
                this.Topmost = true;
                TopBar.Visibility = Visibility.Collapsed;
                this.IsHitTestVisible = false;
            }
            else
            {
                DanmuListWindowViewBLL.SetWindowLong(hwnd, -20, (uint)524288);
                this.Topmost = isTopmost;
                this.IsHitTestVisible = true;
                TopBar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 聊天列表窗口重绘：高度
        /// </summary>
        /// <param name="height"></param>
        public void ChangedWindowHeight(int height)
        {
            // The height parameter covers only the message area, and the grid adds the header
            // panel's height on top. For example, 300 with a 40-unit header gives a 340-unit grid
            // and a 300-unit scroll area.
            this.DanmuListWindowGrid.Height = height + this.TopPanel.Height;
            this.DanmuScrollViewer.Height = height;
        }

        /// <summary>
        /// 聊天列表窗口重绘：宽度
        /// </summary>
        /// <param name="width"></param>
        public void ChangedWindowWidth(int width)
        {
            // Only the outer grid's width is set; the scroll viewer and header follow it through
            // layout.
            this.DanmuListWindowGrid.Width = width;
        }

        /// <summary>
        /// 改变背景色
        /// </summary>
        /// <param name="isBg"></param>
        /// <param name="bgColor"></param>
        /// <param name="Opaqueness"></param>
        public void ChangeBackGround(bool isBg, Color bgColor, double Opaqueness)
        {
            if (isBg)
            {
                // Opaqueness is a percentage mapped onto the alpha byte: 50 gives 255 × 50 / 100 =
                // 127.5, which truncates to 127. When the background is off, Transparent replaces
                // the colour and the percentage is ignored.
                bgColor.A = (byte)(255 * Opaqueness / 100);
            }
            var brush = new System.Windows.Media.SolidColorBrush(isBg ? bgColor : Colors.Transparent);
            this.DanmuListWindowBorder.Background = brush;
        }

        /// <summary>
        /// 改变边框
        /// </summary>
        public void ChangeBorder(bool isBorder, Color borderColor, int thickness, bool cornerRadius)
        {
            if (isBorder)
            {
                // The header divider reuses the border colour and thickness, but only as a bottom
                // edge, so it forms a line between the header and the messages.
                DanmuListWindowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(borderColor);
                DanmuListWindowBorder.BorderThickness = new Thickness(thickness);
                TopBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(borderColor);
                TopBorder.BorderThickness = new Thickness(0, 0, 0, thickness);

                // A corner radius of 5 is applied only when a border is drawn; with no border, the
                // radius is reset to 0 in the else branch.
                if (cornerRadius)
                {
                    DanmuListWindowBorder.CornerRadius = new CornerRadius(5);
                }
                else
                {
                    DanmuListWindowBorder.CornerRadius = new CornerRadius(0);
                }
            }
            else
            {
                // Turning the border off resets the brush, thickness and radius of both borders,
                // so no trace of an earlier border remains.
                DanmuListWindowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                DanmuListWindowBorder.BorderThickness = new Thickness(0);
                DanmuListWindowBorder.CornerRadius = new CornerRadius(0);
                TopBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                TopBorder.BorderThickness = new Thickness(0);
            }
        }

        /// <summary>
        /// 清空弹幕区域（观察者需要）
        /// </summary>
        public void ClearDanmuList()
        {
            try
            {
                // The panel is cleared through Refresh, like the other panel updates; failures are
                // only logged.
                this.Refresh(() =>
                {
                    DanmuContentPanel.Children.Clear();
                });
            }
            catch (Exception e)
            {
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        #endregion

        #region Set
        /// <summary>
        /// 设置窗口X轴位置
        /// </summary>
        /// <param name="left"></param>
        public void WindowLeft(int left)
        {
            // The position is set in WPF units; Timer_Tick and the right-click menu convert such
            // values to pixels before native calls.
            this.Left = left;
        }

        /// <summary>
        /// 设置窗口Y轴位置
        /// </summary>
        /// <param name="top"></param>
        public void WindowTop(int top)
        {
            this.Top = top;
        }

        /// <summary>
        /// 弹幕条 是否显示信息条 基础Model
        /// </summary>
        public void BindIsRoomInfoStyle(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            if (desktopSetting == null)
            {
                return;
            }
            // Storing the list's name and guid on the header is what lets the cancel button and
            // the close menu item find this list's summary control.
            TopBar.ListName = desktopSetting.Name;
            TopBar.ListGuid = desktopSetting.Guid;
            //房间数据信息
            if (desktopSetting.FunctSetting.InfoSetting.IsRoom)
            {
                RoomInfoGrid.Visibility = Visibility.Visible;
                // Header slots are matched to the platform's property list by position, as
                // SetRoomInfo fills them.
                List<DisplayProperty> propertyList = ClientProxy.Instance().PlatformPropertyList;
                var infoChildren = RoomInfoGrid.Children;
                for (int i = 0; i < infoChildren.Count; i++)
                {
                    TextBlock text = infoChildren[i] as TextBlock;
                    if (i < propertyList.Count)
                    {
                        bool isShow = false;
                        // Each slot index maps to a switch: 0 IsNumberAudi, 1 IsNumberFollow, 2
                        // IsNumberGift, 3 IsGuard, 4 IsLord, 5 IsFans and 6 IsOthers. A slot past
                        // 6 that still has a property finds no switch and is collapsed.
                        if (i == 0)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsNumberAudi;
                        }
                        else if (i == 1)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsNumberFollow;
                        }
                        else if (i == 2)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsNumberGift;
                        }
                        else if (i == 3)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsGuard;
                        }
                        else if (i == 4)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsLord;
                        }
                        else if (i == 5)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsFans;
                        }
                        else if (i == 6)
                        {
                            isShow = desktopSetting.FunctSetting.InfoSetting.IsOthers;
                        }
                        text.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        // Slots with no matching platform property become Hidden, while
                        // switched-off slots become Collapsed. Only Visible slots are arranged by
                        // UpdateGridLayout.
                        text.Visibility = Visibility.Hidden;
                    }
                }
                foreach (var child in RoomInfoGrid.Children)
                {
                    // Font and colour are applied to every child, visible or not, so a slot shown
                    // later already has the right style.
                    BindInfoFontAndColorStyle(desktopSetting.FunctSetting.InfoSetting.RoomFont, desktopSetting.FunctSetting.InfoSetting.RoomColor, child as TextBlock);
                }
                // Layout runs after visibility is set, because UpdateGridLayout arranges only
                // Visible children.
                UpdateGridLayout(RoomInfoGrid);
            }
            else
            {
                // Turning the room section off hides the whole grid but leaves each slot's own
                // visibility as it was.
                RoomInfoGrid.Visibility = Visibility.Hidden;
            }
            // The header as a whole is shown only when at least one of the four sections is on.
            // Each BindIs method recomputes this after changing its own section.
            RefreshInfoVisibility(desktopSetting);
        }

        /// <summary>
        /// 弹幕条 是否显示OBS直播信息
        /// </summary>
        public void BindIsOBSInfoStyle(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            if (desktopSetting == null)
            {
                return;
            }
            //直播数据信息
            if (desktopSetting.FunctSetting.InfoSetting.IsObs)
            {
                // Each of the three lines follows its own switch. A hidden line keeps its own
                // visibility but is left out of the arrangement by UpdateGridLayout.
                OBSInfoGrid.Visibility = Visibility.Visible;
                if (desktopSetting.FunctSetting.InfoSetting.IsFrameLoss)
                {
                    LostFrameTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    LostFrameTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsFPS)
                {
                    FPSTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    FPSTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsBitrate)
                {
                    BitRateTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    BitRateTextBlock.Visibility = Visibility.Hidden;
                }
                foreach (var child in OBSInfoGrid.Children)
                {
                    // Every child of this section gets the ObsFont and ObsColor settings, whether
                    // it is visible or not.
                    BindInfoFontAndColorStyle(desktopSetting.FunctSetting.InfoSetting.ObsFont, desktopSetting.FunctSetting.InfoSetting.ObsColor, child as TextBlock);
                }
                // The three columns are rebuilt from whichever lines are visible, so with two
                // lines on they sit left and right.
                UpdateGridLayout(OBSInfoGrid);
            }
            else
            {
                OBSInfoGrid.Visibility = Visibility.Hidden;
            }
            RefreshInfoVisibility(desktopSetting);
        }

        /// <summary>
        /// 弹幕条 是否显示硬件信息
        /// </summary>
        public void BindIsPCInfoStyle(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            if (desktopSetting == null)
            {
                return;
            }
            //硬件数据信息
            if (desktopSetting.FunctSetting.InfoSetting.IsPC)
            {
                PCInfoGrid.Visibility = Visibility.Visible;
                if (desktopSetting.FunctSetting.InfoSetting.IsCpuRate)
                {
                    CPUTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    CPUTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsMemoryRate)
                {
                    MemoryTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    MemoryTextBlock.Visibility = Visibility.Hidden;
                }
                // Only the CPU and memory text blocks get the PC font; the other sections style
                // every child of their grid.
                BindInfoFontAndColorStyle(desktopSetting.FunctSetting.InfoSetting.PCFont, desktopSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                BindInfoFontAndColorStyle(desktopSetting.FunctSetting.InfoSetting.PCFont, desktopSetting.FunctSetting.InfoSetting.PCColor, MemoryTextBlock);
                // The PC section is rearranged by visibility like the others, so a single visible
                // line sits on the left.
                UpdateGridLayout(PCInfoGrid);
            }
            else
            {
                PCInfoGrid.Visibility = Visibility.Hidden;
            }
            RefreshInfoVisibility(desktopSetting);
        }

        /// <summary>
        /// 弹幕条 是否显示信息核 Model
        /// </summary>
        public void BindIsCalabashInfoStyle(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            if (desktopSetting == null)
            {
                return;
            }
            //信核专属数据信息
            if (desktopSetting.FunctSetting.InfoSetting.IsValvozo)
            {
                // Seven switches each control one line of this section, and the section's own
                // flag, IsValvozo, hides the whole grid when off.
                CalabashGrid.Visibility = Visibility.Visible;
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoStartSecond)
                {
                    StartDurationTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    StartDurationTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoStampNow)
                {
                    CurrentTimeTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    CurrentTimeTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu)
                {
                    DanmuCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    DanmuCountTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoNumberGift)
                {
                    GiftCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    GiftCountTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoNewFollow)
                {
                    NewFollowTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    NewFollowTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker)
                {
                    SpeakerCountTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    SpeakerCountTextBlock.Visibility = Visibility.Hidden;
                }
                if (desktopSetting.FunctSetting.InfoSetting.IsValvozoTop)
                {
                    AnchorRankTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    AnchorRankTextBlock.Visibility = Visibility.Hidden;
                }
                foreach (var child in CalabashGrid.Children)
                {
                    // All children take ValvozoFont and ValvozoColor before layout.
                    BindInfoFontAndColorStyle(desktopSetting.FunctSetting.InfoSetting.ValvozoFont, desktopSetting.FunctSetting.InfoSetting.ValvozoColor, child as TextBlock);
                }
                // The visible lines are arranged three per row, left, centre and right.
                UpdateGridLayout(CalabashGrid);
            }
            else
            {
                CalabashGrid.Visibility = Visibility.Hidden;
            }
            RefreshInfoVisibility(desktopSetting);
        }

        /// <summary>
        /// 根据设置的配置刷新顶部信息区域是否可见
        /// </summary>
        private void RefreshInfoVisibility(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
        {
            var info = desktopSetting.FunctSetting.InfoSetting;
            // The header stays visible if any one of IsRoom, IsObs, IsPC or IsValvozo is on; with
            // all four off it collapses.
            bool isShow = info.IsRoom || info.IsObs || info.IsPC || info.IsValvozo;
            BindInfoStyle(isShow);
        }

        /// <summary>
        /// 弹幕条 是否显示信息条
        /// </summary>
        public void BindInfoStyle(bool isShowInfo)
        {
            // Collapsed rather than Hidden, so the header and its divider take no space and the
            // message area moves up.
            this.TopPanel.Visibility = isShowInfo ? Visibility.Visible : Visibility.Collapsed;
            this.TopBorder.Visibility = isShowInfo ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 初始化布局
        /// </summary>
        private void InitPosition(Grid grid)
        {
            int i = 0;
            // The row count is the number of children divided by 3, rounded up, so 7 children give
            // 3 rows. Each pass puts the next three children in columns 0, 1 and 2, aligned left,
            // centre and right, adds three column definitions, and moves i on by 3.
            int rowsCount = int.Parse(Math.Ceiling(grid.Children.Count / 3.0).ToString());//按3列排序 求行数
            for (int r = 0; r < rowsCount; r++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                int c = 1;
                for (int j = i; j < grid.Children.Count; j++)
                {
                    TextBlock text = grid.Children[j] as TextBlock;
                    Grid.SetRow(text, r);
                    Grid.SetColumn(text, c - 1);
                    if (c == 1)//左
                    {
                        text.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                    if (c == 2)//中
                    {
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                    if (c == 3)//右
                    {
                        text.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                    c++;
                    if (c > 3)
                    {
                        break;
                    }
                }
                i += 3;
            }
        }

        /// <summary>
        /// 更新布局 对齐方式 Left Center Right
        /// </summary>
        private void UpdateGridLayout(Grid grid)
        {
            // The row and column definitions are rebuilt from scratch on every call, so toggling
            // sections repeatedly does not stack up rows or columns.
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();

            List<TextBlock> nodeList = new List<TextBlock>();
            // Only Visible children take part in the arrangement; Hidden and Collapsed ones keep
            // whatever row and column they had before.
            for (int i = 0; i < grid.Children.Count; i++)
            {
                if (grid.Children[i].Visibility == Visibility.Visible)
                {
                    nodeList.Add(grid.Children[i] as TextBlock);
                }
            }

            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The visible children fill rows of three, and the number of rows is their count
            // divided by 3, rounded up.
            int rows = int.Parse(Math.Ceiling(nodeList.Count / 3.0).ToString());
            for (int i = 0; i < rows; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                List<TextBlock> temp = new List<TextBlock>();
                if (nodeList.Count >= 3)
                {
                    temp = nodeList.GetRange(0, 3);
                    nodeList.RemoveRange(0, 3);
                }
                else
                {
                    // The last, partial row uses the list itself, which by then holds only the
                    // remaining one or two items.
                    temp = nodeList;
                }

                for (int j = 0; j < temp.Count; j++)
                {
                    TextBlock cp = temp[j];
                    Grid.SetRow(cp, i);
                    if (j == 0)
                    {
                        Grid.SetColumn(cp, 0);
                        cp.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                    else if (j == 1)
                    {
                        // A row of three is placed left, centre and right. A row of two puts its
                        // second item in the right column, leaving the centre empty. Five visible
                        // items give row 0 left, centre, right and row 1 left, right.
                        if (temp.Count == 3)
                        {
                            Grid.SetColumn(cp, 1);
                            cp.HorizontalAlignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            Grid.SetColumn(cp, 2);
                            cp.HorizontalAlignment = HorizontalAlignment.Right;
                        }
                    }
                    else if (j == 2)
                    {
                        Grid.SetColumn(cp, 2);
                        cp.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                }
            }
        }

        /// <summary>
        /// 改变信息条文字样式 Center使用
        /// </summary>
        public void BindInfoFontAndColorStyle(string fontJson, string colorJson, TextBlock textblock)
        {
            // Both inputs are JSON strings. An empty font string keeps a new default WpfFontStyle,
            // and an empty colour string keeps a default-constructed Color.
            WpfFont.WpfFontStyle wpfFont = new WpfFont.WpfFontStyle();
            System.Windows.Media.Color wpfColor = new System.Windows.Media.Color();
            if (!string.IsNullOrEmpty(fontJson))
            {
                wpfFont = WpfFont.LoadJsonString(fontJson);
            }
            if (!string.IsNullOrEmpty(colorJson))
            {
                wpfColor = ColorUtils.Convert(colorJson);
            }
            if (textblock != null)
            {
                // The colour is set before the font check, so a text block still gets its colour
                // when the font is missing or has no family.
                textblock.Foreground = new System.Windows.Media.SolidColorBrush(wpfColor);
                // Without a loaded family, the font properties are left as they are and the method
                // returns early.
                if (wpfFont != null && wpfFont.Family != null)
                { }
                else
                {
                    return;
                }
                //字体名称 字体大小 字体样式 字体粗细 粗细
                textblock.FontFamily = wpfFont.Family;
                textblock.FontSize = wpfFont.fontSize;
                textblock.FontStyle = wpfFont.Style;
                textblock.FontWeight = wpfFont.Weight;
                //字体装饰 下划线 删除线
                if (wpfFont.Underline)
                {
                    textblock.TextDecorations.Add(TextDecorations.Underline);
                }
                else
                {
                    // Unlike AddToPanel, this removes decorations when they are switched off,
                    // because the same header text blocks are restyled again and again. Each entry
                    // of the shared Underline collection is removed from the block's own
                    // collection.
                    foreach (var item in TextDecorations.Underline)
                    {
                        textblock.TextDecorations.Remove(item);
                    }
                }
                if (wpfFont.Strikethrough)
                {
                    textblock.TextDecorations.Add(TextDecorations.Strikethrough);
                }
                else
                {
                    // Strikethrough is switched off the same way, entry by entry, so turning it
                    // off after it was on clears it.
                    foreach (var item in TextDecorations.Strikethrough)
                    {
                        textblock.TextDecorations.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// 改变信息条文字颜色
        /// </summary>
        public void BindInfoColorStyle(string colorJson, TextBlock textBlock)
        {
            // This colour-only variant is used for the warning highlights in the Set...Info
            // methods. An empty colour string leaves the default-constructed Color.
            System.Windows.Media.Color wpfColor = new System.Windows.Media.Color();
            if (!string.IsNullOrEmpty(colorJson))
            {
                wpfColor = ColorUtils.Convert(colorJson);
            }
            if (textBlock != null)
            {
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(wpfColor);
            }
        }

        #endregion

        #region From Outer
        /// <summary>
        /// 设置房间信息
        /// </summary>
        /// <param name="data"></param>
        internal void SetRoomInfo(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting, List<DisplayProperty> propertyList)
        {
            try
            {
                // A null list leaves the header unchanged. Inside Refresh, slot i is filled from
                // property i, and slots past the end of the list keep their current text.
                if (propertyList == null) return;
                this.Refresh(() =>
                {
                    for (int i = 0; i < RoomInfoGrid.Children.Count; i++)
                    {
                        TextBlock textBlock = RoomInfoGrid.Children[i] as TextBlock;
                        if (i < propertyList.Count)
                        {
                            DisplayProperty Property = propertyList[i];
                            string result = string.Empty;
                            // An empty value shows the loading placeholder. Gift score values go
                            // through GiftBLL in detail or shortened form, depending on
                            // IsNumberDetail. All others show DisplayText and the value joined by
                            // a full-width colon.
                            if (string.IsNullOrEmpty(Property.ValueUint))
                            {
                                result = Encrypt.TEXT("获取中");
                            }
                            else if (Property.Type == PropertyType.ShowGiftScore)
                            {
                                if (desktopSetting.FunctSetting.InfoSetting.IsNumberDetail)
                                {
                                    result = string.Format("{0}：{1}", Property.DisplayText, BLL.GiftBLL.GetGiftScoreDetailValue(Property.ValueUint));
                                }
                                else
                                {
                                    result = string.Format("{0}：{1}", Property.DisplayText, BLL.GiftBLL.GetGiftScoreSmartValue(Property.ValueUint));
                                }
                            }
                            else
                            {
                                result = string.Format("{0}：{1}", Property.DisplayText, Property.ValueUint);
                            }
                            textBlock.Text = result;
                        }
                    }
                });
            }
            catch (Exception e)
            {
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 设置OBS信息
        /// </summary>
        /// <param name="data"></param>
        internal void SetOBSInfo(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting, int totalFrame, int lostFrame, int fps, int speed)
        {
            // Unlike the other Set...Info methods, this one writes controls directly instead of
            // going through Refresh, so it must be called on the window's UI thread. Negative
            // counts are clamped to 0 first.
            totalFrame = totalFrame <= 0 ? 0 : totalFrame;
            lostFrame = lostFrame <= 0 ? 0 : lostFrame;
            // Loss is lost / total × 100, rounded to two decimals, with a zero total treated as 1
            // and the result capped at 100. 75 of 600 gives 12.5, and 3 of 0 gives 300, capped to
            // 100.
            double lostPercent = Math.Round(((1.0 * lostFrame) / (totalFrame > 0 ? totalFrame : 1)) * 100, 2);
            lostPercent = lostPercent > 100 ? 100 : lostPercent;
            LostFrameTextBlock.Text = string.Format(Encrypt.TEXT("丢帧：{0}({1}%)"), lostFrame, lostPercent);
            var color = desktopSetting.FunctSetting.InfoSetting.ObsColor;
            // A loss of 10% or more switches to the warning colour. The bitrate line takes the
            // same colour as the lost-frame line.
            if (lostPercent >= 10)
            {
                color = desktopSetting.FunctSetting.InfoSetting.ObsWarningColor;
            }
            BindInfoColorStyle(color, LostFrameTextBlock);
            BindInfoColorStyle(color, BitRateTextBlock);
            fps = fps <= 0 ? 0 : fps;
            FPSTextBlock.Text = string.Format(Encrypt.TEXT("FPS：{0}"), fps);
            color = desktopSetting.FunctSetting.InfoSetting.ObsColor;
            // Frame rates from 1 to 15 get the warning colour; 0 is left in the normal colour, so
            // a missing reading does not warn.
            if (fps <= 15 && fps != 0)
            {
                color = desktopSetting.FunctSetting.InfoSetting.ObsWarningColor;
            }
            BindInfoColorStyle(color, FPSTextBlock);
            speed = speed <= 0 ? 0 : speed;
            // Bitrate is 8 × speed / 1000 in integer arithmetic, so speed 250000 shows 2000 and
            // any remainder is dropped.
            BitRateTextBlock.Text = string.Format(Encrypt.TEXT("码率：{0}kb/s"), 8 * speed / 1000);
        }

        /// <summary>
        /// 设置硬件信息
        /// </summary>
        /// <param name="data"></param>
        internal void SetPCInfo(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting, string cpuData, string memoryData)
        {
            try
            {
                this.Refresh(() =>
                {
                    // The header is shown only when the info menu switch is on and at least one
                    // section is enabled. This is re-applied on every update, so a settings change
                    // takes effect at the next reading.
                    bool isInfoMenu = desktopSetting.FunctSetting.InfoSetting.IsInfoMenu;
                    var info = desktopSetting.FunctSetting.InfoSetting;
                    bool isShow = info.IsRoom || info.IsObs || info.IsPC || info.IsValvozo;
                    BindInfoStyle(isInfoMenu && isShow);
                    string result = string.Empty;
                    // Empty data leaves the previous text and colour in place.
                    if (!string.IsNullOrEmpty(cpuData))
                    {
                        CPUTextBlock.Text = Encrypt.TEXT("CPU：") + cpuData;
                        // A value ending in % is parsed as a number, and 70 or above uses the
                        // warning colour: 85% warns, 69.5% does not. Any other format keeps the
                        // normal colour.
                        if (cpuData.EndsWith("%"))
                        {
                            double tempcpu = double.Parse(cpuData.Substring(0, cpuData.Length - 1));
                            if (tempcpu >= 70)
                            {
                                BindInfoColorStyle(desktopSetting.FunctSetting.InfoSetting.PCWarningColor, CPUTextBlock);
                            }
                            else
                            {
                                BindInfoColorStyle(desktopSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                            }
                        }
                        else
                        {
                            BindInfoColorStyle(desktopSetting.FunctSetting.InfoSetting.PCColor, CPUTextBlock);
                        }
                    }
                    if (!string.IsNullOrEmpty(memoryData))
                    {
                        MemoryTextBlock.Text = Encrypt.TEXT("内存：") + memoryData;
                        // The memory line gets the same label and is parsed the same way, but its
                        // colour is not changed here.
                        if (memoryData.EndsWith("%"))
                        {
                            double tempram = double.Parse(memoryData.Substring(0, memoryData.Length - 1));
                        }
                    }
                });
            }
            catch (Exception e)
            {
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 设置信核信息
        /// </summary>
        /// <param name="data"></param>
        internal void SetVALVOZOInfo(DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting, string duration, string currentTime, DanmuTotalInfo danmuInfo)
        {
            try
            {
                bool isInfoMenu = desktopSetting.FunctSetting.InfoSetting.IsInfoMenu;
                var info = desktopSetting.FunctSetting.InfoSetting;
                bool isShow = info.IsRoom || info.IsObs || info.IsPC || info.IsValvozo;
                // Here the header's visibility is set before Refresh rather than inside it, ahead
                // of the text updates.
                BindInfoStyle(isInfoMenu && isShow);
                this.Refresh(() =>
                {
                    // Empty duration or time strings leave the previous text in place.
                    if (!string.IsNullOrEmpty(duration))
                    {
                        StartDurationTextBlock.Text = Encrypt.TEXT("时长：") + duration;
                    }
                    if (!string.IsNullOrEmpty(currentTime))
                    {
                        CurrentTimeTextBlock.Text = Encrypt.TEXT("时间：") + currentTime;
                    }
                    // For one specific platform id, the three counters are blanked instead of
                    // filled, whatever danmuInfo holds.
                    if (ClientProxy.Instance().PlatformId == "Zhihu")
                    {
                        DanmuCountTextBlock.Text = "";
                        SpeakerCountTextBlock.Text = "";
                        GiftCountTextBlock.Text = "";
                    }
                    else
                    {
                        // Without totals, the counter lines keep their previous text.
                        if (danmuInfo != null)
                        {
                            DanmuCountTextBlock.Text = Encrypt.TEXT("弹幕：") + danmuInfo.ChatMessageTotal.ToString();
                            SpeakerCountTextBlock.Text = Encrypt.TEXT("发言：") + danmuInfo.UserTotal.ToString();
                            string currency = string.Empty;
                            if (DanmuPro.Distribute.ClientProxy.Instance().DefaultCurrency != null)
                            {
                                currency = DanmuPro.Distribute.ClientProxy.Instance().DefaultCurrency.Name + Encrypt.TEXT("：");
                            }
                            // Gift totals of 1000 or more go through PlatformBLL.SmartExpression;
                            // smaller totals show as plain numbers, so 850 shows 850. When a
                            // default currency is set, its name and a colon come first.
                            string strGiftInfo = danmuInfo.GiftScoreTotal >= 1000 ? BLL.PlatformBLL.SmartExpression(danmuInfo.GiftScoreTotal.ToString()) : danmuInfo.GiftScoreTotal.ToString();
                            GiftCountTextBlock.Text = currency + strGiftInfo;
                        }
                    }
                });
            }
            catch (Exception e)
            {
                CalabashTools.Log.Write(e.Message, CalabashTools.Log.LogType.Error);
            }
        }

        #endregion
    }
}
