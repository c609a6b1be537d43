namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 积分账户
    /// </summary>
    public interface IAccount
    {
    }
}
