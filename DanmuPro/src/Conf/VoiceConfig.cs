/*
 * Default voice ratios and codes for the kinds of items that are read aloud.
 */
namespace DanmuPro.Conf
{
    /// <summary>
    /// 语音的配置
    /// </summary>
    public class VoiceConfig
    {
        /// <summary>
        /// None of these fields is const or readonly, so any code can reassign them at run time.
        /// </summary>
        internal static double VOLUME_RATIO = 6;
        internal static double SPEED_RATIO = 6;
        internal static double TONE_RATIO = 6;
        internal static int READ_DANMU = 0;
        internal static int READ_GIFT = 1;
        internal static int READ_JOIN = 2;
        internal static int READ_FOLLOW = 3;
        internal static int READ_NOTIFY = 4;
    }
}
