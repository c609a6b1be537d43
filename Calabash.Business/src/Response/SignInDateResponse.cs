/*
 * Carries only the common IResponse fields: business id, response code, message and second stamp.
 */
using Calabash.Business.Response.Model;

namespace Calabash.Business.Response
{
	public class SignInDateResponse : IResponse
	{
		public string BusinessId { get; set; }
		public IPCResponseCode ResponseCode { get; set; }
		public string Message { get; set; }
		public int SecondStamp { get; set; }
	}
}
