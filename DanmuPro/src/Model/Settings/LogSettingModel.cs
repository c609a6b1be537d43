/*
 * Keeps a market flag for the log section of danmupro.ini under the personal folder and writes it
 * to that file each time it is set. The constructor opens the IniFile; the getter returns only the
 * in-memory field.
 */
using CalabashIni;
using CalabashTools;
using System.IO;

namespace DanmuPro.Model.Settings
{
    internal class LogSettingModel
    {

        private const string NODE_LOG = "log";
        private IniFile _ini;
        internal const string KEY_MARKET = "market";
        /// <summary>
        /// Built per instance before the constructor runs, e.g.
        /// PersonalFolder\Calabash\DanmuPro\danmupro.ini.
        /// </summary>
        private readonly string LOG_PATH = Path.Combine(DirectoryBLL.PersonalFolder, "Calabash", "DanmuPro", "danmupro.ini");
        /// <summary>
        /// Starts true and is never read back from the ini file, so a new instance reports true
        /// whatever was saved.
        /// </summary>
        private bool _market = true;
        internal const string KEY_SPLASH = "splash";
        internal const string KEY_CONNECT = "connect";
        internal const string KEY_SIGNIN = "signin";

        internal LogSettingModel()
        {
            if (_ini == null)
            {
                _ini = new IniFile(LOG_PATH);
            }
        }

        internal bool Market
        {
            get
            {
                return _market;
            }

            set
            {
                _market = value;
                if (_ini != null)
                {
                    // Writes under section log, key market, in UTF-8; setting the same value
                    // writes it again.
                    _ini.WriteBool(NODE_LOG, KEY_MARKET, _market, "UTF-8");
                }
            }
        }
    }
}
