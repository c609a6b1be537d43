/*
 * Handles the main window's room switching, platform login, room-manager lookup, config upload and
 * list and sign-in settings. Switching rooms detaches every proxy handler, clears the shared
 * tycoon and danmu caches, tells subscribers and closes the window. Login opens one embedded
 * browser, guarded by isOpenCef; its cookie changes and the Refresh button both go to
 * clientProxy.CheckCookies, which reports back through SetRoomMannagerName. That callback updates
 * the UI and keeps the stored per-platform cookie list in step with its JSON string in
 * settings.roomSetting.PlatformCookies. The config upload hashes the ini file and sends it only
 * when the hash differs from the stored record, and the list and sign-in handlers pass each
 * control event to MainViewBLL according to which control raised it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DanmuPro
{
    public partial class MainWindow : Window
    {
        #region 切换房间

        /// <summary>
        /// Teardown order: flags set, room closed, then every message, report, error, capture and
        /// score handler detached so this window receives no further events from the proxies. Then
        /// the caches are cleared, the hotkeys released and subscribers told of the switch, and
        /// only then is the window closed.
        /// </summary>
        private void SwitchRoomButton_Click(object sender, RoutedEventArgs e)
        {
            this._isChange = true;
            this.isStopDistribute = true;
            this.isSwichRoom = true;
            this.clientProxy.CloseRoom();

            //移除弹幕接收处理
            this.clientProxy.OnMessage -= MainWindow_OnMessage;

            //移除服务器主动报告事件
            this.clientProxy.OnReport -= MainWindow_OnReport;

            //移除监听弹幕的错误事件
            this.clientProxy.OnError -= MainWindow_OnError;

            //移除监听弹幕的主动获取意外事件
            this.clientProxy.OnCaptureResp -= MainWindow_OnCaptureResp;

            //移除监听赠送积分的事件处理
            this.signInProxy.OnSendScoreDetail -= MainWindow_OnSignIn;

            //移除监听查询积分的事件处理
            this.signInProxy.OnSendScoreQuery -= MainWindow_ScoreQuery;
            // These are reached through Instance(), so they outlive this window; clearing them
            // stops the old room's tycoon data and recommendations from carrying over to the next
            // room.
            Distribute.TycoonProxy.Instance().ClearData();
            Model.TycoonRecommendHandleModel.Instance().ClearData();
            ViewBLL.MainViewBLL.ClearTycoonRecommendsList();

            //清除缓存弹幕
            tycoonDanmuHandler.ClearShowList();
            deskdalneLorListHandler.ClearShowList();
            this.obsDanmuListHandler.ClearShowList();
            this.fullScreenDanmuListHandler.ClearShowList();
            this.voiceDanmuListHandler.ClearReadList();
            this.signInDanmuListHandler.ClearSignQueue();
            this.recordLogHandler.ClearObject();

            //切换房间解绑全局热键控件
            if (this.hotkeyEventHandler != null)
            {
                // The null check covers the case where no hotkey handler was ever created for this
                // window.
                this.hotkeyEventHandler.DisConnect();
            }

            //切换房间后通知其它子窗体
            if (OnSwitchRoom != null)
            {
                // Raised with null event args; the null check skips the call when no child window
                // has subscribed.
                OnSwitchRoom(this, null);
            }
            ViewBLL.MainViewBLL.ClearVipElement();
            Model.TycoonDialogManagerModel.Instance().HideDialogInfo();
            Model.TycoonDialogManagerModel.Instance().HideDialogCard();
            // Closing comes last, so every release and notification above has run before the
            // window goes away.
            this.Close();
        }

        #endregion

        #region 自动连接

        private void ConnectAutoCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Writes the checkbox state straight into the room setting; .Value assumes IsChecked
            // is never null, which holds for a two-state checkbox.
            this.settings.roomSetting.ConnectAuto = this.ConnectAutoCheckBox.IsChecked.Value;
        }

        #endregion

        #region BetaDLL

        private void RefreshServerButton_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region 打开平台

        /// <summary>
        /// Platforms that cannot send danmu get a tip and no browser, except the one platform id
        /// exempted in the condition, which still needs a login. A second click while the browser
        /// is open only brings it to the front.
        /// </summary>
        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.clientProxy.PlatformCanSendDanmu && !room.PlatformId.Equals("Momo"))
            {
                BLL.DialogBLL.Tip("该平台支持弹幕朗读，暂不支持弹幕发送", "提示");
                return;
            }

            // isOpenCef is true from the moment the browser is created until its Closed event
            // fires, so at most one login browser exists at a time.
            if (this.isOpenCef)
            {
                TopmostPlatformLogin();
                return;
            }

            #region 打开浏览器

            // Three platform ids get the lifespan flag passed to the browser builder; every other
            // platform keeps it false.
            bool lifespan = false;

            if (room.PlatformId.Equals("Douyu") || room.PlatformId.Equals("Quanmin") || room.PlatformId.Equals("Momo"))
            {
                lifespan = true;
            }

            string _loginURL = this.clientProxy.PlatformWebURL;
            // With no web URL for the platform there is nothing to open, so the click does
            // nothing.
            if (string.IsNullOrEmpty(_loginURL))
            {
                return;
            }
            // Fixed 1280x720 window whose title carries the platform's display name looked up from
            // room.PlatformId.
            this.browser = new Calabash.Cef.CefBrowser().LifeSpanFlag(lifespan)
                .Retitle(string.Format("内置浏览器 {0}", BLL.PlatformBLL.GetPlatformNameById(room.PlatformId)))
                .Rewidth(1280)
                .Reheight(720);
            // This platform's login URL is built from the room name: a web URL of base + "/" with
            // RoomName " 123 " yields base + "/u/123", since the name is trimmed before it is
            // appended.
            if (room.PlatformId.Equals("Kuaishou"))
            {
                string realUrl = _loginURL + "u/" + room.RoomName.Trim();
                browser.URL(realUrl);
            }
            else if (room.PlatformId.Equals("Momo") || room.PlatformId.Equals("Kugou"))
            {
                // Two platforms use the URL overload with its second argument set to true; all
                // others use the single-argument form.
                browser.URL(_loginURL, true);
            }
            else
            {
                browser.URL(_loginURL);
            }

            // Set before the handlers and Show, so a later click goes to TopmostPlatformLogin
            // instead of building another browser.
            this.isOpenCef = true;
            // Every cookie change turns the cookies into a name-to-value map and passes it to
            // CheckCookies, with SetRoomMannagerName as the callback that gets the user name and
            // the cookies to store.
            browser.OnCookieChanged += e1 =>
                {
                    if (e1 == null) return;
                    var cookieMap = e1.ToDictionary(p => p.Key, p => p.Value.Value);
                    // One platform packs its login data into a single cookie as '&'-separated
                    // key=value pairs. When that cookie is present and non-empty the map is
                    // replaced by those pairs alone: "a=1&b=2" gives {a:1, b:2}, pieces without
                    // '=' are skipped, "c=3=4" keeps only "3", and a repeated key makes
                    // Dictionary.Add throw. An empty value leaves the original map unchanged.
                    if (room.PlatformId.Equals("Kugou") && cookieMap.ContainsKey("KuGoo"))
                    {
                        string value = cookieMap["KuGoo"];
                        if (!string.IsNullOrEmpty(value))
                        {
                            string[] kvPair = value.Split('&');
                            cookieMap.Clear();
                            foreach (var kv in kvPair)
                            {
                                string[] kv1 = kv.Trim().Split('=');
                                if (kv1.Length > 1)
                                {
                                    cookieMap.Add(kv1[0].Trim(), kv1[1].Trim());
                                }
                            }
                        }
                    }
                    this.clientProxy
                        .CheckCookies(
                            cookieMap,
                            SetRoomMannagerName
                        );
                };
            // Clearing the flag on close lets the next login click create a new browser; the
            // browser field keeps pointing at the closed window until then.
            browser.Closed += (o1, e1) =>
                {
                    this.isOpenCef = false;
                };
            this.browser.Show();

            #endregion
        }

        /// <summary>
        /// Setting Topmost to true, activating and restoring a minimized window, then setting
        /// Topmost back to false brings the existing browser to the front without leaving it pinned
        /// above other windows.
        /// </summary>
        private void TopmostPlatformLogin()
        {
            this.browser.Topmost = true;
            this.browser.Activate();
            this.browser.WindowState = WindowState.Normal;
            this.browser.Topmost = false;
        }
        #endregion

        #region 刷新房管

        /// <summary>
        /// Checks the stored cookies for the current platform and asks the proxy for the
        /// room-manager name. It uses the same send-capability guard as login, and only the
        /// exempted platform gets UI feedback when no cookies are stored.
        /// </summary>
        private void RefreshManagerIDButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.clientProxy.PlatformCanSendDanmu && !room.PlatformId.Equals("Momo"))
            {
                Calabash.Tools.Model.Protocol.PlatformsMapping.GetPlatformCellByPlatformID(room.PlatformId);
                BLL.DialogBLL.Tip("该平台支持弹幕朗读，暂不支持弹幕发送", "提示");
                return;
            }

            // Null when the handler is called without a Button as sender, such as from code; the
            // Content checks below then never match, so the login tip is shown.
            var clickButton = sender as System.Windows.Controls.Button;

            // Nothing stored for any platform. For the exempted platform the connect button is
            // restyled as not clickable with a login tooltip; a click from the button labelled for
            // refresh stops there quietly, and any other caller gets a tip whose action opens the
            // login browser.
            if (this.settings.roomSetting.platformCookiesSetting == null || this.settings.roomSetting.platformCookiesSetting.list.Count == 0)
            {
                if (room.PlatformId.Equals("Momo"))
                {
                    this.ConnectButton.ToolTip = "请先登录平台账号";
                    this.ConnectButton.Tag = this.room.PlatformId;
                    this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    if (clickButton != null && clickButton.Content.Equals("刷新"))
                    {
                        return;
                    }
                    BLL.DialogBLL.Tip(CalabashTools.Encrypt.TEXT("连接房间前，请先登录平台账号，陌陌平台暂不支持发言"), "提示", true, "立即登录", () =>
                      {
                          LoginButton_Click(null, null);
                      });
                }
                return;
            }


            // A missing entry, an empty platform id or an empty cookie map are all treated like no
            // cookies at all, with the same button restyle and tip as above.
            Model.RoomSettingModel.PlatformCookiesSetting.PlatformCookies _userCookies = this.settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
            if (_userCookies == null || string.IsNullOrEmpty(_userCookies.PlatformId) || _userCookies.UserCookies == null || _userCookies.UserCookies.Count == 0)
            {
                if (room.PlatformId.Equals("Momo"))
                {
                    this.ConnectButton.Tag = this.room.PlatformId;
                    this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    this.ConnectButton.ToolTip = "请先登录平台账号";
                    if (clickButton != null && clickButton.Content.Equals("刷新"))
                    {
                        return;
                    }
                    BLL.DialogBLL.Tip(CalabashTools.Encrypt.TEXT("连接房间前，请先登录平台账号，陌陌平台暂不支持发言"), "提示", true, "立即登录", () =>
                    {
                        LoginButton_Click(null, null);
                    });
                }
                return;
            }

            // Placeholder shown until SetRoomMannagerName replaces it with the name or a failure
            // text.
            ManagerIDTextBlock.Text = CalabashTools.Encrypt.TEXT("房管ID：正在检查");
            this.clientProxy.CheckCookies(_userCookies.UserCookies, SetRoomMannagerName);
        }

        /// <summary>
        /// Callback for CheckCookies, and its body runs through this.Refresh. An empty userName
        /// means the check failed: the refresh button is re-enabled and the platform's stored
        /// cookies are dropped. A name is shown and the refresh button disabled. Independently,
        /// non-null userCookies replace the platform's stored entry, so a failed check that still
        /// returns cookies first removes the entry and then adds the new one back.
        /// </summary>
        private void SetRoomMannagerName(
            string userName,
            Dictionary<string, string> userCookies)
        {
            this.Refresh(() =>
                {

                    if (string.IsNullOrEmpty(userName))
                    {

                        if (room.PlatformId.Equals("Momo"))
                        {
                            ConnectButton.Tag = this.room.PlatformId;
                            this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                            this.ConnectButton.ToolTip = "请先登录平台账号";
                        }

                        this.ManagerIDTextBlock.Text = CalabashTools.Encrypt.TEXT("房管ID：无法获得");
                        this.RefreshManagerIDButton.IsEnabled = true;
                        this.RefreshManagerIDButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;

                        //清空Cookies
                        if (this.settings.roomSetting.platformCookiesSetting != null)
                        {
                            // Removes only the first entry with this platform id that Find
                            // returns; the JSON string is then rewritten so the stored setting
                            // matches the list.
                            Model.RoomSettingModel.PlatformCookiesSetting.PlatformCookies _current = this.settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
                            if (_current != null)
                            {
                                this.settings.roomSetting.platformCookiesSetting.list.Remove(_current);
                            }
                            string _newData = this.settings.roomSetting.platformCookiesSetting.ToJson();
                            this.settings.roomSetting.PlatformCookies = _newData;
                        }
                    }
                    else
                    {
                        this.ManagerIDTextBlock.Text = string.Format(CalabashTools.Encrypt.TEXT("房管ID：{0}"), userName);
                        this.RefreshManagerIDButton.IsEnabled = false;
                        this.RefreshManagerIDButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    }

                    if (userCookies != null)
                    {
                        // This return leaves only the lambda; with no cookie settings object, the
                        // new cookies are not stored.
                        if (this.settings.roomSetting.platformCookiesSetting == null)
                        {
                            return;
                        }

                        // Removing before adding keeps a single entry per platform id as long as
                        // the list had at most one for it before.
                        Model.RoomSettingModel.PlatformCookiesSetting.PlatformCookies _current = this.settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
                        if (_current != null)
                        {
                            this.settings.roomSetting.platformCookiesSetting.list.Remove(_current);
                        }

                        Model.RoomSettingModel.PlatformCookiesSetting.PlatformCookies _new = new Model.RoomSettingModel.PlatformCookiesSetting.PlatformCookies();
                        _new.PlatformId = this.room.PlatformId;
                        _new.UserCookies = userCookies;
                        this.settings.roomSetting.platformCookiesSetting.list.Add(_new);
                        // The setting keeps the cookies as a JSON string, so it must be
                        // reserialized after every change to the list or the change is not kept.
                        string _newData = this.settings.roomSetting.platformCookiesSetting.ToJson();
                        this.settings.roomSetting.PlatformCookies = _newData;
                    }
                });
        }
        /// <summary>
        /// 上发完整配置文件到平台
        /// </summary>
        private void AuditCongfig()
        {
            // Only the ini file is audited, but the set lets IsNeedSendConfig and the auditor
            // handle several files the same way.
            HashSet<string> fileSet = new HashSet<string>();
            fileSet.Add(settings.IniFilePath);
            // Returns with no log entry when the file's hash matches the stored record; the record
            // is already updated by that call.
            if (!IsNeedSendConfig(fileSet))
            {
                return;
            }
            try
            {
                if (this._logger != null)
                {
                    this._logger.LogAuditInfo(string.Format("准备上传配置到云端"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                // The auditor is given a working folder under the cache path, in
                // DanmuPro/Logs/audit.
                var fileFolder = System.IO.Path.Combine(CalabashTools.DirectoryBLL.GetCalabashCachePath(),
                    "DanmuPro", "Logs", "audit");
                Calabash.Statistical.Auditor.ConfigAuditor auditor = new Calabash.Statistical.Auditor.ConfigAuditor(fileFolder);
                fileSet.ToList().ForEach(x => auditor.Add(x));
                // Identifies the upload by platform, room name, plugin id, version and the machine
                // GUID from _check.
                var auditorParas = new Calabash.Statistical.Auditor.AuditorParams()
                {
                    PlatformId = Calabash.Tools.Model.Protocol.PlatformsMapping.GetPlatformCellByPlatformID(this.settings.FindPlatformId()).Id,
                    RoomName = this.settings.FindRoomName(),
                    PluginId = Calabash.Tools.Model.Protocol.PluginsMapping.DanmuPro.Id,
                    Version = 1050,
                    MachineGuid = this._check.getGuid()
                };
                // SubmitAsync takes a callback and the result is logged from there; the catch
                // below only covers exceptions thrown while the upload is being set up and
                // started.
                auditor.SubmitAsync(auditorParas, data =>
                {
                    if (this._logger != null)
                    {
                        this._logger.LogAuditInfo(string.Format("上传配置到云端成功，返回：{0}", data), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                });
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.LogAuditInfo(string.Format("上传配置到云端出现异常：{0}|{1}", ex.Message, ex.StackTrace), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        /// <summary>
        /// 是否需要上发
        /// </summary>
        /// <param name="fileSet"></param>
        /// <returns></returns>
        private bool IsNeedSendConfig(HashSet<string> fileSet)
        {
            // Returns true when any file's MD5 is new or has changed compared with the record
            // file, and false only when the record parses and every path and hash pair in it
            // matches.
            Dictionary<string, string> dicFileIsCheck = new Dictionary<string, string>();
            // Starts at true, so a first run with no record file, an unreadable record, or an
            // exception caught below all report that an upload is needed.
            bool isNeedSend = true;
            try
            {
                // 获取文件md5
                string strMd5FileName;
                string strTemp;

                foreach (var itemFile in fileSet)
                {
                    // Maps each file path to its MD5; a failure here jumps to the empty catch with
                    // isNeedSend still true.
                    strTemp = CalabashTools.MD5.Md5File2(itemFile);
                    dicFileIsCheck.Add(itemFile, strTemp);
                }
                // The record file is iniMD5.txt under the personal folder, in the two subfolders
                // whose names come from Encrypt.TEXT.
                strMd5FileName = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder,
                           CalabashTools.Encrypt.TEXT("Calabash"),
                           CalabashTools.Encrypt.TEXT("DanmuPro"),
                           "iniMD5" + ".txt");
                //判断有无该文件，无则增加新文件
                if (!CalabashTools.FileIO.ExistFile(strMd5FileName))
                {
                    // First run: the record is created with the current hashes and true is
                    // returned.
                    CalabashTools.FileIO.CreateFile(strMd5FileName);
                    strTemp = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(dicFileIsCheck);
                    CalabashTools.FileIO.Write2File(strMd5FileName, strTemp);

                }
                else
                {
                    var dicMd5File = CalabashTools.SerializeJson<Dictionary<string, string>>.Instance(CalabashTools.FileIO.ReadFromFile(strMd5FileName));

                    if (dicMd5File != null)
                    {
                        // Assumes no upload until a pair differs. Contains matches both path and
                        // hash, so a stored {ini: "aa"} with a current {ini: "bb"} gives true and
                        // the record is rewritten with "bb".
                        isNeedSend = false;
                        //如果有不同项需上传
                        foreach (var itemIni in dicFileIsCheck)
                        {
                            if (!dicMd5File.Contains(itemIni))
                            {
                                isNeedSend = true;
                                strTemp = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(dicFileIsCheck);
                                // The record is rewritten here, before any upload is attempted, so
                                // the next call with the same file returns false whatever the
                                // upload's outcome.
                                CalabashTools.FileIO.Write2File(strMd5FileName, strTemp);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A record that cannot be parsed is overwritten with the current hashes,
                        // and true is returned.
                        strTemp = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(dicFileIsCheck);
                        CalabashTools.FileIO.Write2File(strMd5FileName, strTemp);
                    }
                }
            }
            catch
            {
            }
            return isNeedSend;
        }
        #endregion

        #region 弹幕过滤.
        #region 阻塞弹幕.
        /// <summary>
        /// One handler for every blacklist button: the sender is compared by reference with each
        /// named button and the matching MainViewBLL action runs. A sender matching none of them
        /// does nothing.
        /// </summary>
        private void BlacklistButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.BlacklistAddButton)
            {
                ViewBLL.MainViewBLL.AddBlacklist(this);
                return;
            }
            if (sender == this.BlacklistAddConfirmButton)
            {
                ViewBLL.MainViewBLL.AddBlacklistConfirm(this);
                return;
            }
            if (sender == this.BlacklistAddCancelButton)
            {
                ViewBLL.MainViewBLL.AddBlacklistCancel(this);
                return;
            }
            if (sender == this.BlacklistFirstPageButton)
            {
                ViewBLL.MainViewBLL.BlacklistFirstPageChanged(this);
                return;
            }
            if (sender == this.BlacklistPreviousPageButton)
            {
                ViewBLL.MainViewBLL.BlacklistPreviousPageChanged(this);
                return;
            }
            if (sender == this.BlacklistNextPageButton)
            {
                ViewBLL.MainViewBLL.BlacklistNextPageChanged(this);
                return;
            }
            if (sender == this.BlacklistLastPageButton)
            {
                ViewBLL.MainViewBLL.BlacklistLastPageChanged(this);
                return;
            }
            if (sender == this.BlacklistJumpPageButton)
            {
                ViewBLL.MainViewBLL.BlacklistJumpPageChanged(this);
                return;
            }
            if (sender == this.BlacklistClearButton)
            {
                ViewBLL.MainViewBLL.ClearBlacklist(this);
                return;
            }
            if (sender == this.BlacklistExportButton)
            {
                //导出.
                ViewBLL.MainViewBLL.ExportTxt(Convert.ToString(BLL.ListBLL.ListType.BlackList), this);
                // The list type is passed as its enum name string to the shared export routine.
                return;
            }
            if (sender == this.BlacklistImportButton)
            {
                ViewBLL.MainViewBLL.ImportTxtBlack(this);
                return;
            }
        }
        #endregion

        #region 只显示弹幕.
        /// <summary>
        /// Same reference-based dispatch as the blacklist handler, for the VIP list buttons.
        /// </summary>
        private void ViplistButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ViplistAddButton)
            {
                ViewBLL.MainViewBLL.AddViplist(this);
                return;
            }
            if (sender == this.ViplistConfirmButton)
            {
                ViewBLL.MainViewBLL.AddViplistConfirm(this);
                return;
            }
            if (sender == this.ViplistCancelButton)
            {
                ViewBLL.MainViewBLL.AddViplistCancel(this);
                return;
            }
            if (sender == this.ViplistFirstPageButton)
            {
                ViewBLL.MainViewBLL.ViplistFirstPageChanged(this);
                return;
            }
            if (sender == this.ViplistPreviousPageButton)
            {
                ViewBLL.MainViewBLL.ViplistPreviousPageChanged(this);
                return;
            }
            if (sender == this.ViplistNextPageButton)
            {
                ViewBLL.MainViewBLL.ViplistNextPageChanged(this);
                return;
            }
            if (sender == this.ViplistLastPageButton)
            {
                ViewBLL.MainViewBLL.ViplistLastPageChanged(this);
                return;
            }
            if (sender == this.ViplistJumpPageButton)
            {
                ViewBLL.MainViewBLL.ViplistJumpPageChanged(this);
                return;
            }
            if (sender == this.ViplistClearButton)
            {
                ViewBLL.MainViewBLL.ClearViplist(this);
                return;
            }
            if (sender == this.ViplistExportButton)
            {
                ViewBLL.MainViewBLL.ExportTxt(Convert.ToString(BLL.ListBLL.ListType.VipList), this);
                return;
            }
            if (sender == this.ViplistImportButton)
            {
                // Unlike the blacklist import, the VIP import also receives LoginProxy.
                ViewBLL.MainViewBLL.ImportTxtVip(this, this.LoginProxy);
                return;
            }
        }
        #endregion
        #endregion

        #region 签到员
        /// <summary>
        /// Each sign-in checkbox passes the window and settings to its own MainViewBLL flag setter;
        /// an unmatched sender does nothing.
        /// </summary>
        private void SignInCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.SignInWantonlyCheckBox)
            {
                ViewBLL.MainViewBLL.SignInWantonlyFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInExtraIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInExtraIntegralFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInDanmuIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuIntegralFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInFreeGiftIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftIntegralFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInPayGiftIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftIntegralFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInContinueBonusCheckBox)
            {
                ViewBLL.MainViewBLL.SignInContinueBonusFlag(this, this.settings);
                return;
            }
            if (sender == this.SignInQueryScoreCheckBox)
            {
                ViewBLL.MainViewBLL.SignInQueryFlag(this, this.settings);
                return;
            }
        }

        /// <summary>
        /// Runs when a sign-in text box loses focus and saves that box's value through the matching
        /// MainViewBLL method. Only the query-interval box is range-checked here first.
        /// </summary>
        private void SignInTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.SignInKeyWordsTextBox)
            {
                ViewBLL.MainViewBLL.SignInKeyWords(this, this.settings);
                return;
            }
            if (sender == this.SignInBaseIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInBaseIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInAudienceNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInAudienceNum(this, this.settings);
                return;
            }
            if (sender == this.SignInExtraIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInExtraIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInDanmuNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuNum(this, this.settings);
                return;
            }
            if (sender == this.SignInDanmuIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInMaxDanmuIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxDanmuIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInFreeGiftNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftNum(this, this.settings);
                return;
            }
            if (sender == this.SignInFreeGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInMaxFreeGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxFreeGiftIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInPayGiftNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftNum(this, this.settings);
                return;
            }
            if (sender == this.SignInPayGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInMaxPayGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxPayGiftIntegral(this, this.settings);
                return;
            }
            if (sender == this.SignInQueryDanmuTextBox)
            {
                ViewBLL.MainViewBLL.SignInQueryDanmu(this, this.settings);
                return;
            }
            if (sender == this.SignInQueryIntervalTextBox)
            {
                //强判断.
                int temp = 0;
                // Text that does not parse leaves temp at 0, so it is clamped to MinNumber
                // whenever MinNumber is above 0. With MaxNumber 60, an input of "999" becomes "60"
                // before it is saved.
                int.TryParse(this.SignInQueryIntervalTextBox.Text, out temp);
                if (temp > this.SignInQueryIntervalTextBox.MaxNumber)
                {
                    this.SignInQueryIntervalTextBox.Text = Convert.ToString(this.SignInQueryIntervalTextBox.MaxNumber);
                }
                else if (temp < this.SignInQueryIntervalTextBox.MinNumber)
                {
                    this.SignInQueryIntervalTextBox.Text = Convert.ToString(this.SignInQueryIntervalTextBox.MinNumber);
                }
                ViewBLL.MainViewBLL.SignInQueryInterval(this, this.settings);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxOne)
            {
                // Each of the ten bonus-day boxes passes itself and the BonusType name "days", so
                // one MainViewBLL method handles all of them.
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxOne, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxTwo)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxTwo, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxThree)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxThree, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxFour)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxFour, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxFive)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxFive, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxSix)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxSix, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxSeven)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxSeven, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxEight)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxEight, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxNine)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxNine, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusDaysTextBoxTen)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusDaysTextBoxTen, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxOne)
            {
                // The ten bonus-integral boxes follow the same pattern with the BonusType name
                // "integral".
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxOne, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxTwo)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxTwo, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxThree)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxThree, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxFour)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxFour, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxFive)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxFive, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxSix)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxSix, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxSeven)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxSeven, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxEight)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxEight, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxNine)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxNine, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            if (sender == this.SignInBonusIntegralTextBoxTen)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(this.SignInBonusIntegralTextBoxTen, this.settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
                return;
            }
            return;
        }

        /// <summary>
        /// 签到截止开始时间修改.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="text"></param>
        private void SignInCutoffTimeTextBox_OnTextChanged(object sender, string text)
        {
            // The text argument is not used; SignInCutoffTime gets the window, the settings and
            // LoginProxy.
            ViewBLL.MainViewBLL.SignInCutoffTime(this, this.settings, this.LoginProxy);
        }



        #endregion

    }
}
