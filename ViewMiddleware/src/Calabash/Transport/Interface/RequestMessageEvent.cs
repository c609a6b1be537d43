/*
 * An event that carries a received request together with the client it came from; ClientManager
 * creates the closed type for each request type and publishes it on the bus.
 */
namespace Calabash.Transport.Interface
{
    using Calabash.Common;
    using Calabash.Protocol;
    internal class RequestMessageEvent<TMessage> : IEvent
        where TMessage : ReqMessage
    {
        public RequestMessageEvent(IClient client, TMessage msg)
        {
            this.Client = client;
            this.Message = msg;
        }

        public IClient Client { get; private set; }

        public TMessage Message { get; private set; }
    }
}
