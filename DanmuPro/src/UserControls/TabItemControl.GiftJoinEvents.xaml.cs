/*
 * Handles the settings controls for the danmu, gift and room-entry sections of this tab. Each
 * handler serves many controls and picks its branch by comparing sender with named controls. Every
 * branch copies the control's current value into a property under currentSetting.FunctSetting
 * (DanmuSetting, GiftSetting or JoinSetting) and then calls SaveSetting, so each click or
 * keystroke is persisted at once. Format boxes also call their matching Refresh…FormatDisplay
 * method, master check boxes show or hide dependent panels, and color buttons repaint a sample
 * rectangle after saving. All handlers do nothing while currentSetting is null, and the two font
 * handlers share the class field font.
 */
#define TRACE
using System;
using System.IO;
using System.Windows.Forms;
using CalabashTools;
using DanmuPro.BLL;
using Newtonsoft.Json;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Label = System.Windows.Controls.Label;
using Path = System.Windows.Shapes.Path;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using MouseWheelEventArgs = System.Windows.Input.MouseWheelEventArgs;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using Color = System.Drawing.Color;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    ///     TabItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class TabItemControl
    {

        #region 弹幕设置相关
        /// <summary>
        /// One TextChanged handler serves seven text boxes. The branch is chosen by comparing
        /// sender by reference, so a sender that matches none of the listed boxes changes nothing
        /// and saves nothing.
        /// </summary>
        private void DanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Events raised while no setting object is assigned are ignored, so text changed in
            // that state is neither stored nor saved.
            if (currentSetting == null)
            {
                return;
            }
            // The four format boxes follow one order: store the trimmed text, refresh the matching
            // format display, then save. Because the value is stored first, a refresh that reads
            // currentSetting sees the new format.
            if (sender == AudienceDanmuShowStyleTextBox)
            {
                // Text is trimmed before storing and this runs on every keystroke, so each typed
                // character causes a save. For example, while typing "a b" the stored value is "a"
                // after the space and becomes "a b" only once the b arrives.
                currentSetting.FunctSetting.DanmuSetting.AudiFormat = AudienceDanmuShowStyleTextBox.Text.ToString().Trim();
                RefreshAudienceDanmuFormatDisplay();
                SaveSetting();
            }
            else if (sender == RoomMgrDanmuShowStyleTextBox)
            {
                // The room manager format goes to ManagerFormat, with the same store, refresh and
                // save order as the audience format.
                currentSetting.FunctSetting.DanmuSetting.ManagerFormat = RoomMgrDanmuShowStyleTextBox.Text.ToString().Trim();
                RefreshRoomMgrDanmuFormatDisplay();
                SaveSetting();
            }
            else if (sender == HostDanmuShowStyleTextBox)
            {
                // The host box writes AnchorFormat, so the box name and the property name differ.
                currentSetting.FunctSetting.DanmuSetting.AnchorFormat = HostDanmuShowStyleTextBox.Text.ToString().Trim();
                RefreshHostDanmuFormatDisplay();
                SaveSetting();
            }
            else if (sender == SuperMgrDanmuShowStyleTextBox)
            {
                // The super manager format is stored in SuperFormat and then refreshed through its
                // own display method.
                currentSetting.FunctSetting.DanmuSetting.SuperFormat = SuperMgrDanmuShowStyleTextBox.Text.ToString().Trim();
                RefreshSuperMgrDanmuFormatDisplay();
                SaveSetting();
            }
            else if (sender == DanmuLengthTextBox)
            {
                // The length limit is taken from the control's Number property rather than from
                // Text, so no trimming applies here. Whatever Number yields is stored in
                // LimitLength unchanged, and no format display is refreshed.
                var str = DanmuLengthTextBox.Number;
                currentSetting.FunctSetting.DanmuSetting.LimitLength = str;
                SaveSetting();
            }
            else if (sender == DanmuStartTextBox)
            {
                // LimitStart is kept as trimmed text. This handler does not convert or check it
                // before saving.
                currentSetting.FunctSetting.DanmuSetting.LimitStart = DanmuStartTextBox.Text.ToString().Trim();
                SaveSetting();
            }
            else if (sender == DanmuRuleFilterWordsTextBox)
            {
                // The filter words are stored as one trimmed string. This handler does not split
                // them into separate words.
                currentSetting.FunctSetting.DanmuSetting.Words = DanmuRuleFilterWordsTextBox.Text.ToString().Trim();
                SaveSetting();
            }
        }

        #endregion

        #region 礼物设置相关

        /// <summary>
        /// 礼物配置CheckBox点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored until a setting object is assigned. Below, sender is tested
            // against three separate if/else chains in turn: display fields, rules, and gift
            // merging.
            if (currentSetting == null)
            {
                return;
            }
            #region 设置启用状态

            #region 免费礼物

            // IsChecked is a nullable bool and is read with .Value, which needs a non-null value,
            // so these boxes are expected to be two-state. The free-gift master box stores
            // IsFreeGift and passes the same flag, together with freeGiftList, to
            // UserControlBLL.ChangeStackPanelStyle before saving.
            if (sender == DesktopFreeGiftCheckBox)
            {
                bool check = DesktopFreeGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeGift = check;
                // freeGiftList receives the same check value that was just stored, which keeps its
                // style in line with IsFreeGift.
                UserControlBLL.ChangeStackPanelStyle(freeGiftList, check);
                SaveSetting();
            }
            else if (sender == FreeGiftSenderHeadCheckBox)
            {
                // From here to the end of the free-gift region, each branch maps one field box to
                // one GiftSetting flag and saves. None of these branches touches any other
                // control.
                bool check = FreeGiftSenderHeadCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeUserIcon = check;
                SaveSetting();
            }
            else if (sender == FreeGiftNameCheckBox)
            {
                // The gift name box sets IsFreeName, while the sender name box further down sets
                // IsFreeUserName. These are two separate flags.
                bool check = FreeGiftNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeName = check;
                SaveSetting();
            }
            else if (sender == FreeGiftCountCheckBox)
            {
                bool check = FreeGiftCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeNumber = check;
                SaveSetting();
            }
            else if (sender == FreeGiftComboCheckBox)
            {
                // The combo flag is independent of the gift merge flag handled in the last chain
                // of this method.
                bool check = FreeGiftComboCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeCombo = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSenderNameCheckBox)
            {
                bool check = FreeGiftSenderNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeUserName = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSenderLevelCheckBox)
            {
                // The sender level box drives IsFreeUserLevel. This is unrelated to the
                // minimum-level rule, which has its own box and flag.
                bool check = FreeGiftSenderLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSenderTitleCheckBox)
            {
                // Box names and flag names differ in several places. "Title" maps to Rank,
                // "RoomTitle" to RoomRank, "NobleTitle" to RankLord and "PlatformVip" to Vip, so
                // follow this mapping when adding a field.
                bool check = FreeGiftSenderTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeUserRank = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSenderRoomTitleCheckBox)
            {
                bool check = FreeGiftSenderRoomTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSenderNobleTitleCheckBox)
            {
                bool check = FreeGiftSenderNobleTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeRankLord = check;
                SaveSetting();
            }
            else if (sender == FreeGiftPlatformVipCheckBox)
            {
                bool check = FreeGiftPlatformVipCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeVip = check;
                SaveSetting();
            }
            else if (sender == FreeGiftSendTimeCheckBox)
            {
                // The send time box sets IsFreeTime and is the last branch of the free-gift set.
                bool check = FreeGiftSendTimeCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsFreeTime = check;
                SaveSetting();
            }
            #endregion
            #region 付费礼物
            else if (sender == DesktopPayGiftCheckBox)
            {
                // The paid-gift master box mirrors the free one: it sets IsPayGift and styles
                // payGiftList with the same flag before saving.
                bool check = DesktopPayGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayGift = check;
                UserControlBLL.ChangeStackPanelStyle(payGiftList, check);
                SaveSetting();

            }
            else if (sender == PayGiftSenderHeadCheckBox)
            {
                // The paid-gift field boxes match the free-gift set field for field. Each one sets
                // the IsPay… flag with the same suffix and then saves.
                bool check = PayGiftSenderHeadCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayUserIcon = check;
                SaveSetting();
            }
            else if (sender == PayGiftNameCheckBox)
            {
                bool check = PayGiftNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayName = check;
                SaveSetting();
            }
            else if (sender == PayGiftCountCheckBox)
            {
                bool check = PayGiftCountCheckBox.IsChecked.Value;
                // Count maps to IsPayNumber, as it does on the free side with IsFreeNumber.
                currentSetting.FunctSetting.GiftSetting.IsPayNumber = check;
                SaveSetting();

            }
            else if (sender == PayGiftComboCheckBox)
            {
                bool check = PayGiftComboCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayCombo = check;
                SaveSetting();
            }
            else if (sender == PayGiftSenderNameCheckBox)
            {
                bool check = PayGiftSenderNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayUserName = check;
                SaveSetting();
            }
            else if (sender == PayGiftSenderLevelCheckBox)
            {
                bool check = PayGiftSenderLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayUserLevel = check;
                SaveSetting();
            }
            else if (sender == PayGiftSenderTitleCheckBox)
            {
                bool check = PayGiftSenderTitleCheckBox.IsChecked.Value;
                // The sender title box sets IsPayUserRank, and the room title box below sets
                // IsPayRoomRank.
                currentSetting.FunctSetting.GiftSetting.IsPayUserRank = check;
                SaveSetting();
            }
            else if (sender == PayGiftSenderRoomTitleCheckBox)
            {
                bool check = PayGiftSenderRoomTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayRoomRank = check;
                SaveSetting();
            }

            else if (sender == PayGiftSenderNobleTitleCheckBox)
            {
                bool check = PayGiftSenderNobleTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayRankLord = check;
                SaveSetting();
            }
            else if (sender == PayGiftPlatformVipCheckBox)
            {
                bool check = PayGiftPlatformVipCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsPayVip = check;
                SaveSetting();

            }
            else if (sender == PayGiftSendTimeCheckBox)
            {
                bool check = PayGiftSendTimeCheckBox.IsChecked.Value;
                // This is the last branch of the display-field chain. The rule chain that follows
                // is evaluated separately.
                currentSetting.FunctSetting.GiftSetting.IsPayTime = check;
                SaveSetting();
            }
            #endregion

            #endregion

            #region 规则设置
            // This starts a new if chain rather than an else of the one above, so sender is tested
            // here whether or not a display-field branch already ran.
            if (sender == GiftRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                bool check = GiftRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                // Only the flag is stored here. The self-defined VIP list itself is not read or
                // changed by this handler.
                currentSetting.FunctSetting.GiftSetting.IsOnlyVip = check;
                SaveSetting();
            }
            else if (sender == GiftRuleShowFreeGiftCheckBox)
            {
                bool check = GiftRuleShowFreeGiftCheckBox.IsChecked.Value;
                // The show-free and show-paid rule flags are separate from the IsFreeGift and
                // IsPayGift master flags set in the first chain.
                currentSetting.FunctSetting.GiftSetting.IsShowFree = check;
                SaveSetting();
            }
            else if (sender == GiftRuleShowPayGiftCheckBox)
            {
                bool check = GiftRuleShowPayGiftCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsShowPay = check;
                SaveSetting();
            }
            else if (sender == GiftRuleRoleFilterCheckBox)
            {
                // The role filter master box overrides the four role boxes. It shows or collapses
                // their panel, sets all four to its own state, and copies the four states into
                // GiftSetting before a single save.
                var check = GiftRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsRoleFilter = check;
                // Collapsed removes the panel from layout entirely instead of leaving blank space,
                // as Hidden would.
                GiftRuleRoleWrapPanel.Visibility = check ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked in code does not raise Click, so the four role handlers below
                // do not run and the flags must be copied explicitly on the next lines. For
                // example, unchecking the master leaves IsAnchorFilter, IsManagerFilter,
                // IsSuperFilter and IsAudiFilter all false.
                GiftRuleHostFilterCheckBox.IsChecked = GiftRuleRoomMgrFilterCheckBox.IsChecked = GiftRuleSuperMgrFilterCheckBox.IsChecked = GiftRuleAudienceFilterCheckBox.IsChecked = check;
                // The flags are read back from the boxes, which all now equal check, so the stored
                // flags and the visible boxes agree.
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = GiftRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == GiftRuleHostFilterCheckBox)
            {
                // A single role box changes only its own flag. It does not update IsRoleFilter,
                // even when all four end up unchecked.
                bool check = GiftRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsAnchorFilter = check;
                SaveSetting();
            }
            else if (sender == GiftRuleRoomMgrFilterCheckBox)
            {
                bool check = GiftRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsManagerFilter = check;
                SaveSetting();
            }
            else if (sender == GiftRuleSuperMgrFilterCheckBox)
            {
                bool check = GiftRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsSuperFilter = check;
                SaveSetting();
            }
            else if (sender == GiftRuleAudienceFilterCheckBox)
            {
                bool check = GiftRuleAudienceFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsAudiFilter = check;
                SaveSetting();
            }
            else if (sender == GiftRuleMinPlatformLevelCheckBox)
            {
                // Only the flag and the panel visibility follow this box. No minimum level value
                // is written here, so toggling the box leaves any stored level as it was.
                var check = GiftRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsMinLevel = check;
                GiftRuleMinPlatformLevelWrapPanel.Visibility = check ? Visibility.Visible : Visibility.Collapsed;

                SaveSetting();
            }
            else if (sender == GiftRuleShieldCheckBox)
            {
                var check = GiftRuleShieldCheckBox.IsChecked.Value;
                // Only the on/off flag is set here. The shield words themselves are stored from
                // GiftRuleShieldTextBox in GiftTextBox_TextChanged.
                currentSetting.FunctSetting.GiftSetting.IsShieldWords = check;
                SaveSetting();
            }


            #endregion

            #region 礼物合并

            // This is the third independent chain. Gift merging is a single flag with no dependent
            // controls.
            if (sender == GiftMergeCheckBox)
            {
                bool check = GiftMergeCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.GiftSetting.IsGiftMerge = check;
                SaveSetting();
            }
            #endregion
        }

        #region 礼物字体、颜色相关

        /// <summary>
        /// 通用按钮事件 比如：设置字体、设置颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Font button clicks are ignored while no setting object is assigned.
            if (currentSetting == null)
            {
                return;
            }

            #region 字体属性设置

            // Any exception here is logged by message only and is not rethrown. If GetWpfFont
            // throws, neither the field nor the stored font is changed and nothing is saved.
            try
            {
                if (sender == FreeGiftFontStyleSetButton)
                {
                    // The current font is passed in and the returned value replaces it. The result
                    // also goes into the class field font, which JoinFontStyleSetButton_Click
                    // writes as well, so that field holds whichever font was chosen last in either
                    // section.
                    font = GetWpfFont(currentSetting.FunctSetting.GiftSetting.FreeFont);
                    currentSetting.FunctSetting.GiftSetting.FreeFont = font;
                    SaveSetting();
                }
                else if (sender == PayGiftFontStyleSetButton)
                {
                    // The paid-gift font follows the same path, writing PayFont and the shared
                    // font field.
                    font = GetWpfFont(currentSetting.FunctSetting.GiftSetting.PayFont);
                    currentSetting.FunctSetting.GiftSetting.PayFont = font;
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is recorded; the stack trace and the sender are not.
                Log.Write(ex.Message, Log.LogType.Error);
            }
            #endregion

        }
        /// <summary>
        /// 通用按钮事件 比如：设置字体、设置颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Color button clicks are ignored while no setting object is assigned.
            if (currentSetting == null)
            {
                return;
            }

            #region 颜色属性设置

            // Each branch takes the same four steps: get a color string from GetWpfColor given the
            // current value, store it, save, then convert it with ColorUtils.Convert and fill the
            // sample rectangle. Because saving comes before conversion, a failing conversion is
            // logged, the new color stays stored and saved, and the rectangle keeps its old fill.
            try
            {
                if (sender == FreeGiftNameColorSelectButton)
                {
                    // The setting keeps the string form of the color. The converted value is used
                    // only to paint FreeGiftNameRectangle.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNameColor);
                    currentSetting.FunctSetting.GiftSetting.FreeNameColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftNameRectangle, wpfColor);
                }
                else if (sender == FreeGiftCountColorSelectButton)
                {
                    // Count maps to FreeNumberColor, following the same suffix pattern as
                    // IsFreeNumber among the check boxes.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNumberColor);
                    currentSetting.FunctSetting.GiftSetting.FreeNumberColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftCountRectangle, wpfColor);
                }
                else if (sender == FreeGiftComboColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeComboColor);
                    currentSetting.FunctSetting.GiftSetting.FreeComboColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftComboRectangle, wpfColor);
                }
                else if (sender == FreeGiftSenderNameColorSelectButton)
                {
                    // Sender color properties carry the User prefix, as in FreeUserNameColor,
                    // FreeUserLevelColor and FreeUserRankColor, just as the matching check box
                    // flags do.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserNameColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSenderNameRectangle, wpfColor);
                }
                else if (sender == FreeGiftSenderLevelColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSenderLevelRectangle, wpfColor);
                }
                else if (sender == FreeGiftSenderTitleColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserRankColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSenderTitleRectangle, wpfColor);
                }
                else if (sender == FreeGiftSenderRoomTitleColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSenderRoomTitleRectangle, wpfColor);
                }
                else if (sender == FreeGiftSenderNobleTitleColorSelectButton)
                {
                    // The noble title button writes FreeRankLordColor and paints
                    // FreeGiftSenderNobleTitleRectangle. The same Title-to-Rank naming applies
                    // here as for the check boxes.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRankLordColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSenderNobleTitleRectangle, wpfColor);
                }
                else if (sender == FreeGiftPlatformVipColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeVipColor);
                    currentSetting.FunctSetting.GiftSetting.FreeVipColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftPlatformVipRectangle, wpfColor);
                }
                else if (sender == FreeGiftSendTimeColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeTimeColor);
                    currentSetting.FunctSetting.GiftSetting.FreeTimeColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftSendTimeRectangle, wpfColor);
                }
                else if (sender == FreeGiftIndividualColorSelectButton)
                {
                    // FreeIndividualColor is set and previewed in the same way as the other
                    // free-gift colors.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.FreeIndividualColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(FreeGiftIndividualRectangle, wpfColor);
                }
                else if (sender == PayGiftNameColorSelectButton)
                {
                    // The paid-gift branches repeat the free-gift pattern with Pay…Color
                    // properties and PayGift… rectangles. A new field needs its button, property
                    // and rectangle wired together in one branch.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayNameColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftNameRectangle, wpfColor);
                }
                else if (sender == PayGiftCountColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNumberColor);
                    currentSetting.FunctSetting.GiftSetting.PayNumberColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftCountRectangle, wpfColor);
                }
                else if (sender == PayGiftComboColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayComboColor);
                    currentSetting.FunctSetting.GiftSetting.PayComboColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftComboRectangle, wpfColor);
                }
                else if (sender == PayGiftSenderNameColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserNameColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSenderNameRectangle, wpfColor);
                }
                else if (sender == PayGiftSenderLevelColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserLevelColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSenderLevelRectangle, wpfColor);
                }
                else if (sender == PayGiftSenderTitleColorSelectButton)
                {
                    // The sender title button writes PayUserRankColor and repaints
                    // PayGiftSenderTitleRectangle.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserRankColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSenderTitleRectangle, wpfColor);
                }
                else if (sender == PayGiftSenderRoomTitleColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayRoomRankColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSenderRoomTitleRectangle, wpfColor);
                }
                else if (sender == PayGiftSenderNobleTitleColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.PayRankLordColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSenderNobleTitleRectangle, wpfColor);
                }
                else if (sender == PayGiftPlatformVipColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayVipColor);
                    currentSetting.FunctSetting.GiftSetting.PayVipColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftPlatformVipRectangle, wpfColor);
                }
                else if (sender == PayGiftSendTimeColorSelectButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayTimeColor);
                    currentSetting.FunctSetting.GiftSetting.PayTimeColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftSendTimeRectangle, wpfColor);
                }
                else if (sender == PayGiftIndividualColorSelectButton)
                {
                    // PayIndividualColor is the last paid-gift color and follows the same store,
                    // save and repaint order.
                    string color = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.PayIndividualColor = color;
                    SaveSetting();
                    var wpfColor = ColorUtils.Convert(color);
                    FillRectangle(PayGiftIndividualRectangle, wpfColor);
                }
            }
            catch (Exception ex)
            {
                // A failure in any color branch ends the handler here, so later steps of that
                // branch, such as the rectangle fill, are skipped.
                Log.Write(ex.Message, Log.LogType.Error);
            }
            #endregion

        }
        #endregion

        /// <summary>
        /// 礼物文本框刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GiftTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes are ignored while no setting object is assigned.
            if (currentSetting == null)
            {
                return;
            }

            // FreeFormat is stored trimmed, then RefreshFreeGiftFormatDisplay runs, then the save,
            // in the same order as the danmu format boxes.
            if (sender == FreeGiftShowStyleTextBox)
            {
                currentSetting.FunctSetting.GiftSetting.FreeFormat = FreeGiftShowStyleTextBox.Text.ToString().Trim();
                RefreshFreeGiftFormatDisplay();
                SaveSetting();
            }
            else if (sender == GiftRuleShieldTextBox)
            {
                // The words are saved even while the shield flag is off, so they remain stored for
                // when IsShieldWords is turned on.
                currentSetting.FunctSetting.GiftSetting.ShieldWords = GiftRuleShieldTextBox.Text.ToString().Trim();
                SaveSetting();
            }
            else if (sender == PayGiftValueTextBox && (!string.IsNullOrEmpty(PayGiftValueTextBox.Text.ToString().Trim())))
            {
                // This branch runs only when the box holds non-blank text. If the box holding
                // "100" is cleared, the test fails, no later branch matches, and Cost keeps 100
                // until a new number is typed.
                var c = PayGiftValueTextBox.Number;
                currentSetting.FunctSetting.GiftSetting.Cost = c;
                SaveSetting();
            }
            else if (sender == PayGiftShowStyleTextBox)
            {
                // PayFormat is stored trimmed, refreshed, then saved, matching the free-gift
                // format branch.
                currentSetting.FunctSetting.GiftSetting.PayFormat = PayGiftShowStyleTextBox.Text.ToString().Trim();
                RefreshPayGiftFormatDisplay();
                SaveSetting();
            }
        }


        #endregion

        #region 进入直播间相关

        /// <summary>
        /// 进房配置CheckBox点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Entry check box clicks are ignored while no setting object is assigned. Sender is
            // then tested against two separate chains: display fields and rules.
            if (currentSetting == null)
            {
                return;
            }

            #region 设置启用状态


            #region 普通用户进房

            // Each normal-user entry box sets one JoinSetting flag and saves. Note the mappings
            // Name to IsUser, Action to IsJoinAct, Title to IsRank and NobleTitle to IsRankLord.
            if (sender == NormalJoinHeadCheckBox)
            {
                bool check = NormalJoinHeadCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsUserIcon = check;
                SaveSetting();
            }
            else if (sender == NormalJoinRoleCheckBox)
            {
                bool check = NormalJoinRoleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsRole = check;
                SaveSetting();
            }
            else if (sender == NormalJoinNameCheckBox)
            {
                bool check = NormalJoinNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsUser = check;
                SaveSetting();
            }
            else if (sender == NormalJoinVehicleCheckBox)
            {
                // The vehicle flag exists only for normal users. The super manager set below has
                // no vehicle box.
                bool check = NormalJoinVehicleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsVehicle = check;
                SaveSetting();
            }
            else if (sender == NormalJoinActionCheckBox)
            {
                bool check = NormalJoinActionCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsJoinAct = check;
                SaveSetting();
            }
            else if (sender == NormalJoinLevelCheckBox)
            {
                bool check = NormalJoinLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsLevel = check;
                SaveSetting();
            }
            else if (sender == NormalJoinTitleCheckBox)
            {
                bool check = NormalJoinTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsRank = check;
                SaveSetting();
            }
            else if (sender == NormalJoinRoomTitleCheckBox)
            {
                bool check = NormalJoinRoomTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsRoomRank = check;
                SaveSetting();
            }
            else if (sender == NormalJoinNobleTitleCheckBox)
            {
                bool check = NormalJoinNobleTitleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsRankLord = check;
                SaveSetting();
            }
            else if (sender == NormalJoinPlatformVipCheckBox)
            {
                bool check = NormalJoinPlatformVipCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsVip = check;
                SaveSetting();
            }
            else if (sender == NormalJoinTimeCheckBox)
            {
                // The join time box sets IsJoinTime and closes the normal-user set.
                bool check = NormalJoinTimeCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsJoinTime = check;
                SaveSetting();
            }
            #endregion

            #region 房管进房
            else if (sender == SuperMgrJoinHeadCheckBox)
            {
                // The super manager entry set has four fields (icon, role, name and time), each
                // stored in an IsSuper… flag.
                bool check = SuperMgrJoinHeadCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperUserIcon = check;
                SaveSetting();
            }
            else if (sender == SuperMgrJoinRoleCheckBox)
            {
                bool check = SuperMgrJoinRoleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperRole = check;
                SaveSetting();
            }
            else if (sender == SuperMgrJoinNameCheckBox)
            {
                bool check = SuperMgrJoinNameCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperUser = check;
                SaveSetting();
            }
            else if (sender == SuperMgrJoinTimeCheckBox)
            {
                // IsSuperJoinTime is independent of IsJoinTime, so the two user groups can show
                // time differently.
                bool check = SuperMgrJoinTimeCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime = check;
                SaveSetting();
            }
            #endregion
            #endregion

            #region 规则设置
            // This is a separate if chain, tested whether or not a display-field branch above
            // already matched.
            if (sender == JoinRuleOnlyShowSelfDefinedVipListCheckBox)
            {
                bool check = JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
                // As with gifts, only the IsOnlyVip flag is stored here.
                currentSetting.FunctSetting.JoinSetting.IsOnlyVip = check;
                SaveSetting();
            }
            else if (sender == JoinRuleRoleFilterCheckBox)
            {
                // This is the same cascade as the gift role filter: the panel follows the master
                // box, all four role boxes take its state, and their states are copied into
                // JoinSetting before one save.
                var check = JoinRuleRoleFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsRoleFilter = check;
                JoinRuleRoleWrapPanel.Visibility = check ? Visibility.Visible : Visibility.Collapsed;
                // Because code-set IsChecked values raise no Click, the four single-role branches
                // below do not run during this cascade.
                JoinRuleHostFilterCheckBox.IsChecked = JoinRuleRoomMgrFilterCheckBox.IsChecked = JoinRuleSuperMgrFilterCheckBox.IsChecked = JoinRuleAudienceFilterCheckBox.IsChecked = check;
                currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = JoinRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsManagerFilter = JoinRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperFilter = JoinRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsAudiFilter = JoinRuleAudienceFilterCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == JoinRuleHostFilterCheckBox)
            {
                // A single role box updates only its own JoinSetting flag and leaves IsRoleFilter
                // as it is.
                bool check = JoinRuleHostFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = check;
                SaveSetting();
            }
            else if (sender == JoinRuleRoomMgrFilterCheckBox)
            {
                bool check = JoinRuleRoomMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsManagerFilter = check;
                SaveSetting();
            }
            else if (sender == JoinRuleSuperMgrFilterCheckBox)
            {
                bool check = JoinRuleSuperMgrFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsSuperFilter = check;
                SaveSetting();
            }
            else if (sender == JoinRuleAudienceFilterCheckBox)
            {
                bool check = JoinRuleAudienceFilterCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsAudiFilter = check;
                SaveSetting();
            }
            else if (sender == JoinRuleMinPlatformLevelCheckBox)
            {
                // The gift counterpart uses IsMinLevel, while entry uses IsLevelLimit. In both
                // cases only the flag and the panel visibility change here.
                var check = JoinRuleMinPlatformLevelCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.JoinSetting.IsLevelLimit = check;
                JoinRuleMinPlatformLevelWrapPanel.Visibility = check ? Visibility.Visible : Visibility.Collapsed;

                SaveSetting();
            }
            #endregion
        }


        #region 进房字体、颜色相关

        /// <summary>
        /// 通用按钮事件 比如：设置字体、设置颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JoinFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Entry font clicks are ignored while no setting object is assigned.
            if (currentSetting == null)
            {
                return;
            }

            #region 字体属性设置

            // As in the gift font handler, an exception is logged and swallowed, and the stored
            // font is left unchanged if GetWpfFont fails.
            try
            {
                if (sender == NormalJoinFontStyleSetButton)
                {
                    // The normal-user entry font goes to JoinFont through the shared font field,
                    // which the gift font handler also overwrites.
                    font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.JoinFont);
                    currentSetting.FunctSetting.JoinSetting.JoinFont = font;
                    SaveSetting();
                }
                else if (sender == SuperMgrJoinFontStyleSetButton)
                {
                    // The super manager entry font is kept separately in SuperFont.
                    font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.SuperFont);
                    currentSetting.FunctSetting.JoinSetting.SuperFont = font;
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with the Error log type.
                Log.Write(ex.Message, Log.LogType.Error);
            }
            #endregion

        }
        #endregion

        #endregion
    }
}
