/*
 * Shows a modal error window whose title carries an optional numeric code. Its body joins a
 * message, a help line with the contact number and, when present, the exception's message and
 * stack trace. Callers set Code, Content, Exception and optionally Skin, then call Show. These
 * values are read only at that point, so changing them afterwards does not change the open window.
 * The copy button puts the assembled body text on the clipboard.
 */
using CalabashTools;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Calabash.Dialog {
    /// <summary>
    /// DialogError.xaml 的交互逻辑
    /// </summary>
    public partial class DialogError : Window, IDialog {
        /// <summary>
        /// Write-only from outside; Show reads it, and values of zero or below leave the title with
        /// no number.
        /// </summary>
        public int Code { private get; set; }
        public string Content { private get; set; }
        public Exception Exception { private get; set; }

        /// <summary>
        /// Each non-empty skin field is applied in turn. If one throws, for example on a malformed
        /// URI or a missing style key, the rest are skipped silently and those already applied
        /// stay.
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
                        this.CopyTextButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch {
                }
            }
        }

        internal DialogError() {
            this.InitializeComponent();
        }

        public new void Show() {
            // Code 404 gives a title ending in "404"; Code 0 gives the prefix followed by nothing.
            this.TitleTextBlock.Text = string.Format("错误 {0}", 0 < this.Code ? Convert.ToString(this.Code) : "");
            // A null Exception contributes an empty string, so the body ends after the contact
            // line.
            this.ContentTextBlock.Text = string.Format("{0}{1}如需帮助, 请加群:{2}{3}{4}"
                                 , this.Content, Environment.NewLine, Contact.qqNumber, Environment.NewLine
                                 , this.Exception == null ? "" : (this.Exception.Message + Environment.NewLine + this.Exception.StackTrace));

            // Modal, so Show does not return until the window is closed.
            ShowDialog();
        }

        private void CopyTextButton_Click(object sender, RoutedEventArgs e) {
            try {
                // Any clipboard failure is swallowed, so the button never raises.
                Clipboard.Clear();
                Clipboard.SetData(DataFormats.Text, this.ContentTextBlock.Text);
            }
            catch {
                ;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.ActivateDragMove();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
