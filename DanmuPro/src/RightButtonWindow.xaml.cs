/*
 * Popup menu window that is created once through Instance and then reused. Owners subscribe to its
 * click events; each menu button hides the window and raises its event, and losing focus also
 * hides it. The isClosed flag marks the window as already dismissed, so the deactivation handler
 * does not hide it twice. RevertHandler clears that flag and every subscriber, and it must be
 * called before each reuse so handlers from earlier uses are not raised again.
 */
using System;
using CalabashTools;
using DanmuPro;
using DanmuPro.BLL;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// RightButtonWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RightButtonWindow : Window
    {
        internal delegate void ClickHandler();
        internal event ClickHandler OnOpenClick;
        internal event ClickHandler OnCheckClick;
        internal event ClickHandler OnReconnectClick;
        internal event ClickHandler OnThroughClick;
        internal event ClickHandler OnPauseClick;
        internal event ClickHandler OnCloseClick;
        internal event ClickHandler OnExitClick;

        /// <summary>
        /// Kept for the whole process; Instance creates it on the first call and returns the same
        /// window afterwards, so isClosed and the event subscribers carry over between uses.
        /// </summary>
        private static RightButtonWindow _rightButtonWindow = null;
        public static RightButtonWindow Instance()
        {
            if (null == _rightButtonWindow)
            {
                _rightButtonWindow = new RightButtonWindow();
            }

            return _rightButtonWindow;
        }

        internal string guid = string.Empty;

        /// <summary>
        /// Private, so Instance is the only way to obtain the window.
        /// </summary>
        private RightButtonWindow()
        {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            InitWindowState();
        }

        private void InitWindowState()
        {
            this.Activate();
            DeleteAltMenuWindow_SourceInitialized(this);
            this.KeyDown += new KeyEventHandler(Tab_KeyDown);
            ShowInTaskbar = false;
            Topmost = true;
        }

        /// <summary>
        /// Activating on load gives the window focus, which Window_Deactivated needs before it can
        /// fire when the user clicks elsewhere.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// True once the window has been dismissed; deactivation and every menu click set it, and
        /// only RevertHandler resets it.
        /// </summary>
        bool isClosed = false;
        private void Window_Deactivated(object sender, EventArgs e)
        {
            try
            {
                // A click handler hides the window itself, and that hide can raise Deactivated;
                // this check turns the second pass into a no-op.
                if (isClosed)
                {
                    return;
                }
                isClosed = true;

                Hide();
                Topmost = true;
            }
            catch (Exception ex)
            {
                // Failures are logged as fatal and also shown in an error dialog with code
                // 28003001, the message and the stack trace.
                CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.FatalError);
                DialogBLL.Error(28003001, Encrypt.TEXT("设置窗口消失逻辑错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void MenuOpenButton_Click(object sender, RoutedEventArgs e)
        {
            // If no one has subscribed, nothing happens: the window stays open and isClosed is
            // left unchanged.
            if (null != OnOpenClick)
            {
                // The flag is set before Hide so that a Deactivated raised by Hide does not run
                // the hide logic again; the event is raised only after the window is hidden.
                isClosed = true;
                Hide();
                OnOpenClick();
            }
        }

        private void MenuCheckUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnCheckClick)
            {
                isClosed = true;
                Hide();
                OnCheckClick();
            }
        }

        private void MenuReconnectButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnReconnectClick)
            {
                isClosed = true;
                Hide();
                OnReconnectClick();
            }
        }

        private void MenuThroughButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnThroughClick)
            {
                isClosed = true;
                Hide();
                OnThroughClick();
            }
        }

        private void MenuPauseButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnPauseClick)
            {
                isClosed = true;
                Hide();
                OnPauseClick();
            }
        }

        private void MenuCloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnCloseClick)
            {
                isClosed = true;
                Hide();
                OnCloseClick();
            }
        }

        private void MenuExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnExitClick)
            {
                isClosed = true;
                Hide();
                OnExitClick();
            }
        }

        /// <summary>
        /// Empties the window's system menu by calling RemoveMenu for each index from the last down
        /// to 0; for a count of 5 the indices are 4, 3, 2, 1 and 0.
        /// </summary>
        private static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            var hWnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            var hMenu = WindowCtrl.GetSystemMenu(hWnd, 0);
            var cnt = WindowCtrl.GetMenuItemCount(hMenu);
            for (int i = cnt - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(hMenu, i, 1026);
            }
        }

        private void Tab_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            WindowExtention.ShieldingTab(this, e);
        }

        /// <summary>
        /// Drops every subscriber at once rather than one by one; calling it before the next round
        /// of subscriptions stops a single click from raising handlers left over from earlier uses.
        /// </summary>
        public void RevertHandler()
        {
            isClosed = false;
            OnOpenClick = null;
            OnCheckClick = null;
            OnReconnectClick = null;
            OnThroughClick = null;
            OnPauseClick = null;
            OnCloseClick = null;
            OnExitClick = null;
        }
    }
}
