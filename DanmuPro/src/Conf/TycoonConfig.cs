/*
 * Collects server endpoints, star glyphs, numeric mode identifiers and hour bit flags used by the
 * tycoon features. Each URL is assembled once with String.Format from one host and port 24571, and
 * only the script path differs between them. The identifiers are plain distinct integers. The hour
 * constants are single-bit masks that can be combined with bitwise OR.
 */
using System;
using DanmuPro.BLL;
using CalabashTools;

namespace DanmuPro.Conf
{
    class TycoonConfig
    {
        /// <summary>
        /// The first five endpoints sit under a danmupro/tycoon path; the three adv endpoints below
        /// use tycoon directly, without that prefix.
        /// </summary>
        internal readonly static string QUERY_LIST_URL = String.Format(@"{0}:24571/danmupro/tycoon/list.php", @"http://update15.tools.example");
        internal readonly static string QUERY_ACTIVE_TIMES_URL = String.Format(@"{0}:24571/danmupro/tycoon/at_distribute.php", @"http://update15.tools.example");
        internal readonly static string QUERY_MORE_URL = String.Format(@"{0}:24571/danmupro/tycoon/more.php", @"http://update15.tools.example");
        internal readonly static string QUERY_CARD_URL = String.Format(@"{0}:24571/danmupro/tycoon/card.php", @"http://update15.tools.example");
        internal readonly static string QUERY_DETAIL_URL = String.Format(@"{0}:24571/danmupro/tycoon/detail.php", @"http://update15.tools.example");
        internal readonly static string QUERY_ADVBAR_URL = String.Format(@"{0}:24571/tycoon/advbar.php", @"http://update15.tools.example");
        internal readonly static string QUERY_ADVPIC_URL = String.Format(@"{0}:24571/tycoon/advpic.php", @"http://update15.tools.example");
        internal readonly static string QUERY_ADVLIST_URL = String.Format(@"{0}:24571/tycoon/advlist.php", @"http://update15.tools.example");

        internal readonly static string SolidStar = @"★";
        internal readonly static string HollowStar = @"☆";

        /// <summary>
        /// Values 1001 through 1009 are consecutive and unique; new identifiers need to avoid this
        /// range so comparisons stay unambiguous.
        /// </summary>
        internal const int DESKTOPMODE_SUMMARY_BOTTOM = 1001;
        internal const int DESKTOPMODE_TYCOON_STYLE_RIGHT = 1002;
        internal const int DESKTOPMODE_TYCOON_FUNCTION_DANMU_RIGHT = 1003;
        internal const int DESKTOPMODE_TYCOON_FUNCTION_GIFT_RIGHT = 1004;
        internal const int DESKTOPMODE_TYCOON_FUNCTION_FOLLOW_RIGHT = 1005;
        internal const int DESKTOPMODE_TYCOON_FUNCTION_NOTICE_RIGHT = 1006;
        internal const int TYCOON_LIST_BOTTOM = 1007;
        internal const int TYCOON_CARD_BOTTOM = 1008;
        internal const int TYCOON_INFO_BOTTOM = 1009;

        /// <summary>
        /// Each of the 24 flags is one distinct bit from bit 0 to bit 23, so ORing all of them
        /// gives 0x00FFFFFF. Bit order does not follow hour order: HOUR_22 is bit 0, HOUR_1 is bit
        /// 1 and HOUR_23 is bit 2. A flag can never be derived by shifting 1 by the hour number.
        /// </summary>
        internal const int HOUR_22 = 0x00000001;
        internal const int HOUR_1 = 0x00000002;
        internal const int HOUR_23 = 0x00000004;
        internal const int HOUR_24 = 0x00000008;
        internal const int HOUR_21 = 0x00000010;
        internal const int HOUR_2 = 0x00000020;
        internal const int HOUR_20 = 0x00000040;
        internal const int HOUR_3 = 0x00000080;
        internal const int HOUR_18 = 0x00000100;
        internal const int HOUR_17 = 0x00000200;
        internal const int HOUR_16 = 0x00000400;
        internal const int HOUR_19 = 0x00000800;
        internal const int HOUR_15 = 0x00001000;
        internal const int HOUR_13 = 0x00002000;
        internal const int HOUR_14 = 0x00004000;
        internal const int HOUR_12 = 0x00008000;
        internal const int HOUR_11 = 0x00010000;
        internal const int HOUR_4 = 0x00020000;
        internal const int HOUR_10 = 0x00040000;
        internal const int HOUR_5 = 0x00080000;
        internal const int HOUR_9 = 0x00100000;
        internal const int HOUR_6 = 0x00200000;
        internal const int HOUR_8 = 0x00400000;
        internal const int HOUR_7 = 0x00800000;


    }
}
