/*
 * Command that forwards its factor to IScoreCentreHandler.Music; it is built with the handler, and
 * the chainable Factor call then sets the factor.
 */
using Calabash.Business.Score.Command.Args;
namespace Calabash.Business.Score.Command
{
    /// <summary>
    /// 点歌积分命令
    /// </summary>
    public class MusicCommand : ICommand
    {
        private IScoreCentreHandler _sc;

        private IFactor _factor;


        public MusicCommand(IScoreCentreHandler sc)
        {
            if (_sc == null)
                _sc = sc;
        }

        public MusicCommand Factor(IFactor factor)
        {
            _factor = factor;
            return this;
        }

        public void execute()
        {
            // There is no type check here, so a factor that is not a MusicFactor, or no factor at
            // all, reaches Music as null.
            _sc.Music(_factor as MusicFactor);
        }
    }
}
