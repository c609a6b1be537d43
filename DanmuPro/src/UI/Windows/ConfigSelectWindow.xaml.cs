/*
 * Code-behind for a WPF window whose content and bindings are all declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// ConfigSelectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigSelectWindow : Window
    {
        public ConfigSelectWindow()
        {
            // Builds the content declared in the XAML when the window is constructed.
            InitializeComponent();
        }
    }
}
