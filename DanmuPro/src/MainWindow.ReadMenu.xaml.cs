/*
 * Builds the main window's per-mode tab strips and its speak and read panels from the loaded
 * settings and platform configuration. InitSpeakAndReadInfo is the entry point for the speak and
 * read side. It loads the platform's join and follow capability flags first, then binds the speak
 * options and the read panels. The last read step, BindReadMenu, restores from saved settings
 * which read categories are shown. The read menu keeps one current tab, because every click
 * handler clears all selection and all scroll viewers before showing its own. Adding a category
 * goes through CategorySelectDialog and OnSelectDialogConfirm, removing one resets its settings,
 * and both paths then recompute whether the add button still has anything to offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Reflection;
using CalabashTools;
using DanmuPro.ViewBLL;
using DanmuPro.Conf;
using DanmuPro.UserControls;

namespace DanmuPro
{
    public partial class MainWindow : Window
    {
        #region 初始化
        /// <summary>
        /// Creates one tab per saved OBS list entry and inserts them from index 1 onward, so the
        /// item at index 0 of OBSDanmuListTab stays first and the saved tabs follow in their saved
        /// order.
        /// </summary>
        private void InitOBSListInfo()
        {
            // A null at any level of the settings chain ends the method before the tab strip is
            // touched, and nothing is logged.
            if (settings == null || settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
            {
                return;
            }

            var itemCollection = OBSDanmuListTab.Items;

            // Only the tab building and the add-tab visibility run inside Refresh; the null check
            // before it and the logging after it run outside.
            this.Refresh(() =>
            {
                for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
                {
                    DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem obsListItem = settings.obsSetting.obsListSetting.list[i];
                    TabItem obsTabItem = GetNewTabItem(obsListItem.Name, obsListItem.Guid, 2);
                    // Inserting at i + 1 keeps the saved order: three saved entries land at
                    // indexes 1, 2 and 3.
                    itemCollection.Insert(i + 1, obsTabItem);
                }

                // The count covers every item in Items, not only the saved tabs, so the item at
                // index 0 plus 9 saved entries already reaches 10 and collapses the add tab.
                if (OBSDanmuListTab.Items.Count >= 10)
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Collapsed;
                }
                else
                {
                    OBSDanmuListAddTabItem.Visibility = Visibility.Visible;
                }
            });

            // Logging is optional; with no logger the tabs are still built.
            if (this._logger != null)
            {
                this._logger.LogTableInfo($"初始化OBS模式tabItem标签成功",
                    this._typeFullName,
                    MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Binds the Full mode summary first and then builds the Full mode tabs; with null settings
        /// neither step runs.
        /// </summary>
        private void InitFullModeInfo()
        {
            if (settings == null)
            {
                return;
            }

            // Here the whole tab build runs inside Refresh, whereas the OBS path puts only its
            // loop inside Refresh.
            BindFullOverviewInfo();
            this.Refresh(() => 
            {
                InitFullListInfo();
            });
        }

        /// <summary>
        /// Fills the Full mode summary list through MainViewBLL inside Refresh, then has
        /// MainViewBLL count the list from the same settings outside Refresh, and then logs.
        /// </summary>
        private void BindFullOverviewInfo()
        {
            this.Refresh(() => 
            {
                MainViewBLL.InitFullSummaryList(this, this.settings);
            });
            
            MainViewBLL.FullCountListNumber(this, this.settings);

            if (this._logger != null)
            {
                this._logger.LogTableInfo($"初始化Full模式列表总览成功",
                    this._typeFullName,
                    MethodBase.GetCurrentMethod().Name);
            }
        }

        private void InitFullListInfo()
        {
            // Works like the OBS tab build but for the full screen list, and returns without
            // change when any level of the settings chain is null.
            if (settings == null || settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }

            var itemCollection = FullDanmuListTab.Items;
          
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem obsListItem = settings.fullScreenSetting.fullScreenListSetting.list[i];
                // GetNewTabItem receives 3 as its third argument here, where the OBS path passes
                // 2.
                TabItem obsTabItem = GetNewTabItem(obsListItem.Name, obsListItem.Guid, 3);
                itemCollection.Insert(i + 1, obsTabItem);
            }

            // The limit here is 8 instead of 10: the item at index 0 plus 7 saved entries gives 8
            // and collapses the add tab, while 6 saved entries leave it visible.
            if (FullDanmuListTab.Items.Count >= 8)
            {
                FullDanmuListAddTabItem.Visibility = Visibility.Collapsed;
            }
            else
            {
                FullDanmuListAddTabItem.Visibility = Visibility.Visible;
            }

            if (this._logger != null)
            {
                this._logger.LogTableInfo($"初始化Full模式tabItem标签成功",
                    this._typeFullName,
                    MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// The order of these calls matters. InitIsReadMenuExsit runs before BindReadInfo because
        /// BindReadMenu reads isReadJoinExsit and isReadFollowExsit, and so does the add-menu
        /// logic. The speak options are bound before the content, manual and record sections are
        /// set up.
        /// </summary>
        internal void InitSpeakAndReadInfo()
        {
            if (settings == null)
            {
                return;
            }

            InitIsReadMenuExsit();
            IniSpeakMenuButton();            
            BindSpeakInfo();         
            BindReadInfo();
            InitSpeakContent();
            InitSpeakManual();
            InitSpeakRecord();         
        }

        /// <summary>
        /// Enables the read test button only while not connected. It uses ButtonStyle_white_noclick
        /// while connected and ButtonStyle_white otherwise.
        /// </summary>
        private void ChangeReadTestButton()
        {
            ReadTestButton.IsEnabled = !isConnect ? true : false;
            ReadTestButton.Style = isConnect ?
                this.ReadTestButton.FindResource("ButtonStyle_white_noclick") as Style
                :
                this.ReadTestButton.FindResource("ButtonStyle_white") as Style;
        }

        /// <summary>
        /// Copies the platform's follow and join capability flags into the fields the read menu
        /// uses. When platformConf or its ReadConf is null, the fields keep the values they already
        /// had.
        /// </summary>
        private void InitIsReadMenuExsit()
        {
            if (platformConf == null || platformConf.ReadConf == null)
            {
                return;
            }

            isReadFollowExsit = platformConf.ReadConf.IsFollowExsit;
            isReadJoinExsit   = platformConf.ReadConf.IsJoinExsit;
        }

        /// <summary>
        /// Needs OtherProxy and its SpeakInfo; without them neither the content handler nor the
        /// content UI is set up. The handler is registered before SpeakInfo fills
        /// SpeakContentStackPanel.
        /// </summary>
        private void InitSpeakContent()
        {
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            InitSpeakContentHandler();
            OtherProxy.SpeakInfo.InitContentUI(SpeakContentStackPanel);
        }

        /// <summary>
        /// Sets the manual speak length limit from the room's platform: 30 characters on Bilibili
        /// and 20 on any other platform. room and its PlatformId must be non-null, since Equals is
        /// called on PlatformId directly.
        /// </summary>
        private void InitSpeakManual()
        {
            int maxLen = room.PlatformId.Equals("Bilibili") 
                ? 
                30
                :
                20;

            // The limit is written to the static DanmuConfig.SPEAKER_MAX_LENGTH as well as to the
            // text box, so any reader of that static sees the same number. The tip text shows it
            // too, for example 30 on Bilibili.
            DanmuConfig.SPEAKER_MAX_LENGTH = maxLen;
            SpeakManualTextBox.MaxLength = maxLen;
            SpeakManualTipTextBlock.Text = $"发言最多{maxLen}个字，不能发送重复内容";
        }

        /// <summary>
        /// Same guard as the content section: without OtherProxy.SpeakInfo the record handler and
        /// record UI are both skipped, and the handler is set up before the UI is drawn.
        /// </summary>
        private void InitSpeakRecord()
        {
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            InitSpeakRecordHandler();
            OtherProxy.SpeakInfo.InitRecordUI(SpeakRecordStackPanel);
        }

        /// <summary>
        /// Shows or hides the paid speak panels first, then binds every gift, follow and join speak
        /// option from settings through MainViewBLL. Finally MainViewBLL decides which speak
        /// controls to display, based on _support.
        /// </summary>
        private void BindSpeakInfo()
        {
            UpdateSpeakVipInfo();

            MainViewBLL.BindSpeakGiftCd(this, this.settings);
            MainViewBLL.BindSpeakGiftFlag(this, this.settings);
            MainViewBLL.BindSpeakGiftFormat(this, this.settings);
            MainViewBLL.BindSpeakGiftIsAudience(this, this.settings);
            MainViewBLL.BindSpeakGiftIsManager(this, this.settings);
            MainViewBLL.BindSpeakGiftIsMinLevel(this, this.settings);
            MainViewBLL.BindSpeakGiftIsRansuf(this, this.settings);
            MainViewBLL.BindSpeakGiftIsRole(this, this.settings);
            MainViewBLL.BindSpeakGiftIsSuperManager(this, this.settings);
            MainViewBLL.BindSpeakGiftIsVip(this, this.settings);
            MainViewBLL.BindSpeakGiftMergeSecond(this, this.settings);
            MainViewBLL.BindSpeakGiftIsPay(this, this.settings);            
            MainViewBLL.BindSpeakFollowCd(this, this.settings);
            MainViewBLL.BindSpeakFollowFlag(this, this.settings);
            MainViewBLL.BindSpeakFollowFormat(this, this.settings);
            MainViewBLL.BindSpeakFollowIsAudience(this, this.settings);
            MainViewBLL.BindSpeakFollowIsManager(this, this.settings);
            MainViewBLL.BindSpeakFollowIsMinLevel(this, this.settings);
            MainViewBLL.BindSpeakFollowIsRansuf(this, this.settings);
            MainViewBLL.BindSpeakFollowIsRole(this, this.settings);
            MainViewBLL.BindSpeakFollowIsSuperManager(this, this.settings);
            MainViewBLL.BindSpeakJoinCd(this, this.settings);
            MainViewBLL.BindSpeakJoinFlag(this, this.settings);
            MainViewBLL.BindSpeakJoinFormat(this, this.settings);
            MainViewBLL.BindSpeakJoinIsAudience(this, this.settings);
            MainViewBLL.BindSpeakJoinIsManager(this, this.settings);
            MainViewBLL.BindSpeakJoinIsMinLevel(this, this.settings);
            MainViewBLL.BindSpeakJoinIsRansuf(this, this.settings);
            MainViewBLL.BindSpeakJoinIsRole(this, this.settings);
            MainViewBLL.BindSpeakJoinIsSuperManager(this, this.settings);
            MainViewBLL.BindSpeakJoinIsVip(this, this.settings);                      
            MainViewBLL.BindSpeakContentRandSuf(this, this.settings);
            // The three minimum-level bindings also take clientProxy, while the other bindings
            // read only settings.
            MainViewBLL.BindSpeakGiftMinLevel(this, this.settings, this.clientProxy);
            MainViewBLL.BindSpeakFollowMinLevel(this, this.settings, this.clientProxy);
            MainViewBLL.BindSpeakJoinMinLevel(this, this.settings, this.clientProxy);

            MainViewBLL.InitSpeakUserControlDisplay(this, this._support);
        }

        /// <summary>
        /// Chooses between the normal speak panels and the tip panels. isPackageOK is false when
        /// there is no current package or its PackageType is 0. Normal panels show on platforms
        /// that are not charge platforms, and on charge platforms with an OK package. Example: a
        /// charge platform with PackageType 0 gives isShowNormalPanel false, so the three tip
        /// panels show and the normal panels collapse.
        /// </summary>
        private void UpdateSpeakVipInfo()
        {
            bool isChargePlatform = authorityService.IsChargePlatform(room.PlatformId);
            bool isPackageOK = this.CurrentPackage == null || this.CurrentPackage.PackageType == 0 ? false : true;
            bool isShowNormalPanel = !isChargePlatform || (isChargePlatform && isPackageOK);

            this.Refresh(() =>
            {
                // Each tip panel gets the opposite visibility of its normal panel.
                // SpeakAutoBottomPanel follows the normal panels and has no tip counterpart.
                SpeakThankTipPanel.Visibility = isShowNormalPanel ? Visibility.Collapsed : Visibility.Visible;
                SpeakThankNormalPanel.Visibility = isShowNormalPanel ? Visibility.Visible : Visibility.Collapsed;
                SpeakAutoTipPanel.Visibility = isShowNormalPanel ? Visibility.Collapsed : Visibility.Visible;
                SpeakAutoNormalPanel.Visibility = isShowNormalPanel ? Visibility.Visible : Visibility.Collapsed;
                SpeakAutoBottomPanel.Visibility = isShowNormalPanel ? Visibility.Visible : Visibility.Collapsed;
                SpeakManualTipPanel.Visibility = isShowNormalPanel ? Visibility.Collapsed : Visibility.Visible;
                SpeakManualNormalPanel.Visibility = isShowNormalPanel ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Wires the read menu button events, then sets the display and tooltips of the read
        /// controls, then binds each read category. BindReadMenu comes last and restores which
        /// category buttons are shown.
        /// </summary>
        private void BindReadInfo()
        {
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

        /// <summary>
        /// Subscribes with +=, so every call adds one more handler; a second call would make each
        /// click or remove run its handler twice.
        /// </summary>
        private void InitReadMenuEvent()
        {
            ReadDanmuMenuButton.OnClick   += ReadDanmuButton_OnClick;
            ReadDanmuMenuButton.OnRemove  += ReadDanmuButton_OnRemove;
            ReadGiftMenuButton.OnClick    += ReadGiftSubMenu_OnClick;
            ReadGiftMenuButton.OnRemove   += ReadGiftSubMenu_OnRemove;
            ReadJoinMenuButton.OnClick    += ReadJoinSubMenu_OnClick;
            ReadJoinMenuButton.OnRemove   += ReadJoinSubMenu_OnRemove;
            ReadFollowMenuButton.OnClick  += ReadFollowSubMenu_OnClick;
            ReadFollowMenuButton.OnRemove += ReadFollowSubMenu_OnRemove;
            ReadNoticeMenuButton.OnClick  += ReadNoticeSubMenu_OnClick;
            ReadNoticeMenuButton.OnRemove += ReadNoticeSubMenu_OnRemove;
        }

        /// <summary>
        /// Clears the selection of every menu button and collapses every read scroll viewer before
        /// marking this button selected and showing its viewer, so exactly one viewer is visible
        /// afterwards. The gift, join, follow and notice click handlers follow the same pattern.
        /// </summary>
        private void ReadDanmuButton_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadDanmuMenuButton.Selected = true;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Removing the danmu category hides its button and viewer and falls back to the summary if
        /// danmu was the current tab. It then makes the add button visible again, since a category
        /// can now be added back. Last, it resets the danmu read settings to defaults and clears
        /// queued Chat items from the read list.
        /// </summary>
        private void ReadDanmuButton_OnRemove()
        {
            this.Refresh(() =>
            {
                ReadDanmuMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Collapsed;
            });

            // Collapsing the button does not clear Selected, so this check still tells whether the
            // removed tab was current. Without the fallback no read viewer would be left visible.
            if (ReadDanmuMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }

            this.Refresh(() =>
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            // The reset and the list cleanup run only when settings exist. The handler is checked
            // on its own, so settings can be reset even when there is no list to clean.
            if (settings != null)
            {
                this.settings.SetReadDanmuSettingsToDefault();

                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(DanmuPro.Distribute.ShowItem.Type.Chat, false);
                }
            }
        }

        private void ReadGiftSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadGiftMenuButton.Selected = true;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Same steps as the danmu removal, applied to gifts; pending Gift items are cleared from
        /// the read list.
        /// </summary>
        private void ReadGiftSubMenu_OnRemove()
        {
            this.Refresh(() =>
            {
                ReadGiftMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Collapsed;
            });

            if (ReadGiftMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }

            this.Refresh(() =>
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                this.settings.SetReadGiftSettingsToDefault();

                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(DanmuPro.Distribute.ShowItem.Type.Gift, false);
                }
            }
        }

        private void ReadJoinSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadJoinMenuButton.Selected = true;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Same steps for join; pending Join items are cleared from the read list.
        /// </summary>
        private void ReadJoinSubMenu_OnRemove()
        {
            this.Refresh(() =>
            {
                ReadJoinMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Collapsed;
            });

            if (ReadJoinMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }

            this.Refresh(() =>
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                this.settings.SetReadJoinSettingsToDefault();

                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(DanmuPro.Distribute.ShowItem.Type.Join, false);
                }
            }
        }

        private void ReadFollowSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadFollowMenuButton.Selected = true;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Same steps for follow; pending Follow items are cleared from the read list.
        /// </summary>
        private void ReadFollowSubMenu_OnRemove()
        {
            this.Refresh(() =>
            {
                ReadFollowMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Collapsed;
            });

            if (ReadFollowMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }

            this.Refresh(() =>
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                this.settings.SetReadFollowSettingsToDefault();

                if (voiceDanmuListHandler != null)
                {
                    voiceDanmuListHandler.CleanReadList(DanmuPro.Distribute.ShowItem.Type.Follow, false);
                }
            }
        }

        private void ReadNoticeSubMenu_OnClick()
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadNoticeMenuButton.Selected = true;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Same steps for notices, except that no read list cleanup runs; only the notice settings
        /// are reset to defaults.
        /// </summary>
        private void ReadNoticeSubMenu_OnRemove()
        {
            this.Refresh(() =>
            {
                ReadNoticeMenuButton.Visibility = Visibility.Collapsed;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Collapsed;
            });

            if (ReadNoticeMenuButton.Selected)
            {
                ReadSummaryMenuButton_Click(null, null);
            }

            this.Refresh(() =>
            {
                ReadAddMenuButton.Visibility = Visibility.Visible;
            });

            if (settings != null)
            {
                this.settings.SetReadNoticeSettingsToDefault();
            }
        }

        /// <summary>
        /// Builds the list of tags the category dialog should treat as already taken, then opens
        /// the dialog modally; the chosen tag comes back through OnSelectDialogConfirm. InfoMenu
        /// and SignInMenu are always in the list, and each read category is added when its button
        /// is visible.
        /// </summary>
        private void ReadAddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> hasBindTagList = new List<string>();
            hasBindTagList.Add("InfoMenu");
            hasBindTagList.Add("SignInMenu");

            if (ReadDanmuMenuButton.Visibility == Visibility.Visible)
            {
                hasBindTagList.Add(Convert.ToString(ReadDanmuMenuButton.Tag));
            }

            if (ReadGiftMenuButton.Visibility == Visibility.Visible)
            {
                hasBindTagList.Add(Convert.ToString(ReadGiftMenuButton.Tag));
            }

            // When the platform has no join reading, the join tag is added regardless of
            // visibility so it is never offered. The follow block below does the same.
            if (isReadJoinExsit)
            {
                if (ReadJoinMenuButton.Visibility == Visibility.Visible)
                {
                    hasBindTagList.Add(Convert.ToString(ReadJoinMenuButton.Tag));
                }
            }
            else
            {
                hasBindTagList.Add(Convert.ToString(ReadJoinMenuButton.Tag));
            }

            if (isReadFollowExsit)
            {
                if (ReadFollowMenuButton.Visibility == Visibility.Visible)
                {
                    hasBindTagList.Add(Convert.ToString(ReadFollowMenuButton.Tag));
                }
            }
            else
            {
                hasBindTagList.Add(Convert.ToString(ReadFollowMenuButton.Tag));
            }

            if (ReadNoticeMenuButton.Visibility == Visibility.Visible)
            {
                hasBindTagList.Add(Convert.ToString(ReadNoticeMenuButton.Tag));
            }

            CategorySelectDialog selectDialog = new CategorySelectDialog(hasBindTagList, OnSelectDialogConfirm);
            selectDialog.ShowDialog();
        }

        /// <summary>
        /// Shows the summary tab. Unlike the category buttons, the summary button marks selection
        /// through its Tag string, its style and its foreground. Code calls it with null sender and
        /// args, which it never reads.
        /// </summary>
        private void ReadSummaryMenuButton_Click(object sender, RoutedEventArgs e)
        {
            RevertReadMenuStyle();
            RevertReadScrollViewerVisibility();

            this.Refresh(() =>
            {
                ReadSummaryMenuButton.Tag = "Selected";
                ReadSummaryMenuButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                ReadSummaryMenuButton.Foreground = Brushes.White;
                DesktopReadSummaryScrollViewer.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Handles the dialog's choice. A null or empty tag does nothing; otherwise the tag is
        /// matched against each category button's Tag and that category is added. A tag that
        /// matches none of them adds nothing, but the add-button check below still runs.
        /// </summary>
        private void OnSelectDialogConfirm(string selectTag)
        {
            if (string.IsNullOrEmpty(selectTag))
            {
                return;
            }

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

            // Collapses the add button once every category the platform supports is visible, with
            // one branch per combination of the join and follow flags. Example: with follow
            // unsupported and join supported, danmu, gift, join and notice must all be visible. If
            // any required button is hidden, the add button keeps its current visibility.
            if (isReadFollowExsit && isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadJoinMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadFollowMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    this.Refresh(() =>
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else if (!isReadFollowExsit && isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadJoinMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    this.Refresh(() =>
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else if (isReadFollowExsit && !isReadJoinExsit)
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadFollowMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    this.Refresh(() =>
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
            else
            {
                if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    && 
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                {
                    this.Refresh(() =>
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    });
                }
            }
        }

        /// <summary>
        /// Adds the danmu category. When settings exist it saves danmu as enabled and rebinds its
        /// controls; it then shows the button and selects it. The gift, join, follow and notice
        /// variants below do the same for their own categories.
        /// </summary>
        private void ReadAddDanmuMenu()
        {
            if (settings != null)
            {
                settings.SaveReadDanmu(true);
                BindReadDanmu();
            }

            this.Refresh(() =>
            {
                ReadDanmuMenuButton.Visibility = Visibility.Visible;
            });

            // Selecting the new tab leaves each added category as the current tab.
            ReadDanmuButton_OnClick();
        }

        private void ReadAddGiftMenu()
        {
            if (settings != null)
            {
                settings.SaveReadGift(true);
                BindReadGift();
            }

            this.Refresh(() =>
            {
                ReadGiftMenuButton.Visibility = Visibility.Visible;
            });

            ReadGiftSubMenu_OnClick();
        }

        private void ReadAddJoinMenu()
        {
            if (settings != null)
            {
                settings.SaveReadJoin(true);
                BindReadJoin();
            }

            this.Refresh(() =>
            {
                ReadJoinMenuButton.Visibility = Visibility.Visible;
            });

            ReadJoinSubMenu_OnClick();
        }

        private void ReadAddFollowMenu()
        {
            if (settings != null)
            {
                settings.SaveReadFollow(true);
                BindReadFollow();
            }

            this.Refresh(() =>
            {
                ReadFollowMenuButton.Visibility = Visibility.Visible;
            });

            ReadFollowSubMenu_OnClick();
        }

        private void ReadAddNoticeMenu()
        {
            if (settings != null)
            {
                settings.SaveReadNotice(true);
                BindReadNotice();
            }

            this.Refresh(() =>
            {
                ReadNoticeMenuButton.Visibility = Visibility.Visible;
            });

            ReadNoticeSubMenu_OnClick();
        }

        /// <summary>
        /// Clears Selected on all five category buttons. It also returns the summary button to its
        /// unselected look: Tag UnSelected, the RadiusButtonStyle_nx style and a fixed ARGB
        /// foreground.
        /// </summary>
        private void RevertReadMenuStyle()
        {
            this.Refresh(() =>
            {
                ReadDanmuMenuButton.Selected   = false;
                ReadGiftMenuButton.Selected    = false;
                ReadJoinMenuButton.Selected    = false;
                ReadFollowMenuButton.Selected  = false;
                ReadNoticeMenuButton.Selected  = false;

                ReadSummaryMenuButton.Tag        = "UnSelected";
                ReadSummaryMenuButton.Style      = this.FindResource("RadiusButtonStyle_nx") as Style;
                ReadSummaryMenuButton.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF6E6E6E"));
            });
        }

        /// <summary>
        /// Collapses all six read scroll viewers, the summary one included, so each caller then
        /// shows exactly one.
        /// </summary>
        private void RevertReadScrollViewerVisibility()
        {
            this.Refresh(() =>
            {
                DesktopReadSummaryScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadDanmuScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadJoinScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopReadNoticeScrollViewer.Visibility = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Restores the read menu from saved settings. Each category found in settings is shown and
        /// added again through its ReadAdd method, which saves it as enabled, rebinds it and
        /// selects it. Join and follow also need the platform flag.
        /// </summary>
        private void BindReadMenu()
        {
            if (settings != null)
            {
                // The order here is gift, join, follow, notice, danmu. Each later add takes the
                // selection from the earlier one until the summary click at the end overrides them
                // all.
                if (settings.FindReadGiftMenu())
                {
                    this.Refresh(() =>
                    {
                        ReadGiftMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddGiftMenu();
                }
                else
                {
                    this.Refresh(() =>
                    {
                        ReadGiftMenuButton.Visibility = Visibility.Collapsed;
                    });
                }

                // A join entry in settings on a platform without join reading counts as absent, so
                // its button collapses; follow is handled the same way below.
                if (settings.FindReadJoinMenu() && isReadJoinExsit)
                {
                    this.Refresh(() =>
                    {
                        ReadJoinMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddJoinMenu();
                }
                else
                {
                    this.Refresh(() =>
                    {
                        ReadJoinMenuButton.Visibility = Visibility.Collapsed;
                    });
                }

                if (settings.FindReadFollowMenu() && isReadFollowExsit)
                {
                    this.Refresh(() =>
                    {
                        ReadFollowMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddFollowMenu();
                }
                else
                {
                    this.Refresh(() =>
                    {
                        ReadFollowMenuButton.Visibility = Visibility.Collapsed;
                    });
                }

                if (settings.FindReadNoticeMenu())
                {
                    this.Refresh(() =>
                    {
                        ReadNoticeMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddNoticeMenu();
                }
                else
                {
                    this.Refresh(() =>
                    {
                        ReadNoticeMenuButton.Visibility = Visibility.Collapsed;
                    });
                }

                if (settings.FindReadDanmuMenu())
                {
                    this.Refresh(() =>
                    {
                        ReadDanmuMenuButton.Visibility = Visibility.Visible;
                    });
                    ReadAddDanmuMenu();
                }
                else
                {
                    this.Refresh(() =>
                    {
                        ReadDanmuMenuButton.Visibility = Visibility.Collapsed;
                    });
                }

                // Runs only when settings exist; with null settings no category or summary
                // selection is restored.
                ReadSummaryMenuButton_Click(null, null);
            }

            // Applies the same add-button rule as OnSelectDialogConfirm, but checks visibility
            // inside Refresh. This code only collapses the add button, so it keeps its existing
            // visibility whenever a supported category is still hidden.
            if (isReadFollowExsit && isReadJoinExsit)
            {
                this.Refresh(() =>
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadJoinMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadFollowMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (!isReadFollowExsit && isReadJoinExsit)
            {
                this.Refresh(() =>
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadJoinMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (isReadFollowExsit && !isReadJoinExsit)
            {
                this.Refresh(() =>
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadFollowMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
            else if (!isReadFollowExsit && !isReadJoinExsit)
            {
                this.Refresh(() =>
                {
                    if (ReadDanmuMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadGiftMenuButton.Visibility == Visibility.Visible
                    &&
                    ReadNoticeMenuButton.Visibility == Visibility.Visible)
                    {
                        ReadAddMenuButton.Visibility = Visibility.Collapsed;
                    }
                });
            }
        }

        #endregion
    }
}
