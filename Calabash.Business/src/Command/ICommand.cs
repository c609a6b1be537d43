/*
 * One action that CommandMiddleman runs when a batch is submitted.
 */
namespace Calabash.Business.Command
{
	public interface ICommand
	{
		void execute();
	}
}
