/*
 * Code-behind for a WPF window whose constructor just loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// PositionSizeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PositionSizeWindow : Window
    {
        public PositionSizeWindow()
        {
            // Without this call none of the declared controls exist.
            InitializeComponent();
        }
    }
}
