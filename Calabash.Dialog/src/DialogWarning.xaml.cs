/*
 * A warning dialog with a single button, styled through Skin and shown either modelessly via Show
 * or modally via ShowDialog. Both that button and the title-bar close button just close the
 * window. There is no result callback, so a caller learns of dismissal only from ShowDialog
 * returning or from Window events such as Closed. Dragging the window body moves it.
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
    /// 警示对话框（单OK按钮）
    /// </summary>
    public partial class DialogWarning : Window, IDialog
    {
        #region 字段&属性赋值

        public string Title { set { this.TitleTextBlock.Text = value; } }

        public string Content { set { this.ContentTextBlock.Text = value; } }

        public Skin Skin
        {
            set
            {
                // Empty Skin entries are skipped, and a null Skin applies nothing. An exception
                // from a bad URI, colour or resource key silently ends the remaining steps.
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
                        // CloseButton, the dialog's only button, is the one styled here.
                        this.CloseButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        internal DialogWarning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps Window.Show: it returns at once and leaves other windows usable.
        /// </summary>
        public void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Wraps Window.ShowDialog: it blocks until the window closes.
        /// </summary>
        public void ShowDialog()
        {
            base.ShowDialog();
        }

        #region 交给事件回调

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }
        #endregion
    }
}
