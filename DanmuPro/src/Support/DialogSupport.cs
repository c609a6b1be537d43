/*
 * Shows fixed warning dialogs for the speech, hotkey and timed-send editors. Each method passes
 * its own Chinese message, the title "警告" and true to DialogBLL.Warning.
 */
namespace DanmuPro.Support
{
    public class DialogSupport
    {
        public void AddWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("添加中无法再添加，请完成添加后重试！", "警告", true);
        }

        public void EditorWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("编辑中无法添加，请完成编辑后重试！", "警告", true);
        }

        public void SpeakEmptyWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("发言内容不能为空！", "警告", true);
        }

        public void SpeakRepeatWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("发言内容不能重复！", "警告", true);
        }

        public void HotkeyEmptyWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("快捷键不能为空！", "警告", true);
        }

        public void HotkeyRepeatWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("发言和设置的快捷键不能重复！", "警告", true);
        }

        public void SpeakTimeEmptyWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("定时发送时间不能为空！", "警告", true);
        }

        /// <summary>
        /// The 20-second minimum appears only in the message text; this class does no check of its
        /// own.
        /// </summary>
        public void SpeakSecondEmptyWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("间隔秒数不能为空（最少20秒）", "警告", true);
        }

        /// <summary>
        /// Shown for a non-empty interval that is below the minimum, whereas
        /// SpeakSecondEmptyWarning covers a missing interval.
        /// </summary>
        public void SpeakSecondNoSatisfyWarning()
        {
            DanmuPro.BLL.DialogBLL.Warning("间隔秒数最少20秒", "警告", true);
        }
    }
}
