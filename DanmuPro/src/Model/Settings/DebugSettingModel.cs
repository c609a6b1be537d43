/*
 * Opens an IniFile on danmupro.ini under the personal folder's Calabash/DanmuPro path when
 * constructed, and keeps it in _ini.
 */
using CalabashIni;
using CalabashTools;

namespace DanmuPro.Model.Settings
{
    class DebugSettingModel
    {
        private readonly string LOG_PATH = System.IO.Path.Combine(DirectoryBLL.PersonalFolder,
            "Calabash", "DanmuPro", "danmupro.ini");
        private const string NODE_LOG = "debug";
        private IniFile _ini;
        internal DebugSettingModel()
        {
            if (_ini == null)
            {
                _ini = new IniFile(LOG_PATH);
            }
        }
    }
}
