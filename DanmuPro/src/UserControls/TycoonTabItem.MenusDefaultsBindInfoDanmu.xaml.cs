/*
 * Manages the feature menus of a tab item: it adds a menu chosen in a selection dialog, resets a
 * menu's settings to defaults, and copies stored settings into the Info and Danmu panels. Adding a
 * menu sets its flag in currentSetting.FunctSetting, saves through SaveSetting, makes the menu
 * button visible and calls that menu's click handler. Once every menu allowed by the current setup
 * is visible, the add button is hidden. The SetToDefault methods swap in a newly constructed
 * sub-setting, mark the menu as not added and, for most menus, copy format strings from
 * _platformConf.DesktopConf before saving. BindInfo and BindDanmu read currentSetting and set
 * check states, visibility, text and colour swatches. The methods that touch settings return early
 * when currentSetting is null.
 */
using Calabash.Log;
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using DanmuPro.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json.Linq;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TycoonTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonTabItem
    {
        #region 界面按钮事件

        //* 菜单按钮确认添加回调
        void OnSelectDialogConfirm(string tag)
        {
            // Receives the tag of the menu chosen in the dialog and compares it as a string with
            // each menu button's Tag, using Convert.ToString. An empty or null tag does nothing.
            // After the matching Add method runs, the visibility test below decides whether any
            // menu is still left to add.
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }
            //* 公告
            if (tag.Equals(Convert.ToString(InfoMenu.Tag)))
            {
                // The Info comparison is a separate if, so the Danmu to SignIn comparisons after
                // it still run as their own else-if chain. A tag that matches no menu adds nothing
                // but still reaches the visibility test.
                AddInfoMenu();
            }
            //* 弹幕
            if (tag.Equals(Convert.ToString(DanmuMenu.Tag)))
            {
                AddDanmuMenu();
            }
            //* 礼物
            else if (tag.Equals(Convert.ToString(GiftMenu.Tag)))
            {
                AddGiftMenu();
            }
            //* 入场
            else if (tag.Equals(Convert.ToString(JoinMenu.Tag)))
            {
                AddJoinMenu();
            }
            //* 关注
            else if (tag.Equals(Convert.ToString(FollowMenu.Tag)))
            {
                AddFollowMenu();
            }
            //* 通知
            else if (tag.Equals(Convert.ToString(NoticeMenu.Tag)))
            {
                AddNoticeMenu();
            }
            //* 签到
            else if (tag.Equals(Convert.ToString(SignInMenu.Tag)))
            {
                AddSignInMenu();
            }

            //* 判断是否满足2列
            if (isFollowExsit && !isJoinExsit)
            {
                // isFollowExsit and isJoinExsit decide which menus exist in this setup, which
                // gives four cases. Info, Danmu, Gift, Notice and SignIn always count. Follow and
                // Join count only when their flag is set. Example: with Follow present and Join
                // absent, all six of Info, Danmu, Gift, Follow, Notice and SignIn must be Visible
                // before the add button is hidden.
                if (InfoMenu.Visibility == Visibility.Visible &&
                    DanmuMenu.Visibility == Visibility.Visible &&
                    GiftMenu.Visibility == Visibility.Visible &&
                    FollowMenu.Visibility == Visibility.Visible &&
                    NoticeMenu.Visibility == Visibility.Visible &&
                    SignInMenu.Visibility == Visibility.Visible)
                {
                    // Every menu available in this case is shown, so nothing is left to offer.
                    // Hidden keeps the button's layout space, unlike Collapsed.
                    AddMenuButton.Visibility = Visibility.Hidden;
                }
            }
            else if (!isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible &&
                    DanmuMenu.Visibility == Visibility.Visible &&
                    GiftMenu.Visibility == Visibility.Visible &&
                    JoinMenu.Visibility == Visibility.Visible &&
                    NoticeMenu.Visibility == Visibility.Visible &&
                    SignInMenu.Visibility == Visibility.Visible)
                {
                    // Here Join takes Follow's place in the required set.
                    AddMenuButton.Visibility = Visibility.Hidden;
                }
            }
            else if (isFollowExsit && isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible &&
                    DanmuMenu.Visibility == Visibility.Visible &&
                    GiftMenu.Visibility == Visibility.Visible &&
                    FollowMenu.Visibility == Visibility.Visible &&
                    JoinMenu.Visibility == Visibility.Visible &&
                    NoticeMenu.Visibility == Visibility.Visible &&
                    SignInMenu.Visibility == Visibility.Visible)
                {
                    // With both optional menus present, all seven must be visible.
                    AddMenuButton.Visibility = Visibility.Hidden;
                }
            }
            else if (!isFollowExsit && !isJoinExsit)
            {
                if (InfoMenu.Visibility == Visibility.Visible &&
                    DanmuMenu.Visibility == Visibility.Visible &&
                    GiftMenu.Visibility == Visibility.Visible &&
                    NoticeMenu.Visibility == Visibility.Visible &&
                    SignInMenu.Visibility == Visibility.Visible)
                {
                    // With neither Follow nor Join available, five visible menus are enough to
                    // hide the button.
                    AddMenuButton.Visibility = Visibility.Hidden;
                }
            }
        }

        //* 添加公告菜单
        void AddInfoMenu()
        {
            // Adding the Info menu also switches on a fixed default set of its sub-options.
            // Nothing changes when no setting is loaded.
            if (currentSetting == null)
            {
                return;
            }

            //* 更新本地配置
            //* 公告
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = true;
            // Room, the OBS group (frame loss, FPS, bitrate) and most Valvozo counters start on.
            // The PC group with CPU and memory rates, and the Valvozo start-second and stamp-now
            // items, start off. Fields not listed here, such as IsNumberDetail or IsValvozoTop,
            // keep whatever value the setting already holds.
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

            // The setting is saved before the UI changes, so the stored setting already has the
            // menu enabled when the click handler below runs.
            SaveSetting();

            //* 刷新菜单
            InfoMenu.Visibility = Visibility.Visible;
            // Calls the menu's click handler right after making it visible, so the new menu is
            // handled as though it had been clicked.
            InfoMenu_OnClick();
        }

        //* 添加弹幕菜单
        void AddDanmuMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Each Add method follows the same order: set the menu flag, save, show the button,
            // then call its click handler.
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = true;
            SaveSetting();

            //* 刷新菜单
            DanmuMenu.Visibility = Visibility.Visible;
            DanmuMenu_OnClick();
        }

        //* 添加礼物菜单
        void AddGiftMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Only the Gift menu flag changes. Gift sub-options keep their stored values.
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = true;
            SaveSetting();

            //* 刷新菜单
            GiftMenu.Visibility = Visibility.Visible;
            GiftMenu_OnClick();
        }

        //* 添加入场菜单
        void AddJoinMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Join is one of the two optional menus that OnSelectDialogConfirm counts only when
            // isJoinExsit is set.
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = true;
            SaveSetting();

            //* 刷新菜单
            JoinMenu.Visibility = Visibility.Visible;
            JoinMenu_OnClick();
        }

        //* 添加关注菜单
        void AddFollowMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            // Follow is the other optional menu, counted only when isFollowExsit is set.
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = true;
            SaveSetting();

            //* 刷新菜单
            FollowMenu.Visibility = Visibility.Visible;
            FollowMenu_OnClick();
        }

        //* 添加通知菜单
        void AddNoticeMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = true;
            SaveSetting();

            //* 刷新菜单
            NoticeMenu.Visibility = Visibility.Visible;
            // Calls the click handler after the flag is saved and the button is shown, the same
            // order the other Add methods use.
            NoticeMenu_OnClick();
        }

        //* 添加签到菜单
        void AddSignInMenu()
        {
            if (currentSetting == null)
            {
                return;
            }
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = true;
            SaveSetting();

            //* 刷新菜单
            SignInMenu.Visibility = Visibility.Visible;
            SignInMenu_OnClick();
        }

        ///* 菜单切换事件
        void RevertMenuStyle()
        {
            // Clears the Selected state on all seven menu buttons, so a caller can then mark
            // exactly one as selected.
            InfoMenu.Selected = false;
            DanmuMenu.Selected = false;
            GiftMenu.Selected = false;
            JoinMenu.Selected = false;
            FollowMenu.Selected = false;
            NoticeMenu.Selected = false;
            SignInMenu.Selected = false;
        }

        //* 恢复CustomeTab可视类型
        void ReverScrollViewerVisibility()
        {
            // Hides all seven content scroll viewers. Hidden keeps their layout slots, so a caller
            // can then make one visible.
            TycoonInfoScrollViewer.Visibility = Visibility.Hidden;
            TycoonDanmuScrollViewer.Visibility = Visibility.Hidden;
            TycoonGiftScrollViewer.Visibility = Visibility.Hidden;
            TycoonJoinScrollViewer.Visibility = Visibility.Hidden;
            TycoonFollowScrollViewer.Visibility = Visibility.Hidden;
            TycoonNoticeScrollViewer.Visibility = Visibility.Hidden;
            TycoonSignInScrollViewer.Visibility = Visibility.Hidden;
        }

        //* 恢复信息默认配置
        void InfoSetToDefault()
        {
            // A newly constructed Info object carries the model's own defaults. It replaces the
            // whole InfoSetting, so every Info sub-option reverts, not only the menu flag.
            var infoMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Info();
            if (currentSetting == null || infoMenu == null)
            {
                return;
            }

            currentSetting.FunctSetting.InfoSetting = infoMenu;
            // The menu flag is forced off after the swap, so a reset also marks the Info menu as
            // removed. AddInfoMenu is what turns it back on.
            currentSetting.FunctSetting.InfoSetting.IsInfoMenu = false;

            SaveSetting();
        }

        //* 恢复弹幕默认配置
        void DanmuSetToDefault()
        {
            // Danmu defaults come from two places: the model constructor and the platform's
            // desktop configuration. If no platform DanmuConf is loaded, the method returns before
            // touching the current setting, so the old values stay in place.
            var danmuMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Danmu();
            if (currentSetting == null || danmuMenu == null || _platformConf?.DesktopConf == null || _platformConf.DesktopConf.DanmuConf == null)
            {
                return;
            }

            var danmu = _platformConf.DesktopConf.DanmuConf;
            // After the swap, the format strings for the audience, anchor, manager and super roles
            // are copied from the platform conf. They override whatever the constructor set for
            // those fields.
            currentSetting.FunctSetting.DanmuSetting = danmuMenu;
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = false;
            currentSetting.FunctSetting.DanmuSetting.AudiFormat = danmu.FansConf.Format;
            currentSetting.FunctSetting.DanmuSetting.AnchorFormat = danmu.AnchorConf.Format;
            currentSetting.FunctSetting.DanmuSetting.ManagerFormat = danmu.ManagerConf.Format;
            currentSetting.FunctSetting.DanmuSetting.SuperFormat = danmu.SuperConf.Format;

            SaveSetting();
        }

        //* 恢复礼物默认配置
        void GiftSetToDefault()
        {
            var giftMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Gift();
            if (currentSetting == null || giftMenu == null || _platformConf?.DesktopConf == null || _platformConf.DesktopConf.GiftConf == null)
            {
                return;
            }

            // The Gift reset copies the free and paid gift formats from the platform GiftConf
            // after the fresh Gift object is installed.
            var gift = _platformConf.DesktopConf.GiftConf;
            currentSetting.FunctSetting.GiftSetting = giftMenu;
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = false;
            currentSetting.FunctSetting.GiftSetting.FreeFormat = gift.FreeConf.Format;
            currentSetting.FunctSetting.GiftSetting.PayFormat = gift.PayConf.Format;

            SaveSetting();
        }

        //* 恢复入场默认配置
        void JoinSetToDefault()
        {
            var joinMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Join();
            if (currentSetting == null || joinMenu == null || _platformConf?.DesktopConf == null || _platformConf.DesktopConf.JoinConf == null)
            {
                return;
            }

            // The Join reset takes the ordinary entry format from JoinConf.FansConf and the super
            // format from JoinConf.SuperConf.
            var join = _platformConf.DesktopConf.JoinConf;
            currentSetting.FunctSetting.JoinSetting = joinMenu;
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = false;
            currentSetting.FunctSetting.JoinSetting.JoinFormat = join.FansConf.Format;
            currentSetting.FunctSetting.JoinSetting.SuperFormat = join.SuperConf.Format;

            SaveSetting();
        }

        //* 恢复关注默认配置
        void FollowSetToDefault()
        {
            var followMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Follow();
            if (currentSetting == null || followMenu == null || _platformConf?.DesktopConf == null || _platformConf.DesktopConf.FollowConf == null)
            {
                return;
            }

            // FollowConf has a single Format, which is copied straight into FollowFormat.
            var follow = _platformConf.DesktopConf.FollowConf;
            currentSetting.FunctSetting.FollowSetting = followMenu;
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = false;
            currentSetting.FunctSetting.FollowSetting.FollowFormat = follow.Format;

            SaveSetting();
        }

        //* 恢复通知默认配置
        void NoticeSetToDefault()
        {
            // Like Info, the Notice reset uses only the model defaults and does not read the
            // platform conf, so it does not depend on _platformConf.
            var noticeMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.Notice();
            if (currentSetting == null || noticeMenu == null)
            {
                return;
            }

            currentSetting.FunctSetting.NoticeSetting = noticeMenu;
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = false;

            SaveSetting();
        }

        //* 恢复签到默认配置
        void SignInSetToDefault()
        {
            var signInMenu = new Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function.SignIn();
            if (currentSetting == null || signInMenu == null || _platformConf?.DesktopConf == null || _platformConf.DesktopConf.SignInConf == null)
            {
                return;
            }

            // The SignIn reset copies SignInConf.Format into SignInFormat after turning the menu
            // flag off.
            var signIn = _platformConf.DesktopConf.SignInConf;
            currentSetting.FunctSetting.SignInSetting = signInMenu;
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = false;
            currentSetting.FunctSetting.SignInSetting.SignInFormat = signIn.Format;

            SaveSetting();
        }

        ///* 信息绑定
        void BindInfo()
        {
            // Copies the stored Info settings into the Info panel controls. Nothing is bound
            // without currentSetting.
            if (currentSetting == null)
            {
                return;
            }

            //* 加入可替换列表
            //* RoomInfoPanelTypeTextBlock
            roomInfoList.Add(RoomInfoGiftCountShowDetailsCheckBox);
            roomInfoList.Add(RoomInfoAudienceCountCheckBox);
            roomInfoList.Add(RoomInfoFollowCountCheckBox);
            roomInfoList.Add(RoomInfoGiftCountCheckBox);
            roomInfoList.Add(RoomInfoGuardCheckBox);
            roomInfoList.Add(RoomInfoNobleCheckBox);
            roomInfoList.Add(RoomInfoFansCheckBox);
            roomInfoList.Add(RoomInfoOtherCheckBox);

            //* OBSInfoPanelTypeTextBlock
            obsInfoList.Add(OBSInfoFrameCheckBox);
            obsInfoList.Add(OBSInfoFPSCheckBox);
            obsInfoList.Add(OBSInfoKBPSCheckBox);

            //* PCInfoPanelTypeTextBlock
            pcInfoList.Add(PCInfoCpuPersentCheckBox);
            pcInfoList.Add(PCInfoMemoryPersentCheckBox);

            //* CalabashInfoPanelTypeTextBlock
            valvozoInfoList.Add(CalabashInfoStartingDurationCheckBox);
            valvozoInfoList.Add(CalabashInfoCurrentTimeCheckBox);
            valvozoInfoList.Add(CalabashInfoDanmuCountCheckBox);
            valvozoInfoList.Add(CalabashInfoGiftCountCheckBox);
            valvozoInfoList.Add(CalabashInfoNewFollowCheckBox);
            valvozoInfoList.Add(CalabashInfoSpeakerCountCheckBox);
            valvozoInfoList.Add(CalabashInfoHostRankCheckBox);

            //* 调整界面初始显示，只显示当前属性
            //* 房间信息
            RoomInfoCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsRoom;
            BLL.UserControlBLL.ChangeStackPanelStyle(roomInfoList, currentSetting.FunctSetting.InfoSetting.IsRoom);
            RoomInfoGiftCountShowDetailsCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberDetail;
            RoomInfoAudienceCountCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberAudi;
            RoomInfoFollowCountCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberFollow;
            RoomInfoGiftCountCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsNumberGift;
            RoomInfoGuardCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsGuard;
            RoomInfoNobleCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsLord;
            RoomInfoFansCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsFans;
            RoomInfoOtherCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsOthers;
            //* 修改RoomInfoGiftCountShowDetailsCheckBox可见性
            PropertyType type1 = PropertyType.Unknown; //* 人气
            PropertyType type2 = PropertyType.Unknown; //* 关注
            PropertyType type3 = PropertyType.Unknown; //* 礼物
            PropertyType type4 = PropertyType.Unknown; //* 舰队
            PropertyType type5 = PropertyType.Unknown; //* 贵族
            PropertyType type6 = PropertyType.Unknown; //* 粉丝
            PropertyType type7 = PropertyType.Unknown; //* 其它

            if (RoomInfoAudienceCountCheckBox.Tag != null)
            {
                type1 = (PropertyType)RoomInfoAudienceCountCheckBox.Tag;
            }

            if (RoomInfoFollowCountCheckBox.Tag != null)
            {
                type2 = (PropertyType)RoomInfoFollowCountCheckBox.Tag;
            }

            if (RoomInfoGiftCountCheckBox.Tag != null)
            {
                type3 = (PropertyType)RoomInfoGiftCountCheckBox.Tag;
            }

            if (RoomInfoGuardCheckBox.Tag != null)
            {
                type4 = (PropertyType)RoomInfoGuardCheckBox.Tag;
            }

            if (RoomInfoNobleCheckBox.Tag != null)
            {
                type5 = (PropertyType)RoomInfoNobleCheckBox.Tag;
            }

            if (RoomInfoFansCheckBox.Tag != null)
            {
                type6 = (PropertyType)RoomInfoFansCheckBox.Tag;
            }

            if (RoomInfoOtherCheckBox.Tag != null)
            {
                type7 = (PropertyType)RoomInfoOtherCheckBox.Tag;
            }

            // The gift-details checkbox is shown only when the checkbox tagged Gift is itself
            // checked in the setting. Example: if RoomInfoGiftCountCheckBox has Tag Gift and
            // IsNumberGift is false, the details box is Collapsed. If several checkboxes are
            // tagged Gift, the last match in this order, ending with RoomInfoOtherCheckBox, sets
            // the final visibility. If none is tagged Gift, the visibility is left unchanged.
            if (type1 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsNumberAudi
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type2 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsNumberFollow
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type3 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsNumberGift
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type4 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsGuard
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type5 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsLord
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type6 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsFans
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (type7 == PropertyType.Gift)
            {
                RoomInfoGiftCountShowDetailsCheckBox.Visibility = currentSetting.FunctSetting.InfoSetting
                    .IsOthers
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            //* OBS信息
            OBSInfoCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsObs;
            OBSInfoFrameCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsFrameLoss;
            OBSInfoFPSCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsFPS;
            OBSInfoKBPSCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsBitrate;
            BLL.UserControlBLL.ChangeStackPanelStyle(obsInfoList, currentSetting.FunctSetting.InfoSetting.IsObs);

            //* PC信息
            PCInfoCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsPC;
            PCInfoCpuPersentCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsCpuRate;
            PCInfoMemoryPersentCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsMemoryRate;
            BLL.UserControlBLL.ChangeStackPanelStyle(pcInfoList, currentSetting.FunctSetting.InfoSetting.IsPC);

            //* 星火信息
            CalabashInfoCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozo;
            CalabashInfoStartingDurationCheckBox.IsChecked =
                currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond;
            CalabashInfoCurrentTimeCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow;
            CalabashInfoDanmuCountCheckBox.IsChecked =
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu;
            CalabashInfoGiftCountCheckBox.IsChecked =
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift;
            CalabashInfoNewFollowCheckBox.IsChecked =
                currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow;
            CalabashInfoSpeakerCountCheckBox.IsChecked =
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker;
            CalabashInfoHostRankCheckBox.IsChecked = currentSetting.FunctSetting.InfoSetting.IsValvozoTop;
            // The section named Calabash in the UI reads the Valvozo fields of the setting.
            BLL.UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, currentSetting.FunctSetting.InfoSetting.IsValvozo);

            //* 设置颜色
            InfoFontColorStyleRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.RoomColor));
            OBSFontColorRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ObsColor));
            OBSWarnColorRectangle.Fill =
                new SolidColorBrush(
                    ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ObsWarningColor));
            PCFontColorRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.PCColor));
            PCWarnColorRectangle.Fill =
                new SolidColorBrush(
                    ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.PCWarningColor));
            CalabashFontColorRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.InfoSetting.ValvozoColor));
        }

        //* 弹幕绑定
        void BindDanmu()
        {
            // Copies the stored Danmu settings into the Danmu panel: which audience fields show,
            // the filter rules, the colour swatches and the text fields.
            if (currentSetting == null)
            {
                return;
            }
            // The nine checkboxes map one to one onto the IsAudi flags for avatar, role, name,
            // content, level, room rank, lord rank, VIP and time.
            TycoonHeadCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiIcon;
            TycoonRoleCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRole;
            TycoonNameCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiName;
            TycoonDanmuContentCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiContent;
            TycoonLevelCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiLevel;
            TycoonRoomTitleCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom;
            TycoonNobleTitleCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord;
            TycoonPlatformVipCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiVIP;
            TycoonDanmuTimeCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsAudiTime;

            // The length and start rules only set check states here. Their limits are written to
            // DanmuLengthTextBox and DanmuStartTextBox at the end.
            DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsOnlyLength;
            DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsOnlyStart;
            DanmuRuleFilterWordsCheckBox.IsChecked = currentSetting.FunctSetting.DanmuSetting.IsWordFilter;
            // The import button, the export button and the filter-word text box follow
            // IsWordFilter together: all Visible when it is on, all Collapsed when it is off.
            FilterWordsImportButton.Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter
                ? Visibility.Visible
                : Visibility.Collapsed;
            FilterWordsExportButton.Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter
                ? Visibility.Visible
                : Visibility.Collapsed;
            DanmuRuleFilterWordsTextBox.Visibility = currentSetting.FunctSetting.DanmuSetting.IsWordFilter
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Every listed field except the avatar has a swatch. TycoonIndividualRectangle is an
            // extra swatch with no matching checkbox here.
            TycoonRoleRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRoleColor));
            TycoonNameRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiNameColor));
            TycoonDanmuContentRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiContentColor));
            TycoonLevelRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiLevelColor));
            TycoonRoomTitleRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor));
            TycoonNobleTitleRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor));
            TycoonPlatformVipRectangle.Fill = new SolidColorBrush(
                ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiVIPColor));
            TycoonDanmuTimeRectangle.Fill =
                new SolidColorBrush(ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiTimeColor));
            TycoonIndividualRectangle.Fill =
                new SolidColorBrush(
                    ColorUtils.Convert(currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor));
            // Only AudiFormat goes into the style text box. The anchor, manager and super formats
            // set on reset are not shown here.
            TycoonDanmuShowStyleTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.AudiFormat);
            //* 弹幕规则
            DanmuLengthTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.LimitLength);
            DanmuStartTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.LimitStart);
            DanmuRuleFilterWordsTextBox.Text = Convert.ToString(currentSetting.FunctSetting.DanmuSetting.Words);
        }
        #endregion
    }
}
