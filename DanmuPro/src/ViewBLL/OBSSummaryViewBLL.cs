/*
 * Wires the buttons of an OBS summary control. Both start buttons send the clicked item to
 * DanmuListWindowViewBLL.OBSOnChangeListDisplaying for each show model whose obsSetting Guid
 * matches. Each then writes into its TextBlock how many entries in
 * setting.obsSetting.obsListSetting.list currently have IsStarting or IsSelfStarting set.
 * ImportButton empties every tab except the overview tab.
 */
using CalabashTools;
using DanmuPro.Handler;
using DanmuPro.Model;
using DanmuPro.UserControls;
using System;
using System.Windows;
using System.Windows.Controls;


namespace DanmuPro.ViewBLL
{
    internal class OBSSummaryViewBLL
    {
        /// <summary>
        /// A null control, item, handler or setting means no handler is attached at all. The list
        /// reference is captured at registration time, so later clicks iterate that same list
        /// object.
        /// </summary>
        internal static void InitObsSummaryButtonEvent(OBSSummaryControl obsSummaryControl, ObsSettingModel.ItemObsListSetting.ShowItem item, OBSDanmuListHandler handler, TextBlock startTextBlock, TextBlock selfStartTextBlock, Settings setting)
        {
            if (obsSummaryControl == null || item == null || handler == null || setting == null)
            {
                return;
            }
            var danmushowlist = handler.danmuShowList;
            obsSummaryControl.StartButton.Click += (o, e) =>
            {
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    if (danmushowlist[i].obsSetting.Guid == item.Guid)
                    {
                        DanmuListWindowViewBLL.OBSOnChangeListDisplaying(danmushowlist[i], item);
                    }
                }

                // The total is recomputed over every entry on each click rather than incremented,
                // e.g. five entries with one started shows 1.
                var result = 0;
                for (int i = 0; i < setting.obsSetting.obsListSetting.list.Count; i++)
                {
                    if (setting.obsSetting.obsListSetting.list[i].IsStarting)
                    {
                        result++;
                    }
                }
                startTextBlock.Text = result.ToString();
            };
            obsSummaryControl.SelfStartButton.Click += (o, e) =>
            {
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    if (danmushowlist[i].obsSetting.Guid == item.Guid)
                    {
                        DanmuListWindowViewBLL.OBSOnChangeListDisplaying(danmushowlist[i], item);
                    }
                }
                var result = 0;
                for (int i = 0; i < setting.obsSetting.obsListSetting.list.Count; i++)
                {
                    if (setting.obsSetting.obsListSetting.list[i].IsSelfStarting)
                    {
                        result++;
                    }
                }
                selfStartTextBlock.Text = result.ToString();
            };
        }
        internal static void InitOBSSummaryImportButton(OBSSummaryControl obsSummaryControl, TabControl tabControl)
        {
            if (tabControl == null || obsSummaryControl == null)
            {
                return;
            }
            obsSummaryControl.ImportButton.Click += (o, e) =>
            {
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    var item = tabControl.Items[i] as TabItem;
                    // Only real TabItems other than the overview tab lose their Content; Header
                    // must be non-null for Equals to be called on it.
                    if (item != null && !item.Header.Equals(Encrypt.TEXT("列表总览")))
                    {
                        item.Content = null;
                    }
                }
            };
        }
    }
}
