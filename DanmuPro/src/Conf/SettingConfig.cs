/*
 * Builds the file and folder paths the program uses for logs, configuration, resources and
 * backups, plus a few numeric settings. Log and resource paths sit under the application data
 * directory, while configuration and backup paths sit under the personal folder. Every value is
 * computed once, when the class is first touched. Static field initializers run top to bottom, so
 * fields that reuse BACKUP_FILE_NAME or RESOURCE_PATH must stay below them.
 */
using System;

namespace DanmuPro.Conf
{
    class SettingConfig
    {
        /// <summary>
        /// The four log paths share one folder and differ only in their last segment.
        /// </summary>
        internal readonly static String INI_LOGALL = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory
            , CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"DanmuPro"), CalabashTools.Encrypt.TEXT(@"Log"), 
            CalabashTools.Encrypt.TEXT(@"logall"));
        internal readonly static String INI_LOGDANMU = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory
            , CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"DanmuPro"), CalabashTools.Encrypt.TEXT(@"Log"), CalabashTools.Encrypt.TEXT(@"logdanmu"));
        internal readonly static String INI_LOGGIFT = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory
            , CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"DanmuPro"), CalabashTools.Encrypt.TEXT(@"Log"), CalabashTools.Encrypt.TEXT(@"loggift"));
        internal readonly static String INI_LOGSIGNIN = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory
            , CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"DanmuPro"), CalabashTools.Encrypt.TEXT(@"Log"), CalabashTools.Encrypt.TEXT(@"logsignin"));

        internal readonly static String SIGNIN_BACKUP_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder, CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"SignInBackup"));
        internal readonly static int SIGNIN_BACKUP_MIN_INTERVAL = 30;

        internal readonly static int CONNECT_FUNCTION_ID = 3;
        internal readonly static int PAUSE_FUNCTION_ID = 2;

        /// <summary>
        /// DateTime.Now is read once during type initialization, so every path built from this name
        /// keeps the same timestamp for the life of the process.
        /// </summary>
        internal readonly static string BACKUP_FILE_NAME = CalabashTools.Encrypt.TEXT(@"备份") 
            +  CalabashTools.DateTimeBLL.Formate2DateFileTime(DateTime.Now);
        internal readonly static string CONFIG_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder
            , CalabashTools.Encrypt.TEXT(@"Calabash")
            , CalabashTools.Encrypt.TEXT(@"DanmuPro"));
        /// <summary>
        /// Moving this above BACKUP_FILE_NAME would make it read a still-null field, and
        /// Path.Combine throws on null arguments.
        /// </summary>
        internal readonly static string CONFIG_TARGET_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder
            , CalabashTools.Encrypt.TEXT(@"Calabash")
            , BACKUP_FILE_NAME, CalabashTools.Encrypt.TEXT(@"config"));
        internal readonly static string RESOURCE_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory
            , CalabashTools.Encrypt.TEXT(@"Calabash"), CalabashTools.Encrypt.TEXT(@"DanmuPro"));
        /// <summary>
        /// Sits next to CONFIG_TARGET_PATH inside the same dated folder, one ending in config and
        /// the other in resource.
        /// </summary>
        internal readonly static string RESOURCE_TARGET_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder
            , CalabashTools.Encrypt.TEXT(@"Calabash")
            , BACKUP_FILE_NAME, CalabashTools.Encrypt.TEXT(@"resource"));
        /// <summary>
        /// These three are built from RESOURCE_PATH, so they must stay declared after it.
        /// </summary>
        internal readonly static string UN_BACKUP_PATH_TEMP = System.IO.Path.Combine(RESOURCE_PATH, CalabashTools.Encrypt.TEXT(@"temp"));
        internal readonly static string UN_BACKUP_PATH_SPLASH = System.IO.Path.Combine(RESOURCE_PATH, CalabashTools.Encrypt.TEXT(@"Splash"));
        internal readonly static string UN_BACKUP_PATH_CACHE = System.IO.Path.Combine(RESOURCE_PATH, CalabashTools.Encrypt.TEXT(@"Cache"));


        /// <summary>
        /// This is the parent folder of both target paths above; no file extension is added here.
        /// </summary>
        internal readonly static string TARGET_ZIP_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder
            , CalabashTools.Encrypt.TEXT(@"Calabash"), BACKUP_FILE_NAME);

    }
}
