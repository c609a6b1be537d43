/*
 * Loads stored "Speak" reply settings and sign-in settings into the controls of a MainWindow, and
 * writes control changes back to Settings. Each Bind method reads one value, either from Settings
 * or from the class-level readDict and signInGiftConfigList, and pushes it into a control. Each
 * Changed handler reads one control, calls the matching Save method, and often also flips the
 * Visibility or IsEnabled of related controls. The Speak Bind methods post their control writes
 * through window.Dispatcher.BeginInvoke, but the sign-in Bind methods write controls directly and
 * so need the UI thread. The gift, follow and join format handlers share LimitSpeakFormat to cap
 * every line at 50 characters before a format is stored.
 */
using Calabash.Platform.Model;
using Calabash.Tools.Model;
using Calabash.Dialog;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.Support;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CalabashTools;
using System.Threading;

namespace DanmuPro.ViewBLL
{
    /// <summary>
    /// 业务逻辑
    /// </summary>
    partial class MainViewBLL
    {

        #region    有人进来提示    

        /// <summary>
        /// 绑定:有人进来提示
        /// </summary>
        internal static void BindSpeakJoinIsMinLevel(MainWindow window, Settings settings)
        {
            // Returns silently on a null window or settings and leaves the controls as they are.
            // Almost every method in this file opens with the same guard.
            if (window == null || settings == null)
                return;

            // The flag is read on the calling thread, and only the control writes are posted
            // through the window's dispatcher. This lets the method be called off the UI thread,
            // but the check box and panel update asynchronously, after this method has returned.
            bool isChecked = settings.FindSpeakIsJoinMinLevel();

            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                window.SpeakIsJoinMinLevelCheckBox.IsChecked = isChecked;
                // The minimum-level panel is visible only when the flag is true, which is the same
                // rule IsSpeakJoinMinLevelChanged applies when the user ticks the box.
                window.SpeakJoinMinLevelWrapPanel.Visibility = isChecked == true ? Visibility.Visible : Visibility.Collapsed;

            }));
        }

        /// <summary>
        /// 绑定:有人进来提示内容
        /// </summary>
        internal static void BindSpeakJoinFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // A null or empty stored format returns early, so the text box keeps whatever text it
            // already had.
            var content = settings.FindSpeakJoinFormat();
            if (string.IsNullOrEmpty(content))
                return;

            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // The format is read from settings again inside the posted delegate. The
                // DanmuConfig.NEW_LINE markers it holds are turned back into Environment.NewLine
                // so the box shows real line breaks; SpeakJoinFormatChanged performs the opposite
                // replacement before saving.
                window.SpeakJoinFormatTextBox.Text = settings.FindSpeakJoinFormat().Replace(DanmuConfig.NEW_LINE, System.Environment.NewLine);

            }));
        }
        /// <summary>
        /// 绑定:有人进来提示若干秒冷却
        /// </summary>
        internal static void BindSpeakJoinCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // Convert.ToString gives an empty string for a null object, so this single check
            // returns on both a null value and a value whose text is empty. Any other value is
            // written to the box as its ToString text.
            var content = settings.FindSpeakJoinCoolDown();
            if (string.IsNullOrEmpty(Convert.ToString(content)))
                return;

            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                window.SpeakJoinCoolDownTextBox.Text = settings.FindSpeakJoinCoolDown().ToString();

            }));
        }
        /// <summary>
        /// 绑定:有人进来提示等级下拉列表
        /// </summary>
        internal static void BindSpeakJoinMinLevel(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            if (window == null || settings == null)
                return;

            // readDict is shared across the class. While it is null or empty the method returns
            // before the combo box gets any items, so no default selection is applied either.
            if (readDict == null || readDict.Count == 0)
                return;

            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Each combo item displays the dictionary entry's Value, and SelectedValuePath
                // "Key" makes SelectedValue the entry's Key; SpeakJoinMinLevelChanged relies on
                // this when it saves the selection.
                window.SpeakJoinMinLevelComboBox.ItemsSource = readDict;
                window.SpeakJoinMinLevelComboBox.DisplayMemberPath = "Value";
                window.SpeakJoinMinLevelComboBox.SelectedValuePath = "Key";

            }));

            // The stored minimum level is turned into a LevelModel by GetLevelModel, using the
            // client proxy. A null result leaves the combo box with no selection.
            string content = settings.FindSpeakJoinMinLevel();
            LevelModel levelModel = GetLevelModel(content, clientProxy);

            // 设置默认选中值
            if (levelModel == null)
                return;

            // Both posts go to the same dispatcher at Normal priority, and items of equal priority
            // run in the order they were posted. ItemsSource and SelectedValuePath are therefore
            // already set when SelectedValue receives the level, so the value has items to match
            // against.
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                window.SpeakJoinMinLevelComboBox.SelectedValue = levelModel.Level;


            }));
        }

        /// <summary>
        /// 限制格式
        /// </summary>
        internal static bool LimitSpeakFormat(string format)

        {
            // Returns true as soon as one line of the format is longer than 50 characters, and
            // false otherwise, including for a null or empty format. For example, "Hi" followed by
            // Environment.NewLine and a 60-character line splits into lengths 2 and 60; the loop
            // breaks on the second line and returns true.
            bool isOverstepLength = false;

            if (string.IsNullOrEmpty(format))
                return isOverstepLength;

            // Splits only on Environment.NewLine and drops empty pieces, so blank lines never
            // count. A bare line feed is not a separator here, so text joined by bare line feeds
            // is measured as one long line.
            string[] arrRtfContent = format.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var rtfContent in arrRtfContent)
            {
                // Length counts UTF-16 code units. A line of exactly 50 characters passes, and a
                // 51st character makes it fail.
                if (rtfContent.Length > 50)
                {
                    isOverstepLength = true;
                    break;
                }
            }

            return isOverstepLength;
        }

        /// <summary>
        /// 是否启用感谢送礼
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftChanged(MainWindow window, Settings settings)
        {

            // Saves the thank-gift check box state through SaveSpeakGiftFlag, then enables or
            // disables the three gift inputs to match. IsChecked.Value expects a two-state box: a
            // null IsChecked makes Value throw InvalidOperationException. The same holds for every
            // check-box handler below.
            if (window == null || settings == null)
                return;

            //  窗口:感谢送礼       
            bool isChecked = window.SpeakIsGiftCheckBox.IsChecked.Value;

            // 状态:启用感谢送礼
            settings.SaveSpeakGiftFlag(isChecked);


            // Disabling the format, merge-seconds and cooldown boxes blocks editing only; the
            // values already stored for them are not touched.
            window.SpeakGiftFormatTextBox.IsEnabled = isChecked == true ? true : false;
            window.SpeakGiftMergeSecondTextBox.IsEnabled = isChecked == true ? true : false;
            window.SpeakGiftCoolDownTextBox.IsEnabled = isChecked == true ? true : false;
        }



        /// <summary>
        /// 是否启用感谢送礼大额
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftVipChanged(MainWindow window, Settings settings)
        {
            // Only stores the large-gift flag; no other control changes, unlike
            // IsSpeakGiftChanged.
            if (window == null || settings == null)
                return;


            //是否启用：感谢送礼大额
            bool isChecked = window.SpeakIsGiftVipCheckBox.IsChecked.Value;

            //  状态:启用：感谢送礼大额
            settings.SaveSpeakIsGiftVip(isChecked);
        }


        /// <summary>
        /// 是否按角色感谢送礼改变
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftRoleChanged(MainWindow window, Settings settings)
        {
            // The role flag is saved first, and only then is the role panel shown or hidden.
            if (window == null || settings == null)
                return;

            //是否:按角色感谢送礼改变
            bool isChecked = window.SpeakIsGiftRoleCheckBox.IsChecked.Value;

            //保存是否:按角色感谢送礼
            settings.SaveSpeakIsGiftRole(isChecked);

            // Collapsing the role panel changes no stored role setting, so the manager,
            // super-manager and audience flags keep their last saved values while it is hidden.
            window.SpeakIsGiftRoleWrapPanel.Visibility = (isChecked == true ? Visibility.Visible : Visibility.Collapsed);
        }




        /// <summary>
        /// 是否触发房管：感谢送礼
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the manager flag for gift thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否触发房管：感谢送礼
            bool isChecked = window.SpeakIsGiftManagerCheckBox.IsChecked.Value;

            // 状态:是否触发房管：感谢送礼
            settings.SaveSpeakIsGiftManager(isChecked);

        }

        /// <summary>
        /// 是否触发超管：感谢送礼
        /// </summary>
        internal static void IsSpeakGiftSuperManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the super-manager flag for gift thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;

            //是否触发超管：感谢送礼
            bool isChecked = window.SpeakIsGiftSuperManagerCheckBox.IsChecked.Value;

            // 状态:是否触发超管：感谢送礼
            settings.SaveSpeakIsGiftSuperManager(isChecked);
        }


        /// <summary>
        /// 是否触发观众：感谢送礼
        /// </summary>
        internal static void IsSpeakGiftAudienceChanged(MainWindow window, Settings settings)
        {
            // Stores the audience flag for gift thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;

            //是否触发观众：感谢送礼
            bool isChecked = window.SpeakIsGiftAudienceCheckBox.IsChecked.Value;

            // 状态:是否触发观众：感谢送礼
            settings.SaveSpeakIsGiftAudience(isChecked);
        }


        /// <summary>
        /// 按用户等级感谢送礼
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftMinLevelChanged(MainWindow window, Settings settings)
        {
            // Saves the minimum-level flag, then shows the gift minimum-level panel only while the
            // flag is true.
            if (window == null || settings == null)
                return;


            //是否:按用户等级感谢送礼
            bool isChecked = window.SpeakIsGiftMinLevelCheckBox.IsChecked.Value;

            //保存是否选中:按用户等级感谢送礼
            settings.SaveSpeakIsGiftMinLevel(isChecked);

            window.SpeakGiftMinLevelWrapPanel.Visibility = (isChecked == true ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// 感谢送礼格式变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakGiftFormatChanged(MainWindow window, Settings settings)
        {
            // Either saves the gift format or, when a line is too long, rewrites the text box with
            // shortened lines and returns without saving.
            if (window == null || settings == null)
                return;


            // Trim removes leading and trailing whitespace, including trailing line breaks, before
            // any check. An empty result returns without saving, so clearing the box keeps the
            // previously stored format.
            string present = window.SpeakGiftFormatTextBox.Text.Trim();
            if (string.IsNullOrEmpty(present))
            {
                return;
            }


            // LimitSpeakFormat decides the branch: any line longer than 50 characters sends the
            // text through the rebuild below instead of the save.
            if (LimitSpeakFormat(present) == true)
            {
                // The same split as in LimitSpeakFormat, so blank lines vanish from the rebuilt
                // text. For example, "Hi", an empty line and a 55-character line become "Hi",
                // Environment.NewLine and the first 50 of the 55 characters.
                string[] arrInrichpresent = present.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string outpresent = string.Empty;
                // Each kept line is cut to at most 50 characters and followed by
                // Environment.NewLine, except the last line, so the rebuilt text never ends with a
                // break. The two outer branches append in the same way and differ only in the
                // Substring cut.
                for (int i = 0; i < arrInrichpresent.Length; i++)
                {
                    string rtfContent = arrInrichpresent[i];
                    if (rtfContent.Length > 50)
                    {
                        rtfContent = rtfContent.Substring(0, 50);
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                    else
                    {
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                }

                // The shortened text goes back into the box, and the caret moves to its end so
                // that typing continues after the last character.
                window.SpeakGiftFormatTextBox.Text = outpresent;
                window.SpeakGiftFormatTextBox.SelectionStart = outpresent.Length;

                present = outpresent;
                // This call saves nothing. The format is stored only on a later call whose text
                // passes LimitSpeakFormat.
                return;
            }

            //保存感谢送礼格式
            present = present.Replace(System.Environment.NewLine, DanmuConfig.NEW_LINE);
            // Line breaks were just replaced by DanmuConfig.NEW_LINE, so the stored gift format
            // contains that marker in place of real breaks.
            settings.SaveSpeakGiftFormat(present);

        }

        /// <summary>
        /// 感谢送礼礼物合并秒数变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakGiftMergeSecondChanged(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;



            // Blank text returns before Number is read, so clearing the box keeps the stored merge
            // seconds. Otherwise the box's Number value is saved without further range checks
            // here.
            if (string.IsNullOrEmpty(window.SpeakGiftMergeSecondTextBox.Text.Trim()))
            {
                return;
            }

            //感谢送礼礼物合并秒数
            int mergeSecond = window.SpeakGiftMergeSecondTextBox.Number;

            //状态:感谢送礼礼物合并秒数
            settings.SaveSpeakGiftMergeSecond(mergeSecond);
        }

        /// <summary>
        /// 感谢送礼若干秒冷却变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakGiftCdChanged(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // Same rule as the merge seconds: a blank box saves nothing, and any other text saves
            // the box's Number as the gift cooldown.
            if (string.IsNullOrEmpty(window.SpeakGiftCoolDownTextBox.Text.Trim()))
            {
                return;
            }

            //感谢送礼若干秒冷却
            int eachCD = window.SpeakGiftCoolDownTextBox.Number;

            //感谢送礼若干秒冷却
            settings.SaveSpeakGiftCoolDown(eachCD);
        }

        /// <summary>
        /// 感谢送礼金额下拉框变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        /// <param name="clientProxy"></param>
        internal static void SpeakGiftMinLevelChanged(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            // Unlike the check-box handlers, this one also returns on a null clientProxy, because
            // GetLevelJson needs the proxy to build the stored string.
            if (window == null || settings == null || clientProxy == null)
                return;

            var selectedLevel = window.SpeakGiftMinLevelComboBox.SelectedValue;
            // A null SelectedValue, meaning no selection, returns without saving, so the previous
            // gift minimum level stays stored.
            if (selectedLevel == null)
                return;

            // The stored value is the string GetLevelJson builds from the selected value and the
            // client proxy, not the raw selected value.
            string content = GetLevelJson(selectedLevel, clientProxy);
            settings.SaveSpeakGiftMinLevel(content);
        }


        /// <summary>
        /// 是否礼物变消费变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakGiftPayChanged(MainWindow window, Settings settings)
        {
            // Only stores the pay-gift flag; no other control changes.
            if (window == null || settings == null)
                return;


            //是否：付费礼物感谢
            bool isChecked = window.SpeakThankPayGiftCheckBox.IsChecked.Value;

            //是否：付费礼物感谢
            settings.SaveSpeakPayGift(isChecked);
        }
        #endregion 

        #region    关注感谢

        /// <summary>
        /// 是否启用：关注感谢
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakFollowChanged(MainWindow window, Settings settings)
        {
            // Saves the thank-follow flag, then enables or disables the follow format and cooldown
            // boxes. The follow role and level controls are not touched here.
            if (window == null || settings == null)
                return;

            //是否启用：感谢关注
            bool isChecked = window.SpeakIsFollowCheckBox.IsChecked.Value;

            // 状态:启用感谢关注
            settings.SaveSpeakFollowFlag(isChecked);



            // As in IsSpeakGiftChanged, disabling only blocks editing; the stored format and
            // cooldown stay as they are.
            window.SpeakFollowFormatTextBox.IsEnabled = isChecked == true ? true : false;
            window.SpeakFollowCoolDownTextBox.IsEnabled = isChecked == true ? true : false;
        }

        /// <summary>
        /// 是否该启用按角色感谢关注
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakFollowRoleChanged(MainWindow window, Settings settings)
        {
            // Saves the follow-by-role flag before changing what is shown.
            if (window == null || settings == null)
                return;

            //是否:感谢关注按角色
            bool isChecked = window.SpeakIsFollowRoleCheckBox.IsChecked.Value;

            //保存是否感谢关注按角色
            settings.SaveSpeakIsFollowRole(isChecked);

            // Unlike the gift and join handlers, which toggle one wrap panel, this one shows or
            // hides the three role check boxes one by one. Their checked states and stored flags
            // are left as they are.
            if (isChecked == false)
            {
                window.SpeakIsFollowManagerCheckBox.Visibility = Visibility.Collapsed;
                window.SpeakIsFollowSuperManagerCheckBox.Visibility = Visibility.Collapsed;
                window.SpeakIsFollowAudienceCheckBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                window.SpeakIsFollowManagerCheckBox.Visibility = Visibility.Visible;
                window.SpeakIsFollowSuperManagerCheckBox.Visibility = Visibility.Visible;
                window.SpeakIsFollowAudienceCheckBox.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// 是否：开启感谢关注触发房管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakFollowManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the manager flag for follow thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否：开启感谢关注触发房管
            bool isChecked = window.SpeakIsFollowManagerCheckBox.IsChecked.Value;

            //是否：开启感谢关注触发房管
            settings.SaveSpeakIsFollowManager(isChecked);
        }

        /// <summary>
        /// 是否：开启感谢关注触发超管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakFollowSuperManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the super-manager flag for follow thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否：开启感谢关注触发超管
            bool isChecked = window.SpeakIsFollowSuperManagerCheckBox.IsChecked.Value;

            //是否：开启感谢关注触发超管
            settings.SaveSpeakIsFollowSuperManager(isChecked);
        }

        /// <summary>
        /// 是否：开启感谢关注触发观众
        /// </summary>
        internal static void IsSpeakFollowAudienceChanged(MainWindow window, Settings settings)
        {
            // Stores the audience flag for follow thanks only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否：开启感谢关注触发观众
            bool isChecked = window.SpeakIsFollowAudienceCheckBox.IsChecked.Value;

            //是否：开启感谢关注触发观众
            settings.SaveSpeakIsFollowAudience(isChecked);
        }

        /// <summary>
        /// 按用户等级感谢关注
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakFollowMinLevelChanged(MainWindow window, Settings settings)
        {
            // Saves the follow minimum-level flag, then shows the follow level combo box only
            // while the flag is true.
            if (window == null || settings == null)
                return;


            //是否:按用户等级感谢关注
            bool isChecked = window.SpeakIsFollowMinLevelCheckBox.IsChecked.Value;

            //保存是否选中:按用户等级感谢关注
            settings.SaveSpeakIsFollowMinLevel(isChecked);

            // Here the combo box itself is toggled, where the gift and join handlers toggle a
            // surrounding wrap panel.
            window.SpeakFollowMinLevelComboBox.Visibility = (isChecked == true ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// 感谢关注格式变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakFollowFormatChanged(MainWindow window, Settings settings)
        {
            // Follows the same steps as SpeakGiftFormatChanged, applied to the follow format box
            // and SaveSpeakFollowFormat.
            if (window == null || settings == null)
                return;


            // Trimmed text that is empty returns early, so clearing the box keeps the stored
            // follow format.
            string present = window.SpeakFollowFormatTextBox.Text.Trim();
            if (string.IsNullOrEmpty(present))
            {
                return;
            }

            // A line over 50 characters makes the box's text be rebuilt with each line cut to 50
            // and blank lines dropped, and then the method returns unsaved.
            if (LimitSpeakFormat(present) == true)
            {
                string[] arrInrichpresent = present.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string outpresent = string.Empty;
                for (int i = 0; i < arrInrichpresent.Length; i++)
                {
                    string rtfContent = arrInrichpresent[i];
                    if (rtfContent.Length > 50)
                    {
                        rtfContent = rtfContent.Substring(0, 50);
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                    else
                    {
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                }

                window.SpeakFollowFormatTextBox.Text = outpresent;
                // The caret goes to the end of the rebuilt text so that further typing appends.
                window.SpeakFollowFormatTextBox.SelectionStart = outpresent.Length;

                present = outpresent;
                // Nothing is saved on this path; only a later call with text within the limit
                // stores the follow format.
                return;
            }


            //保存感谢关注格式
            present=present.Replace(System.Environment.NewLine, DanmuConfig.NEW_LINE);
            // The stored follow format holds DanmuConfig.NEW_LINE wherever the box had a line
            // break.
            settings.SaveSpeakFollowFormat(present);
        }

        /// <summary>
        /// 感谢关注若干秒冷却变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakFollowCdChanged(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // A blank box returns before Number is read, so clearing it keeps the stored follow
            // cooldown.
            if (string.IsNullOrEmpty(window.SpeakFollowCoolDownTextBox.Text.Trim()))
            {
                return;
            }

            //感谢关注若干秒冷却
            int eachCD = window.SpeakFollowCoolDownTextBox.Number;

            //感谢关注若干秒冷却
            settings.SaveSpeakFollowCoolDown(eachCD);
        }

        /// <summary>
        /// 关注感谢最低等级下拉框变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        /// <param name="clientProxy"></param>
        internal static void SpeakFollowMinLevelChanged(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            // A null clientProxy also returns here, since GetLevelJson needs it.
            if (window == null || settings == null || clientProxy == null)
                return;

            var selectedLevel = window.SpeakFollowMinLevelComboBox.SelectedValue;
            // No selection returns without saving, so the previous follow minimum level stays
            // stored.
            if (selectedLevel == null)
                return;

            // Stores the string that GetLevelJson builds from the selection, in the same way as
            // the gift and join level handlers.
            string content = GetLevelJson(selectedLevel, clientProxy);
            settings.SaveSpeakFollowMinLevel(content);
        }
        #endregion

        #region   有人进来提示

        /// <summary>
        /// 是否启用有人进来提示
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinChanged(MainWindow window, Settings settings)
        {
            // Saves the join-prompt flag, then enables or disables the join format and cooldown
            // boxes.
            if (window == null || settings == null)
                return;

            //是否启用：有人进来提示
            bool isChecked = window.SpeakIsJoinCheckBox.IsChecked.Value;

            // 状态:启用有人进来提示
            settings.SaveSpeakJoinFlag(isChecked);


            // Disabling only blocks editing; the stored join format and cooldown stay as they are.
            window.SpeakJoinFormatTextBox.IsEnabled = isChecked == true ? true : false;
            window.SpeakJoinCoolDownTextBox.IsEnabled = isChecked == true ? true : false;
        }

        /// <summary>
        /// 是否启用有人进来提示大额
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinVipChanged(MainWindow window, Settings settings)
        {
            // Only stores the large-amount join flag; no other control changes.
            if (window == null || settings == null)
                return;


            //是否启用：有人进来提示大额
            bool isChecked = window.SpeakIsJoinVipCheckBox.IsChecked.Value;

            //  状态:启用有人进来提示大额
            settings.SaveSpeakIsJoinVip(isChecked);
        }

        /// <summary>
        /// 是否按角色有人进来提示
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinRoleChanged(MainWindow window, Settings settings)
        {
            // Saves the join-by-role flag, then shows the join role panel only while it is true;
            // hiding the panel leaves the stored role flags unchanged.
            if (window == null || settings == null)
                return;

            //是否:按角色有人进来提示
            bool isChecked = window.SpeakIsJoinRoleCheckBox.IsChecked.Value;

            //保存是否选中:启用：按角色有人进来提示
            settings.SaveSpeakIsJoinRole(isChecked);

            window.SpeakIsJoinRoleWrapPanel.Visibility = (isChecked == true ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// 是否触发房管:有人进来提示
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the manager flag for the join prompt only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否触发房管：有人进来提示
            bool isChecked = window.SpeakIsJoinManagerCheckBox.IsChecked.Value;

            // 状态:是否触发房管：有人进来提示
            settings.SaveSpeakIsJoinManager(isChecked);
        }

        /// <summary>
        /// 是否触发超管:有人进来提示
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinSuperManagerChanged(MainWindow window, Settings settings)
        {
            // Stores the super-manager flag for the join prompt only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否触发超管：有人进来提示
            bool isChecked = window.SpeakIsJoinSuperManagerCheckBox.IsChecked.Value;

            // 状态:是否触发超管：有人进来提示
            settings.SaveSpeakIsJoinSuperManager(isChecked);
        }

        /// <summary>
        /// 是否触发观众:有人进来提示
        /// </summary>
        internal static void IsSpeakJoinAudienceChanged(MainWindow window, Settings settings)
        {
            // Stores the audience flag for the join prompt only; nothing on screen changes.
            if (window == null || settings == null)
                return;


            //是否触发观众：有人进来提示
            bool isChecked = window.SpeakIsJoinAudienceCheckBox.IsChecked.Value;

            // 状态:是否触发观众：有人进来提示
            settings.SaveSpeakIsJoinAudience(isChecked);
        }


        /// <summary>
        /// 按用户等级有人进来提示
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void IsSpeakJoinMinLevelChanged(MainWindow window, Settings settings)
        {
            // Saves the join minimum-level flag. The panel rule below matches the one
            // BindSpeakJoinIsMinLevel applies on load, so the panel looks the same after a reload.
            if (window == null || settings == null)
                return;


            //是否:按用户等级有人进来提示
            bool isChecked = window.SpeakIsJoinMinLevelCheckBox.IsChecked.Value;

            //保存是否选中:按用户等级有人进来提示
            settings.SaveSpeakIsJoinMinLevel(isChecked);

            window.SpeakJoinMinLevelWrapPanel.Visibility = (isChecked == true ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// 有人进来提示格式
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakJoinFormatChanged(MainWindow window, Settings settings)
        {
            // Follows the same steps as SpeakGiftFormatChanged, applied to the join format box and
            // SaveSpeakJoinFormat.
            if (window == null || settings == null)
                return;


            // Trimmed text that is empty returns early, so clearing the box keeps the stored join
            // format.
            string present = window.SpeakJoinFormatTextBox.Text.Trim();
            if (string.IsNullOrEmpty(present))
            {
                return;
            }

            // A line over 50 characters makes the box be rewritten with lines cut to 50 characters
            // and blank lines removed, and then the method returns unsaved.
            if (LimitSpeakFormat(present) == true)
            {
                string[] arrInrichpresent = present.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string outpresent = string.Empty;
                for (int i = 0; i < arrInrichpresent.Length; i++)
                {
                    string rtfContent = arrInrichpresent[i];
                    if (rtfContent.Length > 50)
                    {
                        rtfContent = rtfContent.Substring(0, 50);
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                    else
                    {
                        if (i == arrInrichpresent.Length - 1)
                        {
                            outpresent += rtfContent;

                        }
                        else
                        {
                            outpresent += rtfContent + System.Environment.NewLine;

                        }
                    }
                }

                window.SpeakJoinFormatTextBox.Text = outpresent;
                window.SpeakJoinFormatTextBox.SelectionStart = outpresent.Length;

                present = outpresent;
                // Returning here means the rebuilt join format is stored only when a later call
                // finds every line within 50 characters.
                return;
            }

            //保存有人进来提示格式
            present = present.Replace(System.Environment.NewLine, DanmuConfig.NEW_LINE);
            // The join format is saved with DanmuConfig.NEW_LINE in place of line breaks, and
            // BindSpeakJoinFormat maps the marker back to Environment.NewLine when it fills the
            // box.
            settings.SaveSpeakJoinFormat(present);
        }

        /// <summary>
        /// 有人进来提示若干秒冷却变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void SpeakJoinCdChanged(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // A blank box returns before Number is read, so clearing it keeps the stored join
            // cooldown.
            if (string.IsNullOrEmpty(window.SpeakJoinCoolDownTextBox.Text.Trim()))
            {
                return;
            }

            //有人进来提示若干秒冷却
            int eachCD = window.SpeakJoinCoolDownTextBox.Number;

            //有人进来提示若干秒冷却
            settings.SaveSpeakJoinCoolDown(eachCD);
        }

        /// <summary>
        /// 有人进来提示等级下拉框变化
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        /// <param name="clientProxy"></param>
        internal static void SpeakJoinMinLevelChanged(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            // A null clientProxy also returns here, since GetLevelJson needs it.
            if (window == null || settings == null || clientProxy == null)
                return;

            var selectedLevel = window.SpeakJoinMinLevelComboBox.SelectedValue;
            // No selection returns without saving, so the previous join minimum level stays
            // stored.
            if (selectedLevel == null)
                return;

            // BindSpeakJoinMinLevel set SelectedValuePath to "Key", so the value handed to
            // GetLevelJson is the key of the chosen readDict entry.
            string content = GetLevelJson(selectedLevel, clientProxy);
            settings.SaveSpeakJoinMinLevel(content);
        }

        #endregion

        #region   自动回复

        /// <summary>
        /// 绑定：启用：关键词是否使用随机后缀贴纸
        /// </summary>
        internal static void BindSpeakContentRandSuf(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;


            // The random-suffix flag is read on the calling thread, and only the check box write
            // is posted to the dispatcher.
            bool isChecked = settings.FindSpeakContentRandSuf();

            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // Runs asynchronously after BindSpeakContentRandSuf has returned.
                window.SpeakContetRandSuf.IsChecked = isChecked;
            }));
        }

        /// <summary>
        /// 改变:启用：关键词是否使用随机后缀贴纸
        /// </summary>
        internal static void SpeakContentRandSufChanged(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;


            // The check box is read at once, on the thread that raised the change.
            bool isChecked = window.SpeakContetRandSuf.IsChecked.Value;

            // The save is posted to the dispatcher rather than done inline, so
            // SaveSpeakContentRandSuf runs asynchronously after this handler returns.
            window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // 状态:启用：关键词是否使用随机后缀贴纸
                settings.SaveSpeakContentRandSuf(isChecked);

            }));
        }
        #endregion  

        #region   签到相关

        /// <summary>
        /// 初始化签到礼物单位
        /// </summary>
        internal static void InitSignInGiftUnit(MainWindow window)
        {
            // Sets up the labels and visibility of the pay-gift and free-gift rows of the sign-in
            // rules. The pay row depends on the client proxy's default currency, and the free row
            // on the window's platform sign-in config.
            if (window == null)
                return;

            string presentName = string.Empty;

            // The pay-gift row is shown only when ClientProxy.Instance() reports a default
            // currency; otherwise it is collapsed.
            if (ClientProxy.Instance().DefaultCurrency != null)
            {
                window.SignInPayGiftWrapPanel.Visibility = Visibility.Visible;

                presentName = ClientProxy.Instance().DefaultCurrency.Name;
                // The label has three parts: the currency name sits between two Encrypt.TEXT
                // strings. The free-gift label below is built the same way around FreeUnit.
                window.SignInPayGiftTextBlock.Text = String.Format(@"{0}{1}{2}", Encrypt.TEXT("个"), presentName, Encrypt.TEXT("，获得"));
            }
            else
            {
                window.SignInPayGiftWrapPanel.Visibility = Visibility.Collapsed;
            }

            // A missing platform config or sign-in config returns here. The pay row has already
            // been handled by then, and the free-gift row keeps its current visibility.
            if (window.platformConf == null || window.platformConf.SignInConf == null)
                return;

            string giftTxt = window.platformConf.SignInConf.FreeUnit;
            // An empty FreeUnit hides the free-gift row; a non-empty one shows it with a label
            // built from that unit.
            if (string.IsNullOrEmpty(giftTxt))
            {
                window.SignInFreeGiftWrapPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                window.SignInFreeGiftWrapPanel.Visibility = Visibility.Visible;

                window.SignInFreeGiftTextBlock.Text = String.Format(@"{0}{1}{2}", Encrypt.TEXT("个"), giftTxt, Encrypt.TEXT("，获得"));
            }
        }

        /// <summary>
        /// 初始签到规则
        /// </summary>
        /// <param name="settings"></param>
        internal static void InitSignInGiftConfig(Settings settings)
        {
            // Deserializes the stored gift-integral JSON into the class-level
            // signInGiftConfigList. The free- and pay-gift Bind methods below read that list and
            // return early while it is null or empty, so this has to run before them.
            if (settings == null)
                return;

            //保存参数
            signInGiftConfigList = SerializeJson<SignInSettingModel.RuleSetting.SignInGiftConfigList>.Instance(settings.FindSignInGiftIntegralConfig());
        }

        /// <summary>
        /// 签到-增加按钮是否显示
        /// </summary>
        internal static void CanSignInAddDisplay(MainWindow window, Settings settings, MainSupport support)
        {
            // Returns unless settings, window, the window's room and support are all present.
            if (settings == null || window == null || window.room == null || support == null)
                return;

            //签到-增加按钮是否显示
            bool isPlay = support.CanSignInAddEnable(window.room.PlatformId);
            // CanSignInAddEnable, given the room's platform id, decides both whether the add
            // button works and which of two styles it gets. FindResource throws if either style
            // key cannot be found.
            window.SignInAddButton.IsEnabled = isPlay == true ? true : false;
            window.SignInAddButton.Style = isPlay == true ? window.SignInAddButton.FindResource("RadiusButtonStyle_blue") as Style : window.SignInAddButton.FindResource("RadiusButtonStyle_blue_noclick2") as Style;
        }

        /// <summary>
        /// 绑定:签到开启
        /// </summary>
        internal static void BindSignInFlag(MainWindow window, Settings settings)
        {
            // Unlike the Speak Bind methods, this method and the sign-in Bind methods after it
            // write controls directly, without the dispatcher, so they must be called on the
            // window's UI thread.
            if (window == null || settings == null)
                return;


            //绑定:签到开启
            var openBtn = window.SignInFlagButton;
            // The flag just read is written straight back with SaveSignInFlag, so the stored value
            // matches the one shown on the button.
            bool isChecked = settings.FindSignInFlag();
            settings.SaveSignInFlag(isChecked);

            // The on or off style reflects the flag, and the flag is then passed to
            // ChangeSignInStyle for the rest of the sign-in view.
            openBtn.Style = isChecked == true ? openBtn.FindResource("ButtonStyle_on") as Style : openBtn.FindResource("ButtonStyle_off") as Style;

            //视图样式
            ChangeSignInStyle(window, isChecked);
        }

        /// <summary>
        /// 绑定:截止时间
        /// </summary>
        internal static void BindSignInCutoffTime(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // The cutoff time is read as a string and parsed below.
            var cutoffTime = settings.FindSignInCutoffTime();

            try
            {
                // An empty cutoff string returns here, inside the try, and leaves the time box
                // untouched.
                if (string.IsNullOrEmpty(cutoffTime))
                    return;

                // Convert.ToDateTime parses with the current culture. A string it cannot parse
                // throws and is handled by the catch below.
                window.SignInCutoffTimeTextBox.DateTime = Convert.ToDateTime(cutoffTime);
            }
            catch
            {
                // Falls back to 22:00:00. A time-only string parses to today's date at that time,
                // so the box shows 22:00.
                window.SignInCutoffTimeTextBox.DateTime = Convert.ToDateTime("22:00:00");
            }
        }

        /// <summary>
        /// 绑定:关键词
        /// </summary>
        internal static void BindSignInKeyWords(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var keyWords = settings.FindSignInKeyWords();
            // Copies the stored keywords into the box as they are; their enabled state is set by
            // BindSignInWantonlyFlag.
            window.SignInKeyWordsTextBox.Text = keyWords;
        }


        /// <summary>
        /// 绑定：是否关键词签到为空时弹幕任意内容可签到
        /// </summary>
        internal static void BindSignInWantonlyFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            //绑定：是否关键词签到为空时弹幕任意内容可签到
            bool isChecked = settings.FindSignInWantonlyFlag();

            // The check box shows the stored any-content flag, and the keyword box's enabled state
            // follows from it and from the sign-in flag.
            window.SignInWantonlyCheckBox.IsChecked = isChecked;

            //状态-是否开启签到
            if (settings.FindSignInFlag())
            {
                // While sign-in is switched on, the keyword box is always disabled, whatever the
                // any-content flag is.
                window.SignInKeyWordsTextBox.IsEnabled = false;
            }
            else
            {
                // With sign-in off, the keyword box is editable only when any-content signing is
                // off. For example, sign-in off with the flag true disables it, and sign-in off
                // with the flag false enables it.
                window.SignInKeyWordsTextBox.IsEnabled = isChecked == true ? false : true;
            }
        }

        /// <summary>
        /// 绑定:基础积分
        /// </summary>
        internal static void BindSignInBaseIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var n = settings.FindSignInBaseIntegral();
            // Convert.ToString writes the base integral using the current culture.
            window.SignInBaseIntegralTextBox.Text = Convert.ToString(n);
        }

        /// <summary>
        /// 绑定：是否额外积分开启
        /// </summary>
        internal static void BindSignInExtraIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            //绑定：是否额外积分开启
            bool isChecked = settings.FindSignInExtraIntegralFlag();

            // Shows the stored extra-integral flag; no other control changes here.
            window.SignInExtraIntegralCheckBox.IsChecked = isChecked;
        }

        /// <summary>
        /// 绑定：人数限制
        /// </summary>
        internal static void BindSignInAudienceNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var audienceNum = settings.FindSignInAudienceNum();
            // The audience limit is shown as its string form; this method does no range check.
            window.SignInAudienceNumTextBox.Text = Convert.ToString(audienceNum);
        }

        /// <summary>
        /// 绑定:额外积分
        /// </summary>
        internal static void BindSignInExtraIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var n = settings.FindSignInExtraIntegral();
            // Shows the stored extra integral as text, using the current culture.
            window.SignInExtraIntegralTextBox.Text = Convert.ToString(n);
        }




        /// <summary>
        /// 绑定：是否弹幕积分开启
        /// </summary>
        internal static void BindSignInDanmuIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            //绑定：是否弹幕积分开启
            bool isChecked = settings.FindSignInDanmuIntegralFlag();

            // Shows the stored danmu-integral flag; no other control changes here.
            window.SignInDanmuIntegralCheckBox.IsChecked = isChecked;
        }

        /// <summary>
        /// 绑定:多少条弹幕
        /// </summary>
        internal static void BindSignInDanmuNum(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var n = settings.FindSignInDanmuUnitNum();
            // Shows how many danmu make up one scoring unit, taken from FindSignInDanmuUnitNum.
            window.SignInDanmuNumTextBox.Text = Convert.ToString(n);
        }

        /// <summary>
        /// 绑定:多少条弹幕（积分）
        /// </summary>
        internal static void BindSignInDanmuIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var n = settings.FindSignInDanmuIntegral();
            // Shows the integral awarded per danmu unit.
            window.SignInDanmuIntegralTextBox.Text = Convert.ToString(n);
        }


        /// <summary>
        /// 绑定:弹幕获取最高分
        /// </summary>
        internal static void BindSignInMaxDanmuIntegral(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            var n = settings.FindSignInMaxDanmuIntegral();
            // Shows the stored cap on integral earned from danmu.
            window.SignInMaxDanmuIntegralTextBox.Text = Convert.ToString(n);
        }


        /// <summary>
        /// 绑定：启用：免费礼物签到
        /// </summary>
        internal static void BindSignInFreeGiftIntegralFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            // Returns while InitSignInGiftConfig has not produced a non-empty list. All seven gift
            // Bind methods below share this guard.
            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            // Without a platform config there is no platform id to match against, so the check box
            // is left unchanged.
            if (window.platformConf == null)
                return;

            // Scans the list for the first entry whose PlatformId equals the window's platform id
            // and uses only that entry. When no entry matches, the control keeps its current
            // state.
            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var isChecked = signInGiftConfig.IsFreeGiftIntegral;

                window.SignInFreeGiftIntegralCheckBox.IsChecked = isChecked;

                // Stops at the first match, so a later entry with the same platform id has no
                // effect.
                break;
            }
        }

        /// <summary>
        /// 绑定:免费礼物数量
        /// </summary>
        internal static void BindSignInFreeGiftNum(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as
            // BindSignInFreeGiftIntegralFlag.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftNum = signInGiftConfig.FreeGiftNum;

                // Writes the matched entry's free-gift count as text; with no matching entry the
                // box keeps its text.
                window.SignInFreeGiftNumTextBox.Text = Convert.ToString(giftNum);

                break;
            }
        }

        /// <summary>
        /// 绑定:免费礼物积分
        /// </summary>
        internal static void BindSignInFreeGiftIntegral(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as
            // BindSignInFreeGiftIntegralFlag.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftIntegral = signInGiftConfig.FreeGiftIntegral;

                // Writes the integral per free-gift unit from the matched entry.
                window.SignInFreeGiftIntegralTextBox.Text = Convert.ToString(giftIntegral);

                break;
            }
        }

        /// <summary>
        /// 绑定:免费礼物最高分
        /// </summary>
        internal static void BindSignInMaxFreeGiftIntegral(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as
            // BindSignInFreeGiftIntegralFlag.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftMaxIntegral = signInGiftConfig.MaxFreeGiftIntegral;

                // Writes the matched entry's cap on free-gift integral.
                window.SignInMaxFreeGiftIntegralTextBox.Text = Convert.ToString(giftMaxIntegral);

                break;
            }
        }

        /// <summary>
        /// 绑定:启用：付费礼物签到
        /// </summary>
        internal static void BindSignPayGiftIntegralFlag(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup, this time for the pay-gift
            // flag.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var isChecked = signInGiftConfig.IsPayGiftIntegral;

                // Checks or unchecks the pay-gift box from the matched entry only.
                window.SignInPayGiftIntegralCheckBox.IsChecked = isChecked;

                break;
            }
        }

        /// <summary>
        /// 绑定:付费礼物数量
        /// </summary>
        internal static void BindSignInPayGiftNum(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as the free-gift methods.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftNum = signInGiftConfig.PayGiftNum;

                // Writes the matched entry's pay-gift count as text.
                window.SignInPayGiftNumTextBox.Text = Convert.ToString(giftNum);

                break;
            }
        }

        /// <summary>
        /// 绑定:付费礼物积分
        /// </summary>
        internal static void BindSignInPayGiftIntegral(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as the free-gift methods.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftIntegral = signInGiftConfig.PayGiftIntegral;

                // Writes the integral per pay-gift unit from the matched entry.
                window.SignInPayGiftIntegralTextBox.Text = Convert.ToString(giftIntegral);

                break;
            }
        }

        /// <summary>
        /// 绑定:付费礼物最高分
        /// </summary>
        internal static void BindSignInMaxPayGiftIntegral(MainWindow window, Settings settings)
        {
            // Uses the same guards and first-match platform lookup as the free-gift methods.
            if (window == null || settings == null)
                return;

            if (signInGiftConfigList == null || signInGiftConfigList.SignInGiftConfigs == null || signInGiftConfigList.SignInGiftConfigs.Count == 0)
                return;

            if (window.platformConf == null)
                return;

            for (int i = 0; i < signInGiftConfigList.SignInGiftConfigs.Count; i++)
            {
                var signInGiftConfig = signInGiftConfigList.SignInGiftConfigs[i];
                if (signInGiftConfig.PlatformId.Equals(window.platformConf.PlatformId) == false)
                    continue;

                var giftMaxIntegral = signInGiftConfig.MaxPayGiftIntegral;

                // Writes the matched entry's cap on pay-gift integral.
                window.SignInMaxPayGiftIntegralTextBox.Text = Convert.ToString(giftMaxIntegral);

                break;
            }
        }

        /// <summary>
        /// 绑定:连续签到奖励
        /// </summary>
        internal static void BindSignInContinueBonusFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null)
                return;

            //绑定：连续签到奖励
            bool isChecked = settings.FindSignInContinueBonusFlag();

            // Shows the stored continuous sign-in bonus flag; it is read from Settings directly,
            // not from signInGiftConfigList.
            window.SignInContinueBonusCheckBox.IsChecked = isChecked;
        }

        #endregion

    }
}
