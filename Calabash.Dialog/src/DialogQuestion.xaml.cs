/*
 * A modal two-button confirmation window that reports the user's choice through the OnChosen
 * callback. Callers set Title, Content, ButtonCouple and Skin and may assign OnChosen, then call
 * Show, which blocks until the window closes. The OK button reports DialogResult.OK, while the
 * second button and the title-bar close button both report Cancel. Every exit passes through the
 * private Close overload, which calls the callback before closing.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// 实现双按钮对话框
    /// </summary>
    public partial class DialogQuestion : Window, IDialog
    {
        /// <summary>
        /// Called with the chosen result just before the window closes; if it is left null, no
        /// notification is sent.
        /// </summary>
        public Action<DialogResult> OnChosen;

        #region 字段&属性赋值
        public string Title { set { this.TitleTextBlock.Text = value; } }

        public string Content { set { this.ContentTextBlock.Text = value; } }

        /// <summary>
        /// Item1 labels the OK button and Item2 the second button. A null tuple throws here, since
        /// this setter has no try/catch.
        /// </summary>
        public Tuple<string, string> ButtonCouple
        {
            set
            {
                this.OKButton.Content = value.Item1;
                this.CloseButton.Content = value.Item2;
            }
        }

        public Skin Skin
        {
            set
            {
                // An exception from a bad URI, an unknown colour or a missing resource key is
                // swallowed, so earlier steps stay applied and later ones are skipped. A key that
                // resolves to a resource that is not a Style sets a null style.
                try
                {
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        this.Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }
                    if (! string.IsNullOrEmpty(value.CustomIconSource))
                    {
                        this.LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }
                    if (! string.IsNullOrEmpty(value.TitleBackground))
                    {
                        this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    }
                    if (! string.IsNullOrEmpty(value.FrameBackground))
                    {
                        this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }
                    if (! string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.CloseButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        internal DialogQuestion()
        {
            InitializeComponent();
        }

        public void Show()
        {
            this.ShowDialog();
        }

        #region 交给事件回调
        /// <summary>
        /// The callback runs before base.Close, so the caller gets the result while the window is
        /// still open. The default of Cancel covers calls made without an argument.
        /// </summary>
        private void Close(DialogResult result = Calabash.Dialog.DialogResult.Cancel)
        {
            if (this.OnChosen != null)
            {
                this.OnChosen(result);
            }
            base.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed, so the exception is
                // ignored here.
                this.DragMove();
            }
            catch { }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close(Calabash.Dialog.DialogResult.Cancel);
        }

        /// <summary>
        /// Handler for the second button, so it reports Cancel just as the title-bar close button
        /// does.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close(Calabash.Dialog.DialogResult.Cancel);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close(Calabash.Dialog.DialogResult.OK);
        }
        #endregion
    }
}
