/*
 * Runs the sign-in management page of MainWindow: adding and cancelling an entry, clearing,
 * refreshing, searching, importing and exporting backups, and paging. The shared static
 * signInElementList holds the entries currently loaded. Most reloads send a request through
 * SignInIpcBLL and replace that list when a ScoreStorage event answers. InitSignInDetail then
 * copies the entries into the rows of SignInStackPanel, with 10 entries per page. Most commands
 * first refuse to run while the add panel is open or a visible row is being edited. Import and
 * export also need a running AccountFramework process and work on zip files. Every handler moves
 * its control changes onto the UI dispatcher.
 */
using Calabash.Business.Score.Response;
using Calabash.Business.Score.Response.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.SignInSettingModel.ScoreSetting;
using DanmuPro.Model.Storage;
using DanmuPro.ViewModel;
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        #region 签到管理
        /// <summary>
        /// 签到管理——添加取消
        /// </summary>
        /// <param name="window"></param>
        internal static void AddSignInCancel(MainWindow window)
        {
            // Returns without touching the view when no list is loaded yet, so in that case the
            // add panel also stays open.
            if (window == null || signInElementList == null || signInElementList.Elements == null) return;

            // The add panel is hidden first. Clear, refresh, search, import and export check this
            // panel's visibility to decide whether an add is still in progress.
            window.SignInBorder.Visibility = Visibility.Collapsed;

            // Passes all six paging controls to ChangePageButtonStyleIsEnable, the same call
            // AddSignInConfirm makes at its end.
            ChangePageButtonStyleIsEnable(window.SignInFirstPageButton, window.SignInPreviousPageButton, window.SignInNextPageButton, window.SignInLastPageButton, window.SignInJumpPageButton, window.SignInJumpPageTextBox);

            // With no entries, the empty-list panel is shown and the row adjustment below is
            // skipped.
            if (signInElementList.Elements.Count == 0)
            {
                window.SignInNoneStackPanel.Visibility = Visibility.Visible;
                return;
            }
            int visibilityCount = 0;
            int signinCount = window.SignInStackPanel.Children.Count;
            // Child 0 of SignInStackPanel is skipped, as in every loop here. Only children from
            // index 1 on are treated as entry rows.
            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                if ((window.SignInStackPanel.Children[i] as SignInElementViewModel).Visibility == Visibility.Visible)
                {
                    visibilityCount++;
                }
            }

            // signinCount - 2 visible rows means every row but one is shown. For example, with 11
            // children (10 rows) and 9 of them visible, the last row is made visible again. This
            // happens only when at least 10 entries are held.
            if(visibilityCount == (signinCount -2) && signInElementList.Elements.Count >= 10)
            {
                SignInElementViewModel lastIns = window.SignInStackPanel.Children[signinCount - 1] as SignInElementViewModel;
                if(lastIns == null)
                {
                    return;
                }
                lastIns.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 签到管理——添加确认
        /// </summary>
        /// <param name="window"></param>
        internal static void AddSignInConfirm(MainWindow window)
        {
            if (window == null || signInElementList == null) return;

            // Only the nickname is trimmed. The other three texts are checked for emptiness as
            // typed, so a box holding only spaces passes these checks.
            string nickName = window.SignInNickNameTextBox.Text.Trim();
            string balance = window.SignInBalanceTextBox.Text;
            string continueDays = window.SignInContinueDaysTextBox.Text;
            string integral = window.SignInIntegralTextBox.Text;

            if (string.IsNullOrEmpty(nickName))
            {
                DialogBLL.Warning("昵称不能为空", "警告", true);
                return;
            }

            // The limit counts UTF-16 chars of the trimmed nickname: 30 Chinese characters pass
            // and 31 do not.
            if (nickName.Length > 30)
            {
                DialogBLL.Warning("昵称长度不能大于30个字符", "警告", true);
                return;
            }

            if (string.IsNullOrEmpty(balance))
            {
                DialogBLL.Warning("余额不能为空", "警告", true);
                return;
            }

            if (string.IsNullOrEmpty(continueDays))
            {
                DialogBLL.Warning("连续签到天数不能为空", "警告", true);
                return;
            }

            if (string.IsNullOrEmpty(integral))
            {
                DialogBLL.Warning("礼物积分不能为空", "警告", true);
                return;
            }

            // Duplicates are found by an exact, case-sensitive comparison, and only against the
            // entries held in signInElementList at this moment.
            for (int i = 0; i < signInElementList.Elements.Count; i++)
            {
                if (signInElementList.Elements[i].NickName.Equals(nickName))
                {
                    DialogBLL.Warning("昵称不能重复", "警告", true);
                    return;
                }
            }

            // The stored values come from the boxes' Number properties, not from the texts
            // validated above. Balance and gift score are converted to decimal.
            ScoreElement scoreElement = new ScoreElement();
            scoreElement.NickName = nickName;
            scoreElement.TotalScore = Convert.ToDecimal(window.SignInBalanceTextBox.Number);
            scoreElement.SeriesSigninDays = window.SignInContinueDaysTextBox.Number;
            scoreElement.GiftScore = Convert.ToDecimal(window.SignInIntegralTextBox.Number);
            // The sign-in date is a timestamp in seconds from DateTimeBLL.CurrentSecondStamp.
            scoreElement.SigninDate = DateTimeBLL.CurrentSecondStamp();



            // The entry is appended in memory and announced with SignInOrigin.Add before the list
            // is saved. If the save fails, the method returns after the announcement, leaving the
            // rows and page count untouched.
            signInElementList.Elements.Add(scoreElement);
            SignInIpcBLL.SendSignInScore(ScoreStorage.Instance().GetSignInFactor(scoreElement, SignInOrigin.Add), ScoreCacheStorage.Instance(), null);

            if (!ListBLL.WriteListJsonToFile(signInElementList, signInFilePath))
            {
                return;
            }

            // Puts the new entry into the first collapsed row from index 1 on, then stops. The
            // rank box is emptied, whereas InitSignInDetail fills it from element.Rank.
            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel stackPanel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                // When the entry count is not a multiple of 10 (13 entries gives 13 % 10 = 3), the
                // last row is made visible before the collapsed check below runs on it.
                if(signInElementList.Elements.Count % 10 > 0 && i == window.SignInStackPanel.Children.Count -1)
                {
                    stackPanel.Visibility = Visibility.Visible;
                }

                if (stackPanel.Visibility == Visibility.Collapsed)
                {
                    stackPanel.RankTextBox.Text = string.Empty;
                    stackPanel.RefreshModel(scoreElement);
                    stackPanel.Visibility = Visibility.Visible;
                    break;
                }
            }

            window.SignInBorder.Visibility = Visibility.Collapsed;
            // Total pages are ElementNum / 10 rounded up; for example 21 gives 3. ElementNum is
            // read here, not Elements.Count.
            window.SignInTotalPageTextBlock.Text = Math.Ceiling(signInElementList.ElementNum / 10.0).ToString();

            // With zero pages the total still reads one page. That text is built through
            // Encrypt.TEXT.
            if (Math.Ceiling(signInElementList.ElementNum / 10.0) == 0)
            {
                window.SignInTotalPageTextBlock.Text = Encrypt.TEXT("1");
            }

            ChangePageButtonStyleIsEnable(window.SignInFirstPageButton, window.SignInPreviousPageButton, window.SignInNextPageButton, window.SignInLastPageButton, window.SignInJumpPageButton, window.SignInJumpPageTextBox);
        }
        /// <summary>
        /// 签到管理——清空
        /// </summary>
        /// <param name="window"></param>
        internal static void ClearSignIn(MainWindow window)
        {
            if (window == null || signInElementList == null || signInElementList.Elements == null) return;

            // Clearing is refused while the add panel is open.
            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再清空，请完成添加后重试", "警告", true);
                return;
            }

            // Refuses while any visible row is in edit mode. A child that is not a
            // SignInElementViewModel ends the method silently, with no dialog.
            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel signInElementViewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                if (signInElementViewModel == null)
                {
                    return;
                }
                if (signInElementViewModel.Visibility == Visibility.Visible && signInElementViewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法清空，请完成编辑后重试", "警告", true);
                    return;
                }
            }



            // The clearing runs in the dialog callback, which does not inspect dr. It reads
            // signInElementList when the callback runs, not when the dialog opens.
            DialogBLL.QuestionOk("确定清空吗？", "清空", "确定", "取消", dr =>
            {
                if (signInElementList.Elements.Count == 0)
                {
                    return;
                }
                // The clear notice is built from the first entry, which is why an empty list
                // returns above. Only one notice is sent for the whole list.
                ScoreElement element = signInElementList.Elements[0];
                SignInIpcBLL.SendSignInScore(ScoreStorage.Instance().GetSignInFactor(element, SignInOrigin.Clear), ScoreCacheStorage.Instance(), null);
                // The list is emptied in memory before saving. If the save fails, the rows and
                // page texts keep showing the old entries.
                signInElementList.Elements.Clear();
                if (!ListBLL.WriteListJsonToFile(signInElementList, signInFilePath))
                {
                    return;
                }

                // With the list now empty, InitSignInDetail collapses every row, and the page
                // texts are reset to page 1 of 1.
                InitSignInDetail(window.SignInStackPanel,0);
                window.SignInNoneStackPanel.Visibility = Visibility.Visible;
                window.SignInCurrentPageTextBlock.Text = "1";
                window.SignInTotalPageTextBlock.Text = "1";
                window.SignInJumpPageTextBox.Text = "1";
                
            });
        }
        /// <summary>
        /// 签到管理——刷新
        /// </summary>
        /// <param name="window"></param>
        internal static void RefreshSignIn(MainWindow window)
        {
            if (window == null) return;

            // Same guards as ClearSignIn: no refresh while adding or while a visible row is being
            // edited.
            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再刷新，请完成添加后重试", "警告", true);
                return;
            }

            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel signInElementViewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                if (signInElementViewModel == null)
                {
                    return;
                }
                if (signInElementViewModel.Visibility == Visibility.Visible && signInElementViewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法刷新，请完成编辑后重试", "警告", true);
                    return;
                }
            }

            // The reload keeps the page number currently displayed; see RefreshSignInModel.
            RefreshSignInModel(window);
        }

        /// <summary>
        /// 签到管理——搜索
        /// </summary>
        /// <param name="window"></param>
        internal static void SearchSignIn(MainWindow window)
        {
            if (window == null) return;

            // Same add and edit guards as ClearSignIn.
            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法搜索，请完成添加后重试", "警告", true);
                return;
            }

            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel signInElementViewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                if (signInElementViewModel == null)
                {
                    return;
                }
                if (signInElementViewModel.Visibility == Visibility.Visible && signInElementViewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法搜索，请完成编辑后重试", "警告", true);
                    return;
                }
            }

            // The trimmed search text is sent as is; an empty text is not rejected.
            string name = window.SignInSearchTextBox.Text.Trim();

            // The request is sent first. Results come back through the OnSendScoreManagement event
            // subscribed below.
            SignInIpcBLL.SendSignInSearch(ClientProxy.Instance(), name, ScoreCacheStorage.Instance());

            // Each call adds another handler with += and none is ever removed, so handlers from
            // earlier searches and page moves also run on later responses. Each handler filters by
            // response type.
            ScoreStorage.Instance().OnSendScoreManagement += resp =>
            {
                SignInSearchResponse searchResp = resp as SignInSearchResponse;
                if (searchResp == null)
                {
                    return;
                }
                // Search results replace the shared list, so page limits computed afterwards come
                // from the search result's ElementNum.
                signInElementList = SignInIpcBLL.GetSignInScoreElementListSearch(searchResp);

                // Controls are changed only inside the dispatcher callback.
                Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                {
                    InitSignInDetail(window.SignInStackPanel, 0);

                    // Pages are ElementNum / 10 rounded up. No results gives 0, which shows the
                    // empty panel and displays a total of 1.
                    int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));
                    if(lastPage == 0)
                    {
                        window.SignInNoneStackPanel.Visibility = Visibility.Visible;
                        lastPage = 1;
                    }
                    else
                    {
                        window.SignInNoneStackPanel.Visibility = Visibility.Collapsed;
                    }
                    window.SignInTotalPageTextBlock.Text = lastPage.ToString();
                })));

            };
        }
        /// <summary>
        /// 签到管理——导入
        /// </summary>
        /// <param name="window"></param>
        internal static void ImportSignIn(MainWindow window,LoginProxy loginProxy, UniqueRoom room,string filePath = null)
        {
            if (window == null) return;

            // Import is also refused while window.isConnect is set, in addition to the add and
            // edit guards shared with the other commands.
            if (window.isConnect)
            {
                DialogBLL.Warning("连接中无法导入，请断开连接重试", "警告", true);
                return;
            }

            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法导入，请完成添加后重试", "警告", true);
                return;
            }

            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel signInElementViewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                if (signInElementViewModel == null)
                {
                    return;
                }
                if (signInElementViewModel.Visibility == Visibility.Visible && signInElementViewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法导入，请完成编辑后重试", "警告", true);
                    return;
                }
            }
            try
            {
                // A caller-supplied path skips the file dialog. Without one, the first file picked
                // in the zip dialog is used, and cancelling returns quietly.
                string sourcePath = filePath;
                if (string.IsNullOrEmpty(sourcePath))
                {
                    string[] files = FileIO.GetOpenZipFileDialogReturnFileFullName(false);
                    if (files == null || files.Length == 0)
                    {
                        return;
                    }

                    sourcePath = files[0];
                }

                if (!FileIO.ExistFile(sourcePath))
                {
                    DialogBLL.Warning("备份文件不存在", "警告", true);
                    return;
                }

                FileInfo file = new FileInfo(sourcePath);
                // 104857600 bytes is 100 × 1024 × 1024, the 100M limit named in the tip; a file of
                // exactly that size is accepted.
                if (file.Length > 104857600)
                {
                    DialogBLL.Tip("文件过大，不能超过100M", "提示", true);
                    return;
                }

                //生成临时的数据目录
                string path = Path.Combine(DanmuConfig.SCORE_FILE_UNZIP_DIRECTORY, Convert.ToString(room.GetHashCode()));

                // The zip is unpacked into a folder under SCORE_FILE_UNZIP_DIRECTORY named by
                // room.GetHashCode(). A null room throws while building that path and ends in the
                // catch below.
                if (!FileIO.UnZip(sourcePath, path, false))
                {
                    DialogBLL.Warning("备份文件有误", "警告", true);
                    return;
                }

                // The unpacked folder path is handed to ImportSignInDetail, which deletes the
                // folder only after a successful answer.
                ImportSignInDetail(window, loginProxy, path);
            }
            catch
            {
                // Any exception from the dialog, the file checks or the unzip ends in this single
                // warning, with no detail shown.
                DialogBLL.Warning("无法导入", "警告", true);
            }
        }

        /// <summary>
        /// 签到管理——导入信鸽
        /// </summary>
        /// <param name="window"></param>
        internal static void ImportSignInDetail(MainWindow window,LoginProxy loginProxy, string path)
        {
            if (window == null)
            {
                return;
            }

            // Import needs a running process named AccountFramework; only its presence is checked.
            Process[] processes = Process.GetProcessesByName("AccountFramework");
            if (processes == null || processes.Length == 0)
            {
                DialogBLL.Warning("无法导入", "警告", true);
                return;
            }

            // The first request passes false, false. The conflict dialog below resends it with the
            // user's choice and true as the last argument.
            SignInIpcBLL.SendScoreImport(loginProxy, path,false,false);
            // The handler is assigned with =, replacing any earlier import handler. It stays in
            // place, so the answer to the resent request reaches this same code with the same
            // path.
            ScoreStorage.Instance().OnSendImportResp = resp =>
            {
                // The answer is handled on the UI thread. path is captured, so the folder deleted
                // on success is the one unpacked for this import.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // AccountFramework answers IsSuccess once it merged (no conflict) or overwrote
                    // (second round, confirmed) the room's data; IsConflict without success asks
                    // whether the backup replaces the data already there.
                    if (resp == null || (!resp.IsSuccess && !resp.IsConflict))
                    {
                        DialogBLL.Warning("导入失败", "警告", true);
                        return;
                    }
                    else if (resp.IsSuccess)
                    {
                        // Removes the unzip folder, then asks for the room's list again.
                        FileIO.DeleteDirectory(path);
                        // Asks for page 1 again; the new list arrives through whatever
                        // OnSendScoreManagement handlers are attached.
                        SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), 1);
                    }
                    else
                    {
                        // The question shows resp.backupTime. Both answers resend the import, with
                        // dr == OK as the third argument, so cancelling still sends a second
                        // request.
                        DialogBLL.Question(string.Format("当前房间已有签到数据（备份时间：{0}），是否用备份覆盖？", resp.backupTime), "导入", "覆盖", "取消",
                            dr => SignInIpcBLL.SendScoreImport(loginProxy, path, dr == Calabash.Dialog.DialogResult.OK, true));
                    }

                    }), new object[0]);
            };
        }

        /// <summary>
        /// 签到管理——导出
        /// </summary>
        /// <param name="window"></param>
        internal static void ExportSignIn(MainWindow window, UniqueRoom room)
        {
            // Export returns quietly when either the window or the room is null.
            if (window == null || room == null) return;

            // Same add and edit guards as ClearSignIn.
            if (window.SignInBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法导出，请完成添加后重试", "警告", true);
                return;
            }

            for (int i = 1; i < window.SignInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel signInElementViewModel = window.SignInStackPanel.Children[i] as SignInElementViewModel;
                if (signInElementViewModel == null)
                {
                    return;
                }
                if (signInElementViewModel.Visibility == Visibility.Visible && signInElementViewModel.isEditor)
                {
                    DialogBLL.Warning("编辑中无法导出，请完成编辑后重试", "警告", true);
                    return;
                }
            }

            // As with import, export needs a running AccountFramework process.
            Process[] processes = Process.GetProcessesByName("AccountFramework");
            if (processes == null || processes.Length == 0)
            {
                DialogBLL.Warning("无法导出", "警告", true);
                return;
            }

            // The request carries no arguments; the folder to zip comes back in resp.Path.
            SignInIpcBLL.SendScoreExport();
            string scorePath = "";

            // Assigned with =, so only the latest export handler runs. Its work, including the
            // save dialog, runs on the window's dispatcher at Normal priority.
            ScoreStorage.Instance().OnSendExportResp = resp =>
            {
                window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    // When CanExport is false, the method ends in the 无法导出 warning without opening
                    // the save dialog.
                    if (resp.CanExport)
                    {
                        scorePath = resp.Path;
                        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                        saveFileDialog.Title = "请选择导出文件路径";
                        saveFileDialog.Filter = "压缩文件|*.zip";

                        try
                        {
                            // Only an OK result continues; a cancelled dialog shows nothing.
                            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                string fileName = saveFileDialog.FileName;
                                // An existing file at the chosen name is deleted before FileIO.Zip
                                // writes the archive there.
                                if (FileIO.ExistFile(saveFileDialog.FileName))
                                {
                                    FileIO.DeleteFile(saveFileDialog.FileName);
                                }
                                FileIO.Zip(scorePath, saveFileDialog.FileName);
                                DialogBLL.Tip("导出成功", "提示", true);

                            }
                        }
                        catch (Exception)
                        {
                            // Any exception while showing the dialog, deleting or zipping becomes
                            // the 导出失败 tip.
                            DialogBLL.Tip("导出失败", "提示", true);
                        }

                    }
                    else
                    {
                        DialogBLL.Warning("无法导出", "警告", true);
                    }
                }));
            };
        }

        /// <summary>
        /// 签到管理——首页
        /// </summary>
        /// <param name="window"></param>
        internal static void SignInFirstPageChanged(MainWindow window)
        {
            if (window == null) return;
            // Paging needs a loaded list; before the first load, these paging methods do nothing.
            if (signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            //当前是第几页
            Convert.ToInt32(window.SignInCurrentPageTextBlock.Text);

            // The page parse above keeps no result; a non-numeric page text throws there before
            // this request. Page 1 is requested even when it is already shown.
            SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), 1);

            // Same handler shape as the other page methods: keep only SignInManagementResponse,
            // replace the shared list, then update the controls on the dispatcher.
            ScoreStorage.Instance().OnSendScoreManagement += resp =>
            {
                if (!(resp is SignInManagementResponse))
                {
                    return;
                }
                signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);

                Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                {
                    // lastPage is ElementNum / 10 rounded up (35 entries gives 4). It is passed to
                    // PageBLL together with InitSignInDetail, which fills the rows.
                    int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));

                    PageBLL.FirstPageChanged(window.SignInStackPanel, window.SignInCurrentPageTextBlock, window.SignInJumpPageTextBox, lastPage, InitSignInDetail);

                    window.SignInTotalPageTextBlock.Text = Convert.ToString(lastPage);
                    // Zero entries still display a total of 1. The empty panel is hidden when
                    // lastPage > 0 but is not shown when it is 0.
                    if (lastPage == 0)
                    {
                        window.SignInTotalPageTextBlock.Text = "1";
                    }
                    if (lastPage > 0)
                    {
                        window.SignInNoneStackPanel.Visibility = Visibility.Collapsed;
                    }
                })));

            };
        }

        /// <summary>
        /// 签到管理——上一页
        /// </summary>
        /// <param name="window"></param>
        internal static void SignInPreviousPageChanged(MainWindow window)
        {
            if (window == null) return;
            if (signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            // The current page comes from the displayed text; a non-numeric text makes
            // Convert.ToInt32 throw.
            int currentPage = Convert.ToInt32(window.SignInCurrentPageTextBlock.Text);

            // On page 1, no request is sent and no handler is added.
            if (currentPage > 1)
            {
                SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), currentPage - 1);

                ScoreStorage.Instance().OnSendScoreManagement += resp =>
                {
                    if (!(resp is SignInManagementResponse))
                    {
                        return;
                    }
                    signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);

                    Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                    {
                        // lastPage is recomputed from the new list before
                        // PageBLL.PreviousPageChanged runs.
                        int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));

                        PageBLL.PreviousPageChanged(window.SignInStackPanel, window.SignInCurrentPageTextBlock, window.SignInJumpPageTextBox, lastPage, InitSignInDetail);
                    })));

                };
            }
        }

        /// <summary>
        /// 签到管理——下一页
        /// </summary>
        /// <param name="window"></param>
        internal static void SignInNextPageChanged(MainWindow window)
        {
            if (window == null) return;
            if (signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            // lastPage comes from the list held before the request. For example, ElementNum 25
            // gives 3, so Next does nothing on page 3.
            int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));

            int currentPage = Convert.ToInt32(window.SignInCurrentPageTextBlock.Text);

            if (currentPage + 1 <= lastPage)
            {
                SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), currentPage + 1);

                ScoreStorage.Instance().OnSendScoreManagement += resp =>
                {
                    if (!(resp is SignInManagementResponse))
                    {
                        return;
                    }
                    signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);

                    Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                    {
                        // The handler passes that earlier lastPage, not one computed from the new
                        // response.
                        PageBLL.NextPageChanged(window.SignInStackPanel, window.SignInCurrentPageTextBlock, window.SignInJumpPageTextBox, lastPage, InitSignInDetail);
                    })));

                };
            }
        }

        /// <summary>
        /// 签到管理——尾页
        /// </summary>
        /// <param name="window"></param>
        internal static void SignInLastPageChanged(MainWindow window)
        {
            if (window == null) return;
            if (signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            // lastPage comes from the held list (40 entries gives 4). The request is skipped when
            // that page is already shown.
            int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));

            if (Convert.ToInt32(window.SignInCurrentPageTextBlock.Text) != lastPage)
            {
                SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), lastPage);

                ScoreStorage.Instance().OnSendScoreManagement += resp =>
                {
                    if (!(resp is SignInManagementResponse))
                    {
                        return;
                    }
                    signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);

                    // lastPage is reassigned from the new response. The lambda captures the
                    // variable, so PageBLL receives the updated count.
                    lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));
                    Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                    {
                        PageBLL.LastPageChanged(window.SignInStackPanel, window.SignInCurrentPageTextBlock, window.SignInJumpPageTextBox, lastPage, InitSignInDetail);
                    })));

                };
            }
        }

        /// <summary>
        /// 签到管理——跳转
        /// </summary>
        /// <param name="window"></param>
        internal static void SignInJumpPageChanged(MainWindow window)
        {
            if (window == null) return;
            if (signInElementList == null || signInElementList.Elements  == null)
            {
                return;
            }

            Convert.ToInt32(window.SignInCurrentPageTextBlock.Text);

            // When the text is not a number, int.TryParse sets jumpPage to 0, overriding the
            // initial 1, and the zero check then turns it into page 1.
            int jumpPage = 1;
            int.TryParse(window.SignInJumpPageTextBox.Text, out jumpPage);

            if (jumpPage == 0)
            {
                jumpPage = 1;
            }

            // Pages past the end are clamped. For example, ElementNum 34 gives 4 pages, so typing
            // 9 requests page 4; with ElementNum 0 the clamp gives 0.
            if (jumpPage > Math.Ceiling(signInElementList.ElementNum / 10.0))
            {
                jumpPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));
            }

            SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), jumpPage);

            ScoreStorage.Instance().OnSendScoreManagement += resp =>
            {
                if (!(resp is SignInManagementResponse))
                {
                    return;
                }
                signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));
                    // The jump box is rewritten with the page actually requested before
                    // PageBLL.JumpPageChanged runs.
                    window.SignInJumpPageTextBox.Text = Convert.ToString(jumpPage);


                    PageBLL.JumpPageChanged(window.SignInStackPanel, window.SignInCurrentPageTextBlock, window.SignInJumpPageTextBox, lastPage, InitSignInDetail);

                }));
            };
        }

        /// <summary>
        /// 签到管理——初始化
        /// </summary>
        /// <param name="signInStackPanel"></param>
        internal static void InitSignInDetail(StackPanel signInStackPanel, int indexMin)
        {
            // Fills the rows from the shared list as it is at call time, which is why callers
            // replace signInElementList before calling it.
            if (signInStackPanel == null || signInElementList == null || signInElementList.Elements == null)
            {
                return;
            }

            // Row i shows Elements[i - 1]. For example, 3 entries with 10 rows shows rows 1 to 3
            // and collapses rows 4 to 10; entries beyond the last row are not shown.
            for (int i = 1; i < signInStackPanel.Children.Count; i++)
            {
                SignInElementViewModel stackPanel = signInStackPanel.Children[i] as SignInElementViewModel;
                if (i <= signInElementList.Elements.Count)
                {
                    ScoreElement element = signInElementList.Elements[i - 1];
                    // Rows filled here show the entry's Rank, unlike rows filled by
                    // AddSignInConfirm.
                    stackPanel.RankTextBox.Text = element.Rank.ToString();
                    stackPanel.RefreshModel(element);
                    stackPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    stackPanel.Visibility = Visibility.Collapsed;
                }
            }
        }

        #region 刷新DataModel
        /// <summary>
        /// 刷新DataModel
        /// </summary>
        internal static void RefreshSignInModel(MainWindow window)
        {
            // A non-numeric page text makes TryParse set currentPage to 0, not 1.
            int currentPage = 1;
            int.TryParse(window.SignInCurrentPageTextBlock.Text.Trim(), out currentPage);

            // tempMin is the index of the page's first entry (page 3 gives 20) and is handed to
            // InitSignInDetail.
            int tempMin = (currentPage - 1) * 10;

            // Requests the page shown now, so a refresh keeps the user on the same page.
            SignInIpcBLL.SendSignInManagement(ClientProxy.Instance(), ScoreCacheStorage.Instance(), currentPage);

            ScoreStorage.Instance().OnSendScoreManagement += resp =>
            {
                if (!(resp is SignInManagementResponse))
                {
                    return;
                }
                signInElementList = SignInIpcBLL.GetSignInScoreElementList(resp as SignInManagementResponse);
                Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                {
                    InitSignInDetail(window.SignInStackPanel, tempMin);

                    int lastPage = Convert.ToInt32(Math.Ceiling(signInElementList.ElementNum / 10.0));
                    if (lastPage == 0)
                    {
                        window.SignInNoneStackPanel.Visibility = Visibility.Visible;
                        lastPage = 1;
                    }
                    else
                    {
                        window.SignInNoneStackPanel.Visibility = Visibility.Collapsed;
                    }

                    // After the reload, the current page, the jump box and the total pages are all
                    // rewritten, with the total at least 1.
                    window.SignInCurrentPageTextBlock.Text = currentPage.ToString();
                    window.SignInJumpPageTextBox.Text = currentPage.ToString();
                    window.SignInTotalPageTextBlock.Text = lastPage.ToString();
                })));

            };

        }
        #endregion
        #region  + 签到管理—— 按钮更改
        internal static void SignInButtonChanged(MainWindow window, SignInElementViewModel signInElementViewModel)
        {
            // Both helpers receive the same window and row: the edit button is updated first, then
            // the delete button.
            SignInEditorButtonChanged(window, signInElementViewModel);
            SignInDeleteButtonChanged(window, signInElementViewModel);
        }
        #endregion
        #endregion
    }
}
