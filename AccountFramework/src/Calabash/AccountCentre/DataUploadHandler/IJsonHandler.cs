namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// Json数据上传处理
    /// </summary>
    public interface IJsonHandler
    {
    }
}
