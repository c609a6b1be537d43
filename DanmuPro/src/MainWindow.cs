/*
 * Handles the main window's user actions around sign-in records, their automatic backup and
 * restore, the account area, the tray icon and its menu, the menu buttons, login by redirect code,
 * and shutdown. Most handlers identify their button by comparing sender and pass the window itself
 * to MainViewBLL, which does the list work. Login and logout both end in RefreshLoginNameAsync,
 * which updates the account buttons through WindowExtention.Refresh from a background worker;
 * logout also resets the reading and sign-in permission panels. Closing normally hides the window,
 * while ExitSystem stops the client and helper processes and then ends the process.
 */
using System.Reflection;
namespace DanmuPro
{
	using Calabash.Platform.Model;
	using Calabash.Tools.Model.Protocol;
	using CalabashTools;
	using DanmuPro.BLL;
	using DanmuPro.Conf;
	using DanmuPro.Log;
	using DanmuPro.BelraNo;
	using DanmuPro.Support;
	using DanmuPro.UserControls;
	using DanmuPro.ViewBLL;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;

	public partial class MainWindow : Window
	{
		#region 签到相关
		/// <summary>
		/// One handler serves three buttons, told apart by reference comparison with sender; a
		/// sender matching none of them does nothing.
		/// </summary>
		private void SignInButton_Click(object sender, RoutedEventArgs e)
		{
			if (sender == SignInFlagButton)
			{
				// Flagging first updates the window through MainViewBLL, then opens the sign-in
				// view with the same settings.
				MainViewBLL.SignInFlag(this, settings);
				SignInIpcBLL.OpenSignIn(settings);
			}
			else if (sender == SignInSearchButton)
			{
				MainViewBLL.SearchSignIn(this);
			}
			else if (sender == SignInClearSearchButton)
			{
				// Only the text is cleared; no new search is run here.
				SignInSearchTextBox.Text = string.Empty;
			}
		}

		/// <summary>
		/// Enter in the search box runs the same search as SignInSearchButton.
		/// </summary>
		private void SignInSearchTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (Key.Return.Equals(e.Key))
			{
				MainViewBLL.SearchSignIn(this);
			}
		}

		private void SignInManageTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Walks every tab, and each one whose header equals the given text reloads the first
			// page of the points list; the loop stops early at the first item that is not a
			// TabItem.
			int a = 0;
			while (a < SignInManageTabControl.Items.Count)
			{
				TabItem tabItem = SignInManageTabControl.Items[a] as TabItem;
				if (tabItem == null)
					return;
				if (tabItem.Header.Equals(Encrypt.TEXT("积分管理")))
					MainViewBLL.SignInFirstPageChanged(this);
				a++;
			}
		}

		/// <summary>
		/// Dispatches the points-management buttons to MainViewBLL by comparing sender with each
		/// button: add, clear, refresh, confirm, cancel, paging, import and export.
		/// </summary>
		private void SignInIntegralButton_Click(object sender, RoutedEventArgs e)
		{
			if (sender == SignInAddButton)
			{
				MainViewBLL.AddSignIn(this);
			}
			else if (sender == SignInClearButton)
			{
				MainViewBLL.ClearSignIn(this);
			}
			else if (sender == SignInRefreshButton)
			{
				MainViewBLL.RefreshSignIn(this);
			}
			else if (sender == SignInAddConfirmButton)
			{
				MainViewBLL.AddSignInConfirm(this);
			}
			else if (sender == SignInAddCancelButton)
			{
				MainViewBLL.AddSignInCancel(this);
			}
			else if (sender == SignInFirstPageButton)
			{
				MainViewBLL.SignInFirstPageChanged(this);
			}
			else if (sender == SignInPreviousPageButton)
			{
				MainViewBLL.SignInPreviousPageChanged(this);
			}
			else if (sender == SignInNextPageButton)
			{
				MainViewBLL.SignInNextPageChanged(this);
			}
			else if (sender == SignInLastPageButton)
			{
				MainViewBLL.SignInLastPageChanged(this);
			}
			else if (sender == SignInJumpPageButton)
			{
				MainViewBLL.SignInJumpPageChanged(this);
			}
			else if (sender == SignInImportButton)
			{
				// Import passes a null path, while RecoverBackupSignInDataButton_Click passes the
				// selected backup file's path to the same method.
				MainViewBLL.ImportSignIn(this, LoginProxy, room, null);
			}
			else if (sender == SignInExportButton)
			{
				MainViewBLL.ExportSignIn(this, room);
			}
		}
		#endregion

		#region VIP相关
		private void BuySignInVipButton_Click(object sender, RoutedEventArgs e)
		{
			// Buying needs a logged-in account; otherwise the login flow starts instead of the
			// dialog.
			if (LoginProxy.IsLogin)
			{
				VipGoodsDialog vipGoodsDialog = new VipGoodsDialog();
				vipGoodsDialog.OnBuyGoods += new VipGoodsDialog.BuyGoods(OnBuyGoods);
				// Delegate.Combine keeps any handler already on OnPaySuccess and appends one that
				// reloads permissions before redrawing the VIP information, so the display
				// reflects the purchase.
				vipGoodsDialog.OnPaySuccess = (System.EventHandler)Delegate.Combine(vipGoodsDialog.OnPaySuccess, (System.EventHandler)delegate (object oo, EventArgs ee)
				{
					authorityService.RefreshAuthority();
					UpdateVipInfo();
				});
				vipGoodsDialog.ShowDialog();
			}
			else
			{
				LanlerixLogin();
			}
		}
		#endregion

		#region 签到自动备份相关
		/// <summary>
		/// The checkbox state is saved as soon as it is clicked; IsChecked.Value relies on a
		/// two-state box, whose value is never null.
		/// </summary>
		private void AutoBackupSignInCheckBox_Click(object sender, RoutedEventArgs e)
		{
			bool autoBackup = AutoBackupSignInCheckBox.IsChecked.Value;
			settings.SaveSignInIsAutoBackup(autoBackup);
		}

		/// <summary>
		/// Normalises the interval when the box loses focus: empty text falls back to the box's
		/// MinNumber, anything below SIGNIN_BACKUP_MIN_INTERVAL is raised to it, and the result is
		/// written back to the box before being saved and logged in minutes.
		/// </summary>
		private void AutoBackupSignInIntervalTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			string intervalString = AutoBackupSignInIntervalTextBox.Text;
			if (string.IsNullOrEmpty(intervalString))
			{
				intervalString = AutoBackupSignInIntervalTextBox.MinNumber.ToString();
			}
			// int.Parse throws on text that is not a whole number or does not fit in an int.
			int interval = int.Parse(intervalString);
			if (interval < SettingConfig.SIGNIN_BACKUP_MIN_INTERVAL)
			{
				interval = SettingConfig.SIGNIN_BACKUP_MIN_INTERVAL;
			}
			AutoBackupSignInIntervalTextBox.Text = interval.ToString();
			settings.SaveSignInAutoBackupInterval(interval);
			_logger.LogSignInInfo(string.Format("修改签到数据自动备份间隔时间为: {0} 分钟！", interval), "MainWindow", "AutoBackupSignInIntervalTextBox_LostFocus");
		}

		private void SetAutoBackupSignInPathButton_Click(object sender, RoutedEventArgs e)
		{
			// The folder dialog starts at the current path; whatever it returns is shown and saved
			// as the backup location.
			string newFilePath = FileIO.BrowseFolder(AutoBackupSignInPathTextBox.Text.Trim());
			AutoBackupSignInPathTextBox.Text = newFilePath;
			settings.SaveSignInAutoBackupPath(newFilePath);
		}
		#endregion

		#region 签到数据备份恢复相关
		private void BackupSignInRefreshButton_Click(object sender, RoutedEventArgs e)
		{
			RefreshSignInBackupRecord();
		}

		/// <summary>
		/// Rebuilds the restore list from the backup location: it picks the most recently created
		/// subfolder, requires its name to be exactly eight digits, and lists up to nine zip files
		/// from it as selectable controls.
		/// </summary>
		private void RefreshSignInBackupRecord()
		{
			// Both the tracked controls and the panel are emptied first, so any early return below
			// leaves an empty list rather than stale entries.
			recordList.Clear();
			SignInBackupRecordPanel.Children.Clear();
			List<DirectoryInfo> folders = FileIO.GetAllSubFolder(settings.FindSignInAutoBackupPath()).ToList<DirectoryInfo>();
			if (folders == null || folders.Count == 0)
			{
				return;
			}
			// Sorting by creation time ascending puts the newest folder last; the difference is
			// cut to whole seconds, so folders created less than a second apart compare equal.
			folders.Sort((DirectoryInfo a, DirectoryInfo b) => (int)(a.CreationTime - b.CreationTime).TotalSeconds);
			string name = folders[folders.Count - 1].Name;
			// A name such as 12345678 passes; 1234567 or 1234567a makes the method return with
			// nothing shown.
			if (!Regex.IsMatch(name, "^[0-9]*$") || name.Length != 8)
			{
				return;
			}
			List<FileInfo> files = FileIO.ListAllFiles(folders[folders.Count - 1].FullName);
			if (files == null || files.Count == 0)
			{
				return;
			}
			// The order returned by FileIO.ListAllFiles is reversed, so the loop visits the files
			// from the end of that order.
			files.Reverse();
			int shownCount = 0;
			for (int i = 0; i < files.Count; i++)
			{
				FileInfo fileInfo = files[i];
				// Only names whose first fourteen characters are all digits and whose extension is
				// .zip are listed; for 12345678901234.zip the title is 12345678901234, while a
				// shorter name keeps its full length and so fails the length check.
				string title = fileInfo.Name.Length >= 14 ? fileInfo.Name.Substring(0, 14) : fileInfo.Name;
				string extension = fileInfo.Extension;
				if (Regex.IsMatch(title, "^[0-9]*$") && title.Length == 14 && extension.Equals(".zip"))
				{
					SignInBackupControl signInBackupControl = new SignInBackupControl(fileInfo);
					// Clicking a control deselects every listed control and then selects it, so at
					// most one backup is selected at a time.
					signInBackupControl.OnClick += delegate ()
					{
						recordList.ForEach(delegate (SignInBackupControl x)
						{
							x.Selected = false;
						});
						signInBackupControl.Selected = true;
					};
					recordList.Add(signInBackupControl);
					SignInBackupRecordPanel.Children.Add(signInBackupControl);
					shownCount++;
					// When the ninth control is added, or the last file is itself listed, that
					// control draws the bottom line and the method returns.
					if (i == files.Count - 1 || shownCount >= 9)
					{
						signInBackupControl.ShowBottomLine = true;
						return;
					}
				}
			}
		}

		private void RecoverBackupSignInDataButton_Click(object sender, RoutedEventArgs e)
		{
			// The first selected control is restored; with no selection the click does nothing.
			SignInBackupControl signInBackupControl = (from x in recordList
													   where x.Selected
													   select x).FirstOrDefault<SignInBackupControl>();
			if (signInBackupControl == null)
			{
				return;
			}
			MainViewBLL.ImportSignIn(this, LoginProxy, room, signInBackupControl.FilePath);
		}

		#endregion

		#region 账户区域相关
		/// <summary>
		/// Updates the account area on the calling thread and returns without change when no user
		/// information is loaded.
		/// </summary>
		private void RefreshLoginNameSync()
		{
			if (LoginProxy.LoginUserInfo == null)
			{
				return;
			}
			// Guests get the 游客 prefix before the user name, so an anonymous user named abc shows
			// 游客abc and a guest with no name shows only the prefix; guests see the account login
			// button, signed-in users the user menu button.
			UserNameButton.Content = string.Format("{0}{1}", LoginProxy.LoginUserInfo.Anonymous ? "游客" : "", string.IsNullOrEmpty(LoginProxy.LoginUserInfo.UserName) ? "" : LoginProxy.LoginUserInfo.UserName);
			CalabashAccountButton.Visibility = (LoginProxy.LoginUserInfo.Anonymous ? Visibility.Visible : Visibility.Collapsed);
			WindowUserButton.Visibility = (LoginProxy.LoginUserInfo.Anonymous ? Visibility.Collapsed : Visibility.Visible);
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += delegate (object s, DoWorkEventArgs e)
			{
			};
			backgroundWorker.RunWorkerAsync();
		}

		private void RefreshLoginNameAsync()
		{
			// Runs on a background worker: the button updates are marshalled to the window through
			// WindowExtention.Refresh, then the user change is sent through SignInIpcBLL and
			// whether a real account is signed in is saved.
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += delegate (object s, DoWorkEventArgs e)
			{
				WindowExtention.Refresh(this, new RefreshHandler(delegate ()
				{
					UserNameButton.Content = string.Format("{0}{1}", LoginProxy.LoginUserInfo.Anonymous ? "游客" : "", string.IsNullOrEmpty(LoginProxy.LoginUserInfo.UserName) ? "" : LoginProxy.LoginUserInfo.UserName);
					CalabashAccountButton.Visibility = (LoginProxy.LoginUserInfo.Anonymous ? Visibility.Visible : Visibility.Collapsed);
					WindowUserButton.Visibility = (LoginProxy.LoginUserInfo.Anonymous ? Visibility.Collapsed : Visibility.Visible);
				}));
				SignInIpcBLL.SendUserChanged(LoginProxy);
				// Anonymous means not logged in, so the saved flag is its negation.
				settings.SaveIsLogin(!LoginProxy.LoginUserInfo.Anonymous);
			};
			backgroundWorker.RunWorkerAsync();
		}
		#endregion

		#region 托盘相关
		/// <summary>
		/// Creates the tray icon once and reuses it on later calls, loads its image from the
		/// embedded resource, and wires a single click to the tray menu and a double click to
		/// restoring the window; failures are logged and reported with an error code instead of
		/// thrown.
		/// </summary>
		private void InitNotifyIcon()
		{
			try
			{
				if (_notifyIcon == null)
				{
					_notifyIcon = new System.Windows.Forms.NotifyIcon();
				}
				_notifyIcon.Text = "OBS弹幕助手";
				// The resource stream is disposed right after the Icon is built from it.
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DanmuPro.logo_notify.ico"))
				{
					_notifyIcon.Icon = new Icon(stream);
				}
				_notifyIcon.Visible = true;
				_notifyIcon.MouseClick += delegate (object o1, System.Windows.Forms.MouseEventArgs e1)
				{
					ShowNotifyWindow(true);
				};
				_notifyIcon.MouseDoubleClick += delegate (object o1, System.Windows.Forms.MouseEventArgs e1)
				{
					ShowWindow();
				};
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.ERROR);
				DialogBLL.Error(28001001, "托盘按钮显示错误" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds a new tray menu window on each call, positions it at the mouse and wires its
		/// actions; log off, open window, desktop mode and template market close the menu, while
		/// the other entries do not close it here.
		/// </summary>
		private void ShowNotifyWindow(bool isLeft)
		{
			try
			{
				NotifyWindow notifyWindow = new NotifyWindow
				{
					LoginProxy = LoginProxy
				};
				ResetWindowLocation(isLeft, notifyWindow);
				notifyWindow.OnLoginClick += delegate ()
				{
					// Raising Click on the account button reuses its login handler rather than
					// starting login separately.
					CalabashAccountButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
				};
				notifyWindow.OnLogoffClick += delegate ()
				{
					OnLoginOut();
					// After logging off, the tycoon data is rebuilt for the current user; a guest
					// gets an empty list, a signed-in user a fresh one.
					TycoonBLL.InitTycoonData(room, LoginProxy);
					if (LoginProxy.LoginUserInfo.Anonymous)
					{
						MainViewBLL.ClearTycoon(this);
					}
					else
					{
						MainViewBLL.InitTycoonList(this, LoginProxy);
					}
					notifyWindow.Close();
				};
				notifyWindow.OnOpenWindowClick += delegate ()
				{
					TopmostWindow();
					notifyWindow.Close();
				};
				notifyWindow.OnDesktopModeClick += delegate ()
				{
					DesktopModeWindow();
					notifyWindow.Close();
				};
				notifyWindow.OnTemplateMarketClick += delegate ()
				{
					TemplateMarketWindow();
					notifyWindow.Close();
				};
				notifyWindow.OnConfigCenterClick += delegate ()
				{
					ConfigCenterWindow();
				};
				notifyWindow.OnFeedbackClick += delegate ()
				{
					ShowFeedbackDialog();
				};
				notifyWindow.OnTutorialClick += delegate ()
				{
					DisplayTutorial();
				};
				notifyWindow.OnExitClick += delegate ()
				{
					ExitSystem();
				};
				notifyWindow.Show();
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.ERROR);
				DialogBLL.Error(28001002, Encrypt.TEXT("托盘列表显示错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		/// <summary>
		/// Places the menu at the mouse pointer, converting between screen pixels and
		/// device-independent units because the pointer comes in pixels while window sizes are in
		/// DIPs.
		/// </summary>
		private void ResetWindowLocation(bool isLeft, NotifyWindow window)
		{
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			double width = window.Width;
			double height = window.Height;
			System.Drawing.Point position = System.Windows.Forms.Control.MousePosition;
			window.Topmost = true;
			// With isLeft the window's bottom-right corner sits at the pointer, so the menu opens
			// above and to the left of it.
			if (isLeft)
			{
				window.Left = BitmapBLL.ConvertPixelsToDIPixels(position.X - BitmapBLL.ConvertDIPixelsToPixels(width));
				window.Top = BitmapBLL.ConvertPixelsToDIPixels(position.Y - BitmapBLL.ConvertDIPixelsToPixels(height));
				return;
			}
			// Otherwise the top-left corner sits at the pointer, and each axis is moved back by
			// the window size when it would reach past the primary screen edge; at a 1:1 scale, a
			// pointer at x 1800 with a 300-wide window on a 1920-wide screen gives 2100 >= 1920,
			// so Left becomes 1500.
			window.Left = BitmapBLL.ConvertPixelsToDIPixels((double)position.X);
			window.Top = BitmapBLL.ConvertPixelsToDIPixels((double)position.Y);
			if (BitmapBLL.ConvertPixelsToDIPixels((double)(position.X + BitmapBLL.ConvertDIPixelsToPixels(width))) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenWidth))
			{
				window.Left = BitmapBLL.ConvertPixelsToDIPixels((double)(position.X - BitmapBLL.ConvertDIPixelsToPixels(width)));
			}
			if (BitmapBLL.ConvertPixelsToDIPixels((double)(position.Y + BitmapBLL.ConvertDIPixelsToPixels(height))) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenHeight))
			{
				window.Top = BitmapBLL.ConvertPixelsToDIPixels((double)(position.Y - BitmapBLL.ConvertDIPixelsToPixels(height)));
			}
		}
		#endregion

		#region 右侧列表按钮相关
		/// <summary>
		/// isFeedbackDialogOpened blocks a second feedback dialog; the dialog's callback writes
		/// back the flag value it receives.
		/// </summary>
		private void ShowFeedbackDialog()
		{
			if (isFeedbackDialogOpened)
			{
				return;
			}
			isFeedbackDialogOpened = true;
			if (room != null)
			{
				DialogBLL.Feedback(PluginsMapping.DanmuPro.Alias, "5.5.18", room.PlatformId, room.RoomName, delegate (bool v)
				{
					isFeedbackDialogOpened = v;
				}, true);
			}
		}

		private void DisplayTutorial()
		{
			try
			{
				// Failures opening the browser are swallowed, so the tutorial link simply does not
				// open.
				Network.OpenSiteByDefaultBrowser(DanmuPro.Model.Storage.LinkStorage.Instance().LinkTutorial);
			}
			catch (Exception)
			{
			}
		}

		private void ShowAboutDialog()
		{
			// An empty contact number is replaced with a fixed fallback before the about dialog is
			// shown.
			DialogBLL.About(string.IsNullOrEmpty(Contact.qqNumber) ? "123456789" : Contact.qqNumber, "OBS弹幕助手", "弹幕显示、全屏弹幕、自动答谢、礼物统计、弹幕保存，轻松搞定", "5.5.18", "2022-11-14", true);
		}

		/// <summary>
		/// Restores a hidden or minimised window and puts it back in the taskbar, as the tray
		/// double click does.
		/// </summary>
		private void ShowWindow()
		{
			Visibility = Visibility.Visible;
			base.WindowState = WindowState.Normal;
			ShowInTaskbar = true;
			Activate();
		}

		/// <summary>
		/// Setting Topmost to true and straight back to false brings the window in front of others
		/// without keeping it above them.
		/// </summary>
		public void TopmostWindow()
		{
			Show();
			RefreshShowInTaskbar();
			base.WindowState = WindowState.Normal;
			Topmost = true;
			Topmost = false;
		}

		/// <summary>
		/// Selecting the tab before showing the window makes it open on that view.
		/// </summary>
		private void DesktopModeWindow()
		{
			MainDesktopTabItem.IsSelected = true;
			TopmostWindow();
		}

		private void TemplateMarketWindow()
		{
			MainTemplateMarketTabItem.IsSelected = true;
			TopmostWindow();
		}

		/// <summary>
		/// isSettingWindowOpened stops a second settings window; it follows the window's
		/// visibility, so it clears once that window is hidden or closed.
		/// </summary>
		private void ConfigCenterWindow()
		{
			if (!isSettingWindowOpened)
			{
				isSettingWindowOpened = true;
				SettingWindow settingWindow = new SettingWindow(this);
				_settingWindow = settingWindow;
				settingWindow.IsVisibleChanged += delegate (object e, DependencyPropertyChangedEventArgs o)
				{
					isSettingWindowOpened = settingWindow.IsVisible;
				};
				// While isConnect is true, the restore-default and import buttons are disabled and
				// restyled grey, so settings cannot be reset or imported during a live connection.
				settingWindow.SetDefaultButton.IsEnabled = !isConnect;
				settingWindow.SetDefaultButton.Style = (isConnect ? settingWindow.SetDefaultButton.FindResource("ButtonStyle_white_noclick") : settingWindow.SetDefaultButton.FindResource("ButtonStyle_white")) as Style;
				System.Windows.Media.Color color2 = isConnect ? CalabashTools.ColorUtils.Convert("#FFB2B2B2") : CalabashTools.ColorUtils.Convert("#FF606264");
				settingWindow.SetDefaultButton.Foreground = new SolidColorBrush(color2);
				settingWindow.SetImportButton.Style = (isConnect ? settingWindow.SetImportButton.FindResource("ButtonStyle_white_noclick") : settingWindow.SetImportButton.FindResource("ButtonStyle_white")) as Style;
				settingWindow.SetImportButton.Foreground = new SolidColorBrush(color2);
				settingWindow.SetImportButton.IsEnabled = !isConnect;
				settingWindow.ShowDialog();
			}
		}

		/// <summary>
		/// Chooses how closing behaves from saved settings, in this order: the quit prompt if it is
		/// enabled, else direct exit, else minimise to the tray; with none of them set, nothing
		/// happens.
		/// </summary>
		public void CloseMainWindow()
		{
			if (settings == null)
			{
				return;
			}
			bool isShowQuit = settings.FindSetShowQuitFlag();
			bool isMinimize = settings.FindSetMinimize();
			bool isDirectQuit = settings.FindSetDirectQuit();
			if (isShowQuit)
			{
				// Each prompt button's checkbox, when ticked, writes the chosen behaviour into the
				// quitSetting values of this Settings instance and turns the prompt off.
				Settings _setting = Settings.Instance("settings.ini");
				ExitShowWindow exitShowWindow = new ExitShowWindow();
				exitShowWindow.OnMinimizeButtonClick += delegate (bool check1)
				{
					if (check1)
					{
						_setting._configSetting.quitSetting.IsShowQuit = false;
						_setting._configSetting.quitSetting.DirectQuit = false;
						_setting._configSetting.quitSetting.Minimize = true;
					}
					// Minimising hides the taskbar button and keeps the tray icon visible so the
					// window can be restored from there.
					base.WindowState = WindowState.Minimized;
					ShowInTaskbar = false;
					_notifyIcon.Visible = true;
				};
				exitShowWindow.OnExitButtonClick += delegate (bool check2)
				{
					if (check2)
					{
						_setting._configSetting.quitSetting.IsShowQuit = false;
						_setting._configSetting.quitSetting.DirectQuit = true;
						_setting._configSetting.quitSetting.Minimize = false;
					}
					ExitSystem();
				};
				exitShowWindow.ShowDialog();
				return;
			}
			if (isDirectQuit)
			{
				ExitSystem();
				return;
			}
			if (isMinimize)
			{
				base.WindowState = WindowState.Minimized;
				ShowInTaskbar = false;
				_notifyIcon.Visible = true;
			}
		}

		/// <summary>
		/// Shuts down in order: close the client connection, stop helper processes including the
		/// update service, close the window, then end this process; any exception is only logged.
		/// </summary>
		public void ExitSystem()
		{
			try
			{
				clientProxy.CloseClient();
				KillProcess(true);
				Close();
				SysCtrl.KillSelf();
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.DEBUG);
			}
		}
		#endregion

		#region 进程相关
		/// <summary>
		/// Ends helper processes by name; the update service is stopped only when
		/// isKillUpdateService is true, as ExitSystem passes.
		/// </summary>
		private void KillProcess(bool isKillUpdateService = false)
		{
			SysCtrl.TaskkillByProgressName("CefSharp.BrowserSubprocess");
			SysCtrl.TaskkillByProgressName("Hot");
			SysCtrl.TaskkillByProgressName("Calabash.Daemon");
			SysCtrl.TaskkillByProgressName("Calabash.GameCapture");
			SysCtrl.TaskkillByProgressName("AccountFramework");
			SysCtrl.TaskkillByProgressName("ViewMiddleware");
			if (isKillUpdateService)
			{
				SysCtrl.TaskkillByProgressName("CalabashServiceUpdate");
			}
		}
		#endregion

		#region 窗口相关
		/// <summary>
		/// Saves the close time and signals the update monitor thread to stop; during a room switch
		/// the tray icon is disposed and closing goes ahead, otherwise closing is cancelled and the
		/// window hidden after deleting the hook DLLs and disconnecting sign-in.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			settings.SaveCloseTime(DateTimeBLL.CurrentSecondStamp());
			_stopServiceUpdateMonitorThread = true;
			if (isSwichRoom)
			{
				if (_notifyIcon != null)
				{
					_notifyIcon.Dispose();
				}
			}
			else
			{
				DeleteNeedlessDLL();
				signInDanmuListHandler.DisConnect();
				e.Cancel = true;
				Hide();
			}
			// The speaking records are written to file in either case, when they exist.
			if (OtherProxy != null && OtherProxy.SpeakInfo != null)
			{
				OtherProxy.SpeakInfo.WriteRecordJsonToFile();
			}
		}

		/// <summary>
		/// Deletes both capture-hook DLLs from each of two plugin folders under the current
		/// directory; a folder that does not exist is skipped.
		/// </summary>
		private void DeleteNeedlessDLL()
		{
			string hookDll = Encrypt.TEXT("GraphicsCaptureHook.dll");
			string hookDll64 = Encrypt.TEXT("GraphicsCaptureHook64.dll");
			string path = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSS"));
			string win32PluginPath = Path.Combine(path, Encrypt.TEXT("Win32"), Encrypt.TEXT("obs-plugins"));
			if (DirectoryBLL.DirectoryExsits(win32PluginPath))
			{
				string win32HookFile = Path.Combine(win32PluginPath, hookDll);
				string win32HookFile64 = Path.Combine(win32PluginPath, hookDll64);
				FileIO.DeleteFile(win32HookFile);
				FileIO.DeleteFile(win32HookFile64);
			}
			string x64PluginPath = Path.Combine(path, Encrypt.TEXT("x64"), Encrypt.TEXT("obs-plugins"));
			if (!DirectoryBLL.DirectoryExsits(x64PluginPath))
			{
				return;
			}
			string x64HookFile = Path.Combine(x64PluginPath, hookDll);
			string x64HookFile64 = Path.Combine(x64PluginPath, hookDll64);
			FileIO.DeleteFile(x64HookFile);
			FileIO.DeleteFile(x64HookFile64);
		}

		/// <summary>
		/// Dragging the top strip moves the window.
		/// </summary>
		private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			WindowExtention.ActivateDragMove(this);
		}
		#endregion

		#region 登录相关
		private void CalabashAccountButton_Click(object sender, RoutedEventArgs e)
		{
			LanlerixLogin();
		}

		/// <summary>
		/// Only a URL starting with ADDRESS_CHANGED_URL_PREFIX counts; what remains after Replace,
		/// which removes every occurrence of the prefix, is used as the login code.
		/// </summary>
		private void AddressChanged(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			if (!url.StartsWith(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX))
			{
				return;
			}
			string code = url.Replace(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX, "");
			WebLogin(code);
			// After login, the login browser is closed and the tycoon data and list are rebuilt on
			// the window's thread.
			WindowExtention.Refresh(this, new RefreshHandler(delegate ()
			{
				webBrowser.Close();
				webBrowser = null;
				TycoonBLL.InitTycoonData(room, LoginProxy);
				MainViewBLL.InitTycoonList(this, LoginProxy);
			}));
		}

		/// <summary>
		/// Same flow for a browser passed in by the caller, which is closed as a Window instead of
		/// the webBrowser field.
		/// </summary>
		private void AddressChanged(string url, Calabash.Cef.CefBrowser browser)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			if (!url.StartsWith(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX))
			{
				return;
			}
			string code = url.Replace(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX, "");
			WebLogin(code);
			WindowExtention.Refresh(this, new RefreshHandler(delegate ()
			{
				((Window)browser).Close();
				browser = null;
				TycoonBLL.InitTycoonData(room, LoginProxy);
				MainViewBLL.InitTycoonList(this, LoginProxy);
			}));
		}

		/// <summary>
		/// Does nothing without a LoginProxy; otherwise logs in with the code and refreshes the
		/// account area in the background.
		/// </summary>
		private void WebLogin(string code)
		{
			if (LoginProxy == null)
			{
				return;
			}
			// The response handler only logs how long the login took, in milliseconds.
			LoginProxy.OnLoginResp += delegate (object o, CalabashTools.Login.LoginEventArgs e)
			{
				Logger.Instance().LogMarketInfo(string.Format("登录耗时：{0}ms", e.MillisConsuming), _typeFullName, MethodBase.GetCurrentMethod().Name);
			};
			LoginProxy.Login(code, 1);
			RefreshLoginNameAsync();
		}

		/// <summary>
		/// Logs in from raw content instead of a code; empty content is ignored.
		/// </summary>
		private void WebLogin2(string content)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}
			LoginProxy.Login2(content);
			RefreshLoginNameAsync();
		}
		#endregion

		#region 菜单按钮相关
		/// <summary>
		/// The settings menu opens just below the settings button near the window's right edge; its
		/// offsets are given in pixels and converted to DIPs.
		/// </summary>
		private void WindowSetButton_Click(object sender, RoutedEventArgs e)
		{
			MenuWindow menuWindow = new MenuWindow
			{
				WindowStartupLocation = WindowStartupLocation.Manual
			};
			menuWindow.Top = WindowSetButton.Height + Top + BorderThickness.Top + PixelsBLL.ConvertPixelsToDIPixels(25.0);
			menuWindow.Left = Left + Width - WindowSetButton.Margin.Right - WindowSetButton.Width - BorderThickness.Left - PixelsBLL.ConvertPixelsToDIPixels(108.0);
			menuWindow.OnOpenSettingsClick += delegate ()
			{
				ConfigCenterWindow();
			};
			menuWindow.OnCheckOBSPathClick += delegate ()
			{
				FindOBSWindow findOBSWindow = new FindOBSWindow();
				findOBSWindow.ShowDialog();
			};
			menuWindow.OnCheckUpdateClick += delegate ()
			{
				// Check for updates reuses the version text's click handler, passing null for
				// sender and arguments.
				CheckVersionTextBlock_MouseLeftButtonUp(null, null);
			};
			menuWindow.OnFunctionNewClick += delegate ()
			{
				AppBLL.DisplayNewFunction();
			};
			menuWindow.OnFeedbackClick += delegate ()
			{
				ShowFeedbackDialog();
			};
			menuWindow.OnNewbieGuideClick += delegate ()
			{
				ManualNewbieGuide();
			};
			menuWindow.OnTutorialClick += delegate ()
			{
				DisplayTutorial();
			};
			menuWindow.OnShowAboutClick += delegate ()
			{
				ShowAboutDialog();
			};
			menuWindow.OnSetDefaultClick += delegate ()
			{
				setDefaultSupport.SetDefault(settings, this, OtherProxy, platformConf, _settingWindow);
			};
			menuWindow.Show();
		}

		/// <summary>
		/// The user menu is positioned like the settings menu with a different horizontal offset;
		/// switching account and logging out each go through a confirmation dialog first.
		/// </summary>
		private void WindowUserButton_Click(object sender, RoutedEventArgs e)
		{
			UserMenuWindow userMenuWindow = new UserMenuWindow
			{
				WindowStartupLocation = WindowStartupLocation.Manual
			};
			userMenuWindow.Top = WindowUserButton.Height + Top + BorderThickness.Top + PixelsBLL.ConvertPixelsToDIPixels(25.0);
			userMenuWindow.Left = Left + Width - WindowUserButton.Margin.Right - WindowUserButton.Width - BorderThickness.Left - PixelsBLL.ConvertPixelsToDIPixels(130.0);
			userMenuWindow.OnChangeClick += delegate ()
			{
				DialogBLL.QuestionOk("您确定要切换账号吗？", "提示", "确定", "取消", delegate (Calabash.Dialog.DialogResult dr)
				{
					// Switching account reuses the login button's Click handler.
					CalabashAccountButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
				});
			};
			userMenuWindow.OnLogoffClick += delegate ()
			{
				DialogBLL.QuestionOk("您确定要退出账号吗？", "提示", "确定", "取消", delegate (Calabash.Dialog.DialogResult dr)
				{
					OnLoginOut();
					// As from the tray: the tycoon data is rebuilt; a guest gets an empty list.
					TycoonBLL.InitTycoonData(room, LoginProxy);
					if (LoginProxy.LoginUserInfo.Anonymous)
					{
						MainViewBLL.ClearTycoon(this);
					}
					else
					{
						MainViewBLL.InitTycoonList(this, LoginProxy);
					}
				});
			};
			userMenuWindow.Show();
		}

		/// <summary>
		/// Logs out in order: notify the login service, fall back to an anonymous session, refresh
		/// the account area, and reset permissions.
		/// </summary>
		private void OnLoginOut()
		{
			LoginService.Instance().OnUserLogOut();
			LoginProxy.LoginAnonymous2();
			RefreshLoginNameAsync();
			RefreshAllAuth();
		}
		#endregion

		/// <summary>
		/// Clearing CurrentPackage and both permission views puts the window back into its
		/// logged-out state.
		/// </summary>
		private void RefreshAllAuth()
		{
			CurrentPackage = null;
			RefreshReadAuth();
			RefreshSignInAuth();
		}

		private void RefreshReadAuth()
		{
			// The voice-reading credentials are blanked, their expiry set to now and the package
			// type to 0, and the login mask is shown in place of the package details.
			voiceDanmuListHandler.SetBaiduApiKey("");
			voiceDanmuListHandler.SetBaiduSecretKey("");
			voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
			voiceDanmuListHandler.SetPackageType(0);
			WindowExtention.Refresh(this, new RefreshHandler(delegate ()
			{
				LoginMaskGrid.Visibility = Visibility.Visible;
				ReadPackageInfoPanel.Visibility = Visibility.Collapsed;
			}));
		}

		private void RefreshSignInAuth()
		{
			// Shows the tip panel in place of the automatic backup controls.
			WindowExtention.Refresh(this, new RefreshHandler(delegate ()
			{
				AutoBackupSignInTipPanel.Visibility = Visibility.Visible;
				AutoBackupSignInMainPanel.Visibility = Visibility.Collapsed;
			}));
		}
	}
}
