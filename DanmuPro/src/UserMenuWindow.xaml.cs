/*
 * A pop-up user menu that closes itself as soon as it loses focus, and reports which of its two
 * buttons was clicked through internal events. The constructor activates the window, hooks
 * SourceInitialized to a MainViewBLL helper and keeps the window out of the taskbar. The
 * deactivation handler and both button handlers share the isClosed flag, so whichever closes the
 * window first stops the others from calling Close again.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.ViewBLL;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro
{
    /// <summary>
    /// UserMenuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UserMenuWindow : Window
    {
        internal delegate void Change();
        internal delegate void Logoff();

        /// <summary>
        /// This is set before each Close call, so a Deactivated event raised while the window is
        /// already closing returns without a second Close.
        /// </summary>
        bool isClosed = false;

        internal event Change OnChangeClick;
        internal event Logoff OnLogoffClick;

        public UserMenuWindow()
        {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            InitWindowState();
        }

        private void InitWindowState()
        {
            Activate();
            SourceInitialized += (o, e) => { MainViewBLL.DeleteAltMenuWindow_SourceInitialized(this); };
            ShowInTaskbar = false;
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            try
            {
                // The window may already be closing after a button click, because losing focus
                // during Close raises Deactivated again.
                if (isClosed) return;
                isClosed = true;
                Close();
            }
            catch (Exception ex)
            {
                //异常上报
                CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.Error);
                DialogBLL.Error(28003001, $"设置窗口消失逻辑错误{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Activate();
        }

        private void UserMenuChangeButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the click is ignored and the menu stays open.
            if (OnChangeClick == null)
                return;

            isClosed = true;
            // The menu closes before the subscriber runs, so it is already gone when the handler
            // acts.
            Close();
            OnChangeClick();
        }

        private void UserMenuExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnLogoffClick == null)
                return;

            isClosed = true;
            Close();
            OnLogoffClick();
        }

    }
}
