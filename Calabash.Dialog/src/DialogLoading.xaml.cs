/*
 * A busy-indicator window. Callers push caption text, body text, icons and colours into it through
 * write-only properties before showing it. Show opens it modally, so the caller's call blocks
 * until something closes the window. Dragging the title grid moves the window.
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
    /// 菊花等待窗口【忙碌指示】
    /// </summary>
    public partial class DialogLoading : Window, IDialog
    {
        #region 字段&属性赋值

        public string Title { set { this.TitleTextBlock.Text = value; } }

        public string Content { set { this.ContentTextBlock.Text = value; } }

        public Skin Skin
        {
            set
            {
                // Each step runs only when its Skin string is non-empty. Any exception is
                // swallowed, such as from a malformed URI, an unparsable colour or a null Skin.
                // Steps done before the failure stay applied and the rest are skipped.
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
                }
                catch
                {
                }
            }
        }

        #endregion

        internal DialogLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calls ShowDialog rather than the non-modal Window.Show, so this does not return until
        /// the window closes.
        /// </summary>
        public void Show()
        {
            ShowDialog();
        }

        #region 交还内部管理事件
        /// <summary>
        /// Lets the user move the window by dragging its title area.
        /// </summary>
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }
        #endregion
    }
}
