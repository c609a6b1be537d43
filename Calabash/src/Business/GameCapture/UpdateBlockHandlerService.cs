using Calabash.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Transport.Interface;

namespace Calabash.Business.GameCapture
{
    /// <summary>
    /// Handles a client's request to replace a box's settings; answers only when the box exists.
    /// </summary>
    [Inject]
    class UpdateBlockHandlerService : IEventHandler<RequestMessageEvent<UpdateBlockReq>>
    {
        public UpdateBlockHandlerService(IBlockService BlockService)
        {
            this.BlockService = BlockService;
        }
        IBlockService BlockService { get; set; }

        void IEventHandler<RequestMessageEvent<UpdateBlockReq>>.Handler(RequestMessageEvent<UpdateBlockReq> reqMsg)
        {
            var config = BlockService.UpdateBlock(reqMsg.Message.config);
            // A null result means no such box, and the client then gets no response at all.
            if (config != null)
            {
                // The reply carries the settings UpdateBlock returned, not the ones the client
                // sent.
                reqMsg.Client.Send(new UpdateBlockResp { config = config });
            }
        }
    }
}
