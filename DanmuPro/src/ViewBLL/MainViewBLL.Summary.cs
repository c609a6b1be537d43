using DanmuPro.BLL;
using DanmuPro.UserControls;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    /// <summary>
    /// The list-overview part of MainViewBLL that MainWindow calls for the desktop, OBS and
    /// full-screen tabs: the summary card of each saved list, the style of the cards' start
    /// buttons, the counts above the cards, and deleting a list from its card.
    /// </summary>
    partial class MainViewBLL
    {
        #region 桌面列表总览
        /// <summary>
        /// Rebuilds the desktop overview: the tycoon card if one is set, then one card per saved
        /// desktop list, in list order.
        /// </summary>
        internal static void InitSummaryList(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
                return;
            // Clearing first lets this run again to rebuild the cards without duplicates. If any
            // guard above fails, nothing is cleared and the old cards stay.
            window.SummaryPanel.Children.Clear();
            // The tycoon panel's card comes first, as its tab does; CountListNumber counts it too.
            var tycoon = settings.tycoonSetting == null ? null : settings.tycoonSetting.tycoonSetting;
            if (tycoon != null)
            {
                TycoonSummaryControl tycoonControl = new TycoonSummaryControl(tycoon, tycoon.Guid);
                window.SummaryPanel.Children.Add(tycoonControl);
                // The tycoon card gets its own handler but the same start and self-start count
                // fields as the desktop lists, matching CountListNumber.
                DesktopSummaryViewBLL.InitTycoonSummaryButtonEvent(tycoonControl, tycoon, window.tycoonDanmuHandler, window.StartListCount, window.SelfStartListCount, settings);
                DesktopSummaryViewBLL.InitTycoonSummaryImportButton(tycoonControl, window.DeskdalneLorListTab);
            }
            foreach (var item in settings.desktopSetting.desktopListSetting.list)
            {
                DesktopSummaryControl summaryControl = new DesktopSummaryControl(item, item.Guid);
                summaryControl.DeleteButton.Click += (o, e) =>
                {
                    // The lambda captures this card, so a delete looks up the entry by the card's
                    // guid when the dialog calls back, not when the card was built.
                    DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", dr => desktopSummaryDelete(window, settings, summaryControl));
                };
                window.SummaryPanel.Children.Add(summaryControl);
                DesktopSummaryViewBLL.InitDesktopSummaryButtonEvent(summaryControl, item, window.deskdalneLorListHandler, window.StartListCount, window.SelfStartListCount, settings);
                DesktopSummaryViewBLL.InitDesktopSummaryImportButton(summaryControl, window.DeskdalneLorListTab);
                // This runs after the card is wired, so the buttons start out showing the saved
                // IsStarting and IsSelfStarting flags.
                ChangeAddStartButtonStyle(summaryControl, settings);
            }
        }

        /// <summary>
        /// Counts as the start buttons do: the tycoon panel is one more desktop list.
        /// </summary>
        internal static void CountListNumber(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
                return;
            var list = settings.desktopSetting.desktopListSetting.list;
            var tycoon = settings.tycoonSetting == null ? null : settings.tycoonSetting.tycoonSetting;
            // Both counts treat the tycoon panel as one more desktop list. For example, three
            // lists with one started, plus a started tycoon panel, show start 2 and total 4.
            int start = list.FindAll(x => x.IsStarting).Count + (tycoon != null && tycoon.IsStarting ? 1 : 0);
            int selfStart = list.FindAll(x => x.IsSelfStarting).Count + (tycoon != null && tycoon.IsSelfStarting ? 1 : 0);
            int total = list.Count + (tycoon != null ? 1 : 0);
            // All three counts are computed before the callback, so the numbers shown are the ones
            // taken at the time of the call.
            window.Refresh(() =>
            {
                window.TotalListCount.Text = total.ToString();
                window.StartListCount.Text = start.ToString();
                window.SelfStartListCount.Text = selfStart.ToString();
            });
        }

        /// <summary>
        /// Sets a desktop card's start and self-start buttons from the saved flags of its entry. A
        /// null card or missing settings is ignored.
        /// </summary>
        internal static void ChangeAddStartButtonStyle(DesktopSummaryControl summaryControl, Settings settings)
        {
            if (summaryControl == null || settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
                return;
            // Cards and list entries are matched by Guid, not by position. A card whose entry has
            // left the list keeps its current button style.
            var item = settings.desktopSetting.desktopListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item == null)
                return;
            summaryControl.ChangeStartButtonStyle(summaryControl.StartButton, item.IsStarting);
            summaryControl.ChangeStartButtonStyle(summaryControl.SelfStartButton, item.IsSelfStarting);
        }

        /// <summary>
        /// Reapplies the saved start flags to every card in the desktop overview.
        /// </summary>
        internal static void ChangeConnectStartButtonStyle(MainWindow window, Settings settings)
        {
            if (window == null)
                return;
            window.Refresh(() =>
            {
                foreach (var child in window.SummaryPanel.Children)
                    ChangeAddStartButtonStyle(child as DesktopSummaryControl, settings);
            });
        }

        internal static void desktopSummaryDelete(MainWindow window, Settings settings, DesktopSummaryControl summaryControl)
        {
            if (window == null || summaryControl == null || settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
                return;
            // The entry is found by the card's Guid, but the tab is removed by the entry's Name.
            var item = settings.desktopSetting.desktopListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item != null)
                window.DeskdalneLorListRemoveTabItem(item.Name);
        }
        #endregion

        #region OBS列表总览
        /// <summary>
        /// Rebuilds the OBS overview with one card per saved OBS list. There is no tycoon card
        /// here.
        /// </summary>
        internal static void InitOBSSummaryList(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
                return;
            window.OBSSummaryPanel.Children.Clear();
            foreach (var item in settings.obsSetting.obsListSetting.list)
            {
                OBSSummaryControl summaryControl = new OBSSummaryControl(item, item.Guid);
                summaryControl.DeleteButton.Click += (o, e) =>
                {
                    DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", dr => OBSSummaryDelete(window, settings, summaryControl));
                };
                window.OBSSummaryPanel.Children.Add(summaryControl);
                OBSSummaryViewBLL.InitObsSummaryButtonEvent(summaryControl, item, window.obsDanmuListHandler, window.OBSStartListCount, window.OBSSelfStartListCount, settings);
                OBSSummaryViewBLL.InitOBSSummaryImportButton(summaryControl, window.OBSDanmuListTab);
                OBSChangeAddStartButtonStyle(summaryControl, settings);
            }
        }

        /// <summary>
        /// Plain counts over the OBS lists only, with no extra entry as on the desktop tab.
        /// </summary>
        internal static void OBSCountListNumber(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
                return;
            var list = settings.obsSetting.obsListSetting.list;
            int start = list.FindAll(x => x.IsStarting).Count;
            int selfStart = list.FindAll(x => x.IsSelfStarting).Count;
            window.Refresh(() =>
            {
                // Unlike the desktop tab, list.Count is read inside the callback, so the total
                // reflects the list when the callback runs. The start counts were taken earlier.
                window.OBSTotalListCount.Text = list.Count.ToString();
                window.OBSStartListCount.Text = start.ToString();
                window.OBSSelfStartListCount.Text = selfStart.ToString();
            });
        }

        internal static void OBSChangeAddStartButtonStyle(OBSSummaryControl summaryControl, Settings settings)
        {
            if (summaryControl == null || settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
                return;
            var item = settings.obsSetting.obsListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item == null)
                return;
            summaryControl.ChangeStartButtonStyle(summaryControl.StartButton, item.IsStarting);
            summaryControl.ChangeStartButtonStyle(summaryControl.SelfStartButton, item.IsSelfStarting);
        }

        /// <summary>
        /// Only OBSSummaryControl children are restyled; any other child casts to null and is
        /// skipped.
        /// </summary>
        internal static void OBSChangeConnectStartButtonStyle(MainWindow window, Settings settings)
        {
            if (window == null)
                return;
            window.Refresh(() =>
            {
                foreach (var child in window.OBSSummaryPanel.Children)
                    OBSChangeAddStartButtonStyle(child as OBSSummaryControl, settings);
            });
        }

        internal static void OBSSummaryDelete(MainWindow window, Settings settings, OBSSummaryControl summaryControl)
        {
            if (window == null || summaryControl == null || settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
                return;
            var item = settings.obsSetting.obsListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item != null)
                window.OBSDanmuListRemoveTabItem(item.Name);
        }
        #endregion

        #region 全屏列表总览
        /// <summary>
        /// Rebuilds the full-screen overview with one card per saved full-screen list.
        /// </summary>
        internal static void InitFullSummaryList(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
                return;
            window.FullSummaryPanel.Children.Clear();
            foreach (var item in settings.fullScreenSetting.fullScreenListSetting.list)
            {
                FullSummaryControl summaryControl = new FullSummaryControl(item, item.Guid);
                summaryControl.DeleteButton.Click += (o, e) =>
                {
                    DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", dr => FullSummaryDelete(window, settings, summaryControl));
                };
                window.FullSummaryPanel.Children.Add(summaryControl);
                FullSummaryViewBLL.InitFullScreenSummaryButtonEvent(summaryControl, item, window.fullScreenDanmuListHandler, window.FullStartListCount, window.FullSelfStartListCount, settings);
                FullSummaryViewBLL.InitFullSummaryImportButton(summaryControl, window.FullDanmuListTab);
                FullChangeAddStartButtonStyle(summaryControl, settings);
            }
        }

        /// <summary>
        /// Plain counts over the full-screen lists only.
        /// </summary>
        internal static void FullCountListNumber(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
                return;
            var list = settings.fullScreenSetting.fullScreenListSetting.list;
            int start = list.FindAll(x => x.IsStarting).Count;
            int selfStart = list.FindAll(x => x.IsSelfStarting).Count;
            window.Refresh(() =>
            {
                // list.Count is read when the callback runs, like the OBS total.
                window.FullTotalListCount.Text = list.Count.ToString();
                window.FullStartListCount.Text = start.ToString();
                window.FullSelfStartListCount.Text = selfStart.ToString();
            });
        }

        internal static void FullChangeAddStartButtonStyle(FullSummaryControl summaryControl, Settings settings)
        {
            if (summaryControl == null || settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
                return;
            var item = settings.fullScreenSetting.fullScreenListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item == null)
                return;
            summaryControl.ChangeStartButtonStyle(summaryControl.StartButton, item.IsStarting);
            summaryControl.ChangeStartButtonStyle(summaryControl.SelfStartButton, item.IsSelfStarting);
        }

        /// <summary>
        /// Only FullSummaryControl children are restyled; any other child casts to null and is
        /// skipped.
        /// </summary>
        internal static void FullChangeConnectStartButtonStyle(MainWindow window, Settings settings)
        {
            if (window == null)
                return;
            window.Refresh(() =>
            {
                foreach (var child in window.FullSummaryPanel.Children)
                    FullChangeAddStartButtonStyle(child as FullSummaryControl, settings);
            });
        }

        internal static void FullSummaryDelete(MainWindow window, Settings settings, FullSummaryControl summaryControl)
        {
            if (window == null || summaryControl == null || settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
                return;
            var item = settings.fullScreenSetting.fullScreenListSetting.list.Find(x => x.Guid == summaryControl.guid);
            if (item != null)
                window.FullDanmuListRemoveTabItem(item.Name);
        }
        #endregion
    }
}
