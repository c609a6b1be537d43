/*
 * Handles a client's block move request by passing its id and target x, y straight to
 * IBlockService.ChangeBlockPosition; no reply is sent from here.
 */
using Calabash.Common;
using Calabash.Transport.Interface;
using Calabash.Protocol.GameCapture;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class ChangeBlockPositionHandlerService:IEventHandler<RequestMessageEvent<ChangeBlockPositionReq>>
    {

        public ChangeBlockPositionHandlerService(IBlockService BlockService)
        {
            this.BlockService = BlockService;
        }
        private IBlockService BlockService { get; set; }

        void IEventHandler<RequestMessageEvent<ChangeBlockPositionReq>>.Handler(RequestMessageEvent<ChangeBlockPositionReq> reqMsg)
        {
            this.BlockService.ChangeBlockPosition(reqMsg.Message.id, reqMsg.Message.x, reqMsg.Message.y);
        }
    }
}
