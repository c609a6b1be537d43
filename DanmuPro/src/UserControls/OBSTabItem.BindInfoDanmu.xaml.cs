/*
 * Copies the stored settings in currentSetting.FunctSetting into this tab's controls. BindInfo
 * covers the information overlay: room data, OBS stats, PC load and the Valvozo helper fields.
 * BindDanmu covers danmu display for each sender role, plus the filter rules, colour swatches and
 * format text. Both methods return at once when currentSetting is null. Otherwise each section
 * fills a list field with its child checkboxes, sets the master and child checkboxes from their
 * flags, then passes that list and the master flag to UserControlBLL.ChangeStackPanelStyle, so
 * each list must be filled before that call. Colour swatches get a new SolidColorBrush built by
 * CalabashTools.ColorUtils.Convert from the stored colour value.
 */
using DanmuPro.BLL;
using System;
using System.Windows.Media;

namespace DanmuPro.UserControls
{
    public partial class OBSTabItem
    {
        #region 绑定界面
        /// <summary>
        /// 绑定设置控件
        /// </summary>
        private void BindInfo()
        {
            // With no setting loaded, the method returns before any list is filled or any control
            // is changed, so every control keeps whatever state it already had.
            if (currentSetting == null)
                return;
            //--信息
            //房间数据信息
            roomInfoList.Add(RoomInfoFollowCountCheckBox);
            // roomInfoList holds the room-data child checkboxes, including
            // RoomInfoGiftCountShowDetailsCheckBox but not the master RoomInfoCheckBox. Keeping
            // the master out lets its IsRoom flag be applied to the whole group through
            // ChangeStackPanelStyle further down.
            roomInfoList.Add(RoomInfoAudienceCountCheckBox);
            roomInfoList.Add(RoomInfoGiftCountCheckBox);
            roomInfoList.Add(RoomInfoGuardCheckBox);
            roomInfoList.Add(RoomInfoNobleCheckBox);
            roomInfoList.Add(RoomInfoFansCheckBox);
            roomInfoList.Add(RoomInfoOtherCheckBox);
            roomInfoList.Add(RoomInfoGiftCountShowDetailsCheckBox);
            //obs信息
            obsInfoList.Add(OBSInfoFrameCheckBox);
            // The OBS group has three children: frame loss, FPS and bitrate. Below they are set
            // from IsFrameLoss, IsFPS and IsBitrate, with OBSInfoCheckBox as the master that stays
            // out of the list.
            obsInfoList.Add(OBSInfoFPSCheckBox);
            obsInfoList.Add(OBSInfoKBPSCheckBox);
            //pc信息
            pcInfoList.Add(PCInfoCpuPersentCheckBox);
            // The PC group holds only CPU and memory percentage boxes, set below from IsCpuRate
            // and IsMemoryRate under the master PCInfoCheckBox.
            pcInfoList.Add(PCInfoMemoryPersentCheckBox);
            //xhl助手信息
            valvozoInfoList.Add(CalabashInfoStartingDurationCheckBox);
            // Seven Calabash-named checkboxes go into valvozoInfoList, and their flags below all
            // use the Valvozo prefix. When adding a field, the control name and the setting name
            // follow these two different prefixes.
            valvozoInfoList.Add(CalabashInfoCurrentTimeCheckBox);
            valvozoInfoList.Add(CalabashInfoDanmuCountCheckBox);
            valvozoInfoList.Add(CalabashInfoGiftCountCheckBox);
            valvozoInfoList.Add(CalabashInfoNewFollowCheckBox);
            valvozoInfoList.Add(CalabashInfoSpeakerCountCheckBox);
            valvozoInfoList.Add(CalabashInfoHostRankCheckBox);
            //房间展示
            RoomInfoCheckBox          .IsChecked = currentSetting.FunctSetting.InfoSetting.IsRoom;
            // The children are set from their own flags whatever IsRoom holds; the master flag
            // reaches them only through ChangeStackPanelStyle. Assigning IsChecked raises the
            // checkbox's Checked or Unchecked event when the value changes, so any handlers on
            // these boxes run during binding. The noble box maps to IsLord, the other box to
            // IsOthers and the details box to IsNumberDetail.
            RoomInfoGiftCountShowDetailsCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberDetail;
            RoomInfoAudienceCountCheckBox      .IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberAudi     ;
            RoomInfoFollowCountCheckBox        .IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberFollow   ;
            RoomInfoGiftCountCheckBox          .IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberGift     ;
            RoomInfoGuardCheckBox              .IsChecked = currentSetting.FunctSetting.InfoSetting.IsGuard          ;
            RoomInfoNobleCheckBox              .IsChecked = currentSetting.FunctSetting.InfoSetting.IsLord           ;
            RoomInfoFansCheckBox               .IsChecked = currentSetting.FunctSetting.InfoSetting.IsFans           ;
            RoomInfoOtherCheckBox              .IsChecked = currentSetting.FunctSetting.InfoSetting.IsOthers         ;
            //房间样式更改
            UserControlBLL.ChangeStackPanelStyle(roomInfoList, currentSetting.FunctSetting.InfoSetting.IsRoom);
            //房间数字类型多选按钮可见性
            Calabash.Platform.Model.PropertyType RoomInfoAudienceCountCheckBoxPropertyType = 0;
            // Each variable starts at the enum's zero value and is replaced only when the matching
            // checkbox carries a non-null Tag. A null Tag leaves the variable at zero, so the
            // Number test below depends on which member, if any, has value zero.
            Calabash.Platform.Model.PropertyType RoomInfoFollowCountCheckBoxPropertyType = 0;
            Calabash.Platform.Model.PropertyType RoomInfoGiftCountCheckBoxPropertyType = 0;
            Calabash.Platform.Model.PropertyType RoomInfoGuardCheckBoxPropertyType = 0;
            Calabash.Platform.Model.PropertyType RoomInfoNobleCheckBoxPropertyType = 0;
            Calabash.Platform.Model.PropertyType RoomInfoFansCheckBoxPropertyType = 0;
            Calabash.Platform.Model.PropertyType RoomInfoOtherCheckBoxPropertyType = 0;
            // Each cast unboxes Tag. Tag must therefore hold a boxed PropertyType or a value of
            // its underlying integer type. Any other object, such as a string, throws
            // InvalidCastException and stops the rest of BindInfo, leaving the OBS, PC, Valvozo
            // and colour controls unbound.
            if (RoomInfoAudienceCountCheckBox.Tag != null) RoomInfoAudienceCountCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoAudienceCountCheckBox.Tag);
            if (RoomInfoFollowCountCheckBox.Tag != null) RoomInfoFollowCountCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoFollowCountCheckBox.Tag);
            if (RoomInfoGiftCountCheckBox.Tag != null) RoomInfoGiftCountCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoGiftCountCheckBox.Tag);
            if (RoomInfoGuardCheckBox.Tag != null) RoomInfoGuardCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoGuardCheckBox.Tag);
            if (RoomInfoNobleCheckBox.Tag != null) RoomInfoNobleCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoNobleCheckBox.Tag);
            if (RoomInfoFansCheckBox.Tag != null) RoomInfoFansCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoFansCheckBox.Tag);
            if (RoomInfoOtherCheckBox.Tag != null) RoomInfoOtherCheckBoxPropertyType = (Calabash.Platform.Model.PropertyType)(RoomInfoOtherCheckBox.Tag);
            // Every block whose checkbox is typed Number writes the same target,
            // RoomInfoGiftCountShowDetailsCheckBox.Visibility, and each later block overwrites the
            // earlier ones. The last match in the order audience, follow, gift, guard, noble,
            // fans, other therefore decides. Example: audience and fans are both typed Number,
            // with IsNumberAudi true and IsFans false; the first block sets Visible, the sixth
            // sets Collapsed, and the result is Collapsed. If no variable equals Number, this
            // visibility is not set here at all.
            if (RoomInfoAudienceCountCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                // Collapsed, unlike Hidden, also removes the box from layout, so neighbouring
                // controls in the panel close the gap it leaves.
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsNumberAudi ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoFollowCountCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsNumberFollow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoGiftCountCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsNumberGift ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoGuardCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsGuard ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoNobleCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsLord ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoFansCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsFans ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            if (RoomInfoOtherCheckBoxPropertyType == Calabash.Platform.Model.PropertyType.Number)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting.IsOthers ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            //obs展示
            OBSInfoCheckBox     .IsChecked = currentSetting.FunctSetting.InfoSetting.IsObs      ;
            // The OBS master and its three children are copied one to one from the stored flags.
            // Only the master IsObs is later passed to ChangeStackPanelStyle with obsInfoList.
            OBSInfoFrameCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsFrameLoss;
            OBSInfoFPSCheckBox  .IsChecked = currentSetting.FunctSetting.InfoSetting.IsFPS      ;
            OBSInfoKBPSCheckBox .IsChecked = currentSetting.FunctSetting.InfoSetting.IsBitrate  ;
            //obs样式更改
            UserControlBLL.ChangeStackPanelStyle(obsInfoList, currentSetting.FunctSetting.InfoSetting.IsObs);
            //Pc展示
            PCInfoCheckBox         .IsChecked = currentSetting.FunctSetting.InfoSetting.IsPC        ;
            // The PC children are set from IsCpuRate and IsMemoryRate before ChangeStackPanelStyle
            // receives pcInfoList with IsPC. The Persent spelling belongs to the control names and
            // must match the XAML.
            PCInfoCpuPersentCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsCpuRate   ;
            PCInfoMemoryPersentCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsMemoryRate;
            //pc样式更改
            UserControlBLL.ChangeStackPanelStyle(pcInfoList, currentSetting.FunctSetting.InfoSetting.IsPC);
            //xhl助手展示
            CalabashInfoCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozo;
            // The seven Valvozo children are set in the same order they were added to
            // valvozoInfoList: live duration, local time, danmu count, gift count, follow count
            // with increase, speaker count and host ranking. IsValvozo is then applied to the list
            // as the master flag.
            CalabashInfoStartingDurationCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond;        //直播时长
            CalabashInfoCurrentTimeCheckBox     .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow;        //本机时间
            CalabashInfoDanmuCountCheckBox      .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu;        //弹幕数量
            CalabashInfoGiftCountCheckBox       .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift;         //礼物数量
            CalabashInfoNewFollowCheckBox       .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow;          //当前关注数和增量
            CalabashInfoSpeakerCountCheckBox    .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker;         //发言人数
            CalabashInfoHostRankCheckBox        .IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoTop;                //主播排行榜
            //xhl助手展示样式更改
            UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, currentSetting.FunctSetting.InfoSetting.IsValvozo);
            //数据字体颜色修改
            InfoFontColorStyleRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.RoomColor));
            //obs字体颜色修改
            OBSFontColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ObsColor));
            //obs警告颜色修改
            OBSWarnColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ObsWarningColor));
            //Pc字体颜色修改
            PCFontColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.PCColor));
            //Pc警告颜色修改
            PCWarnColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.PCWarningColor));
            //xhl颜色修改
            CalabashFontColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ValvozoColor));
        }
        /// <summary>
        /// 绑定弹幕控件
        /// </summary>
        private void BindDanmu()
        {
            // As in BindInfo, a null setting skips everything, including filling the four danmu
            // lists that later code in this method hands to ChangeStackPanelStyle.
            if (currentSetting == null)
                return;
            #region 初始化按钮列表
            //观众弹幕列表
            audiDanmuList.Add(AudienceHeadCheckBox);
            // audiDanmuList gets nine children in a fixed order: head, role, name, content, level,
            // room title, noble title, platform VIP and time. The master AudienceDanmuCheckBox
            // stays out of the list.
            audiDanmuList.Add(AudienceRoleCheckBox);
            audiDanmuList.Add(AudienceNameCheckBox);
            audiDanmuList.Add(AudienceDanmuContentCheckBox);
            audiDanmuList.Add(AudienceLevelCheckBox);
            audiDanmuList.Add(AudienceRoomTitleCheckBox);
            audiDanmuList.Add(AudienceNobleTitleCheckBox);
            audiDanmuList.Add(AudiencePlatformVipCheckBox);
            audiDanmuList.Add(AudienceDanmuTimeCheckBox);
            //房管弹幕列表
            managerDanmuList.Add(RoomMgrHeadCheckBox);
            // The room-manager list repeats the audience order exactly, so the two sections stay
            // parallel for the style call and the flag bindings below.
            managerDanmuList.Add(RoomMgrRoleCheckBox);
            managerDanmuList.Add(RoomMgrNameCheckBox);
            managerDanmuList.Add(RoomMgrDanmuContentCheckBox);
            managerDanmuList.Add(RoomMgrLevelCheckBox);
            managerDanmuList.Add(RoomMgrRoomTitleCheckBox);
            managerDanmuList.Add(RoomMgrNobleTitleCheckBox);
            managerDanmuList.Add(RoomMgrPlatformVipCheckBox);
            managerDanmuList.Add(RoomMgrDanmuTimeCheckBox);
            //主播弹幕列表
            anchorDanmuList.Add(HostHeadCheckBox);
            // The host list uses the same nine-part order. Its controls are named Host while the
            // matching setting flags use the Anchor prefix.
            anchorDanmuList.Add(HostRoleCheckBox);
            anchorDanmuList.Add(HostNameCheckBox);
            anchorDanmuList.Add(HostDanmuContentCheckBox);
            anchorDanmuList.Add(HostLevelCheckBox);
            anchorDanmuList.Add(HostRoomTitleCheckBox);
            anchorDanmuList.Add(HostNobleTitleCheckBox);
            anchorDanmuList.Add(HostPlatformVipCheckBox);
            anchorDanmuList.Add(HostDanmuTimeCheckBox);
            //超管
            superDanmuList.Add(SuperMgrHeadCheckBox);
            // The super-manager list has only five children: head, role, name, content and time.
            // It has no level, room title, noble title or VIP box, and the flags and colour
            // swatches for super managers below follow the same reduced set.
            superDanmuList.Add(SuperMgrRoleCheckBox);
            superDanmuList.Add(SuperMgrNameCheckBox);
            superDanmuList.Add(SuperMgrDanmuContentCheckBox);
            superDanmuList.Add(SuperMgrDanmuTimeCheckBox);
            #endregion
            #region 观众弹幕绑定
            // Each role section sets its master from a Show flag, then its children from their own
            // flags, then passes the list and the Show flag to ChangeStackPanelStyle. A child can
            // therefore stay checked while its master is off.
            AudienceDanmuCheckBox        .IsChecked = currentSetting.FunctSetting.DanmuSetting.ShowAudience          ;
            // Control names map to setting names as follows: Head to Icon, DanmuContent to
            // Content, RoomTitle to RankRoom, NobleTitle to RankLord, PlatformVip to VIP and
            // DanmuTime to Time. Audience controls read the Audi-prefixed flags.
            AudienceHeadCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiIcon            ;
            AudienceRoleCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRole            ;
            AudienceNameCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiName            ;
            AudienceDanmuContentCheckBox .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiContent         ;
            AudienceLevelCheckBox        .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiLevel           ;
            AudienceRoomTitleCheckBox    .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom        ;
            AudienceNobleTitleCheckBox   .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord        ;
            AudiencePlatformVipCheckBox  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiVIP             ;
            AudienceDanmuTimeCheckBox    .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiTime            ;
            // The style call comes after the children's IsChecked values, so ChangeStackPanelStyle
            // receives boxes that already hold their stored state, together with ShowAudience.
            UserControlBLL.ChangeStackPanelStyle(audiDanmuList, currentSetting.FunctSetting.DanmuSetting.ShowAudience);
            #endregion
            #region 房管弹幕绑定
            // Room-manager controls are named RoomMgr and read the Manager-prefixed flags, with
            // ShowManager as the master passed to the style call.
            RoomMgrDanmuCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.ShowManager           ;
            RoomMgrHeadCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerIcon         ;
            RoomMgrRoleCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerRole         ;
            RoomMgrNameCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerName         ;
            RoomMgrDanmuContentCheckBox  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerContent      ;
            RoomMgrLevelCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerLevel        ;
            RoomMgrRoomTitleCheckBox     .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerRankRoom     ;
            RoomMgrNobleTitleCheckBox    .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerRankLord     ;
            RoomMgrPlatformVipCheckBox   .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerVIP          ;
            RoomMgrDanmuTimeCheckBox     .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerTime         ;
            UserControlBLL.ChangeStackPanelStyle(managerDanmuList, currentSetting.FunctSetting.DanmuSetting.ShowManager);
            #endregion
            #region 主播弹幕
            // Host controls read the Anchor-prefixed flags, and ShowAnchor governs anchorDanmuList
            // in the style call at the end of this section.
            HostDanmuCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.ShowAnchor            ;
            HostHeadCheckBox           .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorIcon          ;
            HostRoleCheckBox           .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorRole          ;
            HostNameCheckBox           .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorName          ;
            HostDanmuContentCheckBox   .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorContent       ;
            HostLevelCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorLevel         ;
            HostRoomTitleCheckBox      .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorRankRoom      ;
            HostNobleTitleCheckBox     .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorRankLord      ;
            HostPlatformVipCheckBox    .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorVIP           ;
            HostDanmuTimeCheckBox      .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorTime          ;
            UserControlBLL.ChangeStackPanelStyle(anchorDanmuList, currentSetting.FunctSetting.DanmuSetting.ShowAnchor);
            #endregion
            #region 超管弹幕绑定
            // Super-manager controls read the Super-prefixed flags. ShowSuper governs the
            // five-member superDanmuList.
            SuperMgrDanmuCheckBox        .IsChecked = currentSetting.FunctSetting.DanmuSetting.ShowSuper             ;
            SuperMgrHeadCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperIcon           ;
            SuperMgrRoleCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperRole           ;
            SuperMgrNameCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperName           ;
            SuperMgrDanmuContentCheckBox .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperContent        ;
            SuperMgrDanmuTimeCheckBox    .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperTime           ;
            UserControlBLL.ChangeStackPanelStyle(superDanmuList, currentSetting.FunctSetting.DanmuSetting.ShowSuper);

            #endregion
            #region 弹幕规则绑定
            // The three "only show" rules set only their checkboxes here. Their value boxes,
            // DanmuLengthTextBox and DanmuStartTextBox, get LimitLength and LimitStart text at the
            // end of the method, and this method does not change their visibility.
            DanmuRuleOnlyShowSelfDefinedVipListCheckBox  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsOnlyVip                ;
            DanmuRuleOnlyShowDanmuLengthCheckBox         .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsOnlyLength            ;
            DanmuRuleOnlyShowDanmuStartCheckBox          .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsOnlyStart             ;
            //角色过滤
            DanmuRuleRoleFilterCheckBox                  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsRoleFilter            ;
            // SetVisability runs only after IsChecked has been assigned, so the checkbox it
            // receives already holds IsRoleFilter, together with the panel holding the per-role
            // filter boxes.
            SetVisability(DanmuRuleRoleFilterCheckBox, DanmuRuleRoleWrapPanel);

            // The four per-role filter boxes are set from their own flags whatever IsRoleFilter
            // holds. Hiding their panel does not clear them.
            DanmuRuleHostFilterCheckBox                  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAnchorFilter          ;
            DanmuRuleRoomMgrFilterCheckBox               .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsManagerFilter         ;
            DanmuRuleSuperMgrFilterCheckBox              .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsSuperFilter           ;
            DanmuAudienceFilterCheckBox                  .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiFilter            ;
            //最低等级
            DanmuRuleMinPlatformLevelCheckBox            .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsMinLevel              ;
            // Unlike the role filter, this panel's visibility is computed directly from IsMinLevel
            // here rather than through SetVisability. When the flag is false the panel is
            // Collapsed.
            DanmuRuleMinPlatformLevelWrapPanel           .Visibility = currentSetting.FunctSetting.DanmuSetting.IsMinLevel ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            //敏感词过滤
            DanmuRuleFilterWordsCheckBox                 .IsChecked = currentSetting.FunctSetting.DanmuSetting.IsWordFilter    ;
            // The import button, the export button and the word text box all read the same
            // IsWordFilter flag, so they always show or hide together. The word list is still
            // loaded into the text box below while they are collapsed.
            FilterWordsImportButton                      .Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            FilterWordsExportButton                      .Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            DanmuRuleFilterWordsTextBox                  .Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            #endregion
            #region 弹幕样式绑定
            #region 弹幕颜色
            //字体颜色修改
            AudienceRoleRectangle        .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRoleColor        ));
            // Each swatch gets a new SolidColorBrush built from the converted stored colour, and
            // nothing here writes a colour back to the setting. Audience has nine swatches: the
            // eight visible parts except head, plus an Individual colour that has no matching
            // checkbox.
            AudienceNameRectangle        .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiNameColor        ));
            AudienceDanmuContentRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiContentColor     ));
            AudienceLevelRectangle       .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiLevelColor       ));
            AudienceRoomTitleRectangle   .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor    ));
            AudienceNobleTitleRectangle  .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor    ));
            AudiencePlatformVipRectangle .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiVIPColor         ));
            AudienceDanmuTimeRectangle   .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiTimeColor        ));
            AudienceIndividualRectangle  .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor   ));
            // Host swatches mirror the audience set of nine, including Individual, and read the
            // Anchor-prefixed colour properties.
            HostRoleRectangle            .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorRoleColor     ));
            HostNameRectangle            .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorNameColor     ));
            HostDanmuContentRectangle    .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorContentColor  ));
            HostLevelRectangle           .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorLevelColor    ));
            HostRoomTitleRectangle       .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorRankRoomColor ));
            HostNobleTitleRectangle      .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorRankLordColor ));
            HostPlatformVipRectangle     .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorVIPColor      ));
            HostDanmuTimeRectangle       .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorTimeColor     ));
            HostIndividualRectangle      .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AnchorIndividualColor));
            // Super-manager swatches cover only role, name, content, time and Individual, which
            // matches the reduced checkbox set of that role.
            SuperMgrRoleRectangle        .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.SuperRoleColor      ));
            SuperMgrNameRectangle        .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.SuperNameColor      ));
            SuperMgrDanmuContentRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.SuperContentColor   ));
            SuperMgrDanmuTimeRectangle   .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.SuperTimeColor       ));
            SuperMgrIndividualRectangle  .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.SuperIndividualColor  ));

            // Room-manager swatches use the same nine parts as audience and host, read from the
            // Manager-prefixed colour properties.
            RoomMgrRoleRectangle         .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerRoleColor      ));
            RoomMgrNameRectangle         .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerNameColor      ));
            RoomMgrDanmuContentRectangle .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerContentColor   ));
            RoomMgrLevelRectangle        .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerLevelColor      ));
            RoomMgrRoomTitleRectangle    .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerRankRoomColor   ));
            RoomMgrNobleTitleRectangle   .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerRankLordColor   ));
            RoomMgrPlatformVipRectangle  .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerVIPColor        ));
            RoomMgrDanmuTimeRectangle    .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerTimeColor       ));
            RoomMgrIndividualRectangle   .Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.ManagerIndividualColor  ));
            #endregion

            // Format strings, the length and start limits and the word list are shown as text.
            // Convert.ToString picks its overload from each property's declared type, so a change
            // to a property's type changes how its text is produced.
            AudienceDanmuShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.AudiFormat);
            DanmuLengthTextBox           .Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.LimitLength);
            RoomMgrDanmuShowStyleTextBlock.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.ManagerFormat);
            DanmuStartTextBox            .Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.LimitStart);
            SuperMgrDanmuShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.SuperFormat);
            HostDanmuShowStyleTextBox    .Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.AnchorFormat);
            // The filter words are loaded whatever IsWordFilter holds, so switching the filter on
            // later shows the stored list without another bind.
            DanmuRuleFilterWordsTextBox  .Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.Words);
            #endregion
        }
        #endregion
    }
}
