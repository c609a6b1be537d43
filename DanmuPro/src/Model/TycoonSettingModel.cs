/*
 * Stores the tycoon display setting as one JSON string in an ini file. The constructor reads that
 * string and deserializes it into tycoonSetting. When the result is null, it builds a default with
 * fixed feature flags and a position taken from the primary screen. The tycoonContent property
 * holds the JSON and writes each assignment back to the ini.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.Windows.Forms;

namespace DanmuPro.Model
{
    /// <summary>
    /// 土豪设置
    /// </summary>
    public class TycoonSettingModel
    {
        internal static readonly string NODE_READ = Encrypt.TEXT("tycoon");
        internal static readonly string KEY_TYCOON = Encrypt.TEXT("tycoon_content");
        internal static readonly string DEFAULT_TYCOON_CONTENT = "";

        private CalabashIni.IniFile _ini;

        private string _tycoonContent = DEFAULT_TYCOON_CONTENT;
        internal TycoonSetting tycoonSetting;

        internal TycoonSettingModel(CalabashIni.IniFile ini)
        {
            _ini = ini;
            InitSetting();
        }

        private void InitSetting()
        {
            // With no ini, tycoonSetting stays null and the content stays empty.
            if (_ini == null)
            {
                return;
            }
            // The current field value, an empty string, is passed as the fallback.
            _tycoonContent = DanmuPro.BLL.SettingsBLL.ReadStringSettings(_ini, NODE_READ, KEY_TYCOON, _tycoonContent);
            tycoonSetting = SerializeJson<TycoonSetting>.Instance(_tycoonContent);
            if (tycoonSetting == null)
            {
                // The name is fixed, and the id is the first eight characters of a fresh GUID,
                // which are the hex digits before its first hyphen.
                tycoonSetting = new TycoonSetting(Encrypt.TEXT("土豪"), System.Guid.NewGuid().ToString().Substring(0, 8));
                tycoonSetting.FunctSetting.NoticeSetting.InfoColor = Encrypt.TEXT("#FF27D8AC");
                tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu = false;
                tycoonSetting.FunctSetting.DanmuSetting.IsDanmuMenu = true;
                tycoonSetting.FunctSetting.DanmuSetting.IsAudiIcon = true;
                tycoonSetting.FunctSetting.DanmuSetting.IsAudiRankRoom = true;
                tycoonSetting.FunctSetting.GiftSetting.IsGiftMenu = true;
                tycoonSetting.FunctSetting.GiftSetting.IsFreeUserIcon = true;
                tycoonSetting.FunctSetting.GiftSetting.IsFreeRoomRank = true;
                tycoonSetting.FunctSetting.GiftSetting.IsPayUserIcon = true;
                tycoonSetting.FunctSetting.GiftSetting.IsPayRoomRank = true;
                tycoonSetting.FunctSetting.JoinSetting.IsJoinMenu = true;
                tycoonSetting.FunctSetting.JoinSetting.IsUserIcon = true;
                tycoonSetting.FunctSetting.JoinSetting.IsRoomRank = true;
                tycoonSetting.FunctSetting.JoinSetting.IsSuperUserIcon = true;
                tycoonSetting.FunctSetting.FollowSetting.IsFollowMenu = false;
                tycoonSetting.FunctSetting.FollowSetting.IsUserIcon = true;
                tycoonSetting.FunctSetting.FollowSetting.IsRoomRank = true;
                tycoonSetting.FunctSetting.NoticeSetting.IsNoticeMenu = true;
                tycoonSetting.FunctSetting.SignInSetting.IsSignInMenu = false;


                // 土豪控件默认位置
                tycoonSetting.StyleSetting.Left = 1227;
                tycoonSetting.StyleSetting.Top = 350;

                // Left 1227 is kept only when no screen reports Primary. The first primary screen
                // replaces it with its working-area width minus 680; for example, a width of 1920
                // gives 1240. Top stays 350 either way.
                foreach (var screen in System.Windows.Forms.Screen.AllScreens)
                {
                    if (screen.Primary)
                    {
                        var screen_width = screen.WorkingArea.Width;
                        var left = screen_width - 350 - 330;

                        tycoonSetting.StyleSetting.Left = left;
                        break;
                    }
                }

                // Assigning the field rather than tycoonContent keeps the default JSON in memory
                // without writing it to the ini; it is saved only once something assigns the
                // property.
                _tycoonContent = tycoonSetting.ToJson();
            }
        }

        /// <summary>
        /// The setter writes through under NODE_READ and KEY_TYCOON, the same keys InitSetting
        /// reads.
        /// </summary>
        internal string tycoonContent { get { return _tycoonContent; } set { _tycoonContent = value; if (_ini != null) { _ini.WriteString(NODE_READ, KEY_TYCOON, _tycoonContent, "UTF-8"); } } }

        /// <summary>
        /// Inherits the desktop show-item settings and adds only serialization back to JSON.
        /// </summary>
        public class TycoonSetting : DesktopSettingModel.ItemDesktopListSetting.ShowItem
        {
            public TycoonSetting(string name, string guid) : base(name, guid)
            {

            }

            public string ToJson()
            {
                return (SerializeJson<TycoonSetting>.ConvertJson(this));
            }
        }
    }
}
