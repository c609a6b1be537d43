/*
 * Command that calls IScoreCentreHandler.Query with its factor; the handler comes from the
 * constructor and the factor from the chainable Factor method.
 */
using Calabash.Business.Score.Command.Args;

namespace Calabash.Business.Score.Command
{
    public class QueryCommand : ICommand
    {
        private IScoreCentreHandler _sc;
        private IFactor _factor;

        public QueryCommand(IScoreCentreHandler sc)
        {
            if (_sc == null)
                _sc = sc;
        }

        public QueryCommand Factor(IFactor factor)
        {
            _factor = factor;
            return this;
        }

        public void execute()
        {
            // Any factor other than a ScoreQueryFactor, including one never set, makes execute do
            // nothing.
            if (_factor is ScoreQueryFactor)
            {
                _sc.Query(_factor as ScoreQueryFactor);
            } 
        }


    }
}
