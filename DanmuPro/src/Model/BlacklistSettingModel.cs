/*
 * Keeps one setting, the blacklist path, in step with an IniFile. Construction reads it from the
 * NODE_BLACKLIST section under KEY_RECORD, and each assignment to blacklistPath writes the new
 * value straight back. Element and ElementList are plain holders for blacklist entries with an id,
 * name, reason, creation stamp and a set of history strings.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class BlacklistSettingModel
    {
        private IniFile _ini = null;
        internal static readonly string NODE_BLACKLIST = Encrypt.TEXT("blacklist");
        internal static readonly string KEY_RECORD = Encrypt.TEXT("record_path");
        internal static readonly string DEFAULT_BLACK_LIST_PATH = "";
        /// <summary>
        /// Starts at DEFAULT_BLACK_LIST_PATH and keeps that value when no IniFile was given, since
        /// LoadBlacklistPath then returns early.
        /// </summary>
        private string _blackListPath = DEFAULT_BLACK_LIST_PATH;

        internal class ElementList
        {
            internal ElementList() {
                if (Elements == null) {
                    Elements = new List<Element>();
                }
            }

            public List<Element> Elements { get; set; }
        }

        internal class Element
        {
            private ISet<string> _blacklistHistory = null;

            internal Element() {
                if (_blacklistHistory == null) {
                    _blacklistHistory = new HashSet<string>();
                }
            }

            public string Id { get; set; }
            public string Name { get; set; }
            public string Reason { get; set; }
            public long CreateStamp { get; set; }
            public bool Inited { get; set; } = false;

            /// <summary>
            /// Read-only property over a set created in the constructor, so it is never null and a
            /// repeated history entry is kept once.
            /// </summary>
            public ISet<string> BlacklistHistory { get { return _blacklistHistory; } }
        }

        internal BlacklistSettingModel(IniFile ini)
        {
            _ini = ini;
            InitBlacklistSettings();
        }

        internal void InitBlacklistSettings()
        {
            LoadBlacklistPath();
        }

        internal string blacklistPath
        {
            get
            {
                return _blackListPath;
            }
            set
            {
                // The in-memory value changes even without an IniFile. With one, every assignment
                // writes through as UTF-8, even if the value is unchanged.
                _blackListPath = value;
                if (_ini != null)
                {
                    _ini.WriteString(NODE_BLACKLIST, KEY_RECORD, _blackListPath, "UTF-8");
                }
            }
        }

        internal void LoadBlacklistPath()
        {
            if (_ini == null) { return; }
            _blackListPath
                = SettingsBLL.ReadStringSettings(_ini, NODE_BLACKLIST, KEY_RECORD, DEFAULT_BLACK_LIST_PATH);
        }
    }
}
