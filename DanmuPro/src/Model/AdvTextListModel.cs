/*
 * Holds a list of advertising text entries, each giving the text, link, weight, display duration
 * and colours to show. The constructor makes the list empty rather than null, so callers can add
 * entries or iterate without a null check.
 */
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class AdvTextListModel
    {
        public AdvTextListModel()
        {
            if (this.List == null)
                this.List = new List<AdvTextModel>();
        }
        public List<AdvTextModel> List { get; set; }


        /// <summary>
        /// The nested entry type, which callers name as AdvTextListModel.AdvTextModel; the colours
        /// stay as strings in the formats its comments show.
        /// </summary>
        public class AdvTextModel
        {
            /// <summary>
            /// 显示的文字
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// 链接
            /// </summary>
            public string Herf { get; set; }

            /// <summary>
            /// 权重
            /// </summary>
            public int Weight { get; set; }

            /// <summary>
            /// 持续时间
            /// </summary>
            public int Duration { get; set; }

            /// <summary>
            /// 文字颜色 #000000
            /// </summary>
            public string Foreground { get; set; }

            /// <summary>
            /// 背景颜色   #000000|0.0
            /// </summary>
            public string Background { get; set; }
        }
    }
}
