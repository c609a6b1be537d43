/*
 * Holds a block's font as integer height, width and weight plus a family name.
 */
namespace Calabash.Business.GameCapture.Domain
{
    class FontSetting
    {
        /// <summary>
        /// 字体高度
        /// </summary>
        internal int Height { get; set; }
        /// <summary>
        /// 字体宽度
        /// </summary>
        internal int Width { get; set; }
        /// <summary>
        /// 字体粗细
        /// </summary>
        internal int Weight { get; set; }
        /// <summary>
        /// 字体名称
        /// </summary>
        internal string FontFamily { get; set; }

        /// <summary>
        /// No range checks are made: zero, negative or empty values are stored as given.
        /// </summary>
        internal FontSetting(int height,int width,int weight,string fontfamily)
        {
            Height = height;
            Width = width;
            Weight = weight;
            FontFamily = fontfamily;
        }
    }
}
