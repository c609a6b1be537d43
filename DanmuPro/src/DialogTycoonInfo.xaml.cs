/*
 * Shows one reusable popup window with a user's message counts, gift values, level, active times
 * and favourite anchor styles, plus a VIP add button and a remark box. Callers get the single
 * instance through Instance() and configure it by chaining OpenAdvBar, DetailInfo, AddInfo and
 * AddButton. Calling DetailInfo before AddInfo matters, because RefreshByAddInfo fills zeroed
 * placeholders and asks ClientProxy for all-time totals only while no detail model is held. Those
 * totals come back through SendUserDanmuTotalDetail and are written on the UI dispatcher. Saving
 * raises both save events with the remark text and the current element. Saving or closing then
 * clears the stored models and hides the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CalabashTools;
using Calabash.Protocol.Daemon;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.UserControls;
using DanmuPro.BLL;
using DanmuPro.ViewBLL;
using Calabash.Protocol;
using System.Collections.Generic;
using System.Windows.Input;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Calabash.Widget;

namespace DanmuPro
{
    public partial class DialogTycoonInfo : Window
    {
        /// <summary>
        /// Detail data for the user being shown. DetailInfo sets it, AddToVipButton_Click reads it,
        /// RefreshByAddInfo uses it to choose its path, and ClearData clears it.
        /// </summary>
        private TycoonDetailModel _detailModel;
        /// <summary>
        /// Element passed to AddInfo. It is the argument of both save events and the reference that
        /// the totals callback matches incoming results against.
        /// </summary>
        private TycoonListSettingModel.Element _element;
        /// <summary>
        /// List button that opened the dialog; it is restyled after a VIP add and stays null when
        /// AddButton is not called.
        /// </summary>
        private Button _addButton;
        private ClientProxy _clientProxy;

        /// <summary>
        /// Single shared window, created lazily by Instance(); the constructor is private, so
        /// callers reuse this object.
        /// </summary>
        static DialogTycoonInfo _dialogTycoonInfo;

        /// <summary>
        /// Banner text taken from TycoonProxy. It is kept between calls, so an earlier value
        /// remains when the key is missing later.
        /// </summary>
        private String _advBarList;

        public static DialogTycoonInfo Instance()
        {
            if (_dialogTycoonInfo == null)
            {
                _dialogTycoonInfo = new DialogTycoonInfo();
            }

            return _dialogTycoonInfo;
        }

        private DialogTycoonInfo()
        {
            InitializeComponent();
            this.ShieldingAlt();
            _clientProxy = ClientProxy.Instance();
        }

        private void InitAdvBar()
        {
            // Only key 1009 of the banner dictionary is read; ContainsKey guards the indexer,
            // which would throw on a missing key.
            if (TycoonProxy.Instance().tycoonBannerData.ContainsKey(1009))
            {
                _advBarList = TycoonProxy.Instance().tycoonBannerData[1009];
            }

            // Without banner text no AdvBar is built, and the panel keeps its current visibility.
            if (_advBarList == null || _advBarList == "")
            {
                return;
            }

            AdvBar advBar = new AdvBar(_advBarList);
            // Closing the banner collapses the whole detail stack panel that hosts it.
            advBar.OnCloseClickEvent += advBar_OnCloseClickEvent;
            TycoonDetailStackPanel.Visibility = Visibility.Visible;
            TycoonDetailStackPanel.Children.Add(advBar);
        }

        void advBar_OnCloseClickEvent()
        {
            TycoonDetailStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns this so calls can be chained, as DetailInfo, AddInfo and AddButton also do.
        /// </summary>
        internal DialogTycoonInfo OpenAdvBar()
        {
            InitAdvBar();
            return this;
        }

        internal DialogTycoonInfo DetailInfo(TycoonDetailModel detailModel)
        {
            _detailModel = detailModel;
            RefreshByDetailInfo(detailModel);
            return this;
        }

        internal DialogTycoonInfo AddInfo(TycoonListSettingModel.Element element)
        {
            _element = element;
            RefreshByAddInfo(element);
            return this;
        }

        internal DialogTycoonInfo AddButton(Button addButton)
        {
            _addButton = addButton;
            return this;
        }

        public delegate void SaveButtonClick(String remark, TycoonListSettingModel.Element element);

        public event SaveButtonClick OnSaveButtonClick;

        public event SaveButtonClick OnSaveCardButtonClick;

        private void RefreshByDetailInfo(TycoonDetailModel detailModel)
        {
            if (detailModel != null)
            {
                _detailModel = detailModel;
                LevelWrapPanel.Visibility = Visibility.Visible;
                MainViewBLL.RefreshTycoonLevel(detailModel.Data.Base.Level, detailModel.Data.Base.LastLevel, LevelWrapPanel);
                TycoonName.Text = detailModel.Data.Base.FromName;
                YesterdayMsgNumTextBlock.Text = Convert.ToString(detailModel.Data.Base.YesterdayMsgNum);
                SevenMsgNumTextBlock.Text = Convert.ToString(detailModel.Data.Base.SevenMsgNum);
                ThirtyMsgNumTextBlock.Text = Convert.ToString(detailModel.Data.Base.ThirtyMsgNum);
                AllTimeMsgNumTextBlock.Text = Convert.ToString(detailModel.Data.Base.AllTimeMsgNum);
                YesterdayGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(detailModel.Data.Base.YesterdayGiftValue);
                SevenGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(detailModel.Data.Base.SevenGiftValue);
                ThirtyGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(detailModel.Data.Base.ThirtyGiftValue);
                AllTimeGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(detailModel.Data.Base.AllTimeGiftValue);
                // The unit text shows 万 only for values of 10000 or more: 25000 gets the unit, and
                // 9999 gets an empty string.
                YesterdayGiftUnitTextBlock.Text = detailModel.Data.Base.YesterdayGiftValue >= 10000 ? Encrypt.TEXT("万") : "";
                SevenGiftUnitTextBlock.Text = detailModel.Data.Base.SevenGiftValue >= 10000 ? Encrypt.TEXT("万") : "";
                ThirtyGiftUnitTextBlock.Text = detailModel.Data.Base.ThirtyGiftValue >= 10000 ? Encrypt.TEXT("万") : "";
                AllTimeGiftUnitTextBlock.Text = detailModel.Data.Base.AllTimeGiftValue >= 10000 ? Encrypt.TEXT("万") : "";
                // The active-time row is shown only when GetActiveTimes returns text; an empty or
                // null result collapses it.
                String activeTimes = TycoonBLL.GetActiveTimes(detailModel.Data.ActiveTimes);
                if (!String.IsNullOrEmpty(activeTimes))
                {
                    TycoonActiveTimeWrapPanel.Visibility = Visibility.Visible;
                    ActiveTimesTextBlock.Text = Encrypt.TEXT("活跃时间：") + activeTimes;
                }
                else
                {
                    TycoonActiveTimeWrapPanel.Visibility = Visibility.Collapsed;
                }
                TycoonFavAnchorViewModel anchorsStyles = TycoonBLL.GetAnchorsFavStyles(detailModel.Data.FavAnchors);
                // One WrapPanel row is built for every two styles, and the loop below places the
                // styles into those rows in pairs.
                List<WrapPanel> wrapPanels = GetFavStyleWrapPanelList(anchorsStyles.FavAnchorStylesList.Count);
                for (int i = 0; i < anchorsStyles.FavAnchorStylesList.Count; i++)
                {
                    String style = anchorsStyles.FavAnchorStylesList[i];
                    ISet<TycoonFavAnchorViewModel.FavAnchor> anchors = anchorsStyles.FavAnchorStylesDic[style];
                    // A new empty FavAnchor is used when a style has no anchors, so the fluent
                    // calls below still receive an object.
                    TycoonFavAnchorViewModel.FavAnchor firstAnchor = new TycoonFavAnchorViewModel.FavAnchor();
                    if (anchors.Count > 0)
                    {
                        firstAnchor = anchors.First<TycoonFavAnchorViewModel.FavAnchor>();
                    }
                    // Styles fill rows in pairs. For i = 3, both i / 2 and (i - 1) / 2 give row 1,
                    // so styles 2 and 3 share the second row.
                    int wrapPanelIndex = i / 2;
                    if (i % 2 > 0)
                    {
                        wrapPanelIndex = (i - 1) / 2;
                    }
                    if (wrapPanelIndex > wrapPanels.Count)
                    {
                        return;
                    }
                    WrapPanel grid = wrapPanels[wrapPanelIndex];

                    // Each cell shows the style name and the first anchor of that style, together
                    // with the anchor's source link.
                    TycoonFavStyle tycoonFavStyle = new TycoonFavStyle().FavStyleOne(style).FavAnchorOne(firstAnchor.Anchor).FavAnchorLink(firstAnchor.SourceUrl);
                    if (grid != null)
                    {
                        grid.Children.Add(tycoonFavStyle);
                    }
                }
            }
        }

        private void RefreshByAddInfo(TycoonListSettingModel.Element element)
        {
            // With no detail data, every count starts at 0 and the all-time figures are requested
            // through ClientProxy. With detail data, only the remark and the add area are
            // refreshed, so the real figures stay.
            if (element != null && _detailModel == null)
            {
                AllTimeMsgNumTextBlock.Text = Encrypt.TEXT("0");
                AllTimeGiftValueTextBlock.Text = Encrypt.TEXT("0");

                if (_clientProxy != null)
                {
                    // The request carries the current platform, room, user id and name. The result
                    // is passed to SendUserDanmuTotalDetail, which checks that it still belongs to
                    // the shown element.
                    _clientProxy.ReqUserDanmuTotalResult(_clientProxy.PlatformId, _clientProxy.RoomName, element.Id, element.Name,
                       new ClientProxy.OnSendUserDanmuDetailCallback(SendUserDanmuTotalDetail));
                }

                TycoonName.Text = element.Name;
                SevenGiftValueTextBlock.Text = Encrypt.TEXT("0");
                SevenMsgNumTextBlock.Text = Encrypt.TEXT("0");
                YesterdayGiftValueTextBlock.Text = Encrypt.TEXT("0");
                YesterdayMsgNumTextBlock.Text = Encrypt.TEXT("0");
                ThirtyGiftValueTextBlock.Text = Encrypt.TEXT("0");
                ThirtyMsgNumTextBlock.Text = Encrypt.TEXT("0");

                RemarkTextBox.Text = element.Reason;

                LevelWrapPanel.Visibility = Visibility.Collapsed;
                // Clearing the favourite style rows removes cells left over from a previously
                // shown user.
                ChangeFavVisibility();
                TycoonActiveTimeWrapPanel.Visibility = Visibility.Collapsed;
                RefreshAddAndRemark(element.IsAddToVip, DateTimeBLL.Format2DateFull((int)element.CreateStamp).ToString());
            }
            else if (element != null && _detailModel != null)
            {
                RemarkTextBox.Text = element.Reason;
                RefreshAddAndRemark(element.IsAddToVip, DateTimeBLL.Format2DateFull((int)element.CreateStamp).ToString());
            }
        }

        /// <summary>
        /// An element already in the VIP list hides and disables the add button and shows its add
        /// time and remark. Otherwise the button is shown and enabled, and the time and remark rows
        /// are hidden.
        /// </summary>
        private void RefreshAddAndRemark(bool isAddToVip, String addTime)
        {
            AddGrid.Visibility = Visibility.Visible;
            AddToVipButton.Visibility = isAddToVip ? Visibility.Collapsed : Visibility.Visible;
            AddToVipButton.IsEnabled = !isAddToVip;
            AddTimeTextBlock.Text = addTime;
            AddTimeTextBlock.Visibility = isAddToVip ? Visibility.Visible : Visibility.Collapsed;
            RemarkWrapPanel.Visibility = isAddToVip ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Removes every favourite style row, and returns early while the panel or its children
        /// collection is not available.
        /// </summary>
        private void ChangeFavVisibility()
        {
            if (TycoonAllFavStyleStackPanel == null || TycoonAllFavStyleStackPanel.Children == null)
            {
                return;
            }
            TycoonAllFavStyleStackPanel.Children.Clear();
        }

        /// <summary>
        /// Fills one style/anchor cell. Text longer than three characters is cut to three plus
        /// "...", with the full text kept in the tooltip; a five-letter style shows its first three
        /// letters and "...". The anchor's source link goes into Tag, where
        /// FavStyleTextBlock_MouseLeftButtonDown reads it.
        /// </summary>
        private void ChangeCellFavVisibility(WrapPanel wrapPanel, TextBlock styleTextBlock, TextBlock anchorTextBlock, String style,
            TycoonFavAnchorViewModel.FavAnchor anchor)
        {
            wrapPanel.Visibility = Visibility.Visible;
            styleTextBlock.ToolTip = style;
            anchorTextBlock.ToolTip = anchor.Anchor;
            if (style.Length > 3)
            {
                style = style.Substring(0, 3) + "...";
            }
            styleTextBlock.Text = style;
            String styleFav = String.Empty;
            if (anchor != null && !String.IsNullOrEmpty(anchor.Anchor))
            {
                if (anchor.Anchor.Length > 3)
                {
                    styleFav = anchor.Anchor.Substring(0, 3) + "...";
                    anchorTextBlock.ToolTip = anchor.Anchor;
                }
                else
                {
                    styleFav = anchor.Anchor;
                }
                anchorTextBlock.Text = styleFav;
            }
            if (anchor != null && !String.IsNullOrEmpty(anchor.SourceUrl))
            {
                anchorTextBlock.Tag = anchor.SourceUrl;
            }
        }

        /// <summary>
        /// Clears old rows first so repeated refreshes do not stack, then adds ceil(count / 2)
        /// rows: a count of 5 gives 3 rows and a count of 0 gives none. Returns null when the panel
        /// is not available.
        /// </summary>
        private List<WrapPanel> GetFavStyleWrapPanelList(int count)
        {
            if (TycoonAllFavStyleStackPanel == null)
            {
                return null;
            }

            TycoonAllFavStyleStackPanel.Children.Clear();

            int rowCount = Convert.ToInt32(Math.Ceiling(count / 2.0));
            List<WrapPanel> wrapPanelList = new List<WrapPanel>();
            for (int i = 0; i < rowCount; i++)
            {
                WrapPanel wrapPanel = new WrapPanel();
                wrapPanel.Margin = new Thickness(0, 0, 0, 5);
                wrapPanelList.Add(wrapPanel);
                TycoonAllFavStyleStackPanel.Children.Add(wrapPanel);
            }
            return wrapPanelList;
        }

        /// <summary>
        /// Hiding instead of closing keeps the single instance usable, because a WPF window cannot
        /// be shown again once it is closed.
        /// </summary>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeFavVisibility();
            ClearData();
            Hide();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Both save events get the same remark and element. If a handler throws, the error is
            // logged in yellow and the dialog stays open with its data intact.
            try
            {
                if (OnSaveButtonClick != null)
                {
                    OnSaveButtonClick(RemarkTextBox.Text, _element);
                }

                if (OnSaveCardButtonClick != null)
                {
                    OnSaveCardButtonClick(RemarkTextBox.Text, _element);
                }

                ChangeFavVisibility();
                ClearData();
                Hide();    
            }
            catch (Exception ex)
            {
                ConsoleBLL.WriteLine("SaveButtonTestError:" + ex.ToString(), ConsoleColor.Yellow);
            }
            
        }

        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void AddToVipButton_Click(object sender, RoutedEventArgs e)
        {
            // Needs detail data to build the element added to the VIP list; when only AddInfo data
            // is present, the click does nothing.
            if (_detailModel == null || _detailModel.Data == null)
            {
                return;
            }

            TycoonListSettingModel.Element element = TycoonBLL.ChangeToViewModel(_detailModel.Data);

            MainViewBLL.TycoonAddClick(element);

            // Membership is read back from the VIP list after the add, and that result sets the
            // flags, the button style and the add area.
            bool isAdd = MainViewBLL.IsExsitTycoonFromVip(MainViewBLL.viplistElementList, element);

            _element.IsAddToVip = isAdd;
            _element.IsSelfAdd = !isAdd;
            if (_addButton != null)
            {
                MainViewBLL.ChangeTycoonButtonStyle(_addButton, isAdd);
            }
            RefreshAddAndRemark(isAdd, DateTimeBLL.Format2DateFull((int)element.CreateStamp).ToString());
        }

        private void FavStyleTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link comes from the clicked TextBlock's Tag. Only absolute http or https
            // addresses are passed to Process.Start; anything else is ignored.
            String link = Convert.ToString((sender as TextBlock).Tag);
            Uri linkUri;
            if (!String.IsNullOrEmpty(link) && Uri.TryCreate(link, UriKind.Absolute, out linkUri)
                && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(link);
            }
        }

        private void FavStyleTextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor on hover marks the text as clickable, and MouseLeave restores the
            // arrow.
            TextBlock tb = sender as TextBlock;
            if (tb == null)
            {
                return;
            }
            tb.Cursor = Cursors.Hand;
        }

        private void FavStyleTextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            if (tb == null)
            {
                return;
            }
            tb.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Dropping both models gives the next DetailInfo/AddInfo sequence a fresh start, and a
        /// late totals callback then sees a null element and stops.
        /// </summary>
        private void ClearData()
        {
            _element = null;
            _detailModel = null;
        }

        /// <summary>
        /// Callback for the all-time totals request; only the first item of the list is used.
        /// </summary>
        private void SendUserDanmuTotalDetail(List<DetailItem> details)
        {
            if (details == null || details.Count <= 0)
            {
                return;
            }

            if (_element == null)
            {
                return;
            }

            DetailItem tempDetailItem = details[0];
            if (tempDetailItem == null)
            {
                return;
            }
            // The update is posted to the window's dispatcher so the text blocks change on the UI
            // thread. _element is checked again because the dialog may be cleared before the
            // posted work runs.
            _dialogTycoonInfo.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (_element == null)
                {
                    return;
                }
                // Results are matched by user id when both ids exist and by name otherwise, so
                // totals for a different user are not written into the window.
                if (_element.Id != null && tempDetailItem.userId != null)
                {
                    if (_element.Id.Equals(tempDetailItem.userId))
                    {
                        AllTimeMsgNumTextBlock.Text = Convert.ToString(tempDetailItem.chatNum);
                        AllTimeGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(tempDetailItem.giftValue);
                        AllTimeGiftUnitTextBlock.Text = tempDetailItem.giftValue >= 10000 ? Encrypt.TEXT("万") : "";
                    }
                }
                else
                {
                    if (_element.Name.Equals(tempDetailItem.userName))
                    {
                        AllTimeMsgNumTextBlock.Text = Convert.ToString(tempDetailItem.chatNum);
                        AllTimeGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(tempDetailItem.giftValue);
                        AllTimeGiftUnitTextBlock.Text = tempDetailItem.giftValue >= 10000 ? Encrypt.TEXT("万") : "";
                    }
                }

            }));
        }

        /// <summary>
        /// Hides the shared window without clearing its data, unlike the close and save buttons.
        /// </summary>
        public void CloseDialogTycoonInfo()
        {
            if (_dialogTycoonInfo == null)
            {
                return;
            }
            this.Hide();
        }
    }
}
