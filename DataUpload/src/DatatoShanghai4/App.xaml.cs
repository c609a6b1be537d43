/*
 * Keeps the WPF application running through errors: exceptions reaching the UI dispatcher are
 * written to the log as errors, and unobserved task exceptions are marked observed without
 * logging.
 */
using CalabashTools;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace DatatoShanghai4
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += delegate(object s, UnobservedTaskExceptionEventArgs e)
            {
                // These faults are dropped without any log entry.
                e.SetObserved();
            };
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Log.Write(e.Exception.Message + Environment.NewLine + e.Exception.StackTrace, Log.LogType.Error);
            // Marking the exception handled keeps the application running after it is logged.
            e.Handled = true;
        }
    }
}
