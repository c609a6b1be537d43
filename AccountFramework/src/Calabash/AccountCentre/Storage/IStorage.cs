namespace Calabash.AccountCentre.Storage
{
    /// <summary>
    /// 存储仓库
    /// </summary>
    public interface IStorage
    {
    }
}
