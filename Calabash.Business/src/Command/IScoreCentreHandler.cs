/*
 * Score handler operations that MusicCommand and SignInCommand forward their factors to.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Command.Args;

namespace Calabash.Business.Command
{
	public interface IScoreCentreHandler : ICentreHandler
	{
		void AddAnchor(Anchor anchor);
		void Async();
		void SignIn(SignInFactor factor);
		void Music(MusicFactor factor);
	}
}
