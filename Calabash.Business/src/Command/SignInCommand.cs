/*
 * Holds a score handler from the constructor and a factor from the chainable Factor call; execute
 * forwards the factor to SignIn.
 */
using Calabash.Business.Command.Args;

namespace Calabash.Business.Command
{
	public class SignInCommand : ICommand
	{
		private IScoreCentreHandler _sc;
		private IFactor _factor;

		public SignInCommand(IScoreCentreHandler sc)
		{
			if (_sc == null) { _sc = sc; }
		}

		public SignInCommand Factor(IFactor factor)
		{
			_factor = factor;
			return this;
		}

		public void execute()
		{
			// A null factor or one of any other type is skipped without calling the handler.
			if (_factor is SignInFactor == false) { return;	}

			_sc.SignIn(_factor as SignInFactor);
		}
	}
}
