using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Calabash.Dialog.BLL
{
    /// <summary>
    /// 对话框界面支持：样式资源、系统菜单
    /// </summary>
    public class DialogViewBLL
    {
        private const int MF_BYPOSITION = 0X0400;
        private const int MF_DISABLED = 0X0002;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        /// <summary>
        /// 对话框样式（按钮、场景页卡）
        /// </summary>
        private static ResourceDictionary CreateResources()
        {
            return new Themes.DialogStyles();
        }

        /// <summary>
        /// 样式载入应用程序资源，供各对话框 FindResource；可在后台线程调用（在 UI 线程载入）
        /// </summary>
        public static void LoadResources()
        {
            if (Application.Current == null)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Application.Current.Resources.MergedDictionaries.Add(CreateResources());
            }));
        }

        /// <summary>
        /// 样式载入指定元素的资源
        /// </summary>
        public static void LoadResources(FrameworkElement element)
        {
            element.Resources.MergedDictionaries.Add(CreateResources());
        }

        /// <summary>
        /// 移除窗口系统菜单（屏蔽 Alt+Space），在 SourceInitialized 时调用
        /// </summary>
        public static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            IntPtr hmenu = GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
            int ncount = GetMenuItemCount(hmenu);
            for (int i = ncount - 1; i >= 0; --i)
            {
                RemoveMenu(hmenu, i, MF_BYPOSITION | MF_DISABLED);
            }
        }
    }
}
