/*
 * JSON-serializable pair of a guide-screen index and its content text, listed inside GuideModel.
 */
using Calabash.Tools.Model.Serialize;
using CalabashTools;

namespace DanmuPro.Model
{
    internal class ContentModel : JsonSerialize
    {
        /// <summary>
        /// 引导界面的索引
        /// </summary>
        public int Index { get; set; }

        public string Content { get; set; }
    }

}
