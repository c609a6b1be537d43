/*
 * Loads saved speech-reading options from a Settings object, and per-platform display switches
 * from the window's platformConf, into the main window's controls. Each Bind method returns
 * without effect when window or settings is null, and otherwise queues its control updates onto
 * the window's Dispatcher with BeginInvoke at Normal priority, so callers on any thread return at
 * once and the controls change later on the UI thread. Level choices go through the shared
 * readDict dictionary: InitLevelDict fills it and BindReadDanmuLevel uses it, with GetLevelModel
 * and GetLevelJson converting between the stored per-platform JSON list and a single level value.
 * InitLevelDict therefore has to run before BindReadDanmuLevel, which skips all work while
 * readDict is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using CalabashTools;
using DanmuPro.Model;
using Newtonsoft.Json;
using Calabash.Dialog;
using System.Windows.Threading;
using System.Threading;
using CefSharp;
using ReportProcess;
using Calabash.Net;
using Calabash.Serializer;
using LoadingIndicators.WPF;
using System.Windows.Media;
using System.Drawing;
using Color = System.Windows.Media.Color;
using System.Windows.Input;
using DanmuPro.Distribute;
using DanmuPro.BLL;
using DanmuPro.Conf;
using Calabash.Widget;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        /// <summary>
        /// Static state shared by every method of this partial class; the internal fields are also
        /// reachable from other classes in the assembly, while the sign-in fields below are private
        /// to this class.
        /// </summary>
        internal static BlacklistSettingModel.ElementList blacklistElementList = null;
        internal static string blacklistFilePath = null;
        internal static TycoonListSettingModel.ElementList viplistElementList = null;
        internal static string viplistFilePath = null;
        static SignInSettingModel.ScoreSetting.ScoreElementList signInElementList = null;
        static string signInFilePath = null;
        static SignInSettingModel.RuleSetting.SignInGiftConfigList signInGiftConfigList = null;

        //测试
        const string TEST_CONTENT = "欢迎使用小葫芦弹幕助手";
        //主播推荐列表
        static TycoonMoreModel TycoonRecommendList = null;
        
        /// <summary>
        /// 窗口初始化
        /// </summary>
        /// <param name="window"></param>
        internal static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            // WindowInteropHelper.Handle is zero until the window's Win32 handle exists, so this
            // must be called from SourceInitialized or later for the system menu lookup to get a
            // real window.
            IntPtr sysMenuHandle = WindowCtrl.GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
            int menuItemCount = WindowCtrl.GetMenuItemCount(sysMenuHandle);
            // Walks from the last index down to 0, so if each call removes the item at position i,
            // the positions still to be visited are not shifted by earlier removals.
            for (int i = menuItemCount - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(sysMenuHandle, i, 1026);
            }
        }
        /// <summary>
        /// 初始化平台化等级集合
        /// </summary>
        /// <param name="clientProxy"></param>
        internal static void InitLevelDict(ClientProxy clientProxy)
        {
            // Without a client proxy the old level dictionary is kept unchanged.
            if(null == clientProxy)
            {
                return;
            }
            // Empties the current dictionary object in place before the field is repointed, so any
            // other holder of the old instance sees it empty rather than stale.
            readDict.Clear();
            // readDict now refers to whatever GradeBLL returns for this proxy; BindReadDanmuLevel
            // uses it both as the combo box items and as the fallback source in GetLevelModel.
            readDict = GradeBLL.GetGradeDict(clientProxy);
        }
        /// <summary>
        /// 获取等级相关对象
        /// </summary>
        /// <param name="levelModelJson"></param>
        /// <returns></returns>
        private static LevelModel GetLevelModel(string levelModelJson, ClientProxy clientProxy)
        {
            // A null proxy yields null, and BindReadDanmuLevel then leaves the level combo box
            // without a selection.
            if (null == clientProxy)
            {
                return null;
            }
            // The stored value is a JSON list with one LevelModel per platform; for example, a
            // list holding an entry with Level 3 for the current proxy's PlatformId makes the
            // method return that entry with Level 3.
            List<LevelModel> levelModelList = SerializeJson<List<LevelModel>>.Instance(levelModelJson);
            LevelModel readLevelModel = null;
            // Null or empty saved data falls back to the first entry of readDict: its key becomes
            // the Level and the value stored under that key becomes PlatformId.
            if (null == levelModelList || levelModelList.Count == 0)
            {
                readLevelModel = new LevelModel();
                // LINQ First throws on an empty sequence, so readDict must hold at least one entry
                // here; BindReadDanmuLevel checks this before calling.
                readLevelModel.Level = readDict.Keys.First();
                readLevelModel.PlatformId = readDict[readDict.Keys.First()];
            }
            else
            {
                // The first entry whose PlatformId equals the proxy's wins; later entries for the
                // same platform are ignored.
                for (int i = 0; i < levelModelList.Count; i++)
                {
                    LevelModel levelModel = levelModelList[i];
                    if (levelModel.PlatformId.Equals(clientProxy.PlatformId))
                    {
                        readLevelModel = levelModel;
                        break;
                    }
                }
                //漏斗匹配
                if(null == readLevelModel)
                {
                    readLevelModel = new LevelModel();
                    readLevelModel.Level = readDict.Keys.First();
                    readLevelModel.PlatformId = readDict[readDict.Keys.First()];
                }
            }
            return readLevelModel;
        }
        /// <summary>
        /// 获取等级JSON
        /// </summary>
        /// <param name="selectValue"></param>
        /// <returns></returns>
        private static string GetLevelJson(object selectValue, ClientProxy clientProxy)
        {
            // An empty string is returned when there is no proxy, rather than a JSON list.
            if (null == clientProxy)
            {
                return "";
            }
            List<LevelModel> levelModelList = new List<LevelModel>();
            // Convert.ToInt32 turns a null selection into Level 0 and throws FormatException for a
            // non-numeric string; a selected value of 5 gives Level 5 for the current platform.
            LevelModel levelModel = new LevelModel()
            {
                Level = Convert.ToInt32(selectValue),
                PlatformId = clientProxy.PlatformId
            };
            levelModelList.Add(levelModel);
            // The JSON holds only the current platform's entry, so entries saved for other
            // platforms are not carried into this value; GetLevelModel can read it back by
            // matching PlatformId.
            return SerializeJson<List<LevelModel>>.ConvertJson(levelModelList);
        }
        /// <summary>
        /// 主页展示字段初始化
        /// </summary>
        /// <param name="window"></param>
        internal static void InitReadUserControlDisplay(MainWindow window)
        {

            // Without read settings for the platform nothing is changed, and none of the later
            // panels are touched.
            if (null == window || null == window.platformConf || null == window.platformConf.ReadConf)
            {
                return;
            }
            DefaultConfigModel.PlatformConf.Read readConf = window.platformConf.ReadConf;

            // The free-gift panel is shown or collapsed from the read settings alone, so it is
            // queued before the desktop settings are checked.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadGiftFreeWrapPanel.Visibility = readConf.IsReadFreeShow ?
                     Visibility.Visible : Visibility.Collapsed;
                
            }));
            // If any part of the desktop settings chain is missing, only the free-gift visibility
            // queued above takes effect and every role and level control keeps its current state.
            if (null == window.platformConf.DesktopConf
                || null == window.platformConf.DesktopConf.DanmuConf
                || null == window.platformConf.DesktopConf.DanmuConf.FansConf
                || null == window.platformConf.DesktopConf.GiftConf
                || null == window.platformConf.DesktopConf.GiftConf.FreeConf
                || null == window.platformConf.DesktopConf.JoinConf 
                || null == window.platformConf.DesktopConf.JoinConf.FansConf)
            {
                return;
            }
            // The three nested settings objects are captured by the queued delegates below, which
            // read them later on the UI thread.
            DefaultConfigModel.PlatformConf.Desktop.Danmu.Fans danmuConf = window.platformConf.DesktopConf.DanmuConf.FansConf;
            DefaultConfigModel.PlatformConf.Desktop.Gift.Free giftConf = window.platformConf.DesktopConf.GiftConf.FreeConf;
            DefaultConfigModel.PlatformConf.Desktop.Join.Fans joinConf = window.platformConf.DesktopConf.JoinConf.FansConf;

            // Role filter panels for danmu, gifts and joins each follow their own IsRoleShow flag,
            // and each filter panel and its role panel are shown or hidden together.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                //伴读 - 弹幕 - 角色过滤
                window.ReadDanmuRoleFilterWrapPanel.Visibility = danmuConf.IsRoleShow ?
                     Visibility.Visible : Visibility.Collapsed;
                window.ReadDanmuRoleWrapPanel.Visibility = danmuConf.IsRoleShow ?
                    Visibility.Visible : Visibility.Collapsed;
                //房间礼物弹幕/免费礼物
                window.ReadGiftRoleFilterWrapPanel.Visibility = giftConf.IsRoleShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadGiftRoleWrapPanel.Visibility = giftConf.IsRoleShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.ReadJoinFilterWrapPanel.Visibility = joinConf.IsRoleShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadJoinRoleWrapPanel.Visibility = joinConf.IsRoleShow ?
                    Visibility.Visible : Visibility.Collapsed;
            }));

            //等级设置
            if (!danmuConf.IsLevelShow)
            {
                // When levels are hidden, the level checkboxes are first cleared so no hidden
                // level filter stays switched on; these delegates share Normal priority, so the
                // dispatcher runs them in queue order and the unchecking happens before the
                // collapse queued next.
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // All four read-level checkboxes follow the danmu settings' IsLevelShow flag,
                    // including gift, join and follow, not the gift or join settings' own flags.
                    window.ReadDanmuMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                    window.ReadGiftMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                    window.ReadJoinMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                    window.ReadFollowMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                }));
            }

            // Each level row has a checkbox panel and a value panel; both are shown or collapsed
            // from the same danmu flag for danmu, gift, join and follow.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadDanmuMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.ReadGiftMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadGiftMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.ReadJoinMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadJoinMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.ReadFollowMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.ReadFollowMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
            }));
            // The speech-side level checkboxes for gift, follow and join are cleared under the
            // same rule, again queued ahead of hiding their panels.
            if (!danmuConf.IsLevelShow)
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.SpeakIsGiftMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                    window.SpeakIsFollowMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                    window.SpeakIsJoinMinLevelCheckBox.IsChecked = danmuConf.IsLevelShow;
                }));
            }
            // Speech-side level panels take their visibility from the danmu settings' IsLevelShow
            // flag as well, so one flag hides every level control in both groups.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.SpeakGiftMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.SpeakGiftMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.SpeakFollowMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.SpeakFollowMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;

                window.SpeakJoinMinLevelWrapPanelCheck.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
                window.SpeakJoinMinLevelWrapPanel.Visibility = danmuConf.IsLevelShow ?
                    Visibility.Visible : Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 初始化伴读提示语
        /// </summary>
        /// <param name="window"></param>
        internal static void InitReadToolTip(MainWindow window)
        {
            if(null == window)
            {
                return;
            }
            // Tooltip texts are built by AppBLL on the UI thread when the delegate runs, not when
            // this method is called.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuFormatTextBox.ToolTip = AppBLL.ConvertReadDanmuToolTip();
                window.ReadGiftFormatTextBox.ToolTip = AppBLL.ConvertReadGiftToolTip();
                window.ReadFollowFormatTextBox.ToolTip = AppBLL.ConvertReadOtherToolTip();
                // Follow and join format boxes get the same tooltip text, built by the same AppBLL
                // call.
                window.ReadJoinFormatTextBox.ToolTip = AppBLL.ConvertReadOtherToolTip();
            }));
        }
        /// <summary>
        /// 初始化TTS服务器和语音人员
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadTTSServer(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The server map is fetched inside the delegate, so the lookup runs on the UI
                // thread; items are key/value pairs, with Key as the stored value and Value as the
                // displayed text.
                Dictionary<string, string> ttsVoicerMap = VoiceBLL.GetTTSSever();
                window.ReadTTSServerComboBox.ItemsSource = ttsVoicerMap;
                window.ReadTTSServerComboBox.SelectedValuePath = "Key";
                window.ReadTTSServerComboBox.DisplayMemberPath = "Value";
                // The saved server key is read on the UI thread, after the combo box already has
                // its items.
                string ttsServer = settings.FindReadTTSServer();
                // With no saved server, or one no longer offered, the combo box is left without a
                // selection and the speaker list is not filled.
                if (!string.IsNullOrEmpty(ttsServer) && ttsVoicerMap.ContainsKey(ttsServer))
                {
                    // Setting SelectedValue only works because ItemsSource and SelectedValuePath
                    // were set just above; the speaker list is then refilled for this server with
                    // the saved speaker and a package type of 0 when no package is loaded.
                    window.ReadTTSServerComboBox.SelectedValue = ttsServer;
                    // The saved server is a key of the current server map here, so the indexer
                    // finds it.
                    window.ReadTTSServerComboBox.ToolTip = ttsVoicerMap[ttsServer];

                    //语音人员需要联动
                    string speaker = settings.FindReadSpeaker();
                    //版本类型
                    int packageType = window.CurrentPackage == null ? 0 : window.CurrentPackage.PackageType;
                    //语音人员
                    RefreshSpeakerComboBox(ttsServer, speaker, window.ReadSpeakerComboBox, packageType);
                }
            }));
        }
        /// <summary>
        /// 初始化语音音量
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadVolume(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The slider and the text show the same saved integer; a slider coerces Value into
                // its Minimum to Maximum range, so an out-of-range saved value would make the text
                // and the slider position differ.
                int volume = settings.FindReadVolume();
                window.ReadVolumeSlider.Value = volume;
                window.ReadVolumeText.Text = Convert.ToString(volume);
            }));
        }
        /// <summary>
        /// 初始化语音速度
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadSpeed(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Speed is loaded the same way as volume: one saved integer drives both the slider
                // position and the number shown beside it.
                int speed = settings.FindReadSpeed();
                window.ReadSpeedSlider.Value = speed;
                window.ReadSpeedText.Text = Convert.ToString(speed);
            }));
        }
        /// <summary>
        /// 初始化语音语调
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadTone(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Tone follows the same pattern, with the saved integer shown both on the slider
                // and as text.
                int tone = settings.FindReadTone();
                window.ReadToneSlider.Value = tone;
                window.ReadToneText.Text = Convert.ToString(tone);
            }));
        }
        /// <summary>
        /// 初始化语音设备
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDevice(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The device is stored as a position in the combo box, so it depends on the device
                // items already being present when this delegate runs.
                window.ReadDeviceComboBox.SelectedIndex = settings.FindReadDevice();
                // When the saved position selects nothing, the first device is chosen if the list
                // has any items; with an empty list the selection stays empty.
                if (window.ReadDeviceComboBox.SelectedValue == null)
                {
                    if (window.ReadDeviceComboBox.Items.Count > 0)
                    {
                        window.ReadDeviceComboBox.SelectedIndex = 0;
                    }
                }
            }));
        }
        /// <summary>
        /// 初始化音频类型
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadAudio(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Audio types are key/value pairs like the TTS servers: the key is stored and the
                // value is displayed.
                window.ReadAudioComboBox.ItemsSource = VoiceBLL.GetAudio();
                window.ReadAudioComboBox.SelectedValuePath = "Key";
                window.ReadAudioComboBox.DisplayMemberPath = "Value";
                string woman = settings.FindReadAudio();
                // A null or empty saved audio key leaves the combo box at its current selection; a
                // saved key not found among the items also selects nothing.
                if (!string.IsNullOrEmpty(woman))
                {
                    window.ReadAudioComboBox.SelectedValue = woman;
                }
            }));
        }

        /// <summary>
        /// 初始化伴读弹幕开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuFlag(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The danmu switch is read from settings on the UI thread when the delegate runs.
                window.ReadDanmuFlagCheckBox.IsChecked = settings.FindReadDanmuEnable();
            }));
        }
        /// <summary>
        /// 初始化缓存条数
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuCache(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // The cache count is shown as plain text; this method does no range checking.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                //缓存
                window.ReadDanmuCacheTextBox.Text = Convert.ToString(settings.FindReadDanmuCache());
            }));
        }
        /// <summary>
        /// 初始化播报CD时间
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuCd(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // The CD time is shown unformatted through Convert.ToString, so whatever integer is
            // saved appears as is.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                //CD
                window.ReadDanmuCdTextBox.Text = Convert.ToString(settings.FindReadDanmuCd());
            }));
        }
        /// <summary>
        /// 初始化播报字数最小值
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuLimitMin(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The minimum and maximum length limits are loaded separately and are not checked
                // against each other here.
                window.ReadDanmuLimitMinTextBox.Text = Convert.ToString(settings.FindReadDanmuLimitMin());
            }));

        }
        /// <summary>
        /// 初始化播报字数最大值
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuLimitMax(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // As with the minimum, the saved maximum is written straight into the text box.
                window.ReadDanmuLimitMaxTextBox.Text = Convert.ToString(settings.FindReadDanmuLimitMax());
            }));
        }
        /// <summary>
        /// 初始化弹幕播报format
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuFormat(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // With no saved format the text box keeps whatever text it already holds;
            // FindReadDanmuFormat is called here and again inside the delegate.
            if (!string.IsNullOrEmpty(settings.FindReadDanmuFormat()))
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // The stored format marks line breaks with DanmuConfig.NEW_LINE, which is
                    // turned into Environment.NewLine so a multi-line format shows on separate
                    // lines.
                    window.ReadDanmuFormatTextBox.Text = settings.FindReadDanmuFormat()
                    .Replace(DanmuConfig.NEW_LINE, System.Environment.NewLine);
                }));
            }

        }
        /// <summary>
        /// 初始化弹幕是否开启大咖播报
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuVip(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The VIP switch for danmu reading is set from settings on the UI thread.
                window.ReadDanmuVipCheckBox.IsChecked = settings.FindReadDanmuVip();
            }));
        }
        /// <summary>
        /// 初始化弹幕是否开启角色过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuRole(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // The role flag is read on the calling thread before queuing, so the checkbox and the
            // panel get the same captured value.
            bool role = settings.FindReadDanmuRole();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuRoleCheckBox.IsChecked = role;
                // The role choices panel is visible only while role filtering is on.
                window.ReadDanmuRoleWrapPanel.Visibility = role ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 初始化弹幕是否开启主播过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuAnchor(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Anchor, room manager, super manager and audience each have their own saved
                // switch and are loaded independently of the role flag above.
                window.ReadDanmuAnchorCheckBox.IsChecked = settings.FindReadDanmuAnchor();
            }));
        }
        /// <summary>
        /// 初始化弹幕是否开启房管过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuRoomManager(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The room manager switch is set without regard to whether the role panel is
                // visible.
                window.ReadDanmuRoomManagerCheckBox.IsChecked = settings.FindReadDanmuRoomManager();
            }));
        }
        /// <summary>
        /// 初始化弹幕是否开启超管过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuSuperManager(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The super manager switch is read from settings inside the delegate on the UI
                // thread.
                window.ReadDanmuSuperManagerCheckBox.IsChecked = settings.FindReadDanmuSuperManager();
            }));
        }
        /// <summary>
        /// 初始化弹幕是否开启观众过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuAudience(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The audience switch is loaded the same way as the other role switches.
                window.ReadDanmuAudienceCheckBox.IsChecked = settings.FindReadDanmuAudience();
            }));
        }
        /// <summary>
        /// 初始化弹幕开启等级开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuMinLevel(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // One captured flag drives both the checkbox and the visibility of the level value
            // panel.
            bool levelEnable = settings.FindReadDanmuMinLevel();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuMinLevelCheckBox.IsChecked = levelEnable;
                window.ReadDanmuMinLevelWrapPanel.Visibility = levelEnable ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 初始化弹幕等级
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuLevel(MainWindow window,Settings settings, ClientProxy clientProxy)
        {
            // An empty readDict would make GetLevelModel's fallback throw, and there would be no
            // items to choose from, so the method stops here.
            if (null == window || null == settings || null == readDict || readDict.Count == 0)
            {
                return;
            }

            // The dictionary itself becomes the item source, so each item is a key/value pair,
            // with the key used as the selected value.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuLevelComboBox.ItemsSource = readDict;
                window.ReadDanmuLevelComboBox.DisplayMemberPath = "Value";
                window.ReadDanmuLevelComboBox.SelectedValuePath = "Key";
            }));

            // The saved level is the per-platform JSON list that GetLevelJson produces.
            string levelModelJson = settings.FindReadDanmuLevel();
            LevelModel readLevelModel = GetLevelModel(levelModelJson, clientProxy);
            
            // Null here only when clientProxy is null; otherwise GetLevelModel returns a saved
            // entry or the first-entry fallback.
            if (null == readLevelModel)
            {
                return;
            }
            // Queued after the ItemsSource delegate at the same priority, so the items already
            // exist when SelectedValue is matched against the keys.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuLevelComboBox.SelectedValue = readLevelModel.Level;
            }));
        }
        /// <summary>
        /// 初始化弹幕开启黑名单开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuShield(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            //禁言
            bool blankEnable = settings.FindReadDanmuShield();
            // The same flag shows or hides the word list, the import button and the export button
            // together with the checkbox state.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadDanmuShieldCheckBox.IsChecked = blankEnable;
                window.ReadDanmuShieldWordsTextBox.Visibility = blankEnable ? Visibility.Visible : Visibility.Collapsed;
                window.ReadImportButton.Visibility = blankEnable ? Visibility.Visible : Visibility.Collapsed;
                window.ReadExportButton.Visibility = blankEnable ? Visibility.Visible : Visibility.Collapsed;
            }));
            

        }
        /// <summary>
        /// 初始化弹幕屏蔽字
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadDanmuShieldWords(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The saved words are written into the text box even when the shield switch is off
                // and the box is collapsed.
                window.ReadDanmuShieldWordsTextBox.Text = settings.FindReadDanmuShieldWords();
            }));
            
        }
        #region 礼物部分 不变
        /// <summary>
        /// 初始化礼物开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftFlag(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The gift switch is loaded independently of the danmu switch.
                window.ReadGiftFlagCheckBox.IsChecked = settings.FindReadGiftEnable();
            }));
        }
        /// <summary>
        /// 初始化缓存条数
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftCache(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // The gift cache count is shown as plain text with no range checks.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                //缓存
                window.ReadGiftCacheTextBox.Text = Convert.ToString(settings.FindReadGiftCache());
            }));
        }
        /// <summary>
        /// 初始化播报CD时间
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftCd(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // The gift CD is written as the saved integer, unformatted.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                //CD
                window.ReadGiftCdTextBox.Text = Convert.ToString(settings.FindReadGiftCd());
            }));
        }
        /// <summary>
        /// 初始化礼物播报format
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftFormat(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // Gift format handling matches the danmu format: empty keeps the current text,
            // otherwise the marker is replaced with real line breaks.
            if (!string.IsNullOrEmpty(settings.FindReadGiftFormat()))
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    window.ReadGiftFormatTextBox.Text = settings.FindReadGiftFormat()
                    .Replace(DanmuConfig.NEW_LINE, System.Environment.NewLine);
                }));
            }
        }
        /// <summary>
        /// 初始化礼物是否开启大咖播报
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftVip(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The VIP switch for gift reading is set on the UI thread.
                window.ReadGiftVipCheckBox.IsChecked = settings.FindReadGiftVip();
            }));
        }
        /// <summary>
        /// 初始化是否开启免费礼物播报
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftFree(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // Free and paid gift reading are separate switches, each loaded on its own.
                window.ReadGiftFreeCheckBox.IsChecked = settings.FindReadGiftFree();
            }));
        }
        /// <summary>
        /// 初始化是否开启付费礼物播报
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftPay(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The paid-gift switch is set without regard to the value threshold loaded below.
                window.ReadGiftPayCheckBox.IsChecked = settings.FindReadGiftPay();
            }));
        }
        /// <summary>
        /// 初始化付费礼物值
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftValue(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The paid-gift threshold is shown as a plain number.
                window.ReadGiftValueTextBox.Text = Convert.ToString(settings.FindReadGiftValue());
                // The currency label comes from the ClientProxy singleton at the time the delegate
                // runs, not from a proxy passed in by the caller.
                window.DefaultCurrencyTextBlock.Text = ClientProxy.Instance().DefaultCurrency.Name;
            }));
        }
        /// <summary>
        /// 初始化礼物合并开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftMerge(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The merge switch and the merge interval below are loaded separately.
                window.ReadGiftMergeCheckBox.IsChecked = settings.FindReadGiftMerge();
            }));
        }
        /// <summary>
        /// 初始化两次礼物播报合并时间
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftMergeSeconds(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The interval between two gift announcements to be merged is shown as saved.
                window.ReadGiftMergeSecondsTextBox.Text = Convert.ToString(settings.FindReadGiftMergeSeconds());
            }));
        }
        /// <summary>
        /// 初始化礼物是否开启角色过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftRole(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            // As with danmu, the role flag is captured before queuing so the checkbox and the
            // panel agree.
            bool role = settings.FindReadGiftRole();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                window.ReadGiftRoleCheckBox.IsChecked = role;
                // The gift role panel is shown only while gift role filtering is on.
                window.ReadGiftRoleWrapPanel.Visibility = role ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 初始化礼物是否开启主播过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftAnchor(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The gift anchor switch is loaded independently of the role flag.
                window.ReadGiftAnchorCheckBox.IsChecked = settings.FindReadGiftAnchor();
            }));
        }
        /// <summary>
        /// 初始化礼物是否开启房管过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftRoomManager(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The gift room manager switch is set from settings on the UI thread.
                window.ReadGiftRoomManagerCheckBox.IsChecked = settings.FindReadGiftRoomManager();
            }));
        }
        /// <summary>
        /// 初始化礼物是否开启超管过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftSuperManager(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The gift super manager switch follows the same pattern as the other role
                // switches.
                window.ReadGiftSuperManagerCheckBox.IsChecked = settings.FindReadGiftSuperManager();
            }));
        }
        /// <summary>
        /// 初始化礼物是否开启观众过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindReadGiftAudience(MainWindow window, Settings settings)
        {
            if (null == window || null == settings)
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The gift audience switch is the last of the gift role switches and is loaded the
                // same way.
                window.ReadGiftAudienceCheckBox.IsChecked = settings.FindReadGiftAudience();
            }));
        }
        #endregion
    }
}
