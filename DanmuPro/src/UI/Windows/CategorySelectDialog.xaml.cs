/*
 * Code-behind for a WPF dialog whose layout is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// CategorySelectDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CategorySelectDialog : Window
    {
        public CategorySelectDialog()
        {
            // Loads the XAML layout; without it the dialog shows nothing.
            InitializeComponent();
        }
    }
}
