/*
 * Command that calls IScoreCentreHandler.SignIn with its factor; it is built with the handler, and
 * the chainable Factor method then sets the factor.
 */
using Calabash.Business.Score.Command.Args;

namespace Calabash.Business.Score.Command
{
    public class SignInCommand : ICommand
    {
        private IScoreCentreHandler _sc;
        private IFactor _factor;

        public SignInCommand(IScoreCentreHandler sc)
        {
            if (_sc == null)
                _sc = sc;
        }

        public SignInCommand Factor(IFactor factor)
        {
            _factor = factor;
            return this;
        }

        public void execute()
        {
            // Any factor other than a SignInFactor, including one never set, makes execute do
            // nothing.
            if (_factor is SignInFactor)
            {
                _sc.SignIn(_factor as SignInFactor);
            } 
        } 


    }
}
