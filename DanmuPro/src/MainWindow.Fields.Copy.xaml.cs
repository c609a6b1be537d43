namespace DanmuPro
{
    #region 引入命名空间
    using CalabashTools;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Windows;
    using DanmuPro.Handler;
    using DanmuPro.Distribute;
    using DanmuPro.Log;
    using DanmuPro.Vip;
    using Calabash.Tools.Model;
    using Calabash.Tools.Model.Protocol;
    using Calabash.Protocol.Daemon;
    using System.Net.NetworkInformation;
    using Calabash.Cef;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using DanmuPro.Model;
    using Newtonsoft.Json.Linq;
    using Calabash.Serializer;
    using static DanmuPro.Model.DefaultConfigModel;
    using DanmuPro.Controls;
    using System.Windows.Forms;
    using System.Windows.Media.Animation;
    using DanmuPro.UserControls;
    using System.Threading.Tasks;
    using System.Windows.Automation;
    using Application = System.Windows.Application;
    #endregion

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
		#region 成员变量

		/// <summary>
		/// 日志记录
		/// </summary>
		private Logger 								_logger;
        /// <summary>
        /// 配置信息
        /// </summary>
        private Settings 							settings;
        /// <summary>
        /// 普通房间弹幕处理类
        /// </summary>
        private DanmuPool 							danmuPool;
        /// <summary>
        /// 客户端代理
        /// </summary>
        private ClientProxy 						clientProxy;
        /// <summary>
        /// 停止
        /// </summary>
        internal bool 								isStop;
        /// <summary>
        /// 暂停
        /// </summary>
        private bool 								isPause;
        /// <summary>
        /// 富豪消息处理
        /// </summary>
        public TycoonDanmuHandler 					tycoonDanmuHandler;
        /// <summary>
        /// 桌面弹幕处理
        /// </summary>
        public DeskdalneLorListHandler 				deskdalneLorListHandler;
        /// <summary>
        /// OBS弹幕处理
        /// </summary>
        public OBSDanmuListHandler 					obsDanmuListHandler;
        /// <summary>
        /// 全屏弹幕处理
        /// </summary>
        public FullScreenDanmuListHandler 			fullScreenDanmuListHandler;
        /// <summary>
        /// 语音弹幕处理
        /// </summary>
        public VoiceDanmuListHandler 				voiceDanmuListHandler;
        /// <summary>
        /// 语音互动弹幕
        /// </summary>
        public SpeakDanmuListHandler 				speakDanmuListHandler;
        /// <summary>
        /// 签到弹幕处理
        /// </summary>
        public SignInDanmuListHandler 				signInDanmuListHandler;
        /// <summary>
        /// 快捷键处理
        /// </summary>
        public HotKeyEventHandler 					hotkeyEventHandler;
        /// <summary>
        /// 记录日志弹幕
        /// </summary>
        public RecordLogHandler 					recordLogHandler;
        /// <summary>
        /// 是否已连接
        /// </summary>
        internal bool 								isConnect;
        /// <summary>
        /// 是否停止分发
        /// </summary>
        internal bool 								isStopDistribute;
        /// <summary>
        /// 是否是房间切换导致的断开
        /// </summary>
        internal bool 								isSwichRoom;
        /// <summary>
        /// 平台配置
        /// </summary>
        internal PlatformConf 						platformConf;
        /// <summary>
        /// 通知窗口
        /// </summary>
        internal static BLL.AppBLL.NotifierNativeWindow obsInfo;
        /// <summary>
        /// 是否已打开Cef
        /// </summary>
        internal bool 								isOpenCef;
        /// <summary>
        /// 签到服务
        /// </summary>
        private SignInProxy 						signInProxy;
        /// <summary>
        /// 权限服务
        /// </summary>
        private AuthorityService 					authorityService;

        #endregion

        #region 值修改成员
       
        /// <summary>
        /// 设置窗口
        /// </summary>
        SettingWindow 									_settingWindow;
        /// <summary>
        /// 房间信息
        /// </summary>
        internal UniqueRoom 							room;
        /// <summary>
        /// 通知服务Json
        /// </summary>
        string 											_pushNotifyJson;
        /// <summary>
        /// 平台是否切换
        /// </summary>
        internal bool 									_isChange;
        /// <summary>
        /// 首页广告图
        /// </summary>
        private MoveAdvModel 							_advModel;
        /// <summary>
        /// 房间页轮播图Json
        /// </summary>
        private string 									_roomAdvJson;
        /// <summary>
        /// 引导任务
        /// </summary>
        GuideModel 										_guideModel;
        /// <summary>
        /// 新功能引导
        /// </summary>
        GuideModel 										_newFunctionModel;
        /// <summary>
        /// 滚动公告Json
        /// </summary>
        private string 									_tycoonAdvBar;
        /// <summary>
        /// 是否是引导
        /// </summary>
        private bool 									isAutoGuide;

        #endregion

        #region Task
        /// <summary>
        /// 心跳任务
        /// </summary>
        private Task 									beatTask;

        #endregion

        #region Cef
        /// <summary>
        /// cef内核浏览器
        /// </summary>
        private CefBrowser 								browser;
        /// <summary>
        /// NotifyIcon对象
        /// </summary>
        private System.Windows.Forms.NotifyIcon 		_notifyIcon;
        /// <summary>
        /// 反馈页打开标志
        /// </summary>
        private bool 									isFeedbackDialogOpened;
        /// <summary>
        /// 设置窗口打开标志
        /// </summary>
        private bool 									isSettingWindowOpened;
        /// <summary>
        /// 检查工具
        /// </summary>
        private Check2 									_check;
        /// <summary>
        /// 窗口打开标志
        /// </summary>
        private bool 									isBrowserOpened;
        /// <summary>
        /// 内核窗口
        /// </summary>
        WebBrowser 										webBrowser;
        /// <summary>
        /// 停止服务更新监控线程
        /// </summary>
        private bool 									_stopServiceUpdateMonitorThread;
        #endregion

        #region Window

        /// <summary>
        /// 支持的游戏窗口
        /// </summary>
        GameSupportWindow 								gamesWindow;
        #endregion

		#region 事件

		#region IComponentConnector

		/// <summary>
		/// MainGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				MainGrid;
		/// <summary>
		/// TopGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				TopGrid;
		/// <summary>
		/// UserNameButton
		/// </summary>
		internal System.Windows.Controls.Button 			UserNameButton;
		/// <summary>
		/// CalabashAccountButton
		/// </summary>
		internal System.Windows.Controls.Button 			CalabashAccountButton;
		/// <summary>
		/// WindowUserButton
		/// </summary>
		internal System.Windows.Controls.Button 			WindowUserButton;
		/// <summary>
		/// WindowSetButton
		/// </summary>
		internal System.Windows.Controls.Button 			WindowSetButton;
		/// <summary>
		/// WindowMinimizeButton
		/// </summary>
		internal System.Windows.Controls.Button 			WindowMinimizeButton;
		/// <summary>
		/// WindowCloseButton
		/// </summary>
		internal System.Windows.Controls.Button 			WindowCloseButton;
		/// <summary>
		/// TitleTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TitleTextBlock;
		/// <summary>
		/// Rectangle_right
		/// </summary>
		internal System.Windows.Shapes.Rectangle 			Rectangle_right;
		/// <summary>
		/// Rectangle_left
		/// </summary>
		internal System.Windows.Shapes.Rectangle 			Rectangle_left;
		/// <summary>
		/// MainTitleTabControl
		/// </summary>
		internal System.Windows.Controls.TabControl 		MainTitleTabControl;
		/// <summary>
		/// MainRoomSettingTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainRoomSettingTabItem;
		/// <summary>
		/// MainRoomSettingImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainRoomSettingImageBrush;
		/// <summary>
		/// MainRoomGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				MainRoomGrid;
		/// <summary>
		/// HowToConnectRoomTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			HowToConnectRoomTextBlock;
		/// <summary>
		/// ConnectRoomTutorialButton
		/// </summary>
		internal System.Windows.Controls.Button 			ConnectRoomTutorialButton;
		/// <summary>
		/// SceneLabelTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SceneLabelTextBlock;
		/// <summary>
		/// MainPlatformLogoImage
		/// </summary>
		internal System.Windows.Controls.Image 				MainPlatformLogoImage;
		/// <summary>
		/// MainRoomNameTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			MainRoomNameTextBlock;
		/// <summary>
		/// ConnectButton
		/// </summary>
		internal System.Windows.Controls.Button 			ConnectButton;
		/// <summary>
		/// PauseResumeButton
		/// </summary>
		internal System.Windows.Controls.Button 			PauseResumeButton;
		/// <summary>
		/// SwitchRoomButton
		/// </summary>
		internal System.Windows.Controls.Button 			SwitchRoomButton;
		/// <summary>
		/// RefreshServerButton
		/// </summary>
		internal System.Windows.Controls.Button 			RefreshServerButton;
		/// <summary>
		/// ConnectAutoCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ConnectAutoCheckBox;
		/// <summary>
		/// PlatformLoginPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		PlatformLoginPanel;
		/// <summary>
		/// LoginButton
		/// </summary>
		internal System.Windows.Controls.Button 			LoginButton;
		/// <summary>
		/// ManagerIDTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ManagerIDTextBlock;
		/// <summary>
		/// RefreshManagerIDButton
		/// </summary>
		internal System.Windows.Controls.Button 			RefreshManagerIDButton;
		/// <summary>
		/// MainRoomNoticeStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		MainRoomNoticeStackPanel;
		/// <summary>
		/// MainRoomNoticeTitleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			MainRoomNoticeTitleWrapPanel;
		/// <summary>
		/// MainRoomNoticeScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		MainRoomNoticeScrollViewer;
		/// <summary>
		/// ServiceUpdateNotifyWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ServiceUpdateNotifyWrapPanel;
		/// <summary>
		/// StartupSelfButton
		/// </summary>
		internal System.Windows.Controls.Button 			StartupSelfButton;
		/// <summary>
		/// NotifyBarGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				NotifyBarGrid;
		/// <summary>
		/// MainRoomStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		MainRoomStackPanel;
		/// <summary>
		/// TipStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		TipStackPanel;
		/// <summary>
		/// TipTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TipTextBlock;
		/// <summary>
		/// MainDesktopTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainDesktopTabItem;
		/// <summary>
		/// MainDesktopImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainDesktopImageBrush;
		/// <summary>
		/// HowToSetDesktopModeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			HowToSetDesktopModeTextBlock;
		/// <summary>
		/// DesktopModeTutorialButton
		/// </summary>
		internal System.Windows.Controls.Button 			DesktopModeTutorialButton;
		/// <summary>
		/// DeskdalneLorListTab
		/// </summary>
		internal System.Windows.Controls.TabControl 		DeskdalneLorListTab;
		/// <summary>
		/// ListSummary
		/// </summary>
		internal System.Windows.Controls.StackPanel 		ListSummary;
		/// <summary>
		/// TotalListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TotalListCount;
		/// <summary>
		/// StartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			StartListCount;
		/// <summary>
		/// SelfStartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SelfStartListCount;
		/// <summary>
		/// SummaryPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SummaryPanel;
		/// <summary>
		/// DeskdalneLorListAddTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			DeskdalneLorListAddTabItem;
		/// <summary>
		/// DesktopTotalStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopTotalStackPanel;
		/// <summary>
		/// MainOBSTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainOBSTabItem;
		/// <summary>
		/// MainOBSImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainOBSImageBrush;
		/// <summary>
		/// HowToUseObsModeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			HowToUseObsModeTextBlock;
		/// <summary>
		/// OBSModeTutorialButton
		/// </summary>
		internal System.Windows.Controls.Button 			OBSModeTutorialButton;
		/// <summary>
		/// OBSDanmuListTab
		/// </summary>
		internal System.Windows.Controls.TabControl 		OBSDanmuListTab;
		/// <summary>
		/// OBSListSummary
		/// </summary>
		internal System.Windows.Controls.StackPanel 		OBSListSummary;
		/// <summary>
		/// OBSTotalListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			OBSTotalListCount;
		/// <summary>
		/// OBSStartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			OBSStartListCount;
		/// <summary>
		/// OBSSelfStartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			OBSSelfStartListCount;
		/// <summary>
		/// OBSSummaryPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		OBSSummaryPanel;
		/// <summary>
		/// OBSDanmuListAddTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			OBSDanmuListAddTabItem;
		/// <summary>
		/// MainFullScreenTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainFullScreenTabItem;
		/// <summary>
		/// MainFullScreenImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainFullScreenImageBrush;
		/// <summary>
		/// HowToUseFullModeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			HowToUseFullModeTextBlock;
		/// <summary>
		/// FullScreenModeTutorialButton
		/// </summary>
		internal System.Windows.Controls.Button 			FullScreenModeTutorialButton;
		/// <summary>
		/// SuportGameListButton
		/// </summary>
		internal System.Windows.Controls.Button 			SuportGameListButton;
		/// <summary>
		/// FullDanmuListTab
		/// </summary>
		internal System.Windows.Controls.TabControl 		FullDanmuListTab;
		/// <summary>
		/// FullTotalListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			FullTotalListCount;
		/// <summary>
		/// FullStartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			FullStartListCount;
		/// <summary>
		/// FullSelfStartListCount
		/// </summary>
		internal System.Windows.Controls.TextBlock 			FullSelfStartListCount;
		/// <summary>
		/// FullSummaryPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		FullSummaryPanel;
		/// <summary>
		/// FullDanmuListAddTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			FullDanmuListAddTabItem;
		/// <summary>
		/// MainReadSpeakTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainReadSpeakTabItem;
		/// <summary>
		/// MainReadSpeakImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainReadSpeakImageBrush;
		/// <summary>
		/// HowToSetAmdUseReading
		/// </summary>
		internal System.Windows.Controls.TextBlock 			HowToSetAmdUseReading;
		/// <summary>
		/// ReadSpeakTutorialButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadSpeakTutorialButton;
		/// <summary>
		/// ReadAndSpeakTabControl
		/// </summary>
		internal System.Windows.Controls.TabControl 		ReadAndSpeakTabControl;
		/// <summary>
		/// ReadTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			ReadTabItem;
		/// <summary>
		/// DesktopReadGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				DesktopReadGrid;
		/// <summary>
		/// DesktopReadFunctionStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadFunctionStackPanel;
		/// <summary>
		/// ReadSummaryMenuButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadSummaryMenuButton;
		/// <summary>
		/// ReadDanmuMenuButton
		/// </summary>
		internal UserControls.ReadSubMenu 					ReadDanmuMenuButton;
		/// <summary>
		/// ReadGiftMenuButton
		/// </summary>
		internal UserControls.ReadSubMenu 					ReadGiftMenuButton;
		/// <summary>
		/// ReadJoinMenuButton
		/// </summary>
		internal UserControls.ReadSubMenu 					ReadJoinMenuButton;
		/// <summary>
		/// ReadFollowMenuButton
		/// </summary>
		internal UserControls.ReadSubMenu 					ReadFollowMenuButton;
		/// <summary>
		/// ReadNoticeMenuButton
		/// </summary>
		internal UserControls.ReadSubMenu 					ReadNoticeMenuButton;
		/// <summary>
		/// ReadAddMenuButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadAddMenuButton;
		/// <summary>
		/// DesktopReadSummaryScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadSummaryScrollViewer;
		/// <summary>
		/// DesktopReadSummarySetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadSummarySetStackPanel;
		/// <summary>
		/// ReadTTSServerComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadTTSServerComboBox;
		/// <summary>
		/// ReadTestButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadTestButton;
		/// <summary>
		/// BaiduVoiceContent
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			BaiduVoiceContent;
		/// <summary>
		/// ReadSpeakerComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadSpeakerComboBox;
		/// <summary>
		/// ReadVolumeSlider
		/// </summary>
		internal System.Windows.Controls.Slider 			ReadVolumeSlider;
		/// <summary>
		/// ReadVolumeText
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadVolumeText;
		/// <summary>
		/// ReadSpeedSlider
		/// </summary>
		internal System.Windows.Controls.Slider 			ReadSpeedSlider;
		/// <summary>
		/// ReadSpeedText
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadSpeedText;
		/// <summary>
		/// ReadToneSlider
		/// </summary>
		internal System.Windows.Controls.Slider 			ReadToneSlider;
		/// <summary>
		/// ReadToneText
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadToneText;
		/// <summary>
		/// ReadAudioComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadAudioComboBox;
		/// <summary>
		/// ReadDeviceComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadDeviceComboBox;
		/// <summary>
		/// ReadPackageInfoPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		ReadPackageInfoPanel;
		/// <summary>
		/// ReadPackageTypePanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadPackageTypePanel;
		/// <summary>
		/// ReadPackageTypeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadPackageTypeTextBlock;
		/// <summary>
		/// ReadPackageUpgradeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadPackageUpgradeTextBlock;
		/// <summary>
		/// ReadPackageExpirePanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadPackageExpirePanel;
		/// <summary>
		/// ReadPackageExpireTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadPackageExpireTextBlock;
		/// <summary>
		/// ReadPackageRenewTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ReadPackageRenewTextBlock;
		/// <summary>
		/// ReadPackageTipPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadPackageTipPanel;
		/// <summary>
		/// ReadPackageEmptyPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadPackageEmptyPanel;
		/// <summary>
		/// DesktopReadDanmuScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadDanmuScrollViewer;
		/// <summary>
		/// DesktopReadDanmuSetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadDanmuSetStackPanel;
		/// <summary>
		/// ReadDanmuFlagCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuFlagCheckBox;
		/// <summary>
		/// ReadDanmuCacheTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadDanmuCacheTextBox;
		/// <summary>
		/// ReadDanmuCdTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadDanmuCdTextBox;
		/// <summary>
		/// ReadDanmuLimitMinTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadDanmuLimitMinTextBox;
		/// <summary>
		/// ReadDanmuLimitMaxTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadDanmuLimitMaxTextBox;
		/// <summary>
		/// ReadDanmuFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadDanmuFormatTextBox;
		/// <summary>
		/// DesktopReadDanmuRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadDanmuRulesStackPanel;
		/// <summary>
		/// ReadDanmuVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuVipCheckBox;
		/// <summary>
		/// ReadDanmuRoleFilterWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadDanmuRoleFilterWrapPanel;
		/// <summary>
		/// ReadDanmuRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuRoleCheckBox;
		/// <summary>
		/// ReadDanmuRoleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadDanmuRoleWrapPanel;
		/// <summary>
		/// ReadDanmuAnchorCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuAnchorCheckBox;
		/// <summary>
		/// ReadDanmuRoomManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuRoomManagerCheckBox;
		/// <summary>
		/// ReadDanmuSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuSuperManagerCheckBox;
		/// <summary>
		/// ReadDanmuAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuAudienceCheckBox;
		/// <summary>
		/// ReadDanmuMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadDanmuMinLevelWrapPanelCheck;
		/// <summary>
		/// ReadDanmuMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuMinLevelCheckBox;
		/// <summary>
		/// ReadDanmuMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadDanmuMinLevelWrapPanel;
		/// <summary>
		/// ReadDanmuLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadDanmuLevelComboBox;
		/// <summary>
		/// ReadDanmuShieldCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadDanmuShieldCheckBox;
		/// <summary>
		/// ReadImportButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadImportButton;
		/// <summary>
		/// ReadExportButton
		/// </summary>
		internal System.Windows.Controls.Button 			ReadExportButton;
		/// <summary>
		/// ReadDanmuShieldWordsTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadDanmuShieldWordsTextBox;
		/// <summary>
		/// DesktopReadGiftScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadGiftScrollViewer;
		/// <summary>
		/// DesktopReadGiftSetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadGiftSetStackPanel;
		/// <summary>
		/// ReadGiftFlagCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftFlagCheckBox;
		/// <summary>
		/// ReadGiftCacheTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadGiftCacheTextBox;
		/// <summary>
		/// ReadGiftCdTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadGiftCdTextBox;
		/// <summary>
		/// ReadGiftFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadGiftFormatTextBox;
		/// <summary>
		/// DesktopReadGiftRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadGiftRulesStackPanel;
		/// <summary>
		/// ReadGiftVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftVipCheckBox;
		/// <summary>
		/// ReadGiftFreeWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadGiftFreeWrapPanel;
		/// <summary>
		/// ReadGiftFreeCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftFreeCheckBox;
		/// <summary>
		/// ReadGiftPayCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftPayCheckBox;
		/// <summary>
		/// ReadGiftValueTextBox
		/// </summary>
		internal Controls.NumberTextBox.DoubleTextBox 		ReadGiftValueTextBox;
		/// <summary>
		/// DefaultCurrencyTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			DefaultCurrencyTextBlock;
		/// <summary>
		/// ReadGiftMergeCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftMergeCheckBox;
		/// <summary>
		/// ReadGiftMergeSecondsTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadGiftMergeSecondsTextBox;
		/// <summary>
		/// ReadGiftRoleFilterWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadGiftRoleFilterWrapPanel;
		/// <summary>
		/// ReadGiftRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftRoleCheckBox;
		/// <summary>
		/// ReadGiftRoleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadGiftRoleWrapPanel;
		/// <summary>
		/// ReadGiftAnchorCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftAnchorCheckBox;
		/// <summary>
		/// ReadGiftRoomManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftRoomManagerCheckBox;
		/// <summary>
		/// ReadGiftSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftSuperManagerCheckBox;
		/// <summary>
		/// ReadGiftAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftAudienceCheckBox;
		/// <summary>
		/// ReadGiftMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadGiftMinLevelWrapPanelCheck;
		/// <summary>
		/// ReadGiftMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftMinLevelCheckBox;
		/// <summary>
		/// ReadGiftMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadGiftMinLevelWrapPanel;
		/// <summary>
		/// ReadGiftLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadGiftLevelComboBox;
		/// <summary>
		/// ReadGiftShieldCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadGiftShieldCheckBox;
		/// <summary>
		/// ReadGiftShieldWordsTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadGiftShieldWordsTextBox;
		/// <summary>
		/// DesktopReadJoinScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadJoinScrollViewer;
		/// <summary>
		/// DesktopReadJoinSetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadJoinSetStackPanel;
		/// <summary>
		/// ReadJoinFlagCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinFlagCheckBox;
		/// <summary>
		/// ReadJoinCacheTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadJoinCacheTextBox;
		/// <summary>
		/// ReadJoinCdTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadJoinCdTextBox;
		/// <summary>
		/// ReadJoinLimitMinText
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadJoinLimitMinText;
		/// <summary>
		/// ReadJoinLimitMaxText
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadJoinLimitMaxText;
		/// <summary>
		/// ReadJoinFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadJoinFormatTextBox;
		/// <summary>
		/// DesktopReadJoinRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadJoinRulesStackPanel;
		/// <summary>
		/// ReadJoinVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinVipCheckBox;
		/// <summary>
		/// ReadJoinFilterWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadJoinFilterWrapPanel;
		/// <summary>
		/// ReadJoinRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinRoleCheckBox;
		/// <summary>
		/// ReadJoinRoleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadJoinRoleWrapPanel;
		/// <summary>
		/// ReadJoinAnchorCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinAnchorCheckBox;
		/// <summary>
		/// ReadJoinRoomManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinRoomManagerCheckBox;
		/// <summary>
		/// ReadJoinSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinSuperManagerCheckBox;
		/// <summary>
		/// ReadJoinAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinAudienceCheckBox;
		/// <summary>
		/// ReadJoinMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadJoinMinLevelWrapPanelCheck;
		/// <summary>
		/// ReadJoinMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinMinLevelCheckBox;
		/// <summary>
		/// ReadJoinMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadJoinMinLevelWrapPanel;
		/// <summary>
		/// ReadJoinLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadJoinLevelComboBox;
		/// <summary>
		/// ReadJoinShieldCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadJoinShieldCheckBox;
		/// <summary>
		/// ReadJoinShieldWordsTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadJoinShieldWordsTextBox;
		/// <summary>
		/// DesktopReadFollowScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadFollowScrollViewer;
		/// <summary>
		/// DesktopReadFollowSetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadFollowSetStackPanel;
		/// <summary>
		/// ReadFollowFlagCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowFlagCheckBox;
		/// <summary>
		/// ReadFollowCacheTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadFollowCacheTextBox;
		/// <summary>
		/// ReadFollowCdTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadFollowCdTextBox;
		/// <summary>
		/// ReadFollowLimitMinTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadFollowLimitMinTextBox;
		/// <summary>
		/// ReadFollowLimitMaxTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadFollowLimitMaxTextBox;
		/// <summary>
		/// ReadFollowFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadFollowFormatTextBox;
		/// <summary>
		/// DesktopReadFollowRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadFollowRulesStackPanel;
		/// <summary>
		/// ReadFollowVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowVipCheckBox;
		/// <summary>
		/// ReadFollowThanksCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowThanksCheckBox;
		/// <summary>
		/// ReadFollowRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowRoleCheckBox;
		/// <summary>
		/// ReadFollowAnchorCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowAnchorCheckBox;
		/// <summary>
		/// ReadFollowRoomManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowRoomManagerCheckBox;
		/// <summary>
		/// ReadFollowSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowSuperManagerCheckBox;
		/// <summary>
		/// ReadFollowAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowAudienceCheckBox;
		/// <summary>
		/// ReadFollowMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadFollowMinLevelWrapPanelCheck;
		/// <summary>
		/// ReadFollowMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowMinLevelCheckBox;
		/// <summary>
		/// ReadFollowMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			ReadFollowMinLevelWrapPanel;
		/// <summary>
		/// ReadFollowLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			ReadFollowLevelComboBox;
		/// <summary>
		/// ReadFollowShieldCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadFollowShieldCheckBox;
		/// <summary>
		/// ReadFollowShieldWordsTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadFollowShieldWordsTextBox;
		/// <summary>
		/// DesktopReadNoticeScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopReadNoticeScrollViewer;
		/// <summary>
		/// DesktopReadNoticeSetStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopReadNoticeSetStackPanel;
		/// <summary>
		/// ReadNoticeFlagCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			ReadNoticeFlagCheckBox;
		/// <summary>
		/// ReadNoticeCacheTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadNoticeCacheTextBox;
		/// <summary>
		/// ReadNoticeCdTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadNoticeCdTextBox;
		/// <summary>
		/// ReadNoticeLimitMinTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadNoticeLimitMinTextBox;
		/// <summary>
		/// ReadNoticeLimitMaxTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ReadNoticeLimitMaxTextBox;
		/// <summary>
		/// ReadNoticeFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ReadNoticeFormatTextBox;
		/// <summary>
		/// SpeakThankTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			SpeakThankTabItem;
		/// <summary>
		/// SpeakGiftMenuButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakGiftMenuButton;
		/// <summary>
		/// SpeakFollowMenuButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakFollowMenuButton;
		/// <summary>
		/// SpeakJoinMenuButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakJoinMenuButton;
		/// <summary>
		/// DesktopSpeakGiftScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopSpeakGiftScrollViewer;
		/// <summary>
		/// DesktopSpeakGiftStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakGiftStackPanel;
		/// <summary>
		/// SpeakIsGiftCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftCheckBox;
		/// <summary>
		/// SpeakGiftFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakGiftFormatTextBox;
		/// <summary>
		/// SpeakGiftMergeSecondTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakGiftMergeSecondTextBox;
		/// <summary>
		/// SpeakGiftCoolDownTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakGiftCoolDownTextBox;
		/// <summary>
		/// SpeakIsGiftRandomSuffixCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftRandomSuffixCheckBox;
		/// <summary>
		/// SpeakGiftIdiomRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftIdiomRadioButton;
		/// <summary>
		/// SpeakGiftBlessingRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftBlessingRadioButton;
		/// <summary>
		/// SpeakGiftQuadraticRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftQuadraticRadioButton;
		/// <summary>
		/// SpeakGiftPoetryRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftPoetryRadioButton;
		/// <summary>
		/// SpeakGiftLOLRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftLOLRadioButton;
		/// <summary>
		/// SpeakGiftDota2RadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftDota2RadioButton;
		/// <summary>
		/// SpeakGiftHearthstoneRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftHearthstoneRadioButton;
		/// <summary>
		/// SpeakGiftCrossFireRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftCrossFireRadioButton;
		/// <summary>
		/// SpeakGiftHeroicstormRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakGiftHeroicstormRadioButton;
		/// <summary>
		/// DesktopSpeakGiftRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakGiftRulesStackPanel;
		/// <summary>
		/// SpeakIsGiftVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftVipCheckBox;
		/// <summary>
		/// SpeakThankPayGiftCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakThankPayGiftCheckBox;
		/// <summary>
		/// SpeakIsGiftRoleFilterWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakIsGiftRoleFilterWrapPanel;
		/// <summary>
		/// SpeakIsGiftRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftRoleCheckBox;
		/// <summary>
		/// SpeakIsGiftRoleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakIsGiftRoleWrapPanel;
		/// <summary>
		/// SpeakIsGiftManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftManagerCheckBox;
		/// <summary>
		/// SpeakIsGiftSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftSuperManagerCheckBox;
		/// <summary>
		/// SpeakIsGiftAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftAudienceCheckBox;
		/// <summary>
		/// SpeakGiftMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakGiftMinLevelWrapPanelCheck;
		/// <summary>
		/// SpeakIsGiftMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsGiftMinLevelCheckBox;
		/// <summary>
		/// SpeakGiftMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakGiftMinLevelWrapPanel;
		/// <summary>
		/// SpeakGiftMinLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			SpeakGiftMinLevelComboBox;
		/// <summary>
		/// DesktopSpeakFollowScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopSpeakFollowScrollViewer;
		/// <summary>
		/// DesktopSpeakFollowStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakFollowStackPanel;
		/// <summary>
		/// SpeakIsFollowCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowCheckBox;
		/// <summary>
		/// SpeakFollowFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakFollowFormatTextBox;
		/// <summary>
		/// SpeakFollowCoolDownTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakFollowCoolDownTextBox;
		/// <summary>
		/// SpeakIsFollowRandomSuffixCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowRandomSuffixCheckBox;
		/// <summary>
		/// SpeakFollowIdiomRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowIdiomRadioButton;
		/// <summary>
		/// SpeakFollowBlessingRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowBlessingRadioButton;
		/// <summary>
		/// SpeakFollowQuadraticRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowQuadraticRadioButton;
		/// <summary>
		/// SpeakFollowPoetryRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowPoetryRadioButton;
		/// <summary>
		/// SpeakFollowLOLRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowLOLRadioButton;
		/// <summary>
		/// SpeakFollowDota2RadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowDota2RadioButton;
		/// <summary>
		/// SpeakFollowHearthstoneRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowHearthstoneRadioButton;
		/// <summary>
		/// SpeakFollowCrossFireRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowCrossFireRadioButton;
		/// <summary>
		/// SpeakFollowHeroicstormRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakFollowHeroicstormRadioButton;
		/// <summary>
		/// DesktopSpeakFollowRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakFollowRulesStackPanel;
		/// <summary>
		/// SpeakIsFollowRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowRoleCheckBox;
		/// <summary>
		/// SpeakIsFollowManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowManagerCheckBox;
		/// <summary>
		/// SpeakIsFollowSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowSuperManagerCheckBox;
		/// <summary>
		/// SpeakIsFollowAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowAudienceCheckBox;
		/// <summary>
		/// SpeakFollowMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakFollowMinLevelWrapPanelCheck;
		/// <summary>
		/// SpeakIsFollowMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsFollowMinLevelCheckBox;
		/// <summary>
		/// SpeakFollowMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakFollowMinLevelWrapPanel;
		/// <summary>
		/// SpeakFollowMinLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			SpeakFollowMinLevelComboBox;
		/// <summary>
		/// DesktopSpeakJoinScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		DesktopSpeakJoinScrollViewer;
		/// <summary>
		/// DesktopSpeakJoinStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakJoinStackPanel;
		/// <summary>
		/// SpeakIsJoinCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinCheckBox;
		/// <summary>
		/// SpeakJoinFormatTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakJoinFormatTextBox;
		/// <summary>
		/// SpeakJoinCoolDownTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakJoinCoolDownTextBox;
		/// <summary>
		/// SpeakIsJoinRandomSuffixCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinRandomSuffixCheckBox;
		/// <summary>
		/// SpeakJoinIdiomRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinIdiomRadioButton;
		/// <summary>
		/// SpeakJoinBlessingRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinBlessingRadioButton;
		/// <summary>
		/// SpeakJoinQuadraticRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinQuadraticRadioButton;
		/// <summary>
		/// SpeakJoinPoetryRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinPoetryRadioButton;
		/// <summary>
		/// SpeakJoinLOLRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinLOLRadioButton;
		/// <summary>
		/// SpeakJoinDota2RadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinDota2RadioButton;
		/// <summary>
		/// SpeakJoinHearthstoneRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinHearthstoneRadioButton;
		/// <summary>
		/// SpeakJoinCrossFireRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinCrossFireRadioButton;
		/// <summary>
		/// SpeakJoinHeroicstormRadioButton
		/// </summary>
		internal System.Windows.Controls.RadioButton 		SpeakJoinHeroicstormRadioButton;
		/// <summary>
		/// DesktopSpeakJoinRulesStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DesktopSpeakJoinRulesStackPanel;
		/// <summary>
		/// SpeakIsJoinVipCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinVipCheckBox;
		/// <summary>
		/// SpeakIsJoinRoleFilterWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakIsJoinRoleFilterWrapPanel;
		/// <summary>
		/// SpeakIsJoinRoleCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinRoleCheckBox;
		/// <summary>
		/// SpeakIsJoinRoleWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakIsJoinRoleWrapPanel;
		/// <summary>
		/// SpeakIsJoinManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinManagerCheckBox;
		/// <summary>
		/// SpeakIsJoinSuperManagerCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinSuperManagerCheckBox;
		/// <summary>
		/// SpeakIsJoinAudienceCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinAudienceCheckBox;
		/// <summary>
		/// SpeakJoinMinLevelWrapPanelCheck
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakJoinMinLevelWrapPanelCheck;
		/// <summary>
		/// SpeakIsJoinMinLevelCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakIsJoinMinLevelCheckBox;
		/// <summary>
		/// SpeakJoinMinLevelWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SpeakJoinMinLevelWrapPanel;
		/// <summary>
		/// SpeakJoinMinLevelComboBox
		/// </summary>
		internal System.Windows.Controls.ComboBox 			SpeakJoinMinLevelComboBox;
		/// <summary>
		/// SpeakAutoTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			SpeakAutoTabItem;
		/// <summary>
		/// SpeakAddTimeButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakAddTimeButton;
		/// <summary>
		/// SpeakAddKeyboardButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakAddKeyboardButton;
		/// <summary>
		/// SpeakContetRandSuf
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SpeakContetRandSuf;
		/// <summary>
		/// SpeakTypeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakTypeTextBlock;
		/// <summary>
		/// SpeakContentStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SpeakContentStackPanel;
		/// <summary>
		/// SpeakTimeBorder
		/// </summary>
		internal System.Windows.Controls.Border 			SpeakTimeBorder;
		/// <summary>
		/// SpeakAddTimeContentTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakAddTimeContentTextBox;
		/// <summary>
		/// SpeakAddTimeTextBox
		/// </summary>
		internal DateTimeTextBox 							SpeakAddTimeTextBox;
		/// <summary>
		/// SpeakAddSecondTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakAddSecondTextBox;
		/// <summary>
		/// SpeakContentAddTimeConfirm
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentAddTimeConfirm;
		/// <summary>
		/// SpeakContentAddTimeCancel
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentAddTimeCancel;
		/// <summary>
		/// SpeakKeyboardBorder
		/// </summary>
		internal System.Windows.Controls.Border 			SpeakKeyboardBorder;
		/// <summary>
		/// SpeakAddKeyboardContentTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakAddKeyboardContentTextBox;
		/// <summary>
		/// SpeakAddKeyboardTextBox
		/// </summary>
		internal UserControls.HotkeyTextBox 				SpeakAddKeyboardTextBox;
		/// <summary>
		/// SpeakContentAddKeyboardConfirm
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentAddKeyboardConfirm;
		/// <summary>
		/// SpeakContentAddKeyboardCancel
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentAddKeyboardCancel;
		/// <summary>
		/// SpeakContentNoneStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SpeakContentNoneStackPanel;
		/// <summary>
		/// SpeakContentBottomBorder
		/// </summary>
		internal System.Windows.Controls.Border 			SpeakContentBottomBorder;
		/// <summary>
		/// SpeakContentCurrentPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakContentCurrentPageTextBlock;
		/// <summary>
		/// SpeakContentTotalPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakContentTotalPageTextBlock;
		/// <summary>
		/// SpeakContentFirstPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentFirstPageButton;
		/// <summary>
		/// SpeakContentPreviousPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentPreviousPageButton;
		/// <summary>
		/// SpeakContentNextPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentNextPageButton;
		/// <summary>
		/// SpeakContentLastPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentLastPageButton;
		/// <summary>
		/// SpeakContentJumpPageTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakContentJumpPageTextBox;
		/// <summary>
		/// SpeakContentJumpPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakContentJumpPageButton;
		/// <summary>
		/// SpeakManualTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			SpeakManualTabItem;
		/// <summary>
		/// SpeakManualTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SpeakManualTextBox;
		/// <summary>
		/// SpeakManualTipTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakManualTipTextBlock;
		/// <summary>
		/// SpeakManualButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakManualButton;
		/// <summary>
		/// SpeakRecordClearButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordClearButton;
		/// <summary>
		/// SpeakRecordRefreshButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordRefreshButton;
		/// <summary>
		/// SpeakRecordStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SpeakRecordStackPanel;
		/// <summary>
		/// SpeakRecordNoneStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SpeakRecordNoneStackPanel;
		/// <summary>
		/// SpeakRecordBottomBorder
		/// </summary>
		internal System.Windows.Controls.Border 			SpeakRecordBottomBorder;
		/// <summary>
		/// SpeakRecordCurrentPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakRecordCurrentPageTextBlock;
		/// <summary>
		/// SpeakRecordTotalPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SpeakRecordTotalPageTextBlock;
		/// <summary>
		/// SpeakRecordFirstPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordFirstPageButton;
		/// <summary>
		/// SpeakRecordPreviousPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordPreviousPageButton;
		/// <summary>
		/// SpeakRecordNextPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordNextPageButton;
		/// <summary>
		/// SpeakRecordLastPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordLastPageButton;
		/// <summary>
		/// SpeakRecordJumpPageTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SpeakRecordJumpPageTextBox;
		/// <summary>
		/// SpeakRecordJumpPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SpeakRecordJumpPageButton;
		/// <summary>
		/// LoginMaskGrid
		/// </summary>
		internal System.Windows.Controls.Grid				LoginMaskGrid;
		/// <summary>
		/// MainTopListTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainTopListTabItem;
		/// <summary>
		/// MainTopListImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainTopListImageBrush;
		/// <summary>
		/// MainSignInTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainSignInTabItem;
		/// <summary>
		/// MainSignInImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainSignInImageBrush;
		/// <summary>
		/// SignInManageTabControl
		/// </summary>
		internal System.Windows.Controls.TabControl 		SignInManageTabControl;
		/// <summary>
		/// SignInFlagButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInFlagButton;
		/// <summary>
		/// SignInCutoffTimeTextBox
		/// </summary>
		internal DateTimeTextBox 							SignInCutoffTimeTextBox;
		/// <summary>
		/// SignInRuleScrollViewer
		/// </summary>
		internal System.Windows.Controls.ScrollViewer 		SignInRuleScrollViewer;
		/// <summary>
		/// SignInRuleStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInRuleStackPanel;
		/// <summary>
		/// SignInRuleCommonStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInRuleCommonStackPanel;
		/// <summary>
		/// SignInNormalRuleStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInNormalRuleStackPanel;
		/// <summary>
		/// SignInKeyWordsTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SignInKeyWordsTextBox;
		/// <summary>
		/// SignInWantonlyCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInWantonlyCheckBox;
		/// <summary>
		/// SignInBaseIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBaseIntegralTextBox;
		/// <summary>
		/// SignInExtraIntegralCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInExtraIntegralCheckBox;
		/// <summary>
		/// SignInAudienceNumTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInAudienceNumTextBox;
		/// <summary>
		/// SignInExtraIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInExtraIntegralTextBox;
		/// <summary>
		/// SignInDanmuIntegralCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInDanmuIntegralCheckBox;
		/// <summary>
		/// SignInDanmuNumTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInDanmuNumTextBox;
		/// <summary>
		/// SignInDanmuIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInDanmuIntegralTextBox;
		/// <summary>
		/// SignInMaxDanmuIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInMaxDanmuIntegralTextBox;
		/// <summary>
		/// SignInPayGiftWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SignInPayGiftWrapPanel;
		/// <summary>
		/// SignInPayGiftIntegralCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInPayGiftIntegralCheckBox;
		/// <summary>
		/// SignInPayGiftNumTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInPayGiftNumTextBox;
		/// <summary>
		/// SignInPayGiftTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInPayGiftTextBlock;
		/// <summary>
		/// SignInPayGiftIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInPayGiftIntegralTextBox;
		/// <summary>
		/// SignInMaxPayGiftIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInMaxPayGiftIntegralTextBox;
		/// <summary>
		/// SignInFreeGiftWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SignInFreeGiftWrapPanel;
		/// <summary>
		/// SignInFreeGiftIntegralCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInFreeGiftIntegralCheckBox;
		/// <summary>
		/// SignInFreeGiftNumTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInFreeGiftNumTextBox;
		/// <summary>
		/// SignInFreeGiftTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInFreeGiftTextBlock;
		/// <summary>
		/// SignInFreeGiftIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInFreeGiftIntegralTextBox;
		/// <summary>
		/// SignInMaxFreeGiftIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInMaxFreeGiftIntegralTextBox;
		/// <summary>
		/// SignInBonusStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInBonusStackPanel;
		/// <summary>
		/// SignInContinueBonusCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInContinueBonusCheckBox;
		/// <summary>
		/// SignInBonus
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SignInBonus;
		/// <summary>
		/// SignInBonusDaysTextBoxOne
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxOne;
		/// <summary>
		/// SignInBonusIntegralTextBoxOne
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxOne;
		/// <summary>
		/// SignInBonusDaysTextBoxTwo
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxTwo;
		/// <summary>
		/// SignInBonusIntegralTextBoxTwo
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxTwo;
		/// <summary>
		/// SignInBonusDaysTextBoxThree
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxThree;
		/// <summary>
		/// SignInBonusIntegralTextBoxThree
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxThree;
		/// <summary>
		/// SignInBonusDaysTextBoxFour
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxFour;
		/// <summary>
		/// SignInBonusIntegralTextBoxFour
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxFour;
		/// <summary>
		/// SignInBonusDaysTextBoxFive
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxFive;
		/// <summary>
		/// SignInBonusIntegralTextBoxFive
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxFive;
		/// <summary>
		/// SignInBonusDaysTextBoxSix
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxSix;
		/// <summary>
		/// SignInBonusIntegralTextBoxSix
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxSix;
		/// <summary>
		/// SignInBonusDaysTextBoxSeven
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxSeven;
		/// <summary>
		/// SignInBonusIntegralTextBoxSeven
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxSeven;
		/// <summary>
		/// SignInBonusDaysTextBoxEight
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxEight;
		/// <summary>
		/// SignInBonusIntegralTextBoxEight
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxEight;
		/// <summary>
		/// SignInBonusDaysTextBoxNine
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxNine;
		/// <summary>
		/// SignInBonusIntegralTextBoxNine
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxNine;
		/// <summary>
		/// SignInBonusDaysTextBoxTen
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusDaysTextBoxTen;
		/// <summary>
		/// SignInBonusIntegralTextBoxTen
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBonusIntegralTextBoxTen;
		/// <summary>
		/// SignInQueryScoreStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInQueryScoreStackPanel;
		/// <summary>
		/// SignInQueryScoreCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			SignInQueryScoreCheckBox;
		/// <summary>
		/// SignInQueryDanmuTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SignInQueryDanmuTextBox;
		/// <summary>
		/// SignInQueryIntervalTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInQueryIntervalTextBox;
		/// <summary>
		/// SignInAddButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInAddButton;
		/// <summary>
		/// SignInClearButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInClearButton;
		/// <summary>
		/// SignInRefreshButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInRefreshButton;
		/// <summary>
		/// SignInImportButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInImportButton;
		/// <summary>
		/// SignInExportButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInExportButton;
		/// <summary>
		/// SignInSearchTextBox
		/// </summary>
		internal SearchTextBox 								SignInSearchTextBox;
		/// <summary>
		/// SignInSearchButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInSearchButton;
		/// <summary>
		/// SignInClearSearchButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInClearSearchButton;
		/// <summary>
		/// SignInStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInStackPanel;
		/// <summary>
		/// SignInBorder
		/// </summary>
		internal System.Windows.Controls.Border 			SignInBorder;
		/// <summary>
		/// SignInNickNameTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SignInNickNameTextBox;
		/// <summary>
		/// SignInBalanceTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInBalanceTextBox;
		/// <summary>
		/// SignInContinueDaysTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInContinueDaysTextBox;
		/// <summary>
		/// SignInIntegralTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInIntegralTextBox;
		/// <summary>
		/// SignInDateTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInDateTextBlock;
		/// <summary>
		/// SignInAddConfirmButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInAddConfirmButton;
		/// <summary>
		/// SignInAddCancelButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInAddCancelButton;
		/// <summary>
		/// SignInNoneStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInNoneStackPanel;
		/// <summary>
		/// SignInCurrentPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInCurrentPageTextBlock;
		/// <summary>
		/// SignInTotalPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInTotalPageTextBlock;
		/// <summary>
		/// SignInFirstPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInFirstPageButton;
		/// <summary>
		/// SignInPreviousPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInPreviousPageButton;
		/// <summary>
		/// SignInNextPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInNextPageButton;
		/// <summary>
		/// SignInLastPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInLastPageButton;
		/// <summary>
		/// SignInJumpPageTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			SignInJumpPageTextBox;
		/// <summary>
		/// SignInJumpPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInJumpPageButton;
		/// <summary>
		/// AutoBackupSignInMainPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel			AutoBackupSignInMainPanel;
		/// <summary>
		/// SignInBackupPackagePanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInBackupPackagePanel;
		/// <summary>
		/// SignInPackageTypePanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SignInPackageTypePanel;
		/// <summary>
		/// SignInPackageTypeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInPackageTypeTextBlock;
		/// <summary>
		/// SignInPackageExpireTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInPackageExpireTextBlock;
		/// <summary>
		/// SignInPackageEmptyPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			SignInPackageEmptyPanel;
		/// <summary>
		/// SignInBackupSettingsPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInBackupSettingsPanel;
		/// <summary>
		/// AutoBackupSignInCheckBox
		/// </summary>
		internal System.Windows.Controls.CheckBox 			AutoBackupSignInCheckBox;
		/// <summary>
		/// AutoBackupSignInIntervalTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			AutoBackupSignInIntervalTextBox;
		/// <summary>
		/// AutoBackupSignInPathTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			AutoBackupSignInPathTextBox;
		/// <summary>
		/// SignInRecoverBackupPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInRecoverBackupPanel;
		/// <summary>
		/// BackupSignInRefreshButton
		/// </summary>
		internal System.Windows.Controls.Button 			BackupSignInRefreshButton;
		/// <summary>
		/// SignInBackupRecordPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		SignInBackupRecordPanel;
		/// <summary>
		/// AutoBackupSignInTipPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel			AutoBackupSignInTipPanel;
		/// <summary>
		/// SignInSyncTimeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			SignInSyncTimeTextBlock;
		/// <summary>
		/// SignInSyncTimeButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInSyncTimeButton;
		/// <summary>
		/// SignInQueryAdressTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			SignInQueryAdressTextBox;
		/// <summary>
		/// SignInCopyAdressButton
		/// </summary>
		internal System.Windows.Controls.Button 			SignInCopyAdressButton;
		/// <summary>
		/// MainTemplateMarketTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainTemplateMarketTabItem;
		/// <summary>
		/// MainTemplateMarketImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainTemplateMarketImageBrush;
		/// <summary>
		/// AllMarketMaterialStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel			AllMarketMaterialStackPanel;
		/// <summary>
		/// MoveAdvGrid
		/// </summary>
		internal System.Windows.Controls.Grid				MoveAdvGrid;
		/// <summary>
		/// ScanPicControl
		/// </summary>
		internal ScanPicControl 							ScanPicControl;
		/// <summary>
		/// MarketLoadingTipPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		MarketLoadingTipPanel;
		/// <summary>
		/// MarketWaitingTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			MarketWaitingTextBlock;
		/// <summary>
		/// LoadFailTipWrapPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			LoadFailTipWrapPanel;
		/// <summary>
		/// RetryTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			RetryTextBlock;
		/// <summary>
		/// MainTabControl
		/// </summary>
		internal System.Windows.Controls.TabControl 		MainTabControl;
		/// <summary>
		/// MarketMaterialInfoStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		MarketMaterialInfoStackPanel;
		/// <summary>
		/// BackArrowTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			BackArrowTextBlock;
		/// <summary>
		/// BackLabelTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			BackLabelTextBlock;
		/// <summary>
		/// NameAndDownloadGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				NameAndDownloadGrid;
		/// <summary>
		/// TemplateNameTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TemplateNameTextBlock;
		/// <summary>
		/// TemplateDownloadButton
		/// </summary>
		internal System.Windows.Controls.Button 			TemplateDownloadButton;
		/// <summary>
		/// TemplateLabelsPanel
		/// </summary>
		internal System.Windows.Controls.WrapPanel 			TemplateLabelsPanel;
		/// <summary>
		/// TemplateSizeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TemplateSizeTextBlock;
		/// <summary>
		/// DownloadVolumesTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			DownloadVolumesTextBlock;
		/// <summary>
		/// TemplateDetailCategoryTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TemplateDetailCategoryTextBlock;
		/// <summary>
		/// DownloadHistoryPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		DownloadHistoryPanel;
		/// <summary>
		/// PreviewGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				PreviewGrid;
		/// <summary>
		/// TemplatePreviewGIF
		/// </summary>
		internal UserControls.AnimatedGIFControl 			TemplatePreviewGIF;
		/// <summary>
		/// TemplatePreviewImage
		/// </summary>
		internal System.Windows.Controls.Image 				TemplatePreviewImage;
		/// <summary>
		/// trans
		/// </summary>
		internal System.Windows.Media.RotateTransform 		trans;
		/// <summary>
		/// TemplatePreviewButton
		/// </summary>
		internal System.Windows.Controls.Button 			TemplatePreviewButton;
		/// <summary>
		/// MainNameListTabItem
		/// </summary>
		internal System.Windows.Controls.TabItem 			MainNameListTabItem;
		/// <summary>
		/// MainNameListImageBrush
		/// </summary>
		internal System.Windows.Media.ImageBrush 			MainNameListImageBrush;
		/// <summary>
		/// ListSettingTabControl
		/// </summary>
		internal System.Windows.Controls.TabControl 		ListSettingTabControl;
		/// <summary>
		/// TycoonActiveTimeButton
		/// </summary>
		internal System.Windows.Controls.Button				TycoonActiveTimeButton;
		/// <summary>
		/// TycoonChangeButton
		/// </summary>
		internal System.Windows.Controls.Button 			TycoonChangeButton;
		/// <summary>
		/// TycoonTotalCountTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock			TycoonTotalCountTextBlock;
		/// <summary>
		/// TycoonLoadingStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		TycoonLoadingStackPanel;
		/// <summary>
		/// TycoonLoadingMarketBlcok
		/// </summary>
		internal LoadingBlock 								TycoonLoadingMarketBlcok;
		/// <summary>
		/// TycoonLoadTipTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			TycoonLoadTipTextBlock;
		/// <summary>
		/// TycoonListDetail
		/// </summary>
		internal System.Windows.Controls.StackPanel 		TycoonListDetail;
		/// <summary>
		/// TycoonlistStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		TycoonlistStackPanel;
		/// <summary>
		/// ViplistCurrentPageTextBlock1
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ViplistCurrentPageTextBlock1;
		/// <summary>
		/// ViplistTotalPageTextBlock1
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ViplistTotalPageTextBlock1;
		/// <summary>
		/// ViplistFirstPageButton1
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistFirstPageButton1;
		/// <summary>
		/// ViplistPreviousPageButton1
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistPreviousPageButton1;
		/// <summary>
		/// ViplistNextPageButton1
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistNextPageButton1;
		/// <summary>
		/// ViplistLastPageButton1
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistLastPageButton1;
		/// <summary>
		/// ViplistJumpPageTextBox1
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistJumpPageTextBox1;
		/// <summary>
		/// ViplistJumpPageButton1
		/// </summary>
		internal System.Windows.Controls.Button			ViplistJumpPageButton1;
		/// <summary>
		/// ViplistAddButton
		/// </summary>
		internal System.Windows.Controls.Button			ViplistAddButton;
		/// <summary>
		/// ViplistClearButton
		/// </summary>
		internal System.Windows.Controls.Button				ViplistClearButton;
		/// <summary>
		/// ViplistImportButton
		/// </summary>
		internal System.Windows.Controls.Button				ViplistImportButton;
		/// <summary>
		/// ViplistExportButton
		/// </summary>
		internal System.Windows.Controls.Button				ViplistExportButton;
		/// <summary>
		/// VipListDetail
		/// </summary>
		internal System.Windows.Controls.StackPanel			VipListDetail;
		/// <summary>
		/// ViplistStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		ViplistStackPanel;
		/// <summary>
		/// ViplistAddBorder
		/// </summary>
		internal System.Windows.Controls.Border 			ViplistAddBorder;
		/// <summary>
		/// ViplistNickNameTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistNickNameTextBox;
		/// <summary>
		/// ViplistTotalGiftTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistTotalGiftTextBox;
		/// <summary>
		/// ViplistTotalDanmuTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistTotalDanmuTextBox;
		/// <summary>
		/// ViplistLevelTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistLevelTextBox;
		/// <summary>
		/// ViplistReasonTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			ViplistReasonTextBox;
		/// <summary>
		/// ViplistTimeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ViplistTimeTextBlock;
		/// <summary>
		/// ViplistConfirmButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistConfirmButton;
		/// <summary>
		/// ViplistCancelButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistCancelButton;
		/// <summary>
		/// VipListNoneStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel			VipListNoneStackPanel;
		/// <summary>
		/// VipListBottomBorder
		/// </summary>
		internal System.Windows.Controls.Border 			VipListBottomBorder;
		/// <summary>
		/// ViplistCurrentPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ViplistCurrentPageTextBlock;
		/// <summary>
		/// ViplistTotalPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			ViplistTotalPageTextBlock;
		/// <summary>
		/// ViplistFirstPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistFirstPageButton;
		/// <summary>
		/// ViplistPreviousPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistPreviousPageButton;
		/// <summary>
		/// ViplistNextPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistNextPageButton;
		/// <summary>
		/// ViplistLastPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistLastPageButton;
		/// <summary>
		/// ViplistJumpPageTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			ViplistJumpPageTextBox;
		/// <summary>
		/// ViplistJumpPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			ViplistJumpPageButton;
		/// <summary>
		/// BlacklistAddButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistAddButton;
		/// <summary>
		/// BlacklistClearButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistClearButton;
		/// <summary>
		/// BlacklistImportButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistImportButton;
		/// <summary>
		/// BlacklistExportButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistExportButton;
		/// <summary>
		/// BlackListStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel			BlackListStackPanel;
		/// <summary>
		/// BlacklistAddBorder
		/// </summary>
		internal System.Windows.Controls.Border 			BlacklistAddBorder;
		/// <summary>
		/// BlacklistAddNickNameTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			BlacklistAddNickNameTextBox;
		/// <summary>
		/// BlacklistAddReasonTextBox
		/// </summary>
		internal System.Windows.Controls.TextBox 			BlacklistAddReasonTextBox;
		/// <summary>
		/// BlacklistAddTimeTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			BlacklistAddTimeTextBlock;
		/// <summary>
		/// BlacklistAddConfirmButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistAddConfirmButton;
		/// <summary>
		/// BlacklistAddCancelButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistAddCancelButton;
		/// <summary>
		/// BlackListNoneStackPanel
		/// </summary>
		internal System.Windows.Controls.StackPanel 		BlackListNoneStackPanel;
		/// <summary>
		/// BlackListBottomBorder
		/// </summary>
		internal System.Windows.Controls.Border 			BlackListBottomBorder;
		/// <summary>
		/// BlacklistCurrentPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			BlacklistCurrentPageTextBlock;
		/// <summary>
		/// BlacklistTotalPageTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			BlacklistTotalPageTextBlock;
		/// <summary>
		/// BlacklistFirstPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistFirstPageButton;
		/// <summary>
		/// BlacklistPreviousPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistPreviousPageButton;
		/// <summary>
		/// BlacklistNextPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistNextPageButton;
		/// <summary>
		/// BlacklistLastPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistLastPageButton;
		/// <summary>
		/// BlacklistJumpPageTextBox
		/// </summary>
		internal Controls.NumberTextBox.IntTextBox 			BlacklistJumpPageTextBox;
		/// <summary>
		/// BlacklistJumpPageButton
		/// </summary>
		internal System.Windows.Controls.Button 			BlacklistJumpPageButton;
		/// <summary>
		/// FootBorder
		/// </summary>
		internal System.Windows.Controls.Border 			FootBorder;
		/// <summary>
		/// CheckVersionTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			CheckVersionTextBlock;
		/// <summary>
		/// NewVersionFlagTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock			NewVersionFlagTextBlock;
		/// <summary>
		/// GuideGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				GuideGrid;
		/// <summary>
		/// ShowGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				ShowGrid;
		/// <summary>
		/// GuideImage
		/// </summary>
		internal System.Windows.Controls.Image 				GuideImage;
		/// <summary>
		/// ContentGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				ContentGrid;
		/// <summary>
		/// NextButton
		/// </summary>
		internal System.Windows.Controls.Button 			NextButton;
		/// <summary>
		/// SkipButton
		/// </summary>
		internal System.Windows.Controls.Button 			SkipButton;
		/// <summary>
		/// CompleteButton
		/// </summary>
		internal System.Windows.Controls.Button 			CompleteButton;
		/// <summary>
		/// CompleteGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				CompleteGrid;
		/// <summary>
		/// CompleteImage
		/// </summary>
		internal System.Windows.Controls.Image 				CompleteImage;
		/// <summary>
		/// PlayTimesTextBlock
		/// </summary>
		internal System.Windows.Controls.TextBlock 			PlayTimesTextBlock;
		/// <summary>
		/// KnowButton
		/// </summary>
		internal System.Windows.Controls.Button 			KnowButton;
		/// <summary>
		/// NewFunctionGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				NewFunctionGrid;
		/// <summary>
		/// ShowNewGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				ShowNewGrid;
		/// <summary>
		/// NewImage
		/// </summary>
		internal System.Windows.Controls.Image 				NewImage;
		/// <summary>
		/// NewContentGrid
		/// </summary>
		internal System.Windows.Controls.Grid 				NewContentGrid;
		/// <summary>
		/// NewNextButton
		/// </summary>
		internal System.Windows.Controls.Button 			NewNextButton;
		/// <summary>
		/// NewCompleteButton
		/// </summary>
		internal System.Windows.Controls.Button 			NewCompleteButton;

		#endregion IComponentConnector

		#endregion
	}
}
