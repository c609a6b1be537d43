/*
 * Holds two writable flags for a block: whether it is shown in OBS and whether it is shown full
 * screen.
 */
namespace Calabash.Business.GameCapture.Domain
{
    class ShowSetting
    {
        /// <summary>
        /// 是否在obs展示
        /// </summary>
        internal bool IsShowInOBS { get; set; }
        /// <summary>
        /// 是否在全屏展示
        /// </summary>
        internal bool IsShowInFullScreen { get; set; }

        internal ShowSetting(bool isShowInOBS,bool isShowInFullScreen)
        {
            IsShowInOBS = isShowInOBS;
            IsShowInFullScreen = isShowInFullScreen;
        }
    }
}
