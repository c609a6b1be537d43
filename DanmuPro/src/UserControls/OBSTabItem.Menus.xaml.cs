/*
 * Runs the side menu of an OBS tab, where each section (Info, Danmu, Gift, Join, Follow, Notice,
 * SignIn) has a menu item and a matching scroll viewer. Clicking a menu clears every selection and
 * viewer, then marks that menu, shows its viewer and binds it from currentSetting when a setting
 * is loaded. Removing a menu collapses it and, if no other menu is selected, falls back to the
 * first visible menu in a fixed order. The add button opens a selection dialog with the tags of
 * menus already shown. The dialog's callback makes the chosen menu visible, sets its flag in
 * currentSetting, saves, switches to it, and hides the add button once every available menu is
 * shown.
 */
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CalabashTools;
using Microsoft.Win32;
using static DanmuPro.Model.ObsJsonModel;
using Calabash.Serializer;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem;
using Calabash.Platform.Model;
using System.Net.NetworkInformation;

namespace DanmuPro.UserControls
{
    public partial class OBSTabItem : UserControl
    {
        /// <summary>
        /// Collapses the Join menu and its viewer, then keeps a selection alive. The check below
        /// looks only at the other six menus, so it passes when Join was the selected one or when
        /// nothing was selected.
        /// </summary>
        private void JoinMenu_OnRemove()
        {
            JoinMenu.Visibility = Visibility.Collapsed;
            OBSJoinScrollViewer.Visibility = Visibility.Collapsed;
            // The fallback order is Info, Danmu, Gift, Follow, Notice, SignIn, taking the first
            // menu still visible. For example, if Info was removed earlier and Danmu is visible,
            // Danmu is clicked. If none is visible, no menu is clicked.
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !FollowMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
            {
                if(InfoMenu.Visibility == Visibility.Visible)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }
            // A menu slot has just been freed, so the add button is shown again even if it was
            // hidden because all menus were present.
            AddMenuButton.Visibility = Visibility.Visible;
            JoinSetToDefault();
        }


        /// <summary>
        /// Every *_OnClick follows this switch pattern. RevertMenuStyle and
        /// ReverScrollViewerVisibility must run first, because setting Selected or the viewer
        /// before them would be undone. Binding is skipped when currentSetting is null, leaving the
        /// viewer shown without a fresh bind.
        /// </summary>
        private void FollowMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            FollowMenu.Selected = true;
            OBSFollowScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindFollow();
            }
        }

        /// <summary>
        /// Follow uses the same removal pattern as JoinMenu_OnRemove. The selection check skips
        /// Follow itself, and the fallback order becomes Info, Danmu, Gift, Join, Notice, SignIn.
        /// </summary>
        private void FollowMenu_OnRemove()
        {
            FollowMenu.Visibility = Visibility.Collapsed;
            OBSFollowScrollViewer.Visibility = Visibility.Collapsed;
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !NoticeMenu.Selected && !SignInMenu.Selected)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }
            AddMenuButton.Visibility = Visibility.Visible;
            FollowSetToDefault();
        }

        /// <summary>
        /// Switches to the Notice section with the same clear-then-select order; BindNotice runs
        /// only when a setting is loaded.
        /// </summary>
        private void NoticeMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            NoticeMenu.Selected = true;
            OBSNoticeScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindNotice();
            }
        }

        /// <summary>
        /// Notice uses the same removal pattern, with fallback order Info, Danmu, Gift, Join,
        /// Follow, SignIn. The add button is then reshown, and NoticeSetToDefault runs as the last
        /// step.
        /// </summary>
        private void NoticeMenu_OnRemove()
        {
            NoticeMenu.Visibility = Visibility.Collapsed;
            OBSNoticeScrollViewer.Visibility = Visibility.Collapsed;
            if (!InfoMenu.Selected && !DanmuMenu.Selected && !GiftMenu.Selected && !JoinMenu.Selected && !FollowMenu.Selected && !SignInMenu.Selected)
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
                else if (SignInMenu.Visibility == Visibility.Visible)
                {
                    SignInMenu_OnClick();
                }
            }
            AddMenuButton.Visibility = Visibility.Visible;
            NoticeSetToDefault();
        }

        /// <summary>
        /// Switches to the SignIn section with the same clear-then-select order; BindSignIn runs
        /// only when a setting is loaded.
        /// </summary>
        private void SignInMenu_OnClick()
        {
            RevertMenuStyle();
            ReverScrollViewerVisibility();
            SignInMenu.Selected = true;
            OBSSignInScrollViewer.Visibility = Visibility.Visible;
            if (currentSetting != null)
            {
                BindSignIn();
            }
        }

        /// <summary>
        /// SignIn uses the same removal pattern, with fallback order Info, Danmu, Gift, Join,
        /// Follow, Notice, followed by the add button and SignInSetToDefault.
        /// </summary>
        private void SignInMenu_OnRemove()
        {
            SignInMenu.Visibility = Visibility.Collapsed;
            OBSSignInScrollViewer.Visibility = Visibility.Collapsed;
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
            SignInSetToDefault();
        }

        /// <summary>
        /// Collects the Tag strings of menus that should not be offered again. It hands them to
        /// CategorySelectDialog together with OnSelectDialogConfirm as the callback for the chosen
        /// tag.
        /// </summary>
        private void AddMenuButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> hideMenuList = new List<string>();
            if (InfoMenu.Visibility == Visibility.Visible) 
            {
                // Tags are turned into strings with Convert.ToString, the same form
                // OnSelectDialogConfirm compares against, so each menu's Tag is the shared key
                // between this list and the callback.
                hideMenuList.Add(Convert.ToString(InfoMenu.Tag));
            }
            if (DanmuMenu.Visibility == Visibility.Visible) 
            {
                hideMenuList.Add(Convert.ToString(DanmuMenu.Tag));
            }
            if (GiftMenu.Visibility == Visibility.Visible) 
            {
                hideMenuList.Add(Convert.ToString(GiftMenu.Tag));
            }
            // When isJoinExsit is false, the Join tag is added whatever its visibility, so Join
            // goes into the same list as menus already shown. Follow obeys the same rule with
            // isFollowExsit.
            if (isJoinExsit)
            {
                if (JoinMenu.Visibility == Visibility.Visible) 
                {
                    hideMenuList.Add(Convert.ToString(JoinMenu.Tag));
                }
            }
            else 
            {
                hideMenuList.Add(Convert.ToString(JoinMenu.Tag));
            }
            if (isFollowExsit)
            {
                if (FollowMenu.Visibility == Visibility.Visible) 
                {
                    hideMenuList.Add(Convert.ToString(FollowMenu.Tag));
                }
            }
            else 
            {
                hideMenuList.Add(Convert.ToString(FollowMenu.Tag));
            }
            if (NoticeMenu.Visibility == Visibility.Visible) 
            {
                hideMenuList.Add(Convert.ToString(NoticeMenu.Tag));
            }
            if (SignInMenu.Visibility == Visibility.Visible) 
            {
                hideMenuList.Add(Convert.ToString(SignInMenu.Tag));
            }
            // OnSelectDialogConfirm is handed over as the callback, and nothing after ShowDialog
            // reads a result, so every menu change from the picker happens inside that callback.
            CategorySelectDialog popup = new CategorySelectDialog(hideMenuList, OnSelectDialogConfirm);
            popup.ShowDialog();
        }

        #region 菜单回调

        /// <summary>
        /// 选择菜单回调
        /// </summary>
        /// <param name="selectTag"></param>
        private void OnSelectDialogConfirm(string selectTag)
        {
            // A null or empty tag ends the callback without changing any menu or the add button.
            if (string.IsNullOrEmpty(selectTag)) {
                return;
            }
            // Info has its own if rather than sitting in the else-if chain below. After
            // AddInfoMenu and the update messages, the chain still runs its comparisons; with
            // distinct tags, none of them matches.
            if (selectTag.Equals(Convert.ToString(InfoMenu.Tag))) 
            {
                // AddInfoMenu writes the default flags and saves. Each call that follows passes
                // one setting path through Encrypt.TEXT to AppBLL.SendUpdateModelJson, with
                // Type.update and this tab's tabItemGuid.
                AddInfoMenu();
                //默认赋值
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("is_info"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.is_room"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numfans.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numfollow.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_room.numgift.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.is_obs"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.frame_loss.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.fps.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_obs.bitrate.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_pc.is_pc"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_pc.cpurate.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_pc.memoryrate.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.is_valvozo"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_startsecond.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_stampnow.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numdanmu.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numspeaker.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.info_valvozo.valvozo_numgift.show"), tabItemGuid, DanmuPro.Model.ObsJsonModel.Type.update);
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
            // Decides whether the add button can be hidden. The four branches cover every
            // combination of isFollowExsit and isJoinExsit, and each requires exactly the menus
            // available in that combination to be visible. For example, both flags false needs
            // five menus visible (Info, Danmu, Gift, Notice, SignIn), while both true needs all
            // seven.
            if (isFollowExsit && !isJoinExsit)  //关注+弹幕+礼物+公告+签到+信息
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
            if (!isFollowExsit && isJoinExsit)  //入场+弹幕+礼物+公告+签到+信息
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
            if (isFollowExsit && isJoinExsit)   //关注+入场+弹幕+礼物+公告+签到+信息
            {
                if (InfoMenu.Visibility == Visibility.Visible
                    && DanmuMenu.Visibility == Visibility.Visible
                    && GiftMenu.Visibility == Visibility.Visible
                    && JoinMenu.Visibility == Visibility.Visible
                    && FollowMenu.Visibility == Visibility.Visible
                    && NoticeMenu.Visibility == Visibility.Visible
                    && SignInMenu.Visibility == Visibility.Visible)
                {
                    AddMenuButton.Visibility = Visibility.Collapsed;
                }
            }
            if (!isFollowExsit && !isJoinExsit)  //弹幕+礼物+公告+签到+信息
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


        /// <summary>
        /// Shows the Info menu and writes its whole default flag set into currentSetting before
        /// saving, so a freshly added Info section starts from these fixed values instead of
        /// earlier ones. It does nothing when no setting is loaded.
        /// </summary>
        private void AddInfoMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            InfoMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = true;

            currentSetting.FunctSetting.InfoSetting.IsRoom = true;
            // The three counters depend on how many platform properties exist. With 2 entries,
            // IsNumberAudi and IsNumberFollow become true and IsNumberGift false. A null or empty
            // list gives a count of 0, which turns all three off.
            int propCount = (platformPropertyList == null) ? 0 : platformPropertyList.Count;
            currentSetting.FunctSetting.InfoSetting.IsNumberAudi = (propCount >= 1) ? true : false;
            currentSetting.FunctSetting.InfoSetting.IsNumberFollow = (propCount >= 2) ? true : false;
            currentSetting.FunctSetting.InfoSetting.IsNumberGift = (propCount >= 3) ? true : false;

            currentSetting.FunctSetting.InfoSetting.IsObs = true;
            currentSetting.FunctSetting.InfoSetting.IsFrameLoss = true;
            currentSetting.FunctSetting.InfoSetting.IsFPS = true;
            currentSetting.FunctSetting.InfoSetting.IsBitrate = true;

            // Defaults differ by group: the PC usage readouts start off, while the OBS readouts
            // and most of the valvozo readouts start on.
            currentSetting.FunctSetting.InfoSetting.IsPC = false;
            currentSetting.FunctSetting.InfoSetting.IsCpuRate = false;
            currentSetting.FunctSetting.InfoSetting.IsMemoryRate = false;

            currentSetting.FunctSetting.InfoSetting.IsValvozo = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = false;
            currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow = false;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = true;
            currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = true;

            // Every flag is written and saved first, and only then does InfoMenu_OnClick switch to
            // the section.
            SaveSetting();
            InfoMenu_OnClick();
        }

        /// <summary>
        /// Each remaining Add*Menu method guards against a null currentSetting, then shows the
        /// menu, sets its single Is*Menu flag, saves and switches to the section. Unlike
        /// AddInfoMenu, it resets no other flags of that section.
        /// </summary>
        private void AddDanmuMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            DanmuMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = true;
            SaveSetting();
            DanmuMenu_OnClick();
        }

        private void AddGiftMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            GiftMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = true;
            SaveSetting();
            GiftMenu_OnClick();
        }

        private void AddJoinMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            JoinMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = true;
            SaveSetting();
            JoinMenu_OnClick();
        }

        private void AddFollowMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            FollowMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = true;
            SaveSetting();
            FollowMenu_OnClick();
        }

        private void AddNoticeMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            NoticeMenu.Visibility = Visibility.Visible;
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = true;
            SaveSetting();
            NoticeMenu_OnClick();
        }

        /// <summary>
        /// The order differs from the other Add*Menu methods: the flag is set and saved before the
        /// menu is made visible, and the click comes last as usual.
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

        #endregion

        /// <summary>
        /// Clears Selected on all seven menu items. Every *_OnClick calls it first, which is why at
        /// most one menu is left selected after a click.
        /// </summary>
        private void RevertMenuStyle()
        {
            InfoMenu.Selected = false;
            DanmuMenu.Selected = false;
            GiftMenu.Selected = false;
            JoinMenu.Selected = false;
            FollowMenu.Selected = false;
            NoticeMenu.Selected = false;
            SignInMenu.Selected = false;
        }

        /// <summary>
        /// Collapses all seven section viewers. It is paired with RevertMenuStyle in each
        /// *_OnClick, so only the clicked section's viewer is shown afterwards.
        /// </summary>
        private void ReverScrollViewerVisibility()
        {
            OBSInfoScrollViewer.Visibility = Visibility.Collapsed;
            OBSDanmuScrollViewer.Visibility = Visibility.Collapsed;
            OBSGiftScrollViewer.Visibility = Visibility.Collapsed;
            OBSJoinScrollViewer.Visibility = Visibility.Collapsed;
            OBSFollowScrollViewer.Visibility = Visibility.Collapsed;
            OBSNoticeScrollViewer.Visibility = Visibility.Collapsed;
            OBSSignInScrollViewer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 切换到设置样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchToStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            // Only these two panels are swapped; the menu selection and the section viewers are
            // left as they were.
            OBSFunctionStackPanel.Visibility = Visibility.Collapsed;
            OBSStyleStackPanel.Visibility = Visibility.Visible;
        }
    }
}
