/*
 * Extension helpers for WPF windows: removing the system menu once the native handle exists,
 * swallowing Tab, starting a drag, and posting work to the UI thread. ShieldingAlt only subscribes
 * RemoveSystemMenu to SourceInitialized, so it must be called before the window is first shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using DanmuPro;

namespace Calabash.Dialog
{
    /// <summary>
    /// WindowExtention 的摘要说明
    /// </summary>
    public static class WindowExtention
    {
        #region win32_api成员
        private const int MF_BYPOSITION = 0X0400;
        private const int MF_DISABLED = 0X0002;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);
        #endregion

        #region 方法
        /// <summary>
        /// 屏蔽Alt功能
        /// </summary>
        public static void ShieldingAlt(this Window window)
        {
            window.SourceInitialized += (object o, EventArgs e) => RemoveSystemMenu(window);
        }

        /// <summary>
        /// 移除窗口系统菜单，窗口句柄已建立后调用
        /// </summary>
        internal static void RemoveSystemMenu(Window window)
        {
            // Passing 0 as revert returns the window's modifiable menu copy instead of resetting
            // it. The handle is only valid after SourceInitialized.
            var hmenu = GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
            var ncount = GetMenuItemCount(hmenu);
            // Removing by position shifts later items down, so the loop runs from last to first.
            // With 7 items it removes indices 6, 5, down to 0, and every index stays valid.
            for (int i = ncount - 1; i >= 0; --i)
            {
                RemoveMenu(hmenu, i, MF_BYPOSITION | MF_DISABLED);
            }
        }

        /// <summary>
        /// 屏蔽Tab
        /// </summary>
        public static void ShieldingTab(this Window window, KeyEventArgs e)
        {
            // Also sets Handled to false for every other key, overriding an earlier true.
            e.Handled = e.Key == Key.Tab;
        }

        /// <summary>
        /// 主窗体拖拽
        /// </summary>
        public static void ActivateDragMove(this Window window)
        {
            try
            {
                // DragMove throws when the left button is not pressed; the exception is swallowed
                // so a stray click does nothing.
                window.DragMove();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="handler"></param>
        public static void Refresh(this Window window, RefreshHandler handler)
        {
            if (handler == null)
            {
                return;
            }

            // Queued asynchronously, so Refresh returns before the handler runs and can be called
            // from a background thread. Handlers posted at equal priority run in the order they
            // were posted.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                handler();
            }));
        }
        #endregion
    }
}
