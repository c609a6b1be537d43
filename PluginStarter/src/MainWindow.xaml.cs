using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using PluginStarter.Conf;
using PluginStarter.Model;
using Calabash.Log;
using Calabash.Log.Inerface;
using Calabash.Log.Appender;
using Calabash.Log.Core;
using CalabashIni;

namespace PluginStarter
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Members

        /// <summary>
        /// Stays 0 without an argument, which is outside 1 to 6 and shows the tip.
        /// </summary>
        private int _obsType = 0;
        /// <summary>
        /// Keyed by plugin display name; scan order decides which entry keeps a name.
        /// </summary>
        private Dictionary<string, StarterConfigModel> _pluginsDict;

        private bool _isDebug = false;

        private ILog _log;

        #endregion

        #region Constructor

        /// <summary>
        /// args[0], if given, is the variant number 1 to 6; non-numeric text makes int.Parse throw
        /// before the window is shown.
        /// </summary>
        public MainWindow(string[] args)
        {
            InitializeComponent();

            // Arguments after the first are ignored.
            if (args.Length >= 1)
                _obsType = int.Parse(args[0]);

            _pluginsDict = new Dictionary<string, StarterConfigModel>();

            // Logging is set up before RefreshContents, whose scans write to the log.
            Init();
            RefreshContents();
        }

        /// <summary>
        /// Reads the debug flag from an ini file under the Personal folder and writes it back, so
        /// the key exists (default false) after the first run.
        /// </summary>
        private void Init()
        {
            string configPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.Encrypt.TEXT("PluginStarter"), CalabashTools.Encrypt.TEXT("config.ini"));
            IniFile ini = new IniFile(configPath);
            _isDebug = ini.ReadBool(CalabashTools.Encrypt.TEXT("main"), CalabashTools.Encrypt.TEXT("debug"), false, "UTF-8");
            ini.WriteBool(CalabashTools.Encrypt.TEXT("main"), CalabashTools.Encrypt.TEXT("debug"), _isDebug, "UTF-8");
            InitLog();
        }

        #endregion

        #region Override

        /// <summary>
        /// Only logs; e.Cancel is left unchanged, so closing is never stopped here.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            WriteLog("pluginstarter exit");
        }

        /// <summary>
        /// Log file under the service path's Log folder, rolled over daily.
        /// </summary>
        private void InitLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            // The log lives under the service path, while the debug ini sits under the Personal
            // folder.
            appender.FileFullPath = System.IO.Path.Combine(CalabashTools.DirectoryBLL.GetServicePath(), "Log", "PluginStarter.Log");
            appender.RollingStyle = RollingFileAppender.RollingMode.Date;
            appender.DatePattern = "yyyyMMdd";
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();

            _log = LogManager.GetLogger(appender, "rollingFileAppender");
            // Records the variant number received, including 0 when no argument was given.
            WriteLog("pluginstarter startup from args:" + _obsType);
        }

        /// <summary>
        /// Log failures are swallowed so they never interrupt scanning or launching.
        /// </summary>
        private void WriteLog(string logStr)
        {
            try
            {
                _log.Info(logStr);
            }
            catch (Exception)
            { }
        }

        #endregion

        #region Content

        private void RefreshContents()
        {
            // Only 1 to 6 map to a registry value; anything else shows the tip instead of the
            // plugin list.
            if (_obsType <= (int)AppConfig.OBSType.Unknown || _obsType > (int)AppConfig.OBSType.Expand_x64)
            {
                TipTextBlock.Visibility = Visibility.Visible;
                PluginsScrollViewer.Visibility = Visibility.Collapsed;
                // Console output appears only when debug is set in the ini.
                if (_isDebug)
                    CalabashTools.ConsoleBLL.WriteLine("----------PluginStarter OBSType:" + _obsType, ConsoleColor.Red);
                return;
            }
            TipTextBlock.Visibility = Visibility.Collapsed;
            PluginsScrollViewer.Visibility = Visibility.Visible;

            GetRegistryEnvironment();
        }

        private void GetRegistryEnvironment()
        {
            // Odd numbers are the x86 variants and even numbers the x64 ones, matching
            // AppConfig.OBSType.
            string registKey = string.Empty;
            // registKey stays empty if no branch matches, but RefreshContents calls this only for
            // 1 to 6.
            if (_obsType == (int)AppConfig.OBSType.OBS_x86)
                registKey = CalabashTools.Encrypt.TEXT("OBSPath_x86");
            else if (_obsType == (int)AppConfig.OBSType.OBS_x64)
                registKey = CalabashTools.Encrypt.TEXT("OBSPath_x64");
            else if (_obsType == (int)AppConfig.OBSType.OBSS_x86)
                registKey = CalabashTools.Encrypt.TEXT("OBSSPath_x86");
            else if (_obsType == (int)AppConfig.OBSType.OBSS_x64)
                registKey = CalabashTools.Encrypt.TEXT("OBSSPath_x64");
            else if (_obsType == (int)AppConfig.OBSType.Expand_x86)
                registKey = CalabashTools.Encrypt.TEXT("ExpandPath_x86");
            else if (_obsType == (int)AppConfig.OBSType.Expand_x64)
                registKey = CalabashTools.Encrypt.TEXT("ExpandPath_x64");

            // Null when the key or the value is missing.
            string obsLocation = Registry.GetValue(AppConfig.REGIST_LOCATION, registKey, null) as string;
            if (_isDebug)
                CalabashTools.ConsoleBLL.WriteLine(string.Format("----------PluginStarter OBSKey:{0}, Location:{1}",
                    registKey, obsLocation), ConsoleColor.Green);

            // Variants 3 and 4 scan the OBSS app-data folder, and all others the OBSC one. App
            // data is scanned before the install folder, so it wins on a name clash because
            // AddPlugin keeps the first entry.
            if (_obsType == (int)AppConfig.OBSType.OBSS_x86 || _obsType == (int)AppConfig.OBSType.OBSS_x64)
            {
                // App-data plugin folder for variants 3 and 4: Calabash\Plugins\OBSS.
                string pluginsLocationMain = System.IO.Path.Combine(CalabashTools.DirectoryBLL.GetApplicationDataFolder(),
                    CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.Encrypt.TEXT("Plugins"), CalabashTools.Encrypt.TEXT("OBSS"));
                FindPlugins(pluginsLocationMain);
                FindOBSSPlugins(obsLocation);
            }
            else
            {
                string pluginsLocationObsc = System.IO.Path.Combine(CalabashTools.DirectoryBLL.GetApplicationDataFolder(),
                    CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.Encrypt.TEXT("Plugins"), CalabashTools.Encrypt.TEXT("OBSC"));
                FindPlugins(pluginsLocationObsc);
                FindOBSCPlugins(obsLocation);
            }
            InitPlugins();
        }

        private void FindOBSCPlugins(string obsLocation)
        {
            // A missing install folder skips only this scan; plugins found in app data are still
            // shown.
            if (!CalabashTools.DirectoryBLL.DirectoryExsits(obsLocation))
                return;
            // Unlike OBSS, this scans plugins\PeldatorHostPlugins directly under the registered
            // location.
            string pluginsPath = System.IO.Path.Combine(obsLocation, CalabashTools.Encrypt.TEXT("plugins"), CalabashTools.Encrypt.TEXT("PeldatorHostPlugins"));
            FindPlugins(pluginsPath);
        }

        private void FindOBSSPlugins(string obsLocation)
        {
            if (string.IsNullOrEmpty(obsLocation))
                return;
            DirectoryInfo obsInfo = new DirectoryInfo(obsLocation);
            if (obsInfo == null || !obsInfo.Exists)
                return;
            // The base is two levels above the registered location, e.g. C:\A\bin\64bit gives
            // C:\A.
            string pluginsPath = System.IO.Path.Combine(obsInfo.Parent.Parent.FullName, CalabashTools.Encrypt.TEXT("data"), 
                CalabashTools.Encrypt.TEXT("obs-plugins"), CalabashTools.Encrypt.TEXT("CalabashCommonBrowser"));
            FindPlugins(pluginsPath);
        }

        /// <summary>
        /// Each direct subfolder is one plugin; subfolders with no config file or fewer than three
        /// fields are skipped.
        /// </summary>
        private void FindPlugins(string pluginsDir)
        {
            if (!CalabashTools.DirectoryBLL.DirectoryExsits(pluginsDir))
                return;
            DirectoryInfo[] plugins = CalabashTools.FileIO.GetAllSubFolder(pluginsDir);
            foreach (DirectoryInfo pluginDir in plugins)
            {
                // Each plugin folder must hold its own starter.config.
                string configFilePath = System.IO.Path.Combine(pluginDir.FullName, CalabashTools.Encrypt.TEXT("starter.config"));
                string[] starterConfig = ParseStarterConfig(configFilePath);
                // Fields are relative exe path, expected MD5, self-start flag and an optional
                // display name. The name is used only with exactly four fields and otherwise falls
                // back to the exe path.
                if (starterConfig != null && starterConfig.Length >= 3)
                {
                    StarterConfigModel cm = new StarterConfigModel();
                    // The exe path is relative to the plugin's own folder, e.g. folder X with
                    // field "bin\a.exe" gives X\bin\a.exe.
                    cm.ExePath = System.IO.Path.Combine(pluginDir.FullName, starterConfig[0]);
                    cm.ExeMD5 = starterConfig[1];
                    // The flag must parse as true or false in any letter case. Other text throws
                    // and ends the scan.
                    cm.IsSelfStart = bool.Parse(starterConfig[2]);
                    cm.PluginName = starterConfig.Length == 4 ? starterConfig[3] : starterConfig[0];
                    AddPlugin(cm.PluginName, cm);
                }
            }
        }

        /// <summary>
        /// The file is UTF-16 text with every byte bit-inverted, and inverting again restores it,
        /// e.g. 0xBE becomes 0x41. Fields are split on ':', so no field may contain a colon.
        /// Returns null when the file is missing.
        /// </summary>
        private string[] ParseStarterConfig(string filePath)
        {
            string[] contents = null;
            if (CalabashTools.FileIO.ExistFile(filePath))
            {
                byte[] configBytes = CalabashTools.FileIO.Read(filePath);
                for (int i = 0; i < configBytes.Length; i++)
                    configBytes[i] = (byte)~configBytes[i];
                string configStr = Encoding.Unicode.GetString(configBytes);
                // E.g. "a.exe:ABC:true" gives three fields. A trailing newline becomes part of the
                // last field.
                contents = configStr.Split(':');
            }
            else
            {
                string str = string.Format("file doesn't exist : {0}", filePath);
                WriteLog(str);
            }
            return contents;
        }

        /// <summary>
        /// One 150×50 button per plugin, in dictionary order; a click starts that plugin by name.
        /// </summary>
        private void InitPlugins()
        {
            foreach (StarterConfigModel item in _pluginsDict.Values)
            {
                Button pluginBtn = new Button();
                pluginBtn.Content = item.PluginName;
                pluginBtn.Width = 150;
                pluginBtn.Height = 50;
                pluginBtn.Cursor = System.Windows.Input.Cursors.Hand;
                pluginBtn.Margin = new Thickness(10, 10, 0, 0);
                // The foreach variable is new on every pass, so each button starts its own plugin.
                pluginBtn.Click += (o,e) =>
                {
                    StartPlugin(item.PluginName);
                };
                PluginsPanel.Children.Add(pluginBtn);
            }

            // An empty scan shows the tip text instead of an empty list.
            if (_pluginsDict.Count == 0)
            {
                TipTextBlock.Visibility = Visibility.Visible;
                PluginsScrollViewer.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Launches only if the exe exists and its MD5 equals the stored value. Equals is
        /// case-sensitive, so the stored hash must match Md5File2's letter case.
        /// </summary>
        private void StartPlugin(string pluginName)
        {
            // The name is always present, because buttons are built only from the dictionary.
            StarterConfigModel pl = _pluginsDict[pluginName];
            FileInfo fi = new FileInfo(pl.ExePath);
            string pluginInfo = string.Format("{0}({1})", pl.PluginName, pl.ExePath);

            if (fi == null || !fi.Exists)
            {
                string str = string.Format("startup plugin {0} fail : it doesn't exist", pluginInfo);
                WriteLog(str);
                return;
            }

            // The hash is computed at click time, so a file changed after the scan is refused.
            if (!CalabashTools.MD5.Md5File2(pl.ExePath).Equals(pl.ExeMD5))
            {
                string str = string.Format("startup plugin {0} fail : it is wrong md5", pluginInfo);
                WriteLog(str);
                return;
            }

            string exeDir = fi.DirectoryName;
            // Process name is the file name minus a four-character extension, e.g. "helper.exe"
            // gives "helper".
            string exeFile = fi.Name.Substring(0, fi.Name.Length - 4);

            // The loop body runs six times (waitTime 5 down to 0), 50 ms apart, and stops once the
            // process is seen running. Thread.Sleep blocks the UI thread for up to about 300 ms.
            int waitTime = 5;
            do
            {
                if (CalabashTools.SysCtrl.IsProcessRunning(exeFile))
                {
                    string str = string.Format("startup plugin successful : {0}", pluginInfo);
                    WriteLog(str);
                    return;
                }
                // The exe is launched only on the first pass; later passes only poll.
                if (waitTime == 5)
                    CalabashTools.SysCtrl.RunExeWithoutWait2(exeDir, fi.Name, "");
                Thread.Sleep(50);
            } while (waitTime-- > 0);

            // One last check catches a process that appeared during the final sleep.
            if (CalabashTools.SysCtrl.IsProcessRunning(exeFile))
            {
                string str = string.Format("startup plugin successful : {0}", pluginInfo);
                WriteLog(str);
                return;
            }

            string runFail = string.Format("startup plugin failed with SysCtrl.RunExeWithoutWait2 : {0}", pluginInfo);
            WriteLog(runFail);
        }

        /// <summary>
        /// Duplicate names are ignored; the first plugin found keeps the name.
        /// </summary>
        private void AddPlugin(string pluginName, StarterConfigModel config)
        {
            if (_pluginsDict.ContainsKey(pluginName))
                return;
            _pluginsDict.Add(pluginName, config);
        }
        #endregion
    }//class
}//namespace
