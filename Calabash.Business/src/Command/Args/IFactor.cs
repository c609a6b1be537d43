namespace Calabash.Business.Command.Args
{
	/// <summary>
	/// 命令因子
	/// </summary>
	public interface IFactor
	{
	}
}
