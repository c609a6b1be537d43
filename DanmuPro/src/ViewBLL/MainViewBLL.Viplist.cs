/*
 * Keeps a paged viewer list (ten rows a page) in the shared fields viplistElementList and
 * viplistFilePath, loads it from a JSON file, and saves the whole list back after every add, clear
 * or delete. InitViplistElementList must run first, because every other method returns early while
 * the list is null. InitViplist builds ten reusable row controls, draws the first page and starts
 * a background thread. Every five seconds, that thread re-queries each element's stats and redraws
 * the current page through the window dispatcher. Row buttons are wired once per row, and they
 * enter or leave edit mode, open a detail dialog or delete.
 */
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        /// <summary>
        /// Static, keyed by element name. It holds the reply callback currently subscribed for that
        /// name, so the next refresh pass can unsubscribe it before subscribing its replacement.
        /// </summary>
        private static Dictionary<string, ClientProxy.OnSendUserDanmuDetailCallback> vipDetailHandlers = new Dictionary<string, ClientProxy.OnSendUserDanmuDetailCallback>();

        /// <summary>
        /// The save callback last attached to the shared tycoon dialog, kept so the next detail
        /// click can detach it first.
        /// </summary>
        private static DialogTycoonInfo.SaveButtonClick vipSaveHandler;

        /// <summary>
        /// 注入黑名单按钮功能
        /// </summary>
        internal static void BlackListButtonChanged(MainWindow window, ListElementViewModel listElementViewModel)
        {
            //编辑按钮
            ListEditorButtonChanged(window, listElementViewModel, ListBLL.ListType.BlackList.ToString());
            //删除按钮
            ListDeleteButtonChanged(window, listElementViewModel, ListBLL.ListType.BlackList.ToString());
            //双击可以开启编辑
            listElementViewModel.OnMouseDoubleLeftButtonDown += new ListElementViewModel.MouseDoubleLeftButtonDown(delegate ()
            {
                // Double-click puts the row into the same edit state as the edit button does:
                // editable text boxes, fixed widths, a highlight colour and swapped captions.
                ChangeTextBoxStyleToEditor(listElementViewModel.NickNameTextBox);

                ChangeTextBoxStyleToEditor(listElementViewModel.AddReasonTextBox);

                listElementViewModel.NickNameTextBox.Width = 100;

                listElementViewModel.AddReasonTextBox.Width = 215;

                // The highlight is reset to transparent when the edit is confirmed or cancelled.
                Color mColor = ColorUtils.Convert("#FFDDEFFF");

                listElementViewModel.Background = new SolidColorBrush(mColor);

                // The same page-button call runs again when the edit is confirmed or cancelled.
                // Guarding on isEditor means a second double-click during an edit does not make an
                // extra call.
                if (!listElementViewModel.isEditor)
                    ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                                                    window.BlacklistNextPageButton, window.BlacklistLastPageButton,
                                                    window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);

                // Set only after the check above, so the check sees the state from before this
                // double-click.
                listElementViewModel.isEditor = true;

                // The edit handler branches on the editor caption, and the delete handler compares
                // against the cancel caption. These captions therefore decide what the two buttons
                // do next.
                listElementViewModel.EditorButton.Content = "确定";

                listElementViewModel.DeleteButton.Content = "取消";

                listElementViewModel.AddReasonTextBox.Focus();

                // Select with the text length and zero length puts the caret after the last
                // character without selecting anything.
                listElementViewModel.AddReasonTextBox.Select(listElementViewModel.AddReasonTextBox.Text.Length, 0);
            });

        }

        /// <summary>
        /// 初始化高能榜
        /// </summary>
        internal static void InitViplist(MainWindow window, Settings settings, UniqueRoom room, LoginProxy loginProxy)
        {
            //读取高能榜数据 并存储 获取存储路径
            InitViplistElementList(settings, room);
            //构造高能榜ViewModel
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Ten rows are one page, which matches the division by 10 used for every page
                // count. The rows are reused for every page, and each page only changes the
                // element a row shows.
                for (int i = 0; i < 10; i++)
                {
                    VipListElementViewModel listElementViewModel = new VipListElementViewModel();

                    window.ViplistStackPanel.Children.Add(listElementViewModel);

                    // Handlers are attached once, when the row is created. They act on whatever
                    // element the row holds when clicked.
                    ViplistButtonChanged(window, listElementViewModel, loginProxy);

                    // Rows start collapsed, and InitViplistDetail shows only those it fills.
                    listElementViewModel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }));

            //设置高能榜的页码
            int currentPage = 1;
            // Start index of page 1.
            int tempRecord = 0;
            // InitViplistElementList leaves the field untouched when settings is null, so the list
            // may still be null here. In that case no page text is set and no refresh thread
            // starts.
            if (viplistElementList == null)
                return;
            // InitViplistDetail queues its work at the same dispatcher priority as the row
            // creation above, so the queue runs row creation first and the rows exist when they
            // are filled.
            InitViplistDetail(window.ViplistStackPanel, tempRecord);
            // Example: 23 elements give ceil(2.3) = 3 pages, 20 give 2, and 0 give 0.
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            if (totalPage == 0)
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Visible;
                }));
                // Shows "1 / 1" for an empty list while the empty-list panel is visible.
                totalPage = 1;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ViplistCurrentPageTextBlock.Text = currentPage.ToString();
                window.ViplistTotalPageTextBlock.Text = totalPage.ToString();
            }));
            //定时刷新高能榜
            RefreshVipListModelRealTime(window, loginProxy);
        }

        /// <summary>
        /// 初始化高能榜
        /// </summary>
        internal static void InitViplistElementList(Settings settings, UniqueRoom room)
        {
            // Returns without changing viplistElementList or viplistFilePath.
            if (settings == null)
                return;
            //获取高能榜文件路径
            viplistFilePath = ListBLL.InitViplistJsonFilePath(settings, room);
            //如果路径不存在或为空，则清空
            if (string.IsNullOrEmpty(viplistFilePath))
            {
                // No usable path gives an empty in-memory list.
                viplistElementList = new TycoonListSettingModel.ElementList();
                viplistFilePath = ListBLL.InitViplistJsonFilePath(settings, room);
                return;
            }

            // ReadList is expected to return null when the file cannot be parsed as an element
            // list.
            viplistElementList = ListBLL.ReadList<TycoonListSettingModel.ElementList>(viplistFilePath);
            //如果读取列表失败，则格式错误，清空
            if (viplistElementList == null)
            {
                // The path is recreated as a file and an empty list is used. The next successful
                // write replaces the file content.
                FileIO.CreateFile(viplistFilePath);
                viplistElementList = new TycoonListSettingModel.ElementList();
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        internal static void AddViplist(MainWindow window)
        {
            if (window == null)
                return;
            // Only one add panel can be open at a time.
            if (window.ViplistAddBorder.Visibility.Equals(System.Windows.Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再添加，请完成添加后重试", "警告");
                return;
            }
            // Loops over rows start at child 1 throughout, so the panel's first child is never
            // treated as a row.
            for (int i = 1; i < window.ViplistStackPanel.Children.Count; i++)
            {
                ListElementViewModel lastElement = window.ViplistStackPanel.Children[i] as ListElementViewModel;
                // Any child that is not a list row ends the method without opening the add panel.
                if (lastElement == null)
                    return;
                // The last row is collapsed while the add panel is open. AddViplistConfirm and
                // AddViplistCancel make it visible again when the page still has elements for it.
                if (lastElement.Visibility == System.Windows.Visibility.Visible && i == window.ViplistStackPanel.Children.Count - 1)
                {
                    lastElement.Visibility = System.Windows.Visibility.Collapsed;
                }
                // A row in edit mode blocks adding, since both change the list and the page
                // buttons.
                if (lastElement.Visibility == System.Windows.Visibility.Visible && lastElement.isEditor)
                {
                    DialogBLL.Warning("编辑中无法添加，请完成编辑后重试", "警告");
                    return;
                }
            }
            window.ViplistAddBorder.Visibility = System.Windows.Visibility.Visible;
            // Paired with the same call in AddViplistConfirm and AddViplistCancel when the add
            // panel closes.
            ChangePageButtonStyleIsEnable(window.ViplistFirstPageButton, window.ViplistPreviousPageButton,
                                            window.ViplistNextPageButton, window.ViplistLastPageButton,
                                            window.ViplistJumpPageButton, window.ViplistJumpPageTextBox);
            // The empty-list panel is hidden while adding. AddViplistCancel shows it again if the
            // list is still empty.
            window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Collapsed;
            window.ViplistNickNameTextBox.Clear();
            window.ViplistReasonTextBox.Clear();
        }

        /// <summary>
        /// 添加->确定
        /// </summary>
        /// <param name="window"></param>
        internal static void AddViplistConfirm(MainWindow window)
        {
            // Returns silently when the list was never loaded.
            if (window == null || viplistElementList == null || viplistElementList.Elements == null)
                return;
            // Names and reasons are compared and stored trimmed.
            string nickName = window.ViplistNickNameTextBox.Text.Trim();
            string reason = window.ViplistReasonTextBox.Text.Trim();
            if (string.IsNullOrEmpty(nickName))
            {
                DialogBLL.Warning("昵称不能为空", "警告");
                return;
            }
            // Length counts UTF-16 code units.
            if (nickName.Length > 30)
            {
                DialogBLL.Warning("昵称不能超过30个字", "警告");
                return;
            }
            // An empty reason is allowed.
            if (!string.IsNullOrEmpty(reason) && reason.Length > 100)
            {
                DialogBLL.Warning("备注不能超过100个字", "警告");
                return;
            }
            // The duplicate check is an exact, case-sensitive comparison against every element,
            // not just the current page.
            for (int i = 0; i < viplistElementList.Elements.Count; i++)
            {
                if (viplistElementList.Elements[i].Name.Equals(nickName))
                {
                    DialogBLL.Warning("昵称不能重复", "警告");
                    return;
                }
            }
            // The new element is appended at the end, so it belongs on the last page. CreateStamp
            // is in seconds from DateTimeBLL.
            TycoonListSettingModel.Element el = new TycoonListSettingModel.Element();
            el.Name = nickName;
            el.Reason = reason;
            el.IsAddToVip = true;
            el.CreateStamp = DateTimeBLL.CurrentSecondStamp();
            viplistElementList.Elements.Add(el);
            // If the write fails, the method stops before any row, page button or panel is
            // changed.
            if (!ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath))
                return;

            // Example: on page 1 with 3 elements, adding gives 4 elements and 1 page, so
            // currentPage is not less than totalPage. The loop then finds row 4 collapsed, numbers
            // it "4", fills it and shows it. With 10 elements on page 1, adding gives 2 pages. Row
            // 10, collapsed by AddViplist, is shown again unchanged, and the new element waits on
            // page 2.
            int currentPage = 0;
            int.TryParse(window.ViplistCurrentPageTextBlock.Text, out currentPage);
            double totalPage = System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            //只有高能榜添加在最后面，需要对上一个对象进行刷新并展示
            for (int i = 1; i < window.ViplistStackPanel.Children.Count; i++)
            {
                VipListElementViewModel lastElement = window.ViplistStackPanel.Children[i] as VipListElementViewModel;
                // When the current page is not the last, the row hidden by AddViplist belongs to
                // this page and is restored.
                if (currentPage < totalPage && i == window.ViplistStackPanel.Children.Count - 1)
                {
                    lastElement.Visibility = System.Windows.Visibility.Visible;
                }
                if (lastElement.Visibility == System.Windows.Visibility.Collapsed)
                {
                    // The first collapsed row is the slot right after the page's last element.
                    // That is correct only on the last page, where the new element is the list's
                    // last, hence the count as its number.
                    lastElement.OrderNumTextBox.Text = viplistElementList.Elements.Count.ToString();
                    lastElement.RefreshVipModel(el);
                    lastElement.Visibility = System.Windows.Visibility.Visible;
                    break;
                }
            }
            // Re-enables paging after the call made in AddViplist.
            ChangePageButtonStyleIsEnable(window.ViplistFirstPageButton, window.ViplistPreviousPageButton,
                                            window.ViplistNextPageButton, window.ViplistLastPageButton,
                                            window.ViplistJumpPageButton, window.ViplistJumpPageTextBox);

            // Closing the panel also lets the background refresh run again, since it skips while
            // this border is visible.
            window.ViplistAddBorder.Visibility = System.Windows.Visibility.Collapsed;
            //刷新总页码
            window.ViplistTotalPageTextBlock.Text = System.Math.Ceiling((double)viplistElementList.Elements.Count / 10).ToString();
        }

        /// <summary>
        /// 添加->取消
        /// </summary>
        /// <param name="window"></param>
        internal static void AddViplistCancel(MainWindow window)
        {
            // Returns silently when the list was never loaded.
            if (window == null || viplistElementList == null || viplistElementList.Elements == null)
                return;
            window.ViplistAddBorder.Visibility = System.Windows.Visibility.Collapsed;
            ChangePageButtonStyleIsEnable(window.ViplistFirstPageButton, window.ViplistPreviousPageButton,
                                            window.ViplistNextPageButton, window.ViplistLastPageButton,
                                            window.ViplistJumpPageButton, window.ViplistJumpPageTextBox);
            // AddViplist hid the empty-list panel, so it is shown again when nothing was added.
            if (viplistElementList.Elements.Count == 0)
            {
                window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            int currentPage = 0;
            int.TryParse(window.ViplistCurrentPageTextBlock.Text, out currentPage);
            double totalPage = System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            //只有本来在最后面，需要对上一个对象进行刷新并展示
            int viplistEleCount = window.ViplistStackPanel.Children.Count;
            // Restores the row collapsed by AddViplist when the page is full. That is either any
            // page before the last, or the last page when the count is a multiple of 10. Example:
            // 20 elements on page 2 gives 2 == 2 and 20 % 10 == 0, so the row is shown. 15
            // elements on page 2 leave row 10 collapsed, as it was before.
            if (currentPage < totalPage || (currentPage == totalPage && viplistElementList.Elements.Count % 10 == 0))
            {
                ListElementViewModel lastElement = window.ViplistStackPanel.Children[viplistEleCount - 1] as ListElementViewModel;
                if (lastElement == null)
                    return;
                lastElement.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        internal static void ClearViplist(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null || string.IsNullOrEmpty(viplistFilePath))
                return;
            // Clearing is blocked while adding or editing, like adding is.
            if (window.ViplistAddBorder.Visibility.Equals(System.Windows.Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再清空，请完成添加后重试", "警告");
                return;
            }
            for (int i = 1; i < window.ViplistStackPanel.Children.Count; i++)
            {
                ListElementViewModel lastElement = window.ViplistStackPanel.Children[i] as ListElementViewModel;
                if (lastElement == null)
                    return;
                if (lastElement.Visibility == System.Windows.Visibility.Visible && lastElement.isEditor)
                {
                    DialogBLL.Warning("编辑中无法清空，请完成编辑后重试", "警告");
                    return;
                }
            }
            // The clear runs in the QuestionOk callback, which receives the dialog result.
            DialogBLL.QuestionOk("确定清空吗？", "清空", "确定", "取消", delegate (Calabash.Dialog.DialogResult dr)
            {
                // The in-memory list is emptied before the write.
                viplistElementList.Elements.Clear();

                if (!ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath))
                    return;

                // Index 0 against an empty list collapses every row.
                InitViplistDetail(window.ViplistStackPanel, 0);

                // Resets the current, total and jump page texts to 1 and shows the empty-list
                // panel.
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate ()
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Visible;

                    window.ViplistCurrentPageTextBlock.Text = "1";

                    window.ViplistTotalPageTextBlock.Text = "1";

                    window.ViplistJumpPageTextBox.Text = "1";

                }));
            });
        }

        #region 高能榜翻页按钮

        /// <summary>
        /// 高能榜首页
        /// </summary>
        internal static void ViplistFirstPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null)
                return;
            // PageBLL gets the page count and InitViplistDetail as the callback that redraws rows
            // from a start index.
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            PageBLL.FirstPageChanged(window.ViplistStackPanel, window.ViplistCurrentPageTextBlock, window.ViplistJumpPageTextBox,
                                      totalPage, new Action<System.Windows.Controls.StackPanel, int>(InitViplistDetail));
            // Of the five paging handlers, only this one also rewrites the total page text.
            window.ViplistTotalPageTextBlock.Text = Convert.ToString(totalPage);
        }

        /// <summary>
        /// 高能榜上一页
        /// </summary>
        internal static void ViplistPreviousPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null)
                return;
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            PageBLL.PreviousPageChanged(window.ViplistStackPanel, window.ViplistCurrentPageTextBlock, window.ViplistJumpPageTextBox,
                                          totalPage, new Action<System.Windows.Controls.StackPanel, int>(InitViplistDetail));
        }

        /// <summary>
        /// 高能榜下一页
        /// </summary>
        internal static void ViplistNextPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null)
                return;
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            // Same page count as above, so PageBLL can stop at the last page.
            PageBLL.NextPageChanged(window.ViplistStackPanel, window.ViplistCurrentPageTextBlock, window.ViplistJumpPageTextBox,
                                      totalPage, new Action<System.Windows.Controls.StackPanel, int>(InitViplistDetail));
        }

        /// <summary>
        /// 高能榜末页
        /// </summary>
        internal static void ViplistLastPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null)
                return;
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            PageBLL.LastPageChanged(window.ViplistStackPanel, window.ViplistCurrentPageTextBlock, window.ViplistJumpPageTextBox,
                                      totalPage, new Action<System.Windows.Controls.StackPanel, int>(InitViplistDetail));
        }

        /// <summary>
        /// 高能榜跳页
        /// </summary>
        internal static void ViplistJumpPageChanged(MainWindow window)
        {
            if (window == null)
                return;
            if (viplistElementList == null || viplistElementList.Elements == null)
                return;
            int totalPage = (int)System.Math.Ceiling((double)viplistElementList.Elements.Count / 10);
            // PageBLL reads the jump text box and checks it against totalPage before calling
            // InitViplistDetail.
            PageBLL.JumpPageChanged(window.ViplistStackPanel, window.ViplistCurrentPageTextBlock, window.ViplistJumpPageTextBox,
                                      totalPage, new Action<System.Windows.Controls.StackPanel, int>(InitViplistDetail));
        }
        #endregion

        /// <summary>
        /// 刷新当前页面数据
        /// </summary>
        internal static void InitViplistDetail(System.Windows.Controls.StackPanel viplistStackPanel, int indexMin)
        {
            // Can be called from the refresh thread, because all control access below is queued to
            // the panel's dispatcher.
            if (viplistStackPanel == null || viplistElementList == null)
                return;
            // A local copy that the queued delegate advances as it fills rows.
            int startIndex = indexMin;
            viplistStackPanel.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate ()
            {
                // Rows are filled in order from indexMin. Example: indexMin 10 with 13 elements
                // puts elements 10, 11 and 12 into rows 1 to 3 with numbers 11 to 13, and rows 4
                // to 10 are collapsed.
                for (int i = 1; i < viplistStackPanel.Children.Count; i++)
                {
                    VipListElementViewModel listElementViewModel = viplistStackPanel.Children[i] as VipListElementViewModel;
                    if (listElementViewModel != null)
                    {
                        if (startIndex < viplistElementList.Elements.Count)
                        {
                            TycoonListSettingModel.Element element = viplistElementList.Elements[startIndex];
                            // Pre-increment turns the 0-based index into the 1-based order number
                            // shown.
                            listElementViewModel.OrderNumTextBox.Text = (++startIndex).ToString();
                            listElementViewModel.RefreshVipModel(element);
                            // Draws the element's current and last tycoon level into the row's
                            // level panel.
                            RefreshTycoonLevel(element.TycoonLevel, element.TycoonLastLevel, listElementViewModel._levelWrapPanel);
                            listElementViewModel.Visibility = System.Windows.Visibility.Visible;

                        }
                        else
                        {
                            // Rows past the end of the list are hidden, so a short last page shows
                            // fewer rows.
                            listElementViewModel.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 刷新查询高能榜
        /// </summary>
        internal static void RefreshVipListModel(MainWindow window, LoginProxy loginProxy)
        {
            // Returns when no room is set or the list was never loaded.
            if (window == null || window.room == null || viplistElementList == null)
                return;
            int tempMin = 0, lastPage = 0, currentPage = 0;
            // The page and start index are read from the page text on the UI thread, because this
            // method runs on the refresh thread.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                currentPage = 1;
                int.TryParse(window.ViplistCurrentPageTextBlock.Text.Trim(), out currentPage);
                lastPage = (int)Math.Ceiling((double)viplistElementList.Elements.Count / 10);
                tempMin = (currentPage - 1) * 10;
                // Steps back one page when the current page now starts past the end, for example
                // after deletions. Example: 20 elements on page 3 gives tempMin 20 ≥ 20, so the
                // page becomes 2 and tempMin 10. tempMin 0 is exempt, so an empty list stays on
                // page 1.
                if (tempMin != 0 && tempMin >= viplistElementList.Elements.Count)
                {
                    currentPage--;
                    tempMin = (currentPage - 1) * 10;
                }
            }));
            // The platform ID of the window's room is mapped to the ID that TycoonBLL expects.
            int BigDataId = AppBLL.GetBigDataIdByPlatformID(window.room.PlatformId);
            // Every element from the page start to the end of the list is refreshed, including
            // those on later pages.
            for (int i = tempMin; i < viplistElementList.Elements.Count; i++)
            {
                #region 刷新数据
                TycoonListSettingModel.Element tempElement = viplistElementList.Elements[i];
                // Elements with an Id that are not self-added are fetched synchronously. A null
                // result leaves their stored stats unchanged.
                if (tempElement.Id != null && !tempElement.IsSelfAdd)
                {
                    TycoonCardModel tycoonData = TycoonBLL.GetTycoonCardData(BigDataId, viplistElementList.Elements[i].Id, loginProxy);
                    if (tycoonData != null)
                    {
                        tempElement.AllTimeGiftValue = tycoonData.Data.Base.AllTimeGiftValue;
                        tempElement.AllTimeMsgNum = tycoonData.Data.Base.AllTimeMsgNum;
                    }
                }
                else if (tempElement.IsSelfAdd)
                {
                    // Self-added elements are requested by Id and name from ClientProxy's room,
                    // and the result arrives later through OnSendUserDanmuDetailEvent.
                    ClientProxy.Instance().ReqUserDanmuTotalResult(ClientProxy.Instance().PlatformId, ClientProxy.Instance().RoomName, tempElement.Id, tempElement.Name);
                    // While disconnected, the stats shown are zero until a reply arrives.
                    if (!window.isConnect)
                    {
                        tempElement.AllTimeGiftValue = 0;
                        tempElement.AllTimeMsgNum = 0;
                    }
                    // One handler is kept per hand-added viewer name; each pass replaces the one
                    // subscribed before for that name. Each reply runs every kept handler, and only
                    // the one whose captured name matches the reply's first detail item writes to
                    // its element.
                    ClientProxy.OnSendUserDanmuDetailCallback detailHandler = new ClientProxy.OnSendUserDanmuDetailCallback(delegate (List<Calabash.Protocol.Daemon.DetailItem> details)
                    {
                        // Only the first detail item of a reply is read.
                        if (details == null || details.Count <= 0)
                            return;
                        Calabash.Protocol.Daemon.DetailItem detail = details[0];
                        if (detail == null)
                            return;
                        if (detail.userName.Equals(tempElement.Name))
                        {
                            tempElement.AllTimeGiftValue = Convert.ToDouble(detail.giftValue);
                            tempElement.AllTimeMsgNum = detail.chatNum;
                        }
                    });
                    ClientProxy.OnSendUserDanmuDetailCallback oldHandler;
                    // Without this removal, each five-second pass would add another subscription
                    // for the same name.
                    if (vipDetailHandlers.TryGetValue(tempElement.Name, out oldHandler))
                        ClientProxy.Instance().OnSendUserDanmuDetailEvent -= oldHandler;
                    vipDetailHandlers[tempElement.Name] = detailHandler;
                    ClientProxy.Instance().OnSendUserDanmuDetailEvent += detailHandler;
                }
                #endregion
            }
            // Queued after the page calculation above at the same priority, so it redraws with
            // that page's start index and values.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                InitViplistDetail(window.ViplistStackPanel, tempMin);
                // An empty list shows the empty-list panel and a total of 1 page.
                if (lastPage == 0)
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Visible;
                    lastPage = 1;
                }
                else
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                // The jump box is kept in step with the page actually shown after any step back.
                window.ViplistCurrentPageTextBlock.Text = currentPage.ToString();
                window.ViplistJumpPageTextBox.Text = currentPage.ToString();
                window.ViplistTotalPageTextBlock.Text = lastPage.ToString();
            }));
        }

        /// <summary>
        /// Does the same page adjustment and redraw as RefreshVipListModel but without fetching
        /// stats, all in one dispatcher call. The delete handler uses it for vip rows.
        /// </summary>
        internal static void RefreshVipListModelNoQuery(MainWindow window)
        {
            if (window == null || viplistElementList == null)
                return;
            int tempMin = 0, lastPage = 0, currentPage = 0;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                currentPage = 1;
                int.TryParse(window.ViplistCurrentPageTextBlock.Text.Trim(), out currentPage);
                lastPage = (int)Math.Ceiling((double)viplistElementList.Elements.Count / 10);
                tempMin = (currentPage - 1) * 10;
                if (tempMin != 0 && tempMin >= viplistElementList.Elements.Count)
                {
                    currentPage--;
                    tempMin = (currentPage - 1) * 10;
                }
                InitViplistDetail(window.ViplistStackPanel, tempMin);
                if (lastPage == 0)
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Visible;
                    lastPage = 1;
                }
                else
                {
                    window.VipListNoneStackPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                window.ViplistCurrentPageTextBlock.Text = currentPage.ToString();
                window.ViplistJumpPageTextBox.Text = currentPage.ToString();
                window.ViplistTotalPageTextBlock.Text = lastPage.ToString();
            }));

        }

        /// <summary>
        /// 定时刷新高能榜
        /// </summary>
        internal static void RefreshVipListModelRealTime(MainWindow window, LoginProxy loginProxy)
        {
            if (window == null)
                return;
            // The loop ends when the window sets isSwichRoom, or on the first exception.
            Thread thread = new Thread(new ThreadStart(delegate ()
            {
                while (!window.isSwichRoom)
                {
                    try
                    {
                        //添加的时候不能刷新，防止添加失败
                        bool addBorderCollapsed = window.Dispatcher.Invoke(() => window.ViplistAddBorder.Visibility == System.Windows.Visibility.Collapsed);
                        if (addBorderCollapsed)
                        {
                            // Skipped while the add panel is open. Redrawing rows then could show
                            // the row that AddViplist collapsed.
                            RefreshVipListModel(window, loginProxy);
                        }
                        // One pass every five seconds, counted from the end of the previous pass.
                        Thread.Sleep(5000);
                    }
                    catch
                    {
                        // Any exception, including one from the dispatcher call, stops refreshing
                        // for good.
                        break;
                    }
                }
            }));
            // A background thread does not keep the process running after the main window closes.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 注入高能榜按钮功能
        /// </summary>
        internal static void ViplistButtonChanged(MainWindow window, VipListElementViewModel vipListElementViewModel, LoginProxy loginProxy)
        {
            //查看详情
            VipListCheckDetailButtonChanged(window, vipListElementViewModel, loginProxy);

            //删除按钮
            ListDeleteButtonChanged(window, vipListElementViewModel, ListBLL.ListType.VipList.ToString());
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="window"></param>
        /// <param name="listElementViewModel"></param>
        internal static void ListEditorButtonChanged(MainWindow window, ListElementViewModel listElementViewModel, string listType)
        {
            // Blacklist rows get no edit handler when the blacklist was not loaded. Vip rows skip
            // this check.
            if (listType == ListBLL.ListType.BlackList.ToString())
            {
                if (blacklistElementList == null || blacklistElementList.Elements == null || string.IsNullOrEmpty(blacklistFilePath))
                    return;
            }

            // A single handler acts as both edit and confirm. The edit caption enters edit mode,
            // and any other caption runs the confirm branch.
            listElementViewModel.EditorButton.Click += new System.Windows.RoutedEventHandler(delegate (object o, System.Windows.RoutedEventArgs e)
            {
                if (listElementViewModel.EditorButton.Content.Equals("编辑"))
                {
                    ChangeTextBoxStyleToEditor(listElementViewModel.NickNameTextBox);

                    ChangeTextBoxStyleToEditor(listElementViewModel.AddReasonTextBox);

                    listElementViewModel.NickNameTextBox.Width = 100;

                    listElementViewModel.AddReasonTextBox.Width = 215;

                    Color mColor = ColorUtils.Convert("#FFDDEFFF");

                    listElementViewModel.Background = new SolidColorBrush(mColor);

                    listElementViewModel.isEditor = true;

                    listElementViewModel.EditorButton.Content = "确定";

                    listElementViewModel.DeleteButton.Content = "取消";

                    // Page buttons of the row's own list are toggled. The confirm branch toggles
                    // them back.
                    if (listType == ListBLL.ListType.BlackList.ToString())
                    {
                        ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                                                          window.BlacklistNextPageButton, window.BlacklistLastPageButton,
                                                          window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
                    }
                    else if (listType == ListBLL.ListType.VipList.ToString())
                    {
                        ChangePageButtonStyleIsEnable(window.ViplistFirstPageButton, window.ViplistPreviousPageButton,
                                                            window.ViplistNextPageButton, window.ViplistLastPageButton,
                                                            window.ViplistJumpPageButton, window.ViplistJumpPageTextBox);
                    }
                }
                else
                {
                    // Trimmed, with the same limits as in AddViplistConfirm.
                    string nickName = listElementViewModel.NickNameTextBox.Text.Trim();
                    string reason = listElementViewModel.AddReasonTextBox.Text.Trim();

                    if (string.IsNullOrEmpty(nickName))
                    {
                        DialogBLL.Warning("昵称不能为空", "警告");
                        return;
                    }
                    if (nickName.Length > 30)
                    {
                        DialogBLL.Warning("昵称不能超过30个字", "警告");
                        return;
                    }
                    if (!string.IsNullOrEmpty(reason) && reason.Length > 100)
                    {
                        DialogBLL.Warning("理由不能超过100个字", "警告");
                        return;
                    }

                    if (listType == ListBLL.ListType.BlackList.ToString())
                    {
                        // The duplicate check, history clear and Id reset apply only when the name
                        // actually changed.
                        if (!listElementViewModel.element.Name.Equals(nickName))
                        {
                            for (int i = 0; i < blacklistElementList.Elements.Count; i++)
                            {
                                if (blacklistElementList.Elements[i].Name.Equals(nickName))
                                {
                                    DialogBLL.Warning("昵称不能重复", "警告");
                                    return;
                                }
                            }
                            //改变昵称会清空历史记录
                            listElementViewModel.element.BlacklistHistory.Clear();
                            //昵称变更id会清空
                            listElementViewModel.element.Id = string.Empty;
                        }
                        // The element is changed in place, so the list holding it is saved as a
                        // whole.
                        listElementViewModel.element.Name = nickName;
                        listElementViewModel.element.Reason = reason;
                        // On a failed write the row stays in edit mode with the new values in
                        // memory.
                        if (!ListBLL.WriteListJsonToFile<BlacklistSettingModel.ElementList>(blacklistElementList, blacklistFilePath))
                            return;
                        ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                                                        window.BlacklistNextPageButton, window.BlacklistLastPageButton,
                                                        window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
                    }

                    // Leaves edit mode. Tooltips show the full confirmed text.
                    ChangeTextBoxStyleToEnsure(listElementViewModel.NickNameTextBox);
                    ChangeTextBoxStyleToEnsure(listElementViewModel.AddReasonTextBox);
                    listElementViewModel.NickNameTextBox.ToolTip = nickName;
                    listElementViewModel.AddReasonTextBox.ToolTip = reason;
                    listElementViewModel.Background = System.Windows.Media.Brushes.Transparent;
                    listElementViewModel.isEditor = false;
                    listElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");
                    listElementViewModel.DeleteButton.Content = Encrypt.TEXT("删除");
                }
            });

        }

        /// <summary>
        /// 高能榜查看详情
        /// </summary>
        /// <param name="window"></param>
        /// <param name="vipListElementViewModel"></param>
        /// <param name="loginProxy"></param>
        internal static void VipListCheckDetailButtonChanged(MainWindow window, VipListElementViewModel vipListElementViewModel, LoginProxy loginProxy)
        {
            if (window == null || vipListElementViewModel == null)
                return;
            // On vip rows the editor button opens the detail dialog instead of editing.
            vipListElementViewModel.EditorButton.Click += new System.Windows.RoutedEventHandler(delegate (object o, System.Windows.RoutedEventArgs e)
            {
                TycoonDialogManagerModel manaMgr = TycoonDialogManagerModel.Instance();
                // A save handler is added on every detail click to the shared dialog instance,
                // replacing the one added before, so a save runs only for the row last opened.
                if (vipSaveHandler != null)
                    manaMgr.tycoonDialogInfo.OnSaveButtonClick -= vipSaveHandler;
                vipSaveHandler = new DialogTycoonInfo.SaveButtonClick(delegate (string remark, TycoonListSettingModel.Element tempElement)
                {
                    // Reads the row's element when saving, so a row reused for another page saves
                    // against the element it then holds.
                    TycoonSaveRemark(window, vipListElementViewModel.vipElement, remark, tempElement);
                });
                manaMgr.tycoonDialogInfo.OnSaveButtonClick += vipSaveHandler;
                TycoonDetailModel tycoonDetailModel = null;
                // Without an Id no detail is fetched, and the dialog gets a null detail model.
                if (vipListElementViewModel.vipElement.Id != null)
                {
                    tycoonDetailModel = TycoonProxy.Instance().GetTycoonDetailData(vipListElementViewModel.vipElement.Id, loginProxy);
                }
                // Fills the shared dialog with the element and its detail, passes null to
                // AddButton, then shows it.
                manaMgr.AddInfo(vipListElementViewModel.vipElement).DetailInfo(tycoonDetailModel).AddButton(null).ShowDialogInfo();
            });
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="window"></param>
        /// <param name="listElementViewModel"></param>
        internal static void ListDeleteButtonChanged(MainWindow window, ListElementViewModel listElementViewModel, string listType)
        {
            // The list type string picks which list, file and redraw the delete handler uses.
            if (listType == ListBLL.ListType.BlackList.ToString())
            {
                if (blacklistElementList == null || blacklistElementList.Elements == null || string.IsNullOrEmpty(blacklistFilePath))
                    return;
                // One handler per row. Its branch is chosen by the delete caption.
                listElementViewModel.DeleteButton.Click += new System.Windows.RoutedEventHandler(delegate (object o, System.Windows.RoutedEventArgs e)
                {
                    // On the blacklist the delete button also serves as the cancel button while
                    // editing. Cancel reloads the row from its element so typed text is dropped.
                    // The edit caption is reset here as well.
                    if (listElementViewModel.DeleteButton.Content.Equals(Encrypt.TEXT("取消")))
                    {
                        ChangeTextBoxStyleToEnsure(listElementViewModel.NickNameTextBox);

                        ChangeTextBoxStyleToEnsure(listElementViewModel.AddReasonTextBox);

                        listElementViewModel.DeleteButton.Content = Encrypt.TEXT("删除");

                        listElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");

                        listElementViewModel.Background = System.Windows.Media.Brushes.Transparent;

                        listElementViewModel.isEditor = false;

                        // RefreshModel redraws the row from its element.
                        listElementViewModel.RefreshModel(listElementViewModel.element);

                        // Re-enables blacklist paging after the call made on entering edit mode.
                        ChangePageButtonStyleIsEnable(window.BlacklistFirstPageButton, window.BlacklistPreviousPageButton,
                                                        window.BlacklistNextPageButton, window.BlacklistLastPageButton,
                                                        window.BlacklistJumpPageButton, window.BlacklistJumpPageTextBox);
                    }
                    else
                    {
                        // The removal runs in the QuestionOk callback.
                        DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", delegate (Calabash.Dialog.DialogResult dr)
                        {
                            // Removed by reference, so the row's own element object is taken out.
                            blacklistElementList.Elements.Remove(listElementViewModel.element);

                            if (!ListBLL.WriteListJsonToFile<BlacklistSettingModel.ElementList>(blacklistElementList, blacklistFilePath))
                                return;

                            // Redraws the blacklist pages after the removal.
                            RefreshBlackListModel(window);
                        });
                    }
                });
            }
            else if (listType == ListBLL.ListType.VipList.ToString())
            {
                // Vip rows get no delete handler when the list was not loaded.
                if (viplistElementList == null || viplistElementList.Elements == null || string.IsNullOrEmpty(viplistFilePath))
                    return;
                // Rows that are not vip rows get no handler.
                VipListElementViewModel viplistElementViewModel = listElementViewModel as VipListElementViewModel;
                if (viplistElementViewModel == null)
                    return;
                //高能榜删除不需要变色，会自动刷新，变色会导致刷新出来非透明色
                viplistElementViewModel.DeleteButton.Click += new System.Windows.RoutedEventHandler(delegate (object o, System.Windows.RoutedEventArgs e)
                {
                    DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", delegate (Calabash.Dialog.DialogResult dr)
                    {
                        // Removed by reference, which is the element the row shows at click time.
                        viplistElementList.Elements.Remove(viplistElementViewModel.vipElement);

                        if (!ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath))
                            return;

                        // Redraws without a stats query, stepping back a page if the deletion
                        // emptied the current one.
                        RefreshVipListModelNoQuery(window);

                    });
                });
            }
        }

    }

}
