/*
 * Holds a block's rectangle as four integer edges: left, top, right and bottom.
 */
namespace Calabash.Business.GameCapture.Domain
{
    class BlockLocation
    {
        /// <summary>
        /// 左侧位置
        /// </summary>
        internal int Left { get; set; }
        /// <summary>
        /// 顶部位置
        /// </summary>
        internal int Top { get; set; }
        /// <summary>
        /// 右侧位置
        /// </summary>
        internal int Right { get; set; }
        /// <summary>
        /// 底部位置
        /// </summary>
        internal int Bottom { get; set; }

        /// <summary>
        /// Values are stored as given; nothing checks that Right is at least Left or that Bottom is
        /// at least Top.
        /// </summary>
        internal BlockLocation(int left, int top, int right, int bottom) 
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
