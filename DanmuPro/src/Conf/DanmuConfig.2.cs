/*
 * Collects the client's fixed settings as static members of one class: local file and folder paths
 * built from DirectoryBLL base folders, server addresses and the request URLs built from them,
 * tables of content format placeholders, timing values and default speech settings. Many string
 * literals are passed through Encrypt.TEXT before use, while the interpolated URLs, a few paths
 * and the format tables are plain literals. Static readonly fields are set once, in textual order,
 * when the class is first touched, so a field that builds on another must stay below it; consts
 * and the two instance properties are not bound by that order. The update-server address is the
 * one value recomputed on each read, following the IsTestProtocolServer switch.
 */
using CalabashTools;
using System;
using System.Collections.Generic;
using System.IO;

namespace DanmuPro.Conf
{
    /// <summary>
    /// 弹幕应用程序的配置
    /// </summary>
    internal class DanmuConfig
    {
        /// <summary>
        /// Refers to DEFAULT_INI_PATH, which is declared far below; this still works because that
        /// member is a const folded in at compile time, whereas a static readonly field declared
        /// later would still be null at this point.
        /// </summary>
        internal static readonly string INI_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", DEFAULT_INI_PATH);
        /// <summary>
        /// 场景设置文件
        /// </summary>
        internal static readonly string SCENEINI_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "scenes.json");
        /// <summary>
        /// OBS设置文件
        /// </summary>
        internal static readonly string OBSLIST_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "obs.json");
        /// <summary>
        /// Like the scene and OBS paths above, its folder and file names are plain literals rather
        /// than going through Encrypt.TEXT, and it sits in the same per-user folder as they do.
        /// </summary>
        internal static readonly string SIGNINADD_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "signinadd.json");
        /// <summary>
        /// 模板环境目录地址
        /// </summary>
        internal static readonly string TEMPLETE_ENVIRONMENT_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("temp"));

        /// <summary>
        /// 守护应用程序地址
        /// </summary>
        internal static readonly string DAEMON_PATH = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("Daemon"), Encrypt.TEXT("DaemonHost.exe"));

        /// <summary>
        /// 守护应用程序进程名称
        /// </summary>
        internal static readonly string DAEMON_PROCESS_NAME = Encrypt.TEXT("DaemonHost");

        /// <summary>
        /// 服务安装窗体名称
        /// </summary>
        internal static readonly string SERVICE_UPDATE_WINDOW_TITLE = Encrypt.TEXT("CalabashServiceUpdateForm");

        /// <summary>
        /// 表情文件
        /// </summary>
        internal static readonly string EMOJI_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Emoji"), Encrypt.TEXT("emojiMapping.json"));

        /// <summary>
        /// 引导视频文件
        /// </summary>
        internal static readonly string GUIDE_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Guide"), Encrypt.TEXT("guide.json"));

        /// <summary>
        /// 新功能视频文件
        /// </summary>
        internal static readonly string NEW_FUNCTION_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("NewFunction"), Encrypt.TEXT("newfunction.json"));

        /// <summary>
        /// 日志文件目录地址
        /// </summary>
        internal static readonly string LOG_PATH = Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("Log"), Encrypt.TEXT("DanmuPro"));

        // 更新服务器
        internal static bool IsTestProtocolServer = false;
        /// <summary>
        /// Instance property that is re-evaluated on every read, so changing the static
        /// IsTestProtocolServer switch affects every later read without restarting; the two
        /// addresses share one host and differ only in port, 19846 for test and 19843 otherwise.
        /// </summary>
        private string PROTOCOL_SERVER_IP
        {
            get
            {
                if (IsTestProtocolServer)
                {
                    return Encrypt.TEXT("update11.hub.example:19846");
                }
                return Encrypt.TEXT("update11.hub.example:19843");
            }
        }

        /// <summary>
        /// 默认配置地址
        /// </summary>
        internal string DEFAULT_CONFIG_URL
        {
            get
            {
                // Callers need a DanmuConfig instance because this property is not static; with
                // the switch off, the result is the API path on the port-19843 address.
                return string.Format(Encrypt.TEXT("http://{0}/api/DanmuPro"), PROTOCOL_SERVER_IP);
            }
        }

        // 业务服务器
        private static readonly string BUSINESS_SERVER_IP = Encrypt.TEXT("update12.hub.example");

        /// <summary>
        /// 积分文件更新目录地址
        /// </summary>
        internal static readonly string SCORE_FILE_UNZIP_DIRECTORY = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Cache"), Encrypt.TEXT("AccountFramework"), Encrypt.TEXT("UnZip"));

        /// <summary>
        /// 获取弹幕弹窗地址
        /// </summary>
        internal static readonly string POPUP_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/popup_notify2.php"), BUSINESS_SERVER_IP);

        /// <summary>
        /// 获取更新通知地址
        /// </summary>
        internal static readonly string ADVBAR_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/advbar.php"), BUSINESS_SERVER_IP);
        
        /// <summary>
        /// 获取系统开屏图地址
        /// </summary>
        internal static readonly string SPLASH_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/splash.php"), BUSINESS_SERVER_IP);

        /// <summary>
        /// 获取视频贴片广告
        /// </summary>
        internal static readonly string MOVEADV_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/movie_adv.php"), BUSINESS_SERVER_IP);

        /// <summary>
        /// 获取系统公告栏
        /// </summary>
        internal static readonly string NOTIFY_BAR_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/notify_bar.php"), BUSINESS_SERVER_IP);

        /// <summary>
        /// 获取教程列表
        /// </summary>
        internal static readonly string TUTORIAL_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/tutorial.php"), BUSINESS_SERVER_IP);

        // 更多游戏
        internal static readonly string MORE_GAMES_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/more_games.php"), BUSINESS_SERVER_IP);

        // 新功能介绍用户点击跳转URL
        internal static readonly string NEWFUNCTION_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/newfunction.php"), BUSINESS_SERVER_IP);

        // 点击调用业务登录界面URL(H5的API)
        internal static readonly string BUSINESS_LOGINWEB_URL = Encrypt.TEXT("http://taobao-assistant.hub.example/api/Account?appId=danmu");

        // 业务登录界面登录成功后的回调URL(H5的API)
        internal static readonly string BUSINESS_LOGIN_CALLBACK = Encrypt.TEXT("http://taobao-assistant.hub.example/api/ExternalLoginCallback");

        // 获取账户权限的URL(H5的API)
        internal static readonly string BUSINESS_LOGIN_AUTHORITY = Encrypt.TEXT("http://taobao-assistant.hub.example/api/MyAuthority");

        // 调用语音合成URL(H5的API)
        internal static readonly string BUSINESS_BAIDU_TTS = Encrypt.TEXT("http://taobao-assistant.hub.example/api/BaiduTTS");

        // 用户登录成功后更新账户URL(H5的API)
        internal static readonly string BUSINESS_UPDATE_USER = Encrypt.TEXT("http://taobao-assistant.hub.example/api/UpdateUser");

        // 刷新token有效期(H5的API)
        internal static readonly string BUSINESS_KEEP_ALIVE = Encrypt.TEXT("http://taobao-assistant.hub.example/api/KeepAlive");

        /// <summary>
        /// Entry page of the sign-in flow; the flow's end is recognised by
        /// ADDRESS_CHANGED_URL_PREFIX below, whose query string stops exactly where the variable
        /// code value begins.
        /// </summary>
        internal static readonly string START_LOGINWEB_URL = Encrypt.TEXT("http://passport.hub.example/authorize?response_type=code&client_id=plugin");

        // 监听 地址改变,当地址改变到指定url后继续下一步骤
        internal static readonly string ADDRESS_CHANGED_URL_PREFIX = Encrypt.TEXT("http://service.studio.example/plugin_login.php?code=");

        /// <summary>
        /// The debug and release entries share one host and differ only in port.
        /// </summary>
        internal static readonly string BASE_URL_DEBUG = Encrypt.TEXT("http://effect.studio.example:18841");
        internal static readonly string BASE_URL_RELEASE = Encrypt.TEXT("http://effect.studio.example:18851");
        /// <summary>
        /// Bound once to the debug entry when the type is initialised; as a static readonly field
        /// it cannot be switched at run time, so using the release entry means changing this
        /// initializer.
        /// </summary>
        internal static readonly string BASE_SERVER_URL = BASE_URL_DEBUG;

        /// <summary>
        /// Built by string interpolation instead of Encrypt.TEXT, as are the URLs that follow; it
        /// relies on BUSINESS_SERVER_IP already being set, which holds only because that field sits
        /// above it, and the VT_ URLs depend in the same way on VIDEOTUTORIAL_DOMAIN staying above
        /// them.
        /// </summary>
        internal static readonly string QUERY_CONNECT_EXPTIP = $"http://{BUSINESS_SERVER_IP}/assist/query_connect_exptip.php";

        /// <summary>
        /// 视频教程前缀地址
        /// </summary>
        internal static readonly string VIDEOTUTORIAL_DOMAIN = $"http://{BUSINESS_SERVER_IP}/videotutorial";

        // 新功能介绍
        internal static readonly string VT_NEWFUNCTION_URL = $"{VIDEOTUTORIAL_DOMAIN}/newfunction.php";

        // 关联房间
        internal static readonly string VT_CONNECTROOM_URL = $"{VIDEOTUTORIAL_DOMAIN}/connectroom.php";

        // 桌面版介绍
        internal static readonly string VT_DESKTOP_INTRODUCE_URL = $"{VIDEOTUTORIAL_DOMAIN}/desktopintroduce.php";

        // 置底图层设置
        internal static readonly string VT_OBS_INTRODUCE_URL = $"{VIDEOTUTORIAL_DOMAIN}/obsintroduce.php";

        // 全屏弹幕互动
        internal static readonly string VT_FULLSCREENINTR_URL = $"{VIDEOTUTORIAL_DOMAIN}/fullscreenintr.php";

        // 语音文案设置
        internal static readonly string VT_SPEAK_INTRODUCE_URL = $"{VIDEOTUTORIAL_DOMAIN}/speakintroduce.php";

        // 引导视频广告
        internal static readonly string GUIDE_QUERY_URL = $"http://{BUSINESS_SERVER_IP}/dmguide/guide2.php";

        // 新功能引导
        internal static readonly string NEW_FUNCTION_QUERY_URL = $"http://{BUSINESS_SERVER_IP}/dmguide/newfunction2.php";

        // 汇率信息查询
        internal static readonly string EXRATE_QUERY_URL = $"http://{BUSINESS_SERVER_IP}/danmupro/ex_rate.php";

        /// <summary>
        /// Last of the interpolated business URLs; like the others it is resolved against
        /// BUSINESS_SERVER_IP under the danmupro path.
        /// </summary>
        internal static readonly string SIGNIN_ADD_DISPLAY_URL = $"http://{BUSINESS_SERVER_IP}/danmupro/signin_insert_switch.php";

        // 换行设置
        internal static readonly string NEW_LINE = Encrypt.TEXT("#New_Line#");

        // 置空的模板
        internal static readonly string DEFAULT_TEMPLETE = Encrypt.TEXT("None");

        // 统一ID前缀
        internal static string ID = GuidBLL.GetGuidPrefix();

        // 主播名字长度
        internal static int SPEAKER_MAX_LENGTH = 20;

        /// <summary>
        /// Maps each display label for an animation to the identifier string paired with it. A
        /// fresh dictionary of 21 pairs is built on every read, so one caller can change its copy
        /// without affecting others, but each read repeats all 42 Encrypt.TEXT calls.
        /// </summary>
        internal static IDictionary<string, string> AnimationList
        {
            get
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so every label added
                // below must stay unique or this getter fails on every call.
                Dictionary<string, string> temp = new Dictionary<string, string>();
                // The first pair maps the label for none to the identifier "none".
                temp.Add(Encrypt.TEXT("无"), Encrypt.TEXT("none"));
                temp.Add(Encrypt.TEXT("弹跳"), Encrypt.TEXT("bounceIn"));
                temp.Add(Encrypt.TEXT("掉落"), Encrypt.TEXT("bounceInDown"));
                temp.Add(Encrypt.TEXT("向右飞入"), Encrypt.TEXT("bounceInLeft"));
                temp.Add(Encrypt.TEXT("向左飞入"), Encrypt.TEXT("bounceInRight"));
                temp.Add(Encrypt.TEXT("向右渐入"), Encrypt.TEXT("fadeInLeft"));
                temp.Add(Encrypt.TEXT("向左渐入"), Encrypt.TEXT("fadeInRight"));
                temp.Add(Encrypt.TEXT("闪烁"), Encrypt.TEXT("flash"));
                temp.Add(Encrypt.TEXT("水平翻转"), Encrypt.TEXT("flipInX"));
                temp.Add(Encrypt.TEXT("纵向翻转"), Encrypt.TEXT("flipInY"));
                temp.Add(Encrypt.TEXT("光速"), Encrypt.TEXT("lightSpeedIn"));
                temp.Add(Encrypt.TEXT("回旋"), Encrypt.TEXT("rollIn"));
                temp.Add(Encrypt.TEXT("旋转"), Encrypt.TEXT("rotateIn"));
                temp.Add(Encrypt.TEXT("左下旋转"), Encrypt.TEXT("rotateInDownLeft"));
                temp.Add(Encrypt.TEXT("右下旋转"), Encrypt.TEXT("rotateInDownRight"));
                temp.Add(Encrypt.TEXT("右上旋转"), Encrypt.TEXT("rotateInUpRight"));
                temp.Add(Encrypt.TEXT("左上旋转"), Encrypt.TEXT("rotateInUpLeft"));
                temp.Add(Encrypt.TEXT("果冻"), Encrypt.TEXT("rubberBand"));
                temp.Add(Encrypt.TEXT("震动"), Encrypt.TEXT("shake"));
                temp.Add(Encrypt.TEXT("钟摆"), Encrypt.TEXT("swing"));
                temp.Add(Encrypt.TEXT("摇摆"), Encrypt.TEXT("wobble"));
                return temp;
            }
        }

        // websocket标识符替换
        internal static readonly string REPLACE_WSPORT_TEXT = Encrypt.TEXT("var ws = new WebSocket('ws://127.0.0.1:port/');");

        // 结构设置
        internal static readonly string LIST_STRUCT = Encrypt.TEXT("49c7");
        internal static readonly string TWO_LAYER_STRUCT = Encrypt.TEXT("b740");
        internal static readonly string THREE_LAYER_STRUCT = Encrypt.TEXT("9cf9");
        /// <summary>
        /// Copies LIST_STRUCT while the type is initialised; this works only because LIST_STRUCT is
        /// declared above, since a field declared below would still be null here.
        /// </summary>
        internal static readonly string DEFAULT_STRUCT = LIST_STRUCT;

        /// <summary>
        /// 内容格式字段
        /// </summary>
        internal class FormatProperty
        {
            /// <summary>
            /// Placeholder tokens, each wrapped in dollar signs, used in content format strings.
            /// FormatDisplay and PropertyExplain below use the same 15 member names, so a token
            /// that is added or renamed here needs matching members there. Member names do not
            /// always match the token text: GiftName is $gift$ and Number is $num$.
            /// </summary>
            internal const string Icon = "$icon$";
            internal const string Role = "$role$";
            internal const string Level = "$level$";
            internal const string Rank = "$rank$";
            internal const string Rankroom = "$rankroom$";
            internal const string Ranklord = "$ranklord$";
            internal const string VIP = "$vip$";
            internal const string Sender = "$sender$";
            internal const string Content = "$content$";
            internal const string GiftName = "$gift$";
            internal const string Number = "$num$";
            internal const string Combo = "$combo$";
            internal const string Vehicle = "$vehicle$";
            internal const string Action = "$action$";
            internal const string Time = "$time$";
        }

        /// <summary>
        /// 内容格式显示内容
        /// </summary>
        internal class FormatDisplay
        {
            /// <summary>
            /// Each value is a sample for the FormatProperty token with the same member name; for
            /// example, Sender pairs with $sender$ and Number with $num$.
            /// </summary>
            internal const string Icon = "[头像]";
            internal const string Role = "[观众]";
            internal const string Level = "[王者]";
            internal const string Rank = "[x1x]";
            internal const string Rankroom = "[x2x]";
            internal const string Ranklord = "[x3x]";
            internal const string VIP = "[VIP-6]";
            internal const string Sender = "小红";
            internal const string Content = "弹幕内容";
            internal const string GiftName = "礼物名称";
            internal const string Number = "6";
            internal const string Combo = "5";
            internal const string Vehicle = "骑着马";
            internal const string Action = "狂奔着";
            internal const string Time = "15:54";
        }

        /// <summary>
        /// 内容格式字段说明
        /// </summary>
        internal class PropertyExplain
        {
            /// <summary>
            /// Each explanation starts with its token typed out again instead of referring to
            /// FormatProperty, so changing a token means editing both places; Rank and Rankroom
            /// carry the same description text.
            /// </summary>
            internal const string Icon = "$icon$ 代表 用户头像";
            internal const string Role = "$role$ 代表 用户角色";
            internal const string Level = "$level$ 代表 用户等级";
            internal const string Rank = "$rank$ 代表 用户头衔";
            internal const string Rankroom = "$rankroom$ 代表 用户头衔";
            internal const string Ranklord = "$ranklord$ 代表 贵族头衔";
            internal const string VIP = "$vip$ 代表 平台VIP";
            internal const string Sender = "$sender$ 代表 用户名";
            internal const string Content = "$content$ 代表 弹幕内容";
            internal const string GiftName = "$gift$ 代表 礼物名称";
            internal const string Number = "$num$ 代表 礼物数";
            internal const string Combo = "$combo$ 代表 礼物连击数";
            internal const string Vehicle = "$vehicle$ 代表 坐骑";
            internal const string Action = "$action$ 代表 进入房间动作";
            internal const string Time = "$time$ 代表 内容发送时间";
        }

        /// <summary>
        /// Explicit values start at 1, so the default value 0 of this enum matches no named member.
        /// </summary>
        internal enum OBS_VERSION
        {
            OBSC = 1,
            OBSS = 2
        }

        /// <summary>
        /// Only a file name; INI_PATH joins it under the per-user DanmuPro folder.
        /// </summary>
        internal const string DEFAULT_INI_PATH = "settings.ini";
        internal const int STARTUP_PROCESS_BUFFER_STAMP = 100; //启动进程缓冲时间（单位：ms）
        internal const int READY_TEMPLETEENVIRONMENT_BUFFER_STAMP = 500; // 模板加载完成后，延时打开能关窗口的规避动作
        internal const int SMART_MONITOR_INTERVAL = 50; // 智能监视器监视缓冲时间（单位：ms）
        // 服务名称设置
        internal const string SERVICEUPDATE_APP_NAME = "CalabashServiceUpdate";
        /// <summary>
        /// DAEMON_APP_NAME is a separate string from DAEMON_PROCESS_NAME above, and the two are not
        /// interchangeable.
        /// </summary>
        internal const string Hot_APP_NAME = "Hot";
        internal const string DAEMON_APP_NAME = "Calabash.Daemon";
        internal const string GAMECAPTURE_APP_NAME = "Calabash.GameCapture";
        internal const string ACCOUNTFRAMEWORK_APP_NAME = "AccountFramework";

        /// <summary>
        /// The three word-list paths resolve to the same Resource folder; they are static but not
        /// readonly, so each can be reassigned at run time without affecting the other two.
        /// </summary>
        internal static string THANKS_GIFT_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));
        internal const string THANKS_GIFT_TYPE = "ThanksGift";

        internal static string THANKS_FOLLOW_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));
        internal const string THANKS_FOLLOW_TYPE = "ThanksFollow";

        internal static string THANKS_JOIN_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));
        internal const string THANKS_JOIN_TYPE = "ThanksJoin";

        /// <summary>
        /// Default speech values are static readonly ints, so they are read at run time instead of
        /// being inlined into callers as consts would be.
        /// </summary>
        internal static readonly int DEFAULT_READ_VOLUME = 50;
        internal static readonly int DEFAULT_READ_SPEED = 34;
        internal static readonly int DEFAULT_READ_TONE = 34;
        internal static readonly int DEFAULT_READ_CACHE = 30;
        internal static readonly int DEFAULT_READ_CD = 5;
    }
}
