/*
 * Abstract root of the message types; its public key field serializes with each one.
 */
namespace Calabash.Protocol
{
    public abstract class Message : IMessage
    {
        public string key;
    }
}
