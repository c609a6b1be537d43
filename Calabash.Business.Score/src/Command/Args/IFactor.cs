namespace Calabash.Business.Score.Command.Args
{
    /// <summary>
    /// 命令因子
    /// </summary>
    public interface IFactor
    {
    }
}
