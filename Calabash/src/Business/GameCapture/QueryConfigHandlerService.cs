/*
 * Answers each QueryConfigReq by fetching the current configuration from the block service and
 * sending it back to the same client in a QueryConfigResp.
 */
using Calabash.Business.GameCapture.Domain;
using Calabash.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Transport.Interface;
using System.Net.Sockets;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class QueryConfigHandlerService : IEventHandler<RequestMessageEvent<QueryConfigReq>>
    {
        public QueryConfigHandlerService(IBlockService BlockService)
        {
            this.BlockService = BlockService;
        }
        IBlockService BlockService { get; set; }

        void IEventHandler<RequestMessageEvent<QueryConfigReq>>.Handler(RequestMessageEvent<QueryConfigReq> reqMsg)
        {
            var result = BlockService.QueryConfig();
            // A reply is sent on every request, carrying whatever QueryConfig returned, null
            // included.
            reqMsg.Client.Send(new QueryConfigResp { config = result });
        }
    }
}
