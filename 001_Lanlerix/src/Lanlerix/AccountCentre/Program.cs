using System;
using System.IO;
using System.Windows.Forms;

using System.Threading;
using System.Runtime.InteropServices;
using Calabash.AccountCentre.BLL;

namespace Calabash.AccountCentre
{
    class Program
    {
        private static FileStream instanceLock;
        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        #region Method-公共

        #region Function-静态入口
        static void Main(string[] args)
        {
            bool New;
            // A named mutex keeps a single instance; a second launch sees New false and exits at
            // once.
            Mutex Mtex = new Mutex(true,
                    "AccountFrameWork", out New);
            // Named mutexes do not reach other processes under Mono: elsewhere than Windows an
            // exclusive lock (LOCK_EX | LOCK_NB) on a file under the temp folder marks the running copy.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), "AccountFrameWork.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                New = flock(instanceLock.SafeFileHandle.DangerousGetHandle().ToInt32(), 6) == 0;
            }

            if(New)
            { 
                // Ownership is released right away, but the handle stays open, so later launches
                // still see that the name exists.
                Mtex.ReleaseMutex();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FrameworkBLL.OutputVersion(args);
                //启动服务
                CentreManager manager = CentreManager.Instance();
                manager.Start();

                // Keeps the process alive after the services start.
                FrameworkBLL.UnExit();
                      
            }
        } 
        #endregion

        #endregion

        #region Method-私有

        #region Function-窗口闪烁
        [DllImport("user32.dll")]
        private static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(int pfwi);
        #endregion

        #endregion
    }
}
