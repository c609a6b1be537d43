/*
 * A modal safe-mode error window with OK and NO buttons, skinned through the same Skin setter
 * pattern as DialogExit. Callers subscribe to OnOKButtonClick and then call Show, which blocks in
 * ShowDialog. Only the OK path notifies the caller; NO and the title-bar close button just close
 * the window.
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
    /// DialogSafeModeError.xaml 的交互逻辑
    /// </summary>
    public partial class DialogSafeModeError : Window, IDialog
    {
        public delegate void ClickHandler();
        /// <summary>
        /// Raised by the OK button before the window closes; it carries no arguments.
        /// </summary>
        public event ClickHandler OnOKButtonClick;

        #region IDialog 接口实现
        public Skin Skin
        {
            set
            {
                // Fields are applied one by one. Any exception, such as a bad URI, an unknown
                // style key or a null Skin, is swallowed, leaving earlier fields applied and later
                // ones unset.
                try
                {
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
                        // Both buttons share one style, resolved by key through FindResource.
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as System.Windows.Style;
                        this.NOButton.Style = this.FindResource(value.ButtonStyle) as System.Windows.Style;
                    }
                }
                catch
                {
                }
            }
        }

        public void Show()
        {
            // Blocks until the window closes.
            this.ShowDialog();
        }
        #endregion

        internal DialogSafeModeError()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the click returns here and the window stays open; OK closes the
            // window only when a handler is attached.
            if (this.OnOKButtonClick == null)
                return;
            // The handler runs first, so an exception thrown from it propagates and Close is never
            // reached.
            this.OnOKButtonClick();
            this.Close();
        }

        private void NOButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without raising any event, so the caller learns nothing of this choice.
            this.Close();
        }
    }
}
