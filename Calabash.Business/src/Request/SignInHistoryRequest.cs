/*
 * Carries a room and a date stamp under a fixed type name for a sign-in history query.
 */
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Request
{
	public class SignInHistoryRequest : IRequest
	{
		public string Type { get { return "SignInHistoryRequest"; } }
		public string BusinessId { get; set; }
		public string PluginId { get; set; }

		public UniqueRoom UniqueRoom { get; set; }
		public int DateStamp { get; set; }
	}
}
