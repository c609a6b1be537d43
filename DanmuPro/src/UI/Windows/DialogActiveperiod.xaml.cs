/*
 * Code-behind for a dialog window that only loads its XAML-defined layout and adds no state or
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// DialogActiveperiod.xaml 的交互逻辑
    /// </summary>
    public partial class DialogActivePeriod : Window
    {
        public DialogActivePeriod() => InitializeComponent();
    }
}
