// Stands in for CalabashTools.ConsoleBLL, Log and Error of the maker's CalabashTools library: console lines and a daily log file.
using System;
using System.IO;

namespace CalabashTools
{
    public static class ConsoleBLL
    {
        private static readonly object Sync = new object();

        public static void WriteLine(object message, ConsoleColor color = ConsoleColor.Gray)
        {
            lock (Sync)
            {
                ConsoleColor old = Console.ForegroundColor;
                Console.ForegroundColor = color;
                Console.WriteLine("[{0:HH:mm:ss}] {1}", DateTime.Now, message);
                Console.ForegroundColor = old;
            }
        }

        public static void LogInfo(object message)
        {
            WriteLine(message, ConsoleColor.Green);
        }

        public static void LogWraning(object message)
        {
            WriteLine(message, ConsoleColor.Yellow);
        }

        public static void LogError(object message)
        {
            WriteLine(message, ConsoleColor.Red);
        }
    }

    /// <summary>Appends lines to [app data]\Calabash\Log\yyyyMMdd.log.</summary>
    public static class Log
    {
        public enum LogType
        {
            NORMAL,
            INFO,
            DEBUG,
            THREAD,
            Error,
            ERROR,
            error,
            Exception,
            FatalError,
            错误,
            大漠
        }

        private static readonly object Sync = new object();

        public static string LogDirectory
        {
            get { return Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "Log"); }
        }

        public static void Write(string message, LogType type = LogType.NORMAL)
        {
            try
            {
                lock (Sync)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, type, message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }

        public static void Write(Exception ex, LogType type = LogType.Exception)
        {
            Write(ex == null ? "" : ex.ToString(), type);
        }
    }

    public static class Error
    {
        /// <summary>Reports an exception: logs it and prints it in red.</summary>
        public static void ShowError(Exception ex)
        {
            Log.Write(ex, Log.LogType.Error);
            ConsoleBLL.LogError(ex);
        }
    }
}
