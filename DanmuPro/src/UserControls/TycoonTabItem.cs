/*
 * Loads the current function settings into this tab's WPF controls, one display group at a time:
 * gift, join, follow, notice and sign-in, plus the desktop menu bar. Every method reads
 * currentSetting.FunctSetting and returns at once when currentSetting is null. Stored booleans
 * become checkbox states, stored colors become SolidColorBrush fills on the swatch rectangles, and
 * stored format values become text box contents. BindGift also builds freeGiftList and payGiftList
 * and dims or enables them through UserControlBLL.ChangeStackPanelStyle. BindDesktopMenu shows the
 * enabled menus, runs their click handlers, and uses the isFollowExsit and isJoinExsit fields to
 * decide when AddMenuButton can be hidden.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CalabashTools;
using Calabash.Transport.Client;
using DanmuPro.BLL;
using DanmuPro.Properties;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using ContextMenu = System.Windows.Controls.ContextMenu;
using FontFamily = System.Windows.Media.FontFamily;
using MenuItem = System.Windows.Controls.MenuItem;
using StackPanel = System.Windows.Controls.StackPanel;
using UserControl = System.Windows.Controls.UserControl;

namespace DanmuPro.UserControls
{
    public partial class TycoonTabItem : UserControl
    {
        /// <summary>
        /// Copies GiftSetting into the free-gift and paid-gift sections. It also registers each
        /// section's sub-option checkboxes in a list, so each whole group can be restyled against
        /// its master toggle.
        /// </summary>
        private void BindGift()
        {
            // With no loaded setting, nothing is touched: the lists stay as they were and the
            // controls keep their XAML defaults.
            if (currentSetting == null)
            {
                return;
            }

            // The lists are appended to and never cleared here, so each call to BindGift adds the
            // same checkboxes again. The free list gets ten entries. FreeGiftSenderTitleCheckBox
            // is set further down but is not added, so ChangeStackPanelStyle does not receive it.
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

            // The paid list gets eleven entries, including PayGiftSenderTitleCheckBox.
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

            // Holds the GiftSetting reference once, so every read below comes from the same
            // object.
            var gift = currentSetting.FunctSetting.GiftSetting;

            // TycoonFreeGiftCheckBox is the master toggle for the free section. Its stored value
            // is also passed to ChangeStackPanelStyle below, so the sub-options follow it.
            TycoonFreeGiftCheckBox.IsChecked = gift.IsFreeGift;
            FreeGiftSenderHeadCheckBox.IsChecked = gift.IsFreeUserIcon;
            FreeGiftNameCheckBox.IsChecked = gift.IsFreeName;
            FreeGiftCountCheckBox.IsChecked = gift.IsFreeNumber;
            FreeGiftComboCheckBox.IsChecked = gift.IsFreeCombo;
            FreeGiftSenderNameCheckBox.IsChecked = gift.IsFreeUserName;
            FreeGiftSenderLevelCheckBox.IsChecked = gift.IsFreeUserLevel;
            FreeGiftSenderTitleCheckBox.IsChecked = gift.IsFreeUserRank;
            FreeGiftSenderRoomTitleCheckBox.IsChecked = gift.IsFreeRoomRank;
            FreeGiftSenderNobleTitleCheckBox.IsChecked = gift.IsFreeRankLord;
            FreeGiftPlatformVipCheckBox.IsChecked = gift.IsFreeVip;
            FreeGiftSendTimeCheckBox.IsChecked = gift.IsFreeTime;
            // Runs after the sub-checkbox values are assigned. The group's style is then set from
            // gift.IsFreeGift whatever the individual sub-options hold.
            UserControlBLL.ChangeStackPanelStyle(freeGiftList, gift.IsFreeGift);

            TycoonPayGiftCheckBox.IsChecked = gift.IsPayGift;
            PayGiftSenderHeadCheckBox.IsChecked = gift.IsPayUserIcon;
            PayGiftNameCheckBox.IsChecked = gift.IsPayName;
            PayGiftCountCheckBox.IsChecked = gift.IsPayNumber;
            PayGiftComboCheckBox.IsChecked = gift.IsPayCombo;
            PayGiftSenderNameCheckBox.IsChecked = gift.IsPayUserName;
            PayGiftSenderLevelCheckBox.IsChecked = gift.IsPayUserLevel;
            PayGiftSenderTitleCheckBox.IsChecked = gift.IsPayUserRank;
            PayGiftSenderRoomTitleCheckBox.IsChecked = gift.IsPayRoomRank;
            PayGiftSenderNobleTitleCheckBox.IsChecked = gift.IsPayRankLord;
            PayGiftPlatformVipCheckBox.IsChecked = gift.IsPayVip;
            PayGiftSendTimeCheckBox.IsChecked = gift.IsPayTime;
            // Applies the same group styling to the paid section, driven by gift.IsPayGift.
            UserControlBLL.ChangeStackPanelStyle(payGiftList, gift.IsPayGift);

            // These two checkboxes are not in either list, so the master toggles never restyle
            // them.
            GiftMergeCheckBox.IsChecked = gift.IsGiftMerge;
            GiftRuleShowPayGiftCheckBox.IsChecked = gift.IsShowPay;

            // ColorUtils.Convert must yield a Color, since that is what the SolidColorBrush
            // constructor takes. Each call makes a new brush, replacing any fill the rectangle had
            // before. Head checkboxes have no matching rectangle.
            FreeGiftNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeNameColor));
            FreeGiftCountRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeNumberColor));
            FreeGiftComboRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeComboColor));
            FreeGiftSenderNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeUserNameColor));
            FreeGiftSenderLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeUserLevelColor));
            FreeGiftSenderTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeUserRankColor));
            FreeGiftSenderRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeRoomRankColor));
            FreeGiftSenderNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeRankLordColor));
            FreeGiftPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeVipColor));
            FreeGiftSendTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeTimeColor));
            // The Individual rectangles have no matching checkbox in the lists above. They are
            // only colored from FreeIndividualColor and PayIndividualColor.
            FreeGiftIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.FreeIndividualColor));

            PayGiftNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayNameColor));
            PayGiftCountRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayNumberColor));
            PayGiftComboRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayComboColor));
            PayGiftSenderNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayUserNameColor));
            PayGiftSenderLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayUserLevelColor));
            PayGiftSenderTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayUserRankColor));
            PayGiftSenderRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayRoomRankColor));
            PayGiftSenderNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayRankLordColor));
            PayGiftPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayVipColor));
            PayGiftSendTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayTimeColor));
            PayGiftIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(gift.PayIndividualColor));

            // FreeFormat and PayFormat are shown as text through Convert.ToString, whatever type
            // they are stored as.
            FreeGiftShowStyleTextBox.Text = Convert.ToString(gift.FreeFormat);
            PayGiftShowStyleTextBox.Text = Convert.ToString(gift.PayFormat);
            // Cost is a gift value shown as text. The currency name written next comes from
            // clientProxy, not from the setting object, so it reflects the live client connection.
            PayGiftValueTextBox.Text = Convert.ToString(gift.Cost);
            // Throws if clientProxy or its DefaultCurrency is null at bind time. This line runs
            // only when currentSetting is set.
            DefaultCurrencyTextBlock.Text = clientProxy.DefaultCurrency.Name;
        }

        /// <summary>
        /// Copies JoinSetting into two groups, normal viewers and super managers, using the same
        /// checkbox, color and format pattern as the other Bind methods.
        /// </summary>
        private void BindJoin()
        {
            if (currentSetting == null)
            {
                return;
            }

            // Unlike BindGift, this builds no control lists, so there is no group restyling for
            // join options.
            var join = currentSetting.FunctSetting.JoinSetting;

            NormalJoinHeadCheckBox.IsChecked = join.IsUserIcon;
            NormalJoinRoleCheckBox.IsChecked = join.IsRole;
            NormalJoinNameCheckBox.IsChecked = join.IsUser;
            NormalJoinVehicleCheckBox.IsChecked = join.IsVehicle;
            NormalJoinActionCheckBox.IsChecked = join.IsJoinAct;
            NormalJoinLevelCheckBox.IsChecked = join.IsLevel;
            NormalJoinTitleCheckBox.IsChecked = join.IsRank;
            NormalJoinRoomTitleCheckBox.IsChecked = join.IsRoomRank;
            NormalJoinNobleTitleCheckBox.IsChecked = join.IsRankLord;
            NormalJoinPlatformVipCheckBox.IsChecked = join.IsVip;
            NormalJoinTimeCheckBox.IsChecked = join.IsJoinTime;

            // The super-manager group has only head, role, name and time options, a subset of the
            // eleven normal-join options.
            SuperMgrJoinHeadCheckBox.IsChecked = join.IsSuperUserIcon;
            SuperMgrJoinRoleCheckBox.IsChecked = join.IsSuperRole;
            SuperMgrJoinNameCheckBox.IsChecked = join.IsSuperUser;
            SuperMgrJoinTimeCheckBox.IsChecked = join.IsSuperJoinTime;

            NormalJoinRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.RoleColor));
            NormalJoinNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.UserColor));
            NormalJoinVehicleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.VehicleColor));
            NormalJoinActionRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.JoinActColor));
            NormalJoinLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.LevelColor));
            NormalJoinTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.RankColor));
            NormalJoinRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.RoomRankColor));
            NormalJoinNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.RankLordColor));
            NormalJoinPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.VipColor));
            NormalJoinTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.JoinTimeColor));
            NormalJoinIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.JoinIndividualColor));

            // Super-manager colors are stored separately from the normal ones, so the same field
            // can look different for each group.
            SuperMgrJoinRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.SuperRoleColor));
            SuperMgrJoinNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.SuperUserColor));
            SuperMgrJoinTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.SuperJoinTimeColor));
            SuperMgrJoinIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(join.SuperJoinIndividualColor));

            // NormalJoinShowStyleTextBox shows JoinFormat and SuperMgrJoinShowStyleTextBox shows
            // SuperFormat. Each group has its own display template.
            NormalJoinShowStyleTextBox.Text = Convert.ToString(join.JoinFormat);
            SuperMgrJoinShowStyleTextBox.Text = Convert.ToString(join.SuperFormat);
        }

        /// <summary>
        /// Copies FollowSetting into the follow section: nine option checkboxes, nine color
        /// swatches and one format string.
        /// </summary>
        private void BindFollow()
        {
            if (currentSetting == null)
            {
                return;
            }

            var follow = currentSetting.FunctSetting.FollowSetting;

            // The head option has a checkbox but no color rectangle, the same as in the gift, join
            // and sign-in sections.
            FollowHeadCheckBox.IsChecked = follow.IsUserIcon;
            FollowRoleCheckBox.IsChecked = follow.IsRole;
            FollowNameCheckBox.IsChecked = follow.IsUser;
            FollowLevelCheckBox.IsChecked = follow.IsLevel;
            FollowTitleCheckBox.IsChecked = follow.IsRank;
            FollowRoomTitleCheckBox.IsChecked = follow.IsRoomRank;
            FollowNobleTitleCheckBox.IsChecked = follow.IsRankLord;
            FollowPlatformVipCheckBox.IsChecked = follow.IsVip;
            FollowTimeCheckBox.IsChecked = follow.IsFollowTime;

            FollowRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.RoleColor));
            FollowNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.UserColor));
            FollowLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.LevelColor));
            FollowTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.RankColor));
            FollowRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.RoomRankColor));
            FollowNobleTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.RankLordColor));
            FollowPlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.VipColor));
            FollowTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.FollowTimeColor));
            // FollowIndividualColor fills a swatch that has no matching checkbox.
            FollowIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(follow.FollowIndividualColor));

            FollowShowStyleTextBox.Text = Convert.ToString(follow.FollowFormat);
        }

        /// <summary>
        /// Copies NoticeSetting into the three severity toggles and their colors. This section has
        /// no format text box.
        /// </summary>
        private void BindNotice()
        {
            if (currentSetting == null)
            {
                return;
            }

            var notice = currentSetting.FunctSetting.NoticeSetting;

            // IsErr and IsWarning drive the error and warning rows, which pair with
            // NoticeErrorRectangle and NoticeWarnRectangle below.
            NoticeInfoCheckBox.IsChecked = notice.IsInfo;
            NoticeErrorCheckBox.IsChecked = notice.IsErr;
            NoticeWarnCheckBox.IsChecked = notice.IsWarning;

            NoticeInfoColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(notice.InfoColor));
            NoticeErrorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(notice.ErrColor));
            NoticeWarnRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(notice.WarningColor));
        }

        /// <summary>
        /// Copies SignInSetting into the sign-in section. The control names here have no section
        /// prefix, apart from SignInHeaderCheckBox, SignInRoleCheckBox and SignInTimeCheckBox.
        /// </summary>
        private void BindSignIn()
        {
            if (currentSetting == null)
            {
                return;
            }

            var signIn = currentSetting.FunctSetting.SignInSetting;

            // SignInHeaderCheckBox is the head-icon option and, like the other head options, has
            // no color rectangle.
            SignInHeaderCheckBox.IsChecked = signIn.IsUserIcon;
            SignInRoleCheckBox.IsChecked = signIn.IsRole;
            UserNameCheckBox.IsChecked = signIn.IsUser;
            UserLevelCheckBox.IsChecked = signIn.IsLevel;
            UserContentCheckBox.IsChecked = signIn.IsContent;
            UserRoomTitleCheckBox.IsChecked = signIn.IsRoomRank;
            UserNobelTitleCheckBox.IsChecked = signIn.IsRankLord;
            PlatformVipCheckBox.IsChecked = signIn.IsVip;
            SignInTimeCheckBox.IsChecked = signIn.IsSignInTime;

            SignInRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.RoleColor));
            UserNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.UserColor));
            UserContentRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.ContentColor));
            UserLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.LevelColor));
            UserRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.RoomRankColor));
            UserNobelTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.RankLordColor));
            PlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.VipColor));
            SignInTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.SignInTimeColor));
            SignInIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(signIn.SignInIndividualColor));

            SignInShowStyleTextBox.Text = Convert.ToString(signIn.SignInFormat);
        }

        /// <summary>
        /// Shows or collapses each desktop menu according to its Is…Menu flag, runs the click
        /// handler of each menu it shows, then hides AddMenuButton if nothing is left to add.
        /// </summary>
        private void BindDesktopMenu()
        {
            if (currentSetting == null)
            {
                return;
            }

            var funct = currentSetting.FunctSetting;

            // The Visibility is set before the handler is called, so the handler sees the menu as
            // already visible.
            if (funct.NoticeSetting.IsNoticeMenu)
            {
                NoticeMenu.Visibility = Visibility.Visible;
                // NoticeMenu_OnClick is called directly with no arguments, as is each *_OnClick
                // call below, so this method triggers the same handling as a click for every
                // enabled menu.
                NoticeMenu_OnClick();
            }
            else
            {
                NoticeMenu.Visibility = Visibility.Collapsed;
            }

            if (funct.SignInSetting.IsSignInMenu)
            {
                SignInMenu.Visibility = Visibility.Visible;
                SignInMenu_OnClick();
            }
            else
            {
                SignInMenu.Visibility = Visibility.Collapsed;
            }

            // Follow needs both its saved flag and isFollowExsit. For example, IsFollowMenu true
            // with isFollowExsit false still collapses FollowMenu.
            if (funct.FollowSetting.IsFollowMenu && isFollowExsit)
            {
                FollowMenu.Visibility = Visibility.Visible;
                FollowMenu_OnClick();
            }
            else
            {
                FollowMenu.Visibility = Visibility.Collapsed;
            }

            // Join uses the same two-condition rule, with isJoinExsit.
            if (funct.JoinSetting.IsJoinMenu && isJoinExsit)
            {
                JoinMenu.Visibility = Visibility.Visible;
                JoinMenu_OnClick();
            }
            else
            {
                JoinMenu.Visibility = Visibility.Collapsed;
            }

            if (funct.GiftSetting.IsGiftMenu)
            {
                GiftMenu.Visibility = Visibility.Visible;
                GiftMenu_OnClick();
            }
            else
            {
                GiftMenu.Visibility = Visibility.Collapsed;
            }

            if (funct.DanmuSetting.IsDanmuMenu)
            {
                DanmuMenu.Visibility = Visibility.Visible;
                DanmuMenu_OnClick();
            }
            else
            {
                DanmuMenu.Visibility = Visibility.Collapsed;
            }

            if (funct.InfoSetting.IsInfoMenu)
            {
                InfoMenu.Visibility = Visibility.Visible;
                InfoMenu_OnClick();
            }
            else
            {
                InfoMenu.Visibility = Visibility.Collapsed;
            }

            // Read after all seven assignments above, so it reflects the final state. All five
            // menus here must be Visible; a single collapsed one makes commonVisible false.
            bool commonVisible = InfoMenu.Visibility == Visibility.Visible
                && DanmuMenu.Visibility == Visibility.Visible
                && GiftMenu.Visibility == Visibility.Visible
                && NoticeMenu.Visibility == Visibility.Visible
                && SignInMenu.Visibility == Visibility.Visible;
            // A feature that does not exist counts as ready. For example, isFollowExsit false
            // gives followReady true, whatever FollowMenu shows.
            bool followReady = !isFollowExsit || FollowMenu.Visibility == Visibility.Visible;
            bool joinReady = !isJoinExsit || JoinMenu.Visibility == Visibility.Visible;

            // This only ever collapses AddMenuButton and never makes it visible. For example, if
            // GiftMenu is collapsed, the button keeps whatever visibility it had before. With all
            // five common menus shown, isFollowExsit false and join existing and shown, the button
            // is collapsed.
            if (commonVisible && followReady && joinReady)
            {
                AddMenuButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
