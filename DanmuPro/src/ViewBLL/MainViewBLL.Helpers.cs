/*
 * Wires the edit and delete buttons on each sign-in score row, decides whether a danmu sender is
 * on the blacklist or the VIP list, and maps side-bar tab titles to icon resource paths. The row
 * handlers share the sign-in list and its file path with the rest of the partial class: a change
 * is sent over IPC first, then the list is written to disk. Entering and leaving edit mode both
 * call the same toggle for the pager controls, so the two calls must stay paired. The list checks
 * match by nickname first, record the sender id on first sight, and later follow renames by that
 * id, saving the list file whenever an entry changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CalabashTools;
using System.Windows.Controls;
using DanmuPro.ViewModel;
using DanmuPro.Model;
using Calabash.Business.Score.Response.Model;
using DanmuPro.BLL;
using Calabash.Dialog;
using DanmuPro.Model.Storage;
using DanmuPro.Controls;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.Distribute;
using Calabash.Platform.Model;
using Calabash.Business.Score.Response;
using System.Threading.Tasks;
using System.Windows.Media.TextFormatting;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        private static Dictionary<int, string> readDict = new Dictionary<int, string>();
        
       static Task backupTask = null;
        #region MainTab
        /// <summary>
        /// Subscribes the row's edit button once per call, so calling this twice for the same row
        /// makes every click run the handler twice; if the window or the sign-in list is missing,
        /// nothing is subscribed. The button caption holds the row state: the edit caption means
        /// the click starts editing, any other caption means it confirms.
        /// </summary>
        internal static void SignInEditorButtonChanged(MainWindow window, SignInElementViewModel signInElementViewModel)
        {
            if (window == null || signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            signInElementViewModel.EditorButton.Click += delegate(object o, RoutedEventArgs e)
            {
                // Entering edit mode makes the three number boxes writable, tints the row, swaps
                // the captions to confirm and cancel, and disables the pager so the page cannot
                // change under an open edit.
                if (signInElementViewModel.EditorButton.Content.Equals(Encrypt.TEXT("编辑")))
                {
                    ChangeTextBoxStyleToEditor(signInElementViewModel.BalanceTextBox);
                    ChangeTextBoxStyleToEditor(signInElementViewModel.ContinueDaysTextBox);
                    ChangeTextBoxStyleToEditor(signInElementViewModel.GiftIntegralTextBox);
                    Color rowselectcolor2 = ColorUtils.Convert("#FFDDEFFF");
                    signInElementViewModel.Background = new SolidColorBrush(rowselectcolor2);
                    signInElementViewModel.isEditor = true;
                    signInElementViewModel.EditorButton.Content = Encrypt.TEXT("确定");
                    signInElementViewModel.DeleteButton.Content = Encrypt.TEXT("取消");
                    //修改翻页按钮为不可点击状态
                    ChangePageButtonStyleIsEnable(window.SignInFirstPageButton, window.SignInPreviousPageButton,
                        window.SignInNextPageButton, window.SignInLastPageButton, window.SignInJumpPageButton, window.SignInJumpPageTextBox);
                }
                else
                {
                    //验证非空
                    string Balance = signInElementViewModel.BalanceTextBox.Text.Trim();
                    string ContinueDays = signInElementViewModel.ContinueDaysTextBox.Text.Trim();
                    string GiftIntegra = signInElementViewModel.GiftIntegralTextBox.Text.Trim();
                    // Each empty field shows a warning and returns while still in edit mode, so
                    // the pager stays disabled and the toggle below is not run a second time.
                    if (string.IsNullOrEmpty(Balance))
                    {
                        DialogBLL.Warning("余额不能为空", "警告", true);
                        return;
                    }
                    else if (string.IsNullOrEmpty(ContinueDays))
                    {
                        DialogBLL.Warning("连续签到天数不能为空", "警告", true);
                        return;
                    }
                    else if (string.IsNullOrEmpty(GiftIntegra))
                    {
                        DialogBLL.Warning("礼物积分不能为空", "警告", true);
                        return;
                    }
                    // The nickname box is reset to read-only here as well, even though entering
                    // edit mode never made it writable.
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.NickNameTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.BalanceTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.ContinueDaysTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.GiftIntegralTextBox);
                    
                    // Snapshots the old values before they are overwritten, so the comparison
                    // below can tell whether the user actually changed anything.
                    var factor = new SignInSettingModel.ScoreSetting.ScoreElement();
                    factor.TotalScore = signInElementViewModel.element.TotalScore;
                    factor.SeriesSigninDays = signInElementViewModel.element.SeriesSigninDays;
                    factor.GiftScore = signInElementViewModel.element.GiftScore;

                    signInElementViewModel.element.TotalScore = signInElementViewModel.BalanceTextBox.Number;
                    signInElementViewModel.element.SeriesSigninDays = signInElementViewModel.ContinueDaysTextBox.Number;
                    signInElementViewModel.element.GiftScore = signInElementViewModel.GiftIntegralTextBox.Number;

                    // Equality is decided by ScoreElement.Equals. Only a real change is sent over
                    // IPC with the EditModify origin and written to the sign-in file; an unchanged
                    // confirm skips both and just leaves edit mode.
                    if (!factor.Equals(signInElementViewModel.element))
                    {
                        SignInIpcBLL.SendSignInScore(ScoreStorage.Instance().GetSignInFactor(signInElementViewModel.element, SignInOrigin.EditModify), ScoreCacheStorage.Instance(), null);
                        // If the file write fails, the handler returns with the row still in edit
                        // mode and the pager still disabled, though the new values are already in
                        // the element and the IPC message has already gone out.
                        if(!ListBLL.WriteListJsonToFile<SignInSettingModel.ScoreSetting.ScoreElementList>(signInElementList, signInFilePath))
                            return;
                    }
                    //修改为未编辑状态
                    signInElementViewModel.Background = Brushes.Transparent;
                    signInElementViewModel.isEditor = false;
                    signInElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");
                    signInElementViewModel.DeleteButton.Content = Encrypt.TEXT("删除");
                    //恢复翻页按钮为可点击状态
                    ChangePageButtonStyleIsEnable(window.SignInFirstPageButton, window.SignInPreviousPageButton,
                        window.SignInNextPageButton, window.SignInLastPageButton, window.SignInJumpPageButton, window.SignInJumpPageTextBox);
                }
            };
        }

        /// <summary>
        /// Subscribes the row's delete button. Its caption doubles as the cancel button while the
        /// row is being edited, so the same click either cancels the edit or asks to delete the
        /// row. This guard does not check the window.
        /// </summary>
        internal static void SignInDeleteButtonChanged(MainWindow window, SignInElementViewModel signInElementViewModel)
        {
            if (signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            signInElementViewModel.DeleteButton.Click += delegate(object o, RoutedEventArgs e)
            {
                // Cancel puts all four boxes back to read-only and calls RefreshModel with the
                // element, whose values were not changed by the edit, so the boxes show the stored
                // values again. The pager is then re-enabled, which matches the disable done on
                // entering edit mode.
                if (signInElementViewModel.DeleteButton.Content.Equals(Encrypt.TEXT("取消")))
                {
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.NickNameTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.BalanceTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.ContinueDaysTextBox);
                    ChangeTextBoxStyleToEnsure(signInElementViewModel.GiftIntegralTextBox);

                    signInElementViewModel.DeleteButton.Content = Encrypt.TEXT("删除");
                    signInElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");
                    signInElementViewModel.Background = Brushes.Transparent;
                    signInElementViewModel.RefreshModel(signInElementViewModel.element);
                    signInElementViewModel.isEditor = false;
                    //恢复翻页按钮为可点击状态
                    ChangePageButtonStyleIsEnable(window.SignInFirstPageButton, window.SignInPreviousPageButton,
                        window.SignInNextPageButton, window.SignInLastPageButton, window.SignInJumpPageButton, window.SignInJumpPageTextBox);
                }
                else
                {
                    // The callback removes the element from the in-memory list, sends a
                    // Delete-origin IPC message, writes the file and then rebuilds the page
                    // through RefreshSignInModel. A failed write skips the refresh, but the
                    // element has already been removed from the list.
                    DialogBLL.QuestionOk("确定删除吗？", "删除", "确定", "取消", delegate(DialogResult dr)
                    {
                        signInElementList.Elements.Remove(signInElementViewModel.element);

                        SignInIpcBLL.SendSignInScore(ScoreStorage.Instance().GetSignInFactor(signInElementViewModel.element, SignInOrigin.Delete), ScoreCacheStorage.Instance(), null);

                        if(!ListBLL.WriteListJsonToFile<SignInSettingModel.ScoreSetting.ScoreElementList>(signInElementList, signInFilePath))
                        {
                            return;
                        }

                        RefreshSignInModel(window);
                    });
                }
            };
        }

        /// <summary>
        /// Flips every pager control to its opposite state, so it has no notion of on or off: each
        /// call undoes the previous one. Example: all enabled, then after one call all disabled and
        /// grey with the noclick style, and after a second call all enabled with the normal style
        /// again.
        /// </summary>
        internal static void ChangePageButtonStyleIsEnable(Button FirstPageButton, Button PreviousPageButton, Button NextPageButton,
            Button LastPageButton, Button JumpPageButton, IntTextBox textBox)
        {
            Color normalForeground = ColorUtils.Convert("#FFB2B2B2");
            Color normalForeground1 = ColorUtils.Convert("#FF606264");
            // The style is chosen from IsEnabled before the flag is flipped, so the noclick style
            // goes with the control that is about to be disabled.
            FirstPageButton.Style = FirstPageButton.IsEnabled ? FirstPageButton.FindResource("ButtonStyle_white_noclick") as Style : FirstPageButton.FindResource("ButtonStyle_white") as Style;
            if (FirstPageButton.IsEnabled)
            {
                FirstPageButton.IsEnabled = false;
                FirstPageButton.Foreground = new SolidColorBrush(normalForeground);
            }
            else
            {
                FirstPageButton.IsEnabled = true;
                FirstPageButton.Foreground = new SolidColorBrush(normalForeground1);
            }

            PreviousPageButton.Style = PreviousPageButton.IsEnabled ? PreviousPageButton.FindResource("ButtonStyle_white_noclick") as Style : PreviousPageButton.FindResource("ButtonStyle_white") as Style;
            if (PreviousPageButton.IsEnabled)
            {
                PreviousPageButton.IsEnabled = false;
                PreviousPageButton.Foreground = new SolidColorBrush(normalForeground);
            }
            else
            {
                PreviousPageButton.IsEnabled = true;
                PreviousPageButton.Foreground = new SolidColorBrush(normalForeground1);
            }

            NextPageButton.Style = NextPageButton.IsEnabled ? NextPageButton.FindResource("ButtonStyle_white_noclick") as Style : NextPageButton.FindResource("ButtonStyle_white") as Style;
            if (NextPageButton.IsEnabled)
            {
                NextPageButton.IsEnabled = false;
                NextPageButton.Foreground = new SolidColorBrush(normalForeground);
            }
            else
            {
                NextPageButton.IsEnabled = true;
                NextPageButton.Foreground = new SolidColorBrush(normalForeground1);
            }

            LastPageButton.Style = LastPageButton.IsEnabled ? LastPageButton.FindResource("ButtonStyle_white_noclick") as Style : LastPageButton.FindResource("ButtonStyle_white") as Style;
            if (LastPageButton.IsEnabled)
            {
                LastPageButton.IsEnabled = false;
                LastPageButton.Foreground = new SolidColorBrush(normalForeground);
            }
            else
            {
                LastPageButton.IsEnabled = true;
                LastPageButton.Foreground = new SolidColorBrush(normalForeground1);
            }

            JumpPageButton.Style = JumpPageButton.IsEnabled ? JumpPageButton.FindResource("ButtonStyle_white_noclick") as Style : JumpPageButton.FindResource("ButtonStyle_white") as Style;
            if (JumpPageButton.IsEnabled)
            {
                JumpPageButton.IsEnabled = false;
                JumpPageButton.Foreground = new SolidColorBrush(normalForeground);
            }
            else
            {
                JumpPageButton.IsEnabled = true;
                JumpPageButton.Foreground = new SolidColorBrush(normalForeground1);
            }

            // The jump-page text box only has its enabled flag flipped; its style and foreground
            // are left as they are.
            if (textBox.IsEnabled)
            {
                textBox.IsEnabled = false;
            }
            else
            {
                textBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Edit look: writable, one-pixel border, white background. ChangeTextBoxStyleToEnsure
        /// undoes these three settings.
        /// </summary>
        internal static void ChangeTextBoxStyleToEditor(TextBox textBox)
        {
            textBox.IsReadOnly = false;
            textBox.BorderThickness = new Thickness(1);
            textBox.Background = Brushes.White;
        }

        /// <summary>
        /// Same as the TextBox overload but also sets a border brush, which the matching Ensure
        /// overload does not reset.
        /// </summary>
        internal static void ChangeTextBoxStyleToEditor(DateTimeTextBox textBox)
        {
            textBox.IsReadOnly = false;
            textBox.BorderThickness = new Thickness(1);
            Color countTipsColor = ColorUtils.Convert("#FFC6C9CA");
            textBox.BorderBrush = new SolidColorBrush(countTipsColor);
            textBox.Background = Brushes.White;
        }

        /// <summary>
        /// Read-only look: no border and a transparent background, so the box blends into the row.
        /// </summary>
        internal static void ChangeTextBoxStyleToEnsure(TextBox textBox)
        {
            textBox.IsReadOnly = true;
            textBox.BorderThickness = new Thickness(0);
            textBox.Background = Brushes.Transparent;
        }

        internal static void ChangeTextBoxStyleToEnsure(DateTimeTextBox textBox)
        {
            textBox.IsReadOnly = true;
            textBox.BorderThickness = new Thickness(0);
            textBox.Background = Brushes.Transparent;
        }
        #endregion

        #region 黑名单
        internal static bool IsInBlacklist(ShowItem item)
        {
            return IsInBlacklist(item.danmu);
        }

        /// <summary>
        /// Returns true when the sender matches a blacklist entry by nickname, by a saved id, or,
        /// for chat messages, when the text contains an entry's name. A null danmu or an empty or
        /// missing list counts as not blacklisted.
        /// </summary>
        internal static bool IsInBlacklist(UserDanmu danmu)
        {
            if (danmu == null)
            {
                return false;
            }

            if (blacklistElementList == null || blacklistElementList.Elements == null || blacklistElementList.Elements.Count <= 0)
            {
                return false;
            }
           
           string  senderName = danmu.FromUser.NickName;
            // On this platform the nickname carries one extra leading character, which is dropped
            // before matching; for example "Xabc" becomes "abc".
            if (ClientProxy.Instance().PlatformId == PlatformId.TencentMobile.ToString())
            {
               senderName= senderName.Substring(1, senderName.Length - 1);
            }
            ConsoleBLL.WriteLine("senderName：" + senderName + " " + senderName.Length, System.ConsoleColor.White);
            //找到私有Id
            string senderId = danmu.FromUser.Id;
            // Entries are checked in list order and the first hit returns. For each entry the name
            // check runs before the id check, so the first time a sender is seen by name, the
            // entry takes that sender's id.
            for (int i = 0; i < blacklistElementList.Elements.Count; i++)
            {
                //NickName#NickNameId
                BlacklistSettingModel.Element element = blacklistElementList.Elements[i];
                ConsoleBLL.WriteLine("elementName：" + element.Name + " " + element.Name.Length, System.ConsoleColor.White);

                //第一次私有Id为空,通过NickName判断,找到私有Id并保存
                if (element.Name.Equals(senderName))
                {
                    // The id is stored only once, while it is still empty, and the list file is
                    // rewritten only then, so repeat matches by name do not write to disk.
                    if (string.IsNullOrEmpty(element.Id))
                    {
                        element.Id = senderId;

                        ListBLL.WriteListJsonToFile<BlacklistSettingModel.ElementList>(blacklistElementList, blacklistFilePath);
                    }
                    return true;
                }
                //若NickName改名，Id是不变的，通过Id判断
                if (!string.IsNullOrEmpty(element.Id) && element.Id.Equals(senderId))
                {
                    //添加到历史昵称
                    element.BlacklistHistory.Add(element.Name);
                    element.Name = senderName;
                    ListBLL.WriteListJsonToFile<BlacklistSettingModel.ElementList>(blacklistElementList, blacklistFilePath);
                    return true;
                }
                // Blocks any chat message whose text contains a blacklisted name, whoever sent it;
                // other danmu types are matched only by name or id.
                if (danmu is ChatMessage && (danmu as ChatMessage).Text.Contains(element.Name))
                      return true;
            }
            return false;
        }
        #endregion

        #region 大尾巴
        internal static bool IsInViplist(ShowItem item)
        {
            return IsInViplist(item.danmu);
        }

        /// <summary>
        /// Same matching as the blacklist check, against the VIP list and its file, but with no
        /// text-content match. A null danmu or an empty list returns false.
        /// </summary>
        internal static bool IsInViplist(UserDanmu danmu)
        {
            if (danmu == null)
            {
                return false;
            }

            if (viplistElementList == null || viplistElementList.Elements == null || viplistElementList.Elements.Count <= 0)
            {
                return false;
            }

            string senderName = danmu.FromUser.NickName;
            // The leading character is dropped the same way as in the blacklist check, so names
            // stored in both lists compare alike.
            if (ClientProxy.Instance().PlatformId == PlatformId.TencentMobile.ToString())
            {
                senderName = senderName.Substring(1, senderName.Length - 1);
            }
            //找到私有Id
            string senderId = danmu.FromUser.Id;
            for (int i = 0; i < viplistElementList.Elements.Count; i++)
            {
                //NickName#NickNameId
                TycoonListSettingModel.Element element = viplistElementList.Elements[i];

                //第一次私有Id为空,通过NickName判断,找到私有Id并保存
                if (element.Name.Equals(senderName))
                {
                    // The id is recorded and the VIP file saved only on the first name match that
                    // finds the id empty.
                    if (string.IsNullOrEmpty(element.Id))
                    {
                        element.Id = senderId;

                        ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath);
                    }
                    return true;
                }
                //若NickName改名，Id是不变的，通过Id判断
                if (!string.IsNullOrEmpty(element.Id) && element.Id.Equals(senderId))
                {
                    //添加到历史昵称
                    element.ViplistHistory.Add(element.Name);
                    element.Name = senderName;
                    ListBLL.WriteListJsonToFile<TycoonListSettingModel.ElementList>(viplistElementList, viplistFilePath);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 获取Button Tag
        /// <summary>
        /// Looks up the selected-state icon path for a side-bar tab title. The table is rebuilt on
        /// each call, and both keys and values pass through Encrypt.TEXT, so the title must equal
        /// the transformed key. An empty or unknown title gives an empty string.
        /// </summary>
        internal static string GetMainTabSelectedIcon(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return "";
            }
            Dictionary<string, string> tabDict = new Dictionary<string, string>()
            {
                {Encrypt.TEXT("房间设置"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_room_selected.png")},
                {Encrypt.TEXT("桌面模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_list_selected.png")},
                {Encrypt.TEXT("OBS模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_obs_selected.png")},
                {Encrypt.TEXT("全屏模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_game_selected.png")},
                {Encrypt.TEXT("朗读&发言"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_readsend_selected.png")},
                {Encrypt.TEXT("统计&榜单"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_stat_selected.png")},
                {Encrypt.TEXT("签到积分"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_sign_selected.png")},
                {Encrypt.TEXT("模板市场"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_template_selected.png")},
                {Encrypt.TEXT("粉丝管理"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_vip_selected.png")},
            };
            if (!tabDict.ContainsKey(title))
            {
                return "";
            }
            return tabDict[title];
        }

        /// <summary>
        /// Unselected-state counterpart of the lookup above, with the same nine titles. Paths
        /// differ only by the missing "_selected" suffix, and empty or unknown titles also give an
        /// empty string.
        /// </summary>
        internal static string GetMainTabUnselectedIcon(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return "";
            }
            Dictionary<string, string> tabDict = new Dictionary<string, string>()
            {
                {Encrypt.TEXT("房间设置"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_room.png")},
                {Encrypt.TEXT("桌面模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_list.png")},
                {Encrypt.TEXT("OBS模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_obs.png")},
                {Encrypt.TEXT("全屏模式"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_game.png")},
                {Encrypt.TEXT("朗读&发言"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_readsend.png")},
                {Encrypt.TEXT("统计&榜单"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_stat.png")},
                {Encrypt.TEXT("签到积分"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_sign.png")},
                {Encrypt.TEXT("模板市场"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_template.png")},
                {Encrypt.TEXT("粉丝管理"), Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/SideBar/maintab_vip.png")},
            };
            if (!tabDict.ContainsKey(title))
            {
                return "";
            }
            return tabDict[title];
        }
        #endregion

        #region 获取MarketBlockUC的资源路径
        /// <summary>
        /// Pack URI of the placeholder image shown while a market block is loading, passed through
        /// Encrypt.TEXT like the tab icon paths.
        /// </summary>
        internal static string GetMarketBlockLoadingDefaultImage()
        {
            return Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/marketblock_loading_default.jpg");
        }
        #endregion

        /// <summary>
        /// Two bonus kinds. By declaration order, days is 0 and integral is 1.
        /// </summary>
        internal enum BonusType
        { 
            days,
            integral
        }
    }
}
