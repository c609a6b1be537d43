/*
 * Shows a modeless log window that appends each message as a wrapped line, keeps the list bounded
 * and scrolls to the newest entry. Show places it beside an owner window: to the right when it
 * fits on the primary screen, to the left otherwise. Closing hides the window. Closing and
 * minimizing both reset the label of an optional starting button or text block so the caller can
 * offer to show the window again.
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
    /// DialogLog.xaml 的交互逻辑
    /// </summary>
    public partial class DialogLog : Window, IDialog {
        /// <summary>
        /// When the panel holds more than this many lines, Log drops the oldest 900 before
        /// appending.
        /// </summary>
        private const int MAX_CACHE_SIZE = 1000;
        private const int MIN_CACHE_SIZE = 100;

        /// <summary>
        /// Ower and PixelCorrect drive placement in ResetDialogLocation; StartElement is relabelled
        /// on close or minimize.
        /// </summary>
        public Window Ower { get; set; }
        public FrameworkElement StartElement { get; set; }
        public double PixelCorrect { get; set; }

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
                        this.CloseButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.ClearButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch {
                }
            }
        }

        internal DialogLog() {
            this.InitializeComponent();
        }

        public new void Show() {
            // A manual start location makes WPF keep the Left and Top set next. With no owner,
            // they stay unchanged.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            ResetDialogLocation();
            base.Show();
        }

        public void Log(string log) {
            // Null or empty messages are ignored.
            if (string.IsNullOrEmpty(log)) {
                return;
            }

            this.Refresh(() => {
                // At 1001 lines the first 900 are removed, leaving 101 before the new line is
                // added.
                if (this.mainStackPanel.Children.Count > MAX_CACHE_SIZE) {
                    this.mainStackPanel.Children.RemoveRange(0, 900);
                }

                var newLogTextBlock = new TextBlock();
                newLogTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                newLogTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                newLogTextBlock.Text = log;
                newLogTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                this.mainStackPanel.Children.Add(newLogTextBlock);

                this.mainScrollViewer.ScrollToEnd();
            });
        }

        /// <summary>
        /// 移动
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.ActivateDragMove();
        }

        private void CloseDialog() {
            // Hide keeps the window and its lines for a later Show.
            this.Hide();
            this.RefreshStartElement();
        }

        private void MinimizeDialog() {
            this.WindowState = WindowState.Minimized;
            this.RefreshStartElement();
        }

        private void RefreshStartElement() {
            if (this.StartElement == null) {
                return;
            }
            // Only Button and TextBlock are relabelled; other element types are left alone.
            if (this.StartElement is Button) {
                (this.StartElement as Button).Content = "显示日志窗口";
            }
            else if (this.StartElement is TextBlock) {
                (this.StartElement as TextBlock).Text = "显示日志窗口";
            }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e) {
            CloseDialog();
        }

        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e) {
            MinimizeDialog();
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e) {
            try {
                mainStackPanel.Children.Clear();
            }
            catch {
                ;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) {
            // Passes nulls; the handler ignores its arguments.
            WindowCloseButton_Click(null, null);
        }


        private void ResetDialogLocation() {
            if (this.Ower == null) {
                return;
            }

            // Example: owner Left 100, owner Width 800, this Width 400, PixelCorrect 2 and screen
            // width 1920 give 100+800+400-2 = 1298, which fits. So Left = 898, overlapping the
            // owner's right edge by 2. With owner Left 1300 the sum is 2498, which exceeds 1920,
            // so Left = 1300-400+2 = 902.
            if (this.Ower.Left + this.Ower.Width + this.Width - this.PixelCorrect <= SystemParameters.PrimaryScreenWidth) {
                this.Left = this.Ower.Left + this.Ower.Width - this.PixelCorrect;
            }
            else {
                this.Left = this.Ower.Left - this.Width + this.PixelCorrect;
            }
            // Top is aligned with the owner in both cases.
            this.Top = this.Ower.Top;
        }
    }
}
