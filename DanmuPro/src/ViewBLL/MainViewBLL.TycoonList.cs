using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.ViewModel;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    /// <summary>
    /// The recommended-tycoon list of the main window that MainWindow and the tycoon buttons of
    /// MainViewBLL call: one TycoonElementViewModel row per recommended viewer.
    /// </summary>
    partial class MainViewBLL
    {
        /// <summary>
        /// The login the rows' detail button asks the tycoon data with (set by InitTycoonList).
        /// </summary>
        private static LoginProxy tycoonLoginProxy;

        /// <summary>
        /// Shows the recommendations TycoonBLL.InitTycoonData fetched for the room.
        /// </summary>
        internal static void InitTycoonList(MainWindow window, LoginProxy loginProxy)
        {
            if (window == null)
                return;
            tycoonLoginProxy = loginProxy;
            TycoonRecommendList = TycoonProxy.Instance().tycoonRecommends;
            // A logged-out answer clears the list and stops here, before the null checks below. A
            // null answer, or one without a viewer list, instead shows the load tip with an empty
            // list.
            if (TycoonRecommendList != null && TycoonRecommendList.Data != null && !TycoonRecommendList.Data.IsLogin)
            {
                ClearTycoon(window);
                return;
            }
            if (TycoonRecommendList == null || TycoonRecommendList.Data == null || TycoonRecommendList.Data.AudienceAndVulgarTycoonListList == null)
            {
                RefreshLoadTip(window);
                // The empty model still goes through InitTycoonDetail so the rows left from an
                // earlier load are cleared.
                InitTycoonDetail(window.TycoonlistStackPanel, new TycoonMoreModel { Data = new TycoonMoreDataModel { AudienceAndVulgarTycoonListList = new List<TycoonMoreListModel>() } });
                return;
            }
            RefreshTycoonLoading(window, false);
            InitTycoonDetail(window.TycoonlistStackPanel, TycoonRecommendList);
            RefreshTycoonTotalCountLabel(window);
        }

        /// <summary>
        /// Replaces the rows of the list with the viewers of the model; may be called from a worker thread.
        /// </summary>
        internal static void InitTycoonDetail(StackPanel tycoonlistStackPanel, TycoonMoreModel tycoonMoreModel)
        {
            if (tycoonlistStackPanel == null || tycoonMoreModel == null || tycoonMoreModel.Data == null)
                return;
            // A null viewer list is treated as empty, which still clears the panel.
            List<TycoonMoreListModel> tycoonList = tycoonMoreModel.Data.AudienceAndVulgarTycoonListList ?? new List<TycoonMoreListModel>();
            tycoonlistStackPanel.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
            {
                tycoonlistStackPanel.Children.Clear();
                for (int i = 0; i < tycoonList.Count; i++)
                {
                    if (tycoonList[i] == null || tycoonList[i].Base == null)
                        continue;
                    TycoonListSettingModel.Element element = TycoonBLL.ChangeToViewModel(tycoonList[i]);
                    if (element.Name == null || element.FavStyle == null)
                        continue;
                    TycoonElementViewModel row = new TycoonElementViewModel();
                    row.Refresh(element);
                    // The number follows the position in the source list, so a skipped entry
                    // leaves a gap. Example: when the second entry is skipped, the rows show 1 and
                    // 3.
                    row.OrderNumTextBox.Text = (i + 1).ToString();
                    RefreshTycoonLevel(element.TycoonLevel, element.TycoonLastLevel, row._wrapPanelLevel);
                    ChangeTycoonButtonStyle(row.AddButton, IsExsitTycoonFromVip(viplistElementList, element));
                    row.AddButton.Click += (o, e) => ChangeTycoonButtonStyle(row.AddButton, TycoonAddClick(element));
                    row.DetailButton.Click += (o, e) =>
                    {
                        // tycoonLoginProxy is read when the button is clicked, so rows built
                        // earlier use the login from the latest InitTycoonList.
                        TycoonDetailModel tycoonDetailModel = element.Id == null ? null : TycoonProxy.Instance().GetTycoonDetailData(element.Id, tycoonLoginProxy);
                        TycoonDialogManagerModel.Instance().AddInfo(element).DetailInfo(tycoonDetailModel).AddButton(row.AddButton).ShowDialogInfo();
                    };
                    tycoonlistStackPanel.Children.Add(row);
                }
            }));
        }
    }
}
