/*
 * Turns clicks and edits on the tycoon tab's gift and join-notice controls into changes on the
 * shared currentSetting model. Each handler serves a group of controls and tells them apart by
 * comparing sender by reference, then writes one field of currentSetting.FunctSetting.GiftSetting
 * or JoinSetting from that control's state. Font and color buttons pass the stored value to
 * GetWpfFont or GetWpfColor and store what comes back, and color handlers also repaint a preview
 * rectangle. Every handler returns at once while currentSetting is null, and a matched branch
 * writes the model before it calls SaveSetting, so the save sees the new value.
 */
using Calabash.Dialog;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.Drawing.Text;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
// 使用命名空间 CalabashFormat = CalabashFormat格式化协议
using System.Drawing;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// 大妈所使用的控件
    /// </summary>
    public partial class TycoonTabItem : UserControl
    {
        #region 事件方法
        #region 礼物
        /// <summary>
        /// 复选框事件（礼物设置）
        /// </summary>
        private void GiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            //礼物过滤
            if (this.currentSetting == null)
                return;
            // The free-gift chain covers the master switch and the per-field switches for free
            // gifts. Only one branch of this chain can run per click, because sender is a single
            // object and each branch compares it by reference against a different control.
            if (sender == this.TycoonFreeGiftCheckBox)
            {
                // IsChecked is a bool?, so reading .Value requires the box to hold true or false.
                // An indeterminate (null) state would make .Value throw InvalidOperationException
                // out of this handler, which has no try block.
                bool isEnabled = this.TycoonFreeGiftCheckBox.IsChecked.Value;
                // The master flag is written to the model first. The same local value is then
                // handed to UserControlBLL.ChangeStackPanelStyle along with freeGiftList, so the
                // model and that call always receive one and the same state.
                this.currentSetting.FunctSetting.GiftSetting.IsFreeGift = isEnabled;
                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(freeGiftList, isEnabled);
                // SaveSetting runs only after both the model write and the panel call, so a toggle
                // is saved with its new value rather than the previous one.
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderHeadCheckBox)
            {
                // Per-field switches such as this one flip one flag and save, and never touch
                // freeGiftList. Their flag is stored as is, whatever the master IsFreeGift flag
                // currently holds.
                this.currentSetting.FunctSetting.GiftSetting.IsFreeUserIcon = this.FreeGiftSenderHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftNameCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeName = this.FreeGiftNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftCountCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeNumber = this.FreeGiftCountCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftComboCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeCombo = this.FreeGiftComboCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderNameCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeUserName = this.FreeGiftSenderNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderLevelCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeUserLevel = this.FreeGiftSenderLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderTitleCheckBox)
            {
                // The control names and model fields differ from here on. Title writes
                // IsFreeUserRank, RoomTitle writes IsFreeRoomRank and NobleTitle writes
                // IsFreeRankLord, so match a control to its field by this code, not by its name.
                this.currentSetting.FunctSetting.GiftSetting.IsFreeUserRank = this.FreeGiftSenderTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderRoomTitleCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeRoomRank = this.FreeGiftSenderRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSenderNobleTitleCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeRankLord = this.FreeGiftSenderNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftPlatformVipCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsFreeVip = this.FreeGiftPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.FreeGiftSendTimeCheckBox)
            {
                // This is the last branch of the free-gift chain. A sender that matched none of
                // these branches falls through to the pay-gift tests below with nothing written.
                this.currentSetting.FunctSetting.GiftSetting.IsFreeTime = this.FreeGiftSendTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            // This is a new if, not an else-if, so the pay-gift chain is tested even after a
            // free-gift branch has run. A sender that matched above cannot match here, so the cost
            // is only extra reference comparisons. A control placed in both chains, however, would
            // run both branches.
            if (sender == this.TycoonPayGiftCheckBox)
            {
                // This mirrors the free-gift master switch. It uses IsPayGift and the payGiftList
                // panel, and it also calls ChangeStackPanelStyle before saving.
                bool isEnabled = this.TycoonPayGiftCheckBox.IsChecked.Value;
                this.currentSetting.FunctSetting.GiftSetting.IsPayGift = isEnabled;
                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(payGiftList, isEnabled);
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderHeadCheckBox)
            {
                // The pay per-field switches follow the same one-flag-then-save pattern as the
                // free ones, each writing an IsPay field that pairs with the matching IsFree
                // field.
                this.currentSetting.FunctSetting.GiftSetting.IsPayUserIcon = this.PayGiftSenderHeadCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftNameCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayName = this.PayGiftNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftCountCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayNumber = this.PayGiftCountCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftComboCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayCombo = this.PayGiftComboCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderNameCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayUserName = this.PayGiftSenderNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderLevelCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayUserLevel = this.PayGiftSenderLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderTitleCheckBox)
            {
                // As on the free side, Title maps to IsPayUserRank, RoomTitle to IsPayRoomRank and
                // NobleTitle to IsPayRankLord.
                this.currentSetting.FunctSetting.GiftSetting.IsPayUserRank = this.PayGiftSenderTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderRoomTitleCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayRoomRank = this.PayGiftSenderRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSenderNobleTitleCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayRankLord = this.PayGiftSenderNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftPlatformVipCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayVip = this.PayGiftPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.PayGiftSendTimeCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsPayTime = this.PayGiftSendTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            // GiftRuleShowPayGiftCheckBox and GiftMergeCheckBox each sit in their own if, outside
            // both chains, so they are tested for every sender. Each writes a single gift-wide
            // flag, IsShowPay or IsGiftMerge, that is not split into free and pay.
            if (sender == this.GiftRuleShowPayGiftCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsShowPay = this.GiftRuleShowPayGiftCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            // This is an independent test like the one above. A click on
            // GiftRuleShowPayGiftCheckBox still reaches this comparison, which fails and writes
            // nothing.
            if (sender == this.GiftMergeCheckBox)
            {
                this.currentSetting.FunctSetting.GiftSetting.IsGiftMerge = this.GiftMergeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
        }

        /// <summary>
        /// 设置检测事件(礼物设置)
        /// </summary>
        private void GiftFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            //礼物过滤
            if (this.currentSetting == null)
                return;
            // The try block covers GetWpfFont, the write-back and SaveSetting. Any exception from
            // them is logged, and the click then ends without telling the user.
            try
            {
                if (sender == this.FreeGiftFontStyleSetButton)
                {
                    // GetWpfFont is given the stored FreeFont, and its return value replaces it.
                    // The result first lands in the shared font field, which therefore holds
                    // whatever font was last returned to any font button in this control.
                    font = GetWpfFont(this.currentSetting.FunctSetting.GiftSetting.FreeFont);
                    // If GetWpfFont throws, this assignment and the save are skipped, and FreeFont
                    // keeps its old value.
                    this.currentSetting.FunctSetting.GiftSetting.FreeFont = font;
                    this.SaveSetting();
                }
                else if (sender == this.PayGiftFontStyleSetButton)
                {
                    // This is the pay-gift counterpart. It reads and writes PayFont through the
                    // same shared font field, so font is overwritten here as well.
                    font = GetWpfFont(this.currentSetting.FunctSetting.GiftSetting.PayFont);
                    this.currentSetting.FunctSetting.GiftSetting.PayFont = font;
                    this.SaveSetting();
                }
            }
            catch (Exception er)
            {
                // Only er.Message is written, at Error level through the CalabashTools.Log alias.
                // The exception type and stack trace are not recorded.
                Log.Write(er.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 主题色彩选择按钮(礼物设置)
        /// </summary>
        private void GiftColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            //礼物过滤
            if (currentSetting == null)
                return;
            // Every color branch runs inside this single try. The first exception in any of its
            // steps stops the remaining steps of that branch and is only logged.
            try
            {
                // Each color branch takes the same five steps. It gets a color string from
                // GetWpfColor, seeded with the stored value, then stores it, calls SaveSetting,
                // converts it with ColorUtils.Convert, and paints the branch's preview rectangle
                // with FillRectangle.
                if (sender == FreeGiftNameColorSelectButton)
                {
                    //控制字体颜色
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNameColor);
                    // The model keeps colors as strings. That string form is what gets stored and
                    // saved, and conversion to a WPF Color happens only to paint the preview.
                    currentSetting.FunctSetting.GiftSetting.FreeNameColor = colorString;
                    SaveSetting();
                    // The type is spelled out in full because both System.Drawing and
                    // System.Windows.Media are imported and each defines a Color type, so a bare
                    // Color would be ambiguous and would not compile.
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    // The save has already run by this point. If ColorUtils.Convert or
                    // FillRectangle throws, the new string stays in the saved setting while the
                    // rectangle keeps its old fill, and the catch only logs.
                    FillRectangle(FreeGiftNameRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftCountColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeNumberColor);
                    currentSetting.FunctSetting.GiftSetting.FreeNumberColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftCountRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftComboColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeComboColor);
                    currentSetting.FunctSetting.GiftSetting.FreeComboColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftComboRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSenderNameColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserNameColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSenderNameRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSenderLevelColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserLevelColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSenderLevelRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSenderTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeUserRankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSenderTitleRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSenderRoomTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRoomRankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSenderRoomTitleRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSenderNobleTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.FreeRankLordColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSenderNobleTitleRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftPlatformVipColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeVipColor);
                    currentSetting.FunctSetting.GiftSetting.FreeVipColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftPlatformVipRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftSendTimeColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeTimeColor);
                    currentSetting.FunctSetting.GiftSetting.FreeTimeColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftSendTimeRectangle, wpfColor);
                }
                else if (sender == this.FreeGiftIndividualColorSelectButton)
                {
                    // The free Individual color has a picker and a preview rectangle but no switch
                    // in GiftCheckBox_Click, so this handler is the only place in this code that
                    // sets FreeIndividualColor.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.FreeIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.FreeIndividualColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(FreeGiftIndividualRectangle, wpfColor);
                }
                else if (sender == this.PayGiftNameColorSelectButton)
                {
                    // The pay-gift color branches continue the same else-if chain. In
                    // GiftCheckBox_Click, by contrast, free and pay are split into separate if
                    // chains.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayNameColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftNameRectangle, wpfColor);
                }
                else if (sender == this.PayGiftCountColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayNumberColor);
                    currentSetting.FunctSetting.GiftSetting.PayNumberColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftCountRectangle, wpfColor);
                }
                else if (sender == this.PayGiftComboColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayComboColor);
                    currentSetting.FunctSetting.GiftSetting.PayComboColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftComboRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSenderNameColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserNameColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserNameColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSenderNameRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSenderLevelColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserLevelColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserLevelColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSenderLevelRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSenderTitleColorSelectButton)
                {
                    // Color fields use the same name mapping as the switches: SenderTitle is
                    // stored as PayUserRankColor, RoomTitle as PayRoomRankColor and NobleTitle as
                    // PayRankLordColor.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayUserRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayUserRankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSenderTitleRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSenderRoomTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRoomRankColor);
                    currentSetting.FunctSetting.GiftSetting.PayRoomRankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSenderRoomTitleRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSenderNobleTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayRankLordColor);
                    currentSetting.FunctSetting.GiftSetting.PayRankLordColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSenderNobleTitleRectangle, wpfColor);
                }
                else if (sender == this.PayGiftPlatformVipColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayVipColor);
                    currentSetting.FunctSetting.GiftSetting.PayVipColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftPlatformVipRectangle, wpfColor);
                }
                else if (sender == this.PayGiftSendTimeColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayTimeColor);
                    currentSetting.FunctSetting.GiftSetting.PayTimeColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftSendTimeRectangle, wpfColor);
                }
                else if (sender == this.PayGiftIndividualColorSelectButton)
                {
                    // This is the last branch. A sender that matches none of the buttons leaves
                    // every color field unchanged and triggers no save.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.GiftSetting.PayIndividualColor);
                    currentSetting.FunctSetting.GiftSetting.PayIndividualColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(PayGiftIndividualRectangle, wpfColor);
                }
            }
            catch (Exception er)
            {
                // This is the same handling as in the font handler: only the message is logged, at
                // Error level, and no color field is rolled back.
                Log.Write(er.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 文本框内容改变(礼物设置)
        /// </summary>
        private void GiftTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes that arrive while currentSetting is null are dropped, not stored for
            // later, so the model only reflects edits made after a setting is assigned.
            if (currentSetting == null) return;

            // TextChanged is raised on each edit, so every keystroke in a format box rewrites the
            // model, refreshes the preview and calls SaveSetting.
            if (sender == this.FreeGiftShowStyleTextBox)//免费礼物样式
            {
                // Text is already a string, so ToString returns it unchanged. Trim removes only
                // outer whitespace, so "  ab c  " is stored as "ab c" with the inner space kept.
                currentSetting.FunctSetting.GiftSetting.FreeFormat = FreeGiftShowStyleTextBox.Text.ToString().Trim();
                // The steps run in a fixed order: the model is assigned first, then the preview
                // refresh runs, then the save. Nothing here catches an exception from the refresh
                // or the save.
                RefreshFreeGiftFormatDisplay();
                this.SaveSetting();
            }
            else if (sender == this.PayGiftValueTextBox)
            {
                // A blank or all-space box is skipped, so clearing it leaves the previous Cost in
                // place. For example, the text "   " trims to empty, and neither Cost nor the
                // saved setting changes.
                if (!string.IsNullOrEmpty(PayGiftValueTextBox.Text.ToString().Trim()))
                {
                    // The numeric value comes from the text box's own Number property rather than
                    // being parsed here. Whatever that property returns for non-blank text is
                    // stored as Cost.
                    double costValue = this.PayGiftValueTextBox.Number;
                    this.currentSetting.FunctSetting.GiftSetting.Cost = costValue;
                    this.SaveSetting();
                }
            }
            else if (sender == this.PayGiftShowStyleTextBox)//付费礼物样式
            {
                // This mirrors the free-gift format branch, with the same trim, then the pay
                // preview refresh, then the save.
                currentSetting.FunctSetting.GiftSetting.PayFormat = PayGiftShowStyleTextBox.Text.ToString().Trim();
                RefreshPayGiftFormatDisplay();
                this.SaveSetting();
            }
        }
        #endregion
        #region 进出场
        /// <summary>
        /// 复选框事件（进出场提示设置开关）
        /// </summary>
        private void JoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The join handlers use the same null guard as the gift handlers, so clicks made
            // before a setting is assigned change nothing.
            if (this.currentSetting == null)
                return;
            // One else-if chain covers both the normal and the super-manager groups. The
            // super-manager group has four switches here: icon, role, name and time.
            if (sender == this.NormalJoinHeadCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsUserIcon = this.NormalJoinHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == this.NormalJoinRoleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsRole = this.NormalJoinRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinNameCheckBox)
            {
                // Names differ from fields here too: Name writes IsUser, Action writes IsJoinAct,
                // Title writes IsRank, RoomTitle writes IsRoomRank and NobleTitle writes
                // IsRankLord.
                currentSetting.FunctSetting.JoinSetting.IsUser = this.NormalJoinNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinVehicleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsVehicle = this.NormalJoinVehicleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinActionCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsJoinAct = this.NormalJoinActionCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinLevelCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsLevel = this.NormalJoinLevelCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinTitleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsRank = this.NormalJoinTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsRoomRank = this.NormalJoinRoomTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsRankLord = this.NormalJoinNobleTitleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsVip = this.NormalJoinPlatformVipCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.NormalJoinTimeCheckBox)
            {
                // Unlike the gift master switches, no join switch calls ChangeStackPanelStyle.
                // Each one only writes its flag and saves.
                currentSetting.FunctSetting.JoinSetting.IsJoinTime = this.NormalJoinTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrJoinHeadCheckBox)
            {
                // The super-manager flags are separate IsSuper fields, so toggling one never
                // changes the matching normal join flag.
                currentSetting.FunctSetting.JoinSetting.IsSuperUserIcon = this.SuperMgrJoinHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == this.SuperMgrJoinRoleCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsSuperRole = this.SuperMgrJoinRoleCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrJoinNameCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsSuperUser = this.SuperMgrJoinNameCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
            else if (sender == this.SuperMgrJoinTimeCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime = this.SuperMgrJoinTimeCheckBox.IsChecked.Value;
                this.SaveSetting();
            }
        }

        /// <summary>
        /// 设置检测事件(进出场提示设置开关)
        /// </summary>
        private void JoinFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentSetting == null)
                return;
            try
            {
                // This follows the same pattern as the gift font buttons. The normal group uses
                // JoinFont, and the super-manager group uses SuperFont.
                if (sender == this.NormalJoinFontStyleSetButton)
                {
                    // The result passes through the shared font field here as well, so after this
                    // call font holds the join font just returned.
                    font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.JoinFont);
                    this.currentSetting.FunctSetting.JoinSetting.JoinFont = font;
                    this.SaveSetting();
                }
                else if (sender == this.SuperMgrJoinFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.SuperFont);
                    this.currentSetting.FunctSetting.JoinSetting.SuperFont = font;
                    this.SaveSetting();
                }

            }
            catch (Exception er)
            {
                // Exceptions from GetWpfFont or SaveSetting end here. They are logged at Error
                // level, and the stored JoinFont or SuperFont stays as it was before the failing
                // step.
                Log.Write(er.Message, Log.LogType.Error);

            }
        }

        /// <summary>
        /// 主题色彩选择按钮(进出场设置)
        /// </summary>
        private void JoinColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
                return;
            try
            {
                // The normal join colors have no branch for the icon; the icon is only toggled in
                // JoinCheckBox_Click. Colors start here with the role field.
                if (sender == NormalJoinRoleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoleColor);
                    currentSetting.FunctSetting.JoinSetting.RoleColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinRoleRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinNameColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.UserColor);
                    currentSetting.FunctSetting.JoinSetting.UserColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinNameRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinVehicleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VehicleColor);
                    currentSetting.FunctSetting.JoinSetting.VehicleColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinVehicleRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinActionColorSelectButton)
                {
                    // The Action button is stored as JoinActColor, matching the IsJoinAct switch,
                    // just as the Title button is stored as RankColor.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinActColor);
                    currentSetting.FunctSetting.JoinSetting.JoinActColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinActionRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinLevelColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.LevelColor);
                    currentSetting.FunctSetting.JoinSetting.LevelColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinLevelRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankColor);
                    currentSetting.FunctSetting.JoinSetting.RankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinTitleRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinRoomTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoomRankColor);
                    currentSetting.FunctSetting.JoinSetting.RoomRankColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinRoomTitleRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinNobleTitleColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankLordColor);
                    currentSetting.FunctSetting.JoinSetting.RankLordColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinNobleTitleRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinPlatformVipColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VipColor);
                    currentSetting.FunctSetting.JoinSetting.VipColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinPlatformVipRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinTimeColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinTimeColor);
                    currentSetting.FunctSetting.JoinSetting.JoinTimeColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinTimeRectangle, wpfColor);
                }
                else if (sender == this.NormalJoinIndividualColorSelectButton)
                {
                    // JoinIndividualColor, like the gift Individual colors, has a color button
                    // here but no matching switch in JoinCheckBox_Click.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinIndividualColor);
                    currentSetting.FunctSetting.JoinSetting.JoinIndividualColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(NormalJoinIndividualRectangle, wpfColor);
                }
                else if (sender == this.SuperMgrJoinRoleColorSelectButton)
                {
                    // The super-manager colors cover role, name, time and individual color. Each
                    // is stored in its own SuperXxxColor field, separate from the normal join
                    // colors.
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperRoleColor);
                    currentSetting.FunctSetting.JoinSetting.SuperRoleColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(SuperMgrJoinRoleRectangle, wpfColor);
                }
                else if (sender == this.SuperMgrJoinNameColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperUserColor);
                    currentSetting.FunctSetting.JoinSetting.SuperUserColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(SuperMgrJoinNameRectangle, wpfColor);
                }
                else if (sender == this.SuperMgrJoinTimeColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor);
                    currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(SuperMgrJoinTimeRectangle, wpfColor);
                }
                else if (sender == this.SuperMgrJoinIndividualColorSelectButton)
                {
                    string colorString = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor);
                    currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor = colorString;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(colorString);
                    FillRectangle(SuperMgrJoinIndividualRectangle, wpfColor);
                }
            }
            catch (Exception er)
            {
                // This catch has the same scope as in the gift color handler. If Convert or
                // FillRectangle fails after the save, the new color string remains saved.
                Log.Write(er.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 文本框内容改变(进出场设置)
        /// </summary>
        private void JoinTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This is the same guard as in GiftTextBox_TextChanged: edits made while
            // currentSetting is null are discarded.
            if (this.currentSetting == null)
                return;
            if (sender == this.NormalJoinShowStyleTextBox)
            {
                // Every edit to the normal format box stores the trimmed text in JoinFormat,
                // refreshes the normal join preview, then calls SaveSetting.
                currentSetting.FunctSetting.JoinSetting.JoinFormat = this.NormalJoinShowStyleTextBox.Text.ToString().Trim();
                RefreshNormalJoinFormatDisplay();
                this.SaveSetting();
            }
            else if(sender == SuperMgrJoinShowStyleTextBox)
            {
                // The super-manager format is stored separately in SuperFormat and has its own
                // preview refresh, so editing it leaves JoinFormat untouched.
                currentSetting.FunctSetting.JoinSetting.SuperFormat = this.SuperMgrJoinShowStyleTextBox.Text.ToString().Trim();
                RefreshSuperMgrJoinFormatDisplay();
                this.SaveSetting();
            }
        }
        #endregion
        #endregion
    }
}
