/*
 * Keeps a list of desktop display items in memory and stores it in an INI file as one JSON string.
 * DesktopSettingModel is built with an IniFile and reads the stored text at once under a fixed
 * section and key, then turns it into an ItemDesktopListSetting. When that yields no object, it
 * builds two items, changes some of their flags and positions, moves them to the right side of the
 * primary screen and saves them. Each ShowItem carries a Function tree of seven setting groups and
 * a Style group, all plain properties whose defaults come from field initializers. A successful
 * add or remove, and any assignment to desktopListContent, serializes the whole list again and
 * writes it through that property's setter when an IniFile is present.
 */
using System.Collections.Generic;
using CalabashIni;
using CalabashTools;

namespace DanmuPro.Model
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Owns the INI handle and the in-memory list. The nested classes are pure data, and only the
    /// members at the end of this class read or write storage. Loading happens inside the
    /// constructor, so an instance is ready right after it is created. desktopListSetting stays
    /// null when the IniFile passed in is null, and the add, remove and lookup methods check for
    /// that before touching the list.
    /// </summary>
    public class DesktopSettingModel
    {
        public class ItemDesktopTotalSetting
        {
            public ItemDesktopTotalSetting()
            {

            }
        }

        /// <summary>
        /// Root object for the JSON text. Its public field list is its only state, and order in it
        /// matters: LoadDesktopList reaches the two default items by indexes 0 and 1 right after
        /// adding them to a fresh instance.
        /// </summary>
        public class ItemDesktopListSetting
        {
            /// <summary>
            /// A public field rather than a property. AddDesktopListItem appends to it,
            /// RemoveDesktopListItem removes from it and IsExistGuid scans it. If outside code sets
            /// it to null, reading list.Count throws in those methods. Add and Remove catch that
            /// and return false, but IsExistGuid does not catch it.
            /// </summary>
            public List<ShowItem> list;

            /// <summary>
            /// Gives every new instance an empty list, so Add and Count work at once. The field has
            /// no initializer, so it is null when this check runs.
            /// </summary>
            public ItemDesktopListSetting()
            {
                if (list == null)
                {
                    list = new List<ShowItem>();
                }
            }

            /// <summary>
            /// Serializes this object with every ShowItem and all their nested groups into the
            /// single string that desktopListContent holds. Callers hand the result straight to
            /// that property, so the INI copy is replaced as a whole each time and never patched in
            /// part.
            /// </summary>
            public string ToJson()
            {
                return SerializeJson<ItemDesktopListSetting>.ConvertJson(this);
            }

            /// <summary>
            /// One entry of the list, known by a Name and an eight-character Guid. It declares only
            /// a two-argument constructor, so code that builds an item must supply both values. The
            /// flags default to true and AddTime to the moment of construction.
            /// </summary>
            public class ShowItem
            {
                /// <summary>
                /// Display name given at construction. RemoveDesktopListItem matches it with
                /// string.Equals, which is ordinal and case-sensitive, and removes only the first
                /// match. Nothing here keeps names unique, so two items may share a name.
                /// </summary>
                public string Name { get; set; }

                /// <summary>
                /// Kept as a string, not a System.Guid. AddDesktopListItem fills it with the first
                /// eight hex characters of a new GUID's text and draws again while IsExistGuid
                /// finds that value already in the list. Items loaded from JSON keep whatever value
                /// the text held.
                /// </summary>
                public string Guid { get; set; }

                /// <summary>
                /// True for every new item. Changing this or any other setting below only edits
                /// memory; the file is not updated until the list is serialized again and assigned
                /// to desktopListContent.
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

                /// <summary>
                /// Also true by default and independent of IsStarting. Neither setter checks or
                /// changes the other flag.
                /// </summary>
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
                /// Taken from the local clock once, when the item object is built, as the date then
                /// 24-hour time, zero-padded. That is 19 characters when the separator is a colon.
                /// In a .NET custom format the ':' stands for the current culture's time separator,
                /// so that character follows the culture. The setter lets a stored value replace
                /// this one.
                /// </summary>
                private string _isAddTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                /// <summary>
                /// Backed by _isAddTime despite that field's flag-like prefix. It holds text, not a
                /// DateTime, and nothing here parses it.
                /// </summary>
                public string AddTime
                {
                    get
                    {
                        return _isAddTime;
                    }

                    set
                    {
                        _isAddTime = value;
                    }
                }

                /// <summary>
                /// Created in the constructor when null, so a new item can be used as
                /// FunctSetting.DanmuSetting without null checks. LoadDesktopList relies on that
                /// right after adding its two items.
                /// </summary>
                public Function FunctSetting { get; set; }

                /// <summary>
                /// Window look and placement for this item. LoadDesktopList writes Left and Top
                /// here for both default items, and Lines for the second.
                /// </summary>
                public Style StyleSetting { get; set; }

                /// <summary>
                /// Assigns name and guid as given, with no null or format check. It then fills the
                /// two setting groups. Both are auto-properties without initializers, so for an
                /// item built here both checks find null and create new objects.
                /// </summary>
                public ShowItem(string name, string guid)
                {
                    Name = name;
                    Guid = guid;
                    if (FunctSetting == null)
                    {
                        FunctSetting = new Function();
                    }
                    if (StyleSetting == null)
                    {
                        StyleSetting = new Style();
                    }
                }

                /// <summary>
                /// Container whose constructor creates one new instance of each of the seven
                /// groups, so no group property is null on a fresh object. The setters are public,
                /// so a group can be replaced later, including with null. Settings with the same
                /// name in different groups, such as IsOnlyVip or IsRoleFilter, are separate fields
                /// and do not affect one another.
                /// </summary>
                public class Function
                {
                    /// <summary>
                    /// Each ShowItem gets its own Function and so its own group objects. Editing
                    /// one item's DanmuSetting never changes another item's.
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
                    /// LoadDesktopList turns this group off (IsInfoMenu false) for the second
                    /// default item and leaves it at its default for the first.
                    /// </summary>
                    public Info InfoSetting { get; set; }

                    /// <summary>
                    /// The first default item keeps this group on and the second turns it off,
                    /// through IsDanmuMenu.
                    /// </summary>
                    public Danmu DanmuSetting { get; set; }

                    /// <summary>
                    /// The default items split here: the first sets IsGiftMenu false and the second
                    /// true.
                    /// </summary>
                    public Gift GiftSetting { get; set; }

                    /// <summary>
                    /// IsJoinMenu is set true for the first default item and false for the second.
                    /// </summary>
                    public Join JoinSetting { get; set; }

                    /// <summary>
                    /// Both default items set IsFollowMenu false, the same value that Follow's
                    /// field initializer already gives.
                    /// </summary>
                    public Follow FollowSetting { get; set; }

                    /// <summary>
                    /// Both default items set IsNoticeMenu true, which also matches the
                    /// initializer.
                    /// </summary>
                    public Notice NoticeSetting { get; set; }

                    /// <summary>
                    /// LoadDesktopList sets nothing in this group, so both default items keep
                    /// SignIn's initializer values.
                    /// </summary>
                    public SignIn SignInSetting { get; set; }

                    /// <summary>
                    /// A flat set of flags, font strings and color strings. After IsInfoMenu it
                    /// falls into blocks, each opening with an on/off flag followed by a font and
                    /// colors: Room, then number and role flags, then Obs, PC and Valvozo, each
                    /// with extra flags. Defaults come from field initializers, which run for each
                    /// new Info.
                    /// </summary>
                    public class Info
                    {
                        /// <summary>
                        /// True by default. Of the two default items, only the second changes it,
                        /// to false.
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
                        /// Opens the Room block. It is on by default, and RoomFont and RoomColor
                        /// follow it.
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
                        /// The default font is JSON text, not an object: a family name, fontSize
                        /// 13.0, FontColor, Style and Weight both "Normal", TDC null, and Underline
                        /// and Strikethrough false. Every font default in this file uses this same
                        /// literal, so changing the default means editing each copy. The setter
                        /// stores the text without parsing it.
                        /// </summary>
                        private string _roomFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string RoomFont
                        {
                            get
                            {
                                return _roomFont;
                            }

                            set
                            {
                                _roomFont = value;
                            }
                        }

                        /// <summary>
                        /// Eight hex digits after '#'. Other colors in this file use six, so both
                        /// lengths are stored, and no setter checks either form.
                        /// </summary>
                        private string _roomColor = "#FF69CEE7";
                        public string RoomColor
                        {
                            get
                            {
                                return _roomColor;
                            }

                            set
                            {
                                _roomColor = value;
                            }
                        }

                        /// <summary>
                        /// Starts a run of flags with mixed defaults: NumberDetail false;
                        /// NumberAudi, NumberFollow and NumberGift true; then Guard, Lord, Fans and
                        /// Others false.
                        /// </summary>
                        private bool _isNumberDetail = false;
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

                        /// <summary>
                        /// On by default, like the two number flags after it. Each is a separate
                        /// field with no link to IsNumberDetail.
                        /// </summary>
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
                        /// This flag and the three after it (Lord, Fans, Others) all start false
                        /// and have no colors of their own.
                        /// </summary>
                        private bool _isGuard = false;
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

                        private bool _isLord = false;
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

                        private bool _isFans = false;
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

                        private bool _isOthers = false;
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
                        /// Opens the Obs block, which is on by default. It has a font, a normal
                        /// color and a warning color, then frame-loss, FPS and bitrate flags that
                        /// also default to true.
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

                        /// <summary>
                        /// Same default JSON font literal as RoomFont. It is a separate string, so
                        /// changing one does not change the other.
                        /// </summary>
                        private string _obsFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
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
                        /// Obs normal color. It defaults to a value that differs from RoomColor and
                        /// PCColor.
                        /// </summary>
                        private string _obsColor = "#FF27D8AC";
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
                        /// Has six hex digits. PCWarningColor below holds the same six after an FF
                        /// prefix. The setter accepts either length, so code that reads these
                        /// strings must handle both.
                        /// </summary>
                        private string _obsWarningColor = "#DC143C";
                        public string ObsWarningColor
                        {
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
                        /// This flag and the FPS and bitrate flags after it default to true and are
                        /// independent of IsObs.
                        /// </summary>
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

                        /// <summary>
                        /// Opens the PC block. Unlike Room and Obs it is off by default, and its
                        /// CPU and memory flags below are also false.
                        /// </summary>
                        private bool _isPC = false;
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

                        /// <summary>
                        /// Default PC font, the same literal as the other font defaults.
                        /// </summary>
                        private string _pcFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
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
                        /// PC normal color. It has its own default, separate from the Obs color.
                        /// </summary>
                        private string _pcColor = "#FFC0A440";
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
                        /// Eight-digit form of the same color tail that ObsWarningColor stores with
                        /// six digits.
                        /// </summary>
                        private string _pcWarningColor = "#FFDC143C";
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
                        /// This flag and IsMemoryRate both default to false and are independent of
                        /// IsPC.
                        /// </summary>
                        private bool _isCpuRate = false;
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

                        private bool _isMemoryRate = false;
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
                        /// Opens the Valvozo block, which is on by default and has its own font and
                        /// color. The flags after it have mixed defaults: StartSecond, StampNow,
                        /// NewFollow and Top false; the danmu, speaker and gift count flags true.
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

                        /// <summary>
                        /// Default font literal again, held separately for the Valvozo block.
                        /// </summary>
                        private string _valvozoFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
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

                        private string _valvozoColor = "#FF9DBD40";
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
                        /// Off by default, like IsValvozoStampNow after it. Neither depends on
                        /// IsValvozo.
                        /// </summary>
                        private bool _isValvozoStartSecond = false;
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

                        private bool _isValvozoStampNow = false;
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

                        /// <summary>
                        /// This flag and the speaker and gift count flags after it default to true.
                        /// </summary>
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

                        private bool _isValvozoNumberSpeaker = true;
                        /// <summary>
                        /// The public name IsValvozoNumSpeaker is shorter than its field
                        /// _isValvozoNumberSpeaker. Code that finds this setting by name must use
                        /// the property's spelling.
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

                        /// <summary>
                        /// This flag and IsValvozoTop after it default to false and close the Info
                        /// group.
                        /// </summary>
                        private bool _isValvozoNewFollow = false;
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

                        private bool _isValvozoTop = false;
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
                    }

                    /// <summary>
                    /// The largest group. It has four parallel regions with the prefixes Audi,
                    /// Anchor, Super and Manager. Each opens with a Show flag and a font string,
                    /// then has flag-and-color pairs and a format string. The Super region has no
                    /// level, rank or VIP pairs. A final region holds filter settings.
                    /// </summary>
                    public class Danmu
                    {
                        #region 全局弹幕
                        /// <summary>
                        /// True by default. LoadDesktopList sets it true for the first default
                        /// item, matching this default, and false for the second.
                        /// </summary>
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
                        /// Opens the Audi region. The Anchor, Super and Manager regions open with
                        /// ShowAnchor, ShowSuper and ShowManager in the same way, and all four
                        /// default to true.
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
                        /// Audi font, one of four separate font strings in this group that start
                        /// with the same literal.
                        /// </summary>
                        private string _audiDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string AudiDanmuFont
                        {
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
                        /// The icon flag is off by default in all four regions of this group.
                        /// </summary>
                        private bool _isAudiIcon = false;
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

                        /// <summary>
                        /// Role is off by default for Audi but on for Anchor, Super and Manager.
                        /// Only the defaults differ; the field layout is the same.
                        /// </summary>
                        private bool _isAudiRole = false;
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

                        /// <summary>
                        /// Has the same default as SignIn's RoleColor. The two are separate fields,
                        /// so changing one leaves the other alone.
                        /// </summary>
                        private string _audiRoleColor = "#FF409DBC";
                        public string AudiRoleColor
                        {
                            get
                            {
                                return _audiRoleColor;
                            }

                            set
                            {
                                _audiRoleColor = value;
                            }
                        }

                        /// <summary>
                        /// On by default for all four regions. Each name flag is followed by a
                        /// color with its own default.
                        /// </summary>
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

                        /// <summary>
                        /// The Audi name color default is separate from Anchor's, Super's and
                        /// Manager's name colors.
                        /// </summary>
                        private string _audiNameColor = "#FF28D6B5";
                        public string AudiNameColor
                        {
                            get
                            {
                                return _audiNameColor;
                            }

                            set
                            {
                                _audiNameColor = value;
                            }
                        }

                        /// <summary>
                        /// Content is on by default in each region, paired with the color below.
                        /// </summary>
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

                        /// <summary>
                        /// Has the same default as AudiIndividualColor and several other individual
                        /// colors in this file, but each is its own field.
                        /// </summary>
                        private string _audiContentColor = "#FFB0CFE4";
                        public string AudiContentColor
                        {
                            get
                            {
                                return _audiContentColor;
                            }

                            set
                            {
                                _audiContentColor = value;
                            }
                        }

                        /// <summary>
                        /// The level pair is off by default. Audi, Anchor and Manager have it;
                        /// Super does not.
                        /// </summary>
                        private bool _isAudiLevel = false;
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

                        /// <summary>
                        /// The same default is used by Anchor, Manager and Join level colors; each
                        /// is a separate field.
                        /// </summary>
                        private string _audiLevelColor = "#FFC6A73B";
                        public string AudiLevelColor
                        {
                            get
                            {
                                return _audiLevelColor;
                            }

                            set
                            {
                                _audiLevelColor = value;
                            }
                        }

                        /// <summary>
                        /// The room-rank pair is off by default.
                        /// </summary>
                        private bool _isAudiRankRoom = false;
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

                        /// <summary>
                        /// Has the same default as the Anchor and Manager room-rank colors.
                        /// </summary>
                        private string _audiRankRoomColor = "#FF46CC49";
                        public string AudiRankRoomColor
                        {
                            get
                            {
                                return _audiRankRoomColor;
                            }

                            set
                            {
                                _audiRankRoomColor = value;
                            }
                        }

                        /// <summary>
                        /// The rank-lord pair is off by default.
                        /// </summary>
                        private bool _isAudiRankLord = false;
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

                        /// <summary>
                        /// Six hex digits, like the matching Anchor and Manager defaults.
                        /// </summary>
                        private string _audiRankLordColor = "#FFBB60";
                        public string AudiRankLordColor
                        {
                            get
                            {
                                return _audiRankLordColor;
                            }

                            set
                            {
                                _audiRankLordColor = value;
                            }
                        }

                        /// <summary>
                        /// The VIP pair is off by default.
                        /// </summary>
                        private bool _isAudiVIP = false;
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

                        /// <summary>
                        /// Six hex digits. Follow and SignIn store the same tail with an FF prefix,
                        /// so both forms reach whatever reads these colors.
                        /// </summary>
                        private string _audiVIPColor = "#FF7F24";
                        public string AudiVIPColor
                        {
                            get
                            {
                                return _audiVIPColor;
                            }

                            set
                            {
                                _audiVIPColor = value;
                            }
                        }

                        /// <summary>
                        /// The time pair is off by default in every region of this group.
                        /// </summary>
                        private bool _isAudiTime = false;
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
                        /// This time-color default is shared by Anchor, Super, Manager and other
                        /// groups' time colors, each in its own field.
                        /// </summary>
                        private string _audiTimeColor = "#FF43B4C2";
                        public string AudiTimeColor
                        {
                            get
                            {
                                return _audiTimeColor;
                            }

                            set
                            {
                                _audiTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// The individual pair is on by default in every region of this group.
                        /// </summary>
                        private bool _isAudiIndividual = true;
                        public bool IsAudiIndividual
                        {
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
                        /// Matches AudiContentColor by default, though the two are separate fields.
                        /// </summary>
                        private string _audiIndividualColor = "#FFB0CFE4";
                        public string AudiIndividualColor
                        {
                            get
                            {
                                return _audiIndividualColor;
                            }

                            set
                            {
                                _audiIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Stored as given, with no parsing or validation in the setter.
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
                        #endregion

                        #region 房间助手弹幕
                        /// <summary>
                        /// Opens the Anchor region, which has the same fields and order as Audi.
                        /// Only defaults such as IsAnchorRole and the colors differ.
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

                        /// <summary>
                        /// Separate copy of the default font literal for this region.
                        /// </summary>
                        private string _anchorDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string AnchorDanmuFont
                        {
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
                        /// Off by default, like the other icon flags in this group.
                        /// </summary>
                        private bool _isAnchorIcon = false;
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

                        /// <summary>
                        /// On by default here, unlike IsAudiRole.
                        /// </summary>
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

                        /// <summary>
                        /// Anchor role color default, separate from Super's and Manager's.
                        /// </summary>
                        private string _anchorRoleColor = "#FF84C995";
                        public string AnchorRoleColor
                        {
                            get
                            {
                                return _anchorRoleColor;
                            }

                            set
                            {
                                _anchorRoleColor = value;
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

                        /// <summary>
                        /// Anchor name color default.
                        /// </summary>
                        private string _anchorNameColor = "#FF36C5C9";
                        public string AnchorNameColor
                        {
                            get
                            {
                                return _anchorNameColor;
                            }

                            set
                            {
                                _anchorNameColor = value;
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

                        /// <summary>
                        /// The Anchor content color has its own default, unlike Audi's, which
                        /// matches its individual color.
                        /// </summary>
                        private string _anchorContentColor = "#FFB7EBD2";
                        public string AnchorContentColor
                        {
                            get
                            {
                                return _anchorContentColor;
                            }

                            set
                            {
                                _anchorContentColor = value;
                            }
                        }

                        private bool _isAnchorLevel = false;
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

                        /// <summary>
                        /// Same level-color default as Audi and Manager.
                        /// </summary>
                        private string _anchorLevelColor = "#FFC6A73B";
                        public string AnchorLevelColor
                        {
                            get
                            {
                                return _anchorLevelColor;
                            }

                            set
                            {
                                _anchorLevelColor = value;
                            }
                        }

                        private bool _isAnchorRankRoom = false;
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

                        /// <summary>
                        /// Room-rank color shared by default with Audi and Manager.
                        /// </summary>
                        private string _anchorRankRoomColor = "#FF46CC49";
                        public string AnchorRankRoomColor
                        {
                            get
                            {
                                return _anchorRankRoomColor;
                            }

                            set
                            {
                                _anchorRankRoomColor = value;
                            }
                        }

                        private bool _isAnchorRankLord = false;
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

                        /// <summary>
                        /// Six-digit value, as in the Audi region.
                        /// </summary>
                        private string _anchorRankLordColor = "#FFBB60";
                        public string AnchorRankLordColor
                        {
                            get
                            {
                                return _anchorRankLordColor;
                            }

                            set
                            {
                                _anchorRankLordColor = value;
                            }
                        }

                        private bool _isAnchorVIP = false;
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

                        /// <summary>
                        /// Six-digit VIP color, the same as in Audi and Manager.
                        /// </summary>
                        private string _anchorVIPColor = "#FF7F24";
                        public string AnchorVIPColor
                        {
                            get
                            {
                                return _anchorVIPColor;
                            }

                            set
                            {
                                _anchorVIPColor = value;
                            }
                        }

                        private bool _isAnchorTime = false;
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

                        /// <summary>
                        /// Same time-color default as the other regions.
                        /// </summary>
                        private string _anchorTimeColor = "#FF43B4C2";
                        public string AnchorTimeColor
                        {
                            get
                            {
                                return _anchorTimeColor;
                            }

                            set
                            {
                                _anchorTimeColor = value;
                            }
                        }

                        private bool _isAnchorIndividual = true;
                        public bool IsAnchorIndividual
                        {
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
                        /// Same individual-color default as Audi.
                        /// </summary>
                        private string _anchorIndividualColor = "#FFB0CFE4";
                        public string AnchorIndividualColor
                        {
                            get
                            {
                                return _anchorIndividualColor;
                            }

                            set
                            {
                                _anchorIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Anchor format string, stored unparsed.
                        /// </summary>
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
                        #endregion

                        #region 房管弹幕
                        /// <summary>
                        /// Opens the Super region. It has icon, role, name, content, time and
                        /// individual pairs and a format, but no level, room-rank, rank-lord or VIP
                        /// pairs.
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

                        private string _superDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string SuperDanmuFont
                        {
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
                        /// Off by default, like the other icon flags.
                        /// </summary>
                        private bool _isSuperIcon = false;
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

                        /// <summary>
                        /// Role is on by default, as for Anchor and Manager.
                        /// </summary>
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

                        /// <summary>
                        /// Super role color. Its default is not shared with the other regions.
                        /// </summary>
                        private string _superRoleColor = "#FFD53D2F";
                        public string SuperRoleColor
                        {
                            get
                            {
                                return _superRoleColor;
                            }

                            set
                            {
                                _superRoleColor = value;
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

                        /// <summary>
                        /// Has the same default as Join's SuperUserColor, in a different group.
                        /// </summary>
                        private string _superNameColor = "#FFF37242";
                        public string SuperNameColor
                        {
                            get
                            {
                                return _superNameColor;
                            }

                            set
                            {
                                _superNameColor = value;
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

                        /// <summary>
                        /// Has the same default as Join's SuperJoinIndividualColor.
                        /// </summary>
                        private string _superContentColor = "#FFFA8560";
                        public string SuperContentColor
                        {
                            get
                            {
                                return _superContentColor;
                            }

                            set
                            {
                                _superContentColor = value;
                            }
                        }

                        private bool _isSuperTime = false;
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

                        /// <summary>
                        /// Same time-color default as the other regions.
                        /// </summary>
                        private string _superTimeColor = "#FF43B4C2";
                        public string SuperTimeColor
                        {
                            get
                            {
                                return _superTimeColor;
                            }

                            set
                            {
                                _superTimeColor = value;
                            }
                        }

                        private bool _isSuperIndividual = true;
                        public bool IsSuperIndividual
                        {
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
                        /// Super individual color. Its default differs from the other regions'
                        /// individual colors.
                        /// </summary>
                        private string _superIndividualColor = "#FFE16E1E";
                        public string SuperIndividualColor
                        {
                            get
                            {
                                return _superIndividualColor;
                            }

                            set
                            {
                                _superIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Super format string, stored unparsed.
                        /// </summary>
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
                        #endregion

                        #region 场控弹幕
                        /// <summary>
                        /// Opens the Manager region, which has the full field set like Audi and
                        /// Anchor.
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

                        private string _managerDanmuFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string ManagerDanmuFont
                        {
                            get
                            {
                                return _managerDanmuFont;
                            }

                            set
                            {
                                _managerDanmuFont = value;
                            }
                        }

                        private bool _isManagerIcon = false;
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

                        /// <summary>
                        /// Manager role color default.
                        /// </summary>
                        private string _managerRoleColor = "#FFED8A15";
                        public string ManagerRoleColor
                        {
                            get
                            {
                                return _managerRoleColor;
                            }

                            set
                            {
                                _managerRoleColor = value;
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

                        /// <summary>
                        /// Has the same default as SignIn's ContentColor.
                        /// </summary>
                        private string _managerNameColor = "#FFF1AB34";
                        public string ManagerNameColor
                        {
                            get
                            {
                                return _managerNameColor;
                            }

                            set
                            {
                                _managerNameColor = value;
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

                        /// <summary>
                        /// Manager content color default.
                        /// </summary>
                        private string _managerContentColor = "#FFEFBC93";
                        public string ManagerContentColor
                        {
                            get
                            {
                                return _managerContentColor;
                            }

                            set
                            {
                                _managerContentColor = value;
                            }
                        }

                        private bool _isManagerLevel = false;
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

                        /// <summary>
                        /// Level color shared by default with Audi and Anchor.
                        /// </summary>
                        private string _managerLevelColor = "#FFC6A73B";
                        public string ManagerLevelColor
                        {
                            get
                            {
                                return _managerLevelColor;
                            }

                            set
                            {
                                _managerLevelColor = value;
                            }
                        }

                        private bool _isManagerRankRoom = false;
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

                        private string _managerRankRoomColor = "#FF46CC49";
                        public string ManagerRankRoomColor
                        {
                            get
                            {
                                return _managerRankRoomColor;
                            }

                            set
                            {
                                _managerRankRoomColor = value;
                            }
                        }

                        private bool _isManagerRankLord = false;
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

                        /// <summary>
                        /// Six-digit value, as in Audi and Anchor.
                        /// </summary>
                        private string _managerRankLordColor = "#FFBB60";
                        public string ManagerRankLordColor
                        {
                            get
                            {
                                return _managerRankLordColor;
                            }

                            set
                            {
                                _managerRankLordColor = value;
                            }
                        }

                        private bool _isManagerVIP = false;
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

                        /// <summary>
                        /// Six-digit VIP color.
                        /// </summary>
                        private string _managerVIPColor = "#FF7F24";
                        public string ManagerVIPColor
                        {
                            get
                            {
                                return _managerVIPColor;
                            }

                            set
                            {
                                _managerVIPColor = value;
                            }
                        }

                        private bool _isManagerTime = false;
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

                        private string _managerTimeColor = "#FF43B4C2";
                        public string ManagerTimeColor
                        {
                            get
                            {
                                return _managerTimeColor;
                            }

                            set
                            {
                                _managerTimeColor = value;
                            }
                        }

                        private bool _isManagerIndividual = true;
                        public bool IsManagerIndividual
                        {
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
                        /// Manager individual color. Its default differs from Audi's and Anchor's.
                        /// </summary>
                        private string _managerIndividualColor = "#FFD38F2E";
                        public string ManagerIndividualColor
                        {
                            get
                            {
                                return _managerIndividualColor;
                            }

                            set
                            {
                                _managerIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Manager format string, stored unparsed.
                        /// </summary>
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
                        #endregion

                        #region 弹幕筛选

                        /// <summary>
                        /// Starts the filter settings. All the flags here default to false, and
                        /// none of them changes another.
                        /// </summary>
                        private bool _isOnlyVip = false;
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
                        /// Paired with LimitLength. They are separate values, so the number is kept
                        /// while this flag is off.
                        /// </summary>
                        private bool _isOnlyLength = false;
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
                        /// An int, default 0. The setter takes any value, negative or very large,
                        /// without a check.
                        /// </summary>
                        private int _limitLength = 0;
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

                        /// <summary>
                        /// Paired with LimitStart, which is stored as text.
                        /// </summary>
                        private bool _isOnlyStart = false;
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
                        /// Kept as a plain string and stored as given.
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
                        /// The first of five filter flags (Role, Anchor, Manager, Super, Audi), all
                        /// false by default. The same five names appear again in Gift, Join, Follow
                        /// and SignIn, as separate fields.
                        /// </summary>
                        private bool _isRoleFilter = false;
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

                        private bool _isAnchorFilter = false;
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

                        private bool _isManagerFilter = false;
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

                        private bool _isSuperFilter = false;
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

                        private bool _isAudiFilter = false;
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
                        /// Paired with the MinLevel text and MinLevelList below.
                        /// </summary>
                        private bool _isMinLevel = false;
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
                        /// A string here, where LimitLength is an int. The setter does no
                        /// conversion.
                        /// </summary>
                        private string _minLevel = "";
                        public string MinLevel
                        {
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
                        /// Each Danmu instance gets a new list, not shared with other groups or
                        /// items. The setter accepts null, after which the getter returns null.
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

                        /// <summary>
                        /// Paired with Words, which holds its text as a single string.
                        /// </summary>
                        private bool _isWordFilter = false;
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
                        /// One string; no splitting or trimming happens in this class.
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
                    /// Two parallel blocks, Free and Pay. Each has a flag and a font, then
                    /// flag-and-color pairs for icon, name, number, combo, user name, level, user
                    /// rank, room rank, rank lord, VIP, time and individual, plus a format. A
                    /// filter region follows with merge, VIP, free and pay visibility, a Cost
                    /// value, role filters, level settings and shield words.
                    /// </summary>
                    public class Gift
                    {
                        #region 一般设置
                        /// <summary>
                        /// True by default. LoadDesktopList sets it false for the first default
                        /// item and true for the second.
                        /// </summary>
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
                        /// Opens the Free block, which is on by default.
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

                        /// <summary>
                        /// Free font, a separate copy of the default literal.
                        /// </summary>
                        private string _freeFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string FreeFont
                        {
                            get
                            {
                                return _freeFont;
                            }

                            set
                            {
                                _freeFont = value;
                            }
                        }

                        /// <summary>
                        /// The user-icon flag is off by default in both blocks.
                        /// </summary>
                        private bool _isFreeUserIcon = false;
                        public bool IsFreeUserIcon
                        {
                            get
                            {
                                return _isFreeUserIcon;
                            }

                            set
                            {
                                _isFreeUserIcon = value;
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

                        /// <summary>
                        /// Free name color default.
                        /// </summary>
                        private string _freeNameColor = "#FFD3B92E";
                        public string FreeNameColor
                        {
                            get
                            {
                                return _freeNameColor;
                            }

                            set
                            {
                                _freeNameColor = value;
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

                        /// <summary>
                        /// Free number color default.
                        /// </summary>
                        private string _freeNumberColor = "#FFE68F1C";
                        public string FreeNumberColor
                        {
                            get
                            {
                                return _freeNumberColor;
                            }

                            set
                            {
                                _freeNumberColor = value;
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

                        /// <summary>
                        /// Free combo color default.
                        /// </summary>
                        private string _freeComboColor = "#FFEE9311";
                        public string FreeComboColor
                        {
                            get
                            {
                                return _freeComboColor;
                            }

                            set
                            {
                                _freeComboColor = value;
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

                        /// <summary>
                        /// Has the same default as PayNumberColor in the Pay block.
                        /// </summary>
                        private string _freeUserNameColor = "#FF8DEFA3";
                        public string FreeUserNameColor
                        {
                            get
                            {
                                return _freeUserNameColor;
                            }

                            set
                            {
                                _freeUserNameColor = value;
                            }
                        }

                        private bool _isFreeUserLevel = false;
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

                        /// <summary>
                        /// Free user level color. It differs from the level-color default used in
                        /// Danmu.
                        /// </summary>
                        private string _freeUserLevelColor = "#FF41C097";
                        public string FreeUserLevelColor
                        {
                            get
                            {
                                return _freeUserLevelColor;
                            }

                            set
                            {
                                _freeUserLevelColor = value;
                            }
                        }

                        private bool _isFreeUserRank = false;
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

                        /// <summary>
                        /// All eight digits are F. The same value is the default for
                        /// FreeRankLordColor and the matching Pay colors.
                        /// </summary>
                        private string _freeUserRankColor = "#FFFFFFFF";
                        public string FreeUserRankColor
                        {
                            get
                            {
                                return _freeUserRankColor;
                            }

                            set
                            {
                                _freeUserRankColor = value;
                            }
                        }

                        private bool _isFreeRoomRank = false;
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

                        /// <summary>
                        /// Six hex digits, as is PayRoomRankColor.
                        /// </summary>
                        private string _freeRoomRankColor = "#B4AE89";
                        public string FreeRoomRankColor
                        {
                            get
                            {
                                return _freeRoomRankColor;
                            }

                            set
                            {
                                _freeRoomRankColor = value;
                            }
                        }

                        private bool _isFreeRankLord = false;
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

                        private string _freeRankLordColor = "#FFFFFFFF";
                        public string FreeRankLordColor
                        {
                            get
                            {
                                return _freeRankLordColor;
                            }

                            set
                            {
                                _freeRankLordColor = value;
                            }
                        }

                        private bool _isFreeVip = false;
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

                        /// <summary>
                        /// Six-digit VIP color, like the Danmu defaults.
                        /// </summary>
                        private string _freeVipColor = "#FF7F24";
                        public string FreeVipColor
                        {
                            get
                            {
                                return _freeVipColor;
                            }

                            set
                            {
                                _freeVipColor = value;
                            }
                        }

                        private bool _isFreeTime = false;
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

                        /// <summary>
                        /// The time color here differs from the time color shared across Danmu.
                        /// PayTimeColor uses the same value.
                        /// </summary>
                        private string _freeTimeColor = "#FFAFDCE6";
                        public string FreeTimeColor
                        {
                            get
                            {
                                return _freeTimeColor;
                            }

                            set
                            {
                                _freeTimeColor = value;
                            }
                        }

                        private bool _isFreeIndividual = true;
                        public bool IsFreeIndividual
                        {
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
                        /// Same individual-color default as Audi and others.
                        /// </summary>
                        private string _freeIndividualColor = "#FFB0CFE4";
                        public string FreeIndividualColor
                        {
                            get
                            {
                                return _freeIndividualColor;
                            }

                            set
                            {
                                _freeIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Starts with a capital after the underscore, like most Pay fields. Only
                        /// the naming differs; behavior is the same.
                        /// </summary>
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
                        /// Opens the Pay block, which is on by default and mirrors Free field for
                        /// field.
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

                        /// <summary>
                        /// Pay font, the same default literal.
                        /// </summary>
                        private string _PayFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string PayFont
                        {
                            get
                            {
                                return _PayFont;
                            }

                            set
                            {
                                _PayFont = value;
                            }
                        }

                        private bool _isPayUserIcon = false;
                        public bool IsPayUserIcon
                        {
                            get
                            {
                                return _isPayUserIcon;
                            }

                            set
                            {
                                _isPayUserIcon = value;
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

                        /// <summary>
                        /// Pay name color default.
                        /// </summary>
                        private string _PayNameColor = "#FF62E94C";
                        public string PayNameColor
                        {
                            get
                            {
                                return _PayNameColor;
                            }

                            set
                            {
                                _PayNameColor = value;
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

                        private string _PayNumberColor = "#FF8DEFA3";
                        public string PayNumberColor
                        {
                            get
                            {
                                return _PayNumberColor;
                            }

                            set
                            {
                                _PayNumberColor = value;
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

                        /// <summary>
                        /// Pay combo color default.
                        /// </summary>
                        private string _PayComboColor = "#FF35E020";
                        public string PayComboColor
                        {
                            get
                            {
                                return _PayComboColor;
                            }

                            set
                            {
                                _PayComboColor = value;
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

                        /// <summary>
                        /// Pay user name color default.
                        /// </summary>
                        private string _PayUserNameColor = "#FFBACF32";
                        public string PayUserNameColor
                        {
                            get
                            {
                                return _PayUserNameColor;
                            }

                            set
                            {
                                _PayUserNameColor = value;
                            }
                        }

                        private bool _isPayUserLevel = false;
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

                        /// <summary>
                        /// Pay user level color default.
                        /// </summary>
                        private string _PayUserLevelColor = "#FF39A5CC";
                        public string PayUserLevelColor
                        {
                            get
                            {
                                return _PayUserLevelColor;
                            }

                            set
                            {
                                _PayUserLevelColor = value;
                            }
                        }

                        private bool _isPayUserRank = false;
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

                        private string _PayUserRankColor = "#FFFFFFFF";
                        public string PayUserRankColor
                        {
                            get
                            {
                                return _PayUserRankColor;
                            }

                            set
                            {
                                _PayUserRankColor = value;
                            }
                        }

                        private bool _isPayRoomRank = false;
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

                        /// <summary>
                        /// Six-digit value, the same as FreeRoomRankColor.
                        /// </summary>
                        private string _PayRoomRankColor = "#B4AE89";
                        public string PayRoomRankColor
                        {
                            get
                            {
                                return _PayRoomRankColor;
                            }

                            set
                            {
                                _PayRoomRankColor = value;
                            }
                        }

                        private bool _isPayRankLord = false;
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

                        private string _PayRankLordColor = "#FFFFFFFF";
                        public string PayRankLordColor
                        {
                            get
                            {
                                return _PayRankLordColor;
                            }

                            set
                            {
                                _PayRankLordColor = value;
                            }
                        }

                        private bool _isPayVip = false;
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

                        private string _PayVipColor = "#FF7F24";
                        public string PayVipColor
                        {
                            get
                            {
                                return _PayVipColor;
                            }

                            set
                            {
                                _PayVipColor = value;
                            }
                        }

                        private bool _isPayTime = false;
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

                        private string _PayTimeColor = "#FFAFDCE6";
                        public string PayTimeColor
                        {
                            get
                            {
                                return _PayTimeColor;
                            }

                            set
                            {
                                _PayTimeColor = value;
                            }
                        }

                        private bool _isPayIndividual = true;
                        public bool IsPayIndividual
                        {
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
                        /// Lower-case after the underscore, unlike the other Pay fields. Only the
                        /// name differs.
                        /// </summary>
                        private string _payIndividualColor = "#FFB0CFE4";
                        public string PayIndividualColor
                        {
                            get
                            {
                                return _payIndividualColor;
                            }

                            set
                            {
                                _payIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Pay format string, stored unparsed.
                        /// </summary>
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
                        #endregion

                        #region 弹幕筛选

                        /// <summary>
                        /// Opens the gift filter region. Merge is on by default; the flags after it
                        /// have their own defaults.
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

                        private bool _isOnlyVip = false;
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
                        /// True by default, while IsShowPay below is false. The two are independent
                        /// and nothing keeps them apart or together.
                        /// </summary>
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

                        private bool _isShowPay = false;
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
                        /// A double, default 1.0. The setter stores any value, including negative,
                        /// NaN or infinity, without a check.
                        /// </summary>
                        private double _cost = 1.0;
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
                        /// The same five filter flags as in Danmu, all false here and kept in
                        /// separate fields.
                        /// </summary>
                        private bool _isRoleFilter = false;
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

                        private bool _isAnchorFilter = false;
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

                        private bool _isManagerFilter = false;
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

                        private bool _isSuperFilter = false;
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

                        private bool _isAudiFilter = false;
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

                        private bool _isMinLevel = false;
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
                        /// Text paired with IsMinLevel. The list below is separate and not derived
                        /// from it.
                        /// </summary>
                        private string _minLevel = "";
                        public string MinLevel
                        {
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
                        /// A new list per Gift instance. The setter accepts null.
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

                        /// <summary>
                        /// Paired with ShieldWords, stored as one string.
                        /// </summary>
                        private bool _isShieldWords = false;
                        public bool IsShieldWords
                        {
                            get
                            {
                                return _isShieldWords;
                            }

                            set
                            {
                                _isShieldWords = value;
                            }
                        }

                        private string _shieldWords = "";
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
                    /// The general region has two blocks. The plain one runs IsJoin and JoinFont,
                    /// then role, user, vehicle, act, level, rank, room rank, rank lord, VIP, time,
                    /// individual and format. The Super one has its own font and fewer pairs. The
                    /// filter region adds a separate IsFilter flag and uses LevelLimit where Danmu
                    /// uses MinLevel.
                    /// </summary>
                    public class Join
                    {
                        #region 一般设置
                        /// <summary>
                        /// True by default. The first default item sets it true and the second
                        /// false.
                        /// </summary>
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
                        /// Opens the plain block, which is on by default.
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

                        /// <summary>
                        /// Join font, the same default literal.
                        /// </summary>
                        private string _joinFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string JoinFont
                        {
                            get
                            {
                                return _joinFont;
                            }

                            set
                            {
                                _joinFont = value;
                            }
                        }

                        /// <summary>
                        /// The user-icon flag is off by default.
                        /// </summary>
                        private bool _isUserIcon = false;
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

                        private bool _isRole = false;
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

                        /// <summary>
                        /// All eight digits are F.
                        /// </summary>
                        private string _roleColor = "#FFFFFFFF";
                        public string RoleColor
                        {
                            get
                            {
                                return _roleColor;
                            }

                            set
                            {
                                _roleColor = value;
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

                        /// <summary>
                        /// Join user color default.
                        /// </summary>
                        private string _userColor = "#FFE9DA90";
                        public string UserColor
                        {
                            get
                            {
                                return _userColor;
                            }

                            set
                            {
                                _userColor = value;
                            }
                        }

                        /// <summary>
                        /// The vehicle pair exists only in Join and is off by default.
                        /// </summary>
                        private bool _isVehicle = false;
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

                        private string _vehicleColor = "#FF57A8AB";
                        public string VehicleColor
                        {
                            get
                            {
                                return _vehicleColor;
                            }

                            set
                            {
                                _vehicleColor = value;
                            }
                        }

                        /// <summary>
                        /// The act pair is also unique to Join and off by default.
                        /// </summary>
                        private bool _isJoinAct = false;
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

                        private string _joinActColor = "#FF3FC143";
                        public string JoinActColor
                        {
                            get
                            {
                                return _joinActColor;
                            }

                            set
                            {
                                _joinActColor = value;
                            }
                        }

                        private bool _isLevel = false;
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

                        /// <summary>
                        /// Same level-color default as in Danmu.
                        /// </summary>
                        private string _levelColor = "#FFC6A73B";
                        public string LevelColor
                        {
                            get
                            {
                                return _levelColor;
                            }

                            set
                            {
                                _levelColor = value;
                            }
                        }

                        private bool _isRank = false;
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

                        /// <summary>
                        /// The rank color and room-rank color both default to this value but are
                        /// separate fields.
                        /// </summary>
                        private string _rankColor = "#FFE09268";
                        public string RankColor
                        {
                            get
                            {
                                return _rankColor;
                            }

                            set
                            {
                                _rankColor = value;
                            }
                        }

                        private bool _isRoomRank = false;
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

                        private string _roomRankColor = "#FFE09268";
                        public string RoomRankColor
                        {
                            get
                            {
                                return _roomRankColor;
                            }

                            set
                            {
                                _roomRankColor = value;
                            }
                        }

                        private bool _isRankLord = false;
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

                        /// <summary>
                        /// Rank lord color default.
                        /// </summary>
                        private string _rankLordColor = "#FF2BD149";
                        public string RankLordColor
                        {
                            get
                            {
                                return _rankLordColor;
                            }

                            set
                            {
                                _rankLordColor = value;
                            }
                        }

                        private bool _isVip = false;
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

                        /// <summary>
                        /// Six-digit VIP color.
                        /// </summary>
                        private string _vipColor = "#FF7F24";
                        public string VipColor
                        {
                            get
                            {
                                return _vipColor;
                            }

                            set
                            {
                                _vipColor = value;
                            }
                        }

                        private bool _isJoinTime = false;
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

                        /// <summary>
                        /// Same time-color default as Danmu.
                        /// </summary>
                        private string _joinTimeColor = "#FF43B4C2";
                        public string JoinTimeColor
                        {
                            get
                            {
                                return _joinTimeColor;
                            }

                            set
                            {
                                _joinTimeColor = value;
                            }
                        }

                        private bool _isJoinIndividual = true;
                        public bool IsJoinIndividual
                        {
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
                        /// Same individual-color default as elsewhere.
                        /// </summary>
                        private string _joinIndividualColor = "#FFB0CFE4";
                        public string JoinIndividualColor
                        {
                            get
                            {
                                return _joinIndividualColor;
                            }

                            set
                            {
                                _joinIndividualColor = value;
                            }
                        }

                        /// <summary>
                        /// Plain-block format string.
                        /// </summary>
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
                        /// Opens the Super block of Join, which is on by default with its own font.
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

                        /// <summary>
                        /// Separate copy of the default font for the Super block.
                        /// </summary>
                        private string _superFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string SuperFont
                        {
                            get
                            {
                                return _superFont;
                            }

                            set
                            {
                                _superFont = value;
                            }
                        }

                        private bool _isSuperUserIcon = false;
                        public bool IsSuperUserIcon
                        {
                            get
                            {
                                return _isSuperUserIcon;
                            }

                            set
                            {
                                _isSuperUserIcon = value;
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

                        /// <summary>
                        /// All eight digits are F.
                        /// </summary>
                        private string _superRoleColor = "#FFFFFFFF";
                        public string SuperRoleColor
                        {
                            get
                            {
                                return _superRoleColor;
                            }

                            set
                            {
                                _superRoleColor = value;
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

                        /// <summary>
                        /// Same default as SuperNameColor in Danmu.
                        /// </summary>
                        private string _superUserColor = "#FFF37242";
                        public string SuperUserColor
                        {
                            get
                            {
                                return _superUserColor;
                            }

                            set
                            {
                                _superUserColor = value;
                            }
                        }

                        private bool _isSuperJoinTime = false;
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

                        /// <summary>
                        /// Holds SuperJoinTimeColor even though its name matches the flag
                        /// IsSuperJoinTime, which is backed by _isSuperJoinTime. The two fields
                        /// differ only by the "is" prefix.
                        /// </summary>
                        private string _superJoinTime = "#FF43B4C2";
                        public string SuperJoinTimeColor
                        {
                            get
                            {
                                return _superJoinTime;
                            }

                            set
                            {
                                _superJoinTime = value;
                            }
                        }

                        /// <summary>
                        /// In this block the format comes before the individual pair.
                        /// </summary>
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

                        private bool _isSuperJoinIndividual = true;
                        public bool IsSuperJoinIndividual
                        {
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
                        /// Same default as SuperContentColor in Danmu.
                        /// </summary>
                        private string _superJoinIndividualColor = "#FFFA8560";
                        public string SuperJoinIndividualColor
                        {
                            get
                            {
                                return _superJoinIndividualColor;
                            }

                            set
                            {
                                _superJoinIndividualColor = value;
                            }
                        }
                        #endregion

                        #region 弹幕筛选
                        /// <summary>
                        /// A separate flag, false by default. Nothing in this class ties its value
                        /// to the filter flags that follow.
                        /// </summary>
                        private bool _isFilter = false;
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

                        /// <summary>
                        /// VIP filter flag for Join, separate from the ones in the other groups.
                        /// </summary>
                        private bool _isOnlyVip = false;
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
                        /// The same five role filter flags as in Danmu, all false.
                        /// </summary>
                        private bool _isRoleFilter = false;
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

                        private bool _isAnchorFilter = false;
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

                        private bool _isManagerFilter = false;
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

                        private bool _isSuperFilter = false;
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

                        private bool _isAudiFilter = false;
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
                        /// Paired with the LevelLimit text.
                        /// </summary>
                        private bool _isLevelLimit = false;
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
                        /// Level limit as text, stored as given.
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
                        /// Named MinLevelList here even though the text beside it is LevelLimit. It
                        /// is a new list per instance and can be set to null.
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
                    /// The only one of the seven groups whose menu flag defaults to false. Its
                    /// layout is like Join's plain block without the vehicle and act pairs, and its
                    /// filter region is shaped like Join's.
                    /// </summary>
                    public class Follow
                    {
                        #region 一般设置
                        /// <summary>
                        /// LoadDesktopList still assigns false for both default items, the same as
                        /// this default.
                        /// </summary>
                        private bool _isFollowMenu = false;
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
                        /// On by default, with ContentFont after it.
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

                        /// <summary>
                        /// Follow font, the same default literal.
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string ContentFont
                        {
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
                        /// Off by default.
                        /// </summary>
                        private bool _isUserIcon = false;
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

                        private bool _isRole = false;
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

                        /// <summary>
                        /// All eight digits are F.
                        /// </summary>
                        private string _roleColor = "#FFFFFFFF";
                        public string RoleColor
                        {
                            get
                            {
                                return _roleColor;
                            }

                            set
                            {
                                _roleColor = value;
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

                        /// <summary>
                        /// Follow user color. SignIn's UserColor has the same default.
                        /// </summary>
                        private string _userColor = "#FFE1D745";
                        public string UserColor
                        {
                            get
                            {
                                return _userColor;
                            }

                            set
                            {
                                _userColor = value;
                            }
                        }

                        private bool _isLevel = false;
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

                        /// <summary>
                        /// This level color differs from the Danmu and Join level colors. SignIn's
                        /// LevelColor has the same value.
                        /// </summary>
                        private string _levelColor = "#FF8FD937";
                        public string LevelColor
                        {
                            get
                            {
                                return _levelColor;
                            }

                            set
                            {
                                _levelColor = value;
                            }
                        }

                        private bool _isRank = false;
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

                        /// <summary>
                        /// All eight digits are F.
                        /// </summary>
                        private string _rankColor = "#FFFFFFFF";
                        public string RankColor
                        {
                            get
                            {
                                return _rankColor;
                            }

                            set
                            {
                                _rankColor = value;
                            }
                        }

                        private bool _isRoomRank = false;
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

                        /// <summary>
                        /// Room rank color. SignIn has the same default.
                        /// </summary>
                        private string _roomRankColor = "#FF27DAA0";
                        public string RoomRankColor
                        {
                            get
                            {
                                return _roomRankColor;
                            }

                            set
                            {
                                _roomRankColor = value;
                            }
                        }

                        private bool _isRankLord = false;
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

                        /// <summary>
                        /// Rank lord color. SignIn has the same default.
                        /// </summary>
                        private string _rankLordColor = "#FFEF8D10";
                        public string RankLordColor
                        {
                            get
                            {
                                return _rankLordColor;
                            }

                            set
                            {
                                _rankLordColor = value;
                            }
                        }

                        private bool _isVip = false;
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

                        /// <summary>
                        /// Eight-digit VIP color, where Danmu and Join store six digits.
                        /// </summary>
                        private string _vipColor = "#FFFF7F24";
                        public string VipColor
                        {
                            get
                            {
                                return _vipColor;
                            }

                            set
                            {
                                _vipColor = value;
                            }
                        }

                        private bool _isFollowTime = false;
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

                        /// <summary>
                        /// Same time-color default as Danmu and Join.
                        /// </summary>
                        private string _followTimeColor = "#FF43B4C2";
                        public string FollowTimeColor
                        {
                            get
                            {
                                return _followTimeColor;
                            }

                            set
                            {
                                _followTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// Follow format string, placed before the individual pair.
                        /// </summary>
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

                        private bool _isFollowIndividual = true;
                        public bool IsFollowIndividual
                        {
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
                        /// Same individual-color default as elsewhere.
                        /// </summary>
                        private string _followIndividualColor = "#FFB0CFE4";
                        public string FollowIndividualColor
                        {
                            get
                            {
                                return _followIndividualColor;
                            }

                            set
                            {
                                _followIndividualColor = value;
                            }
                        }
                        #endregion

                        #region 弹幕筛选
                        /// <summary>
                        /// Separate flag, false by default, as in Join.
                        /// </summary>
                        private bool _isFilter = false;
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

                        /// <summary>
                        /// This VIP flag and the five role filter flags after it default to false.
                        /// </summary>
                        private bool _isOnlyVip = false;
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

                        private bool _isRoleFilter = false;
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

                        private bool _isAnchorFilter = false;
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

                        private bool _isManagerFilter = false;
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

                        private bool _isSuperFilter = false;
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

                        private bool _isAudiFilter = false;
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
                        /// Paired with the LevelLimit text.
                        /// </summary>
                        private bool _isLevelLimit = false;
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
                        /// Text, stored as given.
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
                        /// A new list per Follow instance. The setter accepts null.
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
                    /// The smallest group: a menu flag, a content flag and font, and three
                    /// flag-and-color pairs (Info, Err, Warning), all on by default. It has no
                    /// filter region.
                    /// </summary>
                    public class Notice
                    {
                        /// <summary>
                        /// Both default items set it true, the same as the initializer.
                        /// </summary>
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

                        /// <summary>
                        /// On by default, with ContentFont after it.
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

                        /// <summary>
                        /// Notice font, the same default literal.
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string ContentFont
                        {
                            get
                            {
                                return _contentFont;
                            }

                            set
                            {
                                _contentFont = value;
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

                        /// <summary>
                        /// Info color default.
                        /// </summary>
                        private string _infoColor = "#FFB5D9F0";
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

                        /// <summary>
                        /// Err color default.
                        /// </summary>
                        private string _errColor = "#FFFC4030";
                        public string ErrColor
                        {
                            get
                            {
                                return _errColor;
                            }

                            set
                            {
                                _errColor = value;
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

                        /// <summary>
                        /// Warning color default, unlike the Obs and PC warning colors in Info.
                        /// </summary>
                        private string _warningColor = "#FFEEAC34";
                        public string WarningColor
                        {
                            get
                            {
                                return _warningColor;
                            }

                            set
                            {
                                _warningColor = value;
                            }
                        }

                    }

                    /// <summary>
                    /// Built like Follow, except that no content flag comes before the font;
                    /// IsContent comes later with ContentColor. Its filter region has no separate
                    /// IsFilter flag, and it has no plain rank pair.
                    /// </summary>
                    public class SignIn
                    {
                        /// <summary>
                        /// LoadDesktopList sets nothing here, so both default items keep true.
                        /// </summary>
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

                        /// <summary>
                        /// SignIn font, the same default literal.
                        /// </summary>
                        private string _contentFont = "{\"Family\":\"微软雅黑\",\"fontSize\":13.0,\"FontColor\":\"#00000000\",\"Style\":\"Normal\",\"Weight\":\"Normal\",\"TDC\":null,\"Underline\":false,\"Strikethrough\":false}";
                        public string ContentFont
                        {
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
                        /// Off by default.
                        /// </summary>
                        private bool _isUserIcon = false;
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

                        private bool _isRole = false;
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

                        /// <summary>
                        /// Has the same default as AudiRoleColor in Danmu.
                        /// </summary>
                        private string _roleColor = "#FF409DBC";
                        public string RoleColor
                        {
                            get
                            {
                                return _roleColor;
                            }

                            set
                            {
                                _roleColor = value;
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

                        /// <summary>
                        /// Same default as Follow's UserColor.
                        /// </summary>
                        private string _userColor = "#FFE1D745";
                        public string UserColor
                        {
                            get
                            {
                                return _userColor;
                            }

                            set
                            {
                                _userColor = value;
                            }
                        }

                        /// <summary>
                        /// The content pair here comes after the user pair, not before the font.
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

                        /// <summary>
                        /// Same default as ManagerNameColor in Danmu.
                        /// </summary>
                        private string _contentColor = "#FFF1AB34";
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

                        private bool _isLevel = false;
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

                        /// <summary>
                        /// Same level color as Follow.
                        /// </summary>
                        private string _levelColor = "#FF8FD937";
                        public string LevelColor
                        {
                            get
                            {
                                return _levelColor;
                            }

                            set
                            {
                                _levelColor = value;
                            }
                        }

                        private bool _isRoomRank = false;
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

                        /// <summary>
                        /// Same room rank color as Follow.
                        /// </summary>
                        private string _roomRankColor = "#FF27DAA0";
                        public string RoomRankColor
                        {
                            get
                            {
                                return _roomRankColor;
                            }

                            set
                            {
                                _roomRankColor = value;
                            }
                        }

                        private bool _isRankLord = false;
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

                        /// <summary>
                        /// Same rank lord color as Follow.
                        /// </summary>
                        private string _rankLordColor = "#FFEF8D10";
                        public string RankLordColor
                        {
                            get
                            {
                                return _rankLordColor;
                            }

                            set
                            {
                                _rankLordColor = value;
                            }
                        }

                        private bool _isVip = false;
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

                        /// <summary>
                        /// Eight-digit VIP color, as in Follow.
                        /// </summary>
                        private string _vipColor = "#FFFF7F24";
                        public string VipColor
                        {
                            get
                            {
                                return _vipColor;
                            }

                            set
                            {
                                _vipColor = value;
                            }
                        }

                        private bool _isSignInTime = false;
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

                        /// <summary>
                        /// Same time-color default as the other groups.
                        /// </summary>
                        private string _signInTimeColor = "#FF43B4C2";
                        public string SignInTimeColor
                        {
                            get
                            {
                                return _signInTimeColor;
                            }

                            set
                            {
                                _signInTimeColor = value;
                            }
                        }

                        /// <summary>
                        /// SignIn format string, stored unparsed.
                        /// </summary>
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

                        private bool _isSignInIndividual = true;
                        public bool IsSignInIndividual
                        {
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
                        /// Same individual-color default as elsewhere.
                        /// </summary>
                        private string _signInIndividualColor = "#FFB0CFE4";
                        public string SignInIndividualColor
                        {
                            get
                            {
                                return _signInIndividualColor;
                            }

                            set
                            {
                                _signInIndividualColor = value;
                            }
                        }
                        #region 弹幕筛选

                        /// <summary>
                        /// This VIP flag and the five role filter flags after it all default to
                        /// false.
                        /// </summary>
                        private bool _isOnlyVip = false;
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

                        private bool _isRoleFilter = false;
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

                        private bool _isAnchorFilter = false;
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

                        private bool _isManagerFilter = false;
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

                        private bool _isSuperFilter = false;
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

                        private bool _isAudiFilter = false;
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
                        /// Paired with the LevelLimit text.
                        /// </summary>
                        private bool _isLevelLimit = false;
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
                        /// Text, stored as given.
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
                        /// A new list per SignIn instance. The setter accepts null.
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
                /// Window look and placement for one item: plain ints, flags and color strings with
                /// no clamping. Defaults come from field initializers.
                /// </summary>
                public class Style
                {
                    /// <summary>
                    /// True by default. LoadDesktopList leaves it unchanged for both default items.
                    /// </summary>
                    private bool _isTop = true;
                    public bool IsTop
                    {
                        get
                        {
                            return _isTop;
                        }

                        set
                        {
                            _isTop = value;
                        }
                    }

                    /// <summary>
                    /// False by default.
                    /// </summary>
                    private bool _isMousePenet = false;
                    public bool IsMousePenet
                    {
                        get
                        {
                            return _isMousePenet;
                        }

                        set
                        {
                            _isMousePenet = value;
                        }
                    }

                    /// <summary>
                    /// True by default, while IsDisapplear below is false. They are independent
                    /// fields, and nothing here stops both from being true.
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

                    private bool _isDisapplear = false;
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

                    /// <summary>
                    /// An int, default 20. Zero and negative values are stored without a check.
                    /// </summary>
                    private int _disapplearSeconds = 20;
                    public int DisapplearSeconds
                    {
                        get
                        {
                            return _disapplearSeconds;
                        }

                        set
                        {
                            _disapplearSeconds = value;
                        }
                    }

                    /// <summary>
                    /// Default 310. LoadDesktopList sets the second default item to 105 and leaves
                    /// the first at 310.
                    /// </summary>
                    private int _lines = 310;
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

                    /// <summary>
                    /// Default 330. LoadDesktopList puts both default items at the primary working
                    /// width minus 350. For a width of 1920, Left is 1570, and 1570 plus 330 gives
                    /// 1900, 20 short of 1920.
                    /// </summary>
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

                    /// <summary>
                    /// Default 200. The default items first get 1555 and then the primary-screen
                    /// value, when a primary screen is found.
                    /// </summary>
                    private int _left = 200;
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

                    /// <summary>
                    /// Default 300. The two default items get 145 and 555.
                    /// </summary>
                    private int _top = 300;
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

                    private bool _isBg = true;
                    public bool IsBg
                    {
                        get
                        {
                            return _isBg;
                        }

                        set
                        {
                            _isBg = value;
                        }
                    }

                    /// <summary>
                    /// Background color default, paired with IsBg.
                    /// </summary>
                    private string _bgColor = "#FF223560";
                    public string BgColor
                    {
                        get
                        {
                            return _bgColor;
                        }

                        set
                        {
                            _bgColor = value;
                        }
                    }

                    /// <summary>
                    /// An int, default 90. The setter stores any int, with no range check.
                    /// </summary>
                    private int _opaqueness = 90;
                    public int Opaqueness
                    {
                        get
                        {
                            return _opaqueness;
                        }

                        set
                        {
                            _opaqueness = value;
                        }
                    }

                    private bool _isFrame = true;
                    public bool IsFrame
                    {
                        get
                        {
                            return _isFrame;
                        }

                        set
                        {
                            _isFrame = value;
                        }
                    }

                    /// <summary>
                    /// Frame color, paired with IsFrame and Thickness.
                    /// </summary>
                    private string _frameColor = "#FF30478B";
                    public string FrameColor
                    {
                        get
                        {
                            return _frameColor;
                        }

                        set
                        {
                            _frameColor = value;
                        }
                    }

                    /// <summary>
                    /// An int, default 1. Zero and negative values are stored as given.
                    /// </summary>
                    private int _thickness = 1;
                    public int Thickness
                    {
                        get
                        {
                            return _thickness;
                        }

                        set
                        {
                            _thickness = value;
                        }
                    }

                    /// <summary>
                    /// True by default.
                    /// </summary>
                    private bool _isRound = true;
                    public bool IsRound
                    {
                        get
                        {
                            return _isRound;
                        }

                        set
                        {
                            _isRound = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// INI section name, computed once when the class is first used by passing a literal
        /// through Encrypt.TEXT. LoadDesktopList reads and the desktopListContent setter writes
        /// under this same field, so both must keep using it.
        /// </summary>
        internal static readonly string NODE_READ = Encrypt.TEXT("desktop");
        /// <summary>
        /// INI key, produced the same way as the section name. The whole list lives under this one
        /// key.
        /// </summary>
        internal static readonly string KEY_DESKTOP_LIST = Encrypt.TEXT("desktop_list_content");
        /// <summary>
        /// Starting value of _desktopListContent. It is also the value passed to the read call when
        /// nothing has been loaded yet.
        /// </summary>
        internal static readonly string DEFAULT_DESKTOP_LIST_CONTENT = "";

        /// <summary>
        /// The in-memory list. It stays null until LoadDesktopList runs with a non-null INI, and it
        /// is replaced each time LoadDesktopList runs.
        /// </summary>
        internal ItemDesktopListSetting desktopListSetting;

        /// <summary>
        /// The last JSON text read or written. Assigning this field directly, as LoadDesktopList
        /// does after reading, does not touch the file; assigning the property does.
        /// </summary>
        private string _desktopListContent = DEFAULT_DESKTOP_LIST_CONTENT;

        private IniFile _ini;
        /// <summary>
        /// Stores the INI before InitSettings, because the load returns at once when _ini is null.
        /// With a null INI the model has no list, and AddDesktopListItem then returns false.
        /// </summary>
        internal DesktopSettingModel(IniFile ini)
        {
            _ini = ini;
            InitSettings();
        }

        /// <summary>
        /// Chains to InitDesktopListSettings and then LoadDesktopList. Calling it again rereads the
        /// file and replaces desktopListSetting, dropping any change that was not saved.
        /// </summary>
        internal void InitSettings()
        {
            InitDesktopListSettings();
        }

        internal void InitDesktopListSettings()
        {
            LoadDesktopList();
        }

        /// <summary>
        /// The setter writes the whole JSON under NODE_READ and KEY_DESKTOP_LIST, passing the
        /// encoding name UTF-8, on every assignment, even if the value has not changed. Without an
        /// INI it only updates memory. Changes made directly to ShowItem properties reach the file
        /// only after a new ToJson result is assigned here.
        /// </summary>
        internal string desktopListContent
        {
            get
            {
                return _desktopListContent;
            }

            set
            {
                _desktopListContent = value;
                if (_ini != null)
                {
                    _ini.WriteString(NODE_READ, KEY_DESKTOP_LIST, _desktopListContent, "UTF-8");
                }
            }
        }

        /// <summary>
        /// Reads the stored text, builds the list from it and, if that gives no object, creates and
        /// saves two preset items. Nothing happens without an INI file, and desktopListSetting then
        /// keeps its earlier value.
        /// </summary>
        internal void LoadDesktopList()
        {
            if (_ini == null)
            {
                return;
            }

            // Passes the INI, section, key and the current field value. The result goes into the
            // field, not the property, so reading does not trigger a write.
            _desktopListContent = BLL.SettingsBLL.ReadStringSettings(_ini, NODE_READ, KEY_DESKTOP_LIST, _desktopListContent);
            // The object is rebuilt from the text just read. The null check below covers the case
            // where that gives nothing.
            desktopListSetting = SerializeJson<ItemDesktopListSetting>.Instance(_desktopListContent);
            if (desktopListSetting == null)
            {
                // A fresh instance with an empty list, so the two adds below land at indexes 0 and
                // 1.
                desktopListSetting = new ItemDesktopListSetting();
                // Each successful add already writes the list once, so the file briefly holds one
                // item and then two. The changes below are saved by the final assignment.
                bool add1 = AddDesktopListItem(CalabashTools.Encrypt.TEXT("列表1"));
                bool add2 = AddDesktopListItem(CalabashTools.Encrypt.TEXT("列表2"));
                // Indexes 0 and 1 are used only when both adds succeeded. If either failed, any
                // item that was added keeps plain defaults and the changes are skipped.
                if (add1 && add2)
                {
                    // First item: the Danmu, Join and Notice groups on, Gift and Follow off, and
                    // Info left at its default of true. It is placed at 1555, 145 until the screen
                    // loop below replaces Left.
                    this.desktopListSetting.list[0].FunctSetting.DanmuSetting.IsDanmuMenu = true;
                    this.desktopListSetting.list[0].FunctSetting.GiftSetting.IsGiftMenu = false;
                    this.desktopListSetting.list[0].FunctSetting.FollowSetting.IsFollowMenu = false;
                    this.desktopListSetting.list[0].FunctSetting.JoinSetting.IsJoinMenu = true;
                    this.desktopListSetting.list[0].FunctSetting.NoticeSetting.IsNoticeMenu = true;
                    this.desktopListSetting.list[0].StyleSetting.Left = 1555;
                    this.desktopListSetting.list[0].StyleSetting.Top = 145;

                    // Second item: Gift and Notice on, Info, Danmu, Follow and Join off, Lines
                    // lowered from 310 to 105, and Top 555 against the first item's 145.
                    this.desktopListSetting.list[1].FunctSetting.InfoSetting.IsInfoMenu = false;
                    this.desktopListSetting.list[1].FunctSetting.DanmuSetting.IsDanmuMenu = false;
                    this.desktopListSetting.list[1].FunctSetting.GiftSetting.IsGiftMenu = true;
                    this.desktopListSetting.list[1].FunctSetting.FollowSetting.IsFollowMenu = false;
                    this.desktopListSetting.list[1].FunctSetting.JoinSetting.IsJoinMenu = false;
                    this.desktopListSetting.list[1].FunctSetting.NoticeSetting.IsNoticeMenu = true;
                    this.desktopListSetting.list[1].StyleSetting.Lines = 105;
                    this.desktopListSetting.list[1].StyleSetting.Left = 1555;
                    this.desktopListSetting.list[1].StyleSetting.Top = 555;


                    // Replaces the 1555 just set. On the primary screen Left becomes the working
                    // area's width minus 350; a width of 1920 gives 1570. Only the width is used,
                    // not the working area's X position. If no screen reports Primary, 1555 stays.
                    foreach (var myScreen in System.Windows.Forms.Screen.AllScreens)
                    {
                        if (myScreen.Primary)
                        {
                            var left = myScreen.WorkingArea.Width - 350;
                            this.desktopListSetting.list[0].StyleSetting.Left = left;
                            this.desktopListSetting.list[1].StyleSetting.Left = left;
                            // Stops at the first primary screen, so both items share one Left
                            // value.
                            break;
                        }
                    }

                    // Saves the adjusted pair in one write, replacing the text that the two adds
                    // wrote.
                    this.desktopListContent = this.desktopListSetting.ToJson();
                }
            }
        }

        /// <summary>
        /// Adds a new item with the given name and a fresh short id, then saves the whole list.
        /// Returns false when there is no list, or when an exception is caught and logged.
        /// </summary>
        internal bool AddDesktopListItem(string tabItemName)
        {
            if (desktopListSetting == null)
                return false;

            try
            {
                // The default GUID text is 32 hex digits in groups joined by dashes, and the first
                // group has 8 digits, so this gives an 8-character hex id with no dash.
                string guid = System.Guid.NewGuid().ToString().Substring(0, 8);
                // Draws again while the id is already in the list. That makes the value unique
                // among current items; it is not unique across lists or past removals.
                while (IsExistGuid(guid))
                {
                    guid = System.Guid.NewGuid().ToString().Substring(0, 8);
                }
                // The constructor fills the default Function and Style groups, so the item is
                // complete before it is added.
                ItemDesktopListSetting.ShowItem item = new ItemDesktopListSetting.ShowItem(
                    tabItemName, guid);
                // Added before saving. If ToJson or the write throws, the item stays in the
                // in-memory list even though false is returned.
                desktopListSetting.list.Add(item);

                // Saving through the property writes the INI at once, so the list on disk matches
                // memory after each successful add.
                this.desktopListContent = desktopListSetting.ToJson();

                return true;
            }
            catch (System.Exception exc)
            {
                // Only the exception message is logged. The caller sees false and gets no further
                // detail.
                Log.Write(exc.Message);
            }

            return false;
        }

        /// <summary>
        /// Removes the first item whose Name equals tabItemName, using ordinal, case-sensitive
        /// comparison, and saves the list. Returns false when no list exists, no name matches, or
        /// an exception is caught.
        /// </summary>
        internal bool RemoveDesktopListItem(string tabItemName)
        {
            bool result = false;
            if (desktopListSetting == null)
            {
                result = false;
            }
            else
            {
                try
                {
                    // A null Name on any item checked before a match makes Equals throw. The catch
                    // below turns that into false, and no item is removed.
                    for (int i = 0; i < desktopListSetting.list.Count; i++)
                    {
                        if (desktopListSetting.list[i].Name.Equals(tabItemName))
                        {
                            // The loop breaks right after RemoveAt, so the index shift from the
                            // removal never affects the loop. With duplicate names, only the
                            // earliest entry goes.
                            desktopListSetting.list.RemoveAt(i);
                            // Saved only when something was removed. When no name matches, the
                            // file is not written.
                            this.desktopListContent = desktopListSetting.ToJson();
                            result = true;
                            break;
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    Log.Write(exc.Message);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Reports whether any item's Guid matches exactly, with ordinal, case-sensitive
        /// comparison. Returns false when there is no list. AddDesktopListItem calls it to avoid
        /// giving out an id twice.
        /// </summary>
        internal bool IsExistGuid(string guid)
        {
            bool result = false;
            if (desktopListSetting != null)
            {
                for (int i = 0; i < desktopListSetting.list.Count; i++)
                {
                    string guid1 = desktopListSetting.list[i].Guid;
                    // Items with a null or empty Guid are skipped, so they never count as a match.
                    if (!string.IsNullOrEmpty(guid1) && guid1.Equals(guid))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
