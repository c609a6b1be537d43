namespace Calabash.Protocol
{
    /// <summary>
    /// Base of the messages a client sends to a service.
    /// </summary>
    public abstract class ReqMessage : Message
    {
    }

    /// <summary>
    /// Base of the messages a service sends back to its clients.
    /// </summary>
    public abstract class RespMessage : Message
    {
    }
}
