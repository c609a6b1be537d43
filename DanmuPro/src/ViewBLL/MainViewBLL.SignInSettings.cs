/*
 * Connects the sign-in settings controls on MainWindow to the stored Settings values and runs the
 * periodic sign-in data backup. The Bind methods read values from Settings and push them into
 * controls. The handler methods do the reverse: they read a control, check it where needed, and
 * save it. The gift-integral handlers edit a shared static list of per-platform configs and save
 * the whole list as JSON after each change. StartAutoBackupSignIn starts one background loop that
 * asks for a score export over IPC and zips the exported data into a dated folder.
 */
using DanmuPro.BLL;
using DanmuPro.Controls;
using NumberTextBox = DanmuPro.Controls.NumberTextBox;
using DanmuPro.Log;
using static DanmuPro.Model.SignInSettingModel.RuleSetting;
using static DanmuPro.Model.SignInSettingModel.ScoreSetting;
using DanmuPro.Model.Storage;
using DanmuPro.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    internal partial class MainViewBLL
    {
        #region 签到模块

        /// <summary>
        /// Fills one pair of continue-bonus text boxes from the stored bonus list. The pair is
        /// found through the days box's Tag, which is compared to each element's Name. Only the
        /// first matching element is used. If the settings, the parsed list or its elements are
        /// missing, the boxes are left unchanged.
        /// </summary>
        internal static void BindSignInContinueBonus(TextBox textBoxDays,TextBox textBoxIntegral, Settings settings)
        {
            if (textBoxDays == null || textBoxIntegral == null || settings == null)
                return;

            // The stored continue-bonus value is parsed into a BonusElementList through
            // SerializeJson. A null result means there is nothing to bind.
            BonusElementList jsonObj = CalabashTools.SerializeJson<BonusElementList>.Instance(settings.FindSignInContinueBonus());

            if (jsonObj == null || jsonObj.BonusElements == null)
                return;

            for(int i = 0; i < jsonObj.BonusElements.Count; i ++)
            {
                BonusElement element = jsonObj.BonusElements[i];

                // Both boxes are filled from the same element, so the days box's Tag alone decides
                // which element the integral box shows.
                if (Convert.ToString(textBoxDays.Tag).Equals(element.Name))
                {
                    textBoxDays.Text = Convert.ToString(element.ContinueDays);
                    textBoxIntegral.Text = Convert.ToString(element.ExtraIntegral);
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the stored query flag into the query-score check box. The other Bind methods work
        /// the same way: each does nothing when the window or settings is null.
        /// </summary>
        internal static void BindSignInQueryFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool queryFlag = settings.FindSignInQueryFlag();

            window.SignInQueryScoreCheckBox.IsChecked = queryFlag;
        }

        internal static void BindSignInQueryDanmu(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string queryDanmu = settings.FindSignInQueryDanmu();

            window.SignInQueryDanmuTextBox.Text = queryDanmu;
        }

        internal static void BindSignInQueryInterval(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int queryInterval = settings.FindSignInQueryInterval();

            window.SignInQueryIntervalTextBox.Text = Convert.ToString(queryInterval);
        }

        /// <summary>
        /// Loads the three auto-backup settings into their controls. These are the enable flag, the
        /// interval in minutes shown as text, and the destination folder path.
        /// </summary>
        internal static void BindAutoBackupSignIn(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            window.AutoBackupSignInCheckBox.IsChecked = settings.FindSignInIsAutoBackup();
            window.AutoBackupSignInIntervalTextBox.Text = settings.FindSignInAutoBackupInterval().ToString();
            window.AutoBackupSignInPathTextBox.Text = settings.FindSignInAutoBackupPath();
        }

        /// <summary>
        /// Starts the background backup loop at most once. The static backupTask field records the
        /// started task, so later calls return at once. Each pass re-checks the package, the
        /// settings and the external process before it asks for an export. Any failed check logs a
        /// warning and waits a full interval before it tries again.
        /// </summary>
        internal static void StartAutoBackupSignIn(MainWindow window, Settings settings)
        {
            if (backupTask!=null )
                return;

            backupTask = Task.Run(()=>
            {
                while(true)
                {
                    // The interval is read again on every pass, so a changed setting applies from
                    // the next cycle. For example, 30 minutes gives 30 * 60 * 1000 = 1,800,000 ms.
                    int intervalMinutes = settings.FindSignInAutoBackupInterval();
                    int interval = intervalMinutes * 60 * 1000;

                    try
                    {
                        // The export is skipped while the window has no package or the package's
                        // ExpiredDate is already in the past. A negative number of seconds left
                        // means the package has expired.
                        if (window == null || window.CurrentPackage == null || (window.CurrentPackage.ExpiredDate - DateTime.Now).TotalSeconds < 0)
                        {
                            Logger.Instance().LogSignInWarning(string.Format("套餐信息失效，签到数据无法自动导出！"), "MainViewBLL", "StartAutoBackupSignIn");
                            Thread.Sleep(interval);
                            continue;
                        }

                        // The export needs auto-backup turned on and a non-empty destination path.
                        // The interval is still read before this check, which uses settings
                        // without a null guard.
                        if (settings==null || !settings.FindSignInIsAutoBackup() || string.IsNullOrEmpty(settings.FindSignInAutoBackupPath()))
                        {
                            Logger.Instance().LogSignInWarning(string.Format("设置信息失效(未启用自动备份或者未设置备份文件存储位置)，签到数据无法自动导出！"), "MainViewBLL", "StartAutoBackupSignIn");
                            Thread.Sleep(interval);
                            continue;
                        }

                        // The export request is only sent when at least one process named
                        // AccountFramework is running. Otherwise the warning is logged and the
                        // cycle is skipped.
                        Process[] accProcess = Process.GetProcessesByName("AccountFramework");

                        if (accProcess == null || accProcess.Length==0)
                        {
                            Logger.Instance().LogSignInWarning(string.Format("AccountFramework服务未启动，签到数据无法自动导出！"), "MainViewBLL", "StartAutoBackupSignIn");
                            Thread.Sleep(interval);
                            continue;
                        }

                        // The export request is sent first, and the response handler is attached
                        // afterwards. The handler runs when ScoreStorage raises the response, not
                        // within this pass of the loop.
                        SignInIpcBLL.SendScoreExport();

                        // This assignment replaces any handler from an earlier cycle, so only one
                        // backup handler is attached at any time.
                        ScoreStorage.Instance().OnSendExportResp = (resp) =>
                        {
                            if (resp.CanExport == true)
                            {
                                // The destination path is read again when the response arrives, so
                                // it reflects the setting at that moment rather than at request
                                // time.
                                string dir = settings.FindSignInAutoBackupPath();

                                if (!CalabashTools.DirectoryBLL.DirectoryExsits(dir))
                                {
                                    CalabashTools.DirectoryBLL.CreateFolder(dir, FileAttributes.Normal);
                                }

                                // Backups are grouped into one subfolder per day. For example, a
                                // backup on 5 March 2024 goes under dir/20240305.
                                string subDir = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd"));

                                if (!CalabashTools.DirectoryBLL.DirectoryExsits(subDir))
                                {
                                    CalabashTools.DirectoryBLL.CreateFolder(subDir, FileAttributes.Normal);
                                }

                                // The file name comes from a date-time string from DateTimeBLL
                                // with ".zip" added. resp.Path, the location the exporter
                                // reported, is then compressed into that file.
                                string fileName = CalabashTools.DateTimeBLL.GetDateTimeYYMMDDHHMMSS2() + ".zip";

                                string filePath = Path.Combine(subDir, fileName);

                                CalabashTools.FileIO.Zip(resp.Path, filePath);

                                // The log entry records the zip path and the number of minutes
                                // until the next backup, taken from intervalMinutes.
                                Logger.Instance().LogSignInInfo(string.Format("签到数据自动导出成功！FilePath: {0}，下次备份时间：{1} 分钟后！", filePath, intervalMinutes), "MainViewBLL", "StartAutoBackupSignIn");
                            }
                            else
                            {
                                // The exporter refused the export, so nothing is written and the
                                // refusal is only logged.
                                Logger.Instance().LogSignInWarning(string.Format("ScoreExportResponse.CanExport = false，签到数据不能导出！"), "MainViewBLL", "StartAutoBackupSignIn");
                            }
                        };
                    }
                    catch(Exception ex)
                    {
                        // Errors raised during the checks or the IPC send are logged, and the loop
                        // keeps running after the normal sleep.
                        Logger.Instance().LogSignInError(string.Format("签到数据自动导出异常：{0}",ex.Message), "MainViewBLL", "StartAutoBackupSignIn");
                    }

                    // This sleep runs only on passes that reached the export request. Skipped
                    // passes already slept before their continue.
                    Thread.Sleep(interval);
                }
            });
        }

        /// <summary>
        /// Shows the stored sync time in a read-only TextBlock. The value is stored as text and is
        /// not parsed.
        /// </summary>
        internal static void BindSignInSyncTime(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string syncTime = settings.FindSignInSyncTime();

            window.SignInSyncTimeTextBlock.Text = syncTime;
        }

        internal static void BindSignInQueryAdress(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string queryAdress = settings.FindSignInQueryAdress();

            window.SignInQueryAdressTextBox.Text = queryAdress;
        }

        /// <summary>
        /// Toggles sign-in on or off. It first checks the cutoff time and keywords currently typed
        /// in the window. It then swaps the button style, saves the inverted flag, and locks or
        /// unlocks the rule controls through ChangeSignInStyle.
        /// </summary>
        internal static void SignInFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool wasSignInOn = settings.FindSignInFlag();
            string cutoffTime = window.SignInCutoffTimeTextBox.Text;
            string keyWords = window.SignInKeyWordsTextBox.Text;
            bool wantonlyFlag = settings.FindSignInWantonlyFlag();

            // An empty cutoff time blocks the toggle in both directions, including turning sign-in
            // off.
            if (string.IsNullOrEmpty(cutoffTime))
            {
                DialogBLL.Warning("截至时间不能为空", "警告", true);
                return;
            }

            // Keywords may only be empty when the flag read through FindSignInWantonlyFlag is set.
            if (string.IsNullOrEmpty(keyWords) && !wantonlyFlag)
            {
                DialogBLL.Warning("签到关键字不能为空", "警告", true);
                return;
            }

            // The 20-character limit applies whatever the wantonly flag is. For example, a
            // 21-character keyword blocks the toggle even when keywords are optional.
            if (keyWords.Length > 20)
            {
                DialogBLL.Warning("签到关键字长度不能大于20个字符", "警告", true);
                return;
            }

            Button btn = window.SignInFlagButton;
            // wasSignInOn is the state before the toggle, so "on" state gets the off style and vice
            // versa; the inverted value is then saved and passed on.
            btn.Style = wasSignInOn ? btn.FindResource("ButtonStyle_off") as Style : btn.FindResource("ButtonStyle_on") as Style;

            // The new state is saved before the controls are restyled, so Settings and the UI
            // agree once this method returns.
            settings.SaveSignInFlag(!wasSignInOn);

            // The new state is passed here, so turning sign-in on disables editing of the rules.
            ChangeSignInStyle(window, !wasSignInOn);
        }

        /// <summary>
        /// isEnable is the sign-in running state, and every control here is set to the opposite of
        /// it. When sign-in is running, the rule check boxes, keyword box, cutoff box and rule
        /// panel are all disabled.
        /// </summary>
        internal static void ChangeSignInStyle(MainWindow window,bool isEnable)
        {
            if (window == null)
                return;

            // ChangeStackPanelStyle gets !isEnable, so the check boxes are enabled only while
            // sign-in is off.
            UserControlBLL.ChangeStackPanelStyle(
                new List<CheckBox> {
                    window.SignInWantonlyCheckBox,
                    window.SignInDanmuIntegralCheckBox,
                    window.SignInFreeGiftIntegralCheckBox,
                    window.SignInPayGiftIntegralCheckBox,
                    window.SignInPayGiftIntegralCheckBox,
                    window.SignInExtraIntegralCheckBox,
                    window.SignInContinueBonusCheckBox,
                    window.SignInQueryScoreCheckBox
                },
                !isEnable);

            window.SignInKeyWordsTextBox.IsEnabled = isEnable ? false : true;
            window.SignInCutoffTimeTextBox.IsEnabled = isEnable ? false : true;
            window.SignInRuleStackPanel.IsEnabled = isEnable ? false : true;
        }

        /// <summary>
        /// Saves a new cutoff time and pushes it to the running danmu handler. It then notifies the
        /// other side over IPC. If the window has no handler or no date trigger, the time is still
        /// saved but the trigger and the IPC notice are skipped.
        /// </summary>
        internal static void SignInCutoffTime(MainWindow window, Settings settings, CalabashTools.Login.LoginProxy loginProxy)
        {
            if (window == null || settings == null)
                return;

            string cutoffTime = window.SignInCutoffTimeTextBox.Text;

            if (string.IsNullOrEmpty(cutoffTime))
            {
                DialogBLL.Warning("签到截至时间不能为空","警告",true);
                return;
            }

            // The text is saved as typed. Parsing happens only in the next step.
            settings.SaveSignInCutoffTime(cutoffTime);

            // The saved value is read back from the "settings.ini" Settings instance rather than
            // from the settings argument, and then parsed with GetDateTimeByString.
            DateTime dateTime = CalabashTools.DateTimeBLL.GetDateTimeByString(Settings.Instance("settings.ini").FindSignInCutoffTime());

            // Converts the time of day to seconds after midnight. For example, 23:30:15 gives
            // 23*3600 + 30*60 + 15 = 84615.
            int zeroPointSeekSecond = dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;

            if (window.signInDanmuListHandler == null || window.signInDanmuListHandler.dateTrigger == null)
                return;

            // The date trigger uses this offset as its daily reset point from now on.
            window.signInDanmuListHandler.dateTrigger.ZeroPointSeekSecond = zeroPointSeekSecond;

            // The IPC notice is sent only after the trigger has been updated.
            SignInIpcBLL.SendUserChanged(loginProxy);
        }

        /// <summary>
        /// Saves the sign-in keywords only if they are non-empty and at most 20 characters.
        /// Rejected input shows a warning and leaves the stored value unchanged.
        /// </summary>
        internal static void SignInKeyWords(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string keyWords = window.SignInKeyWordsTextBox.Text;

            if (string.IsNullOrEmpty(keyWords))
            {
                DialogBLL.Warning("签到关键字不能为空", "警告", true);
                return;
            }

            if (keyWords.Length > 20)
            {
                DialogBLL.Warning("签到关键字长度不能大于20个字符", "警告", true);
                return;
            }

            settings.SaveSignInKeyWords(keyWords);
        }

        /// <summary>
        /// Saves the wantonly flag and updates the keyword box to match. While sign-in is running
        /// the keyword box stays disabled whatever the flag is. Otherwise it is enabled only when
        /// the flag is cleared.
        /// </summary>
        internal static void SignInWantonlyFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool isWantonly = (bool)window.SignInWantonlyCheckBox.IsChecked? true : false;

            settings.SaveSignInWantonlyFlag(isWantonly);

            if (settings.FindSignInFlag())
            {
                window.SignInKeyWordsTextBox.IsEnabled = false;
                return;
            }

            window.SignInKeyWordsTextBox.IsEnabled = isWantonly ? false : true;
        }

        /// <summary>
        /// Saves the integer from the base-integral number box. The numeric handlers that follow do
        /// the same for their own boxes, with no range check here.
        /// </summary>
        internal static void SignInBaseIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int baseIntegral = window.SignInBaseIntegralTextBox.Number;

            settings.SaveSignInBaseIntegral(baseIntegral);
        }

        /// <summary>
        /// IsChecked.Value reads the box's current state. The value is saved directly, with no
        /// change to other controls.
        /// </summary>
        internal static void SignInExtraIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool isFlag = window.SignInExtraIntegralCheckBox.IsChecked.Value;

            settings.SaveSignInExtraIntegralFlag(isFlag);
        }

        internal static void SignInAudienceNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int audienceNum = window.SignInAudienceNumTextBox.Number;

            settings.SaveSignInAudienceNum(audienceNum);
        }

        internal static void SignInExtraIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int extraIntegral = window.SignInExtraIntegralTextBox.Number;

            settings.SaveSignInExtraIntegral(extraIntegral);
        }

        internal static void SignInDanmuIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool isFlag = (bool)window.SignInDanmuIntegralCheckBox.IsChecked;

            settings.SaveSignInDanmuIntegralFlag(isFlag);
        }

        internal static void SignInDanmuNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int danmuNum = window.SignInDanmuNumTextBox.Number;

            settings.SaveSignInDanmuUnitNum(danmuNum);
        }

        internal static void SignInDanmuIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int danmuIntegral = window.SignInDanmuIntegralTextBox.Number;

            settings.SaveSignInDanmuIntegral(danmuIntegral);
        }

        internal static void SignInMaxDanmuIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int maxDanmuIntegral = window.SignInMaxDanmuIntegralTextBox.Number;

            settings.SaveSignInMaxDanmuIntegral(maxDanmuIntegral);
        }

        /// <summary>
        /// Sets the free-gift switch in the current platform's gift config and saves the whole list
        /// as JSON. The next seven handlers use the same find-or-add pattern for one field each. An
        /// entry is matched by PlatformId. If no entry exists, a new one from GetCommonIntegralJson
        /// is appended.
        /// </summary>
        internal static void SignInFreeGiftIntegralFlag(MainWindow window, Settings settings)
        {
            // The method does nothing when the shared gift list is missing or empty, or when the
            // window has no platform config. So a new entry is only appended to a list that
            // already has entries for other platforms.
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;
                        
            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i ++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                
                // Only the first entry whose PlatformId matches is changed. The loop stops at that
                // entry.
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    bool isFlag = (bool)window.SignInFreeGiftIntegralCheckBox.IsChecked;
                    signInGiftConfig.IsFreeGiftIntegral = isFlag;
                    // The whole list is saved as JSON, so edits made earlier to other platforms'
                    // entries are saved too.
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            // id is still 0 when no entry matched. For example, with entries only for platforms 1
            // and 2, editing on platform 3 appends a new entry for platform 3.
            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                bool isFlag = (bool)window.SignInFreeGiftIntegralCheckBox.IsChecked;
                config.IsFreeGiftIntegral = isFlag;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting FreeGiftNum from its number
        /// box.
        /// </summary>
        internal static void SignInFreeGiftNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.FreeGiftNum = window.SignInFreeGiftNumTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.FreeGiftNum = window.SignInFreeGiftNumTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting FreeGiftIntegral from its
        /// number box.
        /// </summary>
        internal static void SignInFreeGiftIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.FreeGiftIntegral = window.SignInFreeGiftIntegralTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.FreeGiftIntegral = window.SignInFreeGiftIntegralTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting MaxFreeGiftIntegral from its
        /// number box.
        /// </summary>
        internal static void SignInMaxFreeGiftIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.MaxFreeGiftIntegral = window.SignInMaxFreeGiftIntegralTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.MaxFreeGiftIntegral = window.SignInMaxFreeGiftIntegralTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting the paid-gift switch from its
        /// check box.
        /// </summary>
        internal static void SignInPayGiftIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    bool isFlag = (bool)window.SignInPayGiftIntegralCheckBox.IsChecked;
                    signInGiftConfig.IsPayGiftIntegral = isFlag;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                bool isFlag = (bool)window.SignInPayGiftIntegralCheckBox.IsChecked;
                config.IsPayGiftIntegral = isFlag;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting PayGiftNum from its number
        /// box.
        /// </summary>
        internal static void SignInPayGiftNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.PayGiftNum = window.SignInPayGiftNumTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.PayGiftNum = window.SignInPayGiftNumTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting PayGiftIntegral from its
        /// number box.
        /// </summary>
        internal static void SignInPayGiftIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.PayGiftIntegral = window.SignInPayGiftIntegralTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.PayGiftIntegral = window.SignInPayGiftIntegralTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Find-or-add on the current platform's gift config, setting MaxPayGiftIntegral from its
        /// number box.
        /// </summary>
        internal static void SignInMaxPayGiftIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null || signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0 || window.platformConf == null)
                return;

            int id = 0;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                SignInGiftConfig signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];

                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId))
                {
                    signInGiftConfig.MaxPayGiftIntegral = window.SignInMaxPayGiftIntegralTextBox.Number;
                    settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
                    id += 1;
                    break;
                }
            }

            if (id == 0)
            {
                SignInGiftConfig config = GetCommonIntegralJson(window.platformConf.PlatformId);
                config.MaxPayGiftIntegral = window.SignInMaxPayGiftIntegralTextBox.Number;
                signInGiftConfigList.SignInGiftConfigs.Add(config);
                settings.SaveSignInGiftIntegralConfig(signInGiftConfigList.ToJson());
            }
        }

        /// <summary>
        /// Saves whether the continue-bonus rule is enabled, taken from its check box.
        /// </summary>
        internal static void SignInContinueBonusFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool isFlag = window.SignInContinueBonusCheckBox.IsChecked.Value;

            settings.SaveSignInContinueBonusFlag(isFlag);

            settings.FindSignInContinueBonus();
        }

        /// <summary>
        /// Checks an edited continue-bonus box and saves it. type says whether the box holds days
        /// or integral, matched by the BonusType member names. Rejected input shows a warning and
        /// resets the box to 0. That 0 is saved through SaveContinueBonus, so a rejected value
        /// never stays stored.
        /// </summary>
        internal static void SignInContinueBonus(NumberTextBox.IntTextBox textBox, Settings settings, string type, MainWindow window)
        {
            if (textBox == null || settings == null || window == null)
                return;

            BonusElementList bonusElementList = CalabashTools.SerializeJson<BonusElementList>.Instance(settings.FindSignInContinueBonus());

            if (bonusElementList == null || bonusElementList.BonusElements == null)
                return;

            for (int i = 0; i < bonusElementList.BonusElements.Count; i++)
            {
                BonusElement element = bonusElementList.BonusElements[i];

                // A value of 0 skips every check and goes straight to saving.
                if (textBox.Number == 0)
                    break;

                if (type.Equals(Convert.ToString(BonusType.days)))
                {
                    // A duplicate is an element that already has these days while the box's value
                    // has changed since LastText. For example, with stored days 3 and 7, typing 7
                    // into a box whose LastText is "5" is rejected and stored as 0. Re-saving an
                    // unchanged value passes.
                    if (element.ContinueDays.Equals(textBox.Number) && !textBox.LastText.Equals(Convert.ToString(textBox.Number)))
                    {
                        DialogBLL.Warning("设置不能重复", "警告", true);

                        textBox.Text = "0";

                        SaveContinueBonus(bonusElementList, textBox, type, settings);

                        return;
                    }

                    // One day is rejected as a streak length, and the box is reset to 0.
                    if (textBox.Number == 1)
                    {
                        DialogBLL.Warning("连续签到天数不能小于1天", "警告", true);
                        textBox.Text = "0";
                        SaveContinueBonus(bonusElementList, textBox, type, settings);
                        return;
                    }
                }
                else if (type.Equals(Convert.ToString(BonusType.integral)))
                {
                    // Integral can only be set on the element that this box's Tag names. That
                    // element needs non-zero days first.
                    if (textBox.Tag.Equals(element.Name) && element.ContinueDays == 0)
                    {
                        DialogBLL.Warning("连续签到天数不能为0（大于1天）", "警告", true);
                        textBox.Text = "0";
                        SaveContinueBonus(bonusElementList, textBox, type, settings);
                        return;
                    }
                }
            }

            // Reached when the value is 0, passes every check, or the list is empty.
            SaveContinueBonus(bonusElementList, textBox, type, settings);
        }

        /// <summary>
        /// Writes the box's number into the element whose Name equals the box's Tag. It sets days
        /// or integral according to type, then saves the whole list as JSON. If no element matches,
        /// nothing changes and nothing is saved.
        /// </summary>
        private static void SaveContinueBonus(BonusElementList bonusElementList, NumberTextBox.IntTextBox textBox, string type, Settings settings)
        {
            if (textBox == null || settings == null || bonusElementList == null)
                return;

            for (int i = 0; i < bonusElementList.BonusElements.Count; i++)
            {
                BonusElement element = bonusElementList.BonusElements[i];

                if (Convert.ToString(textBox.Tag).Equals(element.Name))
                {
                    if (type == Convert.ToString(BonusType.days))
                    {
                        element.ContinueDays = textBox.Number;
                    }
                    else if (type == Convert.ToString(BonusType.integral))
                    {
                        element.ExtraIntegral = textBox.Number;
                    }
                    // Rewrites the box text from Number, so the box shows the exact integer that
                    // was stored.
                    textBox.Text = Convert.ToString(textBox.Number);
                    settings.SaveSignInContinueBonus(bonusElementList.ToJson());
                    break;
                }
            }
        }

        /// <summary>
        /// Saves the query-score flag from its check box.
        /// </summary>
        internal static void SignInQueryFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            bool isFlag = window.SignInQueryScoreCheckBox.IsChecked.Value;

            settings.SaveSignInQueryFlag(isFlag);
        }

        /// <summary>
        /// Saves the query danmu text as typed, without checking it.
        /// </summary>
        internal static void SignInQueryDanmu(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string queryDanmu = window.SignInQueryDanmuTextBox.Text;

            settings.SaveSignInQueryDanmu(queryDanmu);
        }

        /// <summary>
        /// Saves the query interval as the integer from its number box.
        /// </summary>
        internal static void SignInQueryInterval(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            int queryInterval = window.SignInQueryIntervalTextBox.Number;

            settings.SaveSignInQueryInterval(queryInterval);
        }

        /// <summary>
        /// Saves the sync time shown in the TextBlock back to settings, as text.
        /// </summary>
        internal static void SignInSyncTime(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string syncTime = window.SignInSyncTimeTextBlock.Text;

            settings.SaveSignInSyncTime(syncTime);
        }

        /// <summary>
        /// Saves the query address text as typed, without checking it.
        /// </summary>
        internal static void SignInQueryAdress(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            string queryAdress = window.SignInQueryAdressTextBox.Text;

            settings.SaveSignInQueryAdress(queryAdress);
        }

        /// <summary>
        /// Builds the score list view: a fixed page of ten row controls and the first page of data.
        /// It also sets the current and total page numbers.
        /// </summary>
        internal static void InitSignInScore(MainWindow window,Settings settings)
        {
            if (window == null || settings == null)
                return;

            // Loads the score file path and makes sure the shared element list exists before any
            // rows are filled.
            InitSignInElementList(settings);

            // Ten reusable rows are created and hidden, which sets the page size. InitSignInDetail
            // later shows and fills the rows that have data.
            for(int i=0;i<10;i ++)
            {
                SignInElementViewModel signInElementViewModel = new SignInElementViewModel();

                window.SignInStackPanel.Children.Add(signInElementViewModel);

                SignInButtonChanged(window, signInElementViewModel);

                signInElementViewModel.Visibility = Visibility.Collapsed;
            }
            int currentPage = 1;

            int topRank = 0; 

            if (signInElementList == null)
                return;

            // A topRank of 0 starts the display at the first element.
            InitSignInDetail(window.SignInStackPanel, topRank);

            // Pages are rounded up. For example, 23 elements give ceil(2.3) = 3 pages.
            int totalPage = (int)Math.Ceiling(signInElementList.ElementNum / 10.0);
            // With no elements, the "none" panel is shown and the total is shown as 1, so the page
            // display never reads 1 of 0.
            if (totalPage == 0)
            {
                window.SignInNoneStackPanel.Visibility = Visibility.Visible;
                totalPage = 1;
            }
            window.SignInCurrentPageTextBlock.Text = currentPage.ToString();
            window.SignInTotalPageTextBlock.Text = totalPage.ToString();
        }

        /// <summary>
        /// Refreshes the static score file path on every call. The element list is created only
        /// once and kept afterwards.
        /// </summary>
        internal static void InitSignInElementList(Settings settings)
        {
            if (settings == null)
                return;

            signInFilePath = settings.FindSignInScorePath();

            if (signInElementList == null)
                signInElementList = new ScoreElementList();
        }

        /// <summary>
        /// Opens the inline form for adding a score entry. It refuses when the form is already open
        /// or when any visible row is being edited. It then clears the form inputs, hides the
        /// empty-list panel, and passes the paging controls to ChangePageButtonStyleIsEnable.
        /// </summary>
        internal static void AddSignIn(MainWindow window)
        {
            if (window == null)
                return;

            // A visible SignInBorder means an add is already in progress.
            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再添加，请完成添加后重试","警告",true);
                return;
            }

            // The scan starts at child 1, so child 0 is never checked. If any later child is not a
            // SignInElementViewModel, the method returns without opening the form.
            for (int i=1;i<window.SignInStackPanel.Children.Count;i++)
            {
                SignInElementViewModel viewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;

                if (viewModel == null)
                    return;

                // The last row is collapsed if it is visible.
                if (viewModel.Visibility == Visibility.Visible && i==window.SignInStackPanel.Children.Count-1)
                {
                    viewModel.Visibility = Visibility.Collapsed;
                }

                // Any visible row in edit mode blocks adding until the edit is finished.
                if (viewModel.Visibility == Visibility.Visible && viewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法添加，请完成编辑后重试", "警告", true);
                    return;
                }
            }

            // The form is shown and its four inputs are cleared, so old values from an earlier add
            // do not carry over.
            window.SignInBorder.Visibility = Visibility.Visible;
            window.SignInNickNameTextBox.Clear();
            window.SignInBalanceTextBox.Clear();
            window.SignInContinueDaysTextBox.Clear();
            window.SignInIntegralTextBox.Clear();

            window.SignInNoneStackPanel.Visibility = Visibility.Collapsed;

            // The six paging controls are passed to ChangePageButtonStyleIsEnable once the form is
            // open.
            ChangePageButtonStyleIsEnable(window.SignInFirstPageButton,window.SignInPreviousPageButton,window.SignInNextPageButton,window.SignInLastPageButton,window.SignInJumpPageButton,window.SignInJumpPageTextBox);
        }
        #endregion
    }
}
