/*
 * Keeps a collection of full-screen list configurations as one JSON string in an INI file, and
 * mirrors it as a parsed object graph in memory. Construction stores the IniFile and loads right
 * away: the JSON is read from one section and key, then parsed into ItemFullScreenListSetting.
 * When parsing yields nothing, two seeded lists with different menu flags and horizontal positions
 * are created and saved. Each shown method that changes the collection ends by assigning the
 * re-serialized JSON to fullScreenListContent, whose setter caches the text and writes it back to
 * the INI. The nested ShowItem, Function, Style and per-event classes supply the defaults that a
 * new list starts from.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using System;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Holds two views of the same data: the JSON text behind fullScreenListContent and the parsed
    /// fullScreenListSetting. Methods that change the collection edit the object and then assign
    /// its ToJson output to the property, so the text and the INI copy follow. The section and key
    /// are static and shared, but each instance keeps its own copy. If two instances point at the
    /// same IniFile, each save writes the full JSON, and the later save replaces what the earlier
    /// one wrote.
    /// </summary>
    class FullScreenSettingModel
    {
        /// <summary>
        /// INI section name, used both when reading in LoadObsList and when writing in the
        /// fullScreenListContent setter. It is computed once by Encrypt.TEXT at type
        /// initialisation, so every instance uses the same value.
        /// </summary>
        internal static readonly string NODE_READ = Encrypt.TEXT("full");
        /// <summary>
        /// Key under NODE_READ that holds the serialized ItemFullScreenListSetting. Reading and
        /// writing both use this one section/key pair, so changing either constant moves both ends
        /// together and leaves any text saved under the old name unread.
        /// </summary>
        internal static readonly string KEY_OBS_LIST = Encrypt.TEXT("full_list_content");
        /// <summary>
        /// Starting text of the cache before any INI read. LoadObsList passes the current cache as
        /// the final argument of the settings read, so this value is what the read receives on a
        /// fresh instance.
        /// </summary>
        internal static readonly string DEFAULT_OBS_LIST_CONTENT = "";


        /// <summary>
        /// Cached JSON for the whole collection. Only two places replace it: LoadObsList assigns it
        /// directly with no write-back, and the property setter assigns it with a write-back. It is
        /// never re-derived from fullScreenListSetting on its own.
        /// </summary>
        private string _fullScreenListContent = DEFAULT_OBS_LIST_CONTENT;
        /// <summary>
        /// JSON text of the collection as last loaded or saved. It can fall behind
        /// fullScreenListSetting whenever objects inside the collection are edited and not
        /// re-serialized.
        /// </summary>
        internal string fullScreenListContent
        {
            get
            {
                // Returns the cached text without touching the INI, so a read never reflects
                // changes made to the file by other code after loading.
                return _fullScreenListContent;
            }
            // Every assignment both caches and persists, even when the new text equals the old; no
            // comparison is made. Code that edits objects inside fullScreenListSetting must
            // afterwards assign fullScreenListSetting.ToJson() here, as LoadObsList and the add
            // and remove methods do, or the change exists only in memory.
            set
            {
                _fullScreenListContent = value;

                // With no IniFile the value is kept in memory only and no error is raised. A model
                // built with a null ini therefore behaves as an unsaved copy.
                if (_ini != null)
                {
                    // Writes to the same section and key that LoadObsList reads from, with "UTF-8"
                    // as the encoding argument, so the next load reads back exactly this text.
                    _ini.WriteString(NODE_READ, KEY_OBS_LIST, _fullScreenListContent, "UTF-8");
                }
            }
        }

        /// <summary>
        /// INI backing store. It is internal and writable, but only the value present at
        /// construction drives the first load. Replacing it later affects only later setter writes
        /// and explicit LoadObsList calls; it does not reload anything by itself.
        /// </summary>
        internal IniFile _ini;

        /// <summary>
        /// The ini must be stored before loading because LoadObsList returns early when _ini is
        /// null. Passing null leaves fullScreenListSetting null. AddFullListItem and
        /// RemoveFullScreenListItem then return false, and IsExistGuid returns false.
        /// </summary>
        internal FullScreenSettingModel(IniFile ini)
        {
            _ini = ini;
            // Loading happens inside construction. When the constructor returns, the object is
            // populated from the INI, or seeded and saved, or left unloaded when ini was null.
            InitObsListSettings();
        }

        /// <summary>
        /// Entry point for loading and reloading. Calling it again re-reads the INI and replaces
        /// fullScreenListSetting with a new object, which discards any in-memory edits that were
        /// never assigned back through fullScreenListContent.
        /// </summary>
        internal void InitObsListSettings()
        {
            // Delegates the whole job to LoadObsList. Any extra start-up steps would go here,
            // before or after the load depending on whether they need the parsed collection.
            LoadObsList();
        }

        /// <summary>
        /// Parsed collection. It is null until LoadObsList gets past its ini check. After that
        /// LoadObsList leaves it non-null: either the parsed object or a freshly seeded one. Other
        /// methods in this class check it for null before use.
        /// </summary>
        internal ItemFullScreenListSetting fullScreenListSetting;

        /// <summary>
        /// Reads the text, tries to parse it, and builds and saves two default lists only when
        /// parsing yields null. A parsed object is used as it is, even when its list is empty, so
        /// removing every list does not bring the defaults back on the next load.
        /// </summary>
        internal void LoadObsList()
        {
            // Without an IniFile nothing is read and fullScreenListSetting keeps its previous
            // value, which is null on first construction.
            if (_ini == null)
            {
                return;
            }

            // Assigns the cache field directly rather than going through the property, so loading
            // does not write back to the INI. The current cache is passed as the final argument of
            // the read.
            _fullScreenListContent = SettingsBLL.ReadStringSettings(_ini, NODE_READ, KEY_OBS_LIST, _fullScreenListContent);

            // Parsing goes through the shared JSON helper, and a null result is the only outcome
            // handled here. Any other result skips the seeding below, including an object whose
            // list is empty.
            fullScreenListSetting = CalabashTools.SerializeJson<ItemFullScreenListSetting>.Instance(_fullScreenListContent);
            if (fullScreenListSetting == null)
            {
                // The object must exist before AddFullListItem runs, because that method returns
                // false while fullScreenListSetting is null. A new instance starts with an empty
                // list, which the indexing below depends on.
                fullScreenListSetting = new ItemFullScreenListSetting();


                // Each successful add already assigns fullScreenListContent, so a first run writes
                // the INI three times: once per add and once after the adjustments. The two names
                // come from Encrypt.TEXT and are not checked for uniqueness.
                bool result = AddFullListItem(Encrypt.TEXT("列表1"));
                bool result2 = AddFullListItem(Encrypt.TEXT("列表2"));

                // Positions 0 and 1 are known to be the two new items only when both adds succeed,
                // because the list was created empty just above. If either add failed, the
                // adjustments and the final save are skipped, but an add that did succeed has
                // already been saved with default settings.
                if (result && result2)
                {

                    // First seeded list: danmu, join and notice are on, gift and follow are off.
                    // The info and sign-in menu flags are not touched and keep their default of
                    // true.
                    fullScreenListSetting.list[0].FunctSetting.DanmuSetting.IsDanmuMenu = true;
                    fullScreenListSetting.list[0].FunctSetting.GiftSetting.IsGiftMenu = false;
                    fullScreenListSetting.list[0].FunctSetting.JoinSetting.IsJoinMenu = true;
                    fullScreenListSetting.list[0].FunctSetting.FollowSetting.IsFollowMenu = false;
                    fullScreenListSetting.list[0].FunctSetting.NoticeSetting.IsNoticeMenu = true;


                    // Second seeded list is the opposite of the first for danmu, gift and join:
                    // gift on, danmu and join off. Notice stays on and follow stays off in both,
                    // so the two seeded lists split those event blocks between them.
                    fullScreenListSetting.list[1].FunctSetting.DanmuSetting.IsDanmuMenu = false;
                    fullScreenListSetting.list[1].FunctSetting.GiftSetting.IsGiftMenu = true;
                    fullScreenListSetting.list[1].FunctSetting.JoinSetting.IsJoinMenu = false;
                    fullScreenListSetting.list[1].FunctSetting.FollowSetting.IsFollowMenu = false;
                    fullScreenListSetting.list[1].FunctSetting.NoticeSetting.IsNoticeMenu = true;

                    fullScreenListSetting.list[1].StyleSetting.Left = 360;



                    // Persists the adjusted flags and position. Without this assignment the INI
                    // would keep the JSON written by the second add, in which both lists still
                    // carry every default.
                    fullScreenListContent = fullScreenListSetting.ToJson();
                }
            }
        }


        /// <summary>
        /// Appends a new ShowItem with an eight-character identifier that is unique within the
        /// collection, then saves. Returns false with nothing changed when nothing is loaded, and
        /// false after logging when any step in the try block throws. Names are not checked, so two
        /// lists may share one; RemoveFullScreenListItem then removes the earlier of them.
        /// </summary>
        internal bool AddFullListItem(string tabItemName)
        {
            // This guard comes first so that an unloaded model returns false instead of throwing.
            // Nothing is logged on this path.
            if (fullScreenListSetting == null)
            {
                return false;
            }

            // Identifier generation, the add and the save are all inside one try, so a failure at
            // any of these steps gives a logged false instead of an exception reaching the caller.
            try
            {
                // Guid.NewGuid().ToString() uses the hyphenated 36-character form, so the first 8
                // characters are the hex digits before the first hyphen. A GUID starting
                // "3f2a9c1b-" gives "3f2a9c1b", one of 16^8, about 4.3 billion, possible values.
                string guid = Guid.NewGuid().ToString().Substring(0, 8);
                // Redraws until the identifier is unused in the current list. Only present items
                // are compared, so an identifier of a list removed earlier can be issued again.
                while (IsExistGuid(guid))
                {
                    guid = Guid.NewGuid().ToString().Substring(0, 8);
                }

                // The ShowItem constructor fills Function and Style with their defaults and
                // records AddTime from the current local time, so the new item is complete before
                // it is saved.
                var item = new ItemFullScreenListSetting.ShowItem(tabItemName, guid);
                // Appends at the end, so list order follows the order of additions; the two seeded
                // lists sit at positions 0 and 1.
                fullScreenListSetting.list.Add(item);
                // Saves straight after the add, so the INI holds the new item at once. If
                // serialisation or the write throws, the item has already been appended in memory,
                // and the catch still returns false.
                fullScreenListContent = fullScreenListSetting.ToJson();

                // true means the item is in the list and the setter has run. With a null ini that
                // save is only in memory, but this method cannot reach this point with an unloaded
                // model.
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at ERROR level; the exception itself goes
                // no further.
                Log.Write(ex.Message, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Removes the first list whose Name equals tabItemName, using an ordinal, case-sensitive
        /// comparison, then saves and returns true. Returns false when nothing is loaded, when no
        /// name matches, or when an exception is caught. When no name matches, nothing is written
        /// to the INI.
        /// </summary>
        internal bool RemoveFullScreenListItem(string tabItemName)
        {
            // Starts false so that any path which neither finds a match nor completes the save
            // reports failure.
            bool result = false;
            if (fullScreenListSetting == null)
            {
                // Unloaded model: no exception and no log, just false.
                result = false;
            }
            else
            {
                try
                {
                    // Stops at the first match, so removing duplicate names takes one call per
                    // copy. Removing inside an index loop works only because of the break below.
                    // Without it, the next element would shift into index i and be skipped.
                    for (int i = 0; i < fullScreenListSetting.list.Count; i++)
                    {
                        // Equals is called on the stored Name. If a stored Name is null this
                        // throws, the catch below turns it into a logged false, and later items
                        // are not examined. A null tabItemName simply matches nothing.
                        if (fullScreenListSetting.list[i].Name.Equals(tabItemName))
                        {
                            // Later items move down one position: removing index 0 of three makes
                            // the former index 2 become index 1.
                            fullScreenListSetting.list.RemoveAt(i);
                            // Saves the shortened list at once through the property setter, before
                            // result is set. An exception here leaves result false even though the
                            // item is already gone from memory.
                            fullScreenListContent = fullScreenListSetting.ToJson();
                            result = true;
                            // Leaves the loop immediately, which keeps the removal to one item and
                            // keeps the index loop correct after RemoveAt.
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged by message and reported as false, whether they came
                    // from the name comparison or from the save.
                    Log.Write(ex.Message, Log.LogType.ERROR);
                    result = false;
                }

            }

            // Single return point; result holds the value from whichever path ran last.
            return result;
        }

        /// <summary>
        /// Scans the loaded lists in order for an item whose Guid equals the argument, using an
        /// ordinal, case-sensitive comparison. Items with a null or empty Guid never match, and an
        /// unloaded model always gives false. AddFullListItem uses it to reject a newly drawn
        /// identifier.
        /// </summary>
        internal bool IsExistGuid(string guid)
        {
            // false covers both an unloaded model and a miss; the caller cannot tell them apart.
            bool isExist = false;
            if (fullScreenListSetting != null)
            {
                // Linear scan: the cost grows with the number of lists, and AddFullListItem may
                // repeat it for every redraw.
                for (int i = 0; i < fullScreenListSetting.list.Count; i++)
                {
                    var itemGuid = fullScreenListSetting.list[i].Guid;
                    // The null-or-empty check protects the Equals call on the stored value. It
                    // also means an empty argument is never reported as existing. For items
                    // "a1b2c3d4" and null, searching "a1b2c3d4" returns true at index 0, while
                    // searching "" returns false.
                    if (!string.IsNullOrEmpty(itemGuid) && itemGuid.Equals(guid))
                    {
                        // Stops at the first match; a duplicate identifier later in the list does
                        // not change the answer.
                        isExist = true;
                        break;
                    }
                }
            }

            return isExist;
        }

        /// <summary>
        /// Root of the JSON stored in the INI: the ordered collection of list configurations.
        /// ToJson serializes the whole graph through the shared helper, and LoadObsList parses the
        /// same shape back.
        /// </summary>
        public class ItemFullScreenListSetting
        {
            /// <summary>
            /// Public field, so other code can replace it. AddFullListItem, IsExistGuid and the
            /// removal loop use it without checking it for null.
            /// </summary>
            public List<ShowItem> list;


            public ItemFullScreenListSetting()
            {
                // The field has no initialiser, so a new instance starts with an empty list.
                // LoadObsList relies on this when it indexes positions 0 and 1 after exactly two
                // adds.
                if (list == null) list = new List<ShowItem>();

            }

            /// <summary>
            /// Serializes this instance, including every nested ShowItem with its Function and
            /// Style, into the text the model saves under NODE_READ/KEY_OBS_LIST.
            /// </summary>
            public string ToJson()
            {
                // Uses the same generic helper type that LoadObsList uses to parse, so saving and
                // loading share one JSON shape.
                return CalabashTools.SerializeJson<ItemFullScreenListSetting>.ConvertJson(this);
            }

            /// <summary>
            /// One full-screen list. Name is the value passed as tabItemName to the add and remove
            /// methods, and Guid is the eight-character identifier from AddFullListItem. The item
            /// also carries two run flags, a creation timestamp, settings for each event block and
            /// layout.
            /// </summary>
            public class ShowItem
            {
                /// <summary>
                /// RemoveFullScreenListItem matches on this name; nothing enforces uniqueness.
                /// </summary>
                public string Name { get; set; }
                /// <summary>
                /// AddFullListItem keeps this unique within the collection by checking IsExistGuid.
                /// Items that arrive by loading JSON are not checked again.
                /// </summary>
                public string Guid { get; set; }

                /// <summary>
                /// IsStarting and IsSelfStarting both start true on every new item, and the seeding
                /// in LoadObsList leaves them unchanged.
                /// </summary>
                private bool _isStarting = true;
                public bool IsStarting
                {
                    get
                    {
                        return _isStarting;
                    }
                    set
                    {
                        _isStarting = value;
                    }
                }

                private bool _isSelfStarting = true;
                public bool IsSelfStarting
                {
                    get
                    {
                        return _isSelfStarting;
                    }
                    set
                    {
                        _isSelfStarting = value;
                    }
                }



                /// <summary>
                /// Recorded once, when the item is constructed, from local time in the pattern
                /// yyyy-MM-dd HH:mm:ss: four-digit year, two-digit month and day, 24-hour hour,
                /// minutes and seconds, 19 characters in all. In a custom format string the ':' is
                /// replaced by the current culture's time separator.
                /// </summary>
                private string _addTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                public string AddTime
                {
                    get
                    {
                        return _addTime;
                    }
                    set
                    {
                        _addTime = value;
                    }
                }


                /// <summary>
                /// FunctSetting and StyleSetting are auto-properties with no initialiser. The
                /// constructor below fills them, so an item created by AddFullListItem never has
                /// them null. LoadObsList reaches through both without null checks.
                /// </summary>
                public Function FunctSetting { get; set; }
                public Style StyleSetting { get; set; }

                /// <summary>
                /// Gives each item its own Function and Style instances, so editing one list's
                /// settings never changes another's.
                /// </summary>
                public ShowItem(string name, string guid)
                {
                    // Name and Guid are stored as given, with no rejection of null or duplicate
                    // values. Guid uniqueness holds only for items created through
                    // AddFullListItem.
                    Name = name;
                    Guid = guid;

                    if (FunctSetting == null) FunctSetting = new Function();

                    if (StyleSetting == null) StyleSetting = new Style();
                }

                /// <summary>
                /// Groups the seven event setting blocks. Each block has its own menu flag
                /// (IsInfoMenu, IsDanmuMenu, IsGiftMenu, IsJoinMenu, IsFollowMenu, IsNoticeMenu,
                /// IsSignInMenu); LoadObsList sets five of them on the seeded lists.
                /// </summary>
                public class Function
                {
                    /// <summary>
                    /// Creates every block up front, so code can reach
                    /// FunctSetting.DanmuSetting.IsDanmuMenu and similar members straight after a
                    /// ShowItem is built.
                    /// </summary>
                    public Function()
                    {
                        InfoSetting = new Info();
                        DanmuSetting = new Danmu();
                        GiftSetting = new Gift();
                        JoinSetting = new Join();
                        FollowSetting = new Follow();
                        NoticeSetting = new Notice();
                        SignInSetting = new SignIn();
                    }

                    /// <summary>
                    /// All seven are settable, so a whole block can be replaced at once. Code that
                    /// reaches through them, such as LoadObsList, does not check for null.
                    /// </summary>
                    public Info InfoSetting { get; set; }
                    public Danmu DanmuSetting { get; set; }
                    public Gift GiftSetting { get; set; }
                    public Join JoinSetting { get; set; }
                    public Follow FollowSetting { get; set; }
                    public Notice NoticeSetting { get; set; }
                    public SignIn SignInSetting { get; set; }

                    /// <summary>
                    /// Switches and colours for the info block. Each member is an independent value
                    /// with a default and no validation. The defaults decide what a newly added
                    /// list starts with before anyone edits it.
                    /// </summary>
                    public class Info
                    {
                        #region 【DANMU.SETTING】SETTING.INFO

                        /// <summary>
                        /// Starts true. Seeding does not change it, so both default lists keep the
                        /// info block on.
                        /// </summary>
                        private bool _isInfoMenu = true;
                        public bool IsInfoMenu
                        {
                            get
                            {
                                return _isInfoMenu;
                            }
                            set
                            {
                                _isInfoMenu = value;
                            }
                        }

                        /// <summary>
                        /// Colours are held as text in the #-prefixed eight-hex-digit form. They
                        /// are not parsed or validated here, so any string can be stored and saved.
                        /// </summary>
                        private string _infoColor = "#FFB0CFE4";
                        public string InfoColor
                        {
                            get
                            {
                                return _infoColor;
                            }
                            set
                            {
                                _infoColor = value;
                            }
                        }

                        /// <summary>
                        /// Second colour in this block, independent of InfoColor; same unparsed
                        /// text form.
                        /// </summary>
                        private string _warnColor = "#FFEA1E07";
                        public string WarnColor
                        {
                            get
                            {
                                return _warnColor;
                            }
                            set
                            {
                                _warnColor = value;
                            }
                        }

                        /// <summary>
                        /// From here the block is a run of on/off switches. On by default: IsRoom,
                        /// IsNumberAudi, IsNumberFollow, IsNumberGift, IsObs, IsFrameLoss, IsFPS,
                        /// IsBitrate, and IsValvozo with its danmu, speaker and gift counters. The
                        /// rest start false because they have no initialiser.
                        /// </summary>
                        private bool _isRoom = true;
                        public bool IsRoom
                        {
                            get
                            {
                                return _isRoom;
                            }
                            set
                            {
                                _isRoom = value;
                            }
                        }

                        /// <summary>
                        /// IsNumberDetail has no initialiser and starts false, while the three
                        /// counters after it start true; nothing here links it to them.
                        /// </summary>
                        private bool _isNumberDetail;
                        public bool IsNumberDetail
                        {
                            get
                            {
                                return _isNumberDetail;
                            }
                            set
                            {
                                _isNumberDetail = value;
                            }
                        }

                        private bool _isNumberAudi = true;
                        public bool IsNumberAudi
                        {
                            get
                            {
                                return _isNumberAudi;
                            }
                            set
                            {
                                _isNumberAudi = value;
                            }
                        }

                        private bool _isNumberFollow = true;
                        public bool IsNumberFollow
                        {
                            get
                            {
                                return _isNumberFollow;
                            }
                            set
                            {
                                _isNumberFollow = value;
                            }
                        }

                        private bool _isNumberGift = true;
                        public bool IsNumberGift
                        {
                            get
                            {
                                return _isNumberGift;
                            }
                            set
                            {
                                _isNumberGift = value;
                            }
                        }

                        /// <summary>
                        /// IsGuard, IsLord, IsFans and IsOthers all start false.
                        /// </summary>
                        private bool _isGuard;
                        public bool IsGuard
                        {
                            get
                            {
                                return _isGuard;
                            }
                            set
                            {
                                _isGuard = value;
                            }
                        }


                        private bool _isLord;
                        public bool IsLord
                        {
                            get
                            {
                                return _isLord;
                            }
                            set
                            {
                                _isLord = value;
                            }
                        }

                        private bool _isFans;
                        public bool IsFans
                        {
                            get
                            {
                                return _isFans;
                            }
                            set
                            {
                                _isFans = value;
                            }
                        }

                        private bool _isOthers;
                        public bool IsOthers
                        {
                            get
                            {
                                return _isOthers;
                            }
                            set
                            {
                                _isOthers = value;
                            }
                        }

                        /// <summary>
                        /// IsObs, IsFrameLoss, IsFPS and IsBitrate start on. The three after them,
                        /// IsPC, IsCpuRate and IsMemoryRate, start off.
                        /// </summary>
                        private bool _isObs = true;
                        public bool IsObs
                        {
                            get
                            {
                                return _isObs;
                            }
                            set
                            {
                                _isObs = value;
                            }
                        }

                        private bool _isFrameLoss = true;
                        public bool IsFrameLoss
                        {
                            get
                            {
                                return _isFrameLoss;
                            }
                            set
                            {
                                _isFrameLoss = value;
                            }
                        }

                        private bool _isFPS = true;
                        public bool IsFPS
                        {
                            get
                            {
                                return _isFPS;
                            }
                            set
                            {
                                _isFPS = value;
                            }
                        }

                        private bool _isBitrate = true;
                        public bool IsBitrate
                        {
                            get
                            {
                                return _isBitrate;
                            }
                            set
                            {
                                _isBitrate = value;
                            }
                        }

                        private bool _isPC;
                        public bool IsPC
                        {
                            get
                            {
                                return _isPC;
                            }
                            set
                            {
                                _isPC = value;
                            }
                        }

                        private bool _isCpuRate;
                        public bool IsCpuRate
                        {
                            get
                            {
                                return _isCpuRate;
                            }
                            set
                            {
                                _isCpuRate = value;
                            }
                        }

                        private bool _isMemoryRate;
                        public bool IsMemoryRate
                        {
                            get
                            {
                                return _isMemoryRate;
                            }
                            set
                            {
                                _isMemoryRate = value;
                            }
                        }

                        /// <summary>
                        /// IsValvozo and its sub-switches: the main flag and the danmu, speaker and
                        /// gift counters start on; start-second, stamp-now, new-follow and top
                        /// start off. Nothing here ties the sub-switches to the main flag, so each
                        /// is stored separately.
                        /// </summary>
                        private bool _isValvozo = true;
                        public bool IsValvozo
                        {
                            get
                            {
                                return _isValvozo;
                            }
                            set
                            {
                                _isValvozo = value;
                            }
                        }

                        private bool _isValvozoStartSecond;
                        public bool IsValvozoStartSecond
                        {
                            get
                            {
                                return _isValvozoStartSecond;
                            }
                            set
                            {
                                _isValvozoStartSecond = value;
                            }
                        }

                        private bool _isValvozoStampNow;
                        public bool IsValvozoStampNow
                        {
                            get
                            {
                                return _isValvozoStampNow;
                            }
                            set
                            {
                                _isValvozoStampNow = value;
                            }
                        }

                        private bool _isValvozoNumberDanmu = true;
                        public bool IsValvozoNumberDanmu
                        {
                            get
                            {
                                return _isValvozoNumberDanmu;
                            }
                            set
                            {
                                _isValvozoNumberDanmu = value;
                            }
                        }

                        /// <summary>
                        /// The property is named IsValvozoNumSpeaker while its field is
                        /// _isValvozoNumberSpeaker. Code that refers to this setting by member name
                        /// must use the property name.
                        /// </summary>
                        private bool _isValvozoNumberSpeaker = true;
                        public bool IsValvozoNumSpeaker
                        {
                            get
                            {
                                return _isValvozoNumberSpeaker;
                            }
                            set
                            {
                                _isValvozoNumberSpeaker = value;
                            }
                        }

                        private bool _isValvozoNumberGift = true;
                        public bool IsValvozoNumberGift
                        {
                            get
                            {
                                return _isValvozoNumberGift;
                            }
                            set
                            {
                                _isValvozoNumberGift = value;
                            }
                        }

                        private bool _isValvozoNewFollow;
                        public bool IsValvozoNewFollow
                        {
                            get
                            {
                                return _isValvozoNewFollow;
                            }
                            set
                            {
                                _isValvozoNewFollow = value;
                            }
                        }

                        private bool _isValvozoTop;
                        public bool IsValvozoTop
                        {
                            get
                            {
                                return _isValvozoTop;
                            }
                            set
                            {
                                _isValvozoTop = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// Display and filter settings for danmu, in four groups named by the prefixes
                    /// Audi, Anchor, Super and Manager. Each group has a show switch, a colour,
                    /// switches for parts of the message and a format string. Filter switches
                    /// follow. IsDanmuMenu is the only member LoadObsList changes: on for the first
                    /// seeded list, off for the second.
                    /// </summary>
                    public class Danmu
                    {
                        #region 【DANMU.SETTING】SETTING.AUDI
                        private bool _isDanmuMenu = true;
                        public bool IsDanmuMenu
                        {
                            get
                            {
                                return _isDanmuMenu;
                            }
                            set
                            {
                                _isDanmuMenu = value;
                            }
                        }


                        /// <summary>
                        /// Audience group defaults: shown, with name and content on; icon, role,
                        /// level, both ranks, VIP and time off.
                        /// </summary>
                        private bool _showAudience = true;
                        public bool ShowAudience
                        {
                            get
                            {
                                return _showAudience;
                            }
                            set
                            {
                                _showAudience = value;
                            }
                        }

                        /// <summary>
                        /// Stored as text like the other colours; the anchor, super and manager
                        /// groups each hold their own separate value.
                        /// </summary>
                        private string _audiDanmuColor = "#FFB0CFE4";
                        public string AudiDanmuColor
                        {
                            get
                            {
                                return _audiDanmuColor;
                            }
                            set
                            {
                                _audiDanmuColor = value;
                            }
                        }

                        private bool _isAudiIcon;
                        public bool IsAudiIcon
                        {
                            get
                            {
                                return _isAudiIcon;
                            }
                            set
                            {
                                _isAudiIcon = value;
                            }
                        }

                        private bool _isAudiRole;
                        public bool IsAudiRole
                        {
                            get
                            {
                                return _isAudiRole;
                            }
                            set
                            {
                                _isAudiRole = value;
                            }
                        }

                        private bool _isAudiName = true;
                        public bool IsAudiName
                        {
                            get
                            {
                                return _isAudiName;
                            }
                            set
                            {
                                _isAudiName = value;
                            }
                        }

                        private bool _isAudiContent = true;
                        public bool IsAudiContent
                        {
                            get
                            {
                                return _isAudiContent;
                            }
                            set
                            {
                                _isAudiContent = value;
                            }
                        }

                        private bool _isAudiLevel;
                        public bool IsAudiLevel
                        {
                            get
                            {
                                return _isAudiLevel;
                            }
                            set
                            {
                                _isAudiLevel = value;
                            }
                        }

                        private bool _isAudiRankRoom;
                        public bool IsAudiRankRoom
                        {
                            get
                            {
                                return _isAudiRankRoom;
                            }
                            set
                            {
                                _isAudiRankRoom = value;
                            }
                        }

                        private bool _isAudiRankLord;
                        public bool IsAudiRankLord
                        {
                            get
                            {
                                return _isAudiRankLord;
                            }
                            set
                            {
                                _isAudiRankLord = value;
                            }
                        }

                        private bool _isAudiVIP;
                        public bool IsAudiVIP
                        {
                            get
                            {
                                return _isAudiVIP;
                            }
                            set
                            {
                                _isAudiVIP = value;
                            }
                        }

                        private bool _isAudiTime;
                        public bool IsAudiTime
                        {
                            get
                            {
                                return _isAudiTime;
                            }
                            set
                            {
                                _isAudiTime = value;
                            }
                        }

                        /// <summary>
                        /// Each group's format string starts empty. It is stored as given, and
                        /// nothing in this class reads or checks it.
                        /// </summary>
                        private string _audiFormat = "";
                        public string AudiFormat
                        {
                            get
                            {
                                return _audiFormat;
                            }
                            set
                            {
                                _audiFormat = value;
                            }
                        }

                        /// <summary>
                        /// Anchor group: unlike the audience group, its role switch starts on. Name
                        /// and content are on; icon, level, ranks, VIP and time are off.
                        /// </summary>
                        private bool _showAnchor = true;
                        public bool ShowAnchor
                        {
                            get
                            {
                                return _showAnchor;
                            }
                            set
                            {
                                _showAnchor = value;
                            }
                        }

                        private string _anchorDanmuColor = "#FFB7EBD2";
                        public string AnchorDanmuColor
                        {
                            get
                            {
                                return _anchorDanmuColor;
                            }
                            set
                            {
                                _anchorDanmuColor = value;
                            }
                        }

                        private bool _isAnchorIcon;
                        public bool IsAnchorIcon
                        {
                            get
                            {
                                return _isAnchorIcon;
                            }
                            set
                            {
                                _isAnchorIcon = value;
                            }
                        }

                        private bool _isAnchorRole = true;
                        public bool IsAnchorRole
                        {
                            get
                            {
                                return _isAnchorRole;
                            }
                            set
                            {
                                _isAnchorRole = value;
                            }
                        }

                        private bool _isAnchorName = true;
                        public bool IsAnchorName
                        {
                            get
                            {
                                return _isAnchorName;
                            }
                            set
                            {
                                _isAnchorName = value;
                            }
                        }

                        private bool _isAnchorContent = true;
                        public bool IsAnchorContent
                        {
                            get
                            {
                                return _isAnchorContent;
                            }
                            set
                            {
                                _isAnchorContent = value;
                            }
                        }

                        private bool _isAnchorLevel;
                        public bool IsAnchorLevel
                        {
                            get
                            {
                                return _isAnchorLevel;
                            }
                            set
                            {
                                _isAnchorLevel = value;
                            }
                        }

                        private bool _isAnchorRankRoom;
                        public bool IsAnchorRankRoom
                        {
                            get
                            {
                                return _isAnchorRankRoom;
                            }
                            set
                            {
                                _isAnchorRankRoom = value;
                            }
                        }

                        private bool _isAnchorRankLord;
                        public bool IsAnchorRankLord
                        {
                            get
                            {
                                return _isAnchorRankLord;
                            }
                            set
                            {
                                _isAnchorRankLord = value;
                            }
                        }

                        private bool _isAnchorVIP;
                        public bool IsAnchorVIP
                        {
                            get
                            {
                                return _isAnchorVIP;
                            }
                            set
                            {
                                _isAnchorVIP = value;
                            }
                        }

                        private bool _isAnchorTime;
                        public bool IsAnchorTime
                        {
                            get
                            {
                                return _isAnchorTime;
                            }
                            set
                            {
                                _isAnchorTime = value;
                            }
                        }

                        private string _anchorFormat = "";
                        public string AnchorFormat
                        {
                            get
                            {
                                return _anchorFormat;
                            }
                            set
                            {
                                _anchorFormat = value;
                            }
                        }

                        /// <summary>
                        /// Super group has fewer members: icon, role, name, content and time, with
                        /// no level, rank or VIP switches. Role, name and content start on.
                        /// </summary>
                        private bool _showSuper = true;
                        public bool ShowSuper
                        {
                            get
                            {
                                return _showSuper;
                            }
                            set
                            {
                                _showSuper = value;
                            }
                        }

                        private string _superDanmuColor = "#FFFA8560";
                        public string SuperDanmuColor
                        {
                            get
                            {
                                return _superDanmuColor;
                            }
                            set
                            {
                                _superDanmuColor = value;
                            }
                        }

                        private bool _isSuperIcon;
                        public bool IsSuperIcon
                        {
                            get
                            {
                                return _isSuperIcon;
                            }
                            set
                            {
                                _isSuperIcon = value;
                            }
                        }

                        private bool _isSuperRole = true;
                        public bool IsSuperRole
                        {
                            get
                            {
                                return _isSuperRole;
                            }
                            set
                            {
                                _isSuperRole = value;
                            }
                        }

                        private bool _isSuperName = true;
                        public bool IsSuperName
                        {
                            get
                            {
                                return _isSuperName;
                            }
                            set
                            {
                                _isSuperName = value;
                            }
                        }

                        private bool _isSuperContent = true;
                        public bool IsSuperContent
                        {
                            get
                            {
                                return _isSuperContent;
                            }
                            set
                            {
                                _isSuperContent = value;
                            }
                        }

                        private bool _isSuperTime;
                        public bool IsSuperTime
                        {
                            get
                            {
                                return _isSuperTime;
                            }
                            set
                            {
                                _isSuperTime = value;
                            }
                        }

                        private string _superFormat = "";
                        public string SuperFormat
                        {
                            get
                            {
                                return _superFormat;
                            }
                            set
                            {
                                _superFormat = value;
                            }
                        }

                        /// <summary>
                        /// Manager group has the same members and defaults as the anchor group,
                        /// with its own colour.
                        /// </summary>
                        private bool _showManager = true;
                        public bool ShowManager
                        {
                            get
                            {
                                return _showManager;
                            }
                            set
                            {
                                _showManager = value;
                            }
                        }

                        private string _managerDanmuColor = "#FFEFBC93";
                        public string ManagerDanmuColor
                        {
                            get
                            {
                                return _managerDanmuColor;
                            }
                            set
                            {
                                _managerDanmuColor = value;
                            }
                        }

                        private bool _isManagerIcon;
                        public bool IsManagerIcon
                        {
                            get
                            {
                                return _isManagerIcon;
                            }
                            set
                            {
                                _isManagerIcon = value;
                            }
                        }

                        private bool _isManagerRole = true;
                        public bool IsManagerRole
                        {
                            get
                            {
                                return _isManagerRole;
                            }
                            set
                            {
                                _isManagerRole = value;
                            }
                        }

                        private bool _isManagerName = true;
                        public bool IsManagerName
                        {
                            get
                            {
                                return _isManagerName;
                            }
                            set
                            {
                                _isManagerName = value;
                            }
                        }

                        private bool _isManagerContent = true;
                        public bool IsManagerContent
                        {
                            get
                            {
                                return _isManagerContent;
                            }
                            set
                            {
                                _isManagerContent = value;
                            }
                        }

                        private bool _isManagerLevel;
                        public bool IsManagerLevel
                        {
                            get
                            {
                                return _isManagerLevel;
                            }
                            set
                            {
                                _isManagerLevel = value;
                            }
                        }

                        private bool _isManagerRankRoom;
                        public bool IsManagerRankRoom
                        {
                            get
                            {
                                return _isManagerRankRoom;
                            }
                            set
                            {
                                _isManagerRankRoom = value;
                            }
                        }

                        private bool _isManagerRankLord;
                        public bool IsManagerRankLord
                        {
                            get
                            {
                                return _isManagerRankLord;
                            }
                            set
                            {
                                _isManagerRankLord = value;
                            }
                        }

                        private bool _isManagerVIP;
                        public bool IsManagerVIP
                        {
                            get
                            {
                                return _isManagerVIP;
                            }
                            set
                            {
                                _isManagerVIP = value;
                            }
                        }

                        private bool _isManagerTime;
                        public bool IsManagerTime
                        {
                            get
                            {
                                return _isManagerTime;
                            }
                            set
                            {
                                _isManagerTime = value;
                            }
                        }

                        private string _managerFormat = "";
                        public string ManagerFormat
                        {
                            get
                            {
                                return _managerFormat;
                            }
                            set
                            {
                                _managerFormat = value;
                            }
                        }



                        /// <summary>
                        /// Filter part of the block. Every switch here starts false, and every list
                        /// or text value starts empty. IsOnlyVip in this class is a separate member
                        /// from the ones in Gift, Join, Follow and SignIn.
                        /// </summary>
                        private bool _isOnlyVip;
                        public bool IsOnlyVip
                        {
                            get
                            {
                                return _isOnlyVip;
                            }
                            set
                            {
                                _isOnlyVip = value;
                            }
                        }

                        /// <summary>
                        /// IsOnlyLength sits next to LimitLength, and IsOnlyStart next to
                        /// LimitStart. The pairing goes only by naming; this class does not enforce
                        /// it.
                        /// </summary>
                        private bool _isOnlyLength;
                        public bool IsOnlyLength
                        {
                            get
                            {
                                return _isOnlyLength;
                            }
                            set
                            {
                                _isOnlyLength = value;
                            }
                        }

                        /// <summary>
                        /// int with default 0 and no range check; negative values are stored as
                        /// given.
                        /// </summary>
                        private int _limitLength;
                        public int LimitLength
                        {
                            get
                            {
                                return _limitLength;
                            }
                            set
                            {
                                _limitLength = value;
                            }
                        }

                        private bool _isOnlyStart;
                        public bool IsOnlyStart
                        {
                            get
                            {
                                return _isOnlyStart;
                            }
                            set
                            {
                                _isOnlyStart = value;
                            }
                        }

                        /// <summary>
                        /// Plain text, stored without trimming or checks.
                        /// </summary>
                        private string _limitStart = "";
                        public string LimitStart
                        {
                            get
                            {
                                return _limitStart;
                            }
                            set
                            {
                                _limitStart = value;
                            }
                        }

                        /// <summary>
                        /// IsRoleFilter, followed by four filters named after the display group
                        /// prefixes: anchor, manager, super, audi. All start false.
                        /// </summary>
                        private bool _isRoleFilter;
                        public bool IsRoleFilter
                        {
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        private bool _isAnchorFilter;
                        public bool IsAnchorFilter
                        {
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        private bool _isManagerFilter;
                        public bool IsManagerFilter
                        {
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        private bool _isSuperFilter;
                        public bool IsSuperFilter
                        {
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        private bool _isAudiFilter;
                        public bool IsAudiFilter
                        {
                            get
                            {
                                return _isAudiFilter;
                            }
                            set
                            {
                                _isAudiFilter = value;
                            }
                        }

                        /// <summary>
                        /// IsMinLevel sits next to MinLevelList; the switch starts off and the list
                        /// starts empty.
                        /// </summary>
                        private bool _isMinLevel;
                        public bool IsMinLevel
                        {
                            get
                            {
                                return _isMinLevel;
                            }
                            set
                            {
                                _isMinLevel = value;
                            }
                        }

                        /// <summary>
                        /// Each Danmu instance gets its own list, so two ShowItems never share
                        /// level entries. The setter accepts any value, including null, which then
                        /// replaces the list.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        public List<LevelModel> MinLevelList
                        {
                            get
                            {
                                return _minLevelList;
                            }
                            set
                            {
                                _minLevelList = value;
                            }
                        }


                        private bool _isWordFilter;
                        public bool IsWordFilter
                        {
                            get
                            {
                                return _isWordFilter;
                            }
                            set
                            {
                                _isWordFilter = value;
                            }
                        }

                        /// <summary>
                        /// Words is one string rather than a collection; this class does not split
                        /// or validate it.
                        /// </summary>
                        private string _words = "";
                        public string Words
                        {
                            get
                            {
                                return _words;
                            }
                            set
                            {
                                _words = value;
                            }
                        }

                        #endregion
                    }

                    /// <summary>
                    /// Settings for gift events, in a free group and a pay group with matching
                    /// members, followed by merge and filter switches. IsGiftMenu is off for the
                    /// first seeded list and on for the second.
                    /// </summary>
                    public class Gift
                    {
                        #region 【DANMU.SETTING】SETTING.GIFF
                        private bool _isGiftMenu = true;
                        public bool IsGiftMenu
                        {
                            get
                            {
                                return _isGiftMenu;
                            }
                            set
                            {
                                _isGiftMenu = value;
                            }
                        }

                        /// <summary>
                        /// Free group defaults: shown, with name, number, combo and user name on;
                        /// user level, user rank, room rank, rank lord, VIP and time off.
                        /// </summary>
                        private bool _isFreeGift = true;
                        public bool IsFreeGift
                        {
                            get
                            {
                                return _isFreeGift;
                            }
                            set
                            {
                                _isFreeGift = value;
                            }
                        }

                        private string _freeColor = "#FFD3B92E";
                        public string FreeColor
                        {
                            get
                            {
                                return _freeColor;
                            }
                            set
                            {
                                _freeColor = value;
                            }
                        }

                        private bool _isFreeName = true;
                        public bool IsFreeName
                        {
                            get
                            {
                                return _isFreeName;
                            }
                            set
                            {
                                _isFreeName = value;
                            }
                        }

                        private bool _isFreeNumber = true;
                        public bool IsFreeNumber
                        {
                            get
                            {
                                return _isFreeNumber;
                            }
                            set
                            {
                                _isFreeNumber = value;
                            }
                        }

                        private bool _isFreeCombo = true;
                        public bool IsFreeCombo
                        {
                            get
                            {
                                return _isFreeCombo;
                            }
                            set
                            {
                                _isFreeCombo = value;
                            }
                        }

                        private bool _isFreeUserName = true;
                        public bool IsFreeUserName
                        {
                            get
                            {
                                return _isFreeUserName;
                            }
                            set
                            {
                                _isFreeUserName = value;
                            }
                        }

                        private bool _isFreeUserLevel;
                        public bool IsFreeUserLevel
                        {
                            get
                            {
                                return _isFreeUserLevel;
                            }
                            set
                            {
                                _isFreeUserLevel = value;
                            }
                        }

                        private bool _isFreeUserRank;
                        public bool IsFreeUserRank
                        {
                            get
                            {
                                return _isFreeUserRank;
                            }
                            set
                            {
                                _isFreeUserRank = value;
                            }
                        }

                        private bool _isFreeRoomRank;
                        public bool IsFreeRoomRank
                        {
                            get
                            {
                                return _isFreeRoomRank;
                            }
                            set
                            {
                                _isFreeRoomRank = value;
                            }
                        }

                        private bool _isFreeRankLord;
                        public bool IsFreeRankLord
                        {
                            get
                            {
                                return _isFreeRankLord;
                            }
                            set
                            {
                                _isFreeRankLord = value;
                            }
                        }

                        private bool _isFreeVip;
                        public bool IsFreeVip
                        {
                            get
                            {
                                return _isFreeVip;
                            }
                            set
                            {
                                _isFreeVip = value;
                            }
                        }

                        private bool _isFreeTime;
                        public bool IsFreeTime
                        {
                            get
                            {
                                return _isFreeTime;
                            }
                            set
                            {
                                _isFreeTime = value;
                            }
                        }

                        private string _FreeFormat = "";
                        public string FreeFormat
                        {
                            get
                            {
                                return _FreeFormat;
                            }
                            set
                            {
                                _FreeFormat = value;
                            }
                        }

                        /// <summary>
                        /// Pay group repeats the free group's members and defaults one for one,
                        /// with its own colour.
                        /// </summary>
                        private bool _isPayGift = true;
                        public bool IsPayGift
                        {
                            get
                            {
                                return _isPayGift;
                            }
                            set
                            {
                                _isPayGift = value;
                            }
                        }

                        private string _payColor = "#FFEEC619";
                        public string PayColor
                        {
                            get
                            {
                                return _payColor;
                            }
                            set
                            {
                                _payColor = value;
                            }
                        }

                        private bool _isPayName = true;
                        public bool IsPayName
                        {
                            get
                            {
                                return _isPayName;
                            }
                            set
                            {
                                _isPayName = value;
                            }
                        }

                        private bool _isPayNumber = true;
                        public bool IsPayNumber
                        {
                            get
                            {
                                return _isPayNumber;
                            }
                            set
                            {
                                _isPayNumber = value;
                            }
                        }

                        private bool _isPayCombo = true;
                        public bool IsPayCombo
                        {
                            get
                            {
                                return _isPayCombo;
                            }
                            set
                            {
                                _isPayCombo = value;
                            }
                        }

                        private bool _isPayUserName = true;
                        public bool IsPayUserName
                        {
                            get
                            {
                                return _isPayUserName;
                            }
                            set
                            {
                                _isPayUserName = value;
                            }
                        }

                        private bool _isPayUserLevel;
                        public bool IsPayUserLevel
                        {
                            get
                            {
                                return _isPayUserLevel;
                            }
                            set
                            {
                                _isPayUserLevel = value;
                            }
                        }

                        private bool _isPayUserRank;
                        public bool IsPayUserRank
                        {
                            get
                            {
                                return _isPayUserRank;
                            }
                            set
                            {
                                _isPayUserRank = value;
                            }
                        }

                        private bool _isPayRoomRank;
                        public bool IsPayRoomRank
                        {
                            get
                            {
                                return _isPayRoomRank;
                            }
                            set
                            {
                                _isPayRoomRank = value;
                            }
                        }

                        private bool _isPayRankLord;
                        public bool IsPayRankLord
                        {
                            get
                            {
                                return _isPayRankLord;
                            }
                            set
                            {
                                _isPayRankLord = value;
                            }
                        }

                        private bool _isPayVip;
                        public bool IsPayVip
                        {
                            get
                            {
                                return _isPayVip;
                            }
                            set
                            {
                                _isPayVip = value;
                            }
                        }

                        private bool _isPayTime;
                        public bool IsPayTime
                        {
                            get
                            {
                                return _isPayTime;
                            }
                            set
                            {
                                _isPayTime = value;
                            }
                        }

                        private string _PayFormat = "";
                        public string PayFormat
                        {
                            get
                            {
                                return _PayFormat;
                            }
                            set
                            {
                                _PayFormat = value;
                            }
                        }

                        /// <summary>
                        /// IsGiftMerge starts on and is independent of both groups.
                        /// </summary>
                        private bool _isGiftMerge = true;
                        public bool IsGiftMerge
                        {
                            get
                            {
                                return _isGiftMerge;
                            }
                            set
                            {
                                _isGiftMerge = value;
                            }
                        }



                        /// <summary>
                        /// Filter part: IsOnlyVip off, IsShowFree on, IsShowPay off, Cost 1, and
                        /// the role, group and level filters off.
                        /// </summary>
                        private bool _isOnlyVip;
                        public bool IsOnlyVip
                        {
                            get
                            {
                                return _isOnlyVip;
                            }
                            set
                            {
                                _isOnlyVip = value;
                            }
                        }

                        private bool _isShowFree = true;
                        public bool IsShowFree
                        {
                            get
                            {
                                return _isShowFree;
                            }
                            set
                            {
                                _isShowFree = value;
                            }
                        }

                        private bool _isShowPay;
                        public bool IsShowPay
                        {
                            get
                            {
                                return _isShowPay;
                            }
                            set
                            {
                                _isShowPay = value;
                            }
                        }

                        /// <summary>
                        /// Cost is the only floating-point member in the model. It defaults to 1
                        /// and is unchecked, so 0 or negative values are stored as given.
                        /// </summary>
                        private double _cost = 1;
                        public double Cost
                        {
                            get
                            {
                                return _cost;
                            }
                            set
                            {
                                _cost = value;
                            }
                        }

                        /// <summary>
                        /// Same five filter switches as in Danmu, but separate members belonging to
                        /// this block, all starting false.
                        /// </summary>
                        private bool _isRoleFilter;
                        public bool IsRoleFilter
                        {
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        private bool _isAnchorFilter;
                        public bool IsAnchorFilter
                        {
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        private bool _isManagerFilter;
                        public bool IsManagerFilter
                        {
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        private bool _isSuperFilter;
                        public bool IsSuperFilter
                        {
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        private bool _isAudiFilter;
                        public bool IsAudiFilter
                        {
                            get
                            {
                                return _isAudiFilter;
                            }
                            set
                            {
                                _isAudiFilter = value;
                            }
                        }
                        private bool _isMinLevel;
                        public bool IsMinLevel
                        {
                            get
                            {
                                return _isMinLevel;
                            }
                            set
                            {
                                _isMinLevel = value;
                            }
                        }

                        /// <summary>
                        /// Each Gift instance has its own list, under the same rules as the Danmu
                        /// list.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        public List<LevelModel> MinLevelList
                        {
                            get
                            {
                                return _minLevelList;
                            }
                            set
                            {
                                _minLevelList = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// Settings for join events: a normal group (IsJoin, JoinColor, part switches,
                    /// JoinFormat) and a super group (IsSuper, SuperColor, role, user, time,
                    /// SuperFormat), followed by filters. IsJoinMenu is on for the first seeded
                    /// list and off for the second.
                    /// </summary>
                    public class Join
                    {
                        #region 【DANMU.SETTING】SETTING.JOIN,ENTRY ACTION
                        private bool _isJoinMenu = true;
                        public bool IsJoinMenu
                        {
                            get
                            {
                                return _isJoinMenu;
                            }
                            set
                            {
                                _isJoinMenu = value;
                            }
                        }

                        /// <summary>
                        /// Normal group defaults: shown, with user on; role, vehicle, IsJoinAct,
                        /// level, rank, room rank, rank lord, VIP and time off.
                        /// </summary>
                        private bool _isJoin = true;
                        public bool IsJoin
                        {
                            get
                            {
                                return _isJoin;
                            }
                            set
                            {
                                _isJoin = value;
                            }
                        }

                        private string _joinColor = "#FFE9DA90";
                        public string JoinColor
                        {
                            get
                            {
                                return _joinColor;
                            }
                            set
                            {
                                _joinColor = value;
                            }
                        }

                        private bool _isRole;
                        public bool IsRole
                        {
                            get
                            {
                                return _isRole;
                            }
                            set
                            {
                                _isRole = value;
                            }
                        }

                        private bool _isUser = true;
                        public bool IsUser
                        {
                            get
                            {
                                return _isUser;
                            }
                            set
                            {
                                _isUser = value;
                            }
                        }

                        private bool _isVehicle;
                        public bool IsVehicle
                        {
                            get
                            {
                                return _isVehicle;
                            }
                            set
                            {
                                _isVehicle = value;
                            }
                        }

                        private bool _isJoinAct;
                        public bool IsJoinAct
                        {
                            get
                            {
                                return _isJoinAct;
                            }
                            set
                            {
                                _isJoinAct = value;
                            }
                        }

                        private bool _isLevel;
                        public bool IsLevel
                        {
                            get
                            {
                                return _isLevel;
                            }
                            set
                            {
                                _isLevel = value;
                            }
                        }

                        private bool _isRank;
                        public bool IsRank
                        {
                            get
                            {
                                return _isRank;
                            }
                            set
                            {
                                _isRank = value;
                            }
                        }

                        private bool _isRoomRank;
                        public bool IsRoomRank
                        {
                            get
                            {
                                return _isRoomRank;
                            }
                            set
                            {
                                _isRoomRank = value;
                            }
                        }

                        private bool _isRankLord;
                        public bool IsRankLord
                        {
                            get
                            {
                                return _isRankLord;
                            }
                            set
                            {
                                _isRankLord = value;
                            }
                        }

                        private bool _isVip;
                        public bool IsVip
                        {
                            get
                            {
                                return _isVip;
                            }
                            set
                            {
                                _isVip = value;
                            }
                        }

                        private bool _isJoinTime;
                        public bool IsJoinTime
                        {
                            get
                            {
                                return _isJoinTime;
                            }
                            set
                            {
                                _isJoinTime = value;
                            }
                        }

                        private string _joinFormat = "";
                        public string JoinFormat
                        {
                            get
                            {
                                return _joinFormat;
                            }
                            set
                            {
                                _joinFormat = value;
                            }
                        }

                        /// <summary>
                        /// Super group defaults: shown, with role and user on and time off.
                        /// </summary>
                        private bool _isSuper = true;
                        public bool IsSuper
                        {
                            get
                            {
                                return _isSuper;
                            }
                            set
                            {
                                _isSuper = value;
                            }
                        }

                        private string _superColor = "#FFF37242";
                        public string SuperColor
                        {
                            get
                            {
                                return _superColor;
                            }
                            set
                            {
                                _superColor = value;
                            }
                        }

                        private bool _isSuperRole = true;
                        public bool IsSuperRole
                        {
                            get
                            {
                                return _isSuperRole;
                            }
                            set
                            {
                                _isSuperRole = value;
                            }
                        }

                        private bool _isSuperUser = true;
                        public bool IsSuperUser
                        {
                            get
                            {
                                return _isSuperUser;
                            }
                            set
                            {
                                _isSuperUser = value;
                            }
                        }

                        private bool _isSuperJoinTime;
                        public bool IsSuperJoinTime
                        {
                            get
                            {
                                return _isSuperJoinTime;
                            }
                            set
                            {
                                _isSuperJoinTime = value;
                            }
                        }

                        private string _superFormat = "";
                        public string SuperFormat
                        {
                            get
                            {
                                return _superFormat;
                            }
                            set
                            {
                                _superFormat = value;
                            }
                        }

                        /// <summary>
                        /// Filter part: IsFilter plus the same kind of switches as the other
                        /// blocks, all false, and a level list. Here the level switch is named
                        /// IsLevelLimit, where Danmu and Gift use IsMinLevel.
                        /// </summary>
                        private bool _isFilter;
                        public bool IsFilter
                        {
                            get
                            {
                                return _isFilter;
                            }
                            set
                            {
                                _isFilter = value;
                            }
                        }

                        private bool _isOnlyVip;
                        public bool IsOnlyVip
                        {
                            get
                            {
                                return _isOnlyVip;
                            }
                            set
                            {
                                _isOnlyVip = value;
                            }
                        }

                        private bool _isRoleFilter;
                        public bool IsRoleFilter
                        {
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        private bool _isAnchorFilter;
                        public bool IsAnchorFilter
                        {
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        private bool _isManagerFilter;
                        public bool IsManagerFilter
                        {
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        private bool _isSuperFilter;
                        public bool IsSuperFilter
                        {
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        private bool _isAudiFilter;
                        public bool IsAudiFilter
                        {
                            get
                            {
                                return _isAudiFilter;
                            }
                            set
                            {
                                _isAudiFilter = value;
                            }
                        }

                        private bool _isLevelLimit;
                        public bool IsLevelLimit
                        {
                            get
                            {
                                return _isLevelLimit;
                            }
                            set
                            {
                                _isLevelLimit = value;
                            }
                        }

                        /// <summary>
                        /// Each Join instance has its own list; the setter stores whatever it is
                        /// given.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        public List<LevelModel> MinLevelList
                        {
                            get
                            {
                                return _minLevelList;
                            }
                            set
                            {
                                _minLevelList = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// Settings for follow events: one group with content, colour and part
                    /// switches, then filters shaped like those in Join. IsFollowMenu has no
                    /// initialiser and starts false, and LoadObsList also sets it false on both
                    /// seeded lists.
                    /// </summary>
                    public class Follow
                    {
                        #region 【DANMU.SETTING】SETTING.FOLLOW


                        private bool _isFollowMenu;
                        public bool IsFollowMenu
                        {
                            get
                            {
                                return _isFollowMenu;
                            }
                            set
                            {
                                _isFollowMenu = value;
                            }
                        }

                        /// <summary>
                        /// Defaults: content and user on; role, level, rank, room rank, rank lord,
                        /// VIP and time off.
                        /// </summary>
                        private bool _isContent = true;
                        public bool IsContent
                        {
                            get
                            {
                                return _isContent;
                            }
                            set
                            {
                                _isContent = value;
                            }
                        }

                        private string _contentColor = "#FFE1D745";
                        public string ContentColor
                        {
                            get
                            {
                                return _contentColor;
                            }
                            set
                            {
                                _contentColor = value;
                            }
                        }

                        private bool _isRole;
                        public bool IsRole
                        {
                            get
                            {
                                return _isRole;
                            }
                            set
                            {
                                _isRole = value;
                            }
                        }

                        private bool _isUser = true;
                        public bool IsUser
                        {
                            get
                            {
                                return _isUser;
                            }
                            set
                            {
                                _isUser = value;
                            }
                        }

                        private bool _isLevel;
                        public bool IsLevel
                        {
                            get
                            {
                                return _isLevel;
                            }
                            set
                            {
                                _isLevel = value;
                            }
                        }

                        private bool _isRank;
                        public bool IsRank
                        {
                            get
                            {
                                return _isRank;
                            }
                            set
                            {
                                _isRank = value;
                            }
                        }

                        private bool _isRoomRank;
                        public bool IsRoomRank
                        {
                            get
                            {
                                return _isRoomRank;
                            }
                            set
                            {
                                _isRoomRank = value;
                            }
                        }

                        private bool _isRankLord;
                        public bool IsRankLord
                        {
                            get
                            {
                                return _isRankLord;
                            }
                            set
                            {
                                _isRankLord = value;
                            }
                        }

                        private bool _isVip;
                        public bool IsVip
                        {
                            get
                            {
                                return _isVip;
                            }
                            set
                            {
                                _isVip = value;
                            }
                        }

                        private bool _isFollowTime;
                        public bool IsFollowTime
                        {
                            get
                            {
                                return _isFollowTime;
                            }
                            set
                            {
                                _isFollowTime = value;
                            }
                        }

                        private string _followFormat = "";
                        public string FollowFormat
                        {
                            get
                            {
                                return _followFormat;
                            }
                            set
                            {
                                _followFormat = value;
                            }
                        }

                        /// <summary>
                        /// Same filter switches as Join (IsFilter, IsOnlyVip, role and group
                        /// filters, IsLevelLimit), all false, with its own level list.
                        /// </summary>
                        private bool _isFilter;
                        public bool IsFilter
                        {
                            get
                            {
                                return _isFilter;
                            }
                            set
                            {
                                _isFilter = value;
                            }
                        }

                        private bool _isOnlyVip;
                        public bool IsOnlyVip
                        {
                            get
                            {
                                return _isOnlyVip;
                            }
                            set
                            {
                                _isOnlyVip = value;
                            }
                        }

                        private bool _isRoleFilter;
                        public bool IsRoleFilter
                        {
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        private bool _isAnchorFilter;
                        public bool IsAnchorFilter
                        {
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        private bool _isManagerFilter;
                        public bool IsManagerFilter
                        {
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        private bool _isSuperFilter;
                        public bool IsSuperFilter
                        {
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        private bool _isAudiFilter;
                        public bool IsAudiFilter
                        {
                            get
                            {
                                return _isAudiFilter;
                            }
                            set
                            {
                                _isAudiFilter = value;
                            }
                        }

                        private bool _isLevelLimit;
                        public bool IsLevelLimit
                        {
                            get
                            {
                                return _isLevelLimit;
                            }
                            set
                            {
                                _isLevelLimit = value;
                            }
                        }

                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        public List<LevelModel> MinLevelList
                        {
                            get
                            {
                                return _minLevelList;
                            }
                            set
                            {
                                _minLevelList = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// Smallest block: a menu flag, a content switch and colour, and three switches
                    /// for info, error and warning, all starting on. Both seeded lists keep
                    /// IsNoticeMenu on.
                    /// </summary>
                    public class Notice
                    {
                        #region 【DANMU.SETTING】SETTING.NOTICE
                        private bool _isNoticeMenu = true;
                        public bool IsNoticeMenu
                        {
                            get
                            {
                                return _isNoticeMenu;
                            }
                            set
                            {
                                _isNoticeMenu = value;
                            }
                        }

                        private bool _isContent = true;
                        public bool IsContent
                        {
                            get
                            {
                                return _isContent;
                            }
                            set
                            {
                                _isContent = value;
                            }
                        }

                        /// <summary>
                        /// Colour text; SignIn.ContentColor starts with the same value but is a
                        /// separate member, so changing one leaves the other as it is.
                        /// </summary>
                        private string _contentColor = "#FFEEAC34";
                        public string ContentColor
                        {
                            get
                            {
                                return _contentColor;
                            }
                            set
                            {
                                _contentColor = value;
                            }
                        }

                        private bool _isInfo = true;
                        public bool IsInfo
                        {
                            get
                            {
                                return _isInfo;
                            }
                            set
                            {
                                _isInfo = value;
                            }
                        }


                        private bool _isErr = true;
                        public bool IsErr
                        {
                            get
                            {
                                return _isErr;
                            }
                            set
                            {
                                _isErr = value;
                            }
                        }

                        private bool _isWarning = true;
                        public bool IsWarning
                        {
                            get
                            {
                                return _isWarning;
                            }
                            set
                            {
                                _isWarning = value;
                            }
                        }

                        #endregion
                    }

                    /// <summary>
                    /// Settings for sign-in events. Display switches start with user and content on
                    /// and icon, role, level, room rank, rank lord, VIP and time off; filters
                    /// follow. Seeding leaves IsSignInMenu at its default of true for both lists.
                    /// </summary>
                    public class SignIn
                    {
                        #region 【DANMU.SETTING】SETTING.SIGN IN


                        private bool _isSignInMenu = true;
                        public bool IsSignInMenu
                        {
                            get
                            {
                                return _isSignInMenu;
                            }
                            set
                            {
                                _isSignInMenu = value;
                            }
                        }


                        private string _contentColor = "#FFEEAC34";
                        public string ContentColor
                        {
                            get
                            {
                                return _contentColor;
                            }
                            set
                            {
                                _contentColor = value;
                            }
                        }

                        private bool _isUser = true;
                        public bool IsUser
                        {
                            get
                            {
                                return _isUser;
                            }
                            set
                            {
                                _isUser = value;
                            }
                        }

                        private bool _isContent = true;
                        public bool IsContent
                        {
                            get
                            {
                                return _isContent;
                            }
                            set
                            {
                                _isContent = value;
                            }
                        }

                        private bool _isUserIcon;
                        public bool IsUserIcon
                        {
                            get
                            {
                                return _isUserIcon;
                            }
                            set
                            {
                                _isUserIcon = value;
                            }
                        }

                        private bool _isRole;
                        public bool IsRole
                        {
                            get
                            {
                                return _isRole;
                            }
                            set
                            {
                                _isRole = value;
                            }
                        }

                        private bool _isLevel;
                        public bool IsLevel
                        {
                            get
                            {
                                return _isLevel;
                            }
                            set
                            {
                                _isLevel = value;
                            }
                        }

                        private bool _isRoomRank;
                        public bool IsRoomRank
                        {
                            get
                            {
                                return _isRoomRank;
                            }
                            set
                            {
                                _isRoomRank = value;
                            }
                        }

                        private bool _isRankLord;
                        public bool IsRankLord
                        {
                            get
                            {
                                return _isRankLord;
                            }
                            set
                            {
                                _isRankLord = value;
                            }
                        }

                        private bool _isVip;
                        public bool IsVip
                        {
                            get
                            {
                                return _isVip;
                            }
                            set
                            {
                                _isVip = value;
                            }
                        }

                        private bool _isSignInTime;
                        public bool IsSignInTime
                        {
                            get
                            {
                                return _isSignInTime;
                            }
                            set
                            {
                                _isSignInTime = value;
                            }
                        }

                        private string _signInFormat = "";
                        public string SignInFormat
                        {
                            get
                            {
                                return _signInFormat;
                            }
                            set
                            {
                                _signInFormat = value;
                            }
                        }

                        /// <summary>
                        /// Filter part: IsOnlyVip, the role and group filters and IsLevelLimit, all
                        /// starting false.
                        /// </summary>
                        private bool _isOnlyVip;
                        public bool IsOnlyVip
                        {
                            get
                            {
                                return _isOnlyVip;
                            }
                            set
                            {
                                _isOnlyVip = value;
                            }
                        }

                        private bool _isRoleFilter;
                        public bool IsRoleFilter
                        {
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        private bool _isAnchorFilter;
                        public bool IsAnchorFilter
                        {
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        private bool _isManagerFilter;
                        public bool IsManagerFilter
                        {
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        private bool _isSuperFilter;
                        public bool IsSuperFilter
                        {
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        private bool _isAudiFilter;
                        public bool IsAudiFilter
                        {
                            get
                            {
                                return _isAudiFilter;
                            }
                            set
                            {
                                _isAudiFilter = value;
                            }
                        }

                        private bool _isLevelLimit;
                        public bool IsLevelLimit
                        {
                            get
                            {
                                return _isLevelLimit;
                            }
                            set
                            {
                                _isLevelLimit = value;
                            }
                        }
                        /// <summary>
                        /// Unlike the other blocks, SignIn has both a text LevelLimit and
                        /// MinLevelList. Nothing here keeps the two in agreement.
                        /// </summary>
                        private string _levelLimit = "";
                        public string LevelLimit
                        {
                            get
                            {
                                return _levelLimit;
                            }
                            set
                            {
                                _levelLimit = value;
                            }
                        }
                        /// <summary>
                        /// Each SignIn instance has its own list; the setter stores whatever it is
                        /// given.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        public List<LevelModel> MinLevelList
                        {
                            get
                            {
                                return _minLevelList;
                            }
                            set
                            {
                                _minLevelList = value;
                            }
                        }

                        #endregion
                    }
                }

                /// <summary>
                /// Layout and appearance of one list. Integers are stored as given, with no range
                /// checks. LoadObsList changes only Left, and only on the second seeded list.
                /// </summary>
                public class Style
                {
                    private int _lines = 20;
                    public int Lines
                    {
                        get
                        {
                            return _lines;
                        }
                        set
                        {
                            _lines = value;
                        }
                    }

                    private int _width = 330;
                    public int Width
                    {
                        get
                        {
                            return _width;
                        }
                        set
                        {
                            _width = value;
                        }
                    }

                    private int _left = 10;
                    public int Left
                    {
                        get
                        {
                            return _left;
                        }
                        set
                        {
                            _left = value;
                        }
                    }

                    private int _top = 100;
                    public int Top
                    {
                        get
                        {
                            return _top;
                        }
                        set
                        {
                            _top = value;
                        }
                    }

                    /// <summary>
                    /// IsLingering starts on and IsDisapplear off. DisappearSeconds defaults to 20
                    /// whatever the flags are, and nothing here stops both flags from being on at
                    /// once.
                    /// </summary>
                    private bool _isLingering = true;
                    public bool IsLingering
                    {
                        get
                        {
                            return _isLingering;
                        }
                        set
                        {
                            _isLingering = value;
                        }
                    }

                    private bool _isDisapplear;
                    public bool IsDisapplear
                    {
                        get
                        {
                            return _isDisapplear;
                        }
                        set
                        {
                            _isDisapplear = value;
                        }
                    }

                    private int _disappearSeconds = 20;
                    public int DisappearSeconds
                    {
                        get
                        {
                            return _disappearSeconds;
                        }
                        set
                        {
                            _disappearSeconds = value;
                        }
                    }

                    /// <summary>
                    /// The font is held as embedded JSON text, not as an object, so it is saved as
                    /// one string value inside the list JSON. The default gives a family, fontSize
                    /// 8.0, a FontColor, Style and Weight Normal, TDC null, and Underline and
                    /// Strikethrough false. This class never parses it.
                    /// </summary>
                    private string _listFont = "{\"Family\":\"黑体\",\"fontSize\":8.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                    public string ListFont
                    {
                        get
                        {
                            return _listFont;
                        }
                        set
                        {
                            _listFont = value;
                        }
                    }

                    /// <summary>
                    /// Background switch starts on, with its colour text stored beside it.
                    /// </summary>
                    private bool _isListBg = true;
                    public bool IsListBg
                    {
                        get
                        {
                            return _isListBg;
                        }
                        set
                        {
                            _isListBg = value;
                        }
                    }

                    private string _listBgColor = "#FF223560";
                    public string ListBgColor
                    {
                        get
                        {
                            return _listBgColor;
                        }
                        set
                        {
                            _listBgColor = value;
                        }
                    }



                    /// <summary>
                    /// No initialiser, so it starts at 0. It is an int, and no range is enforced
                    /// here.
                    /// </summary>
                    private int _listBgOpacity;
                    public int ListBgOpacity
                    {
                        get
                        {
                            return _listBgOpacity;
                        }
                        set
                        {
                            _listBgOpacity = value;
                        }
                    }

                    /// <summary>
                    /// IsShowInGame, IsShowInOBS, IsCheckFull and IsShowCutoffRule all start on;
                    /// seeding leaves them unchanged on both lists.
                    /// </summary>
                    private bool _isShowInGame = true;
                    public bool IsShowInGame
                    {
                        get
                        {
                            return _isShowInGame;
                        }
                        set
                        {
                            _isShowInGame = value;
                        }
                    }

                    private bool _isShowInOBS = true;
                    public bool IsShowInOBS
                    {
                        get
                        {
                            return _isShowInOBS;
                        }
                        set
                        {
                            _isShowInOBS = value;
                        }
                    }

                    private bool _isCheckFull = true;
                    public bool IsCheckFull
                    {
                        get
                        {
                            return _isCheckFull;
                        }
                        set
                        {
                            _isCheckFull = value;
                        }
                    }

                    private bool _isShowCutoffRule = true;
                    public bool IsShowCutoffRule
                    {
                        get
                        {
                            return _isShowCutoffRule;
                        }
                        set
                        {
                            _isShowCutoffRule = value;
                        }
                    }



                }
            }
        }

    }
}
