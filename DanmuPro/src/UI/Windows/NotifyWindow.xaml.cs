/*
 * Code-behind for a WPF window whose appearance is defined entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// NotifyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NotifyWindow : Window
    {
        public NotifyWindow()
        {
            // Builds the content declared in that XAML.
            InitializeComponent();
        }
    }
}
