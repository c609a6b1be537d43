/*
 * Handles every click on the info-panel controls of one overlay tab and keeps the tab's settings
 * model, its saved copy and the overlay in step. Each handler checks which control raised the
 * click and runs the matching branch. A branch writes the new value into
 * currentSetting.FunctSetting.InfoSetting, calls SaveSetting, and then sends one or more update
 * keys through BLL.AppBLL.SendUpdateModelJson, tagged with tabItemGuid. There are four groups:
 * room, OBS, PC and the tool statistics. Each group has a master checkbox that also restyles its
 * item panel, plus item checkboxes, a font button and one or two color buttons.
 */
using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;

using CalabashTools;
using Calabash.Platform.Model;
using DanmuPro.Model;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using BLL = DanmuPro.BLL;

namespace DanmuPro.UserControls {
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    public partial class OBSTabItem : UserControl {

        #region 事件 =======================================================================================

        /// <summary>
        /// 设置CheckBox的点击事件
        /// </summary>
        /// <param name="sender"></param> <param name="e"></param>
        private void InfoCheckBox_Click(object sender, RoutedEventArgs e) {
            // With no setting loaded, a click changes nothing, saves nothing and sends nothing, so
            // every branch below can read currentSetting without a null check.
            if (currentSetting == null) {
                return;
            }

            // One handler serves every info checkbox. It matches the sender by reference against
            // each named control, and each matching branch returns at its end. A sender that
            // matches none of them falls through and does nothing.
            if (sender == RoomInfoCheckBox) {
                var isEnabled = RoomInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsRoom = isEnabled;
                // The master room box passes its new state to ChangeStackPanelStyle along with the
                // roomInfoList panel, so the panel's look follows the box. Item boxes only change
                // their own flag and leave this panel alone.
                BLL.UserControlBLL.ChangeStackPanelStyle(roomInfoList, isEnabled);

                // Every branch follows the same order: it sets the model flag, then calls
                // SaveSetting, then sends the update. The send carries only a key, the tab guid
                // and the update type, not the value itself.
                SaveSetting();
                // The room master key sits under list.info_room, while the OBS, PC and tool master
                // keys are bare names such as is_obs. Each key is used exactly as written, and
                // each one passes through Encrypt.TEXT before it is sent.
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.is_room"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The detail box only writes IsNumberDetail. Its own visibility is set by the room
            // item branches below, not here.
            if (sender == RoomInfoGiftCountShowDetailsCheckBox) {
                //房间信息详细
                currentSetting.FunctSetting.InfoSetting.IsNumberDetail = (bool)RoomInfoGiftCountShowDetailsCheckBox.IsChecked;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.room_numdetail.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoAudienceCountCheckBox) {
                //房间信息房间人数
                var isChecked = (bool)RoomInfoAudienceCountCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsNumberAudi = isChecked;

                SaveSetting();

                // Tag holds a PropertyType. Only when it is in_monster does this box decide
                // whether the detail box is shown. For example, checking this box shows the detail
                // box and unchecking it collapses it. Boxes with any other tag leave the detail
                // box unchanged.
                if ((PropertyType)RoomInfoAudienceCountCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                // The key for this box is list.info_room.numfans.show, while the flag it writes is
                // IsNumberAudi. Both must stay as they are.
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numfans.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoFollowCountCheckBox) {
                //房间信息房间关注
                var isEnabled = (bool)RoomInfoFollowCountCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsNumberFollow = isEnabled;

                SaveSetting();

                // Every room item branch uses this same in_monster check, and all of them set the
                // one shared detail box. So its visibility reflects whichever tagged box was
                // clicked last.
                if ((PropertyType)RoomInfoFollowCountCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnabled ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numfollow.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoGiftCountCheckBox) {
                //房间信息房间送礼人数
                var isChecked = (bool)RoomInfoGiftCountCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsNumberGift = isChecked;

                SaveSetting();

                // The gift count box follows the same rule. Its flag is IsNumberGift and its key
                // ends in numgift.show.
                if ((PropertyType)RoomInfoGiftCountCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numgift.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoGuardCheckBox) {
                //房间信息房间舰长
                var isChecked = (bool)RoomInfoGuardCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsGuard = isChecked;

                SaveSetting();

                // The guard box writes IsGuard and, when tagged in_monster, sets the detail box's
                // visibility from its own state.
                if ((PropertyType)RoomInfoGuardCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.guard.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoNobleCheckBox) {
                //房间信息房间贵族
                var isChecked = (bool)RoomInfoNobleCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsLord = isChecked;

                SaveSetting();

                // The noble box writes the flag IsLord and sends the key that ends in lord.show.
                if ((PropertyType)RoomInfoNobleCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.lord.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoFansCheckBox) {
                //房间信息房间粉丝
                var isChecked = (bool)RoomInfoFansCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsFans = isChecked;

                SaveSetting();

                if ((PropertyType)RoomInfoFansCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.fans.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            if (sender == RoomInfoOtherCheckBox) {
                //房间信息房间其他
                var isChecked = (bool)RoomInfoOtherCheckBox.IsChecked;
                currentSetting.FunctSetting.InfoSetting.IsOthers = isChecked;

                SaveSetting();

                // The other-items box writes IsOthers. Its key sits under room_others, not under a
                // number name.
                if ((PropertyType)RoomInfoOtherCheckBox.Tag == PropertyType.in_monster) {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.room_others.show"), tabItemGuid, ObsJsonModel.Type.update);
                return;
            }

            // The OBS master box works like the room master box. It writes IsObs, restyles
            // obsInfoList and sends is_obs.
            if (sender == OBSInfoCheckBox) {
                var isEnabled = OBSInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsObs = isEnabled;
                BLL.UserControlBLL.ChangeStackPanelStyle(obsInfoList, isEnabled);

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_obs"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The OBS item boxes only write their flag, save and send. They change no panel style
            // and no visibility.
            if (sender == OBSInfoFrameCheckBox) {
                //obs信息画面丢失
                currentSetting.FunctSetting.InfoSetting.IsFrameLoss = OBSInfoFrameCheckBox.IsChecked.Value;

                // The frame-loss flag is saved before its list.info_obs key is sent, the same
                // order as every other branch.
                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.frame_loss.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            if (sender == OBSInfoFPSCheckBox) {
                //obs信息FPS
                currentSetting.FunctSetting.InfoSetting.IsFPS = OBSInfoFPSCheckBox.IsChecked.Value;

                SaveSetting();
                // The FPS flag takes the box's current checked state, and its key ends in
                // fps.show.
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.fps.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The bitrate box writes IsBitrate and sends the key that ends in bitrate.show.
            if (sender == OBSInfoKBPSCheckBox) {
                //obs信息码率
                currentSetting.FunctSetting.InfoSetting.IsBitrate = OBSInfoKBPSCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.bitrate.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The PC master box writes IsPC, restyles pcInfoList with its new state and sends
            // is_pc.
            if (sender == PCInfoCheckBox) {
                var isEnabled = PCInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsPC = isEnabled;
                BLL.UserControlBLL.ChangeStackPanelStyle(pcInfoList, isEnabled);

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_pc"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The CPU and memory boxes write IsCpuRate and IsMemoryRate and send keys under
            // list.info_pc. They change no panel style.
            if (sender == PCInfoCpuPersentCheckBox) {
                //pc信息CPU整体使用百分比
                currentSetting.FunctSetting.InfoSetting.IsCpuRate = PCInfoCpuPersentCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_pc.cpurate.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            if (sender == PCInfoMemoryPersentCheckBox) {
                //pc信息内存占用百分比
                currentSetting.FunctSetting.InfoSetting.IsMemoryRate = PCInfoMemoryPersentCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_pc.memoryrate.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // This is the tool-statistics group box. Its model flag and keys use the name
            // "valvozo", and they must match the overlay's field names as written.
            if (sender == CalabashInfoCheckBox) {
                // This state drives both the IsValvozo flag and the style of valvozoInfoList, so
                // the panel always matches the saved flag.
                var isEnabled = CalabashInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsValvozo = isEnabled;
                BLL.UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, isEnabled);

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_valvozo"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // Each tool item key has the form list.info_valvozo.valvozo_<name>.show, and each one
            // pairs with an IsValvozo<Name> flag in the model.
            if (sender == CalabashInfoStartingDurationCheckBox) {
                //开播时长
                currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = CalabashInfoStartingDurationCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_startsecond.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            if (sender == CalabashInfoCurrentTimeCheckBox) {
                //当前时间
                currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow = CalabashInfoCurrentTimeCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_stampnow.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The danmu count box writes IsValvozoNumberDanmu and sends the key that ends in
            // valvozo_numdanmu.show.
            if (sender == CalabashInfoDanmuCountCheckBox) {
                //弹幕数
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = CalabashInfoDanmuCountCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numdanmu.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            if (sender == CalabashInfoGiftCountCheckBox) {
                //礼物数
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = CalabashInfoGiftCountCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numgift.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The new-follow box writes IsValvozoNewFollow and sends the key that ends in
            // valvozo_newfollow.show.
            if (sender == CalabashInfoNewFollowCheckBox) {
                //新增关注数
                currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow = CalabashInfoNewFollowCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_newfollow.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            if (sender == CalabashInfoSpeakerCountCheckBox) {
                //发言用户数
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = CalabashInfoSpeakerCountCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numspeaker.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }

            // The host rank box writes the flag IsValvozoTop. This is the last branch, so a sender
            // that reaches this point without a match has no effect.
            if (sender == CalabashInfoHostRankCheckBox) {
                //高能用户
                currentSetting.FunctSetting.InfoSetting.IsValvozoTop = CalabashInfoHostRankCheckBox.IsChecked.Value;

                SaveSetting();
                BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_top.show"), tabItemGuid, ObsJsonModel.Type.update);

                return;
            }
        }

        /// <summary>
        ///  设置Button的点击事件 
        /// </summary>
        /// <param name="sender"> </param> <param name="e"> </param>
        private void InfoFontStyleSetButton_Click(object sender, RoutedEventArgs e) {
            // Like the checkbox handler, font clicks do nothing until a setting is loaded.
            if (currentSetting == null) {
                return;
            }

            // The try block wraps all four font branches. Any exception from GetWpfFont,
            // SaveSetting or a send is logged by its message only and then swallowed. If
            // GetWpfFont throws, the stored font is left unchanged. If SaveSetting throws, the
            // model already holds the new font but no update is sent.
            try {
                if (sender == RoomInfoFontStyleSetButton) {
                    //房间信息
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.RoomFont);
                    currentSetting.FunctSetting.InfoSetting.RoomFont = font;

                    SaveSetting();
                    // A font update is sent as four keys, one each for family, size, style and
                    // weight. All four are sent after the single save.
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_room.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_room.fontSplitForWSsize"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_room.fontSplitForWSstyle"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_room.fontSplitForWSweight"), tabItemGuid, ObsJsonModel.Type.update);

                    return;
                }

                // The OBS font branch is the same flow, using ObsFont and keys under info_obs.
                if (sender == OBSInfoFontStyleSetButton) {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ObsFont);
                    currentSetting.FunctSetting.InfoSetting.ObsFont = font;

                    SaveSetting();
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.fontSplitForWSsize"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.fontSplitForWSstyle"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.fontSplitForWSweight"), tabItemGuid, ObsJsonModel.Type.update);

                    return;
                }

                // The PC font branch is the same flow, using PCFont and keys under info_pc.
                if (sender == PCInfoFontStyleSetButton) {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.PCFont);
                    currentSetting.FunctSetting.InfoSetting.PCFont = font;

                    SaveSetting();
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.fontSplitForWSsize"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.fontSplitForWSstyle"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.fontSplitForWSweight"), tabItemGuid, ObsJsonModel.Type.update);

                    return;
                }

                if (sender == CalabashInfoFontStyleSetButton) {
                    // This is the same font flow for the tool group. It uses the ValvozoFont
                    // field and the "info_valvozo" keys.
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ValvozoFont);
                    currentSetting.FunctSetting.InfoSetting.ValvozoFont = font;

                    SaveSetting();
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_valvozo.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_valvozo.fontSplitForWSsize"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_valvozo.fontSplitForWSstyle"), tabItemGuid, ObsJsonModel.Type.update);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_valvozo.fontSplitForWSweight"), tabItemGuid, ObsJsonModel.Type.update);

                    return;
                }
            }
            catch (Exception ex) {
                // Only the message is written to the error log. The click ends without any further
                // change.
                Log.Write(ex.Message, Log.LogType.error);
            }
        }

        /// <summary>
        ///  设置Button的点击事件 
        /// </summary>
        /// <param name="sender"> </param> <param name="e"> </param>
        private void InfoFontColorSetButton_Click(object sender, RoutedEventArgs e) {
            // Color clicks also do nothing until a setting is loaded.
            if (currentSetting == null) {
                return;
            }
            // Any exception in a color branch is caught below and logged by its message.
            try {
                // The color branches have no return, but each one compares against a different
                // button, so at most one runs per click.
                if (sender == RoomInfoFontColorSetButton) {
                    //房间信息
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.RoomColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.RoomColor = mycolorWPF;

                    SaveSetting();
                    // The preview rectangle is filled after the save succeeds. If SaveSetting
                    // throws, the model holds the new color but the preview and the overlay do not
                    // change.
                    FillRectangle(InfoFontColorStyleRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_room.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                // The OBS and PC groups each have two colors, a normal one and a warning one.
                // Their keys nest under .normal and .warning, unlike the single info_room.color
                // key.
                if (sender == OBSInfoFontColorSetButton) {
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.ObsColor = mycolorWPF;

                    SaveSetting();
                    FillRectangle(OBSFontColorRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.normal.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                // The OBS warning branch writes ObsWarningColor and previews it in
                // OBSWarnColorRectangle.
                if (sender == OBSInfoWarningColorSetButton) {
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsWarningColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.ObsWarningColor = mycolorWPF;

                    SaveSetting();
                    FillRectangle(OBSWarnColorRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_obs.warning.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                // The PC normal color writes PCColor, previews it in PCFontColorRectangle and
                // sends info_pc.normal.color.
                if (sender == PCInfoFontColorSetButton) {
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.PCColor = mycolorWPF;

                    SaveSetting();
                    FillRectangle(PCFontColorRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.normal.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                // The PC warning color uses the same flow with PCWarningColor and
                // PCWarnColorRectangle.
                if (sender == PCInfoWarningColorSetButton) {
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCWarningColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.PCWarningColor = mycolorWPF;

                    SaveSetting();
                    FillRectangle(PCWarnColorRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_pc.warning.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                // The tool group has one color, stored in ValvozoColor, previewed in
                // CalabashFontColorRectangle and sent as info_valvozo.color.
                if (sender == CalabashInfoFontColorSetButton) {
                    var mycolorWPF = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ValvozoColor);
                    var myColor = CalabashTools.ColorUtils.Convert(mycolorWPF);
                    currentSetting.FunctSetting.InfoSetting.ValvozoColor = mycolorWPF;

                    SaveSetting();
                    FillRectangle(CalabashFontColorRectangle, myColor);
                    BLL.AppBLL.SendUpdateModelJson(Encrypt.TEXT("info_valvozo.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex) {
                // A failed color change only leaves this log entry. The preview and the overlay
                // keep their earlier state unless the failure came after the fill or the send.
                Log.Write(ex.Message, Log.LogType.error);
            }
        }

        #endregion 事件 ===================================================================================

    }

}
