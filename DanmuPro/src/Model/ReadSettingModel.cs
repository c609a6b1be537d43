/*
 * Keeps the settings that decide which live-room events are read aloud, and how, in memory, and
 * mirrors every change into one shared IniFile. ReadSettingModel holds five on/off flags in the
 * "read" section. It also builds six nested item objects, one for speech output and five for event
 * kinds, and each of those works in its own section of the same file. Every setting follows the
 * same pattern: a field starts at its default, a Load method replaces it from the file through
 * SettingsBLL, and the property setter stores the new value and writes it back at once. With a
 * null IniFile, all Load and write calls are skipped and only the in-memory values change.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;

namespace DanmuPro.Model
{
    /// <summary>
    /// Owns the top-level read flags and one instance of each nested item class. The constructor
    /// fills everything from the file, so callers get loaded values without calling any Load method
    /// themselves.
    /// </summary>
    public class ReadSettingModel
    {
        /// <summary>
        /// This is the one file handle used by this object and, through the Init methods, by all
        /// six nested items. It may be null, and every Load method and setter checks for that
        /// before touching it.
        /// </summary>
        internal IniFile _ini;

        /// <summary>
        /// Section name for the five top-level flags below. The literal goes through Encrypt.TEXT
        /// once, when the type is first initialized, and every read and write uses the returned
        /// string rather than the literal itself.
        /// </summary>
        internal static readonly string NODE_READ = Encrypt.TEXT("read");

        /// <summary>
        /// Key for the danmu flag, resolved through Encrypt.TEXT like every other key in this file.
        /// Its default of true makes danmu the only top-level flag that starts enabled.
        /// </summary>
        internal static readonly string KEY_READ_DANMU = Encrypt.TEXT("read_danmu_flag");
        internal static readonly bool DEFAULT_READ_DANMU = true;

        /// <summary>
        /// Gift, join, follow and notice flags all default to false. Until the file says otherwise,
        /// only the danmu flag is on.
        /// </summary>
        internal static readonly string KEY_READ_GIFT = Encrypt.TEXT("read_gift_flag");
        internal static readonly bool DEFAULT_READ_GIFT = false;

        internal static readonly string KEY_READ_JOIN = Encrypt.TEXT("read_join_flag");
        internal static readonly bool DEFAULT_READ_JOIN = false;

        internal static readonly string KEY_READ_FOLLOW = Encrypt.TEXT("read_follow_flag");
        internal static readonly bool DEFAULT_READ_FOLLOW = false;

        internal static readonly string KEY_READ_NOTICE = Encrypt.TEXT("read_notice_flag");
        internal static readonly bool DEFAULT_READ_NOTICE = false;

        /// <summary>
        /// All six item references stay null until their Init method runs. The constructor calls
        /// every Init method, so after construction none of them is null, even when _ini is null.
        /// </summary>
        internal ItemSummarySetting summaryItemSetting;
        internal ItemDanmuSetting danmuItemSetting;
        internal ItemGiftSetting giftItemSetting;
        internal ItemJoinSetting joinItemSetting;
        internal ItemFollowSetting followItemSetting;
        internal ItemNoticeSetting noticeItemSetting;

        /// <summary>
        /// Stores the handle before calling InitSettings. The nested constructors copy _ini at
        /// creation time, so assigning it afterwards would leave every item with a null handle.
        /// </summary>
        internal ReadSettingModel(IniFile ini)
        {
            _ini = ini;
            InitSettings();
        }

        /// <summary>
        /// 初始化ReadModel设置
        /// </summary>
        internal void InitSettings()
        {
            // Creates the nested items first, then reads the top-level flags. The two groups touch
            // separate fields, so swapping them would change nothing. Each Init call is skipped
            // once its item exists.
            InitSummarySettings();
            InitDanmuSettings();
            InitGiftSettings();
            InitJoinSettings();
            InitFollowSettings();
            InitNoticeSettings();

            // The five Load calls overwrite the flag fields every time. Calling InitSettings a
            // second time therefore rereads the top-level flags from the file, while the nested
            // items keep what they already hold.
            LoadReadDanmu();
            LoadReadFollow();
            LoadReadGift();
            LoadReadJoin();
            LoadReadNotice();
        }

        /// <summary>
        /// Creates the speech-output item over the section named by the returned Encrypt.TEXT
        /// string, then loads all of its values.
        /// </summary>
        internal void InitSummarySettings()
        {
            // The null check makes repeated calls no-ops. To reread an existing item from the
            // file, call its LoadSubSetting method directly instead.
            if (summaryItemSetting == null)
            {
                summaryItemSetting = new ItemSummarySetting(_ini, Encrypt.TEXT("read_summary"));
                // The summary item's loader is named LoadSubSetting, in the singular. The other
                // four items use LoadSubSettings.
                summaryItemSetting.LoadSubSetting();
            }
        }

        internal void InitDanmuSettings()
        {
            if (danmuItemSetting == null)
            {
                // Each item gets its own section name, so keys with the same text in different
                // item classes, such as the enable or format keys, land in separate sections and
                // never overwrite one another.
                danmuItemSetting = new ItemDanmuSetting(_ini, Encrypt.TEXT("read_danmu"));
                danmuItemSetting.LoadSubSettings();
            }
        }

        internal void InitGiftSettings()
        {
            if (giftItemSetting == null)
            {
                // The gift item is built the same way but on its own section. That keeps its
                // limits, format and role flags apart from the danmu item's.
                giftItemSetting = new ItemGiftSetting(_ini, Encrypt.TEXT("read_gift"));
                giftItemSetting.LoadSubSettings();
            }
        }

        internal void InitJoinSettings()
        {
            if (joinItemSetting == null)
            {
                // The join item uses its own section name, so its values stay separate from the
                // other items even where key names repeat.
                joinItemSetting = new ItemJoinSetting(_ini, Encrypt.TEXT("read_join"));
                joinItemSetting.LoadSubSettings();
            }
        }

        internal void InitFollowSettings()
        {
            if (followItemSetting == null)
            {
                // The follow item also gets its own section. Its extra thanks key is only ever
                // read and written there.
                followItemSetting = new ItemFollowSetting(_ini, Encrypt.TEXT("read_follow"));
                followItemSetting.LoadSubSettings();
            }
        }

        internal void InitNoticeSettings()
        {
            if (noticeItemSetting == null)
            {
                // The notice item is created and loaded like the others, but it has only six
                // settings, so LoadSubSettings reads just those six keys.
                noticeItemSetting = new ItemNoticeSetting(_ini, Encrypt.TEXT("read_notice"));
                noticeItemSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Set to the default when the object is created and left that way whenever _ini is null,
        /// because LoadReadDanmu then returns early.
        /// </summary>
        private bool _readDanmu = DEFAULT_READ_DANMU;
        /// <summary>
        /// 是否允许朗读弹幕
        /// </summary>
        internal bool ReadDanmu
        {
            get { return _readDanmu; }
            set
            {
                // The in-memory value changes before the write. If _ini is null, or if the write
                // throws, the field still holds the new value and the file does not.
                _readDanmu = value;
                if (_ini != null)
                {
                    // Writes on every assignment, including one that repeats the current value.
                    // "UTF-8" is passed as the encoding name for the write.
                    _ini.WriteBool(NODE_READ, KEY_READ_DANMU, _readDanmu, "UTF-8");
                }
            }
        }
        /// <summary>
        /// Rereads only this one flag. SettingsBLL gets DEFAULT_READ_DANMU as its last argument, so
        /// a missing or unreadable entry can resolve to true rather than to false.
        /// </summary>
        internal void LoadReadDanmu()
        {
            if (_ini == null)
            {
                return;
            }
            _readDanmu = SettingsBLL.ReadBooleanSetting(_ini, NODE_READ, KEY_READ_DANMU, DEFAULT_READ_DANMU);
        }

        /// <summary>
        /// Starts false and stays false unless LoadReadGift finds a value in the "read" section.
        /// </summary>
        private bool _readGift = DEFAULT_READ_GIFT;
        /// <summary>
        /// 是否允许朗读礼物
        /// </summary>
        internal bool ReadGift
        {
            get { return _readGift; }
            set
            {
                _readGift = value;
                if (_ini != null)
                {
                    // Writes under NODE_READ, not under the gift item's own section. This flag and
                    // the gift item's own enable setting are two separate entries.
                    _ini.WriteBool(NODE_READ, KEY_READ_GIFT, _readGift, "UTF-8");
                }
            }
        }
        internal void LoadReadGift()
        {
            if (_ini == null)
            {
                return;
            }
            // Called from InitSettings. It can also be called alone to pick up an external edit to
            // this one key without touching the other flags.
            _readGift = SettingsBLL.ReadBooleanSetting(_ini, NODE_READ, KEY_READ_GIFT, DEFAULT_READ_GIFT);
        }

        /// <summary>
        /// Join flag field. It holds the default until LoadReadJoin runs with a non-null handle.
        /// </summary>
        private bool _readJoin = DEFAULT_READ_JOIN;
        /// <summary>
        /// 是否允许朗读入场消息
        /// </summary>
        internal bool ReadJoin
        {
            get { return _readJoin; }
            set
            {
                _readJoin = value;
                if (_ini != null)
                {
                    // Like every setter here, this writes immediately, so there is no batching or
                    // separate save step for these flags.
                    _ini.WriteBool(NODE_READ, KEY_READ_JOIN, _readJoin, "UTF-8");
                }
            }
        }
        internal void LoadReadJoin()
        {
            if (_ini == null)
            {
                return;
            }
            // DEFAULT_READ_JOIN is false, so a fresh file leaves join messages disabled at this
            // level.
            _readJoin = SettingsBLL.ReadBooleanSetting(_ini, NODE_READ, KEY_READ_JOIN, DEFAULT_READ_JOIN);
        }

        /// <summary>
        /// Follow flag field. InitSettings loads it second, but the order of the five flag loads
        /// has no effect because each one touches only its own field.
        /// </summary>
        private bool _readFollow = DEFAULT_READ_FOLLOW;
        /// <summary>
        /// 是否朗读关注消息
        /// </summary>
        internal bool ReadFollow
        {
            get { return _readFollow; }
            set
            {
                _readFollow = value;
                if (_ini != null)
                {
                    // Only the follow flag key in the top-level section changes. The follow item's
                    // own settings live in its separate section.
                    _ini.WriteBool(NODE_READ, KEY_READ_FOLLOW, _readFollow, "UTF-8");
                }
            }
        }
        internal void LoadReadFollow()
        {
            if (_ini == null)
            {
                return;
            }
            // With a null handle this returns at once and the field keeps the value it already
            // had, which is not necessarily the default.
            _readFollow = SettingsBLL.ReadBooleanSetting(_ini, NODE_READ, KEY_READ_FOLLOW, DEFAULT_READ_FOLLOW);
        }

        /// <summary>
        /// Notice flag field, false by default like every top-level flag except danmu.
        /// </summary>
        private bool _readNotice = DEFAULT_READ_NOTICE;
        /// <summary>
        /// 是否允许朗读通知
        /// </summary>
        internal bool ReadNotice
        {
            get { return _readNotice; }
            set
            {
                _readNotice = value;
                if (_ini != null)
                {
                    // Persists at once under the shared "read" section.
                    _ini.WriteBool(NODE_READ, KEY_READ_NOTICE, _readNotice, "UTF-8");
                }
            }
        }
        internal void LoadReadNotice()
        {
            if (_ini == null)
            {
                return;
            }
            // Last of the five flag loads in InitSettings. After it runs, all five top-level
            // fields reflect the file, or their defaults when entries are missing.
            _readNotice = SettingsBLL.ReadBooleanSetting(_ini, NODE_READ, KEY_READ_NOTICE, DEFAULT_READ_NOTICE);
        }

        /// <summary>
        /// Holds the speech-output settings, seven values in all, in one section of the shared
        /// file. The model gives it the section name, and nothing here ties it to any one event
        /// kind.
        /// </summary>
        internal class ItemSummarySetting
        {
            /// <summary>
            /// The same IniFile reference the model holds, copied in by the constructor. It may be
            /// null, and every method below checks for that.
            /// </summary>
            internal IniFile _ini;
            /// <summary>
            /// This initializer value never survives construction, because the only constructor
            /// overwrites _nodeName with the section name it is given.
            /// </summary>
            private string _nodeName = Encrypt.TEXT("read_def");

            #region 有关语音合成的设置
            /// <summary>
            /// The server choice is stored as free text. Nothing here checks it against a list of
            /// allowed values.
            /// </summary>
            internal static readonly string KEY_READ_TTSSERVER = Encrypt.TEXT("read_ttsserver");
            internal static readonly string DEFAULT_READ_TTSSERVER = "Baidu";

            internal static readonly string KEY_READ_SPEAKER = Encrypt.TEXT("read_speaker");
            /// <summary>
            /// The speaker default is the string "3", and it is read and written as a string, not
            /// as an integer.
            /// </summary>
            internal static readonly string DEFAULT_READ_SPEAKER = "3";

            /// <summary>
            /// Volume, speed and tone take their defaults from DanmuConfig constants rather than
            /// from constants declared in this class.
            /// </summary>
            internal static readonly string KEY_READ_VOLUME = Encrypt.TEXT("read_volume");
            internal static readonly string KEY_READ_SPEED = Encrypt.TEXT("read_speed");
            internal static readonly string KEY_READ_TONE = Encrypt.TEXT("read_tone");
            /// <summary>
            /// Device is stored as an integer. When the key is missing it falls back to
            /// DEFAULT_READ_DEVICE, which is 0.
            /// </summary>
            internal static readonly string KEY_READ_DEVICE = Encrypt.TEXT("read_device");
            internal static readonly int DEFAULT_READ_DEVICE = 0;
            internal static readonly string KEY_READ_AUDIO = Encrypt.TEXT("read_audio");
            /// <summary>
            /// Audio output is stored as text, like the server and speaker settings.
            /// </summary>
            internal static readonly string DEFAULT_READ_AUDIO = "WaveOut";
            #endregion

            /// <summary>
            /// Starts at the default server string and is replaced only when LoadReadTTSServer runs
            /// with a non-null handle.
            /// </summary>
            private string _readTTSServer = DEFAULT_READ_TTSSERVER;
            /// <summary>
            /// Only stores the handle and section name. No file access happens until LoadSubSetting
            /// or a single Load method is called.
            /// </summary>
            internal ItemSummarySetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Reads all seven values. Each load writes only its own field, so the order of the
            /// calls does not matter.
            /// </summary>
            internal void LoadSubSetting()
            {
                LoadReadTTSServer();
                LoadReadSpeaker();
                LoadReadVolume();
                LoadReadSpeed();
                LoadReadTone();
                LoadReadDevice();
                LoadReadAudio();
            }
            internal string ReadTTSServer
            {
                get { return _readTTSServer; }
                set
                {
                    _readTTSServer = value;
                    if (_ini != null)
                    {
                        // Writes the new server text into this item's section, not into the
                        // top-level "read" section.
                        _ini.WriteString(_nodeName, KEY_READ_TTSSERVER, _readTTSServer, "UTF-8");
                    }
                }
            }
            internal void LoadReadTTSServer()
            {
                if (_ini == null)
                {
                    return;
                }
                // Replaces the field from the file, passing the default server string for the case
                // where the key is absent.
                _readTTSServer = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_TTSSERVER, DEFAULT_READ_TTSSERVER);
            }

            /// <summary>
            /// Speaker setting, kept as text in memory and in the file.
            /// </summary>
            private string _readSpeaker = DEFAULT_READ_SPEAKER;
            internal string ReadSpeaker
            {
                get { return _readSpeaker; }
                set
                {
                    _readSpeaker = value;
                    if (_ini != null)
                    {
                        // A value is written as given, so any string, including one that is not a
                        // number, is stored without complaint.
                        _ini.WriteString(_nodeName, KEY_READ_SPEAKER, _readSpeaker, "UTF-8");
                    }
                }
            }
            internal void LoadReadSpeaker()
            {
                if (_ini == null)
                {
                    return;
                }
                _readSpeaker = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_SPEAKER, DEFAULT_READ_SPEAKER);
            }

            /// <summary>
            /// Initial volume comes from DanmuConfig.DEFAULT_READ_VOLUME, the same constant
            /// LoadReadVolume passes as its fallback.
            /// </summary>
            private int _readVolume = DanmuConfig.DEFAULT_READ_VOLUME;
            internal int ReadVolume
            {
                get { return _readVolume; }
                set
                {
                    _readVolume = value;
                    if (_ini != null)
                    {
                        // Writes with WriteInteger. The setter does not clamp the value, so
                        // anything that fits in an int is stored as given.
                        _ini.WriteInteger(_nodeName, KEY_READ_VOLUME, _readVolume, "UTF-8");
                    }
                }
            }
            internal void LoadReadVolume()
            {
                if (_ini == null)
                {
                    return;
                }
                // Reads through the integer helper, and DanmuConfig.DEFAULT_READ_VOLUME is the
                // fallback argument.
                _readVolume = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_VOLUME, DanmuConfig.DEFAULT_READ_VOLUME);
            }

            /// <summary>
            /// Speed uses the same integer pattern as volume, with its default taken from
            /// DanmuConfig.
            /// </summary>
            private int _readSpeed = DanmuConfig.DEFAULT_READ_SPEED;
            internal int ReadSpeed
            {
                get { return _readSpeed; }
                set
                {
                    _readSpeed = value;
                    if (_ini != null)
                    {
                        // No range check is applied, so negative or very large speeds are stored
                        // just as they are passed in.
                        _ini.WriteInteger(_nodeName, KEY_READ_SPEED, _readSpeed, "UTF-8");
                    }
                }
            }
            internal void LoadReadSpeed()
            {
                if (_ini == null)
                {
                    return;
                }
                // Reloads speed only. The other six speech values keep their current in-memory
                // state.
                _readSpeed = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_SPEED, DanmuConfig.DEFAULT_READ_SPEED);
            }

            /// <summary>
            /// Tone is stored as an integer, with its default taken from DanmuConfig.
            /// </summary>
            private int _readTone = DanmuConfig.DEFAULT_READ_TONE;
            internal int ReadTone
            {
                get { return _readTone; }
                set
                {
                    _readTone = value;
                    if (_ini != null)
                    {
                        // Stored in the same section as the other speech values, under the tone
                        // key.
                        _ini.WriteInteger(_nodeName, KEY_READ_TONE, _readTone, "UTF-8");
                    }
                }
            }
            internal void LoadReadTone()
            {
                if (_ini == null)
                {
                    return;
                }
                _readTone = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_TONE, DanmuConfig.DEFAULT_READ_TONE);
            }

            /// <summary>
            /// Device field, starting at 0 through DEFAULT_READ_DEVICE.
            /// </summary>
            private int _readDevice = DEFAULT_READ_DEVICE;
            internal int ReadDevice
            {
                get { return _readDevice; }
                set
                {
                    _readDevice = value;
                    if (_ini != null)
                    {
                        // The setter persists the integer at once, with no check against any list
                        // of available devices.
                        _ini.WriteInteger(_nodeName, KEY_READ_DEVICE, _readDevice, "UTF-8");
                    }
                }
            }
            internal void LoadReadDevice()
            {
                if (_ini == null)
                {
                    return;
                }
                // A missing key gives DEFAULT_READ_DEVICE, so the same 0 is used before and after
                // loading from a file that lacks this key.
                _readDevice = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_DEVICE, DEFAULT_READ_DEVICE);
            }

            /// <summary>
            /// Audio output field, starting at DEFAULT_READ_AUDIO.
            /// </summary>
            private string _readAudio = DEFAULT_READ_AUDIO;
            internal string ReadAudio
            {
                get { return _readAudio; }
                set
                {
                    _readAudio = value;
                    if (_ini != null)
                    {
                        // Written as plain text, and the setter does not check the value against
                        // any set of names.
                        _ini.WriteString(_nodeName, KEY_READ_AUDIO, _readAudio, "UTF-8");
                    }
                }
            }
            internal void LoadReadAudio()
            {
                if (_ini == null)
                {
                    return;
                }
                // The last of the seven speech loads. It reads the string back with the same key
                // the setter writes.
                _readAudio = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_AUDIO, DEFAULT_READ_AUDIO);
            }
        }

        /// <summary>
        /// Holds the danmu reading rules, 16 values in one section: an enable switch, cache and
        /// cooldown counts, length limits, an output template, and role, level and shield filters.
        /// </summary>
        internal class ItemDanmuSetting
        {
            internal IniFile _ini;
            /// <summary>
            /// Overwritten by the constructor like the summary item's initializer, so this literal
            /// never reaches the file.
            /// </summary>
            private string _nodeName = Encrypt.TEXT("read_def");

            #region Key 和 Default
            internal static readonly string KEY_READ_ENABLE = Encrypt.TEXT("read_enable");
            internal static readonly bool DEFAULT_READ_ENABLE = false;

            /// <summary>
            /// Cache and cooldown keys have no default constants in this class. Their defaults come
            /// from DanmuConfig.DEFAULT_READ_CACHE and DanmuConfig.DEFAULT_READ_CD.
            /// </summary>
            internal static readonly string KEY_READ_CACHE = Encrypt.TEXT("read_cache");
            internal static readonly string KEY_READ_CD = Encrypt.TEXT("read_cd");

            internal static readonly string KEY_READ_LIMIT_MIN = Encrypt.TEXT("read_limit_min");
            /// <summary>
            /// Length limits default to 1 and 15. The two are stored as independent integers, and
            /// nothing in this class relates one to the other.
            /// </summary>
            internal static readonly int DEFAULT_READ_LIMIT_MIN = 1;
            internal static readonly string KEY_READ_LIMIT_MAX = Encrypt.TEXT("read_limit_max");
            internal static readonly int DEFAULT_READ_LIMIT_MAX = 15;

            internal static readonly string KEY_READ_FORMAT = Encrypt.TEXT("read_format");
            /// <summary>
            /// Output template holding the $sender$ and $content$ tokens. This class only stores
            /// the text and never replaces the tokens.
            /// </summary>
            internal static readonly string DEFAULT_READ_FORMAT = "$sender$：$content$";
            internal static readonly string KEY_READ_VIP = Encrypt.TEXT("read_vip");
            internal static readonly bool DEFAULT_READ_VIP = false;
            /// <summary>
            /// Role flag plus four separate flags for anchor, room manager, super manager and
            /// audience. Each is loaded and written on its own, and none defaults to true.
            /// </summary>
            internal static readonly string KEY_READ_ROLE = Encrypt.TEXT("read_role");
            internal static readonly bool DEFAULT_READ_ROLE = false;

            internal static readonly string KEY_READ_ANCHOR = Encrypt.TEXT("read_anchor");
            internal static readonly bool DEFAULT_READ_ANCHOR = false;

            internal static readonly string KEY_READ_ROOMMANAGER = Encrypt.TEXT("read_room_manager");
            internal static readonly bool DEFAULT_READ_ROOMMANAGER = false;

            internal static readonly string KEY_READ_SUPERMANAGER = Encrypt.TEXT("read_super_manager");
            internal static readonly bool DEFAULT_READ_SUPERMANAGER = false;

            internal static readonly string KEY_READ_AUDIENCE = Encrypt.TEXT("read_audience");
            internal static readonly bool DEFAULT_READ_AUDIENCE = false;

            internal static readonly string KEY_READ_MINLEVEL = Encrypt.TEXT("read_min_level");
            /// <summary>
            /// The minimum-level switch is a bool, while the level itself is kept as a string, so
            /// the two are stored under different keys with different write calls.
            /// </summary>
            internal static readonly bool DEFAULT_READ_MINLEVEL = false;
            internal static readonly string KEY_READ_LEVEL = Encrypt.TEXT("read_level");
            internal static readonly string DEFAULT_READ_LEVEL = "";

            internal static readonly string KEY_READ_SHIELD = Encrypt.TEXT("read_shield");
            /// <summary>
            /// Shield flag and shield word list are separate keys. The word list is kept as one raw
            /// string, and this class does not split or parse it.
            /// </summary>
            internal static readonly bool DEFAULT_READ_SHIELD = false;
            internal static readonly string KEY_READ_SHIELD_WORLDS = Encrypt.TEXT("read_shield_worlds");
            internal static readonly string DEFAULT_READ_SHIELD_WORLDS = "";
            #endregion

            /// <summary>
            /// Stores the handle and section name only. Values stay at their field defaults until
            /// LoadSubSettings runs.
            /// </summary>
            internal ItemDanmuSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Calls each of the 16 Load methods once. The order differs from the declaration
            /// order, which is harmless because no load reads another field.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadReadEnable();
                LoadReadCache();
                LoadReadCd();
                LoadReadLimitMin();
                LoadReadLimitMax();
                LoadReadFormat();
                LoadReadVip();
                LoadReadShield();
                LoadReadShieldWorlds();

                LoadReadLevel();
                LoadReadAnchor();
                LoadReadAudience();
                LoadReadRoomManager();
                LoadReadRole();
                LoadReadSuperManager();
                LoadReadMinLevel();
            }

            /// <summary>
            /// Enable switch for danmu reading within this item's section, false by default. The
            /// top-level ReadDanmu flag is a separate value with its own default of true.
            /// </summary>
            private bool _readEnable = DEFAULT_READ_ENABLE;
            internal bool ReadEnable
            {
                get { return _readEnable; }
                set
                {
                    _readEnable = value;
                    if (_ini != null)
                    {
                        // Writes the item-level enable value into the danmu section, leaving the
                        // top-level flag untouched.
                        _ini.WriteBool(_nodeName, KEY_READ_ENABLE, _readEnable, "UTF-8");
                    }
                }
            }
            internal void LoadReadEnable()
            {
                if (_ini == null)
                {
                    return;
                }
                // Reads the same key the setter writes, with false as the fallback.
                _readEnable = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ENABLE, DEFAULT_READ_ENABLE);
            }

            /// <summary>
            /// Cache size field, initialized from DanmuConfig so it matches the fallback used on
            /// load.
            /// </summary>
            private int _readCache = DanmuConfig.DEFAULT_READ_CACHE;
            internal int ReadCache
            {
                get { return _readCache; }
                set
                {
                    _readCache = value;
                    if (_ini != null)
                    {
                        // Persists at once with no lower bound, so zero or negative counts are
                        // stored as given.
                        _ini.WriteInteger(_nodeName, KEY_READ_CACHE, _readCache, "UTF-8");
                    }
                }
            }
            internal void LoadReadCache()
            {
                if (_ini == null)
                {
                    return;
                }
                // Falls back to DanmuConfig.DEFAULT_READ_CACHE, the same value the field started
                // with.
                _readCache = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CACHE, DanmuConfig.DEFAULT_READ_CACHE);
            }

            /// <summary>
            /// Cooldown value, an integer whose default comes from DanmuConfig.
            /// </summary>
            private int _readCd = DanmuConfig.DEFAULT_READ_CD;
            internal int ReadCd
            {
                get { return _readCd; }
                set
                {
                    _readCd = value;
                    if (_ini != null)
                    {
                        // Written as an integer under the cd key in the danmu section.
                        _ini.WriteInteger(_nodeName, KEY_READ_CD, _readCd, "UTF-8");
                    }
                }
            }
            internal void LoadReadCd()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCd = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CD, DanmuConfig.DEFAULT_READ_CD);
            }

            /// <summary>
            /// Lower length limit, 1 by default.
            /// </summary>
            private int _readLimitMin = DEFAULT_READ_LIMIT_MIN;
            internal int ReadLimitMin
            {
                get { return _readLimitMin; }
                set
                {
                    _readLimitMin = value;
                    if (_ini != null)
                    {
                        // The setter does not compare against ReadLimitMax, so the stored pair can
                        // end up with min greater than max.
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MIN, _readLimitMin, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMin()
            {
                if (_ini == null)
                {
                    return;
                }
                // Loads only the lower limit. The upper limit is read separately by
                // LoadReadLimitMax.
                _readLimitMin = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MIN, DEFAULT_READ_LIMIT_MIN);
            }

            /// <summary>
            /// Upper length limit, 15 by default.
            /// </summary>
            private int _readLimitMax = DEFAULT_READ_LIMIT_MAX;
            internal int ReadLimitMax
            {
                get { return _readLimitMax; }
                set
                {
                    _readLimitMax = value;
                    if (_ini != null)
                    {
                        // Written independently of the lower limit, so each bound can be changed
                        // without the other.
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MAX, _readLimitMax, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMax()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMax = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MAX, DEFAULT_READ_LIMIT_MAX);
            }

            /// <summary>
            /// Template text, starting as the danmu default with its two tokens.
            /// </summary>
            private string _readFormat = DEFAULT_READ_FORMAT;
            internal string ReadFormat
            {
                get { return _readFormat; }
                set
                {
                    _readFormat = value;
                    if (_ini != null)
                    {
                        // The whole template string is written back. Token spelling is not
                        // checked, so a misspelled token is stored as is.
                        _ini.WriteString(_nodeName, KEY_READ_FORMAT, _readFormat, "UTF-8");
                    }
                }
            }
            internal void LoadReadFormat()
            {
                if (_ini == null)
                {
                    return;
                }
                // A missing key restores the default template rather than leaving the field unset.
                _readFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_FORMAT, DEFAULT_READ_FORMAT);
            }

            /// <summary>
            /// VIP flag, off by default.
            /// </summary>
            private bool _readVip = DEFAULT_READ_VIP;
            internal bool ReadVip
            {
                get { return _readVip; }
                set
                {
                    _readVip = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_VIP, _readVip, "UTF-8");
                    }
                }
            }
            internal void LoadReadVip()
            {
                if (_ini == null)
                {
                    return;
                }
                _readVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_VIP, DEFAULT_READ_VIP);
            }

            /// <summary>
            /// Role filter switch, stored separately from the four per-role flags that follow.
            /// </summary>
            private bool _readRole = DEFAULT_READ_ROLE;
            internal bool ReadRole
            {
                get { return _readRole; }
                set
                {
                    _readRole = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROLE, _readRole, "UTF-8");
                    }
                }
            }
            internal void LoadReadRole()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROLE, DEFAULT_READ_ROLE);
            }

            /// <summary>
            /// Anchor flag. It is loaded after Level in LoadSubSettings, which has no effect on the
            /// result.
            /// </summary>
            private bool _readAnchor = DEFAULT_READ_ANCHOR;
            internal bool ReadAnchor
            {
                get { return _readAnchor; }
                set
                {
                    _readAnchor = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ANCHOR, _readAnchor, "UTF-8");
                    }
                }
            }
            internal void LoadReadAnchor()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAnchor = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ANCHOR, DEFAULT_READ_ANCHOR);
            }

            #region 房管、管理员、观众
            /// <summary>
            /// Room-manager flag, one of the three grouped in the region above.
            /// </summary>
            private bool _readRoomManager = DEFAULT_READ_ROOMMANAGER;
            internal bool ReadRoomManager
            {
                get { return _readRoomManager; }
                set
                {
                    _readRoomManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROOMMANAGER, _readRoomManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadRoomManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRoomManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROOMMANAGER, DEFAULT_READ_ROOMMANAGER);
            }

            /// <summary>
            /// Super-manager flag, written under its own key in the danmu section.
            /// </summary>
            private bool _readSuperManager = DEFAULT_READ_SUPERMANAGER;
            internal bool ReadSuperManager
            {
                get { return _readSuperManager; }
                set
                {
                    _readSuperManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SUPERMANAGER, _readSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadSuperManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SUPERMANAGER, DEFAULT_READ_SUPERMANAGER);
            }

            /// <summary>
            /// Audience flag, read and written like the other role flags.
            /// </summary>
            private bool _readAudience = DEFAULT_READ_AUDIENCE;
            internal bool ReadAudience
            {
                get { return _readAudience; }
                set
                {
                    _readAudience = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_AUDIENCE, _readAudience, "UTF-8");
                    }
                }
            }
            internal void LoadReadAudience()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_AUDIENCE, DEFAULT_READ_AUDIENCE);
            }
            #endregion

            /// <summary>
            /// Min-level switch. It does not change or reread ReadLevel; the two are independent
            /// fields.
            /// </summary>
            private bool _readMinLevel = DEFAULT_READ_MINLEVEL;
            internal bool ReadMinLevel
            {
                get { return _readMinLevel; }
                set
                {
                    _readMinLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_MINLEVEL, _readMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadMinLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_MINLEVEL, DEFAULT_READ_MINLEVEL);
            }

            /// <summary>
            /// Level value kept as a string. Any text can be stored, and nothing here converts it
            /// to a number.
            /// </summary>
            private string _readLevel = DEFAULT_READ_LEVEL;
            internal string ReadLevel
            {
                get { return _readLevel; }
                set
                {
                    _readLevel = value;
                    if (_ini != null)
                    {
                        // Written with WriteString, so its value is saved unchanged, whatever it
                        // contains.
                        _ini.WriteString(_nodeName, KEY_READ_LEVEL, _readLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_LEVEL, DEFAULT_READ_LEVEL);
            }

            /// <summary>
            /// Shield switch, off by default. It only turns the filter on or off and does not
            /// change the word list.
            /// </summary>
            private bool _readShield = DEFAULT_READ_SHIELD;
            internal bool ReadShield
            {
                get { return _readShield; }
                set
                {
                    _readShield = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SHIELD, _readShield, "UTF-8");
                    }
                }
            }
            internal void LoadReadShield()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShield = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SHIELD, DEFAULT_READ_SHIELD);
            }

            /// <summary>
            /// Shield word list as one string. Splitting it into words is not done anywhere in this
            /// class.
            /// </summary>
            private string _readShieldWorlds = DEFAULT_READ_SHIELD_WORLDS;
            internal string ReadShieldWorlds
            {
                get { return _readShieldWorlds; }
                set
                {
                    _readShieldWorlds = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_SHIELD_WORLDS, _readShieldWorlds, "UTF-8");
                    }
                }
            }
            internal void LoadReadShieldWorlds()
            {
                if (_ini == null)
                {
                    return;
                }
                // The last danmu load. It falls back to the default word list when the key is
                // absent.
                _readShieldWorlds = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_SHIELD_WORLDS, DEFAULT_READ_SHIELD_WORLDS);
            }
        }

        /// <summary>
        /// Holds the gift reading rules, 21 values. It has the same shape as the danmu item, plus
        /// free/pay switches, a value threshold and merge settings.
        /// </summary>
        internal class ItemGiftSetting
        {
            internal IniFile _ini;
            private string _nodeName = Encrypt.TEXT("read_def");

            #region Key 和 Default
            internal static readonly string KEY_READ_ENABLE = Encrypt.TEXT("read_enable");
            internal static readonly bool DEFAULT_READ_ENABLE = false;

            internal static readonly string KEY_READ_CACHE = Encrypt.TEXT("read_cache");
            internal static readonly string KEY_READ_CD = Encrypt.TEXT("read_cd");

            internal static readonly string KEY_READ_LIMIT_MIN = Encrypt.TEXT("read_limit_min");
            internal static readonly int DEFAULT_READ_LIMIT_MIN = 1;
            internal static readonly string KEY_READ_LIMIT_MAX = Encrypt.TEXT("read_limit_max");
            internal static readonly int DEFAULT_READ_LIMIT_MAX = 15;

            internal static readonly string KEY_READ_FORMAT = Encrypt.TEXT("read_format");
            /// <summary>
            /// Gift template using the $sender$, $combo$ and $gift$ tokens, which this class stores
            /// but does not fill in.
            /// </summary>
            internal static readonly string DEFAULT_READ_FORMAT = "感谢$sender$赠送的$combo$个$gift$";
            internal static readonly string KEY_READ_VIP = Encrypt.TEXT("read_vip");
            internal static readonly bool DEFAULT_READ_VIP = false;

            internal static readonly string KEY_READ_FREE = Encrypt.TEXT("read_free");
            /// <summary>
            /// Free gifts default to on and paid gifts to off, so unless the file says otherwise
            /// only free gifts are flagged.
            /// </summary>
            internal static readonly bool DEFAULT_READ_FREE = true;
            internal static readonly string KEY_READ_PAY = Encrypt.TEXT("read_pay");
            internal static readonly bool DEFAULT_READ_PAY = false;
            internal static readonly string KEY_READ_GIFTVALUE = Encrypt.TEXT("read_giftvalue");
            /// <summary>
            /// The gift value threshold is the only double in the file. It defaults to 1 and uses
            /// WriteDouble and ReadDoubleSetting.
            /// </summary>
            internal static readonly double DEFAULT_READ_GIFTVALUE = 1;
            internal static readonly string KEY_READ_MERGE = Encrypt.TEXT("read_merge");
            internal static readonly bool DEFAULT_READ_MERGE = false;
            internal static readonly string KEY_READ_MERGESECONDS = Encrypt.TEXT("read_merge_sec");
            /// <summary>
            /// Merge seconds defaults to 0 and is kept as an integer alongside the separate merge
            /// on/off switch.
            /// </summary>
            internal static readonly int DEFAULT_READ_MERGESECONDS = 0;

            internal static readonly string KEY_READ_ROLE = Encrypt.TEXT("read_role");
            internal static readonly bool DEFAULT_READ_ROLE = false;

            internal static readonly string KEY_READ_ANCHOR = Encrypt.TEXT("read_anchor");
            internal static readonly bool DEFAULT_READ_ANCHOR = false;

            internal static readonly string KEY_READ_ROOMMANAGER = Encrypt.TEXT("read_room_manager");
            internal static readonly bool DEFAULT_READ_ROOMMANAGER = false;

            internal static readonly string KEY_READ_SUPERMANAGER = Encrypt.TEXT("read_super_manager");
            internal static readonly bool DEFAULT_READ_SUPERMANAGER = false;

            internal static readonly string KEY_READ_AUDIENCE = Encrypt.TEXT("read_audience");
            internal static readonly bool DEFAULT_READ_AUDIENCE = false;

            internal static readonly string KEY_READ_MINLEVEL = Encrypt.TEXT("read_min_level");
            internal static readonly bool DEFAULT_READ_MINLEVEL = false;
            internal static readonly string KEY_READ_LEVEL = Encrypt.TEXT("read_level");
            internal static readonly string DEFAULT_READ_LEVEL = "";

            internal static readonly string KEY_READ_SHIELD = Encrypt.TEXT("read_shield");
            internal static readonly bool DEFAULT_READ_SHIELD = false;
            internal static readonly string KEY_READ_SHIELD_WORLDS = Encrypt.TEXT("read_shield_worlds");
            internal static readonly string DEFAULT_READ_SHIELD_WORLDS = "";
            #endregion

            /// <summary>
            /// Stores the handle and section name given by InitGiftSettings. No reading happens
            /// here.
            /// </summary>
            internal ItemGiftSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Calls all 21 gift Load methods once each. Every call assigns a different field, so
            /// reordering them changes nothing.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadReadEnable();
                LoadReadCache();
                LoadReadCd();
                LoadReadLimitMin();
                LoadReadLimitMax();
                LoadReadFormat();
                LoadReadVip();
                LoadReadFree();
                LoadReadPay();
                LoadReadGiftValue();
                LoadReadMerge();
                LoadReadMergeSeconds();
                LoadReadRole();
                LoadReadAnchor();
                LoadReadRoomManager();
                LoadReadSuperManager();
                LoadReadAudience();
                LoadReadMinLevel();
                LoadReadLevel();
                LoadReadShield();
                LoadReadShieldWorlds();
            }

            /// <summary>
            /// Gift-item enable switch, separate from the model's top-level ReadGift flag and
            /// written to a different section.
            /// </summary>
            private bool _readEnable = DEFAULT_READ_ENABLE;
            internal bool ReadEnable
            {
                get { return _readEnable; }
                set
                {
                    _readEnable = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ENABLE, _readEnable, "UTF-8");
                    }
                }
            }
            internal void LoadReadEnable()
            {
                if (_ini == null)
                {
                    return;
                }
                _readEnable = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ENABLE, DEFAULT_READ_ENABLE);
            }

            /// <summary>
            /// Gift cache count, with its default shared with the other items through DanmuConfig.
            /// </summary>
            private int _readCache = DanmuConfig.DEFAULT_READ_CACHE;
            internal int ReadCache
            {
                get { return _readCache; }
                set
                {
                    _readCache = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CACHE, _readCache, "UTF-8");
                    }
                }
            }
            internal void LoadReadCache()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCache = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CACHE, DanmuConfig.DEFAULT_READ_CACHE);
            }

            /// <summary>
            /// Gift cooldown value, also defaulting from DanmuConfig.
            /// </summary>
            private int _readCd = DanmuConfig.DEFAULT_READ_CD;
            internal int ReadCd
            {
                get { return _readCd; }
                set
                {
                    _readCd = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CD, _readCd, "UTF-8");
                    }
                }
            }
            internal void LoadReadCd()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCd = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CD, DanmuConfig.DEFAULT_READ_CD);
            }

            /// <summary>
            /// Lower gift length limit, 1 by default, with no check against the upper limit.
            /// </summary>
            private int _readLimitMin = DEFAULT_READ_LIMIT_MIN;
            internal int ReadLimitMin
            {
                get { return _readLimitMin; }
                set
                {
                    _readLimitMin = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MIN, _readLimitMin, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMin()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMin = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MIN, DEFAULT_READ_LIMIT_MIN);
            }

            /// <summary>
            /// Upper gift length limit, 15 by default.
            /// </summary>
            private int _readLimitMax = DEFAULT_READ_LIMIT_MAX;
            internal int ReadLimitMax
            {
                get { return _readLimitMax; }
                set
                {
                    _readLimitMax = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MAX, _readLimitMax, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMax()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMax = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MAX, DEFAULT_READ_LIMIT_MAX);
            }

            /// <summary>
            /// Gift template field, starting at the three-token default.
            /// </summary>
            private string _readFormat = DEFAULT_READ_FORMAT;
            internal string ReadFormat
            {
                get { return _readFormat; }
                set
                {
                    _readFormat = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_FORMAT, _readFormat, "UTF-8");
                    }
                }
            }
            internal void LoadReadFormat()
            {
                if (_ini == null)
                {
                    return;
                }
                _readFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_FORMAT, DEFAULT_READ_FORMAT);
            }

            /// <summary>
            /// VIP flag for gifts, off by default.
            /// </summary>
            private bool _readVip = DEFAULT_READ_VIP;
            internal bool ReadVip
            {
                get { return _readVip; }
                set
                {
                    _readVip = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_VIP, _readVip, "UTF-8");
                    }
                }
            }
            internal void LoadReadVip()
            {
                if (_ini == null)
                {
                    return;
                }
                _readVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_VIP, DEFAULT_READ_VIP);
            }

            /// <summary>
            /// Free-gift switch and the only gift flag whose default is true.
            /// </summary>
            private bool _readFree = DEFAULT_READ_FREE;
            internal bool ReadFree
            {
                get { return _readFree; }
                set
                {
                    _readFree = value;
                    if (_ini != null)
                    {
                        // Written under the free key. The pay switch is separate, so both can be
                        // on or both off.
                        _ini.WriteBool(_nodeName, KEY_READ_FREE, _readFree, "UTF-8");
                    }
                }
            }
            internal void LoadReadFree()
            {
                if (_ini == null)
                {
                    return;
                }
                _readFree = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_FREE, DEFAULT_READ_FREE);
            }

            /// <summary>
            /// Paid-gift switch, off by default, stored independently of ReadFree.
            /// </summary>
            private bool _readPay = DEFAULT_READ_PAY;
            internal bool ReadPay
            {
                get { return _readPay; }
                set
                {
                    _readPay = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_PAY, _readPay, "UTF-8");
                    }
                }
            }
            internal void LoadReadPay()
            {
                if (_ini == null)
                {
                    return;
                }
                _readPay = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_PAY, DEFAULT_READ_PAY);
            }

            /// <summary>
            /// Threshold kept as a double. With no key in the file it stays at 1.0.
            /// </summary>
            private double _readGiftValue = DEFAULT_READ_GIFTVALUE;
            internal double ReadGiftValue
            {
                get { return _readGiftValue; }
                set
                {
                    _readGiftValue = value;
                    if (_ini != null)
                    {
                        // Uses WriteDouble, so this value goes through a different write path from
                        // the int settings around it.
                        _ini.WriteDouble(_nodeName, KEY_READ_GIFTVALUE, _readGiftValue, "UTF-8");
                    }
                }
            }
            internal void LoadReadGiftValue()
            {
                if (_ini == null)
                {
                    return;
                }
                // Reads with ReadDoubleSetting, passing 1 as the fallback.
                _readGiftValue = SettingsBLL.ReadDoubleSetting(_ini, _nodeName, KEY_READ_GIFTVALUE, DEFAULT_READ_GIFTVALUE);
            }

            /// <summary>
            /// Merge switch, off by default. ReadMergeSeconds holds the accompanying count of
            /// seconds.
            /// </summary>
            private bool _readMerge = DEFAULT_READ_MERGE;
            internal bool ReadMerge
            {
                get { return _readMerge; }
                set
                {
                    _readMerge = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_MERGE, _readMerge, "UTF-8");
                    }
                }
            }
            internal void LoadReadMerge()
            {
                if (_ini == null)
                {
                    return;
                }
                _readMerge = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_MERGE, DEFAULT_READ_MERGE);
            }

            /// <summary>
            /// Merge window in seconds, 0 by default, stored as an integer.
            /// </summary>
            private int _readMergeSeconds = DEFAULT_READ_MERGESECONDS;
            internal int ReadMergeSeconds
            {
                get { return _readMergeSeconds; }
                set
                {
                    _readMergeSeconds = value;
                    if (_ini != null)
                    {
                        // The setter accepts any int, including 0 or negative values.
                        _ini.WriteInteger(_nodeName, KEY_READ_MERGESECONDS, _readMergeSeconds, "UTF-8");
                    }
                }
            }
            internal void LoadReadMergeSeconds()
            {
                if (_ini == null)
                {
                    return;
                }
                // Loaded right after the merge switch, though the two loads do not depend on each
                // other.
                _readMergeSeconds = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_MERGESECONDS, DEFAULT_READ_MERGESECONDS);
            }

            /// <summary>
            /// Gift role filter switch, off by default.
            /// </summary>
            private bool _readRole = DEFAULT_READ_ROLE;
            internal bool ReadRole
            {
                get { return _readRole; }
                set
                {
                    _readRole = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROLE, _readRole, "UTF-8");
                    }
                }
            }
            internal void LoadReadRole()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROLE, DEFAULT_READ_ROLE);
            }

            /// <summary>
            /// Anchor flag for gifts, read and written under the gift section.
            /// </summary>
            private bool _readAnchor = DEFAULT_READ_ANCHOR;
            internal bool ReadAnchor
            {
                get { return _readAnchor; }
                set
                {
                    _readAnchor = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ANCHOR, _readAnchor, "UTF-8");
                    }
                }
            }
            internal void LoadReadAnchor()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAnchor = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ANCHOR, DEFAULT_READ_ANCHOR);
            }

            #region 房管、管理员、观众
            /// <summary>
            /// Room-manager flag for gifts.
            /// </summary>
            private bool _readRoomManager = DEFAULT_READ_ROOMMANAGER;
            internal bool ReadRoomManager
            {
                get { return _readRoomManager; }
                set
                {
                    _readRoomManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROOMMANAGER, _readRoomManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadRoomManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRoomManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROOMMANAGER, DEFAULT_READ_ROOMMANAGER);
            }

            /// <summary>
            /// Super-manager flag for gifts.
            /// </summary>
            private bool _readSuperManager = DEFAULT_READ_SUPERMANAGER;
            internal bool ReadSuperManager
            {
                get { return _readSuperManager; }
                set
                {
                    _readSuperManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SUPERMANAGER, _readSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadSuperManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SUPERMANAGER, DEFAULT_READ_SUPERMANAGER);
            }

            /// <summary>
            /// Audience flag for gifts.
            /// </summary>
            private bool _readAudience = DEFAULT_READ_AUDIENCE;
            internal bool ReadAudience
            {
                get { return _readAudience; }
                set
                {
                    _readAudience = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_AUDIENCE, _readAudience, "UTF-8");
                    }
                }
            }
            internal void LoadReadAudience()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_AUDIENCE, DEFAULT_READ_AUDIENCE);
            }
            #endregion

            /// <summary>
            /// Gift min-level switch, independent of the gift level string.
            /// </summary>
            private bool _readMinLevel = DEFAULT_READ_MINLEVEL;
            internal bool ReadMinLevel
            {
                get { return _readMinLevel; }
                set
                {
                    _readMinLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_MINLEVEL, _readMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadMinLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_MINLEVEL, DEFAULT_READ_MINLEVEL);
            }

            /// <summary>
            /// Gift level value, stored as a string.
            /// </summary>
            private string _readLevel = DEFAULT_READ_LEVEL;
            internal string ReadLevel
            {
                get { return _readLevel; }
                set
                {
                    _readLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_LEVEL, _readLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_LEVEL, DEFAULT_READ_LEVEL);
            }

            /// <summary>
            /// Gift shield switch, off by default.
            /// </summary>
            private bool _readShield = DEFAULT_READ_SHIELD;
            internal bool ReadShield
            {
                get { return _readShield; }
                set
                {
                    _readShield = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SHIELD, _readShield, "UTF-8");
                    }
                }
            }
            internal void LoadReadShield()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShield = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SHIELD, DEFAULT_READ_SHIELD);
            }

            /// <summary>
            /// Gift shield word list, kept as one raw string.
            /// </summary>
            private string _readShieldWorlds = DEFAULT_READ_SHIELD_WORLDS;
            internal string ReadShieldWorlds
            {
                get { return _readShieldWorlds; }
                set
                {
                    _readShieldWorlds = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_SHIELD_WORLDS, _readShieldWorlds, "UTF-8");
                    }
                }
            }
            internal void LoadReadShieldWorlds()
            {
                if (_ini == null)
                {
                    return;
                }
                // The last of the 21 gift loads.
                _readShieldWorlds = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_SHIELD_WORLDS, DEFAULT_READ_SHIELD_WORLDS);
            }
        }

        /// <summary>
        /// Holds the join-message rules, 16 values with the same keys and layout as the danmu item,
        /// but its own default template and section.
        /// </summary>
        internal class ItemJoinSetting
        {
            internal IniFile _ini;
            private string _nodeName = Encrypt.TEXT("read_def");

            #region Key 和 Default
            internal static readonly string KEY_READ_ENABLE = Encrypt.TEXT("read_enable");
            internal static readonly bool DEFAULT_READ_ENABLE = false;

            internal static readonly string KEY_READ_CACHE = Encrypt.TEXT("read_cache");
            internal static readonly string KEY_READ_CD = Encrypt.TEXT("read_cd");

            internal static readonly string KEY_READ_LIMIT_MIN = Encrypt.TEXT("read_limit_min");
            internal static readonly int DEFAULT_READ_LIMIT_MIN = 1;
            internal static readonly string KEY_READ_LIMIT_MAX = Encrypt.TEXT("read_limit_max");
            internal static readonly int DEFAULT_READ_LIMIT_MAX = 15;

            internal static readonly string KEY_READ_FORMAT = Encrypt.TEXT("read_format");
            /// <summary>
            /// Join template using only the $sender$ token.
            /// </summary>
            internal static readonly string DEFAULT_READ_FORMAT = "欢迎$sender$进入房间";
            internal static readonly string KEY_READ_VIP = Encrypt.TEXT("read_vip");
            internal static readonly bool DEFAULT_READ_VIP = false;
            internal static readonly string KEY_READ_ROLE = Encrypt.TEXT("read_role");
            internal static readonly bool DEFAULT_READ_ROLE = false;

            internal static readonly string KEY_READ_ANCHOR = Encrypt.TEXT("read_anchor");
            internal static readonly bool DEFAULT_READ_ANCHOR = false;

            internal static readonly string KEY_READ_ROOMMANAGER = Encrypt.TEXT("read_room_manager");
            internal static readonly bool DEFAULT_READ_ROOMMANAGER = false;

            internal static readonly string KEY_READ_SUPERMANAGER = Encrypt.TEXT("read_super_manager");
            internal static readonly bool DEFAULT_READ_SUPERMANAGER = false;

            internal static readonly string KEY_READ_AUDIENCE = Encrypt.TEXT("read_audience");
            internal static readonly bool DEFAULT_READ_AUDIENCE = false;

            internal static readonly string KEY_READ_MINLEVEL = Encrypt.TEXT("read_min_level");
            internal static readonly bool DEFAULT_READ_MINLEVEL = false;
            internal static readonly string KEY_READ_LEVEL = Encrypt.TEXT("read_level");
            internal static readonly string DEFAULT_READ_LEVEL = "";

            internal static readonly string KEY_READ_SHIELD = Encrypt.TEXT("read_shield");
            internal static readonly bool DEFAULT_READ_SHIELD = false;
            internal static readonly string KEY_READ_SHIELD_WORLDS = Encrypt.TEXT("read_shield_worlds");
            internal static readonly string DEFAULT_READ_SHIELD_WORLDS = "";
            #endregion

            /// <summary>
            /// Stores the handle and join section name. Values stay at their field defaults until
            /// LoadSubSettings runs.
            /// </summary>
            internal ItemJoinSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Calls all 16 join Load methods once each.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadReadEnable();
                LoadReadCache();
                LoadReadCd();
                LoadReadLimitMin();
                LoadReadLimitMax();
                LoadReadFormat();
                LoadReadVip();
                LoadReadRole();
                LoadReadAnchor();
                LoadReadRoomManager();
                LoadReadSuperManager();
                LoadReadAudience();
                LoadReadMinLevel();
                LoadReadLevel();
                LoadReadShield();
                LoadReadShieldWorlds();
            }

            /// <summary>
            /// Join-item enable switch, separate from the model's top-level ReadJoin flag.
            /// </summary>
            private bool _readEnable = DEFAULT_READ_ENABLE;
            internal bool ReadEnable
            {
                get { return _readEnable; }
                set
                {
                    _readEnable = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ENABLE, _readEnable, "UTF-8");
                    }
                }
            }
            internal void LoadReadEnable()
            {
                if (_ini == null)
                {
                    return;
                }
                _readEnable = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ENABLE, DEFAULT_READ_ENABLE);
            }

            /// <summary>
            /// Join cache count, defaulting from DanmuConfig.
            /// </summary>
            private int _readCache = DanmuConfig.DEFAULT_READ_CACHE;
            internal int ReadCache
            {
                get { return _readCache; }
                set
                {
                    _readCache = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CACHE, _readCache, "UTF-8");
                    }
                }
            }
            internal void LoadReadCache()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCache = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CACHE, DanmuConfig.DEFAULT_READ_CACHE);
            }

            /// <summary>
            /// Join cooldown value, defaulting from DanmuConfig.
            /// </summary>
            private int _readCd = DanmuConfig.DEFAULT_READ_CD;
            internal int ReadCd
            {
                get { return _readCd; }
                set
                {
                    _readCd = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CD, _readCd, "UTF-8");
                    }
                }
            }
            internal void LoadReadCd()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCd = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CD, DanmuConfig.DEFAULT_READ_CD);
            }

            /// <summary>
            /// Lower join length limit, 1 by default.
            /// </summary>
            private int _readLimitMin = DEFAULT_READ_LIMIT_MIN;
            internal int ReadLimitMin
            {
                get { return _readLimitMin; }
                set
                {
                    _readLimitMin = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MIN, _readLimitMin, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMin()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMin = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MIN, DEFAULT_READ_LIMIT_MIN);
            }

            /// <summary>
            /// Upper join length limit, 15 by default.
            /// </summary>
            private int _readLimitMax = DEFAULT_READ_LIMIT_MAX;
            internal int ReadLimitMax
            {
                get { return _readLimitMax; }
                set
                {
                    _readLimitMax = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MAX, _readLimitMax, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMax()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMax = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MAX, DEFAULT_READ_LIMIT_MAX);
            }

            /// <summary>
            /// Join template field, starting with the one-token default.
            /// </summary>
            private string _readFormat = DEFAULT_READ_FORMAT;
            internal string ReadFormat
            {
                get { return _readFormat; }
                set
                {
                    _readFormat = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_FORMAT, _readFormat, "UTF-8");
                    }
                }
            }
            internal void LoadReadFormat()
            {
                if (_ini == null)
                {
                    return;
                }
                _readFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_FORMAT, DEFAULT_READ_FORMAT);
            }

            /// <summary>
            /// VIP flag for join messages.
            /// </summary>
            private bool _readVip = DEFAULT_READ_VIP;
            internal bool ReadVip
            {
                get { return _readVip; }
                set
                {
                    _readVip = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_VIP, _readVip, "UTF-8");
                    }
                }
            }
            internal void LoadReadVip()
            {
                if (_ini == null)
                {
                    return;
                }
                _readVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_VIP, DEFAULT_READ_VIP);
            }

            /// <summary>
            /// Role filter switch for join messages.
            /// </summary>
            private bool _readRole = DEFAULT_READ_ROLE;
            internal bool ReadRole
            {
                get { return _readRole; }
                set
                {
                    _readRole = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROLE, _readRole, "UTF-8");
                    }
                }
            }
            internal void LoadReadRole()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROLE, DEFAULT_READ_ROLE);
            }

            /// <summary>
            /// Anchor flag for join messages.
            /// </summary>
            private bool _readAnchor = DEFAULT_READ_ANCHOR;
            internal bool ReadAnchor
            {
                get { return _readAnchor; }
                set
                {
                    _readAnchor = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ANCHOR, _readAnchor, "UTF-8");
                    }
                }
            }
            internal void LoadReadAnchor()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAnchor = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ANCHOR, DEFAULT_READ_ANCHOR);
            }

            #region 房管、管理员、观众
            /// <summary>
            /// Room-manager flag for join messages.
            /// </summary>
            private bool _readRoomManager = DEFAULT_READ_ROOMMANAGER;
            internal bool ReadRoomManager
            {
                get { return _readRoomManager; }
                set
                {
                    _readRoomManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROOMMANAGER, _readRoomManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadRoomManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRoomManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROOMMANAGER, DEFAULT_READ_ROOMMANAGER);
            }

            /// <summary>
            /// Super-manager flag for join messages.
            /// </summary>
            private bool _readSuperManager = DEFAULT_READ_SUPERMANAGER;
            internal bool ReadSuperManager
            {
                get { return _readSuperManager; }
                set
                {
                    _readSuperManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SUPERMANAGER, _readSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadSuperManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SUPERMANAGER, DEFAULT_READ_SUPERMANAGER);
            }

            /// <summary>
            /// Audience flag for join messages.
            /// </summary>
            private bool _readAudience = DEFAULT_READ_AUDIENCE;
            internal bool ReadAudience
            {
                get { return _readAudience; }
                set
                {
                    _readAudience = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_AUDIENCE, _readAudience, "UTF-8");
                    }
                }
            }
            internal void LoadReadAudience()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_AUDIENCE, DEFAULT_READ_AUDIENCE);
            }
            #endregion

            /// <summary>
            /// Min-level switch for join messages.
            /// </summary>
            private bool _readMinLevel = DEFAULT_READ_MINLEVEL;
            internal bool ReadMinLevel
            {
                get { return _readMinLevel; }
                set
                {
                    _readMinLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_MINLEVEL, _readMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadMinLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_MINLEVEL, DEFAULT_READ_MINLEVEL);
            }

            /// <summary>
            /// Join level value, kept as text.
            /// </summary>
            private string _readLevel = DEFAULT_READ_LEVEL;
            internal string ReadLevel
            {
                get { return _readLevel; }
                set
                {
                    _readLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_LEVEL, _readLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_LEVEL, DEFAULT_READ_LEVEL);
            }

            /// <summary>
            /// Shield switch for join messages.
            /// </summary>
            private bool _readShield = DEFAULT_READ_SHIELD;
            internal bool ReadShield
            {
                get { return _readShield; }
                set
                {
                    _readShield = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SHIELD, _readShield, "UTF-8");
                    }
                }
            }
            internal void LoadReadShield()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShield = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SHIELD, DEFAULT_READ_SHIELD);
            }

            /// <summary>
            /// Shield word list for join messages, stored as one string.
            /// </summary>
            private string _readShieldWorlds = DEFAULT_READ_SHIELD_WORLDS;
            internal string ReadShieldWorlds
            {
                get { return _readShieldWorlds; }
                set
                {
                    _readShieldWorlds = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_SHIELD_WORLDS, _readShieldWorlds, "UTF-8");
                    }
                }
            }
            internal void LoadReadShieldWorlds()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShieldWorlds = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_SHIELD_WORLDS, DEFAULT_READ_SHIELD_WORLDS);
            }
        }

        /// <summary>
        /// Holds the follow-message rules, the danmu layout plus one extra thanks switch, giving 17
        /// values in one section.
        /// </summary>
        internal class ItemFollowSetting
        {
            internal IniFile _ini;
            private string _nodeName = Encrypt.TEXT("read_def");

            #region Key 和 Default
            internal static readonly string KEY_READ_ENABLE = Encrypt.TEXT("read_enable");
            internal static readonly bool DEFAULT_READ_ENABLE = false;

            internal static readonly string KEY_READ_CACHE = Encrypt.TEXT("read_cache");
            internal static readonly string KEY_READ_CD = Encrypt.TEXT("read_cd");

            internal static readonly string KEY_READ_LIMIT_MIN = Encrypt.TEXT("read_limit_min");
            internal static readonly int DEFAULT_READ_LIMIT_MIN = 1;
            internal static readonly string KEY_READ_LIMIT_MAX = Encrypt.TEXT("read_limit_max");
            internal static readonly int DEFAULT_READ_LIMIT_MAX = 15;

            internal static readonly string KEY_READ_FORMAT = Encrypt.TEXT("read_format");
            /// <summary>
            /// Follow template using only the $sender$ token.
            /// </summary>
            internal static readonly string DEFAULT_READ_FORMAT = "感谢$sender$的关注";
            internal static readonly string KEY_READ_VIP = Encrypt.TEXT("read_vip");
            internal static readonly bool DEFAULT_READ_VIP = false;
            internal static readonly string KEY_READ_THANKS = Encrypt.TEXT("read_thanks");
            /// <summary>
            /// The thanks switch exists only in this item and defaults to false.
            /// </summary>
            internal static readonly bool DEFAULT_READ_THANKS = false;
            internal static readonly string KEY_READ_ROLE = Encrypt.TEXT("read_role");
            internal static readonly bool DEFAULT_READ_ROLE = false;

            internal static readonly string KEY_READ_ANCHOR = Encrypt.TEXT("read_anchor");
            internal static readonly bool DEFAULT_READ_ANCHOR = false;

            internal static readonly string KEY_READ_ROOMMANAGER = Encrypt.TEXT("read_room_manager");
            internal static readonly bool DEFAULT_READ_ROOMMANAGER = false;

            internal static readonly string KEY_READ_SUPERMANAGER = Encrypt.TEXT("read_super_manager");
            internal static readonly bool DEFAULT_READ_SUPERMANAGER = false;

            internal static readonly string KEY_READ_AUDIENCE = Encrypt.TEXT("read_audience");
            internal static readonly bool DEFAULT_READ_AUDIENCE = false;

            internal static readonly string KEY_READ_MINLEVEL = Encrypt.TEXT("read_min_level");
            internal static readonly bool DEFAULT_READ_MINLEVEL = false;
            internal static readonly string KEY_READ_LEVEL = Encrypt.TEXT("read_level");
            internal static readonly string DEFAULT_READ_LEVEL = "";

            internal static readonly string KEY_READ_SHIELD = Encrypt.TEXT("read_shield");
            internal static readonly bool DEFAULT_READ_SHIELD = false;
            internal static readonly string KEY_READ_SHIELD_WORLDS = Encrypt.TEXT("read_shield_worlds");
            internal static readonly string DEFAULT_READ_SHIELD_WORLDS = "";
            #endregion

            /// <summary>
            /// Stores the handle and follow section name only.
            /// </summary>
            internal ItemFollowSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Calls all 17 follow Load methods once each. LoadReadThanks comes last, although its
            /// property is declared right after the VIP flag.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadReadEnable();
                LoadReadCache();
                LoadReadCd();
                LoadReadLimitMin();
                LoadReadLimitMax();
                LoadReadFormat();
                LoadReadVip();
                LoadReadRole();
                LoadReadAnchor();
                LoadReadRoomManager();
                LoadReadSuperManager();
                LoadReadAudience();
                LoadReadMinLevel();
                LoadReadLevel();
                LoadReadShield();
                LoadReadShieldWorlds();
                LoadReadThanks();
            }

            /// <summary>
            /// Follow-item enable switch, separate from the model's top-level ReadFollow flag.
            /// </summary>
            private bool _readEnable = DEFAULT_READ_ENABLE;
            internal bool ReadEnable
            {
                get { return _readEnable; }
                set
                {
                    _readEnable = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ENABLE, _readEnable, "UTF-8");
                    }
                }
            }
            internal void LoadReadEnable()
            {
                if (_ini == null)
                {
                    return;
                }
                _readEnable = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ENABLE, DEFAULT_READ_ENABLE);
            }

            /// <summary>
            /// Follow cache count, defaulting from DanmuConfig.
            /// </summary>
            private int _readCache = DanmuConfig.DEFAULT_READ_CACHE;
            internal int ReadCache
            {
                get { return _readCache; }
                set
                {
                    _readCache = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CACHE, _readCache, "UTF-8");
                    }
                }
            }
            internal void LoadReadCache()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCache = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CACHE, DanmuConfig.DEFAULT_READ_CACHE);
            }

            /// <summary>
            /// Follow cooldown value, defaulting from DanmuConfig.
            /// </summary>
            private int _readCd = DanmuConfig.DEFAULT_READ_CD;
            internal int ReadCd
            {
                get { return _readCd; }
                set
                {
                    _readCd = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CD, _readCd, "UTF-8");
                    }
                }
            }
            internal void LoadReadCd()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCd = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CD, DanmuConfig.DEFAULT_READ_CD);
            }

            /// <summary>
            /// Lower follow length limit, 1 by default.
            /// </summary>
            private int _readLimitMin = DEFAULT_READ_LIMIT_MIN;
            internal int ReadLimitMin
            {
                get { return _readLimitMin; }
                set
                {
                    _readLimitMin = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MIN, _readLimitMin, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMin()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMin = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MIN, DEFAULT_READ_LIMIT_MIN);
            }

            /// <summary>
            /// Upper follow length limit, 15 by default.
            /// </summary>
            private int _readLimitMax = DEFAULT_READ_LIMIT_MAX;
            internal int ReadLimitMax
            {
                get { return _readLimitMax; }
                set
                {
                    _readLimitMax = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MAX, _readLimitMax, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMax()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMax = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MAX, DEFAULT_READ_LIMIT_MAX);
            }

            /// <summary>
            /// Follow template field, starting with the one-token default.
            /// </summary>
            private string _readFormat = DEFAULT_READ_FORMAT;
            internal string ReadFormat
            {
                get { return _readFormat; }
                set
                {
                    _readFormat = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_FORMAT, _readFormat, "UTF-8");
                    }
                }
            }
            internal void LoadReadFormat()
            {
                if (_ini == null)
                {
                    return;
                }
                _readFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_FORMAT, DEFAULT_READ_FORMAT);
            }

            /// <summary>
            /// VIP flag for follow messages.
            /// </summary>
            private bool _readVip = DEFAULT_READ_VIP;
            internal bool ReadVip
            {
                get { return _readVip; }
                set
                {
                    _readVip = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_VIP, _readVip, "UTF-8");
                    }
                }
            }
            internal void LoadReadVip()
            {
                if (_ini == null)
                {
                    return;
                }
                _readVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_VIP, DEFAULT_READ_VIP);
            }

            /// <summary>
            /// Thanks switch, off by default and written under the thanks key in the follow
            /// section.
            /// </summary>
            private bool _readThanks = DEFAULT_READ_THANKS;
            internal bool ReadThanks
            {
                get { return _readThanks; }
                set
                {
                    _readThanks = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_THANKS, _readThanks, "UTF-8");
                    }
                }
            }
            internal void LoadReadThanks()
            {
                if (_ini == null)
                {
                    return;
                }
                // Reads the thanks key, with false as the fallback when it is missing.
                _readThanks = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_THANKS, DEFAULT_READ_THANKS);
            }

            /// <summary>
            /// Role filter switch for follow messages.
            /// </summary>
            private bool _readRole = DEFAULT_READ_ROLE;
            internal bool ReadRole
            {
                get { return _readRole; }
                set
                {
                    _readRole = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROLE, _readRole, "UTF-8");
                    }
                }
            }
            internal void LoadReadRole()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROLE, DEFAULT_READ_ROLE);
            }

            /// <summary>
            /// Anchor flag for follow messages.
            /// </summary>
            private bool _readAnchor = DEFAULT_READ_ANCHOR;
            internal bool ReadAnchor
            {
                get { return _readAnchor; }
                set
                {
                    _readAnchor = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ANCHOR, _readAnchor, "UTF-8");
                    }
                }
            }
            internal void LoadReadAnchor()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAnchor = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ANCHOR, DEFAULT_READ_ANCHOR);
            }

            #region 房管、管理员、观众
            /// <summary>
            /// Room-manager flag for follow messages.
            /// </summary>
            private bool _readRoomManager = DEFAULT_READ_ROOMMANAGER;
            internal bool ReadRoomManager
            {
                get { return _readRoomManager; }
                set
                {
                    _readRoomManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ROOMMANAGER, _readRoomManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadRoomManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readRoomManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ROOMMANAGER, DEFAULT_READ_ROOMMANAGER);
            }

            /// <summary>
            /// Super-manager flag for follow messages.
            /// </summary>
            private bool _readSuperManager = DEFAULT_READ_SUPERMANAGER;
            internal bool ReadSuperManager
            {
                get { return _readSuperManager; }
                set
                {
                    _readSuperManager = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SUPERMANAGER, _readSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadReadSuperManager()
            {
                if (_ini == null)
                {
                    return;
                }
                _readSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SUPERMANAGER, DEFAULT_READ_SUPERMANAGER);
            }

            /// <summary>
            /// Audience flag for follow messages.
            /// </summary>
            private bool _readAudience = DEFAULT_READ_AUDIENCE;
            internal bool ReadAudience
            {
                get { return _readAudience; }
                set
                {
                    _readAudience = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_AUDIENCE, _readAudience, "UTF-8");
                    }
                }
            }
            internal void LoadReadAudience()
            {
                if (_ini == null)
                {
                    return;
                }
                _readAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_AUDIENCE, DEFAULT_READ_AUDIENCE);
            }
            #endregion

            /// <summary>
            /// Min-level switch for follow messages.
            /// </summary>
            private bool _readMinLevel = DEFAULT_READ_MINLEVEL;
            internal bool ReadMinLevel
            {
                get { return _readMinLevel; }
                set
                {
                    _readMinLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_MINLEVEL, _readMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadMinLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_MINLEVEL, DEFAULT_READ_MINLEVEL);
            }

            /// <summary>
            /// Follow level value, kept as text.
            /// </summary>
            private string _readLevel = DEFAULT_READ_LEVEL;
            internal string ReadLevel
            {
                get { return _readLevel; }
                set
                {
                    _readLevel = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_LEVEL, _readLevel, "UTF-8");
                    }
                }
            }
            internal void LoadReadLevel()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_LEVEL, DEFAULT_READ_LEVEL);
            }

            /// <summary>
            /// Shield switch for follow messages.
            /// </summary>
            private bool _readShield = DEFAULT_READ_SHIELD;
            internal bool ReadShield
            {
                get { return _readShield; }
                set
                {
                    _readShield = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_SHIELD, _readShield, "UTF-8");
                    }
                }
            }
            internal void LoadReadShield()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShield = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_SHIELD, DEFAULT_READ_SHIELD);
            }

            /// <summary>
            /// Shield word list for follow messages, stored as one string.
            /// </summary>
            private string _readShieldWorlds = DEFAULT_READ_SHIELD_WORLDS;
            internal string ReadShieldWorlds
            {
                get { return _readShieldWorlds; }
                set
                {
                    _readShieldWorlds = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_SHIELD_WORLDS, _readShieldWorlds, "UTF-8");
                    }
                }
            }
            internal void LoadReadShieldWorlds()
            {
                if (_ini == null)
                {
                    return;
                }
                _readShieldWorlds = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_SHIELD_WORLDS, DEFAULT_READ_SHIELD_WORLDS);
            }
        }

        /// <summary>
        /// Holds the notice rules, six values in all: enable, cache, cooldown, the two length
        /// limits and a template. There are no role, level or shield settings here.
        /// </summary>
        internal class ItemNoticeSetting
        {
            internal IniFile _ini;
            private string _nodeName = Encrypt.TEXT("read_def");

            #region Key 和 Default
            internal static readonly string KEY_READ_ENABLE = Encrypt.TEXT("read_enable");
            internal static readonly bool DEFAULT_READ_ENABLE = false;

            internal static readonly string KEY_READ_CACHE = Encrypt.TEXT("read_cache");
            internal static readonly string KEY_READ_CD = Encrypt.TEXT("read_cd");

            internal static readonly string KEY_READ_LIMIT_MIN = Encrypt.TEXT("read_limit_min");
            internal static readonly int DEFAULT_READ_LIMIT_MIN = 1;
            internal static readonly string KEY_READ_LIMIT_MAX = Encrypt.TEXT("read_limit_max");
            internal static readonly int DEFAULT_READ_LIMIT_MAX = 15;

            internal static readonly string KEY_READ_FORMAT = Encrypt.TEXT("read_format");
            internal static readonly string DEFAULT_READ_FORMAT = "";
            #endregion

            /// <summary>
            /// Stores the handle and notice section name only.
            /// </summary>
            internal ItemNoticeSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            /// <summary>
            /// Calls all six notice Load methods once each.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadReadEnable();
                LoadReadCache();
                LoadReadCd();
                LoadReadLimitMin();
                LoadReadLimitMax();
                LoadReadFormat();
            }

            /// <summary>
            /// Notice-item enable switch, separate from the model's top-level ReadNotice flag.
            /// </summary>
            private bool _readEnable = DEFAULT_READ_ENABLE;
            internal bool ReadEnable
            {
                get { return _readEnable; }
                set
                {
                    _readEnable = value;
                    if (_ini != null)
                    {
                        _ini.WriteBool(_nodeName, KEY_READ_ENABLE, _readEnable, "UTF-8");
                    }
                }
            }
            internal void LoadReadEnable()
            {
                if (_ini == null)
                {
                    return;
                }
                _readEnable = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_READ_ENABLE, DEFAULT_READ_ENABLE);
            }

            /// <summary>
            /// Notice cache count, defaulting from DanmuConfig.
            /// </summary>
            private int _readCache = DanmuConfig.DEFAULT_READ_CACHE;
            internal int ReadCache
            {
                get { return _readCache; }
                set
                {
                    _readCache = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CACHE, _readCache, "UTF-8");
                    }
                }
            }
            internal void LoadReadCache()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCache = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CACHE, DanmuConfig.DEFAULT_READ_CACHE);
            }

            /// <summary>
            /// Notice cooldown value, defaulting from DanmuConfig.
            /// </summary>
            private int _readCd = DanmuConfig.DEFAULT_READ_CD;
            internal int ReadCd
            {
                get { return _readCd; }
                set
                {
                    _readCd = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_CD, _readCd, "UTF-8");
                    }
                }
            }
            internal void LoadReadCd()
            {
                if (_ini == null)
                {
                    return;
                }
                _readCd = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_CD, DanmuConfig.DEFAULT_READ_CD);
            }

            /// <summary>
            /// Lower notice length limit, 1 by default.
            /// </summary>
            private int _readLimitMin = DEFAULT_READ_LIMIT_MIN;
            internal int ReadLimitMin
            {
                get { return _readLimitMin; }
                set
                {
                    _readLimitMin = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MIN, _readLimitMin, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMin()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMin = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MIN, DEFAULT_READ_LIMIT_MIN);
            }

            /// <summary>
            /// Upper notice length limit, 15 by default, not compared with the lower one.
            /// </summary>
            private int _readLimitMax = DEFAULT_READ_LIMIT_MAX;
            internal int ReadLimitMax
            {
                get { return _readLimitMax; }
                set
                {
                    _readLimitMax = value;
                    if (_ini != null)
                    {
                        _ini.WriteInteger(_nodeName, KEY_READ_LIMIT_MAX, _readLimitMax, "UTF-8");
                    }
                }
            }
            internal void LoadReadLimitMax()
            {
                if (_ini == null)
                {
                    return;
                }
                _readLimitMax = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_READ_LIMIT_MAX, DEFAULT_READ_LIMIT_MAX);
            }

            /// <summary>
            /// Notice template field, starting at DEFAULT_READ_FORMAT.
            /// </summary>
            private string _readFormat = DEFAULT_READ_FORMAT;
            internal string ReadFormat
            {
                get { return _readFormat; }
                set
                {
                    _readFormat = value;
                    if (_ini != null)
                    {
                        _ini.WriteString(_nodeName, KEY_READ_FORMAT, _readFormat, "UTF-8");
                    }
                }
            }
            internal void LoadReadFormat()
            {
                if (_ini == null)
                {
                    return;
                }
                // The last notice load. A missing key leaves the template at DEFAULT_READ_FORMAT.
                _readFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_READ_FORMAT, DEFAULT_READ_FORMAT);
            }
        }
    }
}
