/*
 * Holds product text, contact and site strings, a numeric error-code prefix, message numbers, and
 * expected version and checksum strings per build, all as constants or static readonly fields with
 * no behavior.
 */
using CalabashTools;

namespace DanmuPro.Conf
{
    internal class InfoConfig
    {
        internal const string PRODUCT_NAME = "OBS弹幕助手";

        internal const string DEFALUT_QQ = "100000000";

        internal const string ADV = "弹幕显示、全屏弹幕、自动答谢、礼物统计、弹幕保存，轻松搞定";

        internal static readonly string CONTACT_MAIL = Encrypt.TEXT("contact@account.example");

        internal static readonly string AUTH_SITE = Encrypt.TEXT("https://www.account.example");
        internal static readonly string DORMELOR_SITE = Encrypt.TEXT("https://www.account.example");
        internal static readonly int ERROR_CODE_PREFIX = 28;

        /// <summary>
        /// 1025 to 1029 sit just above 1024, the Windows WM_USER base for private window messages;
        /// SHOW_ and HIDDEN_UPDATESERVICE_PANEL equal WM_DANMUPRO plus 100 and 101, though written
        /// as plain numbers.
        /// </summary>
        internal class Message
        {
            internal const int WM_OPEN_HOW_TO_FETCH_RTMP = 1025;

            internal const int WM_RUN_OBSTOOLS = 1026;

            internal const int WM_INSTALL_SUCCESS = 1027;

            internal const int WM_RUN_INSTALLOBS = 1028;

            internal const int WM_RUN_RATEDETECTION = 1029;

            private const int WM_DANMUPRO = 1536;

            internal const int SHOW_UPDATESERVICE_PANEL = 1636;

            internal const int HIDDEN_UPDATESERVICE_PANEL = 1637;
        }

        /// <summary>
        /// Separate VERSION and MD5 pairs per architecture; the x64 MD5 is 32 hex digits, the
        /// length of an MD5 digest written in hex.
        /// </summary>
        internal class StudioVerify
        {
            internal class x86
            {
                internal static readonly string VERSION = Encrypt.TEXT("20.1.3");

                internal static readonly string MD5 = Encrypt.TEXT("");
            }

            internal class x64
            {
                internal static readonly string VERSION = Encrypt.TEXT("20.1.3");

                internal static readonly string MD5 = Encrypt.TEXT("2c7b5b68f0ae44ad1187a3747547631e");
            }
        }
    }
}
