/*
 * Registers wire codes 4001 to 4010 for game-capture messages, which MessageTypeHelper discovers
 * by reflection and merges with other services. Codes 4001 to 4006 and 4008 to 4009 form
 * request/response pairs. SendDanmuReq (4007) and ChangeBlockPositionReq (4010) have no response
 * type listed. Items is an explicit interface member, reachable only through
 * IMessageTypeCodeService.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    class GameCaptureMessageTypeCodeService : IMessageTypeCodeService
    {
        static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>()
        {
            new MessageTypeMapItem( 4001,typeof(QueryNewReq)),
             new MessageTypeMapItem( 4002,typeof(QueryNewResp)),
             new MessageTypeMapItem( 4003,typeof(QueryConfigReq)),
             new MessageTypeMapItem( 4004,typeof(QueryConfigResp)),
             new MessageTypeMapItem( 4005,typeof(UpdateBlockReq)),
             new MessageTypeMapItem( 4006,typeof(UpdateBlockResp)),
             new MessageTypeMapItem( 4007,typeof(SendDanmuReq)),
              new MessageTypeMapItem( 4008,typeof(DeleteBlockReq)),
               new MessageTypeMapItem( 4009,typeof(DeleteBlockResp)),
                new MessageTypeMapItem( 4010,typeof(ChangeBlockPositionReq))
        };
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items
        {
            get { return list; }
        }
    }
}
