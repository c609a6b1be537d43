/*
 * Passes the config carried by each SendDanmuReq straight to the block service's SendDanmu.
 */
using Calabash.Business.GameCapture.Repository;
using Calabash.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Transport.Interface;
using System.Net.Sockets;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class SendDanmuHandlerService : IEventHandler<RequestMessageEvent<SendDanmuReq>>
    {

       
        public SendDanmuHandlerService(IBlockService BlockService)
        {
            this.BlockService = BlockService;
        }
        IBlockService BlockService { get; set; }

        void IEventHandler<RequestMessageEvent<SendDanmuReq>>.Handler(RequestMessageEvent<SendDanmuReq> reqMsg)
        {
            // No reply is sent to the client, whatever the service does with the config.
            BlockService.SendDanmu(reqMsg.Message.config);
          
        }

    }
}
