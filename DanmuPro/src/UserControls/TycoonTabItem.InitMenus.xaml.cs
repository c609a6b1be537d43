/*
 * Builds the per-platform settings tab: it collects shared settings, proxies, platform lists and
 * the platform configuration, then shows, hides, labels and fills the tab's controls from them.
 * The constructor runs in a fixed order: InitializeComponent, field setup, InitIsMenuExsit, then
 * InitUserControl, which does display setup, event wiring and the Bind calls. The tabs (info,
 * danmu, gift, join, follow, notice, sign-in) act as a single-selection group: a click clears
 * every tab, selects one and shows its ScrollViewer; a removal hides one and, if no other tab is
 * selected, clicks the first visible tab in a fixed order. The add button gathers the Tags of the
 * present tabs and hands them to a selection dialog, using the join and follow flags captured once
 * at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Calabash.Platform.Model;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.DefaultConfigModel;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TycoonTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonTabItem
    {
        /// <summary>
        /// 组件名
        /// </summary>
        public string tabItemName = string.Empty;

        /// <summary>
        /// 组件Guid
        /// </summary>
        public string tabItemGuid = string.Empty;

        /// <summary>
        /// 关注标签存在标识
        /// </summary>
        private bool isFollowExsit = true;

        /// <summary>
        /// 加入标签存在标识
        /// </summary>
        private bool isJoinExsit = true;

        /// <summary>
        /// 房间显示下拉框集合
        /// </summary>
        private readonly List<CheckBox> roomInfoList = new List<CheckBox>();

        /// <summary>
        /// OBS设置下拉框集合
        /// </summary>
        private readonly List<CheckBox> obsInfoList = new List<CheckBox>();

        /// <summary>
        /// PC下拉框集合
        /// </summary>
        private readonly List<CheckBox> pcInfoList = new List<CheckBox>();

        /// <summary>
        /// xhl设置下拉框集合
        /// </summary>
        private readonly List<CheckBox> valvozoInfoList = new List<CheckBox>();

        /// <summary>
        /// 免费礼物可选项
        /// </summary>
        private readonly List<CheckBox> freeGiftList = new List<CheckBox>();

        /// <summary>
        /// 付费礼物可选项
        /// </summary>
        private readonly List<CheckBox> payGiftList = new List<CheckBox>();

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tabItemName"></param>
        /// <param name="tabItemGuid"></param>
        /// <param name="platformConf"></param>
        internal TycoonTabItem(string tabItemName, string tabItemGuid, PlatformConf platformConf)
        {
            // This must run first, because every later step reads or writes named XAML controls
            // that exist only after the component is loaded.
            InitializeComponent();

            //组件名
            this.tabItemName = tabItemName;
            //组件guid
            this.tabItemGuid = tabItemGuid;

            // The settings object is read in InitUserControl through settings.tycoonSetting, so it
            // must be assigned before that call.
            settings = Settings.Instance("settings.ini");
            clientProxy = ClientProxy.Instance();
            tycoonProxy = TycoonProxy.Instance();

            // These lists are fetched once here; RoomControlDisplay later maps
            // platformPropertyList onto the room checkboxes by position, so the list held at
            // construction decides which checkboxes appear.
            platformGradeList = clientProxy.PlatformGradeList;
            platformPropertyList = clientProxy.PlatformPropertyList;
            // _platformConf must be set before InitIsMenuExsit and InitUserControl, because both
            // read it; when it is null, each display method returns early and the controls keep
            // their XAML state.
            _platformConf = platformConf;

            //初始化是否存在
            InitIsMenuExsit();
            //初始化用户控件
            InitUserControl();
            //刷新样式便签
            RefreshFormatDisplay();
        }

        /// <summary>
        /// 初始化菜单是否存在（仅限加入，关注，仅在构造函数里调用，其他地方不要轻易改动此值！！！）
        /// </summary>
        private void InitIsMenuExsit()
        {
            // If any link in this chain is null, both flags keep their field default of true, so
            // the add-label logic treats join and follow like any other optional tab. For example,
            // if FollowConf is present but JoinConf is null, even FollowConf.IsExist is never
            // read.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.FollowConf == null
                || _platformConf.DesktopConf.JoinConf == null)
            {
                return;
            }
            // The flags are read only this once; AddMenuButton_Click uses them on every click, so
            // later changes to the config do not reach it.
            isFollowExsit = _platformConf.DesktopConf.FollowConf.IsExist;
            isJoinExsit = _platformConf.DesktopConf.JoinConf.IsExist;
        }

        /// <summary>
        /// 初始化用户控件
        /// </summary>
        private void InitUserControl()
        {
            // currentSetting is the object every display and Bind step reads the saved formats and
            // values from; each *ControlDisplay method also checks it against null.
            currentSetting = settings.tycoonSetting.tycoonSetting;

            if (currentSetting == null)
            {
                // A null setting skips display setup, event wiring and binding, so the tabs get no
                // click or remove handlers and the controls keep their XAML content.
                return;
            }
            //控件显示初始化
            InitControlDisplay();
            //初始化菜单事件
            InitMenuEvent();

            // Every panel is bound once here, including the hidden ones, so that whichever tab is
            // shown first already holds its values; each OnClick handler binds its own panel again
            // when it is selected.
            BindInfo();
            BindDanmu();
            BindGift();
            BindJoin();
            BindFollow();
            BindNotice();
            BindSignIn();

            // These three Bind calls have no matching tab in the menu group, so they run only here
            // during construction.
            BindSurface();
            BindDesktopMenu();
            BindBanner();
        }
        #endregion

        #region 初始化控件显示
        /// <summary>
        /// 初始化控件显示
        /// </summary>
        private void InitControlDisplay()
        {
            //房间控件
            RoomControlDisplay();
            //弹幕控件
            DanmuControlDisplay();
            //礼物控件
            GiftControlDisplay();
            //加入控件
            JoinControlDisplay();
            //关注控件
            FollowControlDisplay();
            //签到控件
            SignInControlDisplay();
        }

        /// <summary>
        /// 房间控件显示
        /// </summary>
        private void RoomControlDisplay()
        {
            // A null list returns before any Tag is reset, so the room checkboxes keep their XAML
            // visibility, content and Tag.
            if (platformPropertyList == null)
            {
                return;
            }

            // The gift-count detail checkbox is collapsed whatever the property list holds.
            RoomInfoGiftCountShowDetailsCheckBox.Visibility = Visibility.Collapsed;

            // Every Tag is reset to NONE first, so a checkbox that gets no list entry below
            // carries NONE as well as being collapsed.
            RoomInfoAudienceCountCheckBox.Tag = PropertyType.NONE;
            RoomInfoFollowCountCheckBox.Tag = PropertyType.NONE;
            RoomInfoGiftCountCheckBox.Tag = PropertyType.NONE;
            RoomInfoGuardCheckBox.Tag = PropertyType.NONE;
            RoomInfoNobleCheckBox.Tag = PropertyType.NONE;
            RoomInfoFansCheckBox.Tag = PropertyType.NONE;
            RoomInfoOtherCheckBox.Tag = PropertyType.NONE;

            // Checkboxes are filled by position: entry 0 goes to the audience checkbox, 1 to
            // follow, 2 to gift, 3 to guard, 4 to noble, 5 to fans and 6 to other, each taking
            // that entry's DisplayText and Type. For example, with count 3 the first three are
            // visible and the last four are collapsed with Tag NONE; entries past the seventh are
            // ignored.
            int count = platformPropertyList.Count;

            // The visible text comes from the platform entry's DisplayText, so the checkbox's name
            // does not limit what it actually shows.
            if (count >= 1)
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoAudienceCountCheckBox.Content = platformPropertyList[0].DisplayText;
                RoomInfoAudienceCountCheckBox.Tag = platformPropertyList[0].Type;
            }
            else
            {
                RoomInfoAudienceCountCheckBox.Visibility = Visibility.Collapsed;
            }
            // With a single entry this is false, so the second checkbox is collapsed and keeps the
            // NONE Tag set above.
            if (count >= 2)
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoFollowCountCheckBox.Content = platformPropertyList[1].DisplayText;
                RoomInfoFollowCountCheckBox.Tag = platformPropertyList[1].Type;
            }
            else
            {
                RoomInfoFollowCountCheckBox.Visibility = Visibility.Collapsed;
            }
            if (count >= 3)
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Visible;
                RoomInfoGiftCountCheckBox.Content = platformPropertyList[2].DisplayText;
                RoomInfoGiftCountCheckBox.Tag = platformPropertyList[2].Type;
            }
            else
            {
                RoomInfoGiftCountCheckBox.Visibility = Visibility.Collapsed;
            }
            if (count >= 4)
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Visible;
                RoomInfoGuardCheckBox.Content = platformPropertyList[3].DisplayText;
                RoomInfoGuardCheckBox.Tag = platformPropertyList[3].Type;
            }
            else
            {
                RoomInfoGuardCheckBox.Visibility = Visibility.Collapsed;
            }
            if (count >= 5)
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Visible;
                RoomInfoNobleCheckBox.Content = platformPropertyList[4].DisplayText;
                RoomInfoNobleCheckBox.Tag = platformPropertyList[4].Type;
            }
            else
            {
                RoomInfoNobleCheckBox.Visibility = Visibility.Collapsed;
            }
            if (count >= 6)
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Visible;
                RoomInfoFansCheckBox.Content = platformPropertyList[5].DisplayText;
                RoomInfoFansCheckBox.Tag = platformPropertyList[5].Type;
            }
            else
            {
                RoomInfoFansCheckBox.Visibility = Visibility.Collapsed;
            }
            // This is the last slot; a list longer than seven still fills only these seven
            // checkboxes.
            if (count >= 7)
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Visible;
                RoomInfoOtherCheckBox.Content = platformPropertyList[6].DisplayText;
                RoomInfoOtherCheckBox.Tag = platformPropertyList[6].Type;
            }
            else
            {
                RoomInfoOtherCheckBox.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 弹幕控件显示
        /// </summary>
        private void DanmuControlDisplay()
        {
            // The whole chain has to be non-null, including the anchor, super and manager confs
            // that are not read below; a single missing link leaves every danmu control in its
            // XAML state.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.DanmuConf == null
                || _platformConf.DesktopConf.DanmuConf.FansConf == null
                || _platformConf.DesktopConf.DanmuConf.AnchorConf == null
                || _platformConf.DesktopConf.DanmuConf.SuperConf == null
                || _platformConf.DesktopConf.DanmuConf.ManagerConf == null
                || currentSetting == null)
            {
                return;
            }

            PlatformConf.Desktop.Danmu danmuConf = _platformConf.DesktopConf.DanmuConf;

            //windows
            TycoonHeadWrapPanel.Visibility = danmuConf.FansConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            // The level and role panels are collapsed whatever the platform flags say; only the
            // head, noble-title and platform-VIP panels follow FansConf.
            TycoonLevelWrapPanel.Visibility = Visibility.Collapsed;
            TycoonNobleTitleWrapPanel.Visibility = danmuConf.FansConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            TycoonRoleWrapPanel.Visibility = Visibility.Collapsed;
            TycoonPlatformWrapPanel.Visibility = danmuConf.FansConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;

            //显示信息
            string fansFormat = currentSetting.FunctSetting.DanmuSetting.AudiFormat;
            // A saved, non-empty format takes priority; a null or empty AudiFormat falls back to
            // the platform default. For example, when AudiFormat is "", FansConf.Format is shown.
            TycoonDanmuShowStyleTextBox.Text = string.IsNullOrEmpty(fansFormat) ? danmuConf.FansConf.Format : fansFormat;

            // The tooltip is built from the same FansConf flags that drive the panels above, plus
            // IsRankRoomShow, which no panel here uses, with constant false passed in the two
            // remaining positions.
            TycoonDanmuShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertDanmuToolTipFormat(danmuConf.FansConf.IsIconShow, false, danmuConf.FansConf.IsLordShow, danmuConf.FansConf.IsRankRoomShow, false, danmuConf.FansConf.IsVIPShow);
        }

        /// <summary>
        /// 礼物控件显示
        /// </summary>
        private void GiftControlDisplay()
        {
            // Both FreeConf and PayConf are required; if either is missing, neither the free nor
            // the pay gift controls are updated.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.GiftConf == null
                || _platformConf.DesktopConf.GiftConf.FreeConf == null
                || _platformConf.DesktopConf.GiftConf.PayConf == null
                || currentSetting == null)
            {
                return;
            }

            // The section below reads from giftConf; only the format text is taken from the saved
            // setting.
            PlatformConf.Desktop.Gift giftConf = _platformConf.DesktopConf.GiftConf;

            //免费礼物
            TycoonFreeGiftStackPanel.Visibility = giftConf.FreeConf.IsExist ? Visibility.Visible : Visibility.Collapsed;
            // The free-gift stack panel as a whole follows FreeConf.IsExist, but its inner panels
            // and format text are still set when it is hidden, so showing it later displays
            // consistent values.
            FreeGiftSenderHeadWrapPanel.Visibility = giftConf.FreeConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderLevelWrapPanel.Visibility = Visibility.Collapsed;
            FreeGiftSenderNobleTitleWrapPanel.Visibility = giftConf.FreeConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftSenderTitleWrapPanel.Visibility = giftConf.FreeConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            FreeGiftPlatformVipWrapPanel.Visibility = giftConf.FreeConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            //普通礼物显示信息
            string freeFormat = currentSetting.FunctSetting.GiftSetting.FreeFormat;
            // When FreeFormat is null or empty, FreeConf.Format is used instead, in the same way
            // as the other format boxes.
            FreeGiftShowStyleTextBox.Text = string.IsNullOrEmpty(freeFormat) ? giftConf.FreeConf.Format : freeFormat;

            // IsUserRoomRankShow reaches only the tooltip; no panel in this method toggles on it.
            FreeGiftShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertGiftToolTipFormat(giftConf.FreeConf.IsIconShow, false, giftConf.FreeConf.IsUserLordShow, giftConf.FreeConf.IsUserRankShow, giftConf.FreeConf.IsUserRoomRankShow, giftConf.FreeConf.IsUserVIPShow);

            //付费礼物
            PayGiftSenderHeadWrapPanel.Visibility = giftConf.PayConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            // The pay-gift section has no IsExist check, so its container stays as XAML defines
            // it, and the level panel is collapsed as it is for free gifts.
            PayGiftSenderLevelWrapPanel.Visibility = Visibility.Collapsed;
            PayGiftSenderNobleTitleWrapPanel.Visibility = giftConf.PayConf.IsUserLordShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftSenderTitleWrapPanel.Visibility = giftConf.PayConf.IsUserRankShow ? Visibility.Visible : Visibility.Collapsed;
            PayGiftPlatformVipWrapPanel.Visibility = giftConf.PayConf.IsUserVIPShow ? Visibility.Visible : Visibility.Collapsed;
            //显示付费礼物显示信息
            string payFormat = currentSetting.FunctSetting.GiftSetting.PayFormat;
            // When PayFormat is empty, the platform's PayConf.Format is shown, so the text box
            // never starts blank while the platform supplies a default.
            PayGiftShowStyleTextBox.Text = string.IsNullOrEmpty(payFormat) ? giftConf.PayConf.Format : payFormat;
            // The pay tooltip uses the same argument layout as the free one, with the second
            // position fixed to false.
            PayGiftShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertGiftToolTipFormat(giftConf.PayConf.IsIconShow, false, giftConf.PayConf.IsUserLordShow, giftConf.PayConf.IsUserRankShow, giftConf.PayConf.IsUserRoomRankShow, giftConf.PayConf.IsUserVIPShow);
        }

        /// <summary>
        /// 加入控件显示
        /// </summary>
        private void JoinControlDisplay()
        {
            // FansConf and SuperConf are both required, so a platform missing either one leaves
            // both join sections untouched.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.JoinConf == null
                || _platformConf.DesktopConf.JoinConf.FansConf == null
                || _platformConf.DesktopConf.JoinConf.SuperConf == null
                || currentSetting == null)
            {
                return;
            }

            // The fans conf drives the ordinary-user join section and the super conf drives the
            // manager join section; the two are configured independently below.
            PlatformConf.Desktop.Join.Fans fansConf = _platformConf.DesktopConf.JoinConf.FansConf;
            PlatformConf.Desktop.Join.Super superConf = _platformConf.DesktopConf.JoinConf.SuperConf;

            //新用户
            NormalJoinHeadWrapPanel.Visibility = fansConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinActionWrapPanel.Visibility = fansConf.IsActionShow ? Visibility.Visible : Visibility.Collapsed;
            // Level and role are always collapsed for ordinary joins; the other six panels follow
            // their FansConf flags.
            NormalJoinLevelWrapPanel.Visibility = Visibility.Collapsed;
            NormalJoinNobleTitleWrapPanel.Visibility = fansConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinTitleWrapPanel.Visibility = fansConf.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinRoleWrapPanel.Visibility = Visibility.Collapsed;
            NormalJoinVehicleWrapPanel.Visibility = fansConf.IsVehicleShow ? Visibility.Visible : Visibility.Collapsed;
            NormalJoinPlatformVipWrapPanel.Visibility = fansConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            //新用户进房显示信息
            string fansFormat = currentSetting.FunctSetting.JoinSetting.JoinFormat;
            // A saved JoinFormat wins; when it is empty, the platform's fans format is shown.
            NormalJoinShowStyleTextBox.Text = string.IsNullOrEmpty(fansFormat) ? fansConf.Format : fansFormat;
            // This call takes nine flags; IsRoomRankShow is passed through to the tooltip only,
            // and the third and sixth positions are fixed to false.
            NormalJoinShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertJoinToolTipFormat(fansConf.IsIconShow, fansConf.IsActionShow, false, fansConf.IsLordShow, fansConf.IsRankShow, false, fansConf.IsRoomRankShow, fansConf.IsVehicleShow, fansConf.IsVIPShow);

            //管理进房
            SuperMgrJoinHeadWrapPanel.Visibility = superConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            // Manager joins expose only the head and role panels; nothing here changes their other
            // panels.
            SuperMgrJoinRoleWrapPanel.Visibility = superConf.IsRoleShow ? Visibility.Visible : Visibility.Collapsed;
            //管理进房显示信息
            string superFormat = currentSetting.FunctSetting.JoinSetting.SuperFormat;
            // SuperFormat and JoinFormat are kept separately in the setting, so each section falls
            // back to its own platform default.
            SuperMgrJoinShowStyleTextBox.Text = string.IsNullOrEmpty(superFormat) ? superConf.Format : superFormat;
            // Only the icon and role flags are passed through, which matches the two manager
            // panels set above; the other seven positions are false.
            SuperMgrJoinShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertJoinToolTipFormat(superConf.IsIconShow, false, false, false, false, superConf.IsRoleShow, false, false, false);
        }

        /// <summary>
        /// 关注控件显示
        /// </summary>
        private void FollowControlDisplay()
        {
            // Only FollowConf is required here, so follow controls can be set even when other
            // parts of DesktopConf are missing.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.FollowConf == null
                || currentSetting == null)
            {
                return;
            }

            PlatformConf.Desktop.Follow followConf = _platformConf.DesktopConf.FollowConf;

            FollowHeadWrapPanel.Visibility = followConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            // Level and role are collapsed unconditionally, in the same way as in the danmu, gift
            // and join sections.
            FollowLevelWrapPanel.Visibility = Visibility.Collapsed;
            FollowNobleTitleWrapPanel.Visibility = followConf.IsLordShow ? Visibility.Visible : Visibility.Collapsed;
            FollowTitleWrapPanel.Visibility = followConf.IsRankShow ? Visibility.Visible : Visibility.Collapsed;
            FollowRoleWrapPanel.Visibility = Visibility.Collapsed;
            FollowPlatformVipWrapPanel.Visibility = followConf.IsVIPShow ? Visibility.Visible : Visibility.Collapsed;
            //显示新关注显示信息
            string followFormat = currentSetting.FunctSetting.FollowSetting.FollowFormat;
            // A null or empty FollowFormat shows the platform's followConf.Format instead.
            FollowShowStyleTextBox.Text = string.IsNullOrEmpty(followFormat) ? followConf.Format : followFormat;
            // IsRoomRankShow affects the tooltip only, and the second and fifth positions are
            // fixed to false.
            FollowShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertFollowToolTipFormat(followConf.IsIconShow, false, followConf.IsLordShow, followConf.IsRankShow, false, followConf.IsRoomRankShow, followConf.IsVIPShow);
        }

        /// <summary>
        /// 签到控件显示
        /// </summary>
        private void SignInControlDisplay()
        {
            // Besides SignInConf, FollowConf must also be present; if it is null, the sign-in
            // controls keep their XAML state even when SignInConf is set.
            if (_platformConf == null
                || _platformConf.DesktopConf == null
                || _platformConf.DesktopConf.FollowConf == null
                || _platformConf.DesktopConf.SignInConf == null
                || currentSetting == null)
            {
                return;
            }

            // SignInConf is read as a SignInBlock, whose flags use different names from the other
            // confs.
            SignInBlock signInBlockConf = _platformConf.DesktopConf.SignInConf;

            SignInHeadWrapPanel.Visibility = signInBlockConf.IsIconShow ? Visibility.Visible : Visibility.Collapsed;
            // Role and level are always collapsed; head, room title, noble title and platform VIP
            // follow the sign-in flags.
            SignInRoleWrapPanel.Visibility = Visibility.Collapsed;
            SignInLevelWrapPanel.Visibility = Visibility.Collapsed;
            SignInRoomTitleWrapPanel.Visibility = signInBlockConf.IsFansRankroomShow ? Visibility.Visible : Visibility.Collapsed;
            SignInNobleTitleWrapPanel.Visibility = signInBlockConf.IsFansRanklordShow ? Visibility.Visible : Visibility.Collapsed;
            SignInPlatformVipWrapPanel.Visibility = signInBlockConf.IsFansVIPShow ? Visibility.Visible : Visibility.Collapsed;
            //签到显示信息
            string signInFormat = currentSetting.FunctSetting.SignInSetting.SignInFormat;
            // A saved SignInFormat wins; when it is empty, the platform's sign-in default is
            // shown.
            SignInShowStyleTextBox.Text = string.IsNullOrEmpty(signInFormat) ? signInBlockConf.Format : signInFormat;
            // IsFansRanklordShow controls the noble-title panel but is not passed to the tooltip;
            // only the icon, room-rank and VIP flags are.
            SignInShowStyleTextBox.ToolTip = DanmuPro.BLL.AppBLL.ConvertSignInToolTipFormat(signInBlockConf.IsIconShow, false, false, false, false, signInBlockConf.IsFansRankroomShow, signInBlockConf.IsFansVIPShow);
        }
        #endregion

        #region 菜单事件
        /// <summary>
        /// 初始化菜单事件
        /// </summary>
        private void InitMenuEvent()
        {
            // Handlers are added with +=, so a second call would make each one run twice per
            // event; the only caller here is InitUserControl, which runs during construction.
            InfoMenu.OnClick += InfoMenu_OnClick;
            InfoMenu.OnRemove += InfoMenu_OnRemove;
            DanmuMenu.OnClick += DanmuMenu_OnClick;
            DanmuMenu.OnRemove += DanmuMenu_OnRemove;
            GiftMenu.OnClick += GiftMenu_OnClick;
            GiftMenu.OnRemove += GiftMenu_OnRemove;
            JoinMenu.OnClick += JoinMenu_OnClick;
            JoinMenu.OnRemove += JoinMenu_OnRemove;
            FollowMenu.OnClick += FollowMenu_OnClick;
            FollowMenu.OnRemove += FollowMenu_OnRemove;
            NoticeMenu.OnClick += NoticeMenu_OnClick;
            NoticeMenu.OnRemove += NoticeMenu_OnRemove;
            SignInMenu.OnClick += SignInMenu_OnClick;
            SignInMenu.OnRemove += SignInMenu_OnRemove;
        }

        #region 房间信息逻辑
        /// <summary>
        /// 房间信息逻辑
        /// </summary>
        private void InfoMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            InfoMenu.Selected = true;
            //显示此次内容
            TycoonInfoScrollViewer.Visibility = Visibility.Visible;
            // Rebinding on every click shows the current values of currentSetting rather than
            // those captured when the tab was first built.
            if (currentSetting != null)
            {
                //显示设置值
                BindInfo();
            }
        }

        /// <summary>
        /// 房间信息移除菜单
        /// </summary>
        private void InfoMenu_OnRemove()
        {
            //设置菜单不显示
            InfoMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonInfoScrollViewer.Visibility = Visibility.Collapsed;

            // The fallback runs only when none of the other tabs is selected, which is the case
            // when the removed tab was the selected one. For example, if Info was selected and
            // removed, Danmu is collapsed and Gift is visible, GiftMenu_OnClick selects Gift; if
            // Join was already selected, the selection is left alone.
            if (!DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {

                // The fixed order is Danmu, Gift, Join, Follow, Notice, SignIn; the first visible
                // one wins, and if none is visible no tab ends up selected or shown.
                if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    // Reached only when Danmu is hidden; the click path first clears every tab's
                    // style and hides every ScrollViewer.
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //重置
            InfoSetToDefault();
        }
        #endregion

        #region 弹幕逻辑
        /// <summary>
        /// 弹幕逻辑
        /// </summary>
        private void DanmuMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            DanmuMenu.Selected = true;
            //显示此次内容
            TycoonDanmuScrollViewer.Visibility = Visibility.Visible;
            // The click sequence is the same for every tab: RevertMenuStyle clears the old
            // selection, ReverScrollViewerVisibility hides all panels, and then only this tab's
            // panel is shown.
            if (currentSetting != null)
            {
                //显示设置值
                BindDanmu();
            }
        }

        /// <summary>
        /// 弹幕移除菜单
        /// </summary>
        private void DanmuMenu_OnRemove()
        {
            //设置菜单不显示
            DanmuMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonDanmuScrollViewer.Visibility = Visibility.Collapsed;

            // When Danmu is removed, the fallback order starts with Info, which comes before Danmu
            // in the fixed tab order.
            if (!InfoMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {

                // The first visible tab in order Info, Gift, Join, Follow, Notice, SignIn receives
                // the click; hidden tabs are skipped.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            DanmuSetToDefault();
        }
        #endregion

        #region 礼物
        /// <summary>
        /// 礼物逻辑
        /// </summary>
        private void GiftMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            GiftMenu.Selected = true;
            //显示此次内容
            TycoonGiftScrollViewer.Visibility = Visibility.Visible;
            // The guard stops BindGift from reading a null setting; the same check appears in
            // every tab's click handler.
            if (currentSetting != null)
            {
                //显示设置值
                BindGift();
            }
        }

        /// <summary>
        /// 礼物移除菜单
        /// </summary>
        private void GiftMenu_OnRemove()
        {
            //设置菜单不显示
            GiftMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonGiftScrollViewer.Visibility = Visibility.Collapsed;

            // Gift is left out of this check because it is the tab being removed; the other six
            // are tested.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {

                // The search order skips Gift and otherwise keeps Info, Danmu, Join, Follow,
                // Notice, SignIn.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            GiftSetToDefault();
        }
        #endregion

        #region 入房提示
        /// <summary>
        /// 入房提示逻辑
        /// </summary>
        private void JoinMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            JoinMenu.Selected = true;
            //显示此次内容
            TycoonJoinScrollViewer.Visibility = Visibility.Visible;
            // BindJoin runs again on each selection, so values edited elsewhere in the setting
            // show up when the tab is opened.
            if (currentSetting != null)
            {
                //显示设置值
                BindJoin();
            }
        }

        /// <summary>
        /// 入房提示移除菜单
        /// </summary>
        private void JoinMenu_OnRemove()
        {
            //设置菜单不显示
            JoinMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonJoinScrollViewer.Visibility = Visibility.Collapsed;

            // Removing Join has the same effect as the other removals: the tab is collapsed, but
            // its isJoinExsit flag is unchanged.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {

                // The order searched here is Info, Danmu, Gift, Follow, Notice, SignIn.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            JoinSetToDefault();
        }
        #endregion

        #region 关注
        /// <summary>
        /// 关注
        /// </summary>
        private void FollowMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            FollowMenu.Selected = true;
            //显示此次内容
            TycoonFollowScrollViewer.Visibility = Visibility.Visible;
            // Follow rebinds on click, like the other tabs, so the shown values always come from
            // currentSetting.
            if (currentSetting != null)
            {
                //显示设置值
                BindFollow();
            }
        }

        /// <summary>
        /// 关注移除菜单
        /// </summary>
        private void FollowMenu_OnRemove()
        {
            //设置菜单不显示
            FollowMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonFollowScrollViewer.Visibility = Visibility.Collapsed;

            // When no other tab is selected, the first visible one among Info, Danmu, Gift, Join,
            // Notice and SignIn is clicked.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {

                // Clicking through the handler rather than setting Selected directly also rebinds
                // that tab's values and shows its ScrollViewer.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            FollowSetToDefault();
        }
        #endregion

        #region 公告滚动
        /// <summary>
        /// 公告滚动
        /// </summary>
        private void NoticeMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            NoticeMenu.Selected = true;
            //显示此次内容
            TycoonNoticeScrollViewer.Visibility = Visibility.Visible;
            // Notice has no display method in InitControlDisplay; its only setup is this bind and
            // the one in InitUserControl.
            if (currentSetting != null)
            {
                //显示设置值
                BindNotice();
            }
        }

        /// <summary>
        /// 公告滚动移除菜单
        /// </summary>
        private void NoticeMenu_OnRemove()
        {
            //设置菜单不显示
            NoticeMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonNoticeScrollViewer.Visibility = Visibility.Collapsed;

            // Notice is skipped in this check because it is the tab being removed; the other six
            // are tested.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !SignInMenu.Selected)
            {

                // The search keeps the fixed order Info, Danmu, Gift, Join, Follow, SignIn.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            NoticeSetToDefault();
        }
        #endregion

        #region 签到统计
        /// <summary>
        /// 签到统计
        /// </summary>
        private void SignInMenu_OnClick()
        {
            //恢复之前的样式
            RevertMenuStyle();
            //恢复ScrollViewer的显示
            ReverScrollViewerVisibility();
            //设置此次点击后的样式
            SignInMenu.Selected = true;
            //显示此次内容
            TycoonSignInScrollViewer.Visibility = Visibility.Visible;
            // Sign-in rebinds on click, like the other tabs.
            if (currentSetting != null)
            {
                //显示设置值
                BindSignIn();
            }
        }

        /// <summary>
        /// 签到统计移除菜单
        /// </summary>
        private void SignInMenu_OnRemove()
        {
            //设置菜单不显示
            SignInMenu.Visibility = Visibility.Collapsed;
            //设置ScrollViewer不显示
            TycoonSignInScrollViewer.Visibility = Visibility.Collapsed;

            // SignIn is last in the fixed order, so its fallback searches all six other tabs from
            // Info to Notice.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
            {

                // The first visible tab wins; if all six are hidden, the tab area is left with
                // nothing selected.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
            }

            //显示添加按钮
            AddMenuButton.Visibility = Visibility.Visible;

            //恢复之前的默认值
            SignInSetToDefault();
        }
        #endregion

        #region 下拉框事件
        /// <summary>
        /// 添加标签按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // The list holds the Tag text of the tabs treated as present, so it is rebuilt from
            // the current visibility on every click.
            List<string> labelList = new List<string>();
            // Info, Danmu, Gift, Notice and SignIn are listed only while they are visible.
            if (InfoMenu.Visibility == Visibility.Visible)
            {
                labelList.Add(Convert.ToString(InfoMenu.Tag));
            }
            if (DanmuMenu.Visibility == Visibility.Visible)
            {
                labelList.Add(Convert.ToString(DanmuMenu.Tag));
            }
            if (GiftMenu.Visibility == Visibility.Visible)
            {
                labelList.Add(Convert.ToString(GiftMenu.Tag));
            }
            //判断入房标签是否存在（为了不在适配之前出问题，在此不新增永久变量来记录isJoinExsit的值，而直接取用第一次读取的值）
            if (isJoinExsit)
            {
                // When the platform config reports the join tab as existing, or gave no flag, the
                // join tab is listed only while it is visible.
                if (JoinMenu.Visibility == Visibility.Visible)
                {
                    labelList.Add(Convert.ToString(JoinMenu.Tag));
                }
            }
            else
            {
                // When JoinConf.IsExist was false at construction, the join Tag is always listed,
                // even while the tab is collapsed. For example, IsExist false with JoinMenu hidden
                // still adds JoinMenu.Tag.
                labelList.Add(Convert.ToString(JoinMenu.Tag));
            }
            //判断关注标签是否存在（为了不在适配之前出问题，在此不新增永久变量来记录isFollowExsit的值，而直接取用第一次读取的值）
            if (isFollowExsit)
            {
                // The follow tab uses the same rule as join: listed only while visible when its
                // flag is true.
                if (FollowMenu.Visibility == Visibility.Visible)
                {
                    labelList.Add(Convert.ToString(FollowMenu.Tag));
                }
            }
            else
            {
                // When FollowConf.IsExist was false at construction, the follow Tag is added
                // whatever the tab's visibility.
                labelList.Add(Convert.ToString(FollowMenu.Tag));
            }
            // Notice has no existence flag, so it is listed only while visible.
            if (NoticeMenu.Visibility == Visibility.Visible)
            {
                labelList.Add(Convert.ToString(NoticeMenu.Tag));
            }
            // SignIn is listed only while visible, in the same way as Notice.
            if (SignInMenu.Visibility == Visibility.Visible)
            {
                labelList.Add(Convert.ToString(SignInMenu.Tag));
            }
            //打开
            TycoonCategorySelectDialog dialog = new TycoonCategorySelectDialog(labelList, OnSelectDialogConfirm);
            // ShowDialog is modal and blocks until the dialog closes; the dialog receives the
            // label list and OnSelectDialogConfirm as its callback.
            dialog.ShowDialog();
        }
        #endregion
        #endregion
    }
}
