/*
 * Drives the reading and ticket-settlement parts of the main window. Setup methods read
 * platformConf, LoginProxy, CurrentPackage and settings. They show or hide panels inside
 * this.Refresh delegates and hand each reading category's controls to the MainViewBLL binders.
 * UpdateReadVipInfo copies the package's key, secret, expiry and type into voiceDanmuListHandler,
 * which the reading pipeline consumes. The two Init*Handler methods install window methods as
 * callbacks on OtherProxy.SpeakInfo, which then drives paging labels, empty-state panels, button
 * styles, hotkey registration and input clearing. Those callbacks set controls directly rather
 * than through this.Refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DanmuPro
{
    public partial class MainWindow : Window
    {
        #region 结算管理

        /// <summary>
        /// 绑定饭票结算菜单按钮
        /// </summary>
        private void IniSpeakMenuButton()
        {
            // With no platform configuration or no speak section, nothing is changed, so the two
            // menu buttons and three scroll viewers keep whatever visibility they already had.
            if (platformConf == null || platformConf.SpeakConf == null)
            {
                return;
            }

            // Both flags are read before the delegate is built, so the closure captures plain
            // booleans instead of reading platformConf again when Refresh runs it.
            bool isSpeakFollowExsit = platformConf.SpeakConf.IsFollowExsit;
            bool isSpeakJoinExsit = platformConf.SpeakConf.IsJoinExsit;

            this.Refresh(delegate()
            {
                // Menu buttons are Collapsed rather than Hidden, so a missing follow or join
                // option takes up no space in the menu.
                SpeakFollowMenuButton.Visibility = isSpeakFollowExsit ? Visibility.Visible : Visibility.Collapsed;
                SpeakJoinMenuButton.Visibility = isSpeakJoinExsit ? Visibility.Visible : Visibility.Collapsed;

                // Gift is always the tab shown first. Follow and join are set to Hidden, which
                // keeps their layout space reserved while they are invisible.
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Hidden;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Hidden;
            });
        }

        #endregion

        #region 朗读管理

        /// <summary>
        /// 绑定朗读概述
        /// </summary>
        private void BindReadSummary()
        {
            // The package and login state is bound before the other reading binders, which each
            // read their own values from the shared settings object.
            BindReadPackage();
            DanmuPro.ViewBLL.MainViewBLL.BindReadTTSServer(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadVolume(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadSpeed(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadTone(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadAudio(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDevice(this, settings);
        }

        /// <summary>
        /// 绑定朗读VIP信息
        /// </summary>
        private void BindReadPackage()
        {
            // Logged in with no cached package, UpdateVipInfo runs. With a cached package,
            // UpdateReadVipInfo pushes it to the UI and the voice handler. KeepUserAlive runs in
            // both logged-in cases.
            if (LoginProxy.IsLogin)
            {
                if (CurrentPackage == null)
                {
                    UpdateVipInfo();
                }
                else
                {
                    UpdateReadVipInfo();
                }
                KeepUserAlive();
            }
            else
            {
                // When logged out, only the mask and the package panel change. The voice handler's
                // key, secret, expiry and type are left as they were on this path.
                this.Refresh(delegate()
                {
                    LoginMaskGrid.Visibility = Visibility.Visible;
                    ReadPackageInfoPanel.Visibility = Visibility.Collapsed;
                });
            }
        }
        /// <summary>
        /// Mirrors CurrentPackage into both the read-package panels and voiceDanmuListHandler. A
        /// null package resets the handler to empty strings, the current time and type 0. A live
        /// package is shown and then checked for expiry. Only unexpired packages trigger the server
        /// lookup that supplies the key and secret.
        /// </summary>
        private void UpdateReadVipInfo()
        {
            // This runs before the null check, so the login mask is hidden and the info panel
            // shown in both branches.
            this.Refresh(delegate()
            {
                LoginMaskGrid.Visibility = Visibility.Collapsed;
                ReadPackageInfoPanel.Visibility = Visibility.Visible;
            });

            // A null package means a logged-in user without a read package. Only the empty panel
            // is shown, and the type, expiry and tip panels are collapsed.
            if (CurrentPackage == null)
            {
                this.Refresh(delegate()
                {
                    ReadPackageTypePanel.Visibility = Visibility.Collapsed;
                    ReadPackageExpirePanel.Visibility = Visibility.Collapsed;
                    ReadPackageTipPanel.Visibility = Visibility.Collapsed;
                    ReadPackageEmptyPanel.Visibility = Visibility.Visible;
                    // The final argument is the package type, passed as 0 here to match the
                    // SetPackageType(0) call below.
                    DanmuPro.ViewBLL.MainViewBLL.RefreshSpeakerComboBox("Baidu", settings.FindReadSpeaker(), ReadSpeakerComboBox, 0);
                });
                // Clearing the key and secret and setting the expiry to the current time leaves
                // the handler with no credential and a date that is already due.
                voiceDanmuListHandler.SetBaiduApiKey("");
                voiceDanmuListHandler.SetBaiduSecretKey("");
                voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
                voiceDanmuListHandler.SetPackageType(0);
            }
            else
            {
                this.Refresh(delegate()
                {
                    ReadPackageTypePanel.Visibility = Visibility.Visible;
                    ReadPackageExpirePanel.Visibility = Visibility.Visible;
                    ReadPackageTipPanel.Visibility = Visibility.Visible;
                    ReadPackageEmptyPanel.Visibility = Visibility.Collapsed;
                    // Only PackageType 2 shows 高级版. Every other value, including 0 or 1, shows
                    // 基础版.
                    ReadPackageTypeTextBlock.Text = (CurrentPackage.PackageType == 2 ? "高级版" : "基础版");
                    // The format prints a four-digit year, two-digit month and day with Chinese
                    // unit characters, then 24-hour time with seconds.
                    ReadPackageExpireTextBlock.Text = CurrentPackage.ExpiredDate.ToString("yyyy年MM月dd日 HH:mm:ss");
                    // The speaker list is rebuilt with the package's real type, so the offered
                    // speakers follow the package level rather than the 0 used in the empty
                    // branch.
                    DanmuPro.ViewBLL.MainViewBLL.RefreshSpeakerComboBox("Baidu", settings.FindReadSpeaker(), ReadSpeakerComboBox, CurrentPackage.PackageType);
                    // The tip panel is shown only when the selected speaker's display text
                    // contains 试听. It is decided right after the combo box is refreshed, inside
                    // the same delegate.
                    if (ReadSpeakerComboBox.SelectedItem.ToString().Contains("试听"))
                    {
                        SpeakerTipPanel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        SpeakerTipPanel.Visibility = Visibility.Collapsed;
                    }
                });

                // Example: an expiry ten seconds in the past gives a TotalSeconds of -10, so the
                // method returns. The panels above stay updated, but voiceDanmuListHandler keeps
                // whatever key and type it held before. An expiry exactly now gives 0, which is
                // not below zero, so the lookup still runs.
                if ((CurrentPackage.ExpiredDate - DateTime.Now).TotalSeconds < 0)
                {
                    // 饭票已过期时不去服务器获取VIP信息
                    return;
                }

                // The lookup runs directly in this method, outside any Refresh delegate, and is
                // keyed by the logged-in user's id.
                Dictionary<string, string> dict = authorityService.GetReadTTSInfo(LoginProxy.LoginUserInfo.UserId);
                // A null result clears the handler the same way as a missing package, logs the
                // event, and calls LoginInvalidTip with "401".
                if (dict == null)
                {
                    voiceDanmuListHandler.SetBaiduApiKey("");
                    voiceDanmuListHandler.SetBaiduSecretKey("");
                    voiceDanmuListHandler.SetKeyEcpireDate(DateTime.Now);
                    voiceDanmuListHandler.SetPackageType(0);
                    // 服务器未返回朗读VIP信息
                    Log.Logger.Instance().LogDialogInfo("服务器未返回朗读VIP信息，客户端账号退出登录", "MainWindow", "UpdateReadVipInfo");
                    LoginInvalidTip("401");
                }
                else
                {
                    // Each key is copied only if present. A reply missing "api" or "secret" leaves
                    // the handler's earlier value in place, unlike the null-reply branch, which
                    // clears both.
                    if (dict.ContainsKey("api"))
                    {
                        voiceDanmuListHandler.SetBaiduApiKey(dict["api"]);
                    }
                    if (dict.ContainsKey("secret"))
                    {
                        voiceDanmuListHandler.SetBaiduSecretKey(dict["secret"]);
                    }
                    // Expiry and package type come from the cached CurrentPackage, not from the
                    // server reply.
                    voiceDanmuListHandler.SetKeyEcpireDate(CurrentPackage.ExpiredDate);
                    voiceDanmuListHandler.SetPackageType(CurrentPackage.PackageType);
                }
            }
        }

        /// <summary>
        /// 绑定朗读弹幕
        /// </summary>
        private void BindReadDanmu()
        {
            // Each binder reads its own part of settings and fills the matching danmu-reading
            // control. Only the level binder also needs clientProxy.
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuAnchor(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuAudience(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuCache(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuCd(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuFlag(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuFormat(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuLevel(this, settings, clientProxy);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuLimitMax(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuLimitMin(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuMinLevel(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuRole(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuRoomManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuShield(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuShieldWords(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuSuperManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadDanmuVip(this, settings);
        }

        /// <summary>
        /// 绑定朗读礼物
        /// </summary>
        private void BindReadGift()
        {
            // The gift binders follow the same pattern as the danmu set, plus gift-only options
            // for free gifts, paid gifts, value, merge and merge seconds.
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftAnchor(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftAudience(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftCache(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftCd(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftFlag(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftFormat(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftLevel(this, settings, clientProxy);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftMinLevel(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftRole(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftRoomManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftShield(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftShieldWords(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftSuperManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftVip(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftFree(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftPay(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftValue(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftMerge(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadGiftMergeSeconds(this, settings);
        }

        /// <summary>
        /// 绑定朗读进房
        /// </summary>
        private void BindReadJoin()
        {
            // The room-join binders have no limit-min or limit-max binder, unlike the danmu and
            // follow sets.
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinAnchor(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinAudience(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinCache(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinCd(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinFlag(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinFormat(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinLevel(this, settings, clientProxy);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinMinLevel(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinRole(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinRoomManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinShield(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinShieldWords(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinSuperManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadJoinVip(this, settings);
        }

        /// <summary>
        /// 绑定朗读关注
        /// </summary>
        private void BindReadFollow()
        {
            // The follow binders match the danmu set, adding a thanks binder for follow events.
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowAnchor(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowAudience(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowCache(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowCd(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowFlag(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowFormat(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowLevel(this, settings, clientProxy);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowLimitMax(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowLimitMin(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowMinLevel(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowRole(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowRoomManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowShield(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowShieldWords(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowSuperManager(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowVip(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadFollowThanks(this, settings);
        }

        /// <summary>
        /// 绑定朗读公告
        /// </summary>
        private void BindReadNotice()
        {
            // The notice set binds only cache, cooldown, flag, format and length limits, with no
            // role, level or shield options.
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeCache(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeCd(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeFlag(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeFormat(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeLimitMax(this, settings);
            DanmuPro.ViewBLL.MainViewBLL.BindReadNoticeLimitMin(this, settings);
        }
        #endregion

        #region 饭票结算管理

        /// <summary>
        /// 初始化饭票记录相关回调
        /// </summary>
        private void InitSpeakRecordHandler()
        {
            // Without the proxy or its SpeakInfo, no record callbacks are installed, and SpeakInfo
            // has nothing of this window's to call.
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            // Each field is set with plain assignment, so calling this again replaces the earlier
            // delegates rather than adding to them.
            OtherProxy.SpeakInfo.refreshRecordCurrentPageHandler = new OtherModule.RefreshPageHandler(RefreshRecordCurrentPage);
            OtherProxy.SpeakInfo.refreshRecordNoneHandler = new OtherModule.RefreshVisibilityHandler(RefreshRecordNoneStackPanel);
            OtherProxy.SpeakInfo.refreshRecordTotalPageHandler = new OtherModule.RefreshPageHandler(RefreshRecordTotalPage);
            OtherProxy.SpeakInfo.refreshRecordJumpPageHandler = new OtherModule.RefreshPageHandler(RefreshRecordJumpPage);
            OtherProxy.SpeakInfo.addRecordViewHandler = new OtherModule.AddViewElementHandler(AddRecordView);
        }

        /// <summary>
        /// 刷新记录中当前页回调
        /// </summary>
        /// <param name="currentPage">当前页码</param>
        private void RefreshRecordCurrentPage(int currentPage)
        {
            // The page number is written straight to the text block without Refresh, so the caller
            // decides on which thread this runs.
            SpeakRecordCurrentPageTextBlock.Text = Convert.ToString(currentPage);
        }

        /// <summary>
        /// 刷新记录总页码回调
        /// </summary>
        /// <param name="totalPage">总页码数</param>
        private void RefreshRecordTotalPage(int totalPage)
        {
            // Only the label changes. Page bounds are kept by whatever code in SpeakInfo calls
            // this.
            SpeakRecordTotalPageTextBlock.Text = Convert.ToString(totalPage);
        }

        /// <summary>
        /// 刷新记录跳转页码回调
        /// </summary>
        /// <param name="jumpPage">跳转页码</param>
        private void RefreshRecordJumpPage(int jumpPage)
        {
            // A jump updates the same current-page label used by RefreshRecordCurrentPage, so
            // after a jump the label shows the target page.
            SpeakRecordCurrentPageTextBlock.Text = Convert.ToString(jumpPage);
        }

        /// <summary>
        /// 记录界面显示
        /// </summary>
        /// <param name="isVisible">显示界面</param>
        private void RefreshRecordNoneStackPanel(bool isVisible)
        {
            // True shows the "no records" panel, and false collapses it so it takes no space.
            SpeakRecordNoneStackPanel.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 添加记录界面元素
        /// </summary>
        /// <param name="sender">记录界面元素</param>
        private void AddRecordView(object sender)
        {
            // A null sender returns before the cast.
            if (sender == null)
            {
                return;
            }
            // Anything other than a SpeakRecordElementViewModel is ignored. Accepted elements are
            // appended, so the order of calls sets the order of rows on screen.
            ViewModel.SpeakRecordElementViewModel viewModel = sender as ViewModel.SpeakRecordElementViewModel;
            if (viewModel == null)
            {
                return;
            }
            SpeakRecordStackPanel.Children.Add(viewModel);
        }

        /// <summary>
        /// 初始化饭票明细相关回调
        /// </summary>
        private void InitSpeakContentHandler()
        {
            if (OtherProxy == null || OtherProxy.SpeakInfo == null)
            {
                return;
            }

            // Besides the detail list's paging and empty-state callbacks, this also installs the
            // hotkey, add-time and add-keyboard callbacks used by the speak page. Like the record
            // setup, repeated calls overwrite the fields.
            OtherProxy.SpeakInfo.addContentViewHandler = new OtherModule.AddViewElementHandler(AddContentViewHandler);
            OtherProxy.SpeakInfo.refreshContentCurrentPageHandler = new OtherModule.RefreshPageHandler(RefreshContentCurrentPageHandler);
            OtherProxy.SpeakInfo.refreshContentTotalPageHandler = new OtherModule.RefreshPageHandler(RefreshContentTotalPageHandler);
            OtherProxy.SpeakInfo.refreshContentNoneHandler = new OtherModule.RefreshVisibilityHandler(RefreshContentNoneHandler);
            OtherProxy.SpeakInfo.refreshContentJumpPageHandler = new OtherModule.RefreshPageHandler(RefreshContentJumpPageHandler);
            OtherProxy.SpeakInfo.getContentCurrentPageHandler = new OtherModule.GetCurrentPageHandler(GetContentCurrentPageHandler);
            OtherProxy.SpeakInfo.changeContentFirstPageStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentFirstPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentPreviousPageStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentPreviousPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentNextPageStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentNextPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentJumpPageStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentJumpPageStyleHandler);
            OtherProxy.SpeakInfo.changeContentJumpTextStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentJumpTextStyleHandler);
            OtherProxy.SpeakInfo.changeContentLastPageStyleHandler = new OtherModule.ChangePageControlsStyleHandler(ChangeContentLastPageStyleHandler);
            OtherProxy.SpeakInfo.registerHotkeyHandler = new OtherModule.Speak.RegisterHotkeyHandler(RegisterHotkeyHandler);
            OtherProxy.SpeakInfo.changeAddTimeButtonStyleHandler = new OtherModule.Speak.ChangeSpeakButtonStyle(ChangeAddTimeButtonStyleHandler);
            OtherProxy.SpeakInfo.clearAddTimeHandler = new OtherModule.Speak.ClearSpeakTextBox(ClearAddTimeHandler);
            OtherProxy.SpeakInfo.clearAddSecondHandler = new OtherModule.Speak.ClearSpeakTextBox(ClearAddSecondHandler);
            OtherProxy.SpeakInfo.refreshTimeBorderVisibilityHandler = new OtherModule.RefreshVisibilityHandler(RefreshTimeBorderVisibilityHandler);
            OtherProxy.SpeakInfo.refreshAddTimeTextBoxHandler = new OtherModule.Speak.RefreshSpeakTextBox(RefreshAddTimeTextBoxHandler);
            OtherProxy.SpeakInfo.changeAddKeyboardButtonStyleHandler = new OtherModule.Speak.ChangeSpeakButtonStyle(ChangeAddKeyboardButtonStyleHandler);
            OtherProxy.SpeakInfo.clearAddKeyboardContentHandler = new OtherModule.Speak.ClearSpeakTextBox(ClearAddKeyboardContentHandler);
            OtherProxy.SpeakInfo.clearAddKeyboardHandler = new OtherModule.Speak.ClearSpeakTextBox(ClearAddKeyboardHandler);
            OtherProxy.SpeakInfo.refreshKeyboardBorderHandler = new OtherModule.RefreshVisibilityHandler(RefreshKeyboardBorderHandler);
        }

        /// <summary>
        /// 明细界面元素添加回调
        /// </summary>
        /// <param name="sender">明细界面元素</param>
        private void AddContentViewHandler(object sender)
        {
            // The as cast also covers a null sender, which yields null and returns, so no separate
            // null check is needed.
            ViewModel.SpeakContentElementViewModel viewModel = sender as ViewModel.SpeakContentElementViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Elements are appended in call order. Nothing here removes earlier rows, so clearing
            // between pages is left to whoever drives the callbacks.
            SpeakContentStackPanel.Children.Add(viewModel);
        }

        /// <summary>
        /// 刷新明细中当前页回调
        /// </summary>
        /// <param name="currentPage">当前页码</param>
        private void RefreshContentCurrentPageHandler(int currentPage)
        {
            // This is the label that GetContentCurrentPageHandler parses back, so the two must
            // keep using the same control.
            SpeakContentCurrentPageTextBlock.Text = Convert.ToString(currentPage);
        }

        /// <summary>
        /// 刷新明细总页码回调
        /// </summary>
        /// <param name="totalPage">总页码数</param>
        private void RefreshContentTotalPageHandler(int totalPage)
        {
            SpeakContentTotalPageTextBlock.Text = Convert.ToString(totalPage);
        }

        /// <summary>
        /// 明细界面显示
        /// </summary>
        /// <param name="isVisibility">显示界面</param>
        private void RefreshContentNoneHandler(bool isVisibility)
        {
            // True shows the "no details" panel, and false collapses it.
            SpeakContentNoneStackPanel.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 刷新明细跳转页码回调
        /// </summary>
        /// <param name="jumpPage">跳转页码</param>
        private void RefreshContentJumpPageHandler(int jumpPage)
        {
            // Unlike the record list's jump callback, this writes to the detail jump input box,
            // not to the current-page label.
            SpeakContentJumpPageTextBox.Text = Convert.ToString(jumpPage);
        }

        /// <summary>
        /// 获取当前页回调
        /// </summary>
        /// <returns>当前页码</returns>
        private int GetContentCurrentPageHandler()
        {
            // The current page is parsed back from the label text. Example: " 3 " trims to "3" and
            // returns 3. Empty or non-numeric text makes TryParse fail and leaves 0.
            int currentPage = 0;
            Int32.TryParse(SpeakContentCurrentPageTextBlock.Text.Trim(), out currentPage);
            return (currentPage);
        }

        /// <summary>
        /// 改变首页按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeContentFirstPageStyleHandler(bool isEnable)
        {
            // Both colours are converted on every call. Each branch sets style, enabled state and
            // foreground together, so the button never looks clickable while disabled or the
            // reverse.
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
                      if (isEnable)
                      {
                          // FindResource throws if the key cannot be resolved from the button
                          // upward, so the two style keys must exist in reachable resources.
                          SpeakContentFirstPageButton.Style = SpeakContentFirstPageButton.FindResource("ButtonStyle_white") as Style;
                          SpeakContentFirstPageButton.IsEnabled = true;
                          SpeakContentFirstPageButton.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
                      }
                      else
                      {
                          SpeakContentFirstPageButton.Style = SpeakContentFirstPageButton.FindResource("ButtonStyle_white_noclick") as Style;
                          SpeakContentFirstPageButton.IsEnabled = false;
                          SpeakContentFirstPageButton.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
                      }
        }

        /// <summary>
        /// 改变前页按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeContentPreviousPageStyleHandler(bool isEnable)
        {
            // Same three-part enable and disable switch as the first-page button, applied to the
            // previous-page button.
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
            if (isEnable)
            {
                SpeakContentPreviousPageButton.Style = SpeakContentPreviousPageButton.FindResource("ButtonStyle_white") as Style;
                SpeakContentPreviousPageButton.IsEnabled = true;
                SpeakContentPreviousPageButton.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
            }
            else
            {
                SpeakContentPreviousPageButton.Style = SpeakContentPreviousPageButton.FindResource("ButtonStyle_white_noclick") as Style;
                SpeakContentPreviousPageButton.IsEnabled = false;
                SpeakContentPreviousPageButton.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
            }
        }

        /// <summary>
        /// 改变后页按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeContentNextPageStyleHandler(bool isEnable)
        {
            // Same switch, applied to the next-page button.
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
            if (isEnable)
            {
                SpeakContentNextPageButton.Style = SpeakContentNextPageButton.FindResource("ButtonStyle_white") as Style;
                SpeakContentNextPageButton.IsEnabled = true;
                SpeakContentNextPageButton.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
            }
            else
            {
                SpeakContentNextPageButton.Style = SpeakContentNextPageButton.FindResource("ButtonStyle_white_noclick") as Style;
                SpeakContentNextPageButton.IsEnabled = false;
                SpeakContentNextPageButton.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
            }
        }

        /// <summary>
        /// 改变跳转按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeContentJumpPageStyleHandler(bool isEnable)
        {
            // Same switch, applied to the jump button that goes with the jump input box.
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
            if (isEnable)
            {
                SpeakContentJumpPageButton.Style = SpeakContentJumpPageButton.FindResource("ButtonStyle_white") as Style;
                SpeakContentJumpPageButton.IsEnabled = true;
                SpeakContentJumpPageButton.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
            }
            else
            {
                SpeakContentJumpPageButton.Style = SpeakContentJumpPageButton.FindResource("ButtonStyle_white_noclick") as Style;
                SpeakContentJumpPageButton.IsEnabled = false;
                SpeakContentJumpPageButton.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
            }
        }

        /// <summary>
        /// 改变跳转输入框格调
        /// </summary>
        /// <param name="isEnable">输入框是否可点击</param>
        private void ChangeContentJumpTextStyleHandler(bool isEnable)
        {
            // The jump text box keeps its style. Only IsEnabled and the foreground colour are
            // switched.
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
            if (isEnable)
            {
                SpeakContentJumpPageTextBox.IsEnabled = true;
                SpeakContentJumpPageTextBox.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
            }
            else
            {
                SpeakContentJumpPageTextBox.IsEnabled = false;
                SpeakContentJumpPageTextBox.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
            }
        }

        /// <summary>
        /// 改变末页按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeContentLastPageStyleHandler(bool isEnable)
        {
            var disableColor = CalabashTools.ColorUtils.Convert("#FFB2B2B2");
            var enableColor = CalabashTools.ColorUtils.Convert("#FF606264");
            // Same switch as the other paging buttons, applied to the last-page button.
            if (isEnable)
            {
                SpeakContentLastPageButton.Style = SpeakContentLastPageButton.FindResource("ButtonStyle_white") as Style;
                SpeakContentLastPageButton.IsEnabled = true;
                SpeakContentLastPageButton.Foreground = new System.Windows.Media.SolidColorBrush(enableColor);
            }
            else
            {
                SpeakContentLastPageButton.Style = SpeakContentLastPageButton.FindResource("ButtonStyle_white_noclick") as Style;
                SpeakContentLastPageButton.IsEnabled = false;
                SpeakContentLastPageButton.Foreground = new System.Windows.Media.SolidColorBrush(disableColor);
            }
        }

        /// <summary>
        /// 注册热键回调
        /// </summary>
        /// <param name="keyList">热键组合列表</param>
        private void RegisterHotkeyHandler(List<int[]> keyList)
        {
            // If the key list, the hotkey handler or its client is missing, the call is dropped
            // without any error.
            if (keyList == null || hotkeyEventHandler == null || hotkeyEventHandler.client == null)
            {
                return;
            }

            // The whole list of key combinations is handed to the client in a single call.
            hotkeyEventHandler.client.RegisteredHotkeys(keyList);
        }

        /// <summary>
        /// 改变按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeAddTimeButtonStyleHandler(bool isEnable)
        {
            // The blue style is used when enabled and the "stay" variant otherwise. Only the Style
            // changes, and IsEnabled is not touched here.
            SpeakAddTimeButton.Style = isEnable ? SpeakAddTimeButton.FindResource("RadiusButtonStyle_blue") as Style : SpeakAddTimeButton.FindResource("RadiusButtonStyle_blue_stay") as Style;
        }

        /// <summary>
        /// 清空时间输入
        /// </summary>
        private void ClearAddTimeHandler()
        {
            // Clears the text box that holds the add-time entry's content.
            SpeakAddTimeContentTextBox.Clear();
        }

        /// <summary>
        /// 清空秒输入
        /// </summary>
        private void ClearAddSecondHandler()
        {
            // Clears the seconds input of the add-time form.
            SpeakAddSecondTextBox.Clear();
        }

        /// <summary>
        /// 界面显示
        /// </summary>
        /// <param name="isVisibility">显示界面</param>
        private void RefreshTimeBorderVisibilityHandler(bool isVisibility)
        {
            // True shows the add-time border, and false collapses it.
            SpeakTimeBorder.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 时间输入框重置为当前时间
        /// </summary>
        /// <param name="dateTime">移动时间点</param>
        private void RefreshAddTimeTextBoxHandler(DateTime dateTime)
        {
            // Always uses the current clock time. The dateTime argument does not affect what is
            // written.
            SpeakAddTimeTextBox.DateTime = DateTime.Now;
        }

        /// <summary>
        /// 改变按钮格调
        /// </summary>
        /// <param name="isEnable">按钮是否可点击</param>
        private void ChangeAddKeyboardButtonStyleHandler(bool isEnable)
        {
            // Same two-style switch as the add-time button, applied to the add-keyboard button.
            SpeakAddKeyboardButton.Style = isEnable ? SpeakAddKeyboardButton.FindResource("RadiusButtonStyle_blue") as Style : SpeakAddKeyboardButton.FindResource("RadiusButtonStyle_blue_stay") as Style;
        }

        /// <summary>
        /// 清空按键名称输入
        /// </summary>
        private void ClearAddKeyboardContentHandler()
        {
            // Clears the name or content field of the add-keyboard form.
            SpeakAddKeyboardContentTextBox.Clear();
        }

        /// <summary>
        /// 清空按键输入
        /// </summary>
        private void ClearAddKeyboardHandler()
        {
            // Clears the key input field of the add-keyboard form.
            SpeakAddKeyboardTextBox.Clear();
        }

        /// <summary>
        /// 界面显示
        /// </summary>
        /// <param name="isVisibility">显示界面</param>
        private void RefreshKeyboardBorderHandler(bool isVisibility)
        {
            // True shows the keyboard border, and false collapses it.
            SpeakKeyboardBorder.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region 名单管理
        /// <summary>
        /// Runs the three list initializers in order. The blacklist and VIP list also get settings
        /// and room. InitViplist receives the loginProxy argument, while InitTycoonList receives
        /// the LoginProxy member.
        /// </summary>
        private void InitList(CalabashTools.Login.LoginProxy loginProxy)
        {
            DanmuPro.ViewBLL.MainViewBLL.InitBlacklist(this, settings, room);
            DanmuPro.ViewBLL.MainViewBLL.InitViplist(this, settings, room, loginProxy);
            DanmuPro.ViewBLL.MainViewBLL.InitTycoonList(this, LoginProxy);
        }
        #endregion
    }
}
