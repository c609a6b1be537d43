/*
 * Extension helpers for WPF windows. ShieldingAlt empties the native system menu through the
 * user32 imports declared at the bottom. ShieldingTab swallows Tab key presses. ActivateDragMove
 * starts a drag and ignores any failure. Refresh queues a delegate onto the window's dispatcher
 * thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace DanmuPro
{
    //主界面的拓展方法类
    public static class WindowExtention
    {
        /// <summary>
        /// 禁用alt键
        /// </summary>
        /// <param name="window">窗口</param>
        public static void ShieldingAlt(this Window window)
        {
            // The window handle does not exist until SourceInitialized, so menu removal is
            // deferred to that event.
            window.SourceInitialized += delegate
            {
                IntPtr hwnd = GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
                int count = GetMenuItemCount(hwnd);
                // Removing from the last index down keeps the positions still to be removed valid;
                // with 7 items it removes 6, 5, … 0.
                for (int i = count - 1; i >= 0; i--)
                {
                    RemoveMenu(hwnd, i, MF_DISABLED | MF_BYPOSITION);
                }
            };
        }
        /// <summary>
        /// 窗口禁用Tab键
        /// </summary>
        /// <param name="window"></param>
        /// <param name="e"></param>
        public static void ShieldingTab(this Window window, KeyEventArgs e)
        {
            // Any key other than Tab sets Handled to false, overwriting an earlier true.
            e.Handled = e.Key == Key.Tab;
        }
        /// <summary>
        /// 窗体拖动事件
        /// </summary>
        /// <param name="window"></param>
        public static void ActivateDragMove(this Window window)
        {
            // DragMove throws if the left button is not pressed, and those exceptions are silently
            // discarded.
            try
            {
                window.DragMove();
            }
            catch { }
        }
        /// <summary>
        /// 界面刷新
        /// </summary>
        /// <param name="window"></param>
        /// <param name="handler">委托代理</param>
        public static void Refresh(this Window window, RefreshHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            // BeginInvoke returns immediately, and the handler runs later on the window's UI
            // thread at Normal priority.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Delegate)((ThreadStart)delegate
            {
                handler.Invoke();
            }));
        }

        /// <summary>
        /// 下面几个函数用于2016-1-10修改，禁用关闭按钮，以免弹出菜单
        /// </summary>        
        private const int MF_BYPOSITION = 0x0400;
        private const int MF_DISABLED = 0x0002;

        /// <summary>
        /// A revert value of 0 returns the window's own modifiable copy of the system menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);
    }
}
