/*
 * Code-behind for a WPF window whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Shell;
using Calabash.Protocol.HotKeyCapture;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// DanmuListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DanmuListWindow : Window
    {
        public DanmuListWindow()
        {
            // Runs in the constructor so the named XAML elements exist before anything uses them.
            InitializeComponent();
        }
    }
}
