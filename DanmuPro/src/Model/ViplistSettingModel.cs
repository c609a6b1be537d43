/*
 * ViplistSettingModel keeps the path of a VIP list record, backed by an ini file. The constructor
 * loads the stored path, and the setter writes each new value back under the same section and key.
 * Element describes one listed entry, with an id, name, reason, creation stamp and a set of
 * history strings. ElementList holds the entries.
 */
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class ViplistSettingModel
    {
        public ViplistSettingModel(CalabashIni.IniFile ini)
        {
            _ini = ini;

            // Loading in the constructor means viplistPath reflects the ini content as soon as the
            // object exists.
            InitViplistSettings();
        }

        public void InitViplistSettings()
        {
            LoadViplistPath();
        }

        public string viplistPath
        {
            set
            {
                _vipListPath = value;
                // Without an ini file, the new path is kept only in memory.
                if (_ini != null)
                {
                    _ini.WriteString(NODE_VIPLIST, KEY_RECORD, _vipListPath, "UTF-8");
                }
            }
            get
            {
                return _vipListPath;
            }
        }

        public void LoadViplistPath()
        {
            if (_ini != null)
            {
                // With no ini file, the path stays at the empty default.
                _vipListPath = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_VIPLIST, KEY_RECORD,
                    DEFAULT_VIP_LIST_PATH);
            }
        }

        private CalabashIni.IniFile _ini = null;

        private string _vipListPath = DEFAULT_VIP_LIST_PATH;

        /// <summary>
        /// Section and key names are passed through Encrypt.TEXT, and the same values serve both
        /// reading and writing.
        /// </summary>
        public static readonly string NODE_VIPLIST = CalabashTools.Encrypt.TEXT("viplist");

        public static readonly string KEY_RECORD = CalabashTools.Encrypt.TEXT("record_path");

        public static readonly string DEFAULT_VIP_LIST_PATH = "";

        public class ElementList
        {
            public ElementList()
            {
                // Elements has no initializer, so a new list is always assigned here.
                if (Elements == null)
                {
                    Elements = new List<Element>();
                }
            }

            public List<Element> Elements { get; set; }
        }

        public class Element
        {
            public Element()
            {
                if (_viplistHistory == null)
                {
                    _viplistHistory = new HashSet<string>();
                }
            }

            public string Id { get; set; }

            public string Name { get; set; }

            public string Reason { get; set; }

            public long CreateStamp { get; set; }

            private ISet<string> _viplistHistory = new HashSet<string>();

            /// <summary>
            /// The set can only be read, not replaced, so callers add entries to this one instance.
            /// </summary>
            public ISet<string> ViplistHistory
            {
                get
                {
                    return _viplistHistory;
                }
            }
        }
    }
}
