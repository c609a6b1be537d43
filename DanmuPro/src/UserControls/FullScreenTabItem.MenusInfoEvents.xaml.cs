/*
 * Runs the full-screen settings tab's menu of seven categories (info, danmu, gift, join, follow,
 * notice, sign-in), along with the info category's check boxes and color buttons. Clicking a menu
 * first clears every menu's Selected flag and hides every scroll panel. It then selects that one
 * menu, shows its panel and, once currentSetting is loaded, fills the panel through the matching
 * Bind method. Removing a menu hides it and its panel, moves the selection to a still-visible menu
 * when needed, shows the add button again and calls that category's SetToDefault method. Adding
 * goes through CategorySelectDialog, whose callback sets the category's menu flag in
 * currentSetting, saves, shows the menu and clicks it. The check boxes and color buttons write
 * into currentSetting.FunctSetting.InfoSetting and call SaveSetting straight away, so
 * currentSetting is the shared state every handler here reads and writes.
 */
using Lanlerix.Monitor.UC;
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// 全屏设置-弹幕相关选项卡
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        #region 菜单
        /// <summary>
        /// 礼物菜单点击
        /// </summary>
        private void GiftMenu_OnClick()
        {
            // Clearing all seven Selected flags and hiding all seven panels first is what leaves
            // exactly one menu highlighted and one panel shown; every click handler in this file
            // starts with these same two calls.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            GiftMenu.Selected = true;
            FullGiftScrollViewer.Visibility = Visibility.Visible;
            // Without a loaded setting the gift panel is still shown but left unbound; BindGift
            // runs only when currentSetting is not null.
            if (currentSetting != null)
            {
                BindGift();
            }
        }
        /// <summary>
        /// 礼物菜单移除
        /// </summary>
        private void GiftMenu_OnRemove()
        {
            // Hidden, unlike Collapsed, keeps the menu's layout slot, so the remaining menu items
            // do not shift when one is removed.
            GiftMenu.Visibility = Visibility.Hidden;
            FullGiftScrollViewer.Visibility = Visibility.Hidden;
            // The selection moves only when none of the five menus named here is selected. The
            // first visible one in the order Info, Danmu, Join, Follow, Notice is then clicked.
            // Example: with Info hidden and Danmu visible, DanmuMenu_OnClick runs and takes over
            // the highlight and the panel. If none of them is visible, nothing is clicked.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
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
            }
            // After a removal there is always a category that can be added back, so the add button
            // is shown again even if OnSelectDialogConfirm had hidden it.
            AddMenuButton.Visibility = Visibility.Visible;
            // The gift category's reset runs last, after the menu and panel are hidden and any
            // fallback menu has been clicked.
            GiftSetToDefault();
        }
        /// <summary>
        /// 入场菜单点击
        /// </summary>
        private void JoinMenu_OnClick()
        {
            // Same pattern as the gift click: reset every menu and panel, then select the join
            // menu and show FullJoinScrollViewer.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            JoinMenu.Selected = true;
            FullJoinScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                // BindJoin runs only when a setting is loaded; otherwise the join panel is shown
                // unbound.
                BindJoin();
            }
        }
        /// <summary>
        /// 入场菜单移除
        /// </summary>
        private void JoinMenu_OnRemove()
        {
            JoinMenu.Visibility = Visibility.Hidden;
            FullJoinScrollViewer.Visibility = Visibility.Hidden;
            // For a removed join menu the fallback order is Info, Danmu, Gift, Follow, Notice; the
            // selection moves only when none of those five is selected.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected)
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
                else if (FollowMenu.Visibility == Visibility.Visible)
                {
                    FollowMenu_OnClick();
                }
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
            }
            // The add button comes back because join can be chosen again from the add dialog.
            AddMenuButton.Visibility = Visibility.Visible;
            JoinSetToDefault();
        }
        /// <summary>
        /// 关注菜单点击
        /// </summary>
        private void FollowMenu_OnClick()
        {
            // Same reset-then-select pattern, here for the follow menu and FullFollowScrollViewer.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            FollowMenu.Selected = true;
            FullFollowScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindFollow();
            }
        }
        /// <summary>
        /// 关注菜单移除
        /// </summary>
        private void FollowMenu_OnRemove()
        {
            FollowMenu.Visibility = Visibility.Hidden;
            FullFollowScrollViewer.Visibility = Visibility.Hidden;
            // For a removed follow menu the fallback order is Info, Danmu, Gift, Join, Notice, and
            // it is used only when none of them is selected.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !NoticeMenu.Selected)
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
                else if (NoticeMenu.Visibility == Visibility.Visible)
                {
                    NoticeMenu_OnClick();
                }
            }
            AddMenuButton.Visibility = Visibility.Visible;
            // The follow category is reset after the selection has moved elsewhere.
            FollowSetToDefault();
        }
        /// <summary>
        /// 通知菜单点击
        /// </summary>
        private void NoticeMenu_OnClick()
        {
            // Same reset-then-select pattern for the notice menu; BindNotice runs only when
            // currentSetting is loaded.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            NoticeMenu.Selected = true;
            FullNoticeScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindNotice();
            }
        }
        /// <summary>
        /// 通知菜单移除
        /// </summary>
        private void NoticeMenu_OnRemove()
        {
            NoticeMenu.Visibility = Visibility.Hidden;
            FullNoticeScrollViewer.Visibility = Visibility.Hidden;
            // For a removed notice menu the fallback order is Info, Danmu, Gift, Join, Follow.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected)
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
            }
            AddMenuButton.Visibility = Visibility.Visible;
            NoticeSetToDefault();
        }

        /// <summary>
        /// 写小签菜单点击
        /// </summary>
        private void SignInMenu_OnClick()
        {
            // The sign-in click follows the same steps, showing FullSignInScrollViewer and binding
            // through BindSignIn when a setting exists.
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            SignInMenu.Selected = true;
            FullSignInScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindSignIn();
            }
        }
        /// <summary>
        /// 写小签菜单移除
        /// </summary>
        private void SignInMenu_OnRemove()
        {
            SignInMenu.Visibility = Visibility.Hidden;
            FullSignInScrollViewer.Visibility = Visibility.Hidden;
            // This check names six menus, every one except sign-in; when none is selected, the
            // first visible one of Info, Danmu, Gift, Join, Follow, Notice is clicked.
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
            AddMenuButton.Visibility = Visibility.Visible;
            // The sign-in category is reset last, after hiding and any move of the selection.
            SignInSetToDefault();
        }
        #endregion

        #region 添加菜单
        /// <summary>
        /// 添加菜单点击
        /// </summary>
        private void AddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the Tag strings of the categories already on screen into removeList, which
            // is handed to CategorySelectDialog together with OnSelectDialogConfirm as the
            // callback for the chosen tag.
            List<string> removeList = new List<string>();
            if (InfoMenu.Visibility == Visibility.Visible)
            {
                removeList.Add(Convert.ToString(InfoMenu.Tag));
            }
            if (DanmuMenu.Visibility == Visibility.Visible)
            {
                removeList.Add(Convert.ToString(DanmuMenu.Tag));
            }
            if (GiftMenu.Visibility == Visibility.Visible)
            {
                removeList.Add(Convert.ToString(GiftMenu.Tag));
            }
            // When isJoinExsit is true, the join tag goes into the list only if JoinMenu is
            // visible. When it is false, the tag is added whatever the menu's visibility.
            if (isJoinExsit)
            {
                if (JoinMenu.Visibility == Visibility.Visible)
                {
                    removeList.Add(Convert.ToString(JoinMenu.Tag));
                }
            }
            else
            {
                removeList.Add(Convert.ToString(JoinMenu.Tag));
            }
            // Follow uses the same rule with isFollowExsit: added always when the flag is false,
            // and only while visible when it is true.
            if (isFollowExsit)
            {
                if (FollowMenu.Visibility == Visibility.Visible)
                {
                    removeList.Add(Convert.ToString(FollowMenu.Tag));
                }
            }
            else
            {
                removeList.Add(Convert.ToString(FollowMenu.Tag));
            }
            if (NoticeMenu.Visibility == Visibility.Visible)
            {
                removeList.Add(Convert.ToString(NoticeMenu.Tag));
            }
            if (SignInMenu.Visibility == Visibility.Visible)
            {
                removeList.Add(Convert.ToString(SignInMenu.Tag));
            }

            // The dialog gets the tags gathered above plus the confirm callback; this handler
            // changes no menus itself.
            CategorySelectDialog dialog = new CategorySelectDialog(removeList, OnSelectDialogConfirm);
            dialog.ShowDialog();
        }

        /// <summary>
        /// 选择弹窗的确认回调
        /// </summary>
        /// <param name="selectTag"></param>
        private void OnSelectDialogConfirm(string selectTag)
        {
            // A null or empty tag ends the callback with no menu added and the add button left as
            // it is.
            if (string.IsNullOrEmpty(selectTag))
            {
                return;
            }
            // The info tag is tested in its own if. The other six tags form one else-if chain, so
            // at most one of them is handled per call. Each tag is compared as the string form of
            // the menu's Tag.
            if (selectTag.Equals(Convert.ToString(InfoMenu.Tag)))
            {
                AddInfoMenu();
            }
            if (selectTag.Equals(Convert.ToString(DanmuMenu.Tag)))
            {
                AddDanmuMenu();
            }
            else if (selectTag.Equals(Convert.ToString(GiftMenu.Tag)))
            {
                AddGiftMenu();
            }
            else if (selectTag.Equals(Convert.ToString(JoinMenu.Tag)))
            {
                AddJoinMenu();
            }
            else if (selectTag.Equals(Convert.ToString(FollowMenu.Tag)))
            {
                AddFollowMenu();
            }
            else if (selectTag.Equals(Convert.ToString(NoticeMenu.Tag)))
            {
                AddNoticeMenu();
            }
            else if (selectTag.Equals(Convert.ToString(SignInMenu.Tag)))
            {
                AddSignInMenu();
            }

            // The add button is hidden once every available category is visible, and which menus
            // count depends on isFollowExsit and isJoinExsit. Example: follow true and join false
            // requires the six menus Info, Danmu, Gift, Follow, Notice and SignIn to be visible.
            // Both false requires only the five without Join and Follow. Both true requires all
            // seven.
            if (isFollowExsit && !isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Hidden;
            }
            // Join available but follow not: the six menus including JoinMenu and excluding
            // FollowMenu must be visible.
            if (!isFollowExsit && isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && JoinMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Hidden;
            }
            if (isFollowExsit && isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && JoinMenu.Visibility == Visibility.Visible && FollowMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Hidden;
            }
            // Neither join nor follow available: five visible menus are enough to hide the button.
            if (!isFollowExsit && !isJoinExsit && InfoMenu.Visibility == Visibility.Visible && DanmuMenu.Visibility == Visibility.Visible && GiftMenu.Visibility == Visibility.Visible && NoticeMenu.Visibility == Visibility.Visible && SignInMenu.Visibility == Visibility.Visible)
            {
                AddMenuButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 添加字幕信息菜单
        /// </summary>
        private void AddInfoMenu()
        {
            // With no loaded setting nothing changes: no flag is set, nothing is saved and the
            // info menu stays hidden.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = true;
            // Adding the info category writes a fixed set of defaults. Room, the audience, follow
            // and gift counts, the frame-loss, FPS and bitrate stats, and the Valvozo group with
            // its danmu, speaker and gift counts are turned on. PC, CPU, memory, Valvozo
            // start-second and current-time are turned off. IsNumberDetail, IsGuard, IsLord,
            // IsFans, IsOthers, IsValvozoNewFollow and IsValvozoTop are not touched and keep their
            // earlier values.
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
            //存储缓存
            SaveSetting();
            //显示菜单
            InfoMenu.Visibility = Visibility.Visible;
            //显示设置
            InfoMenu_OnClick();
        }

        /// <summary>
        /// 添加弹幕菜单
        /// </summary>
        private void AddDanmuMenu()
        {
            // Without a setting the method returns before the menu is shown. Otherwise the order
            // is flag, save, show, click, so the flag is saved before DanmuMenu_OnClick binds the
            // panel.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            DanmuMenu.Visibility = Visibility.Visible;
            //显示设置
            DanmuMenu_OnClick();
        }

        /// <summary>
        /// 添加礼物菜单
        /// </summary>
        private void AddGiftMenu()
        {
            // Same null guard and the same order: set IsGiftMenu, save, show the menu, then select
            // it through GiftMenu_OnClick.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            GiftMenu.Visibility = Visibility.Visible;
            //显示设置
            GiftMenu_OnClick();
        }

        /// <summary>
        /// 添加入场菜单
        /// </summary>
        private void AddJoinMenu()
        {
            // Only IsJoinMenu is set; the join category's other settings are left as they are
            // before the menu is shown and clicked.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            JoinMenu.Visibility = Visibility.Visible;
            //显示设置
            JoinMenu_OnClick();
        }

        /// <summary>
        /// 添加关注菜单
        /// </summary>
        private void AddFollowMenu()
        {
            // Sets IsFollowMenu, saves, then shows and selects the follow menu; nothing happens
            // without a loaded setting.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            FollowMenu.Visibility = Visibility.Visible;
            //显示设置
            FollowMenu_OnClick();
        }

        /// <summary>
        /// 添加通知菜单
        /// </summary>
        private void AddNoticeMenu()
        {
            // Sets IsNoticeMenu, saves, then shows and selects the notice menu; the null guard
            // keeps it hidden when no setting exists.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            NoticeMenu.Visibility = Visibility.Visible;
            //显示设置
            NoticeMenu_OnClick();
        }


        /// <summary>
        /// 添加写小签菜单
        /// </summary>
        private void AddSignInMenu()
        {
            // Sets IsSignInMenu, saves, then shows and selects the sign-in menu, under the same
            // null guard.
            if (currentSetting == null) { return; }
            //更新缓存
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = true;
            //存储缓存
            SaveSetting();
            //显示菜单
            SignInMenu.Visibility = Visibility.Visible;
            //显示设置
            SignInMenu_OnClick();
        }
        #endregion

        #region 菜单样式切换
        /// <summary>
        /// 恢复菜单默认样式
        /// </summary>
        private void RevertMenuStyle()
        {
            // Clears all seven Selected flags; each click handler sets one of them back to true
            // right after.
            InfoMenu.Selected = false;
            DanmuMenu.Selected = false;
            GiftMenu.Selected = false;
            JoinMenu.Selected = false;
            FollowMenu.Selected = false;
            NoticeMenu.Selected = false;
            SignInMenu.Selected = false;
        }

        /// <summary>
        /// 关闭滚动部分
        /// </summary>
        private void ReverScrollViewerVisibility()
        {
            // Hides all seven category panels so that the calling click handler can show just one.
            FullInfoScrollViewer.Visibility = Visibility.Hidden;
            FullDanmuScrollViewer.Visibility = Visibility.Hidden;
            FullGiftScrollViewer.Visibility = Visibility.Hidden;
            FullJoinScrollViewer.Visibility = Visibility.Hidden;
            FullFollowScrollViewer.Visibility = Visibility.Hidden;
            FullNoticeScrollViewer.Visibility = Visibility.Hidden;
            FullSignInScrollViewer.Visibility = Visibility.Hidden;
        }
        #endregion        

        #region 切换页面
        /// <summary>
        /// 显示样式设置
        /// </summary>
        private void SwitchToStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the function panel for the style panel within the same tab; nothing is saved
            // here.
            FullFunctionStackPanel.Visibility = Visibility.Hidden;
            FullStyleStackPanel.Visibility = Visibility.Visible;

        }
        #endregion

        #region 功能设置
        /// <summary>
        /// 字幕信息显示勾选框变更事件
        /// </summary>
        private void InfoCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves every info check box and picks its branch by comparing sender by
            // reference with each box; a sender that matches none changes nothing. IsChecked.Value
            // expects two-state boxes, since a null IsChecked would throw.
            if (currentSetting == null) { return; }
            if (sender == RoomInfoCheckBox)
            {
                // The group boxes (room, OBS, PC, Valvozo) also pass their new state to
                // UserControlBLL.ChangeStackPanelStyle along with their own child list, here
                // roomInfoList, before saving.
                bool isChecked = RoomInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsRoom = isChecked;
                UserControlBLL.ChangeStackPanelStyle(roomInfoList, isChecked);
                SaveSetting();
            }
            else if (sender == RoomInfoGiftCountShowDetailsCheckBox)
            {
                // Stores only the detail flag; the details box's visibility is set by the count
                // boxes below.
                currentSetting.FunctSetting.InfoSetting.IsNumberDetail = RoomInfoGiftCountShowDetailsCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == RoomInfoAudienceCountCheckBox)
            {
                bool isChecked = RoomInfoAudienceCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberAudi = isChecked;
                SaveSetting();
                // Tag is unboxed to PropertyType, so each count box must carry a PropertyType in
                // Tag or the cast throws. When it is HasTitle, the gift-count details box is shown
                // while this box is checked and collapsed otherwise. Several boxes steer that same
                // details box, so the last HasTitle box clicked decides its visibility. The save
                // happens before this visibility change.
                if ((PropertyType)RoomInfoAudienceCountCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFollowCountCheckBox)
            {
                bool isChecked = RoomInfoFollowCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberFollow = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoFollowCountCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGiftCountCheckBox)
            {
                bool isChecked = RoomInfoGiftCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberGift = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoGiftCountCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGuardCheckBox)
            {
                // The guard, noble, fans and other boxes repeat the count pattern, writing
                // IsGuard, IsLord, IsFans and IsOthers respectively.
                bool isChecked = RoomInfoGuardCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsGuard = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoGuardCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoNobleCheckBox)
            {
                bool isChecked = RoomInfoNobleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsLord = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoNobleCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFansCheckBox)
            {
                bool isChecked = RoomInfoFansCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsFans = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoFansCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoOtherCheckBox)
            {
                bool isChecked = RoomInfoOtherCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsOthers = isChecked;
                SaveSetting();
                if ((PropertyType)RoomInfoOtherCheckBox.Tag == PropertyType.HasTitle)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == OBSInfoCheckBox)
            {
                // Same group pattern as the room box, restyling obsInfoList together with the
                // IsObs flag.
                bool isChecked = OBSInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsObs = isChecked;
                UserControlBLL.ChangeStackPanelStyle(obsInfoList, isChecked);
                SaveSetting();
            }
            else if (sender == OBSInfoFrameCheckBox)
            {
                // The frame-loss, FPS and bitrate boxes each store a single flag and save, with no
                // restyling.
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
                // PC group box: writes IsPC and restyles pcInfoList; the CPU and memory boxes
                // below store their own flags only.
                bool isChecked = PCInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsPC = isChecked;
                UserControlBLL.ChangeStackPanelStyle(pcInfoList, isChecked);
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
                // CalabashInfoCheckBox writes IsValvozo and restyles valvozoInfoList; each
                // Calabash box below maps to one IsValvozo* flag.
                bool isChecked = CalabashInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsValvozo = isChecked;
                UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, isChecked);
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
        /// 字体样式设置点击事件
        /// </summary>
        private void InfoFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Only saves the current setting. An exception from SaveSetting is caught and its
            // stack trace written to the console, so it does not escape the click.
            if (currentSetting == null) { return; }
            try
            {
                SaveSetting();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
            }
        }

        /// <summary>
        /// 字体颜色和警告颜色
        /// </summary>
        private void InfoFontColorSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Shared by the info color button and the warning color button; the sender decides
            // whether InfoColor or WarnColor is edited.
            if (currentSetting == null) { return; }

            try
            {
                if (sender == InfoFontColorSetButton)
                {
                    // GetWpfColor is given the stored color string, and its result replaces that
                    // string. The new string is saved before ColorUtils.Convert turns it into a
                    // Color. If the conversion throws, the saved value has already changed but the
                    // preview rectangle is not repainted.
                    string colorStr = GetWpfColor(currentSetting.FunctSetting.InfoSetting.InfoColor);
                    currentSetting.FunctSetting.InfoSetting.InfoColor = colorStr;

                    SaveSetting();

                    Color color = ColorUtils.Convert(colorStr);
                    // Repaints the info font preview rectangle with the converted color so it
                    // matches the saved string.
                    FillRectangle(InfoFontColorStyleRectangle, color);
                }
                // A separate if, not an else-if; a sender can equal only one of the two buttons,
                // so at most one block runs.
                if (sender == InfoWarnColorSetButton)
                {
                    string colorStr = GetWpfColor(currentSetting.FunctSetting.InfoSetting.WarnColor);
                    currentSetting.FunctSetting.InfoSetting.WarnColor = colorStr;

                    SaveSetting();

                    Color color = ColorUtils.Convert(colorStr);
                    FillRectangle(InfoWarnColorStyleRectangle, color);
                }
            }
            catch (Exception exception)
            {
                // Any failure in picking, saving or converting is written to the console with
                // ToString, and the handler returns normally.
                Console.WriteLine(exception.ToString());
            }


        }
        #endregion
        
    }
}
