/*
 * Requires each response to expose a readable and writable int code, string msg and long
 * secondstamp.
 */
namespace DanmuPro.Market.Response
{
    interface IResponse
    {

        int code { get; set; }

        string msg { get; set; }

        long secondstamp { get; set; }
    }
}
