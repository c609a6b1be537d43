/*
 * Handles the menu strip and the info-panel options of a desktop danmu tab. The strip has seven
 * menus: info, danmu, gift, join, follow, notice and sign-in. Each menu can be clicked to select
 * it, removed, or added back through a category dialog. Selecting a menu clears every selection
 * and hides every scroll viewer, then selects that menu and shows its own viewer. Adding a menu
 * and changing any info checkbox, font or colour writes to the shared `currentSetting` model and
 * then calls `SaveSetting`. `AddMenuButton` is hidden once every menu that can exist in the
 * current build is visible, and shown again whenever one is removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Calabash.Platform.Model;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;
using DanmuPro.Model;
using CalabashTools;
using DanmuPro.BLL;

namespace DanmuPro.UserControls
{
    public partial class TabItemControl : UserControl
    {
        /// <summary>
        /// 移除公告弹幕菜单按钮的事件处理
        /// </summary>
        private void NoticeMenu_OnRemove()
        {
            // Collapse the menu and its viewer first, so that the fallback chain below can only
            // land on menus that are still visible.
            NoticeMenu.Visibility = Visibility.Collapsed;
            DesktopNoticeScrollViewer.Visibility = Visibility.Collapsed;

            //当所有菜单都关闭时，所有控件都移除
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !SignInMenu.Selected)
            {
                // Falls back to the first visible menu in this fixed order: Info, Danmu, Gift,
                // Join, Follow, SignIn. The notice menu is not in this chain because it has just
                // been collapsed. If no menu is visible, nothing is selected and every viewer
                // stays as it was.
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }

            // At least one menu is now hidden, so adding a menu is possible again.
            AddMenuButton.Visibility = Visibility.Visible;

            // `NoticeSetToDefault` runs after the visibility changes, so it resets the notice
            // settings only once the notice menu is already gone from the strip.
            NoticeSetToDefault();
        }

        /// <summary>
        /// 点击签到弹幕菜单按钮的事件处理
        /// </summary>
        private void SignInMenu_OnClick()
        {
            // Both resets must run before this menu is selected. Otherwise an earlier menu would
            // stay selected, or its viewer would stay visible alongside this one.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            SignInMenu.Selected = true;

            DesktopSignInScrollViewer.Visibility = Visibility.Visible;

            // The UI switch happens even when no setting is loaded. Only the binding of sign-in
            // values is skipped.
            if (currentSetting != null)
            {
                BindSignIn();
            }

        }
        /// <summary>
        /// 删除弹幕菜单后的处理
        /// </summary>
        private void SignInMenu_OnRemove()
        {
            // This mirrors `NoticeMenu_OnRemove`, except that here the notice menu takes the last
            // place in the fallback chain and the sign-in menu is excluded.
            SignInMenu.Visibility = Visibility.Collapsed;
            DesktopSignInScrollViewer.Visibility = Visibility.Collapsed;

            //当所有菜单都关闭时，所有控件都移除
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
            {
                if (InfoMenu.Visibility == Visibility.Visible)
                {
                    InfoMenu_OnClick();
                }
                else if (DanmuMenu.Visibility == Visibility.Visible)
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

            // `AddMenuButton` is shown again, then `SignInSetToDefault` resets the sign-in
            // settings after the menu has been hidden.
            AddMenuButton.Visibility = Visibility.Visible;
            SignInSetToDefault();

        }

        /// <summary>
        /// 显示选择框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the `Tag` strings of the menus that are already visible and passes the list
            // to `CategorySelectDialog`.
            List<string> addList = new List<string>();

            if (InfoMenu.Visibility == Visibility.Visible)
            {
                addList.Add(Convert.ToString(InfoMenu.Tag));
            }
            if (DanmuMenu.Visibility == Visibility.Visible)
            {
                addList.Add(Convert.ToString(DanmuMenu.Tag));
            }
            if (GiftMenu.Visibility == Visibility.Visible)
            {
                addList.Add(Convert.ToString(GiftMenu.Tag));
            }
            //运营版特殊处理，入场与关注能被同时隐藏
            if (isJoinExsit)
            {
                // When `isJoinExsit` (or `isFollowExsit`) is false, that menu's tag is always
                // added, whatever its visibility. It is then treated like a menu already on the
                // strip. The last check in `OnSelectDialogConfirm` likewise leaves that menu out.
                if (JoinMenu.Visibility == Visibility.Visible)
                {
                    addList.Add(Convert.ToString(JoinMenu.Tag));
                }
            }
            else
            {
                addList.Add(Convert.ToString(JoinMenu.Tag));
            }
            if (isFollowExsit)
            {
                if (FollowMenu.Visibility == Visibility.Visible)
                {
                    addList.Add(Convert.ToString(FollowMenu.Tag));
                }
            }
            else
            {
                addList.Add(Convert.ToString(FollowMenu.Tag));
            }
            if (NoticeMenu.Visibility == Visibility.Visible)
            {
                addList.Add(Convert.ToString(NoticeMenu.Tag));
            }
            if (SignInMenu.Visibility == Visibility.Visible)
            {
                addList.Add(Convert.ToString(SignInMenu.Tag));
            }
            // `ShowDialog` blocks until the dialog closes. The chosen tag comes back through
            // `OnSelectDialogConfirm`.
            CategorySelectDialog dialog = new CategorySelectDialog(addList, OnSelectDialogConfirm);
            dialog.ShowDialog();
        }

        /// <summary>
        /// 选择框回调
        /// </summary>
        /// <param name="tag"></param>
        private void OnSelectDialogConfirm(string tag)
        {
            // A null or empty tag adds nothing and skips the button check below.
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }
            // Tags are compared as strings with `Convert.ToString(menu.Tag)`, so each menu's Tag
            // must convert to a distinct string. An unmatched tag adds no menu, but the button
            // check below still runs.
            if (tag.Equals(Convert.ToString(InfoMenu.Tag)))
            {
                AddInfoMenu();
            }
            if (tag.Equals(Convert.ToString(DanmuMenu.Tag)))
            {
                AddDanmuMenu();
            }
            else if (tag.Equals(Convert.ToString(GiftMenu.Tag)))
            {
                AddGiftMenu();
            }
            else if (tag.Equals(Convert.ToString(JoinMenu.Tag)))
            {
                AddJoinMenu();
            }
            else if (tag.Equals(Convert.ToString(FollowMenu.Tag)))
            {
                AddFollowMenu();
            }
            else if (tag.Equals(Convert.ToString(NoticeMenu.Tag)))
            {
                AddNoticeMenu();
            }
            else if (tag.Equals(Convert.ToString(SignInMenu.Tag)))
            {
                AddSignInMenu();
            }

            // Hides `AddMenuButton` once every menu that can exist is visible. The join menu
            // counts only when `isJoinExsit` is true, and the follow menu only when
            // `isFollowExsit` is true. For example, follow true and join false needs six visible
            // menus: Info, Danmu, Gift, Follow, Notice and SignIn. Both true needs seven, and both
            // false needs five.
            if (isFollowExsit && !isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible
                    && GiftMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible
                    && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }

            }
            else if (!isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible
                   && GiftMenu.Visibility == Visibility.Visible && JoinMenu.Visibility == Visibility.Visible
                   && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            else if (isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible
                  && GiftMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible
                  && JoinMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            else if (!isFollowExsit && !isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible
                  && GiftMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }

        }

        /// <summary>
        /// 添加信息弹幕菜单
        /// </summary>
        private void AddInfoMenu()
        {
            // With no setting loaded, nothing happens: the flag is not set, nothing is saved and
            // the menu is not shown.
            if (currentSetting == null)
            {
                return;
            }
            // Re-adding the info menu resets its sub-options to a fixed default. Room and count
            // display are on, OBS items are on, PC items are off, and the Valvozo items are mixed.
            // `IsNumberDetail`, `IsGuard`, `IsLord`, `IsFans`, `IsOthers`, `IsValvozoNewFollow`
            // and `IsValvozoTop` are not touched, so they keep their earlier values.
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = true;

            currentSetting.FunctSetting.InfoSetting.IsRoom = true;
            currentSetting.FunctSetting.InfoSetting.IsNumberAudi = true;
            currentSetting.FunctSetting.InfoSetting.IsNumberFollow = true;
            currentSetting.FunctSetting.InfoSetting.IsNumberGift = true;

            currentSetting.FunctSetting.InfoSetting.IsObs = true;
            currentSetting.FunctSetting.InfoSetting.IsFrameLoss = true;
            currentSetting.FunctSetting.InfoSetting.IsFPS = true;
            currentSetting.FunctSetting.InfoSetting.IsBitrate = true;

            currentSetting.FunctSetting.InfoSetting.IsPC = false;
            currentSetting.FunctSetting.InfoSetting.IsCpuRate = false;
            currentSetting.FunctSetting.InfoSetting.IsMemoryRate = false;

            currentSetting.FunctSetting.InfoSetting.IsValvozo = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = false;
            currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow = false;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = true;

            // The setting is saved before the menu is shown and clicked. That way, whatever
            // `InfoMenu_OnClick` binds reads the new defaults.
            SaveSetting();

            InfoMenu.Visibility = Visibility.Visible;
            InfoMenu_OnClick();
        }

        /// <summary>
        /// 添加弹幕弹幕菜单
        /// </summary>
        private void AddDanmuMenu()
        {
            if (currentSetting == null)
            {
                return;
            }

            // Unlike `AddInfoMenu`, only the menu flag is set here. The danmu sub-settings keep
            // their stored values.
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = true;
            SaveSetting();

            // Showing the menu and then calling its click handler selects it at once and switches
            // the visible viewer to it.
            DanmuMenu.Visibility = Visibility.Visible;
            DanmuMenu_OnClick();

        }
        /// <summary>
        /// 添加礼物弹幕菜单
        /// </summary>
        private void AddGiftMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = true;
            SaveSetting();

            GiftMenu.Visibility = Visibility.Visible;
            GiftMenu_OnClick();
        }
        /// <summary>
        /// 添加入场弹幕菜单
        /// </summary>
        private void AddJoinMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = true;
            SaveSetting();

            JoinMenu.Visibility = Visibility.Visible;
            JoinMenu_OnClick();
        }
        /// <summary>
        /// 添加关注弹幕菜单
        /// </summary>
        private void AddFollowMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = true;
            SaveSetting();

            FollowMenu.Visibility = Visibility.Visible;
            FollowMenu_OnClick();

        }
        /// <summary>
        /// Follows the same steps as the other add methods: a null guard, setting the
        /// `IsNoticeMenu` flag, saving, showing the menu and selecting it.
        /// </summary>
        private void AddNoticeMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = true;
            SaveSetting();

            NoticeMenu.Visibility = Visibility.Visible;
            NoticeMenu_OnClick();

        }
        /// <summary>
        /// Follows the same steps for the sign-in menu, ending with `SignInMenu_OnClick`, which
        /// binds the sign-in values because `currentSetting` is non-null by this point.
        /// </summary>
        private void AddSignInMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = true;
            SaveSetting();

            SignInMenu.Visibility = Visibility.Visible;
            SignInMenu_OnClick();

        }

        /// <summary>
        /// 将菜单设置为未选中状态
        /// </summary>
        private void RevertMenuStyle()
        {
            // Clears all seven selection flags. The `*_OnRemove` methods read these flags to
            // decide whether a fallback selection is needed.
            InfoMenu.Selected = false;
            DanmuMenu.Selected = false;
            GiftMenu.Selected = false;
            JoinMenu.Selected = false;
            FollowMenu.Selected = false;
            NoticeMenu.Selected = false;
            SignInMenu.Selected = false;
        }

        /// <summary>
        /// 隐藏所有滚动区域
        /// </summary>
        private void ReverScrollViewerVisibility()
        {
            // Hides all seven viewers, one per menu, so that the caller can then show exactly one.
            DesktopInfoScrollViewer.Visibility = Visibility.Collapsed;
            DeskdalneLorScrollViewer.Visibility = Visibility.Collapsed;
            DesktopGiftScrollViewer.Visibility = Visibility.Collapsed;
            DesktopJoinScrollViewer.Visibility = Visibility.Collapsed;
            DesktopFollowScrollViewer.Visibility = Visibility.Collapsed;
            DesktopNoticeScrollViewer.Visibility = Visibility.Collapsed;
            DesktopSignInScrollViewer.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// 转到各直播间样式设置按钮的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchToStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the function panel for the style panel. No setting is read or saved.
            DesktopFunctionStackPanel.Visibility = Visibility.Collapsed;
            DesktopStyleStackPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 信息弹幕多选框的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // All info checkboxes share this handler and are told apart by reference comparison on
            // `sender`. Every matched branch copies the checkbox state into `InfoSetting` and
            // saves.
            if (currentSetting == null)
            {
                return;
            }
            // The four group boxes (room, OBS, PC, Calabash) also pass their state to
            // `UserControlBLL.ChangeStackPanelStyle`, together with that group's child-option
            // list. The children are then styled to match the group state.
            if (sender == RoomInfoCheckBox)
            {
                bool isEnable = RoomInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsRoom = isEnable;
                //禁用相应选项
                UserControlBLL.ChangeStackPanelStyle(roomInfoList, isEnable);
                SaveSetting();
            }
            else if (sender == RoomInfoGiftCountShowDetailsCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsNumberDetail = RoomInfoGiftCountShowDetailsCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == RoomInfoAudienceCountCheckBox)
            {
                bool isEnable = RoomInfoAudienceCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberAudi = isEnable;
                SaveSetting();
                // The `Tag` is cast to `PropertyType`. Only when it is Bilibili does this count
                // option control whether `RoomInfoGiftCountShowDetailsCheckBox` is visible. The
                // detail box follows whichever of these count boxes was clicked last. For example,
                // unchecking Fans hides it even while Guard stays checked.
                if ((PropertyType)RoomInfoAudienceCountCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFollowCountCheckBox)
            {
                bool isEnable = RoomInfoFollowCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberFollow = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoFollowCountCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGiftCountCheckBox)
            {
                bool isEnable = RoomInfoGiftCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberGift = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoGiftCountCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGuardCheckBox)
            {
                bool isEnable = RoomInfoGuardCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsGuard = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoGuardCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoNobleCheckBox)
            {
                bool isEnable = RoomInfoNobleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsLord = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoNobleCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFansCheckBox)
            {
                bool isEnable = RoomInfoFansCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsFans = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoFansCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoOtherCheckBox)
            {
                bool isEnable = RoomInfoOtherCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsOthers = isEnable;
                SaveSetting();
                if ((PropertyType)RoomInfoOtherCheckBox.Tag == PropertyType.Bilibili)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isEnable ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            else if (sender == OBSInfoCheckBox)
            {
                // The group flag and the child-panel style are both taken from the same
                // `IsChecked` value, so the stored setting and the UI stay in step.
                bool isEnable = OBSInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsObs = OBSInfoCheckBox.IsChecked.Value;
                //禁用相应选项
                UserControlBLL.ChangeStackPanelStyle(obsInfoList, isEnable);
                SaveSetting();
            }
            else if (sender == OBSInfoFrameCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsFrameLoss = OBSInfoFrameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == OBSInfoFPSCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsFPS = OBSInfoFPSCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == OBSInfoKBPSCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsBitrate = OBSInfoKBPSCheckBox.IsChecked.Value;
                SaveSetting();
            }

            else if (sender == PCInfoCheckBox)
            {
                // Turning PC info off disables the CPU and memory options through `pcInfoList`.
                // Their own flags stay unchanged.
                bool isEnable = PCInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsPC = isEnable;
                //禁用相应选项
                UserControlBLL.ChangeStackPanelStyle(pcInfoList, isEnable);
                SaveSetting();
            }
            else if (sender == PCInfoCpuPersentCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsCpuRate = PCInfoCpuPersentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == PCInfoMemoryPersentCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsMemoryRate = PCInfoMemoryPersentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoCheckBox)
            {
                bool isEnable = CalabashInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsValvozo = CalabashInfoCheckBox.IsChecked.Value;
                //禁用相应选项
                UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, isEnable);
                SaveSetting();
            }
            else if (sender == CalabashInfoStartingDurationCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = CalabashInfoStartingDurationCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoCurrentTimeCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow = CalabashInfoCurrentTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoDanmuCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = CalabashInfoDanmuCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoGiftCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = CalabashInfoGiftCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoNewFollowCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow = CalabashInfoNewFollowCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoSpeakerCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = CalabashInfoSpeakerCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoHostRankCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoTop = CalabashInfoHostRankCheckBox.IsChecked.Value;
                SaveSetting();
            }
        }

        /// <summary>
        /// 信息区的字体设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Each button edits one font of the info area. The current font is passed to
            // `GetWpfFont`, and the result is stored both in the shared `font` field and in the
            // setting, then saved.
            if (currentSetting == null)
            {
                return;
            }
            // Any exception from picking or saving the font is written to the console and
            // swallowed. The setting may then stay unchanged, or it may already have been updated
            // before the failure.
            try
            {
                if (sender == RoomInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.RoomFont);
                    currentSetting.FunctSetting.InfoSetting.RoomFont = font;
                    SaveSetting();
                }
                else if (sender == OBSInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ObsFont);
                    currentSetting.FunctSetting.InfoSetting.ObsFont = font;
                    SaveSetting();
                }
                else if (sender == PCInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.PCFont);
                    currentSetting.FunctSetting.InfoSetting.PCFont = font;
                    SaveSetting();
                }
                else if (sender == CalabashInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ValvozoFont);
                    currentSetting.FunctSetting.InfoSetting.ValvozoFont = font;
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 信息区的颜色设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoFontColorSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Each button edits one colour string of the info area. `GetWpfColor` gets the new
            // value from the current one, the value is stored and saved, and then the matching
            // preview rectangle is filled.
            if (currentSetting == null)
            {
                return;
            }
            try
            {

                // These are separate `if` statements rather than an else-if chain. Since `sender`
                // can equal only one button, at most one block runs.
                if (sender == RoomInfoFontColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.RoomColor);
                    currentSetting.FunctSetting.InfoSetting.RoomColor = color;
                    SaveSetting();
                    // The colour is saved before it is converted for the preview. If
                    // `ColorUtils.Convert` throws, the new string is already saved, but the
                    // rectangle keeps its old fill.
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(InfoFontColorStyleRectangle, color2);
                }
                if (sender == OBSInfoFontColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsColor);
                    currentSetting.FunctSetting.InfoSetting.ObsColor = color;
                    SaveSetting();
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(OBSFontColorRectangle, color2);
                }
                if (sender == OBSInfoWarningColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsWarningColor);
                    currentSetting.FunctSetting.InfoSetting.ObsWarningColor = color;
                    SaveSetting();
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(OBSWarnColorRectangle, color2);
                }

                if (sender == PCInfoFontColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCColor);
                    currentSetting.FunctSetting.InfoSetting.PCColor = color;
                    SaveSetting();
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(PCFontColorRectangle, color2);
                }
                if (sender == PCInfoWarningColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCWarningColor);
                    currentSetting.FunctSetting.InfoSetting.PCWarningColor = color;
                    SaveSetting();
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(PCWarnColorRectangle, color2);
                }

                if (sender == CalabashInfoFontColorSetButton)
                {
                    string color = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ValvozoColor);
                    currentSetting.FunctSetting.InfoSetting.ValvozoColor = color;
                    SaveSetting();
                    Color color2 = ColorUtils.Convert(color);           //颜色转换
                    FillRectangle(CalabashFontColorRectangle, color2);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged to the console. The handler returns normally and the
                // user is not told.
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
