using Calabash.Dialog.Model;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Dialog.BLL
{
    /// <summary>
    /// 平台选择对话框的业务支持
    /// </summary>
    public class DialogBLL
    {
        /// <summary>
        /// display and text are ref, so a handler can read the caller's defaults and overwrite
        /// them.
        /// </summary>
        public delegate void ConnectTipHandler(UniqueRoom room, ref bool display, ref string text);

        /// <summary>
        /// 连接提示的来源，由宿主程序设置（各平台的连接提示由宿主维护）
        /// </summary>
        public static ConnectTipHandler ConnectTip { get; set; }

        /// <summary>
        /// 当前选中场景的房间，没有选中场景则为 null
        /// </summary>
        public static UniqueRoom SelectedRoom(SceneSettingModel model)
        {
            SceneElement se = model == null ? null : model.SelectedSceneElement();
            return se == null ? null : se.UniqueRoom;
        }

        /// <summary>
        /// 按房间平台取得连接提示及是否显示
        /// </summary>
        public static void ModifyConnectTipDisplayFlag(UniqueRoom room, ref bool display, ref string text)
        {
            if (ConnectTip != null)
            {
                // If several handlers are combined, each one sees the values the previous one
                // wrote, and the last one decides.
                ConnectTip(room, ref display, ref text);
            }
        }
    }
}
