/*
 * Runs two parts of the main window: the template market detail view and the desktop danmaku list
 * tabs, plus web login and VIP purchase in an embedded browser. A market download goes through
 * MarketProxy.DownloadTemplateAsync. Its callback unzips the archive into the cache, records the
 * template in the local cache, then refreshes the detail button and the list's downloaded flag.
 * List tabs are created empty, and each tab's control is built the first time that tab is
 * selected. Login and purchase share the `browser` field and the `isOpenCef` flag. Cookies that
 * arrive after login feed the authority service, which drives the VIP state and a background
 * keep-alive loop started once.
 */
using Calabash.Cef;
using Calabash.Dialog;
using CalabashTools;
using CalabashTools.Login;
using CefSharp;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Market;
using DanmuPro.Model;
using static DanmuPro.Model.DesktopSettingModel;
using static DanmuPro.Model.TycoonSettingModel;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using DanmuPro.Vip;
using ReportProcess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 行情
        /// <summary>
        /// Rebuilds the label chips for a template. The panel is cleared first, so a null detail
        /// leaves it empty instead of showing the previous template's labels.
        /// </summary>
        private void RefreshTemplateLabels(DanmuPro.Market.TemplateDetailInfo detail)
        {
            TemplateLabelsPanel.Children.Clear();

            if (detail == null)
            {
                return;
            }

            // Labels are split on both the ASCII comma and the full-width comma, so "a,b，c" gives
            // three chips. Split keeps empty entries, so "a,,b" also gives three chips, the middle
            // one blank.
            string[] labels = detail.labels.Split(new char[] { ',', '，' });

            foreach (string label in labels)
            {
                var text = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Foreground = new SolidColorBrush(MarketProxy.GetForegroundByLabel(label).Convert()),
                    Text = label,
                    FontSize = 12,
                    FontWeight = FontWeights.Normal,
                    Margin = new Thickness(5, 0, 5, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center
                };

                // The same label-derived colour is used for the text and for its one-pixel border,
                // so each chip is drawn in a single colour.
                var border = new Border { BorderBrush = new SolidColorBrush(MarketProxy.GetForegroundByLabel(label).Convert()), BorderThickness = new Thickness(1), Margin = new Thickness(0, 0, 5, 0) };
                border.Child = text;

                TemplateLabelsPanel.Children.Add(border);
            }
        }

        /// <summary>
        /// Rebuilds the download history list, one row per entry in detail.history. It clears
        /// first, so rows from a previously shown template never remain.
        /// </summary>
        private void RefreshTemplateDownloadHistory(DanmuPro.Market.TemplateDetailInfo detail)
        {
            DownloadHistoryPanel.Children.Clear();

            if (detail == null)
            {
                return;
            }

            foreach (TemplateHistory his in detail.history)
            {
                // The grid has no column definitions, so the left WrapPanel and the right-aligned
                // time share one cell. The time is pushed to the right edge, and the bottom margin
                // of 10 separates rows.
                Grid grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                WrapPanel left = new WrapPanel { VerticalAlignment = VerticalAlignment.Center };
                TextBlock username = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = his.user,
                    Foreground = new SolidColorBrush(Color.FromArgb(255, 65, 166, 255)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    Margin = new Thickness(0, 0, 5, 0)
                };

                left.Children.Add(username);


                TextBlock usage = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = "下载此模版",
                    Foreground = new SolidColorBrush(Color.FromArgb(255, 102, 102, 98)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                left.Children.Add(usage);

                grid.Children.Add(left);

                // The time text comes from the entry's secondstamp, formatted by Format2DateFull.
                TextBlock right = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = his.secondstamp.Format2DateFull(),
                    Foreground = new SolidColorBrush(Color.FromArgb(255, 185, 185, 185)),
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    HorizontalAlignment = HorizontalAlignment.Right
                };

                grid.Children.Add(right);

                DownloadHistoryPanel.Children.Add(grid);
            }
        }

        /// <summary>
        /// Exactly one of the two panels is visible at a time: true shows the market list, false
        /// shows the template detail.
        /// </summary>
        private void TogglePanel(bool mainPanel)
        {
            AllMarketMaterialStackPanel.Visibility = mainPanel ? Visibility.Visible : Visibility.Collapsed;
            MarketMaterialInfoStackPanel.Visibility = mainPanel ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Completion callback handed to DownloadTemplateAsync, receiving the template id and the
        /// downloaded archive path. The steps run in order: unzip, then record the cache entry
        /// pointing at the unzipped folder, then refresh the detail view and the market block.
        /// </summary>
        private void TemplateDownloadCompleted(string mid, string path)
        {
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("模板{0}已下载，路径：{1}", mid, path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            }

            // The target folder is keyed by mid under the cache root, so each template gets its
            // own directory and a second download of the same mid lands in the same place.
            string dir = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Templete", mid);
            FileIO.UnZip(path, dir, false);

            UpdateLocalCache(mid, dir);

            RefreshTemplateDownloaded(mid);
            RefreshMarketBlockDownloadFlag(mid);
        }

        /// <summary>
        /// Creates or updates the local cache entry for mid, then calls Localize after every field
        /// has been set. An existing entry keeps its other data, and only the fields set here are
        /// overwritten.
        /// </summary>
        private void UpdateLocalCache(string mid, string dir)
        {
            DanmuPro.Market.TemplateDetailInfo info = MarketProxy.GetTemplateDetailInfo(mid);

            if (!MarketProxy.LocalTemplate.Templates.ContainsKey(mid))
            {
                MarketProxy.LocalTemplate.Templates.Add(mid, new DanmuPro.Market.Cache.LocalTemplate.TemplateInfo());
            }

            DanmuPro.Market.Cache.LocalTemplate.TemplateInfo template = MarketProxy.LocalTemplate.Templates[mid];
            template.template_info.mid = mid;
            template.template_info.name = info.name;
            template.template_info.path = dir;

            string user = MarketProxy.LoginProxy.LoginUserInfo.UserId;
            template.permissions.owner = user;
            // An anonymous login marks the template "public"; a named login marks it "private". In
            // both cases the owner is the current user id.
            template.permissions.limit = MarketProxy.LoginProxy.LoginUserInfo.Anonymous ? "public" : "private";

            // The downloading user is taken off the template's blacklist.
            if (template.permissions.blacklist.Contains(user))
            {
                template.permissions.blacklist.Remove(user);
            }

            MarketProxy.LocalTemplate.Localize();
        }

        /// <summary>
        /// The UI work is queued on the window's Dispatcher. MarketMaterialInfoStackPanel.Tag holds
        /// the mid of the template shown in the detail view, so the button is set to downloaded
        /// only when that template is the one just finished.
        /// </summary>
        private void RefreshTemplateDownloaded(string mid)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // When no detail has been shown yet, the method returns here, before the mapping
                // lookup below, so the list block's flag is not set in that case.
                if (MarketMaterialInfoStackPanel.Tag == null)
                {
                    return;
                }

                string currentMID = MarketMaterialInfoStackPanel.Tag.ToString();
                RefreshTemplateButtonStatus(currentMID.Equals(mid));

                // _templateControlMapping links a mid to its block in the market list. Only a
                // block already created gets its downloaded marker shown.
                if (_templateControlMapping.ContainsKey(mid))
                {
                    _templateControlMapping[mid].DownloadedFlag.Visibility = Visibility.Visible;
                }
            }));
        }

        private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 while nothing is selected. The market refresh is skipped then.
            int index = MainTabControl.SelectedIndex;

            if (-1 == index)
            {
                return;
            }

            RefreshMarketByTabChanged(index);
        }

        private void OnBackButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering turns both the arrow and the label blue; the leave handler below restores
            // the grey.
            BackArrowTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(255, 65, 166, 255));
            BackLabelTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(255, 65, 166, 255));
        }

        private void OnBackButton_MouseLeave(object sender, MouseEventArgs e)
        {
            BackArrowTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(255, 89, 89, 89));
            BackLabelTextBlock.Foreground = new SolidColorBrush(Color.FromArgb(255, 89, 89, 89));
        }

        private void OnBackButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TogglePanel(true);
        }

        /// <summary>
        /// PreviewGrid.Tag holds the TemplateDetailInfo of the shown template. Without it there is
        /// nothing to preview.
        /// </summary>
        private void OnPreviewButton_Click(object sender, RoutedEventArgs e)
        {
            if (PreviewGrid.Tag == null)
            {
                return;
            }

            DanmuPro.Market.TemplateDetailInfo detail = PreviewGrid.Tag as DanmuPro.Market.TemplateDetailInfo;

            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("正在播放 [{0}] 的预览图", detail.name), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            }

            // The static image and the play button are hidden so the animated preview shows in
            // their place. It is rewound to frame 0 so each click plays from the start.
            TemplatePreviewImage.Visibility = Visibility.Collapsed;
            TemplatePreviewButton.Visibility = Visibility.Collapsed;

            TemplatePreviewGIF.GotoFrame(0);
            TemplatePreviewGIF.StartAnimate();
        }

        /// <summary>
        /// Both Tags must be set: PreviewGrid.Tag shows that a detail is loaded, and
        /// MarketMaterialInfoStackPanel.Tag supplies the mid to download.
        /// </summary>
        private void OnTemplateDownloadButton_Click(object sender, RoutedEventArgs e)
        {
            if (PreviewGrid.Tag == null)
            {
                return;
            }

            if (MarketMaterialInfoStackPanel.Tag == null)
            {
                return;
            }

            string currentMID = MarketMaterialInfoStackPanel.Tag.ToString();
            // The download runs asynchronously, and TemplateDownloadCompleted is called with the
            // mid and the archive path when it finishes.
            MarketProxy.DownloadTemplateAsync(currentMID, TemplateDownloadCompleted);
        }

        private void SubNavButton_Selected(Button sender, MouseButtonEventArgs e)
        {
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("按钮{0}被点击", sender.Content), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            }

            // Restyles the buttons in the clicked button's parent WrapPanel, with sender passed as
            // the selected one.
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

        /// <summary>
        /// Fills the carousel from _advModel and routes image clicks to the template detail.
        /// Without _advModel, neither the control nor the click handler is set up.
        /// </summary>
        private void InitScanPicControl()
        {
            if (_advModel == null)
            {
                return;
            }

            ScanPicControl.RefreshControl(_advModel);
            ScanPicControl.OnImageClick += new ScanPicControl.ImageClick(DisplayTemplateDetailByAdvMoive);
        }

        /// <summary>
        /// Opens the template detail for the mid of the clicked carousel image, going through the
        /// same TemplateSelected path as a normal selection but with no sender.
        /// </summary>
        private void DisplayTemplateDetailByAdvMoive(string mid)
        {
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("从幻动片跳转到 [{0}]模板详情", mid), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            }

            TemplateSelected(null, mid);
        } 
        #endregion

        #region 桌面列表
        /// <summary>
        /// Creates an empty tab whose Tag carries the list guid, later used to match its summary
        /// control. itemType picks the style: 1 desktop list, 2 OBS list, 3 full list, 4 generic
        /// tab. Any other value keeps the desktop style assigned first.
        /// </summary>
        private TabItem GetNewTabItem(string itemName, string itemGuid, int itemType)
        {
            TabItem newTabItem = new TabItem()
            {
                Header = itemName,
                Margin = new System.Windows.Thickness(0)
                , Tag = itemGuid
            };
            Style headerStyle = FindResource("DeskdalneLorListTabItemStyle") as Style;
            if (itemType == 1)
            {
                headerStyle = FindResource("DeskdalneLorListTabItemStyle") as Style;
            }
            else if (itemType == 2)
            {
                headerStyle = FindResource("OBSDanmuListTabItemStyle") as Style;
            }
            else if (itemType == 3)
            {
                headerStyle = FindResource("FullDanmuListTabItemStyle") as Style;
            }
            else if (itemType == 4)
            {
                headerStyle = FindResource("listTabItemStyle_Tab") as Style;
            }
            newTabItem.Style = headerStyle;
            newTabItem.BorderBrush = null;
            newTabItem.Foreground = Brushes.Black;
            newTabItem.FontSize = 12;
            newTabItem.BorderThickness = new Thickness(0);
            newTabItem.IsHitTestVisible = true;
            newTabItem.Background = null;
            newTabItem.Cursor = System.Windows.Input.Cursors.Hand;
            // Every tab gets the same fixed 80 by 30 size, whichever style is chosen.
            newTabItem.Width = 80;
            newTabItem.Height = 30;
            newTabItem.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            newTabItem.Padding = new Thickness(0);
            newTabItem.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;

            return newTabItem;
        }

        /// <summary>
        /// Rebuilds the desktop list tabs from settings. It removes every tab except the overview
        /// and the "+" tab, clears the summaries, then binds the overview, the tycoon list and the
        /// desktop lists again.
        /// </summary>
        internal void RefreshDesktopList()
        {
            // The loop walks backwards, so removing an item never shifts an index that is still to
            // be visited.
            for (int i = DeskdalneLorListTab.Items.Count - 1; i >= 0; i--)
            {
                TabItem item = DeskdalneLorListTab.Items[i] as TabItem;
                // The first item that is not a TabItem ends the whole method, so the summary clear
                // and the rebuild below are skipped in that case.
                if (item == null)
                {
                    return;
                }
                if (!item.Header.Equals("列表总览") && !item.Header.Equals("+"))
                {
                    DeskdalneLorListTab.Items.Remove(item);
                }
            }
            SummaryPanel.Children.Clear();
            BindDesktopOverviewInfo();
            InitTycoonListInfo();
            InitDesktopListInfo();
        }

        /// <summary>
        /// Same rebuild as the desktop lists, for the OBS tabs: keep the overview and "+", clear
        /// the summaries, then bind again. There is no tycoon step here.
        /// </summary>
        internal void RefreshOBSList()
        {
            for (int i = OBSDanmuListTab.Items.Count - 1; i >= 0; i--)
            {
                TabItem item = OBSDanmuListTab.Items[i] as TabItem;
                if (item == null)
                {
                    return;
                }
                if (!item.Header.Equals("列表总览") && !item.Header.Equals("+"))
                {
                    OBSDanmuListTab.Items.Remove(item);
                }
            }
            OBSSummaryPanel.Children.Clear();
            BindOBSOverviewInfo();
            InitOBSListInfo();
        }

        /// <summary>
        /// Same rebuild for the full-screen danmaku tabs, again keeping only the overview and "+".
        /// </summary>
        internal void RefreshFullList()
        {
            for (int i = FullDanmuListTab.Items.Count - 1; i >= 0; i--)
            {
                TabItem item = FullDanmuListTab.Items[i] as TabItem;
                if (item == null)
                {
                    return;
                }
                if (!item.Header.Equals("列表总览") && !item.Header.Equals("+"))
                {
                    FullDanmuListTab.Items.Remove(item);
                }
            }
            FullSummaryPanel.Children.Clear();
            BindFullOverviewInfo();
            InitFullListInfo();
        }

        /// <summary>
        /// 加载土豪列表控件
        /// </summary>
        private void LoadTycoonUserControl(TabItem tabItem)
        {
            // All three setting levels must exist. Otherwise the tab's Content stays null, and the
            // selection handler will try again the next time the tab is chosen.
            if (settings == null || settings.tycoonSetting == null || settings.tycoonSetting.tycoonSetting == null)
            {
                return;
            }

            TycoonSetting showItem = settings.tycoonSetting.tycoonSetting;
            TycoonTabItem tabItemControl = new TycoonTabItem(showItem.Name, showItem.Guid, platformConf);
            // Style events are wired first, then the function events, both against the shared
            // tycoonDanmuHandler.
            DesktopTabItemViewBLL.InitTycoonTabItemControlStyleEvent(tabItemControl, tycoonDanmuHandler);
            DesktopTabItemViewBLL.InitTycoonTabItemControlFuncInfoEvent(tabItemControl, tycoonDanmuHandler);
            tabItem.Content = tabItemControl;
        }

        /// <summary>
        /// 删除指定标签
        /// </summary>
        public void DeskdalneLorListRemoveTabItem(string tabName)
        {
            // A count of 2 means only the fixed tabs remain, so there is nothing to delete.
            int tabCount = DeskdalneLorListTab.Items.Count;
            if (settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null || tabCount == 2)
            {
                return;
            }
            // The flag starts as true, so a name that is not found in settings is treated as a
            // started list. The loop does not break, so with duplicate names the last match
            // decides.
            bool isStartListTab = true;
            for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                if (settings.desktopSetting.desktopListSetting.list[i].Name == tabName)
                {
                    isStartListTab = settings.desktopSetting.desktopListSetting.list[i].IsStarting;
                }
            }
            // While lists are running (isStop false), a started list cannot be deleted; the user
            // is warned and nothing changes.
            if (!isStop & isStartListTab)
            {
                DialogBLL.Warning("列表窗口正在显示中，请先在列表总览中停用列表再删除标签页！", "警告", true);
                return;
            }
            if (string.IsNullOrWhiteSpace(tabName))
            {
                return;
            }
            // Settings are changed first. If that removal fails, the tabs, summaries and handler
            // are left untouched.
            if (!settings.RemoveDesktopListItem(tabName))
            {
                return;
            }

            ItemCollection tabItems = DeskdalneLorListTab.Items;
            string removedTabGuid = string.Empty;
            //获取tabitem与summary项,判断是否一致
            for (int i = 0; i < tabItems.Count; i++)
            {
                TabItem item = tabItems[i] as TabItem;
                if (item != null && (item.Header as string).Equals(tabName))
                {
                    DeskdalneLorListTab.Items.Remove(item);
                    // The "+" tab is shown again because the count has just dropped; the selection
                    // handler hides it at 10 items.
                    DeskdalneLorListAddTabItem.Visibility = System.Windows.Visibility.Visible;
                    removedTabGuid = item.Tag as string;
                    break;
                }
            }
            for (int i = 0; i < SummaryPanel.Children.Count; i++)
            {
                DesktopSummaryControl control = SummaryPanel.Children[i] as DesktopSummaryControl;
                // The summary control is found by the guid taken from the removed tab's Tag, not
                // by name.
                if (control != null && control.guid.Equals(removedTabGuid))
                {
                    SummaryPanel.Children.Remove(control);
                    break;
                }
            }
            if (!isStop)
            {
                // The running handler drops the list's model only while lists are active.
                deskdalneLorListHandler.RemoveDanmuModel(tabName);
            }

            ViewBLL.MainViewBLL.CountListNumber(this, settings);
        }
        /// <summary>
        /// 增加标签
        /// </summary>
        public void DeskdalneLorListAddNewTabItem()
        {
            ItemCollection tabItems = DeskdalneLorListTab.Items;
            int tabCount = tabItems.Count;
            string itemListName = string.Empty;
            // With 3 items the new list is named "列表1". Otherwise the name comes from the tab just
            // before "+": Substring(2) skips the two characters "列表", so "列表4" parses to 4 and
            // gives "列表5". If the parse fails, the name stays empty and AddDesktopListItem
            // receives that.
            if (tabCount == 3)
            {
                itemListName = Encrypt.TEXT("列表1");

            }
            else
            {
                //根据最后一个标签生成列表名
                int t;
                if (int.TryParse(((TabItem)tabItems[(tabCount - 2)]).Header.ToString().Substring(2), out t))
                {
                    itemListName = Encrypt.TEXT("列表") + (t + 1);
                }
            }
            if (!settings.AddDesktopListItem(itemListName))
            {
                return;
            }
            //根据生成类型创建列表
            int count = settings.desktopSetting.desktopListSetting.list.Count;
            // The new entry is read as the last element of the list, after AddDesktopListItem has
            // added it.
            ItemDesktopListSetting.ShowItem showItem = settings.desktopSetting.desktopListSetting.list[count - 1];
            TabItem tabItem = GetNewTabItem(showItem.Name, showItem.Guid, 1); //桌面列表
            TabItemControl tabItemControl = new TabItemControl(showItem.Name, showItem.Guid, platformConf);
            tabItem.Content = tabItemControl;
            // Inserting at tabCount - 1 places the tab just before "+". Selecting the last index
            // then points at "+", which the selection handler moves back one step onto the new
            // tab.
            tabItems.Insert(tabCount - 1, tabItem);
            DeskdalneLorListTab.SelectedIndex = tabItems.Count - 1;
            // A danmaku model is added to the handler only while lists are running.
            if (!isStop)
            {
                deskdalneLorListHandler.AddNewDanmuModel(showItem);
            }
            DesktopTabItemViewBLL.InitDesktopTabItemControlStyleEvent(tabItemControl, deskdalneLorListHandler);
            DesktopTabItemViewBLL.InitDesktopTabItemControlFuncInfoEvent(tabItemControl, deskdalneLorListHandler);
            //新增汇总控件
            DesktopSummaryControl desktopSummaryControl = new DesktopSummaryControl(showItem, showItem.Guid);

            // The callback does not look at dr; whether it runs only after confirmation depends on
            // DialogBLL.Question.
            desktopSummaryControl.DeleteButton.Click += (object o, RoutedEventArgs e) =>
            {
                DialogBLL.Question("确定删除吗？", "删除", "确定", "取消",
                    dr =>
                    {
                        MainViewBLL.desktopSummaryDelete(this, settings, desktopSummaryControl);
                    }
                );

            };
            SummaryPanel.Children.Add(desktopSummaryControl);

            // The summary's buttons are wired with the shared handler, the start counters and
            // settings. Its import button gets the tab control so it can reach the list tabs.
            DesktopSummaryViewBLL.InitDesktopSummaryButtonEvent(desktopSummaryControl, showItem, deskdalneLorListHandler
                , StartListCount, SelfStartListCount, settings);
            DesktopSummaryViewBLL.InitDesktopSummaryImportButton(desktopSummaryControl, DeskdalneLorListTab);
            MainViewBLL.ChangeAddStartButtonStyle(desktopSummaryControl, settings);
            MainViewBLL.CountListNumber(this, settings);
        }

        /// <summary>
        /// 加载桌面列表控件
        /// </summary>
        private void LoadDesktopUserControl(TabItem tabItem)
        {
            // Builds the content for a lazily loaded desktop tab by matching the tab header
            // against the names in settings. The first match wins.
            if (settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
            {
                return;
            }
            for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                ItemDesktopListSetting.ShowItem showItem = settings.desktopSetting.desktopListSetting.list[i];
                if (showItem.Name.Equals(Convert.ToString(tabItem.Header)))
                {
                    TabItemControl tabItemControl = new TabItemControl(showItem.Name, showItem.Guid, platformConf);
                    DesktopTabItemViewBLL.InitDesktopTabItemControlStyleEvent(tabItemControl, deskdalneLorListHandler);
                    DesktopTabItemViewBLL.InitDesktopTabItemControlFuncInfoEvent(tabItemControl, deskdalneLorListHandler);
                    tabItem.Content = tabItemControl;
                    break;
                }
            }
            // The log line is written whether or not a settings entry matched, so an unmatched tab
            // is logged as loaded but keeps a null Content.
            if (_logger != null)
            {
                _logger.LogTableInfo(string.Format("桌面列表控件加载成功 {0}", tabItem.Header), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            }
        }

        private void DeskdalneLorListTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DeskdalneLorListTab != null)
            {
                int count = DeskdalneLorListTab.Items.Count;
                // The last item is the "+" tab. Selecting it moves the selection back one step,
                // which raises SelectionChanged again for that tab inside this call.
                if (DeskdalneLorListTab.SelectedIndex == count - 1)
                {
                    DeskdalneLorListTab.SelectedIndex--;
                }
                // At 10 items, counting the fixed tabs, the "+" tab is hidden so no more lists can
                // be added.
                if (count >= 10)
                {
                    DeskdalneLorListAddTabItem.Visibility = Visibility.Hidden;
                }
                else
                {
                    DeskdalneLorListAddTabItem.Visibility = Visibility.Visible;
                }
                TabItem tabItem = DeskdalneLorListTab.SelectedItem as TabItem;
                // Content is built only once per tab. The tab whose header matches the
                // Encrypt.TEXT value for "土豪" gets the tycoon control, and every other tab the
                // desktop list control.
                if (tabItem != null && tabItem.Content == null)
                {
                    if (tabItem.Header.Equals(Encrypt.TEXT("土豪")))
                    {
                        LoadTycoonUserControl(tabItem);
                    }
                    else
                    {
                        LoadDesktopUserControl(tabItem);
                    }
                }
                if (tabItem != null && DesktopTotalStackPanel != null)
                {
                    // The totals panel is visible only while the overview tab is selected.
                    DesktopTotalStackPanel.Visibility = tabItem.Header.Equals(Encrypt.TEXT("列表总览")) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
        }

        #endregion
        //禁止按下tab键时切换按钮焦点
        private void MainReadSpeakTabItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Tab as handled stops focus from moving between buttons in this tab.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        private void MainReadSpeakTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Logged-in users pass straight through. Otherwise the login browser is opened.
            // Handled is not set, so the click still reaches the tab.
            if (LoginProxy.IsLogin)
            {
                return;
            }

            CalabashLogin();
        }

        private void CalabashLogin()
        {
            // While a login or purchase browser is open, it is brought to the front instead of
            // opening a second one.
            if (isOpenCef)
            {
                TopmostPlatformLogin();
                return;
            }

            string loginUrl = DanmuConfig.BUSINESS_LOGINWEB_URL;

            // The request handler reports the login result through OnFilterCompleted. Cookie
            // changes are also hooked, so the session can be copied once login succeeds.
            LoginRequestHandler lrh = new LoginRequestHandler();
            lrh.OnFilterCompleted += OnLoginFilterCompleted;
            browser = new CefBrowser()
                .LifeSpanFlag(true)
                .Retitle(Encrypt.TEXT("账号网页登录"))
                .Rewidth(400)
                .Reheight(500)
                .SetRequestHandler(lrh);
            browser.URL(loginUrl, false);

            isOpenCef = true;

            browser.OnCookieChanged += OnCookieChanged;
            ((Window)browser).Closed += (object o1, EventArgs e1) =>
            {
                // Clearing the flag on Closed lets the next login or purchase open a new browser.
                isOpenCef = false;
            };

            ((Window)browser).Show();
        }

        private void OnLoginFilterCompleted(object sender, EventArgs args)
        {
            // The result arrives as the sender, a JSON string. An empty result leaves the browser
            // open.
            string json = sender as string;
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            Console.WriteLine(json);
            // The browser is hidden before WebLogin2 runs and closed after it. Both steps go
            // through WindowExtention.Refresh with this window, and closing raises Closed, which
            // resets isOpenCef.
            WindowExtention.Refresh(this, delegate
            {
                ((Window)browser).Hide();
            });

            WebLogin2(json);

            WindowExtention.Refresh(this, delegate
            {
                ((Window)browser).Close();
            });
        }

        private void OnCookieChanged(Dictionary<string, CefSharp.Cookie> cookies)
        {
            // Cookies are ignored until the login has completed.
            if (cookies == null || !LoginProxy.IsLogin)
            {
                return;
            }

            foreach (KeyValuePair<string, CefSharp.Cookie> kv in cookies)
            {
                // Commas in cookie values are replaced with %2C because System.Net.Cookie does not
                // accept an unquoted comma in a value.
                System.Net.Cookie cookie = new System.Net.Cookie(kv.Value.Name, kv.Value.Value.Replace(",", "%2C"), kv.Value.Path, kv.Value.Domain);
                authorityService.AddCookie(cookie);
            }

            // With the cookies in place the VIP state is reloaded, the keep-alive loop is started
            // if needed, and a report is sent. The package type is reported as 0 when no package
            // is active.
            UpdateVipInfo();
            KeepUserAlive();
            ReportMessage.GetInstance().SendDanmu(room.PlatformId, room.RoomName, CurrentPackage == null ? 0 : CurrentPackage.PackageType);
        }

        /// <summary>
        /// Null when the user has no usable TTS authority. Otherwise it holds the chosen authority,
        /// with PackageType set to 1 or 2.
        /// </summary>
        public Authority CurrentPackage { get; private set; }

        /// <summary>
        /// Chooses the active TTS package. No authorities at all signs the user out. No TTS ids, or
        /// only expired ones, leaves no package. Otherwise an unexpired TTS2 is preferred over the
        /// first TTS entry.
        /// </summary>
        private void UpdateVipInfo()
        {
            ReportMessage.GetInstance().SetDormelorId(LoginProxy.LoginUserInfo.UserId);
            List<Authority> authorities = authorityService.GetAuthorities(LoginProxy.LoginUserInfo.UserId);
            if (authorities == null || authorities.Count == 0)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                LoginInvalidTip();
                return;
            }

            List<Authority> ttsAuthorities = authorities.Where(x => x.Id.Contains("TTS")).ToList();
            if (ttsAuthorities == null || ttsAuthorities.Count == 0)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                return;
            }

            // expired stays true only if every TTS entry is past its date. One expired yesterday
            // and one expiring next month gives false.
            bool expired = true;
            foreach (Authority tts in ttsAuthorities)
            {
                expired = expired && (tts.ExpiredDate - DateTime.Now).TotalSeconds < 0;
            }
            if (expired)
            {
                CurrentPackage = null;
                UpdateAllVipInfo();
                return;
            }

            // tts1 is the first entry whose id contains "TTS", in list order, which may itself be
            // an expired entry or the TTS2 one.
            Authority tts1 = ttsAuthorities.Where(x => x.Id.Contains("TTS")).FirstOrDefault();
            Authority tts2 = ttsAuthorities.Where(x => x.Id.Contains("TTS2")).FirstOrDefault();
            Authority tts = tts2 != null && (tts2.ExpiredDate - DateTime.Now).TotalSeconds > 0 ? tts2 : tts1;
            CurrentPackage = tts;
            // PackageType follows the chosen id: 2 when it contains "TTS2", else 1. The value is
            // set on the Authority object returned by the service.
            CurrentPackage.PackageType = tts.Id.Contains("TTS2") ? 2 : 1;
            UpdateAllVipInfo();
        }

        private void UpdateAllVipInfo()
        {
            // Refreshes both VIP-dependent areas, the reading area and the sign-in area, whichever
            // way the package was chosen.
            UpdateReadVipInfo();
            UpdateSignInVipInfo();
        }

        private void BuyReadVipTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The goods dialog is modal, and any purchase it starts is routed to OnBuyGoods.
            VipGoodsDialog dialog = new VipGoodsDialog();
            dialog.OnBuyGoods += OnBuyGoods;
            dialog.ShowDialog();
        }

        private void OnBuyGoods(string productId)
        {
            // Shares isOpenCef and the browser field with the login flow, so a purchase cannot
            // open while a login browser is open, and the reverse.
            if (isOpenCef)
            {
                TopmostPlatformLogin();
                return;
            }
            string requestUrl = "http://store.example/api/store?productId=" + productId + "&agentId=null";

            // The request handler reports the purchase outcome to OnChargeFilterCompleted. No
            // cookie hook is added on this path.
            ChargeRequestHandler crh = new ChargeRequestHandler();
            crh.OnFilterCompleted += OnChargeFilterCompleted;
            ChargeLoadHandler clh = new ChargeLoadHandler();

            browser = new CefBrowser()
                .LifeSpanFlag(true)
                .Retitle(Encrypt.TEXT("购买VIP"))
                .Rewidth(960)
                .Reheight(600)
                .SetRequestHandler(crh)
                .SetLoadHandler(clh);
            browser.URL(requestUrl, false);
            isOpenCef = true;

            ((Window)browser).Closed += (object o1, EventArgs e1) =>
            {
                isOpenCef = false;
            };

            ((Window)browser).Show();
        }

        private void OnChargeFilterCompleted(object sender, EventArgs args)
        {
            string message = sender as string;
            // A "401" result signs the user out and returns before the close step, so the purchase
            // browser stays open.
            if (message == "401")
            {
                LoginInvalidTip();
                return;
            }

            WindowExtention.Refresh(this, delegate
            {
                ((Window)browser).Close();
            });

            // After a purchase the user record is refreshed before the VIP state is recomputed, so
            // a new package can be picked up.
            authorityService.UpdateUser();
            UpdateVipInfo();
        }

        private void LoginInvalidTip()
        {
            // The sign-out happens first, and then the tip is shown through
            // WindowExtention.Refresh, which is also how the background keep-alive loop reaches
            // the UI.
            OnLoginOut();

            WindowExtention.Refresh(this, delegate
            {
                DialogBLL.Tip(string.Format("账号信息失效，请退出当前账号重新登录！"), "提示", false, "", null);
            });
        }

        private void KeepUserAlive()
        {
            // beatTask is set once and never cleared here, so only one keep-alive loop ever runs.
            if (beatTask != null)
            {
                return;
            }

            beatTask = System.Threading.Tasks.Task.Run(() =>
            {
                // The loop never exits. After logout it keeps waking every 60 seconds (60 × 1000
                // ms) but skips the ping.
                while (true)
                {
                    if (LoginProxy.IsLogin)
                    {
                        string result = authorityService.KeepAlive();
                        // An empty result or "401" is treated as a lost session and signs the user
                        // out.
                        if (string.IsNullOrEmpty(result) || result == "401")
                        {
                            LoginInvalidTip();
                        }
                    }

                    System.Threading.Thread.Sleep(60 * 1000);
                }
            });
        }
    }
}
