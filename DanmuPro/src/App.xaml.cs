using DanmuPro.Conf;
using DanmuPro.Market;
using DanmuPro.Model;
using DanmuPro.OtherModule;
using DanmuPro.Support;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using System.Reflection;
using System.IO.Compression;
using System.Windows.Threading;
using CalabashTools.Login;
using CalabashTools;

namespace DanmuPro
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]//调用API函数
        static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("User32.dll")]//调用API函数
        static extern int FindWindow(string lpClassName, string lpWindowName);

        private LoginProxy _loginProxy;
        private MarketProxy _marketProxy;
        private OtherProxy _otherProxy;

        private AppSupport _support = new AppSupport();

        public App()
        {
            // Loads these assemblies by name while the app is being constructed; one that cannot
            // be found throws here, before OnStartup runs.
            var assembly = Assembly.Load("Calabash.Protocol.Daemon");
            assembly = Assembly.Load("Calabash.Protocol.HotKeyCapture");
            assembly = Assembly.Load("Calabash.Protocol.GameCapture");
            assembly = Assembly.Load("Calabash.Protocol.Serializer");
            #region Exception Handler
            // Application.Current already refers to this instance here, because the Application
            // base constructor has run.
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            // This event is raised when a faulted task that nobody observed is finalized, so its
            // timing depends on garbage collection.
            TaskScheduler.UnobservedTaskException += delegate (object s, UnobservedTaskExceptionEventArgs e)
            {
                // Faulted tasks that nobody awaited are marked observed here, so their errors are
                // dropped without being logged.
                e.SetObserved();
            };
            #endregion

        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Only the message and stack trace are logged; inner exceptions are not recorded.
            CalabashTools.Log.Write(e.Exception.Message + Environment.NewLine + e.Exception.StackTrace, CalabashTools.Log.LogType.ERROR);
            // Setting Handled keeps the app running after a UI-thread exception; the error is only
            // written to the log.
            e.Handled = true;
        }


        /// <summary>
        /// 启动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Must run first. When the process is not elevated it starts an elevated copy with the
            // "runas" verb and exits, so the proxies and splash are only created in the elevated
            // instance.
            this.RequireAdministrator(e);
            InitProxy();
            _support.LoadSplashCache();
            bool isFindOBS, isCopyCef;
            // This runs after the elevation check, so the switches read here are the ones the
            // elevated copy was started with.
            HandleArgs(e, out isFindOBS, out isCopyCef);
            int appCase = 0;
            switch (appCase)
            {
                case 0:
                    var splash = new SplashModel(_marketProxy, _otherProxy, _loginProxy)
                    {
                        IsFindOBS = isFindOBS,
                        IsCopyCef = isCopyCef
                    };
                    splash.Show();
                    _support.GCScheduleAsync();
                    break;
                case 1:
                    var testWindow = new TestWindow();
                    testWindow.Show();
                    break;
                case 2:
                    var mainWindow = new DanmuPro.UI.Windows.MainWindow();
                    mainWindow.Show();
                    break;
            }

        }

        private void InitProxy()
        {
            _loginProxy = new LoginProxy();
            _marketProxy = new MarketProxy();
            _otherProxy = new OtherProxy();
        }
        private static void HandleArgs(StartupEventArgs e, out bool isFindOBS, out bool isCopyCef)
        {
            // Both flags start as true, and each switch only turns its step off, so a launch
            // without switches keeps both steps on.
            isFindOBS = true;
            // Each argument must equal Encrypt.TEXT's result exactly, because Enumerable.Contains
            // does no prefix or case-insensitive matching.
            if (e.Args.Contains(Encrypt.TEXT("-tools")))
            {
                isFindOBS = false;
            }

            isCopyCef = true;
            if (e.Args.Contains(Encrypt.TEXT("-ctc")))
            {
                isCopyCef = false;
            }
            if (e.Args.Contains(Encrypt.TEXT("-testps")))
            {
                // This switch sets a static config value instead of an out parameter.
                DanmuConfig.IsTestProtocolServer = true;
            }
        }
        /// <summary>
        /// 以管理员身份运行
        /// </summary>
        private void RequireAdministrator(StartupEventArgs e)
        {
            var windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var windowsPrincipal = new System.Security.Principal.WindowsPrincipal(windowsIdentity);
            // Under UAC this is false for an administrator account until the process is elevated,
            // because the filtered token lacks the role.
            if (!windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
            {
                // 启动新的重操作系统进程 
                var proInfo = new System.Diagnostics.ProcessStartInfo
                {
                    Arguments = string.Join(" ", Environment.GetCommandLineArgs()),
                    FileName = System.Reflection.Assembly.GetExecutingAssembly().CodeBase,
                    Verb = "runas"
                };
                // The runas verb needs shell execution, which is the ProcessStartInfo default on
                // .NET Framework. If the prompt is declined, Process.Start throws and the Exit
                // below is not reached.
                System.Diagnostics.Process.Start(proInfo);
                // Ends this unelevated instance right after asking for the elevated copy, so it
                // goes no further into startup.
                Environment.Exit(0);
            }
        }
    }
}
