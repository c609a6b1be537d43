/*
 * A generic popup window that hands out its container grid so callers can put content into it.
 * Dragging the window body moves it, and the close button closes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// 弹出窗体
    /// </summary>
    public partial class DialogPopup : Window
    {
        internal DialogPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter only swaps the field reference; it does not put the new grid into the
        /// window's visual tree.
        /// </summary>
        public System.Windows.Controls.Grid PopupGrid
        {
            get { return this.ContainerGrid; }
            set { this.ContainerGrid = value; }
        }


        #region 交还内部管理事件

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
