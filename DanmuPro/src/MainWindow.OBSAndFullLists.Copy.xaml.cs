/*
 * Manages the user-editable lists in the OBS and full-screen modes, and handles the tabs and
 * controls for sending danmu and speech. For each mode, the add method creates a settings entry
 * and then builds three views of it: a tab page, a summary control with delete, start and import
 * buttons, and, when isStop is false, a live model in that mode's list handler. The remove method
 * undoes the same steps in the same order. Tabs that are not selected keep null content until the
 * SelectionChanged handler builds it. The speak handlers check which control raised the event and
 * pass the work to MainViewBLL or OtherProxy.SpeakInfo.
 */
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Handler;
using DanmuPro.Model;
using static DanmuPro.Model.ObsSettingModel;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using DanmuPro.UserControls;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Calabash.Dialog;
using Calabash.Log;
using Microsoft.Win32;
using Newtonsoft.Json;
using DanmuPro.ViewBLL;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region OBS模式-添加列表

        /// <summary>
        /// OBS模式-删除列表
        /// </summary>
        /// <param name="tabName"></param>
        public void OBSDanmuListRemoveTabItem(string tabName)
        {
            // The tab control holds the list pages plus two other items; the add method inserts
            // new pages just before the last item. A count of two therefore means there are no
            // list pages to remove.
            int tabCount = this.OBSDanmuListTab.Items.Count;
            // Missing settings, or no list pages, makes this a no-op with no message.
            if (settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null || tabCount == 2)
            {
                return;
            }
            // Starts as true, so a name not found in the settings list counts as running. The loop
            // does not break, so if names repeat, the last match decides.
            bool isStart = true;
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                if (settings.obsSetting.obsListSetting.list[i].Name == tabName)
                {
                    isStart = settings.obsSetting.obsListSetting.list[i].IsStarting;
                }
            }
            // A running list may only be removed while isStop is true. Otherwise the user is told
            // to stop it from the summary first.
            if (!isStop && isStart)
            {
                DialogBLL.Warning($"列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告");
                return;
            }
            if (string.IsNullOrWhiteSpace(tabName))
            {
                return;
            }
            //删除列表
            if (!settings.RemoveOBSListItem(tabName))
            {
                // If settings refuse the removal, the method stops before touching the tab page,
                // the summary or the handler, so all of them still hold the list.
                return;
            }
            ItemCollection itemCollection = this.OBSDanmuListTab.Items;
            // Stays empty if no tab header matches. The summary loop below then compares each guid
            // with an empty string.
            string tabGuid = string.Empty;
            //找到删除的标签页并且把其移除
            for (int i = 0; i < itemCollection.Count; i++)
            {
                // An item that is not a TabItem ends the whole method. The summary removal,
                // handler removal and count refresh then do not run.
                if (!(this.OBSDanmuListTab.Items[i] is TabItem tabItem))
                {
                    return;
                }
                // Headers are matched by exact string. The header is cast with "as", so it must be
                // a string for Equals to be called.
                if ((tabItem.Header as string).Equals(tabName))
                {
                    this.OBSDanmuListTab.Items.Remove(tabItem);
                    // Removing a page puts the count back under the limit that SelectionChanged
                    // uses to collapse the add item, so the add item is shown again right away.
                    this.OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                    // 汇总列表移除对应的控件
                    tabGuid = tabItem.Tag as string;
                    break;
                }
            }
            // 汇总总览
            for (int i = 0; i < this.OBSSummaryPanel.Children.Count; i++)
            {
                // As with the tabs, a child of another type ends the method before the handler and
                // count steps.
                if (!(this.OBSSummaryPanel.Children[i] is OBSSummaryControl child))
                {
                    return;
                }
                if (child.guid.Equals(tabGuid))
                {
                    this.OBSSummaryPanel.Children.Remove(child);
                    break;
                }
            }
            // The handler only holds models while isStop is false, so it is only told to drop the
            // model then.
            if (!isStop)
            {
                obsDanmuListHandler.RemoveDanmuModel(tabName);
            }
            // Refreshes the list counts shown in the window after every step above has finished.
            ViewBLL.MainViewBLL.OBSCountListNumber(this, settings);
        }

        /// <summary>
        /// OBS模式-新建列表
        /// </summary>
        public void OBSDanmuListAddNewTabItem()
        {
            // Unlike the full-screen add, new OBS lists are blocked while isConnect is true.
            if (isConnect)
            {
                DialogBLL.Tip("OBS模式在连接状态下，不允许新建列表，请关闭连接后重试", "提示");
                return;
            }
            ItemCollection itemCollection = this.OBSDanmuListTab.Items;
            int tabCount = itemCollection.Count;
            string itemName = string.Empty;
            // With no list pages yet, the first list is named 列表1.
            if (tabCount == 2)
            {
                itemName = "列表1";
            }
            else
            {
                int num;
                // Takes the header of the page just before the trailing item, which is the newest
                // list. It drops the two-character prefix and adds one, so "列表3" gives 3 and the
                // new name is "列表4". If the rest does not parse, itemName stays empty and goes to
                // AddOBSListItem as it is.
                if (int.TryParse(((itemCollection[tabCount - 2] as TabItem).Header as string).Substring(2), out num))
                {
                    itemName = "列表" + (num + 1);
                }
            }
            // If settings reject the name, nothing else is created and no view changes.
            if (!settings.AddOBSListItem(itemName))
            {
                return;
            }
            int count = settings.obsSetting.obsListSetting.list.Count;
            // The new entry is read as the last element of the list, so AddOBSListItem is relied
            // on to append it.
            ShowItem newItem = settings.obsSetting.obsListSetting.list[count - 1];
            // A null platform list counts as zero. The three number flags switch on in steps: 1
            // platform turns on audience only, 2 adds follow, and 3 or more adds gift. For
            // example, with 2 platforms IsNumberAudi and IsNumberFollow are true and IsNumberGift
            // is false.
            int platformCount = this.clientProxy.PlatformPropertyList == null ? 0 : this.clientProxy.PlatformPropertyList.Count;
            newItem.FunctSetting.InfoSetting.IsNumberAudi = platformCount >= 1?true:false;
            newItem.FunctSetting.InfoSetting.IsNumberFollow = platformCount >= 2 ? true : false;
            newItem.FunctSetting.InfoSetting.IsNumberGift = platformCount >= 3 ? true : false;
            // 其他平台
            newItem.FunctSetting.InfoSetting.IsGuard = false;
            // Together with IsGuard above, these four flags always start as false for a new list,
            // whatever the platform count.
            newItem.FunctSetting.InfoSetting.IsLord = false;
            newItem.FunctSetting.InfoSetting.IsFans = false;
            newItem.FunctSetting.InfoSetting.IsOthers = false;
            // The whole OBS list setting, including the flags just set, is saved as JSON before
            // any view is built.
            this.settings.SaveOBSList(this.settings.obsSetting.obsListSetting.ToJson());
            // The guid passed here lets the remove method later match this page to its summary
            // control through the tab's Tag.
            TabItem temp = GetNewTabItem(newItem.Name,newItem.Guid,2);
            OBSTabItem obsTabItem = new OBSTabItem(newItem.Name, newItem.Guid, this.platformConf)
            {
                LoginProxy = LoginProxy,
                LocalTemplate = MarketProxy.LocalTemplate,
                UserChosen = MarketProxy.UserChosen
            };
            // The handler is looked up when the event fires, not when it is attached. A preview
            // made while obsDanmuListHandler is null does nothing. The closure keeps this newItem.
            obsTabItem.OnPreviewAnimiation += delegate ()
            {
                if (this.obsDanmuListHandler != null)
                {
                    this.obsDanmuListHandler.SendDanmuMessageImitate(newItem);
                }
            };
            temp.Content = obsTabItem;
            // Inserting at tabCount - 1 keeps the special trailing item last.
            itemCollection.Insert(tabCount - 1, temp);
            // This selects the trailing item, not the new page. The new page sits at Count - 2. If
            // OBSDanmuListTab_SelectionChanged handles this tab control, it steps the selection
            // back by one onto the new page and rechecks the add item's visibility for the new
            // count.
            this.OBSDanmuListTab.SelectedIndex = itemCollection.Count - 1;
            //第一时间启动辅助弹幕列表
            if (!isStop)
            {
                // When isStop is false the handler is already running, so the new list gets its
                // model at once instead of at the next start.
                obsDanmuListHandler.AddNewDanmuModel(newItem);
            }
            // 汇总列表
            OBSSummaryControl OBSSummaryControl = new OBSSummaryControl(newItem, newItem.Guid);
            // The question dialog takes a callback that passes the control to OBSSummaryDelete.
            // This lambda does not read dr itself.
            OBSSummaryControl.DeleteButton.Click += (object o, RoutedEventArgs e) =>
            {
                DialogBLL.Question("确定删除吗？", "删除", "确定", "取消", (DialogResult dr) =>
                {
                    ViewBLL.MainViewBLL.OBSSummaryDelete(this, settings, OBSSummaryControl);
                });
            };
            this.OBSSummaryPanel.Children.Add(OBSSummaryControl);
            //监听列表控件的启动和停止按键 
            ViewBLL.OBSSummaryViewBLL.InitObsSummaryButtonEvent(OBSSummaryControl, newItem, obsDanmuListHandler, OBSStartListCount, OBSSelfStartListCount, settings);
            ViewBLL.OBSSummaryViewBLL.InitOBSSummaryImportButton(OBSSummaryControl,OBSDanmuListTab);
            ViewBLL.MainViewBLL.OBSChangeAddStartButtonStyle(OBSSummaryControl,settings);
            ViewBLL.MainViewBLL.OBSCountListNumber(this,settings);
        }

        /// <summary>
        /// Runs the same handling for every selection change, including the one that the add method
        /// triggers on purpose.
        /// </summary>
        private void OBSDanmuListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OBSDanmuListTab != null)
            {
                int tabCount = OBSDanmuListTab.Items.Count;
                // The last item must never stay selected. Selecting it moves the selection to the
                // item just before it.
                if (OBSDanmuListTab.SelectedIndex == tabCount - 1)
                {
                    OBSDanmuListTab.SelectedIndex--;
                }
                // At 10 or more items, which is 8 list pages plus the two other items, the add
                // item is collapsed so no more lists can be made from the tab bar.
                if (tabCount >= 10)
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Collapsed;
                }
                else
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                }
                // Pages are built lazily. Only a selected page whose Content is still null gets
                // its control, and that happens once.
                if (OBSDanmuListTab.SelectedItem is TabItem selectedTabItem && selectedTabItem.Content == null)
                {
                    LoadOBSUserControl(selectedTabItem);
                }
            }
        }

        /// <summary>
        /// 加载用户控件
        /// </summary>
        /// <param name="tabItem"></param>
        private void LoadOBSUserControl(TabItem tabItem)
        {
            // Missing settings leave the page empty and skip the log line below.
            if (settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
            {
                return;
            }
            // Pages are linked to settings by name, not guid. The first entry whose Name equals
            // the header text wins.
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                ShowItem userControlItem = settings.obsSetting.obsListSetting.list[i];
                // Convert.ToString turns a null header into an empty string, so no entry's name is
                // compared with null.
                if (userControlItem.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    OBSTabItem userControl = new OBSTabItem(userControlItem.Name, userControlItem.Guid, this.platformConf)
                    {
                        LoginProxy = LoginProxy,
                        LocalTemplate = MarketProxy.LocalTemplate,
                        UserChosen = MarketProxy.UserChosen
                    };
                    // Set up the same way as in OBSDanmuListAddNewTabItem, so a lazily built page
                    // previews like a newly added one.
                    userControl.OnPreviewAnimiation += delegate ()
                    {
                        if (this.obsDanmuListHandler != null)
                        {
                            this.obsDanmuListHandler.SendDanmuMessageImitate(userControlItem);
                        }
                    };
                    tabItem.Content = userControl;
                    break;
                }
            }
            // Logged even when no entry matched and the page is still empty.
            this._logger?.LogTableInfo($"OBS列表控件加载成功 {tabItem.Header}",_typeFullName,MethodBase.GetCurrentMethod().Name);
        }

        #endregion

        #region Full模式-添加列表

        /// <summary>
        /// FULL模式-删除列表
        /// </summary>
        /// <param name="tabName"></param>
        public void FullDanmuListRemoveTabItem(string tabName)
        {
            // Same flow as OBSDanmuListRemoveTabItem, using the full-screen settings, tab, summary
            // panel and handler. A count of two again means no list pages.
            int tabCount = this.FullDanmuListTab.Items.Count;
            if (settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null || tabCount == 2)
            {
                return;
            }
            // Defaults to running when the name is not found. The last matching entry decides.
            bool isStart = true;
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                if (settings.fullScreenSetting.fullScreenListSetting.list[i].Name == tabName)
                {
                    isStart = settings.fullScreenSetting.fullScreenListSetting.list[i].IsStarting;
                }
            }
            // Deletion of a running list is refused while isStop is false.
            if (!isStop && isStart)
            {
                DialogBLL.Warning($"列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告");
                return;
            }
            if (string.IsNullOrWhiteSpace(tabName))
            {
                return;
            }
            //删除列表
            if (!settings.RemoveFullListItem(tabName))
            {
                // A refused settings removal leaves every view unchanged.
                return;
            }
            ItemCollection itemCollection = this.FullDanmuListTab.Items;
            string tabGuid = string.Empty;
            //找到删除的标签页并且把其移除
            for (int i = 0; i < itemCollection.Count; i++)
            {
                // Any non-TabItem ends the method, skipping the summary, handler and count steps.
                if (!(this.FullDanmuListTab.Items[i] is TabItem tabItem))
                {
                    return;
                }
                if ((tabItem.Header as string).Equals(tabName))
                {
                    this.FullDanmuListTab.Items.Remove(tabItem);
                    // Shows the add item again, since the page count has dropped below the
                    // full-screen limit.
                    this.FullDanmuListAddTabItem.Visibility = Visibility.Visible;
                    // 汇总列表移除对应的控件
                    tabGuid = tabItem.Tag as string;
                    break;
                }
            }
            // 汇总总览
            for (int i = 0; i < this.FullSummaryPanel.Children.Count; i++)
            {
                // A child of another type ends the method before the handler and count steps.
                if (!(this.FullSummaryPanel.Children[i] is FullSummaryControl child))
                {
                    return;
                }
                if (child.guid.Equals(tabGuid))
                {
                    this.FullSummaryPanel.Children.Remove(child);
                    break;
                }
            }
            // Handler models exist only while isStop is false.
            if (!isStop)
            {
                fullScreenDanmuListHandler.RemoveDanmuModel(tabName);
            }
            ViewBLL.MainViewBLL.FullCountListNumber(this, settings);
        }

        /// <summary>
        /// Full模式-新建列表
        /// </summary>
        public void FullDanmuListAddNewTabItem()
        {
            // Unlike the OBS add, there is no isConnect check here, and no platform-based flags
            // are set on the new entry.
            ItemCollection itemCollection = this.FullDanmuListTab.Items;
            int tabCount = itemCollection.Count;
            string itemName = string.Empty;
            if (tabCount == 2)
            {
                // The default first name and the prefix below go through Encrypt.TEXT, while the
                // OBS add uses the literals directly.
                itemName = Encrypt.TEXT("列表1");
            }
            else
            {
                int num;
                // Takes the newest page's header, drops its first two characters and adds one to
                // the number. A header that does not parse leaves itemName empty.
                if (int.TryParse(((itemCollection[tabCount - 2] as TabItem).Header as string).Substring(2), out num))
                {
                    itemName = Encrypt.TEXT("列表") + (num + 1);
                }
            }
            if (!settings.AddFullListItem(itemName))
            {
                return;
            }
            int count = settings.fullScreenSetting.fullScreenListSetting.list.Count;
            // The new entry is taken as the last element of the list after a successful add.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem newItem = settings.fullScreenSetting.fullScreenListSetting.list[count - 1];
            TabItem temp = GetNewTabItem(newItem.Name, newItem.Guid, 3);
            // Unlike OBSTabItem, the full-screen page gets the handler through its constructor,
            // with no preview event wired here.
            FullScreenTabItem t = new FullScreenTabItem(newItem.Name, newItem.Guid, this.platformConf,this.fullScreenDanmuListHandler);
            temp.Content = t;
            itemCollection.Insert(tabCount - 1, temp);
            // Selects the trailing item, so that FullDanmuListTab_SelectionChanged, if it handles
            // this tab control, steps back onto the page inserted at Count - 2.
            this.FullDanmuListTab.SelectedIndex = itemCollection.Count - 1;
            //第一时间启动辅助弹幕列表
            if (!isStop)
            {
                // A handler that is already running gets the model immediately.
                fullScreenDanmuListHandler.AddNewDanmuModel(newItem);
            }
            // 汇总列表
            FullSummaryControl FullSummaryControl = new FullSummaryControl(newItem, newItem.Guid);
            // The confirmation callback passes this control to FullSummaryDelete.
            FullSummaryControl.DeleteButton.Click += (object o, RoutedEventArgs e) =>
            {
                DialogBLL.Question("确定删除吗？", "删除", "确定", "取消", (DialogResult dr) =>
                {
                    ViewBLL.MainViewBLL.FullSummaryDelete(this, settings, FullSummaryControl);
                });
            };
            this.FullSummaryPanel.Children.Add(FullSummaryControl);
            // 汇总列表按钮事件
            ViewBLL.FullSummaryViewBLL.InitFullScreenSummaryButtonEvent(FullSummaryControl, newItem, this.fullScreenDanmuListHandler, FullStartListCount, FullSelfStartListCount, settings);
            ViewBLL.FullSummaryViewBLL.InitFullSummaryImportButton(FullSummaryControl, FullDanmuListTab);
            ViewBLL.MainViewBLL.FullChangeAddStartButtonStyle(FullSummaryControl,settings);
            ViewBLL.MainViewBLL.FullCountListNumber(this, settings);
        }

        /// <summary>
        /// Same rules as the OBS handler: the trailing item can't stay selected, and pages are
        /// built on first selection.
        /// </summary>
        private void FullDanmuListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FullDanmuListTab != null)
            {
                int tabCount = FullDanmuListTab.Items.Count;
                if (FullDanmuListTab.SelectedIndex == tabCount - 1)
                {
                    FullDanmuListTab.SelectedIndex--;
                }
                // The full-screen limit is lower. At 8 items, which is 6 list pages plus the two
                // other items, the add item is collapsed.
                if (tabCount >= 8)
                {
                    FullDanmuListAddTabItem.Visibility = Visibility.Collapsed;
                }
                else
                {
                    FullDanmuListAddTabItem.Visibility = Visibility.Visible;
                }
                // Builds the page control only once, while Content is null.
                if (FullDanmuListTab.SelectedItem is TabItem selectedTabItem && selectedTabItem.Content == null)
                {
                    LoadFullScreenUserControl(selectedTabItem);
                }
            }
        }

        /// <summary>
        /// 加载用户控件
        /// </summary>
        /// <param name="tabItem"></param>
        private void LoadFullScreenUserControl(TabItem tabItem)
        {
            // Missing settings leave the page empty and skip logging.
            if (settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem userControlItem = settings.fullScreenSetting.fullScreenListSetting.list[i];
                // The first entry whose Name equals the header text supplies the guid for the
                // page.
                if (userControlItem.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    // The current fullScreenDanmuListHandler is passed as it is at load time.
                    FullScreenTabItem userControl = new FullScreenTabItem(userControlItem.Name, userControlItem.Guid, this.platformConf, this.fullScreenDanmuListHandler);
                    tabItem.Content = userControl;
                    break;
                }
            }
            // Runs whether or not a matching entry was found.
            this._logger?.LogTableInfo($"Full列表控件加载成功 {tabItem.Header}", _typeFullName, MethodBase.GetCurrentMethod().Name);
        }
        #endregion

        #region 弹幕和语音

        /// <summary>
        /// 弹幕和语音Tab选项卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakAndReadTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each speak tab passes the result of Encrypt.TEXT on its own header text. SpeakTips
            // compares that against the tab headers after passing it through Encrypt.TEXT again.
            if (sender == this.SpeakThankTabItem)
            {
                SpeakTips(Encrypt.TEXT("弹幕答谢"));
            }
            else if (sender == this.SpeakAutoTabItem)
            {
                SpeakTips(Encrypt.TEXT("自动弹幕"));
            }
            else if (sender == this.SpeakManualTabItem)
            {
                SpeakTips(Encrypt.TEXT("手动弹幕"));
            }
        }

        /// <summary>
        /// 常规模式下发送弹幕和语音的提示
        /// </summary>
        /// <param name="header"></param>
        private void SpeakTips(string header)
        {
            //默认选中第一个
            TabItem defaultTabItem = this.ReadAndSpeakTabControl.Items[0] as TabItem;
            // Item 0 is the fallback tab that gets selected when a speak tab is not allowed. This
            // runs on preview mouse down, before the tab's own mouse handling.
            for (int i = 0; i < this.ReadAndSpeakTabControl.Items.Count; i++)
            {
                // Stops without any check if an item is not a TabItem, clientProxy is null, or
                // item 0 is not a TabItem.
                if (!(this.ReadAndSpeakTabControl.Items[i] is TabItem temp) || this.clientProxy == null || defaultTabItem == null)
                {
                    return;
                }
                // Both flags are read again on each pass. Platform support is checked first, so
                // the login tip only shows on platforms that can send danmu.
                bool canSpeak = clientProxy.PlatformCanSendDanmu;
                bool isLogin = clientProxy.IsLogin;
                if (!canSpeak)
                {
                    // Only a click on a tab that is not yet selected is redirected. A tab that is
                    // already selected is left alone.
                    if (temp.Header.Equals(Encrypt.TEXT(header)) && !temp.IsSelected)
                    {
                        defaultTabItem.IsSelected = true;
                        DialogBLL.Tip($"该平台暂不支持弹幕答谢、自动弹幕和手动弹幕功能，弹幕助手将逐步开放此功能", "提示", false);
                        return;
                    }
                }
                else if (!isLogin)
                {
                    // The login check blocks the same tabs as the platform check, but shows a tip
                    // asking for a room-manager login.
                    if (temp.Header.Equals(Encrypt.TEXT(header)) && !temp.IsSelected)
                    {
                        defaultTabItem.IsSelected = true;
                        DialogBLL.Tip($"未检测到房管账号{Environment.NewLine}使用弹幕答谢功能需首先前往【房间设置->平台账号登录】处进行房管账号登录", "提示", false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 选项卡的选中状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadAndSpeakTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Looks at every tab on each selection change and acts on the record tab and the
            // manual tab when they are selected.
            for (int i = 0; i < this.ReadAndSpeakTabControl.Items.Count; i++)
            {
                if (!(this.ReadAndSpeakTabControl.Items[i] is TabItem temp))
                {
                    return;
                }
                // Headers are compared with the Encrypt.TEXT value, matching how SpeakTips finds
                // tabs.
                if (temp.Header.Equals(Encrypt.TEXT("弹幕记录")))
                {
                    if (temp.IsSelected)
                    {
                        // The record panel is refreshed only when OtherProxy and its SpeakInfo are
                        // both present.
                        if (this.OtherProxy == null || this.OtherProxy.SpeakInfo == null)
                        {
                            return;
                        }
                        this.OtherProxy.SpeakInfo.RefreshRecord(this.SpeakRecordStackPanel);
                    }
                }
                else if (temp.Header.Equals(Encrypt.TEXT("手动弹幕")))
                {
                    if (temp.IsSelected)
                    {
                        // Puts the caret after the last character when the manual tab opens.
                        this.SpeakManualTextBox.SelectionStart = this.SpeakManualTextBox.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// 输入快捷键文本框事件监听
        /// </summary>
        private void InitSpeakHotKeyUpdated()
        {
            // The delegate returns true for every textbox passed in, without looking at the key.
            SpeakAddKeyboardTextBox.OnHotkeyUpdated = new UserControls.HotkeyTextBox.OnHotkeyUpdatedDelegate(tb => true);
        }

        /// <summary>
        /// 手动发送弹幕按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakManualButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks the text here, but does not pass it on. SpeakManaualChanged is called with no
            // arguments.
            string speakContent = SpeakManualTextBox.Text;
            if (string.IsNullOrEmpty(speakContent))
            {
                DialogBLL.Warning($"请输入发言内容", "警告");
                return;
            }
            // Length counts UTF-16 code units. A string one unit longer than SPEAKER_MAX_LENGTH is
            // refused with a warning.
            if (speakContent.Length > DanmuConfig.SPEAKER_MAX_LENGTH)
            {
                DialogBLL.Warning($"手动发言字数请控制在{DanmuConfig.SPEAKER_MAX_LENGTH}个字符以内！", "警告");
                return;
            }
            this.speakDanmuListHandler.SpeakManaualChanged();
        }

        /// <summary>
        /// 发送记录的按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakRecordButton_Click(object sender, RoutedEventArgs e)
        {
            // All record buttons need SpeakInfo. Without it, no button does anything.
            if (this.OtherProxy == null || this.OtherProxy.SpeakInfo == null)
            {
                return;
            }
            // Each button is matched by reference. All paging calls share the panel, the
            // current-page text and the jump box, so SpeakInfo keeps the page state.
            if (sender.Equals(this.SpeakRecordFirstPageButton))
            {
                this.OtherProxy.SpeakInfo.RecordFirstPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakRecordPreviousPageButton))
            {
                this.OtherProxy.SpeakInfo.RecordPreviousPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakRecordNextPageButton))
            {
                this.OtherProxy.SpeakInfo.RecordNextPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakRecordLastPageButton))
            {
                this.OtherProxy.SpeakInfo.RecordLastPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakRecordJumpPageButton))
            {
                this.OtherProxy.SpeakInfo.RecordJumpPage(SpeakRecordStackPanel, SpeakRecordCurrentPageTextBlock, SpeakRecordJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakRecordClearButton))
            {
                this.OtherProxy.SpeakInfo.ClearRecord(SpeakRecordStackPanel);
            }
            else if (sender.Equals(this.SpeakRecordRefreshButton))
            {
                this.OtherProxy.SpeakInfo.RefreshRecord(SpeakRecordStackPanel);
            }
        }

        /// <summary>
        /// 发送内容文本框事件
        /// </summary>
        private void SpeakTextBox_TextChanged(object sender, TextChangedEventArgs e) 
        {
            // The format text boxes are pushed to settings on every text change. The numeric
            // fields below are handled only on focus loss.
            if (sender.Equals(this.SpeakGiftFormatTextBox))
            {
                ViewBLL.MainViewBLL.SpeakGiftFormatChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakFollowFormatTextBox))
            {
                ViewBLL.MainViewBLL.SpeakFollowFormatChanged(this,settings);
            }
            else if (sender.Equals(this.SpeakJoinFormatTextBox))
            {
                ViewBLL.MainViewBLL.SpeakJoinFormatChanged(this,settings);
            }
        }

        /// <summary>
        /// 发送内容文本框事件
        /// </summary>
        private void SpeakTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The merge seconds and the three cooldowns are applied when the box loses focus, so
            // partial input while typing is not applied.
            if (sender.Equals(this.SpeakGiftMergeSecondTextBox))
            {
                ViewBLL.MainViewBLL.SpeakGiftMergeSecondChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakGiftCoolDownTextBox))
            {
                ViewBLL.MainViewBLL.SpeakGiftCdChanged(this,settings);
            }
            else if (sender.Equals(this.SpeakFollowCoolDownTextBox))
            {
                ViewBLL.MainViewBLL.SpeakFollowCdChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakJoinCoolDownTextBox))
            {
                ViewBLL.MainViewBLL.SpeakJoinCdChanged(this, settings);
            }
        }

        /// <summary>
        /// 发送内容复选框事件
        /// </summary>
        private void SpeakGiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Each gift checkbox has its own MainViewBLL method, which gets the window and
            // settings and reads the box from the window.
            if (sender.Equals(this.SpeakIsGiftCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsGiftVipCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftVipChanged(this,settings);
            }
            else if (sender.Equals(this.SpeakIsGiftRoleCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftRoleChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsGiftManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftManagerChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsGiftSuperManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsGiftAudienceCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftAudienceChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsGiftMinLevelCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftMinLevelChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakThankPayGiftCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakGiftPayChanged(this, settings);
            }
        }

        /// <summary>
        /// 发送内容复选框事件
        /// </summary>
        private void SpeakFollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The follow checkboxes use the same dispatch as the gift ones, but have no vip or pay
            // option.
            if (sender.Equals(this.SpeakIsFollowCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsFollowRoleCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowRoleChanged(this,settings);
            }
            else if (sender.Equals(this.SpeakIsFollowManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowManagerChanged(this,settings);
            }
            else if (sender.Equals(this.SpeakIsFollowSuperManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsFollowAudienceCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowAudienceChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsFollowMinLevelCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakFollowMinLevelChanged(this, settings);
            }
        }

        /// <summary>
        /// 发送内容复选框事件
        /// </summary>
        private void SpeakJoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The join checkboxes mirror the gift set except for the pay option.
            if (sender.Equals(this.SpeakIsJoinCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinVipCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinVipChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinRoleCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinRoleChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinManagerChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinSuperManagerCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinSuperManagerChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinAudienceCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinAudienceChanged(this, settings);
            }
            else if (sender.Equals(this.SpeakIsJoinMinLevelCheckBox))
            {
                ViewBLL.MainViewBLL.IsSpeakJoinMinLevelChanged(this, settings);
            }
        }

        /// <summary>
        /// 发送内容单选按钮事件
        /// </summary>
        private void SpeakRadioButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 发送内容下拉菜单事件
        /// </summary>
        private void SpeakComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Minimum-level changes also pass clientProxy, unlike the other speak settings.
            if (sender.Equals(this.SpeakGiftMinLevelComboBox))
            {
                ViewBLL.MainViewBLL.SpeakGiftMinLevelChanged(this, settings,clientProxy);
            }
            else if (sender.Equals(this.SpeakFollowMinLevelComboBox))
            {
                ViewBLL.MainViewBLL.SpeakFollowMinLevelChanged(this, settings, clientProxy);
            }
            else if (sender.Equals(this.SpeakJoinMinLevelComboBox))
            {
                ViewBLL.MainViewBLL.SpeakJoinMinLevelChanged(this, settings, clientProxy);
            }
        }

        /// <summary>
        /// 发送语音设置发送内容按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakContentButton_Click(object sender, RoutedEventArgs e)
        {
            // All content buttons act through SpeakInfo and do nothing when it is missing.
            if (this.OtherProxy == null || this.OtherProxy.SpeakInfo == null)
            {
                return;
            }
            // The two add buttons each open an input form through the time and keyboard borders.
            // Confirm and cancel act on the same content panel.
            if (sender.Equals(this.SpeakAddTimeButton))
            {
                this.OtherProxy.SpeakInfo.AddTime(SpeakContentStackPanel, SpeakTimeBorder, SpeakKeyboardBorder);
            }
            else if (sender.Equals(this.SpeakAddKeyboardButton))
            {
                this.OtherProxy.SpeakInfo.AddKeyBoard(SpeakContentStackPanel, SpeakTimeBorder, SpeakKeyboardBorder);
            }
            else if (sender.Equals(this.SpeakContentAddTimeConfirm))
            {
                // The timed entry reads the content text and the two time text boxes together.
                this.OtherProxy.SpeakInfo.AddSpeakContentTimeConfirm(SpeakContentStackPanel, SpeakAddTimeContentTextBox, SpeakAddTimeTextBox, SpeakAddSecondTextBox);
            }
            else if (sender.Equals(this.SpeakContentAddTimeCancel))
            {
                // Both cancel buttons use the same AddContentCancel call.
                this.OtherProxy.SpeakInfo.AddContentCancel(SpeakContentStackPanel);
            }
            else if (sender.Equals(this.SpeakContentAddKeyboardConfirm))
            {
                this.OtherProxy.SpeakInfo.AddContentKeyBoardConfirm(SpeakContentStackPanel, SpeakAddKeyboardContentTextBox, SpeakAddKeyboardTextBox);
            }
            else if (sender.Equals(this.SpeakContentAddKeyboardCancel))
            {
                this.OtherProxy.SpeakInfo.AddContentCancel(SpeakContentStackPanel);
            }
            else if (sender.Equals(this.SpeakContentFirstPageButton))
            {
                // Content paging uses its own panel, page text and jump box, separate from the
                // record paging.
                this.OtherProxy.SpeakInfo.ContentFirstPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakContentPreviousPageButton))
            {
                this.OtherProxy.SpeakInfo.ContentPreviousPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakContentNextPageButton))
            {
                this.OtherProxy.SpeakInfo.ContentNextPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakContentLastPageButton))
            {
                this.OtherProxy.SpeakInfo.ContentLastPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(this.SpeakContentJumpPageButton))
            {
                this.OtherProxy.SpeakInfo.ContentJumpPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
        }

        /// <summary>
        /// 发送内容设置复选框事件
        /// </summary>
        private void SpeakContetRandSuf_Click(object sender, RoutedEventArgs e)
        {
            // The single random-suffix option has one handler, so this does not check the sender.
            ViewBLL.MainViewBLL.SpeakContentRandSufChanged(this, settings);
        }
        #endregion

    }
}
