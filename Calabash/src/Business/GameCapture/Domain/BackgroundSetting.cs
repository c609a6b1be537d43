/*
 * Holds a block's background choices: whether to show it, a color as an integer and an image path.
 */
namespace Calabash.Business.GameCapture.Domain
{
    class BackgroundSetting
    {
        /// <summary>
        /// 是否显示背景
        /// </summary>
        internal bool IsShowBacground { get; set; }
        /// <summary>
        /// 背景颜色
        /// </summary>
        internal int BackgroundColor { get; set; }
        /// <summary>
        /// 背景图片
        /// </summary>
        internal string BackGroundImagePath { get; set; }

        /// <summary>
        /// Stores the values as given; the color is not range-checked and the path is not checked
        /// to exist.
        /// </summary>
        internal BackgroundSetting(bool isShowBacground, int backgroundColor, string backGroundImagePath)
        {
            IsShowBacground = isShowBacground;
            BackgroundColor  = backgroundColor;
            BackGroundImagePath = backGroundImagePath;
        }
    }
}
