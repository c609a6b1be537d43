/*
 * A placeholder tile in the template store that shows its text/tag and download areas only while
 * the pointer is over it.
 */
namespace DanmuPro.UserControls
{
    using CalabashTools;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// LoadingBlock.xaml 的交互逻辑 - 模板商店加载模板控件
    /// </summary>
    public partial class LoadingBlock : UserControl
    {
        #region 实现

        public LoadingBlock()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Enter(
            object sender, 
            MouseEventArgs e)
        {
            TextAndTabGrid.Visibility = Visibility.Visible;
            DownloadGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 鼠标移出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Leave(
            object sender,
            MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps the layout space reserved, so the tile's size
            // stays the same as the areas disappear.
            TextAndTabGrid.Visibility = Visibility.Hidden;
            DownloadGrid.Visibility = Visibility.Hidden;
        }

        #endregion

    }
}
