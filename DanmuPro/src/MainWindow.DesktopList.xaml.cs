/*
 * Drives three areas of the main window: the template market detail view (labels, download
 * history, GIF preview, download and local caching), the tab strips holding the desktop, OBS and
 * full danmu lists, and login plus VIP package state. Market views pass the shown template through
 * control Tag properties, with the detail panel's Tag holding the current template id and
 * PreviewGrid's Tag its detail info. List tabs are built from the shared settings object and get
 * their content lazily on first selection. Login, cookie and purchase callbacks all end in
 * UpdateVipInfo, which sets CurrentPackage and redraws the VIP areas.
 */
#region

using Lanlerix.Monitor;
using CalabashTools;
using Calabash.Cef;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Log;
using DanmuPro.Model;
using static DanmuPro.Model.TycoonSettingModel;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using DanmuPro.Vip;
using Newtonsoft.Json;
using ReportProcess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Linq;
using System.Speech.Synthesis;
using CefSharp;

#endregion

namespace DanmuPro
{
	/// <summary>
	///   MainWindow.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindow
	{
        /// <summary>
        /// 刷新模版标签记录列表
        /// </summary>
        /// <param name="detail"></param>
        private void RefreshTemplateLabels(Market.TemplateDetailInfo detail)
        {
            // Clears first so a null detail leaves an empty panel instead of stale labels.
            TemplateLabelsPanel.Children.Clear();
            if (detail == null) return;
            // Splits on both the ASCII comma and the full-width comma. Empty entries are kept, so
            // "a,,b" yields an empty middle label.
            foreach (var label in detail.labels.Split(',', '，'))
            {
                // Text and border share one colour, looked up per label through
                // MarketProxy.GetForegroundByLabel.
                TextBlock tf = new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    Foreground = new SolidColorBrush(ColorUtils.Convert(MarketProxy.GetForegroundByLabel(label))),
                    Text = label,
                    FontSize = 12,
                    FontWeight = FontWeights.Normal,
                    Margin = new Thickness(5, 0, 5, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                };
                Border border= new Border()
                {
                    BorderBrush = new SolidColorBrush(ColorUtils.Convert(MarketProxy.GetForegroundByLabel(label))),
                    BorderThickness = new Thickness(1),
                    Margin = new Thickness(0, 0, 5, 0)
                };
                border.Child = tf;
                TemplateLabelsPanel.Children.Add(border);
            }
        }
        /// <summary>
        /// 刷新模版下载记录列表
        /// </summary>
        /// <param name="detail"></param>
        private void RefreshTemplateDownloadHistory(Market.TemplateDetailInfo detail)
        {
            // Clears before the null check so switching to a template with no detail does not
            // leave the previous history on screen.
            DownloadHistoryPanel.Children.Clear();
            if (detail == null) return;
            foreach (var history in detail.history)
            {
                // Each row is one Grid with two children in the same cell: a wrap panel (user name
                // plus fixed text) on the left and a right-aligned time.
                Grid grid = new Grid()
                {
                    Margin = new Thickness(0, 0, 0, 10),
                };
                WrapPanel wrapPanel = new WrapPanel()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                };
                TextBlock tf = new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = history.user,
                    Foreground = new SolidColorBrush(Color.FromArgb(0xFF,0x41, 0xA6, 0xFF)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    Margin = new Thickness(0, 0, 5, 0),
                };
                wrapPanel.Children.Add(tf);
                TextBlock userHistoryTextBlock = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = "下载此模版",
                    Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x66, 0x66, 0x62)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    Margin = new Thickness(0, 0, 5, 0),
                };
                wrapPanel.Children.Add(userHistoryTextBlock);
                grid.Children.Add(wrapPanel);
                // Reuses the tf variable for the timestamp block. The first block is already in
                // wrapPanel, so this does not affect it.
                tf = new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = DateTimeBLL.Format2DateFull(history.secondstamp),
                    Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xB9, 0xB9, 0xB9)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    HorizontalAlignment = HorizontalAlignment.Right,
                };
                grid.Children.Add(tf);
                DownloadHistoryPanel.Children.Add(grid);
            }
        }
        /// <summary>
        /// 模版市场主面板切换
        /// </summary>
        /// <param name="mainPanel"></param>
        private void TogglePanel(bool mainPanel)
        {
            // Exactly one of the two panels is visible: true shows the market overview, false
            // shows the single template detail.
            AllMarketMaterialStackPanel.Visibility = mainPanel ? Visibility.Visible : Visibility.Collapsed;
            MarketMaterialInfoStackPanel.Visibility = mainPanel ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Completion callback handed to MarketProxy.DownloadTemplateAsync. The archive is unzipped
        /// into &lt;cache&gt;/DanmuPro/Templete/&lt;mid&gt; before UpdateLocalCache records that
        /// directory, so the stored path points at extracted files.
        /// </summary>
        private void TemplateDownloadCompleted(string mid, string path)
        {
            if (_logger != null) _logger.LogMarketInfo($"模板{mid}已下载，路径：{path}", _typeFullName, MethodBase.GetCurrentMethod().Name);
            string dir = Path.Combine(DirectoryBLL.GetLanlerixCachePath(), "DanmuPro", "Templete", mid);
            FileIO.UnZip(path, dir, false);
            // Cache record first, then UI flags, so the refreshed views see the template as local.
            UpdateLocalCache(mid, dir);
            RefreshTemplateDownloaded(mid);
            RefreshMarketBlockDownloadFlag(mid);
        }
        /// <summary>
        /// Adds an empty cache entry for an unseen id, then overwrites id, name, path and owner on
        /// every download. A re-download therefore reassigns the entry to the current user.
        /// </summary>
        private void UpdateLocalCache(string mid, string dir)
        {
            // Detail info is fetched by id here and its name is used below without a null check.
            var info = MarketProxy.GetTemplateDetailInfo(mid);
            if (!MarketProxy.LocalTemplate.Templates.ContainsKey(mid))
            {
                MarketProxy.LocalTemplate.Templates.Add(mid, new Market.Cache.LocalTemplate.TemplateInfo());
            }
            var tem = MarketProxy.LocalTemplate.Templates[mid];
            tem.template_info.mid = mid;
            tem.template_info.name = info.name;
            tem.template_info.path = dir;
            var userId = MarketProxy.LoginProxy.LoginUserInfo.UserId;
            tem.permissions.owner = userId;
            // Anonymous users get the "public" limit and signed-in users "private".
            tem.permissions.limit = MarketProxy.LoginProxy.LoginUserInfo.Anonymous? "public" : "private";
            // Takes the current user off this template's blacklist so a fresh download is not
            // blocked for them.
            if (tem.permissions.blacklist.Contains(userId)) tem.permissions.blacklist.Remove(userId);
            // Runs after all edits so the whole updated entry is handed to Localize at once.
            MarketProxy.LocalTemplate.Localize();
        }
        private void RefreshTemplateDownloaded(string mid)
        {
            // Work is queued on the dispatcher, so this may be called from the download callback's
            // thread without touching controls off the UI thread.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // A null Tag means no template detail has been shown yet, so neither the buttons
                // nor the block flag are updated.
                if (MarketMaterialInfoStackPanel.Tag == null)
                    return;
                string currentMid = MarketMaterialInfoStackPanel.Tag.ToString();
                // Passes true only when the finished download is the template currently open in
                // the detail view.
                RefreshTemplateButtonStatus(currentMid.Equals(mid));
                // _templateControlMapping maps template ids to market blocks. Ids with no block
                // are skipped.
                if (_templateControlMapping.ContainsKey(mid))
                {
                    _templateControlMapping[mid].DownloadedFlag.Visibility = Visibility.Visible;
                }
            }));
        }

        /// <summary>
        ///     默认首页虚拟主播Tab切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example while items are being
            // rebuilt, so the refresh is skipped.
            var index = MainTabControl.SelectedIndex;
            if (-1 == index) return;
            RefreshMarketByTabChanged(index);
        }
        #region 预览及下载模版
        private void OnBackButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover turns arrow and label blue (#41A6FF); leaving restores grey (#595959).
            BackArrowTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x41, 0xa6, 0xff));
            BackLabelTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x41, 0xa6, 0xff));
        }
        private void OnBackButton_MouseLeave(object sender, MouseEventArgs e)
        {
            BackArrowTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x59, 0x59, 0x59));
            BackLabelTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x59, 0x59, 0x59));
        }
        private void OnBackButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TogglePanel(true);
        }
        private void OnPreviewButton_Click(object sender, RoutedEventArgs e)
        {
            // PreviewGrid.Tag carries the TemplateDetailInfo of the open template. Without it
            // there is nothing to preview.
            if (PreviewGrid.Tag == null) return;
            var info = PreviewGrid.Tag as Market.TemplateDetailInfo;
            if (_logger != null) _logger.LogMarketInfo($"正在播放 [{info.name}] 的预览图", _typeFullName, MethodBase.GetCurrentMethod().Name);
            // Hides the static image and the play button, then restarts the GIF from frame 0 so
            // each click plays from the start.
            TemplatePreviewImage.Visibility = Visibility.Collapsed;
            TemplatePreviewButton.Visibility = Visibility.Collapsed;
            TemplatePreviewGIF.GotoFrame(0);
            TemplatePreviewGIF.StartAnimate();
        }
        private void OnTemplateDownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // Both Tags must be set: PreviewGrid's marks a loaded detail, and the info panel's
            // supplies the template id.
            if (PreviewGrid.Tag == null) return;
            if (MarketMaterialInfoStackPanel.Tag == null) return;
            string mid = MarketMaterialInfoStackPanel.Tag.ToString();
            
            // Completion goes to TemplateDownloadCompleted, which unzips, caches and refreshes the
            // UI.
            MarketProxy.DownloadTemplateAsync(mid, TemplateDownloadCompleted);
        }
        /// <summary>
        ///     子导航按钮点击
        /// </summary>
        /// <param name="sender">Button</param>
        private void SubNavButton_Selected(Button sender, MouseButtonEventArgs e)
        {
            if (_logger != null) _logger.LogMarketInfo($"按钮{sender.Content}被点击", _typeFullName, MethodBase.GetCurrentMethod().Name);
            // The sender's parent is cast with as, so a button outside a WrapPanel passes null as
            // the panel.
            ResetSubNavegationSelectedStyle(sender.Parent as WrapPanel, sender);
        }
        private void RetryTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void RetryTextBlock_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void RetryTextBlock_MouseLeave(object sender, MouseEventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// 幻动片
        /// </summary>
        private void InitScanPicControl()
        {
            // With no ad model the control is not filled and no click handler is attached.
            if (_advModel == null) return;
            ScanPicControl.RefreshControl(_advModel);
            // Adds a handler on each call, so clicks reach DisplayTemplateDetailByAdvMoive once
            // per successful call.
            ScanPicControl.OnImageClick += DisplayTemplateDetailByAdvMoive;
        }
        private void DisplayTemplateDetailByAdvMoive(string mid)
        {
            if (_logger != null) _logger.LogMarketInfo($"从幻动片跳转到 [{mid}]模板详情", _typeFullName, MethodBase.GetCurrentMethod().Name);
            // Passes a null sender, so TemplateSelected works from the id alone.
            TemplateSelected(null, mid);
        }

        /// <summary>
        /// 获取tabItem
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="itemGuid"></param>
        /// <param name="itemType"></param>
        /// <returns></returns>
        private TabItem GetNewTabItem(string itemName, string itemGuid, int itemType)
        {
            // The list's Guid is stored in Tag. Remove logic later uses it to find the matching
            // summary control.
            var item = new TabItem
            {
                Header = itemName,

                Margin = new Thickness(0),

                Tag = itemGuid
            };

            // Desktop style is the default. itemType 1 and any value outside 1–4 keep it, 2
            // selects the OBS style, 3 the full-list style, 4 listTabItemStyle_Tab.
            Style style = this.FindResource("DeskdalneLorListTabItemStyle") as Style;

            if (itemType == 1)
            {
                style = this.FindResource("DeskdalneLorListTabItemStyle") as Style;
            }
            else if (itemType == 2)
            {
                style = this.FindResource("OBSDanmuListTabItemStyle") as Style;
            }
            else if (itemType == 3)
            {
                style = this.FindResource("FullDanmuListTabItemStyle") as Style;
            }
            else if (itemType == 4)
            {
                style = this.FindResource("listTabItemStyle_Tab") as Style;
            }

            item.Style = style;

            item.BorderBrush = null;

            item.Foreground = Brushes.Black;
            item.FontSize = 12;
            item.BorderThickness = new Thickness(0);
            item.IsHitTestVisible = true;
            item.Background = null;
            item.Cursor = Cursors.Hand;
            // Every generated tab has a fixed 80×30 size whatever its header length.
            item.Width = 80;
            item.Height = 30;
            item.HorizontalAlignment = HorizontalAlignment.Left;
            item.Padding = new Thickness(0);
            item.HorizontalContentAlignment = HorizontalAlignment.Left;

            return item;
        }

        /// <summary>
        /// Empties the desktop tab strip down to its fixed tabs and its summary panel, then rebinds
        /// the overview, tycoon and list content in that order.
        /// </summary>
        internal void RefreshDesktopList()
        {
            // Walks backwards so removing an item does not shift the items not yet visited.
            for (int i = DeskdalneLorListTab.Items.Count - 1; i >= 0; i--)
            {
                var tabItem = DeskdalneLorListTab.Items[i] as TabItem;
                if (tabItem == null)
                {
                    // A non-TabItem entry ends the whole method. The summary panel is then not
                    // cleared and nothing is rebound.
                    return;
                }
                // Only the overview tab and the "+" tab survive. Every other tab, including the
                // tycoon tab, is removed here.
                if (tabItem.Header.Equals("列表总览") || tabItem.Header.Equals("+"))
                {
                    continue;
                }
                DeskdalneLorListTab.Items.Remove(tabItem);
            }

            SummaryPanel.Children.Clear();

            BindDesktopOverviewInfo();

            InitTycoonListInfo();

            InitDesktopListInfo();
        }

        /// <summary>
        /// Same rebuild as RefreshDesktopList for the OBS strip, without a tycoon step.
        /// </summary>
        internal void RefreshOBSList()
        {
            for (int i = OBSDanmuListTab.Items.Count - 1; i >= 0; i--)
            {
                var tabItem = OBSDanmuListTab.Items[i] as TabItem;
                if (tabItem == null)
                {
                    return;
                }
                if (tabItem.Header.Equals("列表总览") || tabItem.Header.Equals("+"))
                {
                    continue;
                }
                OBSDanmuListTab.Items.Remove(tabItem);
            }

            OBSSummaryPanel.Children.Clear();

            BindOBSOverviewInfo();

            InitOBSListInfo();
        }

        /// <summary>
        /// Same rebuild for the full danmu list strip and its summary panel.
        /// </summary>
        internal void RefreshFullList()
        {
            for (int i = FullDanmuListTab.Items.Count - 1; i >= 0; i--)
            {
                var tabItem = FullDanmuListTab.Items[i] as TabItem;
                if (tabItem == null)
                {
                    return;
                }
                if (tabItem.Header.Equals("列表总览") || tabItem.Header.Equals("+"))
                {
                    continue;
                }
                FullDanmuListTab.Items.Remove(tabItem);
            }

            FullSummaryPanel.Children.Clear();

            BindFullOverviewInfo();

            InitFullListInfo();
        }
        /// <summary>
        /// Called lazily from the selection handler. If the tycoon settings are missing, Content
        /// stays null and the next selection tries again.
        /// </summary>
        private void LoadTycoonUserControl(TabItem tabItem)
        {
            if (settings == null || settings.tycoonSetting == null || settings.tycoonSetting.tycoonSetting == null)
            {
                return;
            }

            TycoonSetting tycoonSetting = settings.tycoonSetting.tycoonSetting;

            TycoonTabItem opControl = new TycoonTabItem(tycoonSetting.Name, tycoonSetting.Guid,platformConf);

            // Style events are wired before func-info events. Both bind the control to
            // tycoonDanmuHandler.
            DesktopTabItemViewBLL.InitTycoonTabItemControlStyleEvent(opControl, tycoonDanmuHandler);

            DesktopTabItemViewBLL.InitTycoonTabItemControlFuncInfoEvent(opControl, tycoonDanmuHandler);

            tabItem.Content = opControl;
        }
        public void DeskdalneLorListRemoveTabItem(string tabName)
        {
            // A count of 2 means only the fixed tabs remain, so there is nothing removable.
            int count = DeskdalneLorListTab.Items.Count;
            if (settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null
                || count == 2)
            {
                return;
            }

            // Defaults to true, so a name absent from settings is treated as running. When the
            // last match wins, a duplicate name takes the last entry's flag.
            bool isStart = true;
            for (int j = 0; j < settings.desktopSetting.desktopListSetting.list.Count; j++)
            {
                if (settings.desktopSetting.desktopListSetting.list[j].Name == tabName)
                {
                    isStart = settings.desktopSetting.desktopListSetting.list[j].IsStarting;
                }
            }

            // While lists are running (isStop false), a started list must be stopped from the
            // overview before its tab can be deleted.
            if (!isStop && isStart)
            {
                DialogBLL.Warning("列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告", true);
                return;
            }

            if (string.IsNullOrWhiteSpace(tabName))
            {
                return;
            }

            // Settings are changed first. If the item is not there, the UI is left untouched.
            if (!settings.RemoveDesktopListItem(tabName))
            {
                return;
            }

            var items = DeskdalneLorListTab.Items;

            var tabItemGuid = string.Empty;
            for (int i = 0; i < items.Count; i++)
            {
                var tabItem = items[i] as TabItem;
                if (tabItem != null && ((string)tabItem.Header).Equals(tabName))
                {
                    DeskdalneLorListTab.Items.Remove(tabItem);
                    // Re-shows the "+" tab, which the selection handler hides once there are 10 or
                    // more items.
                    DeskdalneLorListAddTabItem.Visibility = Visibility.Visible;
                    // The removed tab's Guid links it to its summary control in SummaryPanel.
                    tabItemGuid = tabItem.Tag as string;
                    break;
                }
            }

            // If no tab matched, tabItemGuid stays empty and normally no summary control matches
            // either.
            for (int i = 0; i < SummaryPanel.Children.Count; i++)
            {
                var summaryControl = SummaryPanel.Children[i] as DesktopSummaryControl;
                if (summaryControl != null && summaryControl.guid.Equals(tabItemGuid))
                {
                    SummaryPanel.Children.Remove(summaryControl);
                    break;
                }
            }

            if (!isStop)
            {
                // Only a running handler holds live list models, so removal is skipped while
                // stopped.
                deskdalneLorListHandler.RemoveDanmuModel(tabName);
            }

            MainViewBLL.CountListNumber(this, settings);
        }

        /// <summary>
        /// Adds a new desktop list: a settings entry, a tab inserted just before "+", a summary
        /// card, and a live model when lists are running.
        /// </summary>
        public void DeskdalneLorListAddNewTabItem()
        {
            var items = DeskdalneLorListTab.Items;
            var itemCount = items.Count;
            string desktopName = string.Empty;
            // The fixed tabs are "列表总览", the tycoon tab and "+". With only those present, this is
            // the first list.
            if (itemCount == 3) //列表总览 土豪 +
            {
                desktopName = CalabashTools.Encrypt.TEXT("列表1");
            }
            else
            {
                int lastListNumber;
                // Reads the tab just before "+", i.e. the newest list, and drops its first two
                // characters. A header of "列表3" parses to 3, giving "列表4". If parsing fails,
                // desktopName stays empty and AddDesktopListItem decides.
                if (int.TryParse((((TabItem)items[itemCount - 2]).Header as string).Substring(2), out lastListNumber))
                {
                    desktopName = CalabashTools.Encrypt.TEXT("列表") + (lastListNumber + 1);
                }
            }

            // The new entry is read back as the last element of the settings list, so
            // AddDesktopListItem must append on success.
            if (!settings.AddDesktopListItem(desktopName))
            {
                return;
            }

            int count = settings.desktopSetting.desktopListSetting.list.Count;
            var item = settings.desktopSetting.desktopListSetting.list[count - 1];

            TabItem tabItem = GetNewTabItem(item.Name, item.Guid, 1);
            TabItemControl control = new TabItemControl(item.Name, item.Guid,platformConf);
            tabItem.Content = control;
            // Inserting at itemCount - 1 places the tab directly before "+".
            items.Insert(itemCount - 1, tabItem);
            // This index is the "+" tab. The selection handler then steps back one, which lands on
            // the new tab and loads nothing further because its Content is already set.
            DeskdalneLorListTab.SelectedIndex = items.Count - 1;

            if (!isStop)
            {
                deskdalneLorListHandler.AddNewDanmuModel(item);
            }

            DesktopTabItemViewBLL.InitDesktopTabItemControlStyleEvent(control, deskdalneLorListHandler);

            DesktopTabItemViewBLL.InitDesktopTabItemControlFuncInfoEvent(control, deskdalneLorListHandler);

            DesktopSummaryControl summaryControl = new DesktopSummaryControl(item, item.Guid);

            // Deletion is confirmed by dialog before MainViewBLL.desktopSummaryDelete runs.
            summaryControl.DeleteButton.Click += (o, e) =>
            {
                DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", dr =>
                {
                    MainViewBLL.desktopSummaryDelete(this, settings, summaryControl);
                });
            };

            SummaryPanel.Children.Add(summaryControl);

            // StartListCount and SelfStartListCount are passed along so the summary buttons can
            // use them.
            DesktopSummaryViewBLL.InitDesktopSummaryButtonEvent(summaryControl, item, deskdalneLorListHandler,
                StartListCount, SelfStartListCount, settings);

            DesktopSummaryViewBLL.InitDesktopSummaryImportButton(summaryControl, DeskdalneLorListTab);

            MainViewBLL.ChangeAddStartButtonStyle(summaryControl, settings);

            MainViewBLL.CountListNumber(this, settings);
        }

        private void DeskdalneLorListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can fire during XAML loading before the field is set, hence the null
            // check.
            if (DeskdalneLorListTab != null)
            {
                int totalCount = DeskdalneLorListTab.Items.Count;
                // The last item is the "+" tab, which is never left selected. Selection moves to
                // the tab before it.
                if (DeskdalneLorListTab.SelectedIndex == totalCount - 1)
                {
                    DeskdalneLorListTab.SelectedIndex--;
                }

                // At 10 or more items, counting the fixed tabs, the "+" tab is hidden so no more
                // lists can be added.
                if (totalCount >= 10)
                {
                    DeskdalneLorListAddTabItem.Visibility = Visibility.Collapsed;
                }
                else
                {
                    DeskdalneLorListAddTabItem.Visibility = Visibility.Visible;
                }

                var item = DeskdalneLorListTab.SelectedItem as TabItem;
                // Content is built only on first selection. Tabs created by
                // DeskdalneLorListAddNewTabItem already have it.
                if (item != null && item.Content == null)
                {
                    // The header is compared against the value returned by Encrypt.TEXT for "土豪"
                    // to choose the tycoon control over a list control.
                    if (item.Header.Equals(CalabashTools.Encrypt.TEXT("土豪")))
                    {
                        LoadTycoonUserControl(item);
                    }
                    else
                    {
                        LoadDesktopUserControl(item);
                    }
                }

                if (item != null && DesktopTotalStackPanel != null)
                {
                    // The totals panel is shown only on the overview tab.
                    DesktopTotalStackPanel.Visibility = item.Header.Equals(CalabashTools.Encrypt.TEXT("列表总览")) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
        private void LoadDesktopUserControl(TabItem tabItem)
        {
            if (settings == null || settings.desktopSetting == null ||
                settings.desktopSetting.desktopListSetting == null)
            {
                return;
            }
            for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                var item = settings.desktopSetting.desktopListSetting.list[i];
                // Settings entry and tab are matched by name, and the first match wins. With no
                // match Content stays null, but the success log below is still written.
                if (item.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    //加载单个Tab的UserControl控件
                    TabItemControl control = new TabItemControl(item.Name, item.Guid,platformConf);
                    DesktopTabItemViewBLL.InitDesktopTabItemControlStyleEvent(control, deskdalneLorListHandler);
                    DesktopTabItemViewBLL.InitDesktopTabItemControlFuncInfoEvent(control, deskdalneLorListHandler);

                    tabItem.Content = control;
                    break;
                }
            }
            if (_logger != null) _logger.LogTableInfo($"桌面列表控件加载成功 {tabItem.Header}", _typeFullName, MethodBase.GetCurrentMethod().Name);
        }
        private void MainReadSpeakTabItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                // Swallows Tab on this tab item so the key does not move focus.
                e.Handled = true;
                return;
            }
        }

        private void MainReadSpeakTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Tunnelling mouse-down runs before the tab reacts. The event is not marked handled,
            // so the tab is still selected after the login window opens.
            if (LoginProxy.IsLogin)
                return;
            LanlerixLogin();
        }

        private void LanlerixLogin()
        {
            BelraNoLogin();
        }

        private void OnLoginFilterCompleted(object sender, EventArgs args)
        {
            // The sender carries the login code as a string. A missing or empty code ends the
            // flow.
            var code = sender as string;
            if (string.IsNullOrEmpty(code))
                return;

            Console.WriteLine(code);
            // Hides the browser before WebLogin2 and closes it afterwards, so the login call runs
            // with the browser out of view.
            WindowExtention.Refresh(
                this,
                () => browser.Hide()
            );
            WebLogin2(code);
            WindowExtention.Refresh(
                this,
                () => browser.Close()
            );
        }

        private void OnCookieChanged(Dictionary<string, Cookie> cookies)
        {
            // Cookies are ignored unless the user is logged in.
            if (cookies == null || !LoginProxy.IsLogin)
                return;

            foreach (var pair in cookies)
            {
                // Commas are replaced with %2C before building the System.Net.Cookie, whose value
                // rules do not accept a bare comma.
                var cookie = new System.Net.Cookie(pair.Value.Name,
                    pair.Value.Value.Replace(",", "%2C"),
                    pair.Value.Path,
                    pair.Value.Domain);

                authorityService.AddCookie(cookie);
            }

            // Same post-login sequence as OnLoginNewWindowClosed: VIP state, keep-alive, then a
            // report with package type 0 when there is no package.
            UpdateVipInfo();
            KeepUserAlive();
            ReportMessage.GetInstance().SendDanmu(room.PlatformId, room.RoomName, CurrentPackage == null ? 0 : CurrentPackage.PackageType);
        }

        /// <summary>
        /// Null whenever the user holds no unexpired TTS package. Otherwise PackageType is 2 for a
        /// TTS2 package and 1 for any other.
        /// </summary>
        public DanmuPro.Vip.Authority CurrentPackage { get; private set; }
        private void BelraNoLogin()
        {
            // Allows only one login window at a time. The flag is cleared in the window's Closed
            // handler.
            if (isLoginWindowOpen)
            {
                return;
            }

            loginNewWindow = new LoginNewWindow(LoginProxy);
            isLoginWindowOpen = true;
            loginNewWindow.Closed += OnLoginNewWindowClosed;
            loginNewWindow.Show();
        }

        private void OnLoginNewWindowClosed(object sender, EventArgs e)
        {
            isLoginWindowOpen = false;
            // Closing the window without logging in skips all refresh steps.
            if (!LoginProxy.IsLogin) return;
            RefreshLoginNameAsync();
            UpdateVipInfo();
            KeepUserAlive();
            ReportMessage.GetInstance().SendDanmu(room.PlatformId, room.RoomName, CurrentPackage == null ? 0 : CurrentPackage.PackageType);
        }

        private void UpdateVipInfo()
        {
            ReportMessage.GetInstance().SetDormelorId(LoginProxy.LoginUserInfo.UserId);
            var packages = authorityService.GetAuthorities(LoginProxy.LoginUserInfo.UserId);
            // No packages at all is treated as an invalid session: the user is logged out and
            // shown the default "401" expired message.
            if (packages == null || packages.Count == 0)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                DanmuPro.Log.Logger.Instance().LogDialogInfo($"向服务器未返回权限信息，客户端账号退出登录", "MainWindow", "UpdateVipInfo");
                LoginInvalidTip();  
                return;
            }
            // Only packages whose Id contains "TTS" count toward VIP state. Holding only other
            // packages clears CurrentPackage without logging out.
            var tts = packages.Where(x => x.Id.Contains("TTS")).ToList();

            if (tts == null || tts.Count == 0)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                return;
            }

            bool validateVip = true;
            foreach (var item in tts)
            {
                // Stays true only if every TTS package has already expired. One unexpired package
                // makes it false.
                validateVip = validateVip && (item.ExpiredDate - System.DateTime.Now).TotalSeconds < 0;
            }

            if (validateVip)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                return;
            }

            // tts2 is the first Id containing "TTS" and tts1 the first containing "TTS2". An
            // unexpired tts1 wins; otherwise tts2 is used. With "TTS" valid and "TTS2" expired, in
            // that order, the result is "TTS" with PackageType 1.
            var tts2 = tts.Where(x => x.Id.Contains("TTS")).FirstOrDefault();
            var tts1 = tts.Where(x => x.Id.Contains("TTS2")).FirstOrDefault();

            var validatePackage = tts1 != null && (tts1.ExpiredDate - System.DateTime.Now).TotalSeconds > 0 ?
               tts1 : tts2;
            CurrentPackage = validatePackage;
            CurrentPackage.PackageType = (validatePackage.Id.Contains("TTS2")) ? 2 : 1;
            UpdateAllVipInfo();
        }

        private void UpdateAllVipInfo()
        {
            // Redraws the reading, speaking and sign-in VIP areas from CurrentPackage.
            UpdateReadVipInfo();
            UpdateSpeakVipInfo();
            UpdateSignInVipInfo();
        }

        private void BuyReadVipTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var goods = new VipGoodsDialog();
            goods.OnBuyGoods += OnBuyGoods;
            // After a successful payment, authorities are refetched before UpdateVipInfo reads
            // them.
            goods.OnPaySuccess += (oo, ee) =>
            {
                authorityService.RefreshAuthority();
                UpdateVipInfo();
            };
            goods.ShowDialog();
        }

        private void OnBuyGoods(string productId)
        {
            // When a CEF window is already open, TopmostPlatformLogin is called instead and no
            // second browser is created.
            if (isOpenCef)
            {
                TopmostPlatformLogin();
                return;
            }
            // The product id goes in the query string, and agentId is always the literal text
            // "null".
            var url = DanmuConfig.BUSINESS_STORE + string.Format("?productId={0}&agentId=null", productId);
            var handler = new ChargeRequestHandler();
            handler.OnFilterCompleted += OnChargeFilterCompleted;

            var loadHandler = new ChargeLoadHandler();
            browser = new CefBrowser()
                .LifeSpanFlag(true)
                .Retitle(CalabashTools.Encrypt.TEXT("购买VIP"))
                .Rewidth(960)
                .Reheight(600)
                .SetRequestHandler(handler)
                .SetLoadHandler(loadHandler);
            browser.URL(url, false);
            // isOpenCef is set before Show and cleared only by the Closed handler, so the guard
            // above holds for the window's whole life.
            isOpenCef = true;
            browser.Closed += (o1, e1) =>
            {
                isOpenCef = false;
            };
            browser.Show();
        }

        private void OnChargeFilterCompleted(object sender, EventArgs args)
        {
            // The request handler reports status through sender. "401" logs the user out without
            // closing the store browser or refreshing authorities.
            if ((sender as string) == "401")
            {
                DanmuPro.Log.Logger.Instance().LogDialogInfo($"购买商品返回401，客户端账号退出登录", "MainWindow", "OnChargeFilterCompleted");
                LoginInvalidTip();
                return;
            }

            WindowExtention.Refresh(
               this,
               () => browser.Close()
           );
            // Authorities are refreshed before UpdateVipInfo so the new purchase is seen.
            authorityService.RefreshAuthority();
            UpdateVipInfo();
        }

        #region base
        private void LoginInvalidTip(string statusCode= "401")
        {
            // Logs out first, then shows the tip through WindowExtention.Refresh. The default
            // "401" gives the expired message, "600" the signed-in-elsewhere message, and any
            // other code a generic invalid-account message. Every call in this document uses the
            // default.
            OnLoginOut();
            WindowExtention.Refresh(
              this,
              ()=>
              {
                  string tipStr = "您的账号信息失效，请退出当前账号重新登录";
                  if (statusCode == "401")
                  {
                      tipStr = "您的账号已过期，请重新登录";
                  }
                  if (statusCode == "600")
                  {
                      tipStr = "您的账号于另一台设备登录，此设备已下线，若非您本人操作，请及时修改密码";
                  }
                  DialogBLL.Tip(tipStr);
              }
            );
        }
        #endregion
    }
}
