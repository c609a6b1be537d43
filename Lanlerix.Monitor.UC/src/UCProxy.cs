/*
 * Starts and supervises local service processes for the monitor: InitService stops any running
 * update process, makes sure the watch service runs (downloading and unzipping it if its
 * executables are missing), waits for the needed modules' config files and then runs a Check2
 * pass. The Run* methods ask the update service window to launch a process by sending it a window
 * message, polling until that process is seen running. AddNeedModule must be called before Start
 * or StartAsync for those modules to be waited on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using Calabash.Tools.Model.Protocol;
using Calabash.Tools.Model.WMsg;
using CalabashTools;
using Lanlerix.Monitor.UC.Model;
using Lanlerix.Monitor.UC.Conf;
using Calabash.Configture.Common;
using Calabash.Serializer;

namespace Lanlerix.Monitor.UC
{
    public class UCProxy
    {
        //send window message
        [DllImport("User32.dll")]
        extern static int SendMessage(int hWnd, //handle to destination window 
           int Msg, //message 
           int wParam, //first message parameter 
           int lParam   //second message parameter 
           );

        //find window
        [DllImport("User32.dll")]
        private extern static int FindWindow(
            string lpClassName, //class name    
            string lpWindowName //window name
            );

        private ModuleMapping _moduleMapping = new ModuleMapping();
        /// <summary>
        /// Module names whose config.json files InitService waits for; filled by AddNeedModule.
        /// </summary>
        private List<string> _needModules;
        private MonitorLogger logger = new MonitorLogger();

        public UCProxy()
        {
            // The field has no initializer, so this always creates an empty list here.
            if (_needModules == null)
            {
                _needModules = new List<string>();
            }
        }

        [Obsolete]
        public UCProxy(List<string> needModules)
        {
            // The list is stored as given, without a null check, and is shared with the caller.
            _needModules = needModules;
        }

        public void AddNeedModule(ModuleBlock module)
        {
            if (module == null)
            {
                return;
            }
            // Names are compared exactly, so a module already added is not listed twice.
            if (_needModules.Contains(module.Name))
            {
                return;
            }
            _needModules.Add(module.Name);
        }

        public void Start()
        {
            InitService();
        }

        public void StartAsync()
        {
            try
            {
                // InitService runs on a worker thread; this try/catch only covers setting the
                // worker up, not the work itself.
                var bw = new BackgroundWorker();
                bw.DoWork += (e, v) =>
                {
                    InitService();
                };
                bw.RunWorkerAsync();
            }
            catch
            {
            }
        }

        public bool RunAccountFramework()
        {
            return StartupProcessByName(_moduleMapping.AccountFramework.ProcessName, UpdateServiceMessage.STARTUP_ACCOUNTFRAMEWORK);
        }

        public bool RunDaemon()
        {
            return StartupProcessByName(_moduleMapping.Daemon.ProcessName, UpdateServiceMessage.STARTUP_DAEMONHOST);
        }

        public bool RunGameCapture()
        {
            return StartupProcessByName(_moduleMapping.GameCapture.ProcessName, UpdateServiceMessage.STARTUP_GAMECAPTURE);
        }

        public bool RunHot()
        {
            return StartupProcessByName(_moduleMapping.Hot.ProcessName, UpdateServiceMessage.STARTUP_HOTKEY);
        }
        public bool RunViewMiddleware()
        {
            // Takes a literal message number instead of an UpdateServiceMessage constant.
            return StartupProcessByName(_moduleMapping.ViewMiddleware.ProcessName, 1144);
        }

        public bool RunPluginStarter()
        {
            return StartupProcessByName(_moduleMapping.PluginStarter.ProcessName, 1164);
        }

        #region private methods
        private void InitService()
        {
            // Order matters: the watch service must be started or installed before module config
            // files can be expected to appear.
            CheckWatchLanlerixService();
            CheckModulesExist();
            CheckToService();
        }

        /// <summary>
        /// Returns true once pName is running and false if the retries run out or an exception is
        /// caught. With the default of 100 the loop makes up to 101 passes of 200 ms each, about 20
        /// seconds.
        /// </summary>
        private bool StartupProcessByName(string pName, int msg, int tryTimes = 100)
        {
            try
            {
                do
                {
                    int intPtr = FindWindow(null, AppConfig.SERVICE_UPDATE_WINDOW_TITLE);
                    // When the update window is not found, no message is sent and the loop just
                    // waits for the window to appear.
                    if (intPtr > 0)
                    {
                        // The running check happens before sending, so an already running process
                        // gets no further messages.
                        if (SysCtrl.IsProcessRunning(pName))
                        {
                            break;
                        }
                        SendMessage(intPtr, msg, 0, 0);
                    }
                    Thread.Sleep(200);
                } while (tryTimes-- > 0);
                // tryTimes only reaches -1 when the while test ran out; a break leaves it at 0 or
                // above.
                if (tryTimes < 0)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogUCProxyInfo(string.Format("StartupProcessByName发生错误 {0} {1}", ex, System.Reflection.MethodBase.GetCurrentMethod().Name), "StartupProcessByName"
                        , System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return false;
            }
            // Short pause after success before the caller goes on.
            Thread.Sleep(100);
            return true;
        }


        private void CheckWatchLanlerixService()
        {
            // Any of the three process names counts as a running update process.
            if (SysCtrl.IsProcessRunning(Encrypt.TEXT("CalabashServiceUpdate"))
                || SysCtrl.IsProcessRunning("CalabashServiceUpdate.vhost")
                || SysCtrl.IsProcessRunning("CalabashServiceUpdate.vhost.exe"))
            {
                // Both the update and the watch process are stopped, so that the watch service is
                // started again below.
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("CalabashServiceUpdate"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("CalabashWatchService"));
            }
            // Runs the installed copy when both executables exist; otherwise fetches a fresh
            // package.
            if (CheckWatchLanlerixExist())
            {
                StartWatchProcess();
            }
            else
            {
                DownloadWatchService();
            }
        }

        private bool CheckWatchLanlerixExist()
        {
            // Both executables must be present under the application data Calabash\Service\Bin
            // folder, the watch service in its Watch subfolder.
            bool result = System.IO.File.Exists(System.IO.Path.Combine(DirectoryBLL.GetApplicationDataFolder(), "Calabash", "Service", "Bin", "Watch", "CalabashWatchService.exe"))
                        && System.IO.File.Exists(System.IO.Path.Combine(DirectoryBLL.GetApplicationDataFolder(), "Calabash", "Service", "Bin", "CalabashServiceUpdate.exe"));
            return result;
        }

        private void StartWatchProcess()
        {
            SysCtrl.RunExeWithoutWait2(DirectoryBLL.GetWatchServicePath(), "CalabashWatchService.exe", Encrypt.TEXT("{9344FF72-65BA-07B7-E516-A784940052A3}"));
        }

        private void DownloadWatchService()
        {
            string queryURL = GetQueryURL(AppConfig.VERSIONTYPE);
            string responseInfo = CalabashTools.Network.HttpGetConnectToServer(queryURL, 15000);
            int i = 1;
            // Up to five retries after the first request while the response is empty; each request
            // may wait up to 15 seconds.
            while (string.IsNullOrEmpty(responseInfo) && i <= 5)
            {
                responseInfo = CalabashTools.Network.HttpGetConnectToServer(queryURL, 15000);
                i++;
                Thread.Sleep(100);
            }
            // The package is saved in the temp directory under a new GUID-based name, so repeated
            // downloads never collide.
            DownloadFile df = new DownloadFile(ParseUCInstallURL(responseInfo, AppConfig.VERSIONTYPE),
                DirectoryBLL.TempDirectory, string.Format(Encrypt.TEXT("{0}.zip"), Guid.NewGuid()));
            df.OnProgressChanged += (e1, v1) => { };
            DownloadResult dr = DownloadResult.EmptyUrl;
            dr = df.Download();
            switch (dr)
            {
                case DownloadResult.NoHttpRes:
                case DownloadResult.NoRes:
                case DownloadResult.ErrorInDownload:
                case DownloadResult.ErrorInMD5:
                    break;
                default:
                    // Only DownloadResult.OK leads to unpacking; every other result ends the
                    // method with nothing installed.
                    if (dr == DownloadResult.OK)
                    {
                        UpdateZipRunCore(df);
                    }
                    break;
            }

        }

        /// <summary>
        /// Old versions get the response body as the URL itself; other versions parse JSON and take
        /// the URL of the first list entry, or "" when the response or its list is missing or
        /// empty.
        /// </summary>
        private string ParseUCInstallURL(string data, VersionType vt)
        {
            if (VersionType.Old == vt)
            {
                return data;
            }
            UpdateResp ur = SerializeJson<UpdateResp>.Instance(data);
            if (ur == null
               || ur.Content == null
               || ur.Content.List == null)
            {
                return "";
            }
            if (ur.Content.List.Count == 0)
            {
                return "";
            }
            return ur.Content.List[0].URL;
        }

        private string GetQueryURL(VersionType vt)
        {
            // Every version type other than New uses the query base URL.
            if (VersionType.New != vt)
            {
                return AppConfig.QUERY_BASE_URL + Encrypt.TEXT("/query_service_update.php");
            }
            return string.Format("{0}/uc_install.php", Domain.UC_SERVER_DOMAIN);
        }

        private void UpdateZipRunCore(DownloadFile df)
        {
            if (df == null)
            {
                return;
            }
            // Each failed step returns quietly, so the watch service is started only when the zip
            // exists and unpacks into the service path.
            if (!FileIO.ExistFile(df.fullname))
            {
                return;
            }
            if (!FileIO.UnZip(df.fullname, DirectoryBLL.GetServicePath(), false))
            {
                return;
            }
            StartWatchProcess();
        }

        /// <summary>
        /// Polls once a second, up to 101 passes by default, until the config.json of every needed
        /// module found in modules.json exists.
        /// </summary>
        private void CheckModulesExist(int tryTimes = 100)
        {
            Modules module = SerializeJson<Modules>.Instance(FileIO.ReadFromFile(System.IO.Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("modules.json"))
                ));
            if (module == null 
                || module.ModuleList == null
                || module.ModuleList.Count == 0)
            {
                return;
            }
            if (_needModules == null
                || _needModules.Count == 0)
            {
                return;
            }
            List<string> configPathList = new List<string>();
            foreach (string moduleName in _needModules)
            {
                // Needed modules missing from modules.json are skipped and not waited for.
                ModuleCell cell = (module.ModuleList as List<ModuleCell>).Find(x => x.Name.Equals(moduleName));
                if (cell == null)
                {
                    continue;
                }
                string dir = cell.Directory;
                string path = System.IO.Path.Combine(DirectoryBLL.GetServicePath(), dir, "config.json");
                configPathList.Add(path);
            }
            bool configFileExisted = false;
            do
            {
                // With no config paths the flag stays true, so the loop ends after a single
                // one-second sleep.
                configFileExisted = true;
                foreach (var configPath in configPathList)
                {
                    configFileExisted = configFileExisted && FileIO.ExistFile(configPath);
                }
                Thread.Sleep(1000);
            } while (!configFileExisted && tryTimes-- > 0);
        }

        private void CheckToService()
        {
            // Last step of InitService, run only after the module wait has finished.
            new Check2().start(0, Check2.Type.ServiceStarted);
        }
        #endregion
    }
}
