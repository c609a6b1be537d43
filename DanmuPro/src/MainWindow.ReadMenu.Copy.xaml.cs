/*
 * Builds and maintains the main window's list tabs for the OBS and full-screen modes, and the
 * speak and read (朗读) menus. InitSpeakAndReadInfo is the entry point for speak and read: it loads
 * the platform's read flags, sets up the speak menu, binds speak and read settings, then builds
 * the speak content, manual input and record panels. The read menu keeps one selected view at a
 * time. Every click handler first clears all selection styles and hides all read scroll viewers,
 * then shows its own view. Removing a category resets its settings and shows the add button again.
 * Adding a category saves it as enabled and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using Calabash.Tools.Model;
using CalabashTools;
using DanmuPro.Model;
using DanmuPro.Conf;
using LoadingIndicators.WPF;
using DanmuPro.UserControls;
using DanmuPro.Distribute;
using Calabash.Net;
using System.Windows.Threading;
using Calabash.Protocol.GameCapture;
using Calabash.Protocol.HotKeyCapture;
using Calabash.Dialog;
using System.Windows.Documents;
using Calabash.Log;
using ReportProcess;
using Calabash.Transport.Client;
using Calabash.Protocol.Daemon;
using Newtonsoft.Json;
using DanmuPro.ViewBLL;
using Calabash.ASR;
using Calabash.Serializer;
using System.Windows.Forms;

using Calabash.Business.Score;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fills the OBS overview list and its count, both inside one WindowExtention.Refresh
        /// delegate, using the shared settings field. The log entry is written only when a logger
        /// exists.
        /// </summary>
        private void BindOBSOverviewInfo()
        {
            WindowExtention.Refresh(this, delegate
            {
                MainViewBLL.InitOBSSummaryList(this, settings);
                MainViewBLL.OBSCountListNumber(this, settings);
            });

            if (_logger != null)
            {
                _logger.LogTableInfo(String.Format("初始化OBS模式列表总览成功"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Any missing link in settings → obsSetting → obsListSetting stops the method before any
        /// tab is created, so the tab control keeps only the items it already had.
        /// </summary>
        private void InitOBSListInfo()
        {
            if (settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
            {
                return;
            }

            // Each saved list item becomes a tab inserted at index i + 1, so the item at index 0
            // stays first and the saved order is kept. For example, three saved items land at
            // indices 1, 2 and 3.
            var allTabItem = OBSDanmuListTab.Items;
            WindowExtention.Refresh(this, delegate
            {
                for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
                {
                    ObsSettingModel.ItemObsListSetting.ShowItem showItem = settings.obsSetting.obsListSetting.list[i];
                    // The OBS path passes 2 as the third argument of GetNewTabItem, while the
                    // full-screen path passes 3.
                    TabItem singleAddTabItem = GetNewTabItem(showItem.Name, showItem.Guid, 2);
                    allTabItem.Insert(i + 1, singleAddTabItem);
                }
                // The count covers every item in the tab control, not just the inserted ones. Once
                // it reaches 10, the add tab is hidden. Below that, it is shown again, so this
                // check also restores the add tab when the count is lower.
                if (OBSDanmuListTab.Items.Count >= 10)
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Collapsed;
                }
                else
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                }
            });

            if (_logger != null)
            {
                _logger.LogTableInfo(String.Format("初始化OBS模式tabItem标签成功"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Does nothing when settings is null. Otherwise it binds the full-screen overview first,
        /// then builds the full-screen tabs inside a Refresh delegate.
        /// </summary>
        private void InitFullModeInfo()
        {
            if (settings != null)
            {
                BindFullOverviewInfo();
                WindowExtention.Refresh(this, delegate
                {
                    InitFullListInfo();
                });
            }
        }
        private void BindFullOverviewInfo()
        {
            // Only the summary list goes through Refresh. The count update runs directly
            // afterwards, which is unlike the OBS overview, where both run inside the delegate.
            WindowExtention.Refresh(this, delegate
            {
                MainViewBLL.InitFullSummaryList(this, settings);
            });
            MainViewBLL.FullCountListNumber(this, settings);
            if (_logger != null)
            {
                _logger.LogTableInfo(String.Format("初始化Full模式列表总览成功"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Mirrors InitOBSListInfo for full-screen mode. It returns early when any settings link is
        /// null, and it inserts saved items starting at index 1 to keep the first tab in place.
        /// </summary>
        private void InitFullListInfo()
        {
            if (settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }

            var allTabItem = FullDanmuListTab.Items;
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                FullScreenSettingModel.ItemFullScreenListSetting.ShowItem showItem = settings.fullScreenSetting.fullScreenListSetting.list[i];
                TabItem singleAddTabItem = GetNewTabItem(showItem.Name, showItem.Guid, 3);
                allTabItem.Insert(i + 1, singleAddTabItem);
            }

            // The full-screen cap is 8 items in the tab control, lower than the OBS cap of 10. At
            // 8 or more the add tab is hidden, and below that it is made visible.
            if (FullDanmuListTab.Items.Count >= 8)
            {
                FullDanmuListAddTabItem.Visibility = Visibility.Collapsed;
            }
            else
            {
                FullDanmuListAddTabItem.Visibility = Visibility.Visible;
            }

            if (_logger != null)
            {
                _logger.LogTableInfo(String.Format("初始化Full模式tabItem标签成功"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 初始化发言和朗读视图
        /// </summary>
        internal void InitSpeakAndReadInfo()
        {
            // Without settings, none of the speak or read views are built.
            if (settings == null)
            {
                return;
            }

            // Must run before BindReadInfo. BindReadMenu and the add-menu dialog both read
            // isReadJoinExsit and isReadFollowExsit, so loading the flags later would use stale
            // values.
            InitIsReadMenuExsit();
            IniSpeakMenuButton();
            BindSpeakInfo();
            BindReadInfo();
            InitSpeakContent();
            InitSpeakManual();
            InitSpeakRecord();
        }

        /// <summary>
        /// While connected, the read test button is disabled and given the non-clickable white
        /// style. When disconnected, it is enabled with the normal white style.
        /// </summary>
        private void ChangeReadTestButton()
        {
            ReadTestButton.IsEnabled = !isConnect;
            ReadTestButton.Style = isConnect ? ReadTestButton.FindResource("ButtonStyle_white_noclick") as Style : ReadTestButton.FindResource("ButtonStyle_white") as Style;
        }

        private void InitIsReadMenuExsit()
        {
            // If the platform config or its read section is missing, the two read flags are left
            // unchanged rather than reset.
            if (platformConf == null || platformConf.ReadConf == null)
            {
                return;
            }

            isReadFollowExsit = platformConf.ReadConf.IsFollowExsit;
            isReadJoinExsit = platformConf.ReadConf.IsJoinExsit;
        }

        /// <summary>
        /// 初始化发言
        /// </summary>
        private void InitSpeakContent()
        {
            // Both the speak content panel and the record panel depend on OtherProxy.SpeakInfo.
            // Without it, these panels are left empty.
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            // The handler is wired before InitContentUI builds the content into
            // SpeakContentStackPanel.
            InitSpeakContentHandler();
            OtherProxy.SpeakInfo.InitContentUI(SpeakContentStackPanel);
        }
        /// <summary>
        /// 初始化手动发言
        /// </summary>
        private void InitSpeakManual()
        {
            // Bilibili rooms allow 30 characters and all other platforms 20. For example,
            // PlatformId "Bilibili" gives 30, and the tip reads "发言最多30个字…". The comparison is an
            // exact, case-sensitive string match.
            int maxLength = room.PlatformId.Equals("Bilibili") ? 30 : 20;
            // The same limit is written to the static DanmuConfig.SPEAKER_MAX_LENGTH, so code
            // reading that constant matches the text box limit and the tip text.
            DanmuPro.Conf.DanmuConfig.SPEAKER_MAX_LENGTH = maxLength;
            SpeakManualTextBox.MaxLength = maxLength;
            SpeakManualTipTextBlock.Text = string.Format("发言最多{0}个字，不能发送重复内容", maxLength);
        }
        /// <summary>
        /// 初始化发言记录
        /// </summary>
        private void InitSpeakRecord()
        {
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            // As with speak content, the record handler is wired before InitRecordUI fills
            // SpeakRecordStackPanel.
            InitSpeakRecordHandler();
            OtherProxy.SpeakInfo.InitRecordUI(SpeakRecordStackPanel);
        }
        #region 发言

        /// <summary>
        /// 绑定发言内容
        /// </summary>
        private void BindSpeakInfo()
        {
            #region 礼物
            // Each call copies one speak setting for the gift event from settings into its
            // control. Gift also binds VIP, merge seconds and paid-only options, which the follow
            // group does not have.
            MainViewBLL.BindSpeakGiftCd(this, settings);
            MainViewBLL.BindSpeakGiftFlag(this, settings);
            MainViewBLL.BindSpeakGiftFormat(this, settings);
            MainViewBLL.BindSpeakGiftIsAudience(this, settings);
            MainViewBLL.BindSpeakGiftIsManager(this, settings);
            MainViewBLL.BindSpeakGiftIsMinLevel(this, settings);
            MainViewBLL.BindSpeakGiftIsRansuf(this, settings);
            MainViewBLL.BindSpeakGiftIsRole(this, settings);
            MainViewBLL.BindSpeakGiftIsSuperManager(this, settings);
            MainViewBLL.BindSpeakGiftIsVip(this, settings);
            MainViewBLL.BindSpeakGiftMergeSecond(this, settings);
            MainViewBLL.BindSpeakGiftIsPay(this, settings);
            #endregion 礼物

            #region 关注
            // The follow group binds no VIP option. Join, by contrast, does have one.
            MainViewBLL.BindSpeakFollowCd(this, settings);
            MainViewBLL.BindSpeakFollowFlag(this, settings);
            MainViewBLL.BindSpeakFollowFormat(this, settings);
            MainViewBLL.BindSpeakFollowIsAudience(this, settings);
            MainViewBLL.BindSpeakFollowIsManager(this, settings);
            MainViewBLL.BindSpeakFollowIsMinLevel(this, settings);
            MainViewBLL.BindSpeakFollowIsRansuf(this, settings);
            MainViewBLL.BindSpeakFollowIsRole(this, settings);
            MainViewBLL.BindSpeakFollowIsSuperManager(this, settings);
            #endregion

            #region 入场
            MainViewBLL.BindSpeakJoinCd(this, settings);
            MainViewBLL.BindSpeakJoinFlag(this, settings);
            MainViewBLL.BindSpeakJoinFormat(this, settings);
            MainViewBLL.BindSpeakJoinIsAudience(this, settings);
            MainViewBLL.BindSpeakJoinIsManager(this, settings);
            MainViewBLL.BindSpeakJoinIsMinLevel(this, settings);
            MainViewBLL.BindSpeakJoinIsRansuf(this, settings);
            MainViewBLL.BindSpeakJoinIsRole(this, settings);
            MainViewBLL.BindSpeakJoinIsSuperManager(this, settings);
            MainViewBLL.BindSpeakJoinIsVip(this, settings);
            #endregion

            // The random-suffix option is shared by all speak content. The three minimum-level
            // binds also take clientProxy in addition to settings.
            MainViewBLL.BindSpeakContentRandSuf(this, settings);
            MainViewBLL.BindSpeakGiftMinLevel(this, settings, clientProxy);
            MainViewBLL.BindSpeakFollowMinLevel(this, settings, clientProxy);
            MainViewBLL.BindSpeakJoinMinLevel(this, settings, clientProxy);

            // Runs after all binds and decides which speak controls are shown, based on _support.
            MainViewBLL.InitSpeakUserControlDisplay(this, _support);
        }
        #endregion


        #region 朗读
        /// <summary>
        /// 绑定朗读内容
        /// </summary>
        private void BindReadInfo()
        {
            // Click and remove handlers are subscribed first. BindReadMenu runs last because it
            // calls the add methods, which select categories through those same handlers.
            InitReadMenuEvent();
            MainViewBLL.InitReadUserControlDisplay(this);
            MainViewBLL.InitReadToolTip(this);
            BindReadSummary();
            BindReadDanmu();
            BindReadGift();
            BindReadJoin();
            BindReadFollow();
            BindReadNotice();
            BindReadMenu();
        }
        private void InitReadMenuEvent()
        {
            // Each read menu button raises OnClick to select its category and OnRemove to delete
            // it. Each is paired with the matching handler below.
            ReadDanmuMenuButton.OnClick += ReadDanmuButton_OnClick;
            ReadDanmuMenuButton.OnRemove += ReadDanmuButton_OnRemove;

            ReadGiftMenuButton.OnClick += ReadGiftSubMenu_OnClick;
            ReadGiftMenuButton.OnRemove += ReadGiftSubMenu_OnRemove;

            ReadJoinMenuButton.OnClick += ReadJoinSubMenu_OnClick;
            ReadJoinMenuButton.OnRemove += ReadJoinSubMenu_OnRemove;

            ReadFollowMenuButton.OnClick += ReadFollowSubMenu_OnClick;
            ReadFollowMenuButton.OnRemove += ReadFollowSubMenu_OnRemove;

            ReadNoticeMenuButton.OnClick += ReadNoticeSubMenu_OnClick;
            ReadNoticeMenuButton.OnRemove += ReadNoticeSubMenu_OnRemove;
        }

        /// <summary>
        /// Clears every read button's Selected flag and the summary style, and hides all read
        /// scroll viewers. Then it selects the danmu button and shows only its viewer, so exactly
        /// one read view is visible.
        /// </summary>
        private void ReadDanmuButton_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadDanmuMenuButton.Selected = true;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// Hides the danmu button and its viewer. The Selected check comes after hiding, so a
        /// removed category that was on screen hands the view to the summary page instead of
        /// leaving nothing shown.
        /// </summary>
        private void ReadDanmuButton_OnRemove()
        {
            WindowExtention.Refresh(this, delegate
            {
                ReadDanmuMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Collapsed;
            });
            if (ReadDanmuMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }
            // With at least one category removed there is room to add one back, so the add button
            // is always shown again here.
            WindowExtention.Refresh(this, delegate
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;

            });

            if (settings != null)
            {
                // Resets the danmu read settings and, when a list handler exists, clears queued
                // chat items from the read list. The false argument is passed through unchanged.
                settings.SetReadDanmuSettingsToDefault();
                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(ShowItem.Type.Chat, false);
                }
            }
        }

        /// <summary>
        /// Same selection pattern as the danmu click: reset every read button and viewer, then
        /// select gift and show its viewer.
        /// </summary>
        private void ReadGiftSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadGiftMenuButton.Selected = true;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// Same removal flow as danmu. Hide, fall back to the summary if this view was selected,
        /// show the add button, then reset gift settings and clear Gift items from the read list.
        /// </summary>
        private void ReadGiftSubMenu_OnRemove()
        {
            WindowExtention.Refresh(this, delegate
            {
                ReadGiftMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Collapsed;
            });
            if (ReadGiftMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                settings.SetReadGiftSettingsToDefault();
                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(ShowItem.Type.Gift, false);
                }
            }
        }

        private void ReadJoinSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadJoinMenuButton.Selected = true;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// Removal for join. It resets the join settings and clears Join items from the read list.
        /// </summary>
        private void ReadJoinSubMenu_OnRemove()
        {
            WindowExtention.Refresh(this, delegate
            {
                ReadJoinMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Collapsed;
            });
            if (ReadJoinMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                settings.SetReadJoinSettingsToDefault();
                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(ShowItem.Type.Join, false);
                }
            }
        }

        private void ReadFollowSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadFollowMenuButton.Selected = true;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// Removal for follow. It resets the follow settings and clears Follow items from the read
        /// list.
        /// </summary>
        private void ReadFollowSubMenu_OnRemove()
        {
            WindowExtention.Refresh(this, delegate
            {
                ReadFollowMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Collapsed;
            });
            if (ReadFollowMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                settings.SetReadFollowSettingsToDefault();
                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(ShowItem.Type.Follow, false);
                }
            }
        }

        private void ReadNoticeSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadNoticeMenuButton.Selected = true;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// Notice removal resets only its settings. Unlike the other four categories, it clears
        /// nothing from the read list.
        /// </summary>
        private void ReadNoticeSubMenu_OnRemove()
        {
            WindowExtention.Refresh(this, delegate
            {
                ReadNoticeMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Collapsed;
            });
            if (ReadNoticeMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                settings.SetReadNoticeSettingsToDefault();
            }
        }

        private void ReadAddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the tags passed to the selection dialog. The list starts with "InfoMenu"
            // and "SignInMenu" and adds the tag of every read category whose button is already
            // visible.
            List<string> tagList = new List<string>() { "InfoMenu", "SignInMenu" };
            if (ReadDanmuMenuButton.Visibility == Visibility.Visible)
            {
                tagList.Add(Convert.ToString(ReadDanmuMenuButton.Tag));
            }
            if (ReadGiftMenuButton.Visibility == Visibility.Visible)
            {
                tagList.Add(Convert.ToString(ReadGiftMenuButton.Tag));
            }
            // When the platform has no join category, its tag is added whether or not the button
            // is visible. For example, with isReadJoinExsit false and only danmu visible, the list
            // becomes InfoMenu, SignInMenu, danmu tag, join tag.
            if (isReadJoinExsit)
            {
                if (ReadJoinMenuButton.Visibility == Visibility.Visible)
                {
                    tagList.Add(Convert.ToString(ReadJoinMenuButton.Tag));
                }
            }
            else
            {
                tagList.Add(Convert.ToString(ReadJoinMenuButton.Tag));
            }

            // Follow is handled the same way as join: it is listed when visible, or always when
            // the platform flag says follow does not exist.
            if (isReadFollowExsit)
            {
                if (ReadFollowMenuButton.Visibility == Visibility.Visible)
                {
                    tagList.Add(Convert.ToString(ReadFollowMenuButton.Tag));
                }
            }
            else
            {
                tagList.Add(Convert.ToString(ReadFollowMenuButton.Tag));
            }
            if (ReadNoticeMenuButton.Visibility == Visibility.Visible)
            {
                tagList.Add(Convert.ToString(ReadNoticeMenuButton.Tag));
            }

            // The dialog is modal. The chosen tag comes back through OnSelectDialogConfirm.
            CategorySelectDialog dalg = new CategorySelectDialog(tagList, new CategorySelectDialog.OnConfirmCallback(OnSelectDialogConfirm));
            dalg.ShowDialog();
        }
        /// <summary>
        /// The summary button has no Selected property. It is marked by Tag "Selected", the blue
        /// radius style and white text, after the common reset has cleared everything.
        /// </summary>
        private void ReadSummaryMenuButton_Click(object sender, RoutedEventArgs e)
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();
            WindowExtention.Refresh(this, delegate
            {
                ReadSummaryMenuButton.Tag = "Selected";
                ReadSummaryMenuButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                ReadSummaryMenuButton.Foreground = Brushes.White;
                DesktopReadSummaryScrollViewer.Visibility = Visibility.Visible;
            });
        }

        private void OnSelectDialogConfirm(string selectTag)
        {
            // A null or empty tag adds nothing. A tag that matches no button also adds nothing,
            // but still reaches the visibility check below.
            if (string.IsNullOrEmpty(selectTag))
            {
                return;
            }

            // Tags are compared against each button's Tag converted to a string, so the dialog
            // must return exactly the same tag text.
            if (selectTag.Equals(Convert.ToString(ReadDanmuMenuButton.Tag)))
            {
                ReadAddDanmuMenu();
            }
            else if (selectTag.Equals(Convert.ToString(ReadGiftMenuButton.Tag)))
            {
                ReadAddGiftMenu();
            }
            else if (selectTag.Equals(Convert.ToString(ReadJoinMenuButton.Tag)))
            {
                ReadAddJoinMenu();
            }
            else if (selectTag.Equals(Convert.ToString(ReadFollowMenuButton.Tag)))
            {
                ReadAddFollowMenu();
            }
            else if (selectTag.Equals(Convert.ToString(ReadNoticeMenuButton.Tag)))
            {
                ReadAddNoticeMenu();
            }

            // The four branches cover every combination of the two platform flags. Each branch
            // hides the add button only when every category that exists on the platform is
            // visible. For example, with follow missing and join present, danmu, gift, join and
            // notice must all be visible.
            if (isReadFollowExsit && isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && ReadGiftMenuButton.Visibility == Visibility.Visible
                    && ReadJoinMenuButton.Visibility == Visibility.Visible
                    && ReadFollowMenuButton.Visibility == Visibility.Visible
                    && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else if (!isReadFollowExsit && isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && ReadGiftMenuButton.Visibility == Visibility.Visible
                    && ReadJoinMenuButton.Visibility == Visibility.Visible
                    && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else if (isReadFollowExsit && !isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && ReadGiftMenuButton.Visibility == Visibility.Visible
                    && ReadFollowMenuButton.Visibility == Visibility.Visible
                    && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else if (!isReadFollowExsit && !isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && ReadGiftMenuButton.Visibility == Visibility.Visible
                    && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
        }

        /// <summary>
        /// Persists danmu reading as enabled and rebinds its controls, then shows the button and
        /// selects it through the click handler. The newly added category therefore becomes the
        /// visible view.
        /// </summary>
        private void ReadAddDanmuMenu()
        {
            if (settings != null)
            {
                settings.SaveReadDanmu(true);
                BindReadDanmu();
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadDanmuMenuButton.Visibility = Visibility.Visible;
            });
            ReadDanmuButton_OnClick();
        }

        /// <summary>
        /// Same steps for gift: save as enabled, rebind, show the button, select it.
        /// </summary>
        private void ReadAddGiftMenu()
        {
            if (settings != null)
            {
                settings.SaveReadGift(true);
                BindReadGift();
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadGiftMenuButton.Visibility = Visibility.Visible;
            });
            ReadGiftSubMenu_OnClick();
        }

        /// <summary>
        /// Same steps for join. This method does not check isReadJoinExsit itself; BindReadMenu
        /// guards that before calling it.
        /// </summary>
        private void ReadAddJoinMenu()
        {
            if (settings != null)
            {
                settings.SaveReadJoin(true);
                BindReadJoin();
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadJoinMenuButton.Visibility = Visibility.Visible;
            });
            ReadJoinSubMenu_OnClick();
        }

        /// <summary>
        /// Same steps for follow. Like join, any platform check is done by the caller.
        /// </summary>
        private void ReadAddFollowMenu()
        {
            if (settings != null)
            {
                settings.SaveReadFollow(true);
                BindReadFollow();
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadFollowMenuButton.Visibility = Visibility.Visible;
            });
            ReadFollowSubMenu_OnClick();
        }

        /// <summary>
        /// Same steps for notice: save as enabled, rebind, show the button, select it.
        /// </summary>
        private void ReadAddNoticeMenu()
        {
            if (settings != null)
            {
                settings.SaveReadNotice(true);
                BindReadNotice();
            }
            WindowExtention.Refresh(this, delegate
            {
                ReadNoticeMenuButton.Visibility = Visibility.Visible;
            });
            ReadNoticeSubMenu_OnClick();
        }

        /// <summary>
        /// 恢复朗读菜单初始化样式
        /// </summary>
        private void RevertReadMenuStyle()
        {
            // Clears Selected on all five category buttons and puts the summary button back to its
            // unselected tag, grey style and #FF6E6E6E text. Click handlers call this before
            // selecting a new view.
            WindowExtention.Refresh(this, delegate ()
            {
                ReadDanmuMenuButton.Selected = false;
                ReadGiftMenuButton.Selected = false;
                ReadJoinMenuButton.Selected = false;
                ReadFollowMenuButton.Selected = false;
                ReadNoticeMenuButton.Selected = false;

                ReadSummaryMenuButton.Tag = "UnSelected";
                ReadSummaryMenuButton.Style = this.FindResource("RadiusButtonStyle_nx") as Style;
                ReadSummaryMenuButton.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF6E6E6E"));
            });
        }
        /// <summary>
        /// 恢复朗读菜单视图
        /// </summary>
        private void RevertReadScrollViewerVisibility()
        {
            // Hides all six read viewers, summary included. Callers then show exactly one of them.
            WindowExtention.Refresh(this, delegate ()
            {
                DesktopReadSummaryScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Collapsed;
            });
        }
        private void BindReadMenu()
        {
            // Restores the read menu from saved settings, in the order gift, join, follow, notice,
            // danmu. A category whose saved menu is found is shown and added, which saves it again
            // and selects it. Otherwise its button is collapsed.
            if (settings != null)
            {
                #region 礼物
                if (settings.FindReadGiftMenu())
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadGiftMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddGiftMenu();
                }
                else
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadGiftMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
                #endregion
                #region 入场
                // Join is restored only when it is saved and the platform supports it. If the
                // platform flag is off, the button stays collapsed even with a saved join menu.
                if (settings.FindReadJoinMenu() && isReadJoinExsit)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadJoinMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddJoinMenu();
                }
                else
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadJoinMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
                #endregion
                #region 关注
                // Follow uses the same rule as join: it needs both a saved menu and
                // isReadFollowExsit.
                if (settings.FindReadFollowMenu() && isReadFollowExsit)
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadFollowMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddFollowMenu();
                }
                else
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadFollowMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
                #endregion
                #region 公告
                if (settings.FindReadNoticeMenu())
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadNoticeMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddNoticeMenu();
                }
                else
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadNoticeMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
                #endregion
                #region 弹幕
                if (settings.FindReadDanmuMenu())
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadDanmuMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddDanmuMenu();
                }
                else
                {
                    WindowExtention.Refresh(this, delegate
                    {
                        ReadDanmuMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
                #endregion
                // Each add call above selected its own category. This final click resets the
                // selection so the summary view is the one shown after restoring.
                ReadSummaryMenuButton_Click(null, null);
            }

            // Runs even when settings is null. It uses the same flag-based rules as
            // OnSelectDialogConfirm, but this method only ever collapses the add button and never
            // sets it visible.
            if (isReadFollowExsit && isReadJoinExsit)
            {
                WindowExtention.Refresh(this, delegate
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                        && ReadGiftMenuButton.Visibility == Visibility.Visible
                        && ReadJoinMenuButton.Visibility == Visibility.Visible
                        && ReadFollowMenuButton.Visibility == Visibility.Visible
                        && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (!isReadFollowExsit && isReadJoinExsit)
            {
                WindowExtention.Refresh(this, delegate
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && ReadGiftMenuButton.Visibility == Visibility.Visible
                    && ReadJoinMenuButton.Visibility == Visibility.Visible
                    && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (isReadFollowExsit && !isReadJoinExsit)
            {
                WindowExtention.Refresh(this, delegate
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                       && ReadGiftMenuButton.Visibility == Visibility.Visible
                       && ReadFollowMenuButton.Visibility == Visibility.Visible
                       && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (!isReadFollowExsit && !isReadJoinExsit)
            {
                WindowExtention.Refresh(this, delegate
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                   && ReadGiftMenuButton.Visibility == Visibility.Visible
                   && ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
        }
        #endregion

        #region 发言菜单
        /// <summary>
        /// 菜单
        /// </summary>
        private void IniSpeakMenuButton()
        {
            // Missing platform speak config leaves the speak menu buttons and viewers as they are.
            if (platformConf == null || platformConf.SpeakConf == null)
            {
                return;
            }

            // Unlike the read flags, these speak flags are kept as locals only and are not stored
            // in fields.
            bool isSpeakFollowExsit = platformConf.SpeakConf.IsFollowExsit;
            bool isSpeakJoinExsit = platformConf.SpeakConf.IsJoinExsit;
            WindowExtention.Refresh(this, delegate ()
            {
                // The follow and join buttons appear only when the platform supports them. The
                // gift viewer is shown by default, and the follow and join viewers start hidden.
                SpeakFollowMenuButton.Visibility = isSpeakFollowExsit ? Visibility.Visible : Visibility.Collapsed;
                SpeakJoinMenuButton.Visibility = isSpeakJoinExsit ? Visibility.Visible : Visibility.Collapsed;
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Collapsed;
            });
        }
        #endregion
    }
}
