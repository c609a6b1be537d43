/*
 * Handles the user's edits on the tycoon tab for the follow, notice and sign-in sections and for
 * the list window's look, including checkboxes, font and color pickers, format boxes, radio
 * buttons, sliders and numeric boxes. Most handlers first return when currentSetting is null, then
 * pick a branch by comparing sender with a named control. The chosen branch writes the new value
 * into currentSetting and calls SaveSetting, which folds that working copy back into settings and
 * writes it out as JSON. Color and font branches open a picker through GetWpfColor or GetWpfFont,
 * and color branches then repaint a preview rectangle through FillRectangle. Format boxes queue a
 * preview refresh on the dispatcher before saving.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using CalabashFont;
using CalabashTools;
using Calabash.Dialog;
using DanmuPro.BLL;
using DanmuPro.Model;
using Control = System.Windows.Controls.Control;
using DanmuPro.Model.Settings;
using System.Windows.Input;
using System.Windows.Shapes;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// TycoonTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonTabItem : UserControl
    {
        #region 跟随

        /// <summary>
        /// 跟随选项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // With no working copy loaded there is nothing to write into, and SaveSetting would
            // dereference currentSetting, so every setting handler starts with this guard.
            if (currentSetting == null)
            {
                return;
            }

            // 复选框选中与否透明度变化通过绑定完成,不在此赋值

            if (sender == FollowHeadCheckBox)
            {
                // 弹幕头像选项点击
                currentSetting.FunctSetting.FollowSetting.IsUserIcon = FollowHeadCheckBox.IsChecked.Value;

                // IsChecked is a nullable bool, and reading .Value assumes a two-state box, since
                // an indeterminate (null) state throws InvalidOperationException.
                SaveSetting();
                // Returning after each matched branch means one click changes exactly one flag; a
                // sender that matches no branch falls through and saves nothing.
                return;
            }
            else if (sender == FollowRoleCheckBox)
            {
                // 弹幕身份选项点击
                currentSetting.FunctSetting.FollowSetting.IsRole = FollowRoleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowNameCheckBox)
            {
                // 弹幕昵称选项点击
                currentSetting.FunctSetting.FollowSetting.IsUser = FollowNameCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowLevelCheckBox)
            {
                // 弹幕等级选项点击
                currentSetting.FunctSetting.FollowSetting.IsLevel = FollowLevelCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowTitleCheckBox)
            {
                // 用户粉丝牌选项点击
                currentSetting.FunctSetting.FollowSetting.IsRank = FollowTitleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowRoomTitleCheckBox)
            {
                // 房间勋章选项点击
                currentSetting.FunctSetting.FollowSetting.IsRoomRank = FollowRoomTitleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowNobleTitleCheckBox)
            {
                // 房间贵族选项点击
                currentSetting.FunctSetting.FollowSetting.IsRankLord = FollowNobleTitleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowPlatformVipCheckBox)
            {
                // 平台认证选项点击
                currentSetting.FunctSetting.FollowSetting.IsVip = FollowPlatformVipCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == FollowTimeCheckBox)
            {
                // 跟随时间选项点击
                currentSetting.FunctSetting.FollowSetting.IsFollowTime = FollowTimeCheckBox.IsChecked.Value;

                SaveSetting();
                // Follow uses IsFollowTime where the sign-in section below uses IsSignInTime; the
                // two time flags are separate settings.
                return;
            }
        }

        /// <summary>
        /// 弹幕字体样式设置按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FollowFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            {
                // Same guard as the checkbox handler; the extra braces around the body only open a
                // nested block and do not change the flow.
                if (currentSetting == null)
                {
                    return;
                }

                try
                {
                    // 弹幕行样式选项卡内容
                    if (sender == FollowFontStyleSetButton)
                    {
                        // GetWpfFont seeds the dialog with the stored font string and returns
                        // either the newly serialized font or that same string, so writing it back
                        // after a cancel leaves the setting unchanged. The result is assigned to
                        // the class-level font member, not to a local, so that member keeps the
                        // last value.
                        font = GetWpfFont(currentSetting.FunctSetting.FollowSetting.ContentFont);
                        currentSetting.FunctSetting.FollowSetting.ContentFont = font;

                        // Saving happens whether or not the user picked a new font; after a cancel
                        // the same string is written back.
                        SaveSetting();
                    }

                    // 行间字体样式选择按钮随字体样式变化而变化,不需要主动赋值Text属性
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged; the stack trace is dropped and the
                    // user sees no dialog.
                    Log.Write(ex.Message, Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// 颜色选择按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FollowColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {
                // Declared once for all branches; each branch assigns both before use.
                string color;
                Color realColor;
                // Every branch does the same four steps: pick starting from the stored color,
                // store the result, save, then convert the string to a Color and repaint the
                // matching preview. Because saving comes before the conversion, a failure in
                // ColorUtils.Convert still leaves the new color persisted and is logged by the
                // catch below.
                if (sender == FollowRoleColorSelectButton)
                {
                    // 跟随选项卡身份颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoleColor);
                    currentSetting.FunctSetting.FollowSetting.RoleColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    // FillRectangle skips a null rectangle instead of throwing, so the handler
                    // still returns normally.
                    FillRectangle(FollowRoleRectangle, realColor);
                    return;
                }
                else if (sender == FollowNameColorSelectButton)
                {
                    // 跟随选项卡昵称颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.UserColor);
                    currentSetting.FunctSetting.FollowSetting.UserColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowNameRectangle, realColor);
                    return;
                }
                else if (sender == FollowLevelColorSelectButton)
                {
                    // 跟随选项卡等级颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.LevelColor);
                    currentSetting.FunctSetting.FollowSetting.LevelColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowLevelRectangle, realColor);
                    return;
                }
                else if (sender == FollowTitleColorSelectButton)
                {
                    // 跟随选项卡用户粉丝牌颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankColor);
                    currentSetting.FunctSetting.FollowSetting.RankColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowTitleRectangle, realColor);
                    return;
                }
                else if (sender == FollowRoomTitleColorSelectButton)
                {
                    // 跟随选项卡房间勋章颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoomRankColor);
                    currentSetting.FunctSetting.FollowSetting.RoomRankColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowRoomTitleRectangle, realColor);
                    return;
                }
                else if (sender == FollowNobleTitleColorSelectButton)
                {
                    // 跟随选项卡房间贵族颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankLordColor);
                    currentSetting.FunctSetting.FollowSetting.RankLordColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowNobleTitleRectangle, realColor);
                    return;
                }
                else if (sender == FollowPlatfromVipColorSelectButton)
                {
                    // 跟随选项卡平台认证颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.VipColor);
                    currentSetting.FunctSetting.FollowSetting.VipColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowPlatformVipRectangle, realColor);
                    return;
                }
                else if (sender == FollowTimeColorSelectButton)
                {
                    // 跟随选项卡跟随时间颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowTimeColor);
                    currentSetting.FunctSetting.FollowSetting.FollowTimeColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowTimeRectangle, realColor);
                    return;
                }
                else if (sender == FollowIndividualColorSelectButton)
                {
                    // 跟随选项卡跟随个性化颜色
                    color = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowIndividualColor);
                    currentSetting.FunctSetting.FollowSetting.FollowIndividualColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(FollowIndividualRectangle, realColor);
                    return;
                }
            }
            catch (Exception ex)
            {
                // One catch covers the picker, the conversion and SaveSetting for all nine follow
                // colors. A failure after SaveSetting leaves the stored color changed but the
                // preview not repainted.
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 显示格式文本框输入变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FollowTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // TextChanged fires on every keystroke, so each typed character re-stores the trimmed
            // format, queues a preview refresh and rewrites the settings file.
            if (sender == FollowShowStyleTextBox)
            {
                // 弹幕行间格式文本框内容更改事件
                currentSetting.FunctSetting.FollowSetting.FollowFormat = FollowShowStyleTextBox.Text.ToString().Trim();

                // 格式转换效果显示
                RefreshFollowFormatDisplay();

                // RefreshFollowFormatDisplay only queues work on the dispatcher, so the preview is
                // rebuilt after this save and from the box's untrimmed Text. For example, "  {x} "
                // is stored as "{x}", while the preview converts "  {x} ".
                SaveSetting();
                return;
            }
        }

        #endregion 跟随

        #region 公告

        /// <summary>
        /// 公告选项点击事件
        /// 复选框选中与否透明度变化通过绑定完成,不在此赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoticeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }
            // 复选框选中与否透明度变化通过绑定完成,不在此赋值

            if (sender == NoticeInfoCheckBox)
            {
                // 消息点击
                currentSetting.FunctSetting.NoticeSetting.IsInfo = NoticeInfoCheckBox.IsChecked.Value;
                // Notice flags follow severity: the info box maps to IsInfo, error to IsErr and
                // warning to IsWarning, and each click saves only the flag it changed.
                SaveSetting();
                return;
            }
            else if (sender == NoticeErrorCheckBox)
            {
                // 严重点击
                currentSetting.FunctSetting.NoticeSetting.IsErr = NoticeErrorCheckBox.IsChecked.Value;
                SaveSetting();
                return;
            }
            else if (sender == NoticeWarnCheckBox)
            {
                // 警告点击
                currentSetting.FunctSetting.NoticeSetting.IsWarning = NoticeWarnCheckBox.IsChecked.Value;
                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 弹幕字体样式设置按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoticeFontStyleButton_Click(object sender, RoutedEventArgs e)
        {
            {
                if (currentSetting == null)
                {
                    return;
                }

                try
                {
                    // 弹幕行样式选项卡内容
                    if (sender == NoticeFontStyleButton)
                    {
                        // Same picker round trip as the follow font button, but it reads and
                        // writes NoticeSetting.ContentFont; after a cancel the original string is
                        // stored again.
                        font = GetWpfFont(currentSetting.FunctSetting.NoticeSetting.ContentFont);
                        currentSetting.FunctSetting.NoticeSetting.ContentFont = font;

                        SaveSetting();
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message, Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// 颜色选择按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoticeColorButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {
                string color;
                Color realColor;
                // These branches map to InfoColor, ErrColor and WarningColor with the same pick,
                // store, save, repaint flow as the follow colors. Only the sender comparison links
                // a button to its field and rectangle.
                if (sender == NoticeInfoColorButton)
                {
                    // 公告消息颜色
                    color = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.InfoColor);
                    currentSetting.FunctSetting.NoticeSetting.InfoColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(NoticeInfoColorRectangle, realColor);
                    return;
                }
                else if (sender == NoticeErrorButton)
                {
                    color = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.ErrColor);
                    currentSetting.FunctSetting.NoticeSetting.ErrColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(NoticeErrorRectangle, realColor);
                    return;
                }
                else if (sender == NoticeWarnButton)
                {
                    color = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.WarningColor);
                    currentSetting.FunctSetting.NoticeSetting.WarningColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(NoticeWarnRectangle, realColor);
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the three branches is logged by message only; if it
                // happens after SaveSetting the new color is already persisted.
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        #endregion 公告

        #region 签到

        /// <summary>
        /// 签到选项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignInCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // 复选框选中与否透明度变化通过绑定完成,不在此赋值

            if (sender == SignInHeaderCheckBox)
            {
                // 弹幕头像选项点击
                currentSetting.FunctSetting.SignInSetting.IsUserIcon = SignInHeaderCheckBox.IsChecked.Value;

                // Sign-in flags mirror the follow ones, except that this section adds IsContent
                // and uses IsSignInTime instead of a follow-time flag.
                SaveSetting();
                return;
            }
            else if (sender == SignInRoleCheckBox)
            {
                // 弹幕身份选项点击
                currentSetting.FunctSetting.SignInSetting.IsRole = SignInRoleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == UserNameCheckBox)
            {
                // 弹幕昵称选项点击
                currentSetting.FunctSetting.SignInSetting.IsUser = UserNameCheckBox.IsChecked.Value;

                // Several sign-in controls have generic names such as UserNameCheckBox and
                // PlatformVipCheckBox, while follow uses Follow-prefixed names; the sender test is
                // the only link between a control and its setting, so renaming a control means
                // updating this comparison.
                SaveSetting();
                return;
            }
            else if (sender == UserContentCheckBox)
            {
                // 弹幕内容点击
                currentSetting.FunctSetting.SignInSetting.IsContent = UserContentCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == UserLevelCheckBox)
            {
                // 弹幕等级选项点击
                currentSetting.FunctSetting.SignInSetting.IsLevel = UserLevelCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == UserRoomTitleCheckBox)
            {
                // 房间勋章选项点击
                currentSetting.FunctSetting.SignInSetting.IsRoomRank = UserRoomTitleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == UserNobelTitleCheckBox)
            {
                // 房间贵族选项点击
                currentSetting.FunctSetting.SignInSetting.IsRankLord = UserNobelTitleCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == PlatformVipCheckBox)
            {
                // 平台认证选项点击
                currentSetting.FunctSetting.SignInSetting.IsVip = PlatformVipCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == SignInTimeCheckBox)
            {
                // 签到时间选项点击
                currentSetting.FunctSetting.SignInSetting.IsSignInTime = SignInTimeCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 弹幕字体样式设置按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignInFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            {
                if (currentSetting == null)
                {
                    return;
                }

                try
                {
                    // 弹幕行样式选项卡内容
                    if (sender == SignInFontStyleSetButton)
                    {
                        // Same font round trip as the follow and notice buttons, against
                        // SignInSetting.ContentFont.
                        font = GetWpfFont(currentSetting.FunctSetting.SignInSetting.ContentFont);
                        currentSetting.FunctSetting.SignInSetting.ContentFont = font;

                        SaveSetting();
                    }

                    // 行间字体样式选择按钮随字体样式变化而变化,不需要主动赋值Text属性
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message, Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// 颜色选择按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignInColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {
                string color;
                Color realColor;
                // Nine branches, one per sign-in color, each doing pick, store, save, repaint; a
                // sender that matches none leaves the if chain without saving.
                if (sender == SignInRoleColorSelectButton)
                {
                    // 签到选项卡身份颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoleColor);
                    currentSetting.FunctSetting.SignInSetting.RoleColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(SignInRoleRectangle, realColor);
                    return;
                }
                else if (sender == UserNameColorSelectButton)
                {
                    // 签到选项卡昵称颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.UserColor);
                    currentSetting.FunctSetting.SignInSetting.UserColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(UserNameRectangle, realColor);
                    return;
                }
                else if (sender == UserContentColorSelectButton)
                {
                    // 签到选项卡内容颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.ContentColor);
                    // Within this handler, ContentColor exists only for sign-in; its visibility
                    // flag is IsContent, set through UserContentCheckBox.
                    currentSetting.FunctSetting.SignInSetting.ContentColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(UserContentRectangle, realColor);
                    return;
                }
                else if (sender == UserLevelColorSelectButton)
                {
                    // 签到选项卡等级颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.LevelColor);
                    currentSetting.FunctSetting.SignInSetting.LevelColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(UserLevelRectangle, realColor);
                    return;
                }
                else if (sender == UserRoomTitleColorSelectButton)
                {
                    // 签到选项卡房间勋章颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoomRankColor);
                    currentSetting.FunctSetting.SignInSetting.RoomRankColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(UserRoomTitleRectangle, realColor);
                    return;
                }
                else if (sender == UserNobelTitleColorSelectButton)
                {
                    // 签到选项卡房间贵族颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RankLordColor);
                    currentSetting.FunctSetting.SignInSetting.RankLordColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(UserNobelTitleRectangle, realColor);
                    return;
                }
                else if (sender == PlatformVipColorSelectButton)
                {
                    // 签到选项卡平台认证颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.VipColor);
                    currentSetting.FunctSetting.SignInSetting.VipColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(PlatformVipRectangle, realColor);
                    return;
                }
                else if (sender == SignInTimeColorSelectButton)
                {
                    // 签到选项卡签到时间颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInTimeColor);
                    currentSetting.FunctSetting.SignInSetting.SignInTimeColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(SignInTimeRectangle, realColor);
                    return;
                }
                else if (sender == SignInIndividualColorSelectButton)
                {
                    // 签到选项卡签到个性化颜色
                    color = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInIndividualColor);
                    currentSetting.FunctSetting.SignInSetting.SignInIndividualColor = color;

                    SaveSetting();

                    // 设置当前框框的内容
                    realColor = ColorUtils.Convert(color);
                    FillRectangle(SignInIndividualRectangle, realColor);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Logs the message of any failure from the nine color branches; the preview is not
                // repainted when the exception comes after saving.
                Log.Write(ex.Message, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 显示格式文本框输入变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignInShowStyleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // Same per-keystroke flow as FollowTextBox_TextChanged, but it writes SignInFormat and
            // refreshes the sign-in preview. The stored format is trimmed, while the preview is
            // built from the raw box text.
            if (sender == SignInShowStyleTextBox)
            {
                // 弹幕行间格式文本框内容更改事件
                currentSetting.FunctSetting.SignInSetting.SignInFormat = SignInShowStyleTextBox.Text.ToString().Trim();

                // 格式转换效果显示
                RefreshSignInFormatDisplay();

                SaveSetting();
                return;
            }

        }

        #endregion 签到

        #region 功能设置面板

        /// <summary>
        /// 切换到功能(土豪)点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchToFunctionSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Collapsed, unlike Hidden, also frees the style panel's layout space, so only the
            // function panel takes room.
            TycoonFunctionStackPanel.Visibility = Visibility.Visible;
            TycoonStyleStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 表面CheckBox选项点击事件
        /// 复选框选中与否透明度变化通过绑定完成,不在此赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SurfaceCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // These flags belong to StyleSetting, which holds the list window's look, not to
            // FunctSetting.
            if (sender == DanmuListWindowTopmostCheckBox)
            {
                // 弹幕窗口置顶
                currentSetting.StyleSetting.IsTop = DanmuListWindowTopmostCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == DanmuListMouseThroughCheckBox)
            {
                // 鼠标穿透,选中时弹窗提示确认
                bool ison = DanmuListMouseThroughCheckBox.IsChecked.Value;
                // Turning mouse-through on is not saved here; the handler returns right after
                // showing the question, and the dialog callback decides the final state.
                if (ison)
                {
                    //鼠标穿透专属提示
                    DialogBLL.Question("土豪列表不建议开启鼠标穿透功能，确定要开启此功能吗？", "提示", "确认打开", "我再想想", new Action<DialogResult>(delegate (DialogResult dr)
                    {
                        // The callback sets both the checkbox state and the stored flag from the
                        // dialog result, then saves.
                        DanmuListMouseThroughCheckBox.IsChecked = (DialogResult.OK == dr);
                        // On OK both the checkbox and IsMousePenet become true. On any other
                        // result the checkbox is unchecked and false is saved, which undoes the
                        // click.
                        currentSetting.StyleSetting.IsMousePenet = (DialogResult.OK == dr);
                        SaveSetting();
                    }));
                    // Returning here keeps the code below from saving the click-time true before
                    // the user has answered.
                    return;
                }

                // When turning off, the flag is saved right away from the click-time value.
                currentSetting.StyleSetting.IsMousePenet = ison;

                // Turning mouse-through off needs no confirmation, so the value read at click time
                // is saved directly.
                SaveSetting();

                return;
            }
            else if (sender == DanmuListBackgroundCheckBox)
            {
                // 背景色
                currentSetting.StyleSetting.IsBg = DanmuListBackgroundCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == DanmuListBorderCheckBox)
            {
                // 边框色
                currentSetting.StyleSetting.IsFrame = DanmuListBorderCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
            else if (sender == DanmuListBorderCornerCheckBox)
            {
                // 边框圆角
                currentSetting.StyleSetting.IsRound = DanmuListBorderCornerCheckBox.IsChecked.Value;

                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 表面RadioButton选项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SurfaceRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // Each branch reads both flags from both radio buttons, so IsLingering and
            // IsDisapplear match the two buttons' states after a click instead of assuming one is
            // the inverse of the other.
            if (sender == DanmuListStayModeRadioButton)
            {
                // 常驻
                currentSetting.StyleSetting.IsLingering = DanmuListStayModeRadioButton.IsChecked.Value;
                currentSetting.StyleSetting.IsDisapplear = DanmuListDisappearModeRadioButton.IsChecked.Value;

                SaveSetting();

                // 改为只读防止写入字符串导致取值错误闪退
                DanmuListStayTimeTextBox.IsReadOnly = true;

                // The grey background marks the stay-time box as read-only; the disappear branch
                // sets it back to white.
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(ColorUtils.Convert("#FFE0D9D9"));

                // 常驻模式下禁用测试按钮
                DanmuListDisappearModeTestButton.IsEnabled = false;
                // FindResource throws if the key cannot be found in the resource lookup; the as
                // cast yields null only when the found resource is not a Style.
                DanmuListDisappearModeTestButton.Style = this.FindResource("ButtonStyle_white_noclick") as Style;
                return;
            }
            // 消失
            else if (sender == DanmuListDisappearModeRadioButton)
            {
                currentSetting.StyleSetting.IsDisapplear = DanmuListDisappearModeRadioButton.IsChecked.Value;
                currentSetting.StyleSetting.IsLingering = DanmuListStayModeRadioButton.IsChecked.Value;

                SaveSetting();

                // 改为只读防止写入字符串导致取值错误闪退
                DanmuListStayTimeTextBox.IsReadOnly = false;

                // Making the box editable again lets typed stay times reach
                // SurfaceTextBox_TextChanged and be saved.
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);

                // 消失模式下可以点击进行测试
                DanmuListDisappearModeTestButton.IsEnabled = true;

                DanmuListDisappearModeTestButton.Style = this.FindResource("ButtonStyle_white") as Style;
                return;
            }
        }

        /// <summary>
        /// 表面位置文本框输入变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SurfaceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // The saved value comes from the box's Number property, not from parsing Text here,
            // and every text change saves again.
            if (sender == DanmuListStayTimeTextBox)
            {
                // 常驻输入时间交互
                int stayTime = DanmuListStayTimeTextBox.Number;
                currentSetting.StyleSetting.DisapplearSeconds = stayTime;

                SaveSetting();
                return;
            }
            else if (sender == DanmuListPositionLeftTextBox)
            {
                // 位置方向左
                int left = DanmuListPositionLeftTextBox.Number;
                currentSetting.StyleSetting.Left = left;

                // Left and Top are saved on each keystroke, the same as the stay time.
                SaveSetting();

                return;
            }
            else if (sender == DanmuListPositionTopTextBox)
            {
                // 位置方向上
                int top = DanmuListPositionTopTextBox.Number;
                currentSetting.StyleSetting.Top = top;

                SaveSetting();

                return;
            }
        }

        /// <summary>
        /// 表面滑块值变化事件
        /// 由于滑块不实时更新UI面板,将数值赋值放到ValueChanged事件,只触发一次赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SurfaceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // Value is a double. ToString followed by int.TryParse succeeds only on whole-number
            // text, so 30 becomes "30" and then 30; text that is not a whole number leaves the out
            // value at 0.
            if (sender == DanmuListLinesSlider)
            {
                int.TryParse(DanmuListLinesSlider.Value.ToString(), out int lines);
                currentSetting.StyleSetting.Lines = lines;

                SaveSetting();

                // The label is set from the parsed int, so it shows the same number that was
                // stored.
                DanmuListLinesTextBlock.Text = lines.ToString();
                return;
            }
            else if (sender == DanmuListWidthSlider)
            {
                int.TryParse(DanmuListWidthSlider.Value.ToString(), out int width);
                currentSetting.StyleSetting.Width = width;

                SaveSetting();

                DanmuListWidthTextBlock.Text = width.ToString();
                return;
            }
            else if (sender == DanmuListOpacitySlider)
            {
                int.TryParse(DanmuListOpacitySlider.Value.ToString(), out int danmuOpacity);
                currentSetting.StyleSetting.Opaqueness = danmuOpacity;

                SaveSetting();

                DanmuListOpacityTextBlock.Text = danmuOpacity.ToString();
                return;
            }
            else if (sender == DanmuListBorderThicknessSlider)
            {
                int.TryParse(DanmuListBorderThicknessSlider.Value.ToString(), out int thickness);
                currentSetting.StyleSetting.Thickness = thickness;

                SaveSetting();

                DanmuListBorderThicknessTextBlock.Text = thickness.ToString();
                return;
            }
        }

        /// <summary>
        /// 表面颜色选择按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SurfaceSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // This handler has no try/catch, so an exception from the picker, ColorUtils.Convert
            // or SaveSetting propagates out of the click handler.
            if (sender == DanmuListBackgroudColorSelectButton)
            {
                // 背景色
                string color = GetWpfColor(currentSetting.StyleSetting.BgColor);
                currentSetting.StyleSetting.BgColor = color;

                SaveSetting();

                // 设置当前框框的内容
                Color realColor = ColorUtils.Convert(color);
                FillRectangle(DanmuListBackgroundColorRectangle, realColor);
                return;
            }
            else if (sender == DanmuListBorderColorSelectButton)
            {
                // 边框色
                string color = GetWpfColor(currentSetting.StyleSetting.FrameColor);
                currentSetting.StyleSetting.FrameColor = color;

                SaveSetting();

                // 设置当前框框的内容
                Color realColor = ColorUtils.Convert(color);
                FillRectangle(DanmuListBorderColorRectangle, realColor);
                return;
            }
            else if (sender == DanmuListDisappearModeTestButton)
            {
                // 发送测试弹幕内容
                string danmuSwitch = Encrypt.TEXT("[弹幕助手]：发送了一条测试内容");

                // The test button shares this click handler. It passes a fixed message through
                // Encrypt.TEXT to clientProxy.OnReportMessage and saves nothing;
                // SurfaceRadioButton_Click enables it only in disappear mode.
                clientProxy.OnReportMessage(danmuSwitch);
            }
        }

        /// <summary>
        /// 刷新所有显示格式框的内容
        /// </summary>
        private void RefreshFormatDisplay()
        {
            // Refreshes all seven format previews. Each call only queues a dispatcher job, so this
            // method returns before any preview text changes.
            RefreshAudienceDanmuFormatDisplay();

            RefreshFreeGiftFormatDisplay();

            RefreshPayGiftFormatDisplay();

            RefreshNormalJoinFormatDisplay();

            RefreshSuperMgrJoinFormatDisplay();

            RefreshFollowFormatDisplay();

            RefreshSignInFormatDisplay();
        }

        /// <summary>
        /// 刷新显示弹幕格式框的内容
        /// </summary>
        private void RefreshAudienceDanmuFormatDisplay()
        {
            // BeginInvoke queues the delegate on this control's dispatcher at Normal priority and
            // returns at once. The source box's Text is therefore read when the delegate runs, not
            // when the refresh is requested.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                TycoonDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(TycoonDanmuShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新赠送免费礼物格式框的内容
        /// </summary>
        private void RefreshFreeGiftFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Same queued pattern, converting the free-gift format box into its preview.
                FreeGiftFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(FreeGiftShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新赠送付费礼物格式框的内容
        /// </summary>
        private void RefreshPayGiftFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Same queued pattern for the paid-gift format box.
                PayGiftFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(PayGiftShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新普通进场格式框的内容
        /// </summary>
        private void RefreshNormalJoinFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Same queued pattern for the normal-join format box.
                NormalJoinFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(NormalJoinShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新管理进场格式框的内容
        /// </summary>
        private void RefreshSuperMgrJoinFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Same queued pattern for the super-manager-join format box.
                SuperMgrJoinFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(SuperMgrJoinShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新跟随格式框的内容
        /// </summary>
        private void RefreshFollowFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Called from FollowTextBox_TextChanged and RefreshFormatDisplay; converts the
                // raw, untrimmed follow format.
                FollowFormatDisplayTextBlock.Text = AppBLL.ConvertTycoonDisplayByFormat(FollowShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新签到格式框的内容
        /// </summary>
        private void RefreshSignInFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Called from SignInShowStyleTextBox_TextChanged and RefreshFormatDisplay;
                // converts the raw sign-in format.
                SignInFormatDisplayTextBLock.Text = AppBLL.ConvertTycoonDisplayByFormat(SignInShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 字典导入和导出点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportAndExportButton_Click(object sender, RoutedEventArgs e)
        {
            // This handler has no currentSetting guard and does not call SaveSetting; it only
            // moves text between the filter-word box and a file.
            if (sender == FilterWordsImportButton)
            {
                string inputText = FileIO.GetImportTxt();
                // A null or empty import result stops here and leaves the box as it was.
                if (string.IsNullOrEmpty(inputText))
                {
                    return;
                }

                // 规定文件大小不能大于1M
                double fileSize = Math.Round((inputText.Length / 1024.0));
                // Size is estimated from the character count divided by 1024 and rounded. For
                // example, 1,100,000 characters gives 1074.2, rounded to 1074, which is over 1024
                // and shows the warning; 1,048,576 characters gives exactly 1024 and is allowed.
                if (fileSize > 1024)
                {
                    DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                    return;
                }

                // 移除替换数据后文本框的换行符
                inputText = inputText.Replace(Environment.NewLine, string.Empty);

                // 展示导入的词汇
                DanmuRuleFilterWordsTextBox.Text = inputText;

                // Newlines were removed before filling the box, so lines are joined with no
                // separator; with a "\r\n" NewLine, "a\r\nb" arrives as "ab".
                return;
            }
            // 导出过滤词库到txt
            else if (sender == FilterWordsExportButton)
            {
                // Trimming happens before the empty check, so a box that holds only spaces exports
                // nothing.
                string exportText = DanmuRuleFilterWordsTextBox.Text.Trim();
                // 文本框内容为空则取消保存
                if (string.IsNullOrEmpty(exportText))
                {
                    return;
                }
                FileIO.ExportTxt(exportText);

                return;
            }
        }

        #endregion 功能设置面板

        #region TM方法

        /// <summary>
        /// 功能设置-屏蔽操作主窗体Tab导航
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesktopKeyDown(Object sender, KeyEventArgs e)
        {
            // Marking Tab as handled stops the key from routing further, so focus does not move
            // away through the window's tab navigation.
            if (e.Key == Key.Tab)
            {
                //TBOX的时候不往下传了
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// 框框失去焦点检索为空则回填默认值,Number值防止用户不改动没有字符变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_LostFocus(Object sender, RoutedEventArgs e)
        {
            // 限制时间输入
            if (sender == DanmuListStayTimeTextBox)
            {
                // Each numeric box is treated the same way: if it is left empty when it loses
                // focus, its Number value is written back as text, so the box is not left blank.
                if (string.IsNullOrEmpty(DanmuListStayTimeTextBox.Text))
                {
                    DanmuListStayTimeTextBox.Text = Convert.ToString(DanmuListStayTimeTextBox.Number);
                    return;
                }
            }
            // 显示位置
            else if (sender == DanmuListPositionLeftTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionLeftTextBox.Text))
                {
                    DanmuListPositionLeftTextBox.Text = Convert.ToString(DanmuListPositionLeftTextBox.Number);
                    return;
                }
            }
            else if (sender == DanmuListPositionTopTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionTopTextBox.Text))
                {
                    DanmuListPositionTopTextBox.Text = Convert.ToString(DanmuListPositionTopTextBox.Number);
                    return;
                }
            }
            // 限制字数与过滤保持一致
            else if (sender == DanmuLengthTextBox)
            {
                // The length and paid-gift value boxes get the same refill as the list window's
                // numeric boxes.
                if (string.IsNullOrEmpty(DanmuLengthTextBox.Text))
                {
                    DanmuLengthTextBox.Text = Convert.ToString(DanmuLengthTextBox.Number);
                    return;
                }
            }
            // 赠送付费礼物底片价值
            else if (sender == PayGiftValueTextBox)
            {
                if (string.IsNullOrEmpty(PayGiftValueTextBox.Text))
                {
                    PayGiftValueTextBox.Text = Convert.ToString(PayGiftValueTextBox.Number);
                    return;
                }
            }
        }

        /// <summary>
        /// 填充矩形框
        /// </summary>
        /// <param name="rectangle">矩形框</param>
        /// <param name="color">填充颜色</param>
        private void FillRectangle(Rectangle rectangle, Color color)
        {
            // A null rectangle is ignored, so callers do not need their own check.
            if (rectangle == null)
            {
                return;
            }

            // A new brush is created on each call and replaces the previous Fill; no existing
            // brush is changed.
            rectangle.Fill = new SolidColorBrush(color);
        }

        /// <summary>
        /// 获取wpf字体
        /// </summary>
        /// <param name="originFont">当前的字体样式</param>
        /// <returns></returns>
        public string GetWpfFont(String originFont)
        {
            // The callback captures font, so the returned value is whatever font holds when
            // PickFont returns, starting from originFont.
            string font = originFont;
            DialogBLL.PickFont(font, new Action<DialogPickFont, DialogResult>(delegate (DialogPickFont dia, DialogResult dr)
            {
                // Only an OK result replaces font, using WpfFont.ToSaveJsonString to turn the
                // picked font into the stored string form; any other result leaves originFont.
                if (DialogResult.OK == dr)
                {
                    //保存字体设置
                    font = WpfFont.ToSaveJsonString(dia.PickFont);
                }

            }), true);

            return font;
        }

        /// <summary>
        /// 获取wpf颜色
        /// </summary>
        /// <param name="originColor">当前的颜色值JO色板</param>
        /// <returns></returns>
        public string GetWpfColor(string originColor)
        {
            string color = originColor;
            // The callback overwrites color with the dialog's picked color as text; the returned
            // value is what color holds when PickColor returns, seeded with originColor.
            DialogBLL.PickColor(color, new Action<DialogPickColor, DialogResult>(delegate (DialogPickColor dia, DialogResult dr)
            {
                color = dia.PickColor.color.ToString();

            }), true);

            return color;
        }

        /// <summary>
        /// 保存配置文件到TycoonSetting.json
        /// </summary>
        private void SaveSetting()
        {
            // Both start flags are copied from the stored settings before the swap, so this tab's
            // working copy never replaces them. Doing the swap first would make these lines read
            // the flags back from currentSetting itself.
            currentSetting.IsStarting = settings.tycoonSetting.tycoonSetting.IsStarting;
            currentSetting.IsSelfStarting = settings.tycoonSetting.tycoonSetting.IsSelfStarting;
            // After this line, settings.tycoonSetting.tycoonSetting and currentSetting are the
            // same object, so later edits to currentSetting are visible through settings too.
            settings.tycoonSetting.tycoonSetting = currentSetting;

            // Every handler's change goes through this single write, so each click or keystroke
            // serializes and saves the whole tycoon setting.
            settings.SaveTycoonContent(currentSetting.ToJson());
        }

        #endregion TM方法
    }
}
