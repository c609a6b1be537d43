using Calabash.Tools.Model.Protocol;

namespace Calabash.Dialog.Model
{
    /// <summary>
    /// 场景：标题、唯一标识、平台房间、是否选中
    /// </summary>
    public class SceneElement
    {
        public string Title { get; set; }
        public string Guid { get; set; }
        public UniqueRoom UniqueRoom { get; set; }
        /// <summary>
        /// SceneSettingModel treats the first scene with Selected set as the current one.
        /// </summary>
        public bool Selected { get; set; }
    }
}
