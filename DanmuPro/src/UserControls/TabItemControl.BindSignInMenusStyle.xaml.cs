/*
 * Loads a stored settings object into the controls of a settings tab and drives the tab's side
 * menu of feature sections. Each Bind method returns early when currentSetting is null; otherwise
 * it copies flags, colours, numbers and level choices from the setting into check boxes,
 * rectangles, sliders and combo boxes. BindDesktopMenu shows the menu entry of each enabled
 * section and runs its click handler. A click handler calls RevertMenuStyle and
 * ReverScrollViewerVisibility, marks its own entry selected, shows its panel and binds that
 * section. The remove handlers, wired by InitMenuEvent, hide an entry, pass the selection to
 * another visible entry when needed, and reset the removed section to its defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;

namespace DanmuPro.UserControls
{
    public partial class TabItemControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Copies the sign-in section of the setting into its check boxes, colour swatches and
        /// format box. It only writes to the controls and never reads them back, except for the
        /// role-filter box, whose value drives the four role sub-filters below.
        /// </summary>
        private void BindSignIn()
        {
            // Without a loaded setting there is nothing to show, so the controls keep whatever
            // they held before.
            if (null == this.currentSetting)
            {
                return;
            }
            this.SignInHeaderCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsUserIcon);
            this.SignInRoleCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsRole);
            this.UserNameCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsUser);
            this.UserLevelCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsLevel);
            this.UserContentCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsContent);
            this.UserRoomTitleCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsRoomRank);
            this.UserNobelTitleCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsRankLord);
            this.PlatformVipCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsVip);
            this.SignInTimeCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsSignInTime);
            this.SignInOnlyVipCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsOnlyVip);
            this.SignInRoleFilterCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsRoleFilter);
            // The role-filter flag decides whether the four per-role sub-filters are shown; when
            // it is off they are collapsed as well as unchecked.
            bool isSignFilter = this.SignInRoleFilterCheckBox.IsChecked.Value;
            this.SignInAnchorFilterCheckBox.Visibility = (isSignFilter ? Visibility.Visible : Visibility.Collapsed);
            this.SignInAnchorFilterCheckBox.IsChecked = new bool?(isSignFilter);
            this.SignInManagerFilterCheckBox.Visibility = (isSignFilter ? Visibility.Visible : Visibility.Collapsed);
            this.SignInManagerFilterCheckBox.IsChecked = new bool?(isSignFilter);
            this.SignInSuperFilterCheckBox.Visibility = (isSignFilter ? Visibility.Visible : Visibility.Collapsed);
            this.SignInSuperFilterCheckBox.IsChecked = new bool?(isSignFilter);
            this.SignInAudiFilterCheckBox.Visibility = (isSignFilter ? Visibility.Visible : Visibility.Collapsed);
            this.SignInAudiFilterCheckBox.IsChecked = new bool?(isSignFilter);
            // These assignments replace the checked state just set from the role filter, so each
            // sub-filter ends up with its own stored flag; the role filter only decides their
            // visibility.
            this.SignInAnchorFilterCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsAnchorFilter);
            this.SignInManagerFilterCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsManagerFilter);
            this.SignInSuperFilterCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsSuperFilter);
            this.SignInAudiFilterCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsAudiFilter);
            this.SignInLevelLimitCheckBox.IsChecked = new bool?(this.currentSetting.FunctSetting.SignInSetting.IsLevelLimit);
            // The minimum-level picker is visible only while the level limit is on, matching the
            // check box set just above.
            this.SignInMinPlatformLevelWrapPanel.Visibility = (this.currentSetting.FunctSetting.SignInSetting.IsLevelLimit ? Visibility.Visible : Visibility.Collapsed);
            // Each swatch gets a new brush from the stored colour value through
            // ColorUtils.Convert, one per display part of a sign-in line.
            this.SignInRoleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.RoleColor));
            this.UserNameRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.UserColor));
            this.UserContentRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.ContentColor));
            this.UserLevelRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.LevelColor));
            this.UserRoomTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.RoomRankColor));
            this.UserNobelTitleRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.RankLordColor));
            this.PlatformVipRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.VipColor));
            this.SignInTimeRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.SignInTimeColor));
            this.SignInIndividualRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.FunctSetting.SignInSetting.SignInIndividualColor));
            // Convert.ToString turns a null format into an empty string, so the text box never
            // receives null.
            this.SignInShowStyleTextBox.Text = Convert.ToString(this.currentSetting.FunctSetting.SignInSetting.SignInFormat);
        }

        /// <summary>
        /// Shows one menu entry for each section enabled in the setting and runs that entry's click
        /// handler, so every visible section is bound in turn. The handlers run in the order
        /// Notice, SignIn, Follow, Join, Gift, Danmu, Info; Info's runs last when it is enabled.
        /// Afterwards the add button is collapsed when no section is left to add.
        /// </summary>
        private void BindDesktopMenu()
        {
            if (null == this.currentSetting)
            {
                return;
            }
            // Each section follows the same pattern: an enabled flag makes the entry visible and
            // runs its click handler, which also binds the section's controls; a disabled flag
            // collapses the entry without binding.
            if (this.currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu)
            {
                this.NoticeMenu.Visibility = Visibility.Visible;
                this.NoticeMenu_OnClick();
            }
            else
            {
                this.NoticeMenu.Visibility = Visibility.Collapsed;
            }
            if (this.currentSetting.FunctSetting.SignInSetting.IsSignInMenu)
            {
                this.SignInMenu.Visibility = Visibility.Visible;
                this.SignInMenu_OnClick();
            }
            else
            {
                this.SignInMenu.Visibility = Visibility.Collapsed;
            }
            // Follow and Join need two conditions: the setting must enable them and the matching
            // isFollowExsit or isJoinExsit flag must be true. With either condition false, the
            // entry is collapsed.
            if (this.currentSetting.FunctSetting.FollowSetting.IsFollowMenu && this.isFollowExsit)
            {
                this.FollowMenu.Visibility = Visibility.Visible;
                this.FollowMenu_OnClick();
            }
            else
            {
                this.FollowMenu.Visibility = Visibility.Collapsed;
            }
            if (this.currentSetting.FunctSetting.JoinSetting.IsJoinMenu && this.isJoinExsit)
            {
                this.JoinMenu.Visibility = Visibility.Visible;
                this.JoinMenu_OnClick();
            }
            else
            {
                this.JoinMenu.Visibility = Visibility.Collapsed;
            }
            if (this.currentSetting.FunctSetting.GiftSetting.IsGiftMenu)
            {
                this.GiftMenu.Visibility = Visibility.Visible;
                this.GiftMenu_OnClick();
            }
            else
            {
                this.GiftMenu.Visibility = Visibility.Collapsed;
            }
            if (this.currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu)
            {
                this.DanmuMenu.Visibility = Visibility.Visible;
                this.DanmuMenu_OnClick();
            }
            else
            {
                this.DanmuMenu.Visibility = Visibility.Collapsed;
            }
            if (this.currentSetting.FunctSetting.InfoSetting.IsInfoMenu)
            {
                this.InfoMenu.Visibility = Visibility.Visible;
                this.InfoMenu_OnClick();
            }
            else
            {
                this.InfoMenu.Visibility = Visibility.Collapsed;
            }
            // Which entries have to be visible for the add button to hide depends on which of
            // Follow and Join exist. With Follow only, six entries must be visible (Info, Danmu,
            // Gift, Follow, Notice, SignIn) and Join is ignored. With both, all seven must be
            // visible. With neither, five must be. This method only ever collapses the button; in
            // every other case it leaves it as it was.
            if (this.isFollowExsit && !this.isJoinExsit)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible && this.DanmuMenu.Visibility == Visibility.Visible && this.GiftMenu.Visibility == Visibility.Visible && this.FollowMenu.Visibility == Visibility.Visible && this.NoticeMenu.Visibility == Visibility.Visible && this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.AddMenuButton.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            else if (!this.isFollowExsit && this.isJoinExsit)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible && this.DanmuMenu.Visibility == Visibility.Visible && this.GiftMenu.Visibility == Visibility.Visible && this.JoinMenu.Visibility == Visibility.Visible && this.NoticeMenu.Visibility == Visibility.Visible && this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.AddMenuButton.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            else if (this.isFollowExsit && this.isJoinExsit)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible && this.DanmuMenu.Visibility == Visibility.Visible && this.GiftMenu.Visibility == Visibility.Visible && this.FollowMenu.Visibility == Visibility.Visible && this.JoinMenu.Visibility == Visibility.Visible && this.NoticeMenu.Visibility == Visibility.Visible && this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.AddMenuButton.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            else if (!this.isFollowExsit && !this.isJoinExsit && this.InfoMenu.Visibility == Visibility.Visible && this.DanmuMenu.Visibility == Visibility.Visible && this.GiftMenu.Visibility == Visibility.Visible && this.NoticeMenu.Visibility == Visibility.Visible && this.SignInMenu.Visibility == Visibility.Visible)
            {
                // Neither Follow nor Join exists and the five always-present entries are all
                // showing, so nothing remains to add.
                this.AddMenuButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fills the five minimum-level combo boxes (danmu, gift, join, follow, sign-in) with the
        /// platform's grade list and selects each section's stored minimum level for the current
        /// platform. When a section has no stored entry for this platform, it falls back to the
        /// first grade.
        /// </summary>
        private void BindComboBox()
        {
            // The grade dictionary is built from clientProxy, so the method needs the proxy, its
            // grade list and a loaded setting.
            if (null == this.currentSetting || null == this.clientProxy || null == this.clientProxy.PlatformGradeList)
            {
                return;
            }
            // An empty dictionary would make the First() calls below throw, so the method stops
            // here and leaves the combo boxes untouched.
            Dictionary<int, string> gradeDict = GradeBLL.GetGradeDict(this.clientProxy);
            if (null == gradeDict || gradeDict.Count == 0)
            {
                return;
            }
            // All five combo boxes share the same dictionary instance as their ItemsSource; the
            // display and value paths are built from "Value" and "Key" through Encrypt.TEXT.
            this.DanmuRuleMinPlatformLevelComboBox.ItemsSource = gradeDict;
            this.DanmuRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            this.DanmuRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");
            this.GiftRuleMinPlatformLevelComboBox.ItemsSource = gradeDict;
            this.GiftRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            this.GiftRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");
            this.JoinRuleMinPlatformLevelComboBox.ItemsSource = gradeDict;
            this.JoinRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            this.JoinRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");
            this.FollowRuleMinPlatformLevelComboBox.ItemsSource = gradeDict;
            this.FollowRuleMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            this.FollowRuleMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");
            this.SignInMinPlatformLevelComboBox.ItemsSource = gradeDict;
            this.SignInMinPlatformLevelComboBox.DisplayMemberPath = Encrypt.TEXT("Value");
            this.SignInMinPlatformLevelComboBox.SelectedValuePath = Encrypt.TEXT("Key");
            // Picks the danmu level to select. An empty MinLevelList falls back to a new model
            // whose Level is the dictionary's first key.
            LevelModel danmuLevelModel = null;
            if (this.currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count == 0)
            {
                danmuLevelModel = new LevelModel();
                danmuLevelModel.Level = gradeDict.Keys.First<int>();
                danmuLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
            }
            else
            {
                // Takes the first entry whose PlatformId equals the proxy's. For example, if the
                // list holds entries with Levels 5 and 10 and only the second matches the proxy's
                // PlatformId, key 10 is selected.
                for (int i = 0; i < this.currentSetting.FunctSetting.DanmuSetting.MinLevelList.Count; i++)
                {
                    LevelModel item = this.currentSetting.FunctSetting.DanmuSetting.MinLevelList[i];
                    if (item.PlatformId == this.clientProxy.PlatformId)
                    {
                        danmuLevelModel = item;
                        break;
                    }
                }
                // No entry matched the current platform, so the same first-key fallback as for an
                // empty list is used. The fallback model is not added to MinLevelList.
                if (null == danmuLevelModel)
                {
                    danmuLevelModel = new LevelModel();
                    danmuLevelModel.Level = gradeDict.Keys.First<int>();
                    danmuLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
                }
            }
            // The gift level is chosen by the same rule as the danmu level: first entry matching
            // the platform, otherwise the first grade.
            LevelModel giftLevelModel = null;
            if (this.currentSetting.FunctSetting.GiftSetting.MinLevelList.Count == 0)
            {
                giftLevelModel = new LevelModel();
                giftLevelModel.Level = gradeDict.Keys.First<int>();
                giftLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
            }
            else
            {
                for (int j = 0; j < this.currentSetting.FunctSetting.GiftSetting.MinLevelList.Count; j++)
                {
                    LevelModel item2 = this.currentSetting.FunctSetting.GiftSetting.MinLevelList[j];
                    if (item2.PlatformId == this.clientProxy.PlatformId)
                    {
                        giftLevelModel = item2;
                        break;
                    }
                }
                if (null == giftLevelModel)
                {
                    giftLevelModel = new LevelModel();
                    giftLevelModel.Level = gradeDict.Keys.First<int>();
                    giftLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
                }
            }
            // The join level is chosen by the same first-match-or-first-grade rule.
            LevelModel joinLevelModel = null;
            if (this.currentSetting.FunctSetting.JoinSetting.MinLevelList.Count == 0)
            {
                joinLevelModel = new LevelModel();
                joinLevelModel.Level = gradeDict.Keys.First<int>();
                joinLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
            }
            else
            {
                for (int k = 0; k < this.currentSetting.FunctSetting.JoinSetting.MinLevelList.Count; k++)
                {
                    LevelModel item3 = this.currentSetting.FunctSetting.JoinSetting.MinLevelList[k];
                    if (item3.PlatformId == this.clientProxy.PlatformId)
                    {
                        joinLevelModel = item3;
                        break;
                    }
                }
                if (null == joinLevelModel)
                {
                    joinLevelModel = new LevelModel();
                    joinLevelModel.Level = gradeDict.Keys.First<int>();
                    joinLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
                }
            }
            // The follow level is chosen by the same first-match-or-first-grade rule.
            LevelModel followLevelModel = null;
            if (this.currentSetting.FunctSetting.FollowSetting.MinLevelList.Count == 0)
            {
                followLevelModel = new LevelModel();
                followLevelModel.Level = gradeDict.Keys.First<int>();
                followLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
            }
            else
            {
                for (int l = 0; l < this.currentSetting.FunctSetting.FollowSetting.MinLevelList.Count; l++)
                {
                    LevelModel item4 = this.currentSetting.FunctSetting.FollowSetting.MinLevelList[l];
                    if (item4.PlatformId == this.clientProxy.PlatformId)
                    {
                        followLevelModel = item4;
                        break;
                    }
                }
                if (null == followLevelModel)
                {
                    followLevelModel = new LevelModel();
                    followLevelModel.Level = gradeDict.Keys.First<int>();
                    followLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
                }
            }
            // The sign-in level is chosen by the same first-match-or-first-grade rule.
            LevelModel signInLevelModel = null;
            if (this.currentSetting.FunctSetting.SignInSetting.MinLevelList.Count == 0)
            {
                signInLevelModel = new LevelModel();
                signInLevelModel.Level = gradeDict.Keys.First<int>();
                signInLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
            }
            else
            {
                for (int m = 0; m < this.currentSetting.FunctSetting.SignInSetting.MinLevelList.Count; m++)
                {
                    LevelModel item5 = this.currentSetting.FunctSetting.SignInSetting.MinLevelList[m];
                    if (item5.PlatformId == this.clientProxy.PlatformId)
                    {
                        signInLevelModel = item5;
                        break;
                    }
                }
                if (null == signInLevelModel)
                {
                    signInLevelModel = new LevelModel();
                    signInLevelModel.Level = gradeDict.Keys.First<int>();
                    signInLevelModel.PlatformId = gradeDict[gradeDict.Keys.First<int>()];
                }
            }
            // Only Level is read from the chosen models. It is matched against the dictionary keys
            // through SelectedValuePath, so a stored level with no matching key in gradeDict
            // matches no item.
            this.DanmuRuleMinPlatformLevelComboBox.SelectedValue = danmuLevelModel.Level;
            this.GiftRuleMinPlatformLevelComboBox.SelectedValue = giftLevelModel.Level;
            this.JoinRuleMinPlatformLevelComboBox.SelectedValue = joinLevelModel.Level;
            this.FollowRuleMinPlatformLevelComboBox.SelectedValue = followLevelModel.Level;
            this.SignInMinPlatformLevelComboBox.SelectedValue = signInLevelModel.Level;
        }

        /// <summary>
        /// Collapses the given panel when its filter box is unchecked. It never makes the panel
        /// visible again, so the caller must restore visibility when the box becomes checked.
        /// </summary>
        private void SetFilterCheckBoxVisability(CheckBox Filter, WrapPanel wrapPanel)
        {
            bool? isChecked = Filter.IsChecked;
            // This test is true only for an explicit false; a null (indeterminate) or true state
            // leaves the panel as it is.
            if (isChecked.GetValueOrDefault() == false & isChecked != null)
            {
                wrapPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies the appearance settings of the danmu list window into the surface tab: window
        /// flags, stay or disappear mode, position, lines, width, opacity, border thickness and
        /// colours.
        /// </summary>
        private void BindSurface()
        {
            if (null == this.currentSetting)
            {
                return;
            }
            this.DanmuListWindowTopmostCheckBox.IsChecked = new bool?(this.currentSetting.StyleSetting.IsTop);
            this.DanmuListMouseThroughCheckBox.IsChecked = new bool?(this.currentSetting.StyleSetting.IsMousePenet);
            this.DanmuListBackgroundCheckBox.IsChecked = new bool?(this.currentSetting.StyleSetting.IsBg);
            this.DanmuListBorderCheckBox.IsChecked = new bool?(this.currentSetting.StyleSetting.IsFrame);
            this.DanmuListBorderCornerCheckBox.IsChecked = new bool?(this.currentSetting.StyleSetting.IsRound);
            // A fresh eight-character prefix of a new Guid gives this control's two radio buttons
            // a group name of their own. Another tab's radio buttons in the same window then never
            // uncheck these, and vice versa.
            string groupName = Guid.NewGuid().ToString().Substring(0, 8);
            this.DanmuListStayModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", groupName);
            this.DanmuListDisappearModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", groupName);
            // The group name must be set before the checked states, so the two buttons already
            // exclude each other. If both stored flags were true, checking the second button would
            // uncheck the first.
            this.DanmuListStayModeRadioButton.IsChecked = new bool?(this.currentSetting.StyleSetting.IsLingering);
            this.DanmuListDisappearModeRadioButton.IsChecked = new bool?(this.currentSetting.StyleSetting.IsDisapplear);
            // In stay mode the stay-time text box is made read-only with a grey background, and
            // the disappear-mode test button is disabled with a no-click style. In disappear mode
            // both are editable and enabled again. FindResource throws if the style key cannot be
            // found.
            if (this.currentSetting.StyleSetting.IsLingering)
            {
                this.DanmuListStayTimeTextBox.IsReadOnly = true;
                this.DanmuListStayTimeTextBox.Background = new SolidColorBrush(ColorUtils.Convert("#FFE0D9D9"));
                this.DanmuListDisappearModeTestButton.IsEnabled = false;
                this.DanmuListDisappearModeTestButton.Style = (FindResource("ButtonStyle_white_noclick") as Style);
            }
            else
            {
                this.DanmuListStayTimeTextBox.IsReadOnly = false;
                this.DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);
                this.DanmuListDisappearModeTestButton.IsEnabled = true;
                this.DanmuListDisappearModeTestButton.Style = (FindResource("ButtonStyle_white") as Style);
            }
            // Convert.ToString writes the stored numbers in the current culture's format into the
            // text boxes.
            this.DanmuListStayTimeTextBox.Text = Convert.ToString(this.currentSetting.StyleSetting.DisapplearSeconds);
            this.DanmuListPositionLeftTextBox.Text = Convert.ToString(this.currentSetting.StyleSetting.Left);
            this.DanmuListPositionTopTextBox.Text = Convert.ToString(this.currentSetting.StyleSetting.Top);
            // Each slider is set together with the text block beside it, so the number shown
            // matches the stored value when the tab opens.
            this.DanmuListLinesSlider.Value = (double)this.currentSetting.StyleSetting.Lines;
            this.DanmuListLinesTextBlock.Text = Convert.ToString(this.currentSetting.StyleSetting.Lines);
            this.DanmuListWidthSlider.Value = (double)this.currentSetting.StyleSetting.Width;
            this.DanmuListWidthTextBlock.Text = Convert.ToString(this.currentSetting.StyleSetting.Width);
            this.DanmuListOpacitySlider.Value = (double)this.currentSetting.StyleSetting.Opaqueness;
            this.DanmuListOpacityTextBlock.Text = Convert.ToString(this.currentSetting.StyleSetting.Opaqueness);
            this.DanmuListBorderThicknessSlider.Value = (double)this.currentSetting.StyleSetting.Thickness;
            this.DanmuListBorderThicknessTextBlock.Text = Convert.ToString(this.currentSetting.StyleSetting.Thickness);
            // The background and border swatches are built from the stored colour values through
            // ColorUtils.Convert, in the same way as the sign-in colours.
            this.DanmuListBackgroundColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.StyleSetting.BgColor));
            this.DanmuListBorderColorRectangle.Fill = new SolidColorBrush(ColorUtils.Convert(this.currentSetting.StyleSetting.FrameColor));
        }

        /// <summary>
        /// Subscribes the click and remove handlers of all seven menu entries. Each call adds
        /// another subscription, so it must run only once per control, or every click and removal
        /// would run its handler more than once.
        /// </summary>
        private void InitMenuEvent()
        {
            this.InfoMenu.OnClick += this.InfoMenu_OnClick;
            this.InfoMenu.OnRemove += this.InfoMenu_OnRemove;
            this.DanmuMenu.OnClick += this.DanmuMenu_OnClick;
            this.DanmuMenu.OnRemove += this.DanmuMenu_OnRemove;
            this.GiftMenu.OnClick += this.GiftMenu_OnClick;
            this.GiftMenu.OnRemove += this.GiftMenu_OnRemove;
            this.JoinMenu.OnClick += this.JoinMenu_OnClick;
            this.JoinMenu.OnRemove += this.JoinMenu_OnRemove;
            this.FollowMenu.OnClick += this.FollowMenu_OnClick;
            this.FollowMenu.OnRemove += this.FollowMenu_OnRemove;
            this.NoticeMenu.OnClick += this.NoticeMenu_OnClick;
            this.NoticeMenu.OnRemove += this.NoticeMenu_OnRemove;
            this.SignInMenu.OnClick += this.SignInMenu_OnClick;
            this.SignInMenu.OnRemove += this.SignInMenu_OnRemove;
        }

        /// <summary>
        /// Switches the tab to the info section: RevertMenuStyle and ReverScrollViewerVisibility
        /// run first, then the info entry is marked selected and its scroll panel shown.
        /// </summary>
        private void InfoMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.InfoMenu.Selected = true;
            this.DesktopInfoScrollViewer.Visibility = Visibility.Visible;
            // The entry and panel switch even without a setting; the controls are bound only once
            // a setting is loaded.
            if (null != this.currentSetting)
            {
                this.BindInfo();
            }
        }

        /// <summary>
        /// Removes the info section from the tab: hides its entry and panel, passes the selection
        /// on if needed, shows the add button again and resets the info settings with
        /// InfoSetToDefault.
        /// </summary>
        private void InfoMenu_OnRemove()
        {
            this.InfoMenu.Visibility = Visibility.Collapsed;
            this.DesktopInfoScrollViewer.Visibility = Visibility.Collapsed;
            // The selection moves only when none of the other six entries is selected, which means
            // the removed entry held it or nothing did. The first visible entry in the fixed order
            // Danmu, Gift, Join, Follow, Notice, SignIn gets it. For example, with Danmu hidden
            // and Gift visible, Gift's click handler runs. If none is visible, no entry is
            // selected and no panel stays open.
            if (!this.DanmuMenu.Selected && !this.GiftMenu.Selected && !this.JoinMenu.Selected && !this.FollowMenu.Selected && !this.NoticeMenu.Selected && !this.SignInMenu.Selected)
            {
                if (this.DanmuMenu.Visibility == Visibility.Visible)
                {
                    this.DanmuMenu_OnClick();
                }
                else if (this.GiftMenu.Visibility == Visibility.Visible)
                {
                    this.GiftMenu_OnClick();
                }
                else if (this.JoinMenu.Visibility == Visibility.Visible)
                {
                    this.JoinMenu_OnClick();
                }
                else if (this.FollowMenu.Visibility == Visibility.Visible)
                {
                    this.FollowMenu_OnClick();
                }
                else if (this.NoticeMenu.Visibility == Visibility.Visible)
                {
                    this.NoticeMenu_OnClick();
                }
                else if (this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.SignInMenu_OnClick();
                }
            }
            // Removing an entry frees a slot, so the add button is shown whatever state it was in
            // before.
            this.AddMenuButton.Visibility = Visibility.Visible;
            // The defaults are applied after the selection has moved, so the reset section is no
            // longer the one on display.
            this.InfoSetToDefault();
        }

        /// <summary>
        /// Switches to the danmu section in the same way as the info click; the danmu panel is the
        /// DeskdalneLorScrollViewer.
        /// </summary>
        private void DanmuMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.DanmuMenu.Selected = true;
            this.DeskdalneLorScrollViewer.Visibility = Visibility.Visible;
            if (null != this.currentSetting)
            {
                this.BindDanmu();
            }
        }

        /// <summary>
        /// Removes the danmu section and follows the same steps as the info remove, with
        /// DanmuSetToDefault as the final reset.
        /// </summary>
        private void DanmuMenu_OnRemove()
        {
            this.DanmuMenu.Visibility = Visibility.Collapsed;
            this.DeskdalneLorScrollViewer.Visibility = Visibility.Collapsed;
            // When the selection must move, Info is tried first, then Gift, Join, Follow, Notice
            // and SignIn.
            if (!this.InfoMenu.Selected && !this.GiftMenu.Selected && !this.JoinMenu.Selected && !this.FollowMenu.Selected && !this.NoticeMenu.Selected && !this.SignInMenu.Selected)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible)
                {
                    this.InfoMenu_OnClick();
                }
                else if (this.GiftMenu.Visibility == Visibility.Visible)
                {
                    this.GiftMenu_OnClick();
                }
                else if (this.JoinMenu.Visibility == Visibility.Visible)
                {
                    this.JoinMenu_OnClick();
                }
                else if (this.FollowMenu.Visibility == Visibility.Visible)
                {
                    this.FollowMenu_OnClick();
                }
                else if (this.NoticeMenu.Visibility == Visibility.Visible)
                {
                    this.NoticeMenu_OnClick();
                }
                else if (this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.SignInMenu_OnClick();
                }
            }
            this.AddMenuButton.Visibility = Visibility.Visible;
            this.DanmuSetToDefault();
        }

        /// <summary>
        /// Switches to the gift section, showing DesktopGiftScrollViewer and binding the gift
        /// controls when a setting is loaded.
        /// </summary>
        private void GiftMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.GiftMenu.Selected = true;
            this.DesktopGiftScrollViewer.Visibility = Visibility.Visible;
            if (null != this.currentSetting)
            {
                this.BindGift();
            }
        }

        /// <summary>
        /// Removes the gift section and follows the same steps as the other remove handlers; the
        /// removed section is reset by GiftSetToDefault.
        /// </summary>
        private void GiftMenu_OnRemove()
        {
            this.GiftMenu.Visibility = Visibility.Collapsed;
            this.DesktopGiftScrollViewer.Visibility = Visibility.Collapsed;
            // When the selection must move, the fallback order is Info, Danmu, Join, Follow,
            // Notice, SignIn.
            if (!this.InfoMenu.Selected && !this.DanmuMenu.Selected && !this.JoinMenu.Selected && !this.FollowMenu.Selected && !this.NoticeMenu.Selected && !this.SignInMenu.Selected)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible)
                {
                    this.InfoMenu_OnClick();
                }
                else if (this.DanmuMenu.Visibility == Visibility.Visible)
                {
                    this.DanmuMenu_OnClick();
                }
                else if (this.JoinMenu.Visibility == Visibility.Visible)
                {
                    this.JoinMenu_OnClick();
                }
                else if (this.FollowMenu.Visibility == Visibility.Visible)
                {
                    this.FollowMenu_OnClick();
                }
                else if (this.NoticeMenu.Visibility == Visibility.Visible)
                {
                    this.NoticeMenu_OnClick();
                }
                else if (this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.SignInMenu_OnClick();
                }
            }
            this.AddMenuButton.Visibility = Visibility.Visible;
            this.GiftSetToDefault();
        }

        /// <summary>
        /// Switches to the join section, showing DesktopJoinScrollViewer and binding the join
        /// controls when a setting is loaded.
        /// </summary>
        private void JoinMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.JoinMenu.Selected = true;
            this.DesktopJoinScrollViewer.Visibility = Visibility.Visible;
            if (null != this.currentSetting)
            {
                this.BindJoin();
            }
        }

        /// <summary>
        /// Removes the join section and follows the same steps as the other remove handlers; the
        /// removed section is reset by JoinSetToDefault.
        /// </summary>
        private void JoinMenu_OnRemove()
        {
            this.JoinMenu.Visibility = Visibility.Collapsed;
            this.DesktopJoinScrollViewer.Visibility = Visibility.Collapsed;
            // When the selection must move, the fallback order is Info, Danmu, Gift, Follow,
            // Notice, SignIn.
            if (!this.InfoMenu.Selected && !this.DanmuMenu.Selected && !this.GiftMenu.Selected && !this.FollowMenu.Selected && !this.NoticeMenu.Selected && !this.SignInMenu.Selected)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible)
                {
                    this.InfoMenu_OnClick();
                }
                else if (this.DanmuMenu.Visibility == Visibility.Visible)
                {
                    this.DanmuMenu_OnClick();
                }
                else if (this.GiftMenu.Visibility == Visibility.Visible)
                {
                    this.GiftMenu_OnClick();
                }
                else if (this.FollowMenu.Visibility == Visibility.Visible)
                {
                    this.FollowMenu_OnClick();
                }
                else if (this.NoticeMenu.Visibility == Visibility.Visible)
                {
                    this.NoticeMenu_OnClick();
                }
                else if (this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.SignInMenu_OnClick();
                }
            }
            this.AddMenuButton.Visibility = Visibility.Visible;
            this.JoinSetToDefault();
        }

        /// <summary>
        /// Switches to the follow section, showing DesktopFollowScrollViewer and binding the follow
        /// controls when a setting is loaded.
        /// </summary>
        private void FollowMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.FollowMenu.Selected = true;
            this.DesktopFollowScrollViewer.Visibility = Visibility.Visible;
            if (null != this.currentSetting)
            {
                this.BindFollow();
            }
        }

        /// <summary>
        /// Removes the follow section and follows the same steps as the other remove handlers; the
        /// removed section is reset by FollowSetToDefault.
        /// </summary>
        private void FollowMenu_OnRemove()
        {
            this.FollowMenu.Visibility = Visibility.Collapsed;
            this.DesktopFollowScrollViewer.Visibility = Visibility.Collapsed;
            // When the selection must move, the fallback order is Info, Danmu, Gift, Join, Notice,
            // SignIn.
            if (!this.InfoMenu.Selected && !this.DanmuMenu.Selected && !this.GiftMenu.Selected && !this.JoinMenu.Selected && !this.NoticeMenu.Selected && !this.SignInMenu.Selected)
            {
                if (this.InfoMenu.Visibility == Visibility.Visible)
                {
                    this.InfoMenu_OnClick();
                }
                else if (this.DanmuMenu.Visibility == Visibility.Visible)
                {
                    this.DanmuMenu_OnClick();
                }
                else if (this.GiftMenu.Visibility == Visibility.Visible)
                {
                    this.GiftMenu_OnClick();
                }
                else if (this.JoinMenu.Visibility == Visibility.Visible)
                {
                    this.JoinMenu_OnClick();
                }
                else if (this.NoticeMenu.Visibility == Visibility.Visible)
                {
                    this.NoticeMenu_OnClick();
                }
                else if (this.SignInMenu.Visibility == Visibility.Visible)
                {
                    this.SignInMenu_OnClick();
                }
            }
            this.AddMenuButton.Visibility = Visibility.Visible;
            this.FollowSetToDefault();
        }

        /// <summary>
        /// Switches to the notice section, showing DesktopNoticeScrollViewer and binding the notice
        /// controls when a setting is loaded. BindDesktopMenu calls this first when the notice menu
        /// is enabled.
        /// </summary>
        private void NoticeMenu_OnClick()
        {
            this.RevertMenuStyle();
            this.ReverScrollViewerVisibility();
            this.NoticeMenu.Selected = true;
            this.DesktopNoticeScrollViewer.Visibility = Visibility.Visible;
            if (null != this.currentSetting)
            {
                this.BindNotice();
            }
        }
    }
}
