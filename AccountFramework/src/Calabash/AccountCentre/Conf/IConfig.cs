namespace Calabash.AccountCentre.Conf
{
    /// <summary>
    /// 配置
    /// </summary>
    interface IConfig
    {
    }
}
