/*
 * Adds a sign-in history list to the common response fields; the list stays null until it is set.
 */
using Calabash.Business.Response.Model;

namespace Calabash.Business.Response
{
	public class SignInHistoryResponse : IResponse
	{
		public string BusinessId { get; set; }
		public IPCResponseCode ResponseCode { get; set; }
		public string Message { get; set; }

		public SignInHistoryList HistoryList { get; set; }
		public int SecondStamp { get; set; }
	}
}
