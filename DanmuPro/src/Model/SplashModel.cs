/*
 * Runs the application's startup splash. The constructor builds a splash dialog, queues a fixed
 * list of startup steps on it and starts a few background jobs; Show then displays the dialog and
 * starts a watchdog. Each queued step fills a field (OBS paths, scene settings, window settings,
 * login, market data, ads, guides) that later steps or the scene window read. Progress events
 * record the time of the latest progress. On completion the UI thread opens the scene/config
 * window, sometimes after an OBS locator dialog. If progress stalls for three minutes, the
 * watchdog stops the tasks and offers a safe mode that wipes settings and restarts the app.
 */
using Calabash.Dialog;
using Calabash.Dialog.Model;
using Calabash.Dialog.Splash.Core;
using Lanlerix.Monitor.UC;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using DanmuPro.Model.Handler;
using DanmuPro.Conf;
using DanmuPro.BLL;
using DanmuPro.Support;
using DanmuPro.Market;
using DanmuPro.OtherModule;
using CalabashTools.Agent;
using DanmuPro.Distribute;
using DanmuPro.Log;

namespace DanmuPro.Model
{
    /// <summary>
    /// SplashModel
    /// 业务的实现
    /// </summary>
    class SplashModel
    {
        /// <summary>
        /// The splash dialog created in InitSplashModel. It runs the queued startup steps and
        /// raises the progress events handled below. It is closed once the scene window or the
        /// safe-mode dialog is shown.
        /// </summary>
        private DialogSplash _dialogSplash;

        /// <summary>
        /// 窗体相关配置缓存
        /// </summary>
        private DanmuPro.Settings _settings;

        /// <summary>
        /// 服饰场景资源
        /// </summary>
        private MarketProxy _marketProxy;

        /// <summary>
        /// 说话相关代理
        /// </summary>
        private OtherProxy _otherProxy;

        /// <summary>
        /// 登录相关代理
        /// </summary>
        private CalabashTools.Login.LoginProxy _loginProxy;

        /// <summary>
        /// Created by InitCheck. Login and QueryNewbieGuide both read its getGuid value, so they
        /// fail and are caught if InitCheck has not run first.
        /// </summary>
        private CalabashTools.Check2 _check;

        /// <summary>
        /// Created when the object is constructed. InitUC registers the needed modules on it and
        /// starts it, and the later Run steps call into the same instance.
        /// </summary>
        private UCProxy _ucProxy = new UCProxy();

        /// <summary>
        /// Shared singleton instance; QueryRoomAdv adds the fetched banner data to it.
        /// </summary>
        private TycoonProxy _tycoonProxy = TycoonProxy.Instance();

        /// <summary>
        /// policy if OBS not find
        /// </summary>
        internal bool IsFindOBS
        {
            // Read only in ShowSceneSelectWindow, and only when no OBS path is known. True shows
            // the FindOBSWindow locator; false goes straight to the scene window. It must be set
            // before the splash completes.
            get;
            set;
        }

        /// <summary>
        /// Passed to FindOBSWindow. When an OBS path is already known, it also decides whether
        /// OBSPluginsBLL.HandleOBSPlugins runs after the scene window opens.
        /// </summary>
        internal bool IsCopyCef
        {
            get;
            set;
        }

        /// <summary>
        /// Loaded or created by InitSceneSettings. InitSettings builds its file name from the
        /// selected scene guid, and IntoConfigSelectWindow passes it to the scene window.
        /// </summary>
        private SceneSettingModel _sceneSettings = null;

        /// <summary>
        /// Set by InitOBSSettings, which never leaves it null. TemproyFileDeleate and
        /// ShowSceneSelectWindow read its path entries, and the FindOBSWindow callback may replace
        /// it.
        /// </summary>
        private OBSDirectoryList _obsDirectoryList = null;

        /// <summary>
        /// 最大的超时时间
        /// </summary>
        private const long MAX_PAUSE_TIME = 3 * 60 * 1000;

        /// <summary>
        /// Passed as the type name to every LogSplashInfo call in this class.
        /// </summary>
        private string typeFullName = "DanmuPro.SplashWindow";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="marketProxy"></param>
        /// <param name="otherProxy"></param>
        /// <param name="loginProxy"></param>
        internal SplashModel(MarketProxy marketProxy, OtherProxy otherProxy, CalabashTools.Login.LoginProxy loginProxy)
        {
            // The proxies are stored first because the queued steps and the scene window use them.
            // InitSplashModel must create the dialog before InitSyncTasks adds to it.
            // InitAsyncTasks starts its jobs at once, apart from the splash progress, and nothing
            // is displayed until Show is called.
            this._marketProxy = marketProxy;
            this._otherProxy = otherProxy;
            this._loginProxy = loginProxy;

            InitSplashModel();
            InitSyncTasks();
            InitAsyncTasks();
        }

        /// <summary>
        /// 初始化SplashModel相关对象和属性
        /// </summary>
        private void InitSplashModel()
        {
            _dialogSplash = DialogFactory.CreateDialog(typeof(DialogSplash)) as DialogSplash;
            // The request URL is DanmuConfig.SPLASH_REQUERY_URL with a fixed v query value
            // appended, giving the form "<url>?v=1036".
            _dialogSplash.RequestURL = string.Format("{0}?v={1}", DanmuConfig.SPLASH_REQUERY_URL, 1036);
            _dialogSplash.Title = "小葫芦弹幕助手";
            // Both handlers update the shared progress fields. Completion also schedules the scene
            // window on the UI thread.
            _dialogSplash.OnProgressChanged += new ProgressChangedHandler(DialogSplash_OnProgressChanged);
            _dialogSplash.OnProgressCompleted += new ProgressChangedHandler(DialogSplash_OnProgressCompleted);
        }

        /// <summary>
        /// 进度条更新后，记录时间相关进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progress"></param>
        private void DialogSplash_OnProgressChanged(object sender, double progress)
        {
            // Stores the latest percentage and its time under one lock. The watchdog in
            // CheckProgressException measures the stall from _currentProgressTime, so every
            // progress event restarts the three-minute timer.
            Console.WriteLine("------------已完成{0}%", progress);
            lock (this)
            {
                _completedProgress = progress;
                _currentProgressTime = DateTime.Now;
            }
        }
        /// <summary>
        /// 进度条加载完成之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progress"></param>
        private void DialogSplash_OnProgressCompleted(object sender, double progress)
        {
            lock (this)
            {
                // 101 is above the watchdog's loop bound of 100, so setting it ends the
                // CheckProgressException loop. This holds even when the last reported progress was
                // exactly 100.
                _completedProgress = 101d;
                _currentProgressTime = DateTime.Now;
            }
            // The window work is queued on the application dispatcher so that it runs on the UI
            // thread, whichever thread raised the completion event.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate()
            {
                ShowSceneSelectWindow();
            }));
        }
        /// <summary>
        /// 显示场景配置窗口
        /// </summary>
        private void ShowSceneSelectWindow()
        {
            // Any one of these five stored paths counts as a found OBS; OtherClassical.x64 is not
            // checked. Example: with only OBSStudio.x64 set, the scene window opens, then plugins
            // are handled if IsCopyCef is true. With no path set and IsFindOBS true, the modal
            // FindOBSWindow runs first. With no path and IsFindOBS false, the scene window opens
            // directly.
            if (
                !string.IsNullOrEmpty(_obsDirectoryList.OBSClassical.x86) 
                || !string.IsNullOrEmpty(_obsDirectoryList.OBSClassical.x64) 
                || !string.IsNullOrEmpty(_obsDirectoryList.OBSStudio.x86) 
                || !string.IsNullOrEmpty(_obsDirectoryList.OBSStudio.x64) 
                || !string.IsNullOrEmpty(_obsDirectoryList.OtherClassical.x86)
                )
            {
                IntoConfigSelectWindow();
                if (IsCopyCef)
                {
                    // Runs after IntoConfigSelectWindow, so by the time plugins are handled the
                    // scene window is shown and the splash is already closed.
                    OBSPluginsBLL.HandleOBSPlugins(_obsDirectoryList);
                }
            }
            else
            {
                if (IsFindOBS)
                {
                    FindOBSWindow obsPopWindow = new FindOBSWindow() { Topmost = true ,isCopyCef = IsCopyCef};
                    // Runs when the locator closes. A non-null result replaces the stored list, a
                    // null one keeps the current list, and the scene window opens either way.
                    obsPopWindow.OnWindowClosed += (OBSDirectoryList model) =>
                    {
                        if (model != null)
                        {
                            _obsDirectoryList = model;
                        }
                        IntoConfigSelectWindow();
                    };
                    // ShowDialog blocks this dispatcher callback until the locator closes. The
                    // splash stays open behind it until IntoConfigSelectWindow closes it.
                    obsPopWindow.ShowDialog();
                }
                else
                {
                    IntoConfigSelectWindow();
                }
            }
        }

        /// <summary>
        /// 进入场景窗口
        /// </summary>
        public void IntoConfigSelectWindow()
        {
            // Hands the scene window everything the splash steps gathered. Each of these fields is
            // null when its step failed or got nothing; for example, _pushNotifyJson stays null
            // when the popup request returned an empty reply.
            ConfigSelectSupport sceneWindow = new ConfigSelectSupport(_sceneSettings);
            sceneWindow.RepushNotifyGrid(this._pushNotifyJson);
            sceneWindow.RemoveAvdModel(this._advModel);
            sceneWindow.RoomAdvJson(this._roomAdvJsonList);
            sceneWindow.RemoveGuideModel(this._guideModel);
            sceneWindow.RemoveNewFunctionModel(this._newFunctionModel);

            sceneWindow.LoginProxy = _loginProxy;
            sceneWindow.MarketProxy = _marketProxy;
            sceneWindow.OtherProxy = _otherProxy;
            sceneWindow.Show();
            _dialogSplash.Close();
        }


        /// <summary>
        /// 初始化同步任务
        /// </summary>
        private void InitSyncTasks()
        {
            // Each Add queues a delegate on the splash dialog together with an integer. Most
            // entries pass 1 or 2, while InitUC passes 40, InitMarket 15 and
            // ResetRegistryEnvironment 3. The delegates discard the boolean results, so a failed
            // step does not stop later ones. Later entries read fields set by earlier ones, so
            // keep each entry after its source.
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.ReadyBasePaths();
            }, 1);
            // OBS paths are loaded before the scene step because TemproyFileDeleate, called from
            // InitSceneSettings, reads _obsDirectoryList.
            _dialogSplash.Add(delegate(object s)
            {
                InitOBSSettings();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                InitSceneSettings();
            }, 1);
            // Must follow InitSceneSettings, because the settings file name is taken from the
            // selected scene's guid.
            _dialogSplash.Add(delegate(object s)
            {
                InitSettings();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                // This is the market proxy's own InitMarket. It is distinct from this class's
                // InitMarket, which is queued after Login.
                _marketProxy.InitMarket();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.RemoveOldFilesAfterUpdate();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.TemporaryFolderCreater();
            }, 1);

            _dialogSplash.Add(delegate(object s)
            {
                _otherProxy.InitProxy();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                _otherProxy.SpeakInfo.InitSpeak();
            }, 1);

            // Registers and starts the helper modules on _ucProxy; the Run steps below use the
            // same proxy, so they are queued after it.
            _dialogSplash.Add(delegate(object s)
            {
                InitUC();
            }, 40);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.InitWSUseablePort();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                _ucProxy.RunAccountFramework();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                _ucProxy.RunHot();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                _ucProxy.RunDaemon();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                WebServerBLL.CheckVersionUpdate();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                _ucProxy.RunGameCapture();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                _ucProxy.RunViewMiddleware();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                DanmuPro.BLL.IPCBLL.StartupIPCClientCore();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.QueryConnectTipMapping();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                QueryPopupContent();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.InitWordsStorage();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.ReadyTempleteEnvironment();
            }, 2);
            _dialogSplash.Add(delegate(object s)
            {
                // Initializes the browser component; its boolean result is discarded like every
                // other step's.
                CopyCefP40();
            }, 1);
            _dialogSplash.Add(delegate(object s)
            {
                AppBLL.StartFleck();
            }, 2);
            _dialogSplash.Add(delegate (object s)
            {
                InitDialogLogoSource();
            }, 1);
            // InitCheck creates _check here, before Login and QueryNewbieGuide read its guid.
            _dialogSplash.Add(delegate (object s)
            {
                InitCheck();
            }, 2);
            _dialogSplash.Add(delegate (object s)
            {
                AppBLL.ResetRegistryEnvironment();
            }, 3);
            // Login needs _check and _settings from earlier steps. InitMarket and CheckMarket,
            // queued after it, use the logged-in proxy and LoginUserInfo.UserId.
            _dialogSplash.Add(delegate (object s)
            {
                Login();
            }, 2);
            _dialogSplash.Add(delegate (object s)
            {
                InitMarket();
            }, 15);
            _dialogSplash.Add(delegate (object s) {
                CheckMarket();
            },1);
            _dialogSplash.Add(delegate (object s) {
                AppBLL.InitCLRBroswerHandler();
            },1);
            _dialogSplash.Add(delegate (object s) {
                // Refreshes through the CLRBrowserHandler singleton right after
                // AppBLL.InitCLRBroswerHandler has run.
                WriteShareMemoryForCLRBrowser();
            },1);
            _dialogSplash.Add(delegate (object s) {
                // These three steps fill _advModel, _roomAdvJsonList, _guideModel and
                // _newFunctionModel. IntoConfigSelectWindow forwards them to the scene window
                // after completion.
                InitMoveAdv();
            },1);
            _dialogSplash.Add(delegate (object s) {
                QueryRoomAdv();
            }, 1);
            _dialogSplash.Add(delegate (object s) {
                QueryNewbieGuide();
            }, 1);
            _dialogSplash.Add(delegate (object s) {
                DeleteBackupTemporary();
            }, 1);
        }

        /// <summary>
        /// 初始化场景设置
        /// </summary>
        private bool InitSceneSettings()
        {
            try
            {
                // When deserialization yields null, a default is built and written back so the
                // next start reads it. The default holds one selected scene titled 场景1 with a
                // fresh guid and an empty UniqueRoom. Any exception returns false and may leave
                // _sceneSettings already assigned. InitSettings falls back to settings.ini only
                // when the field is null.
                _sceneSettings = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(DanmuConfig.SCENEINI_PATH, false));
                if (_sceneSettings == null)
                {
                    _sceneSettings = new SceneSettingModel();
                    SceneElement mElement = new SceneElement();
                    mElement.Title = "场景1";
                    mElement.Guid = GuidBLL.GetGuidPresuffix(); 
                    mElement.UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom();
                    mElement.Selected = true;
                    _sceneSettings.Scenes.Add(mElement);
                    FileIO.Write2File(DanmuConfig.SCENEINI_PATH, SerializeJson<SceneSettingModel>.ConvertJson(_sceneSettings), false);
                }
                // Runs inside the same try, so an exception here also makes the step return false,
                // even though the scenes loaded.
                TemproyFileDeleate();
            }
            catch
            {
                return false;
            }

            return true;
        }

        private void TemproyFileDeleate()
        {
            // For each non-empty OBSStudio path (x86, then x64), derives a directory by replacing
            // every occurrence of the bin key with the plugins key, both produced by Encrypt.TEXT.
            // It then deletes the two hook DLLs named there. OBSClassical and OtherClassical paths
            // are not touched. Needs _obsDirectoryList to be non-null, which InitOBSSettings
            // ensures.
            if (this._sceneSettings == null)
            {
                return;
            }
            string binKey = Encrypt.TEXT("bin");
            string plgsKey = Encrypt.TEXT("obs-plugins");
            string DHooker32 = Encrypt.TEXT("GraphicsCaptureHook.dll");
            string DHooker64 = Encrypt.TEXT("GraphicsCaptureHook64.dll");
            if (!string.IsNullOrEmpty(this._obsDirectoryList.OBSStudio.x86))
            {
                string hompath32 = Path.Combine(this._obsDirectoryList.OBSStudio.x86.Replace(binKey, plgsKey), DHooker32);
                string homPath64 = Path.Combine(this._obsDirectoryList.OBSStudio.x86.Replace(binKey, plgsKey), DHooker64);
                FileIO.DeleteFile(hompath32);
                FileIO.DeleteFile(homPath64);
            }

            if (!string.IsNullOrEmpty(this._obsDirectoryList.OBSStudio.x64))
            {
                string hompath32 = Path.Combine(this._obsDirectoryList.OBSStudio.x64.Replace(binKey, plgsKey), DHooker32);
                string homPath64 = Path.Combine(this._obsDirectoryList.OBSStudio.x64.Replace(binKey, plgsKey), DHooker64);
                FileIO.DeleteFile(hompath32);
                FileIO.DeleteFile(homPath64);
            }
        }

        private bool InitOBSSettings()
        {
            try
            {
                // A null result is replaced by a list whose six paths are empty strings, and that
                // list is persisted. The empty strings make every check in ShowSceneSelectWindow
                // see no OBS.
                _obsDirectoryList = SerializeJson<OBSDirectoryList>.Instance(FileIO.ReadFromFile(DanmuConfig.OBSLIST_PATH, false));
                if (_obsDirectoryList == null)
                {
                    _obsDirectoryList = new OBSDirectoryList();
                    _obsDirectoryList.OBSClassical.x86 = "";
                    _obsDirectoryList.OBSClassical.x64 = "";
                    _obsDirectoryList.OBSStudio.x86 = "";
                    _obsDirectoryList.OBSStudio.x64 = "";
                    _obsDirectoryList.OtherClassical.x86 = "";
                    _obsDirectoryList.OtherClassical.x64 = "";
                    FileIO.Write2File(DanmuConfig.OBSLIST_PATH, SerializeJson<OBSDirectoryList>.ConvertJson(_obsDirectoryList), false);
                }
            }
            catch
            {
                // On exception the field keeps whatever was already assigned, or gets a new
                // OBSDirectoryList, so later readers do not see null.
                if (_obsDirectoryList == null)
                {
                    _obsDirectoryList = new OBSDirectoryList();
                }
            }

            // Returns true even when an exception was swallowed; _obsDirectoryList is then an
            // empty list.
            return true;
        }

        /// <summary>
        /// 初始化窗体相关配置
        /// </summary>
        private bool InitSettings()
        {
            try
            {
                // Example: a selected guid g1 gives PersonalFolder\<Calabash key>\<DanmuPro
                // key>\g1.ini, while a null _sceneSettings gives the relative settings.ini. On
                // exception _settings stays null, and the later Login step fails at SaveIsLogin.
                _settings = DanmuPro.Settings.Instance(_sceneSettings == null ? @"settings.ini" : Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), _sceneSettings.SelectedGuid() + ".ini"));
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 初始化UC
        /// </summary>
        private bool InitUC()
        {
            // Creates the proxy if needed, registers five modules from a new ModuleMapping, then
            // starts it. The END log line is written only on success, so a Starting line without
            // an END marks the step that threw. Every logged step in this class follows the same
            // pattern.
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[07] Starting {0}", MethodBase.GetCurrentMethod().Name),
                        typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                if (_ucProxy == null)
                {
                    _ucProxy = new UCProxy();
                }
                ModuleMapping mapping = new ModuleMapping();
                _ucProxy.AddNeedModule(mapping.Daemon);
                _ucProxy.AddNeedModule(mapping.GameCapture);
                _ucProxy.AddNeedModule(mapping.Hot);
                _ucProxy.AddNeedModule(mapping.AccountFramework);
                _ucProxy.AddNeedModule(mapping.CEF47);
                _ucProxy.Start();
            }
            catch
            {
                return false;
            }
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[07] {0} END.", MethodBase.GetCurrentMethod().Name),
                        typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Dialog的图片
        /// </summary>
        private bool InitDialogLogoSource()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[21] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                DialogBLL.InitializeDialog();
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[21] {0} END.", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);

            return true;
        }

        private bool InitCheck()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[22] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // Creates Check2 only once; a repeated call keeps the existing instance and its
                // guid.
                if (_check == null)
                {
                    _check = new CalabashTools.Check2();
                }
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[22] {0} END.", MethodBase.GetCurrentMethod().Name),
              typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        private bool Login()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[24] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                if (_loginProxy != null)
                {
                    // Throws, and the step returns false, if InitCheck left _check null. In that
                    // case no login is attempted.
                    _loginProxy.Guid = _check.getGuid();
                    _loginProxy.CachePath = AppBLL.GetLoginConfigPath();

                    // ticks first holds the start stamp, then the elapsed time: a start of 5000
                    // and an end of 5350 log 350ms. SaveIsLogin stores true when the user is not
                    // anonymous. It throws if InitSettings left _settings null, and the catch then
                    // skips the END log.
                    long ticks = DateTimeBLL.CurrentMillisStamp();
                    _loginProxy.Login();
                    _loginProxy.Login2(); 
                    this._settings.SaveIsLogin(!_loginProxy.LoginUserInfo.Anonymous);
                    ticks = DateTimeBLL.CurrentMillisStamp() - ticks;
                    DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("登录耗时: {0}ms.", ticks),
                        typeFullName, MethodBase.GetCurrentMethod().Name);
                }
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[24] {0} END.", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        internal bool InitMarket()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[25] Starting {0}", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // The login proxy is handed over before the five requests, which run in a fixed
                // order. The first request that throws skips the rest and makes this return false.
                // The method is internal, so it can also be called outside the splash.
                _marketProxy.LoginProxy = _loginProxy;
                _marketProxy.RequestLabelAttributes();
                _marketProxy.RequestFrameworkMapping();
                _marketProxy.RequestMasterNavigation();
                _marketProxy.RequestSubNavigation();
                _marketProxy.RequestTemplateListAtFirst();
                
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[25] {0} END.", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// 检查本地模板是否存在 不存在则删除
        /// </summary>
        private bool CheckMarket()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[32] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                List<string> Lst = new List<string>();

                if (_marketProxy.LocalTemplate.Templates != null)
                {
                    foreach (string itemName in _marketProxy.LocalTemplate.Templates.Keys)
                    {
                        string path = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Templete", itemName, "config.json");
                        if (!FileIO.ExistFile(path))
                        {
                            Lst.Add(itemName);
                        }
                    }
                }
                foreach (string itemId in Lst)
                {
                    string _userId = _loginProxy.LoginUserInfo.UserId;
                    _marketProxy.LocalTemplate.RemoveTemplateFromUser(_userId, itemId);
                    _marketProxy.UserChosen.Remove(_userId, itemId);
                }
            }
            catch
            {
                return false;
            }
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[32] {0} END.", MethodBase.GetCurrentMethod().Name),
                 typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        private bool DeleteBackupTemporary()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[31] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // Removes the backup entry under PersonalFolder\<Calabash key> and empties the
                // cached images folder. This is the last step in the queue.
                FileIO.DeleteDirectory(Path.Combine(DirectoryBLL.PersonalFolder,Encrypt.TEXT("Calabash")), Encrypt.TEXT("backupZip"));
                FileIO.DelectDirChild(Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Cache", "Images"));
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[31] {0} END.", MethodBase.GetCurrentMethod().Name),
                 typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// 弹框相关配置项
        /// </summary>
        private bool QueryPopupContent()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[16] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // _pushNotifyJson ends up null on failure or an empty reply, and otherwise holds
                // the raw reply text, which IntoConfigSelectWindow forwards unchanged.
                this._pushNotifyJson = QueryPopupContentControl();
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[16] {0} END.", MethodBase.GetCurrentMethod().Name),
               typeFullName, MethodBase.GetCurrentMethod().Name);

            return true;
        }
        /// <summary>
        /// 请求弹框内容
        /// </summary>
        private string QueryPopupContentControl()
        {
            // Uses the same fixed v query value as the splash URL, and 15000 is passed on to
            // Network.HttpGetConnectToServer. Null and empty replies both become null.
            string content = Network.HttpGetConnectToServer(string.Format("{0}?v={1}", DanmuConfig.POPUP_REQUERY_URL, 1036), 15000);
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }
            return content;
        }
        /// <summary>
        /// 初始化Cef
        /// </summary>
        private bool CopyCefP40()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[19] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // The step returns false when the Cef_86 folder under the current directory is
                // missing. CefSharp types are resolved by name from that folder at runtime through
                // reflection, so the project needs no compile-time reference to them. A missing
                // assembly, type or property throws and is caught as false.
                string srcPath = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSS"), Encrypt.TEXT("x64"), Encrypt.TEXT("Cef_P_40"));
                string desPath = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Bin"), Encrypt.TEXT("Cef_P_40"));
                string destDir = Path.Combine(DirectoryBLL.CurrentDirectory, "Cef_86");
                if (!Directory.Exists(destDir))
                {
                    return false;
                }
                Assembly coreAssembly = Assembly.LoadFrom(Path.Combine(destDir, "CefSharp.Core.dll"));
                if (coreAssembly == null)
                {
                    return false;
                }
                Assembly winFormsAssembly = Assembly.LoadFrom(Path.Combine(destDir, "CefSharp.WinForms.dll"));
                if (winFormsAssembly == null)
                {
                    return false;
                }
                //init settings
                object cefSettings = winFormsAssembly.CreateInstance("CefSharp.WinForms.CefSettings");
                // Sets the properties by name: the subprocess exe from Cef_86 and a cache folder
                // under the Calabash cache path, created if absent. It also enables multi-threaded
                // message loop and windowless rendering, and sets the zh-CN locale and an
                // accept-language list.
                Type type = cefSettings.GetType();
                string browserSubprocessPath = Path.Combine(destDir, "CefSharp.BrowserSubprocess.exe"); ;
                type.GetProperty("BrowserSubprocessPath").SetValue(cefSettings, browserSubprocessPath, null);
                //缓存路径
                string cacheFolder = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Browser", "cache");
                if (!Directory.Exists(cacheFolder))
                {
                    Directory.CreateDirectory(cacheFolder);
                }
                type.GetProperty("CachePath").SetValue(cefSettings, cacheFolder, null);
                type.GetProperty("MultiThreadedMessageLoop").SetValue(cefSettings, true, null);
                type.GetProperty("WindowlessRenderingEnabled").SetValue(cefSettings, true, null);
                type.GetProperty("Locale").SetValue(cefSettings, "zh-CN", null);
                type.GetProperty("AcceptLanguageList").SetValue(cefSettings, "zh-CN,zh,en,zh-TW", null);
                object cef = coreAssembly.CreateInstance("CefSharp.Cef");
                // GetMethod looks for an Initialize overload taking exactly the settings type. Its
                // boxed bool result becomes the step's result.
                bool result = (bool)cef.GetType().GetMethod("Initialize", new Type[]
                {
                    type
                }).Invoke(cef, new object[]
                {
                    cefSettings
                });
                return result;
            }
            catch
            {
                return false;
            }
        }

        private bool WriteShareMemoryForCLRBrowser()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[27] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                Handler.CLRBrowserHandler.Instance().RefreshCLRBrowser();
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[27] {0} END.", MethodBase.GetCurrentMethod().Name),
              typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Filled by InitMoveAdv and forwarded to the scene window; stays null if that step failed
        /// or has not run.
        /// </summary>
        private MoveAdvModel _advModel = null;

        private bool InitMoveAdv()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[28] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                _advModel = AppBLL.QueryMoveAdvModelFormServer();
            }
            catch
            {
                return false;
            }
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[28] {0} END.", MethodBase.GetCurrentMethod().Name),
             typeFullName, MethodBase.GetCurrentMethod().Name);

            return true;
        }

        /// <summary>
        /// engross info
        /// </summary>
        private string _roomAdvJsonList = null;

        private bool QueryRoomAdv()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[29] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            try
            {
                // Fetches the room ad JSON, then nine banners by id into the shared TycoonProxy.
                // Ids 1001 and 1009 use the bar getter, 1002 to 1006 the picture getter, and 1007
                // and 1008 the list getter. An exception stops the remaining ids. Banners already
                // added stay in the proxy, and _roomAdvJsonList keeps its value.
                this._roomAdvJsonList = AppBLL.QueryRoomAdvControl();
                string tycconBanner1001 = TycoonBLL.GetTycconBannerAdvbarData(1001);
                _tycoonProxy.AddTycoonBanner(1001, tycconBanner1001);
                string tycconBanner1002 = TycoonBLL.GetTycconBannerAdvpicData(1002);
                _tycoonProxy.AddTycoonBanner(1002, tycconBanner1002);
                string tycconBanner1003 = TycoonBLL.GetTycconBannerAdvpicData(1003);
                _tycoonProxy.AddTycoonBanner(1003, tycconBanner1003);
                string tycconBanner1004 = TycoonBLL.GetTycconBannerAdvpicData(1004);
                _tycoonProxy.AddTycoonBanner(1004, tycconBanner1004);
                string tycconBanner1005 = TycoonBLL.GetTycconBannerAdvpicData(1005);
                _tycoonProxy.AddTycoonBanner(1005, tycconBanner1005);
                string tycconBanner1006 = TycoonBLL.GetTycconBannerAdvpicData(1006);
                _tycoonProxy.AddTycoonBanner(1006, tycconBanner1006);
                string tycconBanner1007 = TycoonBLL.GetTycconBannerAdvlistData(1007);
                _tycoonProxy.AddTycoonBanner(1007, tycconBanner1007);
                string tycconBanner1008 = TycoonBLL.GetTycconBannerAdvlistData(1008);
                _tycoonProxy.AddTycoonBanner(1008, tycconBanner1008);
                string tycconBanner1009 = TycoonBLL.GetTycconBannerAdvbarData(1009);
                _tycoonProxy.AddTycoonBanner(1009, tycconBanner1009);
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[29] {0} END.", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// guide
        /// </summary>
        private GuideModel _guideModel = null;
        /// <summary>
        /// new function
        /// </summary>
        private GuideModel _newFunctionModel = null;

        private bool QueryNewbieGuide()
        {
            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[30] Starting {0} ...", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);

            try
            {
                // Both requests are keyed by the Check2 guid, so InitCheck must have run. If
                // _check is null, both fields stay null and the step returns false.
                this._guideModel = AppBLL.QueryGuideModel(this._check.getGuid());
                this._newFunctionModel = AppBLL.QueryNewFunctionModel(this._check.getGuid());
            }
            catch
            {
                return false;
            }

            DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("[30] {0} END.", MethodBase.GetCurrentMethod().Name),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// 初始化异步任务
        /// </summary>
        private void InitAsyncTasks() 
        {
            // Called from the constructor, so these jobs start before the splash is shown. They
            // are not counted in the progress that the watchdog checks.
            StartupAgentAsync();
            ModifyQQAsync();
            AppBLL.UpdateLinkStorageAsync();
            AppBLL.CleanUselessSceneAsync();
        }

        /// <summary>
        /// 统计模块的数值
        /// </summary>
        private void StartupAgentAsync()
        {
            // All arguments are fixed values; nothing gathered by the splash steps is passed.
            AgentBLL.StartAgent("0", 101, Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("RoomName"), "5.5.4");
        }

        /// <summary>
        /// 修改QQ对应该icon地址
        /// </summary>
        private void ModifyQQAsync() 
        {
            // DoWork runs AppBLL.ModifyQQ on a thread-pool thread. No RunWorkerCompleted handler
            // is attached, so an exception thrown there only reaches the completion event args.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += delegate(object e, System.ComponentModel.DoWorkEventArgs v)
            {
                AppBLL.ModifyQQ();
            };
            worker.RunWorkerAsync();
        }

        internal void Show()
        {
            // Recreates the dialog only if it is missing. The watchdog starts right after Show, so
            // the stall timer runs from the last progress event, or from object construction if no
            // event has arrived yet.
            if (_dialogSplash == null) { InitSplashModel(); }
            _dialogSplash.Show();
            CheckProgressException();
        }

        /// <summary>
        /// Holds the dialog's percentage from 0 to 100, or 101 after completion. It is written
        /// under lock(this) together with _currentProgressTime, which starts at construction time.
        /// </summary>
        private double _completedProgress = 0.0;
        /// <summary>
        /// Set once by the watchdog when it gives up, which also ends its polling loop.
        /// </summary>
        private bool _hasException = false;
        private DateTime _currentProgressTime = DateTime.Now;
        private string _pushNotifyJson = null;

        private void CheckProgressException()
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                // Polls once a second until completion (progress above 100) or a timeout. A stall
                // of MAX_PAUSE_TIME = 3 * 60 * 1000 = 180000 ms triggers the timeout. Example: if
                // progress stops at 20% for 180 s, the next poll stops the dialog's tasks and
                // marks the failure. It then shows the safe-mode dialog and closes the splash on
                // the UI thread.
                while (_completedProgress <= 100d && !_hasException)
                {
                    if ((DateTime.Now - _currentProgressTime).TotalMilliseconds >= MAX_PAUSE_TIME)
                    {
                        // _hasException is set right after StopTask, so the loop ends after this
                        // poll and the safe-mode dialog is queued only once.
                        _dialogSplash.StopTask();
                        _hasException = true;
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            DialogSafeModeError exception = DialogFactory.CreateDialog(typeof(DialogSafeModeError)) as DialogSafeModeError;
                            exception.OnOKButtonClick += DialogException_OnOKButtonClick;
                            exception.Show();
                            _dialogSplash.Close();
                        }));
                    }
                    System.Threading.Thread.Sleep(1000);
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 带有异常处理的对话框确认相关回调
        /// </summary>
        private void DialogException_OnOKButtonClick()
        {
            try
            {
                // Runs when the user confirms safe mode. It kills six helper processes by name,
                // empties the DanmuPro settings folders and the service Bin folder, and deletes
                // four JSON files in the current directory. A failure midway is logged and skips
                // the remaining cleanup, but the restart below still happens.
                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("Starting {0} ...", "SafeMode"),
                typeFullName, MethodBase.GetCurrentMethod().Name);

                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("Hot"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("Calabash.Daemon"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("Calabash.GameCapture"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("AccountFramework"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("ViewMiddleware"));
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("CalabashServiceUpdate"));

                //if tap safemode,execute setting path clean
                //clean new path
                FileIO.DelectDirChild(Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"),  Encrypt.TEXT("DanmuPro")));
                FileIO.DelectDirChild(Path.Combine(DirectoryBLL.ApplicationDataDirectory,Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro")));
                FileIO.DelectDirChild(Path.Combine(DirectoryBLL.ApplicationDataDirectory,Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Bin")));
                //clean temproy app loacal setting files
                FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory,Encrypt.TEXT("history.json")));
                FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("scenes.json")));
                FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("settings.json")));
                FileIO.DeleteFile(Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("splash_cache.json")));

                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("{0} END.", "SafeMode"),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                Console.WriteLine("安全模式出现异常：" + ex.Message);

                DanmuPro.Log.Logger.Instance().LogSplashInfo(string.Format("SafeMode Exception : {0}.", ex.Message),
                typeFullName, MethodBase.GetCurrentMethod().Name);
            }
            // After a half-second pause, the Windows Forms Application.Restart starts a new
            // instance, and KillSelf then ends this one.
            Thread.Sleep(500);

            System.Windows.Forms.Application.Restart();
            SysCtrl.KillSelf();
        }
    }
}
