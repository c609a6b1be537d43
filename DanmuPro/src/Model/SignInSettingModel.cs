/*
 * Keeps the sign-in settings as four groups. Each group is bound to its own section of one shared
 * IniFile and is loaded once while the model is built. A group holds each value in a private field
 * that starts at a static default. Its Load methods fill the fields from the file, and its
 * property setters write a new value straight back when a file is present, so there is no separate
 * save step. The rule group also builds default JSON for its continuous-bonus and gift-point
 * tables and saves it when the file has none. The nested plain classes give the shape of that JSON
 * and of a score table.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.BLL;
using System;
using System.Collections.Generic;
using Calabash.Business.Score.Model;
using DanmuPro.Conf;

namespace DanmuPro.Model
{
    /// <summary>
    /// 签到相关设置参数实体
    /// </summary>
    public class SignInSettingModel
    {
        /// <summary>
        /// Like each key and section name in this file, the text goes through Encrypt.TEXT before
        /// use. The four groups below are given their own section names by the Init methods, not
        /// this one.
        /// </summary>
        internal static readonly string NODE_SIGNIN = Encrypt.TEXT("signin");
        /// <summary>
        /// The same IniFile reference is handed to all four groups, so they all read and write one
        /// file. It is set once, in the constructor, before any group exists.
        /// </summary>
        IniFile _ini;
        /// <summary>
        /// The groups are filled during construction. The Init methods create a group only when its
        /// field is null, so they never replace one that is already there.
        /// </summary>
        internal RuleSetting ruleSetting;
        internal ScoreSetting scoreSetting;
        internal AutoBackupSetting backupSetting;
        internal OtherSetting otherSetting;


        /// <summary>
        /// _ini must be stored before InitSettings runs, because each group constructor captures
        /// it. With the two lines swapped, every group would get null and silently skip all loads
        /// and writes, leaving only defaults.
        /// </summary>
        internal SignInSettingModel(IniFile ini)
        {
            _ini = ini;
            InitSettings();
        }

        /// <summary>
        /// 初始化签到配置
        /// </summary>
        internal void InitSettings()
        {
            //初始化配置集合
            InitSigninIntegralSettings();
            // The groups do not read one another, so the order of these four calls does not change
            // what ends up loaded.
            InitSigninOtherSettings();
            InitSigninAutoBackupSettings();
            InitSigninRuleSettings();
        }

        /// <summary>
        /// Builds the rule group on its own section and loads every key in it. A second call does
        /// nothing because the field is no longer null, so re-reading the file needs
        /// ruleSetting.LoadSubSettings called directly.
        /// </summary>
        internal void InitSigninRuleSettings()
        {
            if (ruleSetting == null)
            {
                ruleSetting = new RuleSetting(_ini, Encrypt.TEXT("signin_rule"));
                ruleSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Builds the score group, which only holds the score table path. Like the other Init
        /// methods, it does nothing when the group already exists.
        /// </summary>
        internal void InitSigninIntegralSettings()
        {
            if (scoreSetting == null)
            {
                scoreSetting = new ScoreSetting(_ini, Encrypt.TEXT("signin_integral"));
                scoreSetting.LoadSubSettings();
            }
        }
        /// <summary>
        /// Builds the backup group and reads its switch, interval and path. It does nothing when
        /// the group already exists.
        /// </summary>
        internal void InitSigninAutoBackupSettings()
        {
            if (backupSetting == null)
            {
                backupSetting = new AutoBackupSetting(_ini, Encrypt.TEXT("signin_auto_backup"));
                backupSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Builds the group for the daily sync time and query address. It does nothing when the
        /// group already exists.
        /// </summary>
        internal void InitSigninOtherSettings()
        {
            if (otherSetting == null)
            {
                otherSetting = new OtherSetting(_ini, Encrypt.TEXT("signin_other"));
                otherSetting.LoadSubSettings();
            }
        }

        /// <summary>
        /// Settings for keyword sign-in, point amounts, point queries and the two JSON tables
        /// (continuous-sign-in bonus and gift points), all stored in one ini section.
        /// </summary>
        internal class RuleSetting
        {
            internal IniFile _ini;
            /// <summary>
            /// The single constructor always overwrites this initial section name, so the section
            /// actually used is the one the caller passes.
            /// </summary>
            string _nodeName = Encrypt.TEXT("signin_def");
            internal RuleSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }
            /// <summary>
            /// Reads each key of the section into its field, one Load call per setting.
            /// LoadContinueBonus and LoadGiftIntegralConfig can also write, because they save
            /// generated defaults when their key is missing or empty. So loading may change the
            /// file.
            /// </summary>
            internal void LoadSubSettings()
            {
                LoadAudienceNum();
                LoadBaseIntegral();
                LoadContinueBonus();
                LoadCutoffTime();
                LoadDanmuIntegral();
                LoadDanmuUnitNum();
                LoadExtraIntegral();
                LoadIsContinueBonus();
                LoadIsDanmuIntegral();
                LoadIsExtraIntegral();
                LoadIsSignin();
                LoadIsWantonly();
                LoadKeyWords();
                LoadMaxDanmuIntegral();
                LoadGiftIntegralConfig();
                LoadCloseTime();
                LoadIsQuery();
                LoadQueryDanmu();
                LoadQueryInterval();
            }
            /// <summary>
            /// Switch for keyword sign-in, default true. When the file gives no other value,
            /// keyword sign-in is on.
            /// </summary>
            internal static readonly string KEY_IS_SIGNIN = Encrypt.TEXT("is_signin");
            internal static readonly bool DEFAULT_IS_SIGNIN = true;
            bool _isSignin = DEFAULT_IS_SIGNIN;
            /// <summary>
            /// 关键字自动签到
            /// </summary>
            internal bool IsSignin
            {
                get
                {
                    return _isSignin;
                }
                set
                {
                    _isSignin = value;
                    // The field changes before the write. If the write throws, memory already
                    // holds the new value while the file keeps the old one. Without a file, the
                    // change stays in memory only. Every setter in this file follows the same
                    // pattern.
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_SIGNIN, _isSignin, "UTF-8");
                }
            }
            /// <summary>
            /// Assigns the field, not the property, so loading never writes back to the file. When
            /// there is no file, the field keeps its default. Every Load method below works the
            /// same way.
            /// </summary>
            internal void LoadIsSignin()
            {
                if (_ini == null) return;
                _isSignin = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_SIGNIN, DEFAULT_IS_SIGNIN);
            }

            /// <summary>
            /// Stop time for sign-in, kept as text with default "23:30:00". Nothing here parses or
            /// checks it, so a malformed value is loaded and saved exactly as written.
            /// </summary>
            internal static readonly string KEY_CUTOFF_TIME = Encrypt.TEXT("cutoff_time");
            internal static readonly string DEFAULT_CUTOFF_TIME = "23:30:00";
            string _cutoffTime = DEFAULT_CUTOFF_TIME;
            /// <summary>
            /// 停止时间
            /// </summary>
            internal string CutoffTime
            {
                get
                {
                    return _cutoffTime;
                }
                set
                {
                    _cutoffTime = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_CUTOFF_TIME, _cutoffTime, "UTF-8");
                }
            }
            internal void LoadCutoffTime()
            {
                if (_ini == null) return;
                _cutoffTime = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_CUTOFF_TIME, DEFAULT_CUTOFF_TIME);
            }


            /// <summary>
            /// Sign-in keyword text, default "签到". Unlike the QueryDanmu default further down, this
            /// default literal is not passed through Encrypt.TEXT.
            /// </summary>
            internal static readonly string KEY_KEY_WORDS = Encrypt.TEXT("key_words");
            internal static readonly string DEFAULT_KEY_WORDS = "签到";
            string _keyWords = DEFAULT_KEY_WORDS;
            /// <summary>
            /// 签到关键字
            /// </summary>
            internal string KeyWords
            {
                get
                {
                    return _keyWords;
                }
                set
                {
                    _keyWords = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_KEY_WORDS, _keyWords, "UTF-8");
                }
            }
            internal void LoadKeyWords()
            {
                if (_ini == null) return;
                _keyWords = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_KEY_WORDS, DEFAULT_KEY_WORDS);
            }


            /// <summary>
            /// Switch for active mode, default false.
            /// </summary>
            internal static readonly string KEY_IS_WANTONLY = Encrypt.TEXT("is_wantonly");
            internal static readonly bool DEFAULT_IS_WANTONLY = false;
            bool _isWantonly = DEFAULT_IS_WANTONLY;
            /// <summary>
            /// 积极模式
            /// </summary>
            internal bool IsWantonly
            {
                get
                {
                    return _isWantonly;
                }
                set
                {
                    _isWantonly = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_WANTONLY, _isWantonly, "UTF-8");
                }
            }
            internal void LoadIsWantonly()
            {
                if (_ini == null) return;
                _isWantonly = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_WANTONLY, DEFAULT_IS_WANTONLY);
            }

            /// <summary>
            /// Base points for a sign-in, default 10. Any int is accepted, including zero or
            /// negative values.
            /// </summary>
            internal static readonly string KEY_BASE_INTEGRAL = Encrypt.TEXT("base_integral");
            internal static readonly int DEFAULT_BASE_INTEGRAL = 10;
            int _baseIntegral = DEFAULT_BASE_INTEGRAL;
            /// <summary>
            /// 基础积分
            /// </summary>
            internal int BaseIntegral
            {
                get
                {
                    return _baseIntegral;
                }
                set
                {
                    _baseIntegral = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_BASE_INTEGRAL, _baseIntegral, "UTF-8");
                }
            }
            internal void LoadBaseIntegral()
            {
                if (_ini == null) return;
                _baseIntegral = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_BASE_INTEGRAL, DEFAULT_BASE_INTEGRAL);
            }

            /// <summary>
            /// Switch for extra points, default false. It is stored under its own key, separate
            /// from the ExtraIntegral amount below, even though both carry the same summary.
            /// </summary>
            internal static readonly string KEY_IS_EXTRA_INTEGRAL = Encrypt.TEXT("is_extra_integral");
            internal static readonly bool DEFAULT_IS_EXTRA_INTEGRAL = false;
            bool _isExtraIntegral = DEFAULT_IS_EXTRA_INTEGRAL;
            /// <summary>
            /// 额外积分
            /// </summary>
            internal bool IsExtraIntegral
            {
                get
                {
                    return _isExtraIntegral;
                }
                set
                {
                    _isExtraIntegral = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_EXTRA_INTEGRAL, _isExtraIntegral, "UTF-8");
                }
            }
            internal void LoadIsExtraIntegral()
            {
                if (_ini == null) return;
                _isExtraIntegral = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_EXTRA_INTEGRAL, DEFAULT_IS_EXTRA_INTEGRAL);
            }

            /// <summary>
            /// Audience count setting, default 10. No range is enforced here.
            /// </summary>
            internal static readonly string KEY_AUDIENCE_NUM = Encrypt.TEXT("audience_num");
            internal static readonly int DEFAULT_AUDIENCE_NUM = 10;
            int _audienceNum = DEFAULT_AUDIENCE_NUM;
            /// <summary>
            /// 人数
            /// </summary>
            internal int AudienceNum
            {
                get
                {
                    return _audienceNum;
                }
                set
                {
                    _audienceNum = value;
                    // Writes through the AudienceNum getter instead of the field. The getter
                    // returns the field just assigned, so the saved value is the same.
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_AUDIENCE_NUM, AudienceNum, "UTF-8");
                }
            }
            internal void LoadAudienceNum()
            {
                if (_ini == null) return;
                _audienceNum = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_AUDIENCE_NUM, DEFAULT_AUDIENCE_NUM);
            }

            /// <summary>
            /// Extra points amount, default 10. Its integer key is distinct from the
            /// IsExtraIntegral switch key.
            /// </summary>
            internal static readonly string KEY_EXTRA_INTEGRAL = Encrypt.TEXT("extra_integral");
            internal static readonly int DEFAULT_EXTRA_INTEGRAL = 10;
            int _extraIntegral = DEFAULT_EXTRA_INTEGRAL;
            /// <summary>
            /// 额外积分
            /// </summary>
            internal int ExtraIntegral
            {
                get
                {
                    return _extraIntegral;
                }
                set
                {
                    _extraIntegral = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_EXTRA_INTEGRAL, _extraIntegral, "UTF-8");
                }
            }
            internal void LoadExtraIntegral()
            {
                if (_ini == null) return;
                _extraIntegral = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_EXTRA_INTEGRAL, DEFAULT_EXTRA_INTEGRAL);
            }

            /// <summary>
            /// Switch for danmu points, default true. It is on unless the file says otherwise.
            /// </summary>
            internal static readonly string KEY_IS_DANMU_INTEGRAL = Encrypt.TEXT("is_danmu_integral");
            internal static readonly bool DEFAULT_IS_DANMU_INTEGRAL = true;
            bool _isDanmuIntegral = DEFAULT_IS_DANMU_INTEGRAL;
            /// <summary>
            /// 弹幕积分
            /// </summary>
            internal bool IsDanmuIntegral
            {
                get
                {
                    return _isDanmuIntegral;
                }
                set
                {
                    _isDanmuIntegral = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_DANMU_INTEGRAL, _isDanmuIntegral, "UTF-8");
                }
            }

            internal void LoadIsDanmuIntegral()
            {
                if (_ini == null) return;
                _isDanmuIntegral = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_DANMU_INTEGRAL, DEFAULT_IS_DANMU_INTEGRAL);
            }

            /// <summary>
            /// Danmu count unit, default 10. The constants are named DANMU_NUM while the stored key
            /// text is danmu_unitnum, and only the key text matters in the file.
            /// </summary>
            internal static readonly string KEY_DANMU_NUM = Encrypt.TEXT("danmu_unitnum");
            internal static readonly int DEFAULT_DANMU_NUM = 10;
            int _danmuUnitNum = DEFAULT_DANMU_NUM;
            /// <summary>
            /// 弹幕次数单位
            /// </summary>
            internal int DanmuUnitNum
            {
                get
                {
                    return _danmuUnitNum;
                }
                set
                {
                    _danmuUnitNum = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_DANMU_NUM, _danmuUnitNum, "UTF-8");
                }
            }
            internal void LoadDanmuUnitNum()
            {
                if (_ini == null) return;
                _danmuUnitNum = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_DANMU_NUM, DEFAULT_DANMU_NUM);
            }

            /// <summary>
            /// Points per danmu unit, default 1.
            /// </summary>
            internal static readonly string KEY_DANMU_INTEGRAL = Encrypt.TEXT("danmu_integral");
            internal static readonly int DEFAULT_DANMU_INTEGRAL = 1;
            int _danmuIntegral = DEFAULT_DANMU_INTEGRAL;
            /// <summary>
            /// 弹幕积分
            /// </summary>
            internal int DanmuIntegral
            {
                get
                {
                    return _danmuIntegral;
                }
                set
                {
                    _danmuIntegral = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_DANMU_INTEGRAL, _danmuIntegral, "UTF-8");
                }
            }
            internal void LoadDanmuIntegral()
            {
                if (_ini == null) return;
                _danmuIntegral = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_DANMU_INTEGRAL, DEFAULT_DANMU_INTEGRAL);
            }

            /// <summary>
            /// Daily cap on danmu points, default 10. Nothing here checks that it is at least
            /// DanmuIntegral.
            /// </summary>
            internal static readonly string KEY_MAX_DANMU_INTEGRAL = Encrypt.TEXT("max_danmu_integral");
            internal static readonly int DEFAULT_MAX_DANMU_INTEGRAL = 10;
            int _maxDanmuIntegral = DEFAULT_MAX_DANMU_INTEGRAL;
            /// <summary>
            /// 最大单日弹幕积分
            /// </summary>
            internal int MaxDanmuIntegral
            {
                get
                {
                    return _maxDanmuIntegral;
                }
                set
                {
                    _maxDanmuIntegral = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_MAX_DANMU_INTEGRAL, _maxDanmuIntegral, "UTF-8");
                }
            }

            internal void LoadMaxDanmuIntegral()
            {
                if (_ini == null) return;
                _maxDanmuIntegral = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_MAX_DANMU_INTEGRAL, DEFAULT_MAX_DANMU_INTEGRAL);
            }

            /// <summary>
            /// Switch for the continuous sign-in bonus, default false. The bonus table itself is
            /// the ContinueBonus JSON below.
            /// </summary>
            internal static readonly string KEY_IS_CONTINUE_BONUS = Encrypt.TEXT("is_continue_bonus");
            internal static readonly bool DEFAULT_IS_CONTINUE_BONUS = false;
            bool _isContinueBonus = DEFAULT_IS_CONTINUE_BONUS;
            /// <summary>
            /// 连续签到额外积分
            /// </summary>
            internal bool IsContinueBonus
            {
                get
                {
                    return _isContinueBonus;
                }
                set
                {
                    _isContinueBonus = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_CONTINUE_BONUS, _isContinueBonus, "UTF-8");
                }
            }
            internal void LoadIsContinueBonus()
            {
                if (_ini == null) return;
                _isContinueBonus = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_CONTINUE_BONUS, DEFAULT_IS_CONTINUE_BONUS);
            }

            /// <summary>
            /// JSON text of a BonusElementList. Its initial value is replaced during load by a
            /// generated ten-row table whenever the file holds nothing for this key.
            /// </summary>
            internal static readonly string KEY_CONTINUE_BONUS = Encrypt.TEXT("continue_bonus");
            internal static readonly string DEFAULT_CONTNUE_BONUS = "";
            string _continueBonus = DEFAULT_CONTNUE_BONUS;
            /// <summary>
            /// 连续额外积分json
            /// </summary>
            internal string ContinueBonus
            {
                get
                {
                    return _continueBonus;
                }
                set
                {
                    _continueBonus = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_CONTINUE_BONUS, _continueBonus, "UTF-8");
                }
            }
            /// <summary>
            /// Reads the stored JSON as plain text and does not validate or deserialize it.
            /// Malformed JSON passes through unchanged. Only a null or empty value triggers
            /// regeneration.
            /// </summary>
            internal void LoadContinueBonus()
            {
                if (_ini == null) return;
                _continueBonus = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_CONTINUE_BONUS, DEFAULT_CONTNUE_BONUS);
                // Reads back through the property, which returns the field just loaded, so a
                // missing or empty stored value leads to the default table.
                if (String.IsNullOrEmpty(ContinueBonus))
                {
                    BonusElementList list = new BonusElementList();
                    // The loop runs i from 1 up to 10 inclusive. That gives ten rows named "1"
                    // through "10", each with zero days and zero extra points.
                    for (int i = 1; i < 11; i++)
                    {
                        BonusElement cb = new BonusElement();
                        cb.Name = Convert.ToString(i);
                        cb.ContinueDays = 0;
                        cb.ExtraIntegral = 0;
                        list.BonusElements.Add(cb);
                    }
                    // Assigned through the property, not the field, so the generated JSON is also
                    // written to the file. The next load then finds a non-empty value and skips
                    // this block.
                    ContinueBonus = list.ToJson();
                }
            }
            /// <summary>
            /// JSON text of a SignInGiftConfigList holding per-platform gift-point rules. Like
            /// ContinueBonus, it is generated and saved during load when the key is missing or
            /// empty.
            /// </summary>
            internal static readonly string KEY_GIFT_INTEGRAL = Encrypt.TEXT("gift_integral");
            internal static readonly string DEFAULT_GIFT_INTEGRAL = "";
            string _giftIntegralConfig = DEFAULT_GIFT_INTEGRAL;
            /// <summary>
            /// 礼物积分json
            /// </summary>
            internal string GiftIntegralConfig
            {
                get
                {
                    return _giftIntegralConfig;
                }
                set
                {
                    _giftIntegralConfig = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_GIFT_INTEGRAL, _giftIntegralConfig, "UTF-8");
                }
            }

            internal void LoadGiftIntegralConfig()
            {
                if (_ini == null) return;
                _giftIntegralConfig = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_GIFT_INTEGRAL, DEFAULT_GIFT_INTEGRAL);
                // Same pattern as the bonus table: an empty stored value is replaced by the
                // default gift JSON. Because the setter is used, that default is written to the
                // file.
                if (String.IsNullOrEmpty(GiftIntegralConfig))
                {
                    GiftIntegralConfig = GetSignInGiftJson();
                }
            }

            /// <summary>
            /// Serializes one default entry from each platform builder, seventeen in all, in the
            /// order listed. The collection initializer adds to the list the SignInGiftConfigList
            /// constructor already created, so without that constructor the Add calls would meet a
            /// null list.
            /// </summary>
            internal string GetSignInGiftJson()
            {
                SignInGiftConfigList community = new SignInGiftConfigList
                {
                    SignInGiftConfigs =
                    {
                        GetQQGiftIntegralJson(),
                        GetChuShouGiftIntegralJson(),
                        GetDouyuGiftIntegralJson(),
                        GetHuyaGiftIntegralJson(),
                        GetLongzhuGiftIntegralJson(),
                        GetZhanqiGiftIntegralJson(),
                        GetPandaGiftIntegralJson(),
                        GetYingkeGiftIntegralJson(),
                        GetBilibiliGiftIntegralJson(),
                        GetQuanminGiftIntegralJson(),
                        GetHuomaoGiftIntegralJson(),
                        GetZhangyuGiftIntegralJson(),
                        GetLaifengGiftIntegralJson(),
                        GetMomoGiftIntegralJson(),
                        GetYizhiboGiftIntegralJson(),
                        GetYYGiftIntegralJson(),
                        GetQQGameGiftIntegralJson()
                    },
                };
                return community.ToJson();
            }

            /// <summary>
            /// Static template that takes the platform id from the caller. Both gift kinds are
            /// switched off, and both use 200 gifts, 1 point and a cap of 100.
            /// </summary>
            internal static SignInGiftConfig GetCommonIntegralJson(string platformId)
            {
                return new SignInGiftConfig
                {
                    PlatformId = platformId,
                    IsPayGiftIntegral = false,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Each platform builder from here on turns pay-gift points on and leaves free-gift
            /// points off at 200/1/100. They differ only in PlatformId and PayGiftNum: nine use
            /// 200, as here, seven use 2 and one uses 10.
            /// </summary>
            internal SignInGiftConfig GetQQGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("QQ.Live"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Same values as the builder above, with its own platform id.
            /// </summary>
            internal SignInGiftConfig GetChuShouGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Chushou"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// PayGiftNum is 2 here, not 200. Everything else matches the other builders.
            /// </summary>
            internal SignInGiftConfig GetDouyuGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Douyu"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Default pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetHuyaGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Huya"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetLongzhuGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Longzhu"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetZhanqiGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Zhanqi"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// PayGiftNum is 10, the only builder with this value.
            /// </summary>
            internal SignInGiftConfig GetPandaGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Panda"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 10,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetYingkeGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Yingke"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetBilibiliGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Bilibili"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetQuanminGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Quanmin"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetHuomaoGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Huomao"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetZhangyuGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Zhangyu"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetLaifengGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Laifeng"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetMomoGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Momo"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }
            /// <summary>
            /// Pay-gift count of 200.
            /// </summary>
            internal SignInGiftConfig GetYizhiboGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("Yizhibo"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Pay-gift count of 2.
            /// </summary>
            internal SignInGiftConfig GetYYGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("YY"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 2,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Pay-gift count of 200. This is the last entry added by GetSignInGiftJson.
            /// </summary>
            internal SignInGiftConfig GetQQGameGiftIntegralJson()
            {
                return new SignInGiftConfig
                {
                    PlatformId = Encrypt.TEXT("QQ.EGame"),
                    IsPayGiftIntegral = true,
                    PayGiftNum = 200,
                    PayGiftIntegral = 1,
                    MaxPayGiftIntegral = 100,
                    IsFreeGiftIntegral = false,
                    FreeGiftNum = 200,
                    FreeGiftIntegral = 1,
                    MaxFreeGiftIntegral = 100
                };
            }

            /// <summary>
            /// Integer setting with default 0. Its unit is not fixed by anything here.
            /// </summary>
            internal static readonly string KEY_CLOSE_TIME = Encrypt.TEXT("close_time");
            internal static readonly int DEFAULT_CLOSE_TIME = 0;
            int _closeTime = DEFAULT_CLOSE_TIME;
            internal int CloseTime
            {
                get
                {
                    return _closeTime;
                }
                set
                {
                    _closeTime = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_CLOSE_TIME, _closeTime, "UTF-8");
                }
            }
            internal void LoadCloseTime()
            {
                if (_ini == null) return;
                _closeTime = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_CLOSE_TIME, DEFAULT_CLOSE_TIME);
            }

            /// <summary>
            /// Switch for the points query, default false.
            /// </summary>
            internal static readonly string KEY_IS_QUERY = Encrypt.TEXT("is_query");
            internal static readonly bool DEFAULT_IS_QUERY = false;
            bool _isQuery = DEFAULT_IS_QUERY;
            internal bool IsQuery
            {
                get
                {
                    return _isQuery;
                }
                set
                {
                    _isQuery = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_QUERY, _isQuery, "UTF-8");
                }
            }
            internal void LoadIsQuery()
            {
                if (_ini == null) return;
                _isQuery = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_QUERY, DEFAULT_IS_QUERY);
            }

            /// <summary>
            /// Query trigger text. Its default goes through Encrypt.TEXT, unlike the KeyWords
            /// default.
            /// </summary>
            internal static readonly string KEY_QUERY_DANMU = Encrypt.TEXT("query_danmu");
            internal static readonly string DEFAULT_QUERY_DANMU = Encrypt.TEXT("积分查询");
            string _queryDanmu = DEFAULT_QUERY_DANMU;
            internal string QueryDanmu
            {
                get
                {
                    return _queryDanmu;
                }
                set
                {
                    _queryDanmu = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_QUERY_DANMU, _queryDanmu, "UTF-8");
                }
            }
            internal void LoadQueryDanmu()
            {
                if (_ini == null) return;
                _queryDanmu = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_QUERY_DANMU, DEFAULT_QUERY_DANMU);
            }

            /// <summary>
            /// Query interval with default 30. No lower bound is enforced, so zero or negative
            /// values are stored as given.
            /// </summary>
            internal static readonly string KEY_QUERY_INTERVAL = Encrypt.TEXT("query_interval");
            internal static readonly int DEFAULT_QUERY_INTERVAL = 30;
            int _queryInterval = DEFAULT_QUERY_INTERVAL;
            internal int QueryInterval
            {
                get
                {
                    return _queryInterval;
                }
                set
                {
                    _queryInterval = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_QUERY_INTERVAL, _queryInterval, "UTF-8");
                }
            }
            internal void LoadQueryInterval()
            {
                if (_ini == null) return;
                _queryInterval = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_QUERY_INTERVAL, DEFAULT_QUERY_INTERVAL);
            }

            ///<summary>
            /// 连续签到额外积分
            /// </summary>
            public class BonusElementList
            {
                /// <summary>
                /// No initializer sets BonusElements before this check, so it is always null here
                /// and each new list starts empty. The public setter can still replace the list
                /// later, including with null.
                /// </summary>
                internal BonusElementList()
                {
                    if (BonusElements == null)
                    {
                        BonusElements = new List<BonusElement>(); ;
                    }
                }
                public List<BonusElement> BonusElements { set; get; }

                /// <summary>
                /// Serializes the whole object, rows included, through SerializeJson. This text is
                /// what gets stored under the continue_bonus key.
                /// </summary>
                public string ToJson()
                {
                    return SerializeJson<BonusElementList>.ConvertJson(this);
                }

            }
            /// <summary>
            /// One row of the continuous-bonus table. The default builder sets Name to "1" through
            /// "10" and sets both numbers to zero.
            /// </summary>
            public class BonusElement
            {
                public string Name { set; get; }

                /// <summary>
                /// 连续签到天数
                /// </summary>
                public int ContinueDays { set; get; }

                /// <summary>
                /// 额外积分
                /// </summary>
                public int ExtraIntegral { set; get; }

            }

            /// <summary>
            /// 礼物积分配置
            /// </summary>
            public class SignInGiftConfigList
            {
                /// <summary>
                /// Ensures SignInGiftConfigs is a usable empty list, which the collection
                /// initializer in GetSignInGiftJson depends on.
                /// </summary>
                internal SignInGiftConfigList()
                {
                    if (SignInGiftConfigs == null)
                    {
                        SignInGiftConfigs = new List<SignInGiftConfig>(); ;
                    }
                }
                public List<SignInGiftConfig> SignInGiftConfigs { set; get; }

                /// <summary>
                /// Produces the text stored under the gift_integral key.
                /// </summary>
                public string ToJson()
                {
                    return SerializeJson<SignInGiftConfigList>.ConvertJson(this);
                }

            }

            /// <summary>
            /// One platform's gift-point rule, with a pay half and a free half. Each half has an on
            /// switch, a gift count, the points for that count and a maximum.
            /// </summary>
            internal class SignInGiftConfig
            {
                public string PlatformId { set; get; }
                /// <summary>
                /// 付费礼物积分
                /// </summary>
                public bool IsPayGiftIntegral { set; get; }
                public int PayGiftNum { set; get; }
                /// <summary>
                /// 对应积分
                /// </summary>
                public int PayGiftIntegral { set; get; }
                public int MaxPayGiftIntegral { set; get; }
                /// <summary>
                /// 免费礼物积分
                /// </summary>
                public bool IsFreeGiftIntegral { set; get; }
                public int FreeGiftNum { set; get; }
                //对应积分
                public int FreeGiftIntegral { set; get; }
                public int MaxFreeGiftIntegral { set; get; }
            }
        }

        /// <summary>
        /// Holds only the location of the score table. Unlike the other groups it is public, and so
        /// are its constructor and load methods.
        /// </summary>
        public class ScoreSetting
        {
            internal IniFile _ini;
            /// <summary>
            /// Always overwritten by the constructor argument, so the section actually used is the
            /// one InitSigninIntegralSettings passes.
            /// </summary>
            string _nodeName = Encrypt.TEXT("signin_score");
            public ScoreSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            public void LoadSubSettings()
            {
                LoadScorePath();
            }

            /// <summary>
            /// 积分表位置
            /// </summary>
            internal static readonly string KEY_SCORE_PATH = Encrypt.TEXT("score_path");
            /// <summary>
            /// Empty default path. Nothing in this class creates or checks the file at that path.
            /// </summary>
            internal static readonly string DEFAULT_SCORE_PATH = "";
            string _scorePath = DEFAULT_SCORE_PATH;
            public string scorePath
            {
                get
                {
                    return _scorePath;
                }
                set
                {
                    _scorePath = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_SCORE_PATH, _scorePath, "UTF-8");
                }
            }
            /// <summary>
            /// Reads the path into the field without writing back. When there is no file, the path
            /// stays at its default.
            /// </summary>
            public void LoadScorePath()
            {
                if (_ini == null) return;
                _scorePath = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_SCORE_PATH, DEFAULT_SCORE_PATH);
            }
            /// <summary>
            /// 积分表json
            /// </summary>
            public class ScoreElementList
            {
                /// <summary>
                /// Shape of the score table: anchor data, an element count and the rows. ElementNum
                /// is a separate property with no link to Elements.Count here, so whoever fills
                /// Elements must set it as well.
                /// </summary>
                public const int MAX_LENGTH = 500;

                public Anchor Anchor { get; set; }

                public int ElementNum { get; set; }

                /// <summary>
                /// Guarantees Elements is a non-null empty list on creation, so rows can be added
                /// without a null check.
                /// </summary>
                internal ScoreElementList()
                {
                    if (Elements == null)
                    {
                        Elements = new List<ScoreElement>();
                    }
                }

                public List<ScoreElement> Elements { get; set; }
            }

            /// <summary>
            /// One user's row in the score table. Total and gift scores are decimals, and the
            /// sign-in date is stored as a long.
            /// </summary>
            public class ScoreElement
            {
                /// <summary>
                /// 排名
                /// </summary>
                public int Rank { get; set; }
                /// <summary>
                /// 用户昵称
                /// </summary>
                public string NickName { get; set; }
                /// <summary>
                /// 用户Id
                /// </summary>
                public string Id { get; set; }
                /// <summary>
                /// 总积分
                /// </summary>
                public decimal TotalScore { get; set; }
                /// <summary>
                /// 连续签到天数
                /// </summary>
                public int SeriesSigninDays { get; set; }
                /// <summary>
                /// 礼物积分
                /// </summary>
                public decimal GiftScore { get; set; }
                /// <summary>
                /// 签到时间
                /// </summary>
                public long SigninDate { get; set; }
            }
        }

        /// <summary>
        /// Settings for automatic backup: on/off switch, interval and target folder.
        /// </summary>
        internal class AutoBackupSetting
        {
            internal IniFile _ini;
            /// <summary>
            /// Always replaced by the constructor argument.
            /// </summary>
            string _nodeName = Encrypt.TEXT("signin_auto_backup");
            internal AutoBackupSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            internal void LoadSubSettings()
            {
                // The three loads read independent keys, so their order does not matter.
                LoadIsAutoBackup();
                LoadAutoBackupInterval();
                LoadAutoBackupPath();
            }

            /// <summary>
            /// Automatic backup is on by default.
            /// </summary>
            internal static readonly string KEY_IS_AUTO_BACKUP = Encrypt.TEXT("is_auto_backup");
            internal static readonly bool DEFAULT_IS_AUTO_BACKUP = true;
            bool _isAutoBackup = DEFAULT_IS_AUTO_BACKUP;
            internal bool IsAutoBackup
            {
                get
                {
                    return _isAutoBackup;
                }
                set
                {
                    _isAutoBackup = value;
                    if (_ini != null) _ini.WriteBool(_nodeName, KEY_IS_AUTO_BACKUP, _isAutoBackup, "UTF-8");
                }
            }
            internal void LoadIsAutoBackup()
            {
                if (_ini == null) return;
                _isAutoBackup = SettingsBLL.ReadBooleanSetting(_ini, _nodeName,
                    KEY_IS_AUTO_BACKUP, DEFAULT_IS_AUTO_BACKUP);
            }

            /// <summary>
            /// Backup interval, default 30. The summary below gives the unit as days. No minimum is
            /// enforced.
            /// </summary>
            internal static readonly string KEY_AUTO_BACKUP_INTERVAL = Encrypt.TEXT("auto_backup_interval");
            internal static readonly int DEFAULT_AUTO_BACKUP_INTERVAL = 30;
            int _autoBackupInterval = DEFAULT_AUTO_BACKUP_INTERVAL;
            /// <summary>
            /// 自动备份时间间隔，按天来
            /// </summary>
            internal int AutoBackupInterval
            {
                get
                {
                    return _autoBackupInterval;
                }
                set
                {
                    _autoBackupInterval = value;
                    if (_ini != null) _ini.WriteInteger(_nodeName, KEY_AUTO_BACKUP_INTERVAL, _autoBackupInterval, "UTF-8");
                }
            }
            internal void LoadAutoBackupInterval()
            {
                if (_ini == null) return;
                _autoBackupInterval = SettingsBLL.ReadIntegerSettings(_ini, _nodeName,
                    KEY_AUTO_BACKUP_INTERVAL, DEFAULT_AUTO_BACKUP_INTERVAL);
            }

            internal static readonly string KEY_AUTO_BACKUP_PATH = Encrypt.TEXT("auto_backup_path");
            /// <summary>
            /// The default path comes from SettingConfig rather than a literal. It is taken when
            /// this type's static fields are initialized.
            /// </summary>
            internal static readonly string DEFAULT_AUTO_BACKUP_PATH = SettingConfig.SIGNIN_BACKUP_PATH;
            string _autoBackupPath = DEFAULT_AUTO_BACKUP_PATH;
            /// <summary>
            /// 自动备份路径
            /// </summary>
            internal string AutoBackupPath
            {
                get
                {
                    return _autoBackupPath;
                }
                set
                {
                    _autoBackupPath = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_AUTO_BACKUP_PATH, _autoBackupPath, "UTF-8");
                }
            }
            /// <summary>
            /// 加载自动备份路径
            /// </summary>
            internal void LoadAutoBackupPath()
            {
                if (_ini == null) return;
                // Falls back to the SettingConfig path handed in as the default. The folder's
                // existence is not checked here.
                _autoBackupPath = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_AUTO_BACKUP_PATH, DEFAULT_AUTO_BACKUP_PATH);
            }
        }
        /// <summary>
        /// Holds the daily sync time and the query address, both as plain text.
        /// </summary>
        internal class OtherSetting
        {
            internal IniFile _ini;
            /// <summary>
            /// Always replaced by the constructor argument.
            /// </summary>
            string _nodeName = Encrypt.TEXT("signin_other");
            internal OtherSetting(IniFile ini, string node)
            {
                _ini = ini;
                _nodeName = node;
            }

            internal void LoadSubSettings()
            {
                // The two loads read unrelated keys, so their order does not change the result.
                LoadQueryAdress();
                LoadSyncTime();
            }

            /// <summary>
            /// Daily update time as text, empty by default. Nothing here parses it, so an empty or
            /// malformed value is kept as is.
            /// </summary>
            internal static readonly string KEY_SYNC_TIME = Encrypt.TEXT("sync_time");
            internal static readonly string DEFAULT_SYNC_TIME = "";
            string _syncTime = DEFAULT_SYNC_TIME;
            /// <summary>
            /// 每日更新时间
            /// </summary>
            internal string SyncTime
            {
                get
                {
                    return _syncTime;
                }
                set
                {
                    _syncTime = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_SYNC_TIME, _syncTime, "UTF-8");
                }
            }
            internal void LoadSyncTime()
            {
                if (_ini == null) return;
                _syncTime = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_SYNC_TIME, DEFAULT_SYNC_TIME);
            }


            /// <summary>
            /// Query address, empty by default. It is stored and returned without any format check.
            /// </summary>
            internal static readonly string KEY_QUERY_ADRESS = Encrypt.TEXT("query_adress");
            internal static readonly string DEFAULT_QUERY_ADRESS = "";
            string _queryAdress = DEFAULT_QUERY_ADRESS;
            /// <summary>
            /// 查询地址
            /// </summary>
            internal string QueryAdress
            {
                get
                {
                    return _queryAdress;
                }
                set
                {
                    _queryAdress = value;
                    if (_ini != null) _ini.WriteString(_nodeName, KEY_QUERY_ADRESS, _queryAdress, "UTF-8");
                }
            }
            internal void LoadQueryAdress()
            {
                if (_ini == null) return;
                _queryAdress = SettingsBLL.ReadStringSettings(_ini, _nodeName,
                    KEY_QUERY_ADRESS, DEFAULT_QUERY_ADRESS);
            }
        }
    }
}
