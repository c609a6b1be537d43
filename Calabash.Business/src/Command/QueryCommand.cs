namespace Calabash.Business.Command
{
	/// <summary>
	/// Placeholder command whose execute does nothing, kept so queries can share the queue.
	/// </summary>
	public class QueryCommand : ICommand
	{
		public void execute()
		{
			// Nothing to do ...
		}
	}
}
