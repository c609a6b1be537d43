// Stands in for CalabashTools.SysCtrl of the maker's CalabashTools library: processes listed, started and ended.
using System;
using System.Diagnostics;
using System.IO;

namespace CalabashTools
{
    public static class SysCtrl
    {
        /// <summary>Process name without folder and ".exe", as Process.ProcessName gives it.</summary>
        private static string ProcessName(string name)
        {
            name = Path.GetFileName(name ?? "");
            return name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
        }

        public static bool IsProcessRunning(string name)
        {
            Process[] processes = Process.GetProcessesByName(ProcessName(name));
            foreach (var p in processes) p.Dispose();
            return processes.Length > 0;
        }

        /// <summary>Ends every process of that name.</summary>
        public static void TaskkillByProgressName(string name)
        {
            foreach (var p in Process.GetProcessesByName(ProcessName(name)))
            {
                try { p.Kill(); } catch (Exception) { }
                p.Dispose();
            }
        }

        public static void TaskkillByPid(int pid)
        {
            try
            {
                using (var p = Process.GetProcessById(pid)) p.Kill();
            }
            catch (Exception)
            {
            }
        }

        public static void KillSelf()
        {
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>Starts exeName from the program's folder again and ends this instance.</summary>
        public static void AppRestart2(string exeName)
        {
            RunExeWithoutWait2(DirectoryBLL.CurrentDirectory, exeName, "");
            Environment.Exit(0);
        }

        /// <summary>Starts dir\exeName with args in dir and does not wait for it.</summary>
        public static void RunExeWithoutWait2(string dir, string exeName, string args)
        {
            var info = new ProcessStartInfo(Path.Combine(dir, exeName), args ?? "")
            {
                WorkingDirectory = dir,
                UseShellExecute = false
            };
            Process.Start(info)?.Dispose();
        }

        public static void StartupAppUnlockWithoutWait(string dir, string exeName, string args)
        {
            RunExeWithoutWait2(dir, exeName, args);
        }
    }
}
