/*
 * Code-behind for a WPF window that holds only the constructor loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            // Loads the content declared in the XAML.
            InitializeComponent();
        }
    }
}
