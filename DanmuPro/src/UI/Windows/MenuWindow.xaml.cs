/*
 * Code-behind for a WPF window with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// MenuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MenuWindow : Window
    {
        public MenuWindow()
        {
            // Attaches the content declared in the XAML.
            InitializeComponent();
        }
    }
}
