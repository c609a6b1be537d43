/*
 * Holds one room's settings in memory and mirrors each one to a section of an INI file. The
 * constructor keeps the IniFile and at once reads every value through SettingsBLL, passing the
 * defaults declared here for entries the file lacks. Each property setter updates its field first
 * and then writes the value straight back to the file, so there is no separate save step. Cookies
 * are kept in two forms: the raw JSON string stored in the INI, and a parsed
 * PlatformCookiesSetting object.
 */
using CalabashIni;
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class RoomSettingModel
    {
        /// <summary>
        /// The section name and every key go through Encrypt.TEXT, so reads and writes must use
        /// these same fields to find an entry in the file.
        /// </summary>
        internal static readonly string NODE_ROOM = Encrypt.TEXT("room");

        internal static readonly string KEY_ROOMNAME = Encrypt.TEXT("roomname");
        internal static readonly string DEFAULT_ROOMNAME = "";

        internal static readonly string KEY_PLATFORMID = Encrypt.TEXT("platformid");
        internal static readonly string DEFAULT_PLATFORMID = "";

        internal static readonly string KEY_SERVER = Encrypt.TEXT("server");
        internal static readonly string DEFAULT_SERVER = "";

        internal static readonly string KEY_CONNECTAUTO = Encrypt.TEXT("connect_auto");
        internal static readonly bool DEFAULT_CONNECTAUTO = false;

        internal static readonly string KEY_PLATFORMCOOKIES = Encrypt.TEXT("platformcookies");
        internal static readonly string DEFAULT_PLATFORMCOOKIES = "";

        internal static readonly string KEY_DEBUG = Encrypt.TEXT("debug");
        /// <summary>
        /// Unlike the other defaults this one is a compile-time const; if there is no INI file or
        /// no stored entry, debug starts enabled.
        /// </summary>
        internal const bool DEFAULT_DEBUG = true;

        /// <summary>
        /// Gives the shape of the cookie JSON: a list of entries, each pairing a platform id with a
        /// dictionary of cookie names to values.
        /// </summary>
        internal class PlatformCookiesSetting
        {
            public List<PlatformCookies> list;

            /// <summary>
            /// A new object has no list yet, so this always creates an empty one and callers can
            /// add entries without a null check.
            /// </summary>
            public PlatformCookiesSetting()
            {
                if (list == null)
                {
                    list = new List<PlatformCookies>();
                }
            }

            /// <summary>
            /// The JSON produced here can be assigned to the outer PlatformCookies property, which
            /// stores it in the INI and parses it again.
            /// </summary>
            public string ToJson()
            {
                return SerializeJson<PlatformCookiesSetting>.ConvertJson(this);
            }


            internal class PlatformCookies
            {
                public string PlatformId { get; set; }

                public Dictionary<string, string> UserCookies { get; set; }
            }
        }


        /// <summary>
        /// May be null; then every load method returns early and every setter skips the write, so
        /// the model works in memory with its defaults.
        /// </summary>
        internal IniFile _ini;

        internal RoomSettingModel(IniFile ini)
        {
            this._ini = ini;
            // Loading fills the backing fields directly rather than using the setters, so reading
            // the file never writes it back.
            LoadSubSettings();
        }

        /// <summary>
        /// Every setting is read back from the INI file here.
        /// </summary>
        internal void LoadSubSettings()
        {
            // Can be called again later to drop the in-memory values and pick up what the file now
            // holds.
            LoadPlatformId();
            LoadRoomName();
            LoadServer();
            LoadConnectAuto();
            LoadPlatformCookies();
            LoadDebug();
        }

        private string _roomName = DEFAULT_ROOMNAME;
        internal string RoomName
        {
            get { return _roomName; }
            set
            {
                _roomName = value;
                if (_ini != null)
                {
                    // The file is written on every assignment, even when the value has not
                    // changed.
                    _ini.WriteString(NODE_ROOM, KEY_ROOMNAME, _roomName, "UTF-8");
                }
            }
        }
        internal void LoadRoomName()
        {
            if (_ini == null) return;

            _roomName = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_ROOM, KEY_ROOMNAME, DEFAULT_ROOMNAME);
        }

        private string _platformId = DEFAULT_PLATFORMID;
        internal string PlatformId
        {
            get { return _platformId; }
            set
            {
                _platformId = value;
                if (_ini != null)
                {
                    _ini.WriteString(NODE_ROOM, KEY_PLATFORMID, _platformId, "UTF-8");
                }
            }
        }
        internal void LoadPlatformId()
        {
            if (_ini == null) return;

            _platformId = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_ROOM, KEY_PLATFORMID, DEFAULT_PLATFORMID);
        }

        private string _server = DEFAULT_SERVER;
        internal string Server
        {
            get { return _server; }
            set
            {
                _server = value;
                if (_ini != null)
                {
                    _ini.WriteString(NODE_ROOM, KEY_SERVER, _server, "UTF-8");
                }
            }
        }
        /// <summary>
        /// This loader is private, unlike its siblings, so Server can only be reloaded through
        /// LoadSubSettings.
        /// </summary>
        private void LoadServer()
        {
            if (_ini == null) return;

            _server = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_ROOM, KEY_SERVER, DEFAULT_SERVER);
        }

        private bool _connectAuto = DEFAULT_CONNECTAUTO;
        internal bool ConnectAuto
        {
            get { return _connectAuto; }
            set
            {
                _connectAuto = value;
                if (_ini != null)
                {
                    // Boolean settings are written with WriteBool and read back with
                    // ReadBooleanSetting, which takes a bool default.
                    _ini.WriteBool(NODE_ROOM, KEY_CONNECTAUTO, _connectAuto, "UTF-8");
                }
            }
        }
        internal void LoadConnectAuto()
        {
            if (_ini == null) return;

            _connectAuto = DanmuPro.BLL.SettingsBLL.ReadBooleanSetting(_ini, NODE_ROOM, KEY_CONNECTAUTO, DEFAULT_CONNECTAUTO);
        }

        private string _platformCookies = DEFAULT_PLATFORMCOOKIES;
        internal PlatformCookiesSetting platformCookiesSetting;
        internal string PlatformCookies
        {
            get { return _platformCookies; }
            set
            {
                _platformCookies = value;
                // The JSON text is parsed again on every assignment so that platformCookiesSetting
                // matches the string being saved.
                platformCookiesSetting = CalabashTools.SerializeJson<PlatformCookiesSetting>.Instance(_platformCookies);
                if (_ini != null)
                {
                    _ini.WriteString(NODE_ROOM, KEY_PLATFORMCOOKIES, _platformCookies, "UTF-8");
                }
            }
        }
        internal void LoadPlatformCookies()
        {
            if (_ini == null) return;

            _platformCookies = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_ROOM, KEY_PLATFORMCOOKIES, DEFAULT_PLATFORMCOOKIES);
            platformCookiesSetting = CalabashTools.SerializeJson<PlatformCookiesSetting>.Instance(_platformCookies);

            // If parsing gives null, an empty setting takes its place, so after loading, callers
            // can read platformCookiesSetting.list without a null check.
            if (platformCookiesSetting == null)
            {
                platformCookiesSetting = new PlatformCookiesSetting();
            }
        }

        private bool _debug = DEFAULT_DEBUG;
        internal bool DEBUG
        {
            get { return _debug; }
            set
            {
                _debug = value;
                if (_ini != null)
                {
                    _ini.WriteBool(NODE_ROOM, KEY_DEBUG, _debug, "UTF-8");
                }
            }
        }
        internal void LoadDebug()
        {
            if (_ini == null) return;

            _debug = DanmuPro.BLL.SettingsBLL.ReadBooleanSetting(_ini, NODE_ROOM, KEY_DEBUG, DEFAULT_DEBUG);
        }

    }
}
