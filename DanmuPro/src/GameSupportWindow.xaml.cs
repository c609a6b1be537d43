/*
 * A window whose top area drags the window and whose More Games button asks a server for a link
 * and opens it in the default browser. Closing does not destroy the window: it is hidden instead,
 * so the same instance can be shown again. Closing through the close button also raises
 * OnWindowCloseButtonClick for the owner.
 */
using DanmuPro.BLL;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// GameSupportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GameSupportWindow : Window
    {
        public GameSupportWindow()
        {
            InitializeComponent();
            //屏蔽触发菜单事件
            WindowExtention.ShieldingAlt(this);
        }

        #region Method
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Close here runs Window_Closing, which cancels the close and hides the window, so the
            // event below fires while the window is hidden but still alive.
            this.Close();
            if (null != OnWindowCloseButtonClick)
            {
                OnWindowCloseButtonClick();
            }
        }

        private void MoreGameButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The server's reply is used as-is as the address to open, with 15000 passed as
                // the second argument; a failure in either call lands in the catch.
                string url = CalabashTools.Network.HttpGetConnectToServer(DanmuPro.Conf.DanmuConfig.MORE_GAMES_URL, 15000);
                CalabashTools.Network.OpenSiteByDefaultBrowser(url);
            }
            catch (Exception ex)
            {
                BLL.DialogBLL.Error(28005001, string.Format("查看更多游戏异常：{0}{1}", Environment.NewLine, ex));
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        #endregion

        #region Event
        internal delegate void WindowCloseButtonClick();
        internal event WindowCloseButtonClick OnWindowCloseButtonClick;
        #endregion
    }
}
