/*
 * Shows one favourite style and one favourite anchor as short labels, and opens the anchor's link
 * when its label is clicked. Callers chain the three setters, and each one stores its value and
 * pushes it straight into the matching TextBlock. The mouse handlers read only what that TextBlock
 * holds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TycoonFavStyle.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonFavStyle : UserControl
    {
        string _favStyleOne = null;
        string _favAnchorOne = null;
        string _favAnchorLink = null;
        public TycoonFavStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns this so calls can be chained; a null or empty value leaves the label as it was.
        /// </summary>
        public TycoonFavStyle FavStyleOne(string favStyleOne)
        {
            _favStyleOne = favStyleOne;
            RefreshFavStyleOne();
            return this;
        }
        public TycoonFavStyle FavAnchorOne(string favAnchorOne)
        {
            _favAnchorOne = favAnchorOne;
            RefreshFavAnchorOne();
            return this;
        }

        public TycoonFavStyle FavAnchorLink(string favAnchorLink)
        {
            _favAnchorLink = favAnchorLink;
            RefreshFavAnchorLink();
            return this;
        }
        private void RefreshFavStyleOne()
        {
            // Labels longer than three characters are cut and the full text is kept in the
            // tooltip: "ABCDEF" shows as "ABC...", and the field itself then holds "ABC".
            if (string.IsNullOrEmpty(_favStyleOne)) return;
            FavStyleOneTextBlock.Text = _favStyleOne;
            if (_favStyleOne.Length > 3)
            {
                FavStyleOneTextBlock.ToolTip = _favStyleOne;
                _favStyleOne = _favStyleOne.Substring(0, 3);
                FavStyleOneTextBlock.Text = _favStyleOne + "...";
            }

            // Both refresh methods set this same panel. Empty values have already returned early,
            // so at this point the panel always ends up Visible.
            this.TycoonDetailFavStyleOneWrapPanel.Visibility = string.IsNullOrEmpty(_favStyleOne) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void RefreshFavAnchorOne()
        {
            if (string.IsNullOrEmpty(_favAnchorOne)) return;
            FavStyleAnchorOneTextBlock.Text = _favAnchorOne;
            if (_favAnchorOne.Length > 3)
            {
                FavStyleAnchorOneTextBlock.ToolTip = _favAnchorOne;
                _favAnchorOne = _favAnchorOne.Substring(0, 3);
                FavStyleAnchorOneTextBlock.Text = _favAnchorOne + "...";
            }
            this.TycoonDetailFavStyleOneWrapPanel.Visibility = string.IsNullOrEmpty(_favAnchorOne) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void RefreshFavAnchorLink()
        {
            // The URL is carried in the anchor label's Tag, where the click handler reads it back,
            // so the link setter and the anchor setter may be called in either order.
            FavStyleAnchorOneTextBlock.Tag = _favAnchorLink;
        }

        private void FavStyleTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Convert.ToString turns a null Tag into an empty string, so clicking a label with no
            // link does nothing.
            string url = Convert.ToString(((TextBlock)sender).Tag);
            if (!string.IsNullOrEmpty(url))
            {
                Process.Start(url);
            }
        }

        private void FavStyleTextBlock_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var textBlock = sender as TextBlock;
            if (textBlock == null) return;
            textBlock.Cursor = Cursors.Hand;
        }

        private void FavStyleTextBlock_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var textBlock = sender as TextBlock;
            if (textBlock == null) return;
            textBlock.Cursor = Cursors.Arrow;
        }
    }
}
