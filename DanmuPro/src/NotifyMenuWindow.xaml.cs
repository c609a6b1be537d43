/*
 * A small popup menu window that closes itself when an item is picked or when it loses focus, and
 * passes the choice to subscribers through parameterless events. Each button handler follows the
 * same order: it sets isClosed, closes the window, then raises its event only if a handler is
 * attached. isClosed is shared with Window_Deactivated so that handler does not call Close again
 * on a window a button already closed. Any exception is logged and shown in an error dialog with
 * its own numeric code, the exception message and the stack trace.
 */
using System;
using System.Windows.Controls;
using System.Windows.Interop;
using global::Calabash.Dialog;
using global::CalabashTools;
using DanmuPro.BLL;

namespace DanmuPro
{
	public partial class NotifyMenuWindow
	{
		public delegate void OpenMainWindow();

		public delegate void CheckUpdate();

		public delegate void ShowAboutDialog();

		public delegate void ExitSystem();

		public delegate void Logoff();

		/// <summary>
		/// Set to true before every Close call, so Window_Deactivated closes the window at most
		/// once.
		/// </summary>
		private bool isClosed;

		public event OpenMainWindow OnOpenWindow;

		public event CheckUpdate OnCheckUpdate;

		public event ShowAboutDialog OnShowAbout;

		public event ExitSystem OnExitSystem;

		public event Logoff OnLogoff;

		public NotifyMenuWindow()
		{
			InitializeComponent();
			Activate();
			// SourceInitialized fires once the native window handle exists, so the handler has to
			// be attached here, before the window is shown.
			SourceInitialized += DeleteAltMenuWindow_SourceInitialized;
			// Keeps the popup out of the taskbar.
			base.ShowInTaskbar = false;
		}

		private void OpenButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				if (this != null)
				{
					// The flag is set before Close because losing activation while closing raises
					// Window_Deactivated, which checks it.
					isClosed = true;
					Close();
				}
				// The event is raised after the window is closed; with no subscriber, clicking
				// only closes the menu.
				if (OnOpenWindow != null)
				{
					OnOpenWindow();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002001, Encrypt.TEXT("打开主窗口异常") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}

		private void UpdateButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				if (this != null)
				{
					isClosed = true;
					Close();
				}
				if (OnCheckUpdate != null)
				{
					OnCheckUpdate();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002002, Encrypt.TEXT("查检更新异常") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}

		private void AboutButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				if (this != null)
				{
					isClosed = true;
					Close();
				}
				if (OnShowAbout != null)
				{
					OnShowAbout();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002003, Encrypt.TEXT("点击关于按钮异常") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}

		private void ExitButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				if (this != null)
				{
					isClosed = true;
					Close();
				}
				if (OnExitSystem != null)
				{
					OnExitSystem();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002004, Encrypt.TEXT("退出异常") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}

		/// <summary>
		/// Passes this window to the library's DialogViewBLL once the handle exists; a failure is
		/// logged and reported with code 26002001, without exception details.
		/// </summary>
		private void DeleteAltMenuWindow_SourceInitialized(object sender, System.EventArgs e)
		{
			try
			{
				global::Calabash.Dialog.BLL.DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(26002001, Encrypt.TEXT("其他异常"));
			}
		}

		private void Window_Deactivated(object sender, System.EventArgs e)
		{
			try
			{
				// Clicking outside the menu closes it, unless a button handler has already done
				// so.
				if (this != null && !isClosed)
				{
					isClosed = true;
					Close();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002005, Encrypt.TEXT("设置窗口消失逻辑错误") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}

		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// Activate is called again once the window is loaded, so the window is active and a
			// later loss of focus can raise Window_Deactivated.
			Activate();
		}

		private void LogoffButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				if (this != null)
				{
					isClosed = true;
					Close();
				}
				if (OnLogoff != null)
				{
					OnLogoff();
				}
			}
			catch (System.Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.NORMAL);
				DialogBLL.Error(27002006, Encrypt.TEXT("注销登录出现异常") + System.Environment.NewLine + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}
	}
}
