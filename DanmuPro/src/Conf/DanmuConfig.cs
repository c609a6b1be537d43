/*
 * Gathers the program's settings in one static holder: file and folder paths joined with
 * Path.Combine from DirectoryBLL locations, server hosts and the endpoint addresses formatted from
 * them, placeholder tokens with matching sample and help text, and default numbers. Static
 * readonly fields are set once, in the order they are written, when the class is first used, so a
 * field built from another must stay below it. If any DirectoryBLL, GuidBLL or Encrypt call throws
 * during that step, every later use of the class fails with TypeInitializationException. Only
 * DEFAULT_CONFIG_URL is recomputed on each read, following IsTestProtocolServer.
 */
using CalabashTools;
using System.Collections.Generic;
using System.IO;

namespace DanmuPro.Conf
{
    internal class DanmuConfig
    {
        internal const string DEFAULT_INI_PATH = "settings.ini";

        /// <summary>
        /// Several paths share the folder Calabash\DanmuPro under PersonalFolder; INI_PATH takes
        /// the const DEFAULT_INI_PATH as its last segment, so it ends in settings.ini inside that
        /// folder. The folder segments are repeated in each Combine call rather than shared, so
        /// moving the folder means editing every such line.
        /// </summary>
        internal static readonly string INI_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", DEFAULT_INI_PATH);

        internal static readonly string SCENEINI_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "scenes.json");

        internal static readonly string OBSLIST_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "obs.json");

        internal static readonly string SIGNINADD_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "signinadd.json");

        /// <summary>
        /// These paths start from ApplicationDataDirectory, not PersonalFolder, and pass each
        /// segment through Encrypt.TEXT before Path.Combine joins them; Path.Combine throws on a
        /// null segment, which here would abort the whole class initialization.
        /// </summary>
        internal static readonly string TEMPLETE_ENVIRONMENT_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("temp"));

        /// <summary>
        /// The daemon executable lives under whatever GetServicePath returns when the class is
        /// first used; DAEMON_PROCESS_NAME below is its file name without .exe, kept as a separate
        /// string, so renaming the file means changing both.
        /// </summary>
        internal static readonly string DAEMON_PATH = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("Daemon"), Encrypt.TEXT("DaemonHost.exe"));

        internal static readonly string DAEMON_PROCESS_NAME = Encrypt.TEXT("DaemonHost");

        internal static readonly string SERVICE_UPDATE_WINDOW_TITLE = Encrypt.TEXT("CalabashServiceUpdateForm");

        internal static readonly string EMOJI_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Emoji"), Encrypt.TEXT("emojiMapping.json"));

        internal static readonly string GUIDE_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Guide"), Encrypt.TEXT("guide.json"));

        internal static readonly string NEW_FUNCTION_PATH = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("NewFunction"), Encrypt.TEXT("newfunction.json"));

        /// <summary>
        /// Logs sit under Calabash\Log\DanmuPro in PersonalFolder, beside the settings folder
        /// rather than inside it.
        /// </summary>
        internal static readonly string LOG_PATH = Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("Log"), Encrypt.TEXT("DanmuPro"));

        /// <summary>
        /// Unlike the other application-data paths this calls GetApplicationDataFolder and points
        /// into a Service cache; its AccountFramework segment is spelled out here rather than read
        /// from ACCOUNTFRAMEWORK_APP_NAME, so the two change independently.
        /// </summary>
        internal static readonly string SCORE_FILE_UNZIP_DIRECTORY = Path.Combine(DirectoryBLL.GetApplicationDataFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Cache"), Encrypt.TEXT("AccountFramework"), Encrypt.TEXT("UnZip"));

        /// <summary>
        /// Mutable switch read by PROTOCOL_SERVER_IP on every access; setting it at run time
        /// changes DEFAULT_CONFIG_URL from then on, but none of the static readonly addresses,
        /// which were fixed at class initialization.
        /// </summary>
        internal static bool IsTestProtocolServer = false;

        /// <summary>
        /// Must stay above every string.Format that uses it: static initializers run top to bottom,
        /// and a field read before its own initializer runs is still null, which string.Format
        /// turns into an empty host.
        /// </summary>
        private static readonly string BUSINESS_SERVER_IP = Encrypt.TEXT("update12.updates.example");

        /// <summary>
        /// Instance property, so reaching it or DEFAULT_CONFIG_URL needs a DanmuConfig object. Both
        /// branches return the same host with different ports, chosen by IsTestProtocolServer at
        /// the moment of the call.
        /// </summary>
        private string PROTOCOL_SERVER_IP
        {
            get
            {
                if (IsTestProtocolServer)
                {
                    return Encrypt.TEXT("update11.updates.example:19846");
                }
                else
                {
                    return Encrypt.TEXT("update11.updates.example:19843");
                }
            }
        }
        //protocol server
        internal string DEFAULT_CONFIG_URL
        {
            // Built afresh on each read: with IsTestProtocolServer false, {0} takes the non-test
            // host and port, giving the api/DanmuPro endpoint on that server; set the flag and the
            // next read names the test port instead.
            get
            {
                return string.Format(Encrypt.TEXT("http://{0}/api/DanmuPro"), PROTOCOL_SERVER_IP);
            }
        }

        /// <summary>
        /// Each business endpoint fills the same host into {0} once at class initialization, so
        /// these strings stay fixed for the whole run.
        /// </summary>
        internal static readonly string POPUP_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/popup_notify2.php"), BUSINESS_SERVER_IP);

        internal static readonly string ADVBAR_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/advbar.php"), BUSINESS_SERVER_IP);

        internal static readonly string SPLASH_REQUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/splash.php"), BUSINESS_SERVER_IP);

        internal static readonly string MOVEADV_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/movie_adv.php"), BUSINESS_SERVER_IP);

        internal static readonly string NOTIFY_BAR_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/notify_bar.php"), BUSINESS_SERVER_IP);

        internal static readonly string TUTORIAL_QUERY_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/tutorial.php"), BUSINESS_SERVER_IP);

        internal static readonly string MORE_GAMES_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/more_games.php"), BUSINESS_SERVER_IP);

        internal static readonly string NEWFUNCTION_URL = string.Format(Encrypt.TEXT("http://{0}/danmupro/newfunction.php"), BUSINESS_SERVER_IP);

        /// <summary>
        /// BUSINESS_HOST ends without a slash and each endpoint below appends a path that begins
        /// with one; the host's value is read when the concatenation runs, so these lines must
        /// follow it.
        /// </summary>
        internal static readonly string BUSINESS_HOST = Encrypt.TEXT("https://api.assistant.example");

        internal static readonly string BUSINESS_LOGINWEB_URL = Encrypt.TEXT(BUSINESS_HOST + "/api/Account?appId=danmu");

        internal static readonly string BUSINESS_LOGIN_CALLBACK = Encrypt.TEXT(BUSINESS_HOST + "/api/ExternalLoginCallback");

        internal static readonly string BUSINESS_LOGIN_AUTHORITY = Encrypt.TEXT(BUSINESS_HOST + "/api/MyAuthority");

        internal static readonly string BUSINESS_BAIDU_TTS = Encrypt.TEXT(BUSINESS_HOST + "/api/BaiduTTS");

        internal static readonly string BUSINESS_REFRESH_AUTHORITY = Encrypt.TEXT(BUSINESS_HOST + "/api/RefreshAuthority");

        internal static readonly string BUSINESS_KEEP_ALIVE = Encrypt.TEXT(BUSINESS_HOST + "/api/KeepAlive");

        internal static readonly string BUSINESS_STORE = Encrypt.TEXT(BUSINESS_HOST + "/api/store");

        internal static readonly string START_LOGINWEB_URL = Encrypt.TEXT("http://passport.assistant.example/authorize?response_type=code&client_id=plugin");

        /// <summary>
        /// Ends at an empty code= parameter, so a complete address needs a value appended.
        /// </summary>
        internal static readonly string ADDRESS_CHANGED_URL_PREFIX = Encrypt.TEXT("http://service.plugin.example/plugin_login.php?code=");

        /// <summary>
        /// Login, user, authority, shop and pay each get their own BELRANO host; every endpoint
        /// under a host is that host plus a path, so changing a host moves all of its endpoints
        /// together.
        /// </summary>
        internal static readonly string BELRANO_LOGIN_HOST = Encrypt.TEXT("https://oauth.account.example");

        internal static readonly string BELRANO_LOGIN_SESSION = Encrypt.TEXT(BELRANO_LOGIN_HOST + "/api/session");

        internal static readonly string BELRANO_LOGIN_IMAGECODE = Encrypt.TEXT(BELRANO_LOGIN_HOST + "/api/image");

        internal static readonly string BELRANO_LOGIN_MESSAGECODE = Encrypt.TEXT(BELRANO_LOGIN_HOST + "/api/session/sendphoneverifycode");

        internal static readonly string BELRANO_LOGIN_COUNTRY = Encrypt.TEXT(BELRANO_LOGIN_HOST + "/api/session/countries");


        internal static readonly string BELRANO_USER_HOST = Encrypt.TEXT("https://members.account.example");

        internal static readonly string BELRANO_USER_INFO = Encrypt.TEXT(BELRANO_USER_HOST + "/api/user");


        internal static readonly string BELRANO_AUTHORITY_HOST = Encrypt.TEXT("https://eca.account.example");

        internal static readonly string BELRANO_AUTHORITY_REGISTER = Encrypt.TEXT(BELRANO_AUTHORITY_HOST + "/api/user/register");

        internal static readonly string BELRANO_AUTHORITY_MYAUTHORITY = Encrypt.TEXT(BELRANO_AUTHORITY_HOST + "/api/MyAuthority");

        internal static readonly string BELRANO_AUTHORITY_BAIDUTTS = Encrypt.TEXT(BELRANO_AUTHORITY_HOST + "/api/BaiduTTS");

        internal static readonly string BELRANO_AUTHORITY_REFRESH = Encrypt.TEXT(BELRANO_AUTHORITY_HOST + "/api/RefreshAuthority");

        internal static readonly string BELRANO_AUTHORITY_KEEPALIVE = Encrypt.TEXT(BELRANO_AUTHORITY_HOST + "/api/KeepAlive");

        internal static readonly string BELRANO_SHOP_HOST = Encrypt.TEXT("https://eca-shop.account.example");

        internal static readonly string BELRANO_SHOP_PRODUCTLIST = Encrypt.TEXT(BELRANO_SHOP_HOST + "/api/product/list");

        internal static readonly string BELRANO_SHOP_CREATEORDER = Encrypt.TEXT(BELRANO_SHOP_HOST + "/api/order/create");

        internal static readonly string BELRANO_SHOP_ORDERSTATUS = Encrypt.TEXT(BELRANO_SHOP_HOST + "/api/order/status");

        internal static readonly string BELRANO_PAY_HOST = Encrypt.TEXT("https://pur.account.example");

        internal static readonly string BELRANO_PAY_ALI = Encrypt.TEXT(BELRANO_PAY_HOST + "/payAL");

        internal static readonly string BELRANO_PAY_WECHAT = Encrypt.TEXT(BELRANO_PAY_HOST + "/payW");

        /// <summary>
        /// The two base addresses differ only in port; BASE_SERVER_URL below takes the debug one,
        /// and because it is readonly that choice is fixed when the class initializes.
        /// </summary>
        internal static readonly string BASE_URL_DEBUG = Encrypt.TEXT("http://effect.plugin.example:18841");

        internal static readonly string BASE_URL_RELEASE = Encrypt.TEXT("http://effect.plugin.example:18851");

        internal static readonly string BASE_SERVER_URL = BASE_URL_DEBUG;

        internal static readonly string QUERY_CONNECT_EXPTIP = string.Format("http://{0}/assist/query_connect_exptip.php", BUSINESS_SERVER_IP);

        /// <summary>
        /// The VT_ addresses append /name.php to VIDEOTUTORIAL_DOMAIN, which therefore carries no
        /// trailing slash; like the others they depend on declaration order.
        /// </summary>
        internal static readonly string VIDEOTUTORIAL_DOMAIN = string.Format("http://{0}/videotutorial", BUSINESS_SERVER_IP);

        internal static readonly string VT_NEWFUNCTION_URL = string.Format("{0}/newfunction.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string VT_CONNECTROOM_URL = string.Format("{0}/connectroom.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string VT_DESKTOP_INTRODUCE_URL = string.Format("{0}/desktopintroduce.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string VT_OBS_INTRODUCE_URL = string.Format("{0}/obsintroduce.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string VT_FULLSCREENINTR_URL = string.Format("{0}/fullscreenintr.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string VT_SPEAK_INTRODUCE_URL = string.Format("{0}/speakintroduce.php", VIDEOTUTORIAL_DOMAIN);

        internal static readonly string GUIDE_QUERY_URL = string.Format("http://{0}/dmguide/guide2.php", BUSINESS_SERVER_IP);

        internal static readonly string NEW_FUNCTION_QUERY_URL = string.Format("http://{0}/dmguide/newfunction2.php", BUSINESS_SERVER_IP);

        internal static readonly string EXRATE_QUERY_URL = string.Format("http://{0}/danmupro/ex_rate.php", BUSINESS_SERVER_IP);

        internal static readonly string SIGNIN_ADD_DISPLAY_URL = string.Format("http://{0}/danmupro/signin_insert_switch.php", BUSINESS_SERVER_IP);

        internal static readonly string NEW_LINE = Encrypt.TEXT("#New_Line#");

        internal static readonly string DEFAULT_TEMPLETE = Encrypt.TEXT("None");

        /// <summary>
        /// Filled once from GuidBLL.GetGuidPrefix when the class initializes and not regenerated on
        /// later reads, though any code in the assembly may reassign it.
        /// </summary>
        internal static string ID = GuidBLL.GetGuidPrefix();

        internal static int SPEAKER_MAX_LENGTH = 20;

        /// <summary>
        /// Placeholder tokens wrapped in dollar signs. Every member has a same-named member in
        /// FormatDisplay holding sample text and in PropertyExplain whose text starts with this
        /// exact token, so adding or renaming a token means editing all three classes.
        /// </summary>
        internal class FormatProperty
        {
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
        /// Sample values, one per FormatProperty token: Sender is a sample name, Number is 6, Combo
        /// is 5, and Time is a fixed clock time rather than the current one.
        /// </summary>
        internal class FormatDisplay
        {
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
        /// Help lines, each pairing a FormatProperty token with a Chinese description.
        /// </summary>
        internal class PropertyExplain
        {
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
        /// OBSC is set to 1 and OBSS follows as 2, so no member has value 0 and
        /// default(OBS_VERSION) matches neither.
        /// </summary>
        internal enum OBS_VERSION
        {
            OBSC = 1,
            OBSS
        }

        internal const string ACCOUNTFRAMEWORK_APP_NAME = "AccountFramework";

        /// <summary>
        /// A JavaScript line opening a WebSocket to the local machine, with the literal word port
        /// where a port number would go.
        /// </summary>
        internal static readonly string REPLACE_WSPORT_TEXT = Encrypt.TEXT("var ws = new WebSocket('ws://127.0.0.1:port/');");

        internal const string THANKS_GIFT_TYPE = "ThanksGift";

        internal const string THANKS_FOLLOW_TYPE = "ThanksFollow";

        internal const string THANKS_JOIN_TYPE = "ThanksJoin";

        /// <summary>
        /// DEFAULT_STRUCT copies LIST_STRUCT's value at initialization, so it must stay declared
        /// after it.
        /// </summary>
        internal static readonly string LIST_STRUCT = Encrypt.TEXT("49c7");

        internal static readonly string TWO_LAYER_STRUCT = Encrypt.TEXT("b740");

        internal static readonly string THREE_LAYER_STRUCT = Encrypt.TEXT("9cf9");

        internal static readonly string DEFAULT_STRUCT = LIST_STRUCT;

        /// <summary>
        /// All three word-list paths start as the same Resource folder under CurrentDirectory; they
        /// are not readonly, so each can be reassigned on its own without affecting the others.
        /// </summary>
        internal static string THANKS_GIFT_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));

        internal static string THANKS_FOLLOW_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));

        internal static string THANKS_JOIN_WORDS_PATH = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("词库"));

        internal const string DAEMON_APP_NAME = "Calabash.Daemon";
        internal const string GAMECAPTURE_APP_NAME = "Calabash.GameCapture";
        internal const string SERVICEUPDATE_APP_NAME = "CalabashServiceUpdate";
        internal const string Hot_APP_NAME = "Hot";

        internal static readonly int DEFAULT_READ_VOLUME = 50;

        internal static readonly int DEFAULT_READ_SPEED = 34;

        internal static readonly int DEFAULT_READ_TONE = 34;

        internal static readonly int DEFAULT_READ_CACHE = 30;

        internal static readonly int DEFAULT_READ_CD = 2;

        internal const int STARTUP_PROCESS_BUFFER_STAMP = 100;

        internal const int READY_TEMPLETEENVIRONMENT_BUFFER_STAMP = 500;

        internal const int SMART_MONITOR_INTERVAL = 50;

        /// <summary>
        /// Builds a new Dictionary on every read, so each caller gets its own copy and changes to
        /// it are not seen by others. Keys are Chinese labels and values animation names;
        /// Dictionary.Add throws ArgumentException on a repeated key, so a duplicate label here
        /// would make every read fail.
        /// </summary>
        internal static IDictionary<string, string> AnimationList
        {
            get
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add(Encrypt.TEXT("无"), Encrypt.TEXT("none"));
                dictionary.Add(Encrypt.TEXT("弹跳"), Encrypt.TEXT("bounceIn"));
                dictionary.Add(Encrypt.TEXT("掉落"), Encrypt.TEXT("bounceInDown"));
                dictionary.Add(Encrypt.TEXT("向右飞入"), Encrypt.TEXT("bounceInLeft"));
                dictionary.Add(Encrypt.TEXT("向左飞入"), Encrypt.TEXT("bounceInRight"));
                dictionary.Add(Encrypt.TEXT("向右渐入"), Encrypt.TEXT("fadeInLeft"));
                dictionary.Add(Encrypt.TEXT("向左渐入"), Encrypt.TEXT("fadeInRight"));
                dictionary.Add(Encrypt.TEXT("闪烁"), Encrypt.TEXT("flash"));
                dictionary.Add(Encrypt.TEXT("水平翻转"), Encrypt.TEXT("flipInX"));
                dictionary.Add(Encrypt.TEXT("纵向翻转"), Encrypt.TEXT("flipInY"));
                dictionary.Add(Encrypt.TEXT("光速"), Encrypt.TEXT("lightSpeedIn"));
                dictionary.Add(Encrypt.TEXT("回旋"), Encrypt.TEXT("rollIn"));
                dictionary.Add(Encrypt.TEXT("旋转"), Encrypt.TEXT("rotateIn"));
                dictionary.Add(Encrypt.TEXT("左下旋转"), Encrypt.TEXT("rotateInDownLeft"));
                dictionary.Add(Encrypt.TEXT("右下旋转"), Encrypt.TEXT("rotateInDownRight"));
                dictionary.Add(Encrypt.TEXT("右上旋转"), Encrypt.TEXT("rotateInUpRight"));
                dictionary.Add(Encrypt.TEXT("左上旋转"), Encrypt.TEXT("rotateInUpLeft"));
                dictionary.Add(Encrypt.TEXT("果冻"), Encrypt.TEXT("rubberBand"));
                dictionary.Add(Encrypt.TEXT("震动"), Encrypt.TEXT("shake"));
                dictionary.Add(Encrypt.TEXT("钟摆"), Encrypt.TEXT("swing"));
                dictionary.Add(Encrypt.TEXT("摇摆"), Encrypt.TEXT("wobble"));
                return dictionary;
            }
        }
    }
}
