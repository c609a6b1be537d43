/*
 * Fills one OBS settings tab for a live-stream platform. The constructor loads the shared
 * settings, fills the animation effect box, and takes the grade and property lists from
 * ClientProxy and the given PlatformConf. It then finds this tab's saved entry and runs a fixed
 * chain of display and binding steps. The display steps collapse or show panels according to the
 * platform's per-role flags, and put either the saved format or the platform default into each
 * format box. AppBLL.loadFinished stays false for the whole setup and is set true just before
 * RefreshFormatDisplay runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Market.Cache;
using static DanmuPro.Model.DefaultConfigModel;
using Calabash.Platform.Model;
using Newtonsoft.Json.Linq;
using System.Windows.Media.Animation;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }
        internal LocalTemplate LocalTemplate { get; set; }
        internal UserChosen UserChosen { get; set; }
        /// <summary>
        /// Both strings start empty and are overwritten by the constructor's arguments before any
        /// other setup runs.
        /// </summary>
        public String tabItemName = "";
        public String tabItemGuid = "";
        /// <summary>
        /// The order matters: settings, the property list and _platformConf are all read inside
        /// InitUserControl, so they are assigned first. Any code that reads the shared
        /// AppBLL.loadFinished flag during construction sees false.
        /// </summary>
        internal OBSTabItem(String tabItemName, String tabItemGuid, PlatformConf platformConf)
        {
            // Cleared before InitializeComponent, so the flag is already false while the XAML
            // controls are created and then filled from settings.
            AppBLL.loadFinished = false;
            this.InitializeComponent();
            this.tabItemName = tabItemName;
            this.tabItemGuid = tabItemGuid;
            // InitUserControl reads settings.obsSetting.obsListSetting, so this must be loaded
            // before it is called.
            settings = Settings.Instance("settings.ini");
            // The effect box is filled before InitUserControl, so it already holds its items when
            // the binding steps run.
            RebindingAnimationList();
            clientProxy = ClientProxy.Instance();
            // RoomControlDisplay reads platformPropertyList. If this list is null, that step
            // returns without touching the room-info checkboxes.
            platformGradeList = clientProxy.PlatformGradeList;
            platformPropertyList = clientProxy.PlatformPropertyList;
            // Every *ControlDisplay step except RoomControlDisplay, and InitIsMenuExsit, returns
            // early when this is null, leaving the XAML defaults.
            _platformConf = platformConf;

            InitUserControl();
            // Set true only after InitUserControl finishes, so RefreshFormatDisplay is the first
            // call made with the flag set.
            AppBLL.loadFinished = true;
            this.RefreshFormatDisplay();
        }

        /// <summary>
        /// Rebuilds the effect list from DanmuConfig.AnimationList. Each pair whose key and value
        /// are both non-empty becomes one item, with the key as the visible text and the value in
        /// Tag. Example: ("", "a"), ("Fade", "f"), ("Slide", "s") gives two items, and "Fade" is
        /// selected because the skipped pair never reached the box. If every pair is skipped, the
        /// box stays empty with nothing selected.
        /// </summary>
        private void RebindingAnimationList()
        {
            EffectComboBox.Items.Clear();
            foreach (KeyValuePair<String, String> pair in DanmuConfig.AnimationList)
            {
                if (!String.IsNullOrEmpty(pair.Key) && !String.IsNullOrEmpty(pair.Value))
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = pair.Key;
                    item.Tag = pair.Value;
                    // Checked before the Add, so only the first accepted item is marked selected.
                    if (EffectComboBox.Items.Count == 0)
                    {
                        item.IsSelected = true;
                    }
                    EffectComboBox.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// FindListIndex is treated as returning -1 when no saved entry matches this tab. In that
        /// case currentSetting is not assigned here, and when it is null none of the display or
        /// binding steps run, so the controls keep what the XAML gave them.
        /// </summary>
        private void InitUserControl()
        {
            int index = FindListIndex();
            if (index != -1)
            {
                // Only -1 is screened out; any other index is used directly into the saved list.
                currentSetting = settings.obsSetting.obsListSetting.list[index];
            }
            if (currentSetting != null)
            {
                RefreshCurrentTemplateTextBlock();
                InitControlDisplay();
                InitIsMenuExsit();
                BindInfo();
                BindDanmu();
                BindGift();
                BindFollow();
                BindJoin();
                BindNotice();
                BindSurface();
                BindObsMenu();
                InitMenuEvent();
                BindComboBox();
            }
        }

        /// <summary>
        /// Copies the Join and Follow existence flags from the platform config. When any link in
        /// that chain is null, both flags keep their current values, which start as true.
        /// </summary>
        private void InitIsMenuExsit()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.FollowConf == null || _platformConf.OBSConf.JoinConf == null)
            {
                return;
            }
            isJoinExsit = _platformConf.OBSConf.JoinConf.IsExist;
            isFollowExsit = _platformConf.OBSConf.FollowConf.IsExist;
        }

        /// <summary>
        /// 界面元素显示控制
        /// </summary>
        private void InitControlDisplay()
        {
            // Each step checks its own section of the config on its own, so a missing section only
            // skips that section's controls and does not stop the steps after it.
            RoomControlDisplay();
            DanmuControlDisplay();
            GiftControlDisplay();
            JoinControlDisplay();
            FollowControlDisplay();
            SignInControlDisplay();
        }

        /// <summary>
        /// Start as true and change only when InitIsMenuExsit finds both a Join and a Follow
        /// config.
        /// </summary>
        private bool isFollowExsit = true;
        private bool isJoinExsit = true;

        /// <summary>
        /// Maps up to seven platform properties, in list order, onto seven fixed checkboxes.
        /// Checkbox n is shown with the DisplayText of entry n-1 and carries its Type in Tag.
        /// Otherwise it is hidden with Tag UNKNOW. The text shown comes from the list, not from the
        /// checkbox name. Hidden, not Collapsed, is used here, so an unused box still takes its
        /// layout space.
        /// </summary>
        private void RoomControlDisplay()
        {
            if(platformPropertyList == null)
            {
                return;
            }

            // The details checkbox is hidden whenever a property list exists, whatever its length.
            RoomInfoGiftCountShowDetailsCheckBox.Visibility = Visibility.Hidden;
            // All tags are reset first, so any checkbox left hidden below still carries UNKNOW
            // rather than an older type.
            RoomInfoAudienceCountCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoFollowCountCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoGiftCountCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoGuardCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoNobleCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoFansCheckBox.Tag = PropertyType.UNKNOW;
            RoomInfoOtherCheckBox.Tag = PropertyType.UNKNOW;
            // Example: with 3 properties, the audience, follow and gift boxes show entries 0 to 2.
            // The guard, noble, fans and other boxes are hidden with Tag UNKNOW.
            int count = platformPropertyList.Count;
            if (count >= 1)
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoAudienceCountCheckBox.Content = platformPropertyList[0].DisplayText;
                RoomInfoAudienceCountCheckBox.Tag = platformPropertyList[0].Type;
            } else
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Hidden;
            }

            if (count >= 2)
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoFollowCountCheckBox.Content = platformPropertyList[1].DisplayText;
                RoomInfoFollowCountCheckBox.Tag = platformPropertyList[1].Type;
            }
            else
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Hidden;
            }

            if (count >= 3)
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoGiftCountCheckBox.Content = platformPropertyList[2].DisplayText;
                RoomInfoGiftCountCheckBox.Tag = platformPropertyList[2].Type;
            }
            else
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Hidden;
            }

            if (count >= 4)
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Visible;
                RoomInfoGuardCheckBox.Content = platformPropertyList[3].DisplayText;
                RoomInfoGuardCheckBox.Tag = platformPropertyList[3].Type;
            }
            else
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Hidden;
            }

            if (count >= 5)
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Visible;
                RoomInfoNobleCheckBox.Content = platformPropertyList[4].DisplayText;
                RoomInfoNobleCheckBox.Tag = platformPropertyList[4].Type;
            }
            else
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Hidden;
            }

            if (count >= 6)
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Visible;
                RoomInfoFansCheckBox.Content = platformPropertyList[5].DisplayText;
                RoomInfoFansCheckBox.Tag = platformPropertyList[5].Type;
            }
            else
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Hidden;
            }

            // Entries past index 6 have no checkbox and are ignored.
            if (count >= 7)
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Visible;
                RoomInfoOtherCheckBox.Content = platformPropertyList[6].DisplayText;
                RoomInfoOtherCheckBox.Tag = platformPropertyList[6].Type;
            }
            else
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Needs the Fans, Anchor, Super and Manager danmu configs and a currentSetting; if any is
        /// null, nothing here changes. For each role, every part panel is shown or collapsed by its
        /// flag. The role's format box gets the saved format, or the platform's default format when
        /// the saved one is null or empty. The tooltip is built from the same flags.
        /// </summary>
        private void DanmuControlDisplay()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.DanmuConf == null || _platformConf.OBSConf.DanmuConf.FansConf == null || _platformConf.OBSConf.DanmuConf.AnchorConf == null || _platformConf.OBSConf.DanmuConf.SuperConf == null || _platformConf.OBSConf.DanmuConf.ManagerConf == null || currentSetting == null)
            {
                return;
            }

            PlatformConf.OBS.Danmu platformDanmu = _platformConf.OBSConf.DanmuConf;
            PlatformConf.OBS.Danmu.Fans platformFans = platformDanmu.FansConf;
            PlatformConf.OBS.Danmu.Anchor platformAnchor = platformDanmu.AnchorConf;
            PlatformConf.OBS.Danmu.Super platformSuper = platformDanmu.SuperConf;
            PlatformConf.OBS.Danmu.Manager platformManager = platformDanmu.ManagerConf;

            // 观众弹幕控制
            AudienceHeadWrapPanel.Visibility = platformFans.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceNobleTitleWrapPanel.Visibility = platformFans.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceRoomTitleWrapPanel.Visibility = platformFans.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceRoleWrapPanel.Visibility = platformFans.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            AudiencePlatformWrapPanel.Visibility = platformFans.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String audienceFormat = currentSetting.FunctSetting.DanmuSetting.AudiFormat;
            // Example: if AudiFormat is empty, the box shows platformFans.Format. A non-empty
            // saved format is shown as-is, whatever the flags are.
            AudienceDanmuShowStyleTextBox.Text = String.IsNullOrEmpty(audienceFormat) ? platformFans.Format : audienceFormat;
            AudienceDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(platformFans.IsIconShow, platformFans.IsLevelShow, platformFans.IsLordShow, platformFans.IsRankRoomShow, platformFans.IsRoleShow, platformFans.IsVIPShow);

            // 主播弹幕控制
            HostHeadWrapPanel.Visibility = platformAnchor.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            HostLevelWrapPanel.Visibility = platformAnchor.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            HostNobleTitleWrapPanel.Visibility = platformAnchor.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            HostRoomTitleWrapPanel.Visibility = platformAnchor.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            HostRoleWrapPanel.Visibility = platformAnchor.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            HostPlatformWrapPanel.Visibility = platformAnchor.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String anchorFormat = currentSetting.FunctSetting.DanmuSetting.AnchorFormat;
            HostDanmuShowStyleTextBox.Text = String.IsNullOrEmpty(anchorFormat) ? platformAnchor.Format : anchorFormat;
            HostDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(platformAnchor.IsIconShow, platformAnchor.IsLevelShow, platformAnchor.IsLordShow, platformAnchor.IsRankRoomShow, platformAnchor.IsRoleShow, platformAnchor.IsVIPShow);

            // 超管弹幕控制
            SuperMgrHeadWrapPanel.Visibility = platformSuper.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SuperMgrRoleWrapPanel.Visibility = platformSuper.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            String superFormat = currentSetting.FunctSetting.DanmuSetting.SuperFormat;
            SuperMgrDanmuShowStyleTextBox.Text = String.IsNullOrEmpty(superFormat) ? platformSuper.Format : superFormat;
            // Super managers only have icon and role flags, so level, noble title, room title and
            // VIP are passed to the tooltip as false.
            SuperMgrDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(platformSuper.IsIconShow, false, false, false, platformSuper.IsRoleShow, false);

            // 房管弹幕控制
            RoomMgrHeadWrapPanel.Visibility = platformManager.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrLevelWrapPanel.Visibility = platformManager.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrNobleTitleWrapPanel.Visibility = platformManager.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrRoomTitleWrapPanel.Visibility = platformManager.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrRoleWrapPanel.Visibility = platformManager.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrPlatformWrapPanel.Visibility = platformManager.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String managerFormat = currentSetting.FunctSetting.DanmuSetting.ManagerFormat;
            RoomMgrDanmuShowStyleTextBlock.Text = String.IsNullOrEmpty(managerFormat) ? platformManager.Format : managerFormat;
            RoomMgrDanmuShowStyleTextBlock.ToolTip = AppBLL.ConvertDanmuToolTipFormat(platformManager.IsIconShow, platformManager.IsLevelShow, platformManager.IsLordShow, platformManager.IsRankRoomShow, platformManager.IsRoleShow, platformManager.IsVIPShow);

            // The danmu role filter panels follow the audience (Fans) role flag, not the Anchor or
            // Manager flags.
            DanmuRuleRoleFilterWrapPanel.Visibility = platformFans.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            DanmuRuleRoleWrapPanel.Visibility = platformFans.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;

            // 平台等级
            DanmuRuleMinPlatformLevelWrapPanelCheck.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            DanmuRuleMinPlatformLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleMinPlatformLevelWrapPanelCheck.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleMinPlatformLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            JoinRuleMinPlatformLevelWrapPanelCheck.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            JoinRuleMinPlatformLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRuleMinPlatformLevelWrapPanelCheck.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            OBSFollowRulesStackPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRuleMinPlatformLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            SignInMinPlatformLevelWrapPanelCheck.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            SignInMinPlatformLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            // When levels are hidden, all five minimum-level checkboxes are unchecked (IsChecked =
            // false), so none stays on behind a collapsed panel. When levels are shown, their
            // checked state is left as it was.
            if (!platformFans.IsLevelShow)
            {
                DanmuRuleMinPlatformLevelCheckBox.IsChecked = platformFans.IsLevelShow;
                GiftRuleMinPlatformLevelCheckBox.IsChecked = platformFans.IsLevelShow;
                JoinRuleMinPlatformLevelCheckBox.IsChecked = platformFans.IsLevelShow;
                FollowRuleMinPlatformLevelCheckBox.IsChecked = platformFans.IsLevelShow;
                SignInLevelLimitCheckBox.IsChecked = platformFans.IsLevelShow;
            }
        }

        /// <summary>
        /// Needs both the free and paid gift configs and a currentSetting. The free and paid
        /// sections are handled the same way as the danmu roles: the sender panels follow the
        /// flags, and the format box falls back to the platform default when the saved format is
        /// empty.
        /// </summary>
        private void GiftControlDisplay()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.GiftConf == null || _platformConf.OBSConf.GiftConf.FreeConf == null || _platformConf.OBSConf.GiftConf.PayConf == null || currentSetting == null)
            {
                return;
            }

            PlatformConf.OBS.Gift platformGift = _platformConf.OBSConf.GiftConf;
            // Only the free-gift section has an existence flag. The free sender panels and format
            // box below are still set when it is collapsed.
            OBSFreeGiftStackPanel.Visibility = platformGift.FreeConf.IsExist ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderHeadWrapPanel.Visibility = platformGift.FreeConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderLevelWrapPanel.Visibility = platformGift.FreeConf.IsUserLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderNobleTitleWrapPanel.Visibility = platformGift.FreeConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderTitleWrapPanel.Visibility = platformGift.FreeConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderRoomTitleWrapPanel.Visibility = platformGift.FreeConf.IsUserRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftPlatformVipWrapPanel.Visibility = platformGift.FreeConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String freeFormat = currentSetting.FunctSetting.GiftSetting.FreeFormat;
            FreeGiftShowStyleTextBox.Text = String.IsNullOrEmpty(freeFormat) ? platformGift.FreeConf.Format : freeFormat;
            FreeGiftShowStyleTextBox.ToolTip = AppBLL.ConvertGiftToolTipFormat(platformGift.FreeConf.IsIconShow, platformGift.FreeConf.IsUserLevelShow, platformGift.FreeConf.IsUserLordShow, platformGift.FreeConf.IsUserRankShow, platformGift.FreeConf.IsUserRoomRankShow, platformGift.FreeConf.IsUserVIPShow);

            PayGiftSenderHeadWrapPanel.Visibility = platformGift.PayConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderLevelWrapPanel.Visibility = platformGift.PayConf.IsUserLevelShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderNobleTitleWrapPanel.Visibility = platformGift.PayConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderTitleWrapPanel.Visibility = platformGift.PayConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderRoomTitleWrapPanel.Visibility = platformGift.PayConf.IsUserRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftPlatformVipWrapPanel.Visibility = platformGift.PayConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String payFormat = currentSetting.FunctSetting.GiftSetting.PayFormat;
            PayGiftShowStyleTextBox.Text = String.IsNullOrEmpty(payFormat) ? platformGift.PayConf.Format : payFormat;
            PayGiftShowStyleTextBox.ToolTip = AppBLL.ConvertGiftToolTipFormat(platformGift.PayConf.IsIconShow, platformGift.PayConf.IsUserLevelShow, platformGift.PayConf.IsUserLordShow, platformGift.PayConf.IsUserRankShow, platformGift.PayConf.IsUserRoomRankShow, platformGift.PayConf.IsUserVIPShow);

            // Both role filter panels end up following PayConf.IsRoleShow, because the next two
            // assignments overwrite these ones made from FreeConf.
            GiftRuleRoleFilterWrapPanel.Visibility = platformGift.FreeConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleRoleWrapPanel.Visibility = platformGift.FreeConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;

            GiftRuleRoleFilterWrapPanel.Visibility = platformGift.PayConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleRoleWrapPanel.Visibility = platformGift.PayConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Needs the Fans and Super join configs and a currentSetting. Normal joins have nine part
        /// flags, and each one maps to one panel and to the same position in the tooltip call.
        /// </summary>
        private void JoinControlDisplay()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.JoinConf == null || _platformConf.OBSConf.JoinConf.FansConf == null || _platformConf.OBSConf.JoinConf.SuperConf == null || currentSetting == null)
            {
                return;
            }

            PlatformConf.OBS.Join platformJoin = _platformConf.OBSConf.JoinConf;
            PlatformConf.OBS.Join.Fans platformFans = platformJoin.FansConf;
            PlatformConf.OBS.Join.Super platformSuper = platformJoin.SuperConf;
            NormalJoinHeadWrapPanel.Visibility = platformFans.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinActionWrapPanel.Visibility = platformFans.IsActionShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinLevelWrapPanel.Visibility = platformFans.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinNobleTitleWrapPanel.Visibility = platformFans.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinTitleWrapPanel.Visibility = platformFans.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinRoleWrapPanel.Visibility = platformFans.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinRoomTitleWrapPanel.Visibility = platformFans.IsRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinVehicleWrapPanel.Visibility = platformFans.IsVehicleShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinPlatformVipWrapPanel.Visibility = platformFans.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String fansFormat = currentSetting.FunctSetting.JoinSetting.JoinFormat;
            NormalJoinShowStyleTextBox.Text = String.IsNullOrEmpty(fansFormat) ? platformFans.Format : fansFormat;
            NormalJoinShowStyleTextBox.ToolTip = AppBLL.ConvertJoinToolTipFormat(platformFans.IsIconShow, platformFans.IsActionShow, platformFans.IsLevelShow, platformFans.IsLordShow, platformFans.IsRankShow, platformFans.IsRoleShow, platformFans.IsRoomRankShow, platformFans.IsVehicleShow, platformFans.IsVIPShow);

            SuperMgrJoinHeadWrapPanel.Visibility = platformSuper.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SuperMgrJoinRoleWrapPanel.Visibility = platformSuper.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            String superFormat = currentSetting.FunctSetting.JoinSetting.SuperFormat;
            SuperMgrJoinShowStyleTextBox.Text = String.IsNullOrEmpty(superFormat) ? platformSuper.Format : superFormat;
            // Super-manager joins expose only icon and role, so the other seven tooltip arguments
            // are fixed false.
            SuperMgrJoinShowStyleTextBox.ToolTip = AppBLL.ConvertJoinToolTipFormat(platformSuper.IsIconShow, false, false, false, false, platformSuper.IsRoleShow, false, false, false);

            // 进入身份过滤
            JoinRuleRoleFilterWrapPanel.Visibility = platformSuper.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            JoinRuleRoleWrapPanel.Visibility = platformSuper.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A single Follow config drives seven part panels, the format box and its tooltip. It
        /// needs the Follow config and a currentSetting.
        /// </summary>
        private void FollowControlDisplay()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.FollowConf == null || currentSetting == null)
            {
                return;
            }

            PlatformConf.OBS.Follow platformFollow = _platformConf.OBSConf.FollowConf;
            FollowHeadWrapPanel.Visibility = platformFollow.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            FollowLevelWrapPanel.Visibility = platformFollow.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FollowNobleTitleWrapPanel.Visibility = platformFollow.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            FollowTitleWrapPanel.Visibility = platformFollow.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRoleWrapPanel.Visibility = platformFollow.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRoomTitleWrapPanel.Visibility = platformFollow.IsRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            FollowPlatformVipWrapPanel.Visibility = platformFollow.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String followFormat = currentSetting.FunctSetting.FollowSetting.FollowFormat;
            FollowShowStyleTextBox.Text = String.IsNullOrEmpty(followFormat) ? platformFollow.Format : followFormat;
            FollowShowStyleTextBox.ToolTip = AppBLL.ConvertFollowToolTipFormat(platformFollow.IsIconShow, platformFollow.IsLevelShow, platformFollow.IsLordShow, platformFollow.IsRankShow, platformFollow.IsRoleShow, platformFollow.IsRoomRankShow, platformFollow.IsVIPShow);
        }

        /// <summary>
        /// Sign-in uses the SignInBlock flags. The role flag also controls
        /// SignInRoleFilterWrapPanel_1, and the format box falls back to the platform format when
        /// the saved one is empty.
        /// </summary>
        private void SignInControlDisplay()
        {
            if (_platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.SignInConf == null || currentSetting == null)
            {
                return;
            }

            SignInBlock platformSignIn = _platformConf.OBSConf.SignInConf;
            SignInHeadWrapPanel.Visibility = platformSignIn.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SignInRoleWrapPanel.Visibility = platformSignIn.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            SignInRoleFilterWrapPanel_1.Visibility = platformSignIn.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            SignInLevelWrapPanel.Visibility = platformSignIn.IsFansLevelShow ? Visibility.Visible : Visibility.Collapsed;
            SignInRoomTitleWrapPanel.Visibility = platformSignIn.IsFansRankroomShow ? Visibility.Visible : Visibility.Collapsed;
            SignInNobleTitleWrapPanel.Visibility = platformSignIn.IsFansRanklordShow ? Visibility.Visible : Visibility.Collapsed;
            SignInPlatformVipWrapPanel.Visibility = platformSignIn.IsFansVIPShow ? Visibility.Visible : Visibility.Collapsed;
            String signInFormat = currentSetting.FunctSetting.SignInSetting.SignInFormat;
            SignInShowStyleTextBox.Text = String.IsNullOrEmpty(signInFormat) ? platformSignIn.Format : signInFormat;
            // The third and fourth tooltip arguments are fixed false, so IsFansRanklordShow
            // affects only the noble-title panel, not the tooltip.
            SignInShowStyleTextBox.ToolTip = AppBLL.ConvertSignInToolTipFormat(platformSignIn.IsIconShow, platformSignIn.IsFansLevelShow, false, false, platformSignIn.IsRoleShow, platformSignIn.IsFansRankroomShow, platformSignIn.IsFansVIPShow);
        }

        /// <summary>
        /// Per-section checkbox groups for room info, OBS, PC, valvozo, the four danmu roles and
        /// the two gift kinds. Each starts as an empty list.
        /// </summary>
        private List<System.Windows.Controls.CheckBox> roomInfoList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> obsInfoList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> pcInfoList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> valvozoInfoList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> audiDanmuList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> managerDanmuList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> anchorDanmuList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> superDanmuList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> freeGiftList = new List<CheckBox>();
        private List<System.Windows.Controls.CheckBox> payGiftList = new List<CheckBox>();
    }
}
