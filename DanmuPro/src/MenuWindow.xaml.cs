/*
 * A pop-up menu window that closes itself as soon as it loses focus and turns each menu button
 * into a parameterless event for its owner. Each button handler does nothing when its event has no
 * subscriber. Otherwise it sets isClosed, closes the window and only then raises the event, so the
 * menu is gone before the owner's action runs. The isClosed flag is shared by these handlers and
 * Window_Deactivated, so that closing, which itself deactivates the window, does not call Close a
 * second time.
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
    /// MenuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MenuWindow : Window
    {
        /// <summary>
        /// Set once a close has started; Window_Deactivated checks it because calling Close on a
        /// WPF window that is already closing throws.
        /// </summary>
        private bool isClosed = false;

        public MenuWindow()
        {
            InitializeComponent();
            //屏蔽触发菜单事件
            WindowExtention.ShieldingAlt(this);
            //初始化窗口状态
            InitWindowState();
        }

        #region Method
        /// <summary>
        /// 初始化窗口状态
        /// </summary>
        private void InitWindowState()
        {
            //窗口激活
            this.Activate();
            //窗体初始化完成
            this.SourceInitialized += new System.EventHandler((o, e) => { MainViewBLL.DeleteAltMenuWindow_SourceInitialized(this); });
            //是否在任务栏显示
            this.ShowInTaskbar = false;
        }

        ///<summary>
        ///窗口加载完成后激活
        ///</summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Activating after load gives the window focus, so a later click elsewhere raises
            // Deactivated and dismisses the menu.
            this.Activate();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            try
            {
                // Without this return, a Deactivated raised while a button handler's Close is in
                // progress would call Close again.
                if (isClosed) { return; }
                isClosed = true;
                this.Close();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.Error);
                // The dialog gets code 28003001 together with the message and stack trace.
                BLL.DialogBLL.Error(28003001, "设置窗口消失逻辑错误" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// 打开系统设置
        /// </summary>
        private void MenuSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the click is ignored and the menu stays open, since there is
            // nothing to hand control to.
            if (null == OnOpenSettingsClick)
            {
                return;
            }
            // The flag must be set before Close so the deactivation caused by closing is ignored;
            // the event is raised after Close so the owner acts with the menu already gone.
            this.isClosed = true;
            this.Close();
            OnOpenSettingsClick();
        }

        /// <summary>
        /// 检查推流位置
        /// </summary>
        private void MenuCheckOBSPathButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnCheckOBSPathClick)
            {
                return;
            }
            // Same flag, close and raise order as the settings button; every handler below repeats
            // it.
            this.isClosed = true;
            this.Close();
            OnCheckOBSPathClick();
        }

        /// <summary>
        /// 检查是否有新版本
        /// </summary>
        private void MenuCheckUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnCheckUpdateClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnCheckUpdateClick();
        }

        /// <summary>
        /// 显示功能新知
        /// </summary>
        private void MenuFunctionNewButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnFunctionNewClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnFunctionNewClick();
        }

        /// <summary>
        /// 反馈
        /// </summary>
        private void MenuFeedbackButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnFeedbackClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnFeedbackClick();
        }

        /// <summary>
        /// 新手引导
        /// </summary>
        private void MenuNewbieGuideButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnNewbieGuideClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnNewbieGuideClick();
        }

        /// <summary>
        /// 操作指南
        /// </summary>
        private void MenuTutorialButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnTutorialClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnTutorialClick();
        }

        /// <summary>
        /// 显示关于
        /// </summary>
        private void MenuAboutButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnShowAboutClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnShowAboutClick();
        }

        /// <summary>
        /// 清除本地配置
        /// </summary>
        private void MenuSetDefaultButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == OnSetDefaultClick)
            {
                return;
            }
            this.isClosed = true;
            this.Close();
            OnSetDefaultClick();
        }
        #endregion

        #region Event
        /// <summary>
        /// Each menu action is a separate parameterless event; the owner must subscribe before the
        /// menu is shown, or the matching button does nothing.
        /// </summary>
        internal delegate void OpenSettings();
        internal event OpenSettings OnOpenSettingsClick;
        internal delegate void CheckOBSPath();
        internal event CheckOBSPath OnCheckOBSPathClick;
        internal delegate void CheckUpdate();
        internal event CheckUpdate OnCheckUpdateClick;
        internal delegate void FunctionNew();
        internal event FunctionNew OnFunctionNewClick;
        internal delegate void Feedback();
        internal event Feedback OnFeedbackClick;
        internal delegate void NewbieGuide();
        internal event NewbieGuide OnNewbieGuideClick;
        internal delegate void Tutorial();
        internal event Tutorial OnTutorialClick;
        internal delegate void ShowAboutDialog();
        internal event ShowAboutDialog OnShowAboutClick;
        internal delegate void SetDefault();
        internal event SetDefault OnSetDefaultClick;
        #endregion
    }
}
