/*
 * Collects fixed defaults for the game capture feature: the background image path, show flags,
 * font size, weight and family, cut-off text and color, danmu color and line limit. It also holds
 * the name, size, header flag and update event name used with shared memory.
 */
using System;
using System.IO;

namespace Calabash.Business.GameCapture
{
    static class SettingConfig
    {
        /// <summary>
        /// Resolved once, on first use of the class, against the application's base directory.
        /// </summary>
        internal readonly static string BACKGROUND_IMAGE_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "1.png");
        internal const bool IS_SHOW_IN_OBS = true;
        internal const bool IS_SHOW_IN_FullScreen = true;
        internal const int FONT_HEIGHT = 12;
        internal const int FONT_WIDTH = 12;
        internal const int FONT_WEIGHT = 10;
        internal const string FONT_FAMILY = "黑体";
        internal const string CUTOFFRULE = "-";
        internal const int CUTOFFRULE_COLOR = -1;
        internal const int DANMU_COLOR = -1;
        internal const int SHAREMEMORY_SIZE = 40960;
        internal const uint HEAD_FLAG = 0x78563412;
        internal const string UPDATE_EVENT = "SettingUpdatedEvent";
        internal const string SHAREMEMORY_NAME = "ForObsAPPCSReadWrite";
        internal const int MAX_LINE = 30;
    }
}
