/*
 * Handles a DeleteBlockReq by first checking in BlockMap that the requesting client owns the
 * block. If it does, the block is deleted from the block service and the map, and its bid is
 * echoed back. Otherwise the reply carries a null bid.
 */
using Calabash.Business.GameCapture.Repository;
using Calabash.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Transport.Interface;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class DeleteBlockHandlerService : IEventHandler<RequestMessageEvent<DeleteBlockReq>>
    {
        public DeleteBlockHandlerService(IBlockService BlockService, IBlockMap BlockMap)
        {
            this.BlockService = BlockService;
            this.BlockMap = BlockMap;
        }
        IBlockService BlockService { get; set; }
        IBlockMap BlockMap { get; set; }

        void IEventHandler<RequestMessageEvent<DeleteBlockReq>>.Handler(RequestMessageEvent<DeleteBlockReq> message)
        {
            var blockList = BlockMap.GetBlock(message.Client.Id.ToString());
            // Ownership is matched on the client Id string, so a bid that is unknown or owned by
            // another client takes the else branch.
            if (blockList.Contains(message.Message.bid))
            {
                BlockService.DeleteBlock(message.Message.bid);
                // The map entry is dropped after the service delete, so the ownership record stays
                // until the block is gone.
                BlockMap.Delete(message.Message.bid);
                message.Client.Send(new DeleteBlockResp { bid= message.Message.bid});
            }
            else
            {
                // A null bid tells the client that nothing was deleted.
                message.Client.Send(new DeleteBlockResp { bid = null });
            }
        }


       
    }
}
