/*
 * Handles a set of main-window UI events for a live-room danmu tool. It opens an embedded browser
 * for platform login, checks stored platform cookies to find the room-manager name, and audits the
 * settings file. Its other handlers route list, check box and text box events to
 * ViewBLL.MainViewBLL. Two login paths meet in SetRoomMannagerName: the browser's cookie-change
 * event and the refresh button both pass cookies to clientProxy.CheckCookies, whose callback
 * updates the manager label and rewrites the cookie entry for the current platform in settings.
 * The isOpenCef flag and the browser field are shared, so a second login click while the browser
 * is open raises the existing window, and the Closed handler resets the flag. AuditCongfig first
 * asks IsNeedSendConfig, which compares MD5 hashes with a local file, and uploads only when they
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Shapes;
using System.IO;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.Distribute;
using DanmuPro.BLL;
using Calabash.Widget;
using static DanmuPro.Model.RoomSettingModel.PlatformCookiesSetting;
using DanmuPro.Model;
using System.Timers;
using DanmuPro.ViewModel;

namespace DanmuPro
{
    public partial class MainWindow : Window,System.Windows.Markup.IComponentConnector
    {
        #region 弹出平台内置登录框

        /// <summary>
        /// Opens the embedded browser on the platform's web page so the user can log in. Every
        /// cookie change in that browser goes to clientProxy.CheckCookies, whose callback
        /// SetRoomMannagerName shows the manager name and stores the cookies.
        /// </summary>
        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // Platforms that cannot send danmu stop here with a tip, except the one platform id
            // named in the condition, which goes on so its login can be used to connect the room.
            if (!clientProxy.PlatformCanSendDanmu&&!room.PlatformId.Equals("Momo"))
            {
                DialogBLL.Tip("该平台暂不支持弹幕答谢、自动弹幕和手动弹幕功能，小葫芦将逐步开放此功能。", "提示",true,"",null);            
                return;
            }
            // A browser from an earlier click is still alive, so it is brought to the front
            // instead of a second one being created.
            if (isOpenCef)
            {
                TopmostPlatformLogin();
                return;
            }
            // Passed to CefBrowser.LifeSpanFlag; it is true for the three ids listed in the next
            // condition and false for all others.
            bool lifeSpanFlag = false;
            ///斗鱼和全民平台加入泡泡视频列表回弹抢占点击区域专属flag
            if (room.PlatformId.Equals("Douyu") || room.PlatformId.Equals("Quanmin")||room.PlatformId.Equals("Momo"))
            {
                lifeSpanFlag = true;
            }

            string url = this.clientProxy.PlatformWebURL;

            // With no web URL for the platform, nothing opens and isOpenCef stays false, so a
            // later click tries again.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // The browser is 1280 by 720 and is titled with the platform's display name from
            // PlatformBLL.
            browser = new global::Calabash.Cef.CefBrowser()
                    .LifeSpanFlag(lifeSpanFlag)
                    .Retitle(string.Format("内置浏览器 {0}", PlatformBLL.GetPlatformNameById(room.PlatformId)))
                    .Rewidth(1280).Reheight(720);
            //KS 点击就跳直播间
            if (room.PlatformId.Equals("Kuaishou"))
            {
                // The base URL is joined as is, so it is expected to end with a slash; e.g. base
                // "…/" and RoomName " abc " give "…/u/abc", because Trim drops the spaces around
                // the room name.
                string tagRecommendUrl = url + "u/" + room.RoomName.Trim();
                browser.URL(tagRecommendUrl, false);
            }
            else if (room.PlatformId.Equals("Momo"))
            {
                // Only this platform passes true as the second URL argument; the others pass
                // false.
                browser.URL(url, true);
            }
            else
            {
                browser.URL(url, false);
            }
            // Marks the browser as open; the Closed handler below is the only place in this file
            // that clears it.
            isOpenCef = true;
            browser.OnCookieChanged += delegate (Dictionary<string, CefSharp.Cookie> e1)
            {
                // A null cookie map is ignored, so no check runs and the manager label keeps its
                // current text.
                if (e1 == null)
                {
                    return;
                }

                // Reduces each CefSharp.Cookie to its value under the same key, giving the string
                // map that CheckCookies takes.
                Dictionary<string, string> cookies = e1.ToDictionary(p => p.Key, p => p.Value.Value);

                ///验证cookies是否登录并检查是否管理员，获取用户名
                clientProxy.CheckCookies(cookies, new ClientProxy.OnCheckCookiesCallback(SetRoomMannagerName));
            };
            ///关闭监听
            browser.Closed += delegate (object o1, EventArgs e1)
            {
                // Lets the next LoginButton_Click build a fresh browser instead of trying to raise
                // the closed one.
                isOpenCef = false;
            };
            ///显示
            browser.Show();
        }
        ///将已打开的内置浏览器窗口置前显示
        private void TopmostPlatformLogin()
        {
            // Setting Topmost to true and then back to false lifts the window above the others
            // without leaving it pinned on top. Setting WindowState to Normal restores it if it
            // was minimized.
            browser.Topmost = true;
            browser.Activate();
            browser.WindowState = WindowState.Normal;
            browser.Topmost = false;
        }

        #endregion

        #region 刷新房管和设置房管ID

        /// <summary>
        /// Re-checks the cookies saved for the current platform and shows the resulting manager
        /// name through SetRoomMannagerName; with no saved cookies, no check is made.
        /// </summary>
        private void RefreshManagerIDButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same gate as LoginButton_Click, but the tip shows the platform's Alias from
            // PlatformsMapping, or an empty name when no cell is found.
            if (!clientProxy.PlatformCanSendDanmu && !room.PlatformId.Equals("Momo"))
            {
                global::Calabash.Tools.Model.Protocol.PlatformCell cell= global::Calabash.Tools.Model.Protocol.PlatformsMapping.GetPlatformCellByPlatformID(room.PlatformId);
                DialogBLL.Tip(string.Format(Encrypt.TEXT("{0}平台暂不支持发言"),cell==null?"":cell.Alias), "提示", true, "", null);
                return;
            }
            // Null when sender is not a Button; in that case the login tip below is always shown.
            Button btn = sender as Button;
            ///获取Cookie，获取房管名
            if (settings.roomSetting.platformCookiesSetting == null || settings.roomSetting.platformCookiesSetting.list.Count == 0)
            {
                ///改变按钮样式和提示信息

                if (room.PlatformId.Equals("Momo"))
                {
                    this.ConnectButton.ToolTip = "请先登录平台账号";
                    this.ConnectButton.Tag = "Momo";
                    this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    // When the refresh button itself was clicked, only the styling changes and no
                    // dialog opens. Other callers also get the tip, whose action runs
                    // LoginButton_Click.
                    if (btn != null && btn.Content.Equals("刷新"))
                    {
                        return;
                    }
                    DialogBLL.Tip(Encrypt.TEXT("连接房间前，请先登录平台账号，陌陌平台暂不支持发言"), "提示", true, "立即登录", () => { this.LoginButton_Click(null, null); });
                }
                return;
            }
            // Find returns the first entry with this PlatformId; SetRoomMannagerName replaces a
            // platform's entry rather than appending a second one.
            PlatformCookies platformCookies = settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
            // An entry with no platform id or no cookies counts as not logged in and is handled
            // like a missing entry.
            if (platformCookies == null || String.IsNullOrEmpty(platformCookies.PlatformId) || platformCookies.UserCookies == null || platformCookies.UserCookies.Count == 0)
            {
                ///改变按钮样式和提示信息

                if (room.PlatformId.Equals("Momo"))
                {
                    this.ConnectButton.Tag = "Momo";
                    this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    this.ConnectButton.ToolTip = "请先登录平台账号";
                    if (btn != null && btn.Content.Equals("刷新"))
                    {
                        return;
                    }
                    DialogBLL.Tip(Encrypt.TEXT("连接房间前，请先登录平台账号，陌陌平台暂不支持发言"), "提示", true, "立即登录", () => { this.LoginButton_Click(null, null); });
                }
                return;
            }
            // Shown until SetRoomMannagerName replaces it with the name or with the failure text.
            ManagerIDTextBlock.Text = Encrypt.TEXT("房管ID：正在检查");
            this.clientProxy.CheckCookies(platformCookies.UserCookies, new ClientProxy.OnCheckCookiesCallback(SetRoomMannagerName));
        }

        /// <summary>
        /// Callback for CheckCookies. An empty userName means the cookies gave no manager name. A
        /// non-null userCookies is stored as the platform's entry in settings, replacing any
        /// earlier entry.
        /// </summary>
        private void SetRoomMannagerName(string userName, Dictionary<string, string> userCookies)
        {
            // All label, button and settings changes run inside the delegate handed to Refresh.
            this.Refresh(() =>
            {
                if (String.IsNullOrEmpty(userName))
                {
                    ///改变按钮样式和提示信息
                    if (room.PlatformId.Equals("Momo"))
                    {
                        this.ConnectButton.Tag = "Momo";
                        this.ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                        this.ConnectButton.ToolTip = "请先登录平台账号";
                        ///没有获取到房管名，清空之前保存的Cookies
                        if (settings.roomSetting.platformCookiesSetting == null)
                        {
                            return;
                        }
                        PlatformCookies platformCookies = settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
                        ///如果之前保存了Cookies，则清除，并将最新的设置保存到本地
                        if (platformCookies != null)
                        {
                            // Dropping the entry makes a later RefreshManagerIDButton_Click treat
                            // this platform as not logged in.
                            settings.roomSetting.platformCookiesSetting.list.Remove(platformCookies);

                        }
                        // The list is serialized back into the PlatformCookies string, which is
                        // the form the settings hold it in.
                        string cookies = settings.roomSetting.platformCookiesSetting.ToJson();
                        settings.roomSetting.PlatformCookies = cookies;
                    }
                    // On failure the refresh button stays enabled and clickable, so the check can
                    // be retried.
                    ManagerIDTextBlock.Text = Encrypt.TEXT("房管ID：无法获得");
                    RefreshManagerIDButton.IsEnabled = true;
                    RefreshManagerIDButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                }
                else
                {
                    ManagerIDTextBlock.Text = string.Format(Encrypt.TEXT("房管ID：{0}"), userName);
                    // Once a name is known, the refresh button is disabled and greyed.
                    RefreshManagerIDButton.IsEnabled = false;
                    RefreshManagerIDButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;

                }

                // Runs after the name branch, so if the special platform's entry was removed above
                // and userCookies is non-null, a new entry is added back here.
                if (userCookies != null)
                {
                    ///获取到Cookies信息，保存
                    if (settings.roomSetting.platformCookiesSetting == null)
                    {
                        return;
                    }
                    // Removing before adding keeps one entry per platform; e.g. an old entry with
                    // cookies {a:1} and new userCookies {b:2} leave only the {b:2} entry.
                    PlatformCookies platformCookies = settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == this.room.PlatformId);
                    ///如果之前保存了Cookies，则清除，并将最新的设置保存到本地
                    if (platformCookies != null)
                    {
                        settings.roomSetting.platformCookiesSetting.list.Remove(platformCookies);

                    }
                    PlatformCookies newPlatformCookies = new PlatformCookies();
                    newPlatformCookies.PlatformId = this.room.PlatformId;
                    newPlatformCookies.UserCookies = userCookies;
                    settings.roomSetting.platformCookiesSetting.list.Add(newPlatformCookies);
                    string cookies = settings.roomSetting.platformCookiesSetting.ToJson();
                    settings.roomSetting.PlatformCookies = cookies;
                }
            });

        }

        #endregion
        ///<summary>
        ///审计配置文件修改
        ///</summary>
        private void AuditCongfig()
        {
            // The audit covers only the settings ini file; any further path added to this set
            // would be hashed and uploaded with it.
            HashSet<string> fileSet = new HashSet<string>();
            fileSet.Add(settings.IniFilePath);
            // IsNeedSendConfig has already rewritten the stored hashes when it returns true, so a
            // second call with the file unchanged returns here.
            if (!IsNeedSendConfig(fileSet))
            {
                return;
            }
            try
            {
                if (_logger != null)
                {
                    _logger.LogAuditInfo(string.Format("准备上传配置到云端"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
         
                // The auditor's working files go under the Calabash cache path in
                // DanmuPro\Logs\audit.
                string cachePath = System.IO.Path.Combine(CalabashTools.DirectoryBLL.GetCalabashCachePath(),"DanmuPro","Logs","audit");
                global::Calabash.Statistical.Auditor.ConfigAuditor auditor = new global::Calabash.Statistical.Auditor.ConfigAuditor(cachePath);


                // Each path in the set is registered with the auditor before the single
                // SubmitAsync call.
                fileSet.ToList().ForEach(x =>
                {
                    auditor.Add(x);
                });
                // The parameters identify the room and machine: the platform id from settings, the
                // room name, the plugin id and _check.getGuid().
                global::Calabash.Statistical.Auditor.AuditorParams param = new global::Calabash.Statistical.Auditor.AuditorParams()
                {
                    // If no platform cell matches the id, this dereference throws; the catch below
                    // logs it and nothing is submitted.
                    PlatformId = PlatformsMapping.GetPlatformCellByPlatformID(settings.FindPlatformId()).Id,
                    RoomName = settings.FindRoomName(),
                    PluginId = PluginsMapping.DanmuPro.Id,
                    Version = 1036,
                    MachineGuid = _check.getGuid()
                };

                // The callback given to SubmitAsync only logs the returned data.
                auditor.SubmitAsync(param, (data) =>
                {
                    if (_logger != null)
                    {
                        _logger.LogAuditInfo(string.Format("上传配置到云端成功，返回：{0}", data), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                });


            }
            catch (Exception e)
            {
                // Any exception from building or submitting is logged and not rethrown, so the
                // caller never sees a failure.
                if (_logger != null)
                {
                    _logger.LogAuditInfo(string.Format("上传配置到云端出现异常：{0}|{1}", e.Message, e.StackTrace), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        /// <summary>
        /// Decides whether any file changed since the last stored hashes. Unless an exception
        /// intervenes, it rewrites the stored hashes whenever it answers true.
        /// </summary>
        private bool IsNeedSendConfig(HashSet<string> fileSet)
        {
            // Defaults to true, so a missing hash file, a null parse or an exception before the
            // comparison all lead to an upload.
            bool isNeedSend = true;
            try
            {
                Dictionary<string, string> md5s = new Dictionary<string, string>();
                foreach (string filePath in fileSet)
                {
                    // Hashes are keyed by file path; the HashSet keeps paths unique, so Add never
                    // meets a duplicate key.
                    string md5 = CalabashTools.MD5.Md5File2(filePath);
                    md5s.Add(filePath, md5);
                }

                // A single hash file under the personal folder holds the path-to-hash map as JSON.
                string auditFilePath = System.IO.Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), "iniMD5" + ".txt");
                if (!CalabashTools.FileIO.ExistFile(auditFilePath))
                {
                    // On the first run there are no stored hashes, so the current ones are saved
                    // and the upload goes ahead.
                    CalabashTools.FileIO.CreateFile(auditFilePath);
                    string json = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(md5s);

                    CalabashTools.FileIO.Write2File(auditFilePath, json, false);
                }
                else
                {
                    // When deserializing gives null, the else branch overwrites the file and the
                    // upload goes ahead.
                    Dictionary<string, string> data = CalabashTools.SerializeJson<Dictionary<string, string>>.Instance(CalabashTools.FileIO.ReadFromFile(auditFilePath, false));
                    if (data != null)
                    {
                        isNeedSend = false;
                        foreach (KeyValuePair<string, string> setData in md5s)
                        {
                            // Contains on a KeyValuePair matches key and value together, so both a
                            // changed hash for a known path and a new path count as changes. E.g.
                            // stored {ini: "A"} against current {ini: "B"} fails here, and the
                            // file is rewritten with "B". Stored paths that are absent from the
                            // current set are ignored.
                            if (!data.Contains(setData))
                            {
                                isNeedSend = true;
                                string json = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(md5s);

                                CalabashTools.FileIO.Write2File(auditFilePath, json, false);
                                // One mismatch is enough, because the full current map has just
                                // been written.
                                break;
                            }
                        }
                    }
                    else
                    {
                        string json = CalabashTools.SerializeJson<Dictionary<string, string>>.ConvertJson(md5s);

                        CalabashTools.FileIO.Write2File(auditFilePath, json, false);
                    }               
                }
   
            }
            catch
            {

            }
            // Only stored hashes that match every file give false, so AuditCongfig skips the
            // upload; otherwise it goes on.
            return isNeedSend;
        }

        #region 黑名单

        /// <summary>
        /// One handler serves every blacklist button. It compares sender by reference with each
        /// named button, and an unmatched sender does nothing.
        /// </summary>
        private void BlacklistButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == BlacklistAddButton)       ///添加按钮
            {
                ViewBLL.MainViewBLL.AddBlacklist(this);
            }
            else if (sender == BlacklistAddConfirmButton)       ///添加确认
            {
                ViewBLL.MainViewBLL.AddBlacklistConfirm(this);
            }
            else if (sender == BlacklistAddCancelButton)       ///添加取消
            {
                ViewBLL.MainViewBLL.AddBlacklistCancel(this);
            }
            else if (sender == BlacklistFirstPageButton)       ///首页按钮
            {
                ViewBLL.MainViewBLL.BlacklistFirstPageChanged(this);
            }
            else if (sender == BlacklistPreviousPageButton)       ///上一页
            {
                ViewBLL.MainViewBLL.BlacklistPreviousPageChanged(this);
            }
            else if (sender == BlacklistNextPageButton)       ///下一页
            {
                ViewBLL.MainViewBLL.BlacklistNextPageChanged(this);
            }
            else if (sender == BlacklistLastPageButton)       ///尾页
            {
                ViewBLL.MainViewBLL.BlacklistLastPageChanged(this);
            }
            else if (sender == BlacklistJumpPageButton)       ///跳转页
            {
                ViewBLL.MainViewBLL.BlacklistJumpPageChanged(this);
            }
            else if (sender == BlacklistClearButton)       ///清空信息
            {
                ViewBLL.MainViewBLL.ClearBlacklist(this);
            }
            else if (sender == BlacklistExportButton)       ///导出名单
            {
                // The list type is passed to ExportTxt as its enum name string.
                ViewBLL.MainViewBLL.ExportTxt(Convert.ToString(ListBLL.ListType.BlackList),this);
            }
            else if (sender == BlacklistImportButton)       ///导入名单
            {
                ViewBLL.MainViewBLL.ImportTxtBlack(this);
            }
        }

        #endregion

        #region 贵宾

        /// <summary>
        /// Mirrors BlacklistButton_Click for the VIP list controls.
        /// </summary>
        private void ViplistButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ViplistAddButton)       ///添加按钮
            {
                ViewBLL.MainViewBLL.AddViplist(this);
            }
            else if (sender == ViplistConfirmButton)       ///添加确认
            {
                ViewBLL.MainViewBLL.AddViplistConfirm(this);
            }
            else if (sender == ViplistCancelButton)       ///添加取消
            {
                ViewBLL.MainViewBLL.AddViplistCancel(this);
            }
            else if (sender == ViplistFirstPageButton)       ///首页按钮
            {
                ViewBLL.MainViewBLL.ViplistFirstPageChanged(this);
            }
            else if (sender == ViplistPreviousPageButton)       ///上一页
            {
                ViewBLL.MainViewBLL.ViplistPreviousPageChanged(this);
            }
            else if (sender == ViplistNextPageButton)       ///下一页
            {
                ViewBLL.MainViewBLL.ViplistNextPageChanged(this);
            }
            else if (sender == ViplistLastPageButton)       ///尾页
            {
                ViewBLL.MainViewBLL.ViplistLastPageChanged(this);
            }
            else if (sender == ViplistJumpPageButton)       ///跳转页
            {
                ViewBLL.MainViewBLL.ViplistJumpPageChanged(this);
            }
            else if (sender == ViplistClearButton)       ///清空信息
            {
                ViewBLL.MainViewBLL.ClearViplist(this);
            }
            else if (sender == ViplistExportButton)       ///导出名单
            {
                ViewBLL.MainViewBLL.ExportTxt(Convert.ToString(ListBLL.ListType.VipList),this);
            }
            else if (sender == ViplistImportButton)       ///导入名单
            {
                // Unlike the blacklist import, the VIP import is also handed LoginProxy.
                ViewBLL.MainViewBLL.ImportTxtVip(this,LoginProxy);
            }
        }

        #endregion

        #region 积分管理

        // 签到选择框
        private void SignInCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Each check box maps to one MainViewBLL method, which takes both the window and
            // settings.
            if (sender == SignInWantonlyCheckBox)
            {
                ViewBLL.MainViewBLL.SignInWantonlyFlag(this, settings);
            }
            else if (sender == SignInExtraIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInExtraIntegralFlag(this, settings);
            }
            else if (sender == SignInDanmuIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuIntegralFlag(this, settings);
            }
            else if (sender == SignInFreeGiftIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftIntegralFlag(this, settings);
            }
            else if (sender == SignInPayGiftIntegralCheckBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftIntegralFlag(this, settings);
            }
            else if (sender == SignInContinueBonusCheckBox)
            {
                ViewBLL.MainViewBLL.SignInContinueBonusFlag(this, settings);
            }
            else if (sender == SignInQueryScoreCheckBox)
            {
                ViewBLL.MainViewBLL.SignInQueryFlag(this, settings);
            }
        }

        // 文本框失去焦点
        private void SignInTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Keyword and numeric fields are handed over when they lose focus, not on each
            // keystroke.
            if (sender == SignInKeyWordsTextBox)
            {
                ViewBLL.MainViewBLL.SignInKeyWords(this, settings);
            }
            else if (sender == SignInBaseIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInBaseIntegral(this, settings);
            }
            else if (sender == SignInAudienceNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInAudienceNum(this, settings);
            }
            else if (sender == SignInExtraIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInExtraIntegral(this, settings);
            }
            else if (sender == SignInDanmuNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuNum(this, settings);
            }
            else if (sender == SignInDanmuIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInDanmuIntegral(this, settings);
            }
            else if (sender == SignInMaxDanmuIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxDanmuIntegral(this, settings);
            }
            else if (sender == SignInFreeGiftNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftNum(this, settings);
            }
            else if (sender == SignInFreeGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInFreeGiftIntegral(this, settings);
            }
            else if (sender == SignInMaxFreeGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxFreeGiftIntegral(this, settings);
            }
            else if (sender == SignInPayGiftNumTextBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftNum(this, settings);
            }
            else if (sender == SignInPayGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInPayGiftIntegral(this, settings);
            }
            else if (sender == SignInMaxPayGiftIntegralTextBox)
            {
                ViewBLL.MainViewBLL.SignInMaxPayGiftIntegral(this, settings);
            }
            else if (sender == SignInQueryDanmuTextBox)
            {
                ViewBLL.MainViewBLL.SignInQueryDanmu(this, settings);
            }
            else if (sender == SignInQueryIntervalTextBox)
            {
                // Unparsable text leaves num at 0. The value is then clamped to the box's
                // MinNumber..MaxNumber before SignInQueryInterval is called; e.g. with limits 5
                // and 60, "abc" becomes "5" and "99" becomes "60".
                int num = 0;
                Int32.TryParse(SignInQueryIntervalTextBox.Text, out num);
                if (num > SignInQueryIntervalTextBox.MaxNumber)
                {
                    SignInQueryIntervalTextBox.Text = Convert.ToString(SignInQueryIntervalTextBox.MaxNumber);
                }
                else if (num < SignInQueryIntervalTextBox.MinNumber)
                {
                    SignInQueryIntervalTextBox.Text = Convert.ToString(SignInQueryIntervalTextBox.MinNumber);
                }
                ViewBLL.MainViewBLL.SignInQueryInterval(this, settings);
            }
            else if (sender == SignInBonusDaysTextBoxOne)
            {
                // Ten rows of day and integral boxes share SignInContinueBonus; the box itself and
                // a BonusType name, days or integral, tell it which value changed.
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxOne, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days),this);
            }
            else if (sender == SignInBonusDaysTextBoxTwo)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxTwo, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxThree)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxThree, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxFour)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxFour, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxFive)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxFive, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxSix)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxSix, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxSeven)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxSeven, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxEight)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxEight, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxNine)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxNine, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusDaysTextBoxTen)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusDaysTextBoxTen, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.days), this);
            }
            else if (sender == SignInBonusIntegralTextBoxOne)
            {
                // Integral boxes pass BonusType.integral where the day boxes pass days.
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxOne, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxTwo)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxTwo, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxThree)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxThree, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxFour)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxFour, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxFive)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxFive, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxSix)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxSix, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxSeven)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxSeven, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxEight)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxEight, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxNine)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxNine, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
            else if (sender == SignInBonusIntegralTextBoxTen)
            {
                ViewBLL.MainViewBLL.SignInContinueBonus(SignInBonusIntegralTextBoxTen, settings, Convert.ToString(ViewBLL.MainViewBLL.BonusType.integral), this);
            }
        }

        /// <summary>
        /// Runs on every text change, unlike the lost-focus fields, and also hands over LoginProxy.
        /// </summary>
        private void SignInCutoffTimeTextBox_OnTextChanged(object sender, String text)
        {
            ViewBLL.MainViewBLL.SignInCutoffTime(this, settings,LoginProxy);
        }

        #region 签到按钮

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == SignInFlagButton)                   // 积分签到按钮
            {
                // The flag is updated before SignInIpcBLL.OpenSignIn is called with the same
                // settings.
                ViewBLL.MainViewBLL.SignInFlag(this, settings);

                BLL.SignInIpcBLL.OpenSignIn(settings);
            }
            else if (sender == SignInSearchButton)            // 签到搜索按钮
            {
                ViewBLL.MainViewBLL.SearchSignIn(this);
            }
            else if (sender == SignInClearSearchButton)       // 清空搜索框
            {
                // Only empties the box; the list is searched again when the search button or Enter
                // is used.
                SignInSearchTextBox.Text = String.Empty;
            }
        }

        private void SignInSearchTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same search as SignInSearchButton.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                ViewBLL.MainViewBLL.SearchSignIn(this);
            }
        }


        #endregion

        #region 切换积分管理TabControl刷新当前页面

        ///<summary>
        ///切换积分管理页签时刷新页面签到信息
        ///</summary>
        private void SignInManageTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ///循环所有页签，找到积分管理页签时刷新签到列表
            for (int i = 0; i < SignInManageTabControl.Items.Count; i++)
            {
                // An item that is not a TabItem ends the loop and the method at once.
                TabItem tabItem = SignInManageTabControl.Items[i] as TabItem;
                if (tabItem == null)
                {
                    return;
                }
                // The refresh runs whenever the tab control contains a tab with this header,
                // whichever tab is selected. SelectionChanged is a routed event, so selection
                // changes in selectors nested inside the tabs also arrive here.
                if (tabItem.Header.Equals(Encrypt.TEXT("积分管理")))
                {
                    // Goes back to the first page of the sign-in list.
                    ViewBLL.MainViewBLL.SignInFirstPageChanged(this);
                }
            }

        }

        #endregion

        #endregion

    }

}
