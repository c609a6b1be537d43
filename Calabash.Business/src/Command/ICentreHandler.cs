namespace Calabash.Business.Command
{
	/// <summary>
	/// 中枢处理器
	/// </summary>
	public interface ICentreHandler
	{
	}
}
