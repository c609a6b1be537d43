using System;
using System.Windows;

namespace Calabash.Dialog.BLL
{
    /// <summary>
    /// 对话框界面支持：样式资源、系统菜单
    /// </summary>
    public class DialogViewBLL
    {
        /// <summary>
        /// 对话框样式（按钮、场景页卡）
        /// </summary>
        private static ResourceDictionary CreateResources()
        {
            // A new dictionary is built on every call, so no instance is shared between the
            // application and elements.
            return new Themes.DialogStyles();
        }

        /// <summary>
        /// 样式载入应用程序资源，供各对话框 FindResource；可在后台线程调用（在 UI 线程载入）
        /// </summary>
        public static void LoadResources()
        {
            // Without a running WPF Application nothing is loaded and no error is raised.
            if (Application.Current == null)
            {
                return;
            }
            // Invoke waits until the UI thread has merged the styles, so FindResource works once
            // this returns.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Each call merges another copy, so calling twice adds the styles twice.
                Application.Current.Resources.MergedDictionaries.Add(CreateResources());
            }));
        }

        /// <summary>
        /// 样式载入指定元素的资源
        /// </summary>
        public static void LoadResources(FrameworkElement element)
        {
            // This runs on the caller's thread, so call it from the thread that owns the element.
            element.Resources.MergedDictionaries.Add(CreateResources());
        }

        /// <summary>
        /// 移除窗口系统菜单（屏蔽 Alt+Space），在 SourceInitialized 时调用
        /// </summary>
        public static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            WindowExtention.RemoveSystemMenu(window);
        }
    }
}
