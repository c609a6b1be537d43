/*
 * Handles background and UI-side housekeeping for the main window: a background loop polls whether
 * the service needs updating and shows or hides a notice, and a notify bar is filled from server
 * content fetched off the UI thread. It also applies display settings (render mode, taskbar
 * visibility) read from `settings`, and routes button and tab events to web pages, `MainViewBLL`
 * actions or template status refreshes. The update loop runs until
 * `_stopServiceUpdateMonitorThread` is set, and UI changes from worker code go through
 * `WindowExtention.Refresh`.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;
using DanmuPro.Conf;
using DanmuPro.Log;
using CalabashTools;
using DanmuPro.BLL;
using System.ComponentModel;
using System.Threading.Tasks;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using System.Windows.Input;
using System.Speech.Synthesis;

namespace DanmuPro
{
    public partial class MainWindow
    {
        /// <summary>
        /// 开始软件更新服务监视线程
        /// </summary>
        private void StartServiceUpdateMonitorThread()
        {
            BackgroundWorker monitorWorker = new BackgroundWorker();

            // The loop body runs on the worker's thread pool thread, so the notice visibility is
            // handed to `RefreshServiceUpdateNotifyWrapPanelVisibility` instead of being set on
            // the panel here.
            monitorWorker.DoWork += new DoWorkEventHandler(delegate (Object worker, DoWorkEventArgs e)
            {
                while (!_stopServiceUpdateMonitorThread)
                {
                    bool needUpdateService = AppBLL.NeedUpdateService();
                    RefreshServiceUpdateNotifyWrapPanelVisibility(needUpdateService ? Visibility.Visible : Visibility.Collapsed);

                    //每隔180秒检查更新
                    for (int i = 0; i < (3 * 60 * 1000); i += 50)
                    {
                        if (_stopServiceUpdateMonitorThread)
                        {
                            // Breaking only leaves the wait; the outer while then re-reads the
                            // flag and exits.
                            break;
                        }

                        Thread.Sleep(50);
                    }
                }
            });
            // Started once; nothing here stops the worker except the shared stop flag.
            monitorWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 重新刷新消息通知区域
        /// </summary>
        /// <param name="v"></param>
        private void RefreshServiceUpdateNotifyWrapPanelVisibility(Visibility v)
        {
            // Called from the monitor worker, so the assignment is wrapped in a `RefreshHandler`
            // for `WindowExtention.Refresh`.
            WindowExtention.Refresh(this, new RefreshHandler(() =>
            {
                ServiceUpdateNotifyWrapPanel.Visibility = v;
            }));
        }

        /// <summary>
        /// 刷新推荐栏
        /// </summary>
        private void RefreshNotifyAsync(HttpResponseHandler responseHandler)
        {
            // With no handler there is nothing to deliver the response to, so no request is made.
            if (responseHandler == null)
            {
                return;
            }

            try
            {
                var notifyTaskFactory = new TaskFactory();
                // The HTTP call waits up to 15000 ms, so it runs in a task to keep the caller
                // unblocked. The catch below covers creating and starting the task; exceptions
                // thrown inside the task body stay with the task.
                notifyTaskFactory.StartNew(() =>
                {
                    var host = CalabashTools.Network.HttpGetConnectToServer($"{DanmuConfig.NOTIFY_BAR_QUERY_URL}?v={1036}", 15000);
                    responseHandler(host);
                });
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogMarketError($"{ex.Message}|{ex.StackTrace}", _typeFullName, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// 刷新Notify
        /// </summary>
        /// <param name="content"></param>
        private void RefreshNotify(string content)
        {
            WindowExtention.Refresh(this, new RefreshHandler(() =>
            {
                // Content that does not deserialize to a `Grid` is ignored. Each successful call
                // adds another child, and existing children are not cleared.
                var grid = DynamicLayoutBLL.DeserializeLayout(content) as Grid;
                if (grid == null)
                {
                    return;
                }
                NotifyBarGrid.Children.Add(grid);
            }));
        }

        /// <summary>
        /// 开启/关闭硬件加速
        /// </summary>
        private void SpeadHardware()
        {
            if (settings == null)
            {
                return;
            }
            // `ProcessRenderMode` applies to the whole process: when the setting is false, all WPF
            // rendering in the app falls back to software.
            RenderOptions.ProcessRenderMode = settings.FindSetSpeadHardware()
                                             ? RenderMode.Default
                                             : RenderMode.SoftwareOnly;
        }

        /// <summary>
        /// 是否在任务栏上显示
        /// </summary>
        private void RefreshShowInTaskbar()
        {
            // If settings are not loaded yet, the current `ShowInTaskbar` value is kept.
            if (settings == null)
            {
                return;
            }
            ShowInTaskbar = settings.FindSetMainTaskbar();
        }

        private void SuportGameListButton_Click(object sender, RoutedEventArgs e)
        {
            // The support window is created once and reused on later clicks.
            if (gamesWindow == null)
            {
                gamesWindow = new GameSupportWindow();
            }

            // Setting `Topmost` to true and then false raises the window above others without
            // leaving it always on top.
            gamesWindow.Topmost = true;
            gamesWindow.Topmost = false;
            gamesWindow.Show();
        }

        private void StartupSelfButtonClick(object sender, RoutedEventArgs e)
        {
            AppBLL.RestartForUpdateService();
        }

        /// <summary>
        /// 视频演示按钮触发查詢
        /// </summary>
        private void VideoTutorialButton_Click(object sender, RoutedEventArgs e)
        {
            // Each check is independent, so a sender matching none of the tutorial buttons opens
            // nothing.
            if (sender.Equals(this.ConnectRoomTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_CONNECTROOM_URL);
            }

            if (sender.Equals(this.DesktopModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_DESKTOP_INTRODUCE_URL);
            }

            if (sender.Equals(this.OBSModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_OBS_INTRODUCE_URL);
            }

            if (sender.Equals(this.FullScreenModeTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_FULLSCREENINTR_URL);
            }

            if (sender.Equals(this.ReadSpeakTutorialButton))
            {
                OpenWebsite(DanmuConfig.VT_SPEAK_INTRODUCE_URL);
            }
        }

        /// <summary>
        /// 浏览器打开网页
        /// </summary>
        /// <param name="url"></param>
        private void OpenWebsite(string url)
        {
            try
            {
                // The given URL is queried first, and the response text is what gets opened in the
                // browser as the address.
                string uRLAddress = CalabashTools.Network.HttpGetConnectToServer(url, 15000);
                CalabashTools.Network.OpenSiteByDefaultBrowser(uRLAddress);
            }
            catch (Exception ex)
            {
                // Any failure in the request or in launching the browser is shown as an error
                // dialog rather than thrown.
                DialogBLL.Error(28005001, $"查看网页异常：{Environment.NewLine}{ex}");
            }
        }

        /// <summary>
        /// 土豪界面点击
        /// </summary>
        private void TycoonButton_Click(object sender, RoutedEventArgs e)
        {
            // Only these two buttons act; any other sender falls through with no effect.
            if (sender.Equals(this.TycoonActiveTimeButton))
            {
                MainViewBLL.TycoonActiveTimeEvent(this, LoginProxy);
                return;
            }

            if (sender.Equals(this.TycoonChangeButton))
            {
                MainViewBLL.TycoonChangeButtonEvent(this, LoginProxy);
                return;
            }
        }

        private void ListSettingTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ListSettingTabControl == null)
            {
                return;
            }

            // Every tab item is checked by header, not only the selected one. Each selection
            // change therefore refreshes the VIP list on a background thread and the tycoon
            // recommendations on the current thread whenever those tabs exist.
            for (int i = 0; i < this.ListSettingTabControl.Items.Count; i++)
            {
                TabItem tanSettingTabItem = this.ListSettingTabControl.Items[i] as TabItem;
                if (tanSettingTabItem == null)
                {
                    // A non-`TabItem` entry ends the scan, so items after it are not checked.
                    return;
                }

                if (tanSettingTabItem.Header.Equals("VIP名单"))
                {
                    new System.Threading.Thread(() =>
                    {
                        MainViewBLL.RefreshVipListModel(this, LoginProxy);
                    }){IsBackground = true}.Start();
                }

                if (tanSettingTabItem.Header.Equals("土豪推荐"))
                {
                    MainViewBLL.RefreshTycoonRecommends(this);
                }
            }
        }

        private void OnTemplateRemoved(object sender, string mid)
        {
            RefreshMarketTemplateDownloadStatus(mid);
        }

        private void RefreshMarketTemplateDownloadStatus(string mid)
        {
            // Unknown or unmapped template ids are ignored; a mapped one has its download bar
            // reset to the not-downloaded state.
            if (_templateControlMapping == null)
            {
                return;
            }
            if (!_templateControlMapping.ContainsKey(mid))
            {
                return;
            }

            var marketBlock = _templateControlMapping[mid];
            RefreshTemplateDownloadbarStatus(marketBlock, false);
        }

        #region 因bug导致UI数据不刷新，需要重开窗口时触发

        private void RefreshManagerID()
        {
            try
            {
                // The button handler is reused with null arguments, and any exception it throws is
                // discarded.
                RefreshManagerIDButton_Click(null, null);
            }
            catch { }
        }

        #endregion

        private void BaiduReadTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a fixed video page through the shell's default handler.
            System.Diagnostics.Process.Start("https://www.bilibili.com/video/bv1ay4y1C7KE");
        }
    }
}
