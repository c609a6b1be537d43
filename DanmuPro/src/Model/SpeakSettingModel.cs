/*
 * Holds the "speak" part of the program's settings, backed by one shared IniFile that is passed
 * down to four groups of settings: thank-you and welcome messages, content, manual text and record
 * path. Each group stores the name of its own ini section. Every value sits in a private field
 * that starts at its DEFAULT constant. A LoadXxx method overwrites the field by reading through
 * SettingsBLL, and each property setter writes the new value straight back to the file. The
 * constructor creates and loads all four groups, so a fresh model already reflects the file. The
 * remaining plain classes (content and record elements and their lists) are data holders with no
 * ini access.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using System.Collections.Generic;

namespace DanmuPro.Model {
    internal class SpeakSettingModel {
        /// <summary>
        /// Section name computed once, when the type is initialized, through Encrypt.TEXT. The four
        /// groups below are built with their own section names instead of this one.
        /// </summary>
        internal static readonly string NODE_SPEAK = Encrypt.TEXT("speak");

        /// <summary>
        /// The same IniFile instance is handed to every group. All reads and writes from the
        /// thanks, content, manual and record settings therefore go to one file. If this is null,
        /// each group keeps its defaults in memory and writes nothing.
        /// </summary>
        private IniFile _ini;

        /// <summary>
        /// Each of these four group fields stays null until its Init method runs. The constructor
        /// calls all four, so after construction none of them is null.
        /// </summary>
        internal SpeakThanksSetting thanksSetting;
        internal SpeakContentSetting contentSetting;
        internal SpeakManualSetting manualSetting;
        internal SpeakRecordSetting recordSetting;

        /// <summary>
        /// Stores the ini before calling InitSettings, because every Init method passes _ini to the
        /// group it creates. Reversing the two steps would give each group a null ini, and they
        /// would silently keep their defaults.
        /// </summary>
        internal SpeakSettingModel(IniFile ini) {
            _ini = ini;
            InitSettings();
        }

        /// <summary>
        /// Builds the four groups one after another; they do not depend on each other. Calling this
        /// a second time does nothing, because each Init method skips a group that already exists.
        /// Calling it again therefore does not re-read the file.
        /// </summary>
        internal void InitSettings() {
            InitSpeakThankSettings();
            InitSpeakContentSettings();
            InitSpeakManualOperationSettings();
            InitSpeakRecordSettings();
        }

        /// <summary>
        /// Creates and loads the group only while the field is null, so repeat calls keep the
        /// existing object and its in-memory values. To re-read the file, call
        /// thanksSetting.LoadSubSettings directly, or set the field to null first.
        /// </summary>
        internal void InitSpeakThankSettings() {
            if (thanksSetting == null) {
                // The group keeps this section name for all of its reads and writes. Its own
                // "speak_def" initializer value is always replaced by this argument.
                thanksSetting = new SpeakThanksSetting(_ini, Encrypt.TEXT("speak_thank"));
                // The constructor only stores the ini and section name, so loading has to be a
                // separate call made right after it. Without it, every value would stay at its
                // DEFAULT constant.
                thanksSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Same create-once-then-load pattern as the thanks group, using its own section for the
        /// manual text.
        /// </summary>
        internal void InitSpeakManualOperationSettings() {
            if (manualSetting == null) {
                manualSetting = new SpeakManualSetting(_ini, Encrypt.TEXT("speak_manual"));
                manualSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Same create-once-then-load pattern, for the content path and its random-suffix switch.
        /// </summary>
        internal void InitSpeakContentSettings() {
            if (contentSetting == null) {
                contentSetting = new SpeakContentSetting(_ini, Encrypt.TEXT("speak_content"));
                contentSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Same create-once-then-load pattern, for the record path.
        /// </summary>
        internal void InitSpeakRecordSettings() {
            if (recordSetting == null) {
                recordSetting = new SpeakRecordSetting(_ini, Encrypt.TEXT("speak_record"));
                recordSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Settings for three automatic messages: thanks for a gift, thanks for a follow, and a
        /// welcome on joining. Each has an on/off flag, a text template, a cooldown, random-suffix
        /// options, flags for VIP, role, manager, super manager and audience, and a minimum-level
        /// switch with its value. The gift set also has a merge value and a paid-gift flag.
        /// </summary>
        internal class SpeakThanksSetting {
            /// <summary>
            /// Every setting here is a KEY_ and DEFAULT_ pair. The key is passed through
            /// Encrypt.TEXT once and then used as the ini entry name. The default seeds the backing
            /// field and is passed to SettingsBLL as the fallback when loading.
            /// </summary>
            internal static readonly string KEY_IS_THANKS_GIFT = Encrypt.TEXT("is_thanksgift");
            internal static readonly bool DEFAULT_IS_THANKS_GIFT = false;

            internal static readonly string KEY_THANKSGIFT_FORMAT = Encrypt.TEXT("thanksgift_format");
            /// <summary>
            /// Default gift template in Chinese: thanks $sender$ for giving $num$ $gift$, then
            /// $combo$ and $random$. The placeholders are written between dollar signs and are kept
            /// as literal text here. Replacing them is left to whoever reads SpeakThanksGiftFormat.
            /// </summary>
            internal static readonly string DEFAULT_THANKSGIFT_FORMAT = "感谢$sender$赠送了$num$个$gift$ $combo$ $random$";

            internal static readonly string KEY_THANKSGIFT_MERGESECOND = Encrypt.TEXT("thanksgift_mergesecond");
            /// <summary>
            /// Merge value defaults to 0. Unlike the cooldowns it is stored as an integer read
            /// through ReadIntegerSettings, and no range is enforced here.
            /// </summary>
            internal static readonly int DEFAULT_THANKSGIFT_MERGESECOND = 0;

            internal static readonly string KEY_THANKSGIFT_COOLDOWN = Encrypt.TEXT("thanksgift_cooldown");
            /// <summary>
            /// Default cooldown of 5 for gift thanks. The follow and welcome cooldowns below use
            /// the same default.
            /// </summary>
            internal static readonly int DEFAULT_THANKSGIFT_COOLDOWN = 5;

            internal static readonly string KEY_IS_THANKSGIFT_RANDOMSUFFIX = Encrypt.TEXT("is_thanksgift_randsuf");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_RANDOMSUFFIX = false;

            internal static readonly string KEY_THANKSGIFT_RANDOMSUFFIXKEY = Encrypt.TEXT("thanksgift_randsufkey");
            /// <summary>
            /// Default random-suffix key, meaning "common idioms". The follow and welcome groups
            /// use the same default.
            /// </summary>
            internal static readonly string DEFAULT_THANKGIFT_RANDOMSUFFIXKEY = "常用成语";

            internal static readonly string KEY_THANKSGIFT_RANDOMSUFFIX = Encrypt.TEXT("thanksgift_randsuf");
            /// <summary>
            /// The stored suffix text starts empty. It is separate from the switch above and from
            /// the key.
            /// </summary>
            internal static readonly string DEFAULT_THANKGIFT_RANDOMSUFFIX = "";

            internal static readonly string KEY_IS_THANKSGIFT_VIP = Encrypt.TEXT("is_thanksgift_vip");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_VIP = false;

            /// <summary>
            /// Here the default is named DEFAULT_SPEAK_THANKGIFT_ISROLE rather than following the
            /// DEFAULT_IS_ pattern. The load method uses this name, so search for it if you rename
            /// it.
            /// </summary>
            internal static readonly string KEY_IS_THANKGIFT_ROLE = Encrypt.TEXT("is_thanksgift_role");
            internal static readonly bool DEFAULT_SPEAK_THANKGIFT_ISROLE = false;

            internal static readonly string KEY_IS_THANKSGIFT_MANAGER = Encrypt.TEXT("is_thanksgift_manager");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_MANAGER = false;

            internal static readonly string KEY_IS_THANKSGIFT_SUPERMANAGER = Encrypt.TEXT("is_thanksgift_supermanager");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_SUPERMANAGER = false;

            internal static readonly string KEY_IS_THANKSGIFT_AUDIENCE = Encrypt.TEXT("is_thanksgift_audience");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_AUDIENCE = false;

            internal static readonly string KEY_IS_THANKSGIFT_MINLEVEL = Encrypt.TEXT("is_thanksgift_minlevel");
            internal static readonly bool DEFAULT_IS_THANKSGIFT_MINLEVEL = false;

            internal static readonly string KEY_THANKSGIFT_MINLEVEL = Encrypt.TEXT("thanksgift_minlevel");
            /// <summary>
            /// The minimum level is stored as a string, defaulting to empty, not as an integer. Any
            /// numeric meaning has to be parsed by whoever reads SpeakThanksGiftMinLevel.
            /// </summary>
            internal static readonly string DEFAULT_THANKSGIFT_MINLEVEL = "";

            /// <summary>
            /// Flag read into IsThankPayGift, the only gift setting whose property name does not
            /// begin with Speak.
            /// </summary>
            internal static readonly string KEY_ISTHANK_PAYGIFT = Encrypt.TEXT("isthank_paygift");
            internal static readonly bool DEFAULT_ISTHANK_PAYGIFT = false;

            internal static readonly string KEY_IS_THANKSFOLLOW = Encrypt.TEXT("is_thanksfollow");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW = false;

            internal static readonly string KEY_THANKSFOLLOW_FORMAT = Encrypt.TEXT("thanksfollow_format");
            /// <summary>
            /// Default follow template: thanks $sender$ for following my live room. It uses only
            /// the $sender$ placeholder.
            /// </summary>
            internal static readonly string DEFAULT_THANKSFOLLOW_FORMAT = "感谢$sender$关注了我的直播间";

            internal static readonly string KEY_THANKSFOLLOW_COOLDOWN = Encrypt.TEXT("thanksfollow_cooldown");
            internal static readonly int DEFAULT_THANKSFOLLOW_COOLDOWN = 5;

            internal static readonly string KEY_IS_THANKSFOLLOW_RANDOMSUFFIX = Encrypt.TEXT("is_thanksfollow_randsuf");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_RANDOMSUFFIX = false;

            internal static readonly string KEY_THANKSFOLLOW_RANDOMSUFFIXKEY = Encrypt.TEXT("thanksfollow_randsufkey");
            internal static readonly string DEFAULT_THANKSFOLLOW_RANDOMSUFFIXKEY = "常用成语";

            internal static readonly string KEY_THANKSFOLLOW_RANDOMSUFFIX = Encrypt.TEXT("thanksfollow_randsuf");
            internal static readonly string DEFAULT_THANKSFOLLOW_RANDOMSUFFIX = "";

            internal static readonly string KEY_IS_THANKSFOLLOW_VIP = Encrypt.TEXT("is_thanksfollow_vip");
            /// <summary>
            /// This default is named DEFAULT_IS_SPEAK_THANKSFOLLOW_VIP. Its property is
            /// SpeakIsThanksFollowFilter, further below.
            /// </summary>
            internal static readonly bool DEFAULT_IS_SPEAK_THANKSFOLLOW_VIP = false;

            internal static readonly string KEY_IS_THANKFOLLOW_ROLE = Encrypt.TEXT("is_thanksfollow_role");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_ROLE = false;

            internal static readonly string KEY_IS_THANKSFOLLOW_MANAGER = Encrypt.TEXT("is_thanksfollow_manager");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_MANAGER = false;

            /// <summary>
            /// The literal here reads "is_thankfollow_supermanager", unlike the "thanksfollow"
            /// spelling of its siblings. Editing it changes which ini entry is read and written, so
            /// values already saved under the current key would no longer load.
            /// </summary>
            internal static readonly string KEY_IS_THANKSFOLLOW_SUPERMANAGER = Encrypt.TEXT("is_thankfollow_supermanager");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_SUPERMANAGER = false;

            internal static readonly string KEY_IS_THANKSFOLLOW_AUDIENCE = Encrypt.TEXT("is_thanksfollow_audience");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_AUDIENCE = false;

            internal static readonly string KEY_IS_THANKSFOLLOW_MINLEVEL = Encrypt.TEXT("is_thanksfollow_minlevel");
            internal static readonly bool DEFAULT_IS_THANKSFOLLOW_MINLEVEL = false;

            internal static readonly string KEY_THANKSFOLLOW_MINLEVEL = Encrypt.TEXT("thanksfollow_minlevel");
            internal static readonly string DEFAULT_THANKSFOLLOW_MINLEVEL = "";

            internal static readonly string KEY_IS_WELCOMEJOIN = Encrypt.TEXT("is_welcomejoin");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN = false;

            internal static readonly string KEY_WELCOMEJOIN_FORMAT = Encrypt.TEXT("welcomejoin_format");
            /// <summary>
            /// Default welcome template: welcome $sender$ into my live room.
            /// </summary>
            internal static readonly string DEFAULT_WELCOMEJOIN_FORMAT = "欢迎$sender$进入我的直播间";

            internal static readonly string KEY_WELCOMEJOIN_COOLDOWN = Encrypt.TEXT("welcomejoin_cooldown");
            internal static readonly int DEFAULT_WELCOMEJOIN_COOLDOWN = 5;

            internal static readonly string KEY_IS_WELCOMEJOIN_RANDOMSUFFIX = Encrypt.TEXT("is_welcomejoin_randsuf");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_RANDOMSUFFIX = false;

            internal static readonly string KEY_WELCOMEJOIN_RANDOMSUFFIXKEY = Encrypt.TEXT("welcomejoin_randsufkey");
            internal static readonly string DEFAULT_WELCOMEJOIN_RANDOMSUFFIXKEY = "常用成语";

            internal static readonly string KEY_WELCOMEJOIN_RANDOMSUFFIX = Encrypt.TEXT("welcomejoin_randsuf");
            internal static readonly string DEFAULT_WELCOMEJOIN_RANDOMSUFFIX = "";


            internal static readonly string KEY_IS_WELCOMEJOIN_VIP = Encrypt.TEXT("is_welcomejoin_vip");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_VIP = false;

            internal static readonly string KEY_IS_WELCOMEJOIN_ROLE = Encrypt.TEXT("is_welcomejoin_role");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_ROLE = false;

            internal static readonly string KEY_IS_WELCOMEJOIN_MANAGER = Encrypt.TEXT("is_welcomejoin_manager");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_MANAGER = false;

            internal static readonly string KEY_IS_WELCOMEJOIN_SUPERMANAGER = Encrypt.TEXT("is_welcomejoin_supermanager");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_SUPERMANAGER = false;

            internal static readonly string KEY_IS_WELCOMEJOIN_AUDIENCE = Encrypt.TEXT("is_welcomejoin_audience");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_AUDIENCE = false;

            internal static readonly string KEY_IS_WELCOMEJOIN_MINLEVEL = Encrypt.TEXT("is_welcomejoin_minlevel");
            internal static readonly bool DEFAULT_IS_WELCOMEJOIN_MINLEVEL = false;

            internal static readonly string KEY_WELCOMEJOIN_MINLEVEL = Encrypt.TEXT("welcomejoin_minlevel");
            internal static readonly string DEFAULT_WELCOMEJOIN_MINLEVEL = "";

            /// <summary>
            /// The field initializer value is always overwritten by the constructor's node
            /// argument. It is never the section actually used.
            /// </summary>
            private string _nodeName = Encrypt.TEXT("speak_def");
            /// <summary>
            /// Internal rather than private, so code elsewhere in the assembly can see or swap the
            /// ini. Every load method and setter checks it for null each time.
            /// </summary>
            internal IniFile _ini;
            /// <summary>
            /// Only stores its arguments and reads nothing from the file. Callers must follow it
            /// with LoadSubSettings, as InitSpeakThankSettings does.
            /// </summary>
            internal SpeakThanksSetting(IniFile ini, string node) {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Each call reads a different key into its own field, so the order of these calls does
            /// not matter. LoadSpeakThanksGiftRandomSuffix, LoadSpeakThanksFollowRandomSuffix and
            /// LoadSpeakWelcomeJoinRandomSuffix are not among them. Those three text values stay
            /// empty until their load methods are called on their own.
            /// </summary>
            internal void LoadSubSettings() {
                LoadSpeakIsThanksGift();
                LoadSpeakThanksGiftCoolDown();
                LoadSpeakThanksGiftFormat();
                LoadSpeakIsThanksGiftAudience();
                LoadSpeakIsThanksGiftVip();
                LoadSpeakIsThanksGiftManager();
                LoadSpeakIsThanksGiftMinLevel();
                LoadSpeakIsThanksGiftRandomSuffix();
                LoadSpeakIsThanksGiftRole();
                LoadSpeakIsThanksGiftSuperManager();
                LoadSpeakThanksGiftMergeSecond();
                LoadSpeakThanksGiftMinLevel();
                LoadSpeakThanksGiftRandomSuffixKey();
                LoadIsThankPayGift();

                LoadSpeakThanksFollowCoolDown();
                LoadSpeakThankFollowEnable();
                LoadSpeakThanksFollowFormat();
                LoadSpeakIsThanksFollowAudience();
                LoadSpeakIsThanksFollowVip();
                LoadSpeakIsThanksFollowManager();
                LoadSpeakIsThanksFollowMinLevel();
                LoadSpeakIsThanksFollowRandomSuffix();
                LoadSpeakIsThanksFollowRole();
                LoadSpeakIsThanksFollowSuperManager();
                LoadSpeakThanksFollowMinLevel();
                LoadSpeakThanksFollowRandomSuffixKey();

                LoadSpeakIsWelcomeJoin();
                LoadSpeakWelcomeJoinFormat();
                LoadSpeakIsWelcomeJoinAudience();
                LoadIsSpeakWelcomeJoinVip();
                LoadSpeakIsWelcomeJoinManager();
                LoadSpeakIsWelcomeJoinMinLevel();
                LoadSpeakIsWelcomeJoinRandomSuffix();
                LoadSpeakIsWelcomeJoinRole();
                LoadIsSpeakWelcomeJoinSuperManager();
                LoadSpeakWelcomeJoinMinLevel();
                LoadSpeakWelcomeJoinRandomSuffixKey();
                LoadSpeakWelComeJoinCoolDown();
            }


            /// <summary>
            /// Pattern shared by every setting below: a private field seeded from the DEFAULT
            /// constant, a property whose getter returns the field, and a Load method that
            /// refreshes it from the ini.
            /// </summary>
            private bool _speakIsThanksGift = DEFAULT_IS_THANKS_GIFT;
            internal bool SpeakIsThanksGift {
                get { return _speakIsThanksGift; }
                // The setter writes to the file on every assignment, even when the value has not
                // changed, and names UTF-8 as the encoding. With a null ini only the in-memory
                // value changes.
                set {
                    _speakIsThanksGift = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKS_GIFT, _speakIsThanksGift, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// Assigns the backing field directly instead of going through the property. Loading
            /// therefore never writes the value it just read back to the file. With a null ini the
            /// field keeps its current value.
            /// </summary>
            internal void LoadSpeakIsThanksGift() {
                if (_ini == null) { return; }
                _speakIsThanksGift = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKS_GIFT, DEFAULT_IS_THANKS_GIFT);
            }


            private string _speakThanksGiftFormat = DEFAULT_THANKSGIFT_FORMAT;
            internal string SpeakThanksGiftFormat {
                get { return _speakThanksGiftFormat; }
                set {
                    _speakThanksGiftFormat = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSGIFT_FORMAT, _speakThanksGiftFormat, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// String settings go through ReadStringSettings, with the default template as the
            /// fallback argument.
            /// </summary>
            internal void LoadSpeakThanksGiftFormat() {
                if (_ini == null) { return; }
                _speakThanksGiftFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSGIFT_FORMAT, DEFAULT_THANKSGIFT_FORMAT);
            }



            /// <summary>
            /// Stored with WriteInteger and read with ReadIntegerSettings. Any int, including
            /// negative values, is accepted without checks.
            /// </summary>
            private int _speakThanksGiftMergeSecond = DEFAULT_THANKSGIFT_MERGESECOND;
            internal int SpeakThanksGiftMergeSecond {
                get { return _speakThanksGiftMergeSecond; }
                set {
                    _speakThanksGiftMergeSecond = value;
                    if (_ini != null) {
                        _ini.WriteInteger(_nodeName, KEY_THANKSGIFT_MERGESECOND, _speakThanksGiftMergeSecond, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksGiftMergeSecond() {
                if (_ini == null) { return; }
                _speakThanksGiftMergeSecond = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_THANKSGIFT_MERGESECOND, DEFAULT_THANKSGIFT_MERGESECOND);
            }


            /// <summary>
            /// Gift cooldown, an integer stored under its own key. This class only holds it; no
            /// timing happens here.
            /// </summary>
            private int _speakThanksGiftCoolDown = DEFAULT_THANKSGIFT_COOLDOWN;
            internal int SpeakThanksGiftCoolDown {
                get { return _speakThanksGiftCoolDown; }
                set {
                    _speakThanksGiftCoolDown = value;
                    if (_ini != null) {
                        _ini.WriteInteger(_nodeName, KEY_THANKSGIFT_COOLDOWN, _speakThanksGiftCoolDown, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksGiftCoolDown() {
                if (_ini == null) { return; }
                _speakThanksGiftCoolDown = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_THANKSGIFT_COOLDOWN, DEFAULT_THANKSGIFT_COOLDOWN);
            }


            /// <summary>
            /// Switch for the random suffix on gift thanks. It is independent of the key and text
            /// values stored below it.
            /// </summary>
            private bool _speakIsThanksGiftRandomSuffix = DEFAULT_IS_THANKSGIFT_RANDOMSUFFIX;
            internal bool SpeakIsThanksGiftRandomSuffix {
                get { return _speakIsThanksGiftRandomSuffix; }
                set {
                    _speakIsThanksGiftRandomSuffix = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_RANDOMSUFFIX, _speakIsThanksGiftRandomSuffix, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftRandomSuffix() {
                if (_ini == null) { return; }
                _speakIsThanksGiftRandomSuffix = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_RANDOMSUFFIX, DEFAULT_IS_THANKSGIFT_RANDOMSUFFIX);
            }


            /// <summary>
            /// String key for picking the random suffix. It defaults to the "common idioms" value
            /// above.
            /// </summary>
            private string _speakThanksGiftRandomSuffixKey = DEFAULT_THANKGIFT_RANDOMSUFFIXKEY;
            internal string SpeakThanksGiftRandomSuffixKey {
                get { return _speakThanksGiftRandomSuffixKey; }
                set {
                    _speakThanksGiftRandomSuffixKey = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSGIFT_RANDOMSUFFIXKEY, _speakThanksGiftRandomSuffixKey, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksGiftRandomSuffixKey() {
                if (_ini == null) { return; }
                _speakThanksGiftRandomSuffixKey = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSGIFT_RANDOMSUFFIXKEY, DEFAULT_THANKGIFT_RANDOMSUFFIXKEY);
            }

            /// <summary>
            /// Free-text suffix, empty by default. LoadSubSettings does not read it, so it reflects
            /// the file only after LoadSpeakThanksGiftRandomSuffix is called or the property is
            /// set.
            /// </summary>
            private string _speakThanksGiftRandomSuffix = DEFAULT_THANKGIFT_RANDOMSUFFIX;
            internal string SpeakThanksGiftRandomSuffix {
                get { return _speakThanksGiftRandomSuffix; }
                set {
                    _speakThanksGiftRandomSuffix = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSGIFT_RANDOMSUFFIX, _speakThanksGiftRandomSuffix, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// Reads the suffix text on demand. It is the only way this value is refreshed from the
            /// file.
            /// </summary>
            internal void LoadSpeakThanksGiftRandomSuffix() {
                if (_ini == null) { return; }
                _speakThanksGiftRandomSuffix = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSGIFT_RANDOMSUFFIX, DEFAULT_THANKGIFT_RANDOMSUFFIX);
            }


            /// <summary>
            /// VIP flag for gift thanks. It is one of five audience-type flags that each have their
            /// own key in the same section.
            /// </summary>
            private bool _speakIsThanksGiftVip = DEFAULT_IS_THANKSGIFT_VIP;
            internal bool SpeakIsThanksGiftVip {
                get { return _speakIsThanksGiftVip; }
                set {
                    _speakIsThanksGiftVip = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_VIP, _speakIsThanksGiftVip, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftVip() {
                if (_ini == null) { return; }
                _speakIsThanksGiftVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_VIP, DEFAULT_IS_THANKSGIFT_VIP);
            }


            /// <summary>
            /// Role flag, written under KEY_IS_THANKGIFT_ROLE and loaded with the differently named
            /// default constant.
            /// </summary>
            private bool _speakIsThanksGiftRole = DEFAULT_SPEAK_THANKGIFT_ISROLE;
            internal bool SpeakIsThanksGiftRole {
                get { return _speakIsThanksGiftRole; }
                set {
                    _speakIsThanksGiftRole = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKGIFT_ROLE, _speakIsThanksGiftRole, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftRole() {
                if (_ini == null) { return; }
                _speakIsThanksGiftRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKGIFT_ROLE, DEFAULT_SPEAK_THANKGIFT_ISROLE);
            }


            /// <summary>
            /// Manager flag for gift thanks, false by default like the other filter flags.
            /// </summary>
            private bool _speakIsThanksGiftManager = DEFAULT_IS_THANKSGIFT_MANAGER;
            internal bool SpeakIsThanksGiftManager {
                get { return _speakIsThanksGiftManager; }
                set {
                    _speakIsThanksGiftManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_MANAGER, _speakIsThanksGiftManager, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftManager() {
                if (_ini == null) { return; }
                _speakIsThanksGiftManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_MANAGER, DEFAULT_IS_THANKSGIFT_MANAGER);
            }


            /// <summary>
            /// Super-manager flag. It is kept separate from the manager flag, and each has its own
            /// entry.
            /// </summary>
            private bool _speakIsThanksGiftSuperManager = DEFAULT_IS_THANKSGIFT_SUPERMANAGER;
            internal bool SpeakIsThanksGiftSuperManager {
                get { return _speakIsThanksGiftSuperManager; }
                set {
                    _speakIsThanksGiftSuperManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_SUPERMANAGER, _speakIsThanksGiftSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftSuperManager() {
                if (_ini == null) { return; }
                _speakIsThanksGiftSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_SUPERMANAGER, DEFAULT_IS_THANKSGIFT_SUPERMANAGER);
            }


            /// <summary>
            /// Audience flag for gift thanks.
            /// </summary>
            private bool _speakIsThanksGiftAudience = DEFAULT_IS_THANKSGIFT_AUDIENCE;
            internal bool SpeakIsThanksGiftAudience {
                get { return _speakIsThanksGiftAudience; }
                set {
                    _speakIsThanksGiftAudience = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_AUDIENCE, _speakIsThanksGiftAudience, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftAudience() {
                if (_ini == null) { return; }
                _speakIsThanksGiftAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_AUDIENCE, DEFAULT_IS_THANKSGIFT_AUDIENCE);
            }


            /// <summary>
            /// Switch for the minimum-level rule. The level itself is the separate string setting
            /// that follows.
            /// </summary>
            private bool _speakIsThanksGiftMinLevel = DEFAULT_IS_THANKSGIFT_MINLEVEL;
            internal bool SpeakIsThanksGiftMinLevel {
                get { return _speakIsThanksGiftMinLevel; }
                set {
                    _speakIsThanksGiftMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSGIFT_MINLEVEL, _speakIsThanksGiftMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksGiftMinLevel() {
                if (_ini == null) { return; }
                _speakIsThanksGiftMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSGIFT_MINLEVEL, DEFAULT_IS_THANKSGIFT_MINLEVEL);
            }


            /// <summary>
            /// Minimum level kept as text. Whatever string is assigned is written unchanged,
            /// including an empty or non-numeric one.
            /// </summary>
            private string _speakThanksGiftMinLevel = DEFAULT_THANKSGIFT_MINLEVEL;
            internal string SpeakThanksGiftMinLevel {
                get { return _speakThanksGiftMinLevel; }
                set {
                    _speakThanksGiftMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSGIFT_MINLEVEL, _speakThanksGiftMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksGiftMinLevel() {
                if (_ini == null) { return; }
                _speakThanksGiftMinLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSGIFT_MINLEVEL, DEFAULT_THANKSGIFT_MINLEVEL);
            }


            /// <summary>
            /// Paid-gift flag for gift thanks, stored under KEY_ISTHANK_PAYGIFT.
            /// </summary>
            private bool _isThankPayGift = DEFAULT_ISTHANK_PAYGIFT;
            internal bool IsThankPayGift {
                get { return _isThankPayGift; }
                set {
                    _isThankPayGift = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_ISTHANK_PAYGIFT, _isThankPayGift, "UTF-8");
                    }
                }
            }
            internal void LoadIsThankPayGift() {
                if (_ini == null) { return; }
                _isThankPayGift = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_ISTHANK_PAYGIFT, DEFAULT_ISTHANK_PAYGIFT);
            }


            /// <summary>
            /// On/off switch for follow thanks. Its load method is named LoadSpeakThankFollowEnable
            /// rather than LoadSpeakIsThanksFollow.
            /// </summary>
            private bool _speakIsThanksFollow = DEFAULT_IS_THANKSFOLLOW;
            internal bool SpeakIsThanksFollow {
                get { return _speakIsThanksFollow; }
                set {
                    _speakIsThanksFollow = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW, _speakIsThanksFollow, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// Called second in LoadSubSettings's follow block, after the follow cooldown. Because
            /// each load is independent, that order has no effect.
            /// </summary>
            internal void LoadSpeakThankFollowEnable() {
                if (_ini == null) { return; }
                _speakIsThanksFollow = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW, DEFAULT_IS_THANKSFOLLOW);
            }


            private string _speakThanksFollowFormat = DEFAULT_THANKSFOLLOW_FORMAT;
            internal string SpeakThanksFollowFormat {
                get { return _speakThanksFollowFormat; }
                set {
                    _speakThanksFollowFormat = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSFOLLOW_FORMAT, _speakThanksFollowFormat, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksFollowFormat() {
                if (_ini == null) { return; }
                _speakThanksFollowFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSFOLLOW_FORMAT, DEFAULT_THANKSFOLLOW_FORMAT);
            }


            /// <summary>
            /// Follow cooldown, default 5, stored as an integer.
            /// </summary>
            private int _speakThanksFollowCoolDown = DEFAULT_THANKSFOLLOW_COOLDOWN;
            internal int SpeakThanksFollowCoolDown {
                get { return _speakThanksFollowCoolDown; }
                set {
                    _speakThanksFollowCoolDown = value;
                    if (_ini != null) {
                        _ini.WriteInteger(_nodeName, KEY_THANKSFOLLOW_COOLDOWN, _speakThanksFollowCoolDown, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksFollowCoolDown() {
                if (_ini == null) { return; }
                _speakThanksFollowCoolDown = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_THANKSFOLLOW_COOLDOWN, DEFAULT_THANKSFOLLOW_COOLDOWN);
            }


            private bool _speakIsThanksFollowRandomSuffix = DEFAULT_IS_THANKSFOLLOW_RANDOMSUFFIX;
            internal bool SpeakIsThanksFollowRandomSuffix {
                get { return _speakIsThanksFollowRandomSuffix; }
                set {
                    _speakIsThanksFollowRandomSuffix = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_RANDOMSUFFIX, _speakIsThanksFollowRandomSuffix, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowRandomSuffix() {
                if (_ini == null) { return; }
                _speakIsThanksFollowRandomSuffix = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_RANDOMSUFFIX, DEFAULT_IS_THANKSFOLLOW_RANDOMSUFFIX);
            }


            private string _speakThanksFollowRandomSuffixKey = DEFAULT_THANKSFOLLOW_RANDOMSUFFIXKEY;
            internal string SpeakThanksFollowRandomSuffixKey {
                get { return _speakThanksFollowRandomSuffixKey; }
                set {
                    _speakThanksFollowRandomSuffixKey = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSFOLLOW_RANDOMSUFFIXKEY, _speakThanksFollowRandomSuffixKey, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksFollowRandomSuffixKey() {
                if (_ini == null) { return; }
                _speakThanksFollowRandomSuffixKey = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSFOLLOW_RANDOMSUFFIXKEY, DEFAULT_THANKSFOLLOW_RANDOMSUFFIXKEY);
            }


            /// <summary>
            /// Follow suffix text, empty by default. Like the gift suffix, it is refreshed only by
            /// its own load method, not by LoadSubSettings.
            /// </summary>
            private string _speakThanksFollowRandomSuffix = DEFAULT_THANKSFOLLOW_RANDOMSUFFIX;
            internal string SpeakThanksFollowRandomSuffix {
                get { return _speakThanksFollowRandomSuffix; }
                set {
                    _speakThanksFollowRandomSuffix = value;
                    if (_ini != null) {
                        // this._nodeName is the same field every other setter uses. The explicit
                        // this changes nothing.
                        _ini.WriteString(this._nodeName, KEY_THANKSFOLLOW_RANDOMSUFFIX, _speakThanksFollowRandomSuffix, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksFollowRandomSuffix() {
                if (_ini == null) { return; }
                _speakThanksFollowRandomSuffix = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSFOLLOW_RANDOMSUFFIX, DEFAULT_THANKSFOLLOW_RANDOMSUFFIX);
            }

            /// <summary>
            /// Backing field for the follow VIP flag. It is loaded with the follow VIP key and
            /// default.
            /// </summary>
            private bool _speakIsThanksFollowVip = DEFAULT_IS_SPEAK_THANKSFOLLOW_VIP;
            /// <summary>
            /// Exposed as SpeakIsThanksFollowFilter, but it reads and writes the follow VIP entry.
            /// Code looking for a SpeakIsThanksFollowVip property must use this name.
            /// </summary>
            internal bool SpeakIsThanksFollowFilter {
                get { return _speakIsThanksFollowVip; }
                set {
                    _speakIsThanksFollowVip = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_VIP, _speakIsThanksFollowVip, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// Loads into the same field that SpeakIsThanksFollowFilter returns.
            /// </summary>
            internal void LoadSpeakIsThanksFollowVip() {
                if (_ini == null) { return; }
                _speakIsThanksFollowVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_VIP, DEFAULT_IS_SPEAK_THANKSFOLLOW_VIP);
            }


            private bool _speakIsThanksFollowRole = DEFAULT_IS_THANKSFOLLOW_ROLE;
            internal bool SpeakIsThanksFollowRole {
                get { return _speakIsThanksFollowRole; }
                set {
                    _speakIsThanksFollowRole = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKFOLLOW_ROLE, _speakIsThanksFollowRole, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowRole() {
                if (_ini == null) { return; }
                _speakIsThanksFollowRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKFOLLOW_ROLE, DEFAULT_IS_THANKSFOLLOW_ROLE);
            }


            private bool _speakIsThanksFollowManager = DEFAULT_IS_THANKSFOLLOW_MANAGER;
            internal bool SpeakIsThanksFollowManager {
                get { return _speakIsThanksFollowManager; }
                set {
                    _speakIsThanksFollowManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_MANAGER, _speakIsThanksFollowManager, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowManager() {
                if (_ini == null) { return; }
                _speakIsThanksFollowManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_MANAGER, DEFAULT_IS_THANKSFOLLOW_MANAGER);
            }


            private bool _speakIsThanksFollowSuperManager = DEFAULT_IS_THANKSFOLLOW_SUPERMANAGER;
            internal bool SpeakIsThanksFollowSuperManager {
                get { return _speakIsThanksFollowSuperManager; }
                set {
                    _speakIsThanksFollowSuperManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_SUPERMANAGER, _speakIsThanksFollowSuperManager, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowSuperManager() {
                if (_ini == null) { return; }
                _speakIsThanksFollowSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_SUPERMANAGER, DEFAULT_IS_THANKSFOLLOW_SUPERMANAGER);
            }


            private bool _speakIsThanksFollowAudience = DEFAULT_IS_THANKSFOLLOW_AUDIENCE;
            internal bool SpeakIsThanksFollowAudience {
                get { return _speakIsThanksFollowAudience; }
                set {
                    _speakIsThanksFollowAudience = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_AUDIENCE, _speakIsThanksFollowAudience, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowAudience() {
                if (_ini == null) { return; }
                _speakIsThanksFollowAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_AUDIENCE, DEFAULT_IS_THANKSFOLLOW_AUDIENCE);
            }


            private bool _speakIsThanksFollowMinLevel = DEFAULT_IS_THANKSFOLLOW_MINLEVEL;
            internal bool SpeakIsThanksFollowMinLevel {
                get { return _speakIsThanksFollowMinLevel; }
                set {
                    _speakIsThanksFollowMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_THANKSFOLLOW_MINLEVEL, _speakIsThanksFollowMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsThanksFollowMinLevel() {
                if (_ini == null) { return; }
                _speakIsThanksFollowMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_THANKSFOLLOW_MINLEVEL, DEFAULT_IS_THANKSFOLLOW_MINLEVEL);
            }


            /// <summary>
            /// Follow minimum level, stored as free text like the gift one.
            /// </summary>
            private string _speakThanksFollowMinLevel = DEFAULT_THANKSFOLLOW_MINLEVEL;
            internal string SpeakThanksFollowMinLevel {
                get { return _speakThanksFollowMinLevel; }
                set {
                    _speakThanksFollowMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_THANKSFOLLOW_MINLEVEL, _speakThanksFollowMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakThanksFollowMinLevel() {
                if (_ini == null) { return; }
                _speakThanksFollowMinLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_THANKSFOLLOW_MINLEVEL, DEFAULT_THANKSFOLLOW_MINLEVEL);
            }


            /// <summary>
            /// On/off switch for the welcome message on join.
            /// </summary>
            private bool _speakIsWelcomeJoin = DEFAULT_IS_WELCOMEJOIN;
            internal bool SpeakIsWelcomeJoin {
                get { return _speakIsWelcomeJoin; }
                set {
                    _speakIsWelcomeJoin = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN, _speakIsWelcomeJoin, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoin() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoin = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN, DEFAULT_IS_WELCOMEJOIN);
            }


            private string _speakWelcomeJoinFormat = DEFAULT_WELCOMEJOIN_FORMAT;
            internal string SpeakWelcomeJoinFormat {
                get { return _speakWelcomeJoinFormat; }
                set {
                    _speakWelcomeJoinFormat = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_WELCOMEJOIN_FORMAT, _speakWelcomeJoinFormat, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakWelcomeJoinFormat() {
                if (_ini == null) { return; }
                _speakWelcomeJoinFormat = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_WELCOMEJOIN_FORMAT, DEFAULT_WELCOMEJOIN_FORMAT);
            }


            /// <summary>
            /// Welcome cooldown. It is the last value loaded by LoadSubSettings, which makes no
            /// difference because loads are independent.
            /// </summary>
            private int _speakWelcomeJoinCoolDown = DEFAULT_WELCOMEJOIN_COOLDOWN;
            internal int SpeakWelcomeJoinCoolDown {
                get { return _speakWelcomeJoinCoolDown; }
                set {
                    _speakWelcomeJoinCoolDown = value;
                    if (_ini != null) {
                        _ini.WriteInteger(_nodeName, KEY_WELCOMEJOIN_COOLDOWN, _speakWelcomeJoinCoolDown, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// The method name is spelled WelCome with a capital C. Callers must use that exact
            /// spelling.
            /// </summary>
            internal void LoadSpeakWelComeJoinCoolDown() {
                if (_ini == null) { return; }
                _speakWelcomeJoinCoolDown = SettingsBLL.ReadIntegerSettings(_ini, _nodeName, KEY_WELCOMEJOIN_COOLDOWN, DEFAULT_WELCOMEJOIN_COOLDOWN);
            }


            private bool _speakIsWelcomeJoinRandomSuffix = DEFAULT_IS_WELCOMEJOIN_RANDOMSUFFIX;
            internal bool SpeakIsWelcomeJoinRandomSuffix {
                get { return _speakIsWelcomeJoinRandomSuffix; }
                set {
                    _speakIsWelcomeJoinRandomSuffix = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_RANDOMSUFFIX, _speakIsWelcomeJoinRandomSuffix, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoinRandomSuffix() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinRandomSuffix = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_RANDOMSUFFIX, DEFAULT_IS_WELCOMEJOIN_RANDOMSUFFIX);
            }


            private string _speakWelcomeJoinRandomSuffixKey = DEFAULT_WELCOMEJOIN_RANDOMSUFFIXKEY;
            internal string SpeakWelcomeJoinRandomSuffixKey {
                get { return _speakWelcomeJoinRandomSuffixKey; }
                set {
                    _speakWelcomeJoinRandomSuffixKey = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_WELCOMEJOIN_RANDOMSUFFIXKEY, _speakWelcomeJoinRandomSuffixKey, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakWelcomeJoinRandomSuffixKey() {
                if (_ini == null) { return; }
                _speakWelcomeJoinRandomSuffixKey = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_WELCOMEJOIN_RANDOMSUFFIXKEY, DEFAULT_WELCOMEJOIN_RANDOMSUFFIXKEY);
            }


            /// <summary>
            /// Welcome suffix text, empty by default. It reflects the file only after
            /// LoadSpeakWelcomeJoinRandomSuffix runs or the property is set.
            /// </summary>
            private string _speakWelcomeJoinRandomSuffix = DEFAULT_WELCOMEJOIN_RANDOMSUFFIX;
            internal string SpeakWelcomeJoinRandomSuffix {
                get { return _speakWelcomeJoinRandomSuffix; }
                set {
                    _speakWelcomeJoinRandomSuffix = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_WELCOMEJOIN_RANDOMSUFFIX, _speakWelcomeJoinRandomSuffix, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakWelcomeJoinRandomSuffix() {
                if (_ini == null) { return; }
                _speakWelcomeJoinRandomSuffix = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_WELCOMEJOIN_RANDOMSUFFIX, DEFAULT_WELCOMEJOIN_RANDOMSUFFIX);
            }


            private bool _speakIsWelcomeJoinVip = DEFAULT_IS_WELCOMEJOIN_VIP;
            internal bool SpeakIsWelcomeJoinVip {
                get { return _speakIsWelcomeJoinVip; }
                set {
                    _speakIsWelcomeJoinVip = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_VIP, _speakIsWelcomeJoinVip, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// Named LoadIsSpeakWelcomeJoinVip, with Is before Speak, unlike most load methods
            /// here.
            /// </summary>
            internal void LoadIsSpeakWelcomeJoinVip() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinVip = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_VIP, DEFAULT_IS_WELCOMEJOIN_VIP);
            }


            private bool _speakIsWelcomeJoinRole = DEFAULT_IS_WELCOMEJOIN_ROLE;
            internal bool SpeakIsWelcomeJoinRole {
                get { return _speakIsWelcomeJoinRole; }
                set {
                    _speakIsWelcomeJoinRole = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_ROLE, _speakIsWelcomeJoinRole, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoinRole() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinRole = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_ROLE, DEFAULT_IS_WELCOMEJOIN_ROLE);
            }


            private bool _speakIsWelcomeJoinManager = DEFAULT_IS_WELCOMEJOIN_MANAGER;
            internal bool SpeakIsWelcomeJoinManager {
                get { return _speakIsWelcomeJoinManager; }
                set {
                    _speakIsWelcomeJoinManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_MANAGER, _speakIsWelcomeJoinManager, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoinManager() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_MANAGER, DEFAULT_IS_WELCOMEJOIN_MANAGER);
            }


            private bool _speakIsWelcomeJoinSuperManager = DEFAULT_IS_WELCOMEJOIN_SUPERMANAGER;
            internal bool SpeakIsWelcomeJoinSuperManager {
                get { return _speakIsWelcomeJoinSuperManager; }
                set {
                    _speakIsWelcomeJoinSuperManager = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_SUPERMANAGER, _speakIsWelcomeJoinSuperManager, "UTF-8");
                    }
                }
            }
            /// <summary>
            /// The same Is-first naming is used for the welcome super-manager load.
            /// </summary>
            internal void LoadIsSpeakWelcomeJoinSuperManager() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinSuperManager = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_SUPERMANAGER, DEFAULT_IS_WELCOMEJOIN_SUPERMANAGER);
            }


            private bool _speakIsWelcomeJoinAudience = DEFAULT_IS_WELCOMEJOIN_AUDIENCE;
            internal bool SpeakIsWelcomeJoinAudience {
                get { return _speakIsWelcomeJoinAudience; }
                set {
                    _speakIsWelcomeJoinAudience = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_AUDIENCE, _speakIsWelcomeJoinAudience, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoinAudience() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinAudience = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_AUDIENCE, DEFAULT_IS_WELCOMEJOIN_AUDIENCE);
            }

            /// <summary>
            /// Welcome minimum-level switch, paired with the string level below.
            /// </summary>
            private bool _speakIsWelcomeJoinMinLevel = DEFAULT_IS_WELCOMEJOIN_MINLEVEL;
            internal bool SpeakIsWelcomeJoinMinLevel {
                get { return _speakIsWelcomeJoinMinLevel; }
                set {
                    _speakIsWelcomeJoinMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_IS_WELCOMEJOIN_MINLEVEL, _speakIsWelcomeJoinMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakIsWelcomeJoinMinLevel() {
                if (_ini == null) { return; }
                _speakIsWelcomeJoinMinLevel = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_IS_WELCOMEJOIN_MINLEVEL, DEFAULT_IS_WELCOMEJOIN_MINLEVEL);
            }

            /// <summary>
            /// Welcome minimum level as text, empty by default.
            /// </summary>
            private string _speakWelcomeJoinMinLevel = DEFAULT_WELCOMEJOIN_MINLEVEL;
            internal string SpeakWelcomeJoinMinLevel {
                get { return _speakWelcomeJoinMinLevel; }
                set {
                    _speakWelcomeJoinMinLevel = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_WELCOMEJOIN_MINLEVEL, _speakWelcomeJoinMinLevel, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakWelcomeJoinMinLevel() {
                if (_ini == null) { return; }
                _speakWelcomeJoinMinLevel = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_WELCOMEJOIN_MINLEVEL, DEFAULT_WELCOMEJOIN_MINLEVEL);
            }
        }

        /// <summary>
        /// Two content settings under the section given to the constructor: a path string and a
        /// random-suffix switch. They follow the same load-and-write-through pattern as the thanks
        /// settings.
        /// </summary>
        internal class SpeakContentSetting {
            internal static readonly string KEY_CONTENT_PATH = Encrypt.TEXT("content_path");
            internal static readonly string DEFAULT_CONTENT_PATH = "";

            internal static readonly string KEY_CONTENT_RANDSUF = Encrypt.TEXT("is_content_randsuf");
            internal static readonly bool DEFAULT_IS_CONTENT_RANDSUF = false;

            /// <summary>
            /// As in the other groups, the constructor always replaces this initializer value.
            /// </summary>
            private string _nodeName = Encrypt.TEXT("speak_def");
            internal IniFile _ini;
            internal SpeakContentSetting(IniFile ini, string node) {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Reads both content values. Each load returns early and keeps its default when the
            /// ini is null.
            /// </summary>
            internal void LoadSubSettings() {
                LoadSpeakContentPath();
                LoadSpeakContentRandSuf();
            }

            /// <summary>
            /// The path defaults to empty. This class stores it as given and does not check whether
            /// it exists.
            /// </summary>
            private string _speakContentPath = DEFAULT_CONTENT_PATH;
            internal string SpeakContentPath {
                get { return _speakContentPath; }
                set {
                    _speakContentPath = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_CONTENT_PATH, _speakContentPath, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakContentPath() {
                if (_ini == null) { return; }
                _speakContentPath = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_CONTENT_PATH, DEFAULT_CONTENT_PATH);
            }


            /// <summary>
            /// The property is named IsContentRandSuf, while its key constant is
            /// KEY_CONTENT_RANDSUF, with "is_content_randsuf" as its text.
            /// </summary>
            private bool _isContentRandSuf = DEFAULT_IS_CONTENT_RANDSUF;
            internal bool IsContentRandSuf {
                get { return _isContentRandSuf; }
                set {
                    _isContentRandSuf = value;
                    if (_ini != null) {
                        _ini.WriteBool(_nodeName, KEY_CONTENT_RANDSUF, _isContentRandSuf, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakContentRandSuf() {
                if (_ini == null) { return; }
                _isContentRandSuf = SettingsBLL.ReadBooleanSetting(_ini, _nodeName, KEY_CONTENT_RANDSUF, DEFAULT_IS_CONTENT_RANDSUF);
            }
        }

        /// <summary>
        /// Wrapper holding a list of ContentElement. The constructor guarantees the list exists on
        /// creation.
        /// </summary>
        internal class ContentElementList {
            internal ContentElementList() {
                // An auto-property starts as null, so this check is always true at construction
                // and a new empty list is always created.
                if (ContentElements == null) {
                    ContentElements = new List<ContentElement>();
                }
            }
            /// <summary>
            /// The public setter lets any code replace the list, null included. The constructor
            /// guarantee holds only until then.
            /// </summary>
            public List<ContentElement> ContentElements { get; set; }
        }

        /// <summary>
        /// Data holder for one content entry. Its fields are text, type, time, seconds, keyboard,
        /// status, send flags, last send time, a set of int keys and a function id. Only the key
        /// set is created here; the strings start null and the numbers start at zero.
        /// </summary>
        internal class ContentElement {
            internal ContentElement() {
                // _keyList is readonly and null before this line runs, so the check always passes
                // and every instance gets its own empty HashSet.
                if (_keyList == null) {
                    _keyList = new HashSet<int>();
                }
            }
            public string SpeakContent { get; set; }
            public string SpeakType { get; set; }
            /// <summary>
            /// SpeakTime is a string while SpeakSecond is an int. The two are not converted into
            /// each other anywhere in this class.
            /// </summary>
            public string SpeakTime { get; set; }
            public int SpeakSecond { get; set; }
            public string SpeakKeyboard { get; set; }
            public bool SpeakStatus { get; set; }
            public bool CanSend { get; set; }
            public bool IsSend { get; set; }
            /// <summary>
            /// A long with no unit or clock source given here. It starts at 0 until something
            /// assigns it.
            /// </summary>
            public long lastSendTime { get; set; }
            /// <summary>
            /// Readonly, so the set object cannot be replaced after construction; only its contents
            /// can change. As a HashSet it keeps one copy of each value: adding 3 twice leaves a
            /// single 3.
            /// </summary>
            private readonly ISet<int> _keyList;
            /// <summary>
            /// Getter-only. Callers add to and remove from the returned set in place, and the
            /// changes are visible to everyone who holds this element.
            /// </summary>
            public ISet<int> KeyList {
                get { return _keyList; }
            }
            /// <summary>
            /// An int that defaults to 0. This class gives it no meaning beyond storing it.
            /// </summary>
            public int FunctionId { get; set; }
        }

        /// <summary>
        /// Single manual-text setting, kept under its own section.
        /// </summary>
        internal class SpeakManualSetting {
            internal static readonly string KEY_MANUAL_CONTENT = Encrypt.TEXT("manual_content");
            internal static readonly string DEFAULT_MANUAL_CONTENT = "";

            private string _nodeName = Encrypt.TEXT("speak_def");
            internal IniFile _ini;
            internal SpeakManualSetting(IniFile ini, string node) {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Loads the one manual value. It is kept as a separate method to match the other
            /// groups' Init pattern.
            /// </summary>
            internal void LoadSubSettings() {
                LoadSpeakManualContent();
            }

            /// <summary>
            /// Manual text, empty by default. Each assignment writes the whole string back to the
            /// file at once.
            /// </summary>
            private string _speakManualContent = DEFAULT_MANUAL_CONTENT;
            internal string SpeakManualContent {
                get { return _speakManualContent; }
                set {
                    _speakManualContent = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_MANUAL_CONTENT, _speakManualContent, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakManualContent() {
                if (_ini == null) { return; }
                _speakManualContent = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_MANUAL_CONTENT, DEFAULT_MANUAL_CONTENT);
            }
        }

        /// <summary>
        /// Single record-path setting, following the same pattern as the manual group.
        /// </summary>
        internal class SpeakRecordSetting {
            internal static readonly string KEY_RECORD_PATH = Encrypt.TEXT("record_path");
            internal static readonly string DEFAULT_RECORD_PATH = "";

            private string _nodeName = Encrypt.TEXT("speak_def");
            internal IniFile _ini;
            internal SpeakRecordSetting(IniFile ini, string node) {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Loads only the record path, which is the one setting in this group.
            /// </summary>
            internal void LoadSubSettings() {
                LoadSpeakRecordPath();
            }

            /// <summary>
            /// The path defaults to empty and is written as given, with no validation here.
            /// </summary>
            private string _speakRecordPath = DEFAULT_RECORD_PATH;
            internal string SpeakRecordPath {
                get { return _speakRecordPath; }
                set {
                    _speakRecordPath = value;
                    if (_ini != null) {
                        _ini.WriteString(_nodeName, KEY_RECORD_PATH, _speakRecordPath, "UTF-8");
                    }
                }
            }
            internal void LoadSpeakRecordPath() {
                if (_ini == null) { return; }
                _speakRecordPath = SettingsBLL.ReadStringSettings(_ini, _nodeName, KEY_RECORD_PATH, DEFAULT_RECORD_PATH);
            }
        }

        /// <summary>
        /// Wrapper for a list of RecordElement. It creates the list at construction, just as
        /// ContentElementList does.
        /// </summary>
        internal class RecordElementList {
            internal RecordElementList() {
                // Always true at construction, because the auto-property starts null.
                if (RecordElements == null) {
                    RecordElements = new List<RecordElement>();
                }
            }
            /// <summary>
            /// Public setter, so the guarantee of a non-null list lasts only until some code
            /// assigns null.
            /// </summary>
            public List<RecordElement> RecordElements { get; set; }
        }

        /// <summary>
        /// Data holder for one record entry: text, a status string, a long time value and an
        /// identifier string. Nothing here fills them in; the strings start null and the time
        /// starts at 0.
        /// </summary>
        internal class RecordElement {
            public string SpeakRecordContent { get; set; }
            public string SpeakRecordStatus { get; set; }
            public long SpeakRecordTime { get; set; }
            /// <summary>
            /// Typed as a string, not System.Guid, so any text can be stored here. No format is
            /// checked.
            /// </summary>
            public string Guid { get; set; }
        }
    }
}
