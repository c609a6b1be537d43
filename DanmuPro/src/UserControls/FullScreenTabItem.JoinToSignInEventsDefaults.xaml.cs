/*
 * Handles the settings controls for the join, follow, notice and sign-in message kinds of a
 * full-screen list item, and resets seven per-kind settings blocks to their defaults. The handlers
 * return early while currentSetting is null. They pick a branch by comparing sender with a named
 * control, write that control's value into the matching block under currentSetting.FunctSetting,
 * and call SaveSetting at once, so a change is persisted as soon as it is made. Color buttons pass
 * the stored color string through GetWpfColor, save the result and repaint a preview rectangle.
 * The reset methods swap in a fresh block, copy format strings from _platformConf.FullScreenConf
 * where it has them, and save.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function;
using CalabashTools;
namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// FullScreenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        #region 加入样式

        //选项CheckBox点击事件
        private void JoinCheckBox_Click(object sender, RoutedEventArgs e) {
            // Clicks that arrive before a setting is bound are dropped, so nothing is written or
            // saved for them.
            if (currentSetting == null) { return; }
            //加入消息类中：角色图标
            if (sender == NormalJoinRoleCheckBox) {
                // CheckBox.IsChecked is a bool?, and the explicit cast needs it to be true or
                // false. An indeterminate null would throw InvalidOperationException, and this
                // handler has no try block to catch it.
                currentSetting.FunctSetting.JoinSetting.IsRole = (bool)NormalJoinRoleCheckBox.IsChecked;
                // Every branch saves right after its single assignment, so each click is one save
                // of the whole current setting.
                SaveSetting();
            }
            //加入消息类中：用户名称
            else if (sender == NormalJoinNameCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsUser = (bool)NormalJoinNameCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：座驾
            else if (sender == NormalJoinVehicleCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsVehicle = (bool)NormalJoinVehicleCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：进场动作
            else if (sender == NormalJoinActionCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsJoinAct = (bool)NormalJoinActionCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：平台等级
            else if (sender == NormalJoinLevelCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsLevel = (bool)NormalJoinLevelCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：主播头衔
            else if (sender == NormalJoinTitleCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsRank = (bool)NormalJoinTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：房间头衔
            else if (sender == NormalJoinRoomTitleCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsRoomRank = (bool)NormalJoinRoomTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：贵族等级
            else if (sender == NormalJoinNobleTitleCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsRankLord = (bool)NormalJoinNobleTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：平台会员
            else if (sender == NormalJoinPlatformVipCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsVip = (bool)NormalJoinPlatformVipCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：进入时间
            else if (sender == NormalJoinTimeCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsJoinTime = (bool)NormalJoinTimeCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：超管角色
            else if (sender == SuperMgrJoinRoleCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsSuperRole = (bool)SuperMgrJoinRoleCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：超管用户名称
            else if (sender == SuperMgrJoinNameCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsSuperUser = (bool)SuperMgrJoinNameCheckBox.IsChecked;
                SaveSetting();
            }
            //加入消息类中：超管进入时间
            else if (sender == SuperMgrJoinTimeCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime = (bool)SuperMgrJoinTimeCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：仅显示自定义vip名单
            else if (sender == JoinRuleOnlyShowSelfDefinedVipListCheckBox) {
                currentSetting.FunctSetting.JoinSetting.IsOnlyVip = (bool)JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：角色筛选
            else if (sender == JoinRuleRoleFilterCheckBox) {
                // Master role filter. Its value is pushed down to all four child filters, so
                // toggling it overwrites any earlier per-role choice. For example, if only the
                // host filter was unchecked, unchecking and then rechecking the master leaves all
                // four checked.
                bool IsChecked = (bool)JoinRuleRoleFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.JoinSetting.IsRoleFilter = IsChecked;
                // Here the whole wrap panel holding the four role boxes is hidden or shown. The
                // follow and sign-in sections instead toggle each child box's own Visibility.
                JoinRuleRoleWrapPanel.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsChecked from code does not raise the Click event in WPF, so the child
                // branches below do not run. That is why the four model flags are copied over
                // explicitly afterwards.
                JoinRuleHostFilterCheckBox.IsChecked = IsChecked;
                JoinRuleRoomMgrFilterCheckBox.IsChecked = IsChecked;
                JoinRuleSuperMgrFilterCheckBox.IsChecked = IsChecked;
                JoinRuleAudienceFilterCheckBox.IsChecked = IsChecked;
                // Reading the children back gives the same value as IsChecked, since they were
                // just set to it. All four flags therefore match the master before the single
                // save.
                currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = (bool)JoinRuleHostFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.JoinSetting.IsManagerFilter = (bool)JoinRuleRoomMgrFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.JoinSetting.IsSuperFilter = (bool)JoinRuleSuperMgrFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.JoinSetting.IsAudiFilter = (bool)JoinRuleAudienceFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：主播筛选
            else if (sender == JoinRuleHostFilterCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = (bool)JoinRuleHostFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：房间管理筛选
            else if (sender == JoinRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsManagerFilter = (bool)JoinRuleRoomMgrFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：超管筛选
            else if (sender == JoinRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsSuperFilter = (bool)JoinRuleSuperMgrFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：用户筛选
            else if (sender == JoinRuleAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.JoinSetting.IsAudiFilter = (bool)JoinRuleAudienceFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //加入规则：平台等级限制
            else if (sender == JoinRuleMinPlatformLevelCheckBox) {
                // Only the on/off flag and the visibility of the minimum-level input are handled
                // here; the level value itself is not stored by this handler.
                bool IsChecked = (bool)JoinRuleMinPlatformLevelCheckBox.IsChecked;
                currentSetting.FunctSetting.JoinSetting.IsLevelLimit = IsChecked;
                // Collapsed removes the panel from layout, so the level input takes no space while
                // the limit is off.
                JoinRuleMinPlatformLevelWrapPanel.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }
        //字体样式设置按钮被点击
        private void JoinFontStyleSetButton_Click(object sender, RoutedEventArgs e) {
            // Both branches only save the current setting as it stands; no font value is read or
            // written in this method.
            if (currentSetting == null) { return; }
            // Any exception from SaveSetting is caught and only its message is logged, so the
            // click ends quietly with the setting possibly unsaved.
            try {
                //普通加入消息的字体样式设置按钮被点击
                if (sender == NormalJoinFontStyleSetButton) {
                    // The normal and super-manager buttons act the same here, each doing a plain
                    // save.
                    SaveSetting();
                }
                //超管加入消息的字体样式设置按钮被点击
                else if (sender == SuperMgrJoinFontStyleSetButton) {
                    SaveSetting();
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //颜色选择按钮被点击
        private void JoinColorSelectButton_Click(object sender, RoutedEventArgs e) {
            if (currentSetting == null) { return; }
            try {
                //普通加入消息的字体颜色按钮被点击
                if (sender == NormalJoinFontColorSelectButton) {
                    // The stored color string is passed to GetWpfColor as the starting value.
                    // Whatever string it returns is written back unconditionally, so the model
                    // holds the new string before it is converted.
                    string colorText = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinColor);
                    //当颜色选择器关闭的时候，保存设置
                    currentSetting.FunctSetting.JoinSetting.JoinColor = colorText;
                    // Saving happens before conversion. If ColorUtils.Convert throws for the
                    // returned string, the new string is already persisted, the preview rectangle
                    // keeps its old fill, and the catch only logs.
                    SaveSetting();
                    //根据颜色字符串转换成Color对象
                    var color = ColorUtils.Convert(colorText);
                    // Repaints the swatch beside the button so it shows the color just stored.
                    FillRectangle(NormalJoinFontRectangle, color);
                }
                //超管加入消息的字体颜色按钮被点击
                else if (sender == SuperMgrJoinFontColorSelectButton) {
                    // Same round trip as the normal branch, but for SuperColor and the
                    // super-manager swatch.
                    string colorText = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperColor);
                    //当颜色选择器关闭的时候，保存设置
                    currentSetting.FunctSetting.JoinSetting.SuperColor = colorText;
                    SaveSetting();
                    //根据颜色字符串转换成Color对象
                    var color = ColorUtils.Convert(colorText);
                    FillRectangle(SuperMgrJoinFontRectangle, color);
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //输入框
        private void JoinTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            if (currentSetting == null) { return; }
            //加入消息展示样式输入框
            if (sender == NormalJoinShowStyleTextBox) {
                // TextChanged fires on every edit, so each keystroke trims and saves. Only the
                // stored copy is trimmed: typing "  abc  " stores "abc" while the box still shows
                // the spaces.
                currentSetting.FunctSetting.JoinSetting.JoinFormat = NormalJoinShowStyleTextBox.Text.ToString().Trim();
                SaveSetting();
            }
            //超管加入消息展示样式输入框
            else if (sender == SuperMgrJoinShowStyleTextBox) {
                // The super-manager format is handled the same way, with its own field.
                currentSetting.FunctSetting.JoinSetting.SuperFormat = SuperMgrJoinShowStyleTextBox.Text.ToString().Trim();
                SaveSetting();
            }
        }

        #endregion

        #region 关注样式

        //选项CheckBox点击事件
        private void FollowCheckBox_Click(object sender, RoutedEventArgs e) {
            // Same pattern as the join section, writing to FollowSetting. The follow section has
            // no vehicle, join-action or super-manager display boxes.
            if (currentSetting == null) { return; }
            //关注消息类中：角色图标
            if (sender == FollowRoleCheckBox) {
                // The same bool? cast rule applies here: the box must hold true or false.
                currentSetting.FunctSetting.FollowSetting.IsRole = (bool)FollowRoleCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：用户名称
            else if (sender == FollowNameCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsUser = (bool)FollowNameCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：平台等级
            else if (sender == FollowLevelCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsLevel = (bool)FollowLevelCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：主播头衔
            else if (sender == FollowTitleCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsRank = (bool)FollowTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：房间头衔
            else if (sender == FollowRoomTitleCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsRoomRank = (bool)FollowRoomTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：贵族等级
            else if (sender == FollowNobleTitleCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsRankLord = (bool)FollowNobleTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：平台会员
            else if (sender == FollowPlatformVipCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsVip = (bool)FollowPlatformVipCheckBox.IsChecked;
                SaveSetting();
            }
            //关注消息类中：关注时间
            else if (sender == FollowTimeCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsFollowTime = (bool)FollowTimeCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：仅显示自定义vip名单
            else if (sender == FollowRuleOnlyShowSelfDefinedVipListCheckBox) {
                currentSetting.FunctSetting.FollowSetting.IsOnlyVip = (bool)FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：角色筛选
            else if (sender == FollowRuleRoleFilterCheckBox) {
                // Master role filter for follow messages. Its value is copied to all four
                // children, replacing any earlier per-role choice.
                bool IsChecked = (bool)FollowRuleRoleFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.FollowSetting.IsRoleFilter = IsChecked;
                // Each child box is shown or hidden on its own, as there is no enclosing panel as
                // in the join section.
                FollowRuleHostFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleHostFilterCheckBox.IsChecked = IsChecked;
                FollowRuleRoomMgrFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleRoomMgrFilterCheckBox.IsChecked = IsChecked;
                FollowRuleSuperMgrFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleSuperMgrFilterCheckBox.IsChecked = IsChecked;
                FollowRuleAudienceFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                FollowRuleAudienceFilterCheckBox.IsChecked = IsChecked;
                // Programmatic IsChecked changes do not raise Click, so the child branches below
                // never run from here. The flags are set explicitly so the model matches the
                // boxes.
                currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = (bool)FollowRuleHostFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.FollowSetting.IsManagerFilter = (bool)FollowRuleRoomMgrFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.FollowSetting.IsSuperFilter = (bool)FollowRuleSuperMgrFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.FollowSetting.IsAudiFilter = (bool)FollowRuleAudienceFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：主播筛选
            else if (sender == FollowRuleHostFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = (bool)FollowRuleHostFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：房间管理筛选
            else if (sender == FollowRuleRoomMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsManagerFilter = (bool)FollowRuleRoomMgrFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：超管筛选
            else if (sender == FollowRuleSuperMgrFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsSuperFilter = (bool)FollowRuleSuperMgrFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：用户筛选
            else if (sender == FollowRuleAudienceFilterCheckBox)
            {
                currentSetting.FunctSetting.FollowSetting.IsAudiFilter = (bool)FollowRuleAudienceFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //关注规则：平台等级限制
            else if (sender == FollowRuleMinPlatformLevelCheckBox) {
                // Follow's level limit hides the combo box directly rather than a wrapping panel;
                // the chosen level is not stored here.
                bool IsChecked = (bool)FollowRuleMinPlatformLevelCheckBox.IsChecked;
                currentSetting.FunctSetting.FollowSetting.IsLevelLimit = IsChecked;
                // Collapsed also removes the combo box from layout while the limit is off.
                FollowRuleMinPlatformLevelComboBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }
        //字体样式设置按钮被点击
        private void FollowFontStyleSetButton_Click(object sender, RoutedEventArgs e) {
            // This is only a save; no font data is read or changed. Errors are logged by message
            // and swallowed.
            if (currentSetting == null) { return; }
            try {
                //关注消息的字体样式设置按钮被点击
                if (sender == FollowFontStyleSetButton) {
                    SaveSetting();
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //颜色选择按钮被点击
        private void FollowColorSelectButton_Click(object sender, RoutedEventArgs e) {
            // Follow has a single color, ContentColor, with the same round trip: pick, store,
            // save, then convert and paint.
            if (currentSetting == null) { return; }
            try {
                //关注消息的字体颜色按钮被点击
                if (sender == FollowFontColorSelectButton) {
                    // The returned string replaces ContentColor before conversion, so a conversion
                    // failure leaves the new string saved but the swatch unchanged.
                    string colorText = GetWpfColor(currentSetting.FunctSetting.FollowSetting.ContentColor);
                    //当颜色选择器关闭的时候，保存设置
                    currentSetting.FunctSetting.FollowSetting.ContentColor = colorText;
                    SaveSetting();
                    //根据颜色字符串转换成Color对象
                    var color = ColorUtils.Convert(colorText);
                    FillRectangle(FollowFontRectangle, color);
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //输入框
        private void FollowTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            if (currentSetting == null) { return; }
            //关注消息展示样式输入框
            if (sender == FollowShowStyleTextBox) {
                // Saved on every keystroke, with surrounding whitespace trimmed from the stored
                // copy only.
                currentSetting.FunctSetting.FollowSetting.FollowFormat = FollowShowStyleTextBox.Text.ToString().Trim();
                SaveSetting();
            }
        }
        #endregion

        #region 通知样式

        //选项CheckBox点击事件
        private void NoticeCheckBox_Click(object sender, RoutedEventArgs e) {
            // Three independent notice-kind flags; each click updates one flag and saves.
            if (currentSetting == null) { return; }
            //通知消息类型：信息提示
            if (sender == NoticeInfoCheckBox) {
                // Requires a two-state box, since a null IsChecked would make the cast throw.
                currentSetting.FunctSetting.NoticeSetting.IsInfo = (bool)NoticeInfoCheckBox.IsChecked;
                SaveSetting();
            }
            //通知消息类型：错误提示
            else if (sender == NoticeErrorCheckBox) {
                currentSetting.FunctSetting.NoticeSetting.IsErr = (bool)NoticeErrorCheckBox.IsChecked;
                SaveSetting();
            }
            //通知消息类型：警报通知
            else if (sender == NoticeWarnCheckBox) {
                currentSetting.FunctSetting.NoticeSetting.IsWarning = (bool)NoticeWarnCheckBox.IsChecked;
                SaveSetting();
            }
        }

        //字体样式设置按钮被点击
        private void NoticeFontStyleButton_Click(object sender, RoutedEventArgs e) {
            // This is only a save, with exceptions logged and swallowed.
            if (currentSetting == null) { return; }
            try {
                //通知消息的字体样式设置按钮被点击
                if (sender == NoticeFontStyleButton) {
                    SaveSetting();
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //颜色选择按钮被点击
        private void NoticeColorButton_Click(object sender, RoutedEventArgs e) {
            // Notice has one color, ContentColor, handled like the follow color.
            if (currentSetting == null) { return; }
            try {
                //通知消息的字体颜色按钮被点击
                if (sender == NoticeFontColorButton) {
                    // The stored string seeds GetWpfColor, and the result is stored and saved
                    // before it is converted for the swatch.
                    string colorText = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.ContentColor);
                    //当颜色选择器关闭的时候，保存设置
                    currentSetting.FunctSetting.NoticeSetting.ContentColor = colorText;
                    SaveSetting();
                    //根据颜色字符串转换成Color对象
                    var color = ColorUtils.Convert(colorText);
                    FillRectangle(NoticeFontColorRectangle, color);
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }

        #endregion

        #region 签到样式

        //签到：选项CheckBox点击事件
        private void SignInCheckBox_Click(object sender, RoutedEventArgs e) {
            // Sign-in handler covering display fields and filtering rules, writing to
            // SignInSetting.
            if (currentSetting == null) { return; }

            //签到消息类中：签到头像
            if (sender == SignInHeaderCheckBox) {
                // Toggles whether the user icon is part of a sign-in line.
                currentSetting.FunctSetting.SignInSetting.IsUserIcon = (bool)SignInHeaderCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：角色图标
            else if (sender == SignInRoleCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsRole = (bool)SignInRoleCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：用户名称
            else if (sender == UserNameCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsUser = (bool)UserNameCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：签到内容
            else if (sender == UserContentCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsContent = (bool)UserContentCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：平台等级
            else if (sender == UserLevelCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsLevel = (bool)UserLevelCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：房间头衔
            else if (sender == UserRoomTitleCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsRoomRank = (bool)UserRoomTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：贵族等级
            else if (sender == UserNobelTitleCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsRankLord = (bool)UserNobelTitleCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：平台会员
            else if (sender == PlatformVipCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsVip = (bool)PlatformVipCheckBox.IsChecked;
                SaveSetting();
            }
            //签到消息类中：签到时间
            else if (sender == SignInTimeCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsSignInTime = (bool)SignInTimeCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：仅显示vip用户
            if (sender == SignInOnlyVipCheckBox) {
                currentSetting.FunctSetting.SignInSetting.IsOnlyVip = (bool)SignInOnlyVipCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：角色筛选
            else if (sender == SignInRoleFilterCheckBox) {
                // Master role filter for sign-in. It shows or hides and checks or unchecks all
                // four role boxes together.
                bool IsChecked = (bool)SignInRoleFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.SignInSetting.IsRoleFilter = IsChecked;
                // Each child is toggled individually, as in the follow section.
                SignInAnchorFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SignInAnchorFilterCheckBox.IsChecked = IsChecked;
                SignInManagerFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SignInManagerFilterCheckBox.IsChecked = IsChecked;
                SignInSuperFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SignInSuperFilterCheckBox.IsChecked = IsChecked;
                SignInAudiFilterCheckBox.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SignInAudiFilterCheckBox.IsChecked = IsChecked;
                // Child Click handlers are not raised by setting IsChecked in code. These four
                // assignments keep the model in step with the boxes before saving.
                currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = (bool)SignInAnchorFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.SignInSetting.IsManagerFilter = (bool)SignInManagerFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.SignInSetting.IsSuperFilter = (bool)SignInSuperFilterCheckBox.IsChecked;
                currentSetting.FunctSetting.SignInSetting.IsAudiFilter = (bool)SignInAudiFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：主播筛选
            else if (sender == SignInAnchorFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = (bool)SignInAnchorFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：管理筛选
            else if (sender == SignInManagerFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsManagerFilter = (bool)SignInManagerFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：超管筛选
            else if (sender == SignInSuperFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsSuperFilter = (bool)SignInSuperFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：用户筛选
            else if (sender == SignInAudiFilterCheckBox)
            {
                currentSetting.FunctSetting.SignInSetting.IsAudiFilter = (bool)SignInAudiFilterCheckBox.IsChecked;
                SaveSetting();
            }
            //签到规则：平台等级限制
            else if (sender == SignInLevelLimitCheckBox) {
                // Stores the level-limit switch and toggles the panel holding the minimum level
                // input; the level value is not stored here.
                bool IsChecked = (bool)SignInLevelLimitCheckBox.IsChecked;
                currentSetting.FunctSetting.SignInSetting.IsLevelLimit = IsChecked;
                // The wrap panel is collapsed while the limit is off, so it takes no layout space.
                SignInMinPlatformLevelWrapPanel.Visibility = IsChecked ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }
        //签到样式：字体样式设置按钮被点击
        private void SignInFontStyleSetButton_Click(object sender, RoutedEventArgs e) {
        }
        //签到样式：颜色选择按钮被点击
        private void SignInColorSelectButton_Click(object sender, RoutedEventArgs e) {
            // Sign-in color uses the same round trip as the other sections, writing to
            // SignInSetting.ContentColor.
            if (currentSetting == null) { return; }
            try {
                //签到消息的字体颜色按钮被点击
                if (sender == SignInFontColorButton) {
                    // The new string is stored and saved before conversion, so a conversion
                    // failure leaves the swatch stale while the setting is already updated.
                    string colorText = GetWpfColor(currentSetting.FunctSetting.SignInSetting.ContentColor);
                    //当颜色选择器关闭的时候，保存设置
                    currentSetting.FunctSetting.SignInSetting.ContentColor = colorText;
                    SaveSetting();
                    //根据颜色字符串转换成Color对象
                    var color = ColorUtils.Convert(colorText);
                    FillRectangle(SignInFontColorRectangle, color);
                }
            } catch (Exception ex) {
                Log.Write(ex.Message, Log.LogType.Error);
                return;
            }
        }
        //签到样式输入框
        private void SignInShowStyleTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Handles only the sign-in format box; any other sender falls through with no change.
            if (currentSetting == null) { return; }
            //签到消息展示样式输入框
            if (sender == SignInShowStyleTextBox) {
                // Each keystroke stores a trimmed copy and saves the whole setting.
                currentSetting.FunctSetting.SignInSetting.SignInFormat = SignInShowStyleTextBox.Text.ToString().Trim();
                SaveSetting();
            }
        }
        #endregion
        #region 初始化类型的函数
        //信息
        private void InfoSetToDefault() {
            // Info has no platform-config default, so only currentSetting needs to exist. The
            // block is replaced by a new Info instance and its menu flag is cleared.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Info newInfoSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Info();
            if (currentSetting != null && newInfoSetting != null) {
                currentSetting.FunctSetting.InfoSetting = newInfoSetting;
                // The menu flag is forced off after the swap, whatever the Info constructor set it
                // to.
                currentSetting.FunctSetting.InfoSetting.IsInfoMenu = false;
                //保存设置
                SaveSetting();

            }
        }

        //弹幕
        private void DanmuSetToDefault() {
            // If currentSetting or any link of the _platformConf → FullScreenConf → DanmuConf
            // chain is missing, the method returns before touching the existing block, so nothing
            // is reset or saved.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Danmu newDanmuSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Danmu();
            //获取配置文件
            if (currentSetting == null || newDanmuSetting == null || _platformConf == null || _platformConf.FullScreenConf == null || _platformConf.FullScreenConf.DanmuConf == null) { return; }
            // A local reference to the danmu part of the platform config, used for the four role
            // format strings below.
            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Danmu danmuConf = _platformConf.FullScreenConf.DanmuConf;
            // The block is replaced first and then filled in, so all properties not set below keep
            // the new instance's constructor values. Earlier user choices in the old block are
            // discarded.
            currentSetting.FunctSetting.DanmuSetting = newDanmuSetting;
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = false;
            // Audience messages take their format from FansConf. The anchor, manager and super
            // formats each come from the config entry of the same name.
            currentSetting.FunctSetting.DanmuSetting.AudiFormat = danmuConf.FansConf.Format;
            currentSetting.FunctSetting.DanmuSetting.AnchorFormat = danmuConf.AnchorConf.Format;
            currentSetting.FunctSetting.DanmuSetting.ManagerFormat = danmuConf.ManagerConf.Format;
            currentSetting.FunctSetting.DanmuSetting.SuperFormat = danmuConf.SuperConf.Format;
            //保存设置
            SaveSetting();
        }

        //礼物
        private void GiftSetToDefault() {
            // Gift reset follows the danmu pattern: the full config chain down to GiftConf must
            // exist, or nothing changes.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Gift newGiftSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Gift();

            //获取配置文件
            if (currentSetting == null || newGiftSetting == null || _platformConf == null || _platformConf.FullScreenConf == null || _platformConf.FullScreenConf.GiftConf == null) { return; }
            // A local reference to the gift config, which supplies the free and paid gift formats.
            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Gift giftConf = _platformConf.FullScreenConf.GiftConf;
            currentSetting.FunctSetting.GiftSetting = newGiftSetting;
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = false;
            // Free and paid gifts each get their own format string from the platform config.
            currentSetting.FunctSetting.GiftSetting.FreeFormat = giftConf.FreeConf.Format;
            currentSetting.FunctSetting.GiftSetting.PayFormat = giftConf.PayConf.Format;
            
            //保存设置
            SaveSetting();
        }

        //加入
        private void JoinSetToDefault() {
            // Join reset: needs JoinConf in the platform config. It replaces JoinSetting, clears
            // the menu flag, and seeds the two formats the join section edits.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Join newJoinSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Join();
            //获取配置文件
            if (currentSetting == null || newJoinSetting == null || _platformConf == null || _platformConf.FullScreenConf == null || _platformConf.FullScreenConf.JoinConf == null) { return; }
            // A local reference to the join config; the normal join format comes from its FansConf
            // and the super-manager format from its SuperConf.
            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Join joinConf = _platformConf.FullScreenConf.JoinConf;
            currentSetting.FunctSetting.JoinSetting = newJoinSetting;
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = false;
            // These are the same two fields that the join text boxes write, so after a reset they
            // hold the platform defaults until edited. This method does not refresh the boxes.
            currentSetting.FunctSetting.JoinSetting.JoinFormat = joinConf.FansConf.Format;
            currentSetting.FunctSetting.JoinSetting.SuperFormat = joinConf.SuperConf.Format;
            //保存设置
            SaveSetting();
        }

        //关注
        private void FollowSetToDefault() {
            // Follow reset: returns without change unless the config chain down to FollowConf
            // exists.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Follow newFollowSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Follow();
            //获取配置文件
            if (currentSetting == null || newFollowSetting == null || _platformConf == null || _platformConf.FullScreenConf == null || _platformConf.FullScreenConf.FollowConf == null) { return; }
            DanmuPro.Model.DefaultConfigModel.PlatformConf.FullScreen.Follow followConf = _platformConf.FullScreenConf.FollowConf;
            currentSetting.FunctSetting.FollowSetting = newFollowSetting;
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = false;
            // Follow config has a single Format, which seeds FollowFormat, the field the follow
            // text box edits.
            currentSetting.FunctSetting.FollowSetting.FollowFormat = followConf.Format;
            //保存设置
            SaveSetting();
        }

        //通知
        private void NoticeSetToDefault() {
            // Notice has no platform-config default. Only currentSetting is needed, and the block
            // is replaced and its menu flag cleared.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Notice newNoticeSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Notice();
            if (currentSetting != null && newNoticeSetting != null) {
                currentSetting.FunctSetting.NoticeSetting = newNoticeSetting;
                // The menu flag is forced off after the new Notice instance is assigned.
                currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = false;
                //保存设置
                SaveSetting();
            }
        }

        //签到
        private void SignInSetToDefault() {
            // Sign-in reset: returns without change unless the config chain down to SignInConf
            // exists.
            DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.SignIn newSignInSetting = new DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.SignIn();
            //获取配置文件
            if (currentSetting == null || newSignInSetting == null || _platformConf == null || _platformConf.FullScreenConf == null || _platformConf.FullScreenConf.SignInConf == null) { return; }
            // SignInConf is typed as DefaultConfigModel.SignInBlock rather than a type nested
            // under FullScreen, unlike the other kinds.
            DanmuPro.Model.DefaultConfigModel.SignInBlock signInConf = _platformConf.FullScreenConf.SignInConf;
            currentSetting.FunctSetting.SignInSetting = newSignInSetting;
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = false;
            // Only the format string is seeded from config. All other sign-in flags keep the new
            // SignIn instance's constructor values.
            currentSetting.FunctSetting.SignInSetting.SignInFormat = signInConf.Format;
            //保存设置
            SaveSetting();
        }

        #endregion
    }
}
