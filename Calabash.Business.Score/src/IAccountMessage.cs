/*
 * Protocol message contract that adds an integer SecondStamp, implemented by both the request and
 * the response base classes.
 */
namespace Calabash.Business.Score
{
    public interface IAccountMessage : Calabash.Protocol.IMessage
    {
        int SecondStamp { get; set; }
    }
}
