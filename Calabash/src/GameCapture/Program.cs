/*
 * Runs the game-capture service as a single process: a named mutex, backed by InstanceLock off
 * Windows, makes a second copy return at once. The surviving copy gives the transport endpoint its
 * shared-memory key and starts the transport service. A WinForms message loop with no form then
 * keeps the process alive.
 */
using Calabash.Infrastructure;
using AppContext = Calabash.Infrastructure.AppContext;
using System;
using System.Threading;
using System.Windows.Forms;

namespace Calabash.GameCapture
{
    internal static class Program
    {
        /// <summary>
        /// Static, so the owned mutex stays referenced for as long as Application.Run blocks.
        /// </summary>
        private static Mutex mutex;
        [STAThread]
        private static void Main()
        {
            bool createNew;
            mutex = new Mutex(true, AppDomain.CurrentDomain.FriendlyName, out createNew);
            // Off Windows a file lock decides, as the mutex does not reach other processes there.
            createNew = InstanceLock.IsOnly(AppDomain.CurrentDomain.FriendlyName, createNew);
            if (!createNew) {
                return;
            }
            var config = AppContext.Instance.Get<Calabash.Transport.Interface.IEndPointProvider>();
            config.ShareMemoryKey = "Calabash.Business.GameCapture";
            var service = AppContext.Instance.Get<Calabash.Transport.Interface.ITransportService>();
            service.Start();
            Console.WriteLine("服务启动成功");
            ApplicationContext context = new ApplicationContext();
            Application.Run(context);
        }
    }
}
