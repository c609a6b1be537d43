/*
 * Restores every saved setting to its default after the user confirms in a dialog. The
 * confirmation callback writes the four built-in layout JSON resources to settings, then rewrites
 * each layout's per-role message formats from platformConf and saves those lists again. It then
 * resets the read-aloud, general and hotkey settings and empties the blacklist, VIP, speak-content
 * and speak-record lists, writing each emptied list back to its file. Only when every step reports
 * success does it queue refreshes of the main window's lists, push the new values into the open
 * settings window and show a success tip; otherwise it shows a failure tip.
 */
using CalabashTools;
using DanmuPro.Model;
using static DanmuPro.Model.BlacklistSettingModel;
using static DanmuPro.Model.DesktopSettingModel;
using static DanmuPro.Model.FullScreenSettingModel;
using static DanmuPro.Model.ObsSettingModel;
using static DanmuPro.Model.SpeakSettingModel;
using static DanmuPro.Model.TycoonListSettingModel;
using static DanmuPro.Model.TycoonSettingModel;
using DanmuPro.OtherModule;
using DanmuPro.ViewBLL;
using static DanmuPro.Model.DefaultConfigModel;

namespace DanmuPro.Support

{
    /// <summary>
    /// Stateless helper; every value it reads or writes is passed in or comes from the static lists
    /// on MainViewBLL.
    /// </summary>
    class SetDefaultSupport : ISupport
    {
        /// <summary>
        /// 恢复默认设置
        /// </summary>
        internal void SetDefault(Settings setting, MainWindow mainWindow,OtherProxy otherProxy, PlatformConf platformConf,SettingWindow settingWindow)
        {
            // settingWindow may be null here: without it the hotkey reset and the settings-window
            // refresh are skipped, but the rest of the restore still runs.
            if (setting == null || mainWindow == null || otherProxy == null || otherProxy.SpeakInfo == null || platformConf == null)
                return;

            // Nothing is changed until this callback receives the dialog result, and only the OK
            // result triggers the restore.
            DanmuPro.BLL.DialogBLL.Question("确定恢复默认设置吗？", "恢复默认设置", "确定", "取消", dr =>
            {
                if (Calabash.Dialog.DialogResult.OK == dr)
                {
                    //还原台bar上配置
                    string tycoonLayoutConfig = DanmuPro.Resources.DefaultLayoutResource.DefaultTycoonLayoutConfig;
                    // The raw resource JSON is saved first and then deserialized separately; the
                    // deserialized object is only used to decide whether the restore succeeded.
                    setting.SaveTycoonContent(tycoonLayoutConfig);
                    TycoonSetting resultTycoonSetting = SerializeJson<DanmuPro.Model.TycoonSettingModel.TycoonSetting>.Instance(tycoonLayoutConfig);

                    //还原桌面版默认设置
                    string desktopLayoutConfig = DanmuPro.Resources.DefaultLayoutResource.DefaultDesktopLayoutConfig;
                    // The desktop, OBS and full-screen lists are saved from the raw resources here
                    // and then saved again by the three format methods below, once their format
                    // strings have been replaced.
                    setting.SaveDesktopList(desktopLayoutConfig);
                    ItemDesktopListSetting resultDesktopListSetting = SerializeJson<DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting>.Instance(desktopLayoutConfig);

                    //还原obs版默认设置
                    string obsLayoutConfig = DanmuPro.Resources.DefaultLayoutResource.DefaultOBSLayoutConfig;
                    setting.SaveOBSList(obsLayoutConfig);
                    ItemObsListSetting resultObsListSetting = SerializeJson<DanmuPro.Model.ObsSettingModel.ItemObsListSetting>.Instance(obsLayoutConfig);

                    //还原全屏版默认设置
                    string fullScreenLayoutConfig = DanmuPro.Resources.DefaultLayoutResource.DefaultFullScreenLayoutConfig;
                    setting.SaveFullList(fullScreenLayoutConfig);
                    SerializeJson<DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting>.Instance(fullScreenLayoutConfig);
                    // These three calls must come after the list saves above, because each one
                    // finishes by saving its list again and so overwrites the plain resource
                    // version with the platform-specific formats.
                    SaveDesktopFormatSetting(setting, platformConf);
                    SaveOBSFormatSetting(setting,platformConf);
                    SaveFullFormatSetting(setting, platformConf);

                    //还原朗读汇总默认设置
                    setting.SetReadSummarySettingsToDefault();

                    //还原朗读弹幕默认设置
                    setting.SetReadDanmuSettingsToDefault();
                    // After every read category has been reset, only danmu reading is switched on;
                    // follow, gift, join and notice reading are saved as off.
                    setting.SaveReadDanmu(true);

                    //还原朗读关注默认设置
                    setting.SetReadFollowSettingsToDefault();
                    setting.SaveReadFollow(false);
                    //还原朗读打赏默认设置
                    setting.SetReadGiftSettingsToDefault();
                    setting.SaveReadGift(false);
                    //还原朗读进房默认设置
                    setting.SetReadJoinSettingsToDefault();
                    setting.SaveReadJoin(false);
                    //还原朗读通知默认设置
                    setting.SetReadNoticeSettingsToDefault();
                    setting.SaveReadNotice(false);
                    //还原朗读关注默认设置
                    setting.SetSpeakFollowToDefault();
                    //还原朗读打赏默认设置
                    setting.SetSpeakGiftToDefault();
                    //还原朗读进房默认设置
                    setting.SetSpeakJoinToDefault();

                    //还原配置默认设置
                    setting.SetConfigSettingDefault();

                    //还原热键默认
                    SetConfigHotKeyDefault(setting,otherProxy, settingWindow);

                    //黑名单默认设置
                    bool blresult = false;
                    //保存手动弹幕用户
                    bool vpresult = false;
                    //还原朗读内容默认设置
                    bool speakContentresult = false;
                    //还原朗读记录默认设置
                    bool speakRecordresult = false;


                    // Each of the four lists is cleared in memory and the emptied list is written
                    // to its file. If a list or its element collection is null, its flag stays
                    // false and the whole restore ends with the failure tip.
                    if (MainViewBLL.blacklistElementList != null && MainViewBLL.blacklistElementList.Elements != null)
                    {
                        MainViewBLL.blacklistElementList.Elements.Clear();
                        string blacklistFilePath = MainViewBLL.blacklistFilePath;
                        blresult = BLL.ListBLL.WriteListJsonToFile<Model.BlacklistSettingModel.ElementList>(MainViewBLL.blacklistElementList, blacklistFilePath);
                    }
                    if (MainViewBLL.viplistElementList != null && MainViewBLL.viplistElementList.Elements != null)
                    {
                        MainViewBLL.viplistElementList.Elements.Clear();
                        string viplistFilePath = MainViewBLL.viplistFilePath;
                        vpresult = BLL.ListBLL.WriteListJsonToFile<Model.TycoonListSettingModel.ElementList>(MainViewBLL.viplistElementList, viplistFilePath);
                    }

                    // The speak content and record lists get their file paths from settings, not
                    // from MainViewBLL like the blacklist and VIP lists.
                    if (otherProxy.SpeakInfo.ContentList != null && otherProxy.SpeakInfo.ContentList.ContentElements != null)
                    {
                        otherProxy.SpeakInfo.ContentList.ContentElements.Clear();
                        string speakPath = setting.FindSpeakContentPath();
                        speakContentresult = BLL.ListBLL.WriteListJsonToFile<ContentElementList>(otherProxy.SpeakInfo.ContentList, speakPath);
                    }
                    if (otherProxy.SpeakInfo.RecordList != null && otherProxy.SpeakInfo.RecordList.RecordElements != null)
                    {
                        otherProxy.SpeakInfo.RecordList.RecordElements.Clear();
                        string speakPath = setting.FindSpeakRecordPath();
                        speakRecordresult = BLL.ListBLL.WriteListJsonToFile<RecordElementList>(otherProxy.SpeakInfo.RecordList, speakPath);
                    }

                    // Success requires all three parsed layouts and all four list writes to
                    // succeed; any single false result skips every UI refresh.
                    if (resultTycoonSetting != null && resultDesktopListSetting != null && resultObsListSetting != null && fullScreenLayoutConfig!=null && blresult && vpresult && speakContentresult && speakRecordresult)
                    {
                        //刷新高级弹幕设置列表                        
                        try
                        {
                            // Each refresh is queued on the main window's dispatcher rather than
                            // called directly, so it runs on the UI thread; items queued at the
                            // same priority run in the order they were queued.
                            mainWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                mainWindow.RefreshDesktopList();
                            }));

                            mainWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                mainWindow.RefreshOBSList();
                            }));
                            mainWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                mainWindow.RefreshFullList();
                            }));
                            //显示朗读记录
                            mainWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                mainWindow.InitSpeakAndReadInfo();
                            }));
                            //基础设置界面选择框恢复默认值
                            if (settingWindow != null)
                            {
                                // The settings window is refreshed by reading the restored values
                                // back out of settings, so it shows what was actually saved.
                                SetSettingWindowCheckBoxDefault(setting, settingWindow);
                                SetSettingWindowTextBoxDefault(setting, settingWindow);
                                SetSettingWindowRadioButtonDefault(setting, settingWindow);
                            }
                        }
                        catch { }

                        // The tip is shown after the try block, so it is reached even when a UI
                        // update throws.
                        DanmuPro.BLL.DialogBLL.Tip("恢复成功", "提示");
                    }
                    else {
                        DanmuPro.BLL.DialogBLL.Tip("恢复失败", "提示");
                    }
                }
            });
        }


        /// <summary>
        /// 桌面版格式
        /// </summary>
        private void SaveDesktopFormatSetting(Settings setting, PlatformConf platformConf)
        {
            // Rewrites the format strings of every desktop layout item from the desktop platform
            // configuration, saves the list, then gives the tycoon setting the same formats with
            // two placeholders removed.
            if (setting == null || setting.desktopSetting == null||setting.desktopSetting.desktopListSetting == null || platformConf == null || platformConf.DesktopConf == null)
                return;
            ItemDesktopListSetting resultDesktopListSetting = setting.desktopSetting.desktopListSetting;
            // Each item receives the same set of formats: four danmu formats (fans, anchor,
            // manager, super), free and paid gift, fans and super join, follow and sign-in.
            for (int i = 0; i < resultDesktopListSetting.list.Count; i++)
            {
                ItemDesktopListSetting.ShowItem item = resultDesktopListSetting.list[i];
                if (item == null)
                    return;
                //设置弹幕格式规则
                item.FunctSetting.DanmuSetting.AudiFormat = platformConf.DesktopConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = platformConf.DesktopConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = platformConf.DesktopConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = platformConf.DesktopConf.DanmuConf.SuperConf.Format;
                //设置礼物格式规则
                item.FunctSetting.GiftSetting.FreeFormat = platformConf.DesktopConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = platformConf.DesktopConf.GiftConf.PayConf.Format;
                //设置进房格式规则
                item.FunctSetting.JoinSetting.JoinFormat = platformConf.DesktopConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = platformConf.DesktopConf.JoinConf.SuperConf.Format;
                //设置关注格式规则
                item.FunctSetting.FollowSetting.FollowFormat = platformConf.DesktopConf.FollowConf.Format;
                //设置签到格式规则
                item.FunctSetting.SignInSetting.SignInFormat = platformConf.DesktopConf.SignInConf.Format;
            }
            // The updated list is serialized back to JSON and saved, replacing the version saved
            // from the raw resource.
            setting.SaveDesktopList(resultDesktopListSetting.ToJson());
            // The tycoon bar reuses the desktop formats with "$role$" and "$level$" removed; for
            // example "[$time$]$role$$level$$userName$: $text$" becomes "[$time$]$userName$:
            // $text$". The anchor and manager danmu formats are not copied to it. This block
            // changes only the in-memory tycoon setting and does not save it.
            if(setting.tycoonSetting != null && setting.tycoonSetting.tycoonSetting != null)
            {
                setting.tycoonSetting.tycoonSetting.FunctSetting.DanmuSetting.AudiFormat = platformConf.DesktopConf.DanmuConf.FansConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.FreeFormat = platformConf.DesktopConf.GiftConf.FreeConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.PayFormat = platformConf.DesktopConf.GiftConf.PayConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.JoinFormat = platformConf.DesktopConf.JoinConf.FansConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.SuperFormat = platformConf.DesktopConf.JoinConf.SuperConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.FollowSetting.FollowFormat = platformConf.DesktopConf.FollowConf.Format.Replace("$role$", "").Replace("$level$", "");
                setting.tycoonSetting.tycoonSetting.FunctSetting.SignInSetting.SignInFormat = platformConf.DesktopConf.SignInConf.Format.Replace("$role$", "").Replace("$level$", "");
            }

        }
        /// <summary>
        /// OBS版格式
        /// </summary>
        private void SaveOBSFormatSetting(Settings setting,PlatformConf platformConf)
        {
            // Same rewrite as the desktop method, but the values come from platformConf.OBSConf
            // and there is no tycoon step.
            if (setting == null || setting.desktopSetting == null || setting.obsSetting.obsListSetting == null || platformConf == null || platformConf.OBSConf == null)
                return;
            ItemObsListSetting resultObsListSetting = setting.obsSetting.obsListSetting;
            // Copies the same ten format fields as the desktop loop onto each OBS layout item.
            for (int i = 0; i < resultObsListSetting.list.Count; i++)
            {
                ItemObsListSetting.ShowItem item = resultObsListSetting.list[i];
                if (item == null)
                    return;
                //设置弹幕格式规则
                item.FunctSetting.DanmuSetting.AudiFormat = platformConf.OBSConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = platformConf.OBSConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = platformConf.OBSConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = platformConf.OBSConf.DanmuConf.SuperConf.Format;
                //设置礼物格式规则
                item.FunctSetting.GiftSetting.FreeFormat = platformConf.OBSConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = platformConf.OBSConf.GiftConf.PayConf.Format;
                //设置进房格式规则
                item.FunctSetting.JoinSetting.JoinFormat = platformConf.OBSConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = platformConf.OBSConf.JoinConf.SuperConf.Format;
                //设置关注格式规则
                item.FunctSetting.FollowSetting.FollowFormat = platformConf.OBSConf.FollowConf.Format;
                //设置签到格式规则
                item.FunctSetting.SignInSetting.SignInFormat = platformConf.OBSConf.SignInConf.Format;
            }
            // Saves the updated OBS list, replacing the copy saved from the raw resource.
            setting.SaveOBSList(resultObsListSetting.ToJson());
        }

        /// <summary>
        /// 全屏版格式
        /// </summary>
        private void SaveFullFormatSetting(Settings setting, PlatformConf platformConf)
        {
            // Same rewrite as the desktop method, using platformConf.FullScreenConf for the
            // values.
            if (setting == null || setting.desktopSetting == null || setting.fullScreenSetting.fullScreenListSetting == null || platformConf == null || platformConf.FullScreenConf == null)
                return;
            ItemFullScreenListSetting resultFullScreenListSetting = setting.fullScreenSetting.fullScreenListSetting;
            // Copies the same ten format fields onto each full-screen layout item.
            for (int i = 0; i < resultFullScreenListSetting.list.Count; i++)
            {
                ItemFullScreenListSetting.ShowItem item = resultFullScreenListSetting.list[i];
                if (item == null)
                    return;
                //设置弹幕格式规则
                item.FunctSetting.DanmuSetting.AudiFormat = platformConf.FullScreenConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = platformConf.FullScreenConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = platformConf.FullScreenConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = platformConf.FullScreenConf.DanmuConf.SuperConf.Format;
                //设置礼物格式规则
                item.FunctSetting.GiftSetting.FreeFormat = platformConf.FullScreenConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = platformConf.FullScreenConf.GiftConf.PayConf.Format;
                //设置进房格式规则
                item.FunctSetting.JoinSetting.JoinFormat = platformConf.FullScreenConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = platformConf.FullScreenConf.JoinConf.SuperConf.Format;
                //设置关注格式规则
                item.FunctSetting.FollowSetting.FollowFormat = platformConf.FullScreenConf.FollowConf.Format;
                //设置签到格式规则
                item.FunctSetting.SignInSetting.SignInFormat = platformConf.FullScreenConf.SignInConf.Format;
            }
            // Saves the updated full-screen list, replacing the copy saved from the raw resource.
            setting.SaveFullList(resultFullScreenListSetting.ToJson());
        }
        /// <summary>
        /// Resets the connect and pause-connect hotkeys to a new, empty HotkeyCell and clears their
        /// text boxes. It does nothing if the settings window or the speak key list is missing.
        /// </summary>
        private void SetConfigHotKeyDefault(Settings setting, OtherProxy otherProxy,SettingWindow settingWindow)
        {
            if (otherProxy == null || otherProxy.SpeakInfo == null || otherProxy.SpeakInfo.KeyList == null || setting == null || settingWindow == null)
                return;
            // Each text box is cleared before its empty hotkey is saved, so the window never shows
            // a hotkey that is no longer stored.
            settingWindow.SetConnectDanmuHotkeyTextBox.Text = string.Empty;
            HotkeyCell defaultConnectHotkey = new HotkeyCell ();
            setting.SaveSetConnentDanmu(defaultConnectHotkey);

            settingWindow.SetPauseConnectHotkeyTextBox.Text = string.Empty;
            HotkeyCell defaultDisconnectHotkey = new HotkeyCell();
            setting.SaveSetPauseConnect(defaultDisconnectHotkey);
        }
        /// <summary>
        /// 配置界面CheckBox恢复默认设置
        /// </summary>
        private void SetSettingWindowCheckBoxDefault(Settings setting, SettingWindow settingWindow)
        {
            // Re-reads each general option from settings and reflects it in the settings window's
            // check boxes.
            if (setting == null || settingWindow == null)
                return;
            // Each log check box and its path text box read the same flag, so the path can only be
            // edited while that kind of logging is turned on.
            settingWindow.SetLogAllCheckBox.IsChecked = setting.FindSetLogAllFlag();
            settingWindow.SetLogAllPathTextBox.IsEnabled = setting.FindSetLogAllFlag();

            settingWindow.SetLogDanmuCheckBox.IsChecked = setting.FindSetLogDanmuFlag();
            settingWindow.SetLogDanmuPathTextBox.IsEnabled= setting.FindSetLogDanmuFlag();

            settingWindow.SetLogGiftCheckBox.IsChecked = setting.FindSetLogGiftFlag();
            settingWindow.SetLogGiftPathTextBox.IsEnabled = setting.FindSetLogGiftFlag();


            settingWindow.SetLogSigninCheckBox.IsChecked = setting.FindSetLogSigninFlag();
            settingWindow.SetLogSigninPathTextBox.IsEnabled = setting.FindSetLogSigninFlag();

            settingWindow.SetShowQuitCheckBox.IsChecked = setting.FindSetShowQuitFlag();

            settingWindow.SetMianTaskbarCheckBox.IsChecked = setting.FindSetMainTaskbar();

            settingWindow.SetDanmuListTaskbarCheckBox.IsChecked = setting.FindSetDanmuListTaskbar();

            settingWindow.SetSpeadHardwareCheckBox.IsChecked = setting.FindSetSpeadHardware();
        }
        /// <summary>
        /// 配置界面TextBox恢复默认设置
        /// </summary>
        private void SetSettingWindowTextBoxDefault(Settings setting, SettingWindow settingWindow)
        {
            // Fills the log path text boxes and hotkey text boxes from the restored settings.
            if (setting == null || settingWindow == null)
                return;
            settingWindow.SetLogAllPathTextBox.Text = setting.FindSetLogAll();
            settingWindow.SetLogDanmuPathTextBox.Text = setting.FindSetLogDanmu();
            settingWindow.SetLogGiftPathTextBox.Text = setting.FindSetLogGift();
            settingWindow.SetLogSigninPathTextBox.Text = setting.FindSetLogSignin();
            //判断是否为空
            if (setting.FindSetConnentDanmuHotkey() == null)
            {
                return ;
            }
            // The text box shows the hotkey's Display string rather than the stored cell.
            settingWindow.SetConnectDanmuHotkeyTextBox.Text = setting.FindSetConnentDanmuHotkey().Display;
            if (setting.FindSetPauseConnectHotkey() == null)
            {
                return;
            }
            settingWindow.SetPauseConnectHotkeyTextBox.Text = setting.FindSetPauseConnectHotkey().Display;
        }
        /// <summary>
        /// 配置界面RadioButton恢复默认设置
        /// </summary>
        private void SetSettingWindowRadioButtonDefault(Settings setting, SettingWindow settingWindow)
        {
            if (setting == null || settingWindow == null )
                return;
            // The quit-behaviour radio buttons follow the stored flags.
            settingWindow.SetDireceQuitRadioButton.IsChecked = setting.FindSetDirectQuit();
            settingWindow.SetMinimizeRaidoButton.IsChecked = setting.FindSetMinimize();
            // The save-rate choice is not read from settings; the second option is always
            // selected.
            settingWindow.SaveRate2RadioButton.IsChecked = true;
        }
    }
}
