/*
 * Copies the values held in currentSetting into the controls of the full-screen settings tab: the
 * join, follow, notice and sign-in prompt options, the list surface options, and the minimum-level
 * combo boxes filled from the level dictionary that GradeBLL builds for the current clientProxy. A
 * row of menu buttons chooses which settings scroll viewer is shown. BindFullMenu decides which
 * menus appear and selects them by calling their click handlers directly. The remove handlers hide
 * a menu, hand the selection to another visible menu and show AddMenuButton again. Every bind
 * method returns without touching any control when currentSetting is null, and InitMenuEvent
 * connects the menus' OnClick and OnRemove events to the handlers here.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using Calabash.Transport.Client;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// FullScreenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem
    {

        #region 加入提示相关事件方法

        /// <summary>
        /// 绑定加入提示相关内容
        /// </summary>
        private void BindJoin()
        {

            // Guard: with no settings loaded nothing is bound, so the join controls keep whatever
            // they showed before.
            if (currentSetting == null)
            {
                return;
            }

            // Display flags for ordinary join prompts map one to one onto JoinSetting members; the
            // three SuperMgr boxes further down read the separate IsSuper* flags, so the two kinds
            // of join prompt are set up independently.
            NormalJoinRoleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRole;
            NormalJoinNameCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsUser;
            NormalJoinVehicleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsVehicle;
            NormalJoinActionCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsJoinAct;
            NormalJoinLevelCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsLevel;
            NormalJoinTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRank;
            NormalJoinRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRoomRank;
            NormalJoinNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRankLord;
            NormalJoinPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsVip;
            NormalJoinTimeCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsJoinTime;
            SuperMgrJoinRoleCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperRole;
            SuperMgrJoinNameCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperUser;
            SuperMgrJoinTimeCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime;

            // From here on the check boxes hold the filtering rules rather than the display
            // fields.
            JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsOnlyVip;
            JoinRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsRoleFilter;
            // Must run after IsChecked is assigned on the line above, because
            // SetFilterCheckBoxVisability reads that check box; it only collapses the role panel
            // when the filter is off and leaves the panel as it was when the filter is on.
            SetFilterCheckBoxVisability(JoinRuleRoleFilterCheckBox, JoinRuleRoleWrapPanel);
            JoinRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsAnchorFilter;
            JoinRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsManagerFilter;
            JoinRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsSuperFilter;
            JoinRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsAudiFilter;
            JoinRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.JoinSetting.IsLevelLimit;
            // The level panel follows the level-limit flag directly, so unlike the role panel it
            // is shown or collapsed on every bind.
            JoinRuleMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.JoinSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;
            // Colors are stored as strings and turned into brushes through ColorUtils.Convert; a
            // new brush is created on each bind.
            NormalJoinFontRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.JoinColor));
            SuperMgrJoinFontRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.JoinSetting.SuperColor));

            // The format templates are shown as text so they can be edited in place.
            NormalJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.JoinFormat);
            SuperMgrJoinShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.JoinSetting.SuperFormat);

        }
        #endregion

        #region 关注提示相关事件方法
        /// <summary>
        /// 绑定关注提示相关内容
        /// </summary>
        private void BindFollow()
        {
            if (currentSetting == null)
            {
                return;
            }

            // Follow prompts reuse the join field flags, minus vehicle and join action, and with
            // IsFollowTime in place of the join time.
            FollowRoleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRole;
            FollowNameCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsUser;
            FollowLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevel;
            FollowTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRank;
            FollowRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoomRank;
            FollowNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRankLord;
            FollowPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsVip;
            FollowTimeCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsFollowTime;

            FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsOnlyVip;
            FollowRuleRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsRoleFilter;
            FollowRuleHostFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsAnchorFilter;
            FollowRuleRoomMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsManagerFilter;
            FollowRuleSuperMgrFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsSuperFilter;
            FollowRuleAudienceFilterCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsAudiFilter;
            FollowRuleMinPlatformLevelCheckBox.IsChecked = currentSetting.FunctSetting.FollowSetting.IsLevelLimit;
            // Here the combo box itself is toggled rather than a surrounding panel, and no panel
            // visibility is derived from the role filter flag.
            FollowRuleMinPlatformLevelComboBox.Visibility = currentSetting.FunctSetting.FollowSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;
            FollowFontRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.FollowSetting.ContentColor));
            FollowShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.FollowSetting.FollowFormat);
        }
        #endregion

        #region 进场提示相关方法
        /// <summary>
        /// 绑定进场提示相关内容
        /// </summary>
        private void BindNotice()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Notice prompts only have three message-level toggles and one text color; nothing
            // else in NoticeSetting is bound here.
            NoticeInfoCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsInfo;
            NoticeErrorCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsErr;
            NoticeWarnCheckBox.IsChecked = currentSetting.FunctSetting.NoticeSetting.IsWarning;
            NoticeFontColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.NoticeSetting.ContentColor));
        }
        #endregion

        #region 签到提示相关方法
        /// <summary>
        /// 绑定签到提示相关内容
        /// </summary>
        private void BindSignIn()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Sign-in adds a user-icon toggle and a content toggle to the fields shared with join
            // and follow prompts.
            SignInHeaderCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsUserIcon;
            SignInRoleCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsRole;
            UserNameCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsUser;
            UserLevelCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsLevel;
            UserContentCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsContent;
            UserRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsRoomRank;
            UserNobelTitleCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsRankLord;
            PlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsVip;
            SignInTimeCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsSignInTime;

            SignInOnlyVipCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsOnlyVip;
            SignInRoleFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsRoleFilter;
            // isRoleFilter is read back from the check box assigned on the line above, so it holds
            // the saved IsRoleFilter value.
            var isRoleFilter = SignInRoleFilterCheckBox.IsChecked.Value;
            // The four role check boxes are visible only while role filtering is on; they are
            // first checked to match isRoleFilter and then given their own saved flags below, so
            // their visibility depends on isRoleFilter and their final checked state on the
            // settings.
            SignInAnchorFilterCheckBox.Visibility = isRoleFilter ? Visibility.Visible : Visibility.Collapsed;
            SignInAnchorFilterCheckBox.IsChecked = isRoleFilter;
            SignInManagerFilterCheckBox.Visibility = isRoleFilter ? Visibility.Visible : Visibility.Collapsed;
            SignInManagerFilterCheckBox.IsChecked = isRoleFilter;
            SignInSuperFilterCheckBox.Visibility = isRoleFilter ? Visibility.Visible : Visibility.Collapsed;
            SignInSuperFilterCheckBox.IsChecked = isRoleFilter;
            SignInAudiFilterCheckBox.Visibility = isRoleFilter ? Visibility.Visible : Visibility.Collapsed;
            SignInAudiFilterCheckBox.IsChecked = isRoleFilter;

            // These assignments replace the values set just above; with IsRoleFilter true and
            // IsAudiFilter false, for example, the audience box ends up visible but unchecked.
            SignInAnchorFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsAnchorFilter;
            SignInManagerFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsManagerFilter;
            SignInSuperFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsSuperFilter;
            SignInAudiFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsAudiFilter;
            SignInLevelLimitCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsLevelLimit;
            // The level panel is shown only while the level limit is on.
            SignInMinPlatformLevelWrapPanel.Visibility = currentSetting.FunctSetting.SignInSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;
            SignInFontColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.ContentColor));
            SignInShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.SignInSetting.SignInFormat);
        }
        #endregion

        #region 条件菜单栏方法
        /// <summary>
        /// 绑定条件菜单栏菜单按钮打钩状态
        /// </summary>
        private void BindFullMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Each enabled menu is shown and its click handler called at once. Every click handler
            // first calls RevertMenuStyle and ReverScrollViewerVisibility and then selects its own
            // menu, and the calls run in the order Notice, SignIn, Follow, Join, Gift, Danmu,
            // Info, so the enabled menu latest in that order is selected last; with only Notice
            // and Gift enabled, GiftMenu_OnClick runs last.
            if (currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu)
            {
                NoticeMenu.Visibility = Visibility.Visible;
                NoticeMenu_OnClick();
            }
            else
            {
                NoticeMenu.Visibility = Visibility.Collapsed;
            }
            if (currentSetting.FunctSetting.SignInSetting.IsSignInMenu)
            {
                SignInMenu.Visibility = Visibility.Visible;
                SignInMenu_OnClick();
            }
            else
            {
                SignInMenu.Visibility = Visibility.Collapsed;
            }

            // Follow and Join also need isFollowExsit and isJoinExsit; when one of these is false
            // its menu stays collapsed whatever the saved flag says.
            if (currentSetting.FunctSetting.FollowSetting.IsFollowMenu && isFollowExsit)
            {
                FollowMenu.Visibility = Visibility.Visible;
                FollowMenu_OnClick();
            }
            else
            {
                FollowMenu.Visibility = Visibility.Collapsed;
            }

            if (currentSetting.FunctSetting.JoinSetting.IsJoinMenu && isJoinExsit)
            {
                JoinMenu.Visibility = Visibility.Visible;
                JoinMenu_OnClick();
            }
            else
            {
                JoinMenu.Visibility = Visibility.Collapsed;
            }

            if (currentSetting.FunctSetting.GiftSetting.IsGiftMenu)
            {
                GiftMenu.Visibility = Visibility.Visible;
                GiftMenu_OnClick();
            }
            else
            {
                GiftMenu.Visibility = Visibility.Collapsed;
            }

            if (currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu)
            {
                DanmuMenu.Visibility = Visibility.Visible;
                DanmuMenu_OnClick();
            }
            else
            {
                DanmuMenu.Visibility = Visibility.Collapsed;
            }

            if (currentSetting.FunctSetting.InfoSetting.IsInfoMenu)
            {
                InfoMenu.Visibility = Visibility.Visible;
                InfoMenu_OnClick();
            }
            else
            {

                InfoMenu.Visibility = Visibility.Collapsed;
            }

            //创建不出来条件菜单栏的情况
            if (isFollowExsit && !isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                // The four checks cover the four combinations of isFollowExsit and isJoinExsit. In
                // each, the add button is collapsed only when every menu that can exist in that
                // combination is visible; with neither flag set, the five menus Info, Danmu, Gift,
                // Notice and SignIn must all be shown. This method never makes the button visible
                // again; the remove handlers do that.
                AddMenuButton.Visibility = Visibility.Collapsed;
            }

            if (!isFollowExsit && isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && JoinMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Collapsed;
            }

            if (isFollowExsit && isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && JoinMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Collapsed;
            }

            if (!isFollowExsit && !isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region 绑定ComboBox选项
        /// <summary>
        /// 绑定ComboBox选项
        /// </summary>
        private void BindComboBox()
        {
            // Needs the saved settings, the client proxy and its grade list; without any of them
            // the level combo boxes are left unbound.
            if ((currentSetting == null) || (clientProxy == null) || (clientProxy.PlatformGradeList == null))
            {
                return;
            }
            // An empty or null dictionary means there is no level to offer, and the
            // dict.Keys.First() calls below would throw InvalidOperationException on an empty
            // dictionary, so the method stops here.
            var dict = GradeBLL.GetGradeDict(clientProxy);
            if ((dict == null) || (dict.Count == 0))
            {
                return;
            }

            //账号成员分等级设置下拉框绑定
            DanmuRuleMinPlatformLevelComboBox.ItemsSource = dict;
            // One dictionary instance backs all five level combo boxes. Their display and value
            // paths come from Encrypt.TEXT applied to the names of a dictionary entry's Value and
            // Key members, and SelectedValue is set later from a Level.
            DanmuRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            DanmuRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            GiftRuleMinPlatformLevelComboBox.ItemsSource = dict;
            GiftRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            GiftRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            JoinRuleMinPlatformLevelComboBox.ItemsSource = dict;
            JoinRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            JoinRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            FollowRuleMinPlatformLevelComboBox.ItemsSource = dict;
            FollowRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            FollowRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            SignInMinPlatformLevelComboBox.ItemsSource = dict;
            SignInMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            SignInMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            //账号成员分等级设置下拉框选中值
            LevelModel danmuLevelModel = null;
            // Each section picks its level the same way: the first entry in MinLevelList whose
            // PlatformId equals clientProxy.PlatformId wins, and an empty list or no match falls
            // back to a new LevelModel whose Level is the dictionary's first key. With entries for
            // PlatformId 1 and 2 and a client PlatformId of 2, the second entry's Level is used; a
            // client PlatformId of 3 gets the first key.
            if (currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count == 0)
            {
                // The fallback model is built locally and not added to MinLevelList, so binding
                // leaves the saved list as it was.
                danmuLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
            }
            else
            {
                // The break keeps the first match, so a later entry for the same platform is
                // ignored.
                for (int i = 0; i < currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count; i++)
                {
                    LevelModel lm = currentSetting.FunctSetting.DanmuSetting.MinLevelList[i];
                    if (lm.PlatformId == clientProxy.PlatformId)
                    {
                        danmuLevelModel = lm;
                        break;
                    }
                }
                if (danmuLevelModel == null)
                {
                    danmuLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
                }
            }

            // Same lookup and fallback as for the danmu level, over GiftSetting.MinLevelList.
            LevelModel giftLevelModel = null;
            if (currentSetting.FunctSetting.GiftSetting.MinLevelList.Count == 0)
            {
                giftLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
            }
            else
            {
                for (int i = 0; i < currentSetting.FunctSetting.GiftSetting.MinLevelList.Count; i++)
                {
                    LevelModel lm = currentSetting.FunctSetting.GiftSetting.MinLevelList[i];
                    if (lm.PlatformId == clientProxy.PlatformId)
                    {
                        giftLevelModel = lm;
                        break;
                    }
                }
                if (giftLevelModel == null)
                {
                    giftLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
                }
            }

            // Same lookup and fallback, over JoinSetting.MinLevelList.
            LevelModel joinLevelModel = null;
            if (currentSetting.FunctSetting.JoinSetting.MinLevelList.Count == 0)
            {
                joinLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
            }
            else
            {
                for (int i = 0; i < currentSetting.FunctSetting.JoinSetting.MinLevelList.Count; i++)
                {
                    LevelModel lm = currentSetting.FunctSetting.JoinSetting.MinLevelList[i];
                    if (lm.PlatformId == clientProxy.PlatformId)
                    {
                        joinLevelModel = lm;
                        break;
                    }
                }
                if (joinLevelModel == null)
                {
                    joinLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
                }
            }

            // Same lookup and fallback, over FollowSetting.MinLevelList.
            LevelModel followLevelModel = null;
            if (currentSetting.FunctSetting.FollowSetting.MinLevelList.Count == 0)
            {
                followLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
            }
            else
            {
                for (int i = 0; i < currentSetting.FunctSetting.FollowSetting.MinLevelList.Count; i++)
                {
                    LevelModel lm = currentSetting.FunctSetting.FollowSetting.MinLevelList[i];
                    if (lm.PlatformId == clientProxy.PlatformId)
                    {
                        followLevelModel = lm;
                        break;
                    }
                }

                if (followLevelModel == null)
                {
                    followLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
                }
            }

            // Same lookup and fallback, over SignInSetting.MinLevelList.
            LevelModel signInLevelModel = null;
            if (currentSetting.FunctSetting.SignInSetting.MinLevelList.Count == 0)
            {
                signInLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
            }
            else
            {
                for (int i = 0; i < currentSetting.FunctSetting.SignInSetting.MinLevelList.Count; i++)
                {
                    LevelModel lm = currentSetting.FunctSetting.SignInSetting.MinLevelList[i];
                    if (lm.PlatformId == clientProxy.PlatformId)
                    {
                        signInLevelModel = lm;
                        break;
                    }
                }
                if (signInLevelModel == null)
                {
                    signInLevelModel = new LevelModel() { Level = dict.Keys.First(), PlatformId = dict[dict.Keys.First()] };
                }
            }


            // All five models are non-null here, because each lookup either matched or fell back.
            // SelectedValue selects the item whose value path matches Level, and a Level found in
            // no item leaves the combo box with no selection.
            DanmuRuleMinPlatformLevelComboBox.SelectedValue = danmuLevelModel.Level;
            GiftRuleMinPlatformLevelComboBox.SelectedValue = giftLevelModel.Level;
            JoinRuleMinPlatformLevelComboBox.SelectedValue = joinLevelModel.Level;
            FollowRuleMinPlatformLevelComboBox.SelectedValue = followLevelModel.Level;
            SignInMinPlatformLevelComboBox.SelectedValue = signInLevelModel.Level;

        }
        #endregion

        #region 设置复选框可见性
        /// <summary>
        /// 设置复选框可见性
        /// </summary>
        /// <param name="Filter">某个CheckBox</param>
        /// <param name="wrapPanel">某个Panel</param>
        private void SetFilterCheckBoxVisability(CheckBox Filter, WrapPanel wrapPanel)
        {
            // IsChecked is a nullable bool, so only an explicit false collapses the panel; true or
            // null leave the panel's visibility unchanged.
            if (Filter.IsChecked == false)
            {
                wrapPanel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region 弹幕列表和表面设置方法

        /// <summary>
        /// 绑定弹幕列表和表面设置相关内容
        /// </summary>
        private void BindSurface()
        {
            // Guard: no surface settings are bound without loaded settings.
            if (currentSetting == null)
            {
                return;
            }
            DanmuListBackgroundCheckBox.IsChecked = currentSetting.StyleSetting.IsListBg;
            ShowInGameCheckBox.IsChecked = currentSetting.StyleSetting.IsShowInGame;
            ShowInOBSCheckBox.IsChecked = currentSetting.StyleSetting.IsShowInOBS;
            ShowCutoffRuleCheckBox.IsChecked = currentSetting.StyleSetting.IsShowCutoffRule;
            // A random eight-character tag from a new Guid gives this pair of radio buttons a
            // group name of its own. WPF groups radio buttons that share a GroupName within one
            // root, so a fixed name would tie this pair to the same pair in another instance of
            // this control. Both buttons receive the new name together on each bind, so they stay
            // in one group.
            var tag = Guid.NewGuid().ToString().Substring(0, 8);
            DanmuListStayModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", tag);
            DanmuListDisappearModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", tag);
            // The two buttons are set from separate flags; since they share a group, checking one
            // unchecks the other.
            DanmuListStayModeRadioButton.IsChecked = currentSetting.StyleSetting.IsLingering;
            DanmuListDisappearModeRadioButton.IsChecked = currentSetting.StyleSetting.IsDisapplear;
            // The stay time only applies when the list disappears, so in lingering mode the text
            // box is made read-only and given a fixed background color, and otherwise it is
            // editable on white.
            if (currentSetting.StyleSetting.IsLingering)
            {
                DanmuListStayTimeTextBox.IsReadOnly = true;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(ColorUtils.Convert("#FFE0D9D9"));
            }
            else
            {
                DanmuListStayTimeTextBox.IsReadOnly = false;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);
            }
            DanmuListPositionLeftTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Left);
            DanmuListPositionTopTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Top);
            // The stay-time text is filled in both modes, so the saved seconds stay visible while
            // the box is read-only.
            DanmuListStayTimeTextBox.Text = Convert.ToString(currentSetting.StyleSetting.DisappearSeconds);
            // Each slider is paired with a text block showing the same number, and both are set
            // from one setting value.
            DanmuListLinesSlider.Value = currentSetting.StyleSetting.Lines;
            DanmuListLinesTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Lines);
            DanmuListWidthSlider.Value = currentSetting.StyleSetting.Width;
            DanmuListWidthTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Width);
            DanmuListBackgroundOpacitySlider.Value = currentSetting.StyleSetting.ListBgOpacity;
            DanmuListBackgroundOpacityTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.ListBgOpacity);
            DanmuListBackgroundRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.ListBgColor));
        }
        #endregion

        #region 条件菜单栏事件方法
        /// <summary>
        /// 条件菜单栏事件方法
        /// </summary>
        private void InitMenuEvent()
        {
            // += adds a handler on every call, so this should run once per instance; a second call
            // would make each click or removal run its handler twice.
            InfoMenu.OnClick += InfoMenu_OnClick;
            InfoMenu.OnRemove += InfoMenu_OnRemove;
            DanmuMenu.OnClick += DanmuMenu_OnClick;
            DanmuMenu.OnRemove += DanmuMenu_OnRemove;
            GiftMenu.OnClick += GiftMenu_OnClick;
            GiftMenu.OnRemove += GiftMenu_OnRemove;
            JoinMenu.OnClick += JoinMenu_OnClick;
            JoinMenu.OnRemove += JoinMenu_OnRemove;
            FollowMenu.OnClick += FollowMenu_OnClick;
            FollowMenu.OnRemove += FollowMenu_OnRemove;
            NoticeMenu.OnClick += NoticeMenu_OnClick;
            NoticeMenu.OnRemove += NoticeMenu_OnRemove;
            SignInMenu.OnClick += SignInMenu_OnClick;
            SignInMenu.OnRemove += SignInMenu_OnRemove;
        }

        /// <summary>
        /// 用户信息设置菜单(点击事件）
        /// </summary>
        private void InfoMenu_OnClick()
        {
            // The menu's Selected flag and its scroll viewer are set after the two revert calls,
            // so this handler's changes are the last ones made.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            InfoMenu.Selected = true;
            FullInfoScrollViewer.Visibility = Visibility.Visible;
            // BindInfo reads the settings again on each click, so the panel shows current values;
            // it is skipped while no settings are loaded.
            if (currentSetting != null)
            {
                BindInfo();
            }
        }
        /// <summary>
        /// 用户信息设置菜单(删除事件）
        /// </summary>
        private void InfoMenu_OnRemove()
        {
            // Removing hides both the menu button and its scroll viewer.
            InfoMenu.Visibility = Visibility.Collapsed;
            FullInfoScrollViewer.Visibility = Visibility.Collapsed;
            // A replacement is chosen only when none of Danmu, Gift, Join, Follow or Notice is
            // selected; the first visible one in that order is clicked. Removing Info while Join
            // and Notice are visible and none is selected clicks Join.
            if (!DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
            {
                if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
            }
            // Removing a menu frees a slot, so the add button is shown again even if BindFullMenu
            // had collapsed it.
            AddMenuButton.Visibility = Visibility.Visible;
            InfoSetToDefault();
        }

        /// <summary>
        /// 弹幕规则设置菜单(点击事件）
        /// </summary>
        private void DanmuMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            // The same select-and-show steps as the info menu, for the danmu rule viewer.
            DanmuMenu.Selected = true;
            FullDanmuScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                // BindDanmu reads the danmu rules again on each click, and is skipped while no
                // settings are loaded.
                BindDanmu();
            }
        }

        /// <summary>
        /// 弹幕规则设置菜单(删除事件）
        /// </summary>
        private void DanmuMenu_OnRemove()
        {
            DanmuMenu.Visibility = Visibility.Collapsed;
            FullDanmuScrollViewer.Visibility = Visibility.Collapsed;
            // Same replacement rule as removing Info, with Info checked first in Danmu's place;
            // removing Danmu while Gift and Follow are visible and none is selected clicks Gift.
            if (!InfoMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
            {
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (GiftMenu.Visibility == Visibility.Visible)
                {
                    GiftMenu_OnClick();
                }
                else if (JoinMenu.Visibility == Visibility.Visible)
                {
                    JoinMenu_OnClick();
                }
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
            }
            // The add button comes back because a menu slot is free again.
            AddMenuButton.Visibility = Visibility.Visible;
            DanmuSetToDefault();
        }
        #endregion

    }
}
