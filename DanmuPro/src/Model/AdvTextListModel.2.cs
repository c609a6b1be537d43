using Calabash.Tools.Model.Serialize;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    /// <summary>
    /// A later setter call can still put null into List, so readers should not assume it is
    /// non-null.
    /// </summary>
    public class AdvTextListModel
    {
        /// <summary>
        /// 广告文本列表集合
        /// </summary>
        public List<AdvTextModel> List { get; set; }

        /// <summary>
        /// 广告文本项模型
        /// </summary>
        public class AdvTextModel
        {
            /// <summary>
            /// 文本
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// 连接地址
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
            /// 前景色
            /// </summary>
            public string Foreground { get; set; }

            /// <summary>
            /// 背景色
            /// </summary>
            public string Background { get; set; }
        }

        public AdvTextListModel()
        {
            // No initializer sets List, so this always runs and List starts empty rather than
            // null.
            if (List == null)
            {
                List = new List<AdvTextModel>();
            }
        }
    }

}
