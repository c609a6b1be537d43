using Calabash.Infrastructure;
using AppContext = Calabash.Infrastructure.AppContext;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Calabash.GameCapture
{
    internal static class Program
    {
        private static Mutex mutex;
        private static FileStream instanceLock;
        [DllImport("libc")]
        private static extern int flock(int fd, int operation);
        [STAThread]
        private static void Main()
        {
            bool createNew;
            // Named after the app domain so a second copy of the process finds the mutex already
            // taken. The static field keeps the mutex referenced for the life of the process.
            mutex = new Mutex(true, AppDomain.CurrentDomain.FriendlyName, out createNew);
            // Named mutexes do not reach other processes under Mono: elsewhere than Windows an
            // exclusive lock (LOCK_EX | LOCK_NB) on a file under the temp folder marks the running copy.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                createNew = flock(instanceLock.SafeFileHandle.DangerousGetHandle().ToInt32(), 6) == 0;
            }
            // A second instance exits here before starting the message service.
            if (!createNew) {
                return;
            }
            var config = AppContext.Instance.Get<Calabash.Transport.Interface.IEndPointProvider>();
            // This key is set before the transport service is resolved and started.
            config.ShareMemoryKey = "Calabash.Business.GameCapture";
            var service = AppContext.Instance.Get<Calabash.Transport.Interface.ITransportService>();
            service.Start();
            Console.WriteLine("服务启动成功");
            // An ApplicationContext with no form keeps the message loop alive without showing a
            // window.
            ApplicationContext context = new ApplicationContext();
            Application.Run(context);
        }
    }
}
