/*
 * ReadModel pairs one show item with the read settings that apply to it.
 */
namespace DanmuPro.Model
{
    /// <summary>
    /// 预读任务模型
    /// </summary>
    internal class ReadModel
    {
        internal Distribute.ShowItem content;
        internal ReadSettingModel readSettingModel;

        internal ReadModel(Distribute.ShowItem content, ReadSettingModel readSettingModel)
        {
            // Stores the result of AppBLL.GetNewItem(content), not the content argument itself.
            this.content = DanmuPro.BLL.AppBLL.GetNewItem(content);
            this.readSettingModel = readSettingModel;
        }
    }
}
