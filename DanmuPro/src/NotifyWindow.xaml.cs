/*
 * A pop-up that shows the current login state and forwards clicks on its panels to the owner
 * through parameterless events. It closes when it loses focus. On load it activates itself and
 * reads LoginProxy to fill in the user name and to label the login link as either log in or log
 * off; the link's click handler later branches on that label. A shared pair of mouse handlers
 * tints hovered borders and restores them.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.ViewBLL;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace DanmuPro
{
    /// <summary>
    /// NotifyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NotifyWindow : Window
    {

        #region Data And Property
        /// <summary>
        /// Must be assigned before the window loads, because RefreshLoginInfo reads it without a
        /// null check. If it is null, the exception is swallowed in Window_Loaded and the login
        /// texts stay unchanged.
        /// </summary>
        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }
        #endregion

        /// <summary>
        /// Taskbar visibility comes from FindSetMainTaskbar on the settings.ini instance rather
        /// than being fixed.
        /// </summary>
        public NotifyWindow()
        {
            InitializeComponent();
            //屏蔽触发菜单事件
            WindowExtention.ShieldingAlt(this);
            //设置是否显示在任务栏
            ShowInTaskbar =  Settings.Instance("settings.ini").FindSetMainTaskbar();
        }


        #region Method
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            try
            {
                // Any exception from Close, such as when the window is already closing, is
                // discarded.
                Close();
            }
            catch { }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Activate();
                // Activate comes first so the window has focus and a later Deactivated can close
                // it.
                this.RefreshLoginInfo();
            }
            catch { }
        }

        private void LogoffTextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The branch follows the label set by RefreshLoginInfo: an anonymous user sees 登录 and
            // raises OnLoginClick, while a signed-in user sees 退出账号 and raises OnLogoffClick. Any
            // other text, such as before the refresh has run, does nothing.
            if (LogoffTextBlock.Text == "退出账号")
            {
                if (null == OnLogoffClick)
                {
                    return;
                }
                OnLogoffClick();
            }
            else if (LogoffTextBlock.Text == "登录")
            {
                if (null == OnLoginClick)
                {
                    return;
                }
                OnLoginClick();
            }
        }

        /// <summary>
        /// Unlike the menu window, the panel handlers do not close this window themselves.
        /// </summary>
        private void NotifyFeedbackPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnFeedbackClick)
            {
                return;
            }
            OnFeedbackClick();
        }

        private void NotifyTutorialPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (null == OnTutorialClick)
            {
                return;
            }
            OnTutorialClick();
        }

        private void NotifyExitPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnExitClick)
            {
                return;
            }
            OnExitClick();
        }

        private void OpenMainWindowBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnOpenWindowClick)
            {
                return;
            }
            OnOpenWindowClick();
        }

        private void DesktopModeBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnDesktopModeClick)
            {
                return;
            }
            OnDesktopModeClick();
        }

        private void TemplateMarketBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnTemplateMarketClick)
            {
                return;
            }
            OnTemplateMarketClick();
        }

        private void ConfigCenterBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (null == OnConfigCenterClick)
            {
                return;
            }
            OnConfigCenterClick();
        }

        /// <summary>
        /// 刷新登录用户信息
        /// </summary>
        private void RefreshLoginInfo()
        {
            if (null == LoginProxy.LoginUserInfo)
            {
                return;
            }
            // BeginInvoke queues the update rather than running it, so when called from
            // Window_Loaded the texts change after that handler returns; LoginUserInfo is read
            // again when the queued delegate runs.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
                // For example, Anonymous true with UserName "abc" gives 游客abc and a 登录 link;
                // Anonymous false with a null or empty UserName gives an empty name and a 退出账号
                // link.
                LoginUserNameTextBlock.Text = string.Format("{0}{1}", LoginProxy.LoginUserInfo.Anonymous ? "游客" : "", string.IsNullOrEmpty(LoginProxy.LoginUserInfo.UserName) ? "" : LoginProxy.LoginUserInfo.UserName);
                LogoffTextBlock.Text = LoginProxy.LoginUserInfo.Anonymous ? "登录" : "退出账号";
            }));
        }

        /// <summary>
        /// 鼠标停留高亮
        /// </summary>
        private void BorderMouseEnter(object sender, MouseEventArgs e)
        {
            // Only Border senders are recoloured, and a new brush is created on every enter.
            if (sender is Border)
            {
                (sender as Border).Background = new SolidColorBrush(Color.FromArgb(255, 221, 239, 255));
            }
        }

        /// <summary>
        /// 鼠标移开高亮
        /// </summary>
        private void BorderMouseLeave(object sender, MouseEventArgs e)
        {
            // Sets white regardless of the earlier background, so a border that was another colour
            // at rest ends up white after its first hover.
            if (sender is Border)
            {
                (sender as Border).Background = new SolidColorBrush(Colors.White);
            }
        }


        #endregion

        #region Event
        /// <summary>
        /// Each event is raised with no arguments, and only when it has a subscriber.
        /// </summary>
        internal delegate void Login();
        /// <summary>
        /// 登录事件
        /// </summary>
        internal event Login OnLoginClick;
        internal delegate void Logoff();
        internal event Logoff OnLogoffClick;
        internal delegate void OpenWindow();
        internal event OpenWindow OnOpenWindowClick;
        internal delegate void DesktopMode();
        internal event DesktopMode OnDesktopModeClick;
        internal delegate void TemplateMarket();
        internal event TemplateMarket OnTemplateMarketClick;
        internal delegate void ConfigCenter();
        internal event ConfigCenter OnConfigCenterClick;
        internal delegate void Feedback();
        internal event Feedback OnFeedbackClick;
        internal delegate void Tutorial();
        internal event Tutorial OnTutorialClick;
        internal delegate void Exit();
        internal event Exit OnExitClick;
        #endregion



    }
}
