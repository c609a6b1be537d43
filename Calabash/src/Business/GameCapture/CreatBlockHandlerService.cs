/*
 * Handles a QueryNewReq by asking the block service to create a block from the request's config.
 * On success it records which client owns the new block, subscribes to that client's OnClosed
 * event and replies with a QueryNewResp carrying the returned config. When the connection closes,
 * every block mapped to the client's Id is deleted through the block service, so blocks made over
 * a connection are removed when it ends.
 */
using Calabash.Business.GameCapture.Repository;
using Calabash.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Protocol.GameCapture.PluginDTO;
using Calabash.Transport.Interface;
using System;

namespace Calabash.Business.GameCapture
{
    [Inject]
    class CreatBlockHandlerService : IEventHandler<RequestMessageEvent<QueryNewReq>>
    {

        public CreatBlockHandlerService(IBlockService BlockService, IBlockMap BlockMap)
        {
            this.BlockService = BlockService;
            this.BlockMap = BlockMap;
        }
        IBlockService BlockService { get; set; }
        IBlockMap BlockMap { get; set; }
        void IEventHandler<RequestMessageEvent<QueryNewReq>>.Handler(RequestMessageEvent<QueryNewReq> reqMsg)
        {
            // A null result means no block was created, and the handler then sends no reply at
            // all.
            var msg = BlockService.CreatBlock(reqMsg.Message.config);
            if (msg != null)
            {
                // The client Id is stored as a string, the same ToString form that Client_OnClosed
                // and DeleteBlockHandlerService use to look blocks up.
                BlockMap.Add(msg.bid, reqMsg.Client.Id.ToString());
                // Ties cleanup to the connection: Client_OnClosed runs when this client closes.
                reqMsg.Client.OnClosed += Client_OnClosed;
                reqMsg.Client.Send(new QueryNewResp()
                {
                    config = msg
                });
            }
            
        }
        void Client_OnClosed(object sender, EventArgs e)
        {
            var client = sender as Calabash.Transport.Interface.IClient;
            if (client != null)
            {
                // An unknown client gives an empty list, so nothing is deleted; senders that are
                // not an IClient are skipped by the check above.
                var blockdic = BlockMap.GetBlock(client.Id.ToString());
                foreach (var item in blockdic)
                {
                    BlockService.DeleteBlock(item);
                }
            }
        }
    }
}
