namespace DanmuPro.Market
{
    /// <summary>
    /// mid is the template id shared by the chosen, download, download-completed and remove
    /// delegates, so all of them must use the same id format.
    /// </summary>
    public delegate void TemplateChosenHandler(object sender, string mid);

    /// <summary>
    /// 下载完成事件
    /// </summary>
    /// <param name="mid"></param>
    /// <param name="path"></param>
    internal delegate void TemplateDownloadCompletedHandler(string mid, string path);

    /// <summary>
    /// 下载远端皮肤
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="mid">皮肤id</param>
    public delegate void TemplateDownloadHandler(object sender, string mid);

    /// <summary>
    /// 皮肤列表
    /// </summary>
    /// <param name="tinfos"></param>
    internal delegate void TemplateListHandler(object sender, System.Collections.Generic.IList<TemplateInfo> tinfos);

    /// <summary>
    /// 删除皮肤
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="mid"></param>
    public delegate void TemplateRemoveHandler(object sender, string mid);
}
