/*
 * A tip window with one OK button, shown either modelessly through Show or modally through
 * ShowDialog. Clicking OK first runs OnOkClick; after that, both OK and the title-bar close button
 * go through CloseDialog. If a handler is subscribed to the obsolete OnCloseClick event,
 * CloseDialog hands closing over to it and does not close the window itself. Otherwise the window
 * closes directly.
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
    /// DialogTip.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTip : Window, IDialog
    {
        /// <summary>
        /// Runs before the close logic, and only for OK; the title-bar close button does not call
        /// it.
        /// </summary>
        public Action OnOkClick;
        /// <summary>
        /// 移除标记：待移除
        /// </summary>
        [Obsolete("待移除")]
        public event RegularHandler OnCloseClick;

        #region 字段&属性赋值

        /// <summary>
        /// Also sets Window.Title, so the window's own title matches the text shown in the title
        /// bar area.
        /// </summary>
        public string Title { set { this.TitleTextBlock.Text = value; base.Title = value; } }

        public string Content { set { this.ContentTextBlock.Text = value; } }

        public Skin Skin
        {
            set
            {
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
                        // Only the OK button gets the style; a missing resource key throws into
                        // the surrounding catch.
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        internal DialogTip()
        {
            InitializeComponent();
        }

        public void Show()
        {
            base.Show();
        }

        public void ShowDialog()
        {
            base.ShowDialog();
        }

        /// <summary>
        /// Replaces the OK button label after construction.
        /// </summary>
        public void ReButtonContent(string content)
        {
            this.OKButton.Content = content;
        }

        #region 交给事件回调

        private void CloseDialog()
        {
            // When a subscriber exists, that handler decides whether to close, and the window
            // stays open unless it does.
            if (this.OnCloseClick != null)
            {
                this.OnCloseClick();
            }
            else
            {
                this.Close();
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnOkClick != null)
            {
                this.OnOkClick();
            }
            CloseDialog();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }
        #endregion
    }
}
