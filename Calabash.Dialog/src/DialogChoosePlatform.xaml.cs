/*
 * Runs a WPF dialog where the user picks a live platform and a room name, grouped into scene tabs,
 * and reports the choice through callbacks. Scene settings and room history are read from JSON
 * when their path properties are set. They are edited in memory through CurrentRoom, which is
 * mirrored into the selected SceneElement, and written back when the window closes. Show builds
 * one platform block per listed platform, and Loaded draws the tabs for the chosen SceneModel and
 * the history labels. The OK button checks the input, may resolve a link, then starts a background
 * progress loop and calls OnChoosed. Outside code ends that loop through SetStartingStatus or
 * RestoreOKButtonStartingStatus, and a 10-second timeout calls OnRetry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalabashTools;
using Calabash.Dialog.Widget;
using Calabash.Dialog.Model;
using System.Windows.Media;
using Calabash.Dialog.BLL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using DanmuPro.Model.Enum;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogChoosePlatform.xaml 的交互逻辑
    /// </summary>
    public partial class DialogChoosePlatform : Window,IDialog
    {
        /// <summary>
        /// Time limit for one start attempt. The progress loop compares elapsed milliseconds
        /// against it every 50 ms, then restores the button to a retry state and raises OnRetry.
        /// </summary>
        private const int MAX_STARTUP_WAITTING_MILLIS = 10000;
        /// <summary>
        /// Limit on tab items, counting the trailing "+" tab. The add tab collapses once the count
        /// exceeds it, so at most six scenes can be added through the UI.
        /// </summary>
        private const int MAX_TAB_COUNT = 6;
        /// <summary>
        /// Value written into the history's Max every time HistoryPath is set, replacing whatever
        /// the JSON file held.
        /// </summary>
        private const int DEFAULT_MAX_ROOMLIST = 5;
        private IList<string> _platforms;
        private Style _radioButtonStyle;
        private SceneSettingModel _scenesModel;
        private string _scenePath = "scenes.json";
        /// <summary>
        /// Becomes true only when AddSceneTabViews has added the "+" tab, which happens only in
        /// multiple-scene mode. Until then the tab selection handler ignores events, including
        /// those raised while tabs are being built.
        /// </summary>
        private bool _isLoaded;
        private PlatformHistory _history;
        private string _historyPath = "";
        private SceneModel _sceneModel = SceneModel.Multiple;
        private StartingStatus _startingStatus;
        /// <summary>
        /// Counts timed-out start attempts for the life of the window; each timeout increments it
        /// before passing it to OnRetry.
        /// </summary>
        private int _retryTimes;
        private string _roomLabelStyle = "";
        private int _SecneRoomNameMaxLength = 32;
        /// <summary>
        /// Number of 111-pixel platform columns; Loaded multiplies it into the platform panel
        /// width.
        /// </summary>
        private int _platformColumn = 6;
        /// <summary>
        /// The constructor runs Initialize, which loads scenes from the default "scenes.json" path.
        /// A later ScenePath assignment replaces that model with the one read from the new path.
        /// </summary>
        internal DialogChoosePlatform()
        {
            // The named XAML controls must exist before Initialize clears PlatformPickPanel.
            InitializeComponent();
            Initialize();
        }
        /// <summary>
        /// 房间记录存储路径
        /// </summary>
        public String HistoryPath
        {
            get { return _historyPath; }
            set
            {
                // The stored path is also where SaveRoomHistory writes, so this setter must run
                // before the window closes for history to persist.
                _historyPath = value;
                /* 读取历史房间和场景 */
                _history = SerializeJson<PlatformHistory>.Instance(FileIO.ReadFromFile(_historyPath));
                // If the file is missing or does not deserialize, history starts empty instead of
                // null. RefreshRoomHistoryView and SaveRoomHistory can then use it.
                if (null == _history)
                {
                    _history = new PlatformHistory();
                }
                _history.Max = DEFAULT_MAX_ROOMLIST;
            }
        }
        /// <summary>
        /// 场景设置存储路径（场景可以设定直播平台和直播间号）
        /// </summary>
        public String ScenePath
        {
            set
            {
                // Later saves go to the same path, so SaveScenesModel overwrites the file that was
                // read here.
                _scenePath = value;
                _scenesModel = SerializeJson<SceneSettingModel>.Instance(FileIO.ReadFromFile(_scenePath));
                // When nothing deserializes, one selected scene titled "场景1" with an empty
                // platform and room is created and saved at once. The file therefore exists from
                // first use.
                if (null == _scenesModel)
                {
                    _scenesModel = new SceneSettingModel();
                    SceneElement se = new SceneElement();
                    se.Title = "场景1";
                    se.Guid = GuidBLL.GetGuidPresuffix();
                    se.UniqueRoom = new Tools.Model.Protocol.UniqueRoom();
                    se.UniqueRoom.PlatformId = string.Empty;
                    se.UniqueRoom.RoomName = string.Empty;
                    se.Selected = true;
                    _scenesModel.Scenes.Add(se);
                    FileIO.Write2File(_scenePath, SerializeJson<SceneSettingModel>.ConvertJson(_scenesModel));
                }
            }
        }
        /// <summary>
        /// 场景模式设置
        /// </summary>
        public SceneModel SceneModel { get => _sceneModel; set => _sceneModel = value; }
        /// <summary>
        /// 确定按钮样式设置
        /// </summary>
        public Style OKButtonStyle
        {
            get => OKButton.Style;
            set => OKButton.Style = value;
        }
        /// <summary>
        /// 选项框样式设置
        /// </summary>
        public Style RadioButtonStyle { set => _radioButtonStyle = value; }
        /// <summary>
        /// 房间号Item样式
        /// </summary>
        public string RoomLabelStyle { get => _roomLabelStyle; set => _roomLabelStyle = value; }
        /// <summary>
        /// 房间号最大大小限制
        /// </summary>
        public int SecneRoomNameMaxLength { get => _SecneRoomNameMaxLength; set => _SecneRoomNameMaxLength = value; }
        /// <summary>
        /// 平台选择每行显示的平台数量
        /// </summary>
        public int PlatformColumn { get => _platformColumn; set => _platformColumn = value; }
        /// <summary>
        /// 皮肤设置
        /// </summary>
        public Skin Skin
        {
            set
            {
                // Each optional part is applied only when its string is non-empty, and icon URIs
                // must be absolute. Any exception skips every assignment after it. For example, a
                // missing ButtonStyle resource makes FindResource throw, so RoomLabelStyle is left
                // unchanged.
                try
                {
                    /* 系统窗口图标 */
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                        Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    /* 直播平台标志设置 */
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                        LogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    /* 边框颜色设置*/
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                        TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    /* 内部框颜色设置*/
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        // One converted color is shared by the window border, the platform and
                        // room borders, and the room text box border.
                        System.Windows.Media.Color convert = ColorUtils.Convert(value.FrameBackground);
                        BorderBrush = new SolidColorBrush(convert);
                        /* 边框颜色 */
                        this.ChoosePlatfromBorder.BorderBrush = new SolidColorBrush(convert);
                        this.RoomBorder.BorderBrush = new SolidColorBrush(convert);
                        this.SecneRoomNameTextBox.BorderBrush = new SolidColorBrush(convert);
                    }
                    /* 确定按钮样式*/
                    OKButtonStyle = FindResource(value.ButtonStyle) as Style;
                    /* 房间号历史样式*/
                    RoomLabelStyle = value.RoomLabelStyle;
                }
                catch { }
            }
        }
        /// <summary>
        /// 启动状态
        /// </summary>
        public StartingStatus SetStartingStatus { set => _startingStatus = value; }
        /// <summary>
        /// 平台选择完成回调
        /// </summary>
        public Action<SceneSettingModel, PlatformHistory> OnChoosed;
        /// <summary>
        /// 关闭回调
        /// </summary>
        public Action OnClose;
        /// <summary>
        /// 重试回调
        /// </summary>
        public Action<int> OnRetry;
        /// <summary>
        /// 当前房间
        /// </summary>
        public Tools.Model.Protocol.UniqueRoom CurrentRoom { get; set; }
        /// <summary>
        /// 平台列表
        /// </summary>
        public IList<string> DisplayPlatformList { get => _platforms; set => _platforms = value; }
        /// <summary>
        /// 保存场景设置信息（场景设置会保存在这里）
        /// </summary>
        public void SaveScenesModel()
        {
            // Writes the current in-memory scenes, including room names and platform ids mirrored
            // from CurrentRoom, to the path last given to ScenePath or the default.
            if (null == _scenesModel) return;
            FileIO.Write2File(_scenePath, _scenesModel.Serialize());
        }
        /// <summary>
        /// 保存历史选择房间信息（最近选择的房间会保存在这里）
        /// </summary>
        public void SaveRoomHistory()
        {
            // Adds CurrentRoom to the history before saving, so the room in use at close time
            // becomes part of the persisted history.
            if (null == _history || null == CurrentRoom) return;
            _history.Add(CurrentRoom);
            String json = _history.Serialize();
            FileIO.Write2File(HistoryPath, json);
        }
        /// <summary>
        /// 恢复确定按钮到初始状态
        /// </summary>
        /// <param name="content">按钮显示文字</param>
        public void RestoreOKButtonStartingStatus(string content) { 
            /* 启动状态 */
            _startingStatus = StartingStatus.UnStart;

            // Button text and the enabled state are changed through Refresh, because this method
            // is also called from the background progress task.
            this.Refresh(() =>
            {
                /* 启动按钮显示 */
                OKButton.Content = content;
                /* 更新界面视图可操作 */
                RefreshViewEnable();
            });
        }
        /// <summary>
        /// 平台变更后刷新房间号标签和房间号显示
        /// </summary>
        public void RefreshRoomLabelByPlatformChanged()
        {
            /* 根据场景模式模式刷新*/
            ClearRoomLabel();
            // ClearRoomLabel must come first because RefreshRoomHistoryView only appends labels.
            RefreshRoomHistoryView();
        }
        /// <summary>
        /// 显示窗口
        /// </summary>
        public void Show()
        {
            // Platform blocks are built before the window is shown. Window_Loaded can then style
            // them and check the one matching the selected scene; DisplayPlatformList must
            // therefore be set before Show.
            InitializePlatforms();
            base.Show();
        }
        /// <summary>
        /// 创建场景设置模型
        /// </summary>
        /// <returns></returns>
        private SceneElement CreateNewSceneModel()
        {
            // Selected is true for the new scene, but other scenes keep their flags until the tab
            // selection handler runs RefreshSceneSettings with the new guid.
            return new SceneElement
            {
                Title = NewSceneTitle(),
                Guid = GuidBLL.GetGuidPresuffix(),
                Selected = true,
                UniqueRoom = new Tools.Model.Protocol.UniqueRoom()
            };
        }
        /// <summary>
        /// 平台初始化（根据传入的平台列表渲染出选项列表）
        /// </summary>
        private void InitializePlatforms()
        {
            if (null == _platforms) return;
            foreach (string key in _platforms)
            {
                // Ids with no entry in the platform mapping are skipped silently, so the panel may
                // hold fewer blocks than the list has entries.
                if (PlatformsMappingExtention.Platforms.ContainsKey(key))
                    PlatformPickPanel.Children.Add(CreatePlatformBlock(PlatformsMappingExtention.Platforms[key]));
            }
        }
        /// <summary>
        /// 新增场景卡片
        /// </summary>
        internal void AddNewScene()
        {
            // The model entry is added before the tab is inserted, so NewSceneTitle, which ran
            // while the scene was created, counted only the earlier scenes.
            SceneElement se = CreateNewSceneModel();
            /* 场景参数模型 */
            _scenesModel.Scenes.Add(se);
            /* 添加场景卡片 */
            ScenePickTabControl.Items.Insert(ScenePickTabControl.Items.Count - 1, CreateNewTabItem(se));
            /* 重置选中下标 */
            ResetSelectedIndex();
            /* 清理界面数据 */
            CleanScenePanel();
            /* 刷新窗口大小 */
            RefreshSceneAddItemVisibility();
        }
        /// <summary>
        /// 删除场景卡片
        /// </summary>
        internal void RemoveSceneByGuid(string guid)
        {
            /* 移除数据配置 */
            RemoveSceneSetting(guid);
            /* 移除窗口上的标签 */
            RemoveSceneTabItem(guid);
            /* 重置选中下标 */
            ResetSelectedIndex();
            /* 刷新窗口大小 */
            RefreshSceneAddItemVisibility();
        }
        /// <summary>
        /// 判断并且处理抖音平台下的主播传入字符串
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool DouyinUrlProcess(string text)
        {
            try {
                // Text that does not start with "http" is accepted as typed and counts as success.
                // Only link input is resolved here.
                if (text.StartsWith("http")) {
                    /* 根据传入的网页地址获取跳转后的状态 */
                    var webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(text);
                    webRequest.Method = "GET";
                    // The GET follows redirects, and the last path segment of the final URI
                    // becomes the room name. For example, a final path "/a/b/12345" splits into
                    // "", "a", "b", "12345" and yields "12345".
                    string[] resultAry = webRequest.GetResponse().ResponseUri.AbsolutePath.Split('/');
                    string douyinRoomName = resultAry[resultAry.Length - 1];
                    // A final segment of "404" is taken as an unknown room; a warning is shown and
                    // the caller does not start.
                    if ("404".Equals(douyinRoomName))
                    {
                        /* 警告窗口 */
                        Warning("当前房间号不正确，请检查后重试","房间号错误");
                        return false;
                    }
                    /* 重定向获取roomId， */
                    CurrentRoom.RoomName = douyinRoomName;
                    /* 修改房间号 */
                    ModifyRoomName();
                    return true;    
                }
                return true;
            } catch(Exception _)
            {
                /* 警告窗口 */
                Warning("当前房间号不正确，请检查后重试","房间号错误");
                return false;
            }
        }
        /// <summary>
        /// 窗口加载完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a platform list nothing is drawn, including tabs, history and the room text.
            if (null == _platforms)
                return;
            /* 根据场景模式渲染窗口 */
            RefreshSceneTabByModel();
            /* 刷新选项 */
            RefreshPlatformsVisibility();
            /* 渲染房间号 */
            if (null != CurrentRoom)
                SecneRoomNameTextBox.Text = CurrentRoom.RoomName;
            /* 渲染历史房间号 */
            RefreshRoomHistoryView();
            /* 渲染历史标签选中 */
            RefreshRoomLabelSelected();
            /* 房间号长度设置 */
            SecneRoomNameTextBox.MaxLength = this.SecneRoomNameMaxLength;
            /* 更新列数 */
            PlatformPickPanel.Width = this.PlatformColumn * 111;
        }
        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Scenes are saved before history. SaveRoomHistory also adds CurrentRoom to the
            // history as it saves.
            SaveScenesModel();
            SaveRoomHistory();
        }
        /// <summary>
        /// 确定按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order: platform first, then room name. Each failure shows its own
            // warning and leaves the status untouched.
            if(string.IsNullOrEmpty(CurrentRoom.PlatformId))
            {
                Warning("未选择平台，请检查后重试", "未选择平台");
                return;
            }

            if (string.IsNullOrEmpty(CurrentRoom.RoomName))
            {
                Warning("当前房间号为空，请检查后重试","房间号为空");
                return;
            }
            // This platform id accepts a link that must be resolved to a room name before
            // starting. The progress loop and callback run only when resolution succeeds.
            if ("DouYin".Equals(CurrentRoom.PlatformId))
            {
                if (DouyinUrlProcess(SecneRoomNameTextBox.Text.Trim()))
                {
                    /* 显示启动进度, SDK工作状态由外部修改*/
                    UpdateStartingButtonStatus();
                    /* 回调回去 */
                    OnChoosed?.Invoke(_scenesModel, _history);
                }
            }
            else
            {
                /* 显示启动进度 , SDK工作状态由外部修改*/
                UpdateStartingButtonStatus();
                /* 回调回去 */
                OnChoosed?.Invoke(_scenesModel, _history);
            }
        }
        /// <summary>
        /// 快手帮助点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KuaishouHelp_Click(object sender, RoutedEventArgs e)
        {
            Network.OpenSiteByDefaultBrowser("https://docs.example/kuaishou-room-help#");
        }
        /// <summary>
        /// 更新按钮状态，跟随SDK启动状态
        /// </summary>
        private void UpdateStartingButtonStatus()
        {
            // process is the number of dots shown next. It cycles 0, 1, 2, 3 and wraps through
            // maxProcess, so the label runs "", ".", "..", "..." and repeats.
            int process = 0, maxProcess = 4;
            _startingStatus = StartingStatus.Starting;/* 启动状态 */
            /* 启动时间戳 */
            long startupMillis = DateTimeBLL.CurrentMillisStamp();
            // The loop runs on a background task and reads _startingStatus, which the UI thread
            // and outside callers change. Control updates go through Refresh.
            new TaskFactory().StartNew(() =>
            {
                string suffix = "";
                do
                {
                    suffix = "";
                    for (int i = 0; i < process; i++)
                    {
                        suffix += ".";
                    }
                    process++;
                    process %= maxProcess;
                    /* 实时刷新启动状态 */
                    this.Refresh(() =>
                    {
                        /* 启动按钮显示 */
                        OKButton.Content = StartingStatus.Starting == _startingStatus ? string.Format("启动中{0}", suffix) : "确定"; ;
                        /* 更新界面视图可操作 */
                        RefreshViewEnable();
                    });
                    /* 1秒刷新一次*/
                    for (int i = 0; i < 20; i++)
                    {
                        Thread.Sleep(50);
                        // After 10 seconds the button is restored with "重试" and OnRetry gets the
                        // incremented count. Because the status is now UnStart, the following
                        // check breaks the inner loop and the outer loop ends.
                        if (DateTimeBLL.CurrentMillisStamp() - startupMillis > MAX_STARTUP_WAITTING_MILLIS)
                        {
                            /* 恢复到添加前状态 */
                            RestoreOKButtonStartingStatus("重试");
                            /* 重试回调 */
                            OnRetry?.Invoke(++_retryTimes);
                        }
                        // Polling every 50 ms lets an outside status change end the loop within
                        // about one tick, instead of after the full one-second step.
                        if (StartingStatus.Starting != _startingStatus)
                            break;
                    }
                } while (StartingStatus.Starting == _startingStatus);
            });
        }
        /// <summary>
        /// 刷新按钮是否可操作
        /// </summary>
        private void RefreshViewEnable()
        {
            /* 根据启动状态设置相关UI的使能*/
            OKButton.IsEnabled = StartingStatus.Starting != _startingStatus;
            // While starting, tabs, platform choice, room text and the OK button are all locked,
            // so the scene data passed to OnChoosed cannot change underneath it.
            ScenePickTabControl.IsEnabled = StartingStatus.Starting != _startingStatus;
            PlatformPickPanel.IsEnabled = StartingStatus.Starting != _startingStatus;
            SecneRoomNameTextBox.IsEnabled = StartingStatus.Starting != _startingStatus;
        }

        /// <summary>
        /// 场景设置页卡点击选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScenePickTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored until the tabs are fully built in multiple-scene mode. In single or no-scene
            // mode this flag is never set, so tab selection does nothing here.
            if (null == _scenesModel || !_isLoaded) return;
            /* 阻止最后一个加号被选中的事件 */
            ShieldTabItemSelected();
            TabItem card = ScenePickTabControl.SelectedItem as TabItem;
            // The "+" tab has no Tag. If it stays selected, the handler stops here, leaving the
            // model's selection as it was.
            if (null == card || null == card.Tag) return;
            /* 刷新场景设置模型，当前选中项为选中状态 */
            RefreshSceneSettings(card.Tag.ToString());
            /* 渲染平台和房间号 */
            RefreshRoomInfo();
        }
        /// <summary>
        /// 房间号TextBox输土变化的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecneRoomNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Also runs when code sets the text, such as in RefreshRoomInfo, a label click or
            // clearing the panel. Every text change reaches CurrentRoom and the selected scene.
            CurrentRoom.RoomName = SecneRoomNameTextBox.Text.Trim();
            /* 修改场景设置模型 */
            ModifyRoomName();
        }
        /// <summary>
        /// 顶部拖动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Only raises the callback; closing the window, and the save in Window_Closing, depend
            // on what the owner does.
            OnClose?.Invoke();
        }
        /// <summary>
        /// 修改场景设置模型
        /// </summary>
        private void ModifyRoomName()
        {
            // The room name goes to whichever scene is flagged Selected. If none is flagged, only
            // CurrentRoom changes.
            if (null == _scenesModel) return;
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (null == se || null == se.UniqueRoom) return;
            se.UniqueRoom.RoomName = CurrentRoom.RoomName;
        }
        /// <summary>
        /// 窗口初始化
        /// </summary>
        private void Initialize()
        {
            /* 清空子控件数据 */
            PlatformPickPanel.Children.Clear();
            /* 场景设置数据模型初始化 */
            InitSceneSettingModel();
            /* 初始化当前房间对象 */
            InitializeCurrntRoom();
        }
        /// <summary>
        /// 清除所有选中平台
        /// </summary>
        private void CleanScenePlatformId()
        {
            // Every child is cast to PlatformBlock, so this relies on the panel holding only
            // blocks made by CreatePlatformBlock.
            foreach (Object child in PlatformPickPanel.Children)
            {
                ((PlatformBlock)child).PlatformRadioButton.IsChecked = false;
            }
        }
        /// <summary>
        /// 读取场景配置文件
        /// </summary>
        private void InitSceneSettingModel()
        {
            if (string.IsNullOrEmpty(_scenePath))
                return;
            string readFromFile = FileIO.ReadFromFile(_scenePath);
            // An empty file gives a model with no scenes, unlike the ScenePath setter, which adds
            // and saves a default scene.
            _scenesModel = string.IsNullOrEmpty(readFromFile) ? new SceneSettingModel() : SerializeJson<SceneSettingModel>.Instance(readFromFile);
        }
        /// <summary>
        /// 初始化房间对象
        /// </summary>
        private void InitializeCurrntRoom()
        {
            if (null == CurrentRoom)
                CurrentRoom = new Tools.Model.Protocol.UniqueRoom();
        }
        /// <summary>
        /// 清除场景页卡
        /// </summary>
        private void CleanSceneTabView()
        {
            // Removes the "+" tab too; the Add methods recreate what each mode needs.
            ScenePickTabControl.Items.Clear();
        }
        /// <summary>
        /// 刷新场景增加页卡的显示
        /// </summary>
        private void RefreshSceneAddItemVisibility()
        {
            (ScenePickTabControl.Items[ScenePickTabControl.Items.Count - 1] as TabItem).Visibility = ScenePickTabControl.Items.Count > MAX_TAB_COUNT ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// 增加所有场景页卡
        /// </summary>
        private void AddSceneTabViews()
        {
            // Tabs are queued through Refresh in model order. The last scene flagged Selected wins
            // the index, and the index stays -1 when none is flagged.
            if (null == _scenesModel) return;
            int index = -1, selectedIndex = -1;
            foreach (SceneElement se in _scenesModel.Scenes)
            {
                index++;
                selectedIndex = se.Selected ? index : selectedIndex;
                this.Refresh(() =>
                {
                    ScenePickTabControl.Items.Add(CreateNewTabItem(se));
                });
            }
            /* 增加新增页卡 */
            this.Refresh(() =>
            {
                ScenePickTabControl.Items.Add(CreateAddTabItem());
                // The flag is set before SelectedIndex is assigned, so the selection handler runs
                // for the restored selection and renders that scene.
                _isLoaded = true;
                ScenePickTabControl.SelectedIndex = selectedIndex;
                /* 更新添加页卡的展示状态 */
                RefreshSceneAddItemVisibility();
            });
        }
        /// <summary>
        /// 增加唯一场景页卡
        /// </summary>
        private void AddSingleSceneTabViews()
        {
            // Only the first scene becomes a tab, with the style that has no remove button, and no
            // "+" tab is added.
            if (null == _scenesModel) return;
            int index = -1, selectedIndex = -1;
            foreach (SceneElement se in _scenesModel.Scenes)
            {
                index++;
                selectedIndex = se.Selected ? index : selectedIndex;
                this.Refresh(() =>
                {
                    ScenePickTabControl.Items.Add(CreateNewTabItemNoX(se));
                });
                break;
            }
        }
        /// <summary>
        /// 刷新场景改页卡的显示
        /// </summary>
        private void RefreshSceneTabView()
        {
            /* 清除所有页卡 */
            CleanSceneTabView();
            /* 增加所有场景页卡 */
            AddSceneTabViews();
        }
        /// <summary>
        /// 刷新场景改页卡的显示
        /// </summary>
        private void RefreshSceneTabSingle()
        {
            /* 清除所有页卡 */
            CleanSceneTabView();
            /* 增加唯一场景页卡 */
            AddSingleSceneTabViews();
        }
        /// <summary>
        /// 房间信息渲染
        /// </summary>
        /// <param name="se"></param>
        private void RefreshRoomInfo(SceneElement se)
        {
            // Setting the text raises TextChanged, which copies the same name back into
            // CurrentRoom and the selected scene.
            if (null == se || null == se.UniqueRoom) return;
            this.Refresh(() =>
            {
                /* 房间号渲染 */
                SecneRoomNameTextBox.Text = se.UniqueRoom.RoomName;
                /* 平台选择 */
                /* 清空已选中 */
                if (string.IsNullOrEmpty(se.UniqueRoom.PlatformId))
                {
                    CleanScenePlatformId();
                    CurrentRoom.PlatformId = string.Empty;
                    // Exits only this queued action: with no platform, all radio buttons are
                    // cleared and CurrentRoom's platform is blanked.
                    return;
                }
                foreach (Object child in PlatformPickPanel.Children)
                {
                    PlatformBlock pb = child as PlatformBlock;
                    // Compares against each radio button's Tag, which holds the platform id;
                    // matching is exact and case-sensitive.
                    if (se.UniqueRoom.PlatformId.Equals(pb.PlatformRadioButton.Tag.ToString()))
                    {
                        pb.PlatformRadioButton.IsChecked = true;
                    }
                }
            });
        }
        /// <summary>
        /// 创建新页卡
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private TabItem CreateNewTabItem(SceneElement element)
        {
            // Tag holds the scene guid. The selection handler and RemoveSceneTabItem use it to
            // find the scene for a tab.
            TabItem tr = new TabItem
            {
                Header = element.Title,
                Tag = element.Guid,
                Margin = new Thickness(0, 0, 0, 0),
                Style = TryFindResource("SceneRemoveTabItemStyle") as Style,
                BorderBrush = null,
                Foreground = Brushes.Black,
                FontSize = 12,
                BorderThickness = new Thickness(0, 0, 0, 0),
                IsHitTestVisible = true,
                Background = null,
                Cursor = Cursors.Hand,
                Width = 80,
                Height = 30,
                HorizontalAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalContentAlignment = HorizontalAlignment.Left,
                FontWeight = FontWeights.Normal
            };
            if (element.Selected)
            {
                // Selecting the tab for the flagged scene also renders its room and platform
                // immediately, before any selection event.
                tr.IsSelected = true;
                RefreshRoomInfo(element);
            }
            return tr;
        }
        /// <summary>
        /// 创建新页卡
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private TabItem CreateNewTabItemNoX(SceneElement element)
        {
            // Same as CreateNewTabItem apart from the style key, which is used for the
            // single-scene tab.
            TabItem tr = new TabItem
            {
                Header = element.Title,
                Tag = element.Guid,
                Margin = new Thickness(0, 0, 0, 0),
                Style = TryFindResource("SceneTabItemStyle") as Style,
                BorderBrush = null,
                Foreground = Brushes.Black,
                FontSize = 12,
                BorderThickness = new Thickness(0, 0, 0, 0),
                IsHitTestVisible = true,
                Background = null,
                Cursor = Cursors.Hand,
                Width = 80,
                Height = 30,
                HorizontalAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalContentAlignment = HorizontalAlignment.Left,
                FontWeight = FontWeights.Normal
            };
            if (element.Selected)
            {
                tr.IsSelected = true;
                RefreshRoomInfo(element);
            }
            return tr;
        }
        /// <summary>
        /// 创建新增页卡
        /// </summary>
        /// <returns></returns>
        private TabItem CreateAddTabItem()
        {
            // Has no Tag, so the selection handler and RemoveSceneTabItem pass it over.
            // FindResource throws if the style key is not found.
            return new TabItem
            {
                Header = "+",
                Margin = new Thickness(0, 0, 0, 0),
                Style = FindResource(Encrypt.TEXT("SceneAddTabItemStyle")) as Style,
                BorderBrush = null,
                Foreground = Brushes.Black,
                FontSize = 12,
                BorderThickness = new Thickness(0, 0, 0, 0),
                IsHitTestVisible = true,
                Background = null,
                Cursor = Cursors.Hand,
                Width = 40,
                Height = 30,
                HorizontalAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalContentAlignment = HorizontalAlignment.Left,
                FontWeight = FontWeights.Normal,
                IsSelected = false
            };
        }
        /// <summary>
        /// 刷新平台标识
        /// </summary>
        private void RefreshPlatformsVisibility()
        {
            // A block is made visible and restyled only when its first grid child is a RadioButton
            // whose Tag is in the platform list. Other blocks keep their XAML visibility.
            UIElementCollection elements = PlatformPickPanel.Children;
            for (int pi = 0; pi < elements.Count; pi++)
            {
                if (elements[pi] is PlatformBlock)
                {
                    PlatformBlock pb = elements[pi] as PlatformBlock;
                    UIElementCollection pElements = pb.PlatformGrid.Children;
                    if (pElements[0] is RadioButton)
                    {
                        RadioButton rb = pElements[0] as RadioButton;
                        if (rb.Tag != null)
                        {
                            string platform = rb.Tag.ToString();
                            if (ContainsPlatform(platform))
                            {
                                pb.Visibility = Visibility.Visible;
                                if (null != _radioButtonStyle)
                                    rb.Style = _radioButtonStyle;
                                Console.WriteLine(platform);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 当前平台是否在配置文件中
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        private bool ContainsPlatform(string platform)
        {
            // Linear, exact and case-sensitive match against DisplayPlatformList.
            foreach (string key in _platforms)
            {
                if (key.Equals(platform)) return true;
            }
            return false;
        }
        /// <summary>
        /// 修改场景平台ID
        /// </summary>
        private void ModifyPlatformId()
        {
            // Copies the picked platform into the selected scene. The history view that follows
            // reads the platform from the scene model, so it must run after this.
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (null == se || null == se.UniqueRoom) return;
            se.UniqueRoom.PlatformId = CurrentRoom.PlatformId;
        }
        /// <summary>
        /// 刷新连接魔盒提示
        /// </summary>
        private void RefreshAttentionTextBlock()
        {
            /* 是否能够正常展示连接魔盒提示 */
            bool display = false;
            String text = "";
            /* 刷新提示 */
            DialogBLL.ModifyConnectTipDisplayFlag(CurrentRoom, ref display, ref text);
            AttentionTextBlock.Visibility = display ? Visibility.Visible : Visibility.Hidden;
            AttentionTextBlock.Text = text;
        }
        /// <summary>
        /// 前一个选中下标
        /// </summary>
        private int _lastSelectedIndex = -1;
        /// <summary>
        /// 阻止增加页卡控件被选中
        /// </summary>
        private void ShieldTabItemSelected()
        {
            // The "+" tab is always last, so an index at or past Count - 1 reverts to the previous
            // real tab. Setting SelectedIndex raises the selection event again.
            if (ScenePickTabControl.SelectedIndex >= ScenePickTabControl.Items.Count - 1)
                ScenePickTabControl.SelectedIndex = _lastSelectedIndex;
            else
                _lastSelectedIndex = ScenePickTabControl.SelectedIndex;
        }
        /// <summary>
        /// 刷新场景设置模型当前选中项
        /// </summary>
        /// <param name="tag"></param>
        private void RefreshSceneSettings(string tag)
        {
            foreach (SceneElement se in _scenesModel.Scenes)
            {
                // Makes exactly one scene selected when the tag matches a guid. A tag that matches
                // none clears every Selected flag.
                se.Selected = se.Guid.Equals(tag);
            }
        }
        /// <summary>
        /// 渲染平台和房间号
        /// </summary>
        private void RefreshRoomInfo()
        {
            SceneElement se = _scenesModel.SelectedSceneElement();
            RefreshRoomInfo(se);
        }
        /// <summary>
        /// 获取新标题"场景N+1"
        /// </summary>
        /// <returns></returns>
        private string NewSceneTitle()
        {
            if (null == _scenesModel)
                return "";
            String kSceneLabel = "场景";
            int maxSceneNumber = 0;
            foreach (SceneElement sceneElment in _scenesModel.Scenes)
            {
                // 判断是否是N+1格式
                int number = 0;
                /* 序号若不符合格式，number为0 */
                int.TryParse(sceneElment.Title.Replace(kSceneLabel, ""), out number);
                if (number > maxSceneNumber)
                    maxSceneNumber = number;
            }
            /* 判断最大场景数字 */
            return string.Format("{0}{1}", kSceneLabel, maxSceneNumber + 1);
        }
        /// <summary>
        /// 重置选中下标
        /// </summary>
        private void ResetSelectedIndex()
        {
            if (null == ScenePickTabControl || null == ScenePickTabControl.Items) return;
            int index = ScenePickTabControl.Items.Count - 2;
            // Picks the last real scene, just before "+". With only the "+" tab left, -1 is
            // clamped to 0, and ShieldTabItemSelected handles that selection.
            ScenePickTabControl.SelectedIndex = index < 0 ? 0 : index;
        }
        /// <summary>
        /// 清理房间号
        /// </summary>
        private void CleanSceneRoomName()
        {
            SecneRoomNameTextBox.Text = "";
        }
        /// <summary>
        /// 清理场景面板
        /// </summary>
        private void CleanScenePanel()
        {
            CleanScenePlatformId();
            CleanSceneRoomName();
        }
        /// <summary>
        /// 根据场景模式刷新窗口
        /// </summary>
        private void RefreshSceneTabByModel()
        {
            // Any SceneModel value other than these three leaves the tabs and room fields undrawn.
            switch (SceneModel)
            {
                case SceneModel.None:
                    RefreshSceneTitleWithNone();
                    break;
                case SceneModel.Single:
                    RefreshSceneTitleWithSignle();
                    break;
                case SceneModel.Multiple:
                    RefreshSceneTitleWithMultiple();
                    break;
            }
        }
        /// <summary>
        /// 无场景模式下刷新场景标题
        /// </summary>
        private void RefreshSceneTitleWithNone()
        {
            ScenePickTitleGrid.Visibility = Visibility.Collapsed;
            // No tabs are built, so the selected scene's platform and room are drawn directly from
            // the model.
            RefreshRoomInfo();
        }
        /// <summary>
        /// 单场景模式刷新场景标题
        /// </summary>
        private void RefreshSceneTitleWithSignle()
        {
            ScenePickTitleGrid.Visibility = Visibility.Visible;
            RefreshSceneTabSingle();
        }
        /// <summary>
        /// 多场景模式刷新场景标题
        /// </summary>
        private void RefreshSceneTitleWithMultiple()
        {
            ScenePickTitleGrid.Visibility = Visibility.Visible;
            RefreshSceneTabView();
        }
        /// <summary>
        /// 刷新历史房间标签
        /// </summary>
        private void RefreshRoomHistoryView()
        {
            // The room comes from the scene model, not from CurrentRoom, so the scene's platform
            // must already be updated when this runs.
            Tools.Model.Protocol.UniqueRoom room = DialogBLL.SelectedRoom(_scenesModel);
            if (!RoomAccess(room))
                return;
            RoomHistory roomHistory = _history.History[room.PlatformId];
            if (null == roomHistory)
                return;
            // Rooms are added from the end of the list to the start, so the last stored room
            // appears first in the wrap panel.
            for (int i = roomHistory.RoomList.Count - 1; i >= 0; i--)
            {
                AddNewRoomLabel(roomHistory.RoomList[i]);
            }
            /* 根据传入房间号设置选中 */
            RefreshRoomLabelSelected(room.RoomName);
        }
        /// <summary>
        /// 刷新条件判断
        /// </summary>
        /// <returns></returns>
        private bool RoomAccess(Tools.Model.Protocol.UniqueRoom room)
        {
            // Checks run in order, so ContainsKey sees only a non-empty platform id. The History
            // lookup that follows then finds an entry for that id.
            return room != null && _history != null && _history.History.Count != 0 && !string.IsNullOrEmpty(room.PlatformId) && _history.History.ContainsKey(room.PlatformId);
        }
        /// <summary>
        /// 添加一个房间标签
        /// </summary>
        /// <param name="roomName"></param>
        private void AddNewRoomLabel(String roomName) {
            RoomLabel label = new RoomLabel
            {
                Margin = new Thickness(0, 0, 5, 0),
                TextFontSize = 12,
                TextFontWeight = FontWeights.Normal,
                Text = roomName
            };
            // Each handler keeps the label and its name, so a click or removal acts on that label
            // alone, wherever it now sits.
            label.OnClick += new RoomLabel.Click(() =>
            {
                RoomLabelClicked(label, roomName);
            });
            label.OnRemove += new RoomLabel.Remove(() =>
            {
                RoomLabelRemoved(label, roomName);
            });
            /* 样式设置 */
            label.RadiusStyle = RoomLabelStyle;
            RoomHistoryWrapPanel.Children.Add(label);
        }
        /// <summary>
        /// 房间标签点击后
        /// </summary>
        /// <param name="label"></param>
        /// <param name="roomName"></param>
        private void RoomLabelClicked(RoomLabel label, string roomName)
        {
            /* 房間號 */
            SecneRoomNameTextBox.Text = roomName;
            /* 取消所有房间标签选中 */
            UnselectedAllRoomLabel();
            // Runs after the text update. The text change has already sent the name to CurrentRoom
            // and the selected scene.
            label.Selected = true;
        }
        /// <summary>
        /// 房间标签移除后
        /// </summary>
        /// <param name="label"></param>
        /// <param name="roomName"></param>
        private void RoomLabelRemoved(RoomLabel label, string roomName)
        {
            // The label goes first. History is then updated for the selected scene's platform, the
            // same platform the labels were built from.
            RemoveRoomLabel(label);
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (null == se || null == se.UniqueRoom) return;
            /* 更新数据持久化 */
            _history.Remove(new Tools.Model.Protocol.UniqueRoom
            {
                PlatformId = se.UniqueRoom.PlatformId,
                RoomName = roomName
            });
            /* 如果当前选中的是最后一个 */
            if (se.UniqueRoom.RoomName.Equals(roomName))
            {
                // When the removed room was in use, the scene switches to the platform history's
                // last remaining room, and both the text box and the label highlight follow it.
                String last = _history.History[se.UniqueRoom.PlatformId].LastRoomName();
                se.UniqueRoom.RoomName = last;
                /* 重新渲染标签列表上的Selected */
                RefreshRoomInfo();
                RefreshRoomLabelSelected(last);
            }
        }
        /// <summary>
        /// 取消所有标签选中
        /// </summary>
        private void UnselectedAllRoomLabel()
        {
            foreach (Object child in RoomHistoryWrapPanel.Children)
            {
                if (child is RoomLabel)
                {
                    (child as RoomLabel).Selected = false;
                }
            }
        }
        /// <summary>
        /// 清除所有房间号
        /// </summary>
        private void ClearRoomLabel()
        {
            RoomHistoryWrapPanel.Children.Clear();
        }
        /// <summary>
        /// 移除房间号
        /// </summary>
        /// <param name="label"></param>
        private void RemoveRoomLabel(RoomLabel label)
        {
            RoomHistoryWrapPanel.Children.Remove(label);
        }
        /// <summary>
        /// 按照场景设置中的字段刷新选中标签
        /// </summary>
        private void RefreshRoomLabelSelected()
        {
            /* 取消所有房间标签 */
            UnselectedAllRoomLabel();
            /* 置为选中 */
            SceneElement se = _scenesModel.SelectedSceneElement();
            if (null == se || null == se.UniqueRoom) return;

            foreach (Object child in RoomHistoryWrapPanel.Children)
            {
                // Only the first label whose text exactly matches the scene's room name is
                // highlighted, even if names repeat.
                if (child is RoomLabel && (child as RoomLabel).Text.Equals(se.UniqueRoom.RoomName))
                {
                    (child as RoomLabel).Selected = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 按照传入字段刷新选中标签
        /// </summary>
        private void RefreshRoomLabelSelected(string roomName)
        {
            /* 取消所有房间标签 */
            UnselectedAllRoomLabel();
            /* 置为选中 */
            foreach (Object child in RoomHistoryWrapPanel.Children)
            {
                // Same as the overload without a parameter, but matches the given name instead of
                // reading the selected scene.
                if (child is RoomLabel && (child as RoomLabel).Text.Equals(roomName))
                {
                    (child as RoomLabel).Selected = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 创建平台选择控件
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        private PlatformBlock CreatePlatformBlock(PlatformCellExtention platform)
        {
            PlatformBlock view = new PlatformBlock
            {
                Platform = platform,
                Margin = new Thickness(0, 0, 20, 10)
            };
            // PlatformBlock_Init is called after Platform is set, so the block can build its
            // contents from that platform.
            view.PlatformBlock_Init();
            view.Picked += (object s, RoutedEventArgs e) =>
            {
                RadioButton rb = s as RadioButton;
                // The radio button's Tag holds the platform id; a missing Tag gives an empty id,
                // which OKButton_Click rejects.
                CurrentRoom.PlatformId = rb.Tag == null ? "" : rb.Tag.ToString();
                // The platform-specific hint starts hidden and is shown again only by the branch
                // that needs it.
                KuaishouRoomTip.Visibility = Visibility.Collapsed;/* 自动隐藏快手房间号提示 */
                // Each special-cased id sets its own caption pair and hint visibility. Any other
                // id gets the default captions.
                if (CurrentRoom.PlatformId != null && CurrentRoom.PlatformId.Equals("QQ.EGame"))
                {
                    SecneRoomNameWarnText.Visibility = Visibility.Visible;
                    RoomText.Text = "主播ID";
                    RoomText1.Text = "主播ID";
                }
                else if (CurrentRoom.PlatformId != null && CurrentRoom.PlatformId.Equals("Zhihu"))
                {
                    SecneRoomNameWarnText.Visibility = Visibility.Hidden;
                    RoomText.Text = "直播间";
                    RoomText1.Text = "直播码";
                }
                else if (CurrentRoom.PlatformId != null && CurrentRoom.PlatformId.Equals("DouYin"))
                {
                    SecneRoomNameWarnText.Visibility = Visibility.Hidden;

                    RoomText.Text = "直播间";
                    RoomText1.Text = "直播间完整地址";
                }
                else if (CurrentRoom.PlatformId != null && CurrentRoom.PlatformId.Equals("Kuaishou"))
                {
                    KuaishouRoomTip.Visibility = Visibility.Visible;
                    SecneRoomNameWarnText.Visibility = Visibility.Hidden;

                    RoomText.Text = "直播间";
                    RoomText1.Text = "房间号";
                }
                
                else
                {
                    SecneRoomNameWarnText.Visibility = Visibility.Hidden;
                    
                    RoomText.Text = "直播间";
                    RoomText1.Text = "房间号";
                }
                /* 选择平台后 刷新魔盒提示 */
                RefreshAttentionTextBlock();
                /* 修改场景配置模型平台ID */
                ModifyPlatformId();
                /* 根据场景模式模式刷新*/
                RefreshRoomLabelByPlatformChanged();

                DialogBLL.SelectedRoom(_scenesModel);
            };
            return view;
        }
        /// <summary>
        /// 移除场景配置
        /// </summary>
        /// <param name="guid"></param>
        private void RemoveSceneSetting(string guid)
        {
            if (null == _scenesModel || null == _scenesModel.Scenes) return;
            for (int i = _scenesModel.Scenes.Count - 1; i >= 0 ; i--)
            {
                // Walks backwards so that RemoveAt does not shift entries still to be checked;
                // every scene with a matching guid is removed.
                if (!string.IsNullOrEmpty(_scenesModel.Scenes[i].Guid) && _scenesModel.Scenes[i].Guid.Equals(guid))
                {
                    _scenesModel.Scenes.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// 移除场景标签
        /// </summary>
        /// <param name="guid"></param>
        private void RemoveSceneTabItem(string guid)
        {
            // Backwards for the same reason as RemoveSceneSetting. Tabs without a Tag, such as
            // "+", are skipped.
            for (int i = ScenePickTabControl.Items.Count - 1; i >= 0; i--)
            {
                if (ScenePickTabControl.Items[i] is TabItem)
                {
                    TabItem tabItem = ScenePickTabControl.Items[i] as TabItem;
                    if (null == tabItem.Tag) continue;
                    if (guid.Equals(tabItem.Tag.ToString()))
                    {
                        ScenePickTabControl.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 弹框
        /// </summary>
        /// <param name="content"></param>
        /// <param name="title"></param>
        private void Warning(string content, string title = "警告")
        {
            // Each call makes a new warning dialog through the factory. The title defaults to "警告"
            // when none is given.
            DialogWarning dialogWarning = DialogFactory.CreateDialog(typeof(DialogWarning)) as DialogWarning;
            dialogWarning.Title = title;
            dialogWarning.Content = content;
            dialogWarning.Show();
        }
    }
}
