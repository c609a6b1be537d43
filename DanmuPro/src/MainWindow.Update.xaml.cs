/*
 * Handles the main window's title-bar buttons, version and service update checks, notice-bar
 * loading, render and taskbar settings, temp-file cleanup, and the buttons that open tutorial and
 * other pages. A version check runs either manually, which shows a result dialog in every outcome,
 * or automatically on a background task, where an optional update only reveals a flag in the
 * window. Several loops run off the UI thread: the service-update monitor, the periodic temp-file
 * sweep and the notice download. Their UI changes are handed to Refresh as callbacks rather than
 * set directly. The monitor loop keeps running until _stopServiceUpdateMonitorThread becomes true.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Model.Storage;
using DanmuPro.UserControls;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DanmuPro.Log;
using System.ComponentModel;
using DanmuPro.Model;
using DanmuPro.ViewBLL;
using Calabash.Dialog;
using System.Xaml;
using System.IO;
using System.Windows.Markup;
using System.Windows.Media;
using LoadingIndicators.WPF;
using System.Windows.Shapes;
using CalabashTools.Login;
using Application = System.Windows.Forms.Application;
using Calabash.Tools.Model;
using System.Windows.Media.Effects;

namespace DanmuPro
{
    public partial class MainWindow : System.Windows.Window
    {
        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseMainWindow();
        }
        /// <summary>
        /// 版本更新逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckVersionTextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CheckUpdateArtificial();
        }
        public void CheckUpdateArtificial()
        {
            // Passing isShowOk true makes every branch of UpdateNew show something: the up-to-date
            // tip or the update dialog.
            this.UpdateNew(true);
            // Hides the new-version flag, which an earlier automatic check may have made visible.
            this.ShowNewVersionFlag(false);
        }
        private void CheckUpdateAuto()
        {
            // Runs the check off the calling thread with isShowOk false, so an optional update
            // only shows the flag while a forced one still opens the dialog.
            TaskFactory tf = new TaskFactory();
            tf.StartNew(() =>
            {
                this.UpdateNew(false);
            });
        }
        private void UpdateNew(bool isShowOk)
        {
            #region 如果需要强制更新
            // When IS_UPDATED is set, VersionUpdateModel is not consulted at all; only the
            // up-to-date tip can appear, and only for a manual check.
            if (VersionConfig.IS_UPDATED)
            {
                //弹出最新版本提示
                this.ShowLastVersionTip(isShowOk);
                return;
            }
            #endregion 如果需要强制更新

            #region 如果不需要强制更新
            VersionUpdateModel model = VersionUpdateModel.Instance();
            if (model.NeedUpdate)
            {
                // Decision: a manual check opens the dialog; an automatic check opens it only when
                // ForceUpdate is set, otherwise it just shows the flag.
                if (isShowOk || model.ForceUpdate)
                {//要求显示
                    this.Refresh(() =>
                    {
                        // callback stays null for an optional update; for a forced one it is
                        // passed to DialogBLL.Update, and when invoked it leads to ExitSystem
                        // through OnUpdateCloseCallBack.
                        Action callback = null;
                        if (model.ForceUpdate)
                        {//必须更新
                            callback = this.OnUpdateCloseCallBack;
                        }
                        // The message puts content, version name and download URL on separate
                        // lines; the URL is also passed on its own.
                        DialogBLL.Update(string.Format(
                          "{0}{1}版本号：{2}{3}下载地址：{4}{5}",
                          model.Content, Environment.NewLine,
                          model.Name, Environment.NewLine,
                          model.URL, Environment.NewLine
                      ), model.URL, callback);
                    });
                }
                else
                {//要求不显示
                    this.ShowNewVersionFlag(true);
                }
            }
            else
            {
                //弹出最新版本提示
                this.ShowLastVersionTip(isShowOk);
            }
            #endregion 如果不需要强制更新
        }
        private void OnUpdateCloseCallBack()
        {
            ExitSystem();
        }
        private void ShowLastVersionTip(bool isShowOk)
        {
            // An automatic check that finds no update stays silent.
            if (isShowOk)
            {
                this.Refresh(() =>
                {
                    DialogBLL.Tip("恭喜你，当前已是最新版本");
                });
            }
        }
        private void ShowNewVersionFlag(bool show)
        {
            this.Refresh(() =>
            {
                this.NewVersionFlagTextBlock.Visibility = show ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            });
        }
        
        /// <summary>
        /// 开启服务升级监听线程
        /// </summary>
        private void StartServiceUpdateMonitorThread()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                while (!_stopServiceUpdateMonitorThread)
                {
                    // The service check runs first, then the panel visibility follows its result,
                    // so the panel reflects the newest answer at the start of each cycle.
                    bool need = AppBLL.NeedUpdateService();
                    RefreshServiceUpdateNotifyWrapPanelVisibility(need ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                    // Waits 600000 ms (10 minutes) as 12000 sleeps of 50 ms, checking the stop
                    // flag before each, so a stop request ends the worker within about 50 ms
                    // instead of after the full interval.
                    for (int i = 0; i < 60 * 1000 * 10; i += 50)
                    {
                        if (_stopServiceUpdateMonitorThread) { break; }
                        Thread.Sleep(50);
                    }
                }
            };
            // BackgroundWorker runs DoWork on a thread-pool thread, so NeedUpdateService and the
            // sleeps do not block the UI thread.
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// 显示平台功能、游戏支持列表窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SuportGameListButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The window is created on the first click and the same instance is shown again while
            // the field holds it.
            if (null == gamesWindow)
            {
                gamesWindow = new GameSupportWindow();
            }
            gamesWindow.Topmost = true; //设置显示在最前面
            gamesWindow.Topmost = false;//设置后还原，并不影响显示在最前面效果
            gamesWindow.Show();
        }
        private void StartupSelfButtonClick(object sender, RoutedEventArgs e)
        {
            AppBLL.RestartForUpdateService();
        }
        /// <summary>
        /// 刷新“服务升级提示”可见性
        /// </summary>
        /// <param name="v">可见性</param>
        private void RefreshServiceUpdateNotifyWrapPanelVisibility(System.Windows.Visibility v)
        {
            this.Refresh(() =>
            {
                this.ServiceUpdateNotifyWrapPanel.Visibility = v;
            });
        }

        //刷新公告窗口
        /// <summary>
        /// 下载公告
        /// </summary>
        /// <param name="responseHandler"></param>
        private void RefreshNotifyAsync(HttpResponseHandler responseHandler)
        {
            // Without a handler there is nowhere to deliver the result, so no download starts.
            if (null == responseHandler)
            {
                return;
            }
            try
            {
                TaskFactory tf = new TaskFactory();
                tf.StartNew(() =>
                {
                    // Requests the notice URL with a v query value appended and a 15000 ms
                    // timeout.
                    string result = Network.HttpGetConnectToServer(String.Format("{0}?v={1}", DanmuConfig.NOTIFY_BAR_QUERY_URL, 1050), 15000);
                    // The handler is called on the task's thread, not the UI thread; RefreshNotify
                    // therefore does its UI work inside Refresh.
                    responseHandler(result);
                });
            }
            catch (Exception e)
            {
                if (null != this._logger)
                {
                    this._logger.LogMarketError(String.Format("{0}|{1}", e.Message, e.StackTrace), _typeFullName, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        /// <summary>
        /// 刷新公告窗口
        /// </summary>
        /// <param name="content"></param>
        private void RefreshNotify(string content)
        {
            this.Refresh(() =>
            {
                // The downloaded text is turned into a layout; anything that is not a Grid,
                // including null, is ignored.
                var c = DynamicLayoutBLL.DeserializeLayout(content) as Grid;
                if (null == c)
                {
                    return;
                }
                else
                {
                    // Appends rather than replaces, so each successful call adds one more Grid to
                    // NotifyBarGrid.
                    this.NotifyBarGrid.Children.Add(c);
                }
            });
        }
        /// <summary>
        /// 刷新硬件加速
        /// </summary>
        private void SpeadHardware()
        {
            if (null == this.settings)
            {
                return;
            }
            // ProcessRenderMode applies to every WPF window in the process; SoftwareOnly turns off
            // hardware rendering when the setting is off.
            RenderOptions.ProcessRenderMode = this.settings.FindSetSpeadHardware() ? System.Windows.Interop.RenderMode.Default : System.Windows.Interop.RenderMode.SoftwareOnly;
        }
        /// <summary>
        /// 刷新是否在任务栏显示
        /// </summary>
        private void RefreshShowInTaskbar()
        {
            if (null == this.settings)
            {
                return;
            }
            // Does nothing when settings is null, keeping the current taskbar state.
            this.ShowInTaskbar = this.settings.FindSetMainTaskbar();
        }
        private void DeleteDownloadFile()
        {
            Task.Run(async () =>
            {
                while (true)
                {
                    // Sweeps every 5 minutes (300000 ms); the first sweep happens only after the
                    // first wait, and the loop has no exit.
                    Thread.Sleep(5 * 60 * 1000);
                    foreach (var file in CalabashTools.FileIO.ListSubFiles(CalabashTools.DirectoryBLL.TempDirectory))
                    {
                        // Only names exactly 40 characters long ending in .zip qualify; their
                        // first 36 characters, the name without .zip, give the folder in the temp
                        // directory that is removed along with the archive.
                        if (file.Name.Length == 40 && file.Name.EndsWith(".zip"))
                        {
                            string dir = System.IO.Path.Combine(CalabashTools.DirectoryBLL.TempDirectory, file.Name.Substring(0, 36));
                            // A failure is written to the console and the sweep moves on to the
                            // next file.
                            try
                            {
                                CalabashTools.FileIO.DeleteFile(file.FullName);
                                CalabashTools.FileIO.DeleteDirectory2(dir);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Delete File " + file.FullName + " Exception: " + e.Message);
                            }
                        }
                    }
                }
            });
        }
        
        private void FullScreenSourceNotice_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CalabashTools.Network.OpenSiteByDefaultBrowser("https://docs.example/fullscreen-source-notice");
        }
        
        /// <summary>
        /// 教学视频点击逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoTutorialButton_Click(object sender, RoutedEventArgs e)
        {
            // Each tutorial button maps to one configured URL; a sender matching none of them does
            // nothing.
            if (sender.Equals(ConnectRoomTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_CONNECTROOM_URL);
            }
            if (sender.Equals(DesktopModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_DESKTOP_INTRODUCE_URL);
            }
            if (sender.Equals(OBSModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_OBS_INTRODUCE_URL);
            }
            if (sender.Equals(FullScreenModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_FULLSCREENINTR_URL);
            }
            if (sender.Equals(ReadSpeakTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_SPEAK_INTRODUCE_URL);
            }
        }
        /// <summary>
        /// 在浏览器打开网站
        /// </summary>
        /// <param name="url"></param>
        private void OpenWebsite(string url)
        {
            try
            {
                // The configured URL is fetched first and the response body is what gets opened in
                // the browser, so the configured value must return the address to show.
                string inforUrl = Network.HttpGetConnectToServer(url, 15000);
                Network.OpenSiteByDefaultBrowser(inforUrl);
            }
            catch (Exception e)
            {
                // Any failure in the fetch or the launch is reported in an error dialog with the
                // exception text.
                DialogBLL.Error(28005001, string.Format("查看网页异常：{0}{1}", Environment.NewLine, e));
            }
        }
        

        #region 土豪中心按钮点击

        private void TycoonButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender.Equals(TycoonActiveTimeButton))
            {
                // Both branches pass this window and LoginProxy on to MainViewBLL; a sender
                // matching neither button is ignored.
                MainViewBLL.TycoonActiveTimeEvent(this, LoginProxy);
            }
            else if (sender.Equals(TycoonChangeButton))
            {
                MainViewBLL.TycoonChangeButtonEvent(this, LoginProxy);
            }
        }

        #endregion

        //刷新VIP列表
        private void ListSettingTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null == ListSettingTabControl)
            {
                return;
            }
            // Every tab is scanned on each selection change, not only the selected one, so both
            // refreshes run whenever the selection changes and those tabs exist; the scan stops at
            // the first item that is not a TabItem.
            for (int i = 0; i < ListSettingTabControl.Items.Count; i++)
            {
                TabItem t = ListSettingTabControl.Items[i] as TabItem;
                if (null == t)
                {
                    return;
                }
                if (t.Header.Equals("VIP名单"))
                {
                    // The VIP list is fetched on its own thread so the network call does not block
                    // the selection change.
                    Thread downVip = new Thread(new ThreadStart(() =>
                    {//异步联网操作至VIP中心服务器同步VIP名单
                        MainViewBLL.RefreshVipListModel(this, LoginProxy);
                    }));
                    // A background thread does not keep the process alive at exit.
                    downVip.IsBackground = true;
                    downVip.Start();
                }
                if (t.Header.Equals("土豪推荐"))
                {
                    // Unlike the VIP refresh, this runs on the calling thread.
                    MainViewBLL.RefreshTycoonRecommends(this);
                }
            }
        }

        //模板刷新回调
        private void OnTemplateRemoved(object sender, string mid)
        {
            this.RefreshMarketTemplateDownloadStatus(mid);
        }
        private void RefreshMarketTemplateDownloadStatus(string mid)
        {
            if (null == this._templateControlMapping)
            {
                return;
            }
            // An unknown mid is ignored, so removing a template without a market control changes
            // nothing.
            if (!this._templateControlMapping.ContainsKey(mid))
            {
                return;
            }
            var control = this._templateControlMapping[mid];
            // false resets the download bar of the control mapped to this template.
            this.RefreshTemplateDownloadbarStatus(control, false);
        }
        private void RefreshManagerID()
        {
            try
            {
                // Reuses the click handler with null arguments; any exception is caught and
                // dropped so the caller carries on.
                RefreshManagerIDButton_Click(null, null);
            }
            catch { }
        }

        #region 百度速读
        private void BaiduReadTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the fixed address through the system's default handler.
            Process.Start("https://www.bilibili.com/video/bv1ay4y1C7KE");
        }
        #endregion
    }
}
