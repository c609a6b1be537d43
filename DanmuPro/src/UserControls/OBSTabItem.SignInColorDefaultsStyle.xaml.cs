/*
 * Handles one OBS tab's sign-in colour pickers, function resets, level filters, filter-word import
 * and export, and the list style controls. Most handlers follow one path: return if currentSetting
 * is null, choose a branch by comparing sender with a named control, write the new value into
 * currentSetting, call SaveSetting, then pass a key naming the changed field, with tabItemGuid, to
 * AppBLL.SendUpdateModelJson. The reset methods replace a whole function block with a fresh model
 * and then copy formats from the platform defaults in _platformConf. The disappear-mode test
 * builds a sample notice and sends it as JSON through SendUpdateJson and SendWebSocket to the
 * Model.FleckServer singleton.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Shell;
using System.Windows.Threading;

using System.Drawing.Imaging;
using Calabash.Tools.Model;
using Calabash.Widget;
using Calabash.Platform.Model;

using CalabashTools;
using Calabash.Protocol.Daemon;
using Newtonsoft.Json;
using DanmuPro.BLL;
using static DanmuPro.Model.DefaultConfigModel.PlatformConf.OBS;
using LoadingIndicators.WPF;
using Calabash.Dialog;
using static DanmuPro.Model.DefaultConfigModel;


namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        #region ==========消息设置之签到设置==========

        /// <summary>
        /// 点击选择颜色按钮：鼠标左键操作；
        /// </summary>
        private void SignInColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Every branch below writes into currentSetting, so with no setting loaded the click
            // does nothing, and no colour dialog opens.
            if (currentSetting == null) { return; }

            // All nine branches follow the same order: pick a colour, starting from the stored
            // value, store the string, save, paint the preview rectangle, then push the field's
            // key. Any exception in a branch is caught below and only logged.
            try
            {
                // 6.1、签到区域：角色名称；
                if (sender == SignInRoleColorSelectButton)
                {
                    // The current colour string is passed in, so the returned string becomes the
                    // new stored value for this field.
                    string selectColorForUserRole = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoleColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.RoleColor = selectColorForUserRole;
                    SaveSetting();

                    // The stored form is a string, so it is converted to a WPF Color only to fill
                    // the local preview rectangle.
                    System.Windows.Media.Color signInRoleColor = CalabashTools.ColorUtils.Convert(selectColorForUserRole);
                    FillRectangle(SignInRoleRectangle, signInRoleColor);

                    // The key sent is the one for this single field, so the receiver updates only
                    // the role-name colour for this tab, which tabItemGuid identifies.
                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.role.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.2、签到区域：用户名字；
                else if (sender == UserNameColorSelectButton)
                {
                    // Same pattern as the role colour, for UserColor, shown in UserNameRectangle.
                    string selectColorForUserName = GetWpfColor(currentSetting.FunctSetting.SignInSetting.UserColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.UserColor = selectColorForUserName;
                    SaveSetting();

                    System.Windows.Media.Color userNameColor = CalabashTools.ColorUtils.Convert(selectColorForUserName);
                    FillRectangle(UserNameRectangle, userNameColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.user_name.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.3、签到区域：签到内容；
                else if (sender == UserContentColorSelectButton)
                {
                    // Same pattern, for ContentColor and the UserContentRectangle preview.
                    string selectColorForUserContent = GetWpfColor(currentSetting.FunctSetting.SignInSetting.ContentColor);//调用颜色选择对话框；
                    currentSetting.FunctSetting.SignInSetting.ContentColor = selectColorForUserContent;
                    SaveSetting();

                    System.Windows.Media.Color signInContentColor = CalabashTools.ColorUtils.Convert(selectColorForUserContent);
                    FillRectangle(UserContentRectangle, signInContentColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.content.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.4、签到区域：粉丝牌等级；
                else if (sender == UserLevelColorSelectButton)
                {
                    string selectColorForUserLevel = GetWpfColor(currentSetting.FunctSetting.SignInSetting.LevelColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.LevelColor = selectColorForUserLevel;
                    SaveSetting();

                    System.Windows.Media.Color userLevelColor = CalabashTools.ColorUtils.Convert(selectColorForUserLevel);
                    FillRectangle(UserLevelRectangle, userLevelColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.level.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.5、签到区域：房间管理牌；
                else if (sender == UserRoomTitleColorSelectButton)
                {
                    // The room-title button and rectangle map to the RoomRankColor field and the
                    // "signin.rankroom.color" key.
                    string selectColorForRoomTitle = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoomRankColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.RoomRankColor = selectColorForRoomTitle;
                    SaveSetting();

                    System.Windows.Media.Color userRoomTitleColor = CalabashTools.ColorUtils.Convert(selectColorForRoomTitle);
                    FillRectangle(UserRoomTitleRectangle, userRoomTitleColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.rankroom.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.6、签到区域：主播贵族牌等级；
                else if (sender == UserNobelTitleColorSelectButton)
                {
                    // The noble-title button maps to RankLordColor and the "signin.ranklord.color"
                    // key.
                    string selectColorForNobelTitle = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RankLordColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.RankLordColor = selectColorForNobelTitle;
                    SaveSetting();

                    System.Windows.Media.Color userNobelTitleColor = CalabashTools.ColorUtils.Convert(selectColorForNobelTitle);
                    FillRectangle(UserNobelTitleRectangle, userNobelTitleColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.ranklord.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.7、签到区域：平台大会员；
                else if (sender == PlatformVipColorSelectButton)
                {
                    string selectColorForVipTitle = GetWpfColor(currentSetting.FunctSetting.SignInSetting.VipColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.VipColor = selectColorForVipTitle;
                    SaveSetting();

                    System.Windows.Media.Color platformVipColor = CalabashTools.ColorUtils.Convert(selectColorForVipTitle);
                    FillRectangle(PlatformVipRectangle, platformVipColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.vip.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.8、签到区域：签到时间；
                else if (sender == SignInTimeColorSelectButton)
                {
                    string selectColorForTimeTitle = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInTimeColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.SignInTimeColor = selectColorForTimeTitle;
                    SaveSetting();

                    System.Windows.Media.Color signInTimeColor = CalabashTools.ColorUtils.Convert(selectColorForTimeTitle);
                    FillRectangle(SignInTimeRectangle, signInTimeColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.time.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
                // 6.9、签到区域：签到个数；
                else if (sender == SignInIndividualColorSelectButton)
                {
                    // Last branch. A sender that matches none of the nine buttons changes nothing
                    // and sends nothing.
                    string selectColorForSignIndivaTitle = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInIndividualColor);//调用颜色选择对话框；

                    currentSetting.FunctSetting.SignInSetting.SignInIndividualColor = selectColorForSignIndivaTitle;
                    SaveSetting();

                    System.Windows.Media.Color signInIndividualColor = CalabashTools.ColorUtils.Convert(selectColorForSignIndivaTitle);
                    FillRectangle(SignInIndividualRectangle, signInIndividualColor);

                    AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin.signin_indi.color"), tabItemGuid, Model.ObsJsonModel.Type.update);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. A change saved before the failure stays
                // saved, and the steps after it are skipped.
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 改变文字输入框的文字事件：签到效果->输出设置
        /// </summary>
        private void SignInShowStyleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This also covers TextChanged events raised while the control loads before a setting
            // is assigned.
            if (currentSetting == null) { return; }

            if (sender == SignInShowStyleTextBox)
            {
                // Surrounding whitespace is trimmed before storing, so "  {name} 签到 " is saved as
                // "{name} 签到". The text box itself keeps the untrimmed text.
                currentSetting.FunctSetting.SignInSetting.SignInFormat = SignInShowStyleTextBox.Text.ToString().Trim();
                // The display is refreshed before saving, so the preview reflects the new format
                // even if saving has side effects later.
                RefreshSignInFormatDisplay();
                SaveSetting();

                // Each keystroke saves and pushes the "signin_format" key, so the receiver follows
                // the format as it is typed.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("signin_format"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// 重置为默认值：信息功能；
        /// </summary>
        private void InfoSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Info originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Info();
            // The null test on originalSetting cannot succeed right after new. In practice only a
            // missing currentSetting stops the reset.
            if (currentSetting == null || originalSetting == null) { return; }

            // The whole Info block is replaced, so every Info field returns to the model's
            // constructor defaults before the menu flag is set.
            currentSetting.FunctSetting.InfoSetting = originalSetting;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = false;

            // Like the other reset methods, this only saves. It does not refresh controls or push
            // an update key.
            SaveSetting();
        }

        /// <summary>
        /// 重置为默认值：弹幕功能；
        /// 注意：根据每个平台的默认设置进行恢复；
        /// </summary>
        private void DanmuSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Danmu originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Danmu();
            // If the platform has no Danmu defaults, the method returns before touching anything,
            // so the block is not reset even partly.
            if (currentSetting == null || originalSetting == null || _platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.DanmuConf == null) { return; }

            Model.DefaultConfigModel.PlatformConf.OBS.Danmu danmuSetting = _platformConf.OBSConf.DanmuConf;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.DanmuSetting = originalSetting;
            // These assignments come after the block is replaced. Done earlier, the fresh object
            // would overwrite them.
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = false;
            // The four formats are copied from the platform's fan, anchor, manager and super
            // sub-configs. The other Danmu fields keep the constructor defaults.
            currentSetting.FunctSetting.DanmuSetting.AudiFormat = danmuSetting.FansConf.Format;
            currentSetting.FunctSetting.DanmuSetting.AnchorFormat = danmuSetting.AnchorConf.Format;
            currentSetting.FunctSetting.DanmuSetting.ManagerFormat = danmuSetting.ManagerConf.Format;
            currentSetting.FunctSetting.DanmuSetting.SuperFormat = danmuSetting.SuperConf.Format;

            SaveSetting();
        }

        /// <summary>
        /// 重置为默认值：礼物功能；
        /// </summary>
        private void GiftSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Gift originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Gift();
            // A missing GiftConf leaves the current gift settings untouched.
            if (currentSetting == null || originalSetting == null || _platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.GiftConf == null) { return; }

            Model.DefaultConfigModel.PlatformConf.OBS.Gift giftSetting = _platformConf.OBSConf.GiftConf;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.GiftSetting = originalSetting;
            // The free-gift and paid-gift formats come from the platform defaults. Everything else
            // is the fresh model's default.
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = false;
            currentSetting.FunctSetting.GiftSetting.FreeFormat = giftSetting.FreeConf.Format;
            currentSetting.FunctSetting.GiftSetting.PayFormat = giftSetting.PayConf.Format;

            SaveSetting();
        }

        /// <summary>
        /// 重置为默认值：入场功能；
        /// </summary>
        private void JoinSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Join originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Join();
            // A missing JoinConf leaves the join settings as they are.
            if (currentSetting == null || originalSetting == null || _platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.JoinConf == null) { return; }

            Model.DefaultConfigModel.PlatformConf.OBS.Join joinSetting = _platformConf.OBSConf.JoinConf;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.JoinSetting = originalSetting;
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = false;
            // The regular join format comes from FansConf and the super join format from
            // SuperConf.
            currentSetting.FunctSetting.JoinSetting.JoinFormat = joinSetting.FansConf.Format;
            currentSetting.FunctSetting.JoinSetting.SuperFormat = joinSetting.SuperConf.Format;

            SaveSetting();
        }

        /// <summary>
        /// 重置为默认值：关注功能；
        /// 注意：此功能在部分平台才有；
        /// </summary>
        private void FollowSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Follow originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Follow();
            // Platforms whose config has no FollowConf skip the reset entirely, which matches the
            // note that only some platforms have this feature.
            if (currentSetting == null || originalSetting == null || _platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.FollowConf == null) { return; }

            Model.DefaultConfigModel.PlatformConf.OBS.Follow followSetting = _platformConf.OBSConf.FollowConf;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.FollowSetting = originalSetting;
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = false;
            currentSetting.FunctSetting.FollowSetting.FollowFormat = followSetting.Format;//不同平台合并活动都是使用这一个；如B站、虎牙；

            SaveSetting();
        }


        /// <summary>
        /// 重置为默认值：提示功能；
        /// </summary>
        private void NoticeSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Notice originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.Notice();
            // Notice has no platform default to apply, so only currentSetting is checked.
            if (currentSetting == null || originalSetting == null) { return; }

            currentSetting.FunctSetting.NoticeSetting = originalSetting;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = false;

            SaveSetting();
        }

        /// <summary>
        /// 重置为默认值：签到功能；
        /// </summary>
        private void SignInSetToDefault()
        {
            //先获取客户端原始默认值；
            Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.SignIn originalSetting = new Model.ObsSettingModel.ItemObsListSetting.ShowItem.Function.SignIn();
            // SignInConf is typed SignInBlock rather than a nested OBS class, but it is guarded
            // the same way.
            if (currentSetting == null || originalSetting == null || _platformConf == null || _platformConf.OBSConf == null || _platformConf.OBSConf.SignInConf == null) { return; }

            Model.DefaultConfigModel.SignInBlock signInDefaultSetting = _platformConf.OBSConf.SignInConf;

            //给当前平台默认配置赋值：
            currentSetting.FunctSetting.SignInSetting = originalSetting;
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = false;
            // Only the output format comes from the platform. All sign-in colours go back to the
            // constructor defaults of the SignIn model.
            currentSetting.FunctSetting.SignInSetting.SignInFormat = signInDefaultSetting.Format;

            SaveSetting();
        }

        /// <summary>
        /// ComboBox选择下拉菜单中的值：等级选项；
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //1.1、弹幕设置：最低等级筛选；
            if (sender == DanmuRuleMinPlatformLevelComboBox)
            {
                // A cleared selection yields a null SelectedValue. Returning here keeps the stored
                // minimum level as it was.
                if (DanmuRuleMinPlatformLevelComboBox.SelectedValue == null) { return; }

                // Convert.ToInt32 accepts either a numeric or a numeric-string SelectedValue, so 5
                // or "5" both become Level 5, tagged with the current platform id.
                Model.LevelModel levelModel = new Model.LevelModel() { PlatformId = clientProxy.PlatformId, Level = System.Convert.ToInt32(DanmuRuleMinPlatformLevelComboBox.SelectedValue) };

                // Clear then Add keeps exactly one LevelModel in the list. Choosing a new level
                // replaces the old minimum and never adds a second entry.
                currentSetting.FunctSetting.DanmuSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.DanmuSetting.MinLevelList.Add(levelModel);
                SaveSetting();
            }
            //1.2、礼物设置：最低等级筛选；
            else if (sender == GiftRuleMinPlatformLevelComboBox)
            {
                // Same single-entry replacement for the gift rule list.
                if (GiftRuleMinPlatformLevelComboBox.SelectedValue == null) { return; }

                Model.LevelModel levelModel = new Model.LevelModel() { PlatformId = clientProxy.PlatformId, Level = System.Convert.ToInt32(GiftRuleMinPlatformLevelComboBox.SelectedValue) };

                currentSetting.FunctSetting.GiftSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.GiftSetting.MinLevelList.Add(levelModel);
                SaveSetting();
            }
            //1.3、入场设置：最低等级筛选；
            else if (sender == JoinRuleMinPlatformLevelComboBox)
            {
                // Same single-entry replacement for the join rule list.
                if (JoinRuleMinPlatformLevelComboBox.SelectedValue == null) { return; }

                Model.LevelModel levelModel = new Model.LevelModel() { PlatformId = clientProxy.PlatformId, Level = System.Convert.ToInt32(JoinRuleMinPlatformLevelComboBox.SelectedValue) };

                currentSetting.FunctSetting.JoinSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.JoinSetting.MinLevelList.Add(levelModel);
                SaveSetting();
            }
            //1.4、关注设置：最低等级筛选；
            else if (sender == FollowRuleMinPlatformLevelComboBox)
            {
                if (FollowRuleMinPlatformLevelComboBox.SelectedValue == null) { return; }

                Model.LevelModel levelModel = new Model.LevelModel() { PlatformId = clientProxy.PlatformId, Level = System.Convert.ToInt32(FollowRuleMinPlatformLevelComboBox.SelectedValue) };

                currentSetting.FunctSetting.FollowSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.FollowSetting.MinLevelList.Add(levelModel);
                SaveSetting();
            }
            //1.5、签到设置：最低等级筛选；
            else if (sender == SignInMinPlatformLevelComboBox)
            {
                // Same single-entry replacement for the sign-in list. None of the level branches
                // pushes an update key; they only save.
                if (SignInMinPlatformLevelComboBox.SelectedValue == null) { return; }

                Model.LevelModel levelModel = new Model.LevelModel() { PlatformId = clientProxy.PlatformId, Level = System.Convert.ToInt32(SignInMinPlatformLevelComboBox.SelectedValue) };

                currentSetting.FunctSetting.SignInSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.SignInSetting.MinLevelList.Add(levelModel);
                SaveSetting();
            }
        }

        /// <summary>
        /// 导入和导出txt：过滤；
        /// </summary>
        private void ImportAndExportButton_Click(object sender, RoutedEventArgs e)
        {
            //1、导入；
            if (sender == FilterWordsImportButton)
            {
                // Null or empty content, such as from an empty file, ends the import without
                // touching the text box.
                string txtContent = FileIO.GetImportTxt();
                // Length is measured in characters, divided by 1024 and rounded. For example,
                // 1,049,600 characters gives 1025, which is rejected, while 1,048,576 characters
                // gives exactly 1024, which passes.
                if (String.IsNullOrEmpty(txtContent)) { return; }

                //1.1、计算文件大小；
                double fileSize = Math.Round((double)(txtContent.Length) / 1024);//除以1024，可得到以kb为单位的大小；

                //1.2、如果文件大小大于多少；
                if (fileSize > 1024)
                {
                    // The warning shows and the method returns, so the existing filter words stay
                    // unchanged.
                    DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                    return;
                }

                //1.3、过滤掉所有换行；
                txtContent = txtContent.Replace(Environment.NewLine, string.Empty);

                //1.3、最后才进行赋值显示；
                DanmuRuleFilterWordsTextBox.Text = txtContent;
            }
            //2、导出；
            else if (sender == FilterWordsExportButton)
            {
                // Trimmed text that is empty is not exported, so no blank file is produced.
                string getContent = DanmuRuleFilterWordsTextBox.Text.Trim();
                if (String.IsNullOrEmpty(getContent)) { return; }

                // What is exported is the text as shown in the box. Imported newlines were already
                // removed, so the export holds the single joined line.
                FileIO.ExportTxt(getContent);
            }
        }

        /// <summary>
        /// 切换到功能设置界面；
        /// </summary>
        private void SwitchToFunctionSetButton_Click(object sender, RoutedEventArgs e)
        {
            // The two panels are toggled together, so only the function panel stays visible.
            OBSFunctionStackPanel.Visibility = Visibility.Visible;
            OBSStyleStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 下拉框：选择特效；
        /// </summary>
        private void EffectComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. Forcing index 0 raises
            // SelectionChanged again, and that nested call does the real work, so this call
            // returns.
            if (0 > EffectComboBox.SelectedIndex)
            {
                EffectComboBox.SelectedIndex = 0;
                return;
            }

            // The index correction above runs even with no setting loaded, so the box never stays
            // empty.
            if (currentSetting == null) { return; }

            try
            {
                // 特效
                if (sender == EffectComboBox)
                {
                    // The items are ComboBoxItem objects, so SelectedValue is cast back to one.
                    // Any other value type returns without saving.
                    var comboBoxItem = EffectComboBox.SelectedValue as ComboBoxItem;
                    if (null == comboBoxItem) { return; }

                    // The visible item text is the lookup name. Renaming an item in XAML changes
                    // which animation FindAnimationJsByName finds.
                    string animationJs = comboBoxItem.Content.ToString();
                    // The stored value is whatever FindAnimationJsByName returns for that name,
                    // not the display text itself.
                    currentSetting.StyleSetting.Animation = AppBLL.FindAnimationJsByName(animationJs);

                    SaveSetting();

                    // Unlike the other pushes in this region, this key is sent as plain
                    // "animation" without Encrypt.TEXT, and with the change_a type instead of
                    // update.
                    AppBLL.SendUpdateModelJson("animation", tabItemGuid, Model.ObsJsonModel.Type.change_a);
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 弹幕列表的总体效果，激活和禁用；
        /// </summary>
        private void StyleCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Each branch copies one checkbox state into StyleSetting, saves, and pushes that
            // field's key.
            if (currentSetting == null) { return; }

            // 1、弹幕列表框；
            if (sender == DanmuListBackgroundCheckBox)
            {
                // The cast to bool requires IsChecked to hold a value, which a two-state checkbox
                // always does after a click.
                bool isListBackground = (bool)DanmuListBackgroundCheckBox.IsChecked;
                currentSetting.StyleSetting.IsListBg = isListBackground;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("bg.show"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuListBorderCheckBox)
            {
                bool isListFrame = (bool)DanmuListBorderCheckBox.IsChecked;
                currentSetting.StyleSetting.IsListFrame = isListFrame;
                SaveSetting();

                // The list-border flag goes out under "is_frame". Thickness changes from the
                // slider are handled separately and only when this flag is on.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_frame"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuListBorderCornerCheckBox)
            {
                // Rounded corners are stored and sent whatever the border flag's value is.
                currentSetting.StyleSetting.IsListFrameRound = (bool)DanmuListBorderCornerCheckBox.IsChecked;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_round"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            // 2、弹幕条目；
            else if (sender == DanmuItemBackgroundCheckBox)
            {
                bool isItemBackground = (bool)DanmuItemBackgroundCheckBox.IsChecked;
                currentSetting.StyleSetting.IsItemBg = isItemBackground;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_bar_bg"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuItemBorderCheckBox)
            {
                bool isItemFrame = (bool)DanmuItemBorderCheckBox.IsChecked;
                currentSetting.StyleSetting.IsItemFrame = isItemFrame;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_bar_frame"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuItemBorderCornerCheckBox)
            {
                currentSetting.StyleSetting.IsItemFrameRound = (bool)DanmuItemBorderCornerCheckBox.IsChecked;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_bar_round"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuItemEffectCheckBox)
            {
                // The item animation flag also gates UpdateItemAnim when the speed slider changes.
                bool itemEffect = (bool)DanmuItemEffectCheckBox.IsChecked;
                currentSetting.StyleSetting.IsItemAnim = itemEffect;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_bar_anim"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            // 3、弹幕分隔线；
            else if (sender == DanmuSplitLineCheckBox)
            {
                // The split-line switch is the only setting in the third group.
                bool splitLineSwitch = (bool)DanmuSplitLineCheckBox.IsChecked;
                currentSetting.StyleSetting.IsSplitLine = splitLineSwitch;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_split"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// 弹幕列表-留存模式和消失模式：单选按钮；
        /// </summary>
        private void SurfaceRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // The two radio buttons form one group. Each branch reads both, so IsLingering and
            // IsDisapplear always mirror the pair.
            if (currentSetting == null) { return; }

            // Stay mode: the stay-time box becomes read-only and the test button is disabled,
            // because a stay time and test only apply to disappear mode.
            if (sender == DanmuListStayModeRadioButton)
            {
                // Both flags are read from the buttons rather than set to fixed true or false, so
                // they match whatever the group currently shows.
                currentSetting.StyleSetting.IsLingering = (bool)DanmuListStayModeRadioButton.IsChecked;
                currentSetting.StyleSetting.IsDisapplear = (bool)DanmuListDisappearModeRadioButton.IsChecked;
                SaveSetting();

                // The read-only state uses a fixed background colour and an unclickable button
                // style, both looked up from resources.
                DanmuListStayTimeTextBox.IsReadOnly = true;
                DanmuListStayTimeTextBox.Background = new System.Windows.Media.SolidColorBrush(CalabashTools.ColorUtils.Convert("#FFE0D9D9"));
                DanmuListDisappearModeTestButton.IsEnabled = false;
                DanmuListDisappearModeTestButton.Style = FindResource("ButtonStyle_white_noclick") as Style;

                // Both keys are pushed because both flags changed. The receiver gets disappear
                // first, then lingering.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_disapplear"), tabItemGuid, Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_lingering"), tabItemGuid, Model.ObsJsonModel.Type.update);

            }
            else if (sender == DanmuListDisappearModeRadioButton)
            {
                // Same pair of reads as above, in the opposite order. The saved values do not
                // depend on that order.
                currentSetting.StyleSetting.IsDisapplear = (bool)DanmuListDisappearModeRadioButton.IsChecked;
                currentSetting.StyleSetting.IsLingering = (bool)DanmuListStayModeRadioButton.IsChecked;
                SaveSetting();

                // Disappear mode makes the stay time editable and enables the test button,
                // restoring the white background and normal style.
                DanmuListStayTimeTextBox.IsReadOnly = false;
                DanmuListStayTimeTextBox.Background = new System.Windows.Media.SolidColorBrush(Colors.White);
                DanmuListDisappearModeTestButton.IsEnabled = true;
                DanmuListDisappearModeTestButton.Style = FindResource("ButtonStyle_white") as Style;

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_disapplear"), tabItemGuid, Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_lingering"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// 弹幕列表-消失模式：测试页面OBS中实际展示效果；
        /// </summary>
        private void SurfaceSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // The test notice uses StyleSetting and NoticeSetting, so it needs a loaded setting.
            if (currentSetting == null) { return; }

            // 常规的资料；
            if (sender == DanmuListDisappearModeTestButton)
            {
                // Builds a sample notice that goes straight to the socket, not through
                // AppBLL.SendUpdateModelJson.
                Model.ObsNotice obsNotice = new Model.ObsNotice();

                // The sample text is wrapped by Encrypt.TEXT, like the notice_type below.
                obsNotice.content = Encrypt.TEXT("[示例助手]：发送了一条测试内容");
                // The notice shows the current time from DateTimeBLL.GetTimeHHMMSSNow.
                obsNotice.notice_time = DateTimeBLL.GetTimeHHMMSSNow();

                // 如果是消失模式；
                if(currentSetting.StyleSetting.IsDisapplear == true){
                    // disappearSeconds is only filled in disappear mode. Otherwise it keeps the
                    // ObsNotice default.
                    obsNotice.disappearSeconds = currentSetting.StyleSetting.DisapplearSeconds;
                }

                // notice_type is set before merge, but HandleNoticeMerge reads only content and
                // the setting's colour.
                string notice_type = Encrypt.TEXT("notice");
                obsNotice.notice_type = notice_type;
                // merge holds the HTML fragment built from content and the notice colour.
                obsNotice.merge = HandleNoticeMerge(obsNotice, currentSetting);

                //然后运行函数，推送到所有OBS等地方：
                Model.ObsJsonList _update = new Model.ObsJsonList{
                    count = 1,
                    list = new List<string> { currentSetting.Guid }//这里无所谓传什么类型
                };
                // The payload is a notice-type update. Its update list holds one entry, this
                // setting's Guid, with count 1 to match.
                Model.ObsJsonUpdate obsJsonUpdate = new Model.ObsJsonUpdate(Model.ObsJsonModel.Type.notice)
                {
                    data = obsNotice,
                    update = _update
                };

                // Sent directly instead of through a key push, so the receiver gets a complete
                // message it can show at once.
                this.SendUpdateJson(obsJsonUpdate);
            }
        }

        /// <summary>
        /// 发送提示消息的方法；
        /// 根据style字典表，自定义更改对应的内容；
        /// </summary>
        private string HandleNoticeMerge(Model.ObsNotice obsNotice, Model.ObsSettingModel.ItemObsListSetting.ShowItem obsSetting)
        {
            // The colour stored as a string is converted to an RGBA form for CSS. Despite the
            // variable name, it becomes the text colour in the span.
            string getBackgroundColor = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.NoticeSetting.InfoColor);

            // 格式化内容；
            return String.Format(@"<span class='content' style='color:" + getBackgroundColor + "'>{0}</span>", obsNotice.content);
        }

        /// <summary>
        /// 载体：是否发送本地至Web的Json格式；
        /// </summary>
        public void SendUpdateJson(Model.ObsJsonUpdate jsonUpdate)
        {
            // ObsBLL.ConvertToJson serialises the whole update. A null or empty result stops the
            // send here.
            string jsonStr = ObsBLL.ConvertToJson(jsonUpdate);
            // An empty JSON string is dropped silently, so nothing is sent and no error is
            // reported.
            if (String.IsNullOrEmpty(jsonStr)) { return; }

            // Passes the text to the socket sender, which checks again for empty input.
            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// 发送Web端Socket请求；
        /// </summary>
        private void SendWebSocket(string jsonStr)
        {
            // With an empty string, no call reaches the server instance.
            if (!String.IsNullOrEmpty(jsonStr))
            {
                // The send goes through the singleton returned by Model.FleckServer.Instance(), so
                // every caller shares one server.
                Model.FleckServer.Instance().SendWebSocket(jsonStr);
            }
        }

        /// <summary>
        /// 弹幕列表-改变文字输入框的文字事件：透明度、离边界左侧距离、离边界顶部距离；
        /// </summary>
        private void SurfaceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The three boxes expose an int through Number, which is stored as is and pushed under
            // its own key.
            if (currentSetting == null) { return; }
            if (sender == DanmuListPositionLeftTextBox)
            {
                // Left offset of the list. It is stored and sent on every text change.
                int left = DanmuListPositionLeftTextBox.Number;
                currentSetting.StyleSetting.Left = left;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("left"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            else if (sender == DanmuListPositionTopTextBox)
            {
                int top = DanmuListPositionTopTextBox.Number;
                currentSetting.StyleSetting.Top = top;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("top"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
            // 弹幕列表-留存消失模式-停留消失时长；
            else if (sender == DanmuListStayTimeTextBox)
            {
                // Stay time for disappear mode. The box is read-only in stay mode, so this
                // normally changes only in disappear mode.
                int disappearSeconds = DanmuListStayTimeTextBox.Number;
                currentSetting.StyleSetting.DisapplearSeconds = disappearSeconds;
                SaveSetting();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("disapplear_seconds"), tabItemGuid, Model.ObsJsonModel.Type.update);
            }
        }

        /// <summary>
        /// 滑块值的改变的事件；
        /// </summary>
        private void SurfaceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Sliders give double values. Each branch converts to int, saves, shows the number
            // next to the slider, then either pushes a key or calls an update helper.
            if (currentSetting == null) { return; }
            //1、弹幕列表高度
            if (sender == DanmuListHeightSlider)
            {
                // Starts at 0 because TryParse writes 0 on failure. A whole value like 300 parses
                // to 300, but a fractional 300.5 fails the parse and stores 0.
                int listHeight = 0;
                // The parse result is ignored, so a failed parse still saves and sends 0.
                Int32.TryParse(DanmuListHeightSlider.Value.ToString(), out listHeight);
                currentSetting.StyleSetting.Height = listHeight;
                SaveSetting();

                // The label is set from the parsed int, so it always shows the value that was
                // stored.
                DanmuListLinesTextBlock.Text = listHeight.ToString();

                // Height and width are pushed as keys. The later sliders call local update helpers
                // instead.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("height"), tabItemGuid, Model.ObsJsonModel.Type.update);

            }
            //2、弹幕列表宽度
            else if (sender == DanmuListWidthSlider)
            {
                int listWidth = 0;
                Int32.TryParse(DanmuListWidthSlider.Value.ToString(), out listWidth);
                currentSetting.StyleSetting.Width = listWidth;
                SaveSetting();

                DanmuListWidthTextBlock.Text = listWidth.ToString();

                AppBLL.SendUpdateModelJson(Encrypt.TEXT("width"), tabItemGuid, Model.ObsJsonModel.Type.update);

            }

            //3、弹幕列表背景显示的透明度
            else if (sender == DanmuListBackgroundOpacitySlider)
            {
                int opacity = 0;
                Int32.TryParse(DanmuListBackgroundOpacitySlider.Value.ToString(), out opacity);
                currentSetting.StyleSetting.ListBgOpacity = opacity;
                SaveSetting();

                DanmuListBackgroundOpacityTextBlock.Text = opacity.ToString();

                // Opacity is saved in any case, but the background is only redrawn while the list
                // background is enabled.
                if (currentSetting.StyleSetting.IsListBg == true)
                {
                    UpdateListBackground();
                }
            }
            //4、弹幕列表边框的粗细：
            else if (sender == DanmuListBorderThicknessSlider)
            {
                int frameThickness = 0;
                Int32.TryParse(DanmuListBorderThicknessSlider.Value.ToString(), out frameThickness);
                currentSetting.StyleSetting.ListFrameThickness = frameThickness;
                SaveSetting();

                DanmuListBorderThicknessTextBlock.Text = frameThickness.ToString();

                // Border thickness is redrawn only when the list border is on. Otherwise the value
                // waits in the setting until the border is turned on.
                if (currentSetting.StyleSetting.IsListFrame == true)
                {
                    UpdateListFrameBackground();
                }
            }
            //5、弹幕条目显示的透明度
            else if (sender == DanmuItemOpacitySlider)
            {
                int opacity = 0;
                Int32.TryParse(DanmuItemOpacitySlider.Value.ToString(), out opacity);
                currentSetting.StyleSetting.ItemBgOpacity = opacity;
                SaveSetting();

                DanmuItemOpacityTextBlock.Text = opacity.ToString();

                if (currentSetting.StyleSetting.IsItemBg == true)
                {
                    UpdateItemBackground();
                }
            }
            //6、弹幕条目边框的粗细：
            else if (sender == DanmuItemBorderThicknessSlider)
            {
                int frameThickness = 0;
                Int32.TryParse(DanmuItemBorderThicknessSlider.Value.ToString(), out frameThickness);
                currentSetting.StyleSetting.ItemFrameThickness = frameThickness;
                SaveSetting();

                DanmuItemBorderThicknessTextBlock.Text = frameThickness.ToString();

                if (currentSetting.StyleSetting.IsItemFrame == true)
                {
                    UpdateItemFrameBackground();
                }
            }
            //7、弹幕条目动画速度
            else if (sender == DanmuItemEffectSpeedSlider)
            {
                // Animation speed follows the same parse-to-int path, so fractional values store
                // 0.
                int itemAnimSpeed = 0;
                Int32.TryParse(DanmuItemEffectSpeedSlider.Value.ToString(), out itemAnimSpeed);
                currentSetting.StyleSetting.ItemAnimSpeed = itemAnimSpeed;
                SaveSetting();

                // The speed is shown in a TextBox, unlike the TextBlock labels of the other
                // sliders.
                DanmuItemEffectSpeedTextBox.Text = itemAnimSpeed.ToString();
                

                // The animation is updated only when item animation is enabled. The saved speed
                // applies once it is turned on.
                if (currentSetting.StyleSetting.IsItemAnim == true)
                {
                    UpdateItemAnim();
                }
            }
        }

        #endregion ==========
    }
}
