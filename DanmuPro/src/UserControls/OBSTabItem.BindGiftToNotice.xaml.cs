/*
 * Loads the saved gift, join, follow and notice options from currentSetting.FunctSetting into the
 * controls of the OBS tab, with one method per feature. Each method returns at once when
 * currentSetting is null. Otherwise it copies its section's flags into checkbox IsChecked values,
 * turns its stored colors into new SolidColorBrush fills through CalabashTools.ColorUtils.Convert,
 * and writes its format strings into text boxes. Some rules also show or collapse a dependent
 * panel from the same flags, either through SetVisability or by setting Visibility directly.
 * BindGift also fills freeGiftList and payGiftList, and ChangeStackPanelStyle receives each list
 * together with that section's master flag.
 */
using System;
using System.Text;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : System.Windows.Controls.UserControl
    {
        #region 绑定数据
        /// <summary>
        /// 绑定大礼物
        /// </summary>
        private void BindGift()
        {
            // Without a loaded setting nothing is bound, and the lists below are not filled
            // either. Every later line dereferences currentSetting.FunctSetting.GiftSetting, so
            // this check must stay first.
            if (currentSetting == null) return;
            //动态创建列表
            freeGiftList.Add(this.FreeGiftSenderHeadCheckBox);
            // freeGiftList collects the per-item checkboxes of the free-gift section, and the
            // master OBSFreeGiftCheckBox is left out of it. The list is filled here, before the
            // ChangeStackPanelStyle call below reads it. Add, not replacement, is used, so the
            // list keeps whatever it held before this method ran.
            freeGiftList.Add(this.FreeGiftNameCheckBox);
            freeGiftList.Add(this.FreeGiftCountCheckBox);
            freeGiftList.Add(this.FreeGiftComboCheckBox);
            freeGiftList.Add(this.FreeGiftSenderNameCheckBox);
            freeGiftList.Add(this.FreeGiftSenderLevelCheckBox);
            freeGiftList.Add(this.FreeGiftSenderTitleCheckBox);
            freeGiftList.Add(this.FreeGiftSenderRoomTitleCheckBox);
            freeGiftList.Add(this.FreeGiftSenderNobleTitleCheckBox);
            freeGiftList.Add(this.FreeGiftPlatformVipCheckBox);
            freeGiftList.Add(this.FreeGiftSendTimeCheckBox);

            // payGiftList mirrors freeGiftList item for item. Both hold eleven checkboxes in the
            // same order: head, name, count, combo, sender name, level, title, room title, noble
            // title, platform VIP and send time.
            payGiftList.Add(this.PayGiftSenderHeadCheckBox);
            payGiftList.Add(this.PayGiftNameCheckBox);
            payGiftList.Add(this.PayGiftCountCheckBox);
            payGiftList.Add(this.PayGiftComboCheckBox);
            payGiftList.Add(this.PayGiftSenderNameCheckBox);
            payGiftList.Add(this.PayGiftSenderLevelCheckBox);
            payGiftList.Add(this.PayGiftSenderTitleCheckBox);
            payGiftList.Add(this.PayGiftSenderRoomTitleCheckBox);
            payGiftList.Add(this.PayGiftSenderNobleTitleCheckBox);
            payGiftList.Add(this.PayGiftPlatformVipCheckBox);
            payGiftList.Add(this.PayGiftSendTimeCheckBox);

            #region 免费礼物配置
            // The master free-gift switch is bound apart from its items. Its flag, IsFreeGift, is
            // also what gets passed with freeGiftList to ChangeStackPanelStyle.
            OBSFreeGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeGift;

            // Each item checkbox takes the matching IsFree* flag one to one. The setting names
            // differ from the control names, for example the Title control maps to IsFreeUserRank,
            // RoomTitle maps to IsFreeRoomRank and NobleTitle maps to IsFreeRankLord.
            FreeGiftSenderHeadCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeUserIcon;
            FreeGiftNameCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeName;
            FreeGiftCountCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeNumber;
            FreeGiftComboCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeCombo;
            FreeGiftSenderNameCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeUserName;
            FreeGiftSenderLevelCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel;
            FreeGiftSenderTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeUserRank;
            FreeGiftSenderRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank;
            FreeGiftSenderNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeRankLord;
            FreeGiftPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeVip;
            FreeGiftSendTimeCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeTime;
            // This call runs after all eleven item checkboxes have received their saved values. It
            // hands over the whole free-item list with the master flag, so the item controls are
            // styled from the same value that OBSFreeGiftCheckBox shows.
            BLL.UserControlBLL.ChangeStackPanelStyle(freeGiftList, currentSetting.FunctSetting.GiftSetting.IsFreeGift);
            #endregion

            #region 付费礼物配置
            // This is the paid-gift counterpart of the free-gift block. The master IsPayGift flag
            // goes both into OBSPayGiftCheckBox and into the ChangeStackPanelStyle call further
            // down.
            OBSPayGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayGift;

            PayGiftSenderHeadCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayUserIcon;
            PayGiftNameCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayName;
            PayGiftCountCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayNumber;
            PayGiftComboCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayCombo;
            PayGiftSenderNameCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayUserName;
            PayGiftSenderLevelCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayUserLevel;
            PayGiftSenderTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayUserRank;
            PayGiftSenderRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayRoomRank;
            PayGiftSenderNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayRankLord;
            PayGiftPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayVip;
            // ChangeStackPanelStyle is called here before PayGiftSendTimeCheckBox gets its value.
            // The list holds the checkbox object itself, so the later IsChecked assignment still
            // lands on the same control that was passed in.
            BLL.UserControlBLL.ChangeStackPanelStyle(payGiftList, currentSetting.FunctSetting.GiftSetting.IsPayGift);

            // The send-time flag for paid gifts is bound after the styling call. In the free
            // section the same flag comes before it.
            PayGiftSendTimeCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayTime;
            #endregion

            #region 过滤规则
            // These filter rule checkboxes read the flags that decide which gift events are kept:
            // VIP-list only, free or paid shown, role filters, a minimum level, shielded words and
            // gift merging.
            GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsOnlyVip;
            GiftRuleShowFreeGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShowFree;
            GiftRuleShowPayGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShowPay;
            GiftRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsRoleFilter;
            // SetVisability comes right after the role-filter checkbox has been set. At that point
            // the checkbox already holds the loaded IsRoleFilter value when it is passed in with
            // GiftRuleRoleWrapPanel. The individual role checkboxes that follow are bound whether
            // or not that panel ends up shown.
            SetVisability(GiftRuleRoleFilterCheckBox, GiftRuleRoleWrapPanel);
            GiftRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsAnchorFilter;
            GiftRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsManagerFilter;
            GiftRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsSuperFilter;
            GiftRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsAudiFilter;
            GiftRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsMinLevel;
            // The minimum-level panel is collapsed only when IsMinLevel compares equal to false
            // and is visible in every other case. The checkbox above gets the same flag, so on
            // load the panel and the checkbox agree.
            GiftRuleMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.GiftSetting.IsMinLevel == false ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            GiftRuleShieldCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShieldWords;
            GiftMergeCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsGiftMerge;
            #endregion

            #region 前景颜色
            // Each color swatch rectangle gets its own new brush built from the stored color
            // value. The head item has a checkbox but no swatch here.
            FreeGiftNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeNameColor));
            FreeGiftCountRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeNumberColor));
            FreeGiftComboRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeComboColor));
            FreeGiftSenderNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserNameColor));
            FreeGiftSenderLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor));
            FreeGiftSenderTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserRankColor));
            FreeGiftSenderRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor));
            FreeGiftSenderNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeRankLordColor));
            FreeGiftPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeVipColor));
            FreeGiftSendTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeTimeColor));
            // The Individual color has a swatch rectangle but no checkbox among the items bound
            // above. Apart from that, the free and paid swatch sets are the same.
            FreeGiftIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeIndividualColor));

            // The paid-gift swatches follow the same order and the same conversion as the free
            // ones, using the Pay*Color values.
            PayGiftNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayNameColor));
            PayGiftCountRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayNumberColor));
            PayGiftComboRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayComboColor));
            PayGiftSenderNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserNameColor));
            PayGiftSenderLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserLevelColor));
            PayGiftSenderTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserRankColor));
            PayGiftSenderRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayRoomRankColor));
            PayGiftSenderNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayRankLordColor));
            PayGiftPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayVipColor));
            PayGiftSendTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayTimeColor));
            PayGiftIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayIndividualColor));
            #endregion

            #region 自定义输出格式
            // Convert.ToString turns each stored value into text for its box. For Cost below, this
            // is how a non-text setting reaches a TextBox.
            FreeGiftShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.FreeFormat);
            PayGiftShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.PayFormat);
            GiftRuleShieldTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.ShieldWords);
            // PayGiftValueTextBox shows the stored Cost value as plain text, with no number
            // formatting applied.
            PayGiftValueTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.Cost);

            // This label comes from clientProxy rather than from currentSetting. It is set even
            // though nothing else in this method uses clientProxy, so clientProxy and its
            // DefaultCurrency must be available whenever a setting is loaded.
            DefaultCurrencyTextBlock.Text = clientProxy.DefaultCurrency.Name;
            #endregion
        }

        /// <summary>
        /// 绑定入场
        /// </summary>
        private void BindJoin()
        {
            // As in BindGift, a missing setting leaves every join control untouched. No lists are
            // involved here, so that is the only effect of this return.
            if (currentSetting == null) return;
            #region 普通输出配置
            // Normal join output has eleven item checkboxes. User maps to the Name control,
            // JoinAct to the Action control and IsJoinTime to the Time control.
            NormalJoinHeadCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsUserIcon;
            NormalJoinRoleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRole;
            NormalJoinNameCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsUser;
            NormalJoinVehicleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsVehicle;
            NormalJoinActionCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsJoinAct;
            NormalJoinLevelCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsLevel;
            NormalJoinTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRank;
            NormalJoinRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRoomRank;
            NormalJoinNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRankLord;
            NormalJoinPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsVip;
            NormalJoinTimeCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsJoinTime;
            #endregion

            #region 超管输出配置
            // The super-manager join output offers only four items: head, role, name and time. It
            // reads the separate IsSuper* flags of JoinSetting.
            SuperMgrJoinHeadCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperUserIcon;
            SuperMgrJoinRoleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperRole;
            SuperMgrJoinNameCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperUser;
            SuperMgrJoinTimeCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime;
            #endregion

            #region 过滤规则
            // The join filter rules match the gift rules, except that the minimum-level flag here
            // is IsLevelLimit. There are also no show-free, show-paid, shield-word or merge
            // options.
            JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsOnlyVip;
            JoinRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRoleFilter;
            // As in BindGift, the role-filter checkbox is set before it is passed to SetVisability
            // together with JoinRuleRoleWrapPanel.
            SetVisability(JoinRuleRoleFilterCheckBox, JoinRuleRoleWrapPanel);
            JoinRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsAnchorFilter;
            JoinRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsManagerFilter;
            JoinRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperFilter;
            JoinRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsAudiFilter;
            JoinRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsLevelLimit;
            // The minimum-level panel is collapsed only when IsLevelLimit compares equal to false,
            // so it tracks the checkbox set just above.
            JoinRuleMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.JoinSetting.IsLevelLimit == false ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            #endregion

            #region 前景格式
            // Normal join swatches start at Role because the head item has no color. They end with
            // the Individual color, which has no checkbox.
            NormalJoinRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RoleColor));
            NormalJoinNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.UserColor));
            NormalJoinVehicleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.VehicleColor));
            NormalJoinActionRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinActColor));
            NormalJoinLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.LevelColor));
            NormalJoinTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RankColor));
            NormalJoinRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RoomRankColor));
            NormalJoinNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RankLordColor));
            NormalJoinPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.VipColor));
            NormalJoinTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinTimeColor));
            // JoinIndividualColor fills the normal section's Individual swatch. The super-manager
            // section has its own SuperJoinIndividualColor.
            NormalJoinIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinIndividualColor));
            // The super-manager swatches cover role, name, time and individual. Head again gets no
            // color.
            SuperMgrJoinRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperRoleColor));
            SuperMgrJoinNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperUserColor));
            SuperMgrJoinTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor));
            SuperMgrJoinIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor));
            #endregion

            #region 自定义输出格式
            // The normal join format and the super-manager join format are stored separately, in
            // JoinFormat and SuperFormat, and each goes to its own text box.
            NormalJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.JoinFormat);
            SuperMgrJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.SuperFormat);
            #endregion
        }

        /// <summary>
        /// 绑定关注
        /// </summary>
        private void BindFollow()
        {
            // BindFollow uses the same early return as the other binders, so nothing is touched
            // when no setting is loaded.
            if (currentSetting == null) return;
            #region 普通输出配置
            // Follow output has nine item checkboxes and no vehicle or action entry. Time reads
            // IsFollowTime.
            FollowHeadCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsUserIcon;
            FollowRoleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRole;
            FollowNameCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsUser;
            FollowLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevel;
            FollowTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRank;
            FollowRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoomRank;
            FollowNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRankLord;
            FollowPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsVip;
            FollowTimeCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsFollowTime;
            #endregion

            #region 过滤规则
            // The follow rules make no SetVisability call for the role filter. The minimum-level
            // option toggles its ComboBox directly instead of a wrap panel.
            FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsOnlyVip;
            FollowRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoleFilter;
            FollowRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsAnchorFilter;
            FollowRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsManagerFilter;
            FollowRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsSuperFilter;
            FollowRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsAudiFilter;
            FollowRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevelLimit;
            // FollowRuleMinPlatformLevelComboBox is collapsed only when IsLevelLimit compares
            // equal to false. Any other value leaves the ComboBox visible.
            FollowRuleMinPlatformLevelComboBox.Visibility = currentSetting.FunctSetting.FollowSetting.IsLevelLimit == false ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            #endregion

            #region 前景格式
            // The follow swatches run from role to individual with no head swatch. Each one gets a
            // new brush from ColorUtils.Convert.
            FollowRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RoleColor));
            FollowNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.UserColor));
            FollowLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.LevelColor));
            FollowTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RankColor));
            FollowRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RoomRankColor));
            FollowNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RankLordColor));
            FollowPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.VipColor));
            FollowTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.FollowTimeColor));
            FollowIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.FollowIndividualColor));
            #endregion

            #region 自定义输出格式
            // FollowFormat is the only custom format for follow events, and it is written through
            // Convert.ToString like the other formats in this file.
            FollowShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.FollowSetting.FollowFormat);
            #endregion
        }

        /// <summary>
        /// 绑定通知
        /// </summary>
        private void BindNotice()
        {
            // The notice binder also returns early on a missing setting, which leaves the three
            // notice checkboxes and swatches as they were.
            if (currentSetting == null) return;
            #region 运行通知
            // These three flags choose which runtime notices are shown: info, error and warning.
            // Each one has a matching color below.
            NoticeInfoCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsInfo;
            NoticeErrorCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsErr;
            NoticeWarnCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsWarning;
            // The notice color rectangles take brushes from InfoColor, ErrColor and WarningColor,
            // converted the same way as the feature colors above.
            NoticeInfoColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.InfoColor));
            NoticeErrorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.ErrColor));
            NoticeWarnRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.WarningColor));
            #endregion
        }
        #endregion
    }
}
