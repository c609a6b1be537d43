/*
 * Code-behind for a WPF dialog that only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// DialogSignAddItem.xaml 的交互逻辑
    /// </summary>
    public partial class DialogSignAddItem : Window
    {
        public DialogSignAddItem()
        {
            // Loads the markup; without this call the window stays empty.
            InitializeComponent();
        }

    }
}
