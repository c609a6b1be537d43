/*
 * Manages the main window's OBS and full-screen list tabs, the danmu reading and speaking panel,
 * and a background login heartbeat. Each list lives in three places that must stay in step: an
 * entry in settings, a TabItem before the trailing "add" tab, and a summary control matched by
 * Guid. When not stopped, each list also has a model in the running list handler. The add and
 * remove methods update these in a fixed order, and tab contents are built only when a tab is
 * first selected. The speak handlers pass each control event to the matching MainViewBLL method.
 */
using Calabash.Dialog;
using Calabash.Log;
using Calabash.Tools.Model;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Handler;
using DanmuPro.Log;
using DanmuPro.Model;
using static DanmuPro.Model.FullScreenSettingModel;
using static DanmuPro.Model.ObsSettingModel;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Starts at most one background loop that checks the login once a minute while the proxy
        /// reports a login. Three empty replies in a row, or a reply of "401" or "600", end the
        /// session through LoginInvalidTip. A reply of "authority_changed" refreshes the VIP info.
        /// </summary>
        private void KeepUserAlive()
        {
            // beatTask is set once and never cleared, so later calls return here and never start a
            // second loop.
            if (beatTask != null) return;
            // The loop runs on a thread-pool thread and never exits, so KeepAlive, LoginInvalidTip
            // and UpdateVipInfo are all called off the UI thread.
            beatTask = Task.Run(() =>
            {
                while (true)
                {
                    if (LoginProxy.IsLogin)
                    {
                        string beatResp = authorityService.KeepAlive();
                        // aliveEmptyCount counts consecutive empty replies, and any non-empty
                        // reply resets it. For example, the replies empty, empty, "ok", empty
                        // leave it at 1, not 3.
                        if (string.IsNullOrEmpty(beatResp))
                        {
                            aliveEmptyCount += 1;
                        }
                        else { aliveEmptyCount = 0; }
                        // The third empty reply in a row passes "401" to LoginInvalidTip as if the
                        // server had returned it. The counter is then reset, so three more empty
                        // replies are needed to trigger again.
                        if (aliveEmptyCount >= 3)
                        {
                            Logger.Instance().LogDialogInfo("服务器连续3次未返回心跳信息，客户端账号退出登录", "MainWindow", "KeepUserAlive");
                            LoginInvalidTip("401");
                            aliveEmptyCount = 0;
                        }
                        // These two codes end the session on the first reply; they don't wait for
                        // a count. The counter is cleared so earlier empty replies don't add to a
                        // later run.
                        if (beatResp == "401" || beatResp == "600")
                        {
                            Logger.Instance().LogDialogInfo("服务器心跳返回" + beatResp + "，客户端账号退出登录", "MainWindow", "KeepUserAlive");
                            LoginInvalidTip(beatResp);
                            aliveEmptyCount = 0;
                        }
                        // This is checked separately from the logout checks, so it is the only
                        // reply here that refreshes account info without logging out.
                        if (beatResp == "authority_changed") UpdateVipInfo();
                    }
                    // The sleep runs even when logged out, so a new login is first checked up to a
                    // minute later.
                    Thread.Sleep(60 * 1000);
                }

            });
        }


        #region OBS模块
        /// <summary>
        /// 删除OBS列表窗口TabItem
        /// </summary>
        /// <param name="tabName"></param>
        public void OBSDanmuListRemoveTabItem(string tabName)
        {
            // The tab control always holds two fixed tabs, the last being the "add" tab. A count
            // of 2 means no list tabs exist and there is nothing to remove.
            int tabCount = OBSDanmuListTab.Items.Count;
            if (settings == null || settings.obsSetting == null ||
            settings.obsSetting.obsListSetting == null || tabCount == 2) return;
            // This defaults to true, so a name not found in settings counts as a running list.
            // Outside the stopped state the warning below then blocks the removal.
            bool isStarting = true;
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                if (settings.obsSetting.obsListSetting.list[i].Name == tabName)
                    isStarting = settings.obsSetting.obsListSetting.list[i].IsStarting;
            }
            // While output is stopped (isStop), a list can be removed even if it is marked as
            // starting. Otherwise a running list must be disabled from the summary first.
            if (!isStop & isStarting)
            {
                DialogBLL.Warning("列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告", true);
                return;
            }
            if (string.IsNullOrWhiteSpace(tabName)) return;
            // Settings are changed before the UI. If the settings call refuses, the tab, the
            // summary and the handler stay as they were.
            if (!settings.RemoveOBSListItem(tabName)) return;
            ItemCollection items = OBSDanmuListTab.Items;
            string guid = string.Empty;
            // The tab is found by its header text. Its Tag holds the list's Guid, which is then
            // used to find the summary control.
            for (int i = 0; i < items.Count; i++)
            {
                TabItem item = items[i] as TabItem;
                if (item == null) return;
                if ((item.Header as string).Equals(tabName))
                {
                    OBSDanmuListTab.Items.Remove(item);
                    // With one tab fewer, the add tab is shown again even if the count limit in
                    // the selection handler had hidden it.
                    OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                    guid = item.Tag as string;
                    break;
                }
            }
            // Summary controls are matched by Guid, not by name. If no tab matched, guid stays
            // empty and no summary is removed.
            for (int i = 0; i < OBSSummaryPanel.Children.Count; i++)
            {
                OBSSummaryControl item = OBSSummaryPanel.Children[i] as OBSSummaryControl;
                if (item == null) return;
                if (item.guid.Equals(guid))
                {
                    OBSSummaryPanel.Children.Remove(item);
                    break;
                }
            }
            // The handler only holds models while not stopped, which is why the add path registers
            // one only under the same condition.
            if (!isStop) obsDanmuListHandler.RemoveDanmuModel(tabName);
            // Recomputes the list count shown in the window after the settings and panels have
            // changed.
            MainViewBLL.OBSCountListNumber(this, settings);
        }

        /// <summary>
        /// 新增OBS列表窗口TabItem
        /// </summary>
        public void OBSDanmuListAddNewTabItem()
        {
            // New OBS lists can't be created while the OBS connection is up, which keeps the
            // running handler's list set unchanged during a session.
            if (isConnect)
            {
                DialogBLL.Tip("OBS模式在连接状态下，不允许新建列表，请关闭连接后重试", "提示", true);
                return;
            }
            ItemCollection items = OBSDanmuListTab.Items;
            int tabCount = items.Count;
            string header = string.Empty;
            // Headers follow the pattern "列表N". The last list tab is at index tabCount - 2, just
            // before the add tab.
            if (tabCount == 2) { header = "列表1"; }
            else
            {
                int lastListNumber;
                // Substring(2) drops the two-character prefix and keeps the number. For example, a
                // last tab "列表3" gives 3, so the new header is "列表4". If the suffix isn't a
                // number, header stays empty and goes to AddOBSListItem as is.
                if (int.TryParse(((items[tabCount - 2] as TabItem).Header as string).Substring(2), out lastListNumber))
                {
                    header = "列表" + (lastListNumber + 1).ToString();
                }
            }
            // AddOBSListItem appends to the settings list, so the new entry is read back as the
            // last element below.
            if (!settings.AddOBSListItem(header)) return;

            int count = settings.obsSetting.obsListSetting.list.Count;
            ItemObsListSetting.ShowItem newItem = settings.obsSetting.obsListSetting.list[count - 1];
            int platfromPropertyCount = clientProxy.PlatformPropertyList == null ? 0 : clientProxy.PlatformPropertyList.Count;
            // Turns on the info flags in order, according to how many platform properties the
            // client reports. With 0 none are on, with 2 IsNumberAudi and IsNumberFollow are on,
            // and with 3 or more all three are on.
            newItem.FunctSetting.InfoSetting.IsNumberAudi = platfromPropertyCount >= 1 ? true : false;
            newItem.FunctSetting.InfoSetting.IsNumberFollow = platfromPropertyCount >= 2 ? true : false;
            newItem.FunctSetting.InfoSetting.IsNumberGift = platfromPropertyCount >= 3 ? true : false;
            newItem.FunctSetting.InfoSetting.IsGuard = false;
            newItem.FunctSetting.InfoSetting.IsLord = false;
            newItem.FunctSetting.InfoSetting.IsFans = false;
            newItem.FunctSetting.InfoSetting.IsOthers = false;
            // The list is saved as JSON after the defaults are set, so the stored entry includes
            // the platform-dependent flags.
            settings.SaveOBSList(settings.obsSetting.obsListSetting.ToJson());
            TabItem tabItem = GetNewTabItem(newItem.Name, newItem.Guid, 2);
            OBSTabItem tabItemContent = new OBSTabItem(newItem.Name, newItem.Guid, platformConf)
            {
                LoginProxy = LoginProxy,
                LocalTemplate = MarketProxy.LocalTemplate,
                UserChosen = MarketProxy.UserChosen
            };
            // The preview callback sends a simulated message for this list. It does nothing when
            // no handler exists.
            tabItemContent.OnPreviewAnimiation += () =>
            {
                if (obsDanmuListHandler != null) obsDanmuListHandler.SendDanmuMessageImitate(newItem);
            };
            tabItem.Content = tabItemContent;
            // Inserting at tabCount - 1 puts the new tab just before the add tab, so the add tab
            // stays last.
            items.Insert(tabCount - 1, tabItem);
            // This index is the add tab. OBSDanmuListTab_SelectionChanged moves the selection back
            // by one, so the new list tab ends up selected.
            OBSDanmuListTab.SelectedIndex = items.Count - 1;
            // The handler gets a model only while output is running. This matches the conditional
            // removal in OBSDanmuListRemoveTabItem.
            if (!isStop) obsDanmuListHandler.AddNewDanmuModel(newItem);
            OBSSummaryControl OBSSummaryControl = new OBSSummaryControl(newItem, newItem.Guid);
            // The delete button asks for confirmation first. Only the confirm callback hands this
            // control to MainViewBLL.OBSSummaryDelete.
            OBSSummaryControl.DeleteButton.Click += new RoutedEventHandler((o, e) =>
            {
                DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消",
                                 (dr) =>
                                 {
                                     MainViewBLL.OBSSummaryDelete(this, settings, OBSSummaryControl);
                                 }
                             );
            });
            OBSSummaryPanel.Children.Add(OBSSummaryControl);
            // The summary's start and import buttons are wired to the same item, handler and start
            // counters used by the rest of the window. The style and count updates follow once the
            // control is in the panel.
            OBSSummaryViewBLL.InitObsSummaryButtonEvent(OBSSummaryControl, newItem, obsDanmuListHandler, OBSStartListCount, OBSSelfStartListCount, settings);
            OBSSummaryViewBLL.InitOBSSummaryImportButton(OBSSummaryControl, OBSDanmuListTab);
            MainViewBLL.OBSChangeAddStartButtonStyle(OBSSummaryControl, settings);
            MainViewBLL.OBSCountListNumber(this, settings);

        }

        /// <summary>
        /// Keeps the add tab from staying selected, shows or hides it by tab count, and builds a
        /// tab's content the first time it is selected.
        /// </summary>
        private void OBSDanmuListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OBSDanmuListTab != null)
            {
                int tabCount = OBSDanmuListTab.Items.Count;
                // Selecting the last (add) tab moves back to the tab before it. The add path
                // relies on this to select the newly inserted list.
                if (OBSDanmuListTab.SelectedIndex == tabCount - 1)
                {
                    OBSDanmuListTab.SelectedIndex = OBSDanmuListTab.SelectedIndex - 1;
                }
                // With two fixed tabs, a count of 10 means 8 list tabs, which is where the add tab
                // is hidden.
                if (tabCount >= 10)
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Hidden;
                }
                else
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                }

                //加载OBS控件
                TabItem tabItem = OBSDanmuListTab.SelectedItem as TabItem;
                // Contents are built lazily. A tab created at startup without content gets its
                // OBSTabItem on first selection, and later selections reuse it.
                if (tabItem!=null&&tabItem.Content == null) LoadOBSUserControl(tabItem);
            }
        }

        /// <summary>
        /// 加载OBS列表控件
        /// </summary>
        /// <param name="tabItem"></param>
        private void LoadOBSUserControl(TabItem tabItem)
        {
            // Finds the settings entry whose Name equals the tab header and puts a new OBSTabItem
            // into the tab. It is wired the same way as in the add path.
            if (settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
            {
                return;
            }
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                ItemObsListSetting.ShowItem userControlItem = settings.obsSetting.obsListSetting.list[i];
                // If no entry matches, Content stays null, so the next selection of this tab tries
                // again.
                if (userControlItem.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    OBSTabItem obsTabItemVIew = new OBSTabItem(userControlItem.Name, userControlItem.Guid, platformConf)
                    {
                        LoginProxy = LoginProxy,
                        LocalTemplate = MarketProxy.LocalTemplate,
                        UserChosen = MarketProxy.UserChosen
                    };
                    obsTabItemVIew.OnPreviewAnimiation += () =>
                    {
                        if (obsDanmuListHandler != null) obsDanmuListHandler.SendDanmuMessageImitate(userControlItem);
                    };
                    tabItem.Content = obsTabItemVIew;
                    break;
                }
            }
            // The log line is written whether or not an entry matched.
            if (_logger != null)
                _logger.LogTableInfo(string.Format("OBS列表控件加载成功 {0}", tabItem.Header), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        #endregion

        #region 全屏模块
        /// <summary>
        /// 删除全屏设置列表窗口TabItem
        /// </summary>
        /// <param name="tabName"></param>
        public void FullDanmuListRemoveTabItem(string tabName)
        {
            // Mirrors OBSDanmuListRemoveTabItem for full-screen lists. A tab count of 2 again
            // means only the fixed tabs are left.
            int tabCount = FullDanmuListTab.Items.Count;
            if (settings == null || settings.fullScreenSetting == null ||
           settings.fullScreenSetting.fullScreenListSetting == null || tabCount == 2) return;

            // As on the OBS side, an unknown name counts as starting and is blocked unless isStop
            // is set.
            bool isStarting = true;
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                if (settings.fullScreenSetting.fullScreenListSetting.list[i].Name == tabName)
                    isStarting = settings.fullScreenSetting.fullScreenListSetting.list[i].IsStarting;
            }
            if (!isStop & isStarting)
            {
                DialogBLL.Warning("列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告", true);
                return;
            }
            if (string.IsNullOrWhiteSpace(tabName)) return;
            // Settings removal comes first; if it fails, the tab, the summary and the handler are
            // left untouched.
            if (!settings.RemoveFullListItem(tabName)) return;
            ItemCollection items = FullDanmuListTab.Items;
            string guid = string.Empty;
            for (int i = 0; i < items.Count; i++)
            {
                TabItem item = items[i] as TabItem;
                if (item == null) return;
                if ((item.Header as string).Equals(tabName))
                {
                    FullDanmuListTab.Items.Remove(item);
                    FullDanmuListAddTabItem.Visibility = Visibility.Visible;
                    guid = item.Tag as string;
                    break;
                }
            }
            // The summary control is found through the Guid read from the removed tab's Tag.
            for (int i = 0; i < FullSummaryPanel.Children.Count; i++)
            {
                FullSummaryControl item = FullSummaryPanel.Children[i] as FullSummaryControl;
                if (item == null) return;
                if (item.guid.Equals(guid))
                {
                    FullSummaryPanel.Children.Remove(item);
                    break;
                }
            }
            // Handler models exist only while not stopped, so the removal is skipped when stopped.
            if (!isStop) fullScreenDanmuListHandler.RemoveDanmuModel(tabName);
            MainViewBLL.FullCountListNumber(this, settings);
        }

        /// <summary>
        /// 新增全屏设置列表窗口TabItem
        /// </summary>
        public void FullDanmuListAddNewTabItem()
        {
            // Unlike the OBS path, there is no connection check here and no info-flag defaults or
            // list save.
            ItemCollection items = FullDanmuListTab.Items;
            int tabCount = items.Count;
            string header = string.Empty;
            // Header text goes through CalabashTools.Encrypt.TEXT, the same call used to build the
            // other tab headers compared in this window.
            if (tabCount == 2) { header = CalabashTools.Encrypt.TEXT("列表1"); }
            else
            {
                int lastListNumber;
                // Same numbering as the OBS tabs: the two-character prefix is cut off and the
                // number after it is increased by one, for example 5 becomes 6.
                if (int.TryParse(((items[tabCount - 2] as TabItem).Header as string).Substring(2), out lastListNumber))
                {
                    header = CalabashTools.Encrypt.TEXT("列表") + (lastListNumber + 1).ToString();
                }
            }
            // The appended settings entry is read back as the last list element.
            if (!settings.AddFullListItem(header)) return;

            int count = settings.fullScreenSetting.fullScreenListSetting.list.Count;
            ItemFullScreenListSetting.ShowItem newItem = settings.fullScreenSetting.fullScreenListSetting.list[count - 1];
            TabItem tabItem = GetNewTabItem(newItem.Name, newItem.Guid, 3);
            // The full-screen content takes the handler directly instead of a preview callback.
            FullScreenTabItem tabItemContent = new FullScreenTabItem(newItem.Name, newItem.Guid, platformConf, fullScreenDanmuListHandler);
            tabItem.Content = tabItemContent;
            // The new tab goes before the add tab, and selecting the add tab index then moves the
            // selection onto it through the selection handler.
            items.Insert(tabCount - 1, tabItem);
            FullDanmuListTab.SelectedIndex = items.Count - 1;
            // The handler gets a model only while output is running, matching the conditional
            // removal.
            if (!isStop) fullScreenDanmuListHandler.AddNewDanmuModel(newItem);
            FullSummaryControl FullSummaryControl = new FullSummaryControl(newItem, newItem.Guid);
            // Deletion needs confirmation, then goes through MainViewBLL.FullSummaryDelete.
            FullSummaryControl.DeleteButton.Click += new RoutedEventHandler((o, e) =>
            {
                DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消",
                                 (dr) =>
                                 {
                                     MainViewBLL.FullSummaryDelete(this, settings, FullSummaryControl);
                                 }
                             );
            });
            FullSummaryPanel.Children.Add(FullSummaryControl);
            FullSummaryViewBLL.InitFullScreenSummaryButtonEvent(FullSummaryControl, newItem, fullScreenDanmuListHandler, FullStartListCount, FullSelfStartListCount, settings);
            FullSummaryViewBLL.InitFullSummaryImportButton(FullSummaryControl, FullDanmuListTab);
            MainViewBLL.FullChangeAddStartButtonStyle(FullSummaryControl, settings);
            MainViewBLL.FullCountListNumber(this, settings);

        }

        /// <summary>
        /// Works like the OBS selection handler, but with a lower tab limit.
        /// </summary>
        private void FullDanmuListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FullDanmuListTab != null)
            {
                int tabCount = FullDanmuListTab.Items.Count;
                if (FullDanmuListTab.SelectedIndex == tabCount - 1)
                {
                    FullDanmuListTab.SelectedIndex = FullDanmuListTab.SelectedIndex - 1;
                }
                // A count of 8 means 6 list tabs besides the two fixed ones, which is where the
                // add tab is hidden.
                if (tabCount >= 8)
                {
                    FullDanmuListAddTabItem.Visibility = Visibility.Hidden;
                }
                else
                {
                    FullDanmuListAddTabItem.Visibility = Visibility.Visible;
                }
                //加载Full控件
                TabItem tabItem = FullDanmuListTab.SelectedItem as TabItem;
                // The content is built on first selection and kept afterwards.
                if (tabItem!=null&&tabItem.Content == null) LoadFullScreenUserControl(tabItem);
            }
        }

        /// <summary>
        /// 加载全屏模式列表控件
        /// </summary>
        /// <param name="tabItem"></param>
        private void LoadFullScreenUserControl(TabItem tabItem)
        {
            // Looks up the settings entry by header and builds its FullScreenTabItem. Without a
            // match the tab stays empty and is retried on the next selection.
            if (settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                ItemFullScreenListSetting.ShowItem userControlItem = settings.fullScreenSetting.fullScreenListSetting.list[i];
                if (userControlItem.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    FullScreenTabItem fullScreenTabItemView = new FullScreenTabItem(userControlItem.Name, userControlItem.Guid, platformConf, fullScreenDanmuListHandler);
                    tabItem.Content = fullScreenTabItemView;
                    break;
                }
            }
            if (_logger != null)
                _logger.LogTableInfo(string.Format("Full列表控件加载成功 {0}", tabItem.Header), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        #endregion

        #region 弹幕朗读
        /// <summary>
        /// Before one of the three send-related tabs is opened, checks whether the platform and
        /// account allow sending.
        /// </summary>
        private void SpeakAndReadTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == SpeakThankTabItem) SpeakTips(CalabashTools.Encrypt.TEXT("弹幕答谢"));
            else if (sender == SpeakAutoTabItem) SpeakTips(CalabashTools.Encrypt.TEXT("自动弹幕"));
            else if (sender == SpeakManualTabItem) SpeakTips(CalabashTools.Encrypt.TEXT("手动弹幕"));
        }

        /// <summary>
        /// Acts only when the tab with this header is not yet selected. It first selects the tab at
        /// index 0, then shows a tip and returns at the first failed check.
        /// </summary>
        private void SpeakTips(string header)
        {
            // Index 0 is the tab selected as a fallback whenever a send-related tab is clicked.
            TabItem speakRead = ReadAndSpeakTabControl.Items[0] as TabItem;
            if (clientProxy == null || speakRead == null) return;
            bool canSend = clientProxy.PlatformCanSendDanmu;
            bool isLogin = clientProxy.IsLogin;
            for (int i = 0; i < ReadAndSpeakTabControl.Items.Count; i++)
            {
                TabItem item = ReadAndSpeakTabControl.Items[i] as TabItem;
                if (item != null && item.Header.Equals(header) && !item.IsSelected)
                {
                    speakRead.IsSelected = true;
                    // Checks run in this order: sending not supported, then on a charged platform
                    // a missing package or PackageType 0, then no room-manager login. Free
                    // platforms only need the login.
                    if (!canSend)
                    {
                        DialogBLL.Tip("该平台支持弹幕朗读，暂不支持弹幕发送", "提示", false);
                        return;
                    }
                    if (authorityService.IsChargePlatform(room.PlatformId))
                    {
                        if (CurrentPackage == null || CurrentPackage.PackageType == 0)
                        {
                            DialogBLL.Tip("该平台弹幕答谢、自动弹幕和手动弹幕功能为收费功能，请购买套餐后使用", "提示", false);
                            return;
                        }
                        else if (!isLogin)
                        {
                            DialogBLL.Tip(string.Format("未检测到房管账号{0}使用弹幕答谢、自动弹幕和手动弹幕功能需首先前往【房间设置->平台账号登录】处进行房管账号登录", Environment.NewLine), "提示", false);
                            return;
                        }
                    }
                    else if (!isLogin)
                    {
                        DialogBLL.Tip(string.Format("未检测到房管账号{0}使用弹幕答谢、自动弹幕和手动弹幕功能需首先前往【房间设置->平台账号登录】处进行房管账号登录", Environment.NewLine), "提示", false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to the selected tab: the record tab reloads its records into the panel, and
        /// the manual tab moves the caret to the end of the text.
        /// </summary>
        private void ReadAndSpeakTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < ReadAndSpeakTabControl.Items.Count; i++)
            {
                TabItem item = ReadAndSpeakTabControl.Items[i] as TabItem;
                // A non-TabItem entry ends the loop early, so tabs after it are not checked.
                if (item == null) return;
                if (item.Header.Equals(CalabashTools.Encrypt.TEXT("弹幕记录")) && item.IsSelected)
                {
                    if (OtherProxy != null && OtherProxy.SpeakInfo != null)
                        OtherProxy.SpeakInfo.RefreshRecord(SpeakRecordStackPanel);

                }
                if (item.Header.Equals(CalabashTools.Encrypt.TEXT("手动弹幕")) && item.IsSelected)
                {
                    SpeakManualTextBox.SelectionStart = SpeakManualTextBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// The hotkey callback returns true for any hotkey box it is given.
        /// </summary>
        private void InitSpeakHotKeyUpdated()
        {
            SpeakAddKeyboardTextBox.OnHotkeyUpdated = delegate (UserControls.HotkeyTextBox x)
            {
                return true;
            };
        }
        /// <summary>
        /// Checks the manual text before handing off. SpeakManaualChanged takes no argument, so the
        /// text is not passed by this call.
        /// </summary>
        private void SpeakManualButton_Click(object sender, RoutedEventArgs e)
        {
            string speak = SpeakManualTextBox.Text;
            if (string.IsNullOrEmpty(speak))
            {
                DialogBLL.Warning("请输入发言内容", "警告", true);
                return;
            }
            // Length counts UTF-16 code units, so a character outside the BMP counts as 2 toward
            // SPEAKER_MAX_LENGTH.
            if (speak.Length > DanmuConfig.SPEAKER_MAX_LENGTH)
            {
                DialogBLL.Warning(string.Format("手动发言字数请控制在{0}个字符以内！",
                    DanmuConfig.SPEAKER_MAX_LENGTH), "警告", true);
                return;
            }
            speakDanmuListHandler.SpeakManaualChanged();
        }

        /// <summary>
        /// One handler serves all seven record buttons and picks the paging action by sender. Every
        /// paging call gets the record panel, the page indicator and the jump-page box.
        /// </summary>
        private void SpeakRecordButton_Click(object sender, RoutedEventArgs e)
        {
            if (OtherProxy == null||OtherProxy.SpeakInfo==null) return;
            if (sender.Equals(SpeakRecordFirstPageButton))
            {
                OtherProxy.SpeakInfo.RecordFirstPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(SpeakRecordPreviousPageButton))
            {
                OtherProxy.SpeakInfo.RecordPreviousPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(SpeakRecordNextPageButton))
            {
                OtherProxy.SpeakInfo.RecordNextPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(SpeakRecordLastPageButton))
            {
                OtherProxy.SpeakInfo.RecordLastPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(SpeakRecordJumpPageButton))
            {
                OtherProxy.SpeakInfo.RecordJumpPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(SpeakRecordClearButton))
            {
                OtherProxy.SpeakInfo.ClearRecord(SpeakRecordStackPanel);
            }
            else if (sender.Equals(SpeakRecordRefreshButton))
            {
                OtherProxy.SpeakInfo.RefreshRecord(SpeakRecordStackPanel);
            }
        }

        /// <summary>
        /// Each format text box is applied on every text change.
        /// </summary>
        private void SpeakTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (sender.Equals(SpeakGiftFormatTextBox))
            {
                MainViewBLL.SpeakGiftFormatChanged(this, settings);

            }
            else if (sender.Equals(SpeakFollowFormatTextBox))
            {
                MainViewBLL.SpeakFollowFormatChanged(this, settings);
            }
            else if (sender.Equals(SpeakJoinFormatTextBox))
            {
                MainViewBLL.SpeakJoinFormatChanged(this, settings);
            }
        }

        /// <summary>
        /// The merge-time and cooldown boxes are applied only when focus leaves them, not on each
        /// keystroke.
        /// </summary>
        private void SpeakTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(SpeakGiftMergeSecondTextBox))
            {
                MainViewBLL.SpeakGiftMergeSecondChanged(this, settings);
            }
            else if (sender.Equals(SpeakGiftCoolDownTextBox))
            {
                MainViewBLL.SpeakGiftCdChanged(this, settings);
            }
            else if (sender.Equals(SpeakFollowCoolDownTextBox))
            {
                MainViewBLL.SpeakFollowCdChanged(this, settings);
            }
            else if (sender.Equals(SpeakJoinCoolDownTextBox))
            {
                MainViewBLL.SpeakJoinCdChanged(this, settings);
            }
        }

        /// <summary>
        /// Each gift checkbox maps to its own MainViewBLL method, which gets the window and the
        /// settings.
        /// </summary>
        private void SpeakGiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(SpeakIsGiftCheckBox))
            {
                MainViewBLL.IsSpeakGiftChanged(this, settings);

            }
            else if (sender.Equals(SpeakIsGiftVipCheckBox))
            {
                MainViewBLL.IsSpeakGiftVipChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsGiftRoleCheckBox))
            {
                MainViewBLL.IsSpeakGiftRoleChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsGiftManagerCheckBox))
            {
                MainViewBLL.IsSpeakGiftManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsGiftSuperManagerCheckBox))
            {
                MainViewBLL.IsSpeakGiftSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsGiftAudienceCheckBox))
            {
                MainViewBLL.IsSpeakGiftAudienceChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsGiftMinLevelCheckBox))
            {
                MainViewBLL.IsSpeakGiftMinLevelChanged(this, settings);
            }
            else if (sender.Equals(SpeakThankPayGiftCheckBox))
            {
                MainViewBLL.IsSpeakGiftPayChanged(this, settings);
            }
        }

        /// <summary>
        /// Follow checkboxes are passed on in the same way as the gift ones, one method per box.
        /// </summary>
        private void SpeakFollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(SpeakIsFollowCheckBox))
            {
                MainViewBLL.IsSpeakFollowChanged(this, settings);

            }
            else if (sender.Equals(SpeakIsFollowRoleCheckBox))
            {
                MainViewBLL.IsSpeakFollowRoleChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsFollowManagerCheckBox))
            {
                MainViewBLL.IsSpeakFollowManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsFollowSuperManagerCheckBox))
            {
                MainViewBLL.IsSpeakFollowSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsFollowAudienceCheckBox))
            {
                MainViewBLL.IsSpeakFollowAudienceChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsFollowMinLevelCheckBox))
            {
                MainViewBLL.IsSpeakFollowMinLevelChanged(this, settings);
            }
        }

        /// <summary>
        /// Join checkboxes are passed on the same way, including the VIP box that follow lacks.
        /// </summary>
        private void SpeakJoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(SpeakIsJoinCheckBox))
            {
                MainViewBLL.IsSpeakJoinChanged(this, settings);

            }
            else if (sender.Equals(SpeakIsJoinVipCheckBox))
            {
                MainViewBLL.IsSpeakJoinVipChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsJoinRoleCheckBox))
            {
                MainViewBLL.IsSpeakJoinRoleChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsJoinManagerCheckBox))
            {
                MainViewBLL.IsSpeakJoinManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsJoinSuperManagerCheckBox))
            {
                MainViewBLL.IsSpeakJoinSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsJoinAudienceCheckBox))
            {
                MainViewBLL.IsSpeakJoinAudienceChanged(this, settings);
            }
            else if (sender.Equals(SpeakIsJoinMinLevelCheckBox))
            {
                MainViewBLL.IsSpeakJoinMinLevelChanged(this, settings);
            }
        }

        private void SpeakRadioButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The minimum-level combo boxes also pass clientProxy, the only speak handlers here that
        /// do.
        /// </summary>
        private void SpeakComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender.Equals(SpeakGiftMinLevelComboBox))
            {
                MainViewBLL.SpeakGiftMinLevelChanged(this, settings, clientProxy);
            }
            else if (sender.Equals(SpeakFollowMinLevelComboBox))
            {
                MainViewBLL.SpeakFollowMinLevelChanged(this, settings, clientProxy);
            }
            else if (sender.Equals(SpeakJoinMinLevelComboBox))
            {
                MainViewBLL.SpeakJoinMinLevelChanged(this, settings, clientProxy);
            }
        }
        #endregion
    }
}
