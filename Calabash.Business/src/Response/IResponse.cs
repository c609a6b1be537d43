/*
 * Common shape of responses: business id, response code, message and second stamp.
 */
using Calabash.Business.Response.Model;

namespace Calabash.Business.Response
{
	public interface IResponse
	{
		string BusinessId { get; set; }
		IPCResponseCode ResponseCode { get; set; }
		string Message { get; set; }
		int SecondStamp { get; set; }
	}
}
