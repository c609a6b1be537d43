/*
 * Holds a score handler from the constructor and a factor from the chainable Factor call; execute
 * forwards the factor to Music.
 */
using Calabash.Business.Command.Args;

namespace Calabash.Business.Command
{
	public class MusicCommand : ICommand
	{
		private IScoreCentreHandler _sc;
		private IFactor _factor;

		public MusicCommand(IScoreCentreHandler sc)
		{
			if (_sc == null) { _sc = sc; }
		}

		public MusicCommand Factor(IFactor factor)
		{
			_factor = factor;
			return this;
		}

		public void execute()
		{
			// A factor of another type, or none, reaches Music as null.
			_sc.Music(_factor as MusicFactor);
		}
	}
}
