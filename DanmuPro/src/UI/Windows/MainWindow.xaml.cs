using System.Windows;

namespace DanmuPro.UI.Windows
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Loads the window's XAML markup; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
