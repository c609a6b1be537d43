/*
 * Collects a feedback form with content, nickname and a numeric QQ number field. It sends the
 * form, together with plugin and platform details, as a GET query to a configurable URL on a
 * background worker. A shared TextChanged handler keeps the trimmed fields current. OK clears old
 * warnings, validates, switches the button to a busy state and starts the request. When the reply
 * arrives the button is restored, a green or red status line appears, the content box is cleared
 * on success, and OnFeedbackRespone receives the raw reply. Closing only hides the window, so
 * typed text survives for a later Show.
 */
using CalabashTools;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Calabash.Dialog {
    /// <summary>
    /// DialogFeedback.xaml 的交互逻辑
    /// </summary>
    public partial class DialogFeedback : Window, IDialog {
        /// <summary>
        /// Called after the worker finishes, with the server reply, which may be null. Because the
        /// worker is started from the UI thread, this runs on the UI thread.
        /// </summary>
        public Action<string> OnFeedbackRespone;

        public string PluginName { set { this._pluginName = value; } }
        public string PluginVersion { set { this._pluginVersion = value; } }

        /// <summary>
        /// Item1 becomes the platform id sent as p, and Item2 the room name sent as r.
        /// </summary>
        public Tuple<string, string> Platform {
            set {
                this._platformId = value.Item1;
                this._roomName = value.Item2;
            }
        }

        private string _url = "http://service.example:7001/recv_tip.php";
        /// <summary>
        /// These "Undefind" defaults are sent as they are whenever the matching setter is never
        /// called.
        /// </summary>
        private string _pluginName = "Undefind";
        private string _pluginVersion = "Undefind";

        private string _platformId = "Undefind";
        private string _roomName = "Undefind";

        /// <summary>
        /// Kept in step with the text boxes, already trimmed, by the Refresh*Status methods;
        /// validation and submission read these fields, not the boxes.
        /// </summary>
        private string _mail = "";
        private string _nickname = "";
        private string _content = "";

        public string URL {
            set {
                this._url = value;
            }
        }

        /// <summary>
        /// Applies non-empty skin fields in order; an exception silently stops the remaining ones.
        /// </summary>
        public Skin Skin {
            set {
                try {
                    if (!string.IsNullOrEmpty(value.SystemIconSource)) {
                        this.Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.CustomIconSource)) {
                        this.LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.TitleBackground)) {
                        this.TopGrid.Background = new SolidColorBrush(value.TitleBackground.Convert());
                    }
                    if (!string.IsNullOrEmpty(value.FrameBackground)) {
                        this.BorderBrush = new SolidColorBrush(value.FrameBackground.Convert());
                    }
                    if (!string.IsNullOrEmpty(value.ButtonStyle)) {
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.CancelButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch {
                }
            }
        }

        internal DialogFeedback() {
            this.InitializeComponent();
        }

        public new void Show() {
            base.Show();
        }

        public new void ShowDialog() {
            base.ShowDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.ActivateDragMove();
        }

        /// <summary>
        /// Hiding instead of closing keeps the window object usable, so Show or ShowDialog can be
        /// called again and the form keeps its entries.
        /// </summary>
        private void CloseDialog() {
            this.Hide();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e) {
            CloseDialog();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            CloseDialog();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            // Old warnings and the last result line are hidden first, so only the outcome of this
            // attempt is shown.
            CleanWarningTip();

            if (!IsDataAccess()) {
                return;
            }

            // Disabling the button stops a second submit while this one is in flight.
            RefreshOkButtonSubmiting();

            SubmitAsync();
        }

        private void SubmitAsync() {
            var result = "";
            var worker = new BackgroundWorker();

            // Keys a, b, c, d, v, p and r carry the plugin name, mail (QQ number), nickname,
            // content, plugin version, platform id and room name. Each value is URL-escaped, and
            // null becomes empty.
            worker.DoWork += (e, v) => {
                string[] datum = { $"a={Escape(_pluginName)}"
                             , $"b={Escape(_mail)}"
                             , $"c={Escape(_nickname)}"
                             , $"d={Escape(_content)}"
                             , $"v={Escape(_pluginVersion)}"
                             , $"p={Escape(_platformId)}"
                             , $"r={Escape(_roomName)}"};
                // The value 15000 is passed straight to Network.HttpGetConnectToServer as its
                // timeout argument. The reply is stored in the captured result for the completion
                // handler.
                result = Network.HttpGetConnectToServer($"{_url}?{string.Join("&", datum)}", 15000);

                // These three calls run on the worker thread and change controls only inside
                // Refresh callbacks.
                RefreshOkButtonRestore();

                RefreshFeedbackOkTextBlock(result);

                ClearContentTextBox(result);
            };
            worker.RunWorkerCompleted += (e, v) => {
                // result was set in DoWork before this handler runs.
                OnFeedbackRespone?.Invoke(result);
            };
            worker.RunWorkerAsync();
        }

        private static string Escape(string value) {
            // Null and empty both yield "", so a missing field still appears in the query as
            // "key=".
            return string.IsNullOrEmpty(value) ? "" : Uri.EscapeDataString(value);
        }

        private bool IsDataAccess() {
            // && stops at the first failure. With empty content, only the content warning shows,
            // and the nickname and mail checks are not run.
            return IsContentAccess() && IsNicknameAccess() && IsMailAccess();
        }

        private bool IsContentAccess() {
            if (string.IsNullOrEmpty(this._content)) {
                this.ContentLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }

            return true;
        }

        private bool IsNicknameAccess() {
            if (string.IsNullOrEmpty(this._nickname)) {
                this.NicknameLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty fails with one message, and 1 to 4 characters fails as too short; 5 or more
        /// passes, so "1234" is rejected and "12345" accepted.
        /// </summary>
        private bool IsMailAccess() {
            if (String.IsNullOrEmpty(this._mail)) {
                this.MailLabelTextBlock.Text = "请输入你的QQ号码";
                this.MailLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }

            if (this._mail.Length < 5 && this._mail.Length > 0) {
                this.MailLabelTextBlock.Text = "请输入真实的QQ号码";
                this.MailLabelTextBlock.Visibility = Visibility.Visible;
                return false;
            }

            return true;
        }

        /// <summary>
        /// A paste is allowed only when it is text that passes NumberUtils.IsNumberic; any other
        /// data format is cancelled.
        /// </summary>
        private void MailTextBox_Pasting(object sender, DataObjectPastingEventArgs e) {
            if (e.DataObject.GetDataPresent(typeof(string))) {
                string pasteText = (string)e.DataObject.GetData(typeof(string));
                if (!NumberUtils.IsNumberic(pasteText)) {
                    e.CancelCommand();
                }
            }
            else {
                e.CancelCommand();
            }
        }

        private void MailTextBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Space is stopped here as a key, separately from the text-input filter below.
            if (e.Key == Key.Space) {
                e.Handled = true;
            }
        }

        private void MailTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Typed characters that fail NumberUtils.IsNumberic are dropped.
            e.Handled = !NumberUtils.IsNumberic(e.Text);
        }

        /// <summary>
        /// Shared by the three text boxes; sender decides which field is refreshed.
        /// </summary>
        private void MailTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            if (sender == this.MailTextBox) {
                RefreshMailStatus();
            }
            else if (sender == this.NicknameTextBox) {
                RefreshNicknameStatus();
            }
            else if (sender == this.ContentTextBox) {
                RefreshContentStatus();
            }
        }

        private void QQTextBlock_MouseDown(object sender, MouseButtonEventArgs e) {
            // Opens a group page in the default browser; failures are ignored.
            try {
                Network.OpenSiteByDefaultBrowser("http://shang.qq.com/wpa/qunwpa?idkey=YOUR_QQ_GROUP_IDKEY");
            }
            catch (Exception) {
            }
        }

        private void RefreshMailStatus() {
            // The hint shows only while the box is truly empty. The stored value is trimmed, so "
            // " hides the hint yet still fails validation as empty.
            this.MailTipTextBlock.Visibility = string.IsNullOrEmpty(this.MailTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            this._mail = this.MailTextBox.Text.Trim();
        }

        private void RefreshNicknameStatus() {
            this.NicknameTipTextBlock.Visibility = string.IsNullOrEmpty(this.NicknameTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            this._nickname = this.NicknameTextBox.Text.Trim();
        }

        private void RefreshContentStatus() {
            this.ContentTipTextBlock.Visibility = string.IsNullOrEmpty(this.ContentTextBox.Text) ? Visibility.Visible : Visibility.Hidden;
            this._content = this.ContentTextBox.Text.Trim();
        }

        private void RefreshFeedbackOkTextBlock(string data) {
            this.Refresh(() => {
                // A null reply hides the line. Any non-null reply shows it: "1" in green as
                // success, and everything else in red as failure.
                this.FeedbackOkTextBlock.Visibility = data != null ? Visibility.Visible : Visibility.Collapsed;
                this.FeedbackOkTextBlock.Text = "1".Equals(data) ? "反馈成功。我们会认真处理你的反馈与建议".TEXT() : "反馈失败。请加群反馈".TEXT();
                this.FeedbackOkTextBlock.Foreground = "1".Equals(data) ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Red);
            });
        }

        private void RefreshOkButtonSubmiting() {
            this.Refresh(() => {
                this.OKButton.Content = "反馈中";
                this.OKButton.IsEnabled = false;
            });
        }

        private void RefreshOkButtonRestore() {
            this.Refresh(() => {
                this.OKButton.Content = "确定".TEXT();
                this.OKButton.IsEnabled = true;
            });
        }

        private void ClearContentTextBox(string data) {
            this.Refresh(() => {
                var content = this.ContentTextBox.Text;
                // Only a "1" reply empties the content box; otherwise the text stays so the user
                // can retry.
                this.ContentTextBox.Text = "1".Equals(data) ? "" : content;
            });
        }

        private void CleanWarningTip() {
            this.NicknameLabelTextBlock.Visibility = Visibility.Hidden;
            this.MailLabelTextBlock.Visibility = Visibility.Hidden;
            // The content and result labels collapse, while the nickname and mail labels are only
            // hidden, so the latter keep their layout space.
            this.ContentLabelTextBlock.Visibility = Visibility.Collapsed;
            this.FeedbackOkTextBlock.Visibility = Visibility.Collapsed;
        }
    }
}
