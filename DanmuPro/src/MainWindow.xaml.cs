using Calabash.Cef;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using static DanmuPro.BLL.AppBLL;
using DanmuPro.Distribute;
using DanmuPro.Handler;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Vip;
using System.Threading.Tasks;
using System.Windows;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 属性
        /// <summary>
        /// 日志
        /// </summary>
        private Log.Logger _logger;

        /// <summary>
        /// 配置
        /// </summary>
        private Settings settings;

        /// <summary>
        /// 弹幕池
        /// </summary>
        private DanmuPool danmuPool;

        /// <summary>
        /// 客户端代理
        /// </summary>
        private ClientProxy clientProxy;

        /// <summary>
        /// 是否停止
        /// </summary>
        internal bool isStop;

        /// <summary>
        /// 是否暂停分发
        /// </summary>
        private bool isPause;

        /// <summary>
        /// 大富翁弹幕处理
        /// </summary>
        public TycoonDanmuHandler tycoonDanmuHandler;

        /// <summary>
        /// 桌面端名单处理
        /// </summary>
        public DeskdalneLorListHandler deskdalneLorListHandler;

        /// <summary>
        /// OBS端名单处理
        /// </summary>
        public OBSDanmuListHandler obsDanmuListHandler;

        /// <summary>
        /// 全屏名单处理
        /// </summary>
        public FullScreenDanmuListHandler fullScreenDanmuListHandler;

        /// <summary>
        /// 语音名单处理
        /// </summary>
        public VoiceDanmuListHandler voiceDanmuListHandler;

        /// <summary>
        /// 语音播报名单处理
        /// </summary>
        public SpeakDanmuListHandler speakDanmuListHandler;

        /// <summary>
        /// 签到名单处理
        /// </summary>
        public SignInDanmuListHandler signInDanmuListHandler;

        /// <summary>
        /// 热键事件处理
        /// </summary>
        public HotKeyEventHandler hotkeyEventHandler;

        /// <summary>
        /// Public like the handlers above, so code outside the window can reach it. It has no
        /// initializer and stays null until assigned.
        /// </summary>
        public RecordLogHandler recordLogHandler;

        /// <summary>
        /// 是否已连接
        /// </summary>
        internal bool isConnect;

        /// <summary>
        /// 是否停止分发
        /// </summary>
        internal bool isStopDistribute;

        /// <summary>
        /// 是否切换房间
        /// </summary>
        internal bool isSwichRoom;

        /// <summary>
        /// 平台配置
        /// </summary>
        internal DefaultConfigModel.PlatformConf platformConf;

        /// <summary>
        /// OBS信息
        /// </summary>
        internal static NotifierNativeWindow obsInfo;

        /// <summary>
        /// 是否已初始化Cef
        /// </summary>
        internal bool isOpenCef;
        #endregion

        //签到分发
        private SignInProxy signInProxy;

        //权限服务
        private AuthorityService authorityService;

        //设置
        private SettingWindow _settingWindow = null;

        //连接房间
        internal UniqueRoom room;

        //通知json
        private string _pushNotifyJson = string.Empty;

        /// <summary>
        /// Internal, so other classes in the assembly can read and set it. It has no initializer
        /// and starts false.
        /// </summary>
        internal bool _isChange;

        //房间浮动广告
        private MoveAdvModel _advModel = null;

        //房间浮动广告Json
        private string _roomAdvJson = string.Empty;

        //房间公告-指引
        private GuideModel _guideModel = null;

        //新功能-指引
        private GuideModel _newFunctionModel = null;

        private string _tycoonAdvBar = string.Empty;

        /// <summary>
        /// Starts true, so the guide is automatic unless something turns it off.
        /// </summary>
        private bool isAutoGuide = true;

        //登录窗口
        private LoginNewWindow loginNewWindow = null;

        /// <summary>
        /// Starts false, and loginNewWindow beside it starts null, so a new window begins with
        /// neither set.
        /// </summary>
        private bool isLoginWindowOpen = false;

        /// <summary>
        /// Starts at zero for each new window.
        /// </summary>
        private int aliveEmptyCount = 0;

        /// <summary>
        /// Stays null until a task is assigned to it, so code that reads it must allow for null.
        /// </summary>
        private Task beatTask = null;

        //浏览器
        private CefBrowser browser;

        /// <summary>
        /// 任务栏程序图标
        /// </summary>
        private System.Windows.Forms.NotifyIcon _notifyIcon;

        /// <summary>
        /// Starts false for each new window.
        /// </summary>
        private bool isFeedbackDialogOpened = false;

        /// <summary>
        /// Starts false for each new window, like the feedback flag above.
        /// </summary>
        private bool isSettingWindowOpened = false;

        /// <summary>
        /// Created by the field initializer, so it already exists before the constructor body runs,
        /// and a new instance comes with each window.
        /// </summary>
        private Check2 _check = new Check2();

        /// <summary>
        /// Starts false, and webBrowser below has no initializer, so it is null until assigned.
        /// </summary>
        private bool isBrowserOpened = false;
        private WebBrowser webBrowser;

        /// <summary>
        /// Has no initializer, so it starts as false.
        /// </summary>
        private bool _stopServiceUpdateMonitorThread;
        /// <summary>
        /// Has no initializer, so it stays null until a GameSupportWindow is assigned; code that
        /// reads it must allow for null.
        /// </summary>
        private GameSupportWindow gamesWindow;
    }
}
