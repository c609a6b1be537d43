/*
 * Wires click handlers onto the summary controls for desktop list windows and the tycoon window.
 * Two TextBlocks show how many windows are started and how many are set to self-start. The desktop
 * handlers first pass the matching setting item to each display model with the same Guid through
 * DanmuListWindowViewBLL.OnChangeListDisplaying. They then recount the flags across every desktop
 * list item plus the tycoon setting. The tycoon handlers call
 * TycoonDanmuWindowViewBLL.OnChangeTycoonDisplaying and move the shown number by one, and the
 * import handlers empty the other tabs. Each Init call adds another handler, so each should run
 * once per control.
 */
using DanmuPro.Handler;
using DanmuPro.Model;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;
using DanmuPro.UserControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    class DesktopSummaryViewBLL
    {
        /// <summary>
        /// Returns without subscribing when the control, item, handler or settings is null; the two
        /// TextBlocks are not checked, so they must be non-null by the time a button is clicked.
        /// </summary>
        internal static void InitDesktopSummaryButtonEvent(DanmuPro.UserControls.DesktopSummaryControl desktopSummaryControl, DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem item, DanmuPro.Handler.DeskdalneLorListHandler handler, System.Windows.Controls.TextBlock startTextBlock, System.Windows.Controls.TextBlock selfStartTextBlock, DanmuPro.Settings setting)
        {
            if (desktopSummaryControl == null || item == null || handler == null || setting == null)
            {
                return;
            }
            // The list reference is captured once: the handlers see its current entries at click
            // time, but not a different list later assigned to handler.danmuShowList.
            List<DanmuPro.Handler.DeskdalneLorShowModel> danmushowlist = handler.danmuShowList;
            desktopSummaryControl.StartButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                int startedCount = 0;
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    // More than one display model can carry the item's Guid, and each of them is
                    // updated.
                    if (danmushowlist[i].desktopSetting.Guid == item.Guid)
                    {
                        // Reassigns the captured item to the stored settings entry with the same
                        // Guid, so this and every later click pass that stored entry rather than
                        // the object given at setup.
                        item = setting.desktopSetting.desktopListSetting.list.Find((ShowItem x) =>
                        {
                            return x.Guid == item.Guid;
                        });
                        DanmuListWindowViewBLL.OnChangeListDisplaying(danmushowlist[i], item);
                    }
                }
                // Recounts from scratch after the display change, so the total cannot drift: three
                // list items with two started, plus a started tycoon setting, shows 3.
                for (int j = 0; j < setting.desktopSetting.desktopListSetting.list.Count; j++)
                {
                    if (setting.desktopSetting.desktopListSetting.list[j].IsStarting)
                    {
                        startedCount++;
                    }
                }
                // The tycoon window counts toward the same total as the desktop lists.
                if (setting.tycoonSetting.tycoonSetting.IsStarting)
                {
                    startedCount++;
                }
                startTextBlock.Text = startedCount.ToString();
            });
            // Uses the same Guid matching as the start button but tallies IsSelfStarting flags
            // into the second TextBlock.
            desktopSummaryControl.SelfStartButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                int selfStartedCount = 0;
                for (int i = 0; i < danmushowlist.Count; i++)
                {
                    if (danmushowlist[i].desktopSetting.Guid == item.Guid)
                    {
                        item = setting.desktopSetting.desktopListSetting.list.Find((ShowItem x) =>
                        {
                            return x.Guid == item.Guid;
                        });
                        DanmuListWindowViewBLL.OnChangeListDisplaying(danmushowlist[i], item);
                    }
                }
                for (int j = 0; j < setting.desktopSetting.desktopListSetting.list.Count; j++)
                {
                    if (setting.desktopSetting.desktopListSetting.list[j].IsSelfStarting)
                    {
                        selfStartedCount++;
                    }
                }
                if (setting.tycoonSetting.tycoonSetting.IsSelfStarting)
                {
                    selfStartedCount++;
                }
                selfStartTextBlock.Text = selfStartedCount.ToString();
            });
        }

        /// <summary>
        /// Registers a handler that empties the content of every tab except the one whose Header
        /// equals the value Encrypt.TEXT returns for the literal below.
        /// </summary>
        internal static void InitDesktopSummaryImportButton(DanmuPro.UserControls.DesktopSummaryControl desktopSummaryControl, System.Windows.Controls.TabControl tabControl)
        {
            if (tabControl == null || desktopSummaryControl == null)
            {
                return;
            }
            desktopSummaryControl.ImportButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    TabItem tabItem = tabControl.Items[i] as TabItem;
                    if (tabItem != null)
                    {
                        if (!tabItem.Header.Equals(CalabashTools.Encrypt.TEXT("列表总览")))
                        {
                            // Only Content is cleared, so the tab itself stays in the TabControl.
                            tabItem.Content = null;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Unlike the desktop version there is no recount: each click starts from the number
        /// already shown and moves it by one.
        /// </summary>
        internal static void InitTycoonSummaryButtonEvent(DanmuPro.UserControls.TycoonSummaryControl tycoonSummaryControl, DanmuPro.Model.TycoonSettingModel.TycoonSetting item, DanmuPro.Handler.TycoonDanmuHandler handler, System.Windows.Controls.TextBlock startTextBlock, System.Windows.Controls.TextBlock selfStartTextBlock, DanmuPro.Settings setting)
        {
            if (tycoonSummaryControl == null || item == null || handler == null || setting == null)
            {
                return;
            }
            tycoonSummaryControl.StartButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                int startedCount;
                // If the text does not parse, TryParse leaves 0, so the first click shows 1 or -1.
                int.TryParse(startTextBlock.Text, out startedCount);
                // IsStarting is read after this call, so the step follows the state the call
                // leaves behind: with 4 shown, a started item gives 5 and a stopped one gives 3.
                TycoonDanmuWindowViewBLL.OnChangeTycoonDisplaying(handler.danmuShow, item);
                if (item.IsStarting) //启动
                {
                    startedCount++;
                }
                else //停止
                {
                    startedCount--;
                }
                startTextBlock.Text = startedCount.ToString();
            });
            // Applies the same one-step rule to IsSelfStarting and the self-start TextBlock.
            tycoonSummaryControl.SelfStartButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                int selfStartedCount;
                int.TryParse(selfStartTextBlock.Text, out selfStartedCount);
                TycoonDanmuWindowViewBLL.OnChangeTycoonDisplaying(handler.danmuShow, item);
                if (item.IsSelfStarting) //启动
                {
                    selfStartedCount++;
                }
                else //停止
                {
                    selfStartedCount--;
                }
                selfStartTextBlock.Text = selfStartedCount.ToString();
            });
        }

        /// <summary>
        /// Same tab-clearing behaviour as InitDesktopSummaryImportButton, attached to the tycoon
        /// control's import button.
        /// </summary>
        internal static void InitTycoonSummaryImportButton(DanmuPro.UserControls.TycoonSummaryControl tycoonSummaryControl, System.Windows.Controls.TabControl tabControl)
        {
            if (tabControl == null || tycoonSummaryControl == null)
            {
                return;
            }
            tycoonSummaryControl.ImportButton.Click += new System.Windows.RoutedEventHandler((object o, System.Windows.RoutedEventArgs e) =>
            {
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    // The as cast yields null for items that are not TabItems, and those items are
                    // left alone.
                    TabItem tabItem = tabControl.Items[i] as TabItem;
                    if (tabItem != null)
                    {
                        if (!tabItem.Header.Equals(CalabashTools.Encrypt.TEXT("列表总览")))
                        {
                            tabItem.Content = null;
                        }
                    }
                }
            });
        }
    }
}
