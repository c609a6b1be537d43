/*
 * Copies the saved statistics and danmu display settings held in currentSetting.FunctSetting into
 * the tab's controls. The copied values set checkbox states, the visibility of dependent controls,
 * the fills of colour swatch rectangles and the text of format and limit boxes. BindInfo and
 * BindDanmu follow the same pattern and both return at once when currentSetting is null. Each one
 * fills checkbox lists kept as fields of the class, sets the master and child checkboxes, and
 * passes each list with its master flag to UserControlBLL.ChangeStackPanelStyle. Each then paints
 * swatches with brushes built from ColorUtils.Convert. The code here only reads the settings; it
 * writes to controls and lists and never back to currentSetting.
 */
#pragma warning disable 1591



namespace DanmuPro.UserControls {
    
    
    /// <summary>
    /// TabItemControl
    /// </summary>
    public partial class TabItemControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// This fills the statistics part of the tab from currentSetting.FunctSetting.InfoSetting.
        /// There are four groups: room, streaming software, PC and the group held in
        /// valvozoInfoList. Each group has a master checkbox, its child checkboxes and colour
        /// swatches. Each child list is built before its master flag is passed to
        /// ChangeStackPanelStyle, because that call receives the list.
        /// </summary>
        private void BindInfo() {
            // Returning here happens before any list is filled, so the four info lists keep
            // whatever they held and every control keeps the state it had from markup or earlier
            // code.
            if (this.currentSetting == null) {
                return;
            }
            // The room list gets eight checkboxes, and the gift details checkbox is one of them,
            // so the style call for the room group reaches it along with the seven count and
            // viewer-type boxes. Nothing here clears the list before adding.
            this.roomInfoList.Add(this.RoomInfoGiftCountShowDetailsCheckBox);
            this.roomInfoList.Add(this.RoomInfoAudienceCountCheckBox);
            this.roomInfoList.Add(this.RoomInfoFollowCountCheckBox);
            this.roomInfoList.Add(this.RoomInfoGiftCountCheckBox);
            this.roomInfoList.Add(this.RoomInfoGuardCheckBox);
            this.roomInfoList.Add(this.RoomInfoNobleCheckBox);
            this.roomInfoList.Add(this.RoomInfoFansCheckBox);
            this.roomInfoList.Add(this.RoomInfoOtherCheckBox);
            // The OBS list takes three checkboxes: frame loss, FPS and bitrate. The PC list takes
            // two: CPU and memory. These lists must stay in step with the flags passed for them
            // further down, because each list is styled by exactly one master flag.
            this.obsInfoList.Add(this.OBSInfoFrameCheckBox);
            this.obsInfoList.Add(this.OBSInfoFPSCheckBox);
            this.obsInfoList.Add(this.OBSInfoKBPSCheckBox);
            this.pcInfoList.Add(this.PCInfoCpuPersentCheckBox);
            this.pcInfoList.Add(this.PCInfoMemoryPersentCheckBox);
            // Seven Calabash checkboxes go into valvozoInfoList. The field name differs from the
            // control names, but this is the list that the IsValvozo call further down receives.
            this.valvozoInfoList.Add(this.CalabashInfoStartingDurationCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoCurrentTimeCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoDanmuCountCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoGiftCountCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoNewFollowCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoSpeakerCountCheckBox);
            this.valvozoInfoList.Add(this.CalabashInfoHostRankCheckBox);
            // In the room group the master checkbox is set and its list is styled before any child
            // IsChecked is assigned. In the OBS, PC and valvozo groups every child is set first
            // and the style call comes last. The lists are already complete at this point, so
            // either order hands the style call the full group.
            this.RoomInfoCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsRoom);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.roomInfoList, this.currentSetting.FunctSetting.InfoSetting.IsRoom);
            // IsChecked is a nullable bool, and the settings supply plain bool values wrapped in
            // Nullable. Because of that, no checkbox is ever put into the indeterminate third
            // state by this binding.
            this.RoomInfoGiftCountShowDetailsCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsNumberDetail);
            this.RoomInfoAudienceCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsNumberAudi);
            this.RoomInfoFollowCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsNumberFollow);
            this.RoomInfoGiftCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsNumberGift);
            this.RoomInfoGuardCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsGuard);
            this.RoomInfoNobleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsLord);
            this.RoomInfoFansCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsFans);
            this.RoomInfoOtherCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsOthers);
            // All seven locals start as None. A checkbox whose Tag is null therefore never matches
            // NumberFollowWithDetail in the visibility checks below and has no effect on the
            // details checkbox.
            Calabash.Platform.Model.PropertyType RoomInfoAudienceCountType = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType RoomInfoFollowCountType = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType RoomInfoGiftCountType = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType RoomInfoRoomInfoGuardType = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType RoomInfoRoomInfoNobleType = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType Fans_Type = Calabash.Platform.Model.PropertyType.None;
            Calabash.Platform.Model.PropertyType Others_Type = Calabash.Platform.Model.PropertyType.None;
            // Each Tag is unboxed straight to PropertyType. A Tag of an unrelated type, such as a
            // string, makes the cast throw InvalidCastException. That ends BindInfo at that point
            // and leaves the OBS, PC and Calabash groups and every swatch unbound.
            if (this.RoomInfoAudienceCountCheckBox.Tag != null) {
                RoomInfoAudienceCountType = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoAudienceCountCheckBox.Tag));
            }
            if (this.RoomInfoFollowCountCheckBox.Tag != null) {
                RoomInfoFollowCountType = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoFollowCountCheckBox.Tag));
            }
            if (this.RoomInfoGiftCountCheckBox.Tag != null) {
                RoomInfoGiftCountType = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoGiftCountCheckBox.Tag));
            }
            if (this.RoomInfoGuardCheckBox.Tag != null) {
                RoomInfoRoomInfoGuardType = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoGuardCheckBox.Tag));
            }
            if (this.RoomInfoNobleCheckBox.Tag != null) {
                RoomInfoRoomInfoNobleType = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoNobleCheckBox.Tag));
            }
            if (this.RoomInfoFansCheckBox.Tag != null) {
                Fans_Type = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoFansCheckBox.Tag));
            }
            if (this.RoomInfoOtherCheckBox.Tag != null) {
                Others_Type = ((Calabash.Platform.Model.PropertyType)(this.RoomInfoOtherCheckBox.Tag));
            }
            // The seven checks below all write to the same control, the gift details checkbox. The
            // control's own Tag is never read. When several tags match, the last matching check
            // wins. For example, if the audience and gift tags are both NumberFollowWithDetail,
            // with IsNumberAudi true and IsNumberGift false, the control ends up Collapsed.
            if ((RoomInfoAudienceCountType == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsNumberAudi ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            if ((RoomInfoFollowCountType == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsNumberFollow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            if ((RoomInfoGiftCountType == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsNumberGift ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            if ((RoomInfoRoomInfoGuardType == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsGuard ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            if ((RoomInfoRoomInfoNobleType == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsLord ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            if ((Fans_Type == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsFans ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            // If none of the seven tags equals NumberFollowWithDetail, Visibility is never
            // assigned here. The details checkbox then keeps the visibility set in markup or by
            // earlier code. Collapsed removes it from layout instead of leaving a blank gap.
            if ((Others_Type == Calabash.Platform.Model.PropertyType.NumberFollowWithDetail)) {
                this.RoomInfoGiftCountShowDetailsCheckBox.Visibility = ((this.currentSetting.FunctSetting.InfoSetting.IsOthers ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            }
            // The OBS master checkbox and its three children are set from IsObs, IsFrameLoss,
            // IsFPS and IsBitrate. The style call runs after them and is given the same IsObs
            // value that the master checkbox shows.
            this.OBSInfoCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsObs);
            this.OBSInfoFrameCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsFrameLoss);
            this.OBSInfoFPSCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsFPS);
            this.OBSInfoKBPSCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsBitrate);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.obsInfoList, this.currentSetting.FunctSetting.InfoSetting.IsObs);
            // The PC group follows the same order as the OBS group. The master checkbox shows
            // IsPC, the CPU and memory children show their own flags, and the style call comes
            // last with IsPC.
            this.PCInfoCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsPC);
            this.PCInfoCpuPersentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsCpuRate);
            this.PCInfoMemoryPersentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsMemoryRate);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.pcInfoList, this.currentSetting.FunctSetting.InfoSetting.IsPC);
            // The seven child flags map one to one, in the order the checkboxes were added to
            // valvozoInfoList: start duration, current time, danmu count, gift count, new follow,
            // speaker count and host rank.
            this.CalabashInfoCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozo);
            this.CalabashInfoStartingDurationCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond);
            this.CalabashInfoCurrentTimeCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow);
            this.CalabashInfoDanmuCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu);
            this.CalabashInfoGiftCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift);
            this.CalabashInfoNewFollowCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow);
            this.CalabashInfoSpeakerCountCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker);
            this.CalabashInfoHostRankCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.InfoSetting.IsValvozoTop);
            // This group's master flag is IsValvozo, and it applies to all seven checkboxes added
            // to valvozoInfoList.
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.valvozoInfoList, this.currentSetting.FunctSetting.InfoSetting.IsValvozo);
            // Each swatch gets a new SolidColorBrush made from the stored colour value through
            // ColorUtils.Convert. The room colour goes to InfoFontColorStyleRectangle. Only the
            // OBS and PC groups have a separate warning colour swatch; the room and Calabash
            // groups have a font colour only.
            this.InfoFontColorStyleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.RoomColor));
            this.OBSFontColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.ObsColor));
            this.OBSWarnColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.ObsWarningColor));
            this.PCFontColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.PCColor));
            this.PCWarnColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.PCWarningColor));
            this.CalabashFontColorRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.InfoSetting.ValvozoColor));
        }
        
        /// <summary>
        /// Binds the danmu tab in the same way BindInfo binds statistics. It covers four sender
        /// roles: audience, room manager, host and super manager. Each role has a master checkbox,
        /// a list of part checkboxes styled by ShowAudience, ShowManager, ShowAnchor or ShowSuper,
        /// and colour swatches. After the roles come the filter rules with their dependent panels
        /// and buttons, and finally the format, limit and word text boxes.
        /// </summary>
        private void BindDanmu() {
            // Same guard as in BindInfo: with no current setting, the four danmu lists are not
            // filled and no control is touched.
            if (this.currentSetting == null) {
                return;
            }
            // Audience, room manager and host lists each take nine checkboxes in the same order:
            // head, role, name, content, level, room title, noble title, platform VIP and time.
            // The matching Is flags are read in that same order below.
            this.audiDanmuList.Add(this.AudienceHeadCheckBox);
            this.audiDanmuList.Add(this.AudienceRoleCheckBox);
            this.audiDanmuList.Add(this.AudienceNameCheckBox);
            this.audiDanmuList.Add(this.AudienceDanmuContentCheckBox);
            this.audiDanmuList.Add(this.AudienceLevelCheckBox);
            this.audiDanmuList.Add(this.AudienceRoomTitleCheckBox);
            this.audiDanmuList.Add(this.AudienceNobleTitleCheckBox);
            this.audiDanmuList.Add(this.AudiencePlatformVipCheckBox);
            this.audiDanmuList.Add(this.AudienceDanmuTimeCheckBox);
            this.managerDanmuList.Add(this.RoomMgrHeadCheckBox);
            this.managerDanmuList.Add(this.RoomMgrRoleCheckBox);
            this.managerDanmuList.Add(this.RoomMgrNameCheckBox);
            this.managerDanmuList.Add(this.RoomMgrDanmuContentCheckBox);
            this.managerDanmuList.Add(this.RoomMgrLevelCheckBox);
            this.managerDanmuList.Add(this.RoomMgrRoomTitleCheckBox);
            this.managerDanmuList.Add(this.RoomMgrNobleTitleCheckBox);
            this.managerDanmuList.Add(this.RoomMgrPlatformVipCheckBox);
            this.managerDanmuList.Add(this.RoomMgrDanmuTimeCheckBox);
            this.anchorDanmuList.Add(this.HostHeadCheckBox);
            this.anchorDanmuList.Add(this.HostRoleCheckBox);
            this.anchorDanmuList.Add(this.HostNameCheckBox);
            this.anchorDanmuList.Add(this.HostDanmuContentCheckBox);
            this.anchorDanmuList.Add(this.HostLevelCheckBox);
            this.anchorDanmuList.Add(this.HostRoomTitleCheckBox);
            this.anchorDanmuList.Add(this.HostNobleTitleCheckBox);
            this.anchorDanmuList.Add(this.HostPlatformVipCheckBox);
            this.anchorDanmuList.Add(this.HostDanmuTimeCheckBox);
            // The super manager list has only five entries: head, role, name, content and time. It
            // has no level, room title, noble title or VIP checkbox, and DanmuSetting is read for
            // only those five Super flags.
            this.superDanmuList.Add(this.SuperMgrHeadCheckBox);
            this.superDanmuList.Add(this.SuperMgrRoleCheckBox);
            this.superDanmuList.Add(this.SuperMgrNameCheckBox);
            this.superDanmuList.Add(this.SuperMgrDanmuContentCheckBox);
            this.superDanmuList.Add(this.SuperMgrDanmuTimeCheckBox);
            // In every danmu role group the master checkbox is set first, then each child, and the
            // style call comes last. This differs from the room info group in BindInfo, where
            // styling comes before the children.
            this.AudienceDanmuCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.ShowAudience);
            this.AudienceHeadCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiIcon);
            this.AudienceRoleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiRole);
            this.AudienceNameCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiName);
            this.AudienceDanmuContentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiContent);
            this.AudienceLevelCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiLevel);
            this.AudienceRoomTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom);
            this.AudienceNobleTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord);
            this.AudiencePlatformVipCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiVIP);
            this.AudienceDanmuTimeCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiTime);
            // ShowAudience is the same value written to AudienceDanmuCheckBox above. As a result,
            // the master checkbox and the style of its part checkboxes agree when the tab loads.
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.audiDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowAudience);
            this.RoomMgrDanmuCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.ShowManager);
            this.RoomMgrHeadCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerIcon);
            this.RoomMgrRoleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerRole);
            this.RoomMgrNameCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerName);
            this.RoomMgrDanmuContentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerContent);
            this.RoomMgrLevelCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerLevel);
            this.RoomMgrRoomTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom);
            this.RoomMgrNobleTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord);
            this.RoomMgrPlatformVipCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerVIP);
            this.RoomMgrDanmuTimeCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerTime);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.managerDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowManager);
            this.HostDanmuCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.ShowAnchor);
            this.HostHeadCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon);
            this.HostRoleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRole);
            this.HostNameCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorName);
            this.HostDanmuContentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorContent);
            this.HostLevelCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel);
            this.HostRoomTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom);
            this.HostNobleTitleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord);
            this.HostPlatformVipCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP);
            this.HostDanmuTimeCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorTime);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.anchorDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowAnchor);
            // The super manager group is bound the same way. Its five child flags go to the five
            // checkboxes added to superDanmuList, and ShowSuper drives both the master checkbox
            // and the list style.
            this.SuperMgrDanmuCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.ShowSuper);
            this.SuperMgrHeadCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperIcon);
            this.SuperMgrRoleCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperRole);
            this.SuperMgrNameCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperName);
            this.SuperMgrDanmuContentCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperContent);
            this.SuperMgrDanmuTimeCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperTime);
            DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(this.superDanmuList, this.currentSetting.FunctSetting.DanmuSetting.ShowSuper);
            // The only-VIP, length and start rule checkboxes have no visibility handling here.
            // Their limit values are still written into DanmuLengthTextBox and DanmuStartTextBox
            // at the end of the method, whatever these flags hold.
            this.DanmuRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsOnlyVip);
            this.DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsOnlyLength);
            this.DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsOnlyStart);
            this.DanmuRuleRoleFilterCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsRoleFilter);
            // SetFilterCheckBoxVisability is given the role-filter checkbox and its wrap panel,
            // not the IsRoleFilter flag. It runs after that checkbox's IsChecked has been set. The
            // four per-role filter checkboxes, which are presumably inside that panel, are only
            // set after this call.
            this.SetFilterCheckBoxVisability(this.DanmuRuleRoleFilterCheckBox, this.DanmuRuleRoleWrapPanel);
            this.DanmuRuleHostFilterCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter);
            this.DanmuRuleRoomMgrFilterCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsManagerFilter);
            this.DanmuRuleSuperMgrFilterCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsSuperFilter);
            this.DanmuAudienceFilterCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsAudiFilter);
            // The minimum level panel is shown only when IsMinLevel is true. When it is false the
            // panel is Collapsed, so it takes no layout space.
            this.DanmuRuleMinPlatformLevelCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsMinLevel);
            this.DanmuRuleMinPlatformLevelWrapPanel.Visibility = ((this.currentSetting.FunctSetting.DanmuSetting.IsMinLevel ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            // IsWordFilter controls three controls together: the import button, the export button
            // and the word text box. All three are shown or collapsed as one.
            this.DanmuRuleFilterWordsCheckBox.IsChecked = new System.Nullable<bool>(this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter);
            this.FilterWordsImportButton.Visibility = ((this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            this.FilterWordsExportButton.Visibility = ((this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            this.DanmuRuleFilterWordsTextBox.Visibility = ((this.currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
            // The audience group has nine swatches: role, name, content, level, room title, noble
            // title, VIP, time and an individual colour. There is no swatch for the head checkbox,
            // and the individual colour swatch has no checkbox in audiDanmuList.
            this.AudienceRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiRoleColor));
            this.AudienceNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiNameColor));
            this.AudienceDanmuContentRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiContentColor));
            this.AudienceLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiLevelColor));
            this.AudienceRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor));
            this.AudienceNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor));
            this.AudiencePlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiVIPColor));
            this.AudienceDanmuTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiTimeColor));
            this.AudienceIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor));
            // Host swatches are painted before room manager swatches even though the checkbox
            // groups run in the opposite order. Each fill reads only its own colour field, so the
            // order has no effect.
            this.HostRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor));
            this.HostNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorNameColor));
            this.HostDanmuContentRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorContentColor));
            this.HostLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor));
            this.HostRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor));
            this.HostNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor));
            this.HostPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor));
            this.HostDanmuTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor));
            this.HostIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor));
            // The super manager group has five swatches that match its five parts, with individual
            // standing in for head: role, name, content, time and individual.
            this.SuperMgrRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperRoleColor));
            this.SuperMgrNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperNameColor));
            this.SuperMgrDanmuContentRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperContentColor));
            this.SuperMgrDanmuTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperTimeColor));
            this.SuperMgrIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor));
            this.RoomMgrRoleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor));
            this.RoomMgrNameRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerNameColor));
            this.RoomMgrDanmuContentRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerContentColor));
            this.RoomMgrLevelRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor));
            this.RoomMgrRoomTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor));
            this.RoomMgrNobleTitleRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor));
            this.RoomMgrPlatformVipRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor));
            this.RoomMgrDanmuTimeRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor));
            this.RoomMgrIndividualRectangle.Fill = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert(this.currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor));
            // The four format strings and the two limits are turned into text with
            // Convert.ToString. For example, a LimitLength of 20 shows as "20". The lines are
            // interleaved, but each one writes a separate text box.
            this.AudienceDanmuShowStyleTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.AudiFormat);
            this.DanmuLengthTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.LimitLength);
            this.RoomMgrDanmuShowStyleTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.ManagerFormat);
            this.DanmuStartTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.LimitStart);
            this.SuperMgrDanmuShowStyleTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.SuperFormat);
            this.HostDanmuShowStyleTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.AnchorFormat);
            // The word list is loaded even when IsWordFilter is false. The collapsed text box
            // still holds the stored words, so turning the filter on shows them at once.
            this.DanmuRuleFilterWordsTextBox.Text = System.Convert.ToString(this.currentSetting.FunctSetting.DanmuSetting.Words);
        }
    }
}
#pragma warning restore 1591
