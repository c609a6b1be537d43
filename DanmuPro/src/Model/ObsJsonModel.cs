/*
 * Defines the configuration message sent under a type name: a type string taken from the Type
 * enum, a count, and a list of ObsJsonConfig entries. Each entry carries identity strings plus one
 * optional section per display area or event kind. Each section repeats a font group and a set of
 * show-and-color switches for its parts. The constructor only fills type, starts count at 0 and
 * creates an empty list, so whoever adds entries must raise count as well. Sections left
 * unassigned stay null, and booleans and integers default to false and 0.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class ObsJsonModel
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot read it. The literal passed in also
        /// appears inside many property names below, such as fontSplitForWSfamily and
        /// borderSplitForWSwidth.
        /// </summary>
        internal static readonly string SPLIT_KEY = Encrypt.TEXT("SplitForWS");

        /// <summary>
        /// Member names double as wire values because the constructors in these models call
        /// ToString. For example, Type.change_t is written as "change_t", so renaming a member
        /// changes the text that is produced.
        /// </summary>
        public enum Type
        {
            init, update,
            info, danmu, gift, join, follow, notice,
            change_t, change_a, add, remove, visibility,
            signin
        }

        /// <summary>
        /// Holds the enum member's name, not its number, e.g. "init" for Type.init.
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// A plain property: nothing here keeps it equal to list.Count, so it has to be updated
        /// whenever entries are added to or removed from list.
        /// </summary>
        public int count { get; set; }
        public List<ObsJsonConfig> list { get; set; }

        /// <summary>
        /// Starts with count 0 and an empty, non-null list, so entries can be added straight away
        /// without a null check.
        /// </summary>
        public ObsJsonModel(Type type)
        {
            this.type = type.ToString();
            this.count = 0;
            this.list = new List<ObsJsonConfig>();
        }

        /// <summary>
        /// One configurable item. name, guid, templete, framework and animation are plain strings.
        /// Every other member is an optional section that stays null until assigned, because this
        /// class creates none of them.
        /// </summary>
        public class ObsJsonConfig
        {
            public string name { get; set; }
            public string guid { get; set; }
            public string templete { get; set; }
            public string framework { get; set; }
            public string animation { get; set; }

            /// <summary>
            /// Size and position of the whole list area as integers, 0 when unset. This code does
            /// not fix their unit.
            /// </summary>
            public ListSize list_size { get; set; }
            public ListPosition position { get; set; }

            /// <summary>
            /// Background and frame settings for the list as a whole, separate from the per-bar
            /// settings that follow.
            /// </summary>
            public ListBg bg { get; set; }
            public ListFrame frame { get; set; }

            /// <summary>
            /// Per-bar counterparts of bg and frame, plus bar animation and split line settings.
            /// </summary>
            public BarBg bar_bg { get; set; }
            public BarFrame bar_frame { get; set; }
            public BarAnim bar_anim { get; set; }
            public SplitLine split_line { get; set; }

            /// <summary>
            /// is_info and show_style apply to the item as a whole rather than to one section.
            /// </summary>
            public bool is_info { get; set; }
            public ShowStyle show_style { get; set; }

            /// <summary>
            /// Each info section has its own on/off switch (is_room, is_obs, is_pc, is_valvozo) and
            /// its own font group.
            /// </summary>
            public InfoRoom info_room { get; set; }
            public InfoObs info_obs { get; set; }
            public InfoPC info_pc { get; set; }
            public InfoVALVOZO info_valvozo { get; set; }

            /// <summary>
            /// One section per kind of event. Only the four danmu sections carry a show_* switch;
            /// the gift, join, follow, notice and signin sections have none.
            /// </summary>
            public DanmuFans dm_fans { get; set; }
            public DanmuAnchor dm_anchor { get; set; }
            public DanmuSuper dm_super { get; set; }
            public DanmuRoomManager dm_rm { get; set; }
            public GiftFree gift_free { get; set; }
            public GiftPay gift_pay { get; set; }
            public JoinNormal join_n { get; set; }
            public JoinSuper join_super { get; set; }
            public Follow follow { get; set; }
            public Notice notice { get; set; }
            public SignIn signin { get; set; }

            /// <summary>
            /// Integer height and width, both 0 on a fresh instance.
            /// </summary>
            public class ListSize
            {
                public int height { get; set; }
                public int width { get; set; }
            }

            /// <summary>
            /// Integer left and top offsets, both 0 on a fresh instance.
            /// </summary>
            public class ListPosition
            {
                public int left { get; set; }
                public int top { get; set; }
            }

            /// <summary>
            /// show defaults to false, so a freshly created ListBg has the background switched off.
            /// </summary>
            public class ListBg
            {
                public bool show { get; set; }
                /// <summary>
                /// A free-form string; nothing here checks its format.
                /// </summary>
                public string backgroundSplitForWScolor { get; set; }
            }

            /// <summary>
            /// ListFrame and BarFrame share this layout of switch, color, integer width and
            /// rounding flag, but use different flag names: is_frame/is_round here and
            /// is_bar_frame/is_bar_round there.
            /// </summary>
            public class ListFrame
            {
                public bool is_frame { get; set; }
                public string borderSplitForWScolor { get; set; }
                public int borderSplitForWSwidth { get; set; }
                public bool is_round { get; set; }
            }

            /// <summary>
            /// BarBg mirrors ListBg under the flag name is_bar_bg.
            /// </summary>
            public class BarBg
            {
                public bool is_bar_bg { get; set; }
                public string backgroundSplitForWScolor { get; set; }
            }

            public class BarFrame
            {
                public bool is_bar_frame { get; set; }
                public string borderSplitForWScolor { get; set; }
                public int borderSplitForWSwidth { get; set; }
                public bool is_bar_round { get; set; }
            }

            /// <summary>
            /// speed is a bare integer; this code sets neither its unit nor its range.
            /// </summary>
            public class BarAnim
            {
                public bool is_bar_anim { get; set; }
                public int speed { get; set; }
            }

            /// <summary>
            /// Same switch-plus-color layout as ListBg, under the flag name is_split.
            /// </summary>
            public class SplitLine
            {
                public bool is_split { get; set; }
                public string backgroundSplitForWScolor { get; set; }
            }

            /// <summary>
            /// is_lingering and is_disapplear are independent booleans, so both or neither can be
            /// true. disapplear_seconds is a plain int and is not range-checked here.
            /// </summary>
            public class ShowStyle
            {
                public bool is_lingering { get; set; }
                public bool is_disapplear { get; set; }
                public int disapplear_seconds { get; set; }
            }

            /// <summary>
            /// InfoRoom and InfoVALVOZO use one color string for the whole section. InfoObs and
            /// InfoPC instead use a pair of FontColor objects, normal and warning.
            /// </summary>
            public class InfoRoom
            {
                public bool is_room { get; set; }

                /// <summary>
                /// Font group repeated in every section: family, style and weight are strings and
                /// size is an int. None of them is validated here.
                /// </summary>
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }
                public string color { get; set; }

                /// <summary>
                /// Each ShowAndColor toggles and colors one figure on its own; all of them are null
                /// until assigned.
                /// </summary>
                public ShowAndColor room_numdetail { get; set; }
                public ShowAndColor numfans { get; set; }
                public ShowAndColor numfollow { get; set; }
                public ShowAndColor numgift { get; set; }
                public ShowAndColor guard { get; set; }
                public ShowAndColor lord { get; set; }
                public ShowAndColor fans { get; set; }
                public ShowAndColor room_others { get; set; }
            }

            /// <summary>
            /// Instead of a single color, this section holds two FontColor values, normal and
            /// warning, next to the per-figure ShowAndColor entries.
            /// </summary>
            public class InfoObs
            {
                public bool is_obs { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }
                public FontColor normal { get; set; }
                public FontColor warning { get; set; }

                public ShowAndColor frame_loss { get; set; }
                public ShowAndColor fps { get; set; }
                public ShowAndColor bitrate { get; set; }
            }

            /// <summary>
            /// Same layout as InfoObs, with cpurate and memoryrate as its figures.
            /// </summary>
            public class InfoPC
            {
                public bool is_pc { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }
                public FontColor normal { get; set; }
                public FontColor warning { get; set; }

                public ShowAndColor cpurate { get; set; }
                public ShowAndColor memoryrate { get; set; }
            }

            /// <summary>
            /// Same layout as InfoRoom, with the valvozo_* figures in place of the room figures.
            /// </summary>
            public class InfoVALVOZO
            {
                public bool is_valvozo { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }
                public string color { get; set; }

                public ShowAndColor valvozo_startsecond { get; set; }
                public ShowAndColor valvozo_stampnow { get; set; }
                public ShowAndColor valvozo_numdanmu { get; set; }
                public ShowAndColor valvozo_numgift { get; set; }
                public ShowAndColor valvozo_newfollow { get; set; }
                public ShowAndColor valvozo_numspeaker { get; set; }
                public ShowAndColor valvozo_top { get; set; }
            }

            /// <summary>
            /// Wraps one color string. It is used for the normal and warning colors of InfoObs and
            /// InfoPC.
            /// </summary>
            public class FontColor
            {
                /// <summary>
                /// There is no parameterless constructor, so every FontColor is built with its
                /// color. The string is stored as given, null included.
                /// </summary>
                public FontColor(string colorString)
                {
                    this.color = colorString;
                }

                public string color { get; set; }
            }

            /// <summary>
            /// The four danmu sections share the font group and most parts. Each names its
            /// indicator and format after itself, for example fans_indi and fans_format here.
            /// </summary>
            public class DanmuFans
            {
                public bool show_fans { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor content { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor fans_indi { get; set; }
                /// <summary>
                /// A plain string with no checking here; every other event section except Notice
                /// has a matching *_format string.
                /// </summary>
                public string fans_format { get; set; }
            }

            /// <summary>
            /// Same members as DanmuFans apart from the switch, indicator and format names
            /// (show_anchor, anchor_indi, anchor_format).
            /// </summary>
            public class DanmuAnchor
            {
                public bool show_anchor { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor content { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor anchor_indi { get; set; }
                public string anchor_format { get; set; }
            }

            /// <summary>
            /// Drops level, rankroom, ranklord and vip compared with the other danmu sections.
            /// </summary>
            public class DanmuSuper
            {
                public bool show_super { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor content { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor super_indi { get; set; }
                public string super_format { get; set; }
            }

            /// <summary>
            /// Same members as DanmuFans apart from the switch, indicator and format names
            /// (show_rm, rm_indi, rm_format).
            /// </summary>
            public class DanmuRoomManager
            {
                public bool show_rm { get; set; }

                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor content { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor rm_indi { get; set; }
                public string rm_format { get; set; }
            }

            /// <summary>
            /// Reused by every section for one displayable part. show is the on/off switch and
            /// defaults to false; color is a free-form string and defaults to null.
            /// </summary>
            public class ShowAndColor
            {
                public bool show { get; set; }
                public string color { get; set; }
            }

            /// <summary>
            /// GiftFree and GiftPay have identical members apart from the indicator and format
            /// names (free_* versus pay_*).
            /// </summary>
            public class GiftFree
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor gift_name { get; set; }
                public ShowAndColor gift_number { get; set; }
                public ShowAndColor gift_combo { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rank { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor free_indi { get; set; }
                public string free_format { get; set; }
            }

            public class GiftPay
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor gift_name { get; set; }
                public ShowAndColor gift_number { get; set; }
                public ShowAndColor gift_combo { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rank { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor pay_indi { get; set; }
                public string pay_format { get; set; }
            }

            /// <summary>
            /// Has the same parts as Follow plus vehicle and action.
            /// </summary>
            public class JoinNormal
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor vehicle { get; set; }
                public ShowAndColor action { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rank { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor join_indi { get; set; }
                public string join_format { get; set; }
            }

            /// <summary>
            /// Keeps only icon, role, user_name and time, besides its own indicator and format.
            /// </summary>
            public class JoinSuper
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor join_super_indi { get; set; }
                public string join_super_format { get; set; }
            }

            /// <summary>
            /// Unlike the danmu sections, this has no content part and no show switch.
            /// </summary>
            public class Follow
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rank { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor follow_indi { get; set; }
                public string follow_format { get; set; }
            }

            /// <summary>
            /// Has no icon, user or time parts. Its three switches cover notice, err and warning
            /// text.
            /// </summary>
            public class Notice
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor notice { get; set; }
                public ShowAndColor err { get; set; }
                public ShowAndColor warning { get; set; }
            }

            /// <summary>
            /// Has the same parts as Follow plus content.
            /// </summary>
            public class SignIn
            {
                public string fontSplitForWSfamily { get; set; }
                public int fontSplitForWSsize { get; set; }
                public string fontSplitForWSstyle { get; set; }
                public string fontSplitForWSweight { get; set; }

                public ShowAndColor icon { get; set; }
                public ShowAndColor role { get; set; }
                public ShowAndColor user_name { get; set; }
                public ShowAndColor content { get; set; }
                public ShowAndColor level { get; set; }
                public ShowAndColor rank { get; set; }
                public ShowAndColor rankroom { get; set; }
                public ShowAndColor ranklord { get; set; }
                public ShowAndColor vip { get; set; }
                public ShowAndColor time { get; set; }
                public ShowAndColor signin_indi { get; set; }
                public string signin_format { get; set; }
            }
        }
    }
}
