/*
 * Carries a room and a date stamp under a fixed type name, shaped like SignInDateFactor.
 */
using Calabash.Business.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Command.Args
{
	public class UserChangedFactor : IFactor, IRequest
	{
		public string Type { get { return "UserChangedFactor"; } }
		public string BusinessId { get; set; }
		public string PluginId { get; set; }

		public UniqueRoom UniqueRoom { get; set; }
		public int DateStamp { get; set; }
	}
}
