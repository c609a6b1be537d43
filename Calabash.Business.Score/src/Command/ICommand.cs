/*
 * Single-method command contract; each command class makes one handler call from execute.
 */
namespace Calabash.Business.Score.Command
{
    public interface ICommand
    {
        void execute();
    }
}
