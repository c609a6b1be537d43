/*
 * Handles the follow, notice and sign-in controls of one OBS settings tab, copying each change
 * into the matching section of currentSetting.FunctSetting. Every handler first returns when
 * currentSetting is null. It then tells apart the controls that share it by comparing sender by
 * reference, and ignores any other sender. After writing a value it calls SaveSetting, and for
 * options that change what is displayed it then calls AppBLL.SendUpdateModelJson with a key passed
 * through Encrypt.TEXT, the tab's tabItemGuid and the update type. Font and color handlers run
 * inside try blocks that log the exception message; the checkbox and text handlers have no such
 * guard.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CalabashTools;
using DanmuPro.BLL;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    public partial class OBSTabItem : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// Shared Click handler for every checkbox in the follow section. Display toggles save and
        /// then send an update keyed by the field they change, while the VIP-only, role-filter,
        /// per-role and level-limit rules save without sending any update. Each branch reads
        /// IsChecked.Value, so it relies on the box holding true or false rather than null.
        /// </summary>
        private void FollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // With no current setting the click is dropped: the box keeps its new check state, but
            // nothing is written, saved or sent.
            if (currentSetting == null)
                return;
            // Sender is compared by reference to the named checkboxes, so each box wired to this
            // handler reaches exactly one branch, and unknown senders fall through to the final
            // check.
            if (sender == FollowHeadCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsUserIcon = FollowHeadCheckBox.IsChecked.Value;
                SaveSetting();
                // The update is sent only after SaveSetting has run, so the stored setting already
                // holds the new flag when the message goes out; the key names the single field
                // that changed.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.icon.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowRoleCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsRole = FollowRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.role.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowNameCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsUser = FollowNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.user_name.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowLevelCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsLevel = FollowLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.level.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowTitleCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsRank = FollowTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.rank.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsRoomRank = FollowRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.rankroom.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsRankLord = FollowNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.ranklord.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsVip = FollowPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.vip.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowTimeCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsFollowTime = FollowTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.time.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == FollowRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                // Only the stored flag changes here; no update message is sent for this rule.
                currentSetting.FunctSetting.FollowSetting.IsOnlyVip = FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == FollowRuleRoleFilterCheckBox)
            {
                // Turning the role filter on shows the four per-role boxes and checks them all;
                // turning it off hides and unchecks them. For example, clicking it to true leaves
                // the host, room manager, super manager and audience filters all visible and all
                // true.
                bool bFilter = FollowRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.FollowSetting.IsRoleFilter = bFilter;
                FollowRuleHostFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleHostFilterCheckBox.IsChecked = new bool?(bFilter);
                FollowRuleRoomMgrFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleRoomMgrFilterCheckBox.IsChecked = new bool?(bFilter);
                FollowRuleSuperMgrFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleSuperMgrFilterCheckBox.IsChecked = new bool?(bFilter);
                FollowRuleAudienceFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleAudienceFilterCheckBox.IsChecked = new bool?(bFilter);
                // Setting IsChecked from code does not raise the WPF Click event, so the four
                // per-role branches below never run for this change. Their flags are copied here
                // from the boxes instead, which keeps the stored filters equal to the boxes just
                // set.
                currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = FollowRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.FollowSetting.IsManagerFilter = FollowRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.FollowSetting.IsSuperFilter = FollowRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.FollowSetting.IsAudiFilter = FollowRuleAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == FollowRuleHostFilterCheckBox)
            {
                // Reached only by a click on a per-role box; each of these four branches updates
                // just its own flag and leaves IsRoleFilter as it is.
                currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = FollowRuleHostFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == FollowRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsManagerFilter = FollowRuleRoomMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == FollowRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsSuperFilter = FollowRuleSuperMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == FollowRuleAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsAudiFilter = FollowRuleAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else
            {
                // Any sender that is not the minimum-level box returns here with nothing changed.
                if (sender != FollowRuleMinPlatformLevelCheckBox)
                    return;
                bool bLimit = FollowRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.FollowSetting.IsLevelLimit = bLimit;
                // The minimum-level combo box is shown only while the limit is on; the combo's own
                // selected value is not touched here.
                FollowRuleMinPlatformLevelComboBox.Visibility = bLimit ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }

        /// <summary>
        /// Handles the follow section's font button. The stored ContentFont goes to GetWpfFont, and
        /// the result is kept in the font field, stored back as ContentFont, saved, and announced
        /// with a font update.
        /// </summary>
        private void FollowFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                // The guard sits inside the try, so a sender other than this button returns before
                // any font work.
                if (sender != FollowFontStyleSetButton)
                    return;
                // font is a field of the class that the notice and sign-in font handlers also
                // assign, so after this call it holds the follow font until another font button is
                // used.
                font = GetWpfFont(currentSetting.FunctSetting.FollowSetting.ContentFont);
                currentSetting.FunctSetting.FollowSetting.ContentFont = font;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.fontSplitForWSfamily"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            catch (Exception ex)
            {
                // Only the message is logged. A failure inside GetWpfFont leaves ContentFont
                // unchanged; a failure in SaveSetting leaves the new font assigned in memory, with
                // no update sent.
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Handles the follow section's color buttons. Each branch passes the stored color string
        /// to GetWpfColor and converts the result with ColorUtils.Convert. It then stores and saves
        /// the string, paints the preview rectangle with the converted color and sends a color
        /// update for that field.
        /// </summary>
        private void FollowColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                if (sender == FollowRoleColorSelectButton)
                {
                    // Converting before assigning means that a string ColorUtils.Convert rejects
                    // throws into the catch with the stored RoleColor unchanged and nothing saved,
                    // painted or sent.
                    string colorString1 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoleColor);
                    System.Windows.Media.Color color1 = ColorUtils.Convert(colorString1);
                    currentSetting.FunctSetting.FollowSetting.RoleColor = colorString1;
                    SaveSetting();
                    // The preview rectangle is filled only after saving, so it shows the color
                    // that has just been stored.
                    FillRectangle(FollowRoleRectangle, color1);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowNameColorSelectButton)
                {
                    string colorString2 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.UserColor);
                    System.Windows.Media.Color color2 = ColorUtils.Convert(colorString2);
                    currentSetting.FunctSetting.FollowSetting.UserColor = colorString2;
                    SaveSetting();
                    FillRectangle(FollowNameRectangle, color2);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowLevelColorSelectButton)
                {
                    string colorString3 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.LevelColor);
                    System.Windows.Media.Color color3 = ColorUtils.Convert(colorString3);
                    currentSetting.FunctSetting.FollowSetting.LevelColor = colorString3;
                    SaveSetting();
                    FillRectangle(FollowLevelRectangle, color3);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.level.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowTitleColorSelectButton)
                {
                    string colorString4 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankColor);
                    System.Windows.Media.Color color4 = ColorUtils.Convert(colorString4);
                    currentSetting.FunctSetting.FollowSetting.RankColor = colorString4;
                    SaveSetting();
                    FillRectangle(FollowTitleRectangle, color4);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.rank.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowRoomTitleColorSelectButton)
                {
                    string colorString5 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoomRankColor);
                    System.Windows.Media.Color color5 = ColorUtils.Convert(colorString5);
                    currentSetting.FunctSetting.FollowSetting.RoomRankColor = colorString5;
                    SaveSetting();
                    FillRectangle(FollowRoomTitleRectangle, color5);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.rankroom.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowNobleTitleColorSelectButton)
                {
                    string colorString6 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankLordColor);
                    System.Windows.Media.Color color6 = ColorUtils.Convert(colorString6);
                    currentSetting.FunctSetting.FollowSetting.RankLordColor = colorString6;
                    SaveSetting();
                    FillRectangle(FollowNobleTitleRectangle, color6);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.ranklord.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowPlatfromVipColorSelectButton)
                {
                    string colorString7 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.VipColor);
                    System.Windows.Media.Color color7 = ColorUtils.Convert(colorString7);
                    currentSetting.FunctSetting.FollowSetting.VipColor = colorString7;
                    SaveSetting();
                    FillRectangle(FollowPlatformVipRectangle, color7);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.vip.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == FollowTimeColorSelectButton)
                {
                    string colorString8 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowTimeColor);
                    System.Windows.Media.Color color8 = ColorUtils.Convert(colorString8);
                    currentSetting.FunctSetting.FollowSetting.FollowTimeColor = colorString8;
                    SaveSetting();
                    FillRectangle(FollowTimeRectangle, color8);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else
                {
                    // A sender that is none of the color buttons returns here inside the try,
                    // before any color is read.
                    if (sender != FollowIndividualColorSelectButton)
                        return;
                    // Unlike the branches above, this one stores and saves the string before
                    // converting it. If ColorUtils.Convert throws, the new FollowIndividualColor
                    // is already saved, but the rectangle is not painted and no update is sent.
                    string colorString9 = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowIndividualColor);
                    currentSetting.FunctSetting.FollowSetting.FollowIndividualColor = colorString9;
                    SaveSetting();
                    System.Windows.Media.Color color9 = ColorUtils.Convert(colorString9);
                    FillRectangle(FollowIndividualRectangle, color9);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow.follow_indi.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex)
            {
                // A failure in any branch is logged by message only, and the handler returns
                // normally.
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Runs on every text change in the follow format box, so each keystroke trims the text,
        /// refreshes the format display, saves and sends a follow_format update.
        /// </summary>
        private void FollowTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
                return;
            if (sender == FollowShowStyleTextBox)
            {
                // Text is trimmed before it is stored, so leading or trailing spaces never reach
                // FollowFormat; for example, "  abc " is stored as "abc".
                currentSetting.FunctSetting.FollowSetting.FollowFormat = FollowShowStyleTextBox.Text.ToString().Trim();
                // RefreshFollowFormatDisplay is called after the new format is assigned and before
                // it is saved.
                RefreshFollowFormatDisplay();
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("follow_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// Shared Click handler for the notice section's info, error and warning checkboxes. Each
        /// branch saves its flag and sends a show update for that notice level.
        /// </summary>
        private void NoticeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            if (sender == NoticeInfoCheckBox)
            {
                currentSetting.FunctSetting.NoticeSetting.IsInfo = NoticeInfoCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == NoticeErrorCheckBox)
            {
                currentSetting.FunctSetting.NoticeSetting.IsErr = NoticeErrorCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.err.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else
            {
                // Any sender other than the warning box returns here with nothing changed.
                if (sender != NoticeWarnCheckBox)
                    return;
                currentSetting.FunctSetting.NoticeSetting.IsWarning = NoticeWarnCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.warning.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// Handles the notice font button the same way as the follow font button. It writes the
        /// font field into NoticeSetting.ContentFont and sends a notice font update.
        /// </summary>
        private void NoticeFontStyleButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                if (sender != NoticeFontStyleButton)
                    return;
                font = GetWpfFont(currentSetting.FunctSetting.NoticeSetting.ContentFont);
                currentSetting.FunctSetting.NoticeSetting.ContentFont = font;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.fontSplitForWSfamily"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Handles the notice color buttons for info, error and warning. Each converts the string
        /// before storing it, so a string ColorUtils.Convert rejects leaves the stored color
        /// unchanged and is only logged.
        /// </summary>
        private void NoticeColorButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                if (sender == NoticeInfoColorButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.InfoColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(colorString);
                    currentSetting.FunctSetting.NoticeSetting.InfoColor = colorString;
                    SaveSetting();
                    FillRectangle(NoticeInfoColorRectangle, color);
                    // The info color uses the key notice.color, while the error and warning keys
                    // carry their level in the name.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == NoticeErrorButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.ErrColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(colorString);
                    currentSetting.FunctSetting.NoticeSetting.ErrColor = colorString;
                    SaveSetting();
                    FillRectangle(NoticeErrorRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.err.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else
                {
                    // A sender that is none of the three notice color buttons returns here without
                    // reading any color.
                    if (sender != NoticeWarnButton)
                        return;
                    string colorString = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.WarningColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(colorString);
                    currentSetting.FunctSetting.NoticeSetting.WarningColor = colorString;
                    SaveSetting();
                    FillRectangle(NoticeWarnRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("notice.warning.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Shared Click handler for every checkbox in the sign-in section, mirroring the follow
        /// handler: display toggles save and send an update, while the VIP-only, role-filter,
        /// per-role and level-limit rules only save. There is no rank toggle here, and
        /// UserContentCheckBox drives IsContent, which the follow section does not have.
        /// </summary>
        private void SignInCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // With no current setting the click is dropped, leaving the box's check state out of
            // step with nothing stored.
            if (currentSetting == null)
                return;
            if (sender == SignInHeaderCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsUserIcon = SignInHeaderCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.icon.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == SignInRoleCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsRole = SignInRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.role.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == UserNameCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsUser = UserNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.user_name.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == UserContentCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsContent = UserContentCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.content.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == UserLevelCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsLevel = UserLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.level.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == UserRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsRoomRank = UserRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.rankroom.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == UserNobelTitleCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsRankLord = UserNobelTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.ranklord.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == PlatformVipCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsVip = PlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.vip.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == SignInTimeCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsSignInTime = SignInTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.time.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == SignInOnlyVipCheckBox)
            {
                // Stored and saved only; no update message is sent.
                currentSetting.FunctSetting.SignInSetting.IsOnlyVip = SignInOnlyVipCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == SignInRoleFilterCheckBox)
            {
                // Same cascade as the follow role filter: the four per-role boxes are shown and
                // checked together, or hidden and unchecked together.
                bool bFilter = SignInRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.SignInSetting.IsRoleFilter = bFilter;
                SignInAnchorFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                SignInAnchorFilterCheckBox.IsChecked = new bool?(bFilter);
                SignInManagerFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                SignInManagerFilterCheckBox.IsChecked = new bool?(bFilter);
                SignInSuperFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                SignInSuperFilterCheckBox.IsChecked = new bool?(bFilter);
                SignInAudiFilterCheckBox.Visibility = bFilter ? Visibility.Visible : Visibility.Collapsed;
                SignInAudiFilterCheckBox.IsChecked = new bool?(bFilter);
                // Because IsChecked set from code raises no Click, the per-role branches below do
                // not run; these lines copy the boxes' values so the stored filters match them.
                currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = SignInAnchorFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.SignInSetting.IsManagerFilter = SignInManagerFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.SignInSetting.IsSuperFilter = SignInSuperFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.SignInSetting.IsAudiFilter = SignInAudiFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == SignInAnchorFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = SignInAnchorFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == SignInManagerFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsManagerFilter = SignInManagerFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == SignInSuperFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsSuperFilter = SignInSuperFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == SignInAudiFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsAudiFilter = SignInAudiFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else
            {
                // Senders other than the level-limit box return here unchanged.
                if (sender != SignInLevelLimitCheckBox)
                    return;
                bool bLimit = SignInLevelLimitCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.SignInSetting.IsLevelLimit = bLimit;
                // Here a whole wrap panel is shown or hidden, rather than the single combo box the
                // follow section toggles.
                SignInMinPlatformLevelWrapPanel.Visibility = bLimit ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }

        /// <summary>
        /// Handles the sign-in font button like the other two font buttons. It writes the font
        /// field into SignInSetting.ContentFont and sends a sign-in font update.
        /// </summary>
        private void SignInFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                if (sender != SignInFontStyleSetButton)
                    return;
                // The shared font field is overwritten here, so after this call it holds the
                // sign-in font.
                font = GetWpfFont(currentSetting.FunctSetting.SignInSetting.ContentFont);
                currentSetting.FunctSetting.SignInSetting.ContentFont = font;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.fontSplitForWSfamily"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, so the stack trace is not kept.
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }
    }
}
