/*
 * Contract requiring each request to expose a settable business id.
 */
namespace Calabash.Business.Request
{
	public interface IRequest
	{
		string BusinessId { get; set; }
	}
}
