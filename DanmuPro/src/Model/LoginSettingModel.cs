/*
 * Keeps a login flag backed by an ini file. The constructor reads the stored value through
 * SettingsBLL, passing false as the fallback, and each later assignment goes straight to the file.
 * Without an ini, the flag lives in memory only.
 */
using CalabashTools;

namespace DanmuPro.Model
{
    class LoginSettingModel
    {
        internal static readonly string NODE_NAME = Encrypt.TEXT("login");
        internal static readonly string KEY_LOGIN = Encrypt.TEXT("login");
        internal static readonly bool DEFAULT_LOGIN = false;
        internal CalabashIni.IniFile _ini;
        private bool _isLogin = DEFAULT_LOGIN;

        internal LoginSettingModel(CalabashIni.IniFile ini)
        {
            _ini = ini;
            LoadSubSettings();
        }

        internal void LoadSubSettings()
        {
            LoadLoginState();
        }

        /// <summary>
        /// Each assignment writes immediately, so no separate save call is needed.
        /// </summary>
        internal bool IsLogin { get { return _isLogin; } set { _isLogin = value; if (_ini != null) { _ini.WriteBool(NODE_NAME, KEY_LOGIN, _isLogin, "UTF-8"); } } }
        internal void LoadLoginState()
        {
            if (_ini == null)
            {
                return;
            }
            _isLogin = DanmuPro.BLL.SettingsBLL.ReadBooleanSetting(_ini, NODE_NAME, KEY_LOGIN, DEFAULT_LOGIN);
        }
    }
}
