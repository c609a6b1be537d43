/*
 * Keeps the list of display items for one settings file. Each item carries a name, an
 * eight-character id, two on/off switches, a Function group of filter and formatting options for
 * each message type, and a Style group of layout options. The whole list lives in one JSON string
 * under a single section and key of the IniFile. LoadObsList reads that string and turns it into
 * obsListSetting, building a one-item list when deserialization yields null. AddObsListItem and
 * RemoveObsListItem edit the in-memory list, then re-serialize it and assign the text to
 * obsListContent, whose setter is the only place that writes the file; edits made directly to
 * nested settings stay in memory until some later assignment to obsListContent saves the whole
 * list again.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using System;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Model that pairs the loaded display-item list with the IniFile it came from. Its only
    /// constructor is internal, so code outside this assembly cannot create one. The class keeps
    /// two views of the same data: the JSON text in _obsListContent and the object graph in
    /// obsListSetting. Only LoadObsList, AddObsListItem and RemoveObsListItem bring those two views
    /// back into line with each other.
    /// </summary>
    public class ObsSettingModel
    {
        /// <summary>
        /// Section name used both when the list is read in LoadObsList and when it is written by
        /// the obsListContent setter. The text comes from Encrypt.TEXT once, when the type is first
        /// initialized, so it stays fixed for the life of the process. If the read side and the
        /// write side ever used different values, a saved list would not be found on the next load.
        /// </summary>
        internal static readonly string NODE_READ = Encrypt.TEXT("obs");
        /// <summary>
        /// Key inside that section holding the entire list as one JSON string. Every display item,
        /// with all of its nested filter and style groups, is packed into this single value. A
        /// write therefore replaces the whole list at once rather than updating one item.
        /// </summary>
        internal static readonly string KEY_OBS_LIST = Encrypt.TEXT("obs_list_content");
        /// <summary>
        /// Starting text for _obsListContent. LoadObsList hands the cached text to
        /// SettingsBLL.ReadStringSettings as its last argument, so this empty string is what goes
        /// in on the first read of a new model.
        /// </summary>
        internal static readonly string DEFAULT_OBS_LIST_CONTENT = "";


        /// <summary>
        /// Settings file handle given to the constructor, and it may be null. In that case
        /// LoadObsList returns at once, obsListSetting stays null, and the obsListContent setter
        /// skips its write. The model then holds only cached text, and both AddObsListItem and
        /// RemoveObsListItem return false.
        /// </summary>
        internal IniFile _ini;
        /// <summary>
        /// Cached JSON text of the list, matching what was last read from or written to the file.
        /// It is plain text; the live objects that callers edit are in obsListSetting. The two
        /// agree right after LoadObsList and right after AddObsListItem or RemoveObsListItem
        /// re-serialize, and may drift apart in between.
        /// </summary>
        private string _obsListContent = DEFAULT_OBS_LIST_CONTENT;
        /// <summary>
        /// Deserialized list that callers read and edit. It is null until LoadObsList runs with a
        /// non-null _ini. After a load this class never sets it back to null; a later reload only
        /// replaces it with a new object.
        /// </summary>
        internal ItemObsListSetting obsListSetting;


        /** 构造函数 */
        internal ObsSettingModel(IniFile ini)
        {
            // The handle must be stored before loading. LoadObsList checks _ini first, and its
            // fallback path writes back through the obsListContent setter, which also needs _ini.
            this._ini = ini;
            // Loading runs inside the constructor. When the handle is non-null, a new model
            // therefore already has obsListSetting filled, and it may already have written a
            // default list to the file.
            this.InitObsListSettings();
        }


        /** 初始化OBS展示项配置配列 */
        internal void InitObsListSettings()
        {
            // Only delegates to LoadObsList. Calling it again on a live model re-reads the file
            // and replaces obsListSetting with a new object graph. Nested edits that were never
            // written through obsListContent are lost, and item references that callers still hold
            // no longer belong to the model.
            this.LoadObsList();
        }

        /// <summary>
        /// Internal property over the cached JSON text. Reading it is a plain field read. Writing
        /// it is the one step in this class that touches the settings file.
        /// </summary>
        internal string obsListContent
        {
            get
            {
                return this._obsListContent;
            }
            set
            {
                // The cache is updated first and without condition, so even with no file handle
                // the next read of the getter returns the new text.
                this._obsListContent = value;

                //存储设置
                if (null != _ini)
                {
                    // Writes the complete text under the shared section and key, passing the
                    // encoding name "UTF-8" to WriteString. There is no comparison with the old
                    // value, so assigning identical text still causes a write. Every assignment
                    // from AddObsListItem or RemoveObsListItem therefore reaches the file whenever
                    // a handle exists.
                    this._ini.WriteString(NODE_READ, KEY_OBS_LIST, this._obsListContent, "UTF-8");
                }
            }
        }

        /// <summary>
        /// 从配置文件中加载OBS展示配置
        /// </summary>
        internal void LoadObsList()
        {
            // Without a file handle there is nothing to read. The early return also skips the
            // fallback below, so obsListSetting keeps whatever it held before, which is null on
            // first construction.
            if (this._ini == null)
            {
                return;
            }

            // Reads the stored text through SettingsBLL.ReadStringSettings. The call receives the
            // section, the key and the current cached text as its last argument, and its result
            // becomes the new cached text that is deserialized next.
            _obsListContent = SettingsBLL.ReadStringSettings(_ini, NODE_READ, KEY_OBS_LIST, _obsListContent);

            // Turns the whole JSON text into one ItemObsListSetting in a single call. The nested
            // ShowItem, Function and Style objects are all built from the same text.
            obsListSetting = SerializeJson<ItemObsListSetting>.Instance(_obsListContent);
            // A null result is the only case treated as unusable here. Any non-null result is
            // accepted as it stands, so no default item is added to a list that was loaded this
            // way.
            if (obsListSetting == null)
            {
                // Starts a fresh container. Its constructor gives it an empty list, so
                // AddObsListItem can append to it at once.
                obsListSetting = new ItemObsListSetting();
                // Adds one default item whose name comes from Encrypt.TEXT. AddObsListItem
                // re-serializes the list and assigns obsListContent, so this fallback list is
                // written to the file immediately, and the next load follows the normal path. For
                // example, an empty stored key that deserializes to null ends here with a one-item
                // list and one file write.
                this.AddObsListItem(Encrypt.TEXT("列表1"));
            }
        }



        /// <summary>
        /// 添加展示项
        /// </summary>
        internal bool AddObsListItem(string tabItemName)
        {
            // obsListSetting is null only when no file handle was available at load time. In that
            // case nothing is added, and false tells the caller that no item was created.
            if (obsListSetting == null)
                return false;

            // The try block covers id generation, the list append and the serialize-and-write
            // step. Any exception from these steps is logged by its message only and turned into a
            // false result instead of being passed to the caller.
            try
            {
                #region guid
                // Guid.NewGuid().ToString() gives the default hyphenated form of 32 lowercase hex
                // digits grouped 8-4-4-4-12, and Substring(0, 8) keeps only the first group. For
                // example, "1b4e28ba-2fa1-11d2-883f-0016d3cca427" becomes "1b4e28ba". Eight hex
                // digits allow 16^8, about 4.29 billion, values, so a clash with an existing item
                // is unlikely but possible; the loop below handles that case.
                string guid = Guid.NewGuid().ToString().Substring(0, 8);
                // Draws again while IsExistGuid finds the candidate among the current items. Each
                // check is a linear scan of the whole list, so every attempt costs time in
                // proportion to the item count. The loop ends as soon as an unused id is drawn.
                while (IsExistGuid(guid))
                {
                    // Uses the same eight-character rule as the first draw, so every id this
                    // method stores has the same length and the same lowercase hex character set.
                    guid = Guid.NewGuid().ToString().Substring(0, 8);
                }
                #endregion 

                // The ShowItem constructor supplies the name, the id, and fresh Function and Style
                // groups holding all their defaults. The name is not checked against existing
                // items, so two items may share a name; RemoveObsListItem would then remove only
                // the earlier one.
                ItemObsListSetting.ShowItem item = new ItemObsListSetting.ShowItem(tabItemName,guid);
                // Appended at the end, so the list keeps insertion order, and the fallback item
                // from LoadObsList stays first until it is removed.
                obsListSetting.list.Add(item);

                // Re-serializes the whole list and assigns the text to obsListContent, whose
                // setter writes it to the file. The text includes edits made earlier to any item's
                // nested settings, so this call also saves pending changes to other items.
                obsListContent = obsListSetting.ToJson();
                // true is returned only after both the append and the obsListContent assignment
                // have finished without an exception.
                return true;
            }
            catch (Exception ex)
            {
                // Log here is CalabashTools.Log, through the alias at the top of the namespace.
                // Only the exception message is written, at error level; the stack trace is not
                // passed along.
                Log.Write(ex.Message, Log.LogType.Error);
                return false;
            }
        }

        /// <summary>
        /// 删除展示项
        /// </summary>
        internal bool RemoveObsListItem(string tabItemName)
        {
            // Starts false, so a null list, a name that matches nothing, or a caught exception all
            // report that nothing was removed.
            bool isRemoved = false;
            // Null only when loading was skipped because there was no file handle.
            if (obsListSetting == null)
                return isRemoved;
            

            try
            {
                // Scans from the front and stops at the first match. With duplicate names only the
                // earliest item is removed, and calling again removes the next one.
                for (int i = 0; i < obsListSetting.list.Count; i++)
                {
                    // string.Equals(string) compares ordinally and is case-sensitive: "List1" does
                    // not match "list1", and trailing spaces count. A null tabItemName matches no
                    // item, so the method returns false. An item whose Name is null makes this
                    // call throw; the catch below logs that and reports false.
                    if (obsListSetting.list[i].Name.Equals(tabItemName))
                    {
                        // RemoveAt shifts every later item down by one. That shift does not matter
                        // here, because the loop breaks right after instead of going on with the
                        // same index.
                        obsListSetting.list.RemoveAt(i);
                        // Saves the shortened list at once. When nothing matched, no serialization
                        // and no file write happen.
                        obsListContent = obsListSetting.ToJson();
                        isRemoved = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the same way as AddObsListItem, by message only and at error level.
                Log.Write(ex.Message, Log.LogType.Error);
                // false is returned for any caught exception, whichever step raised it.
                isRemoved = false;
            }
            // true only when a matching item was found, removed, and the new text was assigned to
            // obsListContent without an exception.
            return isRemoved;
        }


        /// <summary>
        /// Linear search that AddObsListItem uses to keep ids unique. It returns true only when
        /// some item has a non-empty Guid equal to the argument by ordinal, case-sensitive
        /// comparison. A null list gives false, and items with a null or empty Guid never match, so
        /// asking for "" or null always returns false.
        /// </summary>
        internal bool IsExistGuid(string guid)
        {
            bool exists = false;

            // Without a loaded list there is nothing to compare, and exists stays false.
            if (obsListSetting != null)
            {
                // Goes through every item by index; its cost grows with the number of display
                // items.
                for (int i = 0; i < obsListSetting.list.Count; i++)
                {
                    string curGuid = obsListSetting.list[i].Guid;
                    // IsNullOrEmpty is checked first, so an item with a null Guid is skipped
                    // instead of throwing on Equals.
                    if (!string.IsNullOrEmpty(curGuid) && curGuid.Equals(guid))
                    {
                        // The first match settles the answer, so break ends the scan early.
                        exists = true;
                        break;
                    }
                }
            }

            return exists;
        }
   


        /// <summary>
        /// 展示项列表配置
        /// </summary>
        public class ItemObsListSetting 
        {
           
            /// <summary>
            /// 展示项配置列表
            /// </summary>
            public List<ShowItem> list;

            /// <summary>
            /// Gives every instance built through this constructor a non-null list. LoadObsList's
            /// fallback and AddObsListItem both rely on this when they append right after
            /// construction.
            /// </summary>
            public ItemObsListSetting()
            {
                if (list == null)
                {
                    list = new List<ShowItem>();
                }
            }

            /// <summary>
            /// Serializes this container, with every ShowItem and all their nested groups, into one
            /// JSON string through SerializeJson. AddObsListItem and RemoveObsListItem assign the
            /// result to obsListContent; it is the counterpart of the SerializeJson Instance call
            /// in LoadObsList.
            /// </summary>
            public string ToJson()
            {
                return SerializeJson<ItemObsListSetting>.ConvertJson(this);
            }


            /// <summary>
            /// 展示项
            /// </summary>
            public class ShowItem
            {


                /// <summary>
                /// A new item starts with both switches on. They are separate booleans, and setting
                /// one never changes the other.
                /// </summary>
                private bool _isStarting = true;
                private bool _isSelfStarting = true;
                /// <summary>
                /// Creation time, captured once per instance as text in year-month-day
                /// hour:minute:second form on the 24-hour clock. Here it is only stored and
                /// returned, never parsed.
                /// </summary>
                private string _addTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                #region 基本信息


                /// <summary>
                /// 名称
                /// </summary>
                public string Name { get; set; }

                /// <summary>
                /// Guid
                /// </summary>
                public string Guid { get; set; }

                /// <summary>
                /// 添加时间
                /// </summary>
                public string AddTime
                {
                    get
                    {
                        return _addTime;
                    }
                    // The setter accepts any string, including null or an empty string, and does
                    // not check the format.
                    set
                    {
                        _addTime = value;
                    }
                }

                /// <summary>
                /// 开关状态
                /// </summary>
                public bool IsStarting
                {
                    get
                    {
                        return _isStarting;
                    }
                    // Plain store with no side effect; the new state reaches the file only when
                    // the list is next serialized.
                    set
                    {
                        _isStarting = value;
                    }
                }

                /// <summary>
                /// 配合全局开关,展示项开关状态
                /// </summary>
                public bool IsSelfStarting
                {
                    get
                    {
                        return _isSelfStarting;
                    }
                    // Independent of IsStarting. The setter only changes this one flag, so any
                    // rule that combines the two switches lives wherever they are read.
                    set
                    {
                        _isSelfStarting = value;
                    }
                }
                #endregion

                #region 过滤规则
                /// <summary>
                /// Filter and formatting groups for each message type. The constructor fills it,
                /// but the public setter allows replacing it, or setting it to null, at any time.
                /// After a null assignment, member access such as FunctSetting.InfoSetting throws
                /// NullReferenceException.
                /// </summary>
                public Function FunctSetting { get; set; }

                #endregion

                #region 模板样式
                /// <summary>
                /// Layout and appearance group for the same item. It follows the same constructor
                /// rule and has the same freely settable reference as FunctSetting.
                /// </summary>
                public Style StyleSetting { get; set; }
                #endregion

                /// <summary>
                /// The only constructor of ShowItem, so every item built in code gets a name, an id
                /// and both groups. The null checks run before anything else assigns the
                /// auto-properties, so here they always create new groups, and each item owns
                /// separate Function and Style objects.
                /// </summary>
                public ShowItem(string name,string guid)
                {
                    // Name and id are stored without trimming or checks; an empty or null value is
                    // accepted.
                    this.Name = name;
                    this.Guid = guid;
                    if (FunctSetting == null)
                    {
                        FunctSetting = new Function();
                    }
                    if (StyleSetting == null)
                    {
                        StyleSetting = new Style();
                    }
                }


                #region 类型

                /// <summary>
                /// 过滤规则
                /// </summary>
                public class Function
                {
                    /// <summary>
                    /// Builds all seven per-type groups up front, so a newly built Function never
                    /// has a null group. Each Function gets its own instances, so editing one
                    /// item's filters leaves other items untouched.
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
                    /// Each group property here is an auto-property with a public setter. A caller
                    /// can therefore assign the same group instance to two items, and those items
                    /// would then see each other's edits.
                    /// </summary>
                    public Info InfoSetting { get; set; }

                    /// <summary>
                    /// Danmu holds the largest set of options: filters for length, prefix, role,
                    /// level and words, plus a formatting template for each of four roles.
                    /// </summary>
                    public Danmu DanmuSetting { get; set; }

                    /// <summary>
                    /// Gift keeps separate templates for free and paid gifts, plus merge, VIP and
                    /// cost settings and its own role and level filters.
                    /// </summary>
                    public Gift GiftSetting { get; set; }

                    /// <summary>
                    /// Join keeps two templates, one for the join message and one for the renewal
                    /// block, and a filter set headed by its own IsFilter flag.
                    /// </summary>
                    public Join JoinSetting { get; set; }

                    /// <summary>
                    /// Follow has the same shape as Join's first template and filter block, without
                    /// the vehicle, action or renewal parts.
                    /// </summary>
                    public Follow FollowSetting { get; set; }

                    /// <summary>
                    /// Notice has no filters; it only switches three message levels on and off and
                    /// colors them.
                    /// </summary>
                    public Notice NoticeSetting { get; set; }

                    /// <summary>
                    /// SignIn has a template and a filter block, but unlike Join and Follow it has
                    /// no IsFilter master flag.
                    /// </summary>
                    public SignIn SignInSetting { get; set; }

                    #region 基础模块


                    /// <summary>
                    /// 信息过滤
                    /// </summary>
                    public class Info
                    {
                        /// <summary>
                        /// Info menu flag. It starts off, while most of the Info panels below start
                        /// on.
                        /// </summary>
                        private bool _isInfoMenu;
                        /// <summary>
                        /// Room title block: a show flag that starts on, together with its own font
                        /// and color.
                        /// </summary>
                        private bool _isRoom = true;
                        /// <summary>
                        /// Default font settings stored as JSON text with the keys Family,
                        /// fontSize, FontColor, Style, Weight, TDC, Underline and Strikethrough.
                        /// The same literal is the default for every font field in this file.
                        /// Nothing here parses it, so any text assigned is stored and later
                        /// serialized unchanged.
                        /// </summary>
                        private string _roomFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        /// <summary>
                        /// Colors in this file are text, most written as # followed by eight hex
                        /// digits. They are kept exactly as given, with no parsing or validation in
                        /// any setter.
                        /// </summary>
                        private string _roomColor = "#FF69CEE7";
                        /// <summary>
                        /// Audience-number detail flag, off by default, while the three counters
                        /// below start on. The flags are independent, and no setter keeps them
                        /// consistent with one another.
                        /// </summary>
                        private bool _isNumberDetail;

                        /// <summary>
                        /// Counters for audience, follow and gift figures. Each has its own flag,
                        /// and all three default to on.
                        /// </summary>
                        private bool _isNumberAudi = true;
                        private bool _isNumberFollow = true;
                        private bool _isNumberGift = true;
                        /// <summary>
                        /// A panel with its own font, color and warning color, and three metric
                        /// flags below it (frame loss, FPS, bitrate), which all default to on.
                        /// </summary>
                        private bool _isObs = true;
                        private string _obsFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        /// <summary>
                        /// Normal color for that panel; ObsWarningColor is a separate value and
                        /// does not replace this one.
                        /// </summary>
                        private string _obsColor = "#FF27D8AC";
                        /// <summary>
                        /// Written as # plus six hex digits, unlike the eight-digit colors around
                        /// it. Whatever reads ObsWarningColor receives exactly this text.
                        /// </summary>
                        private string _obsWarningColor = "#DC143C";
                        /// <summary>
                        /// Frame-loss, FPS and bitrate flags are separate booleans, so any subset
                        /// of the three can be shown.
                        /// </summary>
                        private bool _isFrameLoss = true;
                        private bool _isFPS = true;
                        private bool _isBitrate = true;

                        /// <summary>
                        /// Four count flags for guard, lord, fans and others, all off by default.
                        /// </summary>
                        private bool _isGuard;
                        private bool _isLord;
                        private bool _isFans;
                        private bool _isOthers;
                        /// <summary>
                        /// PC panel, off by default, with its own font, color and warning color.
                        /// </summary>
                        private bool _isPC;
                        private string _pcFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private string _pcColor = "#FFC0A440";
                        /// <summary>
                        /// Warning color for the PC panel. Unlike the obs warning color, it uses
                        /// eight hex digits.
                        /// </summary>
                        private string _pcWarningColor = "#FFDC143C";
                        /// <summary>
                        /// CPU and memory flags both start off, even though the PC panel's font and
                        /// colors are filled in.
                        /// </summary>
                        private bool _isCpuRate;
                        private bool _isMemoryRate;

                        /// <summary>
                        /// Valvozo panel flag, on by default, with its own font and color.
                        /// </summary>
                        private bool _isValvozo = true;
                        private string _valvozoFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private string _valvozoColor = "#FF9DBD40";

                        /// <summary>
                        /// Two time flags for the Valvozo panel, both off by default.
                        /// </summary>
                        private bool _isValvozoStartSecond;
                        private bool _isValvozoStampNow;

                        /// <summary>
                        /// Danmu-count and speaker-count flags, both on by default. The speaker
                        /// field is exposed through a property named IsValvozoNumSpeaker, not
                        /// IsValvozoNumberSpeaker, so the property and its field cannot be found by
                        /// the same name.
                        /// </summary>
                        private bool _isValvozoNumberDanmu = true;
                        private bool _isValvozoNumberSpeaker = true;

                        /// <summary>
                        /// Gift count starts on and new-follow starts off; each has its own
                        /// property.
                        /// </summary>
                        private bool _isValvozoNumberGift = true;
                        private bool _isValvozoNewFollow;

                        /// <summary>
                        /// Top flag for the Valvozo panel, off by default.
                        /// </summary>
                        private bool _isValvozoTop;


                        /// <summary>
                        /// 信息菜单栏菜单
                        /// </summary>
                        public bool IsInfoMenu
                        {
                            // Plain getter and setter pair. Like every property in the nested
                            // settings classes, it has no validation and no side effect beyond
                            // storing the value.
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
                        /// 房间标题
                        /// </summary>
                        public bool IsRoom
                        {
                            // On by default; turning it off leaves RoomFont and RoomColor
                            // untouched, so turning it back on restores the earlier look.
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
                        /// 房间标题信息
                        /// </summary>
                        public string RoomFont
                        {
                            // Returns the stored font JSON text as is. A null value assigned
                            // through the setter is also returned as null.
                            get
                            {
                                return this._roomFont;
                            }
                            set
                            {
                                this._roomFont = value;
                            }
                        }

                        /// <summary>
                        /// Color for the room title, used together with IsRoom and RoomFont. The
                        /// setter accepts any string, including an empty one.
                        /// </summary>
                        public string RoomColor
                        {
                            get
                            {
                                return this._roomColor;
                            }
                            set
                            {
                                this._roomColor = value;
                            }
                        }

                        /// <summary>
                        /// 观众人数
                        /// </summary>
                        public bool IsNumberDetail
                        {
                            // Off by default, while IsNumberAudi, IsNumberFollow and IsNumberGift
                            // start on.
                            get
                            {
                                return _isNumberDetail;
                            }
                            set
                            {
                                _isNumberDetail = value;
                            }
                        }

                        /// <summary>
                        /// Audience counter flag, on by default.
                        /// </summary>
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

                        /// <summary>
                        /// Follow counter flag, on by default.
                        /// </summary>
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

                        /// <summary>
                        /// Gift counter flag, on by default.
                        /// </summary>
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
                        /// 是否显示上舰人数
                        /// </summary>
                        public bool IsGuard
                        {
                            // Guard count flag, off by default, and separate from IsLord, IsFans
                            // and IsOthers.
                            get
                            {
                                return _isGuard;
                            }
                            set
                            {
                                _isGuard = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示总督人数
                        /// </summary>
                        public bool IsLord
                        {
                            // Lord count flag, off by default.
                            get
                            {
                                return _isLord;
                            }
                            set
                            {
                                _isLord = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝人数
                        /// </summary>
                        public bool IsFans
                        {
                            // Fans count flag, off by default.
                            get
                            {
                                return _isFans;
                            }
                            set
                            {
                                _isFans = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示其他粉丝人数
                        /// </summary>
                        public bool IsOthers
                        {
                            // Others count flag, off by default.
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
                        /// 观众人数信息
                        /// </summary>
                        public bool IsObs
                        {
                            // Master flag for the panel that also has ObsFont, ObsColor and
                            // ObsWarningColor. It starts on, and the three metric flags below it
                            // also start on.
                            get
                            {
                                return _isObs;
                            }
                            set
                            {
                                _isObs = value;
                            }
                        }


                        /// <summary>
                        /// Font JSON text for that panel; it starts as the shared default font
                        /// literal.
                        /// </summary>
                        public string ObsFont
                        {
                            get
                            {
                                return _obsFont;
                            }
                            set
                            {
                                _obsFont = value;
                            }
                        }

                        /// <summary>
                        /// Normal color of that panel, an eight-digit value by default.
                        /// </summary>
                        public string ObsColor
                        {
                            get
                            {
                                return _obsColor;
                            }
                            set
                            {
                                _obsColor = value;
                            }
                        }

                        /// <summary>
                        /// obs预警颜色
                        /// </summary>
                        public string ObsWarningColor
                        {
                            // Returns the six-digit default unless it has been replaced; the text
                            // is never normalized to eight digits.
                            get
                            {
                                return _obsWarningColor;
                            }
                            set
                            {
                                _obsWarningColor = value;
                            }
                        }

                        /// <summary>
                        /// 掉帧显示
                        /// </summary>
                        public bool IsFrameLoss
                        {
                            // Frame-loss flag, on by default.
                            get
                            {
                                return _isFrameLoss;
                            }
                            set
                            {
                                _isFrameLoss = value;
                            }
                        }

                        /// <summary>
                        /// FPS显示
                        /// </summary>
                        public bool IsFPS
                        {
                            // FPS flag, on by default.
                            get
                            {
                                return _isFPS;
                            }
                            set
                            {
                                _isFPS = value;
                            }
                        }

                        /// <summary>
                        /// 码率显示
                        /// </summary>
                        public bool IsBitrate
                        {
                            // Bitrate flag, on by default.
                            get
                            {
                                return _isBitrate;
                            }
                            set
                            {
                                _isBitrate = value;
                            }
                        }



                        /// <summary>
                        /// pc端信息
                        /// </summary>
                        public bool IsPC
                        {
                            // PC panel master flag, off by default. Its font and colors keep their
                            // defaults regardless of this flag.
                            get
                            {
                                return _isPC;
                            }
                            set
                            {
                                _isPC = value;
                            }
                        }

                        /// <summary>
                        /// Font JSON text for the PC panel.
                        /// </summary>
                        public string PCFont
                        {
                            get
                            {
                                return _pcFont;
                            }
                            set
                            {
                                _pcFont = value;
                            }
                        }

                        /// <summary>
                        /// Normal color of the PC panel.
                        /// </summary>
                        public string PCColor
                        {
                            get
                            {
                                return _pcColor;
                            }
                            set
                            {
                                _pcColor = value;
                            }
                        }

                        /// <summary>
                        /// Warning color of the PC panel, kept separately from PCColor.
                        /// </summary>
                        public string PCWarningColor
                        {
                            get
                            {
                                return _pcWarningColor;
                            }
                            set
                            {
                                _pcWarningColor = value;
                            }
                        }

                        /// <summary>
                        /// cpu占有率显示
                        /// </summary>
                        public bool IsCpuRate
                        {
                            // CPU flag, off by default.
                            get
                            {
                                return _isCpuRate;
                            }
                            set
                            {
                                _isCpuRate = value;
                            }
                        }

                        /// <summary>
                        /// 内存占有率显示
                        /// </summary>
                        public bool IsMemoryRate
                        {
                            // Memory flag, off by default.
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
                        /// 心跳数状态面板
                        /// </summary>
                        public bool IsValvozo
                        {
                            // Valvozo panel master flag, on by default; the per-figure flags below
                            // are stored separately.
                            get
                            {
                                return _isValvozo;
                            }
                            set
                            {
                                _isValvozo = value;
                            }
                        }

                        /// <summary>
                        /// Font JSON text for the Valvozo panel.
                        /// </summary>
                        public string ValvozoFont
                        {
                            get
                            {
                                return _valvozoFont;
                            }
                            set
                            {
                                _valvozoFont = value;
                            }
                        }

                        /// <summary>
                        /// Color for the Valvozo panel.
                        /// </summary>
                        public string ValvozoColor
                        {
                            get
                            {
                                return _valvozoColor;
                            }
                            set
                            {
                                _valvozoColor = value;
                            }
                        }

                        /// <summary>
                        /// 开始展示时间
                        /// </summary>
                        public bool IsValvozoStartSecond
                        {
                            // Off by default, as is IsValvozoStampNow.
                            get
                            {
                                return _isValvozoStartSecond;
                            }
                            set
                            {
                                _isValvozoStartSecond = value;
                            }
                        }

                        /// <summary>
                        /// 数据统计时间
                        /// </summary>
                        public bool IsValvozoStampNow
                        {
                            // Off by default, and independent of IsValvozoStartSecond.
                            get
                            {
                                return _isValvozoStampNow;
                            }
                            set
                            {
                                _isValvozoStampNow = value;
                            }
                        }


                        /// <summary>
                        /// Danmu-count flag for the Valvozo panel, on by default.
                        /// </summary>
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
                        /// Backed by _isValvozoNumberSpeaker; the property name is shorter than the
                        /// field name.
                        /// </summary>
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


                        /// <summary>
                        /// Gift-count flag for the Valvozo panel, on by default.
                        /// </summary>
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

                        /// <summary>
                        /// 成功引流新增
                        /// </summary>
                        public bool IsValvozoNewFollow
                        {
                            // New-follow flag, off by default.
                            get
                            {
                                return _isValvozoNewFollow;
                            }
                            set
                            {
                                _isValvozoNewFollow = value;
                            }
                        }

                        /// <summary>
                        /// 置顶模式
                        /// </summary>
                        public bool IsValvozoTop
                        {
                            // Top flag, off by default.
                            get
                            {
                                return _isValvozoTop;
                            }
                            set
                            {
                                _isValvozoTop = value;
                            }
                        }
                    }

                    /// <summary>
                    /// 弹幕信息过滤
                    /// </summary>
                    public class Danmu
                    {


                        #region 弹幕过滤字段


                        /// <summary>
                        /// 弹幕菜单栏菜单
                        /// </summary>
                        public bool IsDanmuMenu
                        {
                            // Backed by _isDanmuMenu, which is declared further down in the
                            // audience region and starts true. Where a field sits in the class
                            // does not change which property uses it.
                            get
                            {
                                return _isDanmuMenu;
                            }
                            set
                            {
                                _isDanmuMenu = value;
                            }
                        }
                        #endregion


                        #region 观众

                        /// <summary>
                        /// The Danmu menu starts on, unlike the Info, Join and Follow menus, which
                        /// start off.
                        /// </summary>
                        private bool _isDanmuMenu = true;


                        /// <summary>
                        /// 红名是否显示头衔
                        /// </summary>
                        private bool _isAudiRole;


                        /// <summary>
                        /// 红名是否显示账号等级
                        /// </summary>
                        private bool _isAudiLevel;


                        /// <summary>
                        /// 红名是否显示粉丝牌级别
                        /// </summary>
                        private bool _isAudiRankRoom;


                        /// <summary>
                        /// 红名是否显示舰队等级
                        /// </summary>
                        private bool _isAudiRankLord;


                        /// <summary>
                        /// 红名是否显示用户tLower
                        /// </summary>
                        private bool _isAudiVIP;


                        /// <summary>
                        /// 红名是否显示发送时间
                        /// </summary>
                        private bool _isAudiTime;
                        #endregion

                        #region 主播
                        /// <summary>
                        /// 蓝名是否显示账号等级
                        /// </summary>
                        private bool _isAnchorLevel;


                        /// <summary>
                        /// 蓝名是否显示粉丝牌级别
                        /// </summary>
                        private bool _isAnchorRankRoom;


                        /// <summary>
                        /// 蓝名是否显示舰队等级
                        /// </summary>
                        private bool _isAnchorRankLord;


                        /// <summary>
                        /// 蓝名是否显示用户tLower
                        /// </summary>
                        private bool _isAnchorVIP;


                        /// <summary>
                        /// 蓝名是否显示发送时间
                        /// </summary>
                        private bool _isAnchorTime;

                        /// <summary>
                        /// Sits in the anchor region but backs IsSuperTime in the super region.
                        /// Like the other per-role time flags, it starts off.
                        /// </summary>
                        private bool _isSuperTime;
                        #endregion

                        #region 房管
                        /// <summary>
                        /// 黄名是否显示账号等级
                        /// </summary>
                        private bool _isManagerLevel;


                        /// <summary>
                        /// 黄名是否显示粉丝牌级别
                        /// </summary>
                        private bool _isManagerRankRoom;


                        /// <summary>
                        /// 黄名是否显示舰队等级
                        /// </summary>
                        private bool _isManagerRankLord;


                        /// <summary>
                        /// 黄名是否显示用户tLower
                        /// </summary>
                        private bool _isManagerVIP;


                        /// <summary>
                        /// 黄名是否显示发送时间
                        /// </summary>
                        private bool _isManagerTime;
                        #endregion

                        #region 筛选

                        /// <summary>
                        /// 弹幕限制类型为会员
                        /// </summary>
                        private bool _isOnlyVip;


                        /// <summary>
                        /// 弹幕限制长度
                        /// </summary>
                        private bool _isOnlyLength;

                        /// <summary>
                        /// 弹幕长度限制
                        /// </summary>
                        private int _limitLength;


                        /// <summary>
                        /// 只显示以XXX开头的弹幕
                        /// </summary>
                        private bool _isOnlyStart;
                        /// <summary>
                        /// 弹幕开头字符限制
                        /// </summary>
                        private String _limitStart = "";

                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        private bool _isRoleFilter;

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        private bool _isAnchorFilter;

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        private bool _isManagerFilter;

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        private bool _isSuperFilter;

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        private bool _isAudiFilter;


                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private bool _isMinLevel;
                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private string _minLevel = "";


                        /// <summary>
                        /// A new list is created for each Danmu instance. MinLevelList returns this
                        /// same reference, so adding to the returned list changes the setting in
                        /// place, and the setter can replace it, even with null.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();

                        /// <summary>
                        /// 单词过滤弹幕
                        /// </summary>
                        private bool _isWordFilter;
                        /// <summary>
                        /// Word list for IsWordFilter, kept as one string and empty by default.
                        /// Nothing here splits it, so any separator rule belongs to the code that
                        /// reads Words.
                        /// </summary>
                        private string _words = "";

                        /// <summary>
                        /// 限制类型为会员
                        /// </summary>
                        public bool IsOnlyVip
                        {
                            // Plain flag, off by default, with no link to the role filter flags
                            // below.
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
                        /// 弹幕限制长度
                        /// </summary>
                        public bool IsOnlyLength
                        {
                            // Off by default. LimitLength keeps its value whether or not this flag
                            // is on.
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
                        /// 弹幕长度限制
                        /// </summary>
                        public int LimitLength
                        {
                            // Plain int with no range check. Zero, negative or very large values
                            // are stored as given; the default is 0.
                            get
                            {
                                return _limitLength;
                            }
                            set
                            {
                                _limitLength = value;
                            }
                        }

                        /// <summary>
                        /// 只显示以XXX开头的弹幕
                        /// </summary>
                        public bool IsOnlyStart
                        {
                            // Off by default, and paired with LimitStart.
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
                        /// 弹幕开头字符限制
                        /// </summary>
                        public String LimitStart
                        {
                            // Empty by default. A null value can be assigned and is stored.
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
                        /// 用户角色限制
                        /// </summary>
                        public bool IsRoleFilter
                        {
                            // Master flag for the four allow flags below. All five start false and
                            // are independent, so any combination rule lives where they are read.
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        public bool IsAnchorFilter
                        {
                            // Anchor allow flag, off by default.
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        public bool IsManagerFilter
                        {
                            // Manager allow flag, off by default.
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        public bool IsSuperFilter
                        {
                            // Super allow flag, off by default.
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        public bool IsAudiFilter
                        {
                            // Audience allow flag, off by default.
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
                        /// 最低等级需求
                        /// </summary>
                        public bool IsMinLevel
                        {
                            // Off by default. MinLevel and MinLevelList keep their values when it
                            // is off.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public String MinLevel
                        {
                            // A string, not a number, and empty by default. It is stored
                            // separately from MinLevelList, and nothing here keeps the two in
                            // step.
                            get
                            {
                                return _minLevel;
                            }
                            set
                            {
                                _minLevel = value;
                            }
                        }

                        /// <summary>
                        /// Exposes the per-instance list directly, so callers share the same List
                        /// object rather than a copy.
                        /// </summary>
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


                        /// <summary>
                        /// 单词过滤弹幕
                        /// </summary>
                        public bool IsWordFilter
                        {
                            // Off by default, and paired with Words.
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
                        /// Returns the whole word string exactly as stored.
                        /// </summary>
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

                        #region 弹幕格式化

                        // 观众
                        private bool _showAudience = true;
                        /// <summary>
                        /// Audience template. Its name, content, icon and individual flags start on
                        /// here, while its role, level, rank, VIP and time flags were declared
                        /// earlier and start off. Each part also has its own color.
                        /// </summary>
                        private string _audiDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private bool _isAudiIcon = true;
                        private string _audiRoleColor = "#FF409DBC";
                        private bool _isAudiName = true;
                        private string _audiNameColor = "#FF28D6B5";
                        private bool _isAudiContent = true;
                        private string _audiContentColor = "#FFB0CFE4";
                        private string _audiLevelColor = "#FFC6A73B";
                        private string _audiRankRoomColor = "#FF46CC49";
                        /// <summary>
                        /// #FFBB60 and #FF7F24 have six hex digits, unlike most colors here; the
                        /// same two literals recur in the anchor and manager blocks.
                        /// </summary>
                        private string _audiRankLordColor = "#FFBB60";
                        private string _audiVIPColor = "#FF7F24";
                        private string _audiTimeColor = "#FF43B4C2";
                        private bool _isAudiIndividual = true;
                        private string _audiIndividualColor = "#FFB0CFE4";
                        /// <summary>
                        /// Empty by default, as is every Format field in this file.
                        /// </summary>
                        private string _audiFormat = "";

                        // 主播
                        private bool _showAnchor = true;
                        /// <summary>
                        /// Anchor template. It mirrors the audience block, except that its role
                        /// flag lives here and starts on.
                        /// </summary>
                        private string _anchorDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private bool _isAnchorIcon = true;
                        /// <summary>
                        /// Starts true, while the audience counterpart _isAudiRole starts false.
                        /// </summary>
                        private bool _isAnchorRole = true;
                        private string _anchorRoleColor = "#FF84C995";
                        private bool _isAnchorName = true;
                        private string _anchorNameColor = "#FF36C5C9";
                        private bool _isAnchorContent = true;
                        private string _anchorContentColor = "#FFB7EBD2";
                        private string _anchorLevelColor = "#FFC6A73B";
                        private string _anchorRankRoomColor = "#FF46CC49";
                        private string _anchorRankLordColor = "#FFBB60";
                        private string _anchorVIPColor = "#FF7F24";
                        private string _anchorTimeColor = "#FF43B4C2";
                        private bool _isAnchorIndividual = true;
                        private string _anchorIndividualColor = "#FFB0CFE4";
                        /// <summary>
                        /// Empty format text for anchors.
                        /// </summary>
                        private string _anchorFormat = "";

                        // 舰队
                        private bool _showSuper = true;
                        /// <summary>
                        /// Super template. It has no level, rank or VIP fields, only font, icon,
                        /// role, name, content, time and individual settings.
                        /// </summary>
                        private string _superDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private bool _isSuperIcon = true;
                        private bool _isSuperRole = true;
                        private string _superRoleColor = "#FFD53D2F";
                        private bool _isSuperName = true;
                        private string _superNameColor = "#FFF37242";
                        private bool _isSuperContent = true;
                        private string _superContentColor = "#FFFA8560";
                        private string _superTimeColor = "#FF43B4C2";
                        private bool _isSuperIndividual = true;
                        private string _superIndividualColor = "#FFE16E1E";
                        /// <summary>
                        /// Empty format text for super messages.
                        /// </summary>
                        private string _superFormat = "";

                        // 房管
                        private bool _showManager = true;
                        /// <summary>
                        /// Manager template. It has the same shape as the anchor block, with its
                        /// own role, name, content and individual colors; the level, rank, VIP and
                        /// time colors use the same literals as the anchor block.
                        /// </summary>
                        private string _managerDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        private bool _isManagerIcon = true;
                        private bool _isManagerRole = true;
                        private string _managerRoleColor = "#FFED8A15";
                        private bool _isManagerName = true;
                        private string _managerNameColor = "#FFF1AB34";
                        private bool _isManagerContent = true;
                        private string _managerContentColor = "#FFEFBC93";
                        private string _managerLevelColor = "#FFC6A73B";
                        private string _managerRankRoomColor = "#FF46CC49";
                        private string _managerRankLordColor = "#FFBB60";
                        private string _managerVIPColor = "#FF7F24";
                        private string _managerTimeColor = "#FF43B4C2";
                        private bool _isManagerIndividual = true;
                        private string _managerIndividualColor = "#FFD38F2E";
                        /// <summary>
                        /// Empty format text for managers.
                        /// </summary>
                        private string _managerFormat = "";

                        #endregion

                        #region 观众
                        /// <summary>
                        /// 是否显示观众弹幕弹幕模板
                        /// </summary>
                        public bool ShowAudience
                        {
                            // Whole-template switch for audience messages. It is independent of
                            // the per-part flags such as IsAudiName, and turning it off does not
                            // change them.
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
                        /// 观众弹幕字体
                        /// </summary>
                        public string AudiDanmuFont
                        {
                            // Font JSON text for audience messages.
                            get
                            {
                                return _audiDanmuFont;
                            }
                            set
                            {
                                _audiDanmuFont = value;
                            }
                        }

                        /// <summary>
                        /// 观众是否显示用户徽章
                        /// </summary>
                        public bool IsAudiIcon
                        {
                            // Icon flag, on by default.
                            get
                            {
                                return _isAudiIcon;
                            }
                            set
                            {
                                _isAudiIcon = value;
                            }
                        }

                        /// <summary>
                        /// 红名是否显示头衔
                        /// </summary>
                        public bool IsAudiRole
                        {
                            // Backed by a field declared with the other audience display flags
                            // near the top of the class; it starts off.
                            get
                            {
                                return _isAudiRole;
                            }
                            set
                            {
                                _isAudiRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for audience messages; it is kept even while IsAudiRole is
                        /// off.
                        /// </summary>
                        public string AudiRoleColor
                        {
                            get
                            {
                                return this._audiRoleColor;
                            }
                            set
                            {
                                this._audiRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// 红名显示昵称
                        /// </summary>
                        public bool IsAudiName
                        {
                            // Name flag, on by default.
                            get
                            {
                                return _isAudiName;
                            }
                            set
                            {
                                _isAudiName = value;
                            }
                        }

                        /// <summary>
                        /// Name color for audience messages.
                        /// </summary>
                        public string AudiNameColor
                        {
                            get
                            {
                                return this._audiNameColor;
                            }
                            set
                            {
                                this._audiNameColor = value;
                            }
                        }



                        /// <summary>
                        /// 观众弹幕显示弹幕信息
                        /// </summary>
                        public bool IsAudiContent
                        {
                            // Content flag, on by default.
                            get
                            {
                                return _isAudiContent;
                            }
                            set
                            {
                                _isAudiContent = value;
                            }
                        }

                        /// <summary>
                        /// Content color for audience messages.
                        /// </summary>
                        public string AudiContentColor
                        {
                            get
                            {
                                return this._audiContentColor;
                            }
                            set
                            {
                                this._audiContentColor = value;
                            }
                        }

                        /// <summary>
                        /// 红名是否显示账号等级
                        /// </summary>
                        public bool IsAudiLevel
                        {
                            // Level flag, off by default.
                            get
                            {
                                return _isAudiLevel;
                            }
                            set
                            {
                                _isAudiLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color, the same literal as in the anchor and manager blocks.
                        /// </summary>
                        public string AudiLevelColor
                        {
                            get
                            {
                                return this._audiLevelColor;
                            }
                            set
                            {
                                this._audiLevelColor = value;
                            }
                        }


                        /// <summary>
                        /// 红名是否显示粉丝牌级别
                        /// </summary>
                        public bool IsAudiRankRoom
                        {
                            // Room-rank flag, off by default.
                            get
                            {
                                return _isAudiRankRoom;
                            }
                            set
                            {
                                _isAudiRankRoom = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color.
                        /// </summary>
                        public string AudiRankRoomColor
                        {
                            get
                            {
                                return this._audiRankRoomColor;
                            }
                            set
                            {
                                this._audiRankRoomColor = value;
                            }
                        }


                        /// <summary>
                        /// 红名是否显示舰队等级
                        /// </summary>
                        public bool IsAudiRankLord
                        {
                            // Lord-rank flag, off by default.
                            get
                            {
                                return _isAudiRankLord;
                            }
                            set
                            {
                                _isAudiRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Returns the six-digit default unless it has been replaced.
                        /// </summary>
                        public string AudiRankLordColor
                        {
                            get
                            {
                                return this._audiRankLordColor;
                            }
                            set
                            {
                                this._audiRankLordColor = value;
                            }
                        }


                        /// <summary>
                        /// 红名是否显示用户tLower
                        /// </summary>
                        public bool IsAudiVIP
                        {
                            // VIP flag, off by default.
                            get
                            {
                                return _isAudiVIP;
                            }
                            set
                            {
                                _isAudiVIP = value;
                            }
                        }

                        /// <summary>
                        /// VIP color, six hex digits by default.
                        /// </summary>
                        public string AudiVIPColor
                        {
                            get
                            {
                                return this._audiVIPColor;
                            }
                            set
                            {
                                this._audiVIPColor = value;
                            }
                        }



                        /// <summary>
                        /// 红名是否显示发送时间
                        /// </summary>
                        public bool IsAudiTime
                        {
                            // Time flag, off by default.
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
                        /// Time color.
                        /// </summary>
                        public string AudiTimeColor
                        {
                            get
                            {
                                return this._audiTimeColor;
                            }
                            set
                            {
                                this._audiTimeColor = value;
                            }
                        }


                        /// <summary>
                        /// 观众弹幕显示独立信息
                        /// </summary>
                        public bool IsAudiIndividual
                        {
                            // Individual flag, on by default.
                            get
                            {
                                return _isAudiIndividual;
                            }
                            set
                            {
                                _isAudiIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color.
                        /// </summary>
                        public string AudiIndividualColor
                        {
                            get
                            {
                                return this._audiIndividualColor;
                            }
                            set
                            {
                                this._audiIndividualColor = value;
                            }
                        }



                        /// <summary>
                        /// 观众白认模板
                        /// </summary>
                        public string AudiFormat
                        {
                            // Format text, empty until a caller sets it.
                            get
                            {
                                return this._audiFormat;
                            }
                            set
                            {
                                this._audiFormat = value;
                            }
                        }
                        #endregion

                        #region  主播
                        /// <summary>
                        /// 是否显示主播弹幕弹幕模板
                        /// </summary>
                        public bool ShowAnchor
                        {
                            // Whole-template switch for anchor messages, independent of the
                            // per-part flags.
                            get
                            {
                                return _showAnchor;
                            }
                            set
                            {
                                _showAnchor = value;
                            }
                        }

                        /// <summary>
                        /// 主播弹幕字体
                        /// </summary>
                        public string AnchorDanmuFont
                        {
                            // Font JSON text for anchor messages.
                            get
                            {
                                return _anchorDanmuFont;
                            }
                            set
                            {
                                _anchorDanmuFont = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示用户徽章
                        /// </summary>
                        public bool IsAnchorIcon
                        {
                            // Icon flag, on by default.
                            get
                            {
                                return _isAnchorIcon;
                            }
                            set
                            {
                                _isAnchorIcon = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名是否显示头衔
                        /// </summary>
                        public bool IsAnchorRole
                        {
                            // On by default, unlike IsAudiRole.
                            get
                            {
                                return _isAnchorRole;
                            }
                            set
                            {
                                _isAnchorRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for anchor messages.
                        /// </summary>
                        public string AnchorRoleColor
                        {
                            get
                            {
                                return this._anchorRoleColor;
                            }
                            set
                            {
                                this._anchorRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名昵称显示
                        /// </summary>
                        public bool IsAnchorName
                        {
                            // Name flag, on by default.
                            get
                            {
                                return _isAnchorName;
                            }
                            set
                            {
                                _isAnchorName = value;
                            }
                        }
                        /// <summary>
                        /// Name color for anchor messages.
                        /// </summary>
                        public string AnchorNameColor
                        {
                            get
                            {
                                return this._anchorNameColor;
                            }
                            set
                            {
                                this._anchorNameColor = value;
                            }
                        }


                        /// <summary>
                        /// 主播弹幕显示弹幕信息
                        /// </summary>
                        public bool IsAnchorContent
                        {
                            // Content flag, on by default.
                            get
                            {
                                return _isAnchorContent;
                            }
                            set
                            {
                                _isAnchorContent = value;
                            }
                        }

                        /// <summary>
                        /// Content color for anchor messages.
                        /// </summary>
                        public string AnchorContentColor
                        {
                            get
                            {
                                return this._anchorContentColor;
                            }
                            set
                            {
                                this._anchorContentColor = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名是否显示账号等级
                        /// </summary>
                        public bool IsAnchorLevel
                        {
                            // Level flag, off by default.
                            get
                            {
                                return _isAnchorLevel;
                            }
                            set
                            {
                                _isAnchorLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color.
                        /// </summary>
                        public string AnchorLevelColor
                        {
                            get
                            {
                                return this._anchorLevelColor;
                            }
                            set
                            {
                                this._anchorLevelColor = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名是否显示粉丝牌级别
                        /// </summary>
                        public bool IsAnchorRankRoom
                        {
                            // Room-rank flag, off by default.
                            get
                            {
                                return _isAnchorRankRoom;
                            }
                            set
                            {
                                _isAnchorRankRoom = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color.
                        /// </summary>
                        public string AnchorRankRoomColor
                        {
                            get
                            {
                                return this._anchorRankRoomColor;
                            }
                            set
                            {
                                this._anchorRankRoomColor = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名是否显示舰队等级
                        /// </summary>
                        public bool IsAnchorRankLord
                        {
                            // Lord-rank flag, off by default.
                            get
                            {
                                return _isAnchorRankLord;
                            }
                            set
                            {
                                _isAnchorRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color.
                        /// </summary>
                        public string AnchorRankLordColor
                        {
                            get
                            {
                                return this._anchorRankLordColor;
                            }
                            set
                            {
                                this._anchorRankLordColor = value;
                            }
                        }


                        /// <summary>
                        /// 蓝名是否显示用户vip
                        /// </summary>
                        public bool IsAnchorVIP
                        {
                            // VIP flag, off by default.
                            get
                            {
                                return _isAnchorVIP;
                            }
                            set
                            {
                                _isAnchorVIP = value;
                            }
                        }

                        /// <summary>
                        /// VIP color.
                        /// </summary>
                        public string AnchorVIPColor
                        {
                            get
                            {
                                return this._anchorVIPColor;
                            }
                            set
                            {
                                this._anchorVIPColor = value;
                            }
                        }

                        /// <summary>
                        /// 蓝名是否显示发送时间
                        /// </summary>
                        public bool IsAnchorTime
                        {
                            // Time flag, off by default.
                            get
                            {
                                return _isAnchorTime;
                            }
                            set
                            {
                                _isAnchorTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color.
                        /// </summary>
                        public string AnchorTimeColor
                        {
                            get
                            {
                                return this._anchorTimeColor;
                            }
                            set
                            {
                                this._anchorTimeColor = value;
                            }
                        }




                        /// <summary>
                        /// 主播弹幕显示独立信息
                        /// </summary>
                        public bool IsAnchorIndividual
                        {
                            // Individual flag, on by default.
                            get
                            {
                                return _isAnchorIndividual;
                            }
                            set
                            {
                                _isAnchorIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color.
                        /// </summary>
                        public string AnchorIndividualColor
                        {
                            get
                            {
                                return this._anchorIndividualColor;
                            }
                            set
                            {
                                this._anchorIndividualColor = value;
                            }
                        }



                        /// <summary>
                        /// 主播白认模板
                        /// </summary>
                        public string AnchorFormat
                        {
                            // Format text for anchors, empty by default.
                            get
                            {
                                return this._anchorFormat;
                            }
                            set
                            {
                                this._anchorFormat = value;
                            }
                        }

                        #endregion

                        #region 舰队
                        /// <summary>
                        /// 是否显示舰队弹幕弹幕模板
                        /// </summary>
                        public bool ShowSuper
                        {
                            // Whole-template switch for super messages. It starts on, while the
                            // super allow filter IsSuperFilter starts off; the two are unrelated
                            // fields.
                            get
                            {
                                return _showSuper;
                            }
                            set
                            {
                                _showSuper = value;
                            }
                        }

                        /// <summary>
                        /// 舰队弹幕字体
                        /// </summary>
                        public string SuperDanmuFont
                        {
                            // Font JSON text for super messages.
                            get
                            {
                                return _superDanmuFont;
                            }
                            set
                            {
                                _superDanmuFont = value;
                            }
                        }

                        /// <summary>
                        /// 舰队显示用户徽章
                        /// </summary>
                        public bool IsSuperIcon
                        {
                            // Icon flag, on by default.
                            get
                            {
                                return _isSuperIcon;
                            }
                            set
                            {
                                _isSuperIcon = value;
                            }
                        }

                        /// <summary>
                        /// 舰队名显示头衔
                        /// </summary>
                        public bool IsSuperRole
                        {
                            // Role flag, on by default.
                            get
                            {
                                return _isSuperRole;
                            }
                            set
                            {
                                _isSuperRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for super messages.
                        /// </summary>
                        public string SuperRoleColor
                        {
                            get
                            {
                                return this._superRoleColor;
                            }
                            set
                            {
                                this._superRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// 机队昵称显示
                        /// </summary>
                        public bool IsSuperName
                        {
                            // Name flag, on by default.
                            get
                            {
                                return _isSuperName;
                            }
                            set
                            {
                                _isSuperName = value;
                            }
                        }
                        /// <summary>
                        /// Name color for super messages.
                        /// </summary>
                        public string SuperNameColor
                        {
                            get
                            {
                                return this._superNameColor;
                            }
                            set
                            {
                                this._superNameColor = value;
                            }
                        }

                        /// <summary>
                        /// 舰队弹幕显示弹幕信息
                        /// </summary>
                        public bool IsSuperContent
                        {
                            // Content flag, on by default.
                            get
                            {
                                return _isSuperContent;
                            }
                            set
                            {
                                _isSuperContent = value;
                            }
                        }

                        /// <summary>
                        /// Content color for super messages.
                        /// </summary>
                        public string SuperContentColor
                        {
                            get
                            {
                                return this._superContentColor;
                            }
                            set
                            {
                                this._superContentColor = value;
                            }
                        }

                        /// <summary>
                        /// 舰队是否显示发送时间
                        /// </summary>
                        public bool IsSuperTime
                        {
                            // Backed by _isSuperTime, which is declared in the anchor field
                            // region.
                            get
                            {
                                return _isSuperTime;
                            }
                            set
                            {
                                _isSuperTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color for super messages.
                        /// </summary>
                        public string SuperTimeColor
                        {
                            get
                            {
                                return this._superTimeColor;
                            }
                            set
                            {
                                this._superTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// 舰队弹幕显示独立信息
                        /// </summary>
                        public bool IsSuperIndividual
                        {
                            // Individual flag, on by default.
                            get
                            {
                                return _isSuperIndividual;
                            }
                            set
                            {
                                _isSuperIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for super messages.
                        /// </summary>
                        public string SuperIndividualColor
                        {
                            get
                            {
                                return this._superIndividualColor;
                            }
                            set
                            {
                                this._superIndividualColor = value;
                            }
                        }



                        /// <summary>
                        /// 舰队白认模板
                        /// </summary>
                        public string SuperFormat
                        {
                            // Format text for super messages, empty by default.
                            get
                            {
                                return this._superFormat;
                            }
                            set
                            {
                                this._superFormat = value;
                            }
                        }
                        #endregion

                        #region 房管
                        /// <summary>
                        /// 是否显示观众弹幕弹幕模板
                        /// </summary>
                        public bool ShowManager
                        {
                            // Whole-template switch for manager messages.
                            get
                            {
                                return _showManager;
                            }
                            set
                            {
                                _showManager = value;
                            }
                        }

                        /// <summary>
                        /// 房管弹幕字体
                        /// </summary>
                        public string ManagerDanmuFont
                        {
                            // Font JSON text for manager messages.
                            get
                            {
                                return _managerDanmuFont;
                            }
                            set
                            {
                                _managerDanmuFont = value;
                            }
                        }

                        /// <summary>
                        /// 房管是否显示用户徽章
                        /// </summary>
                        public bool IsManagerIcon
                        {
                            // Icon flag, on by default.
                            get
                            {
                                return _isManagerIcon;
                            }
                            set
                            {
                                _isManagerIcon = value;
                            }
                        }

                        /// <summary>
                        /// 房管名显示头衔
                        /// </summary>
                        public bool IsManagerRole
                        {
                            // Role flag, on by default.
                            get
                            {
                                return _isManagerRole;
                            }
                            set
                            {
                                _isManagerRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for manager messages.
                        /// </summary>
                        public string ManagerRoleColor
                        {
                            get
                            {
                                return this._managerRoleColor;
                            }
                            set
                            {
                                this._managerRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// 房管昵称显示
                        /// </summary>
                        public bool IsManagerName
                        {
                            // Name flag, on by default.
                            get
                            {
                                return _isManagerName;
                            }
                            set
                            {
                                _isManagerName = value;
                            }
                        }
                        /// <summary>
                        /// Name color for manager messages.
                        /// </summary>
                        public string ManagerNameColor
                        {
                            get
                            {
                                return this._managerNameColor;
                            }
                            set
                            {
                                this._managerNameColor = value;
                            }
                        }

                        /// <summary>
                        /// 房管弹幕显示弹幕信息
                        /// </summary>
                        public bool IsManagerContent
                        {
                            // Content flag, on by default.
                            get
                            {
                                return _isManagerContent;
                            }
                            set
                            {
                                _isManagerContent = value;
                            }
                        }

                        /// <summary>
                        /// Content color for manager messages.
                        /// </summary>
                        public string ManagerContentColor
                        {
                            get
                            {
                                return this._managerContentColor;
                            }
                            set
                            {
                                this._managerContentColor = value;
                            }
                        }

                        /// <summary>
                        /// 房管是否显示账号等级
                        /// </summary>
                        public bool IsManagerLevel
                        {
                            // Level flag, off by default.
                            get
                            {
                                return _isManagerLevel;
                            }
                            set
                            {
                                _isManagerLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color.
                        /// </summary>
                        public string ManagerLevelColor
                        {
                            get
                            {
                                return this._managerLevelColor;
                            }
                            set
                            {
                                this._managerLevelColor = value;
                            }
                        }

                        /// <summary>
                        /// 房管是否显示粉丝牌级别
                        /// </summary>
                        public bool IsManagerRankRoom
                        {
                            // Room-rank flag, off by default.
                            get
                            {
                                return _isManagerRankRoom;
                            }
                            set
                            {
                                _isManagerRankRoom = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color.
                        /// </summary>
                        public string ManagerRankRoomColor
                        {
                            get
                            {
                                return this._managerRankRoomColor;
                            }
                            set
                            {
                                this._managerRankRoomColor = value;
                            }
                        }

                        /// <summary>
                        /// 房管是否显示舰队等级
                        /// </summary>
                        public bool IsManagerRankLord
                        {
                            // Lord-rank flag, off by default.
                            get
                            {
                                return _isManagerRankLord;
                            }
                            set
                            {
                                _isManagerRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color.
                        /// </summary>
                        public string ManagerRankLordColor
                        {
                            get
                            {
                                return this._managerRankLordColor;
                            }
                            set
                            {
                                this._managerRankLordColor = value;
                            }
                        }


                        /// <summary>
                        /// 房管是否显示用户tLower
                        /// </summary>
                        public bool IsManagerVIP
                        {
                            // VIP flag, off by default.
                            get
                            {
                                return _isManagerVIP;
                            }
                            set
                            {
                                _isManagerVIP = value;
                            }
                        }

                        /// <summary>
                        /// VIP color.
                        /// </summary>
                        public string ManagerVIPColor
                        {
                            get
                            {
                                return this._managerVIPColor;
                            }
                            set
                            {
                                this._managerVIPColor = value;
                            }
                        }



                        /// <summary>
                        /// 房管是否显示发送时间
                        /// </summary>
                        public bool IsManagerTime
                        {
                            // Time flag, off by default.
                            get
                            {
                                return _isManagerTime;
                            }
                            set
                            {
                                _isManagerTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color.
                        /// </summary>
                        public string ManagerTimeColor
                        {
                            get
                            {
                                return this._managerTimeColor;
                            }
                            set
                            {
                                this._managerTimeColor = value;
                            }
                        }


                        /// <summary>
                        /// 房管弹幕显示独立信息
                        /// </summary>
                        public bool IsManagerIndividual
                        {
                            // Individual flag, on by default.
                            get
                            {
                                return _isManagerIndividual;
                            }
                            set
                            {
                                _isManagerIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for manager messages.
                        /// </summary>
                        public string ManagerIndividualColor
                        {
                            get
                            {
                                return this._managerIndividualColor;
                            }
                            set
                            {
                                this._managerIndividualColor = value;
                            }
                        }



                        /// <summary>
                        /// 房管白认模板
                        /// </summary>
                        public string ManagerFormat
                        {
                            // Format text for managers, empty by default.
                            get
                            {
                                return this._managerFormat;
                            }
                            set
                            {
                                this._managerFormat = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// 积分打赏信息过滤
                    /// </summary>
                    public class Gift
                    {






                        #region 免费礼物

                        /// <summary>
                        /// 免费礼物模块
                        /// </summary>
                        private bool _isFreeGift = true;
                        /// <summary>
                        /// Free-gift template font. The free and paid blocks have the same set of
                        /// parts, each with its own flags, colors, font and format.
                        /// </summary>
                        private string _freeFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        /// <summary>
                        /// Giver icon flag for free gifts, on by default.
                        /// </summary>
                        private bool _isFreeUserIcon = true;

                        /// <summary>
                        /// Gift-name and count flags start on, each with its own color.
                        /// </summary>
                        private bool _isFreeName = true;
                        private string _freeNameColor = "#FFD3B92E";
                        private bool _isFreeNumber = true;
                        private string _freeNumberColor = "#FFE68F1C";

                        /// <summary>
                        /// Combo and giver-name flags start on, each with its own color.
                        /// </summary>
                        private bool _isFreeCombo = true;
                        private string _freeComboColor = "#FFEE9311";
                        private bool _isFreeUserName = true;
                        private string _freeUserNameColor = "#FF8DEFA3";
                        /// <summary>
                        /// 账号等级
                        /// </summary>
                        private bool _isFreeUserLevel;
                        /// <summary>
                        /// Level color for free gifts; its flag above starts off.
                        /// </summary>
                        private string _freeUserLevelColor = "#FF41C097";


                        /// <summary>
                        /// Separate from _isFreeRoomRank below. Each has its own color, and both
                        /// flags start off.
                        /// </summary>
                        private bool _isFreeUserRank;

                        /// <summary>
                        /// Eight-digit default color for the free user rank.
                        /// </summary>
                        private string _freeUserRankColor = "#FFFFFFFF";


                        /// <summary>
                        /// 粉丝牌级别
                        /// </summary>
                        private bool _isFreeRoomRank;

                        /// <summary>
                        /// Six hex digits, unlike most colors in this block.
                        /// </summary>
                        private string _freeRoomRankColor = "#B4AE89";


                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        private bool _isFreeRankLord;
                        /// <summary>
                        /// Lord-rank color for free gifts; its flag starts off.
                        /// </summary>
                        private string _freeRankLordColor = "#FFFFFFFF";

                        /// <summary>
                        /// 用户VIP等级
                        /// </summary>
                        private bool _isFreeVip;
                        /// <summary>
                        /// VIP color for free gifts, six hex digits.
                        /// </summary>
                        private string _freeVipColor = "#FF7F24";

                        /// <summary>
                        /// Time flag for free gifts, off by default, with its own color.
                        /// </summary>
                        private bool _isFreeTime;
                        private string _freeTimeColor = "#FFAFDCE6";

                        /// <summary>
                        /// Individual flag on, with its own color.
                        /// </summary>
                        private bool _isFreeIndividual = true;
                        private string _freeIndividualColor = "#FFB0CFE4";
                        /// <summary>
                        /// The field name begins with a capital F, unlike most fields; FreeFormat
                        /// is its only accessor.
                        /// </summary>
                        private string _FreeFormat = "";
                        #endregion

                        #region 付费礼物
                        /// <summary>
                        /// 是否显示付费信息
                        /// </summary>

                        private bool _isPayGift = true;
                        /// <summary>
                        /// Paid-gift template font. Its field names start with _Pay, except
                        /// _payIndividualColor.
                        /// </summary>
                        private string _PayFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";

                        /// <summary>
                        /// Giver icon flag for paid gifts, on by default.
                        /// </summary>
                        private bool _isPayUserIcon = true;

                        /// <summary>
                        /// Gift-name and count flags start on, each with its own color.
                        /// </summary>
                        private bool _isPayName = true;
                        private string _PayNameColor = "#FF62E94C";
                        private bool _isPayNumber = true;
                        private string _PayNumberColor = "#FF8DEFA3";

                        /// <summary>
                        /// Combo flag on, with its own color.
                        /// </summary>
                        private bool _isPayCombo = true;
                        private string _PayComboColor = "#FF35E020";

                        /// <summary>
                        /// Giver-name flag on, with its own color.
                        /// </summary>
                        private bool _isPayUserName = true;
                        private string _PayUserNameColor = "#FFBACF32";

                        /// <summary>
                        /// 账号等级
                        /// </summary>
                        private bool _isPayUserLevel;
                        /// <summary>
                        /// Level color for paid gifts; its flag starts off.
                        /// </summary>
                        private string _PayUserLevelColor = "#FF39A5CC";


                        /// <summary>
                        /// Separate from _isPayRoomRank, as in the free block.
                        /// </summary>
                        private bool _isPayUserRank;

                        /// <summary>
                        /// Eight-digit default color for the paid user rank.
                        /// </summary>
                        private string _PayUserRankColor = "#FFFFFFFF";


                        /// <summary>
                        /// 粉丝牌级别
                        /// </summary>
                        private bool _isPayRoomRank;

                        /// <summary>
                        /// Six hex digits, like the matching free-gift color.
                        /// </summary>
                        private string _PayRoomRankColor = "#B4AE89";


                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        private bool _isPayRankLord;
                        /// <summary>
                        /// Lord-rank color for paid gifts.
                        /// </summary>
                        private string _PayRankLordColor = "#FFFFFFFF";

                        /// <summary>
                        /// 用户VIP等级
                        /// </summary>
                        private bool _isPayVip;
                        /// <summary>
                        /// VIP color for paid gifts, six hex digits.
                        /// </summary>
                        private string _PayVipColor = "#FF7F24";

                        /// <summary>
                        /// Time flag for paid gifts, off by default, with its own color.
                        /// </summary>
                        private bool _isPayTime;
                        private string _PayTimeColor = "#FFAFDCE6";

                        /// <summary>
                        /// Individual flag on; its color field starts in lower case, unlike the
                        /// other pay fields.
                        /// </summary>
                        private bool _isPayIndividual = true;
                        private string _payIndividualColor = "#FFB0CFE4";
                        /// <summary>
                        /// Format text for paid gifts, empty by default.
                        /// </summary>
                        private string _PayFormat = "";
                        #endregion

                        #region 基础信息

                        /// <summary>
                        /// Gift menu flag, on by default.
                        /// </summary>
                        private bool _isGiftMenu = true;





                        /// <summary>
                        /// Merge flag, on by default.
                        /// </summary>
                        private bool _isGiftMerge = true;
                        /// <summary>
                        /// VIP-only flag for gifts, off by default; it is a field separate from the
                        /// same-named flags in the other groups.
                        /// </summary>
                        private bool _isOnlyVip ;
                        /// <summary>
                        /// IsShowFree starts on while IsShowPay starts off. Both are stored apart
                        /// from IsFreeGift and IsPayGift, which both start on, and no setter links
                        /// these four flags.
                        /// </summary>
                        private bool _isShowFree = true;
                        private bool _isShowPay;
                        /// <summary>
                        /// Cost threshold stored as a double, 1.0 by default.
                        /// </summary>
                        private double _cost = 1.0;







                        /// <summary>
                        /// 礼物菜单栏菜单
                        /// </summary>
                        public bool IsGiftMenu
                        {
                            // Gift menu flag; the setter stores it and does nothing more.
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
                        /// 是否显示免费礼物
                        /// </summary>
                        public bool IsFreeGift
                        {
                            // Free-gift template switch, on by default and independent of
                            // IsShowFree.
                            get
                            {
                                return _isFreeGift;
                            }
                            set
                            {
                                _isFreeGift = value;
                            }
                        }
                        /// <summary>
                        /// 免费信息字体
                        /// </summary>
                        public string FreeFont
                        {
                            // Font JSON text for free gifts.
                            get
                            {
                                return this._freeFont;
                            }
                            set
                            {
                                this._freeFont = value;
                            }
                        }


                        /// <summary>
                        /// 是否显示送礼者徽章
                        /// </summary>
                        public bool IsFreeUserIcon
                        {
                            // Giver icon flag for free gifts.
                            get
                            {
                                return _isFreeUserIcon;
                            }
                            set
                            {
                                _isFreeUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示礼物名
                        /// </summary>
                        public bool IsFreeName
                        {
                            // Gift-name flag for free gifts.
                            get
                            {
                                return _isFreeName;
                            }
                            set
                            {
                                _isFreeName = value;
                            }
                        }

                        /// <summary>
                        /// Gift-name color for free gifts.
                        /// </summary>
                        public string FreeNameColor
                        {
                            get
                            {
                                return this._freeNameColor;
                            }
                            set
                            {
                                this._freeNameColor = value;
                            }
                        }

                        //是否显示赠送数量
                        public bool IsFreeNumber
                        {
                            // Count flag for free gifts, on by default.
                            get
                            {
                                return _isFreeNumber;
                            }
                            set
                            {
                                _isFreeNumber = value;
                            }
                        }

                        /// <summary>
                        /// Count color for free gifts.
                        /// </summary>
                        public string FreeNumberColor
                        {
                            get
                            {
                                return this._freeNumberColor;
                            }
                            set
                            {
                                this._freeNumberColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示连击数量
                        /// </summary>
                        public bool IsFreeCombo
                        {
                            // Combo flag for free gifts.
                            get
                            {
                                return _isFreeCombo;
                            }
                            set
                            {
                                _isFreeCombo = value;
                            }
                        }

                        /// <summary>
                        /// Combo color for free gifts.
                        /// </summary>
                        public string FreeComboColor
                        {
                            get
                            {
                                return this._freeComboColor;
                            }
                            set
                            {
                                this._freeComboColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者昵称
                        /// </summary>
                        public bool IsFreeUserName
                        {
                            // Giver-name flag for free gifts.
                            get
                            {
                                return _isFreeUserName;
                            }
                            set
                            {
                                _isFreeUserName = value;
                            }
                        }

                        /// <summary>
                        /// Giver-name color for free gifts.
                        /// </summary>
                        public string FreeUserNameColor
                        {
                            get
                            {
                                return this._freeUserNameColor;
                            }
                            set
                            {
                                this._freeUserNameColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者账户等级
                        /// </summary>
                        public bool IsFreeUserLevel
                        {
                            // Level flag for free gifts, off by default.
                            get
                            {
                                return _isFreeUserLevel;
                            }
                            set
                            {
                                _isFreeUserLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color for free gifts.
                        /// </summary>
                        public string FreeUserLevelColor
                        {
                            get
                            {
                                return this._freeUserLevelColor;
                            }
                            set
                            {
                                this._freeUserLevelColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者粉丝牌级别
                        /// </summary>
                        public bool IsFreeUserRank
                        {
                            // User-rank flag; it is separate from IsFreeRoomRank.
                            get
                            {
                                return _isFreeUserRank;
                            }
                            set
                            {
                                _isFreeUserRank = value;
                            }
                        }

                        /// <summary>
                        /// User-rank color for free gifts.
                        /// </summary>
                        public string FreeUserRankColor
                        {
                            get
                            {
                                return this._freeUserRankColor;
                            }
                            set
                            {
                                this._freeUserRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝徽章
                        /// </summary>
                        public bool IsFreeRoomRank
                        {
                            // Room-rank flag for free gifts.
                            get
                            {
                                return _isFreeRoomRank;
                            }
                            set
                            {
                                _isFreeRoomRank = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color, six hex digits by default.
                        /// </summary>
                        public string FreeRoomRankColor
                        {
                            get
                            {
                                return this._freeRoomRankColor;
                            }
                            set
                            {
                                this._freeRoomRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝舰队等级
                        /// </summary>
                        public bool IsFreeRankLord
                        {
                            // Lord-rank flag for free gifts.
                            get
                            {
                                return _isFreeRankLord;
                            }
                            set
                            {
                                _isFreeRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color for free gifts.
                        /// </summary>
                        public string FreeRankLordColor
                        {
                            get
                            {
                                return this._freeRankLordColor;
                            }
                            set
                            {
                                this._freeRankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者vip等级
                        /// </summary>
                        public bool IsFreeVip
                        {
                            // VIP flag for free gifts.
                            get
                            {
                                return _isFreeVip;
                            }
                            set
                            {
                                _isFreeVip = value;
                            }
                        }

                        /// <summary>
                        /// VIP color for free gifts.
                        /// </summary>
                        public string FreeVipColor
                        {
                            get
                            {
                                return this._freeVipColor;
                            }
                            set
                            {
                                this._freeVipColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼时间
                        /// </summary>
                        public bool IsFreeTime
                        {
                            // Time flag for free gifts.
                            get
                            {
                                return _isFreeTime;
                            }
                            set
                            {
                                _isFreeTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color for free gifts.
                        /// </summary>
                        public string FreeTimeColor
                        {
                            get
                            {
                                return this._freeTimeColor;
                            }
                            set
                            {
                                this._freeTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示独立信息
                        /// </summary>
                        public bool IsFreeIndividual
                        {
                            // Individual flag for free gifts, on by default.
                            get
                            {
                                return _isFreeIndividual;
                            }
                            set
                            {
                                _isFreeIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for free gifts.
                        /// </summary>
                        public string FreeIndividualColor
                        {
                            get
                            {
                                return this._freeIndividualColor;
                            }
                            set
                            {
                                this._freeIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// 自认模板
                        /// </summary>
                        public string FreeFormat
                        {
                            // Reads _FreeFormat, the capital-F field.
                            get
                            {
                                return this._FreeFormat;
                            }
                            set
                            {
                                this._FreeFormat = value;
                            }
                        }



                        //付费信息


                        /// <summary>
                        /// 是否显示付费礼物
                        /// </summary>
                        public bool IsPayGift
                        {
                            // Paid-gift template switch, on by default, while IsShowPay starts
                            // off.
                            get
                            {
                                return _isPayGift;
                            }
                            set
                            {
                                _isPayGift = value;
                            }
                        }
                        /// <summary>
                        /// 付费信息字体
                        /// </summary>
                        public string PayFont
                        {
                            // Font JSON text for paid gifts.
                            get
                            {
                                return this._PayFont;
                            }
                            set
                            {
                                this._PayFont = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者徽章
                        /// </summary>
                        public bool IsPayUserIcon
                        {
                            // Giver icon flag for paid gifts.
                            get
                            {
                                return _isPayUserIcon;
                            }
                            set
                            {
                                _isPayUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示礼物名
                        /// </summary>
                        public bool IsPayName
                        {
                            // Gift-name flag for paid gifts.
                            get
                            {
                                return _isPayName;
                            }
                            set
                            {
                                _isPayName = value;
                            }
                        }

                        /// <summary>
                        /// Gift-name color for paid gifts.
                        /// </summary>
                        public string PayNameColor
                        {
                            get
                            {
                                return this._PayNameColor;
                            }
                            set
                            {
                                this._PayNameColor = value;
                            }
                        }

                        //是否显示赠送数量
                        public bool IsPayNumber
                        {
                            // Count flag for paid gifts.
                            get
                            {
                                return _isPayNumber;
                            }
                            set
                            {
                                _isPayNumber = value;
                            }
                        }

                        /// <summary>
                        /// Count color for paid gifts.
                        /// </summary>
                        public string PayNumberColor
                        {
                            get
                            {
                                return this._PayNumberColor;
                            }
                            set
                            {
                                this._PayNumberColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示连击数量
                        /// </summary>
                        public bool IsPayCombo
                        {
                            // Combo flag for paid gifts.
                            get
                            {
                                return _isPayCombo;
                            }
                            set
                            {
                                _isPayCombo = value;
                            }
                        }

                        /// <summary>
                        /// Combo color for paid gifts.
                        /// </summary>
                        public string PayComboColor
                        {
                            get
                            {
                                return this._PayComboColor;
                            }
                            set
                            {
                                this._PayComboColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者昵称
                        /// </summary>
                        public bool IsPayUserName
                        {
                            // Giver-name flag for paid gifts.
                            get
                            {
                                return _isPayUserName;
                            }
                            set
                            {
                                _isPayUserName = value;
                            }
                        }

                        /// <summary>
                        /// Giver-name color for paid gifts.
                        /// </summary>
                        public string PayUserNameColor
                        {
                            get
                            {
                                return this._PayUserNameColor;
                            }
                            set
                            {
                                this._PayUserNameColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者账户等级
                        /// </summary>
                        public bool IsPayUserLevel
                        {
                            // Level flag for paid gifts, off by default.
                            get
                            {
                                return _isPayUserLevel;
                            }
                            set
                            {
                                _isPayUserLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color for paid gifts.
                        /// </summary>
                        public string PayUserLevelColor
                        {
                            get
                            {
                                return this._PayUserLevelColor;
                            }
                            set
                            {
                                this._PayUserLevelColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者粉丝牌级别
                        /// </summary>
                        public bool IsPayUserRank
                        {
                            // User-rank flag for paid gifts.
                            get
                            {
                                return _isPayUserRank;
                            }
                            set
                            {
                                _isPayUserRank = value;
                            }
                        }

                        /// <summary>
                        /// User-rank color for paid gifts.
                        /// </summary>
                        public string PayUserRankColor
                        {
                            get
                            {
                                return this._PayUserRankColor;
                            }
                            set
                            {
                                this._PayUserRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝徽章
                        /// </summary>
                        public bool IsPayRoomRank
                        {
                            // Room-rank flag for paid gifts.
                            get
                            {
                                return _isPayRoomRank;
                            }
                            set
                            {
                                _isPayRoomRank = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color for paid gifts.
                        /// </summary>
                        public string PayRoomRankColor
                        {
                            get
                            {
                                return this._PayRoomRankColor;
                            }
                            set
                            {
                                this._PayRoomRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝舰队等级
                        /// </summary>
                        public bool IsPayRankLord
                        {
                            // Lord-rank flag for paid gifts.
                            get
                            {
                                return _isPayRankLord;
                            }
                            set
                            {
                                _isPayRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color for paid gifts.
                        /// </summary>
                        public string PayRankLordColor
                        {
                            get
                            {
                                return this._PayRankLordColor;
                            }
                            set
                            {
                                this._PayRankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼者vip等级
                        /// </summary>
                        public bool IsPayVip
                        {
                            // VIP flag for paid gifts.
                            get
                            {
                                return _isPayVip;
                            }
                            set
                            {
                                _isPayVip = value;
                            }
                        }

                        /// <summary>
                        /// VIP color for paid gifts.
                        /// </summary>
                        public string PayVipColor
                        {
                            get
                            {
                                return this._PayVipColor;
                            }
                            set
                            {
                                this._PayVipColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示送礼时间
                        /// </summary>
                        public bool IsPayTime
                        {
                            // Time flag for paid gifts.
                            get
                            {
                                return _isPayTime;
                            }
                            set
                            {
                                _isPayTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color for paid gifts.
                        /// </summary>
                        public string PayTimeColor
                        {
                            get
                            {
                                return this._PayTimeColor;
                            }
                            set
                            {
                                this._PayTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示独立信息
                        /// </summary>
                        public bool IsPayIndividual
                        {
                            // Individual flag for paid gifts.
                            get
                            {
                                return _isPayIndividual;
                            }
                            set
                            {
                                _isPayIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Maps to _payIndividualColor, the lower-case field name.
                        /// </summary>
                        public string PayIndividualColor
                        {
                            get
                            {
                                return this._payIndividualColor;
                            }
                            set
                            {
                                this._payIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// 自认模板
                        /// </summary>
                        public string PayFormat
                        {
                            // Format text for paid gifts.
                            get
                            {
                                return this._PayFormat;
                            }
                            set
                            {
                                this._PayFormat = value;
                            }
                        }







                        /// <summary>
                        /// 没有独立信息的充值归类
                        /// </summary>
                        public bool IsGiftMerge
                        {
                            // Merge flag, on by default.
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
                        /// 只显示会员的礼物弹幕
                        /// </summary>
                        public bool IsOnlyVip
                        {
                            // VIP-only flag for gifts, off by default.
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
                        /// 是否显示免费礼物
                        /// </summary>
                        public bool IsShowFree
                        {
                            // Show-free flag, on by default.
                            get
                            {
                                return _isShowFree;
                            }
                            set
                            {
                                _isShowFree = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示付费礼物
                        /// </summary>
                        public bool IsShowPay
                        {
                            // Show-pay flag, off by default.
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
                        /// 价值
                        /// </summary>
                        public double Cost
                        {
                            // Plain double with no range check. Zero, negative, NaN or infinity
                            // are stored unchanged; the default is 1.0.
                            get
                            {
                                return _cost;
                            }
                            set
                            {
                                _cost = value;
                            }
                        }

                        #endregion

                        #region 筛选字段定义
                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        private bool _isRoleFilter;

                        /// <summary>
                        /// 允许主播显示弹幕
                        /// </summary>
                        private bool _isAnchorFilter;

                        /// <summary>
                        /// 允许房管显示弹幕
                        /// </summary>
                        private bool _isManagerFilter;

                        /// <summary>
                        /// 允许舰队显示弹幕
                        /// </summary>
                        private bool _isSuperFilter;

                        /// <summary>
                        /// 允许观众显示弹幕
                        /// </summary>
                        private bool _isAudiFilter;


                        /// <summary>
                        /// 正常礼物 - 最低等级需求弹幕
                        /// </summary>
                        private bool _isMinLevel;

                        /// <summary>
                        /// 正常礼物 - 最低等级需求弹幕
                        /// </summary>
                        private string _minLevel = "";

                        /// <summary>
                        /// A new list is created for each Gift. The property returns this same
                        /// reference, as in Danmu.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();


                        /// <summary>
                        /// 含有屏蔽词的弹幕
                        /// </summary>
                        private bool _isShieldWords;
                        /// <summary>
                        /// Shield words kept as one string, paired with _isShieldWords; nothing
                        /// here splits it.
                        /// </summary>
                        private string _shieldWords = "";

                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        public bool IsRoleFilter
                        {
                            // Role filter master flag for gifts. It belongs to Gift alone and does
                            // not share state with the Danmu flag of the same name.
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        public bool IsAnchorFilter
                        {
                            // Anchor allow flag for gifts, off by default.
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        public bool IsManagerFilter
                        {
                            // Manager allow flag for gifts, off by default.
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        public bool IsSuperFilter
                        {
                            // Super allow flag for gifts, off by default.
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        public bool IsAudiFilter
                        {
                            // Audience allow flag for gifts, off by default.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public bool IsMinLevel
                        {
                            // Minimum-level flag for gifts, off by default.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public String MinLevel
                        {
                            // A string, empty by default, and separate from MinLevelList.
                            get
                            {
                                return _minLevel;
                            }
                            set
                            {
                                _minLevel = value;
                            }
                        }

                        /// <summary>
                        /// Returns the per-instance list itself, not a copy.
                        /// </summary>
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

                        /// <summary>
                        /// 屏蔽包含词弹幕
                        /// </summary>
                        public bool IsShieldWords
                        {
                            // Shield flag, off by default.
                            get
                            {
                                return _isShieldWords;
                            }
                            set
                            {
                                _isShieldWords = value;
                            }
                        }
                        /// <summary>
                        /// Returns the shield string exactly as stored.
                        /// </summary>
                        public string ShieldWords
                        {
                            get
                            {
                                return _shieldWords;
                            }
                            set
                            {
                                _shieldWords = value;
                            }
                        }



                        #endregion
                    }

                    /// <summary>
                    /// 上舰信息过滤
                    /// </summary>
                    public class Join
                    {


                        #region 字段定义 - 菜单栏说明

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        private bool _isJoinMenu;
                        #endregion

                        #region 字段定义 - 信息过滤
                        /// <summary>
                        /// 是否显示上舰信息
                        /// </summary>
                        private bool _isJoin = true;

                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        private string _joinFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";


                        /// <summary>
                        /// Join template. The icon and user flags start on; the role, vehicle,
                        /// action, level, rank, lord, VIP and time flags start off, each with its
                        /// own color.
                        /// </summary>
                        private bool _isUserIcon = true;
                        /// <summary>
                        /// 是否显示上舰者角色
                        /// </summary>
                        private bool _isRole;
                        /// <summary>
                        /// Role color for join messages, eight hex digits.
                        /// </summary>
                        private string _roleColor = "#FFFFFFFF";

                        /// <summary>
                        /// User flag on, with its own color.
                        /// </summary>
                        private bool _isUser = true;
                        private string _userColor = "#FFE9DA90";

                        /// <summary>
                        /// 是否显示上舰工具
                        /// </summary>
                        private bool _isVehicle;
                        /// <summary>
                        /// Vehicle color for join messages.
                        /// </summary>
                        private string _vehicleColor = "#FF57A8AB";

                        /// <summary>
                        /// 是否显示动作
                        /// </summary>
                        private bool _isJoinAct;
                        /// <summary>
                        /// Action color for join messages.
                        /// </summary>
                        private string _joinActColor = "#FF3FC143";


                        /// <summary>
                        /// 账号等级
                        /// </summary>
                        private bool _isLevel;
                        /// <summary>
                        /// Level color for join messages.
                        /// </summary>
                        private string _levelColor = "#FFC6A73B";

                        /// <summary>
                        /// 上舰者粉丝牌等级
                        /// </summary>
                        private bool _isRank;
                        /// <summary>
                        /// _isRank and _isRoomRank are separate flags, and their colors use the
                        /// same default literal.
                        /// </summary>
                        private string _rankColor = "#FFE09268";


                        /// <summary>
                        /// 是否显示上舰者粉丝徽章
                        /// </summary>
                        private bool _isRoomRank;
                        /// <summary>
                        /// Room-rank color for join messages.
                        /// </summary>
                        private string _roomRankColor = "#FFE09268";

                        /// <summary>
                        /// 是否显示上舰者粉丝牌级别
                        /// </summary>
                        private bool _isRankLord;
                        /// <summary>
                        /// Lord-rank color for join messages.
                        /// </summary>
                        private string _rankLordColor = "#FF2BD149";

                        /// <summary>
                        /// 是否显示上舰者Vip
                        /// </summary>
                        private bool _isVip;
                        /// <summary>
                        /// VIP color, six hex digits.
                        /// </summary>
                        private string _vipColor = "#FF7F24";

                        /// <summary>
                        /// 是否显示上舰时间
                        /// </summary>
                        private bool _isJoinTime;
                        /// <summary>
                        /// Time color for join messages.
                        /// </summary>
                        private string _joinTimeColor = "#FF43B4C2";

                        /// <summary>
                        /// 是否显示上舰者独立信息
                        /// </summary>
                        private bool _isJoinIndividual = true;
                        /// <summary>
                        /// Individual color for join messages; the individual flag above starts on.
                        /// </summary>
                        private string _joinIndividualColor = "#FFB0CFE4";
                        /// <summary>
                        /// Format text for join messages, empty by default.
                        /// </summary>
                        private string _joinFormat = "";
                        #endregion

                        #region 字段定义 - 续费模版过滤
                        /// <summary>
                        /// 是否显示续费信息
                        /// </summary>
                        private bool _isSuper = true;
                        /// <summary>
                        /// 续费目标配置字符串
                        /// </summary>
                        private string _superFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";

                        /// <summary>
                        /// 是否显示上舰者徽章
                        /// </summary>
                        private bool _isSuperUserIcon = true;

                        /// <summary>
                        /// Renewal block. The role, user, icon and individual flags start on, and
                        /// the time flag starts off.
                        /// </summary>
                        private bool _isSuperRole = true;
                        private string _superRoleColor = "#FFFFFFFF";


                        /// <summary>
                        /// User flag for the renewal block, with its own color.
                        /// </summary>
                        private bool _isSuperUser = true;
                        private string _superUserColor = "#FFF37242";


                        /// <summary>
                        /// 上舰时间
                        /// </summary>
                        private bool _isSuperJoinTime;
                        /// <summary>
                        /// Holds a color string, not a time. SuperJoinTimeColor reads and writes
                        /// it, while the flag for the same part is _isSuperJoinTime.
                        /// </summary>
                        private string _superJoinTime = "#FF43B4C2";
                        /// <summary>
                        /// Format text for the renewal block, separate from Danmu's SuperFormat.
                        /// </summary>
                        private string _superFormat = "";
                        /// <summary>
                        /// Individual flag for the renewal block, on by default, with its own
                        /// color.
                        /// </summary>
                        private bool _isSuperJoinIndividual = true;
                        private string _superJoinIndividualColor = "#FFFA8560";
                        #endregion

                        #region 筛选字段定义
                        /// <summary>
                        /// 筛选
                        /// </summary>
                        private bool _isFilter;


                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        private bool _isOnlyVip;

                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        private bool _isRoleFilter;

                        /// <summary>
                        /// 允许主播显示弹幕
                        /// </summary>
                        private bool _isAnchorFilter;

                        /// <summary>
                        /// 允许房管显示弹幕
                        /// </summary>
                        private bool _isManagerFilter;

                        /// <summary>
                        /// 允许舰队显示弹幕
                        /// </summary>
                        private bool _isSuperFilter;

                        /// <summary>
                        /// 允许观众显示弹幕
                        /// </summary>
                        private bool _isAudiFilter;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private bool _isLevelLimit;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private string _levelLimit = "";

                        /// <summary>
                        /// A new list is created for each Join, and MinLevelList returns this same
                        /// reference.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        #endregion

                        #region 菜单栏说明对应操作封装 - 基接口封装

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        public bool IsJoinMenu
                        {
                            // Join menu flag, off by default.
                            get
                            {
                                return this._isJoinMenu;
                            }
                            set
                            {
                                this._isJoinMenu = value;
                            }
                        }
                        #endregion

                        #region 信息过滤对应操作封装 - 基接口封装
                        /// <summary>
                        /// 是否显示上舰信息
                        /// </summary>
                        public bool IsJoin
                        {
                            // Join template switch, on by default.
                            get
                            {
                                return this._isJoin;
                            }
                            set
                            {
                                this._isJoin = value;
                            }
                        }
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        public string JoinFont
                        {
                            // Font JSON text for join messages.
                            get
                            {
                                return this._joinFont;
                            }
                            set
                            {
                                this._joinFont = value;
                            }
                        }

                        /// <summary>
                        /// User icon flag for join messages.
                        /// </summary>
                        public bool IsUserIcon
                        {
                            get
                            {
                                return this._isUserIcon;
                            }
                            set
                            {
                                this._isUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰者角色
                        /// </summary>
                        public bool IsRole
                        {
                            // Role flag for join messages, off by default.
                            get
                            {
                                return this._isRole;
                            }
                            set
                            {
                                this._isRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for join messages.
                        /// </summary>
                        public string RoleColor
                        {
                            get
                            {
                                return this._roleColor;
                            }
                            set
                            {
                                this._roleColor = value;
                            }
                        }

                        /// <summary>
                        /// User flag for join messages, on by default.
                        /// </summary>
                        public bool IsUser
                        {
                            get
                            {
                                return this._isUser;
                            }
                            set
                            {
                                this._isUser = value;
                            }
                        }

                        /// <summary>
                        /// User color for join messages.
                        /// </summary>
                        public string UserColor
                        {
                            get
                            {
                                return this._userColor;
                            }
                            set
                            {
                                this._userColor = value;
                            }
                        }


                        /// <summary>
                        /// 是否显示上舰工具
                        /// </summary>
                        public bool IsVehicle
                        {
                            // Vehicle flag, off by default.
                            get
                            {
                                return this._isVehicle;
                            }
                            set
                            {
                                this._isVehicle = value;
                            }
                        }

                        /// <summary>
                        /// Vehicle color.
                        /// </summary>
                        public string VehicleColor
                        {
                            get
                            {
                                return this._vehicleColor;
                            }
                            set
                            {
                                this._vehicleColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示动作
                        /// </summary>
                        public bool IsJoinAct
                        {
                            // Action flag, off by default.
                            get
                            {
                                return this._isJoinAct;
                            }
                            set
                            {
                                this._isJoinAct = value;
                            }
                        }

                        /// <summary>
                        /// Action color.
                        /// </summary>
                        public string JoinActColor
                        {
                            get
                            {
                                return this._joinActColor;
                            }
                            set
                            {
                                this._joinActColor = value;
                            }
                        }


                        /// <summary>
                        /// 是否显示账号等级
                        /// </summary>
                        public bool IsLevel
                        {
                            // Level flag for join messages.
                            get
                            {
                                return this._isLevel;
                            }
                            set
                            {
                                this._isLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color for join messages.
                        /// </summary>
                        public string LevelColor
                        {
                            get
                            {
                                return this._levelColor;
                            }
                            set
                            {
                                this._levelColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰者粉丝牌等级
                        /// </summary>
                        public bool IsRank
                        {
                            // Rank flag, independent of IsRoomRank.
                            get
                            {
                                return this._isRank;
                            }
                            set
                            {
                                this._isRank = value;
                            }
                        }

                        /// <summary>
                        /// Rank color for join messages.
                        /// </summary>
                        public string RankColor
                        {
                            get
                            {
                                return this._rankColor;
                            }
                            set
                            {
                                this._rankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝徽章
                        /// </summary>
                        public bool IsRoomRank
                        {
                            // Room-rank flag for join messages.
                            get
                            {
                                return _isRoomRank;
                            }
                            set
                            {
                                _isRoomRank = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color for join messages.
                        /// </summary>
                        public string RoomRankColor
                        {
                            get
                            {
                                return this._roomRankColor;
                            }
                            set
                            {
                                this._roomRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        public bool IsRankLord
                        {
                            // Lord-rank flag for join messages.
                            get
                            {
                                return this._isRankLord;
                            }
                            set
                            {
                                this._isRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color for join messages.
                        /// </summary>
                        public string RankLordColor
                        {
                            get
                            {
                                return this._rankLordColor;
                            }
                            set
                            {
                                this._rankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示Vip
                        /// </summary>
                        public bool IsVip
                        {
                            // VIP flag for join messages.
                            get
                            {
                                return this._isVip;
                            }
                            set
                            {
                                this._isVip = value;
                            }
                        }

                        /// <summary>
                        /// VIP color for join messages.
                        /// </summary>
                        public string VipColor
                        {
                            get
                            {
                                return this._vipColor;
                            }
                            set
                            {
                                this._vipColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰时间
                        /// </summary>
                        public bool IsJoinTime
                        {
                            // Time flag for join messages.
                            get
                            {
                                return this._isJoinTime;
                            }
                            set
                            {
                                this._isJoinTime = value;
                            }
                        }
                        /// <summary>
                        /// Time color for join messages.
                        /// </summary>
                        public string JoinTimeColor
                        {
                            get
                            {
                                return this._joinTimeColor;
                            }
                            set
                            {
                                this._joinTimeColor = value;
                            }
                        }
                        /// <summary>
                        /// 是否显示上舰者独立信息
                        /// </summary>
                        public bool IsJoinIndividual
                        {
                            // Individual flag for join messages.
                            get
                            {
                                return _isJoinIndividual;
                            }
                            set
                            {
                                _isJoinIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for join messages.
                        /// </summary>
                        public string JoinIndividualColor
                        {
                            get
                            {
                                return this._joinIndividualColor;
                            }
                            set
                            {
                                this._joinIndividualColor = value;
                            }
                        }


                        /// <summary>
                        /// 上舰自认模板
                        /// </summary>
                        public string JoinFormat
                        {
                            // Format text for join messages.
                            get
                            {
                                return _joinFormat;
                            }
                            set
                            {
                                _joinFormat = value;
                            }
                        }

                        #endregion

                        #region 续费模版过滤对应操作封装 - 基接口封装

                        /// <summary>
                        /// 是否显示续费信息
                        /// </summary>
                        public bool IsSuper
                        {
                            // Renewal block switch, on by default and independent of IsJoin.
                            get
                            {
                                return _isSuper;
                            }
                            set
                            {
                                _isSuper = value;
                            }
                        }

                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        public string SuperFont
                        {
                            // Font JSON text for the renewal block.
                            get
                            {
                                return _superFont;
                            }
                            set
                            {
                                _superFont = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰者徽章
                        /// </summary>
                        public bool IsSuperUserIcon
                        {
                            // Icon flag for the renewal block.
                            get
                            {
                                return this._isSuperUserIcon;
                            }
                            set
                            {
                                this._isSuperUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰者头衔
                        /// </summary>
                        public bool IsSuperRole
                        {
                            // Role flag for the renewal block.
                            get
                            {
                                return _isSuperRole;
                            }
                            set
                            {
                                _isSuperRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for the renewal block.
                        /// </summary>
                        public string SuperRoleColor
                        {
                            get
                            {
                                return this._superRoleColor;
                            }
                            set
                            {
                                this._superRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示上舰者昵称
                        /// </summary>
                        public bool IsSuperUser
                        {
                            // User flag for the renewal block.
                            get
                            {
                                return _isSuperUser;
                            }
                            set
                            {
                                _isSuperUser = value;
                            }
                        }
                        /// <summary>
                        /// User color for the renewal block.
                        /// </summary>
                        public string SuperUserColor
                        {
                            get
                            {
                                return this._superUserColor;
                            }
                            set
                            {
                                this._superUserColor = value;
                            }
                        }


                        /// <summary>
                        /// 是否显示续费时间
                        /// </summary>
                        public bool IsSuperJoinTime
                        {
                            // Time flag for the renewal block.
                            get
                            {
                                return _isSuperJoinTime;
                            }
                            set
                            {
                                _isSuperJoinTime = value;
                            }
                        }

                        /// <summary>
                        /// Backed by _superJoinTime; despite that field's name, the value is a
                        /// color string.
                        /// </summary>
                        public string SuperJoinTimeColor
                        {
                            get
                            {
                                return this._superJoinTime;
                            }
                            set
                            {
                                this._superJoinTime = value;
                            }
                        }

                        /// <summary>
                        /// Format text for the renewal block.
                        /// </summary>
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
                        /// 是否显示上舰者独立信息
                        /// </summary>
                        public bool IsSuperJoinIndividual
                        {
                            // Individual flag for the renewal block.
                            get
                            {
                                return _isSuperJoinIndividual;
                            }
                            set
                            {
                                _isSuperJoinIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for the renewal block.
                        /// </summary>
                        public string SuperJoinIndividualColor
                        {
                            get
                            {
                                return this._superJoinIndividualColor;
                            }
                            set
                            {
                                this._superJoinIndividualColor = value;
                            }
                        }
                        #endregion


                        #region 筛选信息过滤对应操作封装 - 基接口封装

                        /// <summary>
                        /// 筛选
                        /// </summary>
                        public bool IsFilter
                        {
                            // Filter master flag, off by default. Follow has one too, but SignIn
                            // does not.
                            get
                            {
                                return _isFilter;
                            }
                            set
                            {
                                _isFilter = value;
                            }
                        }

                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        public bool IsOnlyVip
                        {
                            // VIP-only flag for join messages, off by default.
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
                        /// 限制弹幕角色类型
                        /// </summary>
                        public bool IsRoleFilter
                        {
                            // Role filter flag for join messages.
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        public bool IsAnchorFilter
                        {
                            // Anchor allow flag for join messages.
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        public bool IsManagerFilter
                        {
                            // Manager allow flag for join messages.
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        public bool IsSuperFilter
                        {
                            // Super allow flag for join messages.
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        public bool IsAudiFilter
                        {
                            // Audience allow flag for join messages.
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
                        /// 最低等级需求
                        /// </summary>
                        public bool IsLevelLimit
                        {
                            // Named IsLevelLimit here, where Danmu and Gift use IsMinLevel.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public String LevelLimit
                        {
                            // A string, empty by default, and separate from MinLevelList.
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
                        /// Returns the per-instance list, so edits through it change this Join
                        /// directly.
                        /// </summary>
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
                    /// 引流信息过滤
                    /// </summary>
                    public  class Follow
                    {


                        #region 字段定义 - 菜单栏说明

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        private bool _isFollowMenu;
                        #endregion

                        #region 字段定义 - 信息过滤
                        /// <summary>
                        /// 是否显示引流信息
                        /// </summary>
                        private bool _isContent = true;
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";


                        /// <summary>
                        /// Follow template. The icon and user flags start on; the role, level,
                        /// rank, room-rank, lord, VIP and time flags start off.
                        /// </summary>
                        private bool _isUserIcon = true;
                        /// <summary>
                        /// 是否显示关注者角色
                        /// </summary>
                        private bool _isRole;
                        /// <summary>
                        /// Role color for follow messages.
                        /// </summary>
                        private string _roleColor = "#FFFFFFFF";

                        /// <summary>
                        /// User flag on, with its own color.
                        /// </summary>
                        private bool _isUser = true;
                        private string _userColor = "#FFE1D745";


                        /// <summary>
                        /// 账号等级
                        /// </summary>
                        private bool _isLevel;
                        /// <summary>
                        /// Level color for follow messages.
                        /// </summary>
                        private string _levelColor = "#FF8FD937";

                        /// <summary>
                        /// 关注者粉丝牌级别
                        /// </summary>
                        private bool _isRank;
                        /// <summary>
                        /// Rank color for follow messages, eight hex digits.
                        /// </summary>
                        private string _rankColor = "#FFFFFFFF";


                        /// <summary>
                        /// 是否显示关注者粉丝徽章
                        /// </summary>
                        private bool _isRoomRank;
                        /// <summary>
                        /// Room-rank color for follow messages.
                        /// </summary>
                        private string _roomRankColor = "#FF27DAA0";

                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        private bool _isRankLord;
                        /// <summary>
                        /// Lord-rank color for follow messages.
                        /// </summary>
                        private string _rankLordColor = "#FFEF8D10";

                        /// <summary>
                        /// 粉丝牌vip
                        /// </summary>
                        private bool _isVip;
                        /// <summary>
                        /// VIP color; here it has eight hex digits, unlike the six-digit VIP colors
                        /// in Join and Gift.
                        /// </summary>
                        private string _vipColor = "#FFFF7F24";


                        /// <summary>
                        /// 是否显示引流时间
                        /// </summary>
                        private bool _isFollowTime;
                        /// <summary>
                        /// Time color for follow messages.
                        /// </summary>
                        private string _followTimeColor = "#FF43B4C2";
                        /// <summary>
                        /// Format text for follow messages, empty by default.
                        /// </summary>
                        private string _followFormat = "";
                        /// <summary>
                        /// 是否显示关注者独立信息
                        /// </summary>
                        private bool _isFollowIndividual = true;
                        /// <summary>
                        /// Individual color for follow messages; its flag starts on.
                        /// </summary>
                        private string _followIndividualColor = "#FFB0CFE4";
                        #endregion

                        #region 筛选字段定义
                        /// <summary>
                        /// 筛选
                        /// </summary>
                        private bool _isFilter;


                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        private bool _isOnlyVip;

                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        private bool _isRoleFilter;

                        /// <summary>
                        /// 允许主播显示弹幕
                        /// </summary>
                        private bool _isAnchorFilter;

                        /// <summary>
                        /// 允许房管显示弹幕
                        /// </summary>
                        private bool _isManagerFilter;

                        /// <summary>
                        /// 允许舰队显示弹幕
                        /// </summary>
                        private bool _isSuperFilter;

                        /// <summary>
                        /// 允许观众显示弹幕
                        /// </summary>
                        private bool _isAudiFilter;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private bool _isLevelLimit;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private string _levelLimit = "";

                        /// <summary>
                        /// A new list is created for each Follow, exposed by reference through
                        /// MinLevelList.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        #endregion
                        #region 菜单栏说明对应操作封装 - 基接口封装

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        public bool IsFollowMenu
                        {
                            // Follow menu flag, off by default.
                            get
                            {
                                return this._isFollowMenu;
                            }
                            set
                            {
                                this._isFollowMenu = value;
                            }
                        }
                        #endregion

                        #region 信息过滤对应操作封装 - 基接口封装
                        /// <summary>
                        /// 是否显示引流信息
                        /// </summary>
                        public bool IsContent
                        {
                            // Follow template switch, on by default.
                            get
                            {
                                return this._isContent;
                            }
                            set
                            {
                                this._isContent = value;
                            }
                        }
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        public string ContentFont
                        {
                            // Font JSON text for follow messages.
                            get
                            {
                                return this._contentFont;
                            }
                            set
                            {
                                this._contentFont = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示关注者徽章
                        /// </summary>
                        public bool IsUserIcon
                        {
                            // Icon flag for follow messages.
                            get
                            {
                                return this._isUserIcon;
                            }
                            set
                            {
                                this._isUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示关注者角色
                        /// </summary>
                        public bool IsRole
                        {
                            // Role flag for follow messages.
                            get
                            {
                                return this._isRole;
                            }
                            set
                            {
                                this._isRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for follow messages.
                        /// </summary>
                        public string RoleColor
                        {
                            get
                            {
                                return this._roleColor;
                            }
                            set
                            {
                                this._roleColor = value;
                            }
                        }

                        /// <summary>
                        /// User flag for follow messages.
                        /// </summary>
                        public bool IsUser
                        {
                            get
                            {
                                return this._isUser;
                            }
                            set
                            {
                                this._isUser = value;
                            }
                        }

                        /// <summary>
                        /// User color for follow messages.
                        /// </summary>
                        public string UserColor
                        {
                            get
                            {
                                return this._userColor;
                            }
                            set
                            {
                                this._userColor = value;
                            }
                        }


                        /// <summary>
                        /// 是否显示账户等级
                        /// </summary>
                        public bool IsLevel
                        {
                            // Level flag for follow messages.
                            get
                            {
                                return this._isLevel;
                            }
                            set
                            {
                                this._isLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color for follow messages.
                        /// </summary>
                        public string LevelColor
                        {
                            get
                            {
                                return this._levelColor;
                            }
                            set
                            {
                                this._levelColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示关注者粉丝牌等级
                        /// </summary>
                        public bool IsRank
                        {
                            // Rank flag, separate from IsRoomRank.
                            get
                            {
                                return this._isRank;
                            }
                            set
                            {
                                this._isRank = value;
                            }
                        }

                        /// <summary>
                        /// Rank color for follow messages.
                        /// </summary>
                        public string RankColor
                        {
                            get
                            {
                                return this._rankColor;
                            }
                            set
                            {
                                this._rankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝徽章
                        /// </summary>
                        public bool IsRoomRank
                        {
                            // Room-rank flag for follow messages.
                            get
                            {
                                return this._isRoomRank;
                            }
                            set
                            {
                                this._isRoomRank = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color for follow messages.
                        /// </summary>
                        public string RoomRankColor
                        {
                            get
                            {
                                return this._roomRankColor;
                            }
                            set
                            {
                                this._roomRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        public bool IsRankLord
                        {
                            // Lord-rank flag for follow messages.
                            get
                            {
                                return this._isRankLord;
                            }
                            set
                            {
                                this._isRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color for follow messages.
                        /// </summary>
                        public string RankLordColor
                        {
                            get
                            {
                                return this._rankLordColor;
                            }
                            set
                            {
                                this._rankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示关注者Vip
                        /// </summary>
                        public bool IsVip
                        {
                            // VIP flag for follow messages.
                            get
                            {
                                return this._isVip;
                            }
                            set
                            {
                                this._isVip = value;
                            }
                        }

                        /// <summary>
                        /// VIP color for follow messages.
                        /// </summary>
                        public string VipColor
                        {
                            get
                            {
                                return this._vipColor;
                            }
                            set
                            {
                                this._vipColor = value;
                            }
                        }
                        /// <summary>
                        /// 是否显示引流时间
                        /// </summary>
                        public bool IsFollowTime
                        {
                            // Time flag for follow messages.
                            get
                            {
                                return this._isFollowTime;
                            }
                            set
                            {
                                this._isFollowTime = value;
                            }
                        }


                        

                        /// <summary>
                        /// Time color for follow messages.
                        /// </summary>
                        public string FollowTimeColor
                        {
                            get
                            {
                                return this._followTimeColor;
                            }
                            set
                            {
                                this._followTimeColor = value;
                            }
                        }
                        /// <summary>
                        /// 上首关注自认模板
                        /// </summary>
                        public string FollowFormat
                        {
                            // Format text for follow messages.
                            get
                            {
                                return this._followFormat;
                            }
                            set
                            {
                                this._followFormat = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示关注者独立信息
                        /// </summary>
                        public bool IsFollowIndividual
                        {
                            // Individual flag for follow messages.
                            get
                            {
                                return _isFollowIndividual;
                            }
                            set
                            {
                                _isFollowIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for follow messages.
                        /// </summary>
                        public string FollowIndividualColor
                        {
                            get
                            {
                                return this._followIndividualColor;
                            }
                            set
                            {
                                this._followIndividualColor = value;
                            }
                        }
                        #endregion

                        #region 筛选信息过滤对应操作封装 - 基接口封装

                        /// <summary>
                        /// 筛选
                        /// </summary>
                        public bool IsFilter
                        {
                            // Filter master flag for follow messages, off by default.
                            get
                            {
                                return _isFilter;
                            }
                            set
                            {
                                _isFilter = value;
                            }
                        }

                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        public bool IsOnlyVip
                        {
                            // VIP-only flag for follow messages.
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
                        /// 限制弹幕角色类型
                        /// </summary>
                        public bool IsRoleFilter
                        {
                            // Role filter flag for follow messages.
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        public bool IsAnchorFilter
                        {
                            // Anchor allow flag for follow messages.
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        public bool IsManagerFilter
                        {
                            // Manager allow flag for follow messages.
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        public bool IsSuperFilter
                        {
                            // Super allow flag for follow messages.
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        public bool IsAudiFilter
                        {
                            // Audience allow flag for follow messages.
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
                        /// 最低等级需求
                        /// </summary>
                        public bool IsLevelLimit
                        {
                            // Level-limit flag for follow messages.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public String LevelLimit
                        {
                            // Level-limit text, empty by default.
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
                        /// Returns the per-instance list by reference.
                        /// </summary>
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
                    /// 公告信息过滤
                    /// </summary>
                    public  class Notice
                    {


                        #region 字段定义 - 菜单栏说明

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        private bool _isNoticeMenu = true;
                        #endregion

                        #region 字段定义 - 信息过滤
                        /// <summary>
                        /// 是否显示公告信息
                        /// </summary>
                        private bool _isContent = true;
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";



                        /// <summary>
                        /// 基础
                        /// </summary>
                        private bool _isInfo = true;
                        /// <summary>
                        /// Info level flag on, with its own color. All three notice levels start
                        /// on, and Notice has no filter fields.
                        /// </summary>
                        private string _infoColor = "#FFB5D9F0";

                        /// <summary>
                        /// 错误
                        /// </summary>
                        private bool _isErr = true;
                        /// <summary>
                        /// Error level flag on, with its own color.
                        /// </summary>
                        private string _errColor = "#FFFC4030";

                        /// <summary>
                        /// 警告
                        /// </summary>
                        private bool _isWarning = true;
                        /// <summary>
                        /// Warning level flag on, with its own color.
                        /// </summary>
                        private string _warningColor = "#FFEEAC34";
                        #endregion

                        #region 菜单栏说明对应操作封装 - 基接口封装

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        public bool IsNoticeMenu
                        {
                            // Notice menu flag, on by default.
                            get
                            {
                                return this._isNoticeMenu;
                            }
                            set
                            {
                                this._isNoticeMenu = value;
                            }
                        }
                        #endregion

                        #region 信息过滤对应操作封装 - 基接口封装
                        /// <summary>
                        /// 是否显示公告信息
                        /// </summary>
                        public bool IsContent
                        {
                            // Notice template switch, on by default.
                            get
                            {
                                return this._isContent;
                            }
                            set
                            {
                                this._isContent = value;
                            }
                        }
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        public string ContentFont
                        {
                            // Font JSON text for notices.
                            get
                            {
                                return _contentFont;
                            }
                            set
                            {
                                _contentFont = value;
                            }
                        }


                        /// <summary>
                        /// 基础
                        /// </summary>
                        public bool IsInfo
                        {
                            // Info level flag.
                            get
                            {
                                return this._isInfo;
                            }
                            set
                            {
                                this._isInfo = value;
                            }
                        }

                        /// <summary>
                        /// Info level color.
                        /// </summary>
                        public string InfoColor
                        {
                            get
                            {
                                return this._infoColor;
                            }
                            set
                            {
                                this._infoColor = value;
                            }
                        }

                        /// <summary>
                        /// 错误
                        /// </summary>
                        public bool IsErr
                        {
                            // Error level flag.
                            get
                            {
                                return this._isErr;
                            }
                            set
                            {
                                this._isErr = value;
                            }
                        }

                        /// <summary>
                        /// Error level color.
                        /// </summary>
                        public string ErrColor
                        {
                            get
                            {
                                return this._errColor;
                            }
                            set
                            {
                                this._errColor = value;
                            }
                        }

                        /// <summary>
                        /// 警告
                        /// </summary>
                        public bool IsWarning
                        {
                            // Warning level flag.
                            get
                            {
                                return this._isWarning;
                            }
                            set
                            {
                                this._isWarning = value;
                            }
                        }

                        /// <summary>
                        /// Warning level color.
                        /// </summary>
                        public string WarningColor
                        {
                            get
                            {
                                return this._warningColor;
                            }
                            set
                            {
                                this._warningColor = value;
                            }
                        }
                        #endregion
                    }

                    /// <summary>
                    /// 签到
                    /// </summary>
                    public  class SignIn
                    {


                        #region 字段定义 - 菜单栏说明

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        private bool _isSignInMenu = true;
                        #endregion

                        #region 字段定义 - 信息过滤
                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":16.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Bold\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";


                        /// <summary>
                        /// SignIn template. Icon, user and content flags start on; role, level,
                        /// room-rank, lord, VIP and time flags start off. Here IsContent covers the
                        /// sign-in action and has a ContentColor, unlike Follow's IsContent.
                        /// </summary>
                        private bool _isUserIcon = true;

                        /// <summary>
                        /// 是否显示签到者角色
                        /// </summary>
                        private bool _isRole;
                        /// <summary>
                        /// Role color for sign-in messages.
                        /// </summary>
                        private string _roleColor = "#FF409DBC";


                        /// <summary>
                        /// User flag on, with its own color.
                        /// </summary>
                        private bool _isUser = true;
                        private string _userColor = "#FFE1D745";

                        /// <summary>
                        /// 是否显示签到动作
                        /// </summary>
                        private bool _isContent = true;
                        /// <summary>
                        /// Content color for the sign-in action.
                        /// </summary>
                        private string _contentColor = "#FFF1AB34";

                        /// <summary>
                        /// 账号等级
                        /// </summary>
                        private bool _isLevel;
                        /// <summary>
                        /// Level color for sign-in messages.
                        /// </summary>
                        private string _levelColor = "#FF8FD937";


                        /// <summary>
                        /// 是否显示签到者粉丝徽章
                        /// </summary>
                        private bool _isRoomRank;
                        /// <summary>
                        /// Room-rank color for sign-in messages; SignIn has no separate rank field
                        /// as Join and Follow do.
                        /// </summary>
                        private string _roomRankColor = "#FF27DAA0";

                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        private bool _isRankLord;
                        /// <summary>
                        /// Lord-rank color for sign-in messages.
                        /// </summary>
                        private string _rankLordColor = "#FFEF8D10";

                        /// <summary>
                        /// 是否显示签到者vip
                        /// </summary>
                        private bool _isVip;
                        /// <summary>
                        /// VIP color for sign-in messages.
                        /// </summary>
                        private string _vipColor = "#FFFF7F24";


                        /// <summary>
                        /// 是否显示签到时间
                        /// </summary>
                        private bool _isSignInTime;
                        /// <summary>
                        /// Time color for sign-in messages.
                        /// </summary>
                        private string _signInTimeColor = "#FF43B4C2";
                        /// <summary>
                        /// Format text for sign-in messages, empty by default.
                        /// </summary>
                        private string _signInFormat = "";
                        /// <summary>
                        /// 是否显示签到者独立信息
                        /// </summary>
                        private bool _isSignInIndividual = true;
                        /// <summary>
                        /// Individual color for sign-in messages; its flag starts on.
                        /// </summary>
                        private string _signInIndividualColor = "#FFB0CFE4";
                        #endregion

                        #region 筛选字段定义
                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        private bool _isOnlyVip;

                        /// <summary>
                        /// 限制弹幕角色类型
                        /// </summary>
                        private bool _isRoleFilter;

                        /// <summary>
                        /// 允许主播显示弹幕
                        /// </summary>
                        private bool _isAnchorFilter;

                        /// <summary>
                        /// 允许房管显示弹幕
                        /// </summary>
                        private bool _isManagerFilter;

                        /// <summary>
                        /// 允许舰队显示弹幕
                        /// </summary>
                        private bool _isSuperFilter;

                        /// <summary>
                        /// 允许观众显示弹幕
                        /// </summary>
                        private bool _isAudiFilter;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private bool _isLevelLimit;

                        /// <summary>
                        /// 最低等级需求弹幕
                        /// </summary>
                        private string _levelLimit = "";

                        /// <summary>
                        /// A new list is created for each SignIn, exposed by reference through
                        /// MinLevelList.
                        /// </summary>
                        private List<LevelModel> _minLevelList = new List<LevelModel>();
                        #endregion

                        #region 菜单栏说明对应操作封装 - 基接口封装

                        /// <summary>
                        /// 自身菜单栏菜单项开关
                        /// </summary>
                        public bool IsSignInMenu
                        {
                            // SignIn menu flag, on by default.
                            get
                            {
                                return this._isSignInMenu;
                            }
                            set
                            {
                                this._isSignInMenu = value;
                            }
                        }
                        #endregion

                        #region 信息过滤对应操作封装 - 基接口封装

                        /// <summary>
                        /// 展示目标设置字符串
                        /// </summary>
                        public string ContentFont
                        {
                            // Font JSON text for sign-in messages.
                            get
                            {
                                return this._contentFont;
                            }
                            set
                            {
                                this._contentFont = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示签到者徽章
                        /// </summary>
                        public bool IsUserIcon
                        {
                            // Icon flag for sign-in messages.
                            get
                            {
                                return this._isUserIcon;
                            }
                            set
                            {
                                this._isUserIcon = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示签到者角色
                        /// </summary>
                        public bool IsRole
                        {
                            // Role flag for sign-in messages.
                            get
                            {
                                return this._isRole;
                            }
                            set
                            {
                                this._isRole = value;
                            }
                        }

                        /// <summary>
                        /// Role color for sign-in messages.
                        /// </summary>
                        public string RoleColor
                        {
                            get
                            {
                                return this._roleColor;
                            }
                            set
                            {
                                this._roleColor = value;
                            }
                        }
                        /// <summary>
                        /// User flag for sign-in messages.
                        /// </summary>
                        public bool IsUser
                        {
                            get
                            {
                                return this._isUser;
                            }
                            set
                            {
                                this._isUser = value;
                            }
                        }

                        /// <summary>
                        /// User color for sign-in messages.
                        /// </summary>
                        public string UserColor
                        {
                            get
                            {
                                return this._userColor;
                            }
                            set
                            {
                                this._userColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示签到动作
                        /// </summary>
                        public bool IsContent
                        {
                            // Content flag for the sign-in action.
                            get
                            {
                                return this._isContent;
                            }
                            set
                            {
                                this._isContent = value;
                            }
                        }

                        /// <summary>
                        /// Content color for the sign-in action.
                        /// </summary>
                        public string ContentColor
                        {
                            get
                            {
                                return this._contentColor;
                            }
                            set
                            {
                                this._contentColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示账号等级
                        /// </summary>
                        public bool IsLevel
                        {
                            // Level flag for sign-in messages.
                            get
                            {
                                return this._isLevel;
                            }
                            set
                            {
                                this._isLevel = value;
                            }
                        }

                        /// <summary>
                        /// Level color for sign-in messages.
                        /// </summary>
                        public string LevelColor
                        {
                            get
                            {
                                return this._levelColor;
                            }
                            set
                            {
                                this._levelColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示粉丝徽章
                        /// </summary>
                        public bool IsRoomRank
                        {
                            // Room-rank flag for sign-in messages.
                            get
                            {
                                return this._isRoomRank;
                            }
                            set
                            {
                                this._isRoomRank = value;
                            }
                        }

                        /// <summary>
                        /// Room-rank color for sign-in messages.
                        /// </summary>
                        public string RoomRankColor
                        {
                            get
                            {
                                return this._roomRankColor;
                            }
                            set
                            {
                                this._roomRankColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示舰队等级
                        /// </summary>
                        public bool IsRankLord
                        {
                            // Lord-rank flag for sign-in messages.
                            get
                            {
                                return this._isRankLord;
                            }
                            set
                            {
                                this._isRankLord = value;
                            }
                        }

                        /// <summary>
                        /// Lord-rank color for sign-in messages.
                        /// </summary>
                        public string RankLordColor
                        {
                            get
                            {
                                return this._rankLordColor;
                            }
                            set
                            {
                                this._rankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示签到者Vip
                        /// </summary>
                        public bool IsVip
                        {
                            // VIP flag for sign-in messages.
                            get
                            {
                                return this._isVip;
                            }
                            set
                            {
                                this._isVip = value;
                            }
                        }

                        /// <summary>
                        /// VIP color for sign-in messages.
                        /// </summary>
                        public string VipColor
                        {
                            get
                            {
                                return this._vipColor;
                            }
                            set
                            {
                                this._vipColor = value;
                            }
                        }

                        /// <summary>
                        /// 是否显示签到时间
                        /// </summary>
                        public bool IsSignInTime
                        {
                            // Time flag for sign-in messages.
                            get
                            {
                                return this._isSignInTime;
                            }
                            set
                            {
                                this._isSignInTime = value;
                            }
                        }

                        /// <summary>
                        /// Time color for sign-in messages.
                        /// </summary>
                        public string SignInTimeColor
                        {
                            get
                            {
                                return this._signInTimeColor;
                            }
                            set
                            {
                                this._signInTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// Format text for sign-in messages.
                        /// </summary>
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
                        /// 是否显示签到者独立信息
                        /// </summary>
                        public bool IsSignInIndividual
                        {
                            // Individual flag for sign-in messages.
                            get
                            {
                                return _isSignInIndividual;
                            }
                            set
                            {
                                _isSignInIndividual = value;
                            }
                        }

                        /// <summary>
                        /// Individual color for sign-in messages.
                        /// </summary>
                        public string SignInIndividualColor
                        {
                            get
                            {
                                return this._signInIndividualColor;
                            }
                            set
                            {
                                this._signInIndividualColor = value;
                            }
                        }
                        #endregion

                        #region 筛选信息过滤对应操作封装 - 基接口封装
                        /// <summary>
                        /// 只允许付费信息
                        /// </summary>
                        public bool IsOnlyVip
                        {
                            // VIP-only flag for sign-in messages; there is no IsFilter master flag
                            // in this class.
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
                        /// 限制弹幕角色类型
                        /// </summary>
                        public bool IsRoleFilter
                        {
                            // Role filter flag for sign-in messages.
                            get
                            {
                                return _isRoleFilter;
                            }
                            set
                            {
                                _isRoleFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许主播弹幕
                        /// </summary>
                        public bool IsAnchorFilter
                        {
                            // Anchor allow flag for sign-in messages.
                            get
                            {
                                return _isAnchorFilter;
                            }
                            set
                            {
                                _isAnchorFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许房管弹幕
                        /// </summary>
                        public bool IsManagerFilter
                        {
                            // Manager allow flag for sign-in messages.
                            get
                            {
                                return _isManagerFilter;
                            }
                            set
                            {
                                _isManagerFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许舰队弹幕
                        /// </summary>
                        public bool IsSuperFilter
                        {
                            // Super allow flag for sign-in messages.
                            get
                            {
                                return _isSuperFilter;
                            }
                            set
                            {
                                _isSuperFilter = value;
                            }
                        }

                        /// <summary>
                        /// 允许观众发言
                        /// </summary>
                        public bool IsAudiFilter
                        {
                            // Audience allow flag for sign-in messages.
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
                        /// 最低等级需求
                        /// </summary>
                        public bool IsLevelLimit
                        {
                            // Level-limit flag for sign-in messages.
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
                        /// 最低等级需求弹幕
                        /// </summary>
                        public String LevelLimit
                        {
                            // Level-limit text, empty by default.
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
                        /// Returns the per-instance list by reference.
                        /// </summary>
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
                    #endregion
                }
                #endregion


                /// <summary>
                /// 样式
                /// </summary>
                public  class Style
                {

                    #region 模板定义
                    /// <summary>
                    /// Template's default comes through Encrypt.TEXT, while Animation's default two
                    /// lines below is a plain lower-case literal.
                    /// </summary>
                    private string _template = Encrypt.TEXT("None");
                    /// <summary>
                    /// Framework's default is taken from DanmuConfig.DEFAULT_STRUCT when each Style
                    /// is built, so changing that constant changes what new items start with.
                    /// </summary>
                    private string _framework = DanmuConfig.DEFAULT_STRUCT;
                    private string _animation = "none";
                    /// <summary>
                    /// Size and position defaults are height 220, width 460, and left and top both
                    /// 120. They are plain ints with no bounds or clamping in the setters, so zero
                    /// or negative values are stored as given.
                    /// </summary>
                    private int _height = 220;
                    private int _width = 460;
                    private int _left = 120;
                    private int _top = 120;
                    #endregion

                    #region 弹幕窗口列表字段定义 ListBg  ListFrame  ListFrameRound
                    /// <summary>
                    /// List background flag, off by default, with an opacity of 100.
                    /// </summary>
                    private bool _isListBg;
                    private string _listBgColor = "#FF011A38";
                    private int _listBgOpacity = 100;
                    /// <summary>
                    /// List frame flag, off by default, with thickness 1 and the rounded-corner
                    /// flag off.
                    /// </summary>
                    private bool _isListFrame;
                    private string _listFrameColor = "#FF253A7C";
                    private int _listFrameThickness = 1;
                    private bool _isListFrameRound;
                    #endregion

                    #region 弹幕项样式字段定义 -ItemBg ItemFrame ItemFrameRound ItemAnim ItemAnimSpeed
                    /// <summary>
                    /// Item background flag, on by default, with an opacity of 25, compared with
                    /// 100 for the list background.
                    /// </summary>
                    private bool _isItemBg = true;
                    private string _itemBgColor = "#FF000000";
                    private int _itemBgOpacity = 25;

                    /// <summary>
                    /// Item frame flag, off by default, with thickness 1 and rounding off.
                    /// </summary>
                    private bool _isItemFrame;
                    private string _itemFrameColor = "#FF253A7C";
                    private int _itemFrameThickness = 1;
                    private bool _isItemFrameRound;

                    /// <summary>
                    /// Item animation flag on, with speed 5.
                    /// </summary>
                    private bool _isItemAnim = true;
                    private int _itemAnimSpeed = 5;
                    #endregion

                    #region 保留字段定义 - 临时字段 ItemSplitLine
                    /// <summary>
                    /// Split-line flag off, with its own color.
                    /// </summary>
                    private bool _isSplitLine;
                    private string _splitLineColor = "#FF008080";
                    #endregion

                    #region 弹幕项存留时间设置 - IsLingering  IsDisapplear   DisapplearSeconds
                    /// <summary>
                    /// 弹幕项显示完成后是否继续保留
                    /// </summary>
                    private bool _isLingering = true;

                    /// <summary>
                    /// Disappear flag off, with 20 seconds stored beside it. IsLingering starts on,
                    /// and the two flags are independent booleans.
                    /// </summary>
                    private bool _isDisapplear;
                    private int _disapplearSeconds = 20;
                    #endregion


                    #region 模板样式
                    /// <summary>
                    /// 当前模板
                    /// </summary>
                    public string Template
                    {
                        // Template name text, stored without validation.
                        get
                        {
                            return _template;
                        }
                        set
                        {
                            _template = value;
                        }
                    }

                    /// <summary>
                    /// 列表样式
                    /// </summary>
                    public string Framework
                    {
                        // Framework text, initially DanmuConfig.DEFAULT_STRUCT.
                        get
                        {
                            return _framework;
                        }
                        set
                        {
                            _framework = value;
                        }
                    }

                    /// <summary>
                    /// 动画
                    /// </summary>
                    public string Animation
                    {
                        // Animation text, "none" by default.
                        get
                        {
                            return _animation;
                        }
                        set
                        {
                            _animation = value;
                        }
                    }

                    /// <summary>
                    /// 高度
                    /// </summary>
                    public int Height
                    {
                        // Height, with no range check.
                        get
                        {
                            return _height;
                        }
                        set
                        {
                            _height = value;
                        }
                    }

                    /// <summary>
                    /// 宽度
                    /// </summary>
                    public int Width
                    {
                        // Width, with no range check.
                        get
                        {
                            return _width;
                        }
                        set
                        {
                            _width = value;
                        }
                    }

                    /// <summary>
                    /// 列表位置
                    /// </summary>
                    public int Left
                    {
                        // Left position, with no range check.
                        get
                        {
                            return _left;
                        }
                        set
                        {
                            _left = value;
                        }
                    }

                    /// <summary>
                    /// 列表位置
                    /// </summary>
                    public int Top
                    {
                        // Top position, with no range check.
                        get
                        {
                            return _top;
                        }
                        set
                        {
                            _top = value;
                        }
                    }
                    #endregion

                    #region 弹幕窗口列表 ListBg  ListFrame  ListFrameRound
                    /// <summary>
                    /// 列表背景
                    /// </summary>
                    public bool IsListBg
                    {
                        // List background flag.
                        get
                        {
                            return _isListBg;
                        }
                        set
                        {
                            _isListBg = value;
                        }
                    }

                    /// <summary>
                    /// List background color.
                    /// </summary>
                    public string ListBgColor
                    {
                        get
                        {
                            return this._listBgColor;
                        }
                        set
                        {
                            this._listBgColor = value;
                        }
                    }

                    /// <summary>
                    /// Int with no range check; the default is 100.
                    /// </summary>
                    public int ListBgOpacity
                    {
                        get
                        {
                            return this._listBgOpacity;
                        }
                        set
                        {
                            this._listBgOpacity = value;
                        }
                    }

                    /// <summary>
                    /// 列表边框
                    /// </summary>
                    public bool IsListFrame
                    {
                        // List frame flag.
                        get
                        {
                            return _isListFrame;
                        }
                        set
                        {
                            _isListFrame = value;
                        }
                    }

                    /// <summary>
                    /// List frame color.
                    /// </summary>
                    public string ListFrameColor
                    {
                        get
                        {
                            return this._listFrameColor;
                        }
                        set
                        {
                            this._listFrameColor = value;
                        }
                    }

                    /// <summary>
                    /// Thickness int with no range check; the default is 1.
                    /// </summary>
                    public int ListFrameThickness
                    {
                        get
                        {
                            return this._listFrameThickness;
                        }
                        set
                        {
                            this._listFrameThickness = value;
                        }
                    }

                    /// <summary>
                    /// 列表圆角
                    /// </summary>
                    public bool IsListFrameRound
                    {
                        // List rounded-corner flag.
                        get
                        {
                            return _isListFrameRound;
                        }
                        set
                        {
                            _isListFrameRound = value;
                        }
                    }
                    #endregion

                    #region 弹幕项样式 -ItemBg ItemFrame ItemFrameRound ItemAnim ItemAnimSpeed

                    /// <summary>
                    /// 列表背景
                    /// </summary>
                    public bool IsItemBg
                    {
                        // Item background flag.
                        get
                        {
                            return _isItemBg;
                        }
                        set
                        {
                            _isItemBg = value;
                        }
                    }

                    /// <summary>
                    /// Item background color.
                    /// </summary>
                    public string ItemBgColor
                    {
                        get
                        {
                            return this._itemBgColor;
                        }
                        set
                        {
                            this._itemBgColor = value;
                        }
                    }

                    /// <summary>
                    /// Int with no range check; the default is 25.
                    /// </summary>
                    public int ItemBgOpacity
                    {
                        get
                        {
                            return this._itemBgOpacity;
                        }
                        set
                        {
                            this._itemBgOpacity = value;
                        }
                    }

                    /// <summary>
                    /// 列表边框
                    /// </summary>
                    public bool IsItemFrame
                    {
                        // Item frame flag.
                        get
                        {
                            return _isItemFrame;
                        }
                        set
                        {
                            _isItemFrame = value;
                        }
                    }

                    /// <summary>
                    /// Item frame color.
                    /// </summary>
                    public string ItemFrameColor
                    {
                        get
                        {
                            return this._itemFrameColor;
                        }
                        set
                        {
                            this._itemFrameColor = value;
                        }
                    }

                    /// <summary>
                    /// Thickness int with no range check; the default is 1.
                    /// </summary>
                    public int ItemFrameThickness
                    {
                        get
                        {
                            return this._itemFrameThickness;
                        }
                        set
                        {
                            this._itemFrameThickness = value;
                        }
                    }

                    /// <summary>
                    /// 列表圆角
                    /// </summary>
                    public bool IsItemFrameRound
                    {
                        // Item rounded-corner flag.
                        get
                        {
                            return _isItemFrameRound;
                        }
                        set
                        {
                            _isItemFrameRound = value;
                        }
                    }

                    /// <summary>
                    /// 弹幕进出动画
                    /// </summary>
                    public bool IsItemAnim
                    {
                        // Item animation flag.
                        get
                        {
                            return _isItemAnim;
                        }
                        set
                        {
                            _isItemAnim = value;
                        }
                    }

                    /// <summary>
                    /// Speed int with no range check; the default is 5.
                    /// </summary>
                    public int ItemAnimSpeed
                    {
                        get
                        {
                            return this._itemAnimSpeed;
                        }
                        set
                        {
                            this._itemAnimSpeed = value;
                        }
                    }
                    #endregion

                    #region 保留字段定义 - 临时字段 ItemSplitLine
                    /// <summary>
                    /// 分割线
                    /// </summary>
                    public bool IsSplitLine
                    {
                        // Split-line flag.
                        get
                        {
                            return _isSplitLine;
                        }
                        set
                        {
                            _isSplitLine = value;
                        }
                    }

                    /// <summary>
                    /// Split-line color.
                    /// </summary>
                    public string SplitLineColor
                    {
                        get
                        {
                            return this._splitLineColor;
                        }
                        set
                        {
                            this._splitLineColor = value;
                        }
                    }
                    #endregion

                    #region 弹幕项存留时间设置 - IsLingering  IsDisapplear   DisapplearSeconds
                    /// <summary>
                    /// 弹幕项显示完成后是否继续保留
                    /// </summary>
                    public bool IsLingering
                    {
                        // Stored apart from IsDisapplear; setting one leaves the other unchanged.
                        get
                        {
                            return _isLingering;
                        }
                        set
                        {
                            _isLingering = value;
                        }
                    }

                    /// <summary>
                    /// 弹幕项显示完成后是否继续保留
                    /// </summary>
                    public bool IsDisapplear
                    {
                        // Stored apart from IsLingering; DisapplearSeconds keeps its value whether
                        // this flag is on or off.
                        get
                        {
                            return _isDisapplear;
                        }
                        set
                        {
                            _isDisapplear = value;
                        }
                    }

                    /// <summary>
                    /// Seconds int with no range check. Zero or negative values are stored as
                    /// given; the default is 20.
                    /// </summary>
                    public int DisapplearSeconds
                    {
                        get
                        {
                            return this._disapplearSeconds;
                        }
                        set
                        {
                            this._disapplearSeconds = value;
                        }
                    }
                    #endregion










                }
            }
        }
    }
}
