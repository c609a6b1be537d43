/*
 * Carries a room and a date stamp under a fixed type name as a sign-in date request.
 */
using Calabash.Business.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Command.Args
{
	public class SignInDateFactor : IFactor, IRequest
	{
		public string Type { get { return "SignInDateFactor"; } }
		public string BusinessId { get; set; }
		public string PluginId { get; set; }

		public UniqueRoom UniqueRoom { get; set; }
		public int DateStamp { get; set; }
	}
}
