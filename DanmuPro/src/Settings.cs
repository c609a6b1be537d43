/*
 * Keeps one shared settings object for the program. It opens a single CalabashIni.IniFile and
 * hands that handle to one model per area: login, room, tycoon, desktop, OBS, full screen,
 * read-aloud, speak, blacklist, config, VIP list, sign-in and tycoon dialog. Callers then use thin
 * getters plus Save and Find methods. Instance builds the object on first use and returns the same
 * one afterwards, while ReloadSettings swaps in a fresh object for a given path. Save methods
 * return early when the model they check is null, and most assign only when the value differs.
 * Find methods read the same properties back, with a fixed fallback when the model is missing, and
 * the SetXxxToDefault methods chain these calls, copying cache and cooldown between read-aloud
 * sections.
 */
using System;


using DanmuPro.Conf;

namespace DanmuPro
{
    internal class Settings
    {
        #region Singleton
        /// <summary>
        /// Path passed to the constructor. Inside this class it is only stored and handed back
        /// through the IniFilePath property; the file itself is reached through _ini.
        /// </summary>
        private string _iniFilePath;
        /// <summary>
        /// The one INI handle every model is constructed from. All thirteen Load methods pass this
        /// same object, so every model in a given Settings instance reads through the same handle.
        /// </summary>
        private CalabashIni.IniFile _ini;

        /// <summary>
        /// One model per settings area, each filled in by its Load method during construction. The
        /// null checks in the Save and Find methods below treat a missing model as "nothing to
        /// write" on save and as a fixed fallback value on read.
        /// </summary>
        private DanmuPro.Model.LoginSettingModel _loginSetting;
        private DanmuPro.Model.RoomSettingModel _roomSetting;
        private DanmuPro.Model.TycoonSettingModel _tycoonSetting;
        private DanmuPro.Model.DesktopSettingModel _desktopSetting;
        private DanmuPro.Model.ObsSettingModel _obsSetting;
        private DanmuPro.Model.FullScreenSettingModel _fullScreenSetting;
        private DanmuPro.Model.ReadSettingModel _readSetting;
        private DanmuPro.Model.BlacklistSettingModel _blacklistSetting;
        private DanmuPro.Model.SpeakSettingModel _speakSetting;
        /// <summary>
        /// Unlike the other model fields this one is internal, so other code in the assembly can
        /// reach the config model directly as well as through the SaveSet and FindSet methods
        /// further down.
        /// </summary>
        internal ConfigSettingModel _configSetting;
        private DanmuPro.Model.ViplistSettingModel _viplistSetting;
        private DanmuPro.Model.SignInSettingModel _signInSetting;
        private DanmuPro.Model.TycoonDialogSettingModel _tycoonDialogSetting;

        /// <summary>
        /// Shared instance. It stays null until the first Instance or ReloadSettings call, and
        /// afterwards is replaced only by ReloadSettings.
        /// </summary>
        private static Settings _settings = null;
        /// <summary>
        /// Lazy accessor for the shared object. The first call builds it from iniFilePath, or
        /// settings.ini when no argument is given. Later calls return that same object and ignore
        /// the argument, so a different path only takes effect through ReloadSettings.
        /// </summary>
        internal static Settings Instance(string iniFilePath="settings.ini")
        {
            if (_settings == null)
            {
                _settings = new Settings(iniFilePath);
            }

            return _settings;
        }
        
        /// <summary>
        /// Builds a new Settings from iniFilePath every time and makes it the shared instance.
        /// References obtained earlier still point at the old object and its old models, so code
        /// holding one keeps seeing the previous values until it calls Instance again.
        /// </summary>
        internal static Settings ReloadSettings(string iniFilePath)
        {
            _settings = new Settings(iniFilePath);

            return _settings;
        }

        /// <summary>
        /// Private, so the two static methods are the only way to create an instance. On a freshly
        /// allocated object _ini is still null, so the path is always stored and the INI handle
        /// opened here, before any model is loaded.
        /// </summary>
        private Settings(string iniFilePath)
        {
            if (_ini == null)
            {
                _iniFilePath = iniFilePath;
                _ini = new CalabashIni.IniFile(iniFilePath);
            }

            // Must follow the assignment of _ini, because every model constructor receives _ini
            // and would otherwise get null.
            LoadAllSettings();
        }
        #endregion

        #region Public method
        /// <summary>
        /// Called only from the constructor. It builds every model from the same _ini handle in a
        /// fixed order. Each Load method replaces its field outright, so running this again would
        /// discard the current model objects and any unsaved state they hold.
        /// </summary>
        private void LoadAllSettings()
        {
            LoadLoginSetting();
            LoadRoomSetting();
            LoadTycoonSetting();
            LoadDesktopSettings();
            LoadObsSetting();
            LoadFullScreenSetting();
            LoadReadSettings();
            LoadSpeakSettings();
            LoadBalcklistSettings();
            LoadConfigSettings();
            LoadViplistSettings();
            LoadSignInSettings();
            LoadTycoonDialogSettings();
        }

        /// <summary>
        /// Each Load method creates one model from _ini and stores it in the matching field. What
        /// is read from the file, and how missing keys are handled, is decided by the model's own
        /// constructor.
        /// </summary>
        private void LoadLoginSetting(){
            _loginSetting = new DanmuPro.Model.LoginSettingModel(_ini);
        }
        private void LoadRoomSetting(){
            _roomSetting = new DanmuPro.Model.RoomSettingModel(_ini);
        }
        private void LoadTycoonSetting(){
            _tycoonSetting = new DanmuPro.Model.TycoonSettingModel(_ini);
        }
        private void LoadDesktopSettings(){
            _desktopSetting = new DanmuPro.Model.DesktopSettingModel(_ini);
        }
        private void LoadObsSetting(){
            _obsSetting = new DanmuPro.Model.ObsSettingModel(_ini);
        }
        private void LoadFullScreenSetting(){
            _fullScreenSetting = new DanmuPro.Model.FullScreenSettingModel(_ini);
        }
        private void LoadReadSettings()
        {
            _readSetting = new DanmuPro.Model.ReadSettingModel(_ini);
        }

        private void LoadSpeakSettings()
        {
            _speakSetting = new DanmuPro.Model.SpeakSettingModel(_ini);
        }

        private void LoadBalcklistSettings()
        {
            _blacklistSetting = new DanmuPro.Model.BlacklistSettingModel(_ini);
        }

        private void LoadConfigSettings()
        {
            _configSetting = new ConfigSettingModel(_ini);
        }

        private void LoadViplistSettings()
        {
            _viplistSetting = new DanmuPro.Model.ViplistSettingModel(_ini);
        }
        /// <summary>加载签到数据的设置</summary>
        private void LoadSignInSettings()
        {
            _signInSetting = new DanmuPro.Model.SignInSettingModel(_ini);
        }

        private void LoadTycoonDialogSettings()
        {
            _tycoonDialogSetting = new Model.TycoonDialogSettingModel(_ini);
        }
        #endregion
        #region Getters && Setters

        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns>账户信息</returns>
        internal DanmuPro.Model.LoginSettingModel loginSetting
        {
            // Returns the login model built during construction. SaveIsLogin below writes through
            // the same field, so values seen here and there are the same object's.
            get
            {
                return _loginSetting;
            }
        }

        internal DanmuPro.Model.RoomSettingModel roomSetting
        {
            // Returns the room model. SavePlatformId, SaveRoomName, FindPlatformId, FindRoomName
            // and ReadDebug all work on this same field.
            get
            {
                return _roomSetting;
            }
        }
        /// <summary>
        /// 获取大亨榜部分配置信息
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.TycoonSettingModel tycoonSetting
        {
            // Returns the tycoon model whose raw text and parsed form SaveTycoonContent keeps
            // together.
            get
            {
                return _tycoonSetting;
            }
        }

        /// <summary>
        /// 获取桌面弹幕配置
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.DesktopSettingModel desktopSetting
        {
            // Returns the desktop model. SaveDesktopList and the add and remove item helpers work
            // on the same instance.
            get
            {
                return _desktopSetting;
            }
        }

        /// <summary>
        /// 获取OBS配置
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.ObsSettingModel obsSetting
        {
            // Returns the OBS model that SaveOBSList, AddOBSListItem and RemoveOBSListItem operate
            // on.
            get
            {
                return _obsSetting;
            }
        }

        /// <summary>
        /// 获取全屏配置
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.FullScreenSettingModel fullScreenSetting
        {
            // Returns the full screen model that the SaveFullList and item helpers operate on.
            get
            {
                return _fullScreenSetting;
            }
        }

        /// <summary>
        /// 获取朗读弹幕信息
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.ReadSettingModel readSetting
        {
            // Returns the read-aloud model. Its summary, danmu, gift, join, follow and notice
            // sub-objects are what the long SaveRead and FindRead families below reach into.
            get
            {
                return _readSetting;
            }
        }

        /// <summary>
        /// 获取黑名单
        /// </summary>
        /// <returns>黑名单设置</returns>
        internal DanmuPro.Model.BlacklistSettingModel blacklistSetting
        {
            // Returns the blacklist model. Only its path is exposed through SaveBlacklistPath and
            // FindBlacklistPath.
            get
            {
                return _blacklistSetting;
            }
        }

        /// <summary>
        /// 获取语音播报信息
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.SpeakSettingModel speakSetting
        {
            // Returns the speak model. Its thanks, content, manual and record sub-objects back the
            // SaveSpeak and FindSpeak families.
            get
            {
                return _speakSetting;
            }
        }

        /// <summary>
        /// 获取vip记录信息
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.ViplistSettingModel viplistSettingModel
        {
            get
            {
                // Returns the VIP list model. Only its path is reached through SaveViplistPath and
                // FindViplistPath.
                return _viplistSetting;
            }
        }

        /// <summary>
        /// 获取签到设置信息
        /// </summary>
        /// <returns></returns>
        internal DanmuPro.Model.SignInSettingModel signInSettingModel
        {
            get
            {
                // Returns the sign-in model. Its rule, score, backup and other sub-objects back
                // the sign-in Save and Find methods.
                return _signInSetting;
            }
        }
        /// <summary>
        /// 获取大亨榜设置信息
        /// </summary>
        internal DanmuPro.Model.TycoonDialogSettingModel tycoonDialogSettingModel
        {
            get
            {
                // Returns the tycoon dialog model that SaveTycoonPeriod and ReadTycoonPeriod work
                // on.
                return _tycoonDialogSetting;
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Does nothing without a login model. Otherwise IsLogin is assigned only when it differs,
        /// so repeated calls with the same state leave the model's setter untouched.
        /// </summary>
        internal void SaveIsLogin(bool isLogin)
        {
            if (_loginSetting == null)
            {
                return;
            }

            if (_loginSetting.IsLogin != isLogin)
            {
                _loginSetting.IsLogin = isLogin;
            }
        }
        /// <summary>
        /// 保存直播平台编号
        /// </summary>
        /// <param name="platformId"></param>
        internal void SavePlatformId(string platformId)
        {
            // Silently ignored when no room model exists. The platform id is compared as a string,
            // so an equal value from any source counts as unchanged and is not written again.
            if (_roomSetting == null)
            {
                return;
            }

            if (_roomSetting.PlatformId != platformId)
            {
                _roomSetting.PlatformId = platformId;
            }
        }

        /// <summary>
        /// 保存房间名称
        /// </summary>
        /// <param name="roomName"></param>
        internal void SaveRoomName(string roomName)
        {
            // Same pattern as SavePlatformId. A null room name is compared and, if different,
            // stored like any other value.
            if (_roomSetting == null)
            {
                return;
            }

            if (_roomSetting.RoomName != roomName)
            {
                _roomSetting.RoomName = roomName;
            }
        }

        /// <summary>
        /// 根据配置信息查找编号
        /// </summary>
        /// <returns>编号</returns>
        internal string FindPlatformId()
        {
            // Returns null, not an empty string, when there is no room model, so callers must
            // treat null as "no platform".
            if (_roomSetting == null)
            {
                return null;
            }

            return _roomSetting.PlatformId;
        }

        /// <summary>
        /// 根据配置信息查找房间名称
        /// </summary>
        /// <returns></returns>
        internal string FindRoomName()
        {
            // Null when the room model is missing; otherwise whatever RoomName currently holds,
            // which may itself be null or empty.
            if (_roomSetting == null)
            {
                return null;
            }

            return _roomSetting.RoomName;
        }
        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="server"></param>
        internal void SaveReadTTSServer(string server)
        {
            // The TTS server lives in the summary sub-object, so both the read model and
            // summaryItemSetting must exist or the call is dropped without notice.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
    
            // String inequality in C# compares contents, so passing a different string object with
            // the same text counts as unchanged and skips the write.
            if (_readSetting.summaryItemSetting.ReadTTSServer != server)
            {
                _readSetting.summaryItemSetting.ReadTTSServer = server;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="speaker"></param>
        internal void SaveReadSpeaker(string speaker)
        {
            // Same two-level guard as the server setter. The speaker text is stored as given, with
            // no check that it suits the chosen TTS server.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if (_readSetting.summaryItemSetting.ReadSpeaker != speaker)
            {
                _readSetting.summaryItemSetting.ReadSpeaker = speaker;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="volume"></param>
        internal void SaveReadVolume(int volume)
        {
            // No range is enforced here. Any integer, including a negative one, reaches ReadVolume
            // if it differs from the current value.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if (_readSetting.summaryItemSetting.ReadVolume != volume)
            {
                _readSetting.summaryItemSetting.ReadVolume = volume;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="speed"></param>
        internal void SaveReadSpeed(int speed)
        {
            // Speed is stored unvalidated. The only filter is the inequality test, which avoids
            // rewriting an unchanged value.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if (_readSetting.summaryItemSetting.ReadSpeed != speed)
            {
                _readSetting.summaryItemSetting.ReadSpeed = speed;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="tone"></param>
        internal void SaveReadTone(int tone)
        {
            // Tone follows the same rule as volume and speed: no bounds are checked, and only a
            // changed value is assigned.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if (_readSetting.summaryItemSetting.ReadTone != tone)
            {
                _readSetting.summaryItemSetting.ReadTone = tone;
            }
        }
        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="device"></param>
        internal void SaveReadDevice(int device)
        {
            // The device number is stored as an int without checking that such a device exists.
            // Only a different number triggers the assignment.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if (_readSetting.summaryItemSetting.ReadDevice != device)
            {
                _readSetting.summaryItemSetting.ReadDevice = device;
            }
        }
        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="audio"></param>
        internal void SaveReadAudio(string audio)
        {
            // The audio output name is a free string. The default reset writes "WaveOut", and
            // FindReadAudio returns null when the sub-object is missing.
            if(_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return;
            }
            if(_readSetting.summaryItemSetting.ReadAudio != audio)
            {
                _readSetting.summaryItemSetting.ReadAudio = audio;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="danmuflag"></param>
        internal void SaveReadDanmu(bool danmuflag)
        {
            // Guards on danmuItemSetting but writes ReadDanmu on the read model itself. This
            // top-level flag is what FindReadDanmuMenu returns and what every reset method tests
            // when deciding where to copy cache and cooldown from.
            if (_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.ReadDanmu != danmuflag)
            {
                _readSetting.ReadDanmu = danmuflag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveReadDanmuFlag(bool flag)
        {
            // Sets the danmu sub-object's ReadEnable. This is separate from the top-level
            // ReadDanmu menu flag set by SaveReadDanmu, and the reset turns both off.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadEnable != flag)
            {
                _readSetting.danmuItemSetting.ReadEnable = flag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cache"></param>
        internal void SaveReadDanmuCache(int cache)
        {
            // The danmu cache count is stored unvalidated. The reset methods set it either to
            // DEFAULT_READ_CACHE or to the cache of another open section.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadCache != cache)
            {
                _readSetting.danmuItemSetting.ReadCache = cache;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cooldown"></param>
        internal void SaveReadDanmuCd(int cooldown)
        {
            // Assigns the cooldown without comparing first, so the model's setter runs even when
            // the value is unchanged. The reset methods call this on every run.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            _readSetting.danmuItemSetting.ReadCd = cooldown;
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMin"></param>
        internal void SaveReadDanmuLimitMin(int limitMin)
        {
            // No check keeps the minimum at or below SaveReadDanmuLimitMax's value. The reset
            // writes 1 here and 15 for the maximum.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadLimitMin != limitMin)
            {
                _readSetting.danmuItemSetting.ReadLimitMin = limitMin;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMax"></param>
        internal void SaveReadDanmuLimitMax(int limitMax)
        {
            // The maximum is stored independently of the minimum. A caller could save 5 here while
            // the minimum is 10 and both would be kept.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadLimitMax != limitMax)
            {
                _readSetting.danmuItemSetting.ReadLimitMax = limitMax;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="format"></param>
        internal void SaveReadDanmuFormat(string format)
        {
            // The danmu template is stored as text. The reset uses "$sender$:$content$", and the
            // $...$ tokens are kept literally in the setting.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadFormat != format)
            {
                _readSetting.danmuItemSetting.ReadFormat = format;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="vip"></param>
        internal void SaveReadDanmuVip(bool vip)
        {
            // Each of these booleans is a separate switch on the danmu sub-object. They do not
            // depend on each other, and every one is written only when it changes.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadVip != vip)
            {
                _readSetting.danmuItemSetting.ReadVip = vip;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="role"></param>
        internal void SaveReadDanmuRole(bool role)
        {
            // Role switch for danmu reading. It is assigned only when different, and the reset
            // sets it to false.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadRole != role)
            {
                _readSetting.danmuItemSetting.ReadRole = role;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="anchor"></param>
        internal void SaveReadDanmuAnchor(bool anchor)
        {
            // Anchor switch for danmu reading. It uses the same compare-then-assign pattern as its
            // neighbours.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadAnchor != anchor)
            {
                _readSetting.danmuItemSetting.ReadAnchor = anchor;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="roomManager"></param>
        internal void SaveReadDanmuRoomManager(bool roomManager)
        {
            // Room manager switch for danmu reading. It is a plain boolean with no interplay with
            // the other role switches here.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadRoomManager != roomManager)
            {
                _readSetting.danmuItemSetting.ReadRoomManager = roomManager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="superManager"></param>
        internal void SaveReadDanmuSuperManager(bool superManager)
        {
            // Super manager switch. Like the other role flags it is reset to false by
            // SetReadDanmuSettingsToDefault.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadSuperManager != superManager)
            {
                _readSetting.danmuItemSetting.ReadSuperManager = superManager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="audience"></param>
        internal void SaveReadDanmuAudience(bool audience)
        {
            // Audience switch for danmu reading. It is written only when it differs from
            // ReadAudience.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadAudience != audience)
            {
                _readSetting.danmuItemSetting.ReadAudience = audience;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="minLevel"></param>
        internal void SaveReadDanmuMinLevel(bool minLevel)
        {
            // A bool despite the name: it switches level filtering on or off. The level value
            // itself is the string saved by SaveReadDanmuLevel.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadMinLevel != minLevel)
            {
                _readSetting.danmuItemSetting.ReadMinLevel = minLevel;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="level"></param>
        internal void SaveReadDanmuLevel(string level)
        {
            // The level is kept as a string, not a number, so no parsing or range check happens
            // here. The reset stores an empty string.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadLevel != level)
            {
                _readSetting.danmuItemSetting.ReadLevel = level;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shield"></param>
        internal void SaveReadDanmuShield(bool shield)
        {
            // Shield on/off switch. The words it applies to are stored separately by
            // SaveReadDanmuShieldWords.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadShield != shield)
            {
                _readSetting.danmuItemSetting.ReadShield = shield;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shieldWords"></param>
        internal void SaveReadDanmuShieldWords(string shieldWords)
        {
            // Writes ReadShieldWorlds as one string. How the words inside are separated is not
            // decided here, and the reset clears it to empty.
            if(_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            if (_readSetting.danmuItemSetting.ReadShieldWorlds != shieldWords)
            {
                _readSetting.danmuItemSetting.ReadShieldWorlds = shieldWords;
            }
        }
        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="giftflag"></param>
        internal void SaveReadGift(bool giftflag)
        {
            // Only the read model is checked, since ReadGift is a property of the read model
            // rather than of giftItemSetting. This is the gift menu flag tested by the reset
            // methods.
            if (_readSetting == null)
            {
                return;
            }
            if (_readSetting.ReadGift != giftflag)
            {
                _readSetting.ReadGift = giftflag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveReadGiftFlag(bool flag)
        {
            // Writes ReadEnable on the gift sub-object. This switch is distinct from the ReadGift
            // menu flag saved by SaveReadGift.
            if(_readSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadEnable != flag)
            {
                _readSetting.giftItemSetting.ReadEnable = flag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="Cache"></param>
        internal void SaveReadGiftCache(int Cache)
        {
            // The gift cache count is stored as given. The resets set it to DEFAULT_READ_CACHE or
            // copy it from the first other open section.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadCache != Cache)
            {
                _readSetting.giftItemSetting.ReadCache = Cache;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cooldown"></param>
        internal void SaveReadGiftCd(int cooldown)
        {
            // Like the other cooldown setters, this assigns without comparing, so an identical
            // value still goes through the model's setter.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            _readSetting.giftItemSetting.ReadCd = cooldown;
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitmin"></param>
        internal void SaveReadGiftLimitMin(int limitmin)
        {
            // The gift minimum is independent of the maximum, and the gift reset leaves both
            // limits as they are.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadLimitMin != limitmin)
            {
                _readSetting.giftItemSetting.ReadLimitMin = limitmin;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitmax"></param>
        internal void SaveReadGiftLimitMax(int limitmax)
        {
            // Stored without reference to the minimum. Callers must keep the pair consistent
            // themselves.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadLimitMax != limitmax)
            {
                _readSetting.giftItemSetting.ReadLimitMax = limitmax;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="format"></param>
        internal void SaveReadGiftFormat(string format)
        {
            // The gift template is stored as text. The reset writes one containing $sender$,
            // $combo$ and $gift$ tokens.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadFormat != format)
            {
                _readSetting.giftItemSetting.ReadFormat = format;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="vip"></param>
        internal void SaveReadGiftVip(bool vip)
        {
            // VIP switch for gift reading, assigned only when changed.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadVip != vip)
            {
                _readSetting.giftItemSetting.ReadVip = vip;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="free"></param>
        internal void SaveReadGiftFree(bool free)
        {
            // Free and pay are separate switches. Nothing here stops both being on or both off,
            // and the gift reset touches neither.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadFree != free)
            {
                _readSetting.giftItemSetting.ReadFree = free;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="pay"></param>
        internal void SaveReadGiftPay(bool pay)
        {
            // Pay-gift switch, independent of ReadFree and written only when different.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadPay != pay)
            {
                _readSetting.giftItemSetting.ReadPay = pay;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="giftValue"></param>
        internal void SaveReadGiftValue(double giftValue)
        {
            // The value is a double compared with exact inequality, so even a value that differs
            // only in its last bit is treated as a change and written.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadGiftValue != giftValue)
            {
                _readSetting.giftItemSetting.ReadGiftValue = giftValue;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="merge"></param>
        internal void SaveReadGiftMerge(bool merge)
        {
            // Merge switch. The merge window length is saved separately by
            // SaveReadGiftMergeSeconds, and the reset sets this to false.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadMerge != merge)
            {
                _readSetting.giftItemSetting.ReadMerge = merge;
            }
        }

        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="mergeSeconds"></param>
        internal void SaveReadGiftMergeSeconds(int mergeSeconds)
        {
            // Seconds are stored unvalidated. The reset writes 0, and a negative number would be
            // kept as is.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if(_readSetting.giftItemSetting.ReadMergeSeconds != mergeSeconds)
            {
                _readSetting.giftItemSetting.ReadMergeSeconds = mergeSeconds;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="role"></param>
        internal void SaveReadGiftRole(bool role)
        {
            // Role switch for gift reading, following the same compare-then-assign pattern as the
            // danmu role setter.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadRole != role)
            {
                _readSetting.giftItemSetting.ReadRole = role;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="anchor"></param>
        internal void SaveReadGiftAnchor(bool anchor)
        {
            // Anchor switch for gift reading, written only when it changes.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadAnchor != anchor)
            {
                _readSetting.giftItemSetting.ReadAnchor = anchor;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="roommanager"></param>
        internal void SaveReadGiftRoomManager(bool roommanager)
        {
            // Room manager switch for gift reading. Like all role flags it is reset to false.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadRoomManager != roommanager)
            {
                _readSetting.giftItemSetting.ReadRoomManager = roommanager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="supermanager"></param>
        internal void SaveReadGiftSuperManager(bool supermanager)
        {
            // Super manager switch for gift reading, stored only when different.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadSuperManager != supermanager)
            {
                _readSetting.giftItemSetting.ReadSuperManager = supermanager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="audience"></param>
        internal void SaveReadGiftAudience(bool audience)
        {
            // Audience switch for gift reading, one of the role flags the gift reset clears.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadAudience != audience)
            {
                _readSetting.giftItemSetting.ReadAudience = audience;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="minlevel"></param>
        internal void SaveReadGiftMinLevel(bool minlevel)
        {
            // Turns gift level filtering on or off. The level text comes from SaveReadGiftLevel.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadMinLevel != minlevel)
            {
                _readSetting.giftItemSetting.ReadMinLevel = minlevel;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="level"></param>
        internal void SaveReadGiftLevel(string level)
        {
            // The gift level is a string. An empty string is what the reset stores, and no numeric
            // check is made.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadLevel != level)
            {
                _readSetting.giftItemSetting.ReadLevel = level;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shield"></param>
        internal void SaveReadGiftShield(bool shield)
        {
            // Gift shield switch. The word list is in ReadShieldWorlds on the same sub-object.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadShield != shield)
            {
                _readSetting.giftItemSetting.ReadShield = shield;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shieldwords"></param>
        internal void SaveReadGiftShieldWords(string shieldwords)
        {
            // Stores the gift shield words as one string, replacing the previous text whenever it
            // differs.
            if(_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            if (_readSetting.giftItemSetting.ReadShieldWorlds != shieldwords)
            {
                _readSetting.giftItemSetting.ReadShieldWorlds = shieldwords;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="joinFlag"></param>
        internal void SaveReadJoin(bool joinFlag)
        {
            // Guards on joinItemSetting while writing ReadJoin on the read model. ReadJoin is the
            // join menu flag returned by FindReadJoinMenu.
            if (_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.ReadJoin != joinFlag)
            {
                _readSetting.ReadJoin = joinFlag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveReadJoinFlag(bool flag)
        {
            // Sets the join sub-object's own ReadEnable, separate from the ReadJoin menu flag.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadEnable != flag)
            {
                _readSetting.joinItemSetting.ReadEnable = flag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cache"></param>
        internal void SaveReadJoinCache(int cache)
        {
            // The join cache count is stored unvalidated and may be overwritten by a reset copying
            // from another section.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadCache != cache)
            {
                _readSetting.joinItemSetting.ReadCache = cache;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="coolDown"></param>
        internal void SaveReadJoinCd(int coolDown)
        {
            // Cooldown is assigned without an inequality check, like the other section cooldown
            // setters.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            _readSetting.joinItemSetting.ReadCd = coolDown;
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMin"></param>
        internal void SaveReadJoinLimitMin(int limitMin)
        {
            // No relation to the maximum is enforced. The join reset writes 1 here.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadLimitMin != limitMin)
            {
                _readSetting.joinItemSetting.ReadLimitMin = limitMin;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMax"></param>
        internal void SaveReadJoinLimitMax(int limitMax)
        {
            // The join reset writes 15 here. Any value the caller gives is kept as is.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadLimitMax != limitMax)
            {
                _readSetting.joinItemSetting.ReadLimitMax = limitMax;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="format"></param>
        internal void SaveReadJoinFormat(string format)
        {
            // Join template stored as text. The reset's template uses a $sender$ token.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadFormat != format)
            {
                _readSetting.joinItemSetting.ReadFormat = format;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="vip"></param>
        internal void SaveReadJoinVip(bool vip)
        {
            // VIP switch for join reading, written only when it changes.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadVip != vip)
            {
                _readSetting.joinItemSetting.ReadVip = vip;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="role"></param>
        internal void SaveReadJoinRole(bool role)
        {
            // Role switch for join reading, the same compare-then-assign as the other sections.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadRole != role)
            {
                _readSetting.joinItemSetting.ReadRole = role;
            }
        }

        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="anchor"></param>
        internal void SaveReadJoinAnchor(bool anchor)
        {
            // Anchor switch for join reading, reset to false by SetReadJoinSettingsToDefault.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadAnchor != anchor)
            {
                _readSetting.joinItemSetting.ReadAnchor = anchor;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="roomManager"></param>
        internal void SaveReadJoinRoomManager(bool roomManager)
        {
            // Room manager switch for join reading, stored only when different.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadRoomManager != roomManager)
            {
                _readSetting.joinItemSetting.ReadRoomManager = roomManager;
            }
        }

        
        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="superManager"></param>
        internal void SaveReadJoinSuperManager(bool superManager)
        {
            // Super manager switch for join reading. It is a plain boolean with no side effects
            // here.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadSuperManager != superManager)
            {
                _readSetting.joinItemSetting.ReadSuperManager = superManager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="audience"></param>
        internal void SaveReadJoinAudience(bool audience)
        {
            // Audience switch for join reading, written only on change.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadAudience != audience)
            {
                _readSetting.joinItemSetting.ReadAudience = audience;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="minLevel"></param>
        internal void SaveReadJoinMinLevel(bool minLevel)
        {
            // Join level filtering switch. Unlike the other sections, the join reset turns this on
            // (true).
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadMinLevel != minLevel)
            {
                _readSetting.joinItemSetting.ReadMinLevel = minLevel;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="level"></param>
        internal void SaveReadJoinLevel(string level)
        {
            // Join level kept as a string. The reset stores an empty string even though it turns
            // level filtering on.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadLevel != level)
            {
                _readSetting.joinItemSetting.ReadLevel = level;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shield"></param>
        internal void SaveReadJoinShield(bool shield)
        {
            // Join shield switch. The join reset also turns this on, leaving the shield words
            // empty.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadShield != shield)
            {
                _readSetting.joinItemSetting.ReadShield = shield;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shieldWords"></param>
        internal void SaveReadJoinShieldWords(string shieldWords)
        {
            // Stores the join shield words as a single string and replaces them whenever they
            // differ.
            if(_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            if (_readSetting.joinItemSetting.ReadShieldWorlds != shieldWords)
            {
                _readSetting.joinItemSetting.ReadShieldWorlds = shieldWords;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="followFlag"></param>
        internal void SaveReadFollow(bool followFlag)
        {
            // Guards on followItemSetting while writing ReadFollow on the read model. ReadFollow
            // is the follow menu flag tested by the reset methods.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.ReadFollow != followFlag)
            {
                _readSetting.ReadFollow = followFlag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveReadFollowFlag(bool flag)
        {
            // Follow sub-object's ReadEnable, distinct from the ReadFollow menu flag.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadEnable != flag)
            {
                _readSetting.followItemSetting.ReadEnable = flag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cache"></param>
        internal void SaveReadFollowCache(int cache)
        {
            // Follow cache count stored as given, subject to being replaced when a reset copies
            // values between sections.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadCache != cache)
            {
                _readSetting.followItemSetting.ReadCache = cache;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="coolDown"></param>
        internal void SaveReadFollowCd(int coolDown)
        {
            // Assigns without comparing, so the setter runs even for an unchanged cooldown.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            _readSetting.followItemSetting.ReadCd = coolDown;
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMin"></param>
        internal void SaveReadFollowLimitMin(int limitMin)
        {
            // Follow minimum, set to 1 by the follow reset and not checked against the maximum.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadLimitMin != limitMin)
            {
                _readSetting.followItemSetting.ReadLimitMin = limitMin;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMax"></param>
        internal void SaveReadFollowLimitMax(int limitMax)
        {
            // Follow maximum, set to 15 by the follow reset and stored independently of the
            // minimum.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadLimitMax != limitMax)
            {
                _readSetting.followItemSetting.ReadLimitMax = limitMax;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="format"></param>
        internal void SaveReadFollowFormat(string format)
        {
            // Follow template text. The reset uses one with a $sender$ token.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadFormat != format)
            {
                _readSetting.followItemSetting.ReadFormat = format;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="vip"></param>
        internal void SaveReadFollowVip(bool vip)
        {
            // VIP switch for follow reading, written only when changed.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadVip != vip)
            {
                _readSetting.followItemSetting.ReadVip = vip;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="thanks"></param>
        internal void SaveReadFollowThanks(bool thanks)
        {
            // The only section with a thanks switch. It sits on the follow sub-object and is
            // written only when different, and the follow reset leaves it untouched.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadThanks != thanks)
            {
                _readSetting.followItemSetting.ReadThanks = thanks;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="role"></param>
        internal void SaveReadFollowRole(bool role)
        {
            // Role switch for follow reading, reset to false.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadRole != role)
            {
                _readSetting.followItemSetting.ReadRole = role;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="anchor"></param>
        internal void SaveReadFollowAnchor(bool anchor)
        {
            // Anchor switch for follow reading, using the usual compare-then-assign.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadAnchor != anchor)
            {
                _readSetting.followItemSetting.ReadAnchor = anchor;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="roomManager"></param>
        internal void SaveReadFollowRoomManager(bool roomManager)
        {
            // Room manager switch for follow reading, stored only on change.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadRoomManager != roomManager)
            {
                _readSetting.followItemSetting.ReadRoomManager = roomManager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="superManager"></param>
        internal void SaveReadFollowSuperManager(bool superManager)
        {
            // Super manager switch for follow reading.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadSuperManager != superManager)
            {
                _readSetting.followItemSetting.ReadSuperManager = superManager;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="audience"></param>
        internal void SaveReadFollowAudience(bool audience)
        {
            // Audience switch for follow reading, cleared by the follow reset.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadAudience != audience)
            {
                _readSetting.followItemSetting.ReadAudience = audience;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="minLevel"></param>
        internal void SaveReadFollowMinLevel(bool minLevel)
        {
            // Follow level filtering switch. The level value is saved by SaveReadFollowLevel.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadMinLevel != minLevel)
            {
                _readSetting.followItemSetting.ReadMinLevel = minLevel;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="level"></param>
        internal void SaveReadFollowLevel(string level)
        {
            // Follow level as a string, reset to empty.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadLevel != level)
            {
                _readSetting.followItemSetting.ReadLevel = level;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shield"></param>
        internal void SaveReadFollowShield(bool shield)
        {
            // Follow shield switch, reset to false.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadShield != shield)
            {
                _readSetting.followItemSetting.ReadShield = shield;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="shieldWords"></param>
        internal void SaveReadFollowShieldWords(string shieldWords)
        {
            // Stores the follow shield words as one string.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }
            if (_readSetting.followItemSetting.ReadShieldWorlds != shieldWords)
            {
                _readSetting.followItemSetting.ReadShieldWorlds = shieldWords;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="noticeFlag"></param>
        internal void SaveReadNotice(bool noticeFlag)
        {
            // Guards on noticeItemSetting while writing ReadNotice on the read model. ReadNotice
            // is the notice menu flag used by FindReadNoticeMenu.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            if (_readSetting.ReadNotice != noticeFlag)
            {
                _readSetting.ReadNotice = noticeFlag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveReadNoticeFlag(bool flag)
        {
            // Notice sub-object's ReadEnable, separate from the ReadNotice menu flag.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            if (_readSetting.noticeItemSetting.ReadEnable != flag)
            {
                _readSetting.noticeItemSetting.ReadEnable = flag;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="cache"></param>
        internal void SaveReadNoticeCache(int cache)
        {
            // Notice cache count, stored as given or overwritten when a reset copies from another
            // section.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            if (_readSetting.noticeItemSetting.ReadCache != cache)
            {
                _readSetting.noticeItemSetting.ReadCache = cache;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="coolDown"></param>
        internal void SaveReadNoticeCd(int coolDown)
        {
            // Cooldown assigned without comparison, matching the other sections.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            _readSetting.noticeItemSetting.ReadCd = coolDown;
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMin"></param>
        internal void SaveReadNoticeLimitMin(int limitMin)
        {
            // Notice minimum, reset to 1. The notice section has no role or shield settings, only
            // enable, cache, cooldown, limits and format.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            if (_readSetting.noticeItemSetting.ReadLimitMin != limitMin)
            {
                _readSetting.noticeItemSetting.ReadLimitMin = limitMin;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="limitMax"></param>
        internal void SaveReadNoticeLimitMax(int limitMax)
        {
            // Notice maximum, reset to 15 and not checked against the minimum.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            if (_readSetting.noticeItemSetting.ReadLimitMax != limitMax)
            {
                _readSetting.noticeItemSetting.ReadLimitMax = limitMax;
            }
        }

        /// <summary>
        /// 保存朗读设置
        /// </summary>
        /// <param name="format"></param>
        internal void SaveReadNoticeFormat(string format)
        {
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }
            // Notice template text, which the notice reset sets to an empty string rather than a
            // sample.
            if (_readSetting.noticeItemSetting.ReadFormat != format)
            {
                _readSetting.noticeItemSetting.ReadFormat = format;
            }
        }


        /// <summary>
        /// 根据配置信息查找当前朗读源
        /// </summary>
        /// <returns></returns>
        internal string FindReadTTSServer()
        {
            // Returns an empty string, not null, when the summary settings are missing, so callers
            // comparing against a server name need no null check.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return "";
            }

            return _readSetting.summaryItemSetting.ReadTTSServer;
        }

        /// <summary>
        /// 根据配置信息查找当前发音人
        /// </summary>
        /// <returns>发音人</returns>
        internal string FindReadSpeaker()
        {
            // Same empty-string fallback as the server lookup, for the speaker text.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return "";
            }

            return _readSetting.summaryItemSetting.ReadSpeaker;
        }

        /// <summary>
        /// 根据配置信息查找当前音量
        /// </summary>
        /// <returns>音量</returns>
        internal int FindReadVolume()
        {
            // Falls back to 0 when the summary settings are missing, which a caller cannot tell
            // apart from a stored volume of 0.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return 0;
            }

            return _readSetting.summaryItemSetting.ReadVolume;
        }

        /// <summary>
        /// 根据配置信息查找当前语速
        /// </summary>
        /// <returns>语速</returns>
        internal int FindReadSpeed()
        {
            // Speed with a 0 fallback, read straight from the summary sub-object otherwise.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return 0;
            }

            return _readSetting.summaryItemSetting.ReadSpeed;
        }

        /// <summary>
        /// 根据配置信息查找当前音调
        /// </summary>
        /// <returns></returns>
        internal int FindReadTone()
        {
            // Tone with a 0 fallback. The stored value is returned unchanged, with no clamping.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return 0;
            }

            return _readSetting.summaryItemSetting.ReadTone;
        }

        /// <summary>
        /// 根据配置信息查找当前播音设备
        /// </summary>
        /// <returns></returns>
        internal int FindReadDevice()
        {
            // Device number with a 0 fallback when the read model or summary sub-object is
            // missing.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return 0;
            }

            return _readSetting.summaryItemSetting.ReadDevice ;
        }

        /// <summary>
        /// 根据配置信息查找当前播音设备
        /// </summary>
        /// <returns></returns>
        internal string FindReadAudio()
        {
            // Unlike the server and speaker lookups, this returns null on missing settings, so
            // callers must handle null here.
            if (_readSetting == null || _readSetting.summaryItemSetting == null)
            {
                return null;
            }

            return _readSetting.summaryItemSetting.ReadAudio;
        }

        /// <summary>
        /// 根据配置信息查找当前弹幕设置
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuMenu()
        {
            // Returns the top-level ReadDanmu menu flag, or false without a read model. The reset
            // methods use this flag to decide which section is open.
            if (_readSetting == null )
            {
                return false;
            }

            return _readSetting.ReadDanmu;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读激活状态
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuEnable()
        {
            // False only when the read model is missing. Otherwise it returns the danmu
            // sub-object's ReadEnable, not the ReadDanmu menu flag.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadEnable;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读缓存
        /// </summary>
        /// <returns></returns>
        internal int FindReadDanmuCache()
        {
            // Danmu cache count with a 0 fallback. SetReadGiftSettingsToDefault and the other
            // resets copy this value into their own sections.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.danmuItemSetting.ReadCache;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读冷却
        /// </summary>
        /// <returns></returns>
        internal int FindReadDanmuCd()
        {
            // Danmu cooldown with a 0 fallback. It is paired with FindReadDanmuCache whenever a
            // reset copies settings from the danmu section.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.danmuItemSetting.ReadCd;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读最小值
        /// </summary>
        /// <returns></returns>
        internal int FindReadDanmuLimitMin()
        {
            // Danmu minimum, or 0 without a read model.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.danmuItemSetting.ReadLimitMin;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读最大值
        /// </summary>
        /// <returns></returns>
        internal int FindReadDanmuLimitMax()
        {
            // Danmu maximum, or 0 without a read model.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.danmuItemSetting.ReadLimitMax;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读格式
        /// </summary>
        /// <returns></returns>
        internal string FindReadDanmuFormat()
        {
            // Danmu template, or null without a read model. The text is returned as stored, with
            // the $...$ tokens not replaced.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.danmuItemSetting.ReadFormat;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读包月
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuVip()
        {
            // Danmu VIP switch, or false without a read model.
            if(_readSetting == null )
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadVip;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读管理员
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuRole()
        {
            // Danmu role switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadRole;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读主播
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuAnchor()
        {
            // Danmu anchor switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadAnchor;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读房管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuRoomManager()
        {
            // Danmu room manager switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadRoomManager;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读超管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuSuperManager()
        {
            // Danmu super manager switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadSuperManager ;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读观众
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuAudience()
        {
            // Danmu audience switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadAudience;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读等级
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuMinLevel()
        {
            // Whether danmu level filtering is on, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadMinLevel;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读等级
        /// </summary>
        /// <returns></returns>
        internal string FindReadDanmuLevel()
        {
            // Danmu level string, or null without a read model. An empty string means one was
            // saved empty, as the reset does.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.danmuItemSetting.ReadLevel;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读屏蔽
        /// </summary>
        /// <returns></returns>
        internal bool FindReadDanmuShield()
        {
            // Danmu shield switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.danmuItemSetting.ReadShield;
        }

        /// <summary>
        /// 根据配置信息查找弹幕朗读屏蔽词
        /// </summary>
        /// <returns></returns>
        internal string FindReadDanmuShieldWords()
        {
            // Danmu shield words, or null without a read model.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.danmuItemSetting.ReadShieldWorlds;
        }

        /// <summary>
        /// 根据配置信息查找礼物弹幕菜单
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftMenu()
        {
            // Top-level ReadGift menu flag, or false. It is the second menu tested by the resets'
            // all-off check.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.ReadGift ;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读激活设置
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftEnable()
        {
            // Gift sub-object's ReadEnable, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadEnable;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读缓存
        /// </summary>
        /// <returns></returns>
        internal int FindReadGiftCache()
        {
            // Gift cache count, or 0. The danmu reset copies it when the gift menu is the first
            // open one in its order.
            if(_readSetting == null )
            {
                return 0;
            }

            return _readSetting.giftItemSetting.ReadCache;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读冷却
        /// </summary>
        /// <returns></returns>
        internal int FindReadGiftCd()
        {
            // Gift cooldown, or 0, copied alongside the gift cache by the other resets.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.giftItemSetting.ReadCd;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读格式
        /// </summary>
        /// <returns></returns>
        internal string FindReadGiftFormat()
        {
            // Gift template as stored, or null without a read model.
            if (_readSetting == null)
            {
                return null;
            }

            return _readSetting.giftItemSetting.ReadFormat;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读包月
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftVip()
        {
            // Gift VIP switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadVip;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读免费
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftFree()
        {
            // Free-gift switch, or false. It is independent of the pay switch.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadFree;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读付费
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftPay()
        {
            // Pay-gift switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadPay;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读礼物价值
        /// </summary>
        /// <returns></returns>
        internal double FindReadGiftValue()
        {
            // Gift value as a double, with 0.00 when the read model is missing.
            if(_readSetting == null)
            {
                return 0.00;
            }

            return _readSetting.giftItemSetting.ReadGiftValue;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读连击合并
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftMerge()
        {
            // Gift merge switch, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadMerge;
        }

        
        /// <summary>
        /// 根据配置信息查找礼物朗读连击合并
        /// </summary>
        /// <returns>连击合并时间/秒</returns>
        internal int FindReadGiftMergeSeconds()
        {
            // Merge window in seconds, or 0. The reset writes 0 as well, so 0 also reflects the
            // default.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.giftItemSetting.ReadMergeSeconds;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读管理员
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftRole()
        {
            // Gift role switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadRole;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读主播
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftAnchor()
        {
            // Gift anchor switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadAnchor;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读房管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftRoomManager()
        {
            // Gift room manager switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadRoomManager;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读超管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftSuperManager()
        {
            // Gift super manager switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadSuperManager;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读观众
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftAudience()
        {
            // Gift audience switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadAudience;
        }

        /// <summary>
        /// Whether gift level filtering is on. It returns false when the read model is missing.
        /// </summary>
        internal bool FindReadGiftMinLevel()
        {
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadMinLevel;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读等级
        /// </summary>
        /// <returns></returns>
        internal string FindReadGiftLevel()
        {
            // Gift level string, or null without a read model.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.giftItemSetting.ReadLevel ;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读屏蔽
        /// </summary>
        /// <returns></returns>
        internal bool FindReadGiftShield()
        {
            // Gift shield switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.giftItemSetting.ReadShield ;
        }

        /// <summary>
        /// 根据配置信息查找礼物朗读屏蔽词
        /// </summary>
        /// <returns></returns>
        internal string FindReadGiftShieldWords()
        {
            // Gift shield words, or null.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.giftItemSetting.ReadShieldWorlds;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房菜单
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinMenu()
        {
            // Top-level ReadJoin menu flag, or false. It is the third menu in the resets' all-off
            // test.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.ReadJoin ;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房激活
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinEnable()
        {
            // Join sub-object's ReadEnable, or false without a read model.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadEnable;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房缓存
        /// </summary>
        /// <returns></returns>
        internal int FindReadJoinCache()
        {
            // Join cache count, or 0. It is copied by the danmu, follow and notice resets
            // depending on which menus are open.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.joinItemSetting.ReadCache;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房冷却
        /// </summary>
        /// <returns></returns>
        internal int FindReadJoinCd()
        {
            // Join cooldown, or 0, copied together with the join cache.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.joinItemSetting.ReadCd;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房最小值
        /// </summary>
        /// <returns></returns>
        internal int FindReadJoinLimitMin()
        {
            // Join minimum, or 0.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.joinItemSetting.ReadLimitMin;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房最大值
        /// </summary>
        /// <returns></returns>
        internal int FindReadJoinLimitMax()
        {
            // Join maximum, or 0.
            if(_readSetting == null)
            {
                return 0;
            }

            return _readSetting.joinItemSetting.ReadLimitMax;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房格式
        /// </summary>
        /// <returns></returns>
        internal string FindReadJoinFormat()
        {
            // Join template as stored, or null.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.joinItemSetting.ReadFormat;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房包月
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinVip()
        {
            // Join VIP switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadVip;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房管理员
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinRole()
        {
            // Join role switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadRole ;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房主播
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinAnchor()
        {
            // Join anchor switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadAnchor;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房房管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinRoomManager()
        {
            // Join room manager switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadRoomManager;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房超管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinSuperManager()
        {
            // Join super manager switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadSuperManager;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房观众
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinAudience()
        {
            // Join audience switch, or false.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadAudience;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房等级
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinMinLevel()
        {
            // Whether join level filtering is on, or false. Note that the join reset sets this to
            // true.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadMinLevel ;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房等级
        /// </summary>
        /// <returns></returns>
        internal string FindReadJoinLevel()
        {
            // Join level string, or null.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.joinItemSetting.ReadLevel;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房屏蔽
        /// </summary>
        /// <returns></returns>
        internal bool FindReadJoinShield()
        {
            // Join shield switch, or false. The join reset sets it to true.
            if(_readSetting == null)
            {
                return false;
            }

            return _readSetting.joinItemSetting.ReadShield;
        }

        /// <summary>
        /// 根据配置信息查找欢迎进房屏蔽词
        /// </summary>
        /// <returns></returns>
        internal string FindReadJoinShieldWords()
        {
            // Join shield words, or null.
            if(_readSetting == null)
            {
                return null;
            }

            return _readSetting.joinItemSetting.ReadShieldWorlds;
        }

        /// <summary>
        /// 根据配置信息查找关注弹幕菜单
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowMenu()
        {
            // Top-level ReadFollow menu flag, or false, the fourth menu in the resets' all-off
            // test.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.ReadFollow;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读激活设置
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowEnable()
        {
            // Follow sub-object's ReadEnable, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadEnable;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读缓存
        /// </summary>
        /// <returns></returns>
        internal int FindReadFollowCache()
        {
            // Follow cache count, or 0. It is copied when follow is the first open menu in a
            // reset's order.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.followItemSetting.ReadCache;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读冷却
        /// </summary>
        /// <returns></returns>
        internal int FindReadFollowCd()
        {
            // Follow cooldown, or 0, copied with the follow cache.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.followItemSetting.ReadCd;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读最小值
        /// </summary>
        /// <returns></returns>
        internal int FindReadFollowLimitMin()
        {
            // Follow minimum, or 0.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.followItemSetting.ReadLimitMin;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读最大值
        /// </summary>
        /// <returns></returns>
        internal int FindReadFollowLimitMax()
        {
            // Follow maximum, or 0.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.followItemSetting.ReadLimitMax;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读格式
        /// </summary>
        /// <returns></returns>
        internal string FindReadFollowFormat()
        {
            // Follow template, or null.
            if (_readSetting == null)
            {
                return null;
            }

            return _readSetting.followItemSetting.ReadFormat;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读包月
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowVip()
        {
            // Follow VIP switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadVip;
        }

        /// <summary>
        /// 根据配置信息查找是否发送感谢关注弹幕
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowThanks()
        {
            // Follow thanks switch, or false without a read model.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadThanks;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读管理员
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowRole()
        {
            // Follow role switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadRole;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读主播
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowAnchor()
        {
            // Follow anchor switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadAnchor;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读房管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowRoomManager()
        {
            // Follow room manager switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadRoomManager;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读超管
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowSuperManager()
        {
            // Follow super manager switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadSuperManager;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读观众
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowAudience()
        {
            // Follow audience switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadAudience;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读等级
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowMinLevel()
        {
            // Whether follow level filtering is on, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadMinLevel;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读等级
        /// </summary>
        /// <returns></returns>
        internal string FindReadFollowLevel()
        {
            // Follow level string, or null.
            if (_readSetting == null)
            {
                return null;
            }

            return _readSetting.followItemSetting.ReadLevel;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读屏蔽
        /// </summary>
        /// <returns></returns>
        internal bool FindReadFollowShield()
        {
            // Follow shield switch, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.followItemSetting.ReadShield;
        }

        /// <summary>
        /// 根据配置信息查找关注朗读屏蔽词
        /// </summary>
        /// <returns></returns>
        internal string FindReadFollowShieldWords()
        {
            // Follow shield words, or null.
            if (_readSetting == null)
            {
                return null;
            }

            return _readSetting.followItemSetting.ReadShieldWorlds;
        }

        /// <summary>
        /// 根据配置信息查找直播公告菜单
        /// </summary>
        /// <returns></returns>
        internal bool FindReadNoticeMenu()
        {
            // Top-level ReadNotice menu flag, or false. It is the last menu checked in every reset
            // chain.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.ReadNotice;
        }

        /// <summary>
        /// 根据配置信息查找直播公告激活设置
        /// </summary>
        /// <returns></returns>
        internal bool FindReadNoticeEnable()
        {
            // Notice sub-object's ReadEnable, or false.
            if (_readSetting == null)
            {
                return false;
            }

            return _readSetting.noticeItemSetting.ReadEnable;
        }

        /// <summary>
        /// 根据配置信息查找直播公告朗读缓存
        /// </summary>
        /// <returns></returns>
        internal int FindReadNoticeCache()
        {
            // Notice cache count, or 0. Other sections copy it only when no earlier menu in their
            // order is open.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.noticeItemSetting.ReadCache;
        }

        /// <summary>
        /// 根据配置信息查找直播公告朗读冷却
        /// </summary>
        /// <returns></returns>
        internal int FindReadNoticeCd()
        {
            // Notice cooldown, or 0, copied with the notice cache.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.noticeItemSetting.ReadCd;
        }

        /// <summary>
        /// 根据配置信息查找直播公告朗读最小值
        /// </summary>
        /// <returns></returns>
        internal int FindReadNoticeLimitMin()
        {
            // Notice minimum, or 0.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.noticeItemSetting.ReadLimitMin;
        }

        /// <summary>
        /// 根据配置信息查找直播公告朗读最大值
        /// </summary>
        /// <returns></returns>
        internal int FindReadNoticeLimitMax()
        {
            // Notice maximum, or 0.
            if (_readSetting == null)
            {
                return 0;
            }

            return _readSetting.noticeItemSetting.ReadLimitMax;
        }

        /// <summary>
        /// 根据配置信息查找直播公告朗读格式
        /// </summary>
        /// <returns></returns>
        internal string FindReadNoticeFormat()
        {
            // Notice template, or null. After a notice reset it is an empty string rather than
            // null.
            if (_readSetting == null)
            {
                return null;
            }

            return _readSetting.noticeItemSetting.ReadFormat;
        }

        /// <summary>
        /// 设置语音播报全局设置为默认值
        /// </summary>
        internal void SetReadSummarySettingsToDefault()
        {
            // No guard of its own: each of the six saves rechecks the read model and summary
            // sub-object, so with either missing nothing changes. ReadDevice is not reset here.
            // The speaker string "3" is stored exactly as written.
            SaveReadTTSServer("Baidu");
            SaveReadSpeaker("3");
            // The Conf defaults are cast to int. If any of them is a floating-point constant the
            // cast drops the fraction, so 50.9 would become 50.
            SaveReadVolume((int)Conf.DanmuConfig.DEFAULT_READ_VOLUME);
            SaveReadSpeed((int)Conf.DanmuConfig.DEFAULT_READ_SPEED);
            SaveReadTone((int)Conf.DanmuConfig.DEFAULT_READ_TONE);
            SaveReadAudio("WaveOut");
        }

        /// <summary>
        /// 设置语音播报弹幕设置为默认值
        /// </summary>
        internal void SetReadDanmuSettingsToDefault()
        {
            // Without the read model or the danmu sub-object the whole reset is skipped, including
            // the cross-section cache and cooldown copying below.
            if (_readSetting == null || _readSetting.danmuItemSetting == null)
            {
                return;
            }
            // The danmu menu and sub-switch are turned off before the checks below. Provided
            // ReadDanmu reads back what was just assigned, the all-off test then sees danmu as
            // closed.
            SaveReadDanmu(false);
            SaveReadDanmuFlag(false);

            //如果弹幕、礼物、进房、关注、公告 都没有开启，则全部设置为默认缓存和冷却.
            if (FindReadDanmuMenu() == false && FindReadGiftMenu() == false && FindReadJoinMenu() == false && FindReadFollowMenu() == false && FindReadNoticeMenu() == false)
            {
                // Example: with gift, join, follow and notice menus all off, all ten cache and
                // cooldown values are rewritten to the two Conf defaults, and the else-if chain
                // below then finds no open menu and changes nothing more.
                SaveReadDanmuCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadDanmuCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadGiftCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadGiftCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadJoinCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadJoinCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadFollowCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadFollowCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadNoticeCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadNoticeCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);
            }

            // Otherwise the danmu section copies cache and cooldown from the first open menu in
            // the order gift, join, follow, notice. Example: gift off and join on with cache 20
            // and cooldown 3 gives danmu cache 20 and cooldown 3, and follow and notice are never
            // consulted.
            if (FindReadGiftMenu() == true)
            {
                SaveReadDanmuCache(FindReadGiftCache());
                SaveReadDanmuCd(FindReadGiftCd());
            }
            else if (FindReadJoinMenu() == true)
            {
                SaveReadDanmuCache(FindReadJoinCache());
                SaveReadDanmuCd(FindReadJoinCd());
            }
            else if (FindReadFollowMenu() == true)
            {
                SaveReadDanmuCache(FindReadFollowCache());
                SaveReadDanmuCd(FindReadFollowCd());
            }
            else if (FindReadNoticeMenu() == true)
            {
                SaveReadDanmuCache(FindReadNoticeCache());
                SaveReadDanmuCd(FindReadNoticeCd());
            }

            // Fixed limits 1 and 15 and a two-token template. These are written whichever branch
            // ran above.
            SaveReadDanmuLimitMin(1);
            SaveReadDanmuLimitMax(15);
            SaveReadDanmuFormat("$sender$:$content$");

            // From here every filter and shield switch is turned off, and the level and
            // shield-word strings are cleared to empty strings, not null.
            SaveReadDanmuVip(false);

            SaveReadDanmuAnchor(false);
            SaveReadDanmuRole(false);
            SaveReadDanmuAudience(false);
            SaveReadDanmuRoomManager(false);
            SaveReadDanmuSuperManager(false);

            SaveReadDanmuMinLevel(false);
            SaveReadDanmuLevel("");

            SaveReadDanmuShield(false);
            SaveReadDanmuShieldWords("");
        }

        /// <summary>
        /// 设置语音播报礼物设置为默认值
        /// </summary>
        internal void SetReadGiftSettingsToDefault()
        {
            // Without the read model or the gift sub-object the reset is skipped. This reset
            // leaves the gift limits, the free and pay switches and the gift value as they are.
            if (_readSetting == null || _readSetting.giftItemSetting == null)
            {
                return;
            }
            // Closing the gift menu first keeps gift from being counted as open in the tests that
            // follow.
            SaveReadGift(false);
            SaveReadGiftFlag(false);

            //如果弹幕、礼物、进房、关注、公告 都没有开启，则全部设置为默认缓存和冷却.
            if (FindReadDanmuMenu() == false && FindReadGiftMenu() == false && FindReadJoinMenu() == false && FindReadFollowMenu() == false && FindReadNoticeMenu() == false)
            {
                // Runs only when all five menus are off. Every section, not just gift, gets the
                // default cache and cooldown, so the next section switched on starts from common
                // values.
                SaveReadDanmuCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadDanmuCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadGiftCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadGiftCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadJoinCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadJoinCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadFollowCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadFollowCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadNoticeCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadNoticeCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);
            }
            // Otherwise the gift section copies from the first open menu in the order danmu, join,
            // follow, notice. Example: danmu on with cache 10 and cooldown 2 makes the gift values
            // 10 and 2, whatever join, follow and notice hold.
            if (FindReadDanmuMenu() == true)
            {
                SaveReadGiftCache(FindReadDanmuCache());
                SaveReadGiftCd(FindReadDanmuCd());
            }
            else if (FindReadJoinMenu() == true)
            {
                SaveReadGiftCache(FindReadJoinCache());
                SaveReadGiftCd(FindReadJoinCd());
            }
            else if (FindReadFollowMenu() == true)
            {
                SaveReadGiftCache(FindReadFollowCache());
                SaveReadGiftCd(FindReadFollowCd());
            }
            else if (FindReadNoticeMenu() == true)
            {
                SaveReadGiftCache(FindReadNoticeCache());
                SaveReadGiftCd(FindReadNoticeCd());
            }


            //朗读格式
            SaveReadGiftFormat("感谢$sender$赠送的$combo$个$gift$");
            //包月观众
            SaveReadGiftVip(false);
            //主播
            SaveReadGiftAnchor(false);
            //管理员
            SaveReadGiftRole(false);
            //观众
            SaveReadGiftAudience(false);
            //房管
            SaveReadGiftRoomManager(false);
            //超管
            SaveReadGiftSuperManager(false);
            //包含等级
            SaveReadGiftMinLevel(false);
            //设置等级
            SaveReadGiftLevel("");
            //屏蔽开关
            SaveReadGiftShield(false);
            //屏蔽词
            SaveReadGiftShieldWords("");
            //礼物合并
            SaveReadGiftMerge(false);
            //礼物接收秒数
            SaveReadGiftMergeSeconds(0);
        }

        /// <summary>
        /// 设置语音播报进房设置为默认值
        /// </summary>
        internal void SetReadJoinSettingsToDefault()
        {
            // Skipped entirely without the read model or the join sub-object.
            if (_readSetting == null || _readSetting.joinItemSetting == null)
            {
                return;
            }
            // Closing the join menu first means the all-off test below only looks at the other
            // four menus' actual state.
            SaveReadJoin(false);
            SaveReadJoinFlag(false);

            //如果弹幕、礼物、进房、关注、公告 都没有开启，则全部设置为默认缓存和冷却.
            if (FindReadDanmuMenu() == false && FindReadGiftMenu() == false && FindReadJoinMenu() == false && FindReadFollowMenu() == false && FindReadNoticeMenu() == false)
            {
                // Reached when no menu is open. All five sections receive DEFAULT_READ_CACHE and
                // DEFAULT_READ_CD together.
                SaveReadDanmuCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadDanmuCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadGiftCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadGiftCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadJoinCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadJoinCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadFollowCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadFollowCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadNoticeCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadNoticeCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);
            }

            // Copy order here is danmu, gift, follow, notice. Example: danmu off, gift on with
            // cooldown 4 makes the join cooldown 4, and follow and notice are ignored.
            if (FindReadDanmuMenu() == true)
            {
                SaveReadJoinCache(FindReadDanmuCache());
                SaveReadJoinCd(FindReadDanmuCd());
            }
            else if (FindReadGiftMenu() == true)
            {
                SaveReadJoinCache(FindReadGiftCache());
                SaveReadJoinCd(FindReadGiftCd());
            }
            else if (FindReadFollowMenu() == true)
            {
                SaveReadJoinCache(FindReadFollowCache());
                SaveReadJoinCd(FindReadFollowCd());
            }
            else if (FindReadNoticeMenu() == true)
            {
                SaveReadJoinCache(FindReadNoticeCache());
                SaveReadJoinCd(FindReadNoticeCd());
            }

            //欢迎进房设置
            SaveReadJoinLimitMin(1);
            // The join limits become 1 and 15 regardless of where cache and cooldown came from.
            SaveReadJoinLimitMax(15);
            // Join template reset to a literal with a $sender$ token.
            SaveReadJoinFormat("欢迎$sender$进入房间");

            // Most filters are switched off, but two lines further down differ from the other
            // resets: join level filtering and the join shield are both turned on, each with an
            // empty string value.
            SaveReadJoinVip(false);
            //主播
            SaveReadJoinAnchor(false);
            //管理员
            SaveReadJoinRole(false);
            //观众
            SaveReadJoinAudience(false);
            //房管
            SaveReadJoinRoomManager(false);
            //超管
            SaveReadJoinSuperManager(false);
            //等级开关
            SaveReadJoinMinLevel(true);
            //设置等级
            SaveReadJoinLevel("");
            //屏蔽开关
            SaveReadJoinShield(true);
            //屏蔽词
            SaveReadJoinShieldWords("");
        }

        /// <summary>
        /// 设置语音播报关注设置为默认值
        /// </summary>
        internal void SetReadFollowSettingsToDefault()
        {
            // Skipped entirely without the read model or the follow sub-object.
            if (_readSetting == null || _readSetting.followItemSetting == null)
            {
                return;
            }

            // Closing the follow menu and sub-switch first keeps follow out of the open-menu tests
            // below.
            SaveReadFollow(false);
            SaveReadFollowFlag(false);

            //如果弹幕、礼物、进房、关注、公告 都没有开启，则全部设置为默认缓存和冷却.
            if (FindReadDanmuMenu() == false && FindReadGiftMenu() == false && FindReadJoinMenu() == false && FindReadFollowMenu() == false && FindReadNoticeMenu() == false)
            {
                // Reached only when every menu is off. All sections get the two Conf defaults.
                SaveReadDanmuCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadDanmuCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadGiftCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadGiftCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadJoinCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadJoinCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadFollowCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadFollowCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadNoticeCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadNoticeCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);
            }

            // Copy order here is danmu, gift, join, notice. Example: only the notice menu open
            // with cache 30 gives the follow section cache 30 and the notice cooldown.
            if (FindReadDanmuMenu() == true)
            {
                SaveReadFollowCache(FindReadDanmuCache());
                SaveReadFollowCd(FindReadDanmuCd());
            }
            else if (FindReadGiftMenu() == true)
            {
                SaveReadFollowCache(FindReadGiftCache());
                SaveReadFollowCd(FindReadGiftCd());
            }
            else if (FindReadJoinMenu() == true)
            {
                SaveReadFollowCache(FindReadJoinCache());
                SaveReadFollowCd(FindReadJoinCd());
            }
            else if (FindReadNoticeMenu() == true)
            {
                SaveReadFollowCache(FindReadNoticeCache());
                SaveReadFollowCd(FindReadNoticeCd());
            }

            //关注参数设置
            SaveReadFollowLimitMin(1);
            // Limits 1 and 15, the same pair the danmu and join resets use.
            SaveReadFollowLimitMax(15);
            // Follow template reset to a literal containing a $sender$ token. The follow thanks
            // switch is not reset by this method.
            SaveReadFollowFormat("感谢$sender$的关注");

            //包月观众
            SaveReadFollowVip(false);
            //主播
            SaveReadFollowAnchor(false);
            //管理员
            SaveReadFollowRole(false);
            //观众
            SaveReadFollowAudience(false);
            //房管
            SaveReadFollowRoomManager(false);
            //超管
            SaveReadFollowSuperManager(false);
            //等级开关
            SaveReadFollowMinLevel(false);
            //设置等级
            SaveReadFollowLevel("");
            //屏蔽开关
            SaveReadFollowShield(false);
            //屏蔽词
            SaveReadFollowShieldWords("");
        }

        /// <summary>
        /// 设置语音播报公告设置为默认值
        /// </summary>
        internal void SetReadNoticeSettingsToDefault()
        {
            // Skipped entirely without the read model or the notice sub-object.
            if (_readSetting == null || _readSetting.noticeItemSetting == null)
            {
                return;
            }

            // Closing the notice menu and sub-switch first makes the notice section count as
            // closed below.
            SaveReadNotice(false);
            SaveReadNoticeFlag(false);

            //如果弹幕、礼物、进房、关注、公告 都没有开启，则全部设置为默认缓存和冷却.
            if (FindReadDanmuMenu() == false && FindReadGiftMenu() == false && FindReadJoinMenu() == false && FindReadFollowMenu() == false && FindReadNoticeMenu() == false)
            {
                // When no menu is open, all five sections get the default cache and cooldown, the
                // same block as in the other four resets.
                SaveReadDanmuCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadDanmuCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadGiftCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadGiftCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadJoinCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadJoinCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadFollowCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadFollowCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);

                SaveReadNoticeCache((int)Conf.DanmuConfig.DEFAULT_READ_CACHE);
                SaveReadNoticeCd((int)Conf.DanmuConfig.DEFAULT_READ_CD);
            }

            // Copy order here is danmu, gift, join, follow. Example: danmu and gift both open
            // means only danmu's values are copied, because the chain stops at the first match.
            if (FindReadDanmuMenu() == true)
            {
                SaveReadNoticeCache(FindReadDanmuCache());
                SaveReadNoticeCd(FindReadDanmuCd());
            }
            else if (FindReadGiftMenu() == true)
            {
                SaveReadNoticeCache(FindReadGiftCache());
                SaveReadNoticeCd(FindReadGiftCd());
            }
            else if (FindReadJoinMenu() == true)
            {
                SaveReadNoticeCache(FindReadJoinCache());
                SaveReadNoticeCd(FindReadJoinCd());
            }
            else if (FindReadFollowMenu() == true)
            {
                SaveReadNoticeCache(FindReadFollowCache());
                SaveReadNoticeCd(FindReadFollowCd());
            }

            //直播公告
            SaveReadNoticeLimitMin(1);
            // Notice limits 1 and 15, matching the other sections.
            SaveReadNoticeLimitMax(15);
            // The notice template is cleared to an empty string rather than set to sample text.
            SaveReadNoticeFormat("");
        }


        #region 语音播报弹幕
        /// <summary>
        /// 保存感谢礼物开关
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveSpeakGiftFlag(bool flag)
        {
            // The gift thanks switch sits on thanksSetting, which also holds the follow and join
            // fields below. Either the speak model or thanksSetting being null drops the call.
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGift != flag)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGift = flag;
            }
        }

        /// <summary>
        /// Stores the gift thanks template. SetSpeakGiftToDefault passes its default through
        /// CalabashTools.Encrypt.TEXT before calling this, while direct callers pass whatever text
        /// they have.
        /// </summary>
        internal void SaveSpeakGiftFormat(string format)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftFormat != format)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftFormat = format;
            }
        }
        
        /// <summary>
        /// Merge window for gift thanks, stored without a range check. The gift default writes 0.
        /// </summary>
        internal void SaveSpeakGiftMergeSecond(int mergeSecond)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftMergeSecond != mergeSecond)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftMergeSecond = mergeSecond;
            }
        }

        /// <summary>
        /// Gift thanks cooldown, written only when it changes. The default is 5.
        /// </summary>
        internal void SaveSpeakGiftCoolDown(int coolDown)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftCoolDown != coolDown)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftCoolDown = coolDown;
            }
        }

        /// <summary>
        /// Switch for appending a random suffix to gift thanks. The suffix source is set by the two
        /// methods that follow.
        /// </summary>
        internal void SaveSpeakIsGiftRandomSuffix(bool isRandomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftRandomSuffix != isRandomSuffix)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftRandomSuffix = isRandomSuffix;
            }
        }

        /// <summary>
        /// Key naming the random suffix source for gift thanks. The default passes through
        /// CalabashTools.Encrypt.TEXT like the template.
        /// </summary>
        internal void SaveSpeakGiftRandomSuffixKey(string randomSuffixKey)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftRandomSuffixKey != randomSuffixKey)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftRandomSuffixKey = randomSuffixKey;
            }
        }

        /// <summary>
        /// The suffix text itself for gift thanks. No default method in this class resets it.
        /// </summary>
        internal void SaveSpeakGiftRandomSuffix(string randomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftRandomSuffix != randomSuffix)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftRandomSuffix = randomSuffix;
            }
        }

        /// <summary>
        /// Gift thanks VIP switch, assigned only when different.
        /// </summary>
        internal void SaveSpeakIsGiftVip(bool isVip)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftVip != isVip)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftVip = isVip;
            }
        }

        /// <summary>
        /// Gift thanks role switch, using the same compare-then-assign pattern.
        /// </summary>
        internal void SaveSpeakIsGiftRole(bool isRole)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftRole != isRole)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftRole = isRole;
            }
        }

        /// <summary>
        /// Gift thanks manager switch.
        /// </summary>
        internal void SaveSpeakIsGiftManager(bool isManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftManager != isManager)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftManager = isManager;
            }
        }

        /// <summary>
        /// Gift thanks super manager switch.
        /// </summary>
        internal void SaveSpeakIsGiftSuperManager(bool isSuperManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftSuperManager != isSuperManager)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftSuperManager = isSuperManager;
            }
        }

        /// <summary>
        /// Gift thanks audience switch.
        /// </summary>
        internal void SaveSpeakIsGiftAudience(bool isAudience)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftAudience != isAudience)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftAudience = isAudience;
            }
        }

        /// <summary>
        /// Turns gift thanks level filtering on or off. The level text is saved separately as a
        /// string.
        /// </summary>
        internal void SaveSpeakIsGiftMinLevel(bool isMinLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksGiftMinLevel != isMinLevel)
            {
                _speakSetting.thanksSetting.SpeakIsThanksGiftMinLevel = isMinLevel;
            }
        }

        /// <summary>
        /// Gift thanks minimum level as a string. The default stores string.Empty.
        /// </summary>
        internal void SaveSpeakGiftMinLevel(string minLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksGiftMinLevel != minLevel)
            {
                _speakSetting.thanksSetting.SpeakThanksGiftMinLevel = minLevel;
            }
        }

        /// <summary>
        /// Pay-gift thanks switch, stored in IsThankPayGift. SetSpeakGiftToDefault does not reset
        /// it.
        /// </summary>
        internal void SaveSpeakPayGift(bool isPayGift)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.IsThankPayGift != isPayGift)
            {
                _speakSetting.thanksSetting.IsThankPayGift = isPayGift;
            }
        }

        /// <summary>
        /// 保存感谢关注开关
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveSpeakFollowFlag(bool flag)
        {
            // Follow thanks switch on the same thanksSetting object the gift fields use.
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollow != flag)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollow = flag;
            }
        }

        /// <summary>
        /// Follow thanks template text. The default passes through CalabashTools.Encrypt.TEXT
        /// first.
        /// </summary>
        internal void SaveSpeakFollowFormat(string format)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksFollowFormat != format)
            {
                _speakSetting.thanksSetting.SpeakThanksFollowFormat = format;
            }
        }

        /// <summary>
        /// Follow thanks cooldown, written only on change. The default is 5, the same as gift and
        /// join.
        /// </summary>
        internal void SaveSpeakFollowCoolDown(int coolDown)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksFollowCoolDown != coolDown)
            {
                _speakSetting.thanksSetting.SpeakThanksFollowCoolDown = coolDown;
            }
        }

        /// <summary>
        /// Random suffix switch for follow thanks.
        /// </summary>
        internal void SaveSpeakIsFollowRandomSuffix(bool isRandomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowRandomSuffix != isRandomSuffix)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowRandomSuffix = isRandomSuffix;
            }
        }

        /// <summary>
        /// Random suffix source key for follow thanks.
        /// </summary>
        internal void SaveSpeakFollowRandomSuffixKey(string randomSuffixKey)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksFollowRandomSuffixKey != randomSuffixKey)
            {
                _speakSetting.thanksSetting.SpeakThanksFollowRandomSuffixKey = randomSuffixKey;
            }
        }

        /// <summary>
        /// Follow thanks suffix text, left untouched by SetSpeakFollowToDefault.
        /// </summary>
        internal void SaveSpeakFollowRandomSuffix(string randomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksFollowRandomSuffix != randomSuffix)
            {
                _speakSetting.thanksSetting.SpeakThanksFollowRandomSuffix = randomSuffix;
            }
        }

        /// <summary>
        /// Follow-only filter switch, with no gift or join counterpart in this class.
        /// </summary>
        internal void SaveSpeakIsFollowFilter(bool isFilter)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowFilter != isFilter)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowFilter = isFilter;
            }
        }

        /// <summary>
        /// Follow thanks role switch.
        /// </summary>
        internal void SaveSpeakIsFollowRole(bool isRole)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowRole != isRole)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowRole = isRole;
            }
        }

        /// <summary>
        /// Follow thanks manager switch.
        /// </summary>
        internal void SaveSpeakIsFollowManager(bool isManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowManager != isManager)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowManager = isManager;
            }
        }

        /// <summary>
        /// Follow thanks super manager switch.
        /// </summary>
        internal void SaveSpeakIsFollowSuperManager(bool isSuperManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowSuperManager != isSuperManager)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowSuperManager = isSuperManager;
            }
        }

        /// <summary>
        /// Follow thanks audience switch.
        /// </summary>
        internal void SaveSpeakIsFollowAudience(bool isAudience)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowAudience != isAudience)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowAudience = isAudience;
            }
        }

        /// <summary>
        /// Follow thanks level filtering switch.
        /// </summary>
        internal void SaveSpeakIsFollowMinLevel(bool isMinLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsThanksFollowMinLevel != isMinLevel)
            {
                _speakSetting.thanksSetting.SpeakIsThanksFollowMinLevel = isMinLevel;
            }
        }

        /// <summary>
        /// Follow thanks minimum level as a string, reset to string.Empty.
        /// </summary>
        internal void SaveSpeakFollowMinLevel(string minLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakThanksFollowMinLevel != minLevel)
            {
                _speakSetting.thanksSetting.SpeakThanksFollowMinLevel = minLevel;
            }
        }

        /// <summary>
        /// 保存欢迎进房开关
        /// </summary>
        /// <param name="flag"></param>
        internal void SaveSpeakJoinFlag(bool flag)
        {
            // Welcome-on-join switch. It shares thanksSetting with the gift and follow fields.
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoin != flag)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoin = flag;
            }
        }

        /// <summary>
        /// Welcome template text. Its default also goes through CalabashTools.Encrypt.TEXT.
        /// </summary>
        internal void SaveSpeakJoinFormat(string format)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakWelcomeJoinFormat != format)
            {
                _speakSetting.thanksSetting.SpeakWelcomeJoinFormat = format;
            }
        }

        /// <summary>
        /// Welcome cooldown, written only on change. The default is 5.
        /// </summary>
        internal void SaveSpeakJoinCoolDown(int coolDown)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakWelcomeJoinCoolDown != coolDown)
            {
                _speakSetting.thanksSetting.SpeakWelcomeJoinCoolDown = coolDown;
            }
        }

        /// <summary>
        /// Random suffix switch for the welcome message.
        /// </summary>
        internal void SaveSpeakIsJoinRandomSuffix(bool isRandomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinRandomSuffix != isRandomSuffix)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinRandomSuffix = isRandomSuffix;
            }
        }

        /// <summary>
        /// Random suffix source key for the welcome message.
        /// </summary>
        internal void SaveSpeakJoinRandomSuffixKey(string randomSuffixKey)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffixKey != randomSuffixKey)
            {
                _speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffixKey = randomSuffixKey;
            }
        }

        /// <summary>
        /// Welcome suffix text, which SetSpeakJoinToDefault does not reset.
        /// </summary>
        internal void SaveSpeakJoinRandomSuffix(string randomSuffix)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffix != randomSuffix)
            {
                _speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffix = randomSuffix;
            }
        }

        /// <summary>
        /// Welcome VIP switch.
        /// </summary>
        internal void SaveSpeakIsJoinVip(bool isVip)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinVip != isVip)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinVip = isVip;
            }
        }

        /// <summary>
        /// Welcome role switch.
        /// </summary>
        internal void SaveSpeakIsJoinRole(bool isRole)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinRole != isRole)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinRole = isRole;
            }
        }

        /// <summary>
        /// Welcome manager switch.
        /// </summary>
        internal void SaveSpeakIsJoinManager(bool isManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinManager != isManager)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinManager = isManager;
            }
        }

        /// <summary>
        /// Welcome super manager switch.
        /// </summary>
        internal void SaveSpeakIsJoinSuperManager(bool isSuperManager)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinSuperManager != isSuperManager)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinSuperManager = isSuperManager;
            }
        }

        /// <summary>
        /// Welcome audience switch.
        /// </summary>
        internal void SaveSpeakIsJoinAudience(bool isAudience)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinAudience != isAudience)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinAudience = isAudience;
            }
        }

        /// <summary>
        /// Welcome level filtering switch.
        /// </summary>
        internal void SaveSpeakIsJoinMinLevel(bool isMinLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakIsWelcomeJoinMinLevel != isMinLevel)
            {
                _speakSetting.thanksSetting.SpeakIsWelcomeJoinMinLevel = isMinLevel;
            }
        }

        /// <summary>
        /// Welcome minimum level as a string, reset to string.Empty.
        /// </summary>
        internal void SaveSpeakJoinMinLevel(string minLevel)
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return;
            }

            if (_speakSetting.thanksSetting.SpeakWelcomeJoinMinLevel != minLevel)
            {
                _speakSetting.thanksSetting.SpeakWelcomeJoinMinLevel = minLevel;
            }
        }
        #endregion

        #region 语音播报内容串读
        /// <summary>
        /// Content path on contentSetting. It is checked separately from thanksSetting, so a
        /// missing thanks object does not block this save.
        /// </summary>
        internal void SaveSpeakContentPath(string contentPath)
        {
            if (_speakSetting == null || _speakSetting.contentSetting == null)
            {
                return;
            }

            if (_speakSetting.contentSetting.SpeakContentPath != contentPath)
            {
                _speakSetting.contentSetting.SpeakContentPath = contentPath;
            }
        }

        /// <summary>
        /// Random suffix switch for content reading, stored on contentSetting.
        /// </summary>
        internal void SaveSpeakContentRandSuf( bool isRandSuf)
        {
            if (_speakSetting == null || _speakSetting.contentSetting == null)
            {
                return;
            }

            if (_speakSetting.contentSetting.IsContentRandSuf != isRandSuf)
            {
                _speakSetting.contentSetting.IsContentRandSuf = isRandSuf;
            }
        }
        #endregion

        #region 语音播报随手说
        /// <summary>
        /// Manual speak text on manualSetting. The whole string is replaced whenever it differs.
        /// </summary>
        internal void SaveSpeakManualContent(string manualContent)
        {
            if (_speakSetting == null || _speakSetting.manualSetting == null)
            {
                return;
            }

            if (_speakSetting.manualSetting.SpeakManualContent != manualContent)
            {
                _speakSetting.manualSetting.SpeakManualContent = manualContent;
            }
        }
        #endregion

        #region 语音播报语音文件输出设置
        /// <summary>
        /// Output path for recorded speech on recordSetting. The path is stored as text and not
        /// checked for existence here.
        /// </summary>
        internal void SaveSpeakRecordPath(string recordPath)
        {
            if (_speakSetting == null || _speakSetting.recordSetting == null)
            {
                return;
            }

            if (_speakSetting.recordSetting.SpeakRecordPath != recordPath)
            {
                _speakSetting.recordSetting.SpeakRecordPath = recordPath;
            }
        }

        #endregion

        #region 初始化默认值
        /// <summary>
        /// Resets gift thanks to off, cooldown 5, merge 0, no random suffix, every role filter off
        /// and an empty minimum level. The suffix text and the pay-gift flag keep their current
        /// values. Each call rechecks the speak model, so with it missing nothing changes.
        /// </summary>
        internal void SetSpeakGiftToDefault()
        {
            SaveSpeakGiftFlag(false);
            // The template and suffix key are passed through CalabashTools.Encrypt.TEXT, so the
            // stored values are that call's results rather than the literals shown.
            SaveSpeakGiftFormat(CalabashTools.Encrypt.TEXT("感谢$sender$赠送了$num$个$gift$ $combo$ $random$"));
            SaveSpeakGiftCoolDown(5);
            SaveSpeakGiftMergeSecond(0);
            SaveSpeakIsGiftRandomSuffix(false);
            SaveSpeakGiftRandomSuffixKey(CalabashTools.Encrypt.TEXT("常用成语"));
            SaveSpeakIsGiftVip(false);
            SaveSpeakIsGiftRole(false);
            SaveSpeakIsGiftManager(false);
            SaveSpeakIsGiftSuperManager(false);
            SaveSpeakIsGiftAudience(false);
            SaveSpeakIsGiftMinLevel(false);
            SaveSpeakGiftMinLevel(string.Empty);
        }

        /// <summary>
        /// Resets follow thanks to off, cooldown 5 and no random suffix, with the filter and every
        /// role switch off and an empty level. The follow suffix text is left alone.
        /// </summary>
        internal void SetSpeakFollowToDefault()
        {
            SaveSpeakFollowFlag(false);
            SaveSpeakFollowFormat(CalabashTools.Encrypt.TEXT("感谢$sender$关注了我的直播间"));
            SaveSpeakFollowCoolDown(5);
            SaveSpeakIsFollowRandomSuffix(false);
            SaveSpeakFollowRandomSuffixKey(CalabashTools.Encrypt.TEXT("常用成语"));
            SaveSpeakIsFollowFilter(false);
            SaveSpeakIsFollowRole(false);
            SaveSpeakIsFollowManager(false);
            SaveSpeakIsFollowSuperManager(false);
            SaveSpeakIsFollowAudience(false);
            SaveSpeakIsFollowMinLevel(false);
            SaveSpeakFollowMinLevel(string.Empty);
        }

        /// <summary>
        /// Resets the welcome message to off, cooldown 5 and no random suffix, with all role
        /// switches off and an empty level. The welcome suffix text is left alone.
        /// </summary>
        internal void SetSpeakJoinToDefault()
        {
            SaveSpeakJoinFlag(false);
            SaveSpeakJoinFormat(CalabashTools.Encrypt.TEXT("欢迎$sender$进入我的直播间"));
            SaveSpeakJoinCoolDown(5);
            SaveSpeakIsJoinRandomSuffix(false);
            SaveSpeakJoinRandomSuffixKey(CalabashTools.Encrypt.TEXT("常用成语"));
            SaveSpeakIsJoinVip(false);
            SaveSpeakIsJoinRole(false);
            SaveSpeakIsJoinManager(false);
            SaveSpeakIsJoinSuperManager(false);
            SaveSpeakIsJoinAudience(false);
            SaveSpeakIsJoinMinLevel(false);
            SaveSpeakJoinMinLevel(string.Empty);
        }
        #endregion

        #region 查询直播弹幕

        /// <summary>
        /// Gift thanks switch, or false when the speak model or thanksSetting is missing.
        /// </summary>
        internal bool FindSpeakGiftFlag()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGift;
        }

        /// <summary>
        /// Gift thanks template as stored, including whatever CalabashTools.Encrypt.TEXT produced
        /// for the default, or null.
        /// </summary>
        internal string FindSpeakGiftFormat()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftFormat;
        }

        /// <summary>
        /// Gift merge seconds, or 0, which a caller cannot tell apart from the default value.
        /// </summary>
        internal int FindSpeakGiftMergeSecond()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return 0;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftMergeSecond;
        }

        /// <summary>
        /// Gift thanks cooldown, or 0 when the settings are missing.
        /// </summary>
        internal int FindSpeakGiftCoolDown()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return 0;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftCoolDown;
        }

         /// <summary>
         /// Gift random suffix switch, or false.
         /// </summary>
         internal bool FindSpeakIsGiftRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftRandomSuffix;
        }

        /// <summary>
        /// Gift random suffix key, or null.
        /// </summary>
        internal string FindSpeakGiftRandomSuffixKey()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftRandomSuffixKey;
        }

        /// <summary>
        /// Gift random suffix text, or null.
        /// </summary>
        internal string FindSpeakGiftRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftRandomSuffix;
        }

        /// <summary>
        /// Gift thanks VIP switch, or false.
        /// </summary>
        internal bool FindSpeakIsGiftVip()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftVip;
        }

        /// <summary>
        /// Gift thanks role switch, or false.
        /// </summary>
        internal bool FindSpeakIsGiftRole()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftRole;
        }

        /// <summary>
        /// Gift thanks manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsGiftManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftManager;
        }

        /// <summary>
        /// Gift thanks super manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsGiftSuperManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftSuperManager;
        }

        /// <summary>
        /// Gift thanks audience switch, or false.
        /// </summary>
        internal bool FindSpeakIsGiftAudience()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftAudience;
        }

        /// <summary>
        /// Whether gift thanks level filtering is on, or false.
        /// </summary>
        internal bool FindSpeakIsGiftMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksGiftMinLevel;
        }

        /// <summary>
        /// Gift thanks minimum level string, or null. After a default reset it is string.Empty.
        /// </summary>
        internal string FindSpeakGiftMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksGiftMinLevel;
        }

        /// <summary>
        /// Pay-gift thanks switch, or false.
        /// </summary>
        internal bool FindSpeakThankPayGift()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.IsThankPayGift;
        }

        /// <summary>
        /// Follow thanks switch, or false.
        /// </summary>
        internal bool FindSpeakFollowFlag()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollow;
        }

        /// <summary>
        /// Follow thanks template, or null.
        /// </summary>
        internal string FindSpeakFollowFormat()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksFollowFormat;
        }

        /// <summary>
        /// Follow thanks cooldown, or 0.
        /// </summary>
        internal int FindSpeakFollowCoolDown()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return 0;
            }

            return _speakSetting.thanksSetting.SpeakThanksFollowCoolDown;
        }

        /// <summary>
        /// Follow random suffix switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowRandomSuffix;
        }

        /// <summary>
        /// Follow random suffix key, or null.
        /// </summary>
        internal string FindSpeakFollowRandomSuffixKey()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksFollowRandomSuffixKey;
        }

        /// <summary>
        /// Follow random suffix text, or null.
        /// </summary>
        internal string FindSpeakFollowRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksFollowRandomSuffix;
        }

        /// <summary>
        /// Follow filter switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowFilter()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowFilter;
        }

        /// <summary>
        /// Follow thanks role switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowRole()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowRole;
        }

        /// <summary>
        /// Follow thanks manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowManager;
        }

        /// <summary>
        /// Follow thanks super manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowSuperManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowSuperManager;
        }

        /// <summary>
        /// Follow thanks audience switch, or false.
        /// </summary>
        internal bool FindSpeakIsFollowAudience()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowAudience;
        }

        /// <summary>
        /// Whether follow thanks level filtering is on, or false.
        /// </summary>
        internal bool FindSpeakIsFollowMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsThanksFollowMinLevel;
        }

        /// <summary>
        /// Follow thanks minimum level string, or null.
        /// </summary>
        internal string FindSpeakFollowMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakThanksFollowMinLevel;
        }

        /// <summary>
        /// Welcome switch, or false.
        /// </summary>
        internal bool FindSpeakJoinFlag()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoin;
        }

        /// <summary>
        /// Welcome template, or null.
        /// </summary>
        internal string FindSpeakJoinFormat()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakWelcomeJoinFormat;
        }

        /// <summary>
        /// Welcome cooldown, or 0.
        /// </summary>
        internal int FindSpeakJoinCoolDown()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return 0;
            }

            return _speakSetting.thanksSetting.SpeakWelcomeJoinCoolDown;
        }

        /// <summary>
        /// Welcome random suffix switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinRandomSuffix;
        }

        /// <summary>
        /// Welcome random suffix key, or null.
        /// </summary>
        internal string FindSpeakJoinRandomSuffixKey()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffixKey;
        }

        /// <summary>
        /// Welcome random suffix text, or null.
        /// </summary>
        internal string FindSpeakJoinRandomSuffix()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakWelcomeJoinRandomSuffix;
        }

        /// <summary>
        /// Welcome VIP switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinVip()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinVip;
        }

        /// <summary>
        /// Welcome role switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinRole()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinRole;
        }

        /// <summary>
        /// Welcome manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinManager;
        }

        /// <summary>
        /// Welcome super manager switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinSuperManager()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinSuperManager;
        }

        /// <summary>
        /// Welcome audience switch, or false.
        /// </summary>
        internal bool FindSpeakIsJoinAudience()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinAudience;
        }

        /// <summary>
        /// Whether welcome level filtering is on, or false.
        /// </summary>
        internal bool FindSpeakIsJoinMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return false;
            }

            return _speakSetting.thanksSetting.SpeakIsWelcomeJoinMinLevel;
        }

        /// <summary>
        /// Welcome minimum level string, or null.
        /// </summary>
        internal string FindSpeakJoinMinLevel()
        {
            if (_speakSetting == null || _speakSetting.thanksSetting == null)
            {
                return null;
            }

            return _speakSetting.thanksSetting.SpeakWelcomeJoinMinLevel;
        }
        #endregion

        #region 查询语音播报内容串读
        /// <summary>
        /// Content path, or null when the speak model or contentSetting is missing.
        /// </summary>
        internal string FindSpeakContentPath()
        {
            if (_speakSetting == null || _speakSetting.contentSetting == null)
            {
                return null;
            }

            return _speakSetting.contentSetting.SpeakContentPath;
        }

        /// <summary>
        /// Content random suffix switch, or false.
        /// </summary>
        internal bool FindSpeakContentRandSuf()
        {
            if (_speakSetting == null || _speakSetting.contentSetting == null)
            {
                return false;
            }

            return _speakSetting.contentSetting.IsContentRandSuf;
        }
        #endregion

        #region 查询语音播报随手说
        /// <summary>
        /// Manual speak text, or null when manualSetting is missing.
        /// </summary>
        internal string FindSpeakManualContent()
        {
            if (_speakSetting == null || _speakSetting.manualSetting == null)
            {
                return null;
            }

            return _speakSetting.manualSetting.SpeakManualContent;
        }

        #endregion

        #region 查询语音播报输出设置
        /// <summary>
        /// Recording output path, or null when recordSetting is missing.
        /// </summary>
        internal string FindSpeakRecordPath()
        {
            if (_speakSetting == null || _speakSetting.recordSetting == null)
            {
                return null;
            }

            return _speakSetting.recordSetting.SpeakRecordPath;
        }
        #endregion


        /// <summary>
        /// 设置大亨榜内容
        /// </summary>
        /// <param name="content">大亨榜内容</param>
        internal void SaveTycoonContent(string content)
        {
            // Requires an already parsed tycoonSetting as well as the model. If either is missing
            // the new content is dropped rather than stored.
            if (_tycoonSetting == null || _tycoonSetting.tycoonSetting == null)
            {
                return;
            }

            // The raw text is compared first, so re-saving identical JSON skips both the
            // assignment and the re-parse.
            if (_tycoonSetting.tycoonContent != content)
            {
                _tycoonSetting.tycoonContent = content;
                // The text is updated before it is parsed, and the parsed object replaces the old
                // one, so tycoonContent and tycoonSetting describe the same JSON after a
                // successful call.
                _tycoonSetting.tycoonSetting = CalabashTools.SerializeJson<Model.TycoonSettingModel.TycoonSetting>.Instance(content);
            }
        }

        /// <summary>
        /// 获取大亨榜内容
        /// </summary>
        /// <returns>内容</returns>
        internal string FindTycoonContent()
        {
            // Returns the raw JSON text as last stored, or null without a model. The parsed form
            // is not consulted.
            if (_tycoonSetting == null)
            {
                return null;
            }

            return _tycoonSetting.tycoonContent;
        }

        /// <summary>
        /// 修改桌面弹幕绑定项
        /// </summary>
        /// <param name="list">绑定项Json</param>
        internal void SaveDesktopList(string list)
        {
            // Like the tycoon save, this needs the parsed desktopListSetting to exist already.
            // Otherwise the new list text is ignored.
            if (_desktopSetting == null || _desktopSetting.desktopListSetting == null)
            {
                return;
            }

            // The raw JSON is the comparison key. Only a textual change triggers the re-parse into
            // desktopListSetting.
            if (_desktopSetting.desktopListContent != list)
            {
                _desktopSetting.desktopListContent = list;
                _desktopSetting.desktopListSetting = CalabashTools.SerializeJson<Model.DesktopSettingModel.ItemDesktopListSetting>.Instance(list);
            }
        }

        /// <summary>
        /// 获取桌面弹幕绑定项
        /// </summary>
        /// <returns>绑定项Json</returns>
        internal string FindDesktopList()
        {
            // Null when the model is missing or its text has never been set; otherwise the raw
            // JSON string.
            if (_desktopSetting == null || _desktopSetting.desktopListContent == null)
            {
                return null;
            }

            return _desktopSetting.desktopListContent;
        }

        /// <summary>
        /// 添加桌面弹幕项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool AddDesktopListItem(string tabItemName)
        {
            // Null or empty names are rejected with false before the model is consulted.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_desktopSetting == null)
            {
                return false;
            }

            // The model decides whether the add succeeds, for example on a duplicate name, and its
            // result is passed back unchanged.
            return _desktopSetting.AddDesktopListItem(tabItemName);
        }

        /// <summary>
        /// 删除桌面弹幕项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool RemoveDesktopListItem(string tabItemName)
        {
            // The same empty-name guard as the add path returns false without touching the model.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_desktopSetting == null)
            {
                return false;
            }

            // Returns the model's own result for the removal.
            return _desktopSetting.RemoveDesktopListItem(tabItemName);
        }

        /// <summary>
        /// 保存OBS绑定项
        /// </summary>
        /// <param name="list">绑定项Json</param>
        internal void SaveOBSList(string list)
        {
            // Needs both the OBS model and its parsed list. A null parsed list means the new text
            // is not stored.
            if (_obsSetting == null || _obsSetting.obsListSetting == null)
            {
                return;
            }

            // A changed JSON string is stored first and then parsed into obsListSetting, keeping
            // the text and object in step.
            if (_obsSetting.obsListContent != list)
            {
                _obsSetting.obsListContent = list;
                _obsSetting.obsListSetting = CalabashTools.SerializeJson<Model.ObsSettingModel.ItemObsListSetting>.Instance(list);
            }
        }

        /// <summary>
        /// 查找OBS绑定项
        /// </summary>
        /// <returns>绑定项Json</returns>
        internal string FindOBSList()
        {
            // Raw OBS list JSON, or null when the model or its text is missing.
            if (_obsSetting == null || _obsSetting.obsListContent == null)
            {
                return null;
            }

            return _obsSetting.obsListContent;
        }

        /// <summary>
        /// 添加OBS绑定项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool AddOBSListItem(string tabItemName)
        {
            // An empty or null tab name gives false. Otherwise AddObsListItem's result is
            // returned.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_obsSetting == null)
            {
                return false;
            }

            return _obsSetting.AddObsListItem(tabItemName);
        }

        /// <summary>
        /// 删除OBS绑定项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool RemoveOBSListItem(string tabItemName)
        {
            // Empty or null names are refused. The removal result comes from the OBS model.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_obsSetting == null)
            {
                return false;
            }

            return _obsSetting.RemoveObsListItem(tabItemName);
        }


        /// <summary>
        /// 保存全屏绑定项
        /// </summary>
        /// <param name="list">绑定项Json</param>
        internal void SaveFullList(string list)
        {
            // The full screen counterpart of SaveOBSList, needing an existing parsed list before
            // it accepts new text.
            if (_fullScreenSetting == null || _fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }

            // Only a change in the raw text triggers the store and the parse into
            // fullScreenListSetting.
            if (_fullScreenSetting.fullScreenListContent != list)
            {
                _fullScreenSetting.fullScreenListContent = list;
                _fullScreenSetting.fullScreenListSetting = CalabashTools.SerializeJson<Model.FullScreenSettingModel.ItemFullScreenListSetting>.Instance(list);
            }
        }

        /// <summary>
        /// 查找全屏绑定项
        /// </summary>
        /// <returns>绑定项Json</returns>
        internal string FindFullList()
        {
            // Raw full screen list JSON, or null.
            if (_fullScreenSetting == null || _fullScreenSetting.fullScreenListContent == null)
            {
                return null;
            }

            return _fullScreenSetting.fullScreenListContent;
        }

        /// <summary>
        /// 添加全屏绑定项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool AddFullListItem(string tabItemName)
        {
            // Empty names are refused. The add result comes from AddFullListItem on the model.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_fullScreenSetting == null)
            {
                return false;
            }

            return _fullScreenSetting.AddFullListItem(tabItemName);
        }

        /// <summary>
        /// 删除全屏绑定项
        /// </summary>
        /// <param name="tabItemName">标签名</param>
        /// <returns></returns>
        internal bool RemoveFullListItem(string tabItemName)
        {
            // Empty names are refused. The model method called here is RemoveFullScreenListItem.
            if (string.IsNullOrEmpty(tabItemName))
            {
                return false;
            }

            if (_fullScreenSetting == null)
            {
                return false;
            }

            return _fullScreenSetting.RemoveFullScreenListItem(tabItemName);
        }

        /// <summary>
        /// 保存黑名单路径
        /// </summary>
        /// <param name="blacklistPath">黑名单路径</param> 
        internal void SaveBlacklistPath(string blacklistPath)
        {
            // Stores the blacklist path only when it changes. No file check happens here.
            if (_blacklistSetting == null)
            {
                return;
            }

            if (_blacklistSetting.blacklistPath != blacklistPath)
            {
                _blacklistSetting.blacklistPath = blacklistPath;
            }
        }

        /// <summary>
        /// 查找黑名单路径
        /// </summary>
        /// <returns>黑名单路径</returns>
        internal string FindBlacklistPath()
        {
            // Blacklist path, or null without a model.
            if (_blacklistSetting == null)
            {
                return null;
            }

            return _blacklistSetting.blacklistPath;
        }

        /// <summary>
        /// 保存vip记录数据路径
        /// </summary>
        /// <param name="viplistPath">路径</param>
        internal void SaveViplistPath(string viplistPath)
        {
            // Stores the VIP list path only when it changes.
            if (_viplistSetting == null)
            {
                return;
            }

            if (_viplistSetting.viplistPath != viplistPath)
            {
                _viplistSetting.viplistPath = viplistPath;
            }
        }

        /// <summary>
        /// 查找vip记录数据路径
        /// </summary>
        /// <returns>vip记录路径</returns>
        internal string FindViplistPath()
        {
            // VIP list path, or null without a model.
            if (_viplistSetting == null)
            {
                return null;
            }

            return _viplistSetting.viplistPath;
        }

        /// <summary>
        /// 保存日志选项
        /// </summary>
        /// <param name="logAllFlag">全部日志</param>
        internal void SaveSetLogAllFlag(bool logAllFlag)
        {
            // Switches logging of everything on or off through logSetting on the config model.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.IsLogAll != logAllFlag)
            {
                _configSetting.logSetting.IsLogAll = logAllFlag;
            }
        }
        /// <summary>
        /// 保存日志路径
        /// </summary>
        /// <param name="logAll">日志路径</param>
        internal void SaveSetLogAll(string logAll)
        {
            // Path for the all-events log, stored as text. The config reset writes
            // Conf.SettingConfig.INI_LOGALL.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.LogAll != logAll)
            {
                _configSetting.logSetting.LogAll = logAll;
            }
        }
        /// <summary>
        /// 保存弹幕日志事件
        /// </summary>
        /// <param name="logDanmuFlag">弹幕日志事件</param>
        internal void SaveSetLogDanmuFlag(bool logDanmuFlag)
        {
            // Danmu log switch, assigned only on change.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.IsLogDanmu != logDanmuFlag)
            {
                _configSetting.logSetting.IsLogDanmu = logDanmuFlag;
            }
        }

        /// <summary>
        /// 保存弹幕日志路径
        /// </summary>
        /// <param name="logDanmu">弹幕日志路径</param>
        internal void SaveSetLogDanmu(string logDanmu)
        {
            // Danmu log path. The config reset restores Conf.SettingConfig.INI_LOGDANMU.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.LogDanmu != logDanmu)
            {
                _configSetting.logSetting.LogDanmu = logDanmu;
            }
        }
        /// <summary>
        /// 保存礼物日志开关
        /// </summary>
        /// <param name="logGiftFlag">礼物日志开关</param>
        internal void SaveSetLogGiftFlag(bool logGiftFlag)
        {
            // Gift log switch, assigned only on change.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.IsLogGift != logGiftFlag)
            {
                _configSetting.logSetting.IsLogGift = logGiftFlag;
            }
        }

        /// <summary>
        /// 保存礼物日志
        /// </summary>
        /// <param name="logGift">礼物日志路径</param>
        internal void SaveSetLogGift(string logGift)
        {
            // Gift log path. The config reset restores Conf.SettingConfig.INI_LOGGIFT.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.LogGift != logGift)
            {
                _configSetting.logSetting.LogGift = logGift;
            }
        }

        /// <summary>
        /// 保存签到记录日志
        /// </summary>
        /// <param name="logSigninFlag">签到记录日志</param>
        internal void SaveSetLogSigninFlag(bool logSigninFlag)
        {
            // Sign-in log switch. SetConfigSettingDefault does not reset it.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.IsLogSignin != logSigninFlag)
            {
                _configSetting.logSetting.IsLogSignin = logSigninFlag;
            }
        }

        /// <summary>
        /// 保存签到记录日志
        /// </summary>
        /// <param name="logSignin">签到记录日志路径</param>
        internal void SaveSetLogSignin(string logSignin)
        {
            // Sign-in log path, also left alone by the config reset.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.LogSignin != logSignin)
            {
                _configSetting.logSetting.LogSignin = logSignin;
            }
        }

        /// <summary>
        /// 保存日志刷新频率
        /// </summary>
        /// <param name="rateBySeconds">日志刷新频率</param>
        internal void SetLogSaveRate(int rateBySeconds)
        {
            // Save rate in seconds, stored without bounds. The config reset writes 60.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.logSetting.LogSaveRate != rateBySeconds)
            {
                _configSetting.logSetting.LogSaveRate = rateBySeconds;
            }
        }

        /// <summary>
        /// 保存连接弹幕热键
        /// </summary>
        /// <param name="connentdanmu"></param>
        internal void SaveSetConnentDanmu(Model.HotkeyCell connentdanmu)
        {
            // A null hotkey is ignored rather than stored. A non-null one replaces the previous
            // HotkeyCell reference with no comparison.
            if (_configSetting == null || _configSetting == null || connentdanmu == null)
            {
                return;
            }

            _configSetting.hotKeySetting.ConnectDanmu = connentdanmu;
        }
        /// <summary>
        /// 保存屏蔽弹幕热键
        /// </summary>
        /// <param name="pauseconnent"></param>
        internal void SaveSetPauseConnect(Model.HotkeyCell pauseconnent)
        {
            // Same rule as the connect hotkey: null is ignored, and anything else is assigned
            // directly to PauseConnect.
            if (_configSetting == null || _configSetting == null || pauseconnent == null)
            {
                return;
            }

            _configSetting.hotKeySetting.PauseConnect = pauseconnent;
        }

        /// <summary>
        /// 保存退出选项
        /// </summary>
        /// <param name="showQuitFlag">退出选项</param>
        internal void SaveSetShowQuitFlag(bool showQuitFlag)
        {
            // Quit prompt switch on quitSetting. The config reset turns it off.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.quitSetting.IsShowQuit != showQuitFlag)
            {
                _configSetting.quitSetting.IsShowQuit = showQuitFlag;
            }
        }

        /// <summary>
        /// 保存直接退出开关
        /// </summary>
        /// <param name="directQuit">直接退出开关</param>
        internal void SaveSetDirectQuit(bool directQuit)
        {
            // Direct quit switch, turned off by the config reset.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.quitSetting.DirectQuit != directQuit)
            {
                _configSetting.quitSetting.DirectQuit = directQuit;
            }
        }

        /// <summary>
        /// 保存最小化开关
        /// </summary>
        /// <param name="minimize">最小化开关</param>
        internal void SaveSetMinimize(bool minimize)
        {
            // Minimize switch, turned on by the config reset.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.quitSetting.Minimize != minimize)
            {
                _configSetting.quitSetting.Minimize = minimize;
            }
        }

        /// <summary>
        /// 保存主界面任务栏选项
        /// </summary>
        /// <param name="mainTaskbar">主界面任务栏选项</param>
        internal void SaveSetMainTaskbar(bool mainTaskbar)
        {
            // Main window taskbar switch on taskbarSetting, turned on by the config reset.
            if (_configSetting == null)
            {
                return;
            }

            if (_configSetting.taskbarSetting.MainTaskbar != mainTaskbar)
            {
                _configSetting.taskbarSetting.MainTaskbar = mainTaskbar;
            }
        }

        /// <summary>
        /// 保存弹幕窗口任务栏状态
        /// </summary>
        /// <param name="danmuListTaskbar">弹幕窗口任务栏状态</param>
        internal void SaveSetDanmuListTaskbar(bool danmuListTaskbar)
        {
            // Danmu list taskbar switch. The config reset does not touch it.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.taskbarSetting.danmuListTaskbar != danmuListTaskbar)
            {
                _configSetting.taskbarSetting.danmuListTaskbar = danmuListTaskbar;
            }
        }

        /// <summary>
        /// 保存硬件加速
        /// </summary>
        /// <param name="speadhardware">硬件加速</param>
        internal void SaveSetSpeadHardware(bool speadhardware)
        {
            // Writes otherSetting.SpeakHardware. The config reset sets it to true.
            if (_configSetting == null || _configSetting == null)
            {
                return;
            }

            if (_configSetting.otherSetting.SpeakHardware != speadhardware)
            {
                _configSetting.otherSetting.SpeakHardware = speadhardware;
            }
        }

        /// <summary>
        /// 查找全部日志
        /// </summary>
        /// <returns></returns>
        internal bool FindSetLogAllFlag()
        {
            // All-events log switch, or false without the config model.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.logSetting.IsLogAll;
        }

        /// <summary>
        /// 查找全部日志路径
        /// </summary>
        /// <returns></returns>
        internal string FindSetLogAll()
        {
            // All-events log path, or null.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.logSetting.LogAll;
        }

        /// <summary>
        /// 查找弹幕日志
        /// </summary>
        /// <returns></returns>
        internal bool FindSetLogDanmuFlag()
        {
            // Danmu log switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.logSetting.IsLogDanmu;
        }

        /// <summary>
        /// 查找弹幕日志路径
        /// </summary>
        /// <returns></returns>
        internal string FindSetLogDanmu()
        {
            // Danmu log path, or null.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.logSetting.LogDanmu;
        }

        /// <summary>
        /// 查找礼物日志
        /// </summary>
        /// <returns></returns>
        internal bool FindSetLogGiftFlag()
        {
            // Gift log switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.logSetting.IsLogGift;
        }

        /// <summary>
        /// 查找礼物日志路径
        /// </summary>
        /// <returns></returns>
        internal string FindSetLogGift()
        {
            // Gift log path, or null.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.logSetting.LogGift;
        }
        /// <summary>
        /// 检查签到记录日志
        /// </summary>
        /// <returns></returns>
        internal bool FindSetLogSigninFlag()
        {
            // Sign-in log switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.logSetting.IsLogSignin;
        }

        /// <summary>
        /// 查找签到记录日志路径
        /// </summary>
        /// <returns></returns>
        internal string FindSetLogSignin()
        {
            // Sign-in log path, or null.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.logSetting.LogSignin;
        }

        /// <summary>
        /// 查找日志刷新频率 
        /// </summary>
        /// <returns></returns>
        internal int FindSetLogSaveRate()
        {
            // Log save rate in seconds, or 0 without the config model.
            if (_configSetting == null || _configSetting == null)
            {
                return 0;
            }

            return _configSetting.logSetting.LogSaveRate;
        }

        /// <summary>
        /// 查找连接弹幕热键 
        /// </summary>
        /// <returns></returns>
        internal Model.HotkeyCell FindSetConnentDanmuHotkey()
        {
            // Connect hotkey object as stored, or null. Callers get the same HotkeyCell held by
            // hotKeySetting.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.hotKeySetting.ConnectDanmu;
        }

        /// <summary>
        /// 查找屏蔽弹幕热键
        /// </summary>
        /// <returns></returns>
        internal Model.HotkeyCell FindSetPauseConnectHotkey()
        {
            // Pause hotkey object as stored, or null.
            if (_configSetting == null || _configSetting == null)
            {
                return null;
            }

            return _configSetting.hotKeySetting.PauseConnect;
        }


        /// <summary>
        /// 查找退出弹幕提醒
        /// </summary>
        /// <returns></returns>
        internal bool FindSetShowQuitFlag()
        {
            // Quit prompt switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.quitSetting.IsShowQuit;
        }

        /// <summary>
        /// 查找退出直接退出选项
        /// </summary>
        /// <returns></returns>
        internal bool FindSetDirectQuit()
        {
            // Direct quit switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.quitSetting.DirectQuit;
        }

        /// <summary>
        /// 查找退出最小化选项
        /// </summary>
        /// <returns></returns>
        internal bool FindSetMinimize()
        {
            // Minimize switch, or false, even though the reset default is true.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.quitSetting.Minimize;
        }

        /// <summary>
        /// 查找退出主界面任务栏选项
        /// </summary>
        /// <returns></returns>
        internal bool FindSetMainTaskbar()
        {
            // Main taskbar switch, or false, while the reset default is true.
            if (_configSetting == null)
            {
                return false;
            }

            return _configSetting.taskbarSetting.MainTaskbar;
        }

        /// <summary>
        /// 查找退出弹幕窗口任务栏选项
        /// </summary>
        /// <returns></returns>
        internal bool FindSetDanmuListTaskbar()
        {
            // Danmu list taskbar switch, or false.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.taskbarSetting.danmuListTaskbar;
        }

        /// <summary>
        /// 查找硬件加速状态
        /// </summary>
        /// <returns></returns>
        internal bool FindSetSpeadHardware()
        {
            // Value of otherSetting.SpeakHardware, or false without the config model.
            if (_configSetting == null || _configSetting == null)
            {
                return false;
            }

            return _configSetting.otherSetting.SpeakHardware;
        }

        /// <summary>
        /// 设置相关菜单配置为默认初始值
        /// </summary>
        internal void SetConfigSettingDefault()
        {
            // Returns early without the config model. Otherwise it resets three log switches and
            // paths, the save rate, the quit options, the main taskbar and SpeakHardware. The
            // sign-in log, the danmu list taskbar and both hotkeys keep their values.
            if (_configSetting == null)
            {
                return;
            }

            // Each switch is written just before its path, and every save rechecks the config
            // model on its own.
            SaveSetLogAllFlag(false);
            SaveSetLogAll(Conf.SettingConfig.INI_LOGALL);

            SaveSetLogDanmuFlag(false);
            SaveSetLogDanmu(Conf.SettingConfig.INI_LOGDANMU);

            SaveSetLogGiftFlag(false);
            SaveSetLogGift(Conf.SettingConfig.INI_LOGGIFT);

            SetLogSaveRate(60);

            SaveSetShowQuitFlag(false);

            SaveSetDirectQuit(false);

            SaveSetMinimize(true);

            SaveSetMainTaskbar(true);

            SaveSetSpeadHardware(true);
        }
        #region Signin Ini
        #region 规则设置

        /// <summary>
        /// 保存停止响应时间时间戳
        /// </summary>
        /// <param name="timeStamp"></param>
        internal void SaveCloseTime(int timeStamp)
        {
            // Close time is kept as an int timestamp. No conversion or range check happens here.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.CloseTime != timeStamp)
            {
                _signInSetting.ruleSetting.CloseTime = timeStamp;
            }
        }

        /// <summary>
        /// 保存签到开关
        /// </summary>
        /// <param name="signInFlag"></param>
        internal void SaveSignInFlag(bool signInFlag)
        {
            // Master sign-in switch on ruleSetting, written only when it changes.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsSignin != signInFlag)
            {
                _signInSetting.ruleSetting.IsSignin = signInFlag;
            }
        }

        /// <summary>
        /// 保存签到截止时间
        /// </summary>
        /// <param name="cutoffTime"></param>
        internal void SaveSignInCutoffTime(string cutoffTime)
        {
            // Cutoff time stored as a string. Its format is not checked here.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.CutoffTime != cutoffTime)
            {
                _signInSetting.ruleSetting.CutoffTime = cutoffTime;
            }
        }

        /// <summary>
        /// 保存关键字
        /// </summary>
        /// <param name="keyWords"></param>
        internal void SaveSignInKeyWords(string keyWords)
        {
            // Sign-in keywords as one string. Alongside it, the wantonly switch below is stored
            // separately.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.KeyWords != keyWords)
            {
                _signInSetting.ruleSetting.KeyWords = keyWords;
            }
        }

        /// <summary>
        /// 保存不限关键字开关
        /// </summary>
        /// <param name="wantonlyFlag"></param>
        internal void SaveSignInWantonlyFlag(bool wantonlyFlag)
        {
            // Stores IsWantonly, which is kept apart from the keyword string.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsWantonly != wantonlyFlag)
            {
                _signInSetting.ruleSetting.IsWantonly = wantonlyFlag;
            }
        }

        /// <summary>
        /// 保存基础积分
        /// </summary>
        /// <param name="baseIntegral"></param>
        internal void SaveSignInBaseIntegral(int baseIntegral)
        {
            // Base points per sign-in, stored as any int including zero or negative.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.BaseIntegral != baseIntegral)
            {
                _signInSetting.ruleSetting.BaseIntegral = baseIntegral;
            }
        }

        /// <summary>
        /// 保存附加积分开关
        /// </summary>
        /// <param name="extraIntegralFlag"></param>
        internal void SaveSignInExtraIntegralFlag(bool extraIntegralFlag)
        {
            // Extra points switch. The count threshold and the extra amount are separate settings.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsExtraIntegral != extraIntegralFlag)
            {
                _signInSetting.ruleSetting.IsExtraIntegral = extraIntegralFlag;
            }
        }

        /// <summary>
        /// 保存粉丝数目
        /// </summary>
        /// <param name="audienceNum"></param>
        internal void SaveSignInAudienceNum(int audienceNum)
        {
            // Audience count used with the extra points setting, stored without validation.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.AudienceNum != audienceNum)
            {
                _signInSetting.ruleSetting.AudienceNum = audienceNum;
            }
        }

        /// <summary>
        /// 保存附加积分
        /// </summary>
        /// <param name="extraIntegral"></param>
        internal void SaveSignInExtraIntegral(int extraIntegral)
        {
            // Extra points amount, written only on change.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.ExtraIntegral != extraIntegral)
            {
                _signInSetting.ruleSetting.ExtraIntegral = extraIntegral;
            }
        }

        /// <summary>
        /// 保存弹幕积分开关
        /// </summary>
        /// <param name="danmuIntegralFlag"></param>
        internal void SaveSignInDanmuIntegralFlag(bool danmuIntegralFlag)
        {
            // Danmu points switch. The unit count, amount and cap follow in the next three
            // setters.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsDanmuIntegral != danmuIntegralFlag)
            {
                _signInSetting.ruleSetting.IsDanmuIntegral = danmuIntegralFlag;
            }
        }

        /// <summary>
        /// 保存弹幕基准数目
        /// </summary>
        /// <param name="danmuNum"></param>
        internal void SaveSignInDanmuUnitNum(int danmuNum)
        {
            // Danmu unit count. A value of 0 is accepted here, and nothing in this class divides
            // by it.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.DanmuUnitNum != danmuNum)
            {
                _signInSetting.ruleSetting.DanmuUnitNum = danmuNum;
            }
        }

        /// <summary>
        /// 保存弹幕积分
        /// </summary>
        /// <param name="danmuIntegral"></param>
        internal void SaveSignInDanmuIntegral(int danmuIntegral)
        {
            // Points granted per danmu unit, stored as given.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.DanmuIntegral != danmuIntegral)
            {
                _signInSetting.ruleSetting.DanmuIntegral = danmuIntegral;
            }
        }

        /// <summary>
        /// 保存最大弹幕积分
        /// </summary>
        /// <param name="maxDanmuIntegral"></param>
        internal void SaveSignInMaxDanmuIntegral(int maxDanmuIntegral)
        {
            // Cap on danmu points. No check ties it to the per-unit amount.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.MaxDanmuIntegral != maxDanmuIntegral)
            {
                _signInSetting.ruleSetting.MaxDanmuIntegral = maxDanmuIntegral;
            }
        }

        /// <summary>
        /// 保存连击积分开关
        /// </summary>
        /// <param name="continueBonusFlag"></param>
        internal void SaveSignInContinueBonusFlag(bool continueBonusFlag)
        {
            // Continuous bonus switch. The bonus rule itself is a separate string.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsContinueBonus != continueBonusFlag)
            {
                _signInSetting.ruleSetting.IsContinueBonus = continueBonusFlag;
            }
        }

        /// <summary>
        /// 保存连击积分规则
        /// </summary>
        /// <param name="continueBonus"></param>
        internal void SaveSignInContinueBonus(string continueBonus)
        {
            // Continuous bonus rule kept as an opaque string and compared only by text.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.ContinueBonus != continueBonus)
            {
                _signInSetting.ruleSetting.ContinueBonus = continueBonus;
            }
        }

        /// <summary>
        /// 保存礼物积分规则
        /// </summary>
        /// <param name="integralConfig"></param>
        internal void SaveSignInGiftIntegralConfig(string integralConfig)
        {
            // Gift points configuration kept as an opaque string. Unlike the list settings it is
            // not parsed here.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.GiftIntegralConfig != integralConfig)
            {
                _signInSetting.ruleSetting.GiftIntegralConfig = integralConfig;
            }
        }

        /// <summary>
        /// 保存查询开关
        /// </summary>
        /// <param name="isQuery"></param>
        internal void SaveSignInQueryFlag(bool isQuery)
        {
            // Query switch on ruleSetting, written only when different.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.IsQuery != isQuery)
            {
                _signInSetting.ruleSetting.IsQuery = isQuery;
            }
        }

        /// <summary>
        /// 保存查询指令
        /// </summary>
        /// <param name="queryDanmu"></param>
        internal void SaveSignInQueryDanmu(string queryDanmu)
        {
            // Query command text as entered, compared by content.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.QueryDanmu != queryDanmu)
            {
                _signInSetting.ruleSetting.QueryDanmu = queryDanmu;
            }
        }

        /// <summary>
        /// 保存查询间隔
        /// </summary>
        /// <param name="queryInterval"></param>
        internal void SaveSignInQueryInterval(int queryInterval)
        {
            // Query interval stored as an int. FindSignInQueryInterval returns -1 when the
            // settings are missing.
            if (this._signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return;
            }
            if (_signInSetting.ruleSetting.QueryInterval != queryInterval)
            {
                _signInSetting.ruleSetting.QueryInterval = queryInterval;
            }
        }

        /// <summary>
        /// 保存积分记录路径
        /// </summary>
        /// <param name="scorePath"></param>
        internal void SaveSignInScorePath(string scorePath)
        {
            // Score path lives on scoreSetting, so this checks scoreSetting rather than
            // ruleSetting.
            if (this._signInSetting == null || _signInSetting.scoreSetting == null)
            {
                return;
            }
            if (_signInSetting.scoreSetting.scorePath != scorePath)
            {
                _signInSetting.scoreSetting.scorePath = scorePath;
            }
        }
        #endregion

        #region 备份设置
        /// <summary>
        /// 保存是否自动备份
        /// </summary>
        /// <param name="value"></param>
        internal void SaveSignInIsAutoBackup(bool value)
        {
            // Auto backup switch on backupSetting, independent of the rule and score objects.
            if (this._signInSetting == null || _signInSetting.backupSetting == null)
            {
                return;
            }

            if (_signInSetting.backupSetting.IsAutoBackup != value)
            {
                _signInSetting.backupSetting.IsAutoBackup = value;
            }

        }

        /// <summary>
        /// 保存自动备份间隔
        /// </summary>
        /// <param name="interval"></param>
        internal void SaveSignInAutoBackupInterval(int interval)
        {
            // Backup interval stored unvalidated. The lookup falls back to 30 when backupSetting
            // is missing.
            if (this._signInSetting == null || _signInSetting.backupSetting == null)
            {
                return;
            }

            if (_signInSetting.backupSetting.AutoBackupInterval != interval)
            {
                _signInSetting.backupSetting.AutoBackupInterval = interval;
            }
        }

        /// <summary>
        /// 保存签到数据备份路径
        /// </summary>
        /// <param name="path"></param>
        internal void SaveSignInAutoBackupPath(string path)
        {
            // Backup folder path, stored as text only when it changes.
            if (this._signInSetting == null || _signInSetting.backupSetting == null)
            {
                return;
            }

            if (_signInSetting.backupSetting.AutoBackupPath != path)
            {
                _signInSetting.backupSetting.AutoBackupPath = path;
            }
        }
        #endregion

        #region 其他设置
        /// <summary>
        /// 保存定时同步时间
        /// </summary>
        /// <param name="syncTime"></param>
        internal void SaveSignInSyncTime(String syncTime)
        {
            // Sync time as a string on otherSetting, written only on change.
            if (this._signInSetting == null || _signInSetting.otherSetting == null)
            {
                return;
            }
            if (_signInSetting.otherSetting.SyncTime != syncTime)
            {
                _signInSetting.otherSetting.SyncTime = syncTime;
            }
        }

        /// <summary>
        /// 保存签到查询地址
        /// </summary>
        /// <param name="queryAdress"></param>
        internal void SaveSignInQueryAdress(string queryAdress)
        {
            // Query address string on otherSetting, stored as given.
            if (this._signInSetting == null || _signInSetting.otherSetting == null)
            {
                return;
            }
            if (_signInSetting.otherSetting.QueryAdress != queryAdress)
            {
                _signInSetting.otherSetting.QueryAdress = queryAdress;
            }
        }
        #endregion

        #region 查询设置

        /// <summary>
        /// Close timestamp, or 0 when the sign-in model or ruleSetting is missing.
        /// </summary>
        internal int FindCloseTime()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.CloseTime;
        }

        /// <summary>
        /// Master sign-in switch, or false.
        /// </summary>
        internal bool FindSignInFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsSignin;
        }

        /// <summary>
        /// Cutoff time string, or null.
        /// </summary>
        internal string FindSignInCutoffTime()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return null;
            }
            return _signInSetting.ruleSetting.CutoffTime;
        }

        /// <summary>
        /// Keyword string, or null.
        /// </summary>
        internal string FindSignInKeyWords()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return null;
            }
            return _signInSetting.ruleSetting.KeyWords;
        }

        /// <summary>
        /// IsWantonly value, or false.
        /// </summary>
        internal bool FindSignInWantonlyFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsWantonly;
        }

        /// <summary>
        /// Base points, or 0.
        /// </summary>
        internal int FindSignInBaseIntegral()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.BaseIntegral;
        }

        /// <summary>
        /// Extra points switch, or false.
        /// </summary>
        internal bool FindSignInExtraIntegralFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsExtraIntegral;
        }

        /// <summary>
        /// Audience count threshold, or 0.
        /// </summary>
        internal int FindSignInAudienceNum()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.AudienceNum;
        }

        /// <summary>
        /// Extra points amount, or 0.
        /// </summary>
        internal int FindSignInExtraIntegral()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.ExtraIntegral;
        }
        /// <summary>
        /// Danmu points switch, or false.
        /// </summary>
        internal bool FindSignInDanmuIntegralFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsDanmuIntegral;
        }

        /// <summary>
        /// Danmu unit count, or 0. A caller dividing by this must handle the 0 fallback.
        /// </summary>
        internal int FindSignInDanmuUnitNum()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.DanmuUnitNum;
        }

        /// <summary>
        /// Points per danmu unit, or 0.
        /// </summary>
        internal int FindSignInDanmuIntegral()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.DanmuIntegral;
        }

        /// <summary>
        /// Danmu points cap, or 0.
        /// </summary>
        internal int FindSignInMaxDanmuIntegral()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return 0;
            }
            return _signInSetting.ruleSetting.MaxDanmuIntegral;
        }

        /// <summary>
        /// Continuous bonus switch, or false.
        /// </summary>
        internal bool FindSignInContinueBonusFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsContinueBonus;
        }

        /// <summary>
        /// Continuous bonus rule string, or null.
        /// </summary>
        internal string FindSignInContinueBonus()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return null;
            }
            return _signInSetting.ruleSetting.ContinueBonus;
        }

        /// <summary>
        /// Gift points configuration string, or null.
        /// </summary>
        internal string FindSignInGiftIntegralConfig()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return null;
            }
            return _signInSetting.ruleSetting.GiftIntegralConfig;
        }

        /// <summary>
        /// Query switch, or false.
        /// </summary>
        internal bool FindSignInQueryFlag()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return false;
            }
            return _signInSetting.ruleSetting.IsQuery;
        }

        /// <summary>
        /// Returns string.Empty rather than null when settings are missing, unlike most string
        /// lookups in this class.
        /// </summary>
        internal string FindSignInQueryDanmu()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return string.Empty;
            }

            return _signInSetting.ruleSetting.QueryDanmu;
        }

        /// <summary>
        /// Returns -1 when settings are missing, so a caller can tell "no settings" apart from a
        /// stored interval of 0.
        /// </summary>
        internal int FindSignInQueryInterval()
        {
            if (_signInSetting == null || _signInSetting.ruleSetting == null)
            {
                return -1;
            }
            return _signInSetting.ruleSetting.QueryInterval;
        }

        /// <summary>
        /// Score path, or null when scoreSetting is missing.
        /// </summary>
        internal string FindSignInScorePath()
        {
            if (_signInSetting == null || _signInSetting.scoreSetting == null)
            {
                return null;
            }
            return _signInSetting.scoreSetting.scorePath;
        }

        /// <summary>
        /// Auto backup switch, or false.
        /// </summary>
        internal bool FindSignInIsAutoBackup()
        {
            if (_signInSetting == null || _signInSetting.backupSetting == null)
            {
                return false;
            }

            return _signInSetting.backupSetting.IsAutoBackup;
        }

        /// <summary>
        /// Returns 30 rather than 0 when backupSetting is missing, so callers get a usable interval
        /// even without stored settings.
        /// </summary>
        internal int FindSignInAutoBackupInterval()
        {
            if (_signInSetting == null || _signInSetting.backupSetting == null)
            {
                return 30;
            }

            return _signInSetting.backupSetting.AutoBackupInterval;
        }

        /// <summary>
        /// Backup path, or null.
        /// </summary>
        internal string FindSignInAutoBackupPath()
        {
            if (_signInSetting == null || _signInSetting.backupSetting == null)
            {
                return null;
            }

            return _signInSetting.backupSetting.AutoBackupPath;
        }

        /// <summary>
        /// Sync time string, or null.
        /// </summary>
        internal string FindSignInSyncTime()
        {
            if (_signInSetting == null || _signInSetting.otherSetting == null)
            {
                return null;
            }
            return _signInSetting.otherSetting.SyncTime;
        }

        /// <summary>
        /// Query address string, or null.
        /// </summary>
        internal string FindSignInQueryAdress()
        {
            if (_signInSetting == null || _signInSetting.otherSetting == null)
            {
                return null;
            }
            return _signInSetting.otherSetting.QueryAdress;
        }
        #endregion

        #endregion

        #region 大亨榜设置


        #region 保存大亨榜周期

        /// <summary>
        /// The period is stored as a string on the tycoon dialog model and written only when the
        /// text changes.
        /// </summary>
        internal void SaveTycoonPeriod(string tycoonPeriod)
        {
            if (_tycoonDialogSetting == null)
            {
                return;
            }

            if (_tycoonDialogSetting.TycoonPeriod != tycoonPeriod)
            {
                _tycoonDialogSetting.TycoonPeriod = tycoonPeriod;
            }
        }

        #endregion


        #region 查找大亨榜设置

        /// <summary>
        /// 查找现有的大亨榜周期设置
        /// </summary>
        /// <returns>大亨榜周期</returns>
        internal string ReadTycoonPeriod()
        {
            // Returns string.Empty rather than null when the tycoon dialog model is missing,
            // matching the empty-string style of FindSignInQueryDanmu.
            if (_tycoonDialogSetting == null)
            {
                return string.Empty;
            }
            return _tycoonDialogSetting.TycoonPeriod;
        }


        #endregion
        #endregion
        #endregion

        #region Properties
        internal string IniFilePath
        {
            // The path this instance was built from. After ReloadSettings the new instance reports
            // its own path, while this object keeps the old one.
            get
            {
                return _iniFilePath;
            }
        }

        internal bool ReadDebug()
        {
            // Returns true when the room model is missing. Otherwise it returns the room model's
            // DEBUG value.
            if (_roomSetting == null)
            {
                return true;
            }

            return _roomSetting.DEBUG;
        }
        #endregion
    }
}
