namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 数据打包上传处理
    /// </summary>
    public interface IMessagePackHandler
    {
    }
}
