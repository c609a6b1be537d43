/*
 * Holds fixed product information, custom message numbers and expected version and hash strings
 * per architecture, all as consts or static readonly fields in one class and its nested classes.
 */
using CalabashTools;

namespace DanmuPro.Conf
{
    /// <summary>
    /// 信息配置
    /// </summary>
    internal class InfoConfig
    {
        // 禁止系统设置中更改信息
        #region 信息
        /// <summary>
        /// 产品名称
        /// </summary>
        internal const string PRODUCT_NAME = "星河直播工具";

        /// <summary>
        /// 联系QQ
        /// </summary>
        internal const string DEFALUT_QQ = "123456789";

        /// <summary>
        /// 合作邮箱
        /// </summary>
        internal static readonly string CONTACT_MAIL = Encrypt.TEXT("contact@studio.example");

        /// <summary>
        /// 授权网站
        /// </summary>
        internal static readonly string AUTH_SITE = Encrypt.TEXT("http://www.studio.example");

        /// <summary>
        /// 官方网站
        /// </summary>
        internal static readonly string DORMELOR_SITE = Encrypt.TEXT("http://www.hub.example");

        /// <summary>
        /// 宣传
        /// </summary>
        internal const string ADV = "弹幕显示、全屏弹幕、自动答谢、礼物统计、弹幕保存，轻松搞定";

        /// <summary>
        /// 错误代码前缀
        /// </summary>
        internal static readonly int ERROR_CODE_PREFIX = 28;
        #endregion

        /// <summary>
        /// Message numbers: the first five run in sequence from 1025 to 1029, while the panel pair
        /// is derived from 1536, giving SHOW_UPDATESERVICE_PANEL 1636 and
        /// HIDDEN_UPDATESERVICE_PANEL 1637; a new message needs a number outside both ranges.
        /// </summary>
        internal class Message
        {
            private const int WM_DANMUPRO = 1536;
            internal const int WM_OPEN_HOW_TO_FETCH_RTMP = 1025;// 打开教程
            internal const int WM_RUN_OBSTOOLS = 1026; // 运行OBSTools
            internal const int WM_INSTALL_SUCCESS = 1027;// 安装成功
            internal const int WM_RUN_INSTALLOBS = 1028; // 运行安装OBS
            internal const int WM_RUN_RATEDETECTION = 1029; // 运行RateDetection

            /// <summary>
            /// 显示服务更新弹窗
            /// </summary>
            internal const int SHOW_UPDATESERVICE_PANEL = 1536 + 100;

            /// <summary>
            /// 隐藏服务更新弹窗
            /// </summary>
            internal const int HIDDEN_UPDATESERVICE_PANEL = SHOW_UPDATESERVICE_PANEL + 1;
        }

        /// <summary>
        /// Expected version and hash strings, kept separately for each architecture; both nested
        /// classes carry the same version string.
        /// </summary>
        internal class StudioVerify
        {
            internal class x64
            {
                internal static readonly string VERSION = Encrypt.TEXT("20.1.3");
                internal static readonly string MD5 = Encrypt.TEXT("2c7b5b68f0ae44ad1187a3747547631e");
            }
            internal class x86
            {
                internal static readonly string VERSION = Encrypt.TEXT("20.1.3");
                internal static readonly string MD5 = Encrypt.TEXT("");
            }
        }
    }
}
