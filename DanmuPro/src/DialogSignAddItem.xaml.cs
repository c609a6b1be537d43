/*
 * Shows its XAML layout and suppresses Alt handling; its mouse-down and close-button handlers have
 * empty bodies, so they perform no action.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// DialogSignAddItem.xaml 的交互逻辑
    /// </summary>
    public partial class DialogSignAddItem : Window
    {
        public DialogSignAddItem()
        {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }


        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
