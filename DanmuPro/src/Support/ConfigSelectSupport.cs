/*
 * Runs the room-selection step that comes before the main window. It shows a platform chooser,
 * validates the chosen platform and room, asks the client service for the room's platform
 * properties, and on success adjusts the per-scene settings and opens MainWindow. Control passes
 * through Show, OnChoosed, Connect, ConnectIntoMainWindow, SelectRoomCallback, CheckCookies and
 * IntoMainWindow, with side branches for a cookie login browser and for a cleanup-and-restart
 * after repeated retries. Fields carry state between these steps: _room is the current target,
 * _settings the per-scene settings, _paltformConf the downloaded platform formats, plus the models
 * handed on to MainWindow. Switching rooms from the main window calls Show again with changeFlag
 * set, so this one instance handles every later connection.
 */
using Calabash;
using Calabash.Cef;
using Calabash.Dialog;
using Calabash.Dialog.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Log;
using DanmuPro.Model;
using static DanmuPro.Model.DesktopSettingModel;
using static DanmuPro.Model.FullScreenSettingModel;
using static DanmuPro.Model.ObsSettingModel;
using static DanmuPro.Model.RoomSettingModel;
using static DanmuPro.Model.RoomSettingModel.PlatformCookiesSetting;
using DanmuPro.Model.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace DanmuPro.Support
{
    class ConfigSelectSupport
    {
        /// <summary>
        /// Passed as the class-name argument to every Logger call in this class.
        /// </summary>
        private const string typeFullName = "DanmuPro.Support.ConfigSelectSupport";

        /// <summary>
        /// The current chooser dialog. Show replaces it on each call, and later steps close or
        /// refresh whichever dialog was created last.
        /// </summary>
        private DialogChoosePlatform dialog;

        /// <summary>
        /// Shared instance from ClientProxy.Instance(). The steps below read its service state,
        /// exchange rate, platform property list and web URL from it.
        /// </summary>
        private ClientProxy _clientProxy;
        /// <summary>
        /// These three proxies are set from outside and copied onto each MainWindow in
        /// IntoMainWindow. LoginProxy is also read to tell anonymous users apart in the tycoon and
        /// sign-in steps.
        /// </summary>
        internal DanmuPro.Market.MarketProxy MarketProxy { get; set; }
        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }
        internal DanmuPro.OtherModule.OtherProxy OtherProxy { get; set; }
        /// <summary>
        /// Its selected element supplies the room, and its selected GUID names the per-scene ini
        /// file. OnChoosed replaces it with the dialog's model.
        /// </summary>
        private SceneSettingModel _scenesModel = null;

        /// <summary>
        /// The constructor first points this at the shared settings.ini, and InitSettings then
        /// repoints it.
        /// </summary>
        private Settings _settings = null;

        private TycoonProxy _tycoonProxy = null;

        /// <summary>
        /// This and the next four fields are only stored by the internal setters near the end and
        /// passed into MainWindow by IntoMainWindow.
        /// </summary>
        private string _pushNotifyJson;

        private MoveAdvModel _advModel;

        private string _roomAdvJsonList = "";  //房间广告配置

        private GuideModel _guideModel; //新手指引配置

        private GuideModel _newFunctionModel; //新功能

        /// <summary>
        /// Platform default formats filled by InitPlatformConf. It stays null until that background
        /// request succeeds, and the format-copying methods return early while it is null.
        /// </summary>
        private DefaultConfigModel.PlatformConf _paltformConf;

        /// <summary>
        /// Started in StartCheck and handed to MainWindow through ReCheck, so one instance spans
        /// all room switches.
        /// </summary>
        private Check2 _check = new Check2();

        /// <summary>
        /// False for the first MainWindow. IntoMainWindow sets it to true after showing a window,
        /// so every later window receives true.
        /// </summary>
        private bool _isChange = false;

        /// <summary>
        /// Filled in the constructor from the scene model's TypeInRecord when that record exists;
        /// otherwise it stays an empty dictionary.
        /// </summary>
        IDictionary<string, List<string>> _tempDic = new Dictionary<string, List<string>>();

        /// <summary>
        /// Set to true by MainWindow's OnSwitchRoom handler. Once it is true, every later
        /// StartCheck also calls ChangeRoomCheck.
        /// </summary>
        private bool changeFlag;
        /// <summary>
        /// The platform and room being connected. Connect overwrites it from the selected scene
        /// element.
        /// </summary>
        private UniqueRoom _room = new UniqueRoom();
        /// <summary>
        /// Both proxies are fetched before InitSettings runs. When a model is given, InitSettings
        /// then repoints _settings from settings.ini to the ini named after the selected scene
        /// GUID.
        /// </summary>
        internal ConfigSelectSupport(SceneSettingModel model)
        {
            _scenesModel = model;
            if (model.TypeInRecord != null)
            {
                _tempDic = model.TypeInRecord.PlatformAndRoomNumberDic;
            }
            InitClientProxy();
            InitTycoonProxy();
            _settings = Settings.Instance("settings.ini");
            InitSettings();
        }

        /// <summary>
        /// Creates a fresh chooser dialog on each call, wires its callbacks to this instance and
        /// shows it. It runs at startup and again from MainWindow's room switch.
        /// </summary>
        internal void Show()
        {
            // The dialog starts with no scene model and reads its scenes from
            // DanmuConfig.SCENEINI_PATH.
            dialog = DialogFactory.CreateDialog(typeof(DialogChoosePlatform)) as DialogChoosePlatform;
            dialog.RoomLabelStyle = "RadiusButtonStyle_blue";
            dialog.SceneModel = SceneModel.Non;
            dialog.ScenePath = DanmuConfig.SCENEINI_PATH;

            // Closing the chooser ends the whole process rather than returning to any earlier
            // window.
            dialog.OnClose = new Action(() =>
            {
                ExitSystem();
            });

            // The chosen room is first written into the selected element of the model held until
            // now, and only then is the field swapped to s. So the model passed to the constructor
            // also ends up carrying the chosen room.
            dialog.OnChoosed = new Action<SceneSettingModel, PlatformHistory>((s, p) =>
            {
                _scenesModel.SelectedSceneElement().UniqueRoom = s.SelectedSceneElement().UniqueRoom;
                _scenesModel = s;
                Connect(s);
            });

            // The dialog reports its retry count, and only the value 5 acts. It opens the error
            // dialog, whose OK button runs DialogException_OnOKButtonClick, and closes the
            // chooser.
            dialog.OnRetry = new Action<int>((s) =>
            {
                if (s == 5)
                {
                    // BeginInvoke queues the window creation on the application dispatcher, so the
                    // retry callback returns without waiting for it.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        //弹出异常窗口
                        DialogSafeModeError window3 = DialogFactory.CreateDialog(typeof(DialogSafeModeError)) as DialogSafeModeError;
                        window3.OnOKButtonClick += DialogException_OnOKButtonClick;

                        window3.Show();
                        dialog.Close();
                    }));
                }
            });
            dialog.Show();
        }

        /// <summary>
        /// Closes the dialog and then ends this process. A failure in either call is written to the
        /// log instead of being thrown back to the dialog.
        /// </summary>
        private void ExitSystem()
        {
            try
            {
                dialog.Close();
                SysCtrl.KillSelf();
            }
            catch (Exception err)
            {
                CalabashTools.Log.Write(err.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Resets local data and restarts the application. It stops the listed helper processes by
        /// name, empties three data directories, deletes four files beside the executable, then
        /// restarts. All steps share one try, so the first exception skips the remaining ones and
        /// is logged, and the restart still happens.
        /// </summary>
        private void DialogException_OnOKButtonClick()
        {
            try
            {

                //刷新前输出日志
                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("Starting SafeMode ..."), typeFullName, MethodInfo.GetCurrentMethod().Name);

                //杀死进程
                CalabashTools.SysCtrl.TaskkillByProgressName("CefSharp.BrowserSubprocess");
                CalabashTools.SysCtrl.TaskkillByProgressName("Hot");
                CalabashTools.SysCtrl.TaskkillByProgressName("Calabash.Daemon");
                CalabashTools.SysCtrl.TaskkillByProgressName("Calabash.GameCapture");
                CalabashTools.SysCtrl.TaskkillByProgressName("AccountFramework");
                CalabashTools.SysCtrl.TaskkillByProgressName("ViewMiddleware");
                CalabashTools.SysCtrl.TaskkillByProgressName("CalabashServiceUpdate");
                //清空路径
                string 个人文档= Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro");
                // Two of the three directory paths pass their segment names through Encrypt.TEXT;
                // the personal-folder path uses plain strings.
                string AppData = Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", Encrypt.TEXT("DanmuPro"));
                string Service = Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", Encrypt.TEXT("Service"), Encrypt.TEXT("Bin"));
                CalabashTools.FileIO.DelectDirChild(个人文档);
                CalabashTools.FileIO.DelectDirChild(AppData);
                CalabashTools.FileIO.DelectDirChild(Service);

                //删除文件
                CalabashTools.FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("history.json")));
                // These file names also pass through Encrypt.TEXT before being combined with the
                // current directory.
                CalabashTools.FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("scenes.json")));
                CalabashTools.FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("settings.json")));
                CalabashTools.FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("splash_cache.json")));

                //重启前输出日志
                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("SafeMode END."), typeFullName, MethodInfo.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                // The error is both printed to the console and logged, and execution then falls
                // through to the restart.
                Console.WriteLine("安全模式出现异常：" + ex.Message);
                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("SafeMode Exception : {0}.", ex.Message), typeFullName, MethodInfo.GetCurrentMethod().Name);
            }
            // The half-second pause sits between the last log write and Application.Restart, which
            // launches a new instance; KillSelf then ends this one.
            Thread.Sleep(500);
            System.Windows.Forms.Application.Restart();
            SysCtrl.KillSelf();
        }

        /// <summary>
        /// The room is validated first and the service state second. The platform request starts
        /// only when both pass, so neither a bad room nor a stopped service reaches the settings
        /// steps.
        /// </summary>
        private void Connect(SceneSettingModel model)
        {
            // _room is taken from the model before CheckUniqueRoom, which reads the same element
            // through _scenesModel. OnChoosed has already set _scenesModel to this model, so both
            // refer to one room.
            _room = model.SelectedSceneElement().UniqueRoom;
            if (!CheckUniqueRoom())
            {
                DialogBLL.Warning("未选择平台，或房间号不正确。请检查后重试。", "非法输入", true);
                return;
            }
            if (_clientProxy.IsServiceStart == false)
            {
                //服务没启动则不保存或者加载设置，直接弹出错误框
                DialogBLL.Error(28002001, "未启动服务，请重启助手后重试。");
                return;
            }

            //先就只有服务启动方式
            ConnectIntoMainWindow(_room.PlatformId, _room.RoomName);
        }

        /// <summary>
        /// Returns true only when the selected element exists, its UniqueRoom exists, both
        /// PlatformId and RoomName are non-empty, and the room name is not an http, https, ftp or
        /// ftps address. For example, "123456" passes, and a room name typed as an https address
        /// matches the pattern and is rejected.
        /// </summary>
        private bool CheckUniqueRoom()
        {
            SceneElement element = _scenesModel.SelectedSceneElement();
            if (element == null)
            {
                return false;
            }
            if (element.UniqueRoom == null)
            {
                return false;
            }
            // Empty strings are rejected as well as nulls.
            if (string.IsNullOrEmpty(element.UniqueRoom.PlatformId) || string.IsNullOrEmpty(element.UniqueRoom.RoomName))
            {
                return false;
            }
            //房间号不能是网址
            return !Regex.IsMatch(element.UniqueRoom.RoomName, @"^((ht|f)tps?):\/\/[\w\-]+(\.[\w\-]+)+([\w\-\.,@?^=%&:\/~\+#]*[\w\-\@?^=%&\/~\+#])?$");
        }

        /// <summary>
        /// Starts three background tasks (exchange rate, tycoon data, platform formats), then sends
        /// the room request on a BackgroundWorker. None of the tasks is awaited. Their results land
        /// in _clientProxy.ExRate, the tycoon proxy and _paltformConf whenever each completes, and
        /// SelectRoomCallback receives the outcome of the request.
        /// </summary>
        private void ConnectIntoMainWindow(string platformId, string roomName)
        {
            new TaskFactory().StartNew(InitExRate);
            new TaskFactory().StartNew(InitTycoonData);
            new TaskFactory().StartNew(InitPlatformConf);
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += (s1, e1) =>
            {
                // The service reports success or failure through SelectRoomCallback, which carries
                // the flow on from here.
                _clientProxy.ReqPlatformProperty(platformId, roomName, SelectRoomCallback);
            };
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Queries the exchange-rate URL with the platform id appended as the pid query parameter.
        /// An empty or null reply leaves the existing ExRate unchanged.
        /// </summary>
        private void InitExRate()
        {
            string exRate = Network.HttpGetConnectToServer(string.Format("{0}?pid={1}", DanmuConfig.EXRATE_QUERY_URL, _room.PlatformId), 15000);
            if (string.IsNullOrEmpty(exRate)) { return; }
            _clientProxy.ExRate = SerializeJson<ExRateModel>.Instance(exRate);
        }

        /// <summary>
        /// Fills the shared tycoon proxy for the current platform. Logged-in users get both id
        /// lists, recommendations for up to ten ids, and hour-by-hour active-time lists. Anonymous
        /// users or a missing LoginProxy get an empty recommendation model, and the method returns
        /// before the active-time part.
        /// </summary>
        private void InitTycoonData()
        {
            // The numeric id from this mapping is used in every TycoonBLL call and in the cache
            // file names below.
            int bigDataId = AppBLL.GetBigDataIdByPlatformID(_room.PlatformId);
            if (LoginProxy != null && LoginProxy.LoginInfoCache != null && !LoginProxy.LoginInfoCache.anonymous)
            {
                // The second argument, 1 or 0, selects the list. The same 1/0 pair appears in the
                // cache file suffixes and in the active-time requests.
                _tycoonProxy.tycoonAllIdList = TycoonBLL.GetTycoonIdList(bigDataId, 1, LoginProxy);
                _tycoonProxy.tycoonExceptIdList = TycoonBLL.GetTycoonIdList(bigDataId, 0, LoginProxy);
            }
            else
            {
                //游客返回一个0值
                _tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                _tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                _tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                _tycoonProxy.tycoonRecommends.Data.IsLogin = false;
                return;
            }
            if (_tycoonProxy.tycoonExceptIdList != null)
            {
                int count = _tycoonProxy.tycoonExceptIdList.Count;
                // Recommendations use at most the first ten ids: 25 ids give 10, 4 ids give 4, and
                // 0 ids lead to the empty model below instead of a request.
                int rcmdCount = count > 10 ? 10 : count;
                List<string> list = new List<string>();
                for (int i = 0; i < rcmdCount; i++)
                {
                    list.Add(_tycoonProxy.tycoonExceptIdList[i]);
                }
                if (list.Count == 0)
                {
                    _tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                    _tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                    _tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                    _tycoonProxy.tycoonRecommends.Data.IsLogin = true;
                }
                else
                {
                    _tycoonProxy.tycoonRecommends = TycoonBLL.GetTycoonMoreData(bigDataId, list, LoginProxy);
                    _tycoonProxy.tycoonRecommends.Data.IsLogin = true;
                }
            }
            else
            {
                // A null except-list still produces an empty logged-in model, so each logged-in
                // branch assigns tycoonRecommends.
                _tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                _tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                _tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                _tycoonProxy.tycoonRecommends.Data.IsLogin = true;
            }

            #region 新的活跃时间接口

            TycoonServerActiveTimeRespModel itemAllTimeModel = null;
            TycoonServerActiveTimeRespModel itemExceptTimeModel = null;

            // Cache files are named by numeric id and list flag. For example, id 7 gives
            // cache7_1.json and cache7_0.json under ApplicationData\Calabash\DanmuPro\Tycoon.
            string timePathAll = string.Format("cache{0}_1.json", bigDataId);
            string timePathExcept = string.Format("cache{0}_0.json", bigDataId);

            string fileAllFullPath = Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "Tycoon", timePathAll);
            string fileExceptFullPath = Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "Tycoon", timePathExcept);

            // A cached response supplies both a fallback model and its second_stamp. Without a
            // cache file, the stamp sent is 0.
            if (FileIO.ExistFile(fileAllFullPath))
            {
                itemAllTimeModel = SerializeJson<TycoonServerActiveTimeRespModel>.Instance(FileIO.ReadFromFile(fileAllFullPath));
            }
            if (FileIO.ExistFile(fileExceptFullPath))
            {
                itemExceptTimeModel = SerializeJson<TycoonServerActiveTimeRespModel>.Instance(FileIO.ReadFromFile(fileExceptFullPath));
            }
            long allSt = itemAllTimeModel == null ? 0 : itemAllTimeModel.second_stamp;
            // GetTimeRespModel replaces the model only when a usable response arrives. After a
            // failed request, or for an anonymous user, the cached model is kept and parsed.
            GetTimeRespModel(bigDataId, 1, allSt, ref itemAllTimeModel);
            long exceptSt = itemExceptTimeModel == null ? 0 : itemExceptTimeModel.second_stamp;
            GetTimeRespModel(bigDataId, 0, exceptSt, ref itemExceptTimeModel);

            // New list models are created before parsing, so lists from an earlier connection are
            // replaced rather than added to.
            _tycoonProxy.tycoonAllActiveTimes = new TycoonActiveTimesModel();
            _tycoonProxy.tycoonExceptActiveTimes = new TycoonActiveTimesModel();

            ParseTimeRespModel(itemAllTimeModel, ref _tycoonProxy.tycoonAllActiveTimes);
            ParseTimeRespModel(itemExceptTimeModel, ref _tycoonProxy.tycoonExceptActiveTimes);

            // Whichever model ends up in hand, cached or new, is written back to the same file,
            // giving the next run its second_stamp.
            if (itemAllTimeModel != null)
            {
                FileIO.Write2File(fileAllFullPath, SerializeJson<TycoonActiveTimeRespModel>.ConvertJson(itemAllTimeModel));
            }
            if (itemExceptTimeModel != null)
            {
                FileIO.Write2File(fileExceptFullPath, SerializeJson<TycoonActiveTimeRespModel>.ConvertJson(itemExceptTimeModel));
            }
            #endregion

        }

        /// <summary>
        /// Fetches default display formats from the config URL followed by "/" and the platform id.
        /// An empty reply leaves _paltformConf unchanged.
        /// </summary>
        private void InitPlatformConf()
        {
            //pid为平台号 
            string paltforConf = Network.HttpGetConnectToServer(string.Format("{0}/{1}", new DanmuConfig().DEFAULT_CONFIG_URL, _room.PlatformId), 15000);
            if (string.IsNullOrEmpty(paltforConf)) { return; }
            _paltformConf = SerializeJson<DefaultConfigModel.PlatformConf>.Instance(paltforConf);
        }

        //连接房间回调函数
        private void SelectRoomCallback(bool selectRoomResult)
        {
            // Handles the service's answer to the room request. On success the steps run in a
            // fixed order: reload the per-scene ini, adjust settings for a platform change, push
            // sign-in data, then store the new id and room name, then start the check.
            // SendSignInAnchor compares the stored id and name with _room, so it must run before
            // SaveIDandRoomName overwrites them.
            DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("连接房间回调函数执行开始"), typeFullName, MethodInfo.GetCurrentMethod().Name);
            if (selectRoomResult)
            {
                DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("连接房间回调函数（连接成功)"), typeFullName, MethodInfo.GetCurrentMethod().Name);
                //加载平台下的设置
                ReloadSettings();
                DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("加载本地设置成功"), typeFullName, MethodInfo.GetCurrentMethod().Name);
                //平台ID号变更保存设置
                SaveRoomInfoSetting();
                //平台号或房间号变更-签到结果-发送主播ID和房间号给签到组件(内含发送登陆状态)
                SendSignInAnchor();
                //保存初始ID和房间号在本地(如果是第一次则会有)
                SaveIDandRoomName();
                //数据检测开始
                StartCheck();
                // CheckCookies runs through WindowExtention.Refresh on the dialog and decides
                // between the login browser and the main window.
                DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("检测完毕，准备进入主窗口"), typeFullName, MethodInfo.GetCurrentMethod().Name);
                WindowExtention.Refresh(dialog, () =>
                {
                    CheckCookies();
                });
                return;
            }
            DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("连接房间回调函数（连接失败）"), typeFullName, MethodInfo.GetCurrentMethod().Name);
            // On failure the dialog's OK button is restored with the retry label and a warning is
            // queued on the dispatcher, so the chooser remains for another attempt.
            dialog.RestoreOKButtonStartingStatus(Encrypt.TEXT("重试"));
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                DialogBLL.Warning("平台或房间号错误，请检查后重试。", "平台或房间号错误", true);
            }));
        }

        /// <summary>
        /// Tries to replace model with a newer active-time response for pid and list flag all,
        /// sending st as the cached stamp. Anonymous users and null responses leave model as it
        /// was. A server-type reply is used only when its data map has entries. A CDN-type reply
        /// with a url has its file fetched with the url and md5, and the text is deserialized into
        /// model.
        /// </summary>
        private void GetTimeRespModel(int pid, int all, long st, ref TycoonServerActiveTimeRespModel model)
        {
            if (LoginProxy == null || LoginProxy.LoginUserInfo == null || LoginProxy.LoginUserInfo.Anonymous == true)
            {
                return;
            }
            TycoonActiveTimeRespModel responseModel = TycoonBLL.GetTycoonActiveTimes(pid, all, st, LoginProxy);

            if (responseModel == null)
            {
                //请求不成功
                return;
            }

            // Any response that is not the server type is cast to the CDN type.
            if (responseModel is TycoonServerActiveTimeRespModel)
            {
                TycoonServerActiveTimeRespModel responseTimeModel = (TycoonServerActiveTimeRespModel)responseModel;

                if (responseTimeModel.data != null && responseTimeModel.data.Count != 0)
                {
                    model = responseTimeModel;
                }
            }
            else
            {
                TycoonCDNActiveTimeRespModel responseTimeCDNModel = (TycoonCDNActiveTimeRespModel)responseModel;

                if (responseTimeCDNModel.data != null && !string.IsNullOrEmpty(responseTimeCDNModel.data.url))
                {
                    string fileFullPath = responseTimeCDNModel.data.url;
                    string md5 = responseTimeCDNModel.data.md5;
                    string downloadData = string.Empty;
                    TycoonBLL.DownloadTycoonFile(fileFullPath, md5, (content) =>
                     {
                         downloadData = content;
                     });

                    TycoonServerActiveTimeRespModel timeModel = SerializeJson<TycoonServerActiveTimeRespModel>.Instance(downloadData);
                    model = timeModel;
                }

            }


            return;
        }

        /// <summary>
        /// Adds each tycoon id to hour lists of activeTimesModel from a 24-bit mask in its value.
        /// Each hour tests one bit, each of bits 0–23 belongs to one hour, and higher bits are
        /// ignored. For a value of 3, bits 0 and 1 are set, so the id goes into Hour_22 and Hour_1.
        /// A null model or data map ends the call with nothing added.
        /// </summary>
        private void ParseTimeRespModel(TycoonServerActiveTimeRespModel serverTimeModel, ref TycoonActiveTimesModel activeTimesModel)
        {
            if (serverTimeModel == null || serverTimeModel.data == null || activeTimesModel == null)
            {
                return;
            }
            foreach (KeyValuePair<string, int> userTime in serverTimeModel.data)
            {
                string tycoonId = userTime.Key;
                int tycoonTime = userTime.Value;
                // Hours 1–3 test bits 1, 5 and 7.
                int hour1 = tycoonTime & 0b00000000_00000000_00000000_00000010;
                int hour2 = tycoonTime & 0b00000000_00000000_00000000_00100000;
                int hour3 = tycoonTime & 0b00000000_00000000_00000000_10000000;
                // Hours 4–7 test bits 17, 19, 21 and 23; hours 8–11 come back down through bits
                // 22, 20, 18 and 16.
                int hour4 = tycoonTime & 0b00000000_00000010_00000000_00000000;
                int hour5 = tycoonTime & 0b00000000_00001000_00000000_00000000;
                int hour6 = tycoonTime & 0b00000000_00100000_00000000_00000000;
                int hour7 = tycoonTime & 0b00000000_10000000_00000000_00000000;
                int hour8 = tycoonTime & 0b00000000_01000000_00000000_00000000;
                int hour9 = tycoonTime & 0b00000000_00010000_00000000_00000000;
                int hour10 = tycoonTime & 0b00000000_00000100_00000000_00000000;
                int hour11 = tycoonTime & 0b00000000_00000001_00000000_00000000;
                // Hours 12–19 test bits 15, 13, 14, 12, 10, 9, 8 and 11 in that order.
                int hour12 = tycoonTime & 0b00000000_00000000_10000000_00000000;
                int hour13 = tycoonTime & 0b00000000_00000000_00100000_00000000;

                int hour14 = tycoonTime & 0b00000000_00000000_01000000_00000000;

                int hour15 = tycoonTime & 0b00000000_00000000_00010000_00000000;
                int hour16 = tycoonTime & 0b00000000_00000000_00000100_00000000;
                int hour17 = tycoonTime & 0b00000000_00000000_00000010_00000000;
                int hour18 = tycoonTime & 0b00000000_00000000_00000001_00000000;

                int hour19 = tycoonTime & 0b00000000_00000000_00001000_00000000;
                // Hours 20–24 test bits 6, 4, 0, 2 and 3.
                int hour20 = tycoonTime & 0b00000000_00000000_00000000_01000000;
                int hour21 = tycoonTime & 0b00000000_00000000_00000000_00010000;
                int hour22 = tycoonTime & 0b00000000_00000000_00000000_00000001;
                int hour23 = tycoonTime & 0b00000000_00000000_00000000_00000100;
                int hour24 = tycoonTime & 0b00000000_00000000_00000000_00001000;

                // Each set bit adds the id to that hour's list, so an id with several bits set
                // lands in several lists.
                if (hour1 != 0)
                {
                    activeTimesModel.Hour_1.Add(tycoonId);
                }
                if (hour2 != 0)
                {
                    activeTimesModel.Hour_2.Add(tycoonId);

                }
                if (hour3 != 0)
                {
                    activeTimesModel.Hour_3.Add(tycoonId);

                }
                if (hour4 != 0)
                {
                    activeTimesModel.Hour_4.Add(tycoonId);

                }
                if (hour5 != 0)
                {
                    activeTimesModel.Hour_5.Add(tycoonId);

                }
                if (hour6 != 0)
                {
                    activeTimesModel.Hour_6.Add(tycoonId);

                }
                if (hour7 != 0)
                {
                    activeTimesModel.Hour_7.Add(tycoonId);

                }
                if (hour8 != 0)
                {
                    activeTimesModel.Hour_8.Add(tycoonId);

                }
                if (hour9 != 0)
                {
                    activeTimesModel.Hour_9.Add(tycoonId);

                }
                if (hour10 != 0)
                {
                    activeTimesModel.Hour_10.Add(tycoonId);

                }
                if (hour11 != 0)
                {
                    activeTimesModel.Hour_11.Add(tycoonId);

                }
                if (hour12 != 0)
                {
                    activeTimesModel.Hour_12.Add(tycoonId);

                }
                if (hour13 != 0)
                {
                    activeTimesModel.Hour_13.Add(tycoonId);

                }
                if (hour14 != 0)
                {
                    activeTimesModel.Hour_14.Add(tycoonId);

                }
                if (hour15 != 0)
                {
                    activeTimesModel.Hour_15.Add(tycoonId);

                }
                if (hour16 != 0)
                {
                    activeTimesModel.Hour_16.Add(tycoonId);

                }
                if (hour17 != 0)
                {
                    activeTimesModel.Hour_17.Add(tycoonId);

                }
                if (hour18 != 0)
                {
                    activeTimesModel.Hour_18.Add(tycoonId);

                }
                if (hour19 != 0)
                {
                    activeTimesModel.Hour_19.Add(tycoonId);

                }
                if (hour20 != 0)
                {
                    activeTimesModel.Hour_20.Add(tycoonId);

                }
                if (hour21 != 0)
                {
                    activeTimesModel.Hour_21.Add(tycoonId);

                }
                if (hour22 != 0)
                {
                    activeTimesModel.Hour_22.Add(tycoonId);

                }
                if (hour23 != 0)
                {
                    activeTimesModel.Hour_23.Add(tycoonId);

                }
                if (hour24 != 0)
                {
                    activeTimesModel.Hour_24.Add(tycoonId);

                }
            }
        }

        private void InitClientProxy()
        {
            _clientProxy = ClientProxy.Instance();
        }

        private void InitTycoonProxy()
        {
            _tycoonProxy = TycoonProxy.Instance();
        }

        /// <summary>
        /// Without a scene model the shared settings.ini is kept. With one, the file is the
        /// selected scene GUID plus ".ini" under PersonalFolder\Calabash\DanmuPro; a GUID abc gives
        /// abc.ini.
        /// </summary>
        private void InitSettings()
        {
            _settings = _scenesModel == null ? Settings.Instance("settings.ini") : Settings.Instance(Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", _scenesModel.SelectedGuid() + ".ini"));
        }

        /// <summary>
        /// Builds the path from the scene selected now, which can differ from the constructor's
        /// after OnChoosed swaps _scenesModel.
        /// </summary>
        private void ReloadSettings()
        {
            _settings = Settings.ReloadSettings(Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", _scenesModel.SelectedGuid() + ".ini"));
        }

        /// <summary>
        /// Adjusts stored display settings to the connected platform. With no stored platform id,
        /// it stores the new id and copies platform formats into all three lists. When the stored
        /// id differs, it resets info flags and level limits on the tycoon block and on every
        /// desktop, full-screen and OBS item, saves each list, then copies formats. A path that
        /// reaches the end also trims an eight-entry desktop list.
        /// </summary>
        [Obsolete]
        private void SaveRoomInfoSetting()
        {
            if (_settings == null) { return; }
            string id = _settings.FindPlatformId();
            if (string.IsNullOrEmpty(id))
            {
                _settings.SavePlatformId(_room.PlatformId);
                SaveDesktopFormatSetting();
                SaveOBSFormatSetting();
                SaveFullFormatSetting();
            }
            else if (!id.Equals(_room.PlatformId))
            {
                if (_settings.tycoonSetting != null && _settings.tycoonSetting.tycoonSetting != null)
                {


                    // Audience, follow and gift counters are switched on, and the role flags and
                    // level limits switched off. The same values are applied to each list item
                    // below.
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsNumberAudi = true;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsNumberFollow = true;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsNumberGift = true;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsGuard = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsLord = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsFans = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.InfoSetting.IsOthers = false;

                    _settings.tycoonSetting.tycoonSetting.FunctSetting.DanmuSetting.IsMinLevel = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.IsMinLevel = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.IsLevelLimit = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.FollowSetting.IsLevelLimit = false;
                    _settings.tycoonSetting.tycoonSetting.FunctSetting.SignInSetting.IsLevelLimit = false;

                    _settings.SaveTycoonContent(_settings.tycoonSetting.tycoonSetting.ToJson());
                }
                // A missing desktop block returns here, which also skips the full-screen, OBS and
                // format steps and the final trim.
                if (_settings.desktopSetting == null || _settings.desktopSetting.desktopListSetting == null)
                {
                    return;
                }
                for (int i = 0; i < _settings.desktopSetting.desktopListSetting.list.Count; i++)
                {
                    ItemDesktopListSetting.ShowItem desktopShowItem = _settings.desktopSetting.desktopListSetting.list[i];
                    desktopShowItem.FunctSetting.InfoSetting.IsNumberAudi = true;
                    desktopShowItem.FunctSetting.InfoSetting.IsNumberFollow = true;
                    desktopShowItem.FunctSetting.InfoSetting.IsNumberGift = true;
                    desktopShowItem.FunctSetting.InfoSetting.IsGuard = false;
                    desktopShowItem.FunctSetting.InfoSetting.IsLord = false;
                    desktopShowItem.FunctSetting.InfoSetting.IsFans = false;
                    desktopShowItem.FunctSetting.InfoSetting.IsOthers = false;

                    desktopShowItem.FunctSetting.DanmuSetting.IsMinLevel = false;
                    desktopShowItem.FunctSetting.GiftSetting.IsMinLevel = false;
                    desktopShowItem.FunctSetting.JoinSetting.IsLevelLimit = false;
                    desktopShowItem.FunctSetting.FollowSetting.IsLevelLimit = false;
                    desktopShowItem.FunctSetting.SignInSetting.IsLevelLimit = false;

                }
                _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());

                // A missing full-screen block returns here, so the OBS reset, the format copies
                // and the trim do not run.
                if (_settings.fullScreenSetting == null || _settings.fullScreenSetting.fullScreenListSetting == null)
                {
                    return;
                }
                for (int i = 0; i < _settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
                {
                    ItemFullScreenListSetting.ShowItem fullShowItem = _settings.fullScreenSetting.fullScreenListSetting.list[i];
                    fullShowItem.FunctSetting.InfoSetting.IsNumberAudi = true;
                    fullShowItem.FunctSetting.InfoSetting.IsNumberFollow = true;
                    fullShowItem.FunctSetting.InfoSetting.IsNumberGift = true;
                    fullShowItem.FunctSetting.InfoSetting.IsGuard = false;
                    fullShowItem.FunctSetting.InfoSetting.IsLord = false;
                    fullShowItem.FunctSetting.InfoSetting.IsFans = false;
                    fullShowItem.FunctSetting.InfoSetting.IsOthers = false;

                    fullShowItem.FunctSetting.DanmuSetting.IsMinLevel = false;
                    fullShowItem.FunctSetting.GiftSetting.IsMinLevel = false;
                    fullShowItem.FunctSetting.JoinSetting.IsLevelLimit = false;
                    fullShowItem.FunctSetting.FollowSetting.IsLevelLimit = false;
                    fullShowItem.FunctSetting.SignInSetting.IsLevelLimit = false;

                }
                _settings.SaveFullList(_settings.fullScreenSetting.fullScreenListSetting.ToJson());

                if (_settings.obsSetting == null || _settings.obsSetting.obsListSetting == null)
                {
                    return;
                }
                // For OBS items the three counters follow the platform property count: 0 turns all
                // off, 2 turns on audience and follow only, and 3 or more turns on all three.
                int _platformPropertyListCount = _clientProxy.PlatformPropertyList == null ? 0 : _clientProxy.PlatformPropertyList.Count;
                for (int i = 0; i < _settings.obsSetting.obsListSetting.list.Count; i++)
                {
                    ItemObsListSetting.ShowItem obsDanmuShowItem = _settings.obsSetting.obsListSetting.list[i];
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsNumberAudi = _platformPropertyListCount >= 1 ? true : false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsNumberFollow = _platformPropertyListCount >= 2 ? true : false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsNumberGift = _platformPropertyListCount >= 3 ? true : false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsGuard = false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsLord = false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsFans = false;
                    obsDanmuShowItem.FunctSetting.InfoSetting.IsOthers = false;

                    obsDanmuShowItem.FunctSetting.DanmuSetting.IsMinLevel = false;
                    obsDanmuShowItem.FunctSetting.GiftSetting.IsMinLevel = false;
                    obsDanmuShowItem.FunctSetting.JoinSetting.IsLevelLimit = false;
                    obsDanmuShowItem.FunctSetting.FollowSetting.IsLevelLimit = false;
                    obsDanmuShowItem.FunctSetting.SignInSetting.IsLevelLimit = false;

                }
                _settings.SaveOBSList(_settings.obsSetting.obsListSetting.ToJson());
                // Formats are copied after the flag resets are saved, and each format method saves
                // its own list again.
                SaveDesktopFormatSetting();
                SaveOBSFormatSetting();
                SaveFullFormatSetting();
            }

            // A desktop list of exactly 8 entries loses the entry at index 7 and is saved with 7;
            // a list of any other length is left alone.
            if (_settings.desktopSetting != null
                && _settings.desktopSetting.desktopListSetting != null
                && _settings.desktopSetting.desktopListSetting.list != null
                && _settings.desktopSetting.desktopListSetting.list.Count == 8
                )
            {
                _settings.desktopSetting.desktopListSetting.list.RemoveAt(7);
                _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());
            }
        }

        /// <summary>
        /// Copies the platform's desktop formats into each desktop item and saves the list. It then
        /// writes the same formats, with the $role$ and $level$ placeholders removed, into the
        /// tycoon block. A null item ends the method before SaveDesktopList, so neither the earlier
        /// item changes are saved by this call nor is the tycoon block touched.
        /// </summary>
        private void SaveDesktopFormatSetting()
        {
            //如果对象是空不做处理
            if (_settings == null || _settings.desktopSetting == null || _settings.desktopSetting.desktopListSetting == null || _paltformConf == null || _paltformConf.DesktopConf == null)
            {
                return;
            }
            var shows = _settings.desktopSetting.desktopListSetting;
            for (int i = 0; i < shows.list.Count; i++)
            {
                ItemDesktopListSetting.ShowItem item = shows.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.DesktopConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.DesktopConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.DesktopConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.DesktopConf.DanmuConf.SuperConf.Format;
                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.DesktopConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.DesktopConf.GiftConf.PayConf.Format;
                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.DesktopConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.DesktopConf.JoinConf.SuperConf.Format;
                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.DesktopConf.FollowConf.Format;
                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.DesktopConf.SignInConf.Format;
            }
            _settings.SaveDesktopList(shows.ToJson());

            if (_settings.tycoonSetting != null && _settings.tycoonSetting.tycoonSetting != null)
            {
                // Both placeholders are removed by plain replacement, so a format
                // "A$role$B$level$C" becomes "ABC".
                _settings.tycoonSetting.tycoonSetting.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.DesktopConf.DanmuConf.FansConf.Format.Replace("$role$", "").
                                                                                            Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.FreeFormat = _paltformConf.DesktopConf.GiftConf.FreeConf.Format.Replace("$role$", "").Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.PayFormat = _paltformConf.DesktopConf.GiftConf.PayConf.Format.Replace("$role$", "").Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.JoinFormat = _paltformConf.DesktopConf.JoinConf.FansConf.Format.Replace("$role$", "").Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.SuperFormat = _paltformConf.DesktopConf.JoinConf.SuperConf.Format.Replace("$role$", "").Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.FollowSetting.FollowFormat = _paltformConf.DesktopConf.FollowConf.Format.Replace("$role$", "").Replace("$level$", "");
                _settings.tycoonSetting.tycoonSetting.FunctSetting.SignInSetting.SignInFormat = _paltformConf.DesktopConf.SignInConf.Format.Replace("$role$", "").Replace("$level$", "");
            }
        }

        /// <summary>
        /// Copies the OBS formats from OBSConf into each OBS item and saves the list. It returns
        /// early if desktopSetting, the OBS list or OBSConf is null, and a null item ends it before
        /// the save.
        /// </summary>
        private void SaveOBSFormatSetting()
        {
            //如果对象是空不做处理
            if (_settings == null || _settings.desktopSetting == null || _settings.obsSetting == null || _settings.obsSetting.obsListSetting == null || _paltformConf == null || _paltformConf.OBSConf == null)
            {
                return;
            }
            var shows = _settings.obsSetting.obsListSetting;
            for (int i = 0; i < shows.list.Count; i++)
            {
                ItemObsListSetting.ShowItem item = shows.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.OBSConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.OBSConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.OBSConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.OBSConf.DanmuConf.SuperConf.Format;
                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.OBSConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.OBSConf.GiftConf.PayConf.Format;
                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.OBSConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.OBSConf.JoinConf.SuperConf.Format;
                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.OBSConf.FollowConf.Format;
                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.OBSConf.SignInConf.Format;
            }
            _settings.SaveOBSList(shows.ToJson());
        }

        /// <summary>
        /// Copies FullScreenConf formats into each full-screen item and saves the list. It uses the
        /// same early returns on null settings, null config or a null item.
        /// </summary>
        private void SaveFullFormatSetting()
        {
            //如果对象是空不做处理
            if (_settings == null || _settings.desktopSetting == null || _settings.fullScreenSetting == null || _settings.fullScreenSetting.fullScreenListSetting == null || _paltformConf == null || _paltformConf.FullScreenConf == null)
            {
                return;
            }
            var shows = _settings.fullScreenSetting.fullScreenListSetting;
            for (int i = 0; i < shows.list.Count; i++)
            {
                ItemFullScreenListSetting.ShowItem item = shows.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.FullScreenConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.FullScreenConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.FullScreenConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.FullScreenConf.DanmuConf.SuperConf.Format;
                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.FullScreenConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.FullScreenConf.GiftConf.PayConf.Format;
                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.FullScreenConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.FullScreenConf.JoinConf.SuperConf.Format;
                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.FullScreenConf.FollowConf.Format;
                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.FullScreenConf.SignInConf.Format;
            }
            _settings.SaveFullList(shows.ToJson());
        }

        /// <summary>
        /// Pushes login state and the consecutive sign-in configuration to the sign-in component,
        /// then decides whether the stored sign-in flag stays. A changed platform id or room name
        /// clears the flag and the score results. With the same room, the flag is kept when the
        /// close time falls after cutoff minus one day and before the cutoff, or when the cutoff is
        /// earlier than the close time. For example, a cutoff at 20:00 with a close at 10:00 the
        /// same day keeps it.
        /// </summary>
        [Obsolete]
        private void SendSignInAnchor()
        {
            if (_settings == null || _room == null) { return; }
            string id = _settings.FindPlatformId();
            string name = _settings.FindRoomName();
            //连续签到ini开关
            bool bFlag = _settings.FindSignInContinueBonusFlag();
            //连续签到ini配置字符串
            string guard = _settings.FindSignInContinueBonus();
            ScoreStorage scoreStorage = ScoreStorage.Instance();
            scoreStorage.LoginProxy = LoginProxy;
            //新签到窗口 推送当前登录状态
            SignInIpcBLL.SendUserChanged(LoginProxy);
            //And the sign in continue bonus
            SignInIpcBLL.SendSeriesSignInList(guard, bFlag, _room, ScoreCacheStorage.Instance());
            // An exception while parsing or comparing the times is swallowed and leaves the flag
            // unchanged.
            try
            {
                string cutoffTime = _settings.FindSignInCutoffTime();
                int closeTimeStamp = _settings.FindCloseTime();
                var one = DateTime.Compare(DateTimeBLL.GetDateTimeByString(cutoffTime), DateTimeBLL.GetDateTimeByTimeStamp(closeTimeStamp));
                var two = DateTime.Compare(DateTimeBLL.GetDateTimeByString(cutoffTime).AddDays(-1), DateTimeBLL.GetDateTimeByTimeStamp(closeTimeStamp));
                //平台号或房间号变更 过期时间戳不比较了 直接变signflag为false
                if (!id.Equals(_room.PlatformId) || !name.Equals(_room.RoomName))
                {
                    // The flag is written to the shared settings.ini through Settings.Instance,
                    // not to the per-scene _settings.
                    Settings.Instance("settings.ini").SaveSignInFlag(false);
                    ScoreStorage.Instance().ClearResult();
                }
                else if ((two < 0 && one > 0) || (one < 0 && one < 0))
                {
                }
                else
                {
                    Settings.Instance("settings.ini").SaveSignInFlag(false);
                    ScoreStorage.Instance().ClearResult();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the room's platform id and room name in the per-scene settings only where they
        /// differ from the stored values. It runs after SendSignInAnchor, which needs the old
        /// values.
        /// </summary>
        [Obsolete]
        private void SaveIDandRoomName()
        {
            if (_settings == null || _room == null) { return; }
            string id = _settings.FindPlatformId();
            string name = _settings.FindRoomName();
            if (!id.Equals(_room.PlatformId))
            {
                _settings.SavePlatformId(_room.PlatformId);
            }
            if (!name.Equals(_room.RoomName))
            {
                _settings.SaveRoomName(_room.RoomName);
            }
        }

        /// <summary>
        /// Starts the check object with the platform cell's id and the room name. An unknown
        /// platform id gives no cell, and nothing starts. After a room switch from the main window,
        /// changeFlag makes it also report the new room through ChangeRoom.
        /// </summary>
        private void StartCheck()
        {
            if (_check == null || _room == null) { return; }
            PlatformCell cell = PlatformsMapping.GetPlatformCellByPlatformID(_room.PlatformId);
            if (cell == null) { return; }
            _check.start(cell.Id, Check2.Type.Room, 1036, _room.RoomName, "", "", "");
            if (changeFlag)
            {
                ChangeRoomCheck(cell);
            }
        }

        private void ChangeRoomCheck(PlatformCell cell)
        {
            if (cell == null || _check == null || _room == null) { return; }
            _check.ChangeRoom(cell.Id, _room.RoomName);
        }

        /// <summary>
        /// Only the platform id matched by the literal below needs stored cookies before the main
        /// window opens. No entry, or an empty cookie set, opens the login browser. Otherwise the
        /// stored cookies are sent for validation with SetRoomMannagerName as the callback. Any
        /// other platform goes straight to IntoMainWindow.
        /// </summary>
        private void CheckCookies()
        {
            Dictionary<string, string> cookies = new Dictionary<string, string>();
            if (_room.PlatformId.Equals("Kuaishou"))
            {
                // Find returns the first entry with the same platform id, or null when there is
                // none.
                PlatformCookies cookie = _settings.roomSetting.platformCookiesSetting.list.Find(x => x.PlatformId == _room.PlatformId);
                if (cookie == null || string.IsNullOrEmpty(cookie.PlatformId) || cookie.UserCookies == null || cookie.UserCookies.Count == 0)
                {

                    //cookie文件为空 进入登录
                    OpenCef();
                    return;
                }
                //cookie文件不为空 检测cookie是否有效 无效进入登录
                cookies = cookie.UserCookies;
                _clientProxy.CheckCookies(cookies, SetRoomMannagerName);
                return;
            }
            DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("Cookies检测完毕，开始进入主窗口"), typeFullName, MethodInfo.GetCurrentMethod().Name);
            IntoMainWindow();
        }

        /// <summary>
        /// Opens a modal embedded browser at the platform web URL. An empty URL opens nothing and
        /// the method returns. Each cookie change is sent for validation, so SetRoomMannagerName
        /// can be called several times while the browser is open.
        /// </summary>
        private void OpenCef()
        {
            string platformWebUrl = _clientProxy.PlatformWebURL;
            if (string.IsNullOrEmpty(platformWebUrl)) { return; }
            CefBrowser cef = new CefBrowser().LifeSpanFlag(false)
                                    .Retitle("快手平台请登录房管账号，再链接弹幕")
                                    .Rewidth(1280)
                                    .Reheight(720)
                                    .ShowForceQuitButton(true);
            //if URL is Kuaishou platform include room information
            if (_room.PlatformId.Equals("Kuaishou"))
            {
                // The room page is the web URL followed by "u/" and the trimmed room name; a room
                // name " 123 " gives the URL plus "u/123".
                string roomInfo = platformWebUrl + "u/" + _room.RoomName.Trim();
                cef.URL(roomInfo, false);
            }
            else
            {
                cef.URL(platformWebUrl, false);
            }
            cef.OnCookieChanged += e1 =>
            {
                if (e1 == null) { return; }
                // Each entry's Value.Value is taken, giving a plain name-to-value map for the
                // check.
                Dictionary<string, string> cookies = e1.ToDictionary(p => p.Key, p => p.Value.Value);
                _clientProxy.CheckCookies(cookies, SetRoomMannagerName);
            };
            cef.ShowDialog();
        }

        /// <summary>
        /// Callback of the cookie check. An empty user name or null cookies reopens the login
        /// browser through the dialog. Otherwise the first existing cookie entry for this platform
        /// is removed, a new one is added, the list is serialized into roomSetting.PlatformCookies,
        /// and the main window opens. A null cookie-settings object stops the flow here.
        /// </summary>
        private void SetRoomMannagerName(string userName, Dictionary<string, string> userCookies)
        {
            //平台3性质：登录栏展示的信息；用户cookies；房管判定
            if (string.IsNullOrEmpty(userName) || userCookies == null)
            {
                WindowExtention.Refresh(dialog, () =>
                {
                    OpenCef();
                });
                return;
            }
            if (_settings.roomSetting.platformCookiesSetting == null) { return; }
            PlatformCookies p1 = _settings.roomSetting.platformCookiesSetting.list.Find(delegate (PlatformCookies x) { return x.PlatformId == _room.PlatformId; });
            if (p1 != null)
            {
                _settings.roomSetting.platformCookiesSetting.list.Remove(p1);
            }
            PlatformCookies p2 = new PlatformCookies();
            p2.PlatformId = _room.PlatformId;
            p2.UserCookies = userCookies;
            _settings.roomSetting.platformCookiesSetting.list.Add(p2);
            string list = _settings.roomSetting.platformCookiesSetting.ToJson();
            _settings.roomSetting.PlatformCookies = list;
            WindowExtention.Refresh(dialog, () =>
            {
                IntoMainWindow();
            });
        }

        /// <summary>
        /// Builds MainWindow from _room and the state held by this class, copies the three proxies
        /// onto it, shows it and closes the chooser. Its OnSwitchRoom handler sets changeFlag and
        /// calls Show, so the next connection runs through this same instance. _isChange is set
        /// after the window shows, so the first window gets false and later ones true.
        /// </summary>
        private void IntoMainWindow()
        {
            DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("主窗口开始加载设置"), typeFullName, MethodInfo.GetCurrentMethod().Name);
            MainWindow window = new MainWindow( _room).ReCheck(_check)
                                                  .pushNotifyJson(_pushNotifyJson).isChange(_isChange)
                                                  .advModel(_advModel)
                                                  .DefaultConfigModel(_paltformConf)
                                                  .roomAdvJson(_roomAdvJsonList)
                                                  .guideModel(_guideModel)
                                                  .newFunctionModel(_newFunctionModel)
                                                  .SceneName(_scenesModel == null ? "" : _scenesModel.SelectSceneName());
            window.LoginProxy = LoginProxy;
            window.MarketProxy = MarketProxy;
            window.OtherProxy = OtherProxy;
            window.OnSwitchRoom += (obj, arg) =>
            {
                changeFlag = true;
                Show();
            };
            window.Show();
            dialog.Close();
            _isChange = true;
            DanmuPro.Log.Logger.Instance().LogDaemonInfo(string.Format("主窗口显示完毕"), typeFullName, MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// These five setters only store their argument. The values reach MainWindow through
        /// IntoMainWindow, so a call made after a window opens affects only the next window.
        /// </summary>
        [Obsolete]
        internal void RepushNotifyGrid(string json)
        {
            _pushNotifyJson = json;
        }

        [Obsolete]
        internal void RemoveAvdModel(MoveAdvModel advModel)
        {
            _advModel = advModel;
        }

        [Obsolete]
        internal void RoomAdvJson(string roomAdvJson)
        {
            _roomAdvJsonList = roomAdvJson;
        }

        [Obsolete]
        internal void RemoveGuideModel(GuideModel guideModel)
        {
            _guideModel = guideModel;
        }

        [Obsolete]
        internal void RemoveNewFunctionModel(GuideModel newFunctionModel)
        {
            _newFunctionModel = newFunctionModel;
        }
        /// <summary>
        /// Returns early on null or empty JSON. The layout is cast with as, so any result other
        /// than a Grid gives null.
        /// </summary>
        private void DisplayPopupAsync(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData)) { return; }
            Grid gridElement = DynamicLayoutBLL.DeserializeLayout(jsonData) as Grid;
        }

    }
}
