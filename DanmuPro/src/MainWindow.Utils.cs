/*
 * Holds the main window's plumbing: showing the login name, logging in and out, the tray icon and
 * its popup menu, placing popup windows, the settings window, closing and exiting, and update
 * checks. Work done on a BackgroundWorker or TaskFactory task wraps its UI changes in
 * this.Refresh. Logging out runs OnLoginOut, which switches to an anonymous login, refreshes the
 * name and resets read and sign-in permissions through RefreshAllAuth. A browser login runs
 * AddressChanged, then WebLogin, then RefreshLoginNameAsync. The close button goes through
 * CloseMainWindow, whose stored quit settings pick between prompting, exiting through ExitSystem
 * or minimizing to the tray.
 */
using Calabash.Cef;
using Lanlerix.Monitor.UC;
using Calabash.Protocol.Daemon;
using Calabash.Protocol.GameCapture;
using Calabash.Serializer;
using Calabash.Tools.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.IPC;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;

namespace DanmuPro
{
    public partial class MainWindow
    {
        //鲁一鲁，刷新登录名，同步执行，无后台进程
        private void RefreshLoginNameSync()
        {
            // Nothing is shown until login info exists.
            if (LoginProxy.LoginUserInfo == null)
            { return; }

            //设置昵称
            UserNameButton.Content = $"{(LoginProxy.LoginUserInfo.Anonymous ? "游客" : "")}{(string.IsNullOrEmpty(LoginProxy.LoginUserInfo.UserName) ? "" : LoginProxy.LoginUserInfo.UserName)}";
            // Exactly one of the two buttons is visible: the account (login) button for anonymous
            // users, the user menu button for logged-in ones.
            CalabashAccountButton.Visibility = LoginProxy.LoginUserInfo.Anonymous ? Visibility.Visible : Visibility.Collapsed;
            WindowUserButton.Visibility = LoginProxy.LoginUserInfo.Anonymous ? Visibility.Collapsed : Visibility.Visible;

            System.ComponentModel.BackgroundWorker bw1 = new System.ComponentModel.BackgroundWorker();
            bw1.DoWork += delegate (object s, System.ComponentModel.DoWorkEventArgs e)
            {
            };
            bw1.RunWorkerAsync();
        }

        //刷新登录名，异步方法，附加后台进程
        private void RefreshLoginNameAsync()
        {
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += delegate (object s, System.ComponentModel.DoWorkEventArgs e)
            {
                // This body runs on the worker thread, so the button changes are wrapped in
                // this.Refresh.
                this.Refresh(() =>
                {
                    //设置昵称
                    UserNameButton.Content = $"{(LoginProxy.LoginUserInfo.Anonymous ? "游客" : "")}{(string.IsNullOrEmpty(LoginProxy.LoginUserInfo.UserName) ? "" : LoginProxy.LoginUserInfo.UserName)}";
                    CalabashAccountButton.Visibility = LoginProxy.LoginUserInfo.Anonymous ? Visibility.Visible : Visibility.Collapsed;
                    WindowUserButton.Visibility = LoginProxy.LoginUserInfo.Anonymous ? Visibility.Collapsed : Visibility.Visible;
                });

                // The user change is sent over sign-in IPC, and the login state is saved as the
                // inverse of Anonymous. Both calls run on the worker thread.
                SignInIpcBLL.SendUserChanged(LoginProxy);

                settings.SaveIsLogin(!LoginProxy.LoginUserInfo.Anonymous);
            };
            bw.RunWorkerAsync();
        }

        private void InitNotifyIcon()
        {
            try
            {
                // An existing icon object is reused rather than replaced.
                if (_notifyIcon == null)
                {
                    _notifyIcon = new System.Windows.Forms.NotifyIcon();
                }

                _notifyIcon.Text = "小葫芦弹幕助手";
                // The icon comes from an embedded manifest resource, and the stream is disposed
                // once the Icon has been built. A failure here is handled by the catch below.
                using (var srm = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DanmuPro.logo_notify.ico"))
                {
                    _notifyIcon.Icon = new System.Drawing.Icon(srm);
                }
                _notifyIcon.Visible = true;

                // A single click opens the popup menu with its bottom-right corner at the cursor
                // (isLeft true). A double click restores the main window.
                _notifyIcon.MouseClick += (o1, e1) => { ShowNotifyWindow(true); };
                _notifyIcon.MouseDoubleClick += (o1, e1) =>
                {
                    //显示主窗体
                    ShowWindow();
                };
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.ERROR);
                // The error is logged and shown with an error code, message and stack trace, and
                // is not rethrown.
                DialogBLL.Error(28001001, $"托盘按钮显示错误{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        //托盘菜单栏
        private void ShowNotifyWindow(bool isLeft)
        {
            try
            {
                // A new popup is built on every call. Handlers that bring up another view or log
                // out close it, while the config, feedback, tutorial and exit handlers leave it
                // open.
                NotifyWindow window = new NotifyWindow();
                window.LoginProxy = LoginProxy;

                ResetWindowLocation(isLeft, window);
                //切换账号事件
                window.OnLoginClick += delegate ()
                {
                    CalabashAccountButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent));
                };
                //退出登录事件
                window.OnLogoffClick += delegate ()
                {
                    // Logging out switches to anonymous and reloads tycoon data. The tycoon view
                    // is then cleared if the session is now anonymous, or rebuilt otherwise.
                    OnLoginOut();
                    TycoonBLL.InitTycoonData(room, LoginProxy);
                    if (LoginProxy.LoginUserInfo.Anonymous)
                    {
                        MainViewBLL.ClearTycoon(this);
                    }
                    else
                    {
                        MainViewBLL.InitTycoonList(this, LoginProxy);
                    }
                    window.Close();
                };
                //应用中心事件
                window.OnOpenWindowClick += delegate ()
                {
                    TopmostWindow();
                    window.Close();
                };
                //桌面模式事件
                window.OnDesktopModeClick += delegate ()
                {
                    DesktopModeWindow();
                    window.Close();
                };
                //模板市场事件
                window.OnTemplateMarketClick += delegate ()
                {
                    TemplateMarketWindow();
                    window.Close();
                };
                //配置中心事件
                window.OnConfigCenterClick += delegate ()
                {
                    ConfigCenterWindow();
                };
                //意见反馈事件
                window.OnFeedbackClick += delegate ()
                {
                    ShowFeedbackDialog();
                };
                //使用教程事件
                window.OnTutorialClick += delegate ()
                {
                    DisplayTutorial();
                };
                //退出软件事件
                window.OnExitClick += delegate ()
                {
                    ExitSystem();
                };
                window.Show();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex, CalabashTools.Log.LogType.ERROR);
                DialogBLL.Error(28001002, CalabashTools.Encrypt.TEXT("托盘列表显示错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void ResetWindowLocation(bool isLeft, NotifyWindow window)
        {
            // Manual placement is needed for the Left and Top values set below to take effect.
            window.WindowStartupLocation = WindowStartupLocation.Manual;

            double windowWidth = window.Width;
            double windowHeight = window.Height;
            // The cursor position is in screen pixels. Each calculation converts the window size
            // with ConvertDIPixelsToPixels before combining it with the cursor and converts the
            // result back with ConvertPixelsToDIPixels.
            System.Drawing.Point screenPostion = System.Windows.Forms.Control.MousePosition;

            window.Topmost = true;
            // isLeft puts the window's bottom-right corner at the cursor, so it opens above and to
            // the left.
            if (isLeft)
            {
                window.Left = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.X - BitmapBLL.ConvertDIPixelsToPixels(windowWidth));
                window.Top = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.Y - BitmapBLL.ConvertDIPixelsToPixels(windowHeight));
            }
            else
            {
                // Otherwise the top-left corner goes at the cursor and flips left or up when it
                // would reach the primary screen edge. For example, at 100% scaling with the
                // cursor at X 1800, a width of 200 and a screen width of 1920, 2000 ≥ 1920, so
                // Left becomes 1600.
                window.Left = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.X);
                window.Top = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.Y);

                if (BitmapBLL.ConvertPixelsToDIPixels(screenPostion.X + BitmapBLL.ConvertDIPixelsToPixels(windowWidth)) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenWidth))
                {
                    window.Left = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.X - BitmapBLL.ConvertDIPixelsToPixels(windowWidth));
                }
                if (BitmapBLL.ConvertPixelsToDIPixels(screenPostion.Y + BitmapBLL.ConvertDIPixelsToPixels(windowHeight)) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenHeight))
                {
                    window.Top = BitmapBLL.ConvertPixelsToDIPixels(screenPostion.Y - BitmapBLL.ConvertDIPixelsToPixels(windowHeight));
                }
            }
        }

        //显示意见反馈
        private void ShowFeedbackDialog()
        {
            // The flag blocks a second feedback dialog, and the callback passed to Feedback sets
            // it back from the value the dialog reports.
            if (isFeedbackDialogOpened)
            { return; }
            isFeedbackDialogOpened = true;

            // With a null room no dialog is opened.
            if (room != null)
            {
                DialogBLL.Feedback(PluginsMapping.DanmuPro.Alias, "5.5.4", room.PlatformId, room.RoomName, (v) => { isFeedbackDialogOpened = v; }, true);
            }
        }

        //使用教程
        private void DisplayTutorial()
        {   //使用教程
            try
            {
                // Any exception while opening the tutorial link in the browser is ignored.
                CalabashTools.Network.OpenSiteByDefaultBrowser(Model.Storage.LinkStorage.Instance().LinkTutorial);
            }
            catch (Exception)
            {
            }
        }

        //关于软件
        private void ShowAboutDialog()
        {
            // Falls back to a fixed contact number when Contact.qqNumber is empty.
            DialogBLL.About((!string.IsNullOrEmpty(Contact.qqNumber)) ? Contact.qqNumber : "123456789", "小葫芦弹幕助手", "弹幕显示、全屏弹幕、自动答谢、礼物统计、弹幕保存，轻松搞定", "5.5.4", "2021-03-18", true);
        }

        //显示窗口
        private void ShowWindow()
        {
            // Undoes the tray-minimized state: the window is visible, restored to normal size,
            // shown in the taskbar and given focus.
            this.Visibility = Visibility.Visible;
            WindowState = WindowState.Normal;
            ShowInTaskbar = true;
            Activate();//获取焦点
        }

        //置顶窗口
        public void TopmostWindow()
        {
            Show();
            RefreshShowInTaskbar();
            WindowState = WindowState.Normal;
            // Setting Topmost to true and then false brings the window to the front once without
            // keeping it above other windows.
            Topmost = true;
            Topmost = false;
        }

        //桌面模式
        private void DesktopModeWindow()
        {
            MainDesktopTabItem.IsSelected = true;
            TopmostWindow();
        }

        //模板市场
        private void TemplateMarketWindow()
        {
            MainTemplateMarketTabItem.IsSelected = true;
            TopmostWindow();
        }

        //配置中心
        private void ConfigCenterWindow()
        {
            // Only one settings window may be open at a time. The flag follows the window's
            // visibility through IsVisibleChanged, so once it is hidden or closed a new one can
            // open.
            if (isSettingWindowOpened)
            {
                return;
            }
            isSettingWindowOpened = true;

            var settingWindow = new SettingWindow(this);
            // Kept in _settingWindow so the menu's set-default action can pass it to
            // setDefaultSupport.
            _settingWindow = settingWindow;
            settingWindow.IsVisibleChanged += delegate (object e, DependencyPropertyChangedEventArgs o)
            {
                isSettingWindowOpened = settingWindow.IsVisible;
            };
            //设置连接按钮
            settingWindow.SetDefaultButton.IsEnabled = !isConnect;
            settingWindow.SetDefaultButton.Style = isConnect ?
                settingWindow.SetDefaultButton.FindResource("ButtonStyle_white_noclick") as Style :
                settingWindow.SetDefaultButton.FindResource("ButtonStyle_white") as Style;
            var setDefaultForeground = isConnect ? ColorUtils.Convert("#FFB2B2B2") : ColorUtils.Convert("#FF606264");
            settingWindow.SetDefaultButton.Foreground = new System.Windows.Media.SolidColorBrush(setDefaultForeground);
            //连接信息导入按钮
            settingWindow.SetImportButton.Style = isConnect ?
                settingWindow.SetImportButton.FindResource("ButtonStyle_white_noclick") as Style :
                settingWindow.SetImportButton.FindResource("ButtonStyle_white") as Style;
            settingWindow.SetImportButton.Foreground = new System.Windows.Media.SolidColorBrush(setDefaultForeground);
            settingWindow.SetImportButton.IsEnabled = !isConnect;
            //显示
            settingWindow.ShowDialog();
        }

        public void CloseMainWindow()
        {
            // Without loaded settings the close button does nothing.
            if (settings == null)
            { return; }

            bool isShowQuit = settings.FindSetShowQuitFlag();
            //最小化
            bool isMinimize = settings.FindSetMinimize();
            //直接退出
            bool isDirectQuit = settings.FindSetDirectQuit();

            // Order of precedence: the quit prompt, then direct quit, then minimize. If none is
            // set, clicking close does nothing.
            if (isShowQuit)
            {
                // If the prompt's checkbox is ticked, the chosen action is written into the quit
                // settings of this settings.ini instance with IsShowQuit set to false. For
                // example, minimizing with the box ticked sets Minimize to true and DirectQuit to
                // false.
                var setting = Settings.Instance("settings.ini");

                var exitWindow = new ExitShowWindow();
                exitWindow.OnMinimizeButtonClick += delegate (bool check1)
                {
                    if (check1)
                    {
                        setting._configSetting.quitSetting.IsShowQuit = false;
                        setting._configSetting.quitSetting.DirectQuit = false;
                        setting._configSetting.quitSetting.Minimize = true;
                    }

                    // Minimizing also removes the taskbar entry and shows the tray icon, so the
                    // tray is the way back to the window.
                    this.WindowState = System.Windows.WindowState.Minimized;
                    ShowInTaskbar = false; //不显示任务栏
                    _notifyIcon.Visible = true;
                };
                exitWindow.OnExitButtonClick += delegate (bool check2)
                {
                    if (check2)
                    {
                        setting._configSetting.quitSetting.IsShowQuit = false;
                        setting._configSetting.quitSetting.DirectQuit = true;
                        setting._configSetting.quitSetting.Minimize = false;
                    }
                    ExitSystem();
                };
                exitWindow.ShowDialog();
                return;
            }

            if (isDirectQuit)
            {
                ExitSystem();
                return;
            }

            if (isMinimize)
            {
                // Same tray minimize as the prompt's minimize choice, without changing any
                // settings.
                WindowState = System.Windows.WindowState.Minimized;
                ShowInTaskbar = false; //不显示任务栏
                _notifyIcon.Visible = true;
            }
        }

        public void ExitSystem()
        {
            try
            {
                // Steps run in order: close the client proxy, close the window, then call
                // KillSelf. An exception at any step is logged at INFO level, and the remaining
                // steps are skipped.
                clientProxy.CloseClient();

                Close();
                CalabashTools.SysCtrl.KillSelf();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.INFO);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Whether or not a room switch is under way, the close time is saved and the update
            // monitor thread's stop flag is set.
            settings.SaveCloseTime(DateTimeBLL.CurrentSecondStamp());

            _stopServiceUpdateMonitorThread = true;

            // During a room switch the tray icon is disposed and the close goes ahead. Otherwise
            // the capture hook DLLs are deleted, the sign-in danmu handler is disconnected, and
            // the close is cancelled so the window is only hidden.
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

            // Speak records are written to file on every closing, provided the proxy and its
            // SpeakInfo exist.
            if (OtherProxy != null && OtherProxy.SpeakInfo != null)
            {
                OtherProxy.SpeakInfo.WriteRecordJsonToFile();
            }
        }

        private void DeleteNeedlessDLL()
        {
            // The same two hook DLL names are deleted from the Win32 and x64 plugin folders under
            // the resource path. Each folder is handled only if it exists.
            string fileName1 = Encrypt.TEXT("GraphicsCaptureHook.dll");
            string fileName2 = Encrypt.TEXT("GraphicsCaptureHook64.dll");

            string supportObsDir = System.IO.Path.Combine(DirectoryBLL.CurrentDirectory,
                Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSS"));

            string w32ObsDir = System.IO.Path.Combine(supportObsDir, Encrypt.TEXT("Win32"), Encrypt.TEXT("obs-plugins"));
            if (DirectoryBLL.DirectoryExsits(w32ObsDir))
            {
                string file1 = System.IO.Path.Combine(w32ObsDir, fileName1);
                string file2 = System.IO.Path.Combine(w32ObsDir, fileName2);
                FileIO.DeleteFile(file1);
                FileIO.DeleteFile(file2);
            }

            string x64ObsDir = System.IO.Path.Combine(supportObsDir, Encrypt.TEXT("x64"), Encrypt.TEXT("obs-plugins"));
            if (DirectoryBLL.DirectoryExsits(x64ObsDir))
            {
                string file1 = System.IO.Path.Combine(x64ObsDir, fileName1);
                string file2 = System.IO.Path.Combine(x64ObsDir, fileName2);
                FileIO.DeleteFile(file1);
                FileIO.DeleteFile(file2);
            }
        }

        private void TopGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void CalabashAccountButton_Click(object sender, RoutedEventArgs e)
        {
            CalabashLogin();
        }

        //球Code，根据url获取code，解析，登录
        private void AddressChanged(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // Only URLs that start with the configured prefix are handled. Replace removes every
            // occurrence of the prefix, and the rest is used as the login code.
            if (!url.StartsWith(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX))
            {
                return;
            }
            string code = url.Replace(DanmuConfig.ADDRESS_CHANGED_URL_PREFIX, "");
            WebLogin(code);
            // After the login call, the browser field is closed and cleared, and the tycoon data
            // and list are reloaded.
            this.Refresh(() =>
            {
                webBrowser.Close();
                webBrowser = null;
                TycoonBLL.InitTycoonData(room, LoginProxy);
                MainViewBLL.InitTycoonList(this, LoginProxy);
            });
        }

        /// <summary>
        /// Same flow as the overload above, but it closes the browser passed in instead of the
        /// webBrowser field.
        /// </summary>
        private void AddressChanged(string url, CefBrowser browser)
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
            this.Refresh(() =>
            {
                browser.Close();
                browser = null;
                TycoonBLL.InitTycoonData(room, LoginProxy);
                MainViewBLL.InitTycoonList(this, LoginProxy);
            });
        }

        private void WebLogin(string code)
        {
            if (LoginProxy == null)
            {
                return;
            }
            // Login time is logged when the response arrives. A new handler is added on each call.
            LoginProxy.OnLoginResp += delegate (object o, CalabashTools.Login.LoginEventArgs e)
            {
                Logger.Instance().LogMarketInfo($"登录耗时：{e.MillisConsuming}ms", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            };
            // Logs in with the code and a fixed login type, then refreshes the name and login
            // state on a background worker.
            LoginProxy.Login(code, (int)LoginTypeEnum.WeChat);
            RefreshLoginNameAsync();
        }

        private void WebLogin2(string content)
        {
            // Empty content is ignored. Otherwise Login2 receives the raw content and the name is
            // refreshed.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            LoginProxy.Login2(content);
            RefreshLoginNameAsync();
        }

        private void WindowSetButton_Click(object sender, RoutedEventArgs e)
        {
            //菜单栏
            var menuWindow = new MenuWindow();
            menuWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            // The menu opens below the settings button: its top is the button height plus the
            // window top, top border and 25 pixels in DIPs. Its left edge is measured back from
            // the window's right edge by the button margin, button width, left border and 108
            // pixels in DIPs.
            menuWindow.Top = WindowSetButton.Height + Top + BorderThickness.Top + CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(25);
            menuWindow.Left = Left + Width - WindowSetButton.Margin.Right - WindowSetButton.Width - BorderThickness.Left - CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(108);
            //配置
            menuWindow.OnOpenSettingsClick += delegate ()
            {
                ConfigCenterWindow();
            };
            //检查OBS状态
            menuWindow.OnCheckOBSPathClick += delegate ()
            {
                var window = new FindOBSWindow();
                window.ShowDialog();
            };
            //检查更新
            menuWindow.OnCheckUpdateClick += delegate ()
            {
                // Reuses the version text handler, with null arguments, to run a manual update
                // check.
                CheckVersionTextBlock_MouseLeftButtonUp(null, null);
            };
            //新功能
            menuWindow.OnFunctionNewClick += delegate ()
            {
                AppBLL.DisplayNewFunction();
            };
            //意见反馈
            menuWindow.OnFeedbackClick += delegate ()
            {
                ShowFeedbackDialog();
            };
            //新手引导
            menuWindow.OnNewbieGuideClick += delegate ()
            {
                ManualNewbieGuide();
            };
            //使用教程
            menuWindow.OnTutorialClick += delegate ()
            {
                DisplayTutorial();
            };
            //关于软件
            menuWindow.OnShowAboutClick += delegate ()
            {
                ShowAboutDialog();
            };
            //设置默认值
            menuWindow.OnSetDefaultClick += delegate ()
            {
                // _settingWindow is passed as is and stays null until the settings window has been
                // opened once.
                setDefaultSupport.SetDefault(settings, this, OtherProxy, platformConf, _settingWindow);
            };
            menuWindow.Show();
        }

        private void WindowUserButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new UserMenuWindow();
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Top = WindowUserButton.Height + Top + BorderThickness.Top + CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(25);
            // Placed like the settings menu, but shifted left by 130 pixels instead of 108.
            window.Left = Left + Width - WindowUserButton.Margin.Right - WindowUserButton.Width - BorderThickness.Left - CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(130);
            window.OnChangeClick += delegate ()
            {
                CalabashAccountButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent));
            };
            window.OnLogoffClick += delegate ()
            {
                OnLoginOut();
                TycoonBLL.InitTycoonData(room, LoginProxy);
                if (LoginProxy.LoginUserInfo.Anonymous)
                {
                    MainViewBLL.ClearTycoon(this);
                }
                else
                {
                    MainViewBLL.InitTycoonList(this, LoginProxy);
                }
            };
            window.Show();
        }

        private void OnLoginOut()
        {
            // Logging out switches to an anonymous login rather than clearing the session, and
            // then the name and all permissions are refreshed.
            LoginProxy.LoginAnonymous2();
            RefreshLoginNameAsync();
            RefreshAllAuth();
        }

        //刷新所有权限
        private void RefreshAllAuth()
        {
            // Clears the current package before resetting read and sign-in permissions.
            this.CurrentPackage = null;
            RefreshReadAuth();
            RefreshSignInAuth();
        }

        //刷新念读相关权限
        private void RefreshReadAuth()
        {
            // Read access is reset: both keys are emptied, the expiry is set to now and the
            // package type to 0. Then the login mask is shown instead of the package info panel.
            voiceDanmuListHandler.SetBaiduApiKey("");
            voiceDanmuListHandler.SetBaiduSecretKey("");
            voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
            voiceDanmuListHandler.SetPackageType(0);

            this.Refresh(() =>
            {
                this.LoginMaskGrid.Visibility = Visibility.Visible;
                this.ReadPackageInfoPanel.Visibility = Visibility.Collapsed;
            });
        }

        //刷新签到相关权限
        private void RefreshSignInAuth()
        {
            //刷新打赏账号的自动备份面板
            this.Refresh(() =>
            {
                // The sign-in auto-backup settings are hidden behind the tip panel until
                // permissions are granted again.
                this.AutoBackupSignInTipPanel.Visibility = Visibility.Visible;
                this.AutoBackupSignInMainPanel.Visibility = Visibility.Collapsed;
            });
        }

        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the close-to-tray path, this keeps the taskbar entry.
            WindowState = WindowState.Minimized;
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseMainWindow();
        }

        private void CheckVersionTextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CheckUpdateArtificial();
        }

        public void CheckUpdateArtificial()
        {
            // A manual check shows dialogs, then hides the new-version flag. With isShowOk true,
            // UpdateNew never turns the flag on, so hiding it afterwards is consistent.
            UpdateNew(true);
            ShowNewVersionFlag(false);
        }

        private void CheckUpdateAuto()
        {
            // The automatic check runs on a task. Only a forced update shows a dialog from it;
            // otherwise a pending update just shows the flag.
            new System.Threading.Tasks.TaskFactory().StartNew(() =>
            {
                UpdateNew(false);
            });
        }

        /// <summary>
        /// 检查是否需要更新
        /// 1. 如果需要更新，手动检查或强制更新时显示更新弹窗，否则显示新版本标记
        /// 2. 如果不需要更新，手动检查时显示已经是最新版本的弹窗
        /// </summary>
        private void UpdateNew(bool isShowOk)
        {
            //已经设置为最新版本
            if (VersionConfig.IS_UPDATED)
            {
                // When the version is marked as updated, no update model is read and only a manual
                // check shows the up-to-date tip.
                ShowLastVersionTip(isShowOk);
                return;
            }

            VersionUpdateModel versionModel = VersionUpdateModel.Instance();
            //需要更新
            if (versionModel.NeedUpdate)
            {
                // Decision: manual check or forced update shows the update dialog; an automatic,
                // non-forced check only shows the new-version flag. For example, NeedUpdate true,
                // ForceUpdate false and isShowOk false leads to ShowNewVersionFlag(true).
                if (isShowOk || versionModel.ForceUpdate)
                {
                    this.Refresh(() =>
                    {
                        Action closeCallBack = null;
                        if (versionModel.ForceUpdate)
                        {
                            // For a forced update, closing the dialog calls ExitSystem. Otherwise
                            // no close callback is passed.
                            closeCallBack = OnUpdateCloseCallBack;
                        }
                        DialogBLL.Update(string.Format("{0}{1}版本号：{2}{3}下载地址：{4}{5}", versionModel.Content, Environment.NewLine, versionModel.Name, Environment.NewLine, versionModel.URL, Environment.NewLine), versionModel.URL, closeCallBack);
                    });
                    return;
                }
                ShowNewVersionFlag(true);
                return;
            }

            // No update is needed: only a manual check tells the user they are on the latest
            // version.
            ShowLastVersionTip(isShowOk);
        }

        private void OnUpdateCloseCallBack()
        {
            ExitSystem();
        }

        private void ShowLastVersionTip(bool isShowOk)
        {
            // Automatic checks stay silent, and only manual checks show this tip.
            if (isShowOk)
            {
                this.Refresh(() =>
                {
                    DanmuPro.BLL.DialogBLL.Tip("恭喜你，当前已是最新版本", "提示", true, "", null);
                });
            }
        }

        private void ShowNewVersionFlag(bool show)
        {
            this.Refresh(() =>
            {
                // Visibility of the new-version marker follows show: visible when true, collapsed
                // when false.
                this.NewVersionFlagTextBlock.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            });
        }
    }
}
