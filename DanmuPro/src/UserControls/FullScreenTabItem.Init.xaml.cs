/*
 * Builds one full-screen settings tab and shows only the options that the current platform
 * supports. The constructor stores the tab's name and GUID and caches the shared settings, the
 * handler, the client proxy and the platform's grade list, property list and configuration in
 * fields. It then calls InitUserControl, which looks up this tab's saved entry and assigns it to
 * currentSetting. With that entry in place, each section (room info, danmu, gift, join, follow,
 * sign-in) collapses the panels whose platform flag is not true. It also fills each format box
 * with the saved format, or with the platform default when the saved one is empty. The two
 * isFollowExsit/isJoinExsit flags are filled before the Bind methods and the combo boxes are set
 * up.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Calabash.Platform.Model;
using Calabash.Tools;
using Calabash.Tools.Model;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Handler;
using DanmuPro.Model;
using static DanmuPro.Model.DefaultConfigModel;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// 多账号切换ui
    /// </summary>
    public partial class FullScreenTabItem
    {
        #region 属性

        /// <summary>
        /// 标签页实例
        /// </summary>
        public string tabItemName = "";

        /// <summary>
        /// 标签页GUID
        /// </summary>
        public string tabItemGuid = "";

        #endregion

        #region 字段

        /// <summary>
        /// 是否解析出关注数
        /// </summary>
        private bool isFollowExsit = true;

        /// <summary>
        /// 是否解析出加入数
        /// </summary>
        private bool isJoinExsit = true;

        #region 使用者集合

        /// <summary>
        /// 直播间置顶协议集合
        /// </summary>
        private List<CheckBox> roomInfoList = new List<CheckBox>();

        /// <summary>
        /// OBS直播间置顶协议集合
        /// </summary>
        private List<CheckBox> obsInfoList = new List<CheckBox>();

        private List<CheckBox> pcInfoList = new List<CheckBox>();

        private List<CheckBox> valvozoInfoList = new List<CheckBox>();

        /// <summary>
        /// 观众弹幕集合
        /// </summary>
        private List<CheckBox> audiDanmuList = new List<CheckBox>();

        /// <summary>
        /// 房管弹幕集合
        /// </summary>
        private List<CheckBox> managerDanmuList = new List<CheckBox>();

        /// <summary>
        /// 主播弹幕集合
        /// </summary>
        private List<CheckBox> anchorDanmuList = new List<CheckBox>();

        /// <summary>
        /// 超管弹幕集合
        /// </summary>
        private List<CheckBox> superDanmuList = new List<CheckBox>();

        /// <summary>
        /// 免费礼物集合
        /// </summary>
        private List<CheckBox> freeGiftList = new List<CheckBox>();

        /// <summary>
        /// 付费礼物集合
        /// </summary>
        private List<CheckBox> payGiftList = new List<CheckBox>();

        #endregion
        #endregion

        #region 构造方法

        /// <summary>
        /// Runs once per tab. Fields are cached before InitUserControl because every display and
        /// bind step reads settings, _platformConf, platformPropertyList and currentSetting rather
        /// than taking parameters. RefreshFormatDisplay runs last, after all controls have been
        /// filled.
        /// </summary>
        internal FullScreenTabItem(
            string tabItemName, string tabItemGuid,
            PlatformConf platformConf, FullScreenDanmuListHandler handler)
        {
            // Must come first: the named XAML elements that every later step writes to do not
            // exist until InitializeComponent has run.
            this.InitializeComponent();
            this.tabItemName = tabItemName;
            this.tabItemGuid = tabItemGuid;

            // The tab's own entry is later taken from fullScreenSetting.fullScreenListSetting.list
            // on this settings object, found by index through FindListIndex.
            this.settings = Settings.Instance("settings.ini");
            this.handler = handler;
            this.clientProxy = ClientProxy.Instance();
            // The grade and property lists come from the client proxy rather than from
            // platformConf. If platformPropertyList is null, RoomControlDisplay returns at once
            // and the room-info checkboxes keep their XAML state.
            this.platformGradeList = this.clientProxy.PlatformGradeList;
            this._platformConf = platformConf;
            this.platformPropertyList = this.clientProxy.PlatformPropertyList;

            // Order matters: InitUserControl sets currentSetting and fills the controls, which
            // RefreshFormatDisplay then works from.
            this.InitUserControl();
            this.RefreshFormatDisplay();
        }
        #endregion

        #region 初始化方法

        /// <summary>
        /// Finds this tab's saved entry and, only if one exists, fills and wires every section.
        /// When no entry is found, nothing is shown or bound and the tab keeps its XAML defaults.
        /// </summary>
        private void InitUserControl()
        {
            // A result of -1 means no matching entry. Any other value is used directly as a list
            // index, so it must lie inside the list.
            int n = this.FindListIndex();
            if (n != -1)
            {
                this.currentSetting = this.settings.fullScreenSetting.fullScreenListSetting.list[n];
            }

            // Checked separately from n, because currentSetting is not assigned when n is -1 and
            // may therefore still be null.
            if (this.currentSetting != null)
            {
                // Visibility and default texts are set before binding, so the Bind methods run
                // against controls that already show the platform's capabilities and formats.
                this.InitControlDisplay();
                // Runs before every Bind call, so the join and follow existence flags already hold
                // the platform values by the time BindFollow and BindJoin run.
                this.InitIsMenuExsit();
                this.BindInfo();
                this.BindDanmu();
                this.BindGift();
                this.BindFollow();
                this.BindJoin();
                this.BindNotice();
                this.BindSignIn();
                this.BindSurface();
                this.BindFullMenu();
                this.InitMenuEvent();

                // Combo boxes are bound last, after the menu events are in place.
                this.BindComboBox();
            }
        }

        /// <summary>
        /// 控件初始化控制
        /// </summary>
        private void InitControlDisplay()
        {
            // Each section method checks its own part of the configuration for null and returns
            // early on its own. A missing sub-configuration therefore skips only that section and
            // leaves the others to run.
            this.RoomControlDisplay();
            this.DanmuControlDisplay();
            this.GiftControlDisplay();
            this.JoinControlDisplay();
            this.FollowControlDisplay();
            this.SignInControlDisplay();
        }

        /// <summary>
        /// 控件菜单是否存在初始化控制
        /// </summary>
        private void InitIsMenuExsit()
        {
            // If any link in this chain is null, both flags keep their initial value of true, even
            // when only one of FollowConf or JoinConf is missing.
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.FollowConf == null ||
                this._platformConf.FullScreenConf.JoinConf == null)
            {
                return;
            }

            this.isJoinExsit = this._platformConf.FullScreenConf.JoinConf.IsExist;
            this.isFollowExsit = this._platformConf.FullScreenConf.FollowConf.IsExist;
        }

        /// <summary>
        /// 房间信息控件初始化
        /// </summary>
        private void RoomControlDisplay()
        {
            // With no property list, nothing below runs: the tags are not reset and the checkboxes
            // keep whatever content and visibility the XAML gave them.
            if (this.platformPropertyList == null)
            {
                return;
            }

            // This details checkbox is hidden every time, whatever the number of properties.
            this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = Visibility.Collapsed;
            
            // The chained assignment resets all seven tags to PropertyType.None first. A checkbox
            // that is collapsed below therefore carries None rather than a leftover property type.
            this.RoomInfoAudienceCountCheckBox.Tag =
                this.RoomInfoFollowCountCheckBox.Tag =
                    this.RoomInfoGiftCountCheckBox.Tag =
                        this.RoomInfoGuardCheckBox.Tag =
                            this.RoomInfoNobleCheckBox.Tag =
                                this.RoomInfoFansCheckBox.Tag =
                                    this.RoomInfoOtherCheckBox.Tag = PropertyType.None;

            // Properties are mapped to checkboxes by position, not by type. Index 0 goes to the
            // audience box and index 6 to the "other" box, and each box's Tag receives the real
            // PropertyType. Example: with a count of 3, the audience, follow and gift-count boxes
            // show entries 0 to 2. Guard, noble, fans and other are collapsed and keep the tag
            // None.
            int count = this.platformPropertyList.Count;

            if (count >= 1)
            {
                this.RoomInfoAudienceCountCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoAudienceCountCheckBox.Content = this.platformPropertyList[0].DisplayText;
                this.RoomInfoAudienceCountCheckBox.Tag = this.platformPropertyList[0].Type;
            }
            else
            {
                this.RoomInfoAudienceCountCheckBox.Visibility = Visibility.Collapsed;
            }

            if (count >= 2)
            {
                this.RoomInfoFollowCountCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoFollowCountCheckBox.Content = this.platformPropertyList[1].DisplayText;
                this.RoomInfoFollowCountCheckBox.Tag = this.platformPropertyList[1].Type;
            }
            else
            {
                this.RoomInfoFollowCountCheckBox.Visibility = Visibility.Collapsed;
            }

            if (count >= 3)
            {
                this.RoomInfoGiftCountCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoGiftCountCheckBox.Content = this.platformPropertyList[2].DisplayText;
                this.RoomInfoGiftCountCheckBox.Tag = this.platformPropertyList[2].Type;
            }
            else
            {
                this.RoomInfoGiftCountCheckBox.Visibility = Visibility.Collapsed;
            }

            if (count >= 4)
            {
                this.RoomInfoGuardCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoGuardCheckBox.Content = this.platformPropertyList[3].DisplayText;
                this.RoomInfoGuardCheckBox.Tag = this.platformPropertyList[3].Type;
            }
            else
            {
                this.RoomInfoGuardCheckBox.Visibility = Visibility.Collapsed;
            }

            if (count >= 5)
            {
                this.RoomInfoNobleCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoNobleCheckBox.Content = this.platformPropertyList[4].DisplayText;
                this.RoomInfoNobleCheckBox.Tag = this.platformPropertyList[4].Type;
            }
            else
            {
                this.RoomInfoNobleCheckBox.Visibility = Visibility.Collapsed;
            }

            if (count >= 6)
            {
                this.RoomInfoFansCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoFansCheckBox.Content = this.platformPropertyList[5].DisplayText;
                this.RoomInfoFansCheckBox.Tag = this.platformPropertyList[5].Type;
            }
            else
            {
                this.RoomInfoFansCheckBox.Visibility = Visibility.Collapsed;
            }

            // This is the last slot. Any entries from index 7 onward get no checkbox and are not
            // shown.
            if (count >= 7)
            {
                this.RoomInfoOtherCheckBox.Visibility = Visibility.Visible;
                this.RoomInfoOtherCheckBox.Content = this.platformPropertyList[6].DisplayText;
                this.RoomInfoOtherCheckBox.Tag = this.platformPropertyList[6].Type;
            }
            else
            {
                this.RoomInfoOtherCheckBox.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 弹幕控件初始化
        /// </summary>
        private void DanmuControlDisplay()
        {
            // All four role configurations and the saved setting must be present. If any is
            // missing, the whole danmu section is skipped, including the rule-filter and
            // level-limit panels further down.
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.DanmuConf == null ||
                this._platformConf.FullScreenConf.DanmuConf.FansConf == null ||
                this._platformConf.FullScreenConf.DanmuConf.AnchorConf == null ||
                this._platformConf.FullScreenConf.DanmuConf.SuperConf == null ||
                this._platformConf.FullScreenConf.DanmuConf.ManagerConf == null ||
                this.currentSetting == null)
            {
                return;
            }

            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Danmu tmpDanmuconf =
                this._platformConf.FullScreenConf.DanmuConf;

            #region 观众

            // The `== true` test means any flag value other than true collapses its panel. This
            // pattern repeats for every panel in this file.
            this.AudienceHeadWrapPanel.Visibility = tmpDanmuconf.FansConf.IsIconShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.AudienceLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.AudienceNobleTitleWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.AudienceRoomTitleWrapPanel.Visibility = tmpDanmuconf.FansConf.IsRankRoomShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.AudienceRoleWrapPanel.Visibility = tmpDanmuconf.FansConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.AudiencePlatformWrapPanel.Visibility = tmpDanmuconf.FansConf.IsVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            // A saved format takes priority. When it is null or empty, the platform's default
            // format is shown instead. Example: AudiFormat "" displays FansConf.Format, while
            // AudiFormat "X" displays "X" unchanged.
            string tmpAudiFormat = this.currentSetting.FunctSetting.DanmuSetting.AudiFormat;
            this.AudienceDanmuShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpAudiFormat) ? tmpDanmuconf.FansConf.Format : tmpAudiFormat;

            // The tooltip is built from the same six audience flags as the panels above, passed in
            // the order icon, level, lord, rank-room, role, VIP.
            this.AudienceDanmuShowStyleTextBox.ToolTip =
                AppBLL.ConvertDanmuToolTipFormat(
                    tmpDanmuconf.FansConf.IsIconShow, tmpDanmuconf.FansConf.IsLevelShow,
                    tmpDanmuconf.FansConf.IsLordShow, tmpDanmuconf.FansConf.IsRankRoomShow,
                    tmpDanmuconf.FansConf.IsRoleShow, tmpDanmuconf.FansConf.IsVIPShow);

            #endregion

            #region 主播

            this.HostHeadWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsIconShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.HostLevelWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.HostNobleTitleWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.HostRoomTitleWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsRankRoomShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.HostPlatformWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.HostRoleWrapPanel.Visibility = tmpDanmuconf.AnchorConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpHostFormat = this.currentSetting.FunctSetting.DanmuSetting.AnchorFormat;
            this.HostDanmuShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpHostFormat) ? tmpDanmuconf.AnchorConf.Format : tmpHostFormat;

            // The arguments follow the same order as the audience tooltip. Role comes before VIP
            // here even though the host panels above set VIP first.
            this.HostDanmuShowStyleTextBox.ToolTip =
                AppBLL.ConvertDanmuToolTipFormat(
                    tmpDanmuconf.AnchorConf.IsIconShow, tmpDanmuconf.AnchorConf.IsLevelShow,
                    tmpDanmuconf.AnchorConf.IsLordShow, tmpDanmuconf.AnchorConf.IsRankRoomShow,
                    tmpDanmuconf.AnchorConf.IsRoleShow, tmpDanmuconf.AnchorConf.IsVIPShow);

            #endregion

            #region 超管

            // Super-manager danmu exposes only the head and role panels. Its tooltip below passes
            // false for the level, lord, rank-room and VIP arguments.
            this.SuperMgrHeadWrapPanel.Visibility = tmpDanmuconf.SuperConf.IsIconShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.SuperMgrRoleWrapPanel.Visibility = tmpDanmuconf.SuperConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpSuperMgrFormat = this.currentSetting.FunctSetting.DanmuSetting.SuperFormat;
            this.SuperMgrDanmuShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpSuperMgrFormat) ? tmpDanmuconf.SuperConf.Format : tmpSuperMgrFormat;

            this.SuperMgrDanmuShowStyleTextBox.ToolTip =
                AppBLL.ConvertDanmuToolTipFormat(
                    tmpDanmuconf.SuperConf.IsIconShow, false, false, false, tmpDanmuconf.SuperConf.IsRoleShow, false);

            #endregion

            #region 房管

            this.RoomMgrHeadWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsIconShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.RoomMgrLevelWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.RoomMgrNobleTitleWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.RoomMgrRoomTitleWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsRankRoomShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.RoomMgrPlatformWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.RoomMgrRoleWrapPanel.Visibility = tmpDanmuconf.ManagerConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpMgrFormat = this.currentSetting.FunctSetting.DanmuSetting.ManagerFormat;
            // This is the same saved-or-default choice as the other roles, taken from
            // ManagerFormat, but it is shown in RoomMgrDanmuShowStyleTextBlock.
            this.RoomMgrDanmuShowStyleTextBlock.Text =
                string.IsNullOrEmpty(tmpMgrFormat) ? tmpDanmuconf.ManagerConf.Format : tmpMgrFormat;

            this.RoomMgrDanmuShowStyleTextBlock.ToolTip =
                AppBLL.ConvertDanmuToolTipFormat(
                    tmpDanmuconf.ManagerConf.IsIconShow, tmpDanmuconf.ManagerConf.IsLevelShow,
                    tmpDanmuconf.ManagerConf.IsLordShow, tmpDanmuconf.ManagerConf.IsRankRoomShow,
                    tmpDanmuconf.ManagerConf.IsRoleShow, tmpDanmuconf.ManagerConf.IsVIPShow);

            #endregion

            #region 筛选

            //筛选需要同时判断平台信息
            //过滤角色筛选
            this.DanmuRuleRoleFilterWrapPanel.Visibility = tmpDanmuconf.FansConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            // The rule-filter panels follow the audience (FansConf) flags only. The host, manager
            // and super settings have no effect on them.
            this.DanmuRuleRoleWrapPanel.Visibility = tmpDanmuconf.FansConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            //平台等级
            this.DanmuRuleMinPlatformLevelWrapPanelCheck.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            // One audience flag, FansConf.IsLevelShow, switches the minimum-platform-level options
            // for danmu, gift, join, follow and sign-in rules together, even though those sections
            // have their own configurations.
            this.DanmuRuleMinPlatformLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.GiftRuleMinPlatformLevelWrapPanelCheck.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.GiftRuleMinPlatformLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.JoinRuleMinPlatformLevelWrapPanelCheck.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.JoinRuleMinPlatformLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.FollowRuleMinPlatformLevelWrapPanelCheck.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            // This collapses the whole follow-rules stack, not just the level row, whenever the
            // audience level flag is not true.
            this.FullFollowRulesStackPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
Visibility.Visible :Visibility.Collapsed;
            this.FollowRuleMinPlatformLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.SignInMinPlatformLevelWrapPanelCheck.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                  Visibility.Visible : Visibility.Collapsed;
            this.SignInMinPlatformLevelWrapPanel.Visibility = tmpDanmuconf.FansConf.IsLevelShow == true ?
                Visibility.Visible : Visibility.Collapsed;

            //平台限制
            if (tmpDanmuconf.FansConf.IsLevelShow == false)
            {
                // Only when level display is explicitly false are all five level-limit checkboxes
                // unchecked, so a limit left on earlier cannot stay active while its panel is
                // hidden. When the flag is true, the saved check states are left as they are.
                this.DanmuRuleMinPlatformLevelCheckBox.IsChecked = tmpDanmuconf.FansConf.IsLevelShow;
                this.GiftRuleMinPlatformLevelCheckBox.IsChecked = tmpDanmuconf.FansConf.IsLevelShow;
                this.JoinRuleMinPlatformLevelCheckBox.IsChecked = tmpDanmuconf.FansConf.IsLevelShow;
                this.FollowRuleMinPlatformLevelCheckBox.IsChecked = tmpDanmuconf.FansConf.IsLevelShow;
                this.SignInLevelLimitCheckBox.IsChecked = tmpDanmuconf.FansConf.IsLevelShow;
            }
            #endregion
        }

        /// <summary>
        /// 礼物控件初始化
        /// </summary>
        private void GiftControlDisplay()
        {
            // Both the free and the paid gift configurations and the saved setting are required.
            // If any is missing, neither gift section nor the gift role filter is touched.
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.GiftConf == null ||
                this._platformConf.FullScreenConf.GiftConf.FreeConf == null ||
                this._platformConf.FullScreenConf.GiftConf.PayConf == null ||
                this.currentSetting == null)
            {
                return;
            }

            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Gift tmpGiftconf =
                this._platformConf.FullScreenConf.GiftConf;

            #region 免费礼物

            // Only free gifts can be hidden as a whole block, through FreeConf.IsExist. The
            // paid-gift section has no equivalent switch in this method.
            this.FullFreeGiftStackPanel.Visibility = tmpGiftconf.FreeConf.IsExist == true ?
                Visibility.Visible : Visibility.Collapsed;
            this.FreeGiftSenderLevelWrapPanel.Visibility = tmpGiftconf.FreeConf.IsUserLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FreeGiftSenderNobleTitleWrapPanel.Visibility = tmpGiftconf.FreeConf.IsUserLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FreeGiftSenderTitleWrapPanel.Visibility = tmpGiftconf.FreeConf.IsUserRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FreeGiftSenderRoomTitleWrapPanel.Visibility = tmpGiftconf.FreeConf.IsUserRoomRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FreeGiftPlatformVipWrapPanel.Visibility = tmpGiftconf.FreeConf.IsUserVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpFreeGiftFormat = this.currentSetting.FunctSetting.GiftSetting.FreeFormat;

            this.FreeGiftShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpFreeGiftFormat) ? tmpGiftconf.FreeConf.Format : tmpFreeGiftFormat;

            // IsIconShow feeds the tooltip even though no free-gift icon panel is toggled here.
            // The other five flags match the panels above.
            this.FreeGiftShowStyleTextBox.ToolTip =
                AppBLL.ConvertGiftToolTipFormat(
                    tmpGiftconf.FreeConf.IsIconShow, tmpGiftconf.FreeConf.IsUserLevelShow,
                    tmpGiftconf.FreeConf.IsUserLordShow, tmpGiftconf.FreeConf.IsUserRankShow,
                    tmpGiftconf.FreeConf.IsUserRoomRankShow, tmpGiftconf.FreeConf.IsUserVIPShow);

            #endregion

            #region 付费礼物

            this.PayGiftSenderLevelWrapPanel.Visibility = tmpGiftconf.PayConf.IsUserLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.PayGiftSenderNobleTitleWrapPanel.Visibility = tmpGiftconf.PayConf.IsUserLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.PayGiftSenderTitleWrapPanel.Visibility = tmpGiftconf.PayConf.IsUserRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.PayGiftSenderRoomTitleWrapPanel.Visibility = tmpGiftconf.PayConf.IsUserRoomRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.PayGiftPlatformVipWrapPanel.Visibility = tmpGiftconf.PayConf.IsUserVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpPayGiftFormat = this.currentSetting.FunctSetting.GiftSetting.PayFormat;

            this.PayGiftShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpPayGiftFormat) ? tmpGiftconf.PayConf.Format : tmpPayGiftFormat;

            this.PayGiftShowStyleTextBox.ToolTip =
                AppBLL.ConvertGiftToolTipFormat(
                    tmpGiftconf.PayConf.IsIconShow, tmpGiftconf.PayConf.IsUserLevelShow,
                    tmpGiftconf.PayConf.IsUserLordShow, tmpGiftconf.PayConf.IsUserRankShow,
                    tmpGiftconf.PayConf.IsUserRoomRankShow, tmpGiftconf.PayConf.IsUserVIPShow);

            #endregion

            #region 筛选

            //免费礼物过滤角色筛选
            this.GiftRuleRoleFilterWrapPanel.Visibility = tmpGiftconf.FreeConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.GiftRuleRoleWrapPanel.Visibility = tmpGiftconf.FreeConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            //付费礼物过滤角色筛选
            this.GiftRuleRoleFilterWrapPanel.Visibility = tmpGiftconf.PayConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            // The two paid-gift assignments run after the free-gift ones on the same two panels,
            // so PayConf.IsRoleShow alone decides their final state. Example: free true and paid
            // false leave both gift role panels collapsed.
            this.GiftRuleRoleWrapPanel.Visibility = tmpGiftconf.PayConf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            #endregion
        }

        /// <summary>
        /// 加入控件初始化
        /// </summary>
        private void JoinControlDisplay()
        {
            // Both the audience and the super-manager join configurations must exist, together
            // with the saved setting. Otherwise the join section and its role filter are left
            // untouched.
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.JoinConf == null ||
                this._platformConf.FullScreenConf.JoinConf.FansConf == null ||
                this._platformConf.FullScreenConf.JoinConf.SuperConf == null ||
                this.currentSetting == null)
            {
                return;
            }

            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Join.Fans tmpJoinFansconf =
                this._platformConf.FullScreenConf.JoinConf.FansConf;
            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Join.Super tmpJoinSuperconf =
                this._platformConf.FullScreenConf.JoinConf.SuperConf;

            #region 观众
            // Join has the widest set of audience options: action, level, lord, rank, role, room
            // rank, vehicle and VIP each have their own panel.
            this.NormalJoinActionWrapPanel.Visibility = tmpJoinFansconf.IsActionShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinLevelWrapPanel.Visibility = tmpJoinFansconf.IsLevelShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinNobleTitleWrapPanel.Visibility = tmpJoinFansconf.IsLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinTitleWrapPanel.Visibility = tmpJoinFansconf.IsRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinRoleWrapPanel.Visibility = tmpJoinFansconf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinRoomTitleWrapPanel.Visibility = tmpJoinFansconf.IsRoomRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinVehicleWrapPanel.Visibility = tmpJoinFansconf.IsVehicleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.NormalJoinPlatformVipWrapPanel.Visibility = tmpJoinFansconf.IsVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            string tmpJoinFormat = this.currentSetting.FunctSetting.JoinSetting.JoinFormat;

            // Same rule as the other sections: a non-empty saved JoinFormat wins, and otherwise
            // the platform's audience join format is shown.
            this.NormalJoinShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpJoinFormat) ? tmpJoinFansconf.Format : tmpJoinFormat;

            // Nine flags are passed, in the order icon, action, level, lord, rank, role, room
            // rank, vehicle, VIP. A new flag must be inserted at its matching position.
            this.NormalJoinShowStyleTextBox.ToolTip =
                AppBLL.ConvertJoinToolTipFormat(
                    tmpJoinFansconf.IsIconShow, tmpJoinFansconf.IsActionShow,
                    tmpJoinFansconf.IsLevelShow, tmpJoinFansconf.IsLordShow,
                    tmpJoinFansconf.IsRankShow, tmpJoinFansconf.IsRoleShow,
                    tmpJoinFansconf.IsRoomRankShow, tmpJoinFansconf.IsVehicleShow,
                    tmpJoinFansconf.IsVIPShow);
            #endregion

            #region 超管

            //过滤角色筛选
            this.SuperMgrJoinRoleWrapPanel.Visibility = tmpJoinSuperconf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            // Super-manager joins expose only the role panel. The matching tooltip passes only the
            // icon and role flags, with every other position fixed to false.
            string tmpJoinSuperFormat = this.currentSetting.FunctSetting.JoinSetting.SuperFormat;

            this.SuperMgrJoinShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpJoinSuperFormat) ? tmpJoinSuperconf.Format : tmpJoinSuperFormat;

            this.SuperMgrJoinShowStyleTextBox.ToolTip =
                AppBLL.ConvertJoinToolTipFormat(
                    tmpJoinSuperconf.IsIconShow, false,
                    false, false,
                    false, tmpJoinSuperconf.IsRoleShow,
                    false, false ,
                    false);
            #endregion

            #region 筛选

            //筛选需要同时判断平台信息
            //过滤角色筛选
            this.JoinRuleRoleFilterWrapPanel.Visibility = tmpJoinFansconf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            // As in the danmu section, the join role filter follows the audience flag, not the
            // super-manager one.
            this.JoinRuleRoleWrapPanel.Visibility = tmpJoinFansconf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            #endregion
        }

        /// <summary>
        /// 关注控件初始化
        /// </summary>
        private void FollowControlDisplay()
        {
            // This checks only that the follow configuration exists. Its IsExist flag is not read
            // here; InitIsMenuExsit copies it into isFollowExsit.
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.FollowConf == null ||
                this.currentSetting == null)
            {
                return;
            }

            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Follow tmpFollowconf =
                        this._platformConf.FullScreenConf.FollowConf;

            #region 关注

            this.FollowLevelWrapPanel.Visibility = tmpFollowconf.IsLevelShow == true ?
                   Visibility.Visible : Visibility.Collapsed;
            this.FollowNobleTitleWrapPanel.Visibility = tmpFollowconf.IsLordShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FollowTitleWrapPanel.Visibility = tmpFollowconf.IsRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FollowRoleWrapPanel.Visibility = tmpFollowconf.IsRoleShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FollowRoomTitleWrapPanel.Visibility = tmpFollowconf.IsRoomRankShow == true ?
                    Visibility.Visible : Visibility.Collapsed;
            this.FollowPlatformVipWrapPanel.Visibility = tmpFollowconf.IsVIPShow == true ?
                    Visibility.Visible : Visibility.Collapsed;

            // A non-empty saved FollowFormat is kept; otherwise the platform's follow format is
            // shown.
            string tmpFollowFormat = this.currentSetting.FunctSetting.FollowSetting.FollowFormat;

            this.FollowShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpFollowFormat) ? tmpFollowconf.Format : tmpFollowFormat;

            // Seven flags are passed, in the order icon, level, lord, rank, role, room rank, VIP,
            // matching the panels above plus the icon flag.
            this.FollowShowStyleTextBox.ToolTip =
                AppBLL.ConvertFollowToolTipFormat(
                    tmpFollowconf.IsIconShow, tmpFollowconf.IsLevelShow, tmpFollowconf.IsLordShow,
                    tmpFollowconf.IsRankShow, tmpFollowconf.IsRoleShow, tmpFollowconf.IsRoomRankShow,
                    tmpFollowconf.IsVIPShow);

            #endregion
        }

        /// <summary>
        /// 签到控件初始化
        /// </summary>
        private void SignInControlDisplay()
        {
            if (this._platformConf == null ||
                this._platformConf.FullScreenConf == null ||
                this._platformConf.FullScreenConf.SignInConf == null ||
                this.currentSetting == null)
            {
                return;
            }

            // Sign-in settings come from a SignInBlock, a different type from the nested
            // configuration classes the other sections use.
            SignInBlock tmpSignInconf = this._platformConf.FullScreenConf.SignInConf;

            #region 信息

            this.SignInHeadWrapPanel.Visibility = tmpSignInconf.IsIconShow == true ? 
                Visibility.Visible : Visibility.Collapsed;
            this.SignInRoleWrapPanel.Visibility = tmpSignInconf.IsRoleShow == true ? 
                Visibility.Visible : Visibility.Collapsed;

            #endregion

            #region 过滤功能

            // The role filter for sign-ins follows the same IsRoleShow flag as the role display
            // panel above it.
            this.SignInRoleFilterWrapPanel_1.Visibility = tmpSignInconf.IsRoleShow == true ?
                Visibility.Visible : Visibility.Collapsed;

            #endregion

            #region 展示方式

            // The sign-in display options use the Fans-prefixed flags, while the head and role
            // panels above use IsIconShow and IsRoleShow.
            this.SignInLevelWrapPanel.Visibility = tmpSignInconf.IsFansLevelShow == true ? 
                Visibility.Visible : Visibility.Collapsed;

            this.SignInRoomTitleWrapPanel.Visibility = tmpSignInconf.IsFansRankroomShow == true ? 
                Visibility.Visible : Visibility.Collapsed;

            this.SignInNobleTitleWrapPanel.Visibility = tmpSignInconf.IsFansRanklordShow == true ? 
                Visibility.Visible : Visibility.Collapsed;

            this.SignInPlatformVipWrapPanel.Visibility = tmpSignInconf.IsFansVIPShow == true ? 
                Visibility.Visible : Visibility.Collapsed;

            string tmpSignInFormat = this.currentSetting.FunctSetting.SignInSetting.SignInFormat;

            // A non-empty saved SignInFormat is kept; otherwise the platform's sign-in format is
            // shown.
            this.SignInShowStyleTextBox.Text =
                string.IsNullOrEmpty(tmpSignInFormat) ? tmpSignInconf.Format : tmpSignInFormat;

            // The third and fourth arguments are fixed to false. IsFansRanklordShow, which
            // switches the noble-title panel above, is not passed to this tooltip.
            this.SignInShowStyleTextBox.ToolTip =
                AppBLL.ConvertSignInToolTipFormat(
                    tmpSignInconf.IsIconShow, tmpSignInconf.IsFansLevelShow, false,
                    false, tmpSignInconf.IsRoleShow, tmpSignInconf.IsFansRankroomShow,
                    tmpSignInconf.IsFansVIPShow);

            #endregion
        }

        #endregion
    }
}
