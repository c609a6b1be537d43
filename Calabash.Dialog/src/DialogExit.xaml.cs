/*
 * A modal exit-confirmation window that offers Minimize or Exit, plus a checkbox. The caller fills
 * in the write-only Title, Content and Skin setters before calling Show. Show blocks in ShowDialog
 * until the window closes. The Minimize and Exit buttons each report their choice together with
 * the checkbox state through OnDialogClosed, then close the window. The title-bar close button
 * closes it without reporting anything.
 */
using CalabashTools;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogExit.xaml 的交互逻辑
    /// </summary>
    public partial class DialogExit : Window, IDialog
    {
        //处理完毕后调用的方法
        public Action<Tuple<DialogExitResult, bool>> OnDialogClosed;

        #region IDialog 接口实现
        //窗口标题
        public string Title
        {
            // Writes into the title text block, not the native window caption.
            set
            {
                this.TitleTextBlock.Text = value;
            }
        }

        //窗口主体内容
        public string Content
        {
            set
            {
                this.ContentTextBlock.Text = value;
            }
        }

        //皮肤
        public Skin Skin
        {
            set
            {
                // Each non-empty field is applied in order. Any exception, such as a malformed
                // URI, a style key FindResource cannot resolve, or a null Skin, is swallowed, so
                // fields applied before the failure stay and later ones are skipped.
                try
                {
                    // Icon URIs must be absolute; a relative path throws and aborts the remaining
                    // fields.
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        this.Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                    {
                        this.LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                    {
                        this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    }
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }
                    if (!string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        // Both buttons get the same style, looked up by key from the window's
                        // resources.
                        this.MinimizeButton.Style = this.FindResource(value.ButtonStyle) as System.Windows.Style;
                        this.ExitButton.Style = this.FindResource(value.ButtonStyle) as System.Windows.Style;
                    }
                }
                catch
                {
                }
            }
        }

        public void Show()
        {
            // Runs modally, so Show returns only after the window has been closed.
            this.ShowDialog();
        }
        #endregion

        internal DialogExit()
        {
            InitializeComponent();
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnDialogClosed != null)
            {
                // Item1 is the action and Item2 is whether the checkbox is ticked. The callback
                // runs before Close, so the window is still open while it executes.
                this.OnDialogClosed(new Tuple<DialogExitResult, bool>(DialogExitResult.Minimize, MemeryCheckCheckBox.IsChecked.Value));
            }
            this.Close();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnDialogClosed != null)
            {
                this.OnDialogClosed(new Tuple<DialogExitResult, bool>(DialogExitResult.Exit, MemeryCheckCheckBox.IsChecked.Value));
            }
            this.Close();
        }

        /// <summary>
        /// Closes without invoking OnDialogClosed, so the caller receives no result.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }
    }
}
