/*
 * Wires the buttons of a full-screen summary control. StartButton and SelfStartButton each pass
 * the clicked item to DanmuListWindowViewBLL.FullOnChangeListDisplaying for every show model whose
 * fullScreenSetting Guid matches. They then recount the started or self-started entries in the
 * settings list and write that count into a TextBlock. ImportButton clears the content of every
 * tab except the overview tab.
 */
using CalabashTools;
using DanmuPro.Handler;
using DanmuPro.Model;
using DanmuPro.UserControls;
using System;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    internal class FullSummaryViewBLL
    {
        /// <summary>
        /// Nothing is wired if a checked argument is null, but the two TextBlocks are not checked,
        /// so a null one fails only on click. handler.danmuShowList is read once into a local, so
        /// the click handlers keep that list object.
        /// </summary>
        internal static void InitFullScreenSummaryButtonEvent(FullSummaryControl fullScreenSummaryControl, FullScreenSettingModel.ItemFullScreenListSetting.ShowItem item, FullScreenDanmuListHandler handler, TextBlock startTextBlock, TextBlock selfStartTextBlock, Settings setting)
        {
            if (fullScreenSummaryControl == null || item == null || handler == null || setting == null)
            {
                return;
            }
            var danmushowlist = handler.danmuShowList;
            fullScreenSummaryControl.StartButton.Click += (o, e) =>
            {
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    if (danmushowlist[i].fullScreenSetting.Guid == item.Guid)
                    {
                        DanmuListWindowViewBLL.FullOnChangeListDisplaying(danmushowlist[i], item);
                    }
                }

                // The count is rebuilt from the whole list on each click, so it reflects the flags
                // as they stand when the handler runs; e.g. three entries with two started shows
                // 2.
                var result = 0;
                for (int i = 0; i < setting.fullScreenSetting.fullScreenListSetting.list.Count; i++)
                {
                    if (setting.fullScreenSetting.fullScreenListSetting.list[i].IsStarting)
                    {
                        result++;
                    }
                }
                startTextBlock.Text = result.ToString();
            };
            fullScreenSummaryControl.SelfStartButton.Click += (o, e) =>
            {
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    if (danmushowlist[i].fullScreenSetting.Guid == item.Guid)
                    {
                        DanmuListWindowViewBLL.FullOnChangeListDisplaying(danmushowlist[i], item);
                    }
                }
                var result = 0;
                for (int i = 0; i < setting.fullScreenSetting.fullScreenListSetting.list.Count; i++)
                {
                    if (setting.fullScreenSetting.fullScreenListSetting.list[i].IsSelfStarting)
                    {
                        result++;
                    }
                }
                selfStartTextBlock.Text = result.ToString();
            };
        }

        internal static void InitFullSummaryImportButton(FullSummaryControl fullSummaryControl, TabControl tabControl)
        {
            if (tabControl == null || fullSummaryControl == null)
            {
                return;
            }
            fullSummaryControl.ImportButton.Click += (o, e) =>
            {
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    var item = tabControl.Items[i] as TabItem;
                    // The tab whose Header equals Encrypt.TEXT("列表总览") keeps its content; items
                    // that are not TabItem are skipped, and Header must be non-null because Equals
                    // is called on it.
                    if (item != null && !item.Header.Equals(Encrypt.TEXT("列表总览")))
                    {
                        item.Content = null;
                    }
                }
            };
        }


    }
}
