/*
 * Shows a centered, always-on-top prompt that offers to minimize or exit. It reports the choice
 * and the state of its check box through two events, then closes itself. The static helper class
 * serves this window and the login window: it strips the system menu once the native handle
 * exists, swallows Tab presses, drags a window by its body, and posts work to a window's
 * dispatcher thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace DanmuPro
{
    /// <summary>
    /// 退出时显示的提示框
    /// </summary>
    public partial class ExitShowWindow : Window
    {
        /// <summary>
        /// 最小化按键点击事件
        /// </summary>
        /// <param name="isChecked">是否勾选不再提示</param>
        internal delegate void MinimizeButtonClick(bool isChecked);
        /// <summary>
        /// 退出按键点击事件
        /// </summary>
        /// <param name="isChecked">是否勾选不再提示</param>
        internal delegate void ExitButtonClick(bool isChecked);

        /// <summary>
        /// 最小化按键点击事件
        /// </summary>
        internal event MinimizeButtonClick OnMinimizeButtonClick;
        /// <summary>
        /// 退出按键点击事件
        /// </summary>
        internal event ExitButtonClick OnExitButtonClick;

        public ExitShowWindow()
        {
            InitializeComponent();
            //  禁止 alt+F4 按键监听
            this.ShieldingAlt();
            // These are set before the window is shown, so it opens centered and stays above
            // windows that are not topmost.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnMinimizeButtonClick != null)
            {
                // IsChecked is a nullable bool, and Value requires the box to be checked or
                // unchecked. Subscribers run before Close, while the window is still open.
                OnMinimizeButtonClick.Invoke(MemeryCheckCheckBox.IsChecked.Value);
            }
            Close();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnExitButtonClick != null)
            {
                OnExitButtonClick.Invoke(MemeryCheckCheckBox.IsChecked.Value);
            }
            Close();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without raising either event, so no choice is reported and the check box
            // state is dropped.
            Close();
        }

        /// <summary>
        /// 窗口拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }
    }
    /// <summary>
    /// 窗体扩展工具
    /// </summary>
    public static class WindowExtention
    {
        /// <summary>
        /// With this flag, RemoveMenu reads its position argument as a zero-based index instead of
        /// a command identifier.
        /// </summary>
        private const int MF_BYPOSITION = 0X400;// 参数为系统菜单子项的位置索引

        private const int MF_DISABLED = 0x2;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu); //获取系统菜单的菜单项数量

        /// <summary>
        /// 获取窗体的菜单 屏蔽alt+f4
        /// </summary>
        /// <param name="window"></param>
        public static void ShieldingAlt(this Window window)
        {
            // The native handle exists only from SourceInitialized on. Calling this after that
            // event has fired has no effect.
            window.SourceInitialized += delegate
            {
                // A revert value of 0 returns the window's own editable copy of the system menu.
                IntPtr hMenu = GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
                // Removing from the last index down keeps the remaining indices valid. With five
                // items, positions 4, 3, 2, 1 and 0 are removed in turn.
                for (int i = GetMenuItemCount(hMenu) - 1; i >= 0; i--)
                {
                    RemoveMenu(hMenu, i, MF_BYPOSITION | MF_DISABLED);
                }
            };
        }

        /// <summary>
        /// 屏蔽tab
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="e">tab事件</param>
        public static void ShieldingTab(this Window window, KeyEventArgs e)
        {
            // Every other key gets false, so only Tab is swallowed.
            e.Handled = e.Key == Key.Tab;
        }

        /// <summary>
        /// 窗体拖动
        /// </summary>
        /// <param name="window"></param>
        public static void ActivateDragMove(this Window window)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed, and that exception is
                // ignored.
                window.DragMove();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// UI刷新主线程
        /// </summary>
        /// <param name="window"></param>
        /// <param name="handler"></param>
        public static void Refresh(this Window window, RefreshHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            // BeginInvoke queues the handler on the window's dispatcher and returns at once, so
            // worker threads can update controls without waiting.
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate()
            {
                handler();
            }));
        }
    }
}
