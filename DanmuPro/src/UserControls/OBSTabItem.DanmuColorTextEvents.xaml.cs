/*
 * Handles the color buttons and text fields of the danmu style section of an OBS tab. Each color
 * button handler takes the color string stored in the current tab's DanmuSetting and passes it to
 * GetWpfColor. It converts the returned string to a Color, writes it back, calls SaveSetting,
 * paints the matching preview rectangle and calls AppBLL.SendUpdateModelJson with a key and
 * tabItemGuid. The text handler copies trimmed box text or a number into the same DanmuSetting and
 * calls SaveSetting. Only the four display-format boxes also refresh a preview and send an update.
 * Both handlers read and write the shared currentSetting and do nothing while it is null.
 */
namespace DanmuPro.UserControls
{
    using CalabashTools;
    using DanmuPro.BLL;
    using DanmuPro.Controls;
    using DanmuPro.Controls.NumberTextBox;
    using static DanmuPro.Model.ObsJsonModel;
    using static DanmuPro.Model.ObsSettingModel;
    using Microsoft.Win32;
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class OBSTabItem : UserControl
    {
        /// <summary>
        /// One click handler shared by every role color button. It finds the field to change by
        /// comparing sender with each named button. The buttons come in four groups with keys
        /// prefixed dm_fans, dm_anchor, dm_super and dm_rm. For example, a click on
        /// HostNameColorSelectButton passes AnchorNameColor to GetWpfColor and stores the returned
        /// string in AnchorNameColor. It then saves, fills HostNameRectangle and sends
        /// "dm_anchor.user_name.color" through Encrypt.TEXT with tabItemGuid and Type.update.
        /// </summary>
        private void RoleColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // With no setting assigned, every field access below would dereference null, so the
            // click is ignored and nothing is saved, painted or sent.
            if (this.currentSetting == null)
            {
                return;
            }
            // Every branch runs inside this try, so an exception from GetWpfColor,
            // ColorUtils.Convert, SaveSetting, FillRectangle or the update call ends the handler
            // early. The remaining steps of that branch are skipped and the exception is only
            // logged.
            try
            {
                // Senders are compared by reference in an else-if chain, so exactly one branch
                // runs per click. A sender matching none of the buttons falls through without any
                // effect.
                if (sender == AudienceRoleColorSelectButton)
                {
                    // The current stored string is the input to GetWpfColor, and whatever it
                    // returns becomes the new stored value. Both the setting and the preview are
                    // derived from that one string.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRoleColor);
                    // In this branch the string is converted before it is stored. If Convert
                    // throws, the old value stays in the setting and SaveSetting is never reached.
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiRoleColor = str;
                    // Saving comes before the preview fill and the update message. If the fill or
                    // the send fails afterwards, the new value is still persisted.
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceRoleRectangle, color);
                    // Each branch sends its own dotted key, group prefix plus field plus ".color",
                    // so only the property tied to this button is named in the update.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceNameColorSelectButton)
                {
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiNameColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiNameColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceNameRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceDanmuContentColorSelectButton)
                {
                    // Same sequence as the role branch. Only the source field, the rectangle and
                    // the key differ.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiContentColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiContentColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceDanmuContentRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.content.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceLevelColorSelectButton)
                {
                    // Audience level color follows the convert-then-store order.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiLevelColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiLevelColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceLevelRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.level.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceRoomTitleColorSelectButton)
                {
                    // The room title button reads and writes the RankRoom field, and its key uses
                    // "rankroom".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceRoomTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.rankroom.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceNobleTitleColorSelectButton)
                {
                    // The noble title button reads and writes the RankLord field, and its key uses
                    // "ranklord".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceNobleTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.ranklord.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudiencePlatformVipColorSelectButton)
                {
                    // The platform VIP button maps to the VIP field and the ".vip.color" key.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiVIPColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiVIPColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudiencePlatformVipRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.vip.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceDanmuTimeColorSelectButton)
                {
                    // The danmu time button maps to the Time field and the ".time.color" key.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiTimeColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiTimeColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.AudienceDanmuTimeRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == AudienceIndividualColorSelectButton)
                {
                    // Here the value is stored and saved before conversion. If Convert throws, the
                    // new string is already persisted but the rectangle keeps its old fill and no
                    // update is sent.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.AudienceIndividualRectangle, color);
                    // This key string is passed exactly as written. It is not built from the same
                    // pattern as the other keys in this group.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_fans.fans_indi.color.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostRoleColorSelectButton)
                {
                    // Start of the host group. It has the same nine buttons as the audience group,
                    // writes the Anchor* fields and sends keys prefixed "dm_anchor".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.HostRoleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostNameColorSelectButton)
                {
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorNameColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorNameColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.HostNameRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostDanmuContentColorSelectButton)
                {
                    // Host content color converts first, so a conversion failure leaves
                    // AnchorContentColor unchanged.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorContentColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorContentColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.HostDanmuContentRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.content.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostLevelColorSelectButton)
                {
                    // From host level through host platform VIP, storing and saving come before
                    // conversion. A bad string is saved, but the rectangle is not repainted and no
                    // update is sent.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.HostLevelRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.level.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostRoomTitleColorSelectButton)
                {
                    // Host room title writes AnchorRankRoomColor, and its key uses "rankroom".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.HostRoomTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.rankroom.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostNobleTitleColorSelectButton)
                {
                    // Host noble title writes AnchorRankLordColor, and its key uses "ranklord".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.HostNobleTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.ranklord.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostPlatformVipColorSelectButton)
                {
                    // Host platform VIP follows the same store-first order as host level.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.HostPlatformVipRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.vip.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostDanmuTimeColorSelectButton)
                {
                    // Host time switches back to converting before storing.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.HostDanmuTimeRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == HostIndividualColorSelectButton)
                {
                    // Host individual color is stored and saved before conversion, and its key
                    // ends in "anchor_indi.color".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor);
                    this.currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.HostIndividualRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_anchor.anchor_indi.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == SuperMgrRoleColorSelectButton)
                {
                    // Start of the super manager group. It has only five buttons (role, name,
                    // content, time, individual), so level, room title, noble title and VIP have
                    // no branch for this role here.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperRoleColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.SuperRoleColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.SuperMgrRoleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == SuperMgrNameColorSelectButton)
                {
                    // Super manager name color writes SuperNameColor and sends the "dm_super" name
                    // key.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperNameColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.SuperNameColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.SuperMgrNameRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == SuperMgrDanmuContentColorSelectButton)
                {
                    // Super manager content color converts before it stores.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperContentColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.SuperContentColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.SuperMgrDanmuContentRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.content.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == SuperMgrDanmuTimeColorSelectButton)
                {
                    // Super manager time color converts before it stores.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperTimeColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.SuperTimeColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.SuperMgrDanmuTimeRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == SuperMgrIndividualColorSelectButton)
                {
                    // The individual color is saved before conversion, as in the other individual
                    // branches.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor);
                    this.currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.SuperMgrIndividualRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_super.super_indi.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrRoleColorSelectButton)
                {
                    // Start of the room manager group. It has the full set of nine buttons, writes
                    // the Manager* fields and sends keys prefixed "dm_rm".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.RoomMgrRoleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrNameColorSelectButton)
                {
                    // Room manager name color converts first, so a conversion failure leaves
                    // ManagerNameColor unchanged.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerNameColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerNameColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.RoomMgrNameRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrDanmuContentColorSelectButton)
                {
                    // Room manager content color converts first, like the name branch.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerContentColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerContentColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.RoomMgrDanmuContentRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.content.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrLevelColorSelectButton)
                {
                    // Room manager level through room manager VIP store and save before
                    // converting, matching the host branches of the same kind.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.RoomMgrLevelRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.level.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrRoomTitleColorSelectButton)
                {
                    // Room title writes ManagerRankRoomColor.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.RoomMgrRoomTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.rankroom.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrNobleTitleColorSelectButton)
                {
                    // Noble title writes ManagerRankLordColor.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.RoomMgrNobleTitleRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.ranklord.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrPlatformVipColorSelectButton)
                {
                    // VIP writes ManagerVIPColor.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.RoomMgrPlatformVipRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.vip.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrDanmuTimeColorSelectButton)
                {
                    // Room manager time color converts first, like every time branch.
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor);
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor = str;
                    this.SaveSetting();
                    this.FillRectangle(this.RoomMgrDanmuTimeRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                else if (sender == RoomMgrIndividualColorSelectButton)
                {
                    // The room manager individual color is stored before conversion, and its key
                    // ends in "rm_indi.color".
                    string str = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor);
                    this.currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor = str;
                    this.SaveSetting();
                    System.Windows.Media.Color color = ColorUtils.Convert(str);
                    this.FillRectangle(this.RoomMgrIndividualRectangle, color);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("dm_rm.rm_indi.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
            }
            catch (Exception exception)
            {
                // Only the exception message is logged, without a stack trace. The exception is
                // not rethrown, so the click ends quietly. Depending on the branch's order, the
                // setting may already hold the new value while the rectangle shows the old one.
                Log.Write(exception.Message, Log.LogType.Error);
            }
        }

        // Handles DanmuTextBox.TextChanged: persists the updated value for the control that raised it.
        private void DanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged is raised on every edit, including each keystroke and programmatic Text
            // assignments. While currentSetting is null these edits change nothing, and once it is
            // set each edit triggers a save.
            if (this.currentSetting == null)
            {
                return;
            }
            // The four display-format boxes share the same steps: store trimmed text, refresh that
            // role's preview, save, then send a role-specific format key.
            if (sender == AudienceDanmuShowStyleTextBox)
            {
                // The text is trimmed before storing, so "  {name}  " is stored as "{name}". The
                // box is not rewritten and keeps showing its spaces.
                currentSetting.FunctSetting.DanmuSetting.AudiFormat = AudienceDanmuShowStyleTextBox.Text.ToString().Trim();
                // The preview refresh runs after the new format is assigned and before
                // SaveSetting. A failure in the refresh would propagate out of this handler,
                // because there is no try block, and skip the save.
                this.RefreshAudienceDanmuFormatDisplay();
                this.SaveSetting();
                // Format updates use plain keys such as "fans_format", not the dotted color keys,
                // and are passed through Encrypt.TEXT like them.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("fans_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == RoomMgrDanmuShowStyleTextBlock)
            {
                // The room manager format comes from RoomMgrDanmuShowStyleTextBlock, stored
                // trimmed in ManagerFormat and sent with the "rm_format" key.
                currentSetting.FunctSetting.DanmuSetting.ManagerFormat = RoomMgrDanmuShowStyleTextBlock.Text.ToString().Trim();
                this.RefreshRoomMgrDanmuFormatDisplay();
                this.SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("rm_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == HostDanmuShowStyleTextBox)
            {
                // The host format is stored in AnchorFormat, refreshed through the host preview
                // and sent as "anchor_format".
                currentSetting.FunctSetting.DanmuSetting.AnchorFormat = HostDanmuShowStyleTextBox.Text.ToString().Trim();
                this.RefreshHostDanmuFormatDisplay();
                this.SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("anchor_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == SuperMgrDanmuShowStyleTextBox)
            {
                // The super manager format is stored in SuperFormat and sent as "super_format".
                currentSetting.FunctSetting.DanmuSetting.SuperFormat = SuperMgrDanmuShowStyleTextBox.Text.ToString().Trim();
                this.RefreshSuperMgrDanmuFormatDisplay();
                this.SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("super_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuLengthTextBox)
            {
                // The length limit is read from the control's Number property rather than parsed
                // from Text. The value is stored unchanged with no range check, and no update
                // message follows.
                int limitLength = DanmuLengthTextBox.Number;
                currentSetting.FunctSetting.DanmuSetting.LimitLength = limitLength;
                this.SaveSetting();
            }
            else if (sender == DanmuStartTextBox)
            {
                // The start limit is kept as trimmed text, not a number. It is only saved, with no
                // preview refresh or update message.
                currentSetting.FunctSetting.DanmuSetting.LimitStart = DanmuStartTextBox.Text.ToString().Trim();
                this.SaveSetting();
            }
            else if (sender == DanmuRuleFilterWordsTextBox)
            {
                // The filter words are stored as one trimmed string. Like the two limits, they are
                // saved without sending an update, so only the format boxes notify through
                // SendUpdateModelJson.
                currentSetting.FunctSetting.DanmuSetting.Words = DanmuRuleFilterWordsTextBox.Text.ToString().Trim();
                this.SaveSetting();
            }
        }
    }
}
