/*
 * Handles clicks on the danmu display and filter checkboxes and on the four per-role font buttons
 * of an OBS tab. Each click is matched by sender reference and copied into
 * currentSetting.FunctSetting.DanmuSetting. The change is then persisted with SaveSetting and, for
 * display and font options, announced with AppBLL.SendUpdateModelJson using a key, the tab's
 * tabItemGuid and Type.update. Both handlers share currentSetting and ignore clicks until it is
 * non-null. Some rule checkboxes also show or hide related controls, and the role-filter box sets
 * its four per-role boxes.
 */
using DanmuPro.BLL;
using static DanmuPro.Model.ObsJsonModel;
using static DanmuPro.Model.ObsSettingModel;
using ItemObsListSetting = DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Media;
using CalabashTools;
using Encrypt = CalabashTools.Encrypt;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Drawing.FontStyle;
using FontStyles = System.Windows.FontStyles;
using UserControl = System.Windows.Controls.UserControl;
using Type = DanmuPro.Model.ObsJsonModel.Type;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    public partial class OBSTabItem : UserControl
    {
        /// <summary>
        /// One handler serves every danmu checkbox, so it picks the branch by comparing sender with
        /// each named checkbox. A sender that matches none of them falls through and changes
        /// nothing. Each branch reads IsChecked.Value, which needs IsChecked to be true or false,
        /// not null. This means the boxes are expected to be two-state.
        /// </summary>
        private void DanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Without a loaded setting there is no model to write into, so the click is dropped
            // before any branch touches currentSetting.
            if (currentSetting == null)
            {
                return;
            }
            // Every display branch below follows the same order: update the model flag, call
            // SaveSetting, then send an update keyed by a string. The key is the role prefix plus
            // the field name plus ".show", passed through Encrypt.TEXT.
            if (sender == AudienceDanmuCheckBox)//显示粉丝弹幕
            {
                // The value is kept in a local because it is used twice, for the model flag and
                // for the panel style.
                bool checkboxIsChecked = AudienceDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAudience = checkboxIsChecked;
                // The group-level boxes (audience, room manager, host, super manager) also restyle
                // their list panel through UserControlBLL.ChangeStackPanelStyle. The per-field
                // boxes leave the panel alone.
                UserControlBLL.ChangeStackPanelStyle(audiDanmuList, checkboxIsChecked);
                SaveSetting();
                // The message carries only the key, the tab's guid and Type.update, not the new
                // value itself.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("show_fans"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceHeadCheckBox)//显示头像
            {
                // Example: ticking AudienceHeadCheckBox sets IsAudiIcon to true, saves, and sends
                // the key "dm_fans.icon.show" for this tab.
                currentSetting.FunctSetting.DanmuSetting.IsAudiIcon = AudienceHeadCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.icon.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceRoleCheckBox)//显示角色
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRole = AudienceRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.role.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceNameCheckBox)//显示昵称
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiName = AudienceNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.user_name.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceDanmuContentCheckBox)//显示弹幕内容
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiContent = AudienceDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.content.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceLevelCheckBox)//显示等级
            {
                // Example: clearing AudienceLevelCheckBox stores IsAudiLevel = false and sends
                // "dm_fans.level.show". The key does not change with the checked state.
                currentSetting.FunctSetting.DanmuSetting.IsAudiLevel = AudienceLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.level.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceRoomTitleCheckBox)//显示房管等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom = AudienceRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.rankroom.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceNobleTitleCheckBox)//显示贵族等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord = AudienceNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.ranklord.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudiencePlatformVipCheckBox)//显示VIP类型
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiVIP = AudiencePlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.vip.show"), tabItemGuid, Type.update);
            }
            else if (sender == AudienceDanmuTimeCheckBox)//显示时间
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiTime = AudienceDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.time.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrDanmuCheckBox)//显示房管弹幕
            {
                // The room-manager group mirrors the audience group. It uses the ShowManager and
                // IsManager* flags, the managerDanmuList panel and keys with the "dm_rm" prefix.
                bool checkboxIsChecked = RoomMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowManager = checkboxIsChecked;
                UserControlBLL.ChangeStackPanelStyle(managerDanmuList, checkboxIsChecked);
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("show_rm"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrHeadCheckBox)//显示头像
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerIcon = RoomMgrHeadCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.icon.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrRoleCheckBox)//显示角色
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRole = RoomMgrRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.role.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrNameCheckBox)//显示昵称
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerName = RoomMgrNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.user_name.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrDanmuContentCheckBox)//显示弹幕内容
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerContent = RoomMgrDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.content.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrLevelCheckBox)//显示等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerLevel = RoomMgrLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.level.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrRoomTitleCheckBox)//显示房管等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom = RoomMgrRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.rankroom.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrNobleTitleCheckBox)//显示贵族等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord = RoomMgrNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.ranklord.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrPlatformVipCheckBox)//显示VIP类型
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerVIP = RoomMgrPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.vip.show"), tabItemGuid, Type.update);
            }
            else if (sender == RoomMgrDanmuTimeCheckBox)//显示时间
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerTime = RoomMgrDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.time.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostDanmuCheckBox)//显示主播弹幕
            {
                // The host group uses the ShowAnchor and IsAnchor* flags, the anchorDanmuList
                // panel and keys with the "dm_anchor" prefix.
                bool checkboxIsChecked = HostDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowAnchor = checkboxIsChecked;
                UserControlBLL.ChangeStackPanelStyle(anchorDanmuList, checkboxIsChecked);
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("show_anchor"), tabItemGuid, Type.update);
            }
            else if (sender == HostHeadCheckBox)//显示头像
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon = HostHeadCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.icon.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostRoleCheckBox)//显示角色
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRole = HostRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.role.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostNameCheckBox)//显示昵称
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorName = HostNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.user_name.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostDanmuContentCheckBox)//显示弹幕内容
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorContent = HostDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.content.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostLevelCheckBox)//显示等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel = HostLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.level.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostRoomTitleCheckBox)//显示房管等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom = HostRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.rankroom.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostNobleTitleCheckBox)//显示贵族等级
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord = HostNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.ranklord.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostPlatformVipCheckBox)//显示VIP类型
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP = HostPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.vip.show"), tabItemGuid, Type.update);
            }
            else if (sender == HostDanmuTimeCheckBox)//显示时间
            {
                currentSetting.FunctSetting.DanmuSetting.IsAnchorTime = HostDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.time.show"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrDanmuCheckBox)//显示超管弹幕
            {
                // The super-manager group uses the ShowSuper and IsSuper* flags, the
                // superDanmuList panel and keys with the "dm_super" prefix.
                bool checkboxIsChecked = SuperMgrDanmuCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.ShowSuper = checkboxIsChecked;
                UserControlBLL.ChangeStackPanelStyle(superDanmuList, checkboxIsChecked);
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("show_super"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrHeadCheckBox)//显示头像
            {
                // Unlike the other three groups, the super group has branches only for icon, role,
                // name, content and time. There are no level, room-title, noble or VIP toggles
                // here.
                currentSetting.FunctSetting.DanmuSetting.IsSuperIcon = SuperMgrHeadCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.icon.show"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrRoleCheckBox)//显示角色
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperRole = SuperMgrRoleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.role.show"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrNameCheckBox)//显示昵称
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperName = SuperMgrNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.user_name.show"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrDanmuContentCheckBox)//显示弹幕内容
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperContent = SuperMgrDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.content.show"), tabItemGuid, Type.update);
            }
            else if (sender == SuperMgrDanmuTimeCheckBox)//显示时间
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperTime = SuperMgrDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.time.show"), tabItemGuid, Type.update);
            }
            else if (sender == DanmuRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                // The rule checkboxes from here on only update the model and call SaveSetting.
                // None of them sends an update message.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyVip = DanmuRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleOnlyShowDanmuLengthCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsOnlyLength = DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleOnlyShowDanmuStartCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsOnlyStart = DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleRoleFilterCheckBox)
            {
                // The role filter acts as a master switch: its state is copied to the four
                // per-role filter boxes and their model flags, and the wrap panel holding them is
                // shown or collapsed with it.
                bool checkboxIsChecked = DanmuRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsRoleFilter = checkboxIsChecked;
                DanmuRuleRoleWrapPanel.Visibility =
                    checkboxIsChecked ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked in code does not raise Click, so the per-role branches further
                // down do not run for these four boxes. The lines that follow copy their new
                // states into the model directly.
                DanmuRuleHostFilterCheckBox.IsChecked = checkboxIsChecked;
                DanmuRuleRoomMgrFilterCheckBox.IsChecked = checkboxIsChecked;
                DanmuRuleSuperMgrFilterCheckBox.IsChecked = checkboxIsChecked;
                DanmuAudienceFilterCheckBox.IsChecked = checkboxIsChecked;
                // The four per-role flags end up equal to the master value. For example, unticking
                // the role filter makes IsAnchorFilter, IsManagerFilter, IsSuperFilter and
                // IsAudiFilter all false.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = DanmuRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = DanmuAudienceFilterCheckBox.IsChecked.Value;
                // One SaveSetting call here covers the master flag and all four per-role flags
                // together.
                SaveSetting();
            }
            else if (sender == DanmuRuleHostFilterCheckBox)
            {
                // A per-role box changed by the user alone updates only its own flag. The master
                // IsRoleFilter keeps its value even if all four boxes end up unticked.
                currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter = DanmuRuleHostFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsManagerFilter = DanmuRuleRoomMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsSuperFilter = DanmuRuleSuperMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiFilter = DanmuAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleMinPlatformLevelCheckBox)
            {
                // The minimum-level option stores its flag and shows the level input panel only
                // while it is ticked. Unticking collapses the panel but leaves whatever level was
                // entered.
                bool checkboxIsChecked = DanmuRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsMinLevel = DanmuRuleMinPlatformLevelCheckBox.IsChecked.Value;
                DanmuRuleMinPlatformLevelWrapPanel.Visibility =
                    checkboxIsChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
            else if (sender == DanmuRuleFilterWordsCheckBox)
            {
                // The word filter shows or hides three controls together: the import button, the
                // export button and the words text box.
                bool checkboxIsChecked = DanmuRuleFilterWordsCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsWordFilter = DanmuRuleFilterWordsCheckBox.IsChecked.Value;
                FilterWordsImportButton.Visibility =
                    checkboxIsChecked ? Visibility.Visible : Visibility.Collapsed;
                FilterWordsExportButton.Visibility =
                    checkboxIsChecked ? Visibility.Visible : Visibility.Collapsed;
                DanmuRuleFilterWordsTextBox.Visibility =
                    checkboxIsChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }

        /// <summary>
        /// Handles the four per-role font buttons. For the clicked role, the stored font is passed
        /// to GetWpfFont and the result replaces it. The result is also kept in the shared field
        /// font, then saved and announced like the display options.
        /// </summary>
        private void DanmuFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // As in the checkbox handler, nothing happens until a setting has been loaded.
            if (currentSetting == null)
            {
                return;
            }

            // The try covers GetWpfFont, SaveSetting and the update call. If GetWpfFont throws,
            // the stored font is not replaced and nothing is saved or sent.
            try
            {
                if (sender == AudienceDanmuFontStyleSetButton)//设置粉丝弹幕的字体样式
                {
                    // GetWpfFont receives the current font, so whatever it returns is based on
                    // that stored value, and the assignment below overwrites it.
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont = font;
                    SaveSetting();
                    // The font keys use the role prefix plus "fontSplitForWSfamily" rather than a
                    // ".show" suffix.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.fontSplitForWSfamily"), tabItemGuid, Type.update);
                }
                else if (sender == HostDanmuFontStyleSetButton)//设置主播弹幕的字体样式
                {
                    // The host button maps to AnchorDanmuFont and the "dm_anchor" prefix, matching
                    // the host display checkboxes.
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.AnchorDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.AnchorDanmuFont = font;
                    SaveSetting();
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.fontSplitForWSfamily"), tabItemGuid, Type.update);
                }
                else if (sender == SuperMgrFontStyleSetButton)//设置超管弹幕的字体样式
                {
                    // The super-manager button maps to SuperDanmuFont and the "dm_super" prefix.
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.SuperDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.SuperDanmuFont = font;
                    SaveSetting();
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.fontSplitForWSfamily"), tabItemGuid, Type.update);
                }
                else if (sender == RoomMgrDanmuFontStyleSetButton)//设置房管弹幕的字体样式
                {
                    // The room-manager button maps to ManagerDanmuFont and the "dm_rm" prefix. A
                    // sender other than the four buttons leaves every font unchanged.
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.ManagerDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.ManagerDanmuFont = font;
                    SaveSetting();
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.fontSplitForWSfamily"), tabItemGuid, Type.update);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, as an error. The click then ends quietly,
                // so the user sees no prompt and the setting stays as it was before the failing
                // step.
                Log.Write(ex.Message, Log.LogType.error);
            }
        }
    }
}
