/*
 * Starts a single-instance service: a named mutex lets only the first process continue, then two
 * assemblies are loaded, console-printing exception handlers are installed, the shared-memory key
 * is passed to the endpoint provider before the transport service starts, and a form-less WinForms
 * message loop keeps the process alive.
 */
using Calabash.Business.Score.Model;
using Calabash.Transport.Interface;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
  
namespace Calabash.AccountCentre
{
    public class Host
    {
        /// <summary>
        /// Held in a static field so the mutex stays referenced for the life of the process.
        /// </summary>
        static Mutex mutex; 

        internal static void Run(string shareMemoryKey)
        {
            //运行唯一性保证
            bool createdNew;
            // Named after the app domain's friendly name; a second process with the same name
            // finds it already created and returns at once.
            mutex = new Mutex(true, AppDomain.CurrentDomain.FriendlyName, out createdNew);
            if (!createdNew) { return; }
            // Marks faulted, unobserved task exceptions as observed so they are not escalated.
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) => { e.SetObserved(); };

            Assembly.Load("Calabash.Protocol.Serializer");
            Assembly.Load("Calabash.Transport.Service");
            // WinForms requires this mode to be set before any control or window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // The key must be set before Start so the transport opens the intended shared memory.
            Infrastructure.AppContext.Instance.Get<IEndPointProvider>().ShareMemoryKey = shareMemoryKey;
            Infrastructure.AppContext.Instance.Get<ITransportService>().Start();
            Console.WriteLine("服务启动成功");
            // Blocks until the message loop ends; with no form attached, closing a window does not
            // end it.
            Application.Run(new ApplicationContext());
        }

        /// <summary>
        /// 获取异常信息事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (e.Exception == null) return;
            Console.WriteLine(e.Exception.Message);
            Console.WriteLine(e.Exception.StackTrace); 
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Non-Exception objects are ignored, and nothing here stops a terminating exception
            // from ending the process.
            if (e.ExceptionObject == null || (!(e.ExceptionObject is System.Exception))) return;
            Exception exp = e.ExceptionObject as System.Exception;
            Console.WriteLine(exp.Message);
            Console.WriteLine(exp.StackTrace);
        }
    }
}
