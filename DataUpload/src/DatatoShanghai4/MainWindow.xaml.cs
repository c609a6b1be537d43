using DataUpload;
using System.Threading.Tasks;
using System.Windows;

namespace DatatoShanghai4
{
    /// <summary>
    /// Hidden window that App.xaml starts: runs one upload pass off the UI thread, then closes,
    /// which ends the program (AccountFramework starts it again when it has new data).
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Close has to run on the UI thread, so the continuation goes through the Dispatcher.
            // A plain ContinueWith runs even if the upload throws, so the window still closes.
            Task.Factory.StartNew(() => UploadBLL.Start()).ContinueWith(t => Dispatcher.Invoke(Close));
        }
    }
}
