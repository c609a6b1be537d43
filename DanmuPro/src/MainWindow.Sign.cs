/*
 * Runs the sign-in tab of the main window. One click handler sends each sign-in button to its
 * MainViewBLL operation. Other handlers save the auto-backup flag, interval and folder through
 * settings. RefreshSignInBackupRecord rebuilds recordList and the record panel from the newest
 * backup day folder on disk. Clicking an entry selects only that entry, and the recover button
 * passes its file path to the same ImportSignIn call that the import button makes with a null
 * path.
 */
using Calabash.Cef;
using Lanlerix.Monitor.UC;
using Calabash.Protocol.Daemon;
using Calabash.Protocol.GameCapture;
using Calabash.Serializer;
using Calabash.Tools.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.IPC;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace DanmuPro
{
    public partial class MainWindow
    {
        //按钮点击
        private void SignInIntegralButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender is compared by reference with each sign-in button in turn, and the first
            // match runs its action and returns. A sender that matches none of them does nothing.
            if (sender == SignInAddButton)
            { MainViewBLL.AddSignIn(this); return; }

            if (sender == SignInClearButton)
            { MainViewBLL.ClearSignIn(this); return; }

            if (sender == SignInRefreshButton)
            { MainViewBLL.RefreshSignIn(this); return; }

            if (sender == SignInAddConfirmButton)
            { MainViewBLL.AddSignInConfirm(this); return; }

            if (sender == SignInAddCancelButton)
            { MainViewBLL.AddSignInCancel(this); return; }

            if (sender == SignInFirstPageButton)
            { MainViewBLL.SignInFirstPageChanged(this); return; }

            if (sender == SignInPreviousPageButton)
            { MainViewBLL.SignInPreviousPageChanged(this); return; }

            if (sender == SignInNextPageButton)
            { MainViewBLL.SignInNextPageChanged(this); return; }

            if (sender == SignInLastPageButton)
            { MainViewBLL.SignInLastPageChanged(this); return; }

            if (sender == SignInJumpPageButton)
            { MainViewBLL.SignInJumpPageChanged(this); return; }

            // A null path is passed here, while the recover handler below passes a chosen backup
            // file path to the same call.
            if (sender == SignInImportButton)
            { MainViewBLL.ImportSignIn(this, LoginProxy, room, null); return; }

            if (sender == SignInExportButton)
            { MainViewBLL.ExportSignIn(this, room); return; }
        }

        private void BuySignInVipButton_Click(object sender, RoutedEventArgs e)
        {
            // The purchase dialog opens only for a logged-in user; otherwise the login flow starts
            // and no dialog is shown on this click.
            if (LoginProxy.IsLogin)
            {
                VipGoodsDialog dialog = new VipGoodsDialog();
                dialog.OnBuyGoods += new VipGoodsDialog.BuyGoods(this.OnBuyGoods);
                dialog.ShowDialog();
            }
            else
            {
                CalabashLogin();
            }
        }

        private void AutoBackupSignInCheckBox_Click(object sender, RoutedEventArgs e)
        {
            bool autoBackup = AutoBackupSignInCheckBox.IsChecked.Value;

            settings.SaveSignInIsAutoBackup(autoBackup);
        }

        private void AutoBackupSignInIntervalTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string intervalString = AutoBackupSignInIntervalTextBox.Text;
            // An empty box falls back to the box's own MinNumber, and any value below
            // SIGNIN_BACKUP_MIN_INTERVAL is raised to that constant. For example, if the constant
            // were 5, typing 2 would be written back and saved as 5.
            if (string.IsNullOrEmpty(intervalString))
            {
                intervalString = AutoBackupSignInIntervalTextBox.MinNumber.ToString();
            }
            int interval = int.Parse(intervalString);
            if (interval < SettingConfig.SIGNIN_BACKUP_MIN_INTERVAL)
            {
                interval = SettingConfig.SIGNIN_BACKUP_MIN_INTERVAL;
            }
            // The clamped value is written back so the box shows exactly what gets saved.
            AutoBackupSignInIntervalTextBox.Text = interval.ToString();

            settings.SaveSignInAutoBackupInterval(interval);

            _logger.LogSignInInfo(string.Format("修改签到数据自动备份间隔时间为: {0} 分钟！", interval), nameof(MainWindow), nameof(this.AutoBackupSignInIntervalTextBox_LostFocus));
        }

        private void SetAutoBackupSignInPathButton_Click(object sender, RoutedEventArgs e)
        {
            // The folder browser starts at the current text, and whatever it returns is put in the
            // box and saved as is.
            string newFilePath = FileIO.BrowseFolder(AutoBackupSignInPathTextBox.Text.Trim());
            AutoBackupSignInPathTextBox.Text = newFilePath;

            settings.SaveSignInAutoBackupPath(newFilePath);
        }

        private void BackupSignInRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            RefreshSignInBackupRecord();
        }

        private void RefreshSignInBackupRecord()
        {
            // Both the selection list and the panel are emptied first so repeated refreshes don't
            // add duplicates. Any early return below leaves them empty.
            recordList.Clear();
            SignInBackupRecordPanel.Children.Clear();

            string fileName = settings.FindSignInAutoBackupPath();

            var files = FileIO.GetAllSubFolder(fileName).ToList();
            if (files == null || files.Count == 0)
            {
                return;
            }

            // Sorts by creation time, oldest first, so the last element is the most recently
            // created subfolder.
            files.Sort((a, b) => (int)(a.CreationTime - b.CreationTime).TotalSeconds);

            var lastFile = files[files.Count - 1];
            string dayString = lastFile.Name;
            // Only the newest folder is considered, and its name must be exactly 8 digits. If it
            // isn't, no records are shown, even when older folders would match.
            if (!System.Text.RegularExpressions.Regex.IsMatch(dayString, "^[0-9]*$") || dayString.Length != 8)
            {
                return;
            }

            var list = FileIO.ListAllFiles(lastFile.FullName);
            if (list == null || list.Count == 0)
            {
                return;
            }
            // Reverses the order returned by ListAllFiles before filtering, which decides which
            // files fill the first slots.
            list.Reverse();

            int length = 0;
            for (int i = 0; i < list.Count; i++)
            {
                FileInfo item = list[i];
                // A file becomes an entry only if its first 14 characters are all digits and its
                // extension equals ".zip" exactly, case included. A name shorter than 14
                // characters is used whole and then fails the length test.
                string timeFlag = item.Name.Length >= 14 ? item.Name.Substring(0, 14) : item.Name;
                string rarFlag = item.Extension;
                if (System.Text.RegularExpressions.Regex.IsMatch(timeFlag, "^[0-9]*$")
                    && timeFlag.Length == 14
                    && rarFlag.Equals(".zip"))
                {
                    SignInBackupControl control = new SignInBackupControl(item);
                    // Clicking an entry clears Selected on every control in recordList and sets it
                    // on this one, which gives the single selection that the recover button reads.
                    control.OnClick += delegate ()
                    {
                        recordList.ForEach(x => x.Selected = false);
                        control.Selected = true;
                    };
                    recordList.Add(control);
                    SignInBackupRecordPanel.Children.Add(control);
                    length++;

                    // Stops after the ninth accepted entry, or when the final file is accepted,
                    // and draws a bottom line under that control.
                    if (i == list.Count - 1 || length >= 9)
                    {
                        control.ShowBottomLine = true;
                        break;
                    }
                }
            }
        }

        private void RecoverBackupSignInDataButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens until an entry has been selected through its click handler.
            SignInBackupControl control = recordList.Where(x => x.Selected).FirstOrDefault();
            if (control == null)
            {
                return;
            }

            MainViewBLL.ImportSignIn(this, LoginProxy, room, control.FilePath);
        }
    }
}
