// Stand-in for the maker's Calabash.Transport.Client (not shipped): makes a client of the service
// whose TCP port is published under shareMemoryName.
using Calabash.Protocol;

namespace Calabash.Transport.Client
{
    public static class ClientHelper
    {
        public static ITransportClient<TReq, TResp> GetClient<TReq, TResp>(string shareMemoryName)
            where TReq : IMessage
            where TResp : IMessage
        {
            return new TcpTransportClient<TReq, TResp>(shareMemoryName);
        }
    }
}
