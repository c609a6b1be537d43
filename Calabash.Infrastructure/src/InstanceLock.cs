using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Calabash.Infrastructure
{
    /// <summary>
    /// Single instance of a service off Windows: named mutexes do not reach other processes under
    /// Mono, so there an exclusive lock (LOCK_EX | LOCK_NB) on a file under the temp folder marks
    /// the running copy. The lock lasts as long as the process.
    /// </summary>
    public static class InstanceLock
    {
        /// <summary>
        /// Kept in a static field so the stream stays referenced; closing or collecting it would
        /// release the lock.
        /// </summary>
        private static FileStream lockFile;

        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        /// <summary>Whether this is the only running copy of that name; on Windows the mutex's answer stands.</summary>
        public static bool IsOnly(string name, bool mutexCreatedNew)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return mutexCreatedNew;
            lockFile = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // 6 is LOCK_EX (2) | LOCK_NB (4); a lock held elsewhere makes flock return -1 at once,
            // giving false.
            return flock(lockFile.SafeFileHandle.DangerousGetHandle().ToInt32(), 6) == 0;
        }
    }
}
