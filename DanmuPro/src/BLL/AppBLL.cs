/*
 * Static helpers for the DanmuPro desktop app: startup preparation, folder and file upkeep, server
 * queries, settings pushes, display text and platform lookups. Most startup steps share one
 * pattern: write a numbered "Starting" splash log, run their work inside a try, and return false
 * on any exception without writing the matching "END" log, so the last logged step shows where
 * startup stopped. ReadyTempleteEnvironment rebuilds the web template folder in a fixed order:
 * empty it, copy the web index, write the WebSocket port from WSPortStorage into default.js, then
 * copy each saved template and register it in TempleteMap. Other helpers build preview and tooltip
 * text from $token$ formats, parse a binary word-list layout into words, map platform ids to
 * messages and numbers, and drive a message-only window that receives frame statistics. The static
 * loadFinished flag must be true before SendUpdateModelJson sends anything.
 */
using Calabash.Dialog.Model;
using Lanlerix.Monitor.UC;
using Calabash.Protocol.GameCapture.PluginDTO;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Model.Args;
using DanmuPro.Model.Handler;
using DanmuPro.Model.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DanmuPro.BLL
{
    /// <summary>
    ///     DanmuPro App的BLL变类
    /// </summary>
    internal class AppBLL
    {
        #region 窗体属性

        /// <summary>
        ///     窗体是否数据已加载完成
        /// </summary>
        public static bool loadFinished;

        #endregion 窗体属性

        #region 查找窗体函数

        /// <summary>
        /// Win32 SendMessage with integer arguments; it is synchronous, so the call blocks until
        /// the target window's procedure has handled the message. StartupProcessByName uses it to
        /// post start requests to the service window.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd,// handle to destination window
                                              int Msg, // message
                                              int wParam, // first message parameter
                                              int lParam // second message parameter
                                              );

        /// <summary>
        /// Win32 FindWindow; with a null class name it matches on window title only and returns 0
        /// when no such window exists, which callers test with "&gt; 0".
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName,// class name
                                            string lpWindowName // window name
                                             );

        #endregion 查找窗体函数

        #region 修改QQ

        /// <summary>
        ///     修改QQ
        /// </summary>
        internal static void ModifyQQ()
        {
            // Both contact fields are overwritten from two separate GET requests that differ only
            // in their key parameter; whatever HttpGetConnectToServerForQQ returns on failure is
            // stored as is.
            Contact.qqNumber = Contact.HttpGetConnectToServerForQQ(Encrypt.TEXT(@"http://www.vendor.example/qq.php?key=1"));
            Contact.qqLink = Contact.HttpGetConnectToServerForQQ(Encrypt.TEXT(@"http://www.vendor.example/qq.php?key=2"));
        }

        #endregion 修改QQ

        #region 查询房间广告控制器

        /// <summary>
        ///     查询广告控制器
        /// </summary>
        /// <returns></returns>
        internal static string QueryRoomAdvControl()
        {
            // Sends the app version 1036 as the v query parameter with a 15000 ms timeout, so the
            // server can answer per version.
            string rawStr = Network.HttpGetConnectToServer(string.Format(@"{0}?v={1}", DanmuConfig.ADVBAR_REQUERY_URL, 1036), 15000);
            // A null response is turned into an empty string here, so callers only need to handle
            // "" and never null.
            if (string.IsNullOrEmpty(rawStr))
            {
                return "";
            }
            return rawStr;
        }

        #endregion 查询房间广告控制器

        /// <summary>
        /// Returns the first eight characters of a new GUID's default hyphenated text, which is its
        /// first hex group; for example "3f2a1b9c-..." gives "3f2a1b9c". Values are random and may
        /// repeat.
        /// </summary>
        internal static string GetGuidPrefix()
        {
            return Guid.NewGuid().ToString().Substring(0, 8);
        }

        /// <summary>
        /// Splits a display format into text runs and token names: each $name$ token is rewritten
        /// to #name#, then the string is split on "#" with empty pieces dropped. With the tokens as
        /// written, "$sender$: $content$" becomes "#sender#: #content#" and then ["sender", ": ",
        /// "content"]. A null formatStr throws.
        /// </summary>
        internal static string[] GetFormatArray(string formatStr)
        {
            string temp = new string(formatStr.ToCharArray());
            // The closing "$" keeps $rank$ from matching inside $rankroom$ or $ranklord$, so the
            // order of these replacements does not change the result. A literal "#" typed in the
            // format is also treated as a split point.
            return temp.Replace(Encrypt.TEXT("$icon$"), Encrypt.TEXT("#icon#"))
                .Replace(Encrypt.TEXT("$role$"), Encrypt.TEXT("#role#"))
                .Replace(Encrypt.TEXT("$level$"), Encrypt.TEXT("#level#"))
                .Replace(Encrypt.TEXT("$rankroom$"), Encrypt.TEXT("#rankroom#"))
                .Replace(Encrypt.TEXT("$ranklord$"), Encrypt.TEXT("#ranklord#"))
                .Replace(Encrypt.TEXT("$vip$"), Encrypt.TEXT("#vip#"))
                .Replace(Encrypt.TEXT("$sender$"), Encrypt.TEXT("#sender#"))
                .Replace(Encrypt.TEXT("$content$"), Encrypt.TEXT("#content#"))
                .Replace(Encrypt.TEXT("$time$"), Encrypt.TEXT("#time#"))
                .Replace(Encrypt.TEXT("$rank$"), Encrypt.TEXT("#rank#"))
                .Replace(Encrypt.TEXT("$num$"), Encrypt.TEXT("#num#"))
                .Replace(Encrypt.TEXT("$gift$"), Encrypt.TEXT("#gift#"))
                .Replace(Encrypt.TEXT("$combo$"), Encrypt.TEXT("#combo#"))
                .Replace(Encrypt.TEXT("$vehicle$"), Encrypt.TEXT("#vehicle#"))
                .Replace(Encrypt.TEXT("$action$"), Encrypt.TEXT("#action#"))
                .Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        ///     服务启动
        /// </summary>
        /// <returns></returns>
        internal static bool StartFleck()
        {
            // Step [20]: FleckServer.Instance() creates the WebSocket server that
            // SendUpdateModelJson later sends through; a throwing constructor makes this step
            // return false.
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[20] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                FleckServer.Instance();
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[20] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     生成 update json
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="guid"></param>
        /// <param name="type"></param>
        internal static void SendUpdateModelJson(string nodeName, string guid, ObsJsonModel.Type type = ObsJsonModel.Type.update)
        {
            // Nothing is sent until the static loadFinished flag has been set to true; before that
            // the call returns without effect.
            if (AppBLL.loadFinished)
            {
                ObsJsonModel model = new ObsJsonModel(type);
                Settings settings = Settings.Instance(@"settings.ini");
                // Any missing level of the settings chain, or an empty list, stops the call, so no
                // empty model is sent when no items are configured.
                if (settings.obsSetting == null
                    || settings.obsSetting.obsListSetting == null
                    || settings.obsSetting.obsListSetting.list == null
                    || settings.obsSetting.obsListSetting.list.Count == 0)
                {
                    return;
                }
                // Collects every configured item whose Guid equals guid, so duplicates of one Guid
                // all go into the model. If none match, a model with count 0 is still sent.
                for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; ++i)
                {
                    ObsSettingModel.ItemObsListSetting.ShowItem item = settings.obsSetting.obsListSetting.list[i];
                    if (item.Guid.Equals(guid))
                    {
                        ObsJsonModel.ObsJsonConfig config = ObsBLL.ConvertToObsJsonConfig(item);
                        model.list.Add(config);
                    }
                }
                // count mirrors list.Count and is set only after the list is filled, so the two
                // match in the sent JSON.
                model.count = model.list.Count;

                // The model is turned into a trie and only the JSON pieces under nodeName are
                // sent, each as a separate WebSocket message in the order GetSubJson yields them.
                foreach (string json in NodeBLL.GetSubJson(NodeBLL.GetTrie(model), nodeName))
                {
                    FleckServer.Instance().SendWebSocket(json);
                }
            }
        }

        /// <summary>
        /// Passes the block setting straight to the capture client proxy; this class does no
        /// checking on it.
        /// </summary>
        internal static void SendUpdateBlockSetting(BlockSetting blockSetting)
        {
            ClientProxy.Instance().SendCaptureUpdateSetting(blockSetting);
        }

        /// <summary>
        /// Forwards a block's new left/top position, in whatever units the capture client uses, to
        /// the client proxy.
        /// </summary>
        internal static void SendUpdateBlockPostion(string blockId, int left, int top)
        {
            ClientProxy.Instance().SendCapturePosition(blockId, left, top);
        }
        
        internal static void SaveSceneSettings(SceneSettingModel model)
        {
            // Serializes the whole scene model to JSON and writes it to SCENEINI_PATH.
            // CleanUselessSceneAsync reads this same file to decide which .ini files to keep.
            FileIO.Write2File(DanmuConfig.SCENEINI_PATH, SerializeJson<SceneSettingModel>.ConvertJson(model), false);
        }
        
        /// <summary>
        /// Builds a divider line of repeated characters that is roughly as wide as the given width.
        /// </summary>
        internal static string GetBlockSplitLineByWidth(decimal width)
        {
            string result = string.Empty;
            // The int cast binds to width before the division, so this is integer division by 18:
            // width 100 gives 5 characters, 17.9 gives 0 and an empty string, and negative widths
            // also give "". A width too large for int throws OverflowException.
            int cnt = (int)width / 18;
            for (int i = 0; i < cnt; ++i)
            {
                result += Encrypt.TEXT("ㅡ");
            }
            return result;
        }

        internal static bool ReadyBasePaths()
        {
            try
            {
                // Creates the per-user document and application-data folders plus the Guide,
                // NewFunction and Tycoon subfolders; an exception part way returns false and
                // leaves already-created folders in place.
                DirectoryBLL.CreateFolder(Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro"), FileAttributes.Normal);
                DirectoryBLL.CreateFolder(Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro"), FileAttributes.Normal);
                DirectoryBLL.CreateFolder(Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "Guide"), FileAttributes.Normal);
                DirectoryBLL.CreateFolder(Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "NewFunction"), FileAttributes.Normal);
                DirectoryBLL.CreateFolder(Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "Tycoon"), FileAttributes.Normal);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///     移除 Update 后执行的文件删除
        /// </summary>
        /// <returns></returns>
        internal static bool RemoveOldFilesAfterUpdate()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[05] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Lists files under the current working directory, not necessarily the
                // executable's folder, so the result depends on how the process was started.
                FileInfo[] files = FileIO.ListAllFiles(Environment.CurrentDirectory);
                foreach (FileInfo file in files)
                {
                    // The extension comparison is case-sensitive, so only files ending exactly in
                    // ".old" are removed.
                    if (file != null && file.Extension.Equals(@".old"))
                    {
                        // A file that cannot be deleted, for example because it is locked, is
                        // skipped silently; only a failure to list files makes the step return
                        // false.
                        try
                        {
                            file.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[05] {0} END！", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     缓存路径读取器
        /// </summary>
        /// <returns></returns>
        internal static bool TemporaryFolderCreater()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[06] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Prepares the Daemon\x86 and GameCapture folders under the service path so the
                // service binaries have a target; the folder names are built from wrapped
                // literals.
                string httpBIN = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("Daemon"), Encrypt.TEXT("x86"));
                string captureBIN = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("GameCapture"));
                DirectoryBLL.CreateFolder(httpBIN, FileAttributes.Normal);
                DirectoryBLL.CreateFolder(captureBIN, FileAttributes.Normal);
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[06] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     启动服务
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        internal static bool StartupService()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[07] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            // Gathers the process names of five modules from ModuleMapping and hands them to
            // UCProxy to start; the method reports true whatever Start does.
            List<string> procsName = new List<string>();
            ModuleMapping mapping = new ModuleMapping();
            procsName.Add(mapping.Daemon.Name);
            procsName.Add(mapping.GameCapture.Name);
            procsName.Add(mapping.Hot.Name);
            procsName.Add(mapping.AccountFramework.Name);
            procsName.Add(mapping.CEF47.Name);
            new UCProxy(procsName).Start();
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[07] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Creating the folder on every call means callers can write login.json straight away
        /// without checking the directory.
        /// </summary>
        internal static string GetLoginConfigPath()
        {
            string folder = Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"));
            DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
            return Path.Combine(folder, Encrypt.TEXT("login.json"));
        }

        /// <summary>
        ///     模板下载路径
        /// </summary>
        /// <returns></returns>
        internal static string GetTempleteDownloadPath()
        {
            // Template downloads go under the system temp directory, separate from the saved
            // copies returned by GetTempleteSavePath.
            string temporaryPath = Path.Combine(DirectoryBLL.TempDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Templete"));
            CalabashTools.DirectoryBLL.CreateFolder(temporaryPath, FileAttributes.Normal);
            return temporaryPath;
        }

        /// <summary>
        ///     模板保存路径
        /// </summary>
        /// <returns></returns>
        internal static string GetTempleteSavePath()
        {
            // Saved templates live under the shared cache path; the private CopyTempleteFolder
            // copies every subfolder found here into the web environment.
            string temporaryPath = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Templete");
            DirectoryBLL.CreateFolder(temporaryPath, FileAttributes.Normal);
            return temporaryPath;
        }

        /// <summary>
        /// Compares the file version of the updater executable with the version text cached in
        /// application data.
        /// </summary>
        internal static bool NeedUpdateService()
        {
            string clientVer = FileIO.ReadExeVersion(Path.Combine(DirectoryBLL.GetServicePath(), "CalabashServiceUpdate.exe"));
            string localVer = FileIO.ReadFromFile(Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "Service", "Cache", "ServiceUpdate", "Version"), false).Trim();
            // The result is true only when both versions are known and differ: "2.1" against "2.0"
            // gives true, equal strings give false, and an empty value on either side gives false.
            return SameVersion(clientVer, localVer);
        }

        private static bool SameVersion(string couldVer, string localVer)
        {
            // An unreadable executable version means no update is requested.
            if (string.IsNullOrEmpty(couldVer))
            {
                return false;
            }
            if (string.IsNullOrEmpty(localVer))
            {
                return false;
            }
            return !(couldVer.Equals(localVer));
        }

        /// <summary>
        /// Returns a 264-byte buffer: the first 8 bytes keep their default value of 0 and the
        /// remaining 256 are filled from the cryptographic random generator.
        /// </summary>
        internal static byte[] RandomKey()
        {
            byte[] bytes = new byte[8 + 256];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] random = new byte[bytes.Length - 8];
                rng.GetBytes(random);
                // Copies the random block to offset 8, which leaves the 8-byte prefix untouched.
                Array.Copy(random, 0, bytes, 8, random.Length);
            }
            return bytes;
        }

        /// <summary>
        ///     初始化socket端口
        /// </summary>
        /// <returns></returns>
        internal static bool InitWSUseablePort()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[08] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Step [08]: constructing the WSPortStorage singleton sets up the WebSocket port
                // that ReplaceWSPort later writes into default.js.
                WSPortStorage.Instance();
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[08] {0} END", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     启动快捷键伺服
        /// </summary>
        [Obsolete]
        internal static void StartupHotkey()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[10] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            // Asks the service window to start the "Hot" process using message 1124, with up to
            // five retries.
            StartupProcessByName("Hot", 1124, 5);
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[10] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        ///     启动HTTP API伺服
        /// </summary>
        [Obsolete]
        internal static void StartupDaemonHost()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[11] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            // Same retry scheme as StartupHotkey, for the daemon process with message 1224.
            StartupProcessByName("Calabash.Daemon", 1224, 5);
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[11] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        ///     启动游戏截取
        /// </summary>
        [Obsolete]
        internal static void StartupGameCapture()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[13] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            // Same retry scheme for the capture process with message 1324.
            StartupProcessByName("Calabash.GameCapture", 1324, 5);
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[13] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        ///     启动帐户板块
        /// </summary>
        [Obsolete]
        internal static void StartupAccountFramework()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[09] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            // Same retry scheme for the account process with message 1424.
            StartupProcessByName("AccountFramework", 1424, 5);
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[09] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Words字典的初始化
        /// </summary>
        internal static bool InitWordsStorage()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[17] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Loads the word dictionary from the relative Resource folder path, so the working
                // directory must be the application folder for this to find it.
                WordsStorage.Instance().InitWords(Encrypt.TEXT(@"./Resource/词库"));
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[17] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// 模板环境的准备
        /// </summary>
        /// <returns></returns>
        internal static bool ReadyTempleteEnvironment()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[18] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Clean must run before copy so that files left over from earlier templates do not
                // survive the rebuild; a 500 ms pause sits between the two.
                CleanTempleteEnvironment();
                Thread.Sleep(500);
                CopyTempleteEnvironment();
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[18] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Looks up the script value for an animation name by scanning AnimationList in order; the
        /// first entry whose key equals name wins. Null, empty or unknown names give "".
        /// </summary>
        internal static string FindAnimationJsByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            foreach (KeyValuePair<string, string> item in DanmuConfig.AnimationList)
            {
                if (!string.IsNullOrEmpty(item.Key) && item.Key.Equals(name))
                {
                    return item.Value;
                }
            }
            return "";
        }

        /// <summary>
        ///     异常提示文字缓存表初始化
        /// </summary>
        internal static bool QueryConnectTipMapping()
        {
            // Step [15]: fetches the platform connection-tip JSON with a 15000 ms timeout and
            // loads it into the PlatformConnectTipMapping singleton that
            // ModifyConnectTipDisplayFlag reads.
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[15] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                string rawJson = Network.HttpGetConnectToServer(DanmuConfig.QUERY_CONNECT_EXPTIP, 15000);
                PlatformConnectTipMapping.Instance().Deserialize(rawJson);
            }
            catch
            {
                return false;
            }

            Log.Logger.Instance().LogSplashInfo(string.Format(@"[15] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     更新附加链接缓存池
        /// </summary>
        internal static void UpdateLinkStorageAsync()
        {
            UpdateLinkTutorialAsync(LinkStorage.Instance());
        }

        /// <summary>
        /// Sets the notice flag and text only for six platforms that show no avatars; for any other
        /// platform, or a null room, both ref values are left as the caller passed them.
        /// </summary>
        internal static void ModifyAttentionDisplayFlag(UniqueRoom room, ref bool showAttention, ref string text)
        {
            if (room == null)
            {
                return;
            }
            if (room.PlatformId.Equals(PlatformsMapping.Zhanqi.Name))
            {
                showAttention = true;
                // string.Format with a single argument and no placeholders returns the text
                // unchanged, provided it contains no braces.
                text = string.Format(Encrypt.TEXT(@"战旗平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.YY.Name))
            {
                showAttention = true;
                text = string.Format(Encrypt.TEXT(@"YY平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Zhangyu.Name))
            {
                showAttention = true;
                text = string.Format(Encrypt.TEXT(@"章鱼平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Momo.Name))
            {
                showAttention = true;
                text = string.Format(Encrypt.TEXT(@"陌陌平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Qie.Name))
            {
                showAttention = true;
                text = string.Format(Encrypt.TEXT(@"企鹅直播平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Wanmei173.Name))
            {
                showAttention = true;
                text = string.Format(Encrypt.TEXT(@"妖气山直播平台暂不支持头像显示"));
            }
        }

        /// <summary>
        ///     连接提示文字的显示
        /// </summary>
        /// <param name="room"></param>
        /// <param name="showAttention"></param>
        /// <param name="text"></param>
        internal static void ModifyConnectTipDisplayFlag(UniqueRoom room, ref bool showAttention, ref string text)
        {
            // A null room leaves both ref values unchanged, unlike the platform branches, which
            // always overwrite text.
            if (room == null)
            {
                return;
            }
            // The mapping supplies the server tip for each platform; the last argument of each
            // ModifyAttentionText call is an extra fixed notice, and "" means the server tip is
            // used on its own.
            PlatformConnectTipMapping mapping = PlatformConnectTipMapping.Instance();
            string tip = "";
            if (room.PlatformId.Equals(PlatformsMapping.Douyu.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"斗鱼平台的海外主播如果弹幕显示不稳定，建议使用斗鱼海外版"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Panda.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Longzhu.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Bilibili.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Quanmin.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Zhanqi.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"战旗平台头像显示需要在登录后才会生效"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Huya.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Yingke.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.YY.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"YY平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Huomao.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Momo.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"陌陌平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Zhangyu.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"章鱼平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Chushou.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Yizhibo.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Laifeng.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Qie.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"企鹅直播平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Wanmei173.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, Encrypt.TEXT(@"妖气山直播平台暂不支持头像显示"));
            }
            else if (room.PlatformId.Equals(PlatformsMapping.DouyuSea.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Twitch.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Meipai.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.MomoClient.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }
            else if (room.PlatformId.Equals(PlatformsMapping.Now.Name))
            {
                ModifyAttentionText(room, ref text, mapping, ref tip, "");
            }

            // The flag follows the final text. For a platform not listed above, text stays as it
            // came in, so showAttention then reflects the caller's own text.
            showAttention = !(string.IsNullOrEmpty(text));
        }

        /// <summary>
        /// 附加链接的异步请求
        /// </summary>
        internal static void UpdateLinkTutorialAsync(LinkStorage storage)
        {
        }

        /// <summary>
        ///     场景文件清理
        /// </summary>
        internal static void CleanUselessSceneAsync()
        {
            // Runs on a BackgroundWorker thread so the UI is not blocked; exceptions are caught
            // and logged inside the worker.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler((sender, e) =>
            {
                try
                {
                    // Reads the saved scene list, which SaveSceneSettings writes; an .ini file is
                    // kept only if some scene's Guid matches its name.
                    SceneSettingModel model = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(DanmuConfig.SCENEINI_PATH, false));
                    FileInfo[] files = FileIO.ListSubFiles(GetIniConfigPath());
                    if (files == null)
                    {
                        return;
                    }
                    foreach (FileInfo file in files)
                    {
                        // Only ".ini" files in the personal DanmuPro folder are candidates, so
                        // login.json and other files there are never deleted.
                        if (file.Extension.Equals(@".ini"))
                        {
                            // UselessIniConfig returns false when the scene model is null, so an
                            // unreadable scene file deletes nothing instead of everything.
                            if (UselessIniConfig(model, file.Name))
                            {
                                Log.Logger.Instance().LogSplashInfo(string.Format(@"{0} 为无效文件 {1}", file.Name, MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
                                FileIO.DeleteFile(file.FullName);
                            }
                            else
                            {
                                Log.Logger.Instance().LogSplashInfo(string.Format(@"{0} 为有效文件 {1}", file.Name, MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Logger.Instance().LogSplashInfo(string.Format(@"清理场景时发生异常：{0} {1}", ex, MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
                }
            });
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 查找动画名称
        /// </summary>
        /// <param name="jsName"></param>
        /// <returns></returns>
        internal static string FindAnimationNameByJs(string jsName)
        {
            // Reverse of FindAnimationJsByName: returns the key of the first entry whose value
            // equals jsName, or "" when jsName is null, empty or not found.
            if (string.IsNullOrEmpty(jsName))
            {
                return "";
            }
            foreach (KeyValuePair<string, string> item in DanmuConfig.AnimationList)
            {
                if (!string.IsNullOrEmpty(item.Value) && item.Value.Equals(jsName))
                {
                    return item.Key;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取模板对应的JS文件夹路径
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        internal static string GetTempleteTargetJSFolder(string folderName)
        {
            // Reads config.json inside the copied template folder, so this only works after the
            // template has been copied into the environment.
            TemplateLocalConfig localCfg = SerializeJson<TemplateLocalConfig>.Instance(FileIO.ReadFromFile(Path.Combine(Path.Combine(DanmuConfig.TEMPLETE_ENVIRONMENT_PATH, Encrypt.TEXT(@"Templete"), folderName), Encrypt.TEXT(@"config.json")), false));
            if (localCfg == null)
            {
                return "";
            }
            // Builds a forward-slash path relative to the web environment root, for the page to
            // use; a missing or unreadable config gives "".
            return string.Format(@"{0}/{1}/{2}", Encrypt.TEXT(@"Templete"), folderName, localCfg.template);
        }

        /// <summary>
        ///     获取下载记录文件
        /// </summary>
        /// <returns></returns>
        internal static string GetLocalTempleteRecordPath()
        {
            // Creates the record folder on demand so callers can write download_record.json
            // directly.
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT(@"Calabash"), Encrypt.TEXT(@"DanmuPro"), Encrypt.TEXT(@"Templete"));
            DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
            return Path.Combine(folder, Encrypt.TEXT(@"download_record.json"));
        }

        /// <summary>
        ///     拷贝模板文件夹
        /// </summary>
        internal static void CopyTempleteFolder(string folder)
        {
            // Copies only the saved template folder named folder, with a case-sensitive match; if
            // none matches, nothing is copied or registered.
            TempleteMap map = TempleteMap.Instance();
            foreach (DirectoryInfo item in FileIO.GetAllSubFolder(GetTempleteSavePath()))
            {
                if (item.Name.Equals(folder))
                {
                    string target = GetTempleteTargetFolder(item.Name);
                    // The copy must finish before GetTempleteTargetJSFolder runs, because that
                    // call reads config.json from the copied target.
                    FileIO.CopyFolderWhole2(item.FullName, target, false);

                    string templetePath = GetTempleteTargetJSFolder(item.Name);
                    map.Add(item.Name, templetePath);
                }
            }
        }

        /// <summary>
        /// Parses a binary word-list file into words in two passes: first a table of syllable
        /// entries keyed by a 16-bit index, then groups of words. Every multi-byte count is
        /// little-endian (low byte + high byte * 0x100). The stream is closed only if parsing
        /// reaches the end without an exception.
        /// </summary>
        internal static bool ReadScel(string path, out List<string> words)
        {
            words = null;
            words = new List<string>();
            Dictionary<int, string> py = new Dictionary<int, string>();
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] temp = new byte[128];
            byte[] tempWord;
            fs.Read(temp, 0, 128);

            int startPos = 0;
            // Byte 4 of the 128-byte header selects where the word groups start: 0x44 gives 9968 -
            // 200 = 9768, 0x45 gives 9920 + 4 = 9924, and any other value leaves startPos at 0.
            if (temp[4] == 0x44)
            {
                startPos = 9968 - 200;
            }
            if (temp[4] == 0x45)
            {
                startPos = 9920 + 4;
            }

            // The syllable table is read from fixed offset 0x1540; the first 4 bytes there are
            // read and not used.
            fs.Position = 0x1540;

            temp = new byte[4];
            fs.Read(temp, 0, 4);

            string str;
            // Each table entry is a 4-byte header (bytes 0-1 index, byte 2 length in bytes)
            // followed by that many UTF-16 bytes. Decoding the 128-byte buffer and cutting at the
            // first NUL drops the unused zero bytes. The loop stops after the entry that equals
            // the wrapped sentinel literal.
            do
            {
                tempWord = new byte[4];
                fs.Read(tempWord, 0, 4);
                int pinyinIndex = tempWord[0] + tempWord[1] * 0x100;
                temp = new byte[128];
                fs.Read(temp, 0, tempWord[2]);
                str = Encoding.Unicode.GetString(temp);
                str = str.Substring(0, str.IndexOf('\0'));
                // Dictionary.Add throws if an index appears twice, which aborts the whole parse.
                py.Add(pinyinIndex, str);
            } while (str != Encrypt.TEXT(@"zuo"));
            // After the table, the reader jumps to the group start chosen from the header byte.
            fs.Position = startPos;
            int pos = 0;
            int len = 0;
            int sameNumber = 0;
            do
            {
                tempWord = new byte[4];
                fs.Read(tempWord, 0, 4);
                // Each group header holds the number of words in the group (bytes 0-1) and the
                // byte length of the index list that follows (bytes 2-3).
                sameNumber = tempWord[0] + tempWord[1] * 0x100;
                len = tempWord[2] + tempWord[3] * 0x100;
                temp = new byte[256];
                for (pos = 0; pos < len; pos++)
                {
                    temp[pos] = (byte)fs.ReadByte();
                }
                string pstr = "";
                for (pos = 0; pos < len / 2; pos++)
                {
                    int tstr = temp[pos * 2] + temp[pos * 2 + 1] * 0x100;
                    pstr = pstr + py[tstr] + Encrypt.TEXT(@"'");
                }

                pstr = pstr.Remove(pstr.Length - 1);

                // Each word is a 2-byte byte length, that many UTF-16 bytes, then 12 bytes that
                // are read and skipped; for example a length of 4 gives a two-character word.
                for (int i = 0; i < sameNumber; i++)
                {
                    tempWord = new byte[2];
                    fs.Read(tempWord, 0, 2);
                    int wordLen = tempWord[0] + tempWord[1] * 256;
                    temp = new byte[wordLen];
                    fs.Read(temp, 0, wordLen);
                    string word = Encoding.Unicode.GetString(temp);
                    // When the file path contains the marker literal, only words of 5 or 7
                    // characters are kept; words from other files are kept at any length.
                    if (path.IndexOf(Encrypt.TEXT(@"古诗词")) >= 0)
                    {
                        if (word.Length == 5 || word.Length == 7)
                        {
                            words.Add(word);
                        }
                    }
                    else
                    {
                        words.Add(word);
                    }
                    temp = new byte[12];
                    for (pos = 0; pos < 12; pos++)
                    {
                        temp[pos] = (byte)fs.ReadByte();
                    }
                }
            } while (fs.Length != fs.Position);
            fs.Close();
            return true;
        }

        /// <summary>
        /// Same layout and two-pass parse as ReadScel, but over an in-memory byte array and with no
        /// length filter, so every word is added.
        /// </summary>
        internal static bool ReadScel2(byte[] data, out List<string> words)
        {
            words = null;
            words = new List<string>();
            Dictionary<int, string> py = new Dictionary<int, string>();
            MemoryStream fs = new MemoryStream(data);
            byte[] temp = new byte[128];
            byte[] tempWord;
            fs.Read(temp, 0, 128);

            int startPos = 0;
            if (temp[4] == 0x44)
            {
                startPos = 9968 - 200;
            }
            if (temp[4] == 0x45)
            {
                startPos = 9920 + 4;
            }

            fs.Position = 0x1540;

            temp = new byte[4];
            fs.Read(temp, 0, 4);

            string str;
            do
            {
                tempWord = new byte[4];
                fs.Read(tempWord, 0, 4);
                int pinyinIndex = tempWord[0] + tempWord[1] * 0x100;
                temp = new byte[128];
                fs.Read(temp, 0, tempWord[2]);
                str = Encoding.Unicode.GetString(temp);
                str = str.Substring(0, str.IndexOf('\0'));
                py.Add(pinyinIndex, str);
            } while (str != Encrypt.TEXT(@"zuo"));
            fs.Position = startPos;
            int pos = 0;
            int len = 0;
            int sameNumber = 0;
            do
            {
                tempWord = new byte[4];
                fs.Read(tempWord, 0, 4);
                sameNumber = tempWord[0] + tempWord[1] * 0x100;
                len = tempWord[2] + tempWord[3] * 0x100;
                temp = new byte[256];
                for (pos = 0; pos < len; pos++)
                {
                    temp[pos] = (byte)fs.ReadByte();
                }
                string pstr = "";
                for (pos = 0; pos < len / 2; pos++)
                {
                    int tstr = temp[pos * 2] + temp[pos * 2 + 1] * 0x100;
                    pstr = pstr + py[tstr] + Encrypt.TEXT(@"'");
                }

                pstr = pstr.Remove(pstr.Length - 1);

                for (int i = 0; i < sameNumber; i++)
                {
                    tempWord = new byte[2];
                    fs.Read(tempWord, 0, 2);
                    int wordLen = tempWord[0] + tempWord[1] * 256;
                    temp = new byte[wordLen];
                    fs.Read(temp, 0, wordLen);
                    string word = Encoding.Unicode.GetString(temp);
                    words.Add(word);
                    temp = new byte[12];
                    for (pos = 0; pos < 12; pos++)
                    {
                        temp[pos] = (byte)fs.ReadByte();
                    }
                }
            } while (fs.Length != fs.Position);
            fs.Close();
            return true;
        }

        /// <summary>
        ///     重置全部chrome进程
        /// </summary>
        /// <param name="processName"></param>
        internal static void ResetCEFProcessMap(string processName)
        {
            // Records each running process with this name in the CEFProcessMap singleton, as
            // process id to executable path; reading MainModule can throw for a process this one
            // cannot inspect, and that exception reaches the caller.
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes == null)
            {
                return;
            }
            CEFProcessMap map = CEFProcessMap.Instance();
            foreach (Process item in processes)
            {
                map.Add(item.Id, item.MainModule.FileName);
            }
        }

        /// <summary>
        ///     强制结束掉chrome进程
        /// </summary>
        /// <param name="processName"></param>
        internal static void KillCEFProcessByPath(string processName, string path)
        {
            // Kills every running process with this name whose executable path equals path exactly
            // (ordinal, case-sensitive), by process id.
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes == null)
            {
                return;
            }
            foreach (Process item in processes)
            {
                if (item.MainModule.FileName.Equals(path))
                {
                    SysCtrl.TaskkillByPid(item.Id);
                }
            }
        }

        /// <summary>
        /// Hidden message-only window that receives frame statistics as custom window messages and
        /// can send a refresh request to another window found by its title.
        /// </summary>
        public class NotifierNativeWindow : NativeWindow
        {
            /// <summary>
            /// Title looked up by refresh() when it searches for the window that receives the
            /// refresh message.
            /// </summary>
            private const string MessageWindowName = "DanmuInfo Message-Only-Window";
            private const int WM_USER = 1024;
            private const int WM_MYMSG = 1029;
            public static int WM_COPYDATA = 0x4A;
            /// <summary>
            /// 0x0405 is WM_USER (1024) + 5, the message refresh() sends.
            /// </summary>
            public static int WM_MYMESSAGE = 0x0405;//WM_USER+5
            /// <summary>
            /// Cached handle from the last FindWindow lookup; 0 means not found, and every
            /// refresh() call overwrites it.
            /// </summary>
            private int hwnd = 0;//hwnd is the handle of target window

            [DllImport("User32.dll", EntryPoint = "SendMessage")]
            private static extern int SendMessage(int hWnd, // handle to destination window
            int Msg, // message
            int wParam, // first message parameter
            ref COPYDATASTRUCT lParam // second message parameter
            );

            [DllImport("User32.dll", EntryPoint = "SendMessage")]
            private static extern int SendMessage(int hWnd,// handle to destination window
                                                  int Msg, // message
                                                  int wParam, // first message parameter
                                                  int lParam // second message parameter
                                                  );

            [DllImport("User32.dll", EntryPoint = "FindWindow")]
            private static extern int FindWindow(string lpClassName, // class name
            string lpWindowName // window name
            );

            /// <summary>
            /// Caption given to this window when its handle is created.
            /// </summary>
            public static string WindowName = Encrypt.TEXT(@"MessageFormDanmuInfo");

            /// <summary>
            /// Layout that matches the Win32 COPYDATASTRUCT for WM_COPYDATA, with lpData marshalled
            /// as an ANSI string.
            /// </summary>
            public struct COPYDATASTRUCT
            {
                public IntPtr dwData;
                public int cbData;
                [MarshalAs(UnmanagedType.LPStr)]
                public string lpData;
            }

            /// <summary>
            /// Stores the handle of the top-level window whose title equals value, or 0 if there is
            /// none.
            /// </summary>
            public void initHwnd(string value)
            {
                hwnd = FindWindow(null, value);
            }

            /// <summary>
            /// Looks the target window up again on every call, so a target that restarts with a new
            /// handle is still found; returns false when no window has that title.
            /// </summary>
            public bool refresh()
            {
                initHwnd(MessageWindowName);
                if (hwnd > 0)
                {
                    // Sends WM_USER + 5 with wParam and lParam both 1; since SendMessage is
                    // synchronous, this waits for the target to handle it.
                    SendMessage(hwnd, WM_MYMESSAGE, 1, 1);
                    return true;
                }
                return false;
            }

            public NotifierNativeWindow()
            {
                // All style fields are 0, so the window is never shown; only its handle and
                // message processing are used.
                CreateParams createParams = new CreateParams();
                createParams.Style = 0;
                createParams.ExStyle = 0;
                createParams.ClassStyle = 0;
                createParams.Caption = WindowName;

                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // A parent of -3 is the Win32 HWND_MESSAGE value, which makes this a
                    // message-only window on NT systems.
                    createParams.Parent = new IntPtr(-3);
                }

                // Creating the handle here makes the window able to receive messages as soon as
                // the constructor returns.
                CreateHandle(createParams);
            }

            /// <summary>
            /// The four statistics start at -1, meaning no message has arrived yet; WndProc
            /// overwrites them.
            /// </summary>
            public int speed = -1;
            public int fps = -1;
            public int lostFrame = -1;
            public int totalFrame = -1;
            public delegate void DoWorkDelegate();

            /// <summary>
            /// Optional callback that runs after each frame-count update, on the thread that owns
            /// this window's message loop.
            /// </summary>
            public DoWorkDelegate dowork;

            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    // 1030 (WM_USER + 6) carries speed in wParam and fps in lParam.
                    case 1030:
                        speed = (int)m.WParam;
                        fps = (int)m.LParam;
                        break;

                    // 1031 (WM_USER + 7) carries lost and total frame counts; dowork is called
                    // after both are stored, so it sees a consistent pair.
                    case 1031:
                        lostFrame = (int)m.WParam;
                        totalFrame = (int)m.LParam;
                        if (dowork != null)
                            dowork();
                        break;

                    default:
                        // All other messages go to the default handling so the window keeps
                        // working normally.
                        base.WndProc(ref m);
                        break;
                }
            }
        }

        /// <summary>
        ///     刷新OBS信息显示
        /// </summary>
        /// <param name="obsInfo"></param>
        internal static void RefreshOBSInfo(NotifierNativeWindow obsInfo)
        {
            // stop is local to this call and is checked after each round, so the worker keeps
            // polling while it is false.
            bool stop = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler((sender, e) =>
            {
                do
                {
                    obsInfo.refresh();
                    // Twenty 50 ms sleeps give about one refresh request per second.
                    for (int t = 0; t < 20; ++t)
                    {
                        Thread.Sleep(50);
                    }
                } while (!stop);
            });
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Packs a string into a fixed 128-byte UTF-8 buffer: a 10-byte URL fills bytes 0-9 and
        /// leaves 10-127 as 0, while a longer one is cut at byte 128, possibly in the middle of a
        /// multi-byte character.
        /// </summary>
        internal static byte[] GetURL(string url)
        {
            byte[] source = Encoding.UTF8.GetBytes(url);
            byte[] target = new byte[128];
            for (int i = 0; i < target.Length; ++i)
            {
                if (i >= source.Length)
                {
                    break;
                }
                target[i] = source[i];
            }
            return target;
        }

        /// <summary>
        ///     CLR浏览器句柄的初始化
        /// </summary>
        internal static bool InitCLRBroswerHandler()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[26] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // The browser arguments use a 1920x1080 size and the template environment's
                // index.html packed by GetURL into its 128-byte field; the sign bytes are passed
                // as given.
                CLRBroswerArgs args = new CLRBroswerArgs
                {
                    Sign = new byte[] { 0x78, 0x56, 0x34, 0x12 },
                    Width = 1920,
                    Height = 1080,
                    URL = GetURL(Path.Combine(DanmuConfig.TEMPLETE_ENVIRONMENT_PATH, Encrypt.TEXT(@"index.html")))
                };
                CLRBrowserHandler.Instance().Args(args);
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[26] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Produces a preview of a display format by replacing each $token$ with a fixed sample
        /// value; for example "$sender$: $content$" becomes "小红: 弹幕内容". Tokens not listed stay as
        /// typed, and a null format throws.
        /// </summary>
        internal static string ConvertDisplayByFormat(string format)
        {
            return format.Replace(@"$icon$", "[头像]")
                         .Replace(@"$role$", "[观众]")
                         .Replace(@"$level$", "[王者]")
                         .Replace(@"$rank$", "[x1x]")
                         .Replace(@"$rankroom$", "[x2x]")
                         .Replace(@"$ranklord$", "[x3x]")
                         .Replace(@"$vip$", "[VIP-6]")
                         .Replace(@"$sender$", "小红")
                         .Replace(@"$content$", "弹幕内容")
                         .Replace(@"$gift$", "礼物名称")
                         .Replace(@"$num$", "6")
                         .Replace(@"$combo$", "5")
                         .Replace(@"$vehicle$", "骑着马")
                         .Replace(@"$action$", "狂奔着")
                         .Replace(@"$time$", "15:54");
        }

        /// <summary>
        /// Same preview as ConvertDisplayByFormat except that $rankroom$ is replaced by a
        /// different, wrapped sample literal.
        /// </summary>
        internal static string ConvertTycoonDisplayByFormat(string format)
        {
            return format.Replace(@"$icon$", "[头像]")
                        .Replace(@"$role$", "[观众]")
                        .Replace(@"$level$", "[王者]")
                        .Replace(@"$rank$", "[x1x]")
                        .Replace(@"$rankroom$", Encrypt.TEXT("[3星土豪]"))
                        .Replace(@"$ranklord$", "[x3x]")
                        .Replace(@"$vip$", "[VIP-6]")
                        .Replace(@"$sender$", "小红")
                        .Replace(@"$content$", "弹幕内容")
                        .Replace(@"$gift$", "礼物名称")
                        .Replace(@"$num$", "6")
                        .Replace(@"$combo$", "5")
                        .Replace(@"$vehicle$", "骑着马")
                        .Replace(@"$action$", "狂奔着")
                        .Replace(@"$time$", "15:54");
        }

        /// <summary>
        /// Builds tooltip lines, one per line, for the tokens a comment format may use: optional
        /// tokens in the order icon, role, level, room rank, lord rank, VIP, then sender, content
        /// and time, which are always added. With every flag false the result has those three lines
        /// only.
        /// </summary>
        internal static string ConvertDanmuToolTipFormat(bool isIcon, bool isLevelShow, bool isLoadShow, bool isRankRoomShow, bool isRoleShow, bool isVipShow)
        {
            List<string> fs = new List<string>();
            if (isIcon)
            {
                fs.Add(@"$icon$ 代表 用户头像");
            }
            if (isRoleShow)
            {
                fs.Add(@"$role$ 代表 用户角色");
            }
            if (isLevelShow)
            {
                fs.Add(@"$level$ 代表 用户等级");
            }
            if (isRankRoomShow)
            {
                fs.Add(@"$rankroom$ 代表 用户头衔");
            }
            if (isLoadShow)
            {
                fs.Add(@"$ranklord$ 代表 贵族头衔");
            }
            if (isVipShow)
            {
                fs.Add(@"$vip$ 代表 平台VIP");
            }
            fs.Add(@"$sender$ 代表 用户名");
            fs.Add(@"$content$ 代表 弹幕内容");
            fs.Add(@"$time$ 代表 内容发送时间");
            return string.Join(Environment.NewLine, fs);
        }

        /// <summary>
        /// 得到提示信息
        /// </summary>
        /// <returns></returns>
        internal static string ConvertGiftToolTipFormat(bool isIcon, bool isUserLevelShow, bool isUserLordShow, bool isUserRank, bool isUserRoomRank, bool isUserVip)
        {
            // Gift formats list sender first, then the enabled optional tokens, then gift, count,
            // combo and time, which are always present.
            List<string> fs = new List<string>();
            fs.Add(@"$sender$ 代表 用户名");
            if (isIcon)
            {
                fs.Add(@"$icon$ 代表 用户头像");
            }
            if (isUserLevelShow)
            {
                fs.Add(@"$level$ 代表 用户等级");
            }
            if (isUserRank)
            {
                fs.Add(@"$rank$ 代表 用户头衔");
            }
            if (isUserRoomRank)
            {
                fs.Add(@"$rankroom$ 代表 用户头衔");
            }
            if (isUserLordShow)
            {
                fs.Add(@"$ranklord$ 代表 贵族头衔");
            }
            if (isUserVip)
            {
                fs.Add(@"$vip$ 代表 平台VIP");
            }
            fs.Add(@"$gift$ 代表 礼物名称");
            fs.Add(@"$num$ 代表 礼物数");
            fs.Add(@"$combo$ 代表 礼物连击数");
            fs.Add(@"$time$ 代表 内容发送时间");
            return string.Join(Environment.NewLine, fs);
        }

        internal static string ConvertJoinToolTipFormat(bool isIcon, bool isActionShow, bool isLevelShow, bool isLordShow, bool isRankShow, bool isRoleShow, bool isRoomRankShow, bool isVehicleShow, bool isVip)
        {
            // Join formats may also offer $vehicle$ and $action$; these follow the always-present
            // sender line, and time is always last.
            IList<string> fs = new List<string>();
            if (isIcon)
            {
                fs.Add(@"$icon$ 代表 用户头像");
            }
            if (isRoleShow)
            {
                fs.Add(@"$role$ 代表 用户角色");
            }
            if (isLevelShow)
            {
                fs.Add(@"$level$ 代表 用户等级");
            }
            if (isRankShow)
            {
                fs.Add(@"$rank$ 代表 用户头衔");
            }
            if (isRoomRankShow)
            {
                fs.Add(@"$rankroom$ 代表 用户头衔");
            }
            if (isLordShow)
            {
                fs.Add(@"$ranklord$ 代表 贵族头衔");
            }
            if (isVip)
            {
                fs.Add(@"$vip$ 代表 平台VIP");
            }
            fs.Add(@"$sender$ 代表 用户名");
            if (isVehicleShow)
            {
                fs.Add(@"$vehicle$ 代表 坐骑");
            }
            if (isActionShow)
            {
                fs.Add(@"$action$ 代表 进入房间动作");
            }
            fs.Add(@"$time$ 代表 内容发送时间");
            return string.Join(Environment.NewLine, fs);
        }

        internal static string ConvertFollowToolTipFormat(bool isIcon, bool isLevelShow, bool isLordShow, bool isRankShow, bool isRoleShow, bool isRoomRankShow, bool isVipShow)
        {
            // Follow formats use the same optional tokens as join formats, without vehicle and
            // action, and end with sender and time.
            List<string> fs = new List<string>();
            if (isIcon)
            {
                fs.Add(@"$icon$ 代表 用户头像");
            }
            if (isRoleShow)
            {
                fs.Add(@"$role$ 代表 用户角色");
            }
            if (isLevelShow)
            {
                fs.Add(@"$level$ 代表 用户等级");
            }
            if (isRankShow)
            {
                fs.Add(@"$rank$ 代表 用户头衔");
            }
            if (isRoomRankShow)
            {
                fs.Add(@"$rankroom$ 代表 用户头衔");
            }
            if (isLordShow)
            {
                fs.Add(@"$ranklord$ 代表 贵族头衔");
            }
            if (isVipShow)
            {
                fs.Add(@"$vip$ 代表 平台VIP");
            }
            fs.Add(@"$sender$ 代表 用户名");
            fs.Add(@"$time$ 代表 内容发送时间");
            return string.Join(Environment.NewLine, fs);
        }

        internal static string ConvertSignInToolTipFormat(bool isIcon, bool isLevelShow, bool isLordShow, bool isRankShow, bool isRoleShow, bool isRoomRankShow, bool isVipShow)
        {
            // Sign-in formats list the same optional tokens as follow formats, followed by sender,
            // content and time.
            List<string> fs = new List<string>();
            if (isIcon)
            {
                fs.Add(@"$icon$ 代表 用户头像");
            }
            if (isRoleShow)
            {
                fs.Add(@"$role$ 代表 用户角色");
            }
            if (isLevelShow)
            {
                fs.Add(@"$level$ 代表 用户等级");
            }
            if (isRankShow)
            {
                fs.Add(@"$rank$ 代表 用户头衔");
            }
            if (isRoomRankShow)
            {
                fs.Add(@"$rankroom$ 代表 用户头衔");
            }
            if (isLordShow)
            {
                fs.Add(@"$ranklord$ 代表 贵族头衔");
            }
            if (isVipShow)
            {
                fs.Add(@"$vip$ 代表 平台VIP");
            }
            fs.Add(@"$sender$ 代表 用户名");
            fs.Add(@"$content$ 代表 弹幕内容");
            fs.Add(@"$time$ 代表 内容发送时间");
            return string.Join(Environment.NewLine, fs);
        }

        /// <summary>
        /// The read-aloud tooltips take no flags and always list the same fixed tokens.
        /// </summary>
        internal static string ConvertReadDanmuToolTip()
        {
            List<string> fs = new List<string>();
            fs.Add(@"$sender$ 代表 用户名");
            fs.Add(@"$content$ 代表 弹幕内容");
            return string.Join(Environment.NewLine, fs);
        }
        
        internal static string ConvertReadGiftToolTip()
        {
            List<string> fs = new List<string>();
            fs.Add(@"$sender$ 代表 用户名");
            fs.Add(@"$num$ 代表 礼物数");
            fs.Add(@"$gift$ 代表 礼物名称");
            return string.Join(Environment.NewLine, fs);
        }

        internal static string ConvertReadOtherToolTip()
        {
            List<string> fs = new List<string>();
            fs.Add(@"$sender$ 代表 用户名");
            return string.Join(Environment.NewLine, fs);
        }

        /// <summary>
        ///     获取MoveAdv
        /// </summary>
        /// <returns></returns>
        internal static MoveAdvModel QueryMoveAdvModelFormServer()
        {
            // Returns null both when the request yields no text and, presumably, when the JSON
            // cannot be deserialized; callers must handle null.
            string raw = Network.HttpGetConnectToServer(DanmuConfig.MOVEADV_QUERY_URL, 15000);
            if (string.IsNullOrEmpty(raw))
            {
                return null;
            }
            return SerializeJson<MoveAdvModel>.Instance(raw);
        }

        /// <summary>
        ///     从两个端点查询指引数据
        ///     第一个查询端口为本地资源，状态恒为正常
        /// </summary>
        /// <returns></returns>
        internal static GuideModel QueryGuideModel(string guid)
        {
            GuideModel guide = null;
            // A guide file saved on disk always takes priority; the server is queried only when no
            // such file exists, and the two sources are never merged.
            if (FileIO.ExistFile(DanmuConfig.GUIDE_PATH))
            {
                guide = SerializeJson<GuideModel>.Instance(FileIO.ReadFromFile(DanmuConfig.GUIDE_PATH, false));
            }
            else
            {
                guide = GetGuideModel(DanmuConfig.GUIDE_QUERY_URL, guid);
            }
            return guide;
        }

        /// <summary>
        /// 新功能查询
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        internal static GuideModel QueryNewFunctionModel(string guid)
        {
            // The server is always queried first, even when a local copy exists.
            GuideModel serverData = GetGuideModel(DanmuConfig.NEW_FUNCTION_QUERY_URL, guid);
            GuideModel localData = null;
            if (FileIO.ExistFile(DanmuConfig.NEW_FUNCTION_PATH))
            {
                localData = SerializeJson<GuideModel>.Instance(FileIO.ReadFromFile(DanmuConfig.NEW_FUNCTION_PATH, false));
            }
            // Precedence: no server data gives the local copy; equal Version values give the local
            // copy; different versions give the server data. If both are missing the result is
            // null.
            if (serverData == null && localData != null)
            {
                serverData = localData;
            }
            else if (serverData != null && localData != null)
            {
                if (localData.Version == serverData.Version)
                {
                    serverData = localData;
                }
            }
            return serverData;
        }

        /// <summary>
        ///     从服务器段查询
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        internal static GuideModel GetGuideModel(string queryURL, string guid)
        {
            GuideModel guide = null;
            // The request body is JSON with the fixed app version 1036 and the caller's guid.
            string paramsJson = SerializeJson<GuideParamsModel>.ConvertJson(new GuideParamsModel
            {
                Version = 1036,
                Guid = guid
            });

            // POST with UTF-8 encoding and a 10000 ms timeout; an empty reply leaves guide null.
            string result = Network.PostWebRequest(queryURL, paramsJson, Encoding.UTF8, 10000);
            if (!string.IsNullOrEmpty(result))
            {
                // The encoded line feed entity "&#x0a;" is turned into real newlines before
                // deserializing, so multi-line text shows correctly.
                guide = SerializeJson<GuideModel>.Instance(StringBLL.Replace(result, "&#x0a;", Environment.NewLine));
            }
            return guide;
        }

        /// <summary>
        ///     注册表环境的重置
        /// </summary>
        /// <returns></returns>
        internal static bool ResetRegistryEnvironment()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[23] Starting {0}", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // The three updates run in order; an exception from one skips the rest and makes
                // the step return false. Writing under HKEY_LOCAL_MACHINE needs administrator
                // rights.
                ResetRegistryEnvironmentForPath();
                ResetRegistryEnvironmentForVersion();
                ResetRegistryEnviromentForMD5();
            }
            catch
            {
                return false;
            }
            Log.Logger.Instance().LogSplashInfo(string.Format(@"[23] {0} END.", MethodInfo.GetCurrentMethod().Name), "AppBLL", MethodInfo.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        ///     程序路径的重写
        /// </summary>
        internal static void ResetRegistryEnvironmentForPath()
        {
            string node = Encrypt.TEXT(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DANMUPRO");
            string key = Encrypt.TEXT(@"Path");
            object currentValue = Microsoft.Win32.Registry.GetValue(node, key, null);
            string value = DirectoryBLL.CurrentDirectory;
            // The path is written only when it is missing or differs from the current directory,
            // which avoids a needless write.
            if (currentValue == null || !(currentValue.ToString().Equals(value.ToString())))
            {
                Microsoft.Win32.Registry.SetValue(node, key, value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     程序版本的重写
        /// </summary>
        internal static void ResetRegistryEnvironmentForVersion()
        {
            string node = Encrypt.TEXT(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DANMUPRO");
            string key = Encrypt.TEXT(@"Version");
            object currentValue = Microsoft.Win32.Registry.GetValue(node, key, null);
            int value = 1036;
            // A DWORD value comes back from GetValue as a boxed int, so Equals with 1036 compares
            // the numbers; the value is rewritten only when it is missing or different.
            if (currentValue == null || !currentValue.Equals(value))
            {
                Microsoft.Win32.Registry.SetValue(node, key, value, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        /// <summary>
        ///     CLR桌面模式MD5的重写
        /// </summary>
        internal static void ResetRegistryEnviromentForMD5()
        {
            // Lets MD5 run under FIPS mode in this process only; the machine-wide FipsAlgorithmPolicy
            // stays as the system set it.
            AppContext.SetSwitch(Encrypt.TEXT(@"Switch.System.Security.Cryptography.UseLegacyFipsThrow"), false);
        }

        /// <summary>
        ///     系统环境的重置
        /// </summary>
        internal static void ResetSystemEnvironment()
        {
            // Appends the service Cef_P_40 folder to the machine-wide PATH once; a failure, for
            // example from missing rights or a null PATH, is logged and not thrown.
            try
            {
                string sPath = Encrypt.TEXT(@"Path");
                string v = Environment.GetEnvironmentVariable(sPath, EnvironmentVariableTarget.Machine);
                string cefPath = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT(@"Cef_P_40"));
                // This is a substring test, so any entry that contains cefPath counts as already
                // present and nothing is written.
                if (v.Contains(cefPath))
                {
                    return;
                }
                // A ";" is added only when the old value does not already end with one: "C:\a"
                // becomes "C:\a;" followed by cefPath, and "C:\a;" just gets cefPath added.
                string nv = string.Format(@"{0}{1}{2}", v, (v.EndsWith(";") ? "" : ";"), cefPath);
                Environment.SetEnvironmentVariable(sPath, nv, EnvironmentVariableTarget.Machine);
            }
            catch (Exception ex)
            {
                ConsoleBLL.LogError(ex);
            }
        }

        /// <summary>
        ///     弹幕字数最大值
        /// </summary>
        /// <param name="platformId"></param>
        /// <returns></returns>
        internal static int GetSpeakMaxLength(string platformId)
        {
            IDictionary<string, int> d = new Dictionary<string, int>();
            if (!d.ContainsKey(platformId))
            {
                return DanmuConfig.SPEAKER_MAX_LENGTH;
            }
            return d[platformId];
        }

        /// <summary>
        ///     读取URL域名
        ///     移除最前的三个www
        /// </summary>
        /// <param name="webUrl"></param>
        /// <returns></returns>
        internal static string GetUrlDomain(string webUrl)
        {
            // A URL containing the marker literal gets a fixed domain instead of the one parsed
            // from its host.
            if (webUrl.Contains(Encrypt.TEXT(@"longzhu")))
            {
                return Encrypt.TEXT(@"plu.cn");
            }
            Uri uri = new Uri(webUrl);
            return uri.Host.Substring(4);
        }

        /// <summary>
        ///     显示新功能
        /// </summary>
        internal static void DisplayNewFunction()
        {
            try
            {
                // The server replies with a URL to open, and an empty reply does nothing.
                string openURL = Network.HttpGetConnectToServer(DanmuConfig.NEWFUNCTION_URL, 15000);
                if (string.IsNullOrEmpty(openURL))
                {
                    return;
                }
                Uri openUri;
                // Only absolute http or https addresses are opened in the default browser; any
                // other reply is ignored.
                if (!Uri.TryCreate(openURL.Trim(), UriKind.Absolute, out openUri)
                    || !(openUri.Scheme == Uri.UriSchemeHttp || openUri.Scheme == Uri.UriSchemeHttps))
                {
                    return;
                }
                Network.OpenSiteByDefaultBrowser(openUri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user in an error dialog with code 28006001 and the
                // stack trace.
                DialogBLL.Error(28006001, string.Format(@"查看新功能异常：{0}{1}", Environment.NewLine, ex.StackTrace));
            }
        }

        /// <summary>
        ///     服务升级重启
        /// </summary>
        internal static void RestartForUpdateService()
        {
            // Ends the helper and updater processes by name first, then starts a new instance of
            // the app and ends this one.
            SysCtrl.TaskkillByProgressName("Hot");
            SysCtrl.TaskkillByProgressName("Calabash.Daemon");
            SysCtrl.TaskkillByProgressName("Calabash.GameCapture");
            SysCtrl.TaskkillByProgressName("AccountFramework");
            SysCtrl.TaskkillByProgressName("CalabashServiceUpdate");
            System.Windows.Forms.Application.Restart();
            SysCtrl.KillSelf();
        }

        internal static bool LoginSuccess(string data)
        {
            // Success means the reply parsed and its code is not 101, so any other code counts as
            // success; an unparsable reply returns false.
            LoginResp loginResp = SerializeJson<LoginResp>.Instance(data);
            if (loginResp != null)
            {
                if (101 != loginResp.code)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the service-update window to start process pName by sending msg until the process
        /// is running. With tryTimes 5 the loop body runs up to 6 times (the post-decrement tests
        /// 5,4,3,2,1,0), so it waits at most about 6 × 200 + 100 = 1300 ms.
        /// </summary>
        private static void StartupProcessByName(string pName, int msg, int tryTimes = 5)
        {
            int hwnd;
            do
            {
                hwnd = FindWindow(null, DanmuConfig.SERVICE_UPDATE_WINDOW_TITLE);
                // No message is sent while the service window is missing; the loop just waits and
                // tries again.
                if (hwnd > 0)
                {
                    // Stops as soon as the process is running, so an already-running process gets
                    // no message.
                    if (SysCtrl.IsProcessRunning(pName))
                    {
                        break;
                    }
                    SendMessage(hwnd, msg, 0, 0);
                }
                Thread.Sleep(200);
            } while (tryTimes-- > 0);
            Thread.Sleep(100);
        }

        private static void CleanTempleteEnvironment()
        {
            // Makes sure the environment folder exists as a hidden folder, then deletes its
            // contents so the copy starts from empty.
            DirectoryBLL.CreateHideFolder(DanmuConfig.TEMPLETE_ENVIRONMENT_PATH);
            DirectoryBLL.DelectDirChild(DanmuConfig.TEMPLETE_ENVIRONMENT_PATH);
        }

        private static void CopyTempleteEnvironment()
        {
            // The order matters: default.js must be copied before ReplaceWSPort rewrites it, and
            // templates are registered only after their files are in place.
            CopyWebIndex();
            ReplaceWSPort();
            CopyTempleteFolder();
        }

        private static void CopyWebIndex()
        {
            FileIO.CopyFolderWhole2(GetWebIndexSourcePath(), GetWebIndexTargetPath(), false);
        }

        /// <summary>
        /// wsport替换
        /// </summary>
        private static void ReplaceWSPort()
        {
            string file = Path.Combine(GetWebIndexTargetPath(), Encrypt.TEXT(@"default.js"));
            // Replaces the placeholder text in default.js with a copy of itself in which the
            // wrapped "port" literal is swapped for the current WSPortStorage port number.
            string fread = FileIO.ReadFromFile(file, false).Replace(DanmuConfig.REPLACE_WSPORT_TEXT, string.Format("{0}", DanmuConfig.REPLACE_WSPORT_TEXT.Replace(Encrypt.TEXT(@"port"), WSPortStorage.Instance().Port.ToString())));
            FileIO.Write2File(file, fread, false);
        }

        /// <summary>
        /// Copies every saved template subfolder into the environment and adds each one to
        /// TempleteMap, keyed by folder name, with its script path.
        /// </summary>
        private static void CopyTempleteFolder()
        {
            TempleteMap map = TempleteMap.Instance();
            foreach (DirectoryInfo item in FileIO.GetAllSubFolder(GetTempleteSavePath()))
            {
                string target = GetTempleteTargetFolder(item.Name);
                FileIO.CopyFolderWhole2(item.FullName, target, false);

                string templetePath = GetTempleteTargetJSFolder(item.Name);
                map.Add(item.Name, templetePath);
            }
        }

        private static string GetWebIndexSourcePath()
        {
            // Relative to the working directory, like the word-list path in InitWordsStorage.
            return Path.Combine(Encrypt.TEXT(@"."), Encrypt.TEXT(@"Resource"), Encrypt.TEXT(@"Web"));
        }

        /// <summary>
        ///     获取页面默认资源存储路径
        /// </summary>
        /// <returns></returns>
        private static string GetWebIndexTargetPath()
        {
            return DanmuConfig.TEMPLETE_ENVIRONMENT_PATH;
        }

        private static string GetTempleteTargetFolder(string folderName)
        {
            return Path.Combine(DanmuConfig.TEMPLETE_ENVIRONMENT_PATH, Encrypt.TEXT(@"Templete"), folderName);
        }

        private static string GetIniConfigPath()
        {
            return Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT(@"Calabash"), Encrypt.TEXT(@"DanmuPro"));
        }

        /// <summary>
        ///     文件是否被使用
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool IsFileInUse(string fileName)
        {
            // Starts as true, so any failure to open, including a missing file or lack of access,
            // is reported as in use.
            bool inUse = true;
            FileStream fs = null;
            try
            {
                // FileShare.None fails when any other handle is open on the file, which is the
                // test.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            }
            catch { }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return inUse;//true表示正在使用,false没有使用
        }

        private static bool UselessIniConfig(SceneSettingModel model, string iniName)
        {
            // Returns false (keep the file) whenever the model or name is missing, so deletion
            // only happens against a known scene list.
            if (model == null || string.IsNullOrEmpty(iniName))
            {
                return false;
            }
            foreach (SceneElement item in model.Scenes)
            {
                // Strips ".ini" from the file name and compares it with each scene Guid: "abc.ini"
                // is kept when a scene has Guid "abc". A null Scenes list throws, and
                // CleanUselessSceneAsync catches and logs it.
                if (item.Guid.Equals(iniName.Replace(Encrypt.TEXT(@".ini"), "")))
                {
                    return false;
                }
            }
            return true;
        }

        private static void ModifyAttentionText(UniqueRoom room, ref string text, PlatformConnectTipMapping map, ref string tip, string attention)
        {
            // Overwrites tip with the mapping's entry for this platform, so the value passed in
            // through tip is never used.
            tip = map.FindTipByPlatformId(room.PlatformId);
            // The full-width comma is added only when both parts are present: tip "A" and
            // attention "B" give "A，B", an empty tip gives "B", and two empty parts give "", which
            // leaves the notice hidden.
            text = string.Format("{0}{1}{2}", tip, string.IsNullOrEmpty(tip) || string.IsNullOrEmpty(attention) ? "" : "，", attention);
        }

        /// <summary>
        /// Maps a platform id to a fixed integer id; null, empty and unlisted platforms all give 0.
        /// </summary>
        public static int GetBigDataIdByPlatformID(string platformId)
        {
            if (string.IsNullOrEmpty(platformId))
            {
                return 0;
            }
            else if (platformId.Equals(PlatformsMapping.Douyu.Name))
            {
                return 2;
            }
            else if (platformId.Equals(PlatformsMapping.Huya.Name))
            {
                return 1;
            }
            else if (platformId.Equals(PlatformsMapping.Longzhu.Name))
            {
                return 4;
            }
            else if (platformId.Equals(PlatformsMapping.Zhanqi.Name))
            {
                return 3;
            }
            else if (platformId.Equals(PlatformsMapping.Panda.Name))
            {
                return 6;
            }
            else if (platformId.Equals(PlatformsMapping.Bilibili.Name))
            {
                return 15;
            }
            else if (platformId.Equals(PlatformsMapping.Quanmin.Name))
            {
                return 7;
            }
            else if (platformId.Equals(PlatformsMapping.Huomao.Name))
            {
                return 5;
            }
            else if (platformId.Equals(PlatformsMapping.Qie.Name))
            {
                return 16;
            }
            else if (platformId.Equals(PlatformsMapping.KK.Name))
            {
                return 13;
            }
            else if (platformId.Equals(PlatformsMapping.Chushou.Name))
            {
                return 8;
            }
            else if (platformId.Equals(PlatformsMapping.QieES.Name))
            {
                return 9;
            }
            else if (platformId.Equals(PlatformsMapping.Yingke.Name))
            {
                return 20;
            }
            else if (platformId.Equals(PlatformsMapping.Huajiao.Name))
            {
                return 21;
            }
            else if (platformId.Equals(PlatformsMapping.Laifeng.Name))
            {
                return 28;
            }
            else if (platformId.Equals(PlatformsMapping.Dawang.Name))
            {
                return 17;
            }
            else if (platformId.Equals(PlatformsMapping.Feiyun.Name))
            {
                return 61;
            }
            else if (platformId.Equals(PlatformsMapping.YY.Name))
            {
                return 57;
            }
            else if (platformId.Equals(PlatformsMapping.Shihou.Name))
            {
                return 58;
            }
            else if (platformId.Equals(PlatformsMapping.Yizhibo.Name))
            {
                return 29;
            }
            else if (platformId.Equals(PlatformsMapping.Meipai.Name))
            {
                return 66;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the digits 1 to 9 one at a time with Chinese numerals; "0" is left as is, so
        /// "105" becomes "一0五".
        /// </summary>
        internal static string NumberToChinese(string number)
        {
            return number.Replace("1", "一")
                        .Replace("2", "二")
                        .Replace("3", "三")
                        .Replace("4", "四")
                        .Replace("5", "五")
                        .Replace("6", "六")
                        .Replace("7", "七")
                        .Replace("8", "八")
                        .Replace("9", "九");
        }

        /// <summary>
        ///     重新启动本应用
        /// </summary>
        internal static void AppRestart()
        {
            // Calls AppRestart2 for both executable names, one after the other.
            CalabashTools.SysCtrl.AppRestart2(@"DanmuPro.exe");
            CalabashTools.SysCtrl.AppRestart2(@"OBSDanmu.exe");
        }

        /// <summary>
        /// Runs action on a new background thread, which does not keep the process alive at exit; a
        /// null action is ignored, and exceptions from action are not caught here.
        /// </summary>
        internal static void StartThread(Action action)
        {
            if (action == null)
            {
                return;
            }
            new Thread(new ThreadStart(() =>
            {
                action();
            }))
            {
                IsBackground = true
            }.Start();
        }

        /// <summary>
        /// Returns a new ShowItem with the same eleven listed field values; any other ShowItem
        /// member keeps its default, and a null item gives null.
        /// </summary>
        internal static ShowItem GetNewItem(ShowItem item)
        {
            if (item == null)
            {
                return null;
            }
            return new ShowItem
            {
                index = item.index,
                type = item.type,
                danmu = item.danmu,
                message = item.message,
                signInMessage = item.signInMessage,
                showTimeStampDesktopMode = item.showTimeStampDesktopMode,
                showTimeStampOBSMode = item.showTimeStampOBSMode,
                showTimeStampFullScreenMode = item.showTimeStampFullScreenMode,
                isDesktopModeRead = item.isDesktopModeRead,
                isOBSModeRead = item.isOBSModeRead,
                isFullScreenModeRead = item.isFullScreenModeRead
            };
        }
    }
}
