/*
 * Persists one string setting, the tycoon dialog period, in an ini file. The constructor loads it
 * through SettingsBLL, and assigning TycoonPeriod writes the new value back at once. With no ini,
 * both the load and the write are skipped, so the value stays in memory only.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.Model;
using DanmuPro.BLL;

namespace DanmuPro.Model
{
    /// <summary>
    /// 土豪弹窗
    /// </summary>
    public class TycoonDialogSettingModel
    {
        internal static readonly string NODE_TYCOON_DIALOG = Encrypt.TEXT("tycoondialog");
        internal static readonly string KEY_TYCOON_PERIOD = Encrypt.TEXT("tycoon_dialog_period");
        /// <summary>
        /// The fallback passed to SettingsBLL is null, not an empty string, so callers should
        /// expect a null period.
        /// </summary>
        internal static readonly string DEFAULT_TYCOON_PERIOD = null;

        internal CalabashIni.IniFile _ini;

        /// <summary>
        /// Starts at the default, so the period is null whenever no ini was supplied.
        /// </summary>
        private string _tycoonPeriod = DEFAULT_TYCOON_PERIOD;

        internal TycoonDialogSettingModel(CalabashIni.IniFile ini)
        {
            _ini = ini;
            InitSettings();
        }

        internal void InitSettings()
        {
            LoadTycoonPeriod();
        }

        /// <summary>
        /// 土豪弹窗时段值，设置信息
        /// </summary>
        internal string TycoonPeriod { get { return _tycoonPeriod; } set { _tycoonPeriod = value; if (_ini != null) { _ini.WriteString(NODE_TYCOON_DIALOG, KEY_TYCOON_PERIOD, _tycoonPeriod, "UTF-8"); } } }

        internal void LoadTycoonPeriod()
        {
            if (_ini == null)
            {
                return;
            }
            _tycoonPeriod = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_TYCOON_DIALOG, KEY_TYCOON_PERIOD, DEFAULT_TYCOON_PERIOD);
        }
    }
}
