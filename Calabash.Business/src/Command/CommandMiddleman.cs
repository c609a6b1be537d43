using System.Collections.Generic;

namespace Calabash.Business.Command
{
	/// <summary>
	/// Queues commands and runs them in insertion order when they are submitted.
	/// </summary>
	public class CommandMiddleman
	{
		private List<ICommand> _commands  = new List<ICommand>();

		public void AddCommand(ICommand command)
		{
			// Null commands are dropped silently, so execute never meets a null entry.
			if (command == null || _commands == null) { return; }
			_commands.Add(command);
		}

		public void SubmitCommands()
		{
			if (_commands == null) { return; }

			// A command that throws stops the loop and the error goes to the caller; the queue is
			// cleared all the same, so each submit runs a batch once.
			try {
				foreach (ICommand command in _commands) {
					command.execute();
				}
			}
			finally {
				_commands.Clear();
			}
		}
	}
}
