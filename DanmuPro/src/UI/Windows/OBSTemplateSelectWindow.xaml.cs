/*
 * Code-behind for a WPF window that adds nothing beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// OBSTemplateSelectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTemplateSelectWindow : Window
    {
        public OBSTemplateSelectWindow()
        {
            // Creates the controls declared in the markup.
            InitializeComponent();
        }
    }
}
