using System;
using System.Windows;
using System.Threading;

namespace PluginStarter
{
    public partial class App : Application
    {
        private static Mutex s_mutex = null;

        public App()
        {
            // Any exception reaching the dispatcher is logged and marked handled, so the window
            // keeps running rather than the process ending.
            Application.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Only the message and the stack trace are logged.
            CalabashTools.Log.Write(e.Exception.Message + Environment.NewLine + e.Exception.StackTrace, CalabashTools.Log.LogType.ERROR);
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            bool createNew = false;

            try
            {
                // Only the instance that creates the named mutex opens a window; any later launch
                // shuts down at once.
                s_mutex = new Mutex(true, Conf.AppConfig.MUTEX_NAME, out createNew);
                if (createNew)
                {
                    MainWindow oMainWindow = new MainWindow(e.Args);
                    oMainWindow.Show();
                }
                else
                {
                    AppShutdown();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating the window is logged, and the process exits.
                CalabashTools.Log.Write(ex.Message + Environment.NewLine + ex.StackTrace, CalabashTools.Log.LogType.ERROR);
                AppShutdown();
            }
            finally
            {
                // The static field keeps the handle open, and createdNew depends on whether the
                // name exists, not on ownership. So releasing ownership here still makes later
                // launches see an existing mutex.
                if (s_mutex != null)
                {
                    if (createNew)
                        s_mutex.ReleaseMutex();
                }
            }
        }

        private void AppShutdown()
        {
            Application.Current.Shutdown();
            // Shutdown only queues the exit; Environment.Exit ends the process immediately.
            Environment.Exit(0);
        }
    }
}
