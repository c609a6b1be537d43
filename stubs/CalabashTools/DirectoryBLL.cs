// Stands in for CalabashTools.DirectoryBLL of the maker's CalabashTools library: the well-known folders and folder helpers.
using System;
using System.Diagnostics;
using System.IO;

namespace CalabashTools
{
    public static class DirectoryBLL
    {
        /// <summary>The user's roaming application data folder.</summary>
        public static string ApplicationDataDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        /// <summary>The user's documents folder.</summary>
        public static string PersonalFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>The folder of the running program.</summary>
        public static string CurrentDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string TempDirectory
        {
            get { return Path.GetTempPath(); }
        }

        public static string GetApplicationDataFolder()
        {
            return ApplicationDataDirectory;
        }

        public static string GetPersonalFolder()
        {
            return PersonalFolder;
        }

        /// <summary>Where the services are installed: [app data]\Calabash\Service\Bin.</summary>
        public static string GetServicePath()
        {
            return Path.Combine(ApplicationDataDirectory, "Calabash", "Service", "Bin");
        }

        public static string GetWatchServicePath()
        {
            return Path.Combine(GetServicePath(), "Watch");
        }

        public static string GetDaemonHostPath()
        {
            return Path.Combine(GetServicePath(), "DaemonHost");
        }

        public static string GetCalabashCachePath()
        {
            return Path.Combine(ApplicationDataDirectory, "Calabash", "Cache");
        }

        public static string GetLanlerixCachePath()
        {
            return Path.Combine(ApplicationDataDirectory, "Lanlerix", "Cache");
        }

        public static bool DirectoryExsits(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        /// <summary>Creates the folder when missing and gives it the attributes; returns the folder's path, null when it cannot be made.</summary>
        public static string CreateFolder(string path, FileAttributes attributes = FileAttributes.Normal)
        {
            try
            {
                var dir = Directory.CreateDirectory(path);
                if (attributes != FileAttributes.Normal) dir.Attributes |= attributes;
                return path;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool CreateHideFolder(string path)
        {
            return CreateFolder(path, FileAttributes.Hidden) != null;
        }

        public static void DelectDirChild(string path)
        {
            FileIO.DelectDirChild(path);
        }

        /// <summary>Shows the folder in the desktop's file manager.</summary>
        public static void OpenFolder(string path)
        {
            if (!DirectoryExsits(path)) return;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) Process.Start("explorer.exe", "\"" + path + "\"");
            else Process.Start("xdg-open", "\"" + path + "\"");
        }
    }
}
