using System.Collections.Generic;

namespace Calabash.Business.Score.Command
{
    /// <summary>
    /// Not synchronized. A command added during SubmitCommands, even from inside execute, changes
    /// the list under the foreach and makes it throw.
    /// </summary>
    public class CommandMiddleman
    {
        /// <summary>
        /// Queued commands run in insertion order.
        /// </summary>
        private List<ICommand> _commands = new List<ICommand>();

        /// <summary>
        /// 添加命令
        /// </summary>
        /// <param name="command"></param>
        public void AddCommand(ICommand command)
        {
            // Null commands are dropped silently.
            if (command == null || _commands == null)
                return;
            _commands.Add(command);
        }

        /// <summary>
        /// 提交命令集修改
        /// </summary>
        public void SubmitCommands()
        {
            if (_commands == null)
                return;
            // If a command throws, the rest are skipped and the error goes to the caller; the
            // queue is cleared all the same, so no command runs on a later submit again.
            try
            {
                foreach (var command in _commands)
                {
                    command.execute();
                }
            }
            finally
            {
                _commands.Clear();
            }
        }

    }
}
