/*
 * Handlers for the full-screen tab's danmu and gift settings panels that write each control's
 * state into the shared currentSetting object and persist it at once. A handler compares sender
 * against named controls to find the one that fired. It copies that control's checked state, text,
 * number or chosen colour into the matching field of currentSetting.FunctSetting.DanmuSetting or
 * GiftSetting, then calls SaveSetting. Master show switches also restyle their item list through
 * UserControlBLL.ChangeStackPanelStyle, rule switches show or hide their detail panels, and colour
 * buttons repaint a preview rectangle. Most handlers return at once while currentSetting is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DanmuPro.BLL;
using DanmuPro.Model.Settings;
using CalabashTools;
using DanmuPro.Model;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    public partial class FullScreenTabItem : UserControl
    {
        /// <summary>
        /// 弹幕显示复选框选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive before a setting object is attached are ignored. The checkbox
            // still shows its new state, but nothing is stored or saved.
            if (currentSetting == null) return;
            //观众弹幕设置
            if (sender == this.AudienceDanmuCheckBox)
            {
                // Master switch for audience danmu. The value is stored and also passed to
                // ChangeStackPanelStyle for the audience item list, so the list's look follows the
                // stored flag.
                bool tempIsShowAudi = this.AudienceDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAudience = tempIsShowAudi;
                UserControlBLL.ChangeStackPanelStyle(audiDanmuList, tempIsShowAudi);
                // Each branch saves right after its own assignment, so one click writes the whole
                // setting once. The later if-chains are tested too, but a sender matches at most
                // one branch when the named controls are distinct objects, so a click never saves
                // twice.
                this.SaveSetting();
            }
            else if (sender == this.AudienceHeadCheckBox)
            {
                // Sub-options are stored whatever the ShowAudience master switch holds. Unticking
                // the master keeps these per-field choices for when it is turned back on.
                currentSetting.FunctSetting.DanmuSetting.IsAudiIcon = this.AudienceHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRole = this.AudienceRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiName = this.AudienceNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiContent = this.AudienceDanmuContentCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiLevel = this.AudienceLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom = this.AudienceRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord = this.AudienceNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudiencePlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiVIP = this.AudiencePlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.AudienceDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiTime = this.AudienceDanmuTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            //房管弹幕设置
            if (sender == this.RoomMgrDanmuCheckBox)
            {
                // A new if-chain starts here rather than continuing the audience else-if chain. An
                // audience sender reaches this point too, but it matches nothing, so only
                // comparisons are spent.
                bool tempIsShow = this.RoomMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowManager = tempIsShow;
                // Same pattern as the audience master: the flag and the style of the manager item
                // list are set from one value, so they cannot disagree after a click.
                UserControlBLL.ChangeStackPanelStyle(managerDanmuList, tempIsShow);
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerIcon = this.RoomMgrHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRole = this.RoomMgrRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerName = this.RoomMgrNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerContent = this.RoomMgrDanmuContentCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerLevel = this.RoomMgrLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom = this.RoomMgrRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord = this.RoomMgrNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerVIP = this.RoomMgrPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.RoomMgrDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerTime = this.RoomMgrDanmuTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            //主播弹幕设置
            if (sender == this.HostDanmuCheckBox)
            {
                // The host master switch stores ShowAnchor and restyles the anchor item list. Host
                // sub-options mirror the audience and manager sets field for field.
                bool tempIsShowHost = this.HostDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAnchor = tempIsShowHost;
                UserControlBLL.ChangeStackPanelStyle(anchorDanmuList, tempIsShowHost);
                this.SaveSetting();
            }
            else if (sender == this.HostHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon = this.HostHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRole = this.HostRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorName = this.HostNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorContent = this.HostDanmuContentCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel = this.HostLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom = this.HostRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord = this.HostNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP = this.HostPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.HostDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorTime = this.HostDanmuTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            //超管弹幕设置
            if (sender == this.SuperMgrDanmuCheckBox)
            {
                // Super-manager danmu has fewer sub-options than the other roles: only icon, role,
                // name, content and time are stored. No level, room title, noble title or VIP flag
                // is kept for it.
                bool tempIsShow = this.SuperMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowSuper = tempIsShow;
                UserControlBLL.ChangeStackPanelStyle(superDanmuList, tempIsShow);
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperIcon = this.SuperMgrHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperRole = this.SuperMgrRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperName = this.SuperMgrNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperContent = this.SuperMgrDanmuContentCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperTime = this.SuperMgrDanmuTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                // The danmu rule boxes continue the super-manager else-if chain, so they are
                // reached only when no super-manager box matched.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyVip = this.DanmuRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleOnlyShowDanmuLengthCheckBox)
            {
                // Only the on/off flag is stored here. The length itself comes from
                // DanmuLengthTextBox in DanmuTextBox_TextChanged, so toggling this box keeps the
                // last entered length.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyLength = this.DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleOnlyShowDanmuStartCheckBox)
            {
                // Pairs with LimitStart, which DanmuTextBox_TextChanged fills from
                // DanmuStartTextBox. Turning the rule off leaves the stored prefix in place.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyStart = this.DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleRoleFilterCheckBox)
            {
                // The role-filter master both shows the per-role panel and forces all four
                // per-role boxes to its own value. For example, ticking it makes the panel
                // visible, checks host, room manager, super manager and audience, and sets all
                // four filter flags to true in a single save. Unticking clears all four, so
                // individual per-role choices made earlier are lost.
                bool tempIsRoleFilter = this.DanmuRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsRoleFilter = tempIsRoleFilter;
                this.DanmuRuleRoleWrapPanel.Visibility = tempIsRoleFilter ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked from code raises Checked and Unchecked but not Click. The
                // per-role branches of this handler therefore do not run for these four boxes.
                this.DanmuRuleHostFilterCheckBox.IsChecked = tempIsRoleFilter;
                this.DanmuRuleRoomMgrFilterCheckBox.IsChecked = tempIsRoleFilter;
                this.DanmuRuleSuperMgrFilterCheckBox.IsChecked = tempIsRoleFilter;
                this.DanmuAudienceFilterCheckBox.IsChecked = tempIsRoleFilter;
                // Because those per-role branches are skipped, the four flags are copied here from
                // the boxes just set. Without these lines the stored flags would lag behind the
                // visible boxes until each was clicked by hand.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = this.DanmuRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = this.DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = this.DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = this.DanmuAudienceFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleHostFilterCheckBox)
            {
                // Per-role boxes change only their own flag. IsRoleFilter and the panel's
                // visibility stay as they are.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = this.DanmuRuleHostFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = this.DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = this.DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.DanmuAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = this.DanmuAudienceFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            //弹幕规则 平台等级过滤
            else if (sender == this.DanmuRuleMinPlatformLevelCheckBox)
            {
                // Only the switch and the visibility of the minimum-level panel are handled here.
                // No level value is read or written by this branch.
                bool tempIsMinLevel = DanmuRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsMinLevel = tempIsMinLevel;
                this.DanmuRuleMinPlatformLevelWrapPanel.Visibility = tempIsMinLevel ? Visibility.Visible : Visibility.Collapsed;
                this.SaveSetting();
            }

            //弹幕规则过滤词
            else if (sender == this.DanmuRuleFilterWordsCheckBox)
            {
                // The import button, the export button and the word list box are shown or hidden
                // together. Hiding them does not clear Words, so switching the filter back on
                // restores the previous list.
                bool tempIsWordFilter = DanmuRuleFilterWordsCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsWordFilter = tempIsWordFilter;
                this.FilterWordsImportButton.Visibility = tempIsWordFilter ? Visibility.Visible : Visibility.Collapsed;
                this.FilterWordsExportButton.Visibility = tempIsWordFilter ? Visibility.Visible : Visibility.Collapsed;
                DanmuRuleFilterWordsTextBox.Visibility = tempIsWordFilter ? Visibility.Visible : Visibility.Collapsed;
                this.SaveSetting();
            }
        }

        /// <summary>
        /// 字体样式设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DanmuFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            var tempSender = currentSetting;
        }


        /// <summary>
        /// 字体颜色选择器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DanmuColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null) return;
            try
            {
                //观众弹幕
                if (sender == this.AudienceFontColorSelectButton)
                {
                    // GetWpfColor is given the currently stored colour string, and its result is
                    // written back unconditionally. That result is then both saved and converted
                    // for the preview.
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiDanmuColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiDanmuColor = tempColor;
                    // The save comes before conversion. If ColorUtils.Convert or FillRectangle
                    // throws, the new colour string is already stored, but the preview rectangle
                    // keeps its old fill and only a log entry is written.
                    this.SaveSetting();
                    var color = ColorUtils.Convert(tempColor);
                    FillRectangle(AudienceFontRectangle, color);
                }
                //主播弹幕
                else if (sender == this.HostFontColorSelectButton)
                {
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorDanmuColor);
                    currentSetting.FunctSetting.DanmuSetting.AnchorDanmuColor = tempColor;
                    this.SaveSetting();
                    var color = ColorUtils.Convert(tempColor);
                    FillRectangle(HostFontRectangle, color);

                }
                //超管弹幕
                else if (sender == this.SuperMgrFontColorSelectButton)
                {
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperDanmuColor);
                    currentSetting.FunctSetting.DanmuSetting.SuperDanmuColor = tempColor;
                    this.SaveSetting();
                    var color = ColorUtils.Convert(tempColor);
                    FillRectangle(SuperMgrFontRectangle, color);
                }
                //房管弹幕
                else if (sender == this.RoomMgrFontColorSelectButton)
                {
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerDanmuColor);
                    currentSetting.FunctSetting.DanmuSetting.ManagerDanmuColor = tempColor;
                    this.SaveSetting();
                    var color = ColorUtils.Convert(tempColor);
                    FillRectangle(RoomMgrFontRectangle, color);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The stack trace is not kept, and the user
                // is shown nothing.
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 弹幕显示样式
        /// 弹幕长度限制
        /// 弹幕开头过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged also fires when code assigns Text, not only on typing. The null guard
            // keeps such changes from being written before a setting is attached.
            if (currentSetting == null) return;

            //观众弹幕
            if (sender == this.AudienceDanmuShowStyleTextBox)
            {
                // The stored format is trimmed while the box keeps what was typed. For example, "
                // ABC " is saved as "ABC". Every keystroke triggers a save.
                string audiFormat = this.AudienceDanmuShowStyleTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.AudiFormat = audiFormat;
                this.SaveSetting();
            }
            //房管弹幕
            else if (sender == this.RoomMgrDanmuShowStyleTextBlock)
            {
                // The manager format is stored the same way as the audience one: trimmed text,
                // saved on each change.
                string managerFormat = this.RoomMgrDanmuShowStyleTextBlock.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.ManagerFormat = managerFormat;
                this.SaveSetting();
            }
            //主播弹幕
            else if (sender == this.HostDanmuShowStyleTextBox)
            {
                string anchorFormat = this.HostDanmuShowStyleTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.AnchorFormat = anchorFormat;
                this.SaveSetting();
            }
            //超管弹幕
            else if (sender == this.SuperMgrDanmuShowStyleTextBox)
            {
                string superFormat = this.SuperMgrDanmuShowStyleTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.SuperFormat = superFormat;
                this.SaveSetting();
            }

            else if (sender == this.DanmuLengthTextBox)
            {
                // The length is taken from the box's Number property rather than parsed from Text.
                // It is stored without range checks and saved on each change.
                int limitLength = this.DanmuLengthTextBox.Number;
                currentSetting.FunctSetting.DanmuSetting.LimitLength = limitLength;
                this.SaveSetting();
            }
            else if (sender == this.DanmuStartTextBox)
            {
                // The prefix is trimmed before storing. A prefix typed as " x " is kept as "x", so
                // leading or trailing spaces can never be part of it.
                string limitStart = this.DanmuStartTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.LimitStart = limitStart;
                this.SaveSetting();
            }

            //弹幕规则过滤词
            else if (sender == this.DanmuRuleFilterWordsTextBox)
            {
                // The whole filter list is stored as one trimmed string. Each character typed
                // rewrites and saves it; splitting into single words happens outside this handler.
                string words = this.DanmuRuleFilterWordsTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.DanmuSetting.Words = words;
                this.SaveSetting();
            }
        }

        /// <summary>
        /// 礼物显示复选框选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Same guard as the danmu handlers: clicks before a setting is attached change only
            // the checkbox.
            if (currentSetting == null) return;

            // Master switch for free gifts. The flag is stored and the free gift item list is
            // restyled with the same value.
            if (sender == this.FullFreeGiftCheckBox)
            {
                bool isFreeGift = FullFreeGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeGift = isFreeGift;
                UserControlBLL.ChangeStackPanelStyle(freeGiftList, isFreeGift);
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeName = this.FreeGiftNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftCountCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeNumber = this.FreeGiftCountCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftComboCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeCombo = this.FreeGiftComboCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserName = this.FreeGiftSenderNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderLevelCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel = this.FreeGiftSenderLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserRank = this.FreeGiftSenderTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank = this.FreeGiftSenderRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeRankLord = this.FreeGiftSenderNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeVip = this.FreeGiftPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSendTimeCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeTime = this.FreeGiftSendTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            // The paid gift checks form their own if-chain. A free gift sender falls through these
            // comparisons without matching.
            if (sender == this.FullPayGiftCheckBox)
            {
                bool isPayGift = FullPayGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayGift = isPayGift;
                UserControlBLL.ChangeStackPanelStyle(payGiftList, isPayGift);
                this.SaveSetting();
            }
            else if (sender == this.PayGiftNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayName = this.PayGiftNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftCountCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayNumber = this.PayGiftCountCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftComboCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayCombo = this.PayGiftComboCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserName = this.PayGiftSenderNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderLevelCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserLevel = this.PayGiftSenderLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserRank = this.PayGiftSenderTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayRoomRank = this.PayGiftSenderRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayRankLord = this.PayGiftSenderNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayVip = this.PayGiftPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSendTimeCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayTime = this.PayGiftSendTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }

            // The gift rule checks start a third chain. The role-filter, per-role and
            // minimum-level branches below all continue it.
            if (sender == this.GiftRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsOnlyVip = this.GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleShowFreeGiftCheckBox)
            {
                // IsShowFree and IsShowPay are rule flags, separate from the IsFreeGift and
                // IsPayGift master switches above. Each is stored on its own, and neither click
                // changes the other.
                currentSetting.FunctSetting.GiftSetting.IsShowFree = this.GiftRuleShowFreeGiftCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleShowPayGiftCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsShowPay = this.GiftRuleShowPayGiftCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleRoleFilterCheckBox)
            {
                // This mirrors the danmu role filter. Ticking shows GiftRuleRoleWrapPanel and sets
                // all four per-role gift boxes and flags to true. Unticking collapses the panel
                // and clears all four, all in one save.
                bool isGiftRoleFilter = this.GiftRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsRoleFilter = isGiftRoleFilter;
                this.GiftRuleRoleWrapPanel.Visibility = isGiftRoleFilter ? Visibility.Visible : Visibility.Collapsed;
                this.GiftRuleHostFilterCheckBox.IsChecked = isGiftRoleFilter;
                this.GiftRuleRoomMgrFilterCheckBox.IsChecked = isGiftRoleFilter;
                this.GiftRuleSuperMgrFilterCheckBox.IsChecked = isGiftRoleFilter;
                this.GiftRuleAudienceFilterCheckBox.IsChecked = isGiftRoleFilter;
                // Programmatic IsChecked changes do not raise Click. These four lines are the only
                // place the per-role gift flags follow the master switch.
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = this.GiftRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = this.GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = this.GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = this.GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleHostFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = this.GiftRuleHostFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = this.GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = this.GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.GiftRuleAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = this.GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            //弹幕礼物规则 平台等级过滤
            else if (sender == this.GiftRuleMinPlatformLevelCheckBox)
            {
                // Only the switch and the visibility of the gift minimum-level panel are handled
                // here. No level value is set by this branch.
                bool tempIsMinLevel = this.GiftRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsMinLevel = tempIsMinLevel;
                this.GiftRuleMinPlatformLevelWrapPanel.Visibility = tempIsMinLevel ? Visibility.Visible : Visibility.Collapsed;
                this.SaveSetting();
            }

            // Gift merging is tested in its own if-statement after every chain, and is stored and
            // saved like the others.
            if (sender == this.GiftMergeCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsGiftMerge = this.GiftMergeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
        }

        /// <summary>
        /// 字体样式设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Neither branch changes a field; both just call SaveSetting. A click therefore
            // persists currentSetting exactly as it stands.
            if (currentSetting == null) return;
            try
            {
                if (sender == this.FreeGiftFontStyleSetButton)
                {
                    SaveSetting();
                }
                else if (sender == this.PayGiftFontStyleSetButton)
                {
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                // As in the danmu colour handler, only the message is logged and the click ends
                // quietly.
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 字体颜色选择器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null) return;
            try
            {
                //礼物弹幕
                if (sender == this.FreeGiftFontColorSelectButton)
                {
                    // Same order as for danmu colours: the picked value is stored and saved before
                    // it is converted and painted. A failed conversion therefore leaves a saved
                    // colour with a stale preview.
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeColor);
                    currentSetting.FunctSetting.GiftSetting.FreeColor = tempColor;
                    this.SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(tempColor);
                    FillRectangle(FreeGiftFontRectangle, color);
                }
                else if (sender == this.PayGiftFontColorSelectButton)
                {
                    string tempColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayColor);
                    currentSetting.FunctSetting.GiftSetting.PayColor = tempColor;
                    this.SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(tempColor);
                    FillRectangle(PayGiftFontRectangle, color);

                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 礼物显示样式
        /// 礼物费用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This guard also covers TextChanged events raised while code fills the boxes.
            if (currentSetting == null) return;

            if (sender == this.FreeGiftShowStyleTextBox)
            {
                // The free gift format is trimmed and saved on each change, as the danmu formats
                // are.
                string freeFormat = this.FreeGiftShowStyleTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.GiftSetting.FreeFormat = freeFormat;
                this.SaveSetting();
            }

            else if (sender == this.PayGiftValueTextBox)
            {
                // Empty or all-space text skips the write. Clearing the box therefore keeps the
                // previous Cost instead of storing the box's Number for blank input. For example,
                // with Cost 10, erasing the text leaves 10 saved.
                if (!string.IsNullOrEmpty(this.PayGiftValueTextBox.Text.ToString().Trim()))
                {
                    // Number is stored as a double in Cost, so fractional amounts are kept as
                    // entered.
                    double cost = this.PayGiftValueTextBox.Number;
                    currentSetting.FunctSetting.GiftSetting.Cost = cost;
                    this.SaveSetting();
                }
            }
            else if (sender == this.PayGiftShowStyleTextBox)
            {
                // The paid gift format follows the same trim-and-save pattern as the free one.
                string payFormat = this.PayGiftShowStyleTextBox.Text.ToString().Trim();
                currentSetting.FunctSetting.GiftSetting.PayFormat = payFormat;
                this.SaveSetting();
            }
        }
    }
}
