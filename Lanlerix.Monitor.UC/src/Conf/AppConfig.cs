/*
 * Fixed settings for the monitor: the query address, a service window title, the watch executable
 * name, a startup buffer value and the version type selected at compile time.
 */
using Lanlerix.Monitor.UC.Model;
using CalabashTools;

namespace Lanlerix.Monitor.UC.Conf
{
    class AppConfig
    {
        internal static readonly string QUERY_BASE_URL = string.Format("{0}/query", "http://service.example:7001/");
        internal static readonly string SERVICE_UPDATE_WINDOW_TITLE = Encrypt.TEXT("CalabashServiceUpdateForm");//CalabashServiceUpdate监控窗口标题
        internal const string WATCH_EXE_NAME = "CalabashWatchService.exe";
        internal const int STARTUP_PROCESS_BUFFER_STAMP = 100;
        internal const VersionType VERSIONTYPE = VersionType.New;
    }
}
