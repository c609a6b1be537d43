/*
 * A small topmost dialog, centred on screen, that asks the user to either minimize or exit. It
 * passes the checkbox state to whichever of the two events has a subscriber. Both choice buttons
 * raise their event and then close the dialog, while the close button only closes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// ExitShowWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExitShowWindow : Window
    {
        internal delegate void MinimizeButtonClick(bool isChecked);
        internal delegate void ExitButtonClick(bool isChecked);
        internal event MinimizeButtonClick OnMinimizeButtonClick;
        internal event ExitButtonClick OnExitButtonClick;

        public ExitShowWindow()
        {
            InitializeComponent();
            // The system menu entries are stripped once the native window exists, and pressing the
            // left mouse button anywhere drags the window.
            WindowExtention.ShieldingAlt(this);
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
        }
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised only when something has subscribed, but the dialog closes in
            // either case.
            if (OnMinimizeButtonClick != null)
            {
                OnMinimizeButtonClick(MemeryCheckCheckBox.IsChecked.Value);
            }
            Close();
        }
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnExitButtonClick != null)
            {
                OnExitButtonClick(MemeryCheckCheckBox.IsChecked.Value);
            }
            Close();
        }
        /// <summary>
        /// Closes without raising either event, so subscribers never learn of a choice.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }
    }
}
