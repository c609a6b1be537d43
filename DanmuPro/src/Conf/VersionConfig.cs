/*
 * Records this build's version number, name, update-check address and date, plus IS_UPDATED, a
 * public flag any code can set.
 */
namespace DanmuPro.Conf
{
    public class VersionConfig
    {
        internal const int VERSION_CODE = 1050;
        internal const string VERSION_NAME = "5.5.18";
        internal const string UPDATE_URL = "http://www.plugin.example/app/check_update_danmupro.php";
        internal const string UPDATE_DATE = "2022-11-14";
        public static bool IS_UPDATED = false;
    }
}
