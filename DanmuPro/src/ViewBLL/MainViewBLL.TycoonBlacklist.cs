/*
 * Manages the main window's tycoon recommendation panel and its per-room blacklist editor. On the
 * tycoon side, VIP additions are saved to viplistFilePath through ListBLL and removed from memory
 * again if the write fails. Two BackgroundWorker flows, the active-period dialog and the
 * change-batch button, fetch data through TycoonBLL, retrying every 50 ms for up to 3000 ms. While
 * they run, Dispatcher.BeginInvoke helpers switch between the loading marker, the tip text and the
 * button states. On the blacklist side, InitBlacklist loads blacklistElementList from a per-room
 * JSON file and builds ten reusable row views; the add, cancel, confirm, clear and paging methods
 * then refill those rows at 10 entries per page. Most blacklist methods return early while the
 * static list is null, so InitBlacklistElementList has to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Calabash.Dialog;
using DanmuPro.BLL;
using DanmuPro.Conf;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.ViewModel;
using System.Windows;
using System.Windows.Controls;
using CalabashTools.Login;
using System.Threading;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using System.Windows.Media;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        #region 土豪操作
        /// <summary>
        /// Adds a recommended tycoon to the shared VIP list and returns true only when the element
        /// was new and the JSON file write succeeded. A null element or a match already in the list
        /// returns false without touching the file.
        /// </summary>
        internal static bool TycoonAddClick(TycoonListSettingModel.Element element)
        {
            if (element == null)
                return false;
            // Creates the VIP list on first use, so the duplicate check below and the Add call
            // never see a null list.
            if (viplistElementList == null)
                viplistElementList = new TycoonListSettingModel.ElementList();
            // A match by Id, or failing that by Name, counts as already present, so the same
            // tycoon is never appended twice.
            if (IsExsitTycoonFromVip(viplistElementList, element))
                return false;
            // Marks the entry as added from a recommendation rather than by hand, and stamps it
            // with the current second-based time.
            element.IsSelfAdd = false;
            element.IsAddToVip = true;
            element.CreateStamp = DateTimeBLL.CurrentSecondStamp();
            viplistElementList.Elements.Add(element);

            // The whole list is rewritten to viplistFilePath on every add, not just the new
            // element.
            if (!ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath))
            {
                DialogBLL.Warning("添加失败，请重新添加", "警告", true);
                // Rolls the in-memory add back after a failed write, so the list still matches
                // what is on disk and a retry is not rejected as a duplicate.
                viplistElementList.Elements.Remove(element);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches a recommendation's add button between its two states. After a successful add it
        /// gets the no-click style and the added caption and is disabled; otherwise it is restored
        /// to the clickable add-to-VIP state.
        /// </summary>
        internal static void ChangeTycoonButtonStyle(Button button, bool isAddSuccess)
        {
            if (isAddSuccess)
            {
                button.Style = button.FindResource(Encrypt.TEXT("ButtonStyle_white_noclick")) as Style;
                button.Content = Encrypt.TEXT("已添加");
                button.IsEnabled = false;
            }
            else
            {
                button.Style = button.FindResource(Encrypt.TEXT("ButtonStyle_white")) as Style;
                button.Content = Encrypt.TEXT("添加至VIP名单");
                button.IsEnabled = true;
            }
        }

        /// <summary>
        /// 半小时活跃
        /// </summary>
        /// <param name="window"></param>
        internal static void TycoonActiveTimeEvent(MainWindow window, LoginProxy loginProxy)
        {
            // Opens the active-period dialog. Nothing is fetched until its confirm callback fires
            // with the chosen periods, and the fetch then runs on a BackgroundWorker so the UI
            // thread is not blocked.
            if (window == null)
                return;

            // totalTime is declared outside the confirm handler, so every worker started from this
            // dialog instance shares and adds to the same counter.
            int totalTime = 0;
            DialogActivePeriod activePeriod = new DialogActivePeriod();
            activePeriod.OnConfirmClick += delegate (List<int> activeTimes)
            {
                RefreshTycoonLoading(window, true);
                RefreshTycoonButton(window, true);
                TycoonRecommendHandleModel tycoonActiveTimesModel = TycoonRecommendHandleModel.Instance();
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += delegate (object o, DoWorkEventArgs e)
                {
                    int bigDataId = AppBLL.GetBigDataIdByPlatformID(window.room.PlatformId);
                    // The model singleton turns the chosen periods into tycoon ids; the first
                    // remote fetch is issued right after, before the id list is checked.
                    List<string> tycoonIdList = tycoonActiveTimesModel.GetActiveTycoonIdList(activeTimes);
                    TycoonMoreModel result = TycoonBLL.GetTycoonMoreData(bigDataId, tycoonIdList, loginProxy);
                    // With no ids there is nothing to show, so the panel is cleared with an empty
                    // list and a no-data tip is shown.
                    if (tycoonIdList == null || tycoonIdList.Count == 0)
                    {
                        RefreshLoadTip(window, true, "该时间段内无数据，请重新选择");
                        InitTycoonDetail(window.TycoonlistStackPanel, new TycoonMoreModel { Data = new TycoonMoreDataModel { AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>() } });
                        RefreshTycoonButton(window, false);
                        return;
                    }
                    // Retry loop. Each pass either renders a result that has a tycoon list, or
                    // refetches, sleeps 50 ms and adds 50 to totalTime. 3000 / 50 gives at most 60
                    // extra fetches, about three seconds.
                    while (totalTime < 3000)
                    {
                        if (result != null && result.Data != null && result.Data.AudienceAndVulgarTycoonListList != null)
                        {
                            RefreshTycoonLoading(window, false);
                            InitTycoonDetail(window.TycoonlistStackPanel, result);
                            break;
                        }
                        result = TycoonBLL.GetTycoonMoreData(bigDataId, tycoonIdList, loginProxy);
                        Thread.Sleep(50);
                        totalTime += 50;
                    }
                    // Still no usable data after the loop: the panel is emptied and a timeout tip
                    // invites the user to try the change-batch button.
                    if (result == null || result.Data == null || result.Data.AudienceAndVulgarTycoonListList == null)
                    {
                        RefreshLoadTip(window, true, "连接超时，点击换一批重试");
                        InitTycoonDetail(window.TycoonlistStackPanel, new TycoonMoreModel { Data = new TycoonMoreDataModel { AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>() } });
                    }
                    RefreshTycoonButton(window, false);
                };
                worker.RunWorkerAsync();
            };
            activePeriod.ShowDialog();
        }

        /// <summary>
        /// 换一批
        /// </summary>
        internal static void TycoonChangeButtonEvent(MainWindow window, LoginProxy loginProxy)
        {
            // Fetches the next batch of recommended tycoons on a BackgroundWorker, using the same
            // loading, empty and retry handling as the active-period flow.
            if (window == null)
                return;
            int totalTime = 0;
            RefreshTycoonLoading(window, true);
            RefreshTycoonButton(window, true);
            TycoonRecommendHandleModel tycoonChangeModel = TycoonRecommendHandleModel.Instance();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate (object o, DoWorkEventArgs e)
            {
                int bigDataId = AppBLL.GetBigDataIdByPlatformID(window.room.PlatformId);
                // GetChangeTycoonIdList supplies the next set of ids; as above, the first fetch
                // happens before the empty-list check.
                List<string> tycoonIdList = tycoonChangeModel.GetChangeTycoonIdList();
                TycoonMoreModel result = TycoonBLL.GetTycoonMoreData(bigDataId, tycoonIdList, loginProxy);
                if (tycoonIdList == null || tycoonIdList.Count == 0)
                {
                    RefreshLoadTip(window, true, "该时间段内无数据，请重新选择");
                    InitTycoonDetail(window.TycoonlistStackPanel, new TycoonMoreModel { Data = new TycoonMoreDataModel { AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>() } });
                    RefreshTycoonButton(window, false);
                    return;
                }
                while (!window.isSwichRoom)
                {
                    // The timeout is checked at the top of each pass: after 60 passes of 50 ms,
                    // totalTime reaches 3000 and the panel is cleared if no usable result arrived.
                    if (totalTime >= 3000)
                    {
                        if (result == null || result.Data == null || result.Data.AudienceAndVulgarTycoonListList == null)
                        {
                            RefreshLoadTip(window, true, "连接超时，点击换一批重试");
                            InitTycoonDetail(window.TycoonlistStackPanel, new TycoonMoreModel { Data = new TycoonMoreDataModel { AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>() } });
                        }
                        break;
                    }
                    // A result counts as usable only when Data and its tycoon list are both
                    // non-null; an empty but non-null list is still rendered.
                    if (result != null && result.Data != null && result.Data.AudienceAndVulgarTycoonListList != null)
                    {
                        RefreshTycoonLoading(window, false);
                        InitTycoonDetail(window.TycoonlistStackPanel, result);
                        break;
                    }
                    result = TycoonBLL.GetTycoonMoreData(bigDataId, tycoonIdList, loginProxy);
                    Thread.Sleep(50);
                    totalTime += 50;
                }
                RefreshTycoonButton(window, false);
            };
            worker.RunWorkerAsync();
        }




        /// <summary>
        /// 保存土豪备注
        /// </summary>
        /// <param name="element"></param>
        /// <param name="remark"></param>
        /// <param name="tempElement"></param>
        internal static void TycoonSaveRemark(MainWindow window, TycoonListSettingModel.Element element, string remark, TycoonListSettingModel.Element tempElement)
        {
            // Saves a remark only when both elements have non-empty names and those names are
            // equal. The remark goes onto element, then the whole VIP list is rewritten to its
            // file and ViplistFirstPageChanged is called.
            if (window == null || element == null || tempElement == null || string.IsNullOrEmpty(tempElement.Name) || string.IsNullOrEmpty(element.Name))
                return;
            if (tempElement.Name.Equals(element.Name))
            {
                element.Reason = remark;
                ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath);
                ViplistFirstPageChanged(window);
            }
        }

        /// <summary>
        /// 点亮土豪等级
        /// </summary>
        /// <param name="level"></param>
        /// <param name="lastLevel"></param>
        /// <param name="levelWrapPanel"></param>
        internal static void RefreshTycoonLevel(int level, int lastLevel, WrapPanel levelWrapPanel)
        {
            // Draws a star rating from the TextBlocks in levelWrapPanel and needs at least five
            // children. A child that is not a TextBlock stops the loop and leaves the remaining
            // stars unchanged.
            if (levelWrapPanel == null || levelWrapPanel.Children.Count < 5)
                return;
            for (int i = 0; i < levelWrapPanel.Children.Count; i++)
            {
                TextBlock tb = levelWrapPanel.Children[i] as TextBlock;
                if (tb == null)
                    return;
                // Stars up to the new level are solid. Those above lastLevel get one brush and
                // those at or below it get another, so newly gained stars stand out. Example:
                // level 5 and lastLevel 3 give stars 1 to 3 in one colour and stars 4 and 5 in the
                // other.
                if (i + 1 <= level)
                {
                    if (i + 1 > lastLevel)
                    {
                        tb.Text = TycoonConfig.SolidStar;
                        tb.Foreground = new SolidColorBrush(ColorUtils.Convert("#FFFF8913"));
                    }
                    else
                    {
                        tb.Text = TycoonConfig.SolidStar;
                        tb.Foreground = new SolidColorBrush(ColorUtils.Convert("#FFFBB306"));
                    }
                }
                else
                {
                    // Stars above the new level but within lastLevel stay solid in grey, marking
                    // levels that were lost. Everything beyond both levels is hollow. Example:
                    // level 2 and lastLevel 4 give stars 3 and 4 solid grey and star 5 hollow.
                    if (i + 1 <= lastLevel && i + 1 > level)
                    {
                        tb.Text = TycoonConfig.SolidStar;
                        tb.Foreground = new SolidColorBrush(ColorUtils.Convert("#FFA8A8A8"));
                    }
                    else
                    {
                        tb.Text = TycoonConfig.HollowStar;
                        tb.Foreground = new SolidColorBrush(ColorUtils.Convert("#FFA8A8A8"));
                    }
                }
            }
        }

        #region 土豪窗口刷新
        /// <summary>
        /// 加载动画刷新
        /// </summary>
        /// <param name="window"></param>
        /// <param name="isVisiblity"></param>
        internal static void RefreshTycoonLoading(MainWindow window, bool isVisiblity)
        {
            // Shows or hides the loading marker on the UI thread and always hides the tip text.
            // The loading marker and the tip therefore never appear together from this call;
            // RefreshLoadTip does the reverse.
            if (window == null)
                return;
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.TycoonLoadingMarketBlcok.Visibility = isVisiblity ? Visibility.Visible : Visibility.Collapsed;
                window.TycoonLoadTipTextBlock.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Looks for tycoonElement in the VIP list by Id first and then by Name. On a match,
        /// ChangeTycoonListElement is called with the incoming and stored elements and the method
        /// returns true; a null list or element returns false.
        /// </summary>
        internal static bool IsExsitTycoonFromVip(TycoonListSettingModel.ElementList vipList, TycoonListSettingModel.Element tycoonElement)
        {
            if (vipList != null)
            {
                if (tycoonElement == null)
                    return false;
                for (int i = 0; i < vipList.Elements.Count; i++)
                {
                    // Entries are read from the static viplistElementList, while the loop bound
                    // comes from the vipList parameter.
                    TycoonListSettingModel.Element element = viplistElementList.Elements[i];
                    if (element.Id != null && element.Id.Equals(tycoonElement.Id))
                    {
                        TycoonBLL.ChangeTycoonListElement(tycoonElement, element);
                        return true;
                    }
                    else
                    {
                        if (element.Name.Equals(tycoonElement.Name))
                        {
                            TycoonBLL.ChangeTycoonListElement(tycoonElement, element);
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Shows or hides the tip text with the given message and always hides the loading marker.
        /// It is queued on the dispatcher, so it is safe to call from the BackgroundWorker threads
        /// above.
        /// </summary>
        internal static void RefreshLoadTip(MainWindow window, bool isRefresh = true, string tip = "加载失败，点击换一批重试")
        {
            if (window == null || window.TycoonLoadingMarketBlcok == null || window.TycoonLoadTipTextBlock == null)
                return;
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.TycoonLoadTipTextBlock.Visibility = isRefresh ? Visibility.Visible : Visibility.Collapsed;
                window.TycoonLoadingMarketBlcok.Visibility = Visibility.Collapsed;
                window.TycoonLoadTipTextBlock.Text = tip;
            }));
        }

        /// <summary>
        /// 刷新半小时活跃和换一批按钮
        /// </summary>
        /// <param name="window"></param>
        internal static void RefreshTycoonButton(MainWindow window, bool isLoading)
        {
            // isLoading true disables both the active-period and change-batch buttons and gives
            // them the no-click style; false restores them. Both styles are looked up through
            // TycoonActiveTimeButton's resources, and the widths are reset to 64 and 54 after each
            // swap.
            if (window == null)
                return;
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.TycoonActiveTimeButton.IsEnabled = isLoading ? false : true;
                window.TycoonChangeButton.IsEnabled = isLoading ? false : true;
                window.TycoonActiveTimeButton.Style = isLoading ? window.TycoonActiveTimeButton.FindResource("TycoonRadiusButtonStyle_blue_noclick2") as Style : window.TycoonActiveTimeButton.FindResource("RadiusButtonStyle_blue") as Style;
                window.TycoonChangeButton.Style = isLoading ? window.TycoonActiveTimeButton.FindResource("TycoonRadiusButtonStyle_blue_noclick2") as Style : window.TycoonActiveTimeButton.FindResource("RadiusButtonStyle_blue") as Style;
                window.TycoonActiveTimeButton.Width = 64;
                window.TycoonChangeButton.Width = 54;
            }));
        }

        /// <summary>
        /// 刷新土豪榜
        /// </summary>
        internal static void RefreshTycoonRecommends(MainWindow window)
        {
            // Renders the cached TycoonRecommendList into the panel; after
            // ClearTycoonRecommendsList sets it to null, this call does nothing.
            if (window == null || TycoonRecommendList == null)
                return;
            InitTycoonDetail(window.TycoonlistStackPanel, TycoonRecommendList);
        }

        /// <summary>
        /// 刷新土豪共享数量
        /// </summary>
        /// <param name="window"></param>
        internal static void RefreshTycoonTotalCountLabel(MainWindow window)
        {
            // The label is left empty while the proxy's excluded-id list is null or empty;
            // otherwise it shows that list's count in the recommendation message.
            if (window == null || TycoonProxy.Instance() == null)
                return;
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                if (TycoonProxy.Instance().tycoonExceptIdList == null || TycoonProxy.Instance().tycoonExceptIdList.Count == 0)
                    window.TycoonTotalCountTextBlock.Text = string.Empty;
                else
                    window.TycoonTotalCountTextBlock.Text = string.Format("小葫芦已向你推荐了{0}位土豪", TycoonProxy.Instance().tycoonExceptIdList.Count);
            }));
        }

        #endregion

        /// <summary>
        /// Drops only the cached recommendation list. The panel itself is not redrawn here.
        /// </summary>
        internal static void ClearTycoonRecommendsList()
        {
            MainViewBLL.TycoonRecommendList = null;
        }

        /// <summary>
        /// 登出时调用，清空土豪的值
        /// </summary>
        /// <param name="window"></param>
        internal static void ClearTycoon(MainWindow window)
        {
            // Replaces the proxy's recommendations with an empty model (empty list, TotalCount 0),
            // renders it so the panel is empty, then shows the login prompt in the tip.
            if (window == null)
                return;
            TycoonProxy.Instance().tycoonRecommends = new TycoonMoreModel();
            TycoonProxy.Instance().tycoonRecommends.Data = new TycoonMoreDataModel();
            TycoonProxy.Instance().tycoonRecommends.Data.AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>();
            TycoonProxy.Instance().tycoonRecommends.Data.TotalCount = 0;
            InitTycoonDetail(window.TycoonlistStackPanel, TycoonProxy.Instance().tycoonRecommends);
            RefreshLoadTip(window, true, "请登录查看土豪信息");
        }

        #endregion

        #region 黑名单

        /// <summary>
        /// Loads the room's blacklist and then builds the row views on the UI thread. It shows page
        /// 1 of the total and displays the empty-state panel when there are no entries.
        /// </summary>
        internal static void InitBlacklist(MainWindow window, Settings settings, UniqueRoom room)
        {
            InitBlacklistElementList(settings, room);
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Exactly ten row views are created, one per entry on a page. They start collapsed
                // and are later filled or shown by InitBlacklistDetail.
                for (int i = 0; i < 10; i++)
                {
                    ListElementViewModel viewModel = new ListElementViewModel();
                    window.BlackListStackPanel.Children.Add(viewModel);
                    BlackListButtonChanged(window, viewModel);
                    viewModel.Visibility = Visibility.Collapsed;
                }
            }));

            int currentPage = 1;
            int indexMin = 0;
            if (blacklistElementList == null)
                return;
            // InitBlacklistDetail queues its own BeginInvoke at the same priority after the
            // row-building one above, so it runs once the ten rows exist.
            InitBlacklistDetail(window.BlackListStackPanel, indexMin);

            // Ten entries per page, rounded up: 23 entries give ceil(2.3) = 3 pages. Zero entries
            // give 0 pages, which is shown as 1 with the empty-state panel.
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            if (totalPage == 0)
            {
                window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.BlackListNoneStackPanel.Visibility = Visibility.Visible;
                }));
                totalPage = 1;
            }
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.BlacklistCurrentPageTextBlock.Text = currentPage.ToString();
                window.BlacklistTotalPageTextBlock.Text = totalPage.ToString();
            }));
        }
        /// <summary>
        /// 进入房间初始化黑名单数据
        /// </summary>
        internal static void InitBlacklistElementList(Settings settings, UniqueRoom room)
        {
            // Sets the static blacklist path for the room from settings and loads the list. A null
            // settings value leaves the previous path and list untouched.
            if (settings == null)
                return;
            blacklistFilePath = ListBLL.InitBlacklistJsonFilePath(settings, room);
            // An empty path gives an empty in-memory list, and the path lookup is tried once more.
            if (string.IsNullOrEmpty(blacklistFilePath))
            {
                blacklistElementList = new BlacklistSettingModel.ElementList();
                blacklistFilePath = ListBLL.InitBlacklistJsonFilePath(settings, room);
            }
            else
            {
                blacklistElementList = ListBLL.ReadList<BlacklistSettingModel.ElementList>(blacklistFilePath);
                // An unreadable or missing file gives null. A new file is then created at the path
                // and an empty list is used, so later methods never see a null list after this
                // point.
                if (blacklistElementList == null)
                {
                    FileIO.CreateFile(blacklistFilePath);
                    blacklistElementList = new BlacklistSettingModel.ElementList();
                }
            }
        }
        /// <summary>
        /// 黑名单添加
        /// </summary>
        /// <param name="window"></param>
        internal static void AddBlacklist(MainWindow window)
        {
            // Opens the inline add form. It refuses while a form is already open, or while any
            // visible row is being edited, and warns the user in both cases.
            if (window == null)
                return;
            if (window.BlacklistAddBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再添加，请完成添加后重试", "警告", true);
                return;
            }
            // Row checks start at child index 1, so the first child of the panel is skipped; every
            // loop over rows in this file does the same.
            for (int i = 1; i < window.BlackListStackPanel.Children.Count; i++)
            {
                ListElementViewModel viewModel = window.BlackListStackPanel.Children[i] as ListElementViewModel;
                if (viewModel == null)
                    return;
                // When the last row is visible it is collapsed, making room for the add form while
                // it is open. AddBlacklistCancel and AddBlacklistConfirm bring it back.
                if (viewModel.Visibility == Visibility.Visible && i == window.BlackListStackPanel.Children.Count - 1)
                {
                    window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        viewModel.Visibility = Visibility.Collapsed;
                    }));
                }
                if (viewModel.Visibility == Visibility.Visible && viewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法添加，请完成编辑后重试", "警告", true);
                    return;
                }
            }
            window.BlacklistAddBorder.Visibility = Visibility.Visible;
            // Called after the add form's visibility changes, presumably so the paging controls
            // follow the form's open state.
            ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
    window.BlacklistNextPageButton, window.BlacklistLastPageButton, window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.BlackListNoneStackPanel.Visibility = Visibility.Collapsed;
                window.BlacklistAddNickNameTextBox.Clear();
                window.BlacklistAddReasonTextBox.Clear();

            }));
        }
        /// <summary>
        /// 黑名单取消添加
        /// </summary>
        /// <param name="window"></param>
        internal static void AddBlacklistCancel(MainWindow window)
        {
            // Closes the add form and either shows the empty-state panel or restores the last row
            // that AddBlacklist collapsed.
            if (window == null || blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            window.BlacklistAddBorder.Visibility = Visibility.Collapsed;
            ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                window.BlacklistNextPageButton, window.BlacklistLastPageButton, window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
            if (blacklistElementList.Elements.Count == 0)
            {
                window.BlackListNoneStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                int currentPage = 0;
                int.TryParse(window.BlacklistCurrentPageTextBlock.Text, out currentPage);
                double lastPage = Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
                int childIndex = window.BlackListStackPanel.Children.Count;
                // The last row is shown again only when the current page is full: any page before
                // the last, or the last page when the count is a multiple of 10. Example: 20
                // entries on page 2 restores it; 25 entries on page 3 does not.
                if (currentPage < lastPage || (currentPage == lastPage && blacklistElementList.Elements.Count % 10 == 0))
                {
                    ListElementViewModel viewModel = window.BlackListStackPanel.Children[childIndex - 1] as ListElementViewModel;
                    if (viewModel == null)
                        return;
                    viewModel.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// 黑名单确认添加
        /// </summary>
        /// <param name="window"></param>
        internal static void AddBlacklistConfirm(MainWindow window)
        {
            // Validates the form input and appends a new blacklist entry, then saves the list and
            // places the entry in the page view.
            if (window == null || blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            // Both fields are trimmed, so surrounding spaces neither count toward the limits nor
            // make an otherwise equal nickname look unique.
            string nickname = window.BlacklistAddNickNameTextBox.Text.Trim();
            string reason = window.BlacklistAddReasonTextBox.Text.Trim();

            if (String.IsNullOrEmpty(nickname))
            {
                DialogBLL.Warning("昵称不能为空", "警告", true);
                return;
            }
            // The nickname may have at most 30 characters and the reason at most 100; an empty
            // reason is allowed.
            if (nickname.Length > 30)
            {
                DialogBLL.Warning("昵称不能超过30个字", "警告", true);
                return;
            }
            if (!String.IsNullOrEmpty(reason) && reason.Length > 100)
            {
                DialogBLL.Warning("理由不能超过100个字", "警告", true);
                return;
            }
            // Names are compared with exact, case-sensitive Equals against every stored entry.
            for (int i = 0; i < blacklistElementList.Elements.Count; i++)
            {
                if (blacklistElementList.Elements[i].Name.Equals(nickname))
                {
                    DialogBLL.Warning("昵称不能重复", "警告", true);
                    return;
                }
            }
            BlacklistSettingModel.Element element = new BlacklistSettingModel.Element();
            element.Name = nickname;
            element.Reason = reason;
            element.CreateStamp = DateTimeBLL.CurrentSecondStamp();
            blacklistElementList.Elements.Add(element);
            // Returns before any view change when the file write fails, so the form stays open.
            if (!ListBLL.WriteListJsonToFile<BlacklistSettingModel.ElementList>(blacklistElementList, blacklistFilePath))
                return;
            int currentPage = 0;
            int.TryParse(window.BlacklistCurrentPageTextBlock.Text, out currentPage);
            // lastPage is computed after the append: going from 20 to 21 entries makes it 3.
            double lastPage = Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            for (int i = 1; i < window.BlackListStackPanel.Children.Count; i++)
            {
                ListElementViewModel viewModel = window.BlackListStackPanel.Children[i] as ListElementViewModel;

                // On a page before the last, every row is made visible, undoing the collapse from
                // AddBlacklist, and none is left collapsed to receive the entry. On the last page,
                // the first collapsed row shows the entry numbered with the new count. Example: 23
                // entries become 24 on page 3, and row 4 shows number 24.
                if (currentPage < lastPage)
                {
                    viewModel.Visibility = Visibility.Visible;
                }
                if (viewModel.Visibility == Visibility.Collapsed)
                {
                    viewModel.OrderNumTextBox.Text = blacklistElementList.Elements.Count.ToString();
                    viewModel.RefreshModel(element);
                    viewModel.Visibility = Visibility.Visible;
                    break;
                }
            }
            window.BlacklistAddBorder.Visibility = Visibility.Collapsed;
            // The total page label is updated from the new count; the current page label is left
            // as it was.
            window.BlacklistTotalPageTextBlock.Text = Math.Ceiling(blacklistElementList.Elements.Count / 10.0).ToString();
            ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                window.BlacklistNextPageButton, window.BlacklistLastPageButton, window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
        }

        /// <summary>
        /// 黑名单清除 
        /// </summary>
        /// <param name="window"></param>
        internal static void ClearBlacklist(MainWindow window)
        {
            // Empties the blacklist after a confirmation dialog, but only when no add form is open
            // and no visible row is being edited.
            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null || String.IsNullOrEmpty(blacklistFilePath))
                return;
            if (window.BlacklistAddBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法清空，请完成添加后重试", "警告", true);
                return;
            }
            for (int i = 1; i < window.BlackListStackPanel.Children.Count; i++)
            {
                ListElementViewModel viewModel = window.BlackListStackPanel.Children[i] as ListElementViewModel;
                if (viewModel == null)
                    return;
                if (viewModel.Visibility == Visibility.Visible && viewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法清空，请完成编辑后重试", "警告", true);
                    return;
                }
            }
            // The callback clears the list, saves the empty list, and then resets the rows, the
            // empty-state panel and all three page fields to 1. A failed save leaves the list
            // cleared in memory but the view unchanged.
            DialogBLL.QuestionOk("确定清空吗？", "清空", "确定", "取消", new Action<DialogResult>(dr =>
            {
                blacklistElementList.Elements.Clear();
                if (!ListBLL.WriteListJsonToFile(blacklistElementList, blacklistFilePath))
                {
                    return;
                }
                InitBlacklistDetail(window.BlackListStackPanel, 0);
                window.BlackListNoneStackPanel.Visibility = Visibility.Visible;
                window.BlacklistCurrentPageTextBlock.Text = "1";
                window.BlacklistTotalPageTextBlock.Text = "1";
                window.BlacklistJumpPageTextBox.Text = "1";
            }));
        }

        /// <summary>
        /// Each paging handler recomputes the total page count from the current list size and
        /// passes it to PageBLL along with InitBlacklistDetail as the callback that refills the
        /// rows.
        /// </summary>
        internal static void BlacklistFirstPageChanged(MainWindow window)
        {

            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            PageBLL.FirstPageChanged(window.BlackListStackPanel, window.BlacklistCurrentPageTextBlock, window.BlacklistJumpPageTextBox, totalPage, InitBlacklistDetail);
        }

        internal static void BlacklistPreviousPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            PageBLL.PreviousPageChanged(window.BlackListStackPanel, window.BlacklistCurrentPageTextBlock, window.BlacklistJumpPageTextBox, totalPage, InitBlacklistDetail);
        }

        internal static void BlacklistNextPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            PageBLL.NextPageChanged(window.BlackListStackPanel, window.BlacklistCurrentPageTextBlock, window.BlacklistJumpPageTextBox, totalPage, InitBlacklistDetail);
        }

        internal static void BlacklistLastPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            PageBLL.LastPageChanged(window.BlackListStackPanel, window.BlacklistCurrentPageTextBlock, window.BlacklistJumpPageTextBox, totalPage, InitBlacklistDetail);
        }

        internal static void BlacklistJumpPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (blacklistElementList == null || blacklistElementList.Elements == null)
                return;
            int totalPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            PageBLL.JumpPageChanged(window.BlackListStackPanel, window.BlacklistCurrentPageTextBlock, window.BlacklistJumpPageTextBox, totalPage, InitBlacklistDetail);
        }

        /// <summary>
        /// Fills the row views in order, starting from element index indexMin. Each row gets a
        /// 1-based order number; rows past the end of the list are collapsed. Example: indexMin 20
        /// with 23 entries shows entries 21 to 23 in the first three rows and collapses the other
        /// seven.
        /// </summary>
        internal static void InitBlacklistDetail(StackPanel blacklistStackPanel, int indexMin)
        {
            if (blacklistStackPanel == null || blacklistElementList == null)
                return;
            int startIndex = indexMin;
            // The work is queued on the panel's dispatcher, and startIndex is a local copy, so
            // callers on any thread can pass indexMin.
            blacklistStackPanel.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                for (int i = 1; i < blacklistStackPanel.Children.Count; i++)
                {
                    ListElementViewModel viewModel = blacklistStackPanel.Children[i] as ListElementViewModel;
                    if (viewModel != null)
                    {
                        if (startIndex < blacklistElementList.Elements.Count)
                        {
                            BlacklistSettingModel.Element element = blacklistElementList.Elements[startIndex];
                            viewModel.OrderNumTextBox.Text = (startIndex + 1).ToString();
                            viewModel.RefreshModel(element);
                            viewModel.Visibility = Visibility.Visible;
                        }
                        else
                            viewModel.Visibility = Visibility.Collapsed;
                        // startIndex advances only for children that are row views, so a child of
                        // another type does not use up an entry.
                        startIndex++;
                    }
                }
            }));
        }

        /// <summary>
        /// Redraws the current page after the list has changed. If that page no longer has any
        /// entries, it steps back one page, then updates the labels and the empty-state panel.
        /// </summary>
        internal static void RefreshBlackListModel(MainWindow window)
        {
            int currentPage = 1;
            int.TryParse(window.BlacklistCurrentPageTextBlock.Text.Trim(), out currentPage);
            int lastPage = (int)Math.Ceiling(blacklistElementList.Elements.Count / 10.0);
            int indexMin = (currentPage - 1) * 10;
            // Example: with 20 entries left and page 3 showing, indexMin 20 is at least 20, so the
            // page becomes 2 and indexMin becomes 10. Page 1 is never stepped back, because
            // indexMin there is 0.
            if (indexMin != 0 && indexMin >= blacklistElementList.Elements.Count)
            {
                currentPage -= 1;
                indexMin = (currentPage - 1) * 10;
            }
            InitBlacklistDetail(window.BlackListStackPanel, indexMin);
            // An empty list gives 0 pages; the empty-state panel is shown and the total is
            // displayed as 1, as in InitBlacklist.
            if (lastPage == 0)
            {
                window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.BlackListNoneStackPanel.Visibility = Visibility.Visible;
                }));
                lastPage = 1;
            }
            else
            {
                window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.BlackListNoneStackPanel.Visibility = Visibility.Collapsed;
                }));
            }

            // The current page, the jump box and the total are all set together, so they agree
            // after a page step-back.
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.BlacklistCurrentPageTextBlock.Text = currentPage.ToString();
                window.BlacklistJumpPageTextBox.Text = currentPage.ToString();
                window.BlacklistTotalPageTextBlock.Text = lastPage.ToString();
            }));
        }



        #endregion
    }
}
