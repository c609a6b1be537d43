/*
 * Fills the OBS tab's WPF controls from currentSetting and drives its left-hand menu of setting
 * pages. BindSignIn, BindSurface and BindComboBox copy saved flags, colors, sizes and per-platform
 * minimum levels into check boxes, rectangles, sliders, text boxes and combo boxes, and each
 * returns at once when currentSetting is null. BindObsMenu shows or collapses each menu entry from
 * its saved flag and clicks every visible one in a fixed order. InitMenuEvent wires each entry's
 * handlers: a click selects that entry and reveals its page, and a remove collapses the entry,
 * opens a fallback page and resets the settings.
 */
using System;
using System.Linq;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Calabash.Dialog;
using CalabashTools;
using DanmuPro.BLL;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Model = DanmuPro.Model;


namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        /// <summary>
        /// Copies the sign-in page state from currentSetting.FunctSetting.SignInSetting into its
        /// controls: the field check boxes, the role filter and level-limit options, the color
        /// swatches and the display format text. Nothing is read back into the setting here; the
        /// controls only mirror the saved values as they are at the time of the call.
        /// </summary>
        private void BindSignIn()
        {
            // Without a loaded setting there is nothing to show, so every sign-in control keeps
            // whatever it held before.
            if (currentSetting == null) return;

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
            // The four per-role sub-filter check boxes are shown only while the role filter is
            // checked. For example, IsRoleFilter false collapses all four and unchecks them, and
            // IsRoleFilter true shows and checks them, before the saved values below are applied.
            var visibility = SignInRoleFilterCheckBox.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            SignInAnchorFilterCheckBox.Visibility = visibility;
            SignInAnchorFilterCheckBox.IsChecked = visibility == Visibility.Visible;
            SignInManagerFilterCheckBox.Visibility = visibility;
            SignInManagerFilterCheckBox.IsChecked = visibility == Visibility.Visible;
            SignInSuperFilterCheckBox.Visibility = visibility;
            SignInSuperFilterCheckBox.IsChecked = visibility == Visibility.Visible;
            SignInAudiFilterCheckBox.Visibility = visibility;
            SignInAudiFilterCheckBox.IsChecked = visibility == Visibility.Visible;
            // The saved per-role flags are applied last, so they decide the final checked state of
            // the four sub-filters, whatever was set just above and whether or not those boxes are
            // currently collapsed.
            SignInAnchorFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsAnchorFilter;
            SignInManagerFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsManagerFilter;
            SignInSuperFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsSuperFilter;
            SignInAudiFilterCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsAudiFilter;
            SignInLevelLimitCheckBox.IsChecked = currentSetting.FunctSetting.SignInSetting.IsLevelLimit;
            // The minimum platform level picker is visible only while the level limit is enabled;
            // the level it shows is selected separately by BindComboBox.
            SignInMinPlatformLevelWrapPanel.Visibility =
                currentSetting.FunctSetting.SignInSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed;
            // Each swatch gets a new SolidColorBrush built from the stored color through
            // ColorUtils.Convert, one brush for each field that can appear in a sign-in line.
            SignInRoleRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.RoleColor));
            UserNameRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.UserColor));
            UserLevelRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.LevelColor));
            UserContentRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.ContentColor));
            UserRoomTitleRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.RoomRankColor));
            UserNobelTitleRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.RankLordColor));
            PlatformVipRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.VipColor));
            SignInTimeRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.SignInTimeColor));
            SignInIndividualRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.SignInSetting.SignInIndividualColor));
            // The display format is written to the text box through Convert.ToString.
            SignInShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.SignInSetting.SignInFormat);
        }

        #region 绑定：左边菜单

        /// <summary>
        /// 绑定：OBS菜单
        /// </summary>
        private void BindObsMenu()
        {
            // Menu entries are only rebuilt from a loaded setting; with none, every entry and
            // AddMenuButton keep their current visibility.
            if (currentSetting == null) return;

            // Each entry follows its saved menu flag, and a visible entry is also clicked to open
            // its page. Every click first runs RevertMenuStyle and ReverScrollViewerVisibility, so
            // the clicks run in the order Notice, SignIn, Follow, Join, Gift, Danmu, Info, and
            // Info, when enabled, is clicked last.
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
            // Follow and Join entries also need isFollowExsit and isJoinExsit respectively; when
            // that flag is false the entry stays collapsed even if its saved menu flag is set.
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

            // AddMenuButton is hidden when every menu that can exist is visible, leaving nothing
            // to add. The four branches cover the combinations of isFollowExsit and isJoinExsit:
            // follow present and join absent requires six visible entries (Info, Danmu, Gift,
            // Follow, Notice, SignIn), join present and follow absent requires six with Join
            // instead of Follow, both present requires seven and neither requires five. This
            // method only collapses the button; the remove handlers make it visible again.
            if (isFollowExsit && !isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible
                    && DanmuMenu.Visibility == Visibility.Visible
                    && GiftMenu.Visibility == Visibility.Visible
                    && FollowMenu.Visibility == Visibility.Visible
                    && NoticeMenu.Visibility == Visibility.Visible
                    && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            else if (!isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible
                   && DanmuMenu.Visibility == Visibility.Visible
                   && GiftMenu.Visibility == Visibility.Visible
                   && JoinMenu.Visibility == Visibility.Visible
                   && NoticeMenu.Visibility == Visibility.Visible
                   && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            else if (isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible
                   && DanmuMenu.Visibility == Visibility.Visible
                   && GiftMenu.Visibility == Visibility.Visible
                   && FollowMenu.Visibility == Visibility.Visible
                   && JoinMenu.Visibility == Visibility.Visible
                   && NoticeMenu.Visibility == Visibility.Visible
                   && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (InfoMenu.Visibility == Visibility.Visible
                     && DanmuMenu.Visibility == Visibility.Visible
                     && GiftMenu.Visibility == Visibility.Visible
                     && NoticeMenu.Visibility == Visibility.Visible
                     && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }

        }
        #endregion

        #region 绑定：下拉列表

        /// <summary>
        ///绑定： 下拉列表
        /// </summary>
        private void BindComboBox()
        {
            // Binding needs the setting, clientProxy and its platform grade list; if any is
            // missing, the five level combo boxes are left untouched.
            if (currentSetting == null || clientProxy == null || clientProxy.PlatformGradeList == null) return;

            // levelList is used as a dictionary built by GradeBLL from clientProxy. An empty
            // result also returns early, which guarantees that levelList.Keys.First() below has a
            // key to return.
            var levelList = GradeBLL.GetGradeDict(clientProxy);
            if (levelList == null || levelList.Count == 0) return;

            // The same levelList instance backs all five level combo boxes; each shows an entry's
            // Value and uses its Key as the selected value, with the property paths passed through
            // Encrypt.TEXT.
            DanmuRuleMinPlatformLevelComboBox.ItemsSource = levelList;
            DanmuRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            DanmuRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            GiftRuleMinPlatformLevelComboBox.ItemsSource = levelList;
            GiftRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            GiftRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            JoinRuleMinPlatformLevelComboBox.ItemsSource = levelList;
            JoinRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            JoinRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            FollowRuleMinPlatformLevelComboBox.ItemsSource = levelList;
            FollowRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            FollowRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            SignInMinPlatformLevelComboBox.ItemsSource = levelList;
            SignInMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            SignInMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");

            // For each feature, the level to preselect is the first entry of its MinLevelList
            // whose PlatformId equals clientProxy.PlatformId. An empty list or no match falls back
            // to a new LevelModel whose Level is the first key of levelList and whose PlatformId
            // is that key's value. For example, entries for platforms 3 and 5 with
            // clientProxy.PlatformId 5 select the platform-5 entry, while entries only for
            // platform 3 fall back to the first key. The fallback model is used only here and is
            // not added to MinLevelList.
            Model.LevelModel danmuLevelModel = null;
            if (currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count == 0)
            {
                danmuLevelModel = new Model.LevelModel();
                danmuLevelModel.Level = levelList.Keys.First();
                danmuLevelModel.PlatformId = levelList[levelList.Keys.First()];
            }
            else
            {
                for (int index = 0; index < currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count; index++)
                {
                    Model.LevelModel level = currentSetting.FunctSetting.DanmuSetting.MinLevelList[index];
                    if (level.PlatformId == clientProxy.PlatformId)
                    {
                        danmuLevelModel = level;
                        break;
                    }
                }

                if (danmuLevelModel == null)
                {
                    danmuLevelModel = new Model.LevelModel();
                    danmuLevelModel.Level = levelList.Keys.First();
                    danmuLevelModel.PlatformId = levelList[levelList.Keys.First()];
                }
            }

            // Gift levels follow the same first-match-or-first-key rule as the danmu block above,
            // reading GiftSetting.MinLevelList.
            Model.LevelModel giftLevelModel = null;
            if (currentSetting.FunctSetting.GiftSetting.MinLevelList.Count == 0)
            {
                giftLevelModel = new Model.LevelModel();
                giftLevelModel.Level = levelList.Keys.First();
                giftLevelModel.PlatformId = levelList[levelList.Keys.First()];
            }
            else
            {
                for (int index = 0; index < currentSetting.FunctSetting.GiftSetting.MinLevelList.Count; index++)
                {
                    Model.LevelModel level = currentSetting.FunctSetting.GiftSetting.MinLevelList[index];
                    if (level.PlatformId == clientProxy.PlatformId)
                    {
                        giftLevelModel = level;
                        break;
                    }
                }

                if (giftLevelModel == null)
                {
                    giftLevelModel = new Model.LevelModel();
                    giftLevelModel.Level = levelList.Keys.First();
                    giftLevelModel.PlatformId = levelList[levelList.Keys.First()];
                }
            }

            // Join levels follow the same rule, reading JoinSetting.MinLevelList.
            Model.LevelModel joinLevelModel = null;
            if (currentSetting.FunctSetting.JoinSetting.MinLevelList.Count == 0)
            {
                joinLevelModel = new Model.LevelModel();
                joinLevelModel.Level = levelList.Keys.First();
                joinLevelModel.PlatformId = levelList[levelList.Keys.First()];
            }
            else
            {
                for (int index = 0; index < currentSetting.FunctSetting.JoinSetting.MinLevelList.Count; index++)
                {
                    Model.LevelModel level = currentSetting.FunctSetting.JoinSetting.MinLevelList[index];
                    if (level.PlatformId == clientProxy.PlatformId)
                    {
                        joinLevelModel = level;
                        break;
                    }
                }

                if (joinLevelModel == null)
                {
                    joinLevelModel = new Model.LevelModel();
                    joinLevelModel.Level = levelList.Keys.First();
                    joinLevelModel.PlatformId = levelList[levelList.Keys.First()];
                }
            }

            // Follow levels follow the same rule, reading FollowSetting.MinLevelList.
            Model.LevelModel followLevelModel = null;
            if (currentSetting.FunctSetting.FollowSetting.MinLevelList.Count == 0)
            {
                followLevelModel = new Model.LevelModel();
                followLevelModel.Level = levelList.Keys.First();
                followLevelModel.PlatformId = levelList[levelList.Keys.First()];
            }
            else
            {
                for (int index = 0; index < currentSetting.FunctSetting.FollowSetting.MinLevelList.Count; index++)
                {
                    Model.LevelModel level = currentSetting.FunctSetting.FollowSetting.MinLevelList[index];
                    if (level.PlatformId == clientProxy.PlatformId)
                    {
                        followLevelModel = level;
                        break;
                    }
                }

                if (followLevelModel == null)
                {
                    followLevelModel = new Model.LevelModel();
                    followLevelModel.Level = levelList.Keys.First();
                    followLevelModel.PlatformId = levelList[levelList.Keys.First()];
                }
            }

            // Sign-in levels follow the same rule; the result feeds the picker that BindSignIn
            // shows only when IsLevelLimit is set.
            Model.LevelModel signInLevelModel = null;
            if (currentSetting.FunctSetting.SignInSetting.MinLevelList.Count == 0)
            {
                signInLevelModel = new Model.LevelModel();
                signInLevelModel.Level = levelList.Keys.First();
                signInLevelModel.PlatformId = levelList[levelList.Keys.First()];
            }
            else
            {
                for (int index = 0; index < currentSetting.FunctSetting.SignInSetting.MinLevelList.Count; index++)
                {
                    Model.LevelModel level = currentSetting.FunctSetting.SignInSetting.MinLevelList[index];
                    if (level.PlatformId == clientProxy.PlatformId)
                    {
                        signInLevelModel = level;
                        break;
                    }
                }

                if (signInLevelModel == null)
                {
                    signInLevelModel = new Model.LevelModel();
                    signInLevelModel.Level = levelList.Keys.First();
                    signInLevelModel.PlatformId = levelList[levelList.Keys.First()];
                }
            }


            // Selection is by key: WPF matches SelectedValue against each item's Key, so a stored
            // Level that is not a key in levelList leaves that combo box with no selected item.
            DanmuRuleMinPlatformLevelComboBox.SelectedValue = danmuLevelModel.Level;
            GiftRuleMinPlatformLevelComboBox.SelectedValue = giftLevelModel.Level;
            JoinRuleMinPlatformLevelComboBox.SelectedValue = joinLevelModel.Level;
            FollowRuleMinPlatformLevelComboBox.SelectedValue = followLevelModel.Level;
            SignInMinPlatformLevelComboBox.SelectedValue = signInLevelModel.Level;
        }
        #endregion

        #region 绑定 显示或者隐藏页面时过滤

        /// <summary>
        /// 绑定： 是否显示过滤菜单
        /// </summary>
        /// <param name="Filter">过滤</param>
        /// <param name="wrapPanel">角标</param>
        private void SetVisability(CheckBox Filter, WrapPanel wrapPanel)
        {
            // Only an explicit false collapses the panel; a null (indeterminate) or true check box
            // leaves the panel as it is, and this method never makes the panel visible.
            if (Filter.IsChecked == false)
            {
                wrapPanel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region 绑定：弹幕背景

        /// <summary>
        /// 绑定：弹幕背景
        /// </summary>
        private void BindSurface()
        {
            // Returns early without a loaded setting, before the animation combo box or any style
            // control is touched.
            if (currentSetting == null) return;

            //加载动画
            ReBindingRebindingAnimation();

            // These check boxes mirror the StyleSetting switches for list and item background,
            // border, rounded corners, item animation and the split line.
            DanmuListBackgroundCheckBox.IsChecked = currentSetting.StyleSetting.IsListBg;
            DanmuListBorderCheckBox.IsChecked = currentSetting.StyleSetting.IsListFrame;
            DanmuListBorderCornerCheckBox.IsChecked = currentSetting.StyleSetting.IsListFrameRound;
            DanmuItemBackgroundCheckBox.IsChecked = currentSetting.StyleSetting.IsItemBg;
            DanmuItemBorderCheckBox.IsChecked = currentSetting.StyleSetting.IsItemFrame;
            DanmuItemBorderCornerCheckBox.IsChecked = currentSetting.StyleSetting.IsItemFrameRound;
            DanmuItemEffectCheckBox.IsChecked = currentSetting.StyleSetting.IsItemAnim;
            DanmuSplitLineCheckBox.IsChecked = currentSetting.StyleSetting.IsSplitLine;
            // WPF radio buttons that share a GroupName are mutually exclusive within the same
            // visual root, so the stay/disappear pair gets a name suffixed with the first eight
            // characters of a new Guid. This keeps the pair apart from the same pair in other
            // OBSTabItem instances. Each call makes a fresh name, and both buttons must receive
            // the same one.
            string guidStr = Guid.NewGuid().ToString().Substring(0, 8);
            DanmuListStayModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", guidStr);
            DanmuListDisappearModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", guidStr);
            // The two modes come from separate flags, IsLingering and IsDisapplear; since the
            // buttons now share one group, checking the second can uncheck the first.
            DanmuListStayModeRadioButton.IsChecked = currentSetting.StyleSetting.IsLingering;
            DanmuListDisappearModeRadioButton.IsChecked = currentSetting.StyleSetting.IsDisapplear;
            // The branch depends only on IsLingering. In stay mode the disappear delay cannot be
            // edited, its box is greyed and the test button is disabled with a no-click style.
            // Otherwise the box is white and editable and the test button is enabled again.
            if (currentSetting.StyleSetting.IsLingering)
            {
                DanmuListStayTimeTextBox.IsReadOnly = true;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(ColorUtils.Convert("#FFE0D9D9"));

                DanmuListDisappearModeTestButton.IsEnabled = false;
                DanmuListDisappearModeTestButton.Style =
                    FindResource("ButtonStyle_white_noclick") as Style;
            }
            else
            {
                DanmuListStayTimeTextBox.IsReadOnly = false;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);

                DanmuListDisappearModeTestButton.IsEnabled = true;
                DanmuListDisappearModeTestButton.Style =
                   FindResource("ButtonStyle_white") as Style;

            }

            // Each slider is paired with a text element that shows the same stored number. For
            // example, Width 400 sets the width slider and writes 400 beside it. If a stored value
            // lies outside a slider's range, WPF coerces the slider value but the text still shows
            // the stored number.
            DanmuListStayTimeTextBox.Text = Convert.ToString(currentSetting.StyleSetting.DisapplearSeconds);
            DanmuListPositionLeftTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Left);
            DanmuListPositionTopTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Top);
            DanmuListHeightSlider.Value = currentSetting.StyleSetting.Height;
            // The lines text block shows StyleSetting.Height, so the list height slider and this
            // count always display the same stored value.
            DanmuListLinesTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Height);
            DanmuListWidthSlider.Value = currentSetting.StyleSetting.Width;
            DanmuListWidthTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Width);
            DanmuListBackgroundOpacitySlider.Value = currentSetting.StyleSetting.ListBgOpacity;
            DanmuListBackgroundOpacityTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.ListBgOpacity);
            DanmuListBorderThicknessSlider.Value = currentSetting.StyleSetting.ListFrameThickness;
            DanmuListBorderThicknessTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.ListFrameThickness);
            DanmuItemOpacitySlider.Value = currentSetting.StyleSetting.ItemBgOpacity;
            DanmuItemOpacityTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.ItemBgOpacity);
            DanmuItemBorderThicknessSlider.Value = currentSetting.StyleSetting.ItemFrameThickness;
            DanmuItemBorderThicknessTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.ItemFrameThickness);
            DanmuItemEffectSpeedSlider.Value = currentSetting.StyleSetting.ItemAnimSpeed;
            DanmuItemEffectSpeedTextBox.Text = Convert.ToString(currentSetting.StyleSetting.ItemAnimSpeed);
            // Color swatches for the list background, list border, item background, item border
            // and split line, each a new brush from ColorUtils.Convert.
            DanmuListBackgroundRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.ListBgColor));
            DanmuListBorderRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.ListFrameColor));
            DanmuItemBackgroundRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.ItemBgColor));
            DanmuItemBorderRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.ItemFrameColor));
            DanmuSplitLineRectangle.Fill =
              new SolidColorBrush(ColorUtils.Convert(currentSetting.StyleSetting.SplitLineColor));
        }

        /// <summary>
        /// 绑定：加载动画
        /// </summary>
        private void ReBindingRebindingAnimation()
        {
            // Reads currentSetting without its own null check; BindSurface calls it only after
            // confirming that a setting is loaded.
            int selectedIndex = -1;
            foreach (var item in this.EffectComboBox.Items)
            {
                // Starting at -1 and incrementing before any check keeps selectedIndex equal to
                // the current item's position, even when null items are skipped.
                selectedIndex++;
                if (item == null) continue;
                ComboBoxItem comboBoxItem = item as ComboBoxItem;
                // The first item whose Tag equals StyleSetting.Animation is selected. Equals needs
                // both the same type and the same value, and with no match SelectedIndex keeps its
                // previous value.
                if (comboBoxItem.Tag != null && comboBoxItem.Tag.Equals(currentSetting.StyleSetting.Animation))
                {
                    this.EffectComboBox.SelectedIndex = selectedIndex;
                    break;
                }
            }
        }
        #endregion

        #region 初始化：菜单事件

        /// <summary>
        /// 初始化：菜单事件
        /// </summary>
        private void InitMenuEvent()
        {
            // Each menu entry raises OnClick and OnRemove. These subscriptions must be made once,
            // since subscribing again with += would run every handler twice for each event.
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
        #endregion

        /// <summary>
        /// Opening a page runs RevertMenuStyle and ReverScrollViewerVisibility first, then marks
        /// Info as selected and shows its scroll viewer. Content is bound only when a setting is
        /// loaded, so the page can open without fresh values.
        /// </summary>
        private void InfoMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            InfoMenu.Selected = true;
            OBSInfoScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindInfo();
            }
        }

        /// <summary>
        /// Removing Info hides the entry and its page. If no other entry is selected, the first
        /// visible entry in the order Danmu, Gift, Join, Follow, Notice, SignIn is opened. For
        /// example, with Danmu hidden and Gift visible, Gift opens. The Info entry's own Selected
        /// flag is not part of this check, and nothing opens if no other entry is visible.
        /// </summary>
        private void InfoMenu_OnRemove()
        {
            InfoMenu.Visibility = Visibility.Collapsed;
            OBSInfoScrollViewer.Visibility = Visibility.Collapsed;
            if (DanmuMenu.Selected == false
                && GiftMenu.Selected == false
                && JoinMenu.Selected == false
                && FollowMenu.Selected == false
                && NoticeMenu.Selected == false
                && SignInMenu.Selected == false)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }

            }
            // A menu can now be added again, so AddMenuButton is shown. The info settings are then
            // reset, and the change is sent through AppBLL.SendUpdateModelJson as an update for
            // this tab's guid. Among the remove handlers here, only Info sends this update.
            AddMenuButton.Visibility = Visibility.Visible;
            InfoSetToDefault();
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_info"), this.tabItemGuid,
                Model.ObsJsonModel.Type.update);
        }

        /// <summary>
        /// Same opening steps as InfoMenu_OnClick, for the danmu page and BindDanmu.
        /// </summary>
        private void DanmuMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            DanmuMenu.Selected = true;
            OBSDanmuScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindDanmu();
            }
        }

        /// <summary>
        /// Fallback order when removing Danmu, used only if no other entry is selected: Info, Gift,
        /// Join, Follow, Notice, SignIn.
        /// </summary>
        private void DanmuMenu_OnRemove()
        {
            DanmuMenu.Visibility = Visibility.Collapsed;
            OBSDanmuScrollViewer.Visibility = Visibility.Collapsed;
            if (InfoMenu.Selected == false
                && GiftMenu.Selected == false
                && JoinMenu.Selected == false
                && FollowMenu.Selected == false
                && NoticeMenu.Selected == false
                && SignInMenu.Selected == false)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }

            }
            // AddMenuButton reappears and DanmuSetToDefault resets the danmu settings; no update
            // is sent through AppBLL here.
            AddMenuButton.Visibility = Visibility.Visible;
            DanmuSetToDefault();
        }

        /// <summary>
        /// Same opening steps for the gift page, binding it with BindGift when a setting is loaded.
        /// </summary>
        private void GiftMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            GiftMenu.Selected = true;
            OBSGiftScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindGift();
            }
        }

        /// <summary>
        /// Fallback order when removing Gift, used only if no other entry is selected: Info, Danmu,
        /// Join, Follow, Notice, SignIn.
        /// </summary>
        private void GiftMenu_OnRemove()
        {
            GiftMenu.Visibility = Visibility.Collapsed;
            OBSGiftScrollViewer.Visibility = Visibility.Collapsed;
            if (InfoMenu.Selected == false
                && DanmuMenu.Selected == false
                && JoinMenu.Selected == false
                && FollowMenu.Selected == false
                && NoticeMenu.Selected == false
                && SignInMenu.Selected == false)
            {
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
                {
                    DanmuMenu_OnClick();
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }

            }
            // AddMenuButton reappears and GiftSetToDefault resets the gift settings, again without
            // an AppBLL update.
            AddMenuButton.Visibility = Visibility.Visible;
            GiftSetToDefault();
        }

        /// <summary>
        /// Same opening steps for the join page, binding it with BindJoin when a setting is loaded.
        /// </summary>
        private void JoinMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            JoinMenu.Selected = true;
            OBSJoinScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindJoin();
            }
        }
    }
}
