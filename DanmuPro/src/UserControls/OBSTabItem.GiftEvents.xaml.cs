/*
 * Handles the gift part of an OBS settings tab: check boxes, font buttons and color buttons write
 * into currentSetting.FunctSetting.GiftSetting and then call SaveSetting. Each of the three
 * handlers serves many controls and picks its branch by comparing sender with named controls, so a
 * sender that matches no branch changes nothing. Display changes (a field shown or hidden, a font,
 * a color) also call AppBLL.SendUpdateModelJson with a dotted key such as gift_pay.time.color
 * passed through Encrypt.TEXT, together with tabItemGuid and ObsJsonModel.Type.update. The two
 * master switches and the filter rules are saved without such a message. All three handlers return
 * at once while currentSetting is null, so the setting must be loaded before clicks have any
 * effect.
 */
using Calabash.Business.Score;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using static CalabashTools.Log;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// Interaction logic for OBSTabItem.xaml
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        #region 礼物
        /// <summary>
        /// Shared Click handler for all gift check boxes. It runs four separate chains in turn
        /// (free-gift fields, paid-gift fields, filter rules, merge), and each chain compares
        /// sender by reference, so a click only does the work of the branch whose control is the
        /// sender. Every branch reads IsChecked.Value, which needs a non-null IsChecked; a plain
        /// two-state CheckBox gives that after a click, but a three-state box left indeterminate
        /// would throw here, and this handler has no try/catch.
        /// </summary>
        private void GiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // With no setting loaded, the box still changes on screen but nothing is stored or
            // sent, so the box and the model can differ.
            if (currentSetting == null)
            {
                return;
            }
            // Master switch for free gifts: the flag is stored and also passed to
            // ChangeStackPanelStyle with freeGiftList. Unlike the per-field boxes below, no update
            // message is sent for it.
            if (sender == OBSFreeGiftCheckBox)
            {
                // Read once into a local so the stored flag and the panel style get the same
                // value.
                bool isFreeGift = OBSFreeGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeGift = isFreeGift;
                UserControlBLL.ChangeStackPanelStyle(freeGiftList, isFreeGift);
                SaveSetting();
            }
            else if (sender == FreeGiftSenderHeadCheckBox)
            {
                // Every per-field branch keeps one order: write the flag, save, then send an
                // update whose key names the section, the field and show. Example: unticking the
                // sender-avatar box sets IsFreeUserIcon to false, saves, and sends the key
                // gift_free.icon.show.
                currentSetting.FunctSetting.GiftSetting.IsFreeUserIcon = FreeGiftSenderHeadCheckBox.IsChecked.Value;
                SaveSetting();
                // The flag is written and saved before the message goes out, so anything that
                // reads the setting in response already sees the new value.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.icon.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeName = FreeGiftNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_name.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftCountCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeNumber = FreeGiftCountCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_number.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftComboCheckBox)
            {
                // Combo visibility follows the same write, save, send pattern with the key
                // gift_free.gift_combo.show.
                currentSetting.FunctSetting.GiftSetting.IsFreeCombo = FreeGiftComboCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_combo.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSenderNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserName = FreeGiftSenderNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.user_name.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSenderLevelCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel = FreeGiftSenderLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.level.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSenderTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeUserRank = FreeGiftSenderTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.rank.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSenderRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank = FreeGiftSenderRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.rankroom.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSenderNobleTitleCheckBox)
            {
                // The noble-title box maps to IsFreeRankLord and the key gift_free.ranklord.show;
                // the names differ between control and flag, so keep the three in step when
                // editing.
                currentSetting.FunctSetting.GiftSetting.IsFreeRankLord = FreeGiftSenderNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.ranklord.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsFreeVip = FreeGiftPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.vip.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == FreeGiftSendTimeCheckBox)
            {
                // Last branch of the free chain; a sender not matched so far moves on to the paid
                // chain below.
                currentSetting.FunctSetting.GiftSetting.IsFreeTime = FreeGiftSendTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.time.show"), tabItemGuid, ObsJsonModel.Type.update);
            }

            // A new if rather than else if, so this paid chain is tested on every click, including
            // clicks already handled above. It mirrors the free chain field by field, using the
            // IsPay* flags, payGiftList and keys that start with gift_pay.
            if (sender == OBSPayGiftCheckBox)
            {
                // Master switch for paid gifts, handled like the free one: flag stored, panel
                // style changed, saved, no update message.
                bool isPayGift = OBSPayGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayGift = isPayGift;
                UserControlBLL.ChangeStackPanelStyle(payGiftList, isPayGift);
                SaveSetting();
            }
            else if (sender == PayGiftSenderHeadCheckBox)
            {
                // Example: ticking the paid sender-avatar box sets IsPayUserIcon to true, saves,
                // then sends gift_pay.icon.show.
                currentSetting.FunctSetting.GiftSetting.IsPayUserIcon = PayGiftSenderHeadCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.icon.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayName = PayGiftNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_name.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftCountCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayNumber = PayGiftCountCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_number.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftComboCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayCombo = PayGiftComboCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_combo.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSenderNameCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserName = PayGiftSenderNameCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.user_name.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSenderLevelCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserLevel = PayGiftSenderLevelCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.level.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSenderTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayUserRank = PayGiftSenderTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.rank.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSenderRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayRoomRank = PayGiftSenderRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.rankroom.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSenderNobleTitleCheckBox)
            {
                // Noble title again maps to the RankLord flag and the ranklord key, as in the free
                // chain.
                currentSetting.FunctSetting.GiftSetting.IsPayRankLord = PayGiftSenderNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.ranklord.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsPayVip = PayGiftPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.vip.show"), tabItemGuid, ObsJsonModel.Type.update);
            }
            else if (sender == PayGiftSendTimeCheckBox)
            {
                // Last paid branch; unmatched senders go on to the rule chain.
                currentSetting.FunctSetting.GiftSetting.IsPayTime = PayGiftSendTimeCheckBox.IsChecked.Value;
                SaveSetting();
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.time.show"), tabItemGuid, ObsJsonModel.Type.update);
            }

            // Filter-rule chain, again a new if tested on every click. These branches only store
            // and save their flag; none of them sends an update message.
            if (sender == GiftRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsOnlyVip = GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleShowFreeGiftCheckBox)
            {
                // Stores whether free gifts are shown; this is separate from IsFreeGift set by the
                // free master switch.
                currentSetting.FunctSetting.GiftSetting.IsShowFree = GiftRuleShowFreeGiftCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleShowPayGiftCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsShowPay = GiftRuleShowPayGiftCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleRoleFilterCheckBox)
            {
                // Master role-filter switch: one value drives the panel, all four role boxes and
                // their flags.
                bool roleVisibleBool = GiftRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsRoleFilter = roleVisibleBool;
                // Collapsed, not Hidden, so the role panel takes no layout space while the filter
                // is off.
                GiftRuleRoleWrapPanel.Visibility = roleVisibleBool ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked in code raises Checked and Unchecked but not Click, so the
                // four role branches below do not run for these changes; that is why their flags
                // are copied by hand right after.
                GiftRuleHostFilterCheckBox.IsChecked = roleVisibleBool;
                GiftRuleRoomMgrFilterCheckBox.IsChecked = roleVisibleBool;
                GiftRuleSuperMgrFilterCheckBox.IsChecked = roleVisibleBool;
                GiftRuleAudienceFilterCheckBox.IsChecked = roleVisibleBool;
                // Example: switching the master off collapses the panel and sets all four role
                // flags to false; switching it on ticks all four again, replacing any earlier
                // single choices.
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = GiftRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                // One save covers all five flag changes made in this branch.
                SaveSetting();
            }
            else if (sender == GiftRuleHostFilterCheckBox)
            {
                // A single role box changes only its own flag; IsRoleFilter and the other role
                // flags stay as they are.
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = GiftRuleHostFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleMinPlatformLevelCheckBox)
            {
                //获取并记录创作者等级是否可见开关
                bool levelVisibleBool = GiftRuleMinPlatformLevelCheckBox.IsChecked.Value;
                // Reads IsChecked again rather than the local, but both give the same value, so
                // the stored flag and the panel visibility always agree.
                currentSetting.FunctSetting.GiftSetting.IsMinLevel = GiftRuleMinPlatformLevelCheckBox.IsChecked.Value;
                // The panel for the minimum level is shown only while the rule is on and collapsed
                // otherwise.
                GiftRuleMinPlatformLevelWrapPanel.Visibility = levelVisibleBool ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
            else if (sender == GiftRuleShieldCheckBox)
            {
                // Only the on/off flag for shield words is stored here.
                currentSetting.FunctSetting.GiftSetting.IsShieldWords = GiftRuleShieldCheckBox.IsChecked.Value;
                SaveSetting();
            }

            // Merge is a fourth separate if, checked on every click after the three chains above.
            if (sender == GiftMergeCheckBox)
            {
                currentSetting.FunctSetting.GiftSetting.IsGiftMerge = GiftMergeCheckBox.IsChecked.Value;
                SaveSetting();
            }
        }
        /// <summary>
        /// Shared Click handler for the two font buttons. The branch is picked by sender; the free
        /// branch reads and writes FreeFont, the paid one PayFont.
        /// </summary>
        private void GiftFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is stored or sent before the setting is loaded.
            if (currentSetting == null)
            {
                return;
            }
            // Any exception in a branch is caught and logged, and the steps after the throwing
            // call are skipped. Example: if SaveSetting throws, the new font is already in the
            // setting but no update message is sent.
            try
            {
                if (sender == FreeGiftFontStyleSetButton)
                {
                    // The current font is passed to GetWpfFont and its result is written both into
                    // the class field font and into the setting.
                    font = GetWpfFont(currentSetting.FunctSetting.GiftSetting.FreeFont);
                    currentSetting.FunctSetting.GiftSetting.FreeFont = font;
                    SaveSetting();
                    // One update key per section covers the font; the same key is not used for the
                    // paid section, which has its own.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.GiftSetting.PayFont);
                    currentSetting.FunctSetting.GiftSetting.PayFont = font;
                    SaveSetting();
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.fontSplitForWSfamily"), tabItemGuid, ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, at the error level; the stack trace is not kept.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.错误);
            }
        }
        /// <summary>
        /// Shared Click handler for all gift color buttons, free and paid. Each branch gets a new
        /// color string from GetWpfColor, converts it for the preview, stores and saves it, fills
        /// the matching rectangle, then sends an update keyed by section, field and color.
        /// </summary>
        private void GiftColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Before the setting is loaded the click does nothing at all.
            if (currentSetting == null)
            {
                return;
            }
            try
            {
                // Branch order inside the try means that whatever throws first stops all later
                // steps; the catch at the end logs it.
                if (sender == FreeGiftNameColorSelectButton)//优免-名字颜色
                {
                    // GetWpfColor is given the stored string for this field, and its return value
                    // becomes the new stored string.
                    string freeGiftNameColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNameColor);
                    // The conversion runs before the setting is written, so if ColorUtils.Convert
                    // throws, the stored color stays unchanged and nothing is saved.
                    System.Windows.Media.Color freeGiftNameBrush = ColorUtils.Convert(freeGiftNameColor);
                    currentSetting.FunctSetting.GiftSetting.FreeNameColor = freeGiftNameColor;
                    SaveSetting();
                    // The preview rectangle is filled only after a successful save, so it shows
                    // what is now stored.
                    FillRectangle(FreeGiftNameRectangle, freeGiftNameBrush);
                    // Key for the free gift name color; each field has its own key under
                    // gift_free.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_name.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftCountColorSelectButton)//优免-数量颜色
                {
                    string freeGiftNumberColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNumberColor);
                    System.Windows.Media.Color freeGiftNumberBrush = ColorUtils.Convert(freeGiftNumberColor);
                    currentSetting.FunctSetting.GiftSetting.FreeNumberColor = freeGiftNumberColor;
                    SaveSetting();
                    FillRectangle(FreeGiftCountRectangle, freeGiftNumberBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_number.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftComboColorSelectButton)//优免-连击颜色
                {
                    string freeGiftComboColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeComboColor);
                    System.Windows.Media.Color freeGiftComboBrush = ColorUtils.Convert(freeGiftComboColor);
                    currentSetting.FunctSetting.GiftSetting.FreeComboColor = freeGiftComboColor;
                    SaveSetting();
                    FillRectangle(FreeGiftComboRectangle, freeGiftComboBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.gift_combo.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSenderNameColorSelectButton)//优免-用户名颜色
                {
                    string freeUserNameColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserNameColor);
                    System.Windows.Media.Color freeUserNameBrush = ColorUtils.Convert(freeUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserNameColor = freeUserNameColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSenderNameRectangle, freeUserNameBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.user_name.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSenderLevelColorSelectButton)//优免-等级颜色
                {
                    string freeUserLevelColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor);
                    System.Windows.Media.Color freeUserLevelBrush = ColorUtils.Convert(freeUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor = freeUserLevelColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSenderLevelRectangle, freeUserLevelBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.level.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSenderTitleColorSelectButton)//优免-头衔颜色
                {
                    string freeUserRankColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserRankColor);
                    System.Windows.Media.Color freeUserRankBrush = ColorUtils.Convert(freeUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserRankColor = freeUserRankColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSenderTitleRectangle, freeUserRankBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.rank.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSenderRoomTitleColorSelectButton)//优免-牌子颜色
                {
                    string freeRoomRankColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor);
                    System.Windows.Media.Color freeRoomRankBrush = ColorUtils.Convert(freeRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor = freeRoomRankColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSenderRoomTitleRectangle, freeRoomRankBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.rankroom.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSenderNobleTitleColorSelectButton)//优免-贵族颜色
                {
                    string freeRankLordColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRankLordColor);
                    System.Windows.Media.Color freeRankLordBrush = ColorUtils.Convert(freeRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRankLordColor = freeRankLordColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSenderNobleTitleRectangle, freeRankLordBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.ranklord.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftPlatformVipColorSelectButton)//优免-平台会员颜色
                {
                    string freeVipColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeVipColor);
                    System.Windows.Media.Color freeVipBrush = ColorUtils.Convert(freeVipColor);
                    currentSetting.FunctSetting.GiftSetting.FreeVipColor = freeVipColor;
                    SaveSetting();
                    FillRectangle(FreeGiftPlatformVipRectangle, freeVipBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.vip.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftSendTimeColorSelectButton)//优免-时间颜色
                {
                    string freeTimeColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeTimeColor);
                    System.Windows.Media.Color freeTimeBrush = ColorUtils.Convert(freeTimeColor);
                    currentSetting.FunctSetting.GiftSetting.FreeTimeColor = freeTimeColor;
                    SaveSetting();
                    FillRectangle(FreeGiftSendTimeRectangle, freeTimeBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.time.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == FreeGiftIndividualColorSelectButton)//优免-文本颜色
                {
                    // The text color branch has a different order: the string is stored and saved
                    // before conversion, so if ColorUtils.Convert throws, the new value stays
                    // saved while the rectangle and the update message are skipped.
                    string freeIndiColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.FreeIndividualColor = freeIndiColor;
                    SaveSetting();
                    System.Windows.Media.Color freeIndiBrush = ColorUtils.Convert(freeIndiColor);
                    FillRectangle(FreeGiftIndividualRectangle, freeIndiBrush);
                    // Key for the free text color, under its own field name free_indi.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_free.free_indi.color"), tabItemGuid, ObsJsonModel.Type.update);
                }

                else if (sender == PayGiftNameColorSelectButton)//付费-名字颜色
                {
                    // The paid branches mirror the free ones, reading and writing the Pay*Color
                    // fields and sending keys under gift_pay.
                    string payGiftNameColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNameColor);
                    System.Windows.Media.Color payGiftNameBrush = ColorUtils.Convert(payGiftNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayNameColor = payGiftNameColor;
                    SaveSetting();
                    // Same order as in the free chain: convert, store, save, fill the preview,
                    // then send.
                    FillRectangle(PayGiftNameRectangle, payGiftNameBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_name.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftCountColorSelectButton)//付费-数量颜色
                {
                    string payGiftNumberColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNumberColor);
                    System.Windows.Media.Color payGiftNumberBrush = ColorUtils.Convert(payGiftNumberColor);
                    currentSetting.FunctSetting.GiftSetting.PayNumberColor = payGiftNumberColor;
                    SaveSetting();
                    FillRectangle(PayGiftCountRectangle, payGiftNumberBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_number.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftComboColorSelectButton)//付费-连击颜色
                {
                    string payGiftComboColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayComboColor);
                    System.Windows.Media.Color payGiftComboBrush = ColorUtils.Convert(payGiftComboColor);
                    currentSetting.FunctSetting.GiftSetting.PayComboColor = payGiftComboColor;
                    SaveSetting();
                    FillRectangle(PayGiftComboRectangle, payGiftComboBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.gift_combo.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSenderNameColorSelectButton)//付费-用户名颜色
                {
                    string payUserNameColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserNameColor);
                    System.Windows.Media.Color payUserNameBrush = ColorUtils.Convert(payUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserNameColor = payUserNameColor;
                    SaveSetting();
                    FillRectangle(PayGiftSenderNameRectangle, payUserNameBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.user_name.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSenderLevelColorSelectButton)//付费-等级颜色
                {
                    string payUserLevelColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserLevelColor);
                    System.Windows.Media.Color payUserLevelBrush = ColorUtils.Convert(payUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserLevelColor = payUserLevelColor;
                    SaveSetting();
                    FillRectangle(PayGiftSenderLevelRectangle, payUserLevelBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.level.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSenderTitleColorSelectButton)//付费-头衔颜色
                {
                    string payUserRankColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserRankColor);
                    System.Windows.Media.Color payUserRankBrush = ColorUtils.Convert(payUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserRankColor = payUserRankColor;
                    SaveSetting();
                    FillRectangle(PayGiftSenderTitleRectangle, payUserRankBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.rank.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSenderRoomTitleColorSelectButton)//付费-牌子颜色
                {
                    string payRoomRankColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRoomRankColor);
                    System.Windows.Media.Color payRoomRankBrush = ColorUtils.Convert(payRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayRoomRankColor = payRoomRankColor;
                    SaveSetting();
                    FillRectangle(PayGiftSenderRoomTitleRectangle, payRoomRankBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.rankroom.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSenderNobleTitleColorSelectButton)//付费-贵族颜色
                {
                    // Noble title color maps to PayRankLordColor and the key gift_pay.rankroom's
                    // sibling gift_pay.ranklord.color.
                    string payRankLordColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRankLordColor);
                    System.Windows.Media.Color payRankLordBrush = ColorUtils.Convert(payRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.PayRankLordColor = payRankLordColor;
                    SaveSetting();
                    FillRectangle(PayGiftSenderNobleTitleRectangle, payRankLordBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.ranklord.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftPlatformVipColorSelectButton)//付费-平台会员颜色
                {
                    string payVipColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayVipColor);
                    System.Windows.Media.Color payVipBrush = ColorUtils.Convert(payVipColor);
                    currentSetting.FunctSetting.GiftSetting.PayVipColor = payVipColor;
                    SaveSetting();
                    FillRectangle(PayGiftPlatformVipRectangle, payVipBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.vip.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftSendTimeColorSelectButton)//付费-时间颜色
                {
                    string payTimeColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayTimeColor);
                    System.Windows.Media.Color payTimeBrush = ColorUtils.Convert(payTimeColor);
                    currentSetting.FunctSetting.GiftSetting.PayTimeColor = payTimeColor;
                    SaveSetting();
                    FillRectangle(PayGiftSendTimeRectangle, payTimeBrush);
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.time.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
                else if (sender == PayGiftIndividualColorSelectButton)//付费-文本颜色
                {
                    // As in the free text color branch, the value is stored and saved before
                    // conversion, so a conversion failure leaves it saved without preview or
                    // update.
                    string payIndividualColor = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.PayIndividualColor = payIndividualColor;
                    SaveSetting();
                    System.Windows.Media.Color payIndiBrush = ColorUtils.Convert(payIndividualColor);
                    FillRectangle(PayGiftIndividualRectangle, payIndiBrush);
                    // Key for the paid text color, under its own field name pay_indi.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("gift_pay.pay_indi.color"), tabItemGuid, ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex)
            {
                // Logs only the message at the error level; the click leaves no other trace of the
                // failure.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.错误);
            }
        }
        #endregion

    }
}
