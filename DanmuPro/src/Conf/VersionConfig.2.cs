namespace DanmuPro.Conf
{
    /// <summary>
    /// 版本配置
    /// </summary>
    public class VersionConfig
    {
        /// <summary>
        /// 内部版本解决升级痛点问题
        /// </summary>
        public static bool IS_UPDATED = false;
        /// <summary>
        /// 版本号
        /// </summary>
        internal const int VERSION_CODE = 1036;
        /// <summary>
        /// 版本名
        /// </summary>
        internal const string VERSION_NAME = "5.5.4";
        /// <summary>
        /// 更新地址
        /// </summary>
        internal const string UPDATE_URL = "http://www.studio.example/app/check_update_danmupro.php";
        /// <summary>
        /// 更新时间
        /// </summary>
        internal const string UPDATE_DATE = "2021-03-18";
    }
}
