/*
 * Fills the read-aloud part of the main window and connects the speak module back to it. The Bind*
 * methods pass this window and the shared settings object to MainViewBLL, one call per setting,
 * for the summary, danmu, gift, join, follow and notice sections. The package step shows either
 * the login mask or the package panel, depending on login state and CurrentPackage. On some paths
 * it also fetches TTS keys for the logged-in user and pushes them, with the package's expiry and
 * type, into voiceDanmuListHandler. The InitSpeak* methods store delegates to this window's
 * methods on OtherProxy.SpeakInfo, so SpeakInfo can later set page numbers, panel visibility,
 * button styles, text boxes and hotkeys. They must run while OtherProxy and SpeakInfo are
 * non-null; otherwise nothing is registered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Calabash.Protocol.GameCapture;
using DanmuPro.Handler;
using DanmuPro.OtherModule;
using CalabashTools.Login;
using DanmuPro.Distribute;
using Calabash.Business.Score;
using DanmuPro.ViewModel;
using Calabash.Tools.Model.Protocol;
using Calabash.Net;
using DanmuPro.Vip;
using Calabash.Statistical;
using Calabash.Serializer;
using Microsoft.Win32;
using Calabash.Protocol.Daemon;
using CalabashTools;
using Calabash.Business.Score.Model;
using DanmuPro.ViewBLL;
using DanmuPro.OtherModule.Speak;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Package state is handled first, then each TTS setting (server, volume, speed, tone,
        /// audio mode, playback device) is handed to MainViewBLL with this window and the shared
        /// settings. The calls run in the listed order.
        /// </summary>
        private void BindReadSummary()
        {
            //绑定基本信息套餐信息
            BindReadPackage();
            //绑定TTS服务商
            MainViewBLL.BindReadTTSServer(this, settings);
            //绑定音量
            MainViewBLL.BindReadVolume(this, settings);
            //绑定语速
            MainViewBLL.BindReadSpeed(this, settings);
            //绑定语调
            MainViewBLL.BindReadTone(this, settings);
            //绑定播放音频模式
            MainViewBLL.BindReadAudio(this, settings);
            //绑定播放设备
            MainViewBLL.BindReadDevice(this, settings);
        }

        /// <summary>
        /// 绑定基本信息
        /// </summary>
        private void BindReadPackage()
        {
            //更新语音
            if (LoginProxy.IsLogin)
            {
                //更新Vip包
                if (CurrentPackage == null)
                {
                    // With no cached package, UpdateVipInfo is called instead of
                    // UpdateReadVipInfo. With a cached package, the read panel is built straight
                    // from CurrentPackage.
                    UpdateVipInfo();
                }
                else
                    UpdateReadVipInfo();

                // Runs on the logged-in path after either package branch, never on the logged-out
                // path.
                KeepUserAlive();
            }
            else
            {
                // Logged out: the mask replaces the package panel. The voice handler's keys,
                // expiry and package type are not touched here, so any values from an earlier
                // logged-in call remain.
                this.Refresh(delegate
                {
                    LoginMaskGrid.Visibility = Visibility.Visible;
                    ReadPackageInfoPanel.Visibility = Visibility.Collapsed;
                });
            }

        }

        /// <summary>
        /// 更新阅读套餐信息
        /// </summary>
        private void UpdateReadVipInfo()
        {
            // Runs before the null check, so the mask is hidden and the package panel shown even
            // when no package exists. The empty-package panel below then fills that space.
            this.Refresh(delegate
            {
                LoginMaskGrid.Visibility = Visibility.Collapsed;
                ReadPackageInfoPanel.Visibility = Visibility.Visible;
            });

            // No package: the empty panel is shown and the handler is reset before returning, so
            // no key lookup is made without a package.
            if (CurrentPackage == null)
            {
                this.Refresh(delegate
                {
                    ReadPackageTypePanel.Visibility = Visibility.Collapsed;
                    ReadPackageExpirePanel.Visibility = Visibility.Collapsed;
                    ReadPackageTipPanel.Visibility = Visibility.Collapsed;
                    ReadPackageEmptyPanel.Visibility = Visibility.Visible;
                    // The last argument is the package level. Here it is 0, in the same slot that
                    // receives CurrentPackage.PackageType in the branch below.
                    MainViewBLL.RefreshSpeakerComboBox("Baidu", settings.FindReadSpeaker(), ReadSpeakerComboBox, 0);
                });
                voiceDanmuListHandler.SetBaiduApiKey("");
                voiceDanmuListHandler.SetBaiduSecretKey("");
                // Expiry is set to the moment of this call, and package type 0 is passed as the
                // playback level.
                voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
                voiceDanmuListHandler.SetPackageType(0);//Vip包播放权限
                return;
            }

            // A package exists: the type, expiry and tip panels take the place of the empty panel.
            this.Refresh(delegate
            {
                ReadPackageTypePanel.Visibility = Visibility.Visible;
                ReadPackageExpirePanel.Visibility = Visibility.Visible;
                ReadPackageTipPanel.Visibility = Visibility.Visible;
                ReadPackageEmptyPanel.Visibility = Visibility.Collapsed;

                // Example: PackageType 2 shows "高级版"; 1, 0 or any other value shows "基础版".
                ReadPackageTypeTextBlock.Text = CurrentPackage.PackageType == 2 ? "高级版" : "基础版";
                // Formatted as four-digit year, month and day with Chinese unit characters,
                // followed by 24-hour time, for example 2 digits each for hour, minute and second.
                ReadPackageExpireTextBlock.Text = CurrentPackage.ExpiredDate.ToString("yyyy年MM月dd日 HH:mm:ss");
                // Passes the real package type so the speaker list can differ between package
                // levels.
                MainViewBLL.RefreshSpeakerComboBox("Baidu", settings.FindReadSpeaker(), ReadSpeakerComboBox, CurrentPackage.PackageType);
            });

            // An expiry one hour in the past gives -3600 seconds, so the method returns once the
            // panels are updated. The handler's keys, expiry and type keep whatever earlier calls
            // set. An expiry equal to now gives 0, which is not below 0, so the keys are still
            // fetched.
            if ((CurrentPackage.ExpiredDate - DateTime.Now).TotalSeconds < 0)
            {
                return;
            }

            // Keys are requested for the logged-in user's id. The result is read below by the
            // string keys "api" and "secret".
            var readTTSKeys = authorityService.GetReadTTSInfo(LoginProxy.LoginUserInfo.UserId);

            // A null result gets the same handler reset as the no-package case, with type 0 and
            // expiry set to now. LoginInvalidTip is then called before returning.
            if (readTTSKeys == null)
            {
                voiceDanmuListHandler.SetBaiduApiKey("");
                voiceDanmuListHandler.SetBaiduSecretKey("");
                voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
                voiceDanmuListHandler.SetPackageType(0);//Vip包播放权限
                LoginInvalidTip();
                return;
            }

            // Each key is applied only if present. A result holding only "api" updates the API key
            // and leaves the previously set secret in place. An empty dictionary changes neither
            // key.
            if (readTTSKeys.ContainsKey("api"))
            {
                voiceDanmuListHandler.SetBaiduApiKey(readTTSKeys["api"]);
            }
            if (readTTSKeys.ContainsKey("secret"))
            {
                voiceDanmuListHandler.SetBaiduSecretKey(readTTSKeys["secret"]);
            }
            // Expiry and package type come from CurrentPackage and are applied even when neither
            // key was found in the result.
            voiceDanmuListHandler.SetKeyEcpireDate(CurrentPackage.ExpiredDate);
            voiceDanmuListHandler.SetPackageType(CurrentPackage.PackageType);//Vip包播放权限
        }

        /// <summary>
        /// 读弹幕
        /// </summary>
        private void BindReadDanmu()
        {
            //自己
            MainViewBLL.BindReadDanmuAnchor(this, settings);
            //观众
            MainViewBLL.BindReadDanmuAudience(this, settings);
            //缓存
            MainViewBLL.BindReadDanmuCache(this, settings);
            //冷却
            MainViewBLL.BindReadDanmuCd(this, settings);
            //标识
            MainViewBLL.BindReadDanmuFlag(this, settings);
            //格式
            MainViewBLL.BindReadDanmuFormat(this, settings);
            //等级
            MainViewBLL.BindReadDanmuLevel(this, settings, clientProxy);
            //字数上限
            MainViewBLL.BindReadDanmuLimitMax(this, settings);
            //字数下限
            MainViewBLL.BindReadDanmuLimitMin(this, settings);
            //最低等级
            MainViewBLL.BindReadDanmuMinLevel(this, settings);
            //接受角色
            MainViewBLL.BindReadDanmuRole(this, settings);
            //视角管理员
            MainViewBLL.BindReadDanmuRoomManager(this, settings);
            //屏蔽类型
            MainViewBLL.BindReadDanmuShield(this, settings);
            //屏蔽词库
            MainViewBLL.BindReadDanmuShieldWords(this, settings);
            //超级管理员
            MainViewBLL.BindReadDanmuSuperManager(this, settings);
            //视角Vip
            MainViewBLL.BindReadDanmuVip(this, settings);
        }
        
        /// <summary>
        /// 读礼物
        /// </summary>
        private void BindReadGift()
        {
            //自己
            MainViewBLL.BindReadGiftAnchor(this, settings);
            //观众
            MainViewBLL.BindReadGiftAudience(this, settings);
            //缓存
            MainViewBLL.BindReadGiftCache(this, settings);
            //冷却
            MainViewBLL.BindReadGiftCd(this, settings);
            //标识
            MainViewBLL.BindReadGiftFlag(this, settings);
            //格式
            MainViewBLL.BindReadGiftFormat(this, settings);
            //等级
            MainViewBLL.BindReadGiftLevel(this, settings, clientProxy);
            //最低等级
            MainViewBLL.BindReadGiftMinLevel(this, settings);
            //接受角色
            MainViewBLL.BindReadGiftRole(this, settings);
            //视角管理员
            MainViewBLL.BindReadGiftRoomManager(this, settings);
            //屏蔽类型
            MainViewBLL.BindReadGiftShield(this, settings);
            //屏蔽词库
            MainViewBLL.BindReadGiftShieldWords(this, settings);
            //超级管理员
            MainViewBLL.BindReadGiftSuperManager(this, settings);
            //视角Vip
            MainViewBLL.BindReadGiftVip(this, settings);
            //免费
            MainViewBLL.BindReadGiftFree(this, settings);
            //付费
            MainViewBLL.BindReadGiftPay(this, settings);
            //价格
            MainViewBLL.BindReadGiftValue(this, settings);
            //合并
            MainViewBLL.BindReadGiftMerge(this, settings);
            //合并秒数
            MainViewBLL.BindReadGiftMergeSeconds(this, settings);
        }
        
        /// <summary>
        /// 读进场
        /// </summary>
        private void BindReadJoin()
        {
            //自己
            MainViewBLL.BindReadJoinAnchor(this, settings);
            //观众
            MainViewBLL.BindReadJoinAudience(this, settings);
            //缓存
            MainViewBLL.BindReadJoinCache(this, settings);
            //冷却
            MainViewBLL.BindReadJoinCd(this, settings);
            //标识
            MainViewBLL.BindReadJoinFlag(this, settings);
            //格式
            MainViewBLL.BindReadJoinFormat(this, settings);
            //等级
            MainViewBLL.BindReadJoinLevel(this, settings, clientProxy);
            //最低等级
            MainViewBLL.BindReadJoinMinLevel(this, settings);
            //接受角色
            MainViewBLL.BindReadJoinRole(this, settings);
            //视角管理员
            MainViewBLL.BindReadJoinRoomManager(this, settings);
            //屏蔽类型
            MainViewBLL.BindReadJoinShield(this, settings);
            //屏蔽词库
            MainViewBLL.BindReadJoinShieldWords(this, settings);
            //超级管理员
            MainViewBLL.BindReadJoinSuperManager(this, settings);
            //视角Vip
            MainViewBLL.BindReadJoinVip(this, settings);
        }
        
        /// <summary>
        /// 读关注
        /// </summary>
        private void BindReadFollow()
        {
            //自己
            MainViewBLL.BindReadFollowAnchor(this, settings);
            //观众
            MainViewBLL.BindReadFollowAudience(this, settings);
            //缓存
            MainViewBLL.BindReadFollowCache(this, settings);
            //冷却
            MainViewBLL.BindReadFollowCd(this, settings);
            //标识
            MainViewBLL.BindReadFollowFlag(this, settings);
            //格式
            MainViewBLL.BindReadFollowFormat(this, settings);
            //等级
            MainViewBLL.BindReadFollowLevel(this, settings, clientProxy);
            //字数上限
            MainViewBLL.BindReadFollowLimitMax(this, settings);
            //字数下限
            MainViewBLL.BindReadFollowLimitMin(this, settings);
            //最低等级
            MainViewBLL.BindReadFollowMinLevel(this, settings);
            //接受角色
            MainViewBLL.BindReadFollowRole(this, settings);
            //视角管理员
            MainViewBLL.BindReadFollowRoomManager(this, settings);
            //屏蔽类型
            MainViewBLL.BindReadFollowShield(this, settings);
            //屏蔽词库
            MainViewBLL.BindReadFollowShieldWords(this, settings);
            //超级管理员
            MainViewBLL.BindReadFollowSuperManager(this, settings);
            //视角Vip
            MainViewBLL.BindReadFollowVip(this, settings);
            //感谢
            MainViewBLL.BindReadFollowThanks(this, settings);
        }

        /// <summary>
        /// 读公告
        /// </summary>
        private void BindReadNotice()
        {
            //缓存
            MainViewBLL.BindReadNoticeCache(this, settings);
            //冷却
            MainViewBLL.BindReadNoticeCd(this, settings);
            //标识
            MainViewBLL.BindReadNoticeFlag(this, settings);
            //格式
            MainViewBLL.BindReadNoticeFormat(this, settings);
            //字数上限
            MainViewBLL.BindReadNoticeLimitMax(this, settings);
            //字数下限
            MainViewBLL.BindReadNoticeLimitMin(this, settings);
        }

        #region 讲话绑定
        //初始化讲话记录handler
        private void InitSpeakRecordHandler()
        {
            // If OtherProxy or SpeakInfo is null at call time, no record callbacks are stored.
            // SpeakInfo cannot update the record list until this method runs again with both
            // present.
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
                return;

            // Five record callbacks are stored as named delegates: current page, "no records"
            // panel, total page, jump page and adding a record element.
            OtherProxy.SpeakInfo.refreshRecordCurrentPageHandler = new RefreshPageHandler(RefreshRecordCurrentPage);
            OtherProxy.SpeakInfo.refreshRecordNoneHandler = new RefreshVisibilityHandler(RefreshRecordNoneStackPanel);
            OtherProxy.SpeakInfo.refreshRecordTotalPageHandler = new RefreshPageHandler(RefreshRecordTotalPage);
            OtherProxy.SpeakInfo.refreshRecordJumpPageHandler = new RefreshPageHandler(RefreshRecordJumpPage);
            OtherProxy.SpeakInfo.addRecordViewHandler = new AddViewElementHandler(AddRecordView);
        }

        //刷新讲话记录
        private void RefreshRecordCurrentPage(int currentPage)
        {
            // The page number is written as plain decimal text, for example 3 becomes "3".
            SpeakRecordCurrentPageTextBlock.Text = Convert.ToString(currentPage);
        }

        private void RefreshRecordTotalPage(int totalPage)
        {
            // The total page count goes to its own text block, separate from the current page.
            SpeakRecordTotalPageTextBlock.Text = Convert.ToString(totalPage);
        }

        private void RefreshRecordJumpPage(int jumpPage)
        {
            SpeakRecordCurrentPageTextBlock.Text = Convert.ToString(jumpPage);
        }

        /// <summary>
        /// true shows the "no records" panel. false collapses it, so it takes no layout space.
        /// </summary>
        private void RefreshRecordNoneStackPanel(bool isVisible)
        {
            SpeakRecordNoneStackPanel.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Null senders and objects that are not SpeakRecordElementViewModel are ignored silently.
        /// </summary>
        private void AddRecordView(object sender)
        {
            if (sender == null)
                return;

            SpeakRecordElementViewModel viewModel = sender as SpeakRecordElementViewModel;

            if (viewModel == null)
                return;

            // Elements are appended, so on-screen order follows call order. This method never
            // removes children.
            SpeakRecordStackPanel.Children.Add(viewModel);
        }

        //初始化讲话内容handler
        private void InitSpeakContentHandler()
        {
            // The same guard as the record setup: with OtherProxy or SpeakInfo null, no content,
            // hotkey, timed or keyboard callback is registered.
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
                return;

            // Covers content paging, a getter that reads the page back, enable/disable styling for
            // six paging controls, hotkey registration, and the timed and keyboard speak input
            // areas.
            OtherProxy.SpeakInfo.addContentViewHandler = new AddViewElementHandler(AddContentViewHandler);
            OtherProxy.SpeakInfo.refreshContentCurrentPageHandler = new RefreshPageHandler(RefreshContentCurrentPageHandler);
            OtherProxy.SpeakInfo.refreshContentTotalPageHandler = new RefreshPageHandler(RefreshContentTotalPageHandler);
            OtherProxy.SpeakInfo.refreshContentNoneHandler = new RefreshVisibilityHandler(RefreshContentNoneHandler);
            OtherProxy.SpeakInfo.refreshContentJumpPageHandler = new RefreshPageHandler(RefreshContentJumpPageHandler);
            OtherProxy.SpeakInfo.getContentCurrentPageHandler = new GetCurrentPageHandler(GetContentCurrentPageHandler);
            OtherProxy.SpeakInfo.changeContentFirstPageStyleHandler = new ChangePageControlsStyleHandler(ChangeContentFirstPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentPreviousPageStyleHandler = new ChangePageControlsStyleHandler(ChangeContentPreviousPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentNextPageStyleHandler = new ChangePageControlsStyleHandler(ChangeContentNextPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentJumpPageStyleHandler = new ChangePageControlsStyleHandler(ChangeContentJumpPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentJumpTextStyleHandler = new ChangePageControlsStyleHandler(ChangeContentJumpTextStyleHandler);
            OtherProxy.SpeakInfo.changeContentLastPageStyleHandler = new ChangePageControlsStyleHandler(ChangeContentLastPageStyleHandler);
            OtherProxy.SpeakInfo.registerHotkeyHandler = new RegisterHotkeyHandler(RegisterHotkeyHandler);
            OtherProxy.SpeakInfo.changeAddTimeButtonStyleHandler = new ChangeSpeakButtonStyle(ChangeAddTimeButtonStyleHandler);
            OtherProxy.SpeakInfo.clearAddTimeHandler = new ClearSpeakTextBox(ClearAddTimeHandler);
            OtherProxy.SpeakInfo.clearAddSecondHandler = new ClearSpeakTextBox(ClearAddSecondHandler);
            OtherProxy.SpeakInfo.refreshTimeBorderVisibilityHandler = new RefreshVisibilityHandler(RefreshTimeBorderVisibilityHandler);
            OtherProxy.SpeakInfo.refreshAddTimeTextBoxHandler = new RefreshSpeakTextBox(RefreshAddTimeTextBoxHandler);
            OtherProxy.SpeakInfo.changeAddKeyboardButtonStyleHandler = new ChangeSpeakButtonStyle(ChangeAddKeyboardButtonStyleHandler);
            OtherProxy.SpeakInfo.clearAddKeyboardContentHandler = new ClearSpeakTextBox(ClearAddKeyboardContentHandler);
            OtherProxy.SpeakInfo.clearAddKeyboardHandler = new ClearSpeakTextBox(ClearAddKeyboardHandler);
            OtherProxy.SpeakInfo.refreshKeyboardBorderHandler = new RefreshVisibilityHandler(RefreshKeyboardBorderHandler);
        }

        /// <summary>
        /// A null sender also yields null from the "as" cast, so one check covers both null and
        /// wrong-type senders.
        /// </summary>
        private void AddContentViewHandler(object sender)
        {
            SpeakContentElementViewModel viewModel = sender as SpeakContentElementViewModel;

            if (viewModel == null)
                return;

            SpeakContentStackPanel.Children.Add(viewModel);
        }

        //刷新讲话内容
        private void RefreshContentCurrentPageHandler(int currentPage)
        {
            // This text block is also the source that GetContentCurrentPageHandler parses back.
            SpeakContentCurrentPageTextBlock.Text = Convert.ToString(currentPage);
        }

        private void RefreshContentTotalPageHandler(int totalPage)
        {
            SpeakContentTotalPageTextBlock.Text = Convert.ToString(totalPage);
        }

        private void RefreshContentNoneHandler(bool isVisibility)
        {
            SpeakContentNoneStackPanel.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }

        private void RefreshContentJumpPageHandler(int jumpPage)
        {
            // For content, the jump value goes into the jump text box, not the current-page text
            // block.
            SpeakContentJumpPageTextBox.Text = Convert.ToString(jumpPage);
        }

        /// <summary>
        /// Reads back the page written by RefreshContentCurrentPageHandler. For example, " 3 "
        /// trims to "3" and gives 3. Empty or non-numeric text makes TryParse fail and sets
        /// currentPage to 0, so 0 is returned.
        /// </summary>
        private int GetContentCurrentPageHandler()
        {
            int currentPage = 0;
            Int32.TryParse(SpeakContentCurrentPageTextBlock.Text.Trim(), out currentPage);
            return currentPage;
        }

        /// <summary>
        /// Enabled gives ButtonStyle_white, IsEnabled true and dark text. Disabled gives
        /// ButtonStyle_white_noclick, IsEnabled false and gray text. The previous, next, jump and
        /// last handlers repeat this pattern for their own buttons.
        /// </summary>
        private void ChangeContentFirstPageStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            // FindResource searches up from the button to application resources and throws if the
            // key is not found. The "as Style" cast yields null if the resource is not a Style.
            SpeakContentFirstPageButton.Style = isEnable ? (SpeakContentFirstPageButton.FindResource("ButtonStyle_white") as Style) : (SpeakContentFirstPageButton.FindResource("ButtonStyle_white_noclick") as Style);

            // Foreground is set after Style as a local value, and WPF local values take precedence
            // over the style's setters. The colour chosen here therefore wins over the style.
            if (isEnable)
            {
                SpeakContentFirstPageButton.IsEnabled = true;
                SpeakContentFirstPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentFirstPageButton.IsEnabled = false;
                SpeakContentFirstPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        /// <summary>
        /// The same enable/disable pattern as the first-page handler, applied to the previous-page
        /// button.
        /// </summary>
        private void ChangeContentPreviousPageStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            SpeakContentPreviousPageButton.Style = isEnable ? (SpeakContentPreviousPageButton.FindResource("ButtonStyle_white") as Style) : (SpeakContentPreviousPageButton.FindResource("ButtonStyle_white_noclick") as Style);

            if (isEnable)
            {
                SpeakContentPreviousPageButton.IsEnabled = true;
                SpeakContentPreviousPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentPreviousPageButton.IsEnabled = false;
                SpeakContentPreviousPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        /// <summary>
        /// The same enable/disable pattern, applied to the next-page button.
        /// </summary>
        private void ChangeContentNextPageStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            SpeakContentNextPageButton.Style = isEnable ? (SpeakContentNextPageButton.FindResource("ButtonStyle_white") as Style) : (SpeakContentNextPageButton.FindResource("ButtonStyle_white_noclick") as Style);

            if (isEnable)
            {
                SpeakContentNextPageButton.IsEnabled = true;
                SpeakContentNextPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentNextPageButton.IsEnabled = false;
                SpeakContentNextPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        /// <summary>
        /// The same enable/disable pattern, applied to the jump-page button.
        /// </summary>
        private void ChangeContentJumpPageStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            SpeakContentJumpPageButton.Style = isEnable ? (SpeakContentJumpPageButton.FindResource("ButtonStyle_white") as Style) : (SpeakContentJumpPageButton.FindResource("ButtonStyle_white_noclick") as Style);

            if (isEnable)
            {
                SpeakContentJumpPageButton.IsEnabled = true;
                SpeakContentJumpPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentJumpPageButton.IsEnabled = false;
                SpeakContentJumpPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        /// <summary>
        /// The jump text box gets only IsEnabled and the foreground colour; its Style is left
        /// unchanged in both states.
        /// </summary>
        private void ChangeContentJumpTextStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            if (isEnable)
            {
                SpeakContentJumpPageTextBox.IsEnabled = true;
                SpeakContentJumpPageTextBox.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentJumpPageTextBox.IsEnabled = false;
                SpeakContentJumpPageTextBox.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        /// <summary>
        /// The same enable/disable pattern, applied to the last-page button.
        /// </summary>
        private void ChangeContentLastPageStyleHandler(bool isEnable)
        {
            //灰底灰字
            System.Windows.Media.Color colorGray = ColorUtils.Convert("#FFB2B2B2");
            //白底黑字
            System.Windows.Media.Color colorBlack = ColorUtils.Convert("#FF606264");

            SpeakContentLastPageButton.Style = isEnable ? (SpeakContentLastPageButton.FindResource("ButtonStyle_white") as Style) : (SpeakContentLastPageButton.FindResource("ButtonStyle_white_noclick") as Style);

            if (isEnable)
            {
                SpeakContentLastPageButton.IsEnabled = true;
                SpeakContentLastPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorBlack);
            }
            else
            {
                SpeakContentLastPageButton.IsEnabled = false;
                SpeakContentLastPageButton.Foreground = new System.Windows.Media.SolidColorBrush(colorGray);
            }
        }

        //注册热键
        private void RegisterHotkeyHandler(List<int[]> keyList)
        {
            // A null key list, a missing handler or a missing client means nothing is registered
            // and no error is raised.
            if (keyList == null || hotkeyEventHandler == null || hotkeyEventHandler.client == null)
                return;

            // The whole list is passed in one call; each int[] entry is handed over as given.
            hotkeyEventHandler.client.RegisteredHotkeys(keyList);
        }

        //定时讲话button样式
        private void ChangeAddTimeButtonStyleHandler(bool isEnable)
        {
            //按钮按下样式
            SpeakAddTimeButton.Style = isEnable ? (SpeakAddTimeButton.FindResource("RadiusButtonStyle_blue") as Style) : (SpeakAddTimeButton.FindResource("RadiusButtonStyle_blue_stay") as Style);
        }

        /// <summary>
        /// Empties the content box of the timed speak form.
        /// </summary>
        private void ClearAddTimeHandler()
        {
            SpeakAddTimeContentTextBox.Clear();
        }

        /// <summary>
        /// Empties the seconds box of the timed speak form.
        /// </summary>
        private void ClearAddSecondHandler()
        {
            SpeakAddSecondTextBox.Clear();
        }

        /// <summary>
        /// true shows the timed speak border; false collapses it.
        /// </summary>
        private void RefreshTimeBorderVisibilityHandler(bool isVisibility)
        {
            SpeakTimeBorder.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }

        private void RefreshAddTimeTextBoxHandler(DateTime dateTime)
        {
            SpeakAddTimeTextBox.DateTime = DateTime.Now;
        }

        //键盘讲话button样式
        private void ChangeAddKeyboardButtonStyleHandler(bool isEnable)
        {
            //按钮按下样式
            SpeakAddKeyboardButton.Style = isEnable ? (SpeakAddKeyboardButton.FindResource("RadiusButtonStyle_blue") as Style) : (SpeakAddKeyboardButton.FindResource("RadiusButtonStyle_blue_stay") as Style);
        }

        /// <summary>
        /// Empties the content box of the keyboard speak form.
        /// </summary>
        private void ClearAddKeyboardContentHandler()
        {
            SpeakAddKeyboardContentTextBox.Clear();
        }

        /// <summary>
        /// Empties the key box of the keyboard speak form, separate from its content box.
        /// </summary>
        private void ClearAddKeyboardHandler()
        {
            SpeakAddKeyboardTextBox.Clear();
        }

        /// <summary>
        /// true shows the keyboard speak border; false collapses it.
        /// </summary>
        private void RefreshKeyboardBorderHandler(bool isVisibility)
        {
            SpeakKeyboardBorder.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// 初始化所有名单列表
        /// </summary>
        /// <param name="loginProxy"></param>
        private void InitList(LoginProxy loginProxy)
        {
            //黑名单
            MainViewBLL.InitBlacklist(this, settings, room);
            //Vip名单
            MainViewBLL.InitViplist(this, settings, room, loginProxy);
            //大R名单
            MainViewBLL.InitTycoonList(this, LoginProxy);
        }
    }
}
