// Stands in for CalabashTools.ServiceStartup, USCAsrTest and CalabashTools.Agent.AgentBLL of the maker's CalabashTools library.
// The watch service, the cloud speech servers and the statistics agent are hosts outside this program: ServiceStartup starts
// the installed watch service when it is there; USCAsrTest and AgentBLL write to the console/log.
using System.IO;

namespace CalabashTools
{
    public class ServiceStartup
    {
        /// <summary>The watch service exe, as Monitor.UC names it.</summary>
        public const string WATCH_EXE_NAME = "LanlerixWatchService.exe";

        /// <summary>Starts the watch service of the service folder unless it runs already or is not installed.</summary>
        public void Start()
        {
            string dir = DirectoryBLL.GetWatchServicePath();
            if (!File.Exists(Path.Combine(dir, WATCH_EXE_NAME)) || SysCtrl.IsProcessRunning(WATCH_EXE_NAME)) return;
            SysCtrl.RunExeWithoutWait2(dir, WATCH_EXE_NAME, "");
        }
    }
}

namespace CalabashTools
{
    public class USCAsrTest
    {
        public void Test()
        {
            ConsoleBLL.WriteLine("USC speech recognition test: the speech server is not part of this program.", System.ConsoleColor.Yellow);
        }
    }
}

namespace CalabashTools.Agent
{
    public static class AgentBLL
    {
        public static void StartAgent(string userId, int productId, string productName, string roomName, string version)
        {
            Log.Write(string.Format("agent {0} {1} v{2} user={3} room={4}", productId, productName, version, userId, roomName), Log.LogType.INFO);
        }
    }
}
