/*
 * Carries the anchor, fan, score origin and consumed amount for one sign-in; SignInCommand
 * forwards only factors of this class.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Request;
using Calabash.Business.Response.Model;

namespace Calabash.Business.Command.Args
{
	public class SignInFactor : IFactor, IRequest
	{
		public string Type { get { return "SignInFactor"; } }
		public string BusinessId { get; set; }
		public string PluginId { get; set; }

		public Anchor Anchor { get; set; }
		public Fans Fans { get; set; }
		public SignInOrigin Origin { get; set; }
		public decimal Consume { get; set; }
	}
}
