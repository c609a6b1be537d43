using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// 关于对话框：产品说明、版本、日期、QQ群、官网与邮箱
    /// </summary>
    public partial class DialogAbout : Window, IDialog
    {
        private string _authSite;
        private string _dormelorSite;

        /// <summary>
        /// This setter hides Window.Title and has no getter. It also writes base.Title, so the
        /// window title matches the text block.
        /// </summary>
        public string Title { set { this.TitleTextBlock.Text = value; base.Title = value; } }

        public string Adv { set { this.AdvTextBlock.Text = value; } }

        /// <summary>
        /// The label is prefixed here, so the caller must pass the bare value.
        /// </summary>
        public string Version { set { this.VersionTextBlock.Text = string.Format("版本：{0}", value); } }

        public string Date { set { this.DateTextBlock.Text = string.Format("日期：{0}", value); } }

        public string QQ { set { this.QQTextBlock.Text = string.Format("QQ群：{0}", value); } }

        /// <summary>
        /// The value is also kept in _authSite because the click handler opens the stored string.
        /// It stays null if this setter is never called.
        /// </summary>
        public string AuthSite { set { _authSite = value; this.AuthSiteTextBlock.Text = value; } }

        public string DormelorSite { set { _dormelorSite = value; this.DormelorSiteTextBlock.Text = value; } }

        public string Email { set { this.EmailTextBlock.Text = string.Format("邮箱：{0}", value); } }

        /// <summary>
        /// A null skin throws inside the try and is ignored. A relative icon URI, an unreadable
        /// colour or a missing style key stops the remaining steps.
        /// </summary>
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
                        // FindResource throws when the key is missing, and the empty catch absorbs
                        // it.
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }

        internal DialogAbout()
        {
            InitializeComponent();
        }

        public void Show()
        {
            base.Show();
        }

        public void ShowDialog()
        {
            // The nullable result of Window.ShowDialog is discarded, so callers cannot read how
            // the dialog was closed.
            base.ShowDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void AuthSiteTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Network.OpenSiteByDefaultBrowser(_authSite);
        }

        private void DormelorSiteTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Network.OpenSiteByDefaultBrowser(_dormelorSite);
        }
    }
}
