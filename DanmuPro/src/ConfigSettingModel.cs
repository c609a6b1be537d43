/*
 * Holds the program's settings in memory and mirrors them into an INI file. ConfigSettingModel
 * builds one nested settings object per section, gives each the shared IniFile and a section name,
 * and has it load its values. Each nested class that has members follows one pattern. A private
 * field starts at its DEFAULT_ constant, and a Load method replaces it with what SettingsBLL
 * returns for the KEY_ constant. The property setter stores a new value and writes it straight
 * back to the same section and key. The file is read only by the Load methods; property getters
 * return the cached field, so edits made to the file later are not seen until a Load method runs
 * again.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using System.Net.NetworkInformation;

namespace DanmuPro
{
    internal class ConfigSettingModel
    {
        internal static readonly string NODE_READ = Encrypt.TEXT("set");

        /// <summary>
        /// Shared IniFile handed unchanged to every nested settings object; if it is null, every
        /// Load method and setter skips file access and values stay at their defaults.
        /// </summary>
        internal IniFile _ini = null;

        /// <summary>
        /// One object per section, null until its Init method runs; the Init methods test for null,
        /// so a second call keeps the existing object and does not reread the file.
        /// </summary>
        internal LogSetting logSetting = null;
        internal BackupSetting backupSetting = null;
        internal HotKeySetting hotKeySetting = null;
        internal QuitSetting quitSetting = null;
        internal TaskbarSetting taskbarSetting = null;
        internal OtherSetting otherSetting = null;


        /// <summary>
        /// Settings are loaded from the file during construction, so the IniFile must be ready for
        /// reading before this model is built.
        /// </summary>
        internal ConfigSettingModel(IniFile ini)
        {
            _ini = ini;
            InitSettings();
        }

        /// <summary>
        /// No section reads another section's values, so the call order does not change the result.
        /// </summary>
        internal void InitSettings()
        {
            InitLogSettings();
            InitKeyboardSettings();
            InitQuitSettings();
            InitTaskbarSettings();
            InitOtherSettings();
        }
        internal void InitLogSettings()
        {
            // Creating and loading both happen inside the null check, so a model whose logSetting
            // is already set keeps its in-memory values even if the file has changed since.
            if (null == logSetting)
            {
                // The section name given here replaces the one in LogSetting's field initializer,
                // and it is the name used for every read and write of this section.
                logSetting = new LogSetting(_ini, Encrypt.TEXT("set_log"));
                logSetting.LoadSubSettings();
            }
        }

        internal void InitKeyboardSettings()
        {
            if (null == hotKeySetting)
            {
                // Replaces the section name from HotKeySetting's field initializer, so only this
                // name reaches the file calls.
                hotKeySetting = new HotKeySetting(_ini, Encrypt.TEXT("set_keyboard"));
                hotKeySetting.LoadSubSettings();
            }
        }

        internal void InitQuitSettings()
        {
            if (null == quitSetting)
            {
                quitSetting = new QuitSetting(_ini, Encrypt.TEXT("set_quit"));
                quitSetting.LoadSubSettings();
            }
        }

        internal void InitTaskbarSettings()
        {
            if (null == taskbarSetting)
            {
                taskbarSetting = new TaskbarSetting(_ini, Encrypt.TEXT("set_taskbar"));
                taskbarSetting.LoadSubSettings();
            }
        }

        internal void InitOtherSettings()
        {
            if (null == otherSetting)
            {
                otherSetting = new OtherSetting(_ini, Encrypt.TEXT("set_other"));
                otherSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Log options stored as four pairs of an on/off flag and a string value taken from
        /// SettingConfig, plus one integer save rate; each member is described by three fields: its
        /// key, its default and its cached value.
        /// </summary>
        internal class LogSetting
        {
            internal IniFile _ini = null;
            /// <summary>
            /// The only constructor overwrites this value, so this initial name is never used for
            /// file access.
            /// </summary>
            private string _nodeName = Encrypt.TEXT("set_def");

            internal static readonly string KEY_IS_LOGALL = Encrypt.TEXT("is_logall");
            internal static readonly bool DEFAULT_IS_LOGALL = false;
            private bool _isLogAll = DEFAULT_IS_LOGALL;

            internal static readonly string KEY_LOG_ALL = Encrypt.TEXT("log_all");
            /// <summary>
            /// String defaults come from SettingConfig, not literals; changing them there changes
            /// both the starting value and the default handed to the loader.
            /// </summary>
            internal static readonly string DEFAULT_LOG_ALL = SettingConfig.INI_LOGALL;
            private string _logAll = DEFAULT_LOG_ALL;

            internal static readonly string KEY_IS_LOGDANMU = Encrypt.TEXT("is_logdanmu");
            internal static readonly bool DEFAULT_IS_LOGDANMU = false;
            private bool _isLogDanmu = DEFAULT_IS_LOGDANMU;

            internal static readonly string KEY_LOG_DANMU = Encrypt.TEXT("log_danmu");
            internal static readonly string DEFAULT_LOG_DANMU = SettingConfig.INI_LOGDANMU;
            private string _logDanmu = DEFAULT_LOG_DANMU;

            internal static readonly string KEY_IS_LOGGIFT = Encrypt.TEXT("is_loggift");
            internal static readonly bool DEFAULT_IS_LOGGIFT = false;
            private bool _isLogGift = DEFAULT_IS_LOGGIFT;

            internal static readonly string KEY_LOG_GIFT = Encrypt.TEXT("log_gift");
            internal static readonly string DEFAULT_LOG_GIFT = SettingConfig.INI_LOGGIFT;
            private string _logGift = DEFAULT_LOG_GIFT;

            internal static readonly string KEY_IS_LOGSIGNIN = Encrypt.TEXT("is_logsignin");
            internal static readonly bool DEFAULT_IS_LOGSIGNIN = false;
            private bool _isLogSignin = DEFAULT_IS_LOGSIGNIN;

            internal static readonly string KEY_LOG_SIGNIN = Encrypt.TEXT("log_signin");
            internal static readonly string DEFAULT_LOG_SIGNIN = SettingConfig.INI_LOGSIGNIN;
            private string _logSignin = DEFAULT_LOG_SIGNIN;

            internal static readonly string KEY_LOG_SAVE_RATE = Encrypt.TEXT("log_save_rate");
            /// <summary>
            /// Kept until LoadLogSaveRate reads the file; there is no range check, so 0 or a
            /// negative number from the file or from the setter is stored as is.
            /// </summary>
            internal static readonly int DEFAULT_LOG_SAVE_RATE = 60;
            private int _logSaveRate = DEFAULT_LOG_SAVE_RATE;

            /// <summary>
            /// Stores the file and section only; values stay at their defaults until
            /// LoadSubSettings runs.
            /// </summary>
            internal LogSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Rereads every member of the section and overwrites the cached fields, so calling it
            /// again picks up changes made to the file since the last load.
            /// </summary>
            internal void LoadSubSettings()
            {
                 LoadIsLogAll();
                LoadLogAll();
                LoadIsLogDanmu();
                LoadLogDanmu();
                LoadIsLogGift();
                LoadLogGift();
                LoadIsLogSignin();
                LoadLogSignin();
                LoadLogSaveRate();
            }

            internal bool IsLogAll
            {
                get { return _isLogAll; }
                // Assigns first, then writes with WriteBool under this section and key with UTF-8,
                // so the cache and the file agree after each set; with no IniFile the change lives
                // only in memory.
                set 
                { 
                    _isLogAll = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_IS_LOGALL, _isLogAll, "UTF-8");
                    }
                }
            }
            internal void LoadIsLogAll()
            {
                // With no file there is nothing to read, so the field keeps its current value,
                // which is the default right after construction.
                if (null == _ini)
                {
                    return;
                }

                // SettingsBLL receives the matching default along with the section and key;
                // whatever it returns replaces the cache.
                _isLogAll = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_LOGALL, DEFAULT_IS_LOGALL);
            }

            internal string LogAll
            {
                get { return _logAll; }
                set 
                { 
                    // A string value goes to WriteString unchanged, with no trimming or validation
                    // here.
                    _logAll = value;
                    if (null != _ini)
                    {
                        _ini.WriteString(_nodeName, KEY_LOG_ALL, _logAll, "UTF-8");
                    }
                }
            }
            internal void LoadLogAll()
            {
                if (null == _ini)
                {
                    return;
                }

                // Same load pattern as the flags, but uses ReadStringSettings with the
                // SettingConfig default.
                _logAll = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_LOG_ALL, DEFAULT_LOG_ALL);
            }

            internal bool IsLogDanmu
            {
                get { return _isLogDanmu; }
                set
                {
                    _isLogDanmu = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_IS_LOGDANMU, _isLogDanmu, "UTF-8");
                    }
                }
            }
            internal void LoadIsLogDanmu()
            {
                if (null == _ini)
                {
                    return;
                }

                // The flag and its string partner are loaded by separate calls, so each can be
                // reloaded on its own.
                _isLogDanmu = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_LOGDANMU, DEFAULT_IS_LOGDANMU);
            }

            internal string LogDanmu
            {
                get { return _logDanmu; }
                set
                {
                    _logDanmu = value;
                    if (null != _ini)
                    {
                        _ini.WriteString(_nodeName, KEY_LOG_DANMU, _logDanmu, "UTF-8");
                    }
                }
            }
            internal void LoadLogDanmu()
            {
                if (null == _ini)
                {
                    return;
                }

                _logDanmu = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_LOG_DANMU, DEFAULT_LOG_DANMU);
            }

            internal bool IsLogGift
            {
                get { return _isLogGift; }
                set
                {
                    _isLogGift = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_IS_LOGGIFT, _isLogGift, "UTF-8");
                    }
                }
            }
            internal void LoadIsLogGift()
            {
                if (null == _ini)
                {
                    return;
                }

                _isLogGift = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_LOGGIFT, DEFAULT_IS_LOGGIFT);
            }

            internal string LogGift
            {
                get { return _logGift; }
                set
                {
                    _logGift = value;
                    if (null != _ini)
                    {
                        _ini.WriteString(_nodeName, KEY_LOG_GIFT, _logGift, "UTF-8");
                    }
                }
            }
            internal void LoadLogGift()
            {
                if (null == _ini)
                {
                    return;
                }

                _logGift = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_LOG_GIFT, DEFAULT_LOG_GIFT);
            }

            internal bool IsLogSignin
            {
                get { return _isLogSignin; }
                set
                {
                    _isLogSignin = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_IS_LOGSIGNIN, _isLogSignin, "UTF-8");
                    }
                }
            }
            internal void LoadIsLogSignin()
            {
                if (null == _ini)
                {
                    return;
                }

                _isLogSignin = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_LOGSIGNIN, DEFAULT_IS_LOGSIGNIN);
            }
                
            internal string LogSignin
            {
                get { return _logSignin; }
                set
                {
                    _logSignin = value;
                    if (null != _ini)
                    {
                        _ini.WriteString(_nodeName, KEY_LOG_SIGNIN, _logSignin, "UTF-8");
                    }
                }
            }
            internal void LoadLogSignin()
            {
                if (null == _ini)
                {
                    return;
                }

                _logSignin = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_LOG_SIGNIN, DEFAULT_LOG_SIGNIN);
            }

            /// <summary>
            /// The only integer member of these sections; it is written with WriteInteger and read
            /// back through ReadIntegerSettings.
            /// </summary>
            internal int LogSaveRate
            {
                get { return _logSaveRate; }
                set
                {
                    _logSaveRate = value;
                    if (null != _ini)
                    {
                        _ini.WriteInteger(_nodeName, KEY_LOG_SAVE_RATE, _logSaveRate, "UTF-8");
                    }
                }
            }
            internal void LoadLogSaveRate()
            {
                if (null == _ini)
                {
                    return;
                }

                // For example, if the key is read back as 30, the cache becomes 30; until this
                // call runs, the getter returns 60.
                _logSaveRate = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_LOG_SAVE_RATE, DEFAULT_LOG_SAVE_RATE);
            }
        }

        /// <summary>
        /// No members, so there is nothing to load or write for this section.
        /// </summary>
        internal class BackupSetting
        {

        }

        /// <summary>
        /// Hotkey bindings are held as Model.HotkeyCell objects but stored in the INI file as JSON
        /// text. The setters serialize with ToJson, and the loaders parse the string they read with
        /// SerializeJson.Instance.
        /// </summary>
        internal class HotKeySetting
        {
            internal IniFile _ini = null;
            private string _nodeName = Encrypt.TEXT("set_hotkey");


            internal static readonly string KEY_CONNECTDANMU = Encrypt.TEXT("connentdanmu");
            internal static readonly string DEFAULT_CONNECTDANMU = "";
            /// <summary>
            /// Built during field initialization from the empty default string, so an object exists
            /// before any load, in whatever form SerializeJson.Instance returns for empty text.
            /// </summary>
            private Model.HotkeyCell _connectDanmu = SerializeJson<Model.HotkeyCell>.Instance(DEFAULT_CONNECTDANMU);

            internal static readonly string KEY_PAUSECONNECT = Encrypt.TEXT("pauseconnect");
            internal static readonly string DEFAULT_PAUSECONNECT = "";
            private Model.HotkeyCell _pauseConnect = SerializeJson<Model.HotkeyCell>.Instance(DEFAULT_PAUSECONNECT);

            internal HotKeySetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Loads both bindings in turn, each replacing its cached cell.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadConnectDanmu();
                LoadPauseConnect();
            }

            internal Model.HotkeyCell ConnectDanmu
            {
                get { return _connectDanmu; }
                set 
                { 
                    _connectDanmu = value;
                    if (null != _ini)
                    { 
                        // The setter stores the reference it is given, so changing that HotkeyCell
                        // later alters the cached value without writing anything; only assigning
                        // the property again updates the file.
                        _ini.WriteString(_nodeName, KEY_CONNECTDANMU, _connectDanmu.ToJson(), "UTF-8");
                    }
                }
            }
            internal void LoadConnectDanmu()
            {
                if (null == _ini)
                {
                    return;
                }

                // Read as a string with the empty default and then parsed; the cache is replaced
                // only after parsing returns, so an exception while parsing leaves the old cell in
                // place.
                Model.HotkeyCell tmp = SerializeJson<Model.HotkeyCell>.Instance(SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_CONNECTDANMU, DEFAULT_CONNECTDANMU));
                _connectDanmu = tmp;
            }

            internal Model.HotkeyCell PauseConnect
            {
                get { return _pauseConnect; }
                set 
                { 
                    _pauseConnect = value;
                    if (null != _ini)
                    {
                        _ini.WriteString(_nodeName, KEY_PAUSECONNECT, _pauseConnect.ToJson(), "UTF-8");
                    }
                }
            }
            internal void LoadPauseConnect()
            {
                if (null == _ini || null == DEFAULT_PAUSECONNECT)
                {
                    return;
                }

                // Same read-then-parse sequence as LoadConnectDanmu, using the pause key.
                Model.HotkeyCell tmp = SerializeJson<Model.HotkeyCell>.Instance(SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_PAUSECONNECT, DEFAULT_PAUSECONNECT));
                _pauseConnect = tmp;
            }
        }

        /// <summary>
        /// Three boolean options in one section; only Minimize starts as true.
        /// </summary>
        internal class QuitSetting
        {
            internal IniFile _ini = null;
            private string _nodeName = Encrypt.TEXT("set_quit");

            internal static readonly string KEY_IS_SHOWQUIT = Encrypt.TEXT("is_showquit");
            internal static readonly bool DEFAULT_IS_SHOWQUIT = false;
            private bool _isShowQuit = DEFAULT_IS_SHOWQUIT;

            internal static readonly string KEY_DIRECTQUIT = Encrypt.TEXT("directquit");
            internal static readonly bool DEFAULT_DIRECTQUIT = false;
            private bool _directQuit = DEFAULT_DIRECTQUIT;

            internal static readonly string KEY_MINIMIZE = Encrypt.TEXT("minimize");
            internal static readonly bool DEFAULT_MINIMIZE = true;
            private bool _minimize = DEFAULT_MINIMIZE;

            internal QuitSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Loads the three flags in turn; none depends on another's value.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadIsShowQuit();
                LoadDirectQuit();
                LoadMinimize();
            }

            internal bool IsShowQuit
            {
                get { return _isShowQuit; }
                set
                {
                    _isShowQuit = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_IS_SHOWQUIT, _isShowQuit, "UTF-8");
                    }
                }
            }
            internal void LoadIsShowQuit()
            {
                if (null == _ini)
                {
                    return;
                }

                // Reads the flag into the cache; the setter below writes it back the same way.
                _isShowQuit = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_SHOWQUIT, DEFAULT_IS_SHOWQUIT);
            }

            internal bool DirectQuit
            {
                get { return _directQuit; }
                set
                {
                    _directQuit = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_DIRECTQUIT, _directQuit, "UTF-8");
                    }
                }
            }
            internal void LoadDirectQuit()
            {
                if (null == _ini)
                {
                    return;
                }

                _directQuit = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_DIRECTQUIT, DEFAULT_DIRECTQUIT);
            }

            internal bool Minimize
            {
                get { return _minimize; }
                set
                {
                    // As with the other setters, the new value is cached even when no IniFile is
                    // set.
                    _minimize = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_MINIMIZE, _minimize, "UTF-8");
                    }
                }
            }
            internal void LoadMinimize()
            {
                if (null == _ini)
                {
                    return;
                }

                _minimize = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_MINIMIZE, DEFAULT_MINIMIZE);
            }
        }

        /// <summary>
        /// Two flags: MainTaskbar defaults to true and the list flag to false. The second property
        /// is spelled danmuListTaskbar, in lower camel case, and callers must use that spelling.
        /// </summary>
        internal class TaskbarSetting
        {
            internal IniFile _ini = null;
            private string _nodeName = Encrypt.TEXT("set_taskbar");

            internal static readonly string KEY_MAIN_TASKBAR = Encrypt.TEXT("main_taskbar");
            internal static readonly bool DEFAULT_MAIN_TASKBAR = true;
            private bool _mainTaskbar = DEFAULT_MAIN_TASKBAR;

            internal static readonly string KEY_DANMULIST_TASKBAR = Encrypt.TEXT("danmulist_taskbar");
            internal static readonly bool DEFAULT_DANMULIST_TASKBAR = false;
            private bool _danmuListTaskbar = DEFAULT_DANMULIST_TASKBAR;

            internal TaskbarSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            internal void LoadSubSettings()
            {
                LoadMainTaskbar();
                LoadDanmuListTaskbar();
            }

            internal bool MainTaskbar
            {
                get { return _mainTaskbar; }
                set
                {
                    _mainTaskbar = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_MAIN_TASKBAR, _mainTaskbar, "UTF-8");
                    }
                }
            }
            internal void LoadMainTaskbar()
            {
                if (null == _ini)
                {
                    return;
                }

                // Reads the main flag with its true default; the list flag is loaded separately
                // right after.
                _mainTaskbar = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_MAIN_TASKBAR, DEFAULT_MAIN_TASKBAR);
            }

            internal bool danmuListTaskbar
            {
                get { return _danmuListTaskbar; }
                set
                {
                    _danmuListTaskbar = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_DANMULIST_TASKBAR, _danmuListTaskbar, "UTF-8");
                    }
                }
            }
            internal void LoadDanmuListTaskbar()
            {
                if (null == _ini)
                {
                    return;
                }

                _danmuListTaskbar = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_DANMULIST_TASKBAR, DEFAULT_DANMULIST_TASKBAR);
            }
        }

        /// <summary>
        /// A single flag with a default of true. The property is called SpeakHardware, while its
        /// key, field and loader use SpeadHardware, so search for both spellings when changing it.
        /// </summary>
        internal class OtherSetting
        {
            internal IniFile _ini = null;
            private string _nodeName = Encrypt.TEXT("set_other");

            internal static readonly string KEY_SPEADHARDWARE = Encrypt.TEXT("speadhardware");
            internal static readonly bool DEFAULT_SPEADHARDWARE = true;
            private bool _speadHardware = DEFAULT_SPEADHARDWARE;

            internal OtherSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            internal void LoadSubSettings()
            {
                LoadSpeadHardware();
            }

            internal bool SpeakHardware
            {
                get { return _speadHardware; }
                set
                {
                    // Assigns the cache, then writes the flag to this section when a file is
                    // present.
                    _speadHardware = value;
                    if (null != _ini)
                    {
                        _ini.WriteBool(_nodeName, KEY_SPEADHARDWARE, _speadHardware, "UTF-8");
                    }
                }
            }

            internal void LoadSpeadHardware()
            {
                if (null == _ini)
                {
                    return;
                }

                // Replaces the cache with the value SettingsBLL returns for the key, passing the
                // true default.
                _speadHardware = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_SPEADHARDWARE, DEFAULT_SPEADHARDWARE);
            }
        }
    }
}
