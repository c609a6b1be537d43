/*
 * Entry point that lets only one copy of the program run. A named mutex and InstanceLock.IsOnly
 * together decide whether this process is the first. Only the first copy sets up Windows Forms
 * rendering, prints the version, starts CentreManager and calls FrameworkBLL.UnExit. A later copy
 * returns from Main without doing anything.
 */
using System;
using System.Windows.Forms;

using System.Threading;
using System.Runtime.InteropServices;
using Calabash.AccountCentre.BLL;

namespace Calabash.AccountCentre
{
    class Program
    {
        #region Method-公共

        #region Function-静态入口
        static void Main(string[] args)
        {
            bool New;
            // Tries to create and own the named mutex. New is true only if no mutex with that name
            // already existed.
            Mutex Mtex = new Mutex(true,
                    "AccountFrameWork", out New);
            // Off Windows a file lock decides, as the mutex does not reach other processes there.
            New = Calabash.Infrastructure.InstanceLock.IsOnly("AccountFrameWork", New);

            if(New)
            { 
                // Gives up ownership right away, but the named mutex still exists as long as Mtex
                // is alive. A second launch therefore still sees New as false.
                Mtex.ReleaseMutex();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FrameworkBLL.OutputVersion(args);
                //启动服务
                CentreManager manager = CentreManager.Instance();
                manager.Start();

                FrameworkBLL.UnExit();
                // Keeps Mtex reachable until this point, so the mutex is not collected and
                // released while the program runs.
                GC.KeepAlive(Mtex);
                      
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
