/*
 * Holds a list of Cell entries, each with Id, Display, Source and Link strings plus a Local file
 * path.
 */
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class MoveAdvModel
    {
        public List<Cell> List { get; set; }

        internal class Cell
        {
            public string Id { get; set; }
            public string Display { get; set; }
            public string Source { get; set; }
            public string Link { get; set; }

            /// <summary>
            /// 链接到本地文件路径
            /// </summary>
            public string Local { get; set; }
        }
    }
}
