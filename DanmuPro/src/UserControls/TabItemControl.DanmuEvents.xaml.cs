/*
 * Handles the danmu settings panel of this tab: checkbox clicks, font buttons and colour buttons,
 * with each group routed through one shared handler. Each handler tells its controls apart by
 * comparing the sender with named fields. All three methods first check that currentSetting is
 * loaded, then write the new value into currentSetting.FunctSetting.DanmuSetting and call
 * SaveSetting, so that setting object is the state they share. The checkbox handler also shows or
 * hides dependent controls and passes master flags to the matching list's ChangeStackPanelStyle.
 * The colour handler repaints a preview rectangle after saving, and font and colour errors are
 * caught and logged instead of reaching WPF.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using CalabashTools;
using DanmuPro.BLL;
using Fleck;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// TabItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class TabItemControl : UserControl
    {

        /// <summary>
        /// Shared Click handler for the danmu checkboxes on this tab. sender is typed object, so
        /// each == is a reference comparison against a named checkbox. The branches are independent
        /// ifs, so every test runs, but sender is one object and at most one branch matches. A
        /// checkbox wired to this handler with no branch here falls through all of them, and
        /// nothing is stored or saved.
        /// </summary>
        private void DanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            #region 总体布局

            // With no setting loaded there is nowhere to store the value. The checkbox keeps its
            // new visual state, but nothing is written or saved.
            if (currentSetting == null)
            {
                return;
            }

            // The four master boxes (audience here, then room manager, host and super manager
            // below) do more than the per-field boxes. Besides storing the Show flag, each passes
            // it to ChangeStackPanelStyle on that role's danmu list.
            if (sender == AudienceDanmuCheckBox)
            {
                // IsChecked is bool?, and .Value throws InvalidOperationException when it is null.
                // Every box handled here must therefore stay two-state, and the same holds for
                // each IsChecked.Value read below.
                bool isCheck = AudienceDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAudience = isCheck;
                audiDanmuList.ChangeStackPanelStyle(isCheck);
                // The save comes after both the flag and the list style are updated. Because only
                // one branch can match and each ends with its own SaveSetting, one click produces
                // one save.
                SaveSetting();
            }
            // Per-field audience toggles each copy one checkbox into the matching IsAudi* flag and
            // save. They do not touch the list style, so their effect lies with whatever code
            // reads these flags.
            if (sender == AudienceHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiIcon = AudienceHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRole = AudienceRoleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiName = AudienceNameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiContent = AudienceDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiLevel = AudienceLevelCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom = AudienceRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord = AudienceNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudiencePlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiVIP = AudiencePlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == AudienceDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiTime = AudienceDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            // The room manager group mirrors the audience group, using IsManager* flags,
            // ShowManager and managerDanmuList.
            if (sender == RoomMgrDanmuCheckBox)
            {
                bool isCheck = RoomMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowManager = isCheck;
                managerDanmuList.ChangeStackPanelStyle(isCheck);
                SaveSetting();
            }
            if (sender == RoomMgrHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerIcon = RoomMgrHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrRoleCheckBox)
            {
                // The local exists only for readability and behaves the same as the one-line
                // assignments around it.
                var roleCheckBoxCheck = RoomMgrRoleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsManagerRole = roleCheckBoxCheck;
                SaveSetting();
            }
            if (sender == RoomMgrNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerName = RoomMgrNameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerContent = RoomMgrDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerLevel = RoomMgrLevelCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom = RoomMgrRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord = RoomMgrNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerVIP = RoomMgrPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == RoomMgrDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerTime = RoomMgrDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            // In the host group the controls are named Host but the flags are IsAnchor* and
            // ShowAnchor and the list is anchorDanmuList, so Host controls map onto Anchor
            // settings.
            if (sender == HostDanmuCheckBox)
            {
                bool isCheck = HostDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAnchor = isCheck;
                anchorDanmuList.ChangeStackPanelStyle(isCheck);
                SaveSetting();
            }
            if (sender == HostHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon = HostHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRole = HostRoleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorName = HostNameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorContent = HostDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel = HostLevelCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom = HostRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord = HostNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP = HostPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == HostDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorTime = HostDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            // The super manager group covers only the master, head, role, name, content and time
            // boxes. This handler has no level, room title, noble title or VIP box for this role.
            if (sender == SuperMgrDanmuCheckBox)
            {
                bool isCheck = SuperMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowSuper = isCheck;
                superDanmuList.ChangeStackPanelStyle(isCheck);
                SaveSetting();
            }
            if (sender == SuperMgrHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperIcon = SuperMgrHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == SuperMgrRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperRole = SuperMgrRoleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == SuperMgrNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperName = SuperMgrNameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == SuperMgrDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperContent = SuperMgrDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            if (sender == SuperMgrDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperTime = SuperMgrDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            #endregion

            #region 弹幕规则
            //只显示自定义VIP
            if (sender == DanmuRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                // Rule flags from here on follow the same copy-and-save pattern. Only some of them
                // also toggle the visibility of their detail controls.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyVip = DanmuRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //只显示弹幕长度
            if (sender == DanmuRuleOnlyShowDanmuLengthCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsOnlyLength = DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //只显示弹幕首字符
            if (sender == DanmuRuleOnlyShowDanmuStartCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsOnlyStart = DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //角色过滤
            if (sender == DanmuRuleRoleFilterCheckBox)
            {
                // Role filter is a master switch. Turning it on or off shows or collapses the role
                // panel and forces all four role sub-filters to the same state.
                var isChecked = DanmuRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsRoleFilter = isChecked;
                DanmuRuleRoleWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked from code raises Checked and Unchecked but not Click, so these
                // four assignments do not re-enter this handler. That is why the four sub-flags
                // are copied explicitly in the lines below, before the single save.
                DanmuRuleHostFilterCheckBox.IsChecked = isChecked;
                DanmuRuleRoomMgrFilterCheckBox.IsChecked = isChecked;
                DanmuRuleSuperMgrFilterCheckBox.IsChecked = isChecked;
                DanmuAudienceFilterCheckBox.IsChecked = isChecked;
                // Each flag is read back from the box that was just set, so all four end equal to
                // isChecked. For example, unchecking the master while only Host was filtered also
                // sets IsAnchorFilter to false.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = DanmuRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = DanmuAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //主播过滤
            if (sender == DanmuRuleHostFilterCheckBox)
            {
                // Each role sub-filter changes only its own flag and leaves IsRoleFilter as it is.
                // All four can therefore be unchecked while the master stays on, and the panel
                // stays visible.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = DanmuRuleHostFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //房管过滤
            if (sender == DanmuRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //超管过滤
            if (sender == DanmuRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //观众过滤
            if (sender == DanmuAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = DanmuAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            //最低用户等级过滤
            if (sender == DanmuRuleMinPlatformLevelCheckBox)
            {
                // Besides storing IsMinLevel, this shows the level input panel only while the rule
                // is on. The level value itself is not read or saved here.
                var isChecked = DanmuRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsMinLevel = isChecked;
                DanmuRuleMinPlatformLevelWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
            //屏蔽字符
            if (sender == DanmuRuleFilterWordsCheckBox)
            {
                // The word filter shows its import and export buttons and the word text box only
                // while it is enabled. Collapsing them hides them but does not clear the text box.
                var isChecked = DanmuRuleFilterWordsCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsWordFilter = isChecked;
                FilterWordsImportButton.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                FilterWordsExportButton.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                DanmuRuleFilterWordsTextBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
                // This is the last branch in the method, so the return ends the handler just as
                // falling through would.
                return;
            }
            #endregion
        }

        /// <summary>
        /// Handles the four font buttons for audience, host, super manager and room manager. Each
        /// branch passes the role's current font to GetWpfFont, stores the result back into the
        /// same DanmuSetting property, saves, and returns at once, so later tests are skipped.
        /// </summary>
        private void DanmuFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {

            #region 弹幕样式设置

            // Without a loaded setting there is no current font to pass in, so the click does
            // nothing.
            if (currentSetting == null)
            {
                return;
            }

            // Any exception from GetWpfFont or SaveSetting is caught below, and only its message
            // is logged. If GetWpfFont throws, the stored font is not replaced and nothing is
            // saved.
            try
            {
                if (sender == AudienceDanmuFontStyleSetButton)
                {
                    // The result goes into the class field font, not a local. After the call that
                    // field holds the font most recently returned on this tab, for any other
                    // member of the partial class that reads it.
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont = font;
                    // The save follows the assignment, so the persisted setting contains the new
                    // font. Unlike the colour handler, no preview is refreshed here.
                    SaveSetting();
                    return;
                }

                // The host button stores into AnchorDanmuFont. The button order here differs from
                // the checkbox order, but only one branch can match, so the order has no effect.
                if (sender == HostDanmuFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.AnchorDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.AnchorDanmuFont = font;
                    SaveSetting();
                    return;
                }

                if (sender == SuperMgrFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.SuperDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.SuperDanmuFont = font;
                    SaveSetting();
                    return;
                }

                if (sender == RoomMgrDanmuFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.ManagerDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.ManagerDanmuFont = font;
                    SaveSetting();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is written, at Error level. The stack trace is not logged, and
                // the click otherwise ends without feedback.
                Log.Write(ex.Message, Log.LogType.Error);
            }
            #endregion
        }

        /// <summary>
        /// Handles every colour button. For the matched button the role's stored colour is passed
        /// to GetWpfColor and the returned value replaces the setting, which is then saved.
        /// ColorUtils.Convert then turns that value into what FillRectangle takes to repaint the
        /// field's preview rectangle. Branches have no return, so the remaining tests still run,
        /// though only one can match.
        /// </summary>
        private void RoleColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            #region 弹幕颜色

            // Without a loaded setting there is no stored colour to pass in, so the click does
            // nothing.
            if (currentSetting == null)
            {
                return;
            }
            try
            {
                // Audience colours are role, name, content, level, room title, noble title, VIP,
                // time and individual, each paired with its own preview rectangle.
                if (sender == AudienceRoleColorSelectButton)
                {
                    // GetWpfColor receives the stored colour, and its return value is written back
                    // unconditionally. An unchanged colour is therefore still saved again.
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRoleColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRoleColor = wpfColor;
                    SaveSetting();
                    // Conversion and repaint come after SaveSetting. If either throws, the new
                    // colour is already saved while the rectangle may still show the old one, and
                    // the catch below logs the exception.
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceRoleRectangle, convertColor);
                }

                if (sender == AudienceNameColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiNameColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiNameColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceNameRectangle, convertColor);
                }

                if (sender == AudienceDanmuContentColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiContentColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiContentColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceDanmuContentRectangle, convertColor);
                }

                if (sender == AudienceLevelColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiLevelColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiLevelColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceLevelRectangle, convertColor);
                }

                if (sender == AudienceRoomTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceRoomTitleRectangle, convertColor);
                }

                if (sender == AudienceNobleTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceNobleTitleRectangle, convertColor);
                }
                if (sender == AudiencePlatformVipColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiVIPColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiVIPColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudiencePlatformVipRectangle, convertColor);
                }
                if (sender == AudienceDanmuTimeColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiTimeColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiTimeColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceDanmuTimeRectangle, convertColor);
                }
                // The individual colour has a button and preview for all four roles, but
                // DanmuCheckBox_Click has no matching checkbox for it.
                if (sender == AudienceIndividualColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(AudienceIndividualRectangle, convertColor);
                }
                // Host buttons store into the Anchor* colour properties, matching the
                // Host-to-Anchor naming of the checkboxes.
                if (sender == HostRoleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostRoleRectangle, convertColor);
                }

                if (sender == HostNameColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorNameColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorNameColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostNameRectangle, convertColor);
                }

                if (sender == HostDanmuContentColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorContentColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorContentColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostDanmuContentRectangle, convertColor);
                }

                if (sender == HostLevelColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostLevelRectangle, convertColor);
                }

                if (sender == HostRoomTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostRoomTitleRectangle, convertColor);
                }

                if (sender == HostNobleTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostNobleTitleRectangle, convertColor);
                }
                if (sender == HostPlatformVipColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostPlatformVipRectangle, convertColor);
                }
                if (sender == HostDanmuTimeColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostDanmuTimeRectangle, convertColor);
                }
                if (sender == HostIndividualColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(HostIndividualRectangle, convertColor);
                }
                // Super manager colours cover only role, name, content, time and individual, in
                // line with the smaller set of super manager checkboxes.
                if (sender == SuperMgrRoleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperRoleColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperRoleColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(SuperMgrRoleRectangle, convertColor);
                }

                if (sender == SuperMgrNameColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperNameColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperNameColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(SuperMgrNameRectangle, convertColor);
                }

                if (sender == SuperMgrDanmuContentColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperContentColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperContentColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(SuperMgrDanmuContentRectangle, convertColor);
                }

                if (sender == SuperMgrDanmuTimeColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperTimeColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperTimeColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(SuperMgrDanmuTimeRectangle, convertColor);
                }

                if (sender == SuperMgrIndividualColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(SuperMgrIndividualRectangle, convertColor);
                }

                // Room manager buttons store into the Manager* colour properties and repaint the
                // RoomMgr preview rectangles.
                if (sender == RoomMgrRoleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrRoleRectangle, convertColor);
                }

                if (sender == RoomMgrNameColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerNameColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerNameColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrNameRectangle, convertColor);
                }

                if (sender == RoomMgrDanmuContentColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerContentColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerContentColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrDanmuContentRectangle, convertColor);
                }

                if (sender == RoomMgrLevelColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrLevelRectangle, convertColor);
                }

                if (sender == RoomMgrRoomTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrRoomTitleRectangle, convertColor);
                }

                if (sender == RoomMgrNobleTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrNobleTitleRectangle, convertColor);
                }
                if (sender == RoomMgrPlatformVipColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrPlatformVipRectangle, convertColor);
                }
                if (sender == RoomMgrDanmuTimeColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrDanmuTimeRectangle, convertColor);
                }
                if (sender == RoomMgrIndividualColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor = wpfColor;
                    SaveSetting();
                    var convertColor = ColorUtils.Convert(wpfColor);
                    FillRectangle(RoomMgrIndividualRectangle, convertColor);
                }
            }
            catch (Exception ex)
            {
                // This logs the same way as the font handler, message only at Error level. When
                // the failure came from Convert or FillRectangle, the new colour has already been
                // saved.
                Log.Write(ex.Message, Log.LogType.Error);
            }
            #endregion
        }
    }
}
