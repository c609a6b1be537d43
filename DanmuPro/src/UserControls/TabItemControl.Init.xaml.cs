/*
 * Builds one platform's settings tab. The constructor records the tab's name and identifier, takes
 * the settings object and the client proxy's grade and property lists, and then calls
 * InitUserControl. InitUserControl looks up this tab's saved entry in
 * settings.desktopSetting.desktopListSetting.list and, if currentSetting ends up non-null, sets up
 * the controls and binds values. The display methods shape the form from _platformConf: each wrap
 * panel is shown or collapsed by a flag, and each format text box shows the saved format if it is
 * non-empty, otherwise the platform default. Each display method returns early when a
 * configuration link it needs or currentSetting is null, leaving those controls as the XAML
 * declares them. Display setup runs before the Bind methods, and RefreshFormatDisplay runs after
 * all of this.
 */
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.DefaultConfigModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TabItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class TabItemControl : System.Windows.Controls.UserControl
    {
        #region *** 标签名称 ***
        /// <summary>
        /// 标签名称
        /// </summary>
        public string tabItemName = string.Empty;
        #endregion
        #region *** 标签标识符 ***
        /// <summary>
        /// 标签标识符
        /// </summary>
        public string tabItemGuid = string.Empty;
        #endregion
        #region *** 关注设置是否存在 ***
        /// <summary>
        /// 关注设置是否存在
        /// </summary>
        private bool isFollowExsit = true;
        #endregion
        #region *** 欢迎设置是否存在 ***
        /// <summary>
        /// 欢迎设置是否存在
        /// </summary>
        private bool isJoinExsit = true;
        #endregion

        #region *** 更多信息列表 ***
        /// <summary>
        /// 更多信息列表
        /// </summary>
        private List<CheckBox> roomInfoList = new List<CheckBox>();
        #endregion
        #region *** 额外信息列表 ***
        /// <summary>
        /// 额外信息列表
        /// </summary>
        private List<CheckBox> obsInfoList = new List<CheckBox>();
        #endregion
        #region *** 捕获信息列表 ***
        /// <summary>
        /// 捕获信息列表
        /// </summary>
        private List<CheckBox> pcInfoList = new List<CheckBox>();
        #endregion
        #region *** 小黑粒列表 ***
        /// <summary>
        /// 小黑粒信息列表
        /// </summary>
        private List<CheckBox> valvozoInfoList = new List<CheckBox>();
        #endregion
        #region *** 弹幕互动观众菜单列表 ***
        /// <summary>
        /// 弹幕互动观众菜单列表
        /// </summary>
        private List<CheckBox> audiDanmuList = new List<CheckBox>();
        #endregion
        #region *** 弹幕互动房管菜单列表 ***
        /// <summary>
        /// 弹幕互动房管菜单列表
        /// </summary>
        private List<CheckBox> managerDanmuList = new List<CheckBox>();
        #endregion
        #region *** 弹幕互动主播菜单列表 ***
        /// <summary>
        /// 弹幕互动控制台主播菜单列表
        /// </summary>
        private List<CheckBox> anchorDanmuList = new List<CheckBox>();
        #endregion
        #region *** 弹幕互动控制台房管菜单列表 ***
        /// <summary>
        /// 弹幕互动控制台房管菜单列表
        /// </summary>
        private List<CheckBox> superDanmuList = new List<CheckBox>();
        #endregion
        #region *** 礼物互动免费礼物菜单列表 ***
        /// <summary>
        /// 礼物互动免费礼物菜单列表
        /// </summary>
        private List<CheckBox> freeGiftList = new List<CheckBox>();
        #endregion
        #region *** 弹幕互动付费礼物菜单列表 ***
        /// <summary>
        /// 礼物互动付费礼物菜单列表
        /// </summary>
        private List<CheckBox> payGiftList = new List<CheckBox>();
        #endregion

        #region *** 窗体类构造方法 ***
        /// <summary>
        /// 窗体类构造方法
        /// </summary>
        internal TabItemControl(string tabItemName, string tabItemGuid, PlatformConf platformConf)
        {
            // InitializeComponent creates the named XAML elements, and every later step reads or
            // writes them, so it must stay the first call.
            InitializeComponent();

            this.tabItemName = tabItemName;
            this.tabItemGuid = tabItemGuid;
            // The settings object supplies desktopSetting.desktopListSetting.list, from which
            // InitUserControl picks this tab's entry.
            this.settings = Settings.Instance("settings.ini");//初始化配置信息
            // The client proxy is the source of the platform grade and property lists taken on the
            // next two lines.
            this.clientProxy = ClientProxy.Instance();//初始化客户端推送信息
            this.platformGradeList = clientProxy.PlatformGradeList;
            // RoomControlDisplay reads platformPropertyList to decide how many room-info
            // checkboxes to show; a null list makes it skip all room-info setup.
            this.platformPropertyList = clientProxy.PlatformPropertyList;
            // _platformConf may be null; every method here that reads it checks for null first, so
            // a null value leaves the form in its XAML shape instead of throwing.
            this._platformConf = platformConf;

            // InitUserControl needs all the fields assigned above, so it must run after them.
            InitUserControl();
            // Runs after InitUserControl, so when a setting was found the format text boxes
            // already hold either the saved or the default formats.
            RefreshFormatDisplay();
        }
        #endregion

        #region *** 初始化用户控件 ***
        /// <summary>
        /// 初始化用户控件
        /// </summary>
        private void InitUserControl()
        {
            // FindListIndex gives the position of this tab's entry in the settings list; -1 is
            // treated as not found.
            int index = FindListIndex();
            if (index != -1)
            {
                // When no index is found this is skipped and currentSetting keeps whatever value
                // it held before, so the block below runs only if that value is non-null.
                currentSetting = settings.desktopSetting.desktopListSetting.list[index];//加载指定平台配置信息
            }

            if (currentSetting != null) //如果配置信息存在
            {
                // Order matters: display setup first shapes which panels are visible and unchecks
                // some level checkboxes, then the two flags are read, then the Bind methods fill
                // in values, so any value a Bind method writes to the same control replaces the
                // one set during display setup.
                InitControlDisplay();
                InitIsMenuExsit();
                BindInfo();//绑定直播间信息
                BindDanmu();//绑定弹幕互动
                BindGift();//绑定礼物互动
                BindFollow();//绑定关注通知
                BindJoin();//绑定欢迎通知
                BindNotice();//绑定公告信息
                BindSignIn();//绑定签到
                BindSurface();//绑定展示效果
                BindDesktopMenu();//绑定桌面菜单附加功能
                InitMenuEvent();//初始化菜单事件
                BindComboBox();//绑定下拉框
            }
        }
        #endregion
        #region +++ 初始化关注欢迎设置状态 +++
        /// <summary>
        /// 初始化关注欢迎菜单状态
        /// </summary>
        private void InitIsMenuExsit()
        {
            // If any link in this chain is null, neither flag changes and both keep their prior
            // value, true at construction; in this method the two flags are only ever set
            // together.
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.FollowConf == null || _platformConf.DesktopConf.JoinConf == null)
            {
                return;
            }
            // Both flags are copied together from the IsExist values of the platform's follow and
            // join configurations.
            isFollowExsit = _platformConf.DesktopConf.FollowConf.IsExist;
            isJoinExsit = _platformConf.DesktopConf.JoinConf.IsExist;
        }
        #endregion
        #region +++ 初始化整体控件显示 +++
        /// <summary>
        /// 初始化整体控件显示
        /// </summary>
        private void InitControlDisplay()
        {
            // Each call below checks its own prerequisites and returns on its own, so a missing
            // gift configuration, for example, does not stop danmu or join setup.
            RoomControlDisplay();
            DanmuControlDisplay();
            GiftControlDisplay();
            JoinControlDisplay();
            FollowControlDisplay();
            SignInControlDisplay();
        }
        #endregion
        #region +++ 初始化直播间信息控件显示 +++
        /// <summary>
        /// 初始化直播间信息控件显示
        /// </summary>
        private void RoomControlDisplay()
        {
            // With no property list, the method returns before touching any room-info checkbox, so
            // their visibility, content and tags stay as the XAML sets them.
            if (platformPropertyList == null)
            {
                return;
            }
            // The gift-count detail checkbox is collapsed whatever the property count. The seven
            // tags are then reset to IsEmptyOrDefault, so a checkbox that gets no list entry
            // carries that value instead of a platform property type.
            RoomInfoGiftCountShowDetailsCheckBox.Visibility = Visibility.Collapsed;

            //直播间信息
            RoomInfoAudienceCountCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoFollowCountCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoGiftCountCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoGuardCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoNobleCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoFansCheckBox.Tag = PropertyType.IsEmptyOrDefault;
            RoomInfoOtherCheckBox.Tag = PropertyType.IsEmptyOrDefault;

            // The seven checkboxes are filled by position from entries 0 through 6, and the count
            // alone decides how many are visible. For example, with 3 entries the first three
            // checkboxes show the DisplayText and Type of entries 0, 1 and 2. The guard, noble,
            // fans and other checkboxes collapse and keep the reset tag, and entries past the
            // seventh are not shown.
            int platformPropertyCount = platformPropertyList.Count;
            // The label and the Tag come wholly from the list entry, so what this checkbox
            // represents depends on the platform's property order, not on the checkbox name.
            if (platformPropertyCount >= 1) //观众人数第一栏
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoAudienceCountCheckBox.Content = platformPropertyList[0].DisplayText;
                RoomInfoAudienceCountCheckBox.Tag = platformPropertyList[0].Type;
            }
            else
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Collapsed;
            }
            // Each further slot is shown only when the list reaches its position, so slot n needs
            // at least n entries.
            if (platformPropertyCount >= 2)
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoFollowCountCheckBox.Content = platformPropertyList[1].DisplayText;
                RoomInfoFollowCountCheckBox.Tag = platformPropertyList[1].Type;
            }
            else
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Collapsed;
            }
            if (platformPropertyCount >= 3)//主播礼物第二栏
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoGiftCountCheckBox.Content = platformPropertyList[2].DisplayText;
                RoomInfoGiftCountCheckBox.Tag = platformPropertyList[2].Type;//主播礼物
            }
            else
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Collapsed;
            }
            if (platformPropertyCount >= 4)
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Visible;
                RoomInfoGuardCheckBox.Content = platformPropertyList[3].DisplayText;
                RoomInfoGuardCheckBox.Tag = platformPropertyList[3].Type;
            }
            else
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Collapsed;
            }
            if (platformPropertyCount >= 5)//房间在线第三栏
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Visible;
                RoomInfoNobleCheckBox.Content = platformPropertyList[4].DisplayText;
                RoomInfoNobleCheckBox.Tag = platformPropertyList[4].Type;//房间在线
            }
            else
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Collapsed;
            }
            if (platformPropertyCount >= 6)
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Visible;
                RoomInfoFansCheckBox.Content = platformPropertyList[5].DisplayText;
                RoomInfoFansCheckBox.Tag = platformPropertyList[5].Type;
            }
            else
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Collapsed;
            }
            // This is the last slot, index 6; a list of seven or more entries fills every
            // checkbox.
            if (platformPropertyCount >= 7)//房间时长第四栏
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Visible;
                RoomInfoOtherCheckBox.Content = platformPropertyList[6].DisplayText;
                RoomInfoOtherCheckBox.Tag = platformPropertyList[6].Type;//房间时长
            }
            else
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
        #region +++ 初始化弹幕互动控件显示 +++
        /// <summary>
        /// 初始化弹幕互动控件显示
        /// </summary>
        private void DanmuControlDisplay()
        {
            // Needs the fans, anchor, super and manager configurations plus currentSetting. If any
            // one is null, none of the danmu panels, format boxes or rule panels below are
            // touched.
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.DanmuConf == null || _platformConf.DesktopConf.DanmuConf.FansConf == null || _platformConf.DesktopConf.DanmuConf.AnchorConf == null || _platformConf.DesktopConf.DanmuConf.SuperConf == null || _platformConf.DesktopConf.DanmuConf.ManagerConf == null || currentSetting == null)
            {
                return;
            }
            PlatformConf.Desktop.Danmu danmuConf = _platformConf.DesktopConf.DanmuConf;

            // Each wrap panel below is shown exactly when its matching flag in that role's
            // configuration is true, and collapsed otherwise.
            AudienceHeadWrapPanel.Visibility = danmuConf.FansConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceNobleTitleWrapPanel.Visibility = danmuConf.FansConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceRoomTitleWrapPanel.Visibility = danmuConf.FansConf.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            AudienceRoleWrapPanel.Visibility = danmuConf.FansConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            AudiencePlatformWrapPanel.Visibility = danmuConf.FansConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            // A saved non-empty format takes precedence. For example, an AudiFormat of "" or null
            // shows FansConf.Format, while any other saved text is shown as is.
            string audiFormat = currentSetting.FunctSetting.DanmuSetting.AudiFormat;
            AudienceDanmuShowStyleTextBox.Text = string.IsNullOrEmpty(audiFormat) ? danmuConf.FansConf.Format : audiFormat;
            // The tooltip builder receives the same six fans flags that drive the panels above, in
            // icon, level, lord, room rank, role, VIP order, so the argument order must match its
            // parameter list.
            AudienceDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(danmuConf.FansConf.IsIconShow,
                                                                                     danmuConf.FansConf.IsLevelShow,
                                                                                     danmuConf.FansConf.IsLordShow,
                                                                                     danmuConf.FansConf.IsRankRoomShow,
                                                                                     danmuConf.FansConf.IsRoleShow,
                                                                                     danmuConf.FansConf.IsVIPShow);

            // The anchor panels, format and tooltip follow the same pattern as the audience block,
            // reading AnchorConf and the saved AnchorFormat.
            HostHeadWrapPanel.Visibility = danmuConf.AnchorConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            HostLevelWrapPanel.Visibility = danmuConf.AnchorConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            HostNobleTitleWrapPanel.Visibility = danmuConf.AnchorConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            HostRoomTitleWrapPanel.Visibility = danmuConf.AnchorConf.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            HostRoleWrapPanel.Visibility = danmuConf.AnchorConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            HostPlatformWrapPanel.Visibility = danmuConf.AnchorConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            string anchorFormat = currentSetting.FunctSetting.DanmuSetting.AnchorFormat;
            HostDanmuShowStyleTextBox.Text = string.IsNullOrEmpty(anchorFormat) ? danmuConf.AnchorConf.Format : anchorFormat;
            HostDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(danmuConf.AnchorConf.IsIconShow,
                                                                                 danmuConf.AnchorConf.IsLevelShow,
                                                                                 danmuConf.AnchorConf.IsLordShow,
                                                                                 danmuConf.AnchorConf.IsRankRoomShow,
                                                                                 danmuConf.AnchorConf.IsRoleShow,
                                                                                 danmuConf.AnchorConf.IsVIPShow);

            // The super manager block has only icon and role panels, and its tooltip call passes
            // false in the level, lord, room rank and VIP positions.
            SuperMgrHeadWrapPanel.Visibility = danmuConf.SuperConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SuperMgrRoleWrapPanel.Visibility = danmuConf.SuperConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            string superFormat = currentSetting.FunctSetting.DanmuSetting.SuperFormat;
            SuperMgrDanmuShowStyleTextBox.Text = string.IsNullOrEmpty(superFormat) ? danmuConf.SuperConf.Format : superFormat;
            SuperMgrDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(danmuConf.SuperConf.IsIconShow,
                                                                                     false,
                                                                                     false,
                                                                                     false,
                                                                                     danmuConf.SuperConf.IsRoleShow,
                                                                                     false);

            // The manager panels mirror the audience block with all six flags, reading ManagerConf
            // and the saved ManagerFormat.
            RoomMgrHeadWrapPanel.Visibility = danmuConf.ManagerConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrLevelWrapPanel.Visibility = danmuConf.ManagerConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrNobleTitleWrapPanel.Visibility = danmuConf.ManagerConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrRoomTitleWrapPanel.Visibility = danmuConf.ManagerConf.IsRankRoomShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrRoleWrapPanel.Visibility = danmuConf.ManagerConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            RoomMgrPlatformWrapPanel.Visibility = danmuConf.ManagerConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            string roomFormat = currentSetting.FunctSetting.DanmuSetting.ManagerFormat;
            RoomMgrDanmuShowStyleTextBox.Text = string.IsNullOrEmpty(roomFormat) ? danmuConf.ManagerConf.Format : roomFormat;
            RoomMgrDanmuShowStyleTextBox.ToolTip = AppBLL.ConvertDanmuToolTipFormat(danmuConf.ManagerConf.IsIconShow,
                                                                                    danmuConf.ManagerConf.IsLevelShow,
                                                                                    danmuConf.ManagerConf.IsLordShow,
                                                                                    danmuConf.ManagerConf.IsRankRoomShow,
                                                                                    danmuConf.ManagerConf.IsRoleShow,
                                                                                    danmuConf.ManagerConf.IsVIPShow);
            #region *** 规则通用 ***
            // The rule panels here, including those for gift, join, follow and sign-in, are driven
            // by the danmu fans configuration's role and level flags, not by each section's own
            // configuration.
            DanmuRuleRoleFilterWrapPanel.Visibility = danmuConf.FansConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            DanmuRuleRoleWrapPanel.Visibility = danmuConf.FansConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;

            DanmuRuleMinPlatformLevelWrapPanelCheck.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            DanmuRuleMinPlatformLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;

            GiftRuleMinPlatformLevelWrapPanelCheck.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleMinPlatformLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;

            JoinRuleMinPlatformLevelWrapPanelCheck.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            JoinRuleMinPlatformLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;

            FollowRuleMinPlatformLevelWrapPanelCheck.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            // The whole follow-rules stack panel is also hidden when levels are not shown.
            DesktopFollowRulesStackPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRuleMinPlatformLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;

            SignInMinPlatformLevelWrapPanelCheck.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            SignInMinPlatformLevelWrapPanel.Visibility = danmuConf.FansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;

            // When levels are hidden, the five minimum-level checkboxes are unchecked, so a limit
            // the user can no longer see is not left switched on. When levels are shown, their
            // checked state is left untouched here.
            if (danmuConf.FansConf.IsLevelShow == false)//隐藏立即选中窗口
            {
                DanmuRuleMinPlatformLevelCheckBox.IsChecked = danmuConf.FansConf.IsLevelShow;
                GiftRuleMinPlatformLevelCheckBox.IsChecked = danmuConf.FansConf.IsLevelShow;
                JoinRuleMinPlatformLevelCheckBox.IsChecked = danmuConf.FansConf.IsLevelShow;
                FollowRuleMinPlatformLevelCheckBox.IsChecked = danmuConf.FansConf.IsLevelShow;
                SignInLevelLimitCheckBox.IsChecked = danmuConf.FansConf.IsLevelShow;
            }
            #endregion
        }
        #endregion
        #region +++ 初始化礼物互动控件显示 +++
        /// <summary>
        /// 初始化礼物互动控件显示
        /// </summary>
        private void GiftControlDisplay()
        {
            // Needs both the free and pay gift configurations plus currentSetting; a null in any
            // of them skips all gift panels and formats.
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.GiftConf == null || _platformConf.DesktopConf.GiftConf.FreeConf == null || _platformConf.DesktopConf.GiftConf.PayConf == null || currentSetting == null)
            {
                return;
            }
            PlatformConf.Desktop.Gift giftConf = _platformConf.DesktopConf.GiftConf;
            // The entire free gift section collapses when FreeConf.IsExist is false; the pay
            // section has no such switch here.
            DesktopFreeGiftStackPanel.Visibility = giftConf.FreeConf.IsExist ? Visibility.Visible : Visibility.Collapsed;

            // The sender panels read the IsUser-prefixed flags of the free gift configuration, one
            // flag per panel.
            FreeGiftSenderHeadWrapPanel.Visibility = giftConf.FreeConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderLevelWrapPanel.Visibility = giftConf.FreeConf.IsUserLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderNobleTitleWrapPanel.Visibility = giftConf.FreeConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderTitleWrapPanel.Visibility = giftConf.FreeConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderRoomTitleWrapPanel.Visibility = giftConf.FreeConf.IsUserRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftPlatformVipWrapPanel.Visibility = giftConf.FreeConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            // Same fallback as the danmu formats: an empty or null FreeFormat shows
            // FreeConf.Format.
            string freeGiftFormat = currentSetting.FunctSetting.GiftSetting.FreeFormat;
            FreeGiftShowStyleTextBox.Text = string.IsNullOrEmpty(freeGiftFormat) ? giftConf.FreeConf.Format : freeGiftFormat;
            // The gift tooltip receives the six flags in the same order as the panels above.
            FreeGiftShowStyleTextBox.ToolTip = AppBLL.ConvertGiftToolTipFormat(giftConf.FreeConf.IsIconShow,
                                                                               giftConf.FreeConf.IsUserLevelShow,
                                                                               giftConf.FreeConf.IsUserLordShow,
                                                                               giftConf.FreeConf.IsUserRankShow,
                                                                               giftConf.FreeConf.IsUserRoomRankShow,
                                                                               giftConf.FreeConf.IsUserVIPShow);

            // The pay gift panels, format and tooltip repeat the free gift pattern against PayConf
            // and the saved PayFormat.
            PayGiftSenderHeadWrapPanel.Visibility = giftConf.PayConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderLevelWrapPanel.Visibility = giftConf.PayConf.IsUserLevelShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderNobleTitleWrapPanel.Visibility = giftConf.PayConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderTitleWrapPanel.Visibility = giftConf.PayConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderRoomTitleWrapPanel.Visibility = giftConf.PayConf.IsUserRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftPlatformVipWrapPanel.Visibility = giftConf.PayConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            string payGiftFormat = currentSetting.FunctSetting.GiftSetting.PayFormat;
            PayGiftShowStyleTextBox.Text = string.IsNullOrEmpty(payGiftFormat) ? giftConf.PayConf.Format : payGiftFormat;
            PayGiftShowStyleTextBox.ToolTip = AppBLL.ConvertGiftToolTipFormat(giftConf.PayConf.IsIconShow,
                                                                              giftConf.PayConf.IsUserLevelShow,
                                                                              giftConf.PayConf.IsUserLordShow,
                                                                              giftConf.PayConf.IsUserRankShow,
                                                                              giftConf.PayConf.IsUserRoomRankShow,
                                                                              giftConf.PayConf.IsUserVIPShow);

            #region *** 规则通用 ***
            GiftRuleRoleFilterWrapPanel.Visibility = (giftConf.FreeConf.IsRoleShow) ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleRoleWrapPanel.Visibility = (giftConf.FreeConf.IsRoleShow) ? Visibility.Visible : Visibility.Collapsed;

            GiftRuleRoleFilterWrapPanel.Visibility = giftConf.PayConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            GiftRuleRoleWrapPanel.Visibility = giftConf.PayConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            #endregion
        }
        #endregion
        #region +++ 初始化欢迎互动控件显示 +++
        /// <summary>
        /// 初始化欢迎互动控件显示
        /// </summary>
        private void JoinControlDisplay()
        {
            // Requires the join fans and super configurations plus currentSetting; otherwise the
            // join panels keep their XAML state.
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.JoinConf == null || _platformConf.DesktopConf.JoinConf.FansConf == null || _platformConf.DesktopConf.JoinConf.SuperConf == null || currentSetting == null)
            {
                return;
            }
            PlatformConf.Desktop.Join.Fans fansConf = _platformConf.DesktopConf.JoinConf.FansConf;
            PlatformConf.Desktop.Join.Super superConf = _platformConf.DesktopConf.JoinConf.SuperConf;

            // Nine fans flags drive nine panels, including action and vehicle panels that the
            // danmu and gift sections do not have.
            NormalJoinHeadWrapPanel.Visibility = fansConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinActionWrapPanel.Visibility = fansConf.IsActionShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinLevelWrapPanel.Visibility = fansConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinNobleTitleWrapPanel.Visibility = fansConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinTitleWrapPanel.Visibility = fansConf.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinRoleWrapPanel.Visibility = fansConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinRoomTitleWrapPanel.Visibility = fansConf.IsRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinVehicleWrapPanel.Visibility = fansConf.IsVehicleShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinPlatformVipWrapPanel.Visibility = fansConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            // An empty or null JoinFormat falls back to the platform's fans join format.
            string fansFormat = currentSetting.FunctSetting.JoinSetting.JoinFormat;
            NormalJoinShowStyleTextBox.Text = string.IsNullOrEmpty(fansFormat) ? fansConf.Format : fansFormat;
            // The join tooltip takes nine flags in icon, action, level, lord, rank, role, room
            // rank, vehicle, VIP order, matching the panel order above.
            NormalJoinShowStyleTextBox.ToolTip = AppBLL.ConvertJoinToolTipFormat(fansConf.IsIconShow,
                                                                                 fansConf.IsActionShow,
                                                                                 fansConf.IsLevelShow,
                                                                                 fansConf.IsLordShow,
                                                                                 fansConf.IsRankShow,
                                                                                 fansConf.IsRoleShow,
                                                                                 fansConf.IsRoomRankShow,
                                                                                 fansConf.IsVehicleShow,
                                                                                 fansConf.IsVIPShow);

            // Super manager joins show only icon and role; the tooltip call passes the icon flag
            // first, the role flag in the sixth position and false everywhere else.
            SuperMgrJoinHeadWrapPanel.Visibility = superConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SuperMgrJoinRoleWrapPanel.Visibility = superConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            // This SuperFormat belongs to the join setting and is separate from the danmu
            // setting's SuperFormat.
            string superFormat = currentSetting.FunctSetting.JoinSetting.SuperFormat;
            SuperMgrJoinShowStyleTextBox.Text = string.IsNullOrEmpty(superFormat) ? superConf.Format : superFormat;
            SuperMgrJoinShowStyleTextBox.ToolTip = AppBLL.ConvertJoinToolTipFormat(superConf.IsIconShow,
                                                                                   false,
                                                                                   false,
                                                                                   false,
                                                                                   false,
                                                                                   superConf.IsRoleShow,
                                                                                   false,
                                                                                   false,
                                                                                   false);

            #region *** 规则通用 ***
            // The join rule role panels follow the join fans configuration's role flag.
            JoinRuleRoleFilterWrapPanel.Visibility = (fansConf.IsRoleShow) ? Visibility.Visible : Visibility.Collapsed;
            JoinRuleRoleWrapPanel.Visibility = (fansConf.IsRoleShow) ? Visibility.Visible : Visibility.Collapsed;
            #endregion
        }
        #endregion
        #region +++ 初始化关注互动控件显示 +++
        /// <summary>
        /// 初始化关注互动控件显示
        /// </summary>
        private void FollowControlDisplay()
        {
            // Requires the follow configuration and currentSetting. This method does not read
            // isFollowExsit, so the follow panels are shaped whatever that flag holds.
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.FollowConf == null || currentSetting == null)
            {
                return;
            }
            PlatformConf.Desktop.Follow followConf = _platformConf.DesktopConf.FollowConf;

            // Seven follow flags drive seven panels.
            FollowHeadWrapPanel.Visibility = followConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            FollowLevelWrapPanel.Visibility = followConf.IsLevelShow ? Visibility.Visible : Visibility.Collapsed;
            FollowNobleTitleWrapPanel.Visibility = followConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            FollowTitleWrapPanel.Visibility = followConf.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRoleWrapPanel.Visibility = followConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRoomTitleWrapPanel.Visibility = followConf.IsRoomRankShow ? Visibility.Visible : Visibility.Collapsed;
            FollowPlatformVipWrapPanel.Visibility = followConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            // An empty or null FollowFormat falls back to followConf.Format.
            string fansFormat = currentSetting.FunctSetting.FollowSetting.FollowFormat;
            FollowShowStyleTextBox.Text = string.IsNullOrEmpty(fansFormat) ? followConf.Format : fansFormat;
            // The tooltip flags are passed in the same order as the panels above.
            FollowShowStyleTextBox.ToolTip = AppBLL.ConvertFollowToolTipFormat(followConf.IsIconShow,
                                                                               followConf.IsLevelShow,
                                                                               followConf.IsLordShow,
                                                                               followConf.IsRankShow,
                                                                               followConf.IsRoleShow,
                                                                               followConf.IsRoomRankShow,
                                                                               followConf.IsVIPShow);
        }
        #endregion
        #region +++ 初始化签到控件显示 +++
        /// <summary>
        /// 初始化签到控件显示
        /// </summary>
        private void SignInControlDisplay()
        {
            if (_platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.FollowConf == null || _platformConf.DesktopConf.SignInConf == null || currentSetting == null)
            {
                return;
            }

            // Sign-in panels read SignInConf, and its fans-prefixed flags drive the level, room
            // title, noble title and VIP panels.
            SignInBlock signInConf = _platformConf.DesktopConf.SignInConf;

            SignInHeadWrapPanel.Visibility = signInConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            SignInRoleWrapPanel.Visibility = signInConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            // The role flag also controls the sign-in role filter panel.
            SignInRoleFilterWrapPanel_1.Visibility = signInConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            SignInLevelWrapPanel.Visibility = signInConf.IsFansLevelShow ? Visibility.Visible : Visibility.Collapsed;
            SignInRoomTitleWrapPanel.Visibility = signInConf.IsFansRankroomShow ? Visibility.Visible : Visibility.Collapsed;
            SignInNobleTitleWrapPanel.Visibility = signInConf.IsFansRanklordShow ? Visibility.Visible : Visibility.Collapsed;
            SignInPlatformVipWrapPanel.Visibility = signInConf.IsFansVIPShow ? Visibility.Visible : Visibility.Collapsed;
            // An empty or null SignInFormat falls back to signInConf.Format.
            string fansFormat = currentSetting.FunctSetting.SignInSetting.SignInFormat;
            SignInShowStyleTextBox.Text = string.IsNullOrEmpty(fansFormat) ? signInConf.Format : fansFormat;
            SignInShowStyleTextBox.ToolTip = AppBLL.ConvertSignInToolTipFormat(signInConf.IsIconShow,
                                                                               signInConf.IsFansLevelShow,
                                                                               false,
                                                                               false,
                                                                               signInConf.IsRoleShow,
                                                                               signInConf.IsFansRankroomShow,
                                                                               signInConf.IsFansVIPShow);
        }
        #endregion
    }
}
