/*
 * Loads the gift, join, follow and notice option controls of TabItemControl from
 * currentSetting.FunctSetting, with one Bind method per message kind. Each method returns at once
 * when currentSetting is null. Otherwise it copies stored flags into check box IsChecked, stored
 * colors into fresh SolidColorBrush fills through ColorUtils.Convert, and stored format values
 * into text boxes. Data only flows from the settings into the controls here, and nothing is
 * written back. BindGift also fills the freeGiftList and payGiftList fields and passes each one,
 * with its section's master flag, to UserControlBLL.ChangeStackPanelStyle.
 */
using Calabash.Dialog;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ColorUtils = CalabashTools.ColorUtils;
using FontFamily = System.Windows.Media.FontFamily;
using KeyConverter = System.Windows.Input.KeyConverter;
using UserControl = System.Windows.Controls.UserControl;

namespace DanmuPro.UserControls
{
    public partial class TabItemControl : UserControl
    {
        #region 礼物规则单独设置

        /// <summary>
        /// Copies the gift section of currentSetting.FunctSetting.GiftSetting into the free-gift,
        /// paid-gift and gift-rule controls. It also shows the name of clientProxy.DefaultCurrency
        /// beside the paid-gift value box.
        /// </summary>
        private void BindGift()
        {
            // With no setting loaded, every control keeps whatever value it already had. Only
            // currentSetting is checked, so FunctSetting and GiftSetting are assumed to be
            // non-null once it exists.
            if (currentSetting == null) return;

            // Groups the free-gift sub-option check boxes (ten of them) so they can be handed to
            // ChangeStackPanelStyle as one list. Nothing clears the list first, so each call to
            // BindGift appends these same controls again.
            freeGiftList.Add(FreeGiftSenderHeadCheckBox);
            freeGiftList.Add(FreeGiftNameCheckBox);
            freeGiftList.Add(FreeGiftCountCheckBox);
            freeGiftList.Add(FreeGiftComboCheckBox);
            freeGiftList.Add(FreeGiftSenderNameCheckBox);
            freeGiftList.Add(FreeGiftSenderLevelCheckBox);
            freeGiftList.Add(FreeGiftSenderRoomTitleCheckBox);
            freeGiftList.Add(FreeGiftSenderNobleTitleCheckBox);
            freeGiftList.Add(FreeGiftPlatformVipCheckBox);
            freeGiftList.Add(FreeGiftSendTimeCheckBox);

            // Same grouping for the paid-gift sub-options, eleven check boxes this time. As with
            // the free list, each call appends without clearing.
            payGiftList.Add(PayGiftSenderHeadCheckBox);
            payGiftList.Add(PayGiftNameCheckBox);
            payGiftList.Add(PayGiftCountCheckBox);
            payGiftList.Add(PayGiftComboCheckBox);
            payGiftList.Add(PayGiftSenderNameCheckBox);
            payGiftList.Add(PayGiftSenderLevelCheckBox);
            payGiftList.Add(PayGiftSenderTitleCheckBox);
            payGiftList.Add(PayGiftSenderRoomTitleCheckBox);
            payGiftList.Add(PayGiftSenderNobleTitleCheckBox);
            payGiftList.Add(PayGiftPlatformVipCheckBox);
            payGiftList.Add(PayGiftSendTimeCheckBox);

            // The master free-gift flag is loaded before its sub-options, and the same flag is
            // later passed with freeGiftList. Assigning a bool to the nullable IsChecked always
            // yields a definite checked or unchecked state, never the indeterminate one.
            DesktopFreeGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsFreeGift;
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

            // Runs only after both the list is filled and every box has its stored IsChecked, so
            // ChangeStackPanelStyle receives the complete group together with the IsFreeGift
            // master flag.
            BLL.UserControlBLL.ChangeStackPanelStyle(freeGiftList, currentSetting.FunctSetting.GiftSetting.IsFreeGift);

            // Master paid-gift flag. It is paired with payGiftList in the ChangeStackPanelStyle
            // call below, mirroring the free-gift order: master flag, sub-options, then the style
            // call.
            DesktopPayGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayGift;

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
            PayGiftSendTimeCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsPayTime;

            // Same step as for free gifts, driven by IsPayGift instead of IsFreeGift.
            BLL.UserControlBLL.ChangeStackPanelStyle(payGiftList, currentSetting.FunctSetting.GiftSetting.IsPayGift);

            // Rule flags that apply to gifts as a whole rather than to one of the free or paid
            // layouts.
            GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsOnlyVip;
            GiftRuleShowFreeGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShowFree;
            GiftRuleShowPayGiftCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShowPay;

            // SetFilterCheckBoxVisability is given the role-filter check box only after its
            // IsChecked has been loaded, together with the wrap panel that holds the individual
            // role filters below.
            GiftRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsRoleFilter;
            SetFilterCheckBoxVisability(GiftRuleRoleFilterCheckBox, this.GiftRuleRoleWrapPanel);

            // Host, room manager, super manager and audience filters, the role options shown
            // inside GiftRuleRoleWrapPanel.
            GiftRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsAnchorFilter;
            GiftRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsManagerFilter;
            GiftRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsSuperFilter;
            GiftRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsAudiFilter;

            // The level panel is Visible when IsMinLevel is true and Collapsed otherwise, so when
            // off it takes no layout space at all rather than leaving a hidden gap.
            GiftRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsMinLevel;
            GiftRuleMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.GiftSetting.IsMinLevel ? Visibility.Visible : Visibility.Collapsed;

            GiftRuleShieldCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsShieldWords;
            GiftMergeCheckBox.IsChecked = currentSetting.FunctSetting.GiftSetting.IsGiftMerge;

            // Each text-producing part of a free-gift line gets its own color swatch. The
            // sender-head option has no rectangle, and the individual rectangle has no check box
            // of its own. A new brush is created for every swatch on every call.
            FreeGiftNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeNameColor));
            FreeGiftCountRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeNumberColor));
            FreeGiftComboRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeComboColor));
            FreeGiftSenderNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserNameColor));
            FreeGiftSenderLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor));
            FreeGiftSenderTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeUserRankColor));
            FreeGiftSenderRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor));
            FreeGiftSenderNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeRankLordColor));
            FreeGiftPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeVipColor));
            FreeGiftSendTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeTimeColor));
            FreeGiftIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.FreeIndividualColor));

            // Paid-gift swatches follow the same layout as the free-gift ones, one per colored
            // part plus the individual color.
            PayGiftNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayNameColor));
            PayGiftCountRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayNumberColor));
            PayGiftComboRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayComboColor));
            PayGiftSenderNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserNameColor));
            PayGiftSenderLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserLevelColor));
            PayGiftSenderTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayUserRankColor));
            PayGiftSenderRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayRoomRankColor));
            PayGiftSenderNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayRankLordColor));
            PayGiftPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayVipColor));
            PayGiftSendTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayTimeColor));
            PayGiftIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.GiftSetting.PayIndividualColor));

            // Display formats and the shield word list go straight into their text boxes as text.
            // These boxes are only filled here, not parsed.
            FreeGiftShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.FreeFormat);
            PayGiftShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.PayFormat);
            GiftRuleShieldTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.ShieldWords);
            // Cost is shown as text. DefaultCurrencyTextBlock beside it names the currency that
            // the value is in.
            PayGiftValueTextBox.Text = Convert.ToString(currentSetting.FunctSetting.GiftSetting.Cost);
            // This line reads clientProxy rather than currentSetting, so the earlier null guard
            // does not cover it.
            DefaultCurrencyTextBlock.Text = clientProxy.DefaultCurrency.Name;
        }
        #endregion

        #region 入场消息单独设置

        /// <summary>
        /// Copies currentSetting.FunctSetting.JoinSetting into the entry-message controls. These
        /// come in two layouts, normal viewers and super managers, followed by the shared join
        /// rules.
        /// </summary>
        private void BindJoin()
        {
            // As in BindGift, only currentSetting is checked; JoinSetting itself is dereferenced
            // without a check.
            if (currentSetting == null) return;

            // Normal join line: one flag per part that can appear. The head option has a check box
            // but, like the gift heads, no color rectangle further down.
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

            // The super-manager join layout has only four parts: head, role, name and time.
            SuperMgrJoinHeadCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperUserIcon;
            SuperMgrJoinRoleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperRole;
            SuperMgrJoinNameCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperUser;
            SuperMgrJoinTimeCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime;

            JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsOnlyVip;

            // The check box is loaded before SetFilterCheckBoxVisability is given it together with
            // JoinRuleRoleWrapPanel, the same order used for gifts.
            JoinRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRoleFilter;
            SetFilterCheckBoxVisability(JoinRuleRoleFilterCheckBox, JoinRuleRoleWrapPanel);

            // Join role filters cover room manager, super manager and audience; there is no host
            // filter box in this section.
            JoinRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsManagerFilter;
            JoinRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperFilter;
            JoinRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsAudiFilter;

            // Level limit works like the gift minimum level: the flag drives both the check box
            // and the wrap panel, with Collapsed when false.
            JoinRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsLevelLimit;
            JoinRuleMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.JoinSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;

            // Colors for each normal-join part, plus an individual color that has no matching
            // check box.
            NormalJoinRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RoleColor));
            NormalJoinNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.UserColor));
            NormalJoinVehicleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.VehicleColor));
            NormalJoinActionRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinActColor));
            NormalJoinLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.LevelColor));
            NormalJoinTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RankColor));
            NormalJoinRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RoomRankColor));
            NormalJoinNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.RankLordColor));
            NormalJoinPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.VipColor));
            NormalJoinTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinTimeColor));
            NormalJoinIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinIndividualColor));

            // Super-manager join colors. Head again has no swatch, so there are four rectangles
            // for four check boxes.
            SuperMgrJoinRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperRoleColor));
            SuperMgrJoinNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperUserColor));
            SuperMgrJoinTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor));
            SuperMgrJoinIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor));

            // Normal and super-manager join formats are stored and shown separately.
            NormalJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.JoinFormat);
            SuperMgrJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.SuperFormat);
        }
        #endregion

        #region 关注消息单独设置

        /// <summary>
        /// Copies currentSetting.FunctSetting.FollowSetting into the follow-message controls. This
        /// is a single layout with no separate super-manager variant.
        /// </summary>
        private void BindFollow()
        {
            // Same null guard as the other Bind methods, and the same reliance on FollowSetting
            // being present.
            if (currentSetting == null) return;

            // Follow line parts; unlike the join line there is no vehicle or action option here.
            FollowHeadCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsUserIcon;
            FollowRoleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRole;
            FollowNameCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsUser;
            FollowLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevel;
            FollowTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRank;
            FollowRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoomRank;
            FollowNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRankLord;
            FollowPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsVip;
            FollowTimeCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsFollowTime;

            FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsOnlyVip;

            // The role-filter flag here is only loaded into its check box;
            // SetFilterCheckBoxVisability is not called for follow rules. Only super manager and
            // audience filters follow it.
            FollowRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoleFilter;
            FollowRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsSuperFilter;
            FollowRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsAudiFilter;

            // Here the level limit toggles the combo box itself between Visible and Collapsed, not
            // a surrounding wrap panel as in the gift and join rules.
            FollowRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevelLimit;
            FollowRuleMinPlatformLevelComboBox.Visibility = currentSetting.FunctSetting.FollowSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;

            // One swatch per follow part plus the individual color. Each brush is built from the
            // stored value by ColorUtils.Convert.
            FollowRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RoleColor));
            FollowNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.UserColor));
            FollowLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.LevelColor));
            FollowTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RankColor));
            FollowRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RoomRankColor));
            FollowNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.RankLordColor));
            FollowPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.VipColor));
            FollowTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.FollowTimeColor));
            FollowIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.FollowIndividualColor));

            // The follow display format is shown as text, the last value loaded for this section.
            FollowShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.FollowSetting.FollowFormat);
        }
        #endregion

        #region 提示消息单独设置

        /// <summary>
        /// Copies currentSetting.FunctSetting.NoticeSetting into the controls for the three notice
        /// levels: info, error and warning.
        /// </summary>
        private void BindNotice()
        {
            // Returns before touching the notice controls when no setting is loaded.
            if (currentSetting == null) return;

            // One on/off flag per notice level, each paired with a color swatch below in the same
            // order.
            NoticeInfoCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsInfo;
            NoticeErrorCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsErr;
            NoticeWarnCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsWarning;

            // The info, error and warning colors each become a new SolidColorBrush for their
            // rectangle.
            NoticeInfoColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.InfoColor));
            NoticeErrorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.ErrColor));
            NoticeWarnRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.WarningColor));
        }
        #endregion
    }
}
