/*
 * SpeakModel pairs one show item with the speak settings used for it.
 */
namespace DanmuPro.Model
{
    /// <summary>
    /// 语音任务模型
    /// </summary>
    internal class SpeakModel
    {
        internal Distribute.ShowItem item;
        internal SpeakSettingModel speakSettingModel;

        internal SpeakModel(Distribute.ShowItem item, SpeakSettingModel speakSettingModel)
        {
            // The given item reference is stored as it is.
            this.item = item;
            this.speakSettingModel = speakSettingModel;
        }
    }
}
