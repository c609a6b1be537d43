/*
 * Loads a saved settings object into the full-screen tab's controls, one section per method: room
 * and system info, danmu display, and gift display, all read from currentSetting.FunctSetting.
 * Each method returns at once when currentSetting is null. Otherwise it appends that section's
 * sub-option check boxes to the group list fields, sets every box, text box and colour rectangle
 * from the stored values, and then passes each list with its group's master flag to
 * UserControlBLL.ChangeStackPanelStyle. The methods share the list fields and currentSetting, and
 * they append to the lists without clearing them. Some panels and buttons are shown or collapsed
 * straight from the same flags rather than from the boxes.
 */
using Calabash.Platform.Model;
using DanmuPro.BLL;
using DanmuPro.Model;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// FullSceenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        //房间信息
        private void BindInfo()
        {
            // Guard so that nothing is listed or bound when no setting is loaded, leaving every
            // control as it was. Only currentSetting itself is checked. If FunctSetting or
            // InfoSetting is null, the first read below throws NullReferenceException.
            if (this.currentSetting == null)
            {
                return;
            }
            // The room list holds the eight sub-option boxes but not the RoomInfoCheckBox master
            // box. The order here is the order ChangeStackPanelStyle receives them. Add appends,
            // so each call of this method lists the same boxes again.
            roomInfoList.Add(RoomInfoGiftCountShowDetailsCheckBox);
            roomInfoList.Add(RoomInfoFollowCountCheckBox);
            roomInfoList.Add(RoomInfoGiftCountCheckBox);
            roomInfoList.Add(RoomInfoGuardCheckBox);
            roomInfoList.Add(RoomInfoNobleCheckBox);
            roomInfoList.Add(RoomInfoFansCheckBox);
            roomInfoList.Add(RoomInfoOtherCheckBox);
            roomInfoList.Add(RoomInfoAudienceCountCheckBox);
            // The OBS list gets three boxes, the PC list two, and valvozoInfoList the seven
            // Calabash boxes. Each list is later paired with its own master flag: IsObs, IsPC or
            // IsValvozo.
            obsInfoList.Add(OBSInfoFrameCheckBox);
            obsInfoList.Add(OBSInfoFPSCheckBox);
            obsInfoList.Add(OBSInfoKBPSCheckBox);
            pcInfoList.Add(PCInfoCpuPersentCheckBox);
            pcInfoList.Add(PCInfoMemoryPersentCheckBox);
            valvozoInfoList.Add(CalabashInfoStartingDurationCheckBox);
            valvozoInfoList.Add(CalabashInfoCurrentTimeCheckBox);
            valvozoInfoList.Add(CalabashInfoDanmuCountCheckBox);
            valvozoInfoList.Add(CalabashInfoGiftCountCheckBox);
            valvozoInfoList.Add(CalabashInfoNewFollowCheckBox);
            valvozoInfoList.Add(CalabashInfoSpeakerCountCheckBox);
            valvozoInfoList.Add(CalabashInfoHostRankCheckBox);

            // The master box comes first, then each sub-box from its own flag. Assigning a bool to
            // the nullable IsChecked raises Checked or Unchecked whenever the value changes. Any
            // handlers attached to these boxes therefore run during binding, in the order of these
            // lines.
            RoomInfoCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsRoom;
            // This sets only the check state of the details box. Whether it is visible at all is
            // decided further down, from the count boxes' Tags and flags.
            RoomInfoGiftCountShowDetailsCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsNumberDetail;
            RoomInfoAudienceCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsNumberAudi;
            RoomInfoFollowCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsNumberFollow;
            RoomInfoGiftCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsNumberGift;
            RoomInfoGuardCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsGuard;
            RoomInfoNobleCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsLord;
            RoomInfoFansCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsFans;
            RoomInfoOtherCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsOthers;

            // Runs only after all eight room sub-boxes hold their stored values, and passes IsRoom
            // as the group's state.
            UserControlBLL.ChangeStackPanelStyle(roomInfoList, this.currentSetting.FunctSetting.InfoSetting.IsRoom);
            // One slot per room count box, in the order audience, follow, gift, guard, noble,
            // fans, other. A slot stays None when its box has no Tag.
            PropertyType type = PropertyType.None;
            PropertyType type2 = PropertyType.None;
            PropertyType type3 = PropertyType.None;
            PropertyType type4 = PropertyType.None;
            PropertyType type5 = PropertyType.None;
            PropertyType type6 = PropertyType.None;
            PropertyType type7 = PropertyType.None;

            // Tag holds a boxed PropertyType. Unboxing a Tag of any other type throws
            // InvalidCastException, while a null Tag leaves the slot at None.
            if (this.RoomInfoAudienceCountCheckBox.Tag != null)
            {
                type = (PropertyType)this.RoomInfoAudienceCountCheckBox.Tag;
            }
            if (this.RoomInfoFollowCountCheckBox.Tag != null)
            {
                type2 = (PropertyType)this.RoomInfoFollowCountCheckBox.Tag;
            }
            if (this.RoomInfoGiftCountCheckBox.Tag != null)
            {
                type3 = (PropertyType)this.RoomInfoGiftCountCheckBox.Tag;
            }
            if (this.RoomInfoGuardCheckBox.Tag != null)
            {
                type4 = (PropertyType)this.RoomInfoGuardCheckBox.Tag;
            }
            if (this.RoomInfoNobleCheckBox.Tag != null)
            {
                type5 = (PropertyType)this.RoomInfoNobleCheckBox.Tag;
            }
            if (this.RoomInfoFansCheckBox.Tag != null)
            {
                type6 = (PropertyType)this.RoomInfoFansCheckBox.Tag;
            }
            if (this.RoomInfoOtherCheckBox.Tag != null)
            {
                type7 = (PropertyType)this.RoomInfoOtherCheckBox.Tag;
            }
            // Every box tagged Number writes the same Visibility property of the details box, and
            // the checks run in this fixed order, so the last tagged box wins. Example: Follow and
            // Gift are both tagged Number, IsNumberFollow is true and IsNumberGift is false. The
            // follow check shows the box, then the gift check collapses it. If no box carries
            // Number, the Visibility is left untouched. Collapsed also gives up the layout space,
            // unlike Hidden.
            if (type == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsNumberAudi ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type2 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsNumberFollow ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type3 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsNumberGift ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type4 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsGuard ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type5 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsLord ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type6 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsFans ? Visibility.Visible : Visibility.Collapsed;
            }
            if (type7 == PropertyType.Number)
            {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = this.currentSetting.FunctSetting.InfoSetting.IsOthers ? Visibility.Visible : Visibility.Collapsed;
            }
            // OBS group: the master box from IsObs, then frame loss, FPS and bitrate, and finally
            // the list is styled with IsObs after its boxes are set.
            this.OBSInfoCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsObs;
            this.OBSInfoFrameCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsFrameLoss;
            this.OBSInfoFPSCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsFPS;
            this.OBSInfoKBPSCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsBitrate;
            UserControlBLL.ChangeStackPanelStyle(obsInfoList, this.currentSetting.FunctSetting.InfoSetting.IsObs);
            // PC group: the CPU and memory rate boxes are set before the list is styled with IsPC,
            // following the same order as the other groups.
            this.PCInfoCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsPC;
            this.PCInfoCpuPersentCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsCpuRate;
            this.PCInfoMemoryPersentCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsMemoryRate;
            UserControlBLL.ChangeStackPanelStyle(pcInfoList, this.currentSetting.FunctSetting.InfoSetting.IsPC);
            // The Calabash boxes read the IsValvozo family of flags. These are the master flag,
            // start seconds, current stamp, danmu count, gift count, new follows, speaker count
            // and top rank.
            this.CalabashInfoCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozo;
            this.CalabashInfoStartingDurationCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond;

            this.CalabashInfoCurrentTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow;
            this.CalabashInfoDanmuCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu;
            this.CalabashInfoGiftCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift;
            this.CalabashInfoNewFollowCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow;
            this.CalabashInfoSpeakerCountCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker;
            this.CalabashInfoHostRankCheckBox.IsChecked = this.currentSetting.FunctSetting.InfoSetting.IsValvozoTop;
            UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, this.currentSetting.FunctSetting.InfoSetting.IsValvozo);
            // ColorUtils.Convert turns the stored InfoColor and WarnColor into a Color. Each
            // rectangle gets its own new SolidColorBrush, so the two previews show the stored
            // colours independently.
            this.InfoFontColorStyleRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.InfoColor));
            this.InfoWarnColorStyleRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.WarnColor));
        }

        //弹幕设置
        private void BindDanmu()
        {
            // Same guard as in BindInfo. With no setting, no list is filled and no control is
            // changed, including the filter panels and colour rectangles below.
            if (this.currentSetting == null)
            {
                return;
            }
            //观众列表
            audiDanmuList.Add(AudienceHeadCheckBox);
            audiDanmuList.Add(AudienceRoleCheckBox);
            audiDanmuList.Add(AudienceNameCheckBox);
            audiDanmuList.Add(AudienceDanmuContentCheckBox);
            audiDanmuList.Add(AudienceLevelCheckBox);
            audiDanmuList.Add(AudienceRoomTitleCheckBox);
            audiDanmuList.Add(AudienceNobleTitleCheckBox);
            audiDanmuList.Add(AudiencePlatformVipCheckBox);
            audiDanmuList.Add(AudienceDanmuTimeCheckBox);
            //房管列表
            managerDanmuList.Add(RoomMgrHeadCheckBox);
            managerDanmuList.Add(RoomMgrLevelCheckBox);
            managerDanmuList.Add(RoomMgrRoomTitleCheckBox);
            managerDanmuList.Add(RoomMgrNobleTitleCheckBox);
            managerDanmuList.Add(RoomMgrPlatformVipCheckBox);
            managerDanmuList.Add(RoomMgrRoleCheckBox);
            managerDanmuList.Add(RoomMgrNameCheckBox);
            managerDanmuList.Add(RoomMgrDanmuContentCheckBox);
            managerDanmuList.Add(RoomMgrDanmuTimeCheckBox);
            //主播列表
            anchorDanmuList.Add(HostHeadCheckBox);
            anchorDanmuList.Add(HostLevelCheckBox);
            anchorDanmuList.Add(HostRoomTitleCheckBox);
            anchorDanmuList.Add(HostNobleTitleCheckBox);
            anchorDanmuList.Add(HostPlatformVipCheckBox);
            anchorDanmuList.Add(HostRoleCheckBox);
            anchorDanmuList.Add(HostNameCheckBox);
            anchorDanmuList.Add(HostDanmuContentCheckBox);
            anchorDanmuList.Add(HostDanmuTimeCheckBox);
            //超管列表
            superDanmuList.Add(SuperMgrHeadCheckBox);
            superDanmuList.Add(SuperMgrRoleCheckBox);
            superDanmuList.Add(SuperMgrNameCheckBox);
            superDanmuList.Add(SuperMgrDanmuContentCheckBox);
            superDanmuList.Add(SuperMgrDanmuTimeCheckBox);
            //观众
            this.AudienceDanmuCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.ShowAudience;
            this.AudienceHeadCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiIcon;
            this.AudienceRoleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiRole;
            this.AudienceNameCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiName;
            this.AudienceDanmuContentCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiContent;
            this.AudienceLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiLevel;
            this.AudienceRoomTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom;
            this.AudienceNobleTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord;
            this.AudiencePlatformVipCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiVIP;
            this.AudienceDanmuTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiTime;
            // The audience list is styled only after all nine of its boxes are set. The room
            // manager, host and super manager blocks below repeat this order.
            UserControlBLL.ChangeStackPanelStyle(audiDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowAudience);
            //房管
            this.RoomMgrDanmuCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.ShowManager;
            this.RoomMgrHeadCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerIcon;
            this.RoomMgrRoleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerRole;
            this.RoomMgrNameCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerName;
            this.RoomMgrDanmuContentCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerContent;
            this.RoomMgrLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerLevel;
            this.RoomMgrRoomTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom;
            this.RoomMgrNobleTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord;
            this.RoomMgrPlatformVipCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerVIP;
            this.RoomMgrDanmuTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerTime;
            UserControlBLL.ChangeStackPanelStyle(managerDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowManager);
            //主播
            this.HostDanmuCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.ShowAnchor;
            this.HostHeadCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon;
            this.HostRoleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRole;
            this.HostNameCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorName;
            this.HostDanmuContentCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorContent;
            this.HostLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel;
            this.HostRoomTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom;
            this.HostNobleTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord;
            this.HostPlatformVipCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP;
            this.HostDanmuTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorTime;
            UserControlBLL.ChangeStackPanelStyle(anchorDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowAnchor);
            //超管
            this.SuperMgrDanmuCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.ShowSuper;
            this.SuperMgrHeadCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperIcon;
            this.SuperMgrRoleCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperRole;
            this.SuperMgrNameCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperName;
            this.SuperMgrDanmuContentCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperContent;
            this.SuperMgrDanmuTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperTime;
            UserControlBLL.ChangeStackPanelStyle(superDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowSuper);
            // The rule boxes are in none of the group lists, so ChangeStackPanelStyle never
            // receives them. Their panels are switched individually below.
            this.DanmuRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsOnlyVip;
            this.DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsOnlyLength;
            this.DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsOnlyStart;
            this.DanmuRuleRoleFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsRoleFilter;
            // Called after DanmuRuleRoleFilterCheckBox.IsChecked has been set, so the box it
            // receives already holds IsRoleFilter. The four per-role filter boxes after it are set
            // whatever that flag is.
            this.SetFilterCheckBoxVisability(this.DanmuRuleRoleFilterCheckBox, this.DanmuRuleRoleWrapPanel);
            this.DanmuRuleHostFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter;
            this.DanmuRuleRoomMgrFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsManagerFilter;
            this.DanmuRuleSuperMgrFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsSuperFilter;
            this.DanmuAudienceFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsAudiFilter;
            this.DanmuRuleMinPlatformLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsMinLevel;
            // The min-level panel's visibility comes straight from IsMinLevel, not from reading
            // the box back. The box and the panel agree because both are taken from the same flag.
            this.DanmuRuleMinPlatformLevelWrapPanel.Visibility = this.currentSetting.FunctSetting.DanmuSetting.IsMinLevel ? Visibility.Visible : Visibility.Collapsed;
            // The single IsWordFilter flag drives three controls: the import button, the export
            // button and the words text box. All three collapse together when it is false.
            this.DanmuRuleFilterWordsCheckBox.IsChecked = this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter;
            this.FilterWordsImportButton.Visibility = this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? Visibility.Visible : Visibility.Collapsed;
            this.FilterWordsExportButton.Visibility = this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? Visibility.Visible : Visibility.Collapsed;
            this.DanmuRuleFilterWordsTextBox.Visibility = this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? Visibility.Visible : Visibility.Collapsed;
            // There is one preview brush per role, each from that role's stored danmu colour
            // through ColorUtils.Convert.
            this.AudienceFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiDanmuColor));
            this.HostFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorDanmuColor));
            this.SuperMgrFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperDanmuColor));
            this.RoomMgrFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerDanmuColor));
            // Convert.ToString gives the text form of each stored format and limit value. The
            // length and start limits are interleaved with the role formats.
            this.AudienceDanmuShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.AudiFormat);
            this.DanmuLengthTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.LimitLength);
            this.RoomMgrDanmuShowStyleTextBlock.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.ManagerFormat);
            this.DanmuStartTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.LimitStart);
            this.SuperMgrDanmuShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.SuperFormat);
            this.HostDanmuShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.AnchorFormat);
            // The stored words are written even when IsWordFilter is false and the text box is
            // collapsed, so the box holds them whatever its visibility.
            this.DanmuRuleFilterWordsTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.Words);
        }

        //礼物设置
        private void BindGift()
        {
            // Same guard as the other two methods. It also protects the final currency line only
            // indirectly, since that line reads clientProxy rather than currentSetting.
            if(this.currentSetting == null)
            {
                return;
            }
            // The free and paid lists get ten boxes each in matching order: name, count, combo,
            // sender name, level, title, room title, noble title, VIP, time.
            freeGiftList.Add(FreeGiftNameCheckBox);
            freeGiftList.Add(FreeGiftCountCheckBox);
            freeGiftList.Add(FreeGiftComboCheckBox);
            freeGiftList.Add(FreeGiftSenderNameCheckBox);
            freeGiftList.Add(FreeGiftSenderLevelCheckBox);
            freeGiftList.Add(FreeGiftSenderTitleCheckBox);
            freeGiftList.Add(FreeGiftSenderRoomTitleCheckBox);
            freeGiftList.Add(FreeGiftSenderNobleTitleCheckBox);
            freeGiftList.Add(FreeGiftPlatformVipCheckBox);
            freeGiftList.Add(FreeGiftSendTimeCheckBox);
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
            // Free gift group: the master box from IsFreeGift, then the ten IsFree flags in the
            // list's order, then the list is styled with IsFreeGift.
            this.FullFreeGiftCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeGift;
            this.FreeGiftNameCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeName;
            this.FreeGiftCountCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeNumber;
            this.FreeGiftComboCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeCombo;
            this.FreeGiftSenderNameCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeUserName;
            this.FreeGiftSenderLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel;
            this.FreeGiftSenderTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeUserRank;
            this.FreeGiftSenderRoomTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank;
            this.FreeGiftSenderNobleTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeRankLord;
            this.FreeGiftPlatformVipCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeVip;
            this.FreeGiftSendTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsFreeTime;
            UserControlBLL.ChangeStackPanelStyle(freeGiftList, this.currentSetting.FunctSetting.GiftSetting.IsFreeGift);
            // The paid gift group mirrors the free one, using the IsPay flags and IsPayGift as the
            // master state.
            this.FullPayGiftCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayGift;
            this.PayGiftNameCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayName;
            this.PayGiftCountCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayNumber;
            this.PayGiftComboCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayCombo;
            this.PayGiftSenderNameCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayUserName;
            this.PayGiftSenderLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayUserLevel;
            this.PayGiftSenderTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayUserRank;
            this.PayGiftSenderRoomTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayRoomRank;
            this.PayGiftSenderNobleTitleCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayRankLord;
            this.PayGiftPlatformVipCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayVip;
            this.PayGiftSendTimeCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsPayTime;
            UserControlBLL.ChangeStackPanelStyle(payGiftList, this.currentSetting.FunctSetting.GiftSetting.IsPayGift);
            // IsShowFree and IsShowPay are stored separately from the group master flags
            // IsFreeGift and IsPayGift. Each pair can differ, and each is bound to its own box.
            this.GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsOnlyVip;
            this.GiftRuleShowFreeGiftCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsShowFree;
            this.GiftRuleShowPayGiftCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsShowPay;
            this.GiftRuleRoleFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsRoleFilter;
            // As in BindDanmu, this runs after the role filter box is set. The four per-role
            // filter boxes are set whatever IsRoleFilter holds.
            SetFilterCheckBoxVisability(this.GiftRuleRoleFilterCheckBox, this.GiftRuleRoleWrapPanel);
            this.GiftRuleHostFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsAnchorFilter;
            this.GiftRuleRoomMgrFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsManagerFilter;
            this.GiftRuleSuperMgrFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsSuperFilter;
            this.GiftRuleAudienceFilterCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsAudiFilter;
            this.GiftRuleMinPlatformLevelCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsMinLevel;
            // The panel's visibility comes from IsMinLevel directly. A false flag collapses it,
            // and it then takes no layout space.
            this.GiftRuleMinPlatformLevelWrapPanel.Visibility = this.currentSetting.FunctSetting.GiftSetting.IsMinLevel ? Visibility.Visible : Visibility.Collapsed;
            this.GiftMergeCheckBox.IsChecked = this.currentSetting.FunctSetting.GiftSetting.IsGiftMerge;
            // The free and paid colour previews each get a new brush from the stored FreeColor and
            // PayColor.
            this.FreeGiftFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.GiftSetting.FreeColor));
            this.PayGiftFontRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.GiftSetting.PayColor));
            this.FreeGiftShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.GiftSetting.FreeFormat);
            this.PayGiftShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.GiftSetting.PayFormat);
            // Cost is shown as text through Convert.ToString, next to the free and paid display
            // formats.
            this.PayGiftValueTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.GiftSetting.Cost);
            // This line reads clientProxy, not currentSetting, so the null guard above does not
            // cover it. If clientProxy or its DefaultCurrency is null, NullReferenceException is
            // thrown after every other gift control has already been set.
            this.DefaultCurrencyTextBlock.Text = clientProxy.DefaultCurrency.Name;
        }
    }
}
